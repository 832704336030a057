/*
 * Creates a new article under the catalog selected in the article tree, saves the tree, and opens
 * the article in an edit-mode document panel. A lazily created single instance owns the routed
 * command returned by Requery, and Excuted and CanExcute are its handlers. The CanExcuted flag can
 * disable the command even when a catalog is selected.
 */
using System.Windows.Input;

namespace Dalbetix.MyDocsLib
{
	class NewArticleCmd
    {
        static NewArticleCmd _instance;
        RoutedCommand _requery;
        bool _canExcuted;

        public static NewArticleCmd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NewArticleCmd();
                }
                return NewArticleCmd._instance;
            }
        }

        public bool CanExcuted
        {
            get
            {
                return _canExcuted;
            }
            set
            {
                _canExcuted = value;
            }
        }

        private NewArticleCmd()
        {
            CanExcuted = true;
			_requery = new RoutedCommand("New Article", typeof(NewArticleCmd));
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
            Catalog catalog = MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog;
            if (catalog == null)
            {
                return;
            }
            // The article is added to the catalog's Childs and given its parent through the view
            // model's Model before Save, so the saved tree already holds it when the editor opens.
            Article article = Article.CreateAsChild();
            catalog.Childs.Add(article);
            ArticleViewModel vm = new ArticleViewModel(article);
            vm.Model.ParentCatalog = catalog;
            MyDocsLibManager.Instance.ArticleManager.Save();

            //打开这个Model
            vm.IsEditMode = true;
            Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels.Add(vm);
        }

        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (Dalbetix.Core.DalbetixServiceManager.DalbetixSlnService.CurrentSln == null)
            {
                e.CanExecute = false;
                return;
            }
            if (!(MyDocsLibManager.Instance.ArticleManager.SelectedNode is Catalog))
            {
                e.CanExecute = false;
                return;
            }
            // This line is reached only with an open solution and a Catalog selected, so the flag
            // makes the final decision.
            e.CanExecute = CanExcuted;
        }
    }
}
