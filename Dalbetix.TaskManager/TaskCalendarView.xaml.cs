/*
 * Sets up the calendar view and clears the scheduler's menu customizations for the default area,
 * the time ruler and appointments.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Scheduler.UI;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Services;
using DevExpress.Xpf.Scheduler.Drawing;
using DevExpress.Xpf.Core.Native;
using System.Linq.Expressions;


namespace Dalbetix.TaskManager
{
    public partial class TaskCalendarView : UserControl
    {
        public TaskCalendarView()
        {
            InitializeComponent();


            // Runs after InitializeComponent, which loads the markup that SchedulerControl comes
            // from.
            SchedulerControl.DefaultMenuCustomizations.Clear();
            SchedulerControl.TimeRulerMenuCustomizations.Clear();
            SchedulerControl.AppointmentMenuCustomizations.Clear();
        }
    }
}
