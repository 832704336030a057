using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using Dalbetix.Core;
using DevExpress.Xpf.Scheduler;

namespace Dalbetix.TaskManager
{
    /// <summary>
    /// The task service's state: the task tree under one root task, its leaves and the selected
    /// task, the scheduler's labels and statuses, and the task infos of the open solution.
    /// </summary>
    [Serializable]
    public class TaskManager : ModelBase<TaskManager>
    {
        /// <summary>
        /// The manager TaskManagerService.InitService creates and initialises.
        /// </summary>
        public static TaskManager Instance { get; private set; }

        public SchedulerStorage SchedulerStorage { get; private set; }

        public ObservableCollection<Task> LeafTasks { get; private set; }

        public Task SelectedTask { get; set; }

        /// <summary>
        /// Holds the root task; the tasks added under it have a parent.
        /// </summary>
        public ObservableCollection<Task> Tasks { get; private set; }

        public ObservableCollection<TaskInfo> TaskRoots { get; private set; }

        private TaskManager()
        { /* Require use of factory methods */ }

        /// <summary>
        /// Labels saved by SaveLabels replace the storage's standard ones. TaskRoots follow the
        /// solution: read when one opens, saved and emptied when it closes.
        /// </summary>
        public void InitTaskManager()
        {
            Instance = this;
            SchedulerStorage = new SchedulerStorage();
            if (File.Exists(LabelsFile))
            {
                LoadLabels();
            }
            Task root = Task.CreateAsChild();
            LeafTasks = new ObservableCollection<Task> { root };
            Tasks = new ObservableCollection<Task> { root };
            TaskRoots = new ObservableCollection<TaskInfo>();
            DalbetixServiceManager.DalbetixSlnService.SlnOpenedHanlder += (sender, args) => Load();
            DalbetixServiceManager.DalbetixSlnService.SlnClosedHandler += (sender, args) =>
            {
                Save();
                TaskRoots.Clear();
            };
        }

        private static string LabelsFile
        {
            get { return Path.Combine(DalbetixServiceManager.DataPath, @"GobalConfig\TaskLabels.xml"); }
        }

        private static string TaskInfosFile
        {
            get { return Path.Combine(DalbetixServiceManager.DalbetixSlnService.CurrentSln.TempDir, "TaskInfos.xml"); }
        }

        private void Load()
        {
            TaskRoots.Clear();
            if (File.Exists(TaskInfosFile))
            {
                foreach (XElement el in XElement.Load(TaskInfosFile).Elements("TaskInfo"))
                {
                    TaskRoots.Add(TaskInfo.FetchAsChild(el));
                }
            }
        }

        /// <summary>
        /// Writes TaskRoots into the open solution's temp folder, which is packaged with it.
        /// </summary>
        public override TaskManager Save()
        {
            XElement xml = new XElement("TaskInfos");
            foreach (TaskInfo info in TaskRoots)
            {
                info.SaveToXml(xml.Add);
            }
            xml.Save(TaskInfosFile);
            return this;
        }

        public void SaveLabels()
        {
            new XElement("TaskLabels", SchedulerStorage.AppointmentStorage.Labels.Select(l => new XElement("TaskLabel",
                new XAttribute("DisplayName", l.DisplayName), new XAttribute("Color", l.Color.ToString())))).Save(LabelsFile);
        }

        /// <summary>
        /// Kept apart from InitTaskManager: it is the only part that needs WPF (the labels' Color).
        /// </summary>
        private void LoadLabels()
        {
            SchedulerStorage.AppointmentStorage.Labels.Clear();
            foreach (XElement el in XElement.Load(LabelsFile).Elements("TaskLabel"))
            {
                SchedulerStorage.AppointmentStorage.Labels.Add(new AppointmentLabel(
                    (Color)ColorConverter.ConvertFromString(el.Attribute("Color").Value), el.Attribute("DisplayName").Value));
            }
        }
    }
}
