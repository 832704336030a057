using System.Windows;
using System.Windows.Controls;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
    /// <summary>
    /// ArticleView.xaml 的交互逻辑
    /// </summary>
    public partial class ArticleView : UserControl
    {
        public ArticleView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The focused editor is the one the main window's rich edit bars serve.
        /// </summary>
        private void RECArticle_GotFocus(object sender, RoutedEventArgs e)
        {
            DalbetixServiceManager.DalbetixWorkBenchService.FocusedRichEditControl = RECArticle;
        }
    }
}
