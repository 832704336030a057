/*
 * Edits a TaskInfo inside a CSLA edit level, either a new child model or an existing one passed
 * in. Both constructors call InitViewModel, which opens the edit level, fetches the lookup lists,
 * builds the flag items and hooks model events so CanOK follows Model.IsValid. OK commits the
 * edit, adds a newly created model to TaskManager.Instance.TaskRoots, saves and closes the
 * document. Cancel reverts and closes. OnClosing asks through a SaveDialog before a dirty model is
 * lost. A bit-flag Weekdays enum is declared alongside.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dalbetix.TaskManager.Models;
using Csla;
using Dalbetix.Core;

namespace Dalbetix.TaskManager
{
    class TaskInfoEditViewModel : ScreenBase<TaskInfo>
    {
        public CirculateTypeNVL CirculateTypeNVL { get; private set; }
        public PriorityLevelNVL PriorityLevelNVL { get; private set; }
        public List<TaskFlagItem> TaskFlags { get; private set; }
        public string OKContent { get; private set; }
        /// <summary>
        /// Stays true unless the existing-model constructor runs, and decides whether OK and
        /// OnClosing add the model to TaskRoots.
        /// </summary>
        private bool _isCreate = true;

        public TaskInfoEditViewModel()
        {
            Model = ModelBase<TaskInfo>.CreateAsChild();

            InitViewModel();

            OKContent = "创建任务";
        }

        public TaskInfoEditViewModel(TaskInfo model)
        {
            Model = model;

            InitViewModel();

            OKContent = "修改任务";

            _isCreate = false;
        }

        bool _canOK = true;
        /// <summary>
        /// The setter raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool CanOK
        {
            get
            {
                return _canOK;
            }
            set
            {
                _canOK = value;
                NotifyOfPropertyChange(() => CanOK);
            }
        }

        public void OK()
        {
            // Commits the edit level opened by BeginEdit in InitViewModel before the save.
            Model.ApplyEdit();

            // Only a created model is added. An existing model is already in the collection and is
            // just saved.
            if (_isCreate)
                TaskManager.Instance.TaskRoots.Add(Model);

            TaskManager.Instance.Save();

            DalbetixWorkBenchService.CloseDocument(this.GetHashCode());
        }

        public void Cancel()
        {
            Model.CancelEdit();

            DalbetixWorkBenchService.CloseDocument(this.GetHashCode());
        }

        public void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A clean model closes without a prompt, and its edit level is cancelled.
            if (Model.IsDirty)
            {
                SaveDialog sd = new SaveDialog();
                if (Model.IsValid)
                {
                    sd.FileTags.Add("新建任务 " + Model.TaskName);
                }
                else
                {
                    sd.FileTags.Add("[有错误的]新建任务 " + Model.TaskName);
                }
                // The flag is AND-ed with validity, so this line can clear CanSave but never set
                // it.
                sd.CanSave &= Model.IsValid;

                sd.ShowDialog();

                // Save mirrors OK without closing, because closing is already under way. NotSave
                // reverts the edits. Any other result cancels the close and leaves the edit level
                // open.
                if (sd.SaveResult == SaveResult.Save)
                {
                    Model.ApplyEdit();
                    if (_isCreate)
                        TaskManager.Instance.TaskRoots.Add(Model);
                    TaskManager.Instance.Save();
                }
                else if (sd.SaveResult == SaveResult.NotSave)
                {
                    Model.CancelEdit();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                Model.CancelEdit();
            }
        }

        private void InitViewModel()
        {
            // Opens the edit level that OK, Cancel and OnClosing later end with ApplyEdit or
            // CancelEdit.
            Model.BeginEdit();

            CirculateTypeNVL = DataPortal.Fetch<CirculateTypeNVL>();

            PriorityLevelNVL = DataPortal.Fetch<PriorityLevelNVL>();

            TaskFlags = new List<TaskFlagItem>();

            LoadTaskFlag();

            // Sets the starting value before the handlers are attached. After that, each property
            // or child change recomputes it.
            CanOK = Model.IsValid;

            Model.PropertyChanged += ModelPropertyChanged;
            Model.ChildChanged += ModelChildChanged;
        }

        private void ModelChildChanged(object sender, Csla.Core.ChildChangedEventArgs e)
        {
            CanOK = Model.IsValid;
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CanOK = Model.IsValid;
        }

        protected override object CreateView()
        {
            return new TaskInfoEditView();
        }

        private void LoadTaskFlag()
        {
            TaskFlagNVL taskFlagNVL = DataPortal.Fetch<TaskFlagNVL>();

            // Each flag name is parsed back to its enum value, and that value looks up the display
            // text in TaskFlagNVL.
            foreach (var flagStr in Enum.GetNames(typeof(Models.TaskFlag)))
            {
                TaskFlagItem flag = new TaskFlagItem();
                flag.TaskFlag = (Models.TaskFlag)Enum.Parse(typeof(Models.TaskFlag), flagStr);
                flag.TaskFlagStr = taskFlagNVL.GetItemByKey(flag.TaskFlag).Value;
                // The icon path is built from the enum name. For example, FlagBug yields a URI
                // ending in TaskFlag/FlagBug.png.
                flag.IcoUri = "pack://application:,,,/Dalbetix.Resources;component/Image/Dalbetix.TaskManager/TaskFlag/" + flag.TaskFlag + ".png";
                TaskFlags.Add(flag);
            }
        }
    }

    /// <summary>
    /// A display row that pairs a flag with its text and icon URI, filled by LoadTaskFlag.
    /// </summary>
    class TaskFlagItem
    {
        public Models.TaskFlag TaskFlag { get; set; }
        public string TaskFlagStr { get; set; }
        public string IcoUri { get; set; }
    }

    /// <summary>
    /// Each day has its own bit, so days combine with |. For example, Monday|Friday is 2 + 32 = 34.
    /// </summary>
    [Flags]
    public enum Weekdays
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
    }
}
