// Stand-in for DevExpress.Xpf.Scheduler: the storage of appointment labels and statuses, and a
// plain SchedulerControl (draws nothing) with its storage and three menu customization lists. The storage
// classes hold no WPF-typed field (a label keeps its colour as ARGB), so they load under Mono;
// only AppointmentLabel's Color members name a WPF type, as its callers do.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.XtraScheduler;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/scheduler", "DevExpress.Xpf.Scheduler")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid.TreeList")]

namespace DevExpress.Xpf.Scheduler
{
    public class SchedulerControl : Control
    {
        public SchedulerControl()
        {
            DefaultMenuCustomizations = new ObservableCollection<object>();
            TimeRulerMenuCustomizations = new ObservableCollection<object>();
            AppointmentMenuCustomizations = new ObservableCollection<object>();
        }

        public ObservableCollection<object> DefaultMenuCustomizations { get; }

        public ObservableCollection<object> TimeRulerMenuCustomizations { get; }

        public ObservableCollection<object> AppointmentMenuCustomizations { get; }

        public SchedulerStorage Storage { get; set; }
    }

    public class SchedulerStorage
    {
        public SchedulerStorage()
        {
            AppointmentStorage = new AppointmentStorage();
        }

        public AppointmentStorage AppointmentStorage { get; private set; }
    }

    /// <summary>
    /// Starts with a few standard labels (the first, "None", is label 0) and one status per
    /// standard AppointmentStatusType.
    /// </summary>
    public class AppointmentStorage
    {
        public AppointmentStorage()
        {
            Labels = new ObservableCollection<AppointmentLabel>
            {
                new AppointmentLabel(0xFFFFFFFF, "None"),
                new AppointmentLabel(0xFFFFC2BE, "Important"),
                new AppointmentLabel(0xFFA8D5FF, "Business"),
                new AppointmentLabel(0xFFC1F49C, "Personal"),
                new AppointmentLabel(0xFFF3E4C7, "Vacation")
            };
            Statuses = new ObservableCollection<AppointmentStatus>
            {
                new AppointmentStatus(AppointmentStatusType.Free, "Free"),
                new AppointmentStatus(AppointmentStatusType.Tentative, "Tentative"),
                new AppointmentStatus(AppointmentStatusType.Busy, "Busy"),
                new AppointmentStatus(AppointmentStatusType.OutOfOffice, "Out Of Office"),
                new AppointmentStatus(AppointmentStatusType.WorkingElsewhere, "Working Elsewhere")
            };
        }

        public ObservableCollection<AppointmentLabel> Labels { get; private set; }

        public ObservableCollection<AppointmentStatus> Statuses { get; private set; }
    }

    public class AppointmentLabel
    {
        uint _argb;

        public AppointmentLabel(System.Windows.Media.Color color, string displayName)
        {
            Color = color;
            DisplayName = displayName;
        }

        internal AppointmentLabel(uint argb, string displayName)
        {
            _argb = argb;
            DisplayName = displayName;
        }

        public System.Windows.Media.Color Color
        {
            get { return System.Windows.Media.Color.FromArgb((byte)(_argb >> 24), (byte)(_argb >> 16), (byte)(_argb >> 8), (byte)_argb); }
            set { _argb = (uint)value.A << 24 | (uint)value.R << 16 | (uint)value.G << 8 | value.B; }
        }

        public string DisplayName { get; set; }
    }

    public class AppointmentStatus
    {
        public AppointmentStatus(AppointmentStatusType type, string displayName)
        {
            Type = type;
            DisplayName = displayName;
        }

        public AppointmentStatusType Type { get; private set; }

        public string DisplayName { get; set; }
    }
}

// Named by using directives only; these keep the namespaces in existence.
namespace DevExpress.Xpf.Scheduler.UI
{
    internal static class NamespaceAnchor
    {
    }
}

namespace DevExpress.Xpf.Scheduler.Drawing
{
    internal static class NamespaceAnchor
    {
    }
}
