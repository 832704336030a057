/*
 * Deletes the selected article after the user confirms. CanExcute enables the routed command from
 * Requery only while a solution is open and the selected tree node is an Article. Excuted then
 * shows a Yes/No warning naming the article's title, and passes the article to
 * ArticleManager.DelArticle only on Yes.
 */
using System.Windows;
using System.Windows.Input;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
	public class DeleteArticleCmd
	{
		static DeleteArticleCmd _instance;
		/// <summary>
		/// This singleton is built lazily, and Requery reads through it, so the command object
		/// exists from the first time it is requested.
		/// </summary>
		public static DeleteArticleCmd Instance
		{
			get {
				if (_instance == null)
					_instance = new DeleteArticleCmd ();
				return _instance;
			}
		}
		
		public bool CanExcuted { get; set; }
		
		private DeleteArticleCmd ()
		{
			this.CanExcuted = true;
			this._requery = new RoutedCommand ("Delete Article Cmd", typeof(DeleteArticleCmd));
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
            // Any answer other than Yes leaves the article in place.
            if (MessageBox.Show("确定要删除文章 " + article.Title + " 吗？", "提醒", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                MyDocsLibManager.Instance.ArticleManager.DelArticle(article);
			}
			
		}
		
		public void CanExcute (object sender, CanExecuteRoutedEventArgs e)
		{
			// Excuted casts the selection with as and then reads its Title, so this check is what
			// ensures Excuted receives an Article.
			if (DalbetixServiceManager.DalbetixSlnService.CurrentSln == null || !(MyDocsLibManager.Instance.ArticleManager.SelectedNode is Article)) {
				e.CanExecute = false;
			} else {
				e.CanExecute = true;
			}
		}
		
	}

}
