// Stand-in for DevExpress WPF docking (DevExpress.Xpf.Docking): the layout manager, layout groups
// (plain ItemsControls showing their items one after another) and panels (ContentControls with a
// Caption); no docking, tabs or captions are drawn.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Docking
{
    public enum ClosingBehavior
    {
        Default,
        ImmediatelyRemove
    }

    public class DockLayoutManager : ContentControl
    {
    }

    public class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(BaseLayoutItem));

        public object Caption
        {
            get { return GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
    }

    public class LayoutPanel : BaseLayoutItem
    {
    }

    public class DocumentPanel : LayoutPanel
    {
        public ICommand CloseCommand { get; set; }
    }

    public class LayoutGroup : ItemsControl
    {
        public Orientation Orientation { get; set; }

        public void Remove(BaseLayoutItem item)
        {
            Items.Remove(item);
        }
    }

    public class TabbedGroup : LayoutGroup
    {
        public double ItemWidth { get; set; }

        public double ItemHeight { get; set; }
    }

    public class DocumentGroup : LayoutGroup
    {
        public int SelectedTabIndex { get; set; }

        public ClosingBehavior ClosingBehavior { get; set; }
    }
}
