/*
 * Keeps one lazily created RoutedCommand that shows the shared task summary document in the
 * workbench. Excuted adds TaskSummaryViewModel to DocumentPanels when it is absent and focuses it
 * when it is present, so repeated runs never open a second copy. CanExcute enables the command
 * only while a solution is loaded.
 */
using System;
using System.Windows.Input;
using Dalbetix.Core;
using ICSharpCode.Core;

namespace Dalbetix.TaskManager
{
    public class OpenSummaryViewCmd
    {
        private static OpenSummaryViewCmd _instance = null;

        private RoutedCommand _requery;

        public static OpenSummaryViewCmd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OpenSummaryViewCmd();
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

        private OpenSummaryViewCmd()
        {

            CanExcuted = false;


            _requery = new RoutedCommand("Open Summary View Cmd", typeof(OpenSummaryViewCmd));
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
           
            // IndexOf returns -1 when the summary view model is not among the open document
            // panels.
            if (DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels.IndexOf(TaskManagerService.TaskSummaryViewModel) == -1)
            {
                DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels.Add(TaskManagerService.TaskSummaryViewModel);
            }
            else
            {
                // The view is already open, so focusing it stands in for a second Add, which would
                // list the same panel twice.
                DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel = TaskManagerService.TaskSummaryViewModel;
            }
            

        }

        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With no current solution, the command stays disabled.
            if (DalbetixServiceManager.DalbetixSlnService.CurrentSln == null)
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
