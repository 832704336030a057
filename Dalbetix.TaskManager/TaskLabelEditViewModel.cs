/*
 * Edits the scheduler's appointment labels. Its Model is the live label collection in the shared
 * TaskManager's storage, so Add, Modify and Del change that collection directly and then call
 * SaveLabels to persist it. Selecting a label copies its name and color into the edit fields and
 * enables Modify and Del. Clearing the selection disables them. Add refuses an empty name or one
 * that an existing label already has.
 */
using Dalbetix.Core;
using DevExpress.Xpf.Scheduler;
using ICSharpCode.Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Dalbetix.TaskManager
{
    public class TaskLabelEditViewModel:  ScreenBase<ObservableCollection<AppointmentLabel>>
    {
        private string _labelDisplayName;
        private Color _labelColor;
        /// <summary>
        /// Currently selected label, or null; its setter drives the edit fields and the CanModify
        /// and CanDel flags.
        /// </summary>
        AppointmentLabel _selLabel;

        public AppointmentLabel SelLabel
        {
            get
            {
                return _selLabel;
            }
            set
            {
                _selLabel = value;
                // On a null selection the edit fields keep their last values, so they can still be
                // reused for Add.
                if (_selLabel == null)
                {
                    this.CanModify = false;
                    CanDel = false;
                }
                else
                {
                    // Copying into separate fields, rather than binding to the label, means typing
                    // leaves the label untouched until Modify runs.
                    this.LabelDisplayName = SelLabel.DisplayName;
                    this.LabelColor = SelLabel.Color;
                    this.CanModify = true;
                    CanDel = true;
                }
                NotifyOfPropertyChange(() => SelLabel);
            }
        }
        public string LabelDisplayName
        {
            get
            {
                return _labelDisplayName;
            }
            set
            {
                _labelDisplayName = value;
                NotifyOfPropertyChange(() => LabelDisplayName);
            }
        }
        public Color LabelColor
        {
            get
            {
                return _labelColor;
            }
            set
            {
                _labelColor = value;
                NotifyOfPropertyChange(() => LabelColor);
            }
        }

        /// <summary>
        /// Backing fields for CanModify and CanDel; both start false, so modify and delete are
        /// unavailable until a label is selected.
        /// </summary>
        public bool _canModify = false;
        public bool _canDel = false;
        public TaskLabelEditViewModel()
        {
            // Holding the storage's own collection, not a copy, is what lets Add, Modify and Del
            // act on the scheduler's labels.
            this.Model =TaskManagerService.TaskManager.SchedulerStorage.AppointmentStorage.Labels;
            this.DisplayName = "任务标签编辑";

        }
        protected override object CreateView()
        {
            return new TaskLabelsEditView();
        }
        public void Add()
        {
            // IsNullOrEmpty lets a whitespace-only name through; only null and "" are rejected.
            if (string.IsNullOrEmpty(this.LabelDisplayName))
            {
                Microsoft.Windows.Controls.MessageBox.Show("标签名不能为空", "错误", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            else
            {
                foreach (var label in this.Model)
                {
                    // The == comparison is ordinal and case-sensitive, so "Work" and "work" count
                    // as different names.
                    if (label.DisplayName == LabelDisplayName)
                    {
                        Microsoft.Windows.Controls.MessageBox.Show("相同名字的标签已经存在", "错误", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return;

                    }

                }
                // If no color was ever chosen or selected, LabelColor is default(Color), with
                // every channel zero.
                AppointmentLabel newLabel = new AppointmentLabel(this.LabelColor, LabelDisplayName);

                Model.Add(newLabel);
                // Persisting right after each change keeps the saved labels in step with the
                // collection.
                TaskManagerService.TaskManager.SaveLabels();

            }

        }
        public bool CanModify
        {
            get
            {
                return _canModify;
            }
            set
            {
                _canModify = value;
                NotifyOfPropertyChange(() => CanModify);
            }
        }
        public void Modify()
        {
            // Writes the edit fields onto the selected label object in place, so anything showing
            // that label picks up the change.
            SelLabel.Color = LabelColor;
            SelLabel.DisplayName = LabelDisplayName;
            TaskManagerService.TaskManager.SaveLabels();

        }


        public bool CanDel
        {
            get
            {
                return _canDel;
            }
            set
            {
                _canDel = value;
                NotifyOfPropertyChange(() => CanDel);
            }
        }
        public void          Del()
        {
            // Removes the selected label from the live storage collection, then persists the
            // shortened list.
            Model.Remove(SelLabel);
            TaskManagerService.TaskManager.SaveLabels();

        }
    }
}
