/*
 * A WPF value converter between a status type value and the matching status object held in the
 * shared TaskManager's scheduler storage. It relies on InitService having run. Convert returns
 * null when no stored status has that type.
 */
namespace Dalbetix.TaskManager
{
    #region Using Directives

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media.Animation;
    using DevExpress.Xpf.Scheduler;
    using DevExpress.XtraScheduler;

    #endregion

    /// <summary>
    /// 用于已存在的和自己构建的类型输出的转换
    /// </summary>
    class TaskStatusToAppointmentStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed AppointmentStatusType for this cast to work. The first
            // stored status with an equal Type is returned.
            foreach (AppointmentStatus state in TaskManagerService.TaskManager.SchedulerStorage.AppointmentStorage.Statuses)
                if (state.Type == (AppointmentStatusType)value)
                    return state;
            return null;
        }

        /// <summary>
        /// Gives back the type of the chosen storage status.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return (value as AppointmentStatus).Type;
        }
    }
}
