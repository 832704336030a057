using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dalbetix.MyDocsLib
{
    /// <summary>
    /// DocsLibSmartTreeView.xaml 的交互逻辑
    /// </summary>
    public partial class DocsLibSmartTreeView : UserControl
    {
        public DocsLibSmartTreeView()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Preview tunnels before the TreeViewItem handles the click, so SelectedItem is still the
        /// selection from before this click: the clicked node is the panel's DataContext. On a
        /// double-click the first click has already selected the node.
        /// </summary>
        private void StackPanel_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            StackPanel panel = sender as StackPanel;
            if (panel.DataContext != null)
            {
                object selected = panel.DataContext;
                if (selected is IArticleNode)
                {
                    MyDocsLibManager.Instance.ArticleManager.SelectedNode = selected as IArticleNode;
                }
                if (e.ClickCount == 2 && e.ChangedButton == MouseButton.Left)
                {
                    TreeViewItem item = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
                    if (item != null)
                        item.IsExpanded = !item.IsExpanded;
                }
            }
        }
        /// <summary>
        /// Starting from OriginalSource finds the innermost item, even when an outer item's handler
        /// runs first. Handled stops the other items' handlers from re-selecting.
        /// </summary>
        private void TreeViewItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
                item.Focus();
                // A DataContext that is not an IArticleNode clears SelectedNode to null.
                MyDocsLibManager.Instance.ArticleManager.SelectedNode = item.DataContext as IArticleNode;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Matches the exact type only, not subclasses. Returns null when the root is passed
        /// without a match.
        /// </summary>
        private static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            while (source != null && source.GetType() != typeof(T))
                source = VisualTreeHelper.GetParent(source);
            return source;
        }
     }
    
}
