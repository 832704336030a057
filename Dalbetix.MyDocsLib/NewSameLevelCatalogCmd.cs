/*
 * Adds a new catalog beside the selected one. It goes into the root list when nothing is selected
 * or the selected catalog has no parent; otherwise it goes into the selected catalog's parent.
 * Both branches give the same default title, log the addition and save the whole tree. A lazily
 * created single instance owns the routed command from Requery. CanExcute keeps Article selections
 * out, so Excuted treats a non-null selection as a Catalog.
 */
using System.Windows.Input;

namespace Dalbetix.MyDocsLib
{
    public class NewSameLevelCatalogCmd
    {

        static NewSameLevelCatalogCmd _instance;
        RoutedCommand _requery;
        bool _canExcuted;

        public static NewSameLevelCatalogCmd Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new NewSameLevelCatalogCmd();
                return _instance;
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

        private NewSameLevelCatalogCmd()
        {
            CanExcuted = true;
            _requery = new RoutedCommand("New Same Level Catalog Cmd", typeof(NewSameLevelCatalogCmd));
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
            Catalog catalog = Catalog.CreateAsChild();
            // A top-level catalog has no ParentCatalog, so its sibling becomes a new root. The
            // null test on SelectedNode comes first, and the short-circuit keeps a missing
            // selection from being dereferenced.
            if (MyDocsLibManager.Instance.ArticleManager.SelectedNode == null || (MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog).ParentCatalog == null)
            {
                catalog.Title = "新建目录";
                MyDocsLibManager.Instance.ArticleManager.Roots.Add(catalog);
                Dalbetix.Core.DalbetixServiceManager.LogServ.Info("New Same Level ParentCatalog Cmd: Add A New ParentCatalog: " + catalog.Title + " in 我的知识库/");
            }
            else
            {
                catalog.Title = "新建目录";
                (MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog).ParentCatalog.Childs.Add(catalog);
                // The parent link is assigned before logging, so the GetPath call below runs with
                // the parent already set.
                catalog.ParentCatalog = (MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog).ParentCatalog;
                Dalbetix.Core.DalbetixServiceManager.LogServ.Info("New Same Level ParentCatalog Cmd: Add A New ParentCatalog: " + catalog.Title + " in: "+catalog.GetPath());
            }
            MyDocsLibManager.Instance.ArticleManager.Save();
        }

		/// <summary>
		/// Same gate as NewSubCatalogCmd: an open solution and no article selected, then the
		/// CanExcuted flag.
		/// </summary>
		public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (Dalbetix.Core.DalbetixServiceManager.DalbetixSlnService.CurrentSln == null)
				e.CanExecute = false;
			else
				e.CanExecute = CanExcuted && !(MyDocsLibManager.Instance.ArticleManager.SelectedNode is Article);
		}
    }
}
