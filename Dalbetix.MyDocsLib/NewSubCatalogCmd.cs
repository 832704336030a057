/*
 * Adds a new catalog as a child of the selected catalog, or as a new root when nothing is
 * selected, then saves the whole article tree. A lazily created single instance owns the routed
 * command from Requery. Excuted does the insertion and logging. CanExcute enables the command only
 * while a solution is open, no Article is selected and the CanExcuted flag is true.
 */
using System.Windows.Input;

namespace Dalbetix.MyDocsLib
{
    public class NewSubCatalogCmd
    {
        static NewSubCatalogCmd _instance;
        RoutedCommand _requery;
        bool _canExcuted;

        public static NewSubCatalogCmd Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new NewSubCatalogCmd();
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

        private NewSubCatalogCmd()
        {
            CanExcuted = true;
            _requery = new RoutedCommand("New Sub Catalog Cmd", typeof(NewSubCatalogCmd));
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
            // With nothing selected, the new catalog becomes a root. Otherwise CanExcute has
            // already excluded Article selections, so the selected node is taken as the parent
            // Catalog.
            if (MyDocsLibManager.Instance.ArticleManager.SelectedNode == null)
            {
                catalog.Title = "新建目录";
                MyDocsLibManager.Instance.ArticleManager.Roots.Add(catalog);
                Dalbetix.Core.DalbetixServiceManager.LogServ.Info("新建目录命令: 新建‘"+catalog.Title+"在‘我的知识库/’路径下");
            }
            else
            {
                catalog.Title = "新建目录";
                (MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog).Childs.Add(catalog);
                catalog.ParentCatalog = MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog;
                // The log names the selected parent's title, not the new catalog's, followed by
                // the new catalog's path, which is computed after its ParentCatalog was set.
                Dalbetix.Core.DalbetixServiceManager.LogServ.Info("New Sub ParentCatalog Cmd: Add A New ParentCatalog: " + (MyDocsLibManager.Instance.ArticleManager.SelectedNode as Catalog).Title + " in: " + catalog.GetPath());
            }
            MyDocsLibManager.Instance.ArticleManager.Save();
        }

        /// <summary>
        /// Enabled with an open solution and a catalog or no node selected, then as CanExcuted says.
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
