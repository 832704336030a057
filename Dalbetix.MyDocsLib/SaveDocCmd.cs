/*
 * Supplies one lazily created instance holding a RoutedCommand that saves the workbench's focused
 * document panel, along with execute and can-execute handlers whose signatures fit a command
 * binding. Saving is enabled only while a solution is open and a focused panel exists that reports
 * itself both valid and dirty.
 */
using System.Windows.Input;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
    public class SaveDocCmd
    {
        private static SaveDocCmd _instance = null;
        private RoutedCommand _requery;
        private bool _canExcuted;
        public static SaveDocCmd Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SaveDocCmd();
                return _instance;
            }
        }
        public bool CanExcuted
        {
            get { return _canExcuted; }
            set { _canExcuted = value; }
        }
        private SaveDocCmd()
        {
            CanExcuted = false;
            _requery = new RoutedCommand("Article Save Cmd", typeof(SaveDocCmd));

        }
        public static RoutedCommand Requery { get { return Instance._requery; } }

        public void Excuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Focus can be empty when this runs, so the panel is checked again before Save is
            // called.
            if (Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel != null)
                Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel.Save();
        }
        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With no open solution the command is disabled right away, whatever panel has focus.
            if (Dalbetix.Core.DalbetixServiceManager.DalbetixSlnService.CurrentSln == null)
            {
                e.CanExecute = false;
                return;
            }
            if (Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel != null)
            {
                // Both flags must be true: a panel with unsaved edits that fails validation cannot
                // be saved, and a valid panel with no changes has nothing to save.
                e.CanExecute = Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel.IsVaild &&
                               Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel.IsDirty;
            }
            else
                e.CanExecute = false;
        }
    }
}
