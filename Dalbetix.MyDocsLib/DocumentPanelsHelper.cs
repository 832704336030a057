/*
 * Lookups over the workbench's open document panels.
 */
using Dalbetix.Core;
 
namespace Dalbetix.MyDocsLib
{
    static class DocumentPanelsHelper
    {
        /// <summary>
        /// Focuses the panel whose Content is exactly this view instance. Returns false without
        /// changing focus when no panel holds it.
        /// </summary>
        public static bool ActiveView(IDocumentPanel view) {
            foreach (var docPanel in DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels)
            {
                if (docPanel.Content==view)
                {
                    DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel = docPanel;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Matches articles by Id rather than by reference, so a different Article object with the
        /// same Id still finds its open panel. Panels that are not an ArticleView, or whose
        /// DataContext is not an ArticleViewModel, are skipped. Returns null when nothing matches.
        /// </summary>
        public static IDocumentPanel GetDocumentByModel(Article article)
        {
            ArticleViewModel vm;
            foreach (var doc in DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels)
            {
                if (doc.Content is ArticleView)
                {
                    vm = (doc.Content as ArticleView).DataContext as ArticleViewModel;
                    if (vm != null)
                    {
                        if (vm.Model.Id == article.Id) {
                            return doc;
                        }
                    }
                }
            }
            return null;
        }
    }
}
