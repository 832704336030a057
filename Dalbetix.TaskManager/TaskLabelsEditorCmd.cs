/*
 * Keeps one lazily created instance of this class, which owns a RoutedCommand that Requery
 * exposes. Executing it shows a new label-editing view model as a dialog through the window
 * manager from Caliburn.Micro's IoC container, then saves the task labels.
 */
namespace Dalbetix.TaskManager
{
    #region using directives

    using Core;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Caliburn.Micro;

    #endregion

    class TaskLabelsEditorCmd
    {

        private static TaskLabelsEditorCmd _instance;
        private RoutedCommand _requery;
       
        public static TaskLabelsEditorCmd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TaskLabelsEditorCmd();
                }
                return _instance;
            }
        }



        private TaskLabelsEditorCmd()
        {
            CanExcuted = false;
            // Built once in the private constructor, so every Requery read returns this same
            // command.
            _requery = new RoutedCommand("Task Labels Editor Cmd", typeof(TaskLabelsEditorCmd));
        }

        public static RoutedCommand Requery
        {
            get { return Instance._requery; }
        }

        public void Excuted(object sender, ExecutedRoutedEventArgs e)
        {
            IWindowManager windowManager = IoC.Get<IWindowManager>();
            // The dialog's result is ignored, so the SaveLabels call below runs however the dialog
            // is closed.
            windowManager.ShowDialog(new TaskLabelEditViewModel(), null);

            TaskManagerService.TaskManager.SaveLabels();
        }

        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, with no check for a loaded solution.
            e.CanExecute = true;
        }
        private bool _canExcuted;

        public bool CanExcuted
        {
            get { return _canExcuted; }
            set { _canExcuted = value; }
        }
    }
}
