/*
 * Wraps a Task for the edit dialog and keeps CanSave equal to the model's IsValid. It also holds a
 * pattern Appointment whose RecurrenceInfo is loaded from the task's recurrence XML and start
 * time. The view is handed that same RecurrenceInfo object, so edits made there land on it. Save
 * writes it back to the model as XML and closes with true; Cancel closes with false without
 * writing the recurrence back.
 */
using Dalbetix.Core;
using DevExpress.XtraScheduler;
using ICSharpCode.Core;
using System.Threading.Tasks;
using System.Windows;


namespace Dalbetix.TaskManager
{
    public sealed class TaskEditViewModel : ScreenBase<Task>
    {

        public TaskManager TaskManager { get; set; }

        private bool _canSave = false;
        public Appointment Appointment { get; set; }
        public TaskEditViewModel(Task model, bool isEdit)
        {
            this.Model = model;
            this.DisplayName = "任务编辑框";
            CanSave = Model.IsValid;
            // Re-evaluating on every property change keeps a bound Save control enabled only while
            // the task is valid.
            Model.PropertyChanged += (sender, args) =>
            {
                CanSave = Model.IsValid;
            };
            TaskManager = TaskManagerService.TaskManager;
            Appointment = new Appointment(AppointmentType.Pattern);
            Appointment.RecurrenceInfo.FromXml(this.Model.RecurrenceInfo);
            // Start is assigned after FromXml, so the task's StartDT replaces any start date
            // carried in the XML.
            this.Appointment.RecurrenceInfo.Start = this.Model.StartDT;
            


        }
       
        protected override object CreateView()
        {
            return new TaskEditView() { RecurrenceInfo = this.Appointment.RecurrenceInfo };

        }
        public void Save()
        {
            // Serializing here, not on each edit, means the model's recurrence string changes only
            // when Save runs.
            Model.RecurrenceInfo = Appointment.RecurrenceInfo.ToXml();
            this.TryClose(true);

        }
        public void Cancel()
        {
            this.TryClose(false);
          
        }
        public bool CanSave
        {
            get
            {
                return _canSave;
            }
            set
            {
                _canSave = value;
                // Raising the notification lets bindings on CanSave refresh whenever validity
                // flips.
                NotifyOfPropertyChange(() => CanSave);
            }
        }
    }
}
