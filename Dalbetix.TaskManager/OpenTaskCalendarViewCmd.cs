/*
 * Keeps one lazily created instance of this class, which owns a single RoutedCommand that Requery
 * exposes. Excuted and CanExcute carry that command's execute and can-execute logic. Executing it
 * opens the task calendar view model as a workbench document panel the first time, and only
 * focuses it after that. The command is enabled only while a current solution is loaded.
 */
namespace Dalbetix.TaskManager
{
    #region using directives

    using Core;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    
    #endregion

    public class OpenTaskCalendarViewCmd
    {
        /// <summary>
        /// Created on the first read of Instance and reused for every read after that.
        /// </summary>
        private static OpenTaskCalendarViewCmd _instance;
        private RoutedCommand _requery;

        public static OpenTaskCalendarViewCmd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OpenTaskCalendarViewCmd();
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

        private OpenTaskCalendarViewCmd()
        {
            CanExcuted = false;


            // The command's name and owner type go to the RoutedCommand; because it lives on the
            // single instance, every caller shares one command object.
            _requery = new RoutedCommand("Task Calendar View Cmd", typeof(OpenTaskCalendarViewCmd));
        }

        
        /// <summary>
        /// To make this command can allow to be executed, CanExecuted Event will be raise.
        /// </summary>
        public static RoutedCommand Requery
        {
            // Going through Instance means reading Requery also creates the singleton if it does
            // not yet exist.
            get { return Instance._requery; }
        }

        /// <summary>
        /// Executed event.
        /// </summary>
        public void Excuted(object sender, ExecutedRoutedEventArgs e)
        {

            // IndexOf returns -1 only when the view model is not yet among the panels, so it is
            // added once; a later run does not add a duplicate but focuses the existing panel.
            if (DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels.IndexOf(TaskManagerService.TaskCalendarViewModel) == -1)
            {
                DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels.Add(TaskManagerService.TaskCalendarViewModel);
            }
            else
            {
                DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel = TaskManagerService.TaskCalendarViewModel;
            }
        }

        /// <summary>
        /// CanExecuted event.
        /// </summary>
        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With no current solution the command reports it cannot run, so the calendar cannot
            // be opened before a solution is loaded.
            if(DalbetixServiceManager.DalbetixSlnService.CurrentSln == null)
                e.CanExecute = false;
            else
            {
                e.CanExecute = true;
            }
        }
    }
}
