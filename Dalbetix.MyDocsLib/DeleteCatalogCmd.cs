/*
 * Deletes the selected catalog after a confirmation warning that the articles under it are removed
 * too. CanExcute enables the routed command from Requery only with an open solution and a Catalog
 * selected. Excuted asks Yes/No with the catalog's title and calls ArticleManager.DelCatalog only
 * on Yes.
 */
using System.Windows;
using System.Windows.Input;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
	public class DeleteCatalogCmd
	{
		static DeleteCatalogCmd _instance;
		/// <summary>
		/// A single instance is created on first use, so every Requery read returns the same
		/// command.
		/// </summary>
		public static DeleteCatalogCmd Instance
		{
			get {
				if (_instance == null)
					_instance = new DeleteCatalogCmd ();
				return _instance;
			}
		}
		
		public bool CanExcuted { get; set; }
		
		private DeleteCatalogCmd ()
		{
			this.CanExcuted = true;
			this._requery = new RoutedCommand ("Delete Catalog Cmd", typeof(DeleteCatalogCmd));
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
            Catalog catalog = MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog;
            // Any answer other than Yes cancels the deletion, and the prompt states that the
            // catalog's articles go with it.
            if (MessageBox.Show("将会删除目录: " + catalog.Title + "包括下面的文章，确定要删除该目录吗？", "提醒", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                MyDocsLibManager.Instance.ArticleManager.DelCatalog(catalog);
			}
			
		}
		
		public void CanExcute (object sender, CanExecuteRoutedEventArgs e)
		{
			// Excuted reads catalog.Title after an as-cast, so this check is what lets it receive
			// a Catalog rather than null.
			if (DalbetixServiceManager.DalbetixSlnService.CurrentSln == null || !(MyDocsLibManager.Instance.ArticleManager.SelectedNode is Catalog)) {
				e.CanExecute = false;
			} else {
				e.CanExecute = true;
			}
		}
		
	}
}
