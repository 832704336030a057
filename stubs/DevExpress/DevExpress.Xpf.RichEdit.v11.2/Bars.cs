// Stand-in for DevExpress WPF bars (DevExpress.Xpf.Bars): the bar manager, its bar items and the
// links that name them by BarItemName or hold the item they were added for; they only hold what the
// XAML and code set and draw nothing of their own.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    public class BarManager : ContentControl
    {
        public Collection<BarItem> Items { get; } = new Collection<BarItem>();
    }

    public class BarItem : FrameworkContentElement
    {
        public object Content { get; set; }

        public ICommand Command { get; set; }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarCheckItem : BarItem
    {
    }

    public class BarEditItem : BarItem
    {
    }

    public class BarSplitButtonItem : BarItem
    {
    }

    [ContentProperty("ItemLinks")]
    public class BarSubItem : BarItem
    {
        public Collection<BarItemLink> ItemLinks { get; } = new Collection<BarItemLink>();
    }

    public class BarItemLink : FrameworkContentElement
    {
        public string BarItemName { get; set; }

        public BarItem Item { get; internal set; }
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink { Item = item };
            Add(link);
            return link;
        }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarCheckItemLink : BarItemLink
    {
    }

    public class BarEditItemLink : BarItemLink
    {
    }

    public class BarSplitButtonItemLink : BarItemLink
    {
    }

    public class BarSubItemLink : BarItemLink
    {
    }
}
