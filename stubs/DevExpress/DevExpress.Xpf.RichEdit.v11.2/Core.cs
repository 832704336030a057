// Stand-in for DevExpress WPF core (DevExpress.Xpf.Core): DXWindow is a plain Window, it draws nothing of its own.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window
    {
    }
}

namespace DevExpress.Xpf.Core.Native
{
    // TaskCalendarView's code imports this namespace and uses nothing of it.
    internal static class NativeNamespace
    {
    }
}
