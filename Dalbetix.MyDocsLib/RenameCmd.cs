/*
 * Opens a title-change dialog for the selected catalog through Caliburn.Micro's window manager.
 * The routed command from Requery is enabled only with an open solution and a Catalog selected,
 * and Excuted checks the selection type again before showing the dialog.
 */
using System.Windows;
using System.Windows.Input;
using Dalbetix.Core;
using Caliburn.Micro;

namespace Dalbetix.MyDocsLib
{
	public class RenameCmd
	{
		static RenameCmd _instance;
		public static RenameCmd Instance
		{
			get {
				if (_instance == null)
					_instance = new RenameCmd ();
				return _instance;
			}
		}
		
		public bool CanExcuted { get; set; }
		
		private RenameCmd ()
		{
			// This flag starts false, while the delete commands start theirs true; enablement is
			// decided by CanExcute from the selection instead.
			this.CanExcuted = false;
			this._requery = new RoutedCommand ("Catalog Rename Cmd", typeof(RenameCmd));
		}
		RoutedCommand _requery;
		public static RoutedCommand Requery
		{
			get { 
				return Instance._requery; 
			}
		}
		
		public void Excuted (object sender, ExecutedRoutedEventArgs e)
		{
            // The type is checked again so that a selection that changed after CanExcute ran
            // cannot open the dialog with a null catalog.
            if (MyDocsLibManager.Instance.ArticleManager.SelectedNode is Catalog)
            {
                IWindowManager windowManager = IoC.Get<IWindowManager>();
                // IoC resolves the registered IWindowManager, ShowDialog opens
                // ChangeTitleViewModel as a modal dialog, and null passes no extra window
                // settings.
                windowManager.ShowDialog(new ChangeTitleViewModel(MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog), null);
            }
			
		}
		
		public void CanExcute (object sender, CanExecuteRoutedEventArgs e)
		{
			// A null selection also fails the is-check, keeping the command disabled when nothing
			// is selected.
			if (DalbetixServiceManager.DalbetixSlnService.CurrentSln == null || !(MyDocsLibManager.Instance.ArticleManager.SelectedNode is Catalog)) {
				e.CanExecute = false;
			} else {
				e.CanExecute = true;
			}
		}
	}

}
