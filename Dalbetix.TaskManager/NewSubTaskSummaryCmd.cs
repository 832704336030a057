/*
 * Keeps one lazily created WPF RoutedCommand that adds a new child task under the currently
 * selected task. Excuted builds the child, shows it in an edit dialog through Caliburn's window
 * manager, and attaches it only when the dialog is accepted. CanExcute enables the command only
 * while a task is selected.
 */
using System.Windows.Input;
using Caliburn.Micro;

namespace Dalbetix.TaskManager
{
    public class NewSubTaskSummaryCmd
    {
        /// <summary>
        /// Created on the first read of Instance; the getter takes no lock.
        /// </summary>
        private static NewSubTaskSummaryCmd _instance = null;

        private RoutedCommand _requery;

        public static NewSubTaskSummaryCmd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NewSubTaskSummaryCmd();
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

        private NewSubTaskSummaryCmd()
        {

            CanExcuted = false;


            // A RoutedCommand has no handler of its own, so Excuted and CanExcute only run once
            // attached through a CommandBinding.
            _requery = new RoutedCommand("New Sub Task Cmd", typeof(NewSubTaskSummaryCmd));
        }

        public static RoutedCommand Requery
        {
            get
            {

                return Instance._requery;
            }
        }

        public void Excuted(object sender, ExecutedRoutedEventArgs e)
        {
            Task task = Task.CreateAsChild();
            TaskEditViewModel viewModel = new TaskEditViewModel(task,false);
            var wm = IoC.Get<IWindowManager>();
            // ShowDialog returns bool?, so a false or null result, such as a cancel, leaves the
            // new task out of the tree.
            if (wm.ShowDialog(viewModel) == true)
            {
                // SelectedTask is read again after the dialog closes, so the child joins whichever
                // task is selected at that moment.
                TaskManagerService.TaskManager.SelectedTask.Childs.Add(task);
            }
        }

        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (TaskManagerService.TaskManager.SelectedTask == null)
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
