// Stand-in for DevExpress.Xpf.Grid's tree list: a plain TreeListControl (draws nothing) holding
// the ItemsSource, columns and view (with its selected rows) that TaskSummaryView sets, and the
// row/node types its row template reads.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public enum TreeDerivationMode
    {
        Selfreference,
        ChildNodesSelector
    }

    public class TreeListControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(TreeListControl));

        public TreeListControl()
        {
            Columns = new ObservableCollection<TreeListColumn>();
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        // No setter at all: the XAML compiler refuses a property element for a private one.
        public ObservableCollection<TreeListColumn> Columns { get; }

        public TreeListView View { get; set; }
    }

    public class TreeListColumn : DependencyObject
    {
        public string FieldName { get; set; }
    }

    public class TreeListView : DependencyObject
    {
        public static readonly DependencyProperty SelectedRowsProperty =
            DependencyProperty.Register("SelectedRows", typeof(ObservableCollection<object>), typeof(TreeListView));

        // The selected rows' items; nothing is drawn or selected here, so this stays as it is set.
        public ObservableCollection<object> SelectedRows
        {
            get { return (ObservableCollection<object>)GetValue(SelectedRowsProperty); }
            set { SetValue(SelectedRowsProperty, value); }
        }

        public TreeDerivationMode TreeDerivationMode { get; set; }

        public string ChildNodesPath { get; set; }

        public DataTemplate DataRowTemplate { get; set; }
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListRowData
    {
        public TreeListNode Node { get; set; }
    }

    public class TreeListNode
    {
        public TreeListNode()
        {
            Nodes = new List<TreeListNode>();
        }

        public TreeListNode ParentNode { get; set; }

        public List<TreeListNode> Nodes { get; private set; }

        public bool IsExpanded { get; set; }

        public void ExpandAll()
        {
            SetExpanded(true);
        }

        public void CollapseAll()
        {
            SetExpanded(false);
        }

        void SetExpanded(bool expanded)
        {
            IsExpanded = expanded;
            foreach (TreeListNode node in Nodes)
            {
                node.SetExpanded(expanded);
            }
        }
    }
}
