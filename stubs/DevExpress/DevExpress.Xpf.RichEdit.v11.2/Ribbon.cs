// Stand-in for DevExpress WPF ribbon (DevExpress.Xpf.Ribbon): the ribbon, its pages and groups of
// bar item links; they only hold what the XAML sets and draw nothing of their own.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Ribbon
{
    [ContentProperty("Categories")]
    public class RibbonControl : Control
    {
        public Collection<RibbonDefaultPageCategory> Categories { get; } = new Collection<RibbonDefaultPageCategory>();

        public Collection<BarItemLink> ToolbarItemLinks { get; } = new Collection<BarItemLink>();
    }

    [ContentProperty("Pages")]
    public class RibbonDefaultPageCategory : FrameworkContentElement
    {
        public Collection<RibbonPage> Pages { get; } = new Collection<RibbonPage>();
    }

    [ContentProperty("Groups")]
    public class RibbonPage : FrameworkContentElement
    {
        public string Caption { get; set; }

        public Collection<RibbonPageGroup> Groups { get; } = new Collection<RibbonPageGroup>();
    }

    [ContentProperty("ItemLinks")]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public string Caption { get; set; }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    [ContentProperty("ItemLinks")]
    public class BarButtonGroup : BarItem
    {
        public Collection<BarItemLink> ItemLinks { get; } = new Collection<BarItemLink>();
    }

    public class BarButtonGroupLink : BarItemLink
    {
    }
}
