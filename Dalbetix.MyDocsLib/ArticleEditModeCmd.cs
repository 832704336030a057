/*
 * Holds one routed command for editing an article, reached through a singleton that is created
 * lazily. CanExcute enables the command only while a solution is open and the article tree's
 * selected node is an Article.
 */
using System.Windows;
using System.Windows.Input;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
	internal class ArticleEditModeCmd
	{
		static ArticleEditModeCmd _instance;
		/// <summary>
		/// The instance is created on first access, and later calls return the same object, so
		/// every Requery read yields one shared RoutedCommand.
		/// </summary>
		public static ArticleEditModeCmd Instance
		{
			get {
				if (_instance == null)
					_instance = new ArticleEditModeCmd ();
				return _instance;
			}
		}
		
		public bool CanExcuted { get; set; }
		
		private ArticleEditModeCmd ()
		{
			this.CanExcuted = true;
			this._requery = new RoutedCommand ("Article EditMode", typeof(ArticleEditModeCmd));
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
            Article article = MyDocsLibManager.Instance.ArticleManager.SelectedNode as Article;
		}
		
		public void CanExcute (object sender, CanExecuteRoutedEventArgs e)
		{
			// A null selection also fails the is-check, so the command stays disabled when nothing
			// is selected.
			if (DalbetixServiceManager.DalbetixSlnService.CurrentSln == null || !(MyDocsLibManager.Instance.ArticleManager.SelectedNode is Article)) {
				e.CanExecute = false;
			} else {
				e.CanExecute = true;
			}
		}
	}

}
