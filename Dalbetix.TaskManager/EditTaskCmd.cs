/*
 * A lazily created single instance holds a RoutedCommand that opens a modal edit dialog for the
 * selected task. Excuted and CanExcute have the signatures of that command's execute and
 * can-execute handlers. Excuted starts an edit on the task before showing the dialog, then keeps
 * or rolls back the changes depending on the dialog result.
 */
using System.Windows.Input;
using System.Windows;

namespace Dalbetix.TaskManager
{
    using Caliburn.Micro;
    public class EditTaskCmd
    {
        private static EditTaskCmd _instance;
        private RoutedCommand _requery;

        public static EditTaskCmd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EditTaskCmd();
                }
                return _instance;
            }
        }

        private bool _canExcuted;
        public bool CanExcuted
        {
            get { return _canExcuted; }
            set { _canExcuted = value; }
        }

        private EditTaskCmd()
        {
            CanExcuted = false;
            _requery = new RoutedCommand("Edit Task Cmd", typeof(EditTaskCmd));
        }

        public static RoutedCommand Requery
        {
            get { return EditTaskCmd.Instance._requery; }
        }

        public void Excuted(object sender, ExecutedRoutedEventArgs e)
        {
            Task task = TaskManagerService.TaskManager.SelectedTask;
            TaskEditViewModel viewModel = new TaskEditViewModel(task,true);
            var windowManager = IoC.Get<IWindowManager>();
            // The edit must begin before the dialog opens so that changes made in it can be undone
            // by CancelEdit.
            task.BeginEdit();
            var res = windowManager.ShowDialog(viewModel, null);
            
            // ShowDialog returns a nullable bool, so both false and null cancel the edit.
            if (res==true)
            {
                task.ApplyEdit();
            }
            else
            {
                task.CancelEdit();
            }
        }

        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is enabled only when a task is selected and that task has a ParentTask.
            if (TaskManagerService.TaskManager.SelectedTask == null || TaskManagerService.TaskManager.SelectedTask.ParentTask==null)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }
    }
    
}
