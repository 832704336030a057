/*
 * Supplies one lazily created instance holding a RoutedCommand that previews the article selected
 * in the docs library, along with execute and can-execute handlers whose signatures fit a command
 * binding. Executing reads the article manager's selected node; an article already open in a
 * document panel is focused and taken out of edit mode, otherwise a new ArticleViewModel is added
 * to the workbench's panels. The command is enabled only while a solution is open and the selected
 * node is an Article.
 */
using System.Windows.Input;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
    public class PreviewArticleCmd
    {
        private static PreviewArticleCmd _instance=null;

        private RoutedCommand _requery;
        private bool _canExcuted;
        public static PreviewArticleCmd Instance
        {
            get
            {
                // The instance is built on first access to Instance or Requery.
                if (_instance == null)
                    _instance = new PreviewArticleCmd();
                return _instance;
            }
        }
        public bool CanExcuted { get => _canExcuted; set => _canExcuted = value; }
        private PreviewArticleCmd()
        {
            CanExcuted = true;
            _requery = new RoutedCommand("Article Preview Cmd", typeof(PreviewArticleCmd));
        }
        
        public static RoutedCommand Requery { get { return Instance._requery; } }

        public void Excuted(object sender, ExecutedRoutedEventArgs e)
        {
            Article article = MyDocsLibManager.Instance.ArticleManager.SelectedNode as Article;
            if (article == null)
                return;

            // Reusing an open panel keeps the same article from getting a second panel.
            IDocumentPanel panel = DocumentPanelsHelper.GetDocumentByModel(article);//查找是否该文档已经打开
            if (panel != null)
            {
                Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel = panel;
                ((panel.Content as ArticleView).DataContext as ArticleViewModel).IsEditMode = false;
            } else
            {
                ArticleViewModel viewModel = new ArticleViewModel(article);
                Dalbetix.Core.DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels.Add(viewModel);
            }
        }
        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both conditions must hold: an Article selected with no solution open still disables
            // the command.
            if (Dalbetix.Core.DalbetixServiceManager.DalbetixSlnService.CurrentSln == null ||
                !( MyDocsLibManager.Instance.ArticleManager.SelectedNode is Article))
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }
    }
}
