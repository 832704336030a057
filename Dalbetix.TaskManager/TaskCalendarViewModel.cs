/*
 * Shows tasks in a calendar document panel. The view it builds takes its scheduler storage from
 * the static task service rather than from the model passed to the constructor. The save, cancel
 * and close hooks do nothing.
 */
using Dalbetix.Core;
using Caliburn.Micro;
using System.ComponentModel;

namespace Dalbetix.TaskManager
{
    public sealed class TaskCalendarViewModel : DocumentPanelBase<Dalbetix.TaskManager.TaskManager>
    {
        public TaskCalendarViewModel(TaskManager model)
            : base(model)
        {
            DisplayName = "日历表";
        }

        #region PanelBase实现

        public override void Cancel()
        {

        }

        /// <summary>
        /// Leaves e untouched, so this panel never cancels its own closing.
        /// </summary>
        public override void PreViewClose(object sender,CancelEventArgs e)
        {

        }

        public override void Save()
        {

        }

        /// <summary>
        /// Each call returns a new view instance, whose calendar shows the task service's storage.
        /// </summary>
        protected override object CreateView()
        {
            var view = new TaskCalendarView();
            // Each new view gets the storage object held by the service's TaskManager at the
            // moment of this call.
            view.SchedulerControl.Storage = new TaskDataContext().SchedulerStorage;
            return view;
        }

        #endregion 
    }
}
