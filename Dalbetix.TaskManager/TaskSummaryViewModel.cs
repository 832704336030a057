/*
 * A task report panel that keeps the service's selected task in step with SelectedRows. Any change
 * to that collection makes its first item the service's SelectedTask, or sets SelectedTask to null
 * once the collection is empty. The view model also exposes the service's TaskManager and creates
 * a new view on each call.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Dalbetix.Core;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Scheduler;

namespace Dalbetix.TaskManager
{
    public class TaskSummaryViewModel : DocumentPanelBase<Dalbetix.TaskManager.TaskManager>
    {
        /// <summary>
        /// Set from the static service at the end of the constructor, not from the constructor
        /// argument.
        /// </summary>
        public TaskManager TaskManager { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<object> SelectedRows { get; set; }

        public TaskSummaryViewModel(Dalbetix.TaskManager.TaskManager model)
            : base(model)
        {
            DisplayName = "任务报表";

            SelectedRows = new System.Collections.ObjectModel.ObservableCollection<object>();

            SelectedRows.CollectionChanged += 
                (sender, args) => 
                {
                    if (SelectedRows.Count != 0)
                    {
                        // Only the first row counts, so selecting rows [a, b] sets SelectedTask to
                        // a. A first row that is not a Task gives null through as.
                        TaskManagerService.TaskManager.SelectedTask = SelectedRows[0] as Task;
                    }
                    else
                    {
                        TaskManagerService.TaskManager.SelectedTask = null;
                    }
                };
            // Assigned after the handler is attached, so it does not depend on any selection
            // having happened.
            this.TaskManager = TaskManagerService.TaskManager;

        }

        public void DataChanged()
        {

        }
        
        #region PanelBase实现

        public override void Cancel()
        {

        }

        /// <summary>
        /// Leaves e unchanged, so closing is never cancelled here.
        /// </summary>
        public override void PreViewClose(object sender, CancelEventArgs e)
        {

        }

        public override void Save()
        {

        }

        protected override object CreateView()
        {
            return new TaskSummaryView();
        }
        #endregion
    }
}
