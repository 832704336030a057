/*
 * Opens the article selected in the article tree for editing. It either focuses the article's open
 * document panel and switches it to edit mode, or adds a new edit-mode view model to the workbench
 * panels. A lazily created single instance owns the routed command returned by Requery. Excuted
 * and CanExcute are the handlers for that command, and both read the shared selection from
 * MyDocsLibManager.
 */
using System.Windows.Input;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
    public class EditArticleCmd
    {
        static EditArticleCmd _instance;
        RoutedCommand _requery;
        bool _canExcuted;

        public static EditArticleCmd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EditArticleCmd();
                }
                return EditArticleCmd._instance;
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

        private EditArticleCmd()
        {
            CanExcuted = true;
            _requery = new RoutedCommand("Article Edit Cmd", typeof(EditArticleCmd));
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
            Article article = MyDocsLibManager.Instance.ArticleManager.SelectedNode as Article;
            if (article == null)
            {
                return;
            }
            // An open panel for this article is reused and the method returns, so no second panel
            // is added for the same article.
            IDocumentPanel doc = DocumentPanelsHelper.GetDocumentByModel(article);
            if (doc != null)
            {
                // Focus moves first, then the panel's content is cast to ArticleView and its
                // DataContext to ArticleViewModel to turn edit mode on.
                Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel = doc;
                ((doc.Content as ArticleView).DataContext as ArticleViewModel).IsEditMode = true;
                return;
            }
            ArticleViewModel vm = new ArticleViewModel(article);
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
            // This gate never reads the CanExcuted flag: only an open solution and a selected
            // Article decide enablement.
            if (!(MyDocsLibManager.Instance.ArticleManager.SelectedNode is Article))
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = true;
        }
    }
}
