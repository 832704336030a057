/*
 * Code-behind for the summary tree list, whose row Loaded handler re-expands the row's parent
 * node.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid.TreeList;

namespace Dalbetix.TaskManager
{
    /// <summary>
    /// Interaction logic for TaskSummaryView.xaml
    /// </summary>
    public partial class TaskSummaryView : UserControl
    {
         public TaskSummaryView()
        {
            InitializeComponent();
        }

         private void TaskCatagoryLoaded(object sender, RoutedEventArgs e)
         {
             // Both as-casts go unchecked, so another sender or DataContext type would throw here.
             ContentPresenter presenter = sender as ContentPresenter;
             TreeListRowData row = presenter.DataContext as TreeListRowData;
             if (row.Node.ParentNode != null)
             {
                 // Root rows have no parent and are skipped.
                 row.Node.ParentNode.CollapseAll();
                 row.Node.ParentNode.ExpandAll();
             }
         }
    }
}
