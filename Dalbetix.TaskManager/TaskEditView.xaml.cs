/*
 * Shows a RecurrenceInfo in radio buttons, combo boxes, check boxes, a count box and a date
 * picker, and writes the user's edits back into that same object. Assigning RecurrenceInfo pushes
 * its Type, WeekDays, WeekOfMonth and Range into the controls. Each click or selection handler
 * then changes one field of the held object in place. The held object is the only state the
 * handlers share, and they read it without a null check, so the property must hold an object
 * before the user touches any control.
 */
using DevExpress.XtraScheduler;
using Microsoft.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
namespace Dalbetix.TaskManager
{
    public partial class TaskEditView : UserControl
    {
        public TaskEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backing field for the recurrence being edited. The handlers below change the object it
        /// points to and never replace it.
        /// </summary>
        RecurrenceInfo _recurrenceInfo = null;
        public RecurrenceInfo RecurrenceInfo
        {
            get { return _recurrenceInfo; }
            set 
            {
                // The reference is stored even when it is null. In that case the method returns
                // early, and the controls keep showing whatever an earlier value put there.
                _recurrenceInfo = value;
                if (_recurrenceInfo == null)
                {
                    return;
                }
                //周期类
                switch (_recurrenceInfo.Type)
                {
                    // Daily uses the weekday mask to choose its sub-option. A mask of exactly
                    // WorkDays selects the workday button, and any other mask, including EveryDay
                    // or a single day, selects the every-day button. A Type outside these four
                    // cases changes no type button.
                    case RecurrenceType.Daily:
                        rbDaily.IsChecked = true;
                        if (_recurrenceInfo.WeekDays == WeekDays.WorkDays)
                        {
                            rbWorkDay.IsChecked = true;
                        }
                        else
                        {
                            rbEveryDay.IsChecked = true;
                        }
                        break;
                    case RecurrenceType.Weekly:
                        rbWeekly.IsChecked = true;
                        break;
                    case RecurrenceType.Monthly:
                        rbMonthly.IsChecked = true;
                        break;
                    case RecurrenceType.Yearly:
                        rbYearly.IsChecked = true;
                        break;
                }
                //WeekDay
                switch (_recurrenceInfo.WeekDays)
                {
                    // This combo index layout is shared with cbWeekDays_SelectionChanged: 0 to 6
                    // are Monday to Sunday, 7 is WorkDays, 8 is WeekendDays and 9 is EveryDay.
                    // Both combos of the pair get the same index. A mixed mask not listed here,
                    // such as Monday plus Wednesday, matches no case and leaves both combos on
                    // their earlier selection.
                    case WeekDays.EveryDay:
                        cbWeekDays.SelectedIndex = 9;
                        cbWeekDays1.SelectedIndex = 9;
                        break;
                    case WeekDays.WeekendDays:
                        cbWeekDays.SelectedIndex = 8;
                        cbWeekDays1.SelectedIndex = 8;
                        break;
                    case WeekDays.WorkDays:
                        cbWeekDays.SelectedIndex = 7;
                        cbWeekDays1.SelectedIndex = 7;
                        break;
                    case WeekDays.Monday:
                        cbWeekDays.SelectedIndex = 0;
                        cbWeekDays1.SelectedIndex = 0;
                        break;
                    case WeekDays.Tuesday:
                        cbWeekDays.SelectedIndex = 1;
                        cbWeekDays1.SelectedIndex = 1;
                        break;
                    case WeekDays.Wednesday:
                        cbWeekDays.SelectedIndex = 2;
                        cbWeekDays1.SelectedIndex = 2;
                        break;
                    case WeekDays.Thursday:
                        cbWeekDays.SelectedIndex = 3;
                        cbWeekDays1.SelectedIndex = 3;
                        break;
                    case WeekDays.Friday:
                        cbWeekDays.SelectedIndex = 4;
                        cbWeekDays1.SelectedIndex = 4;
                        break;
                    case WeekDays.Saturday:
                        cbWeekDays.SelectedIndex = 5;
                        cbWeekDays1.SelectedIndex = 5;
                        break;
                    case WeekDays.Sunday:
                        cbWeekDays.SelectedIndex = 6;
                        cbWeekDays1.SelectedIndex = 6;
                        break;
                }
                //WeekDay(everydays)
                cbMonday.IsChecked = ((_recurrenceInfo.WeekDays & WeekDays.Monday) != 0);
                // Each day box shows its own bit of the mask, as Monday's does above. For example,
                // WorkDays checks Monday to Friday and clears Saturday and Sunday.
                cbTuesday.IsChecked = ((_recurrenceInfo.WeekDays & WeekDays.Tuesday) != 0);
                cbWednesday.IsChecked = ((_recurrenceInfo.WeekDays & WeekDays.Wednesday) != 0);
                cbThursday.IsChecked = ((_recurrenceInfo.WeekDays & WeekDays.Thursday) != 0);
                cbFriday.IsChecked = ((_recurrenceInfo.WeekDays & WeekDays.Friday) != 0);
                cbSaturday.IsChecked = ((_recurrenceInfo.WeekDays & WeekDays.Saturday) != 0);
                cbSunday.IsChecked = ((_recurrenceInfo.WeekDays & WeekDays.Sunday) != 0);
                //WeekOfMonth
                if (_recurrenceInfo.WeekOfMonth == WeekOfMonth.None)
                {
                    // Both members of each radio pair are set, so the duplicated controls agree.
                    rbNoneWeekOfMonth.IsChecked = true;
                    rbNoneWeekOfMonth1.IsChecked = true;
                }
                else
                {
                    rbWeekOfMonth.IsChecked = true;
                    rbWeekOfMonth1.IsChecked = true;
                    // The index is the enum value minus one, which reverses
                    // cbWeekOfMonth_SelectionChanged. With DevExpress numbering None as 0 and
                    // First as 1, Third gives 3 - 1 = 2.
                    cbWeekOfMonth.SelectedIndex = (int)_recurrenceInfo.WeekOfMonth - 1;
                    cbWeekOfMonth1.SelectedIndex = (int)_recurrenceInfo.WeekOfMonth - 1;
                }
                    //结束
                switch (_recurrenceInfo.Range)
                {
                    // Only the branch matching Range writes its value control. The count box and
                    // date picker of the options not selected keep their earlier values.
                    case RecurrenceRange.NoEndDate:
                        rbNoEndDate.IsChecked = true;
                        break;
                    case RecurrenceRange.OccurrenceCount:
                        rbOcurrenceCount.IsChecked = true;
                        iuOcurrenceCount.Value = _recurrenceInfo.OccurrenceCount;
                        break;
                    case RecurrenceRange.EndByDate:
                        rbEndDate.IsChecked = true;
                        dtpEndDate.Value = _recurrenceInfo.End;
                        break;
                }
            }
        }

        #region 周期类型单击事件
        /// <summary>
        /// Each type button writes only when it ends up checked, so a click that leaves it
        /// unchecked changes nothing. The handler touches no other field, so switching from Daily
        /// to Weekly keeps the current WeekDays mask.
        /// </summary>
        private void Daily_Click(object sender, RoutedEventArgs e)
        {
            if (rbDaily.IsChecked == true)
            {
                RecurrenceInfo.Type = RecurrenceType.Daily;
            }
        }
        private void Weekly_Click(object sender, RoutedEventArgs e)
        {
            if (rbWeekly.IsChecked == true)
            {
                RecurrenceInfo.Type = RecurrenceType.Weekly;
            }
        }
        private void Monthly_Click(object sender, RoutedEventArgs e)
        {
            if (rbMonthly.IsChecked == true)
            {
                RecurrenceInfo.Type = RecurrenceType.Monthly;
            }
        }
        private void Yealy_Click(object sender, RoutedEventArgs e)
        {
            if (rbYearly.IsChecked == true)
            {
                RecurrenceInfo.Type = RecurrenceType.Yearly;
            }
        }
        #endregion
        #region Weekday
        private void rbEveryDay_Click(object sender, RoutedEventArgs e)
        {
            // The sender is cast to RadioButton, so this handler needs to be attached to a radio
            // button. It replaces the whole mask with EveryDay instead of adding a day.
            var rb = sender as RadioButton;
            if (rb.IsChecked == true)
            {
                RecurrenceInfo.WeekDays = WeekDays.EveryDay;
            }
        }

        /// <summary>
        /// Replaces the whole mask with WorkDays, which covers Monday to Friday. The day check
        /// boxes are not updated here.
        /// </summary>
        private void rbWorkDay_Click(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb.IsChecked == true)
            {
                RecurrenceInfo.WeekDays = WeekDays.WorkDays;
            }
        }

        #region everyday复选
        /// <summary>
        /// Checking the box adds the day's bit to the mask, and unchecking it clears that bit. If
        /// no day is left, the mask falls back to Monday and the Monday box is checked again, so
        /// these boxes never leave the mask empty. For Monday itself, unchecking the only remaining
        /// day just selects it again.
        /// </summary>
        private void cbMonday_Click(object sender, RoutedEventArgs e)
        {
            if (cbMonday.IsChecked == true)
            {
                RecurrenceInfo.WeekDays |= WeekDays.Monday;
            }
            else
            {
                RecurrenceInfo.WeekDays &= ~WeekDays.Monday;
                if (RecurrenceInfo.WeekDays == 0)
                {
                    RecurrenceInfo.WeekDays =  WeekDays.Monday;
                    cbMonday.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Follows the same add and clear rule as Monday. Example: with only Tuesday set,
        /// unchecking Tuesday gives 0, so the mask becomes Monday and cbMonday is checked while
        /// cbTuesday stays cleared.
        /// </summary>
        private void cbTuesDay_Click(object sender, RoutedEventArgs e)
        {
            if (cbTuesday.IsChecked == true)
            {
                RecurrenceInfo.WeekDays |= WeekDays.Tuesday;
            }
            else
            {
                RecurrenceInfo.WeekDays &= ~WeekDays.Tuesday;
                if (RecurrenceInfo.WeekDays == 0)
                {
                    RecurrenceInfo.WeekDays = WeekDays.Monday;
                    cbMonday.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Same rule as the Tuesday box, for the Wednesday bit; an empty result also falls back to
        /// Monday.
        /// </summary>
        private void cbWednesday_Click(object sender, RoutedEventArgs e)
        {
            if (cbWednesday.IsChecked == true)
            {
                RecurrenceInfo.WeekDays |= WeekDays.Wednesday;
            }
            else
            {
                RecurrenceInfo.WeekDays &= ~WeekDays.Wednesday;
                
                if (RecurrenceInfo.WeekDays == 0)
                {
                    RecurrenceInfo.WeekDays = WeekDays.Monday;
                    cbMonday.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Same rule for the Thursday bit.
        /// </summary>
        private void cbThursday_Click(object sender, RoutedEventArgs e)
        {
            if (cbThursday.IsChecked == true)
            {
                RecurrenceInfo.WeekDays |= WeekDays.Thursday;
            }
            else
            {
                RecurrenceInfo.WeekDays &= ~WeekDays.Thursday;
                if (RecurrenceInfo.WeekDays == 0)
                {
                    RecurrenceInfo.WeekDays = WeekDays.Monday;
                    cbMonday.IsChecked = true;
                }
            }
        }

        private void cbFriday_Click(object sender, RoutedEventArgs e)
        {
            if (cbFriday.IsChecked == true)
            {
                RecurrenceInfo.WeekDays |= WeekDays.Friday;
            }
            else
            {
                RecurrenceInfo.WeekDays &= ~WeekDays.Friday;
                if (RecurrenceInfo.WeekDays == 0)
                {
                    RecurrenceInfo.WeekDays = WeekDays.Monday;
                    cbMonday.IsChecked = true;
                }
            }
        }

        private void cbSaturday_Click(object sender, RoutedEventArgs e)
        {
            if (cbSaturday.IsChecked == true)
            {
                RecurrenceInfo.WeekDays |= WeekDays.Saturday;
            }
            else
            {
                RecurrenceInfo.WeekDays &= ~WeekDays.Saturday;
                if (RecurrenceInfo.WeekDays == 0)
                {
                    RecurrenceInfo.WeekDays = WeekDays.Monday;
                    cbMonday.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Same rule for the Sunday bit. For example, a mask of Saturday plus Sunday becomes just
        /// Saturday when Sunday is unchecked.
        /// </summary>
        private void cbSunday_Click(object sender, RoutedEventArgs e)
        {
            if (cbSunday.IsChecked == true)
            {
                RecurrenceInfo.WeekDays |= WeekDays.Sunday;
            }
            else
            {
                RecurrenceInfo.WeekDays &= ~WeekDays.Sunday;
                if (RecurrenceInfo.WeekDays == 0)
                {
                    RecurrenceInfo.WeekDays = WeekDays.Monday;
                    cbMonday.IsChecked = true;
                }

            }
        }
        #endregion
        #endregion
        #region week
        /// <summary>
        /// Clears the week-of-month choice. As with the type buttons, nothing is written unless the
        /// sender ends up checked.
        /// </summary>
        private void rbNoneWeekOfMonth_Click(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb.IsChecked == true)
            {
                RecurrenceInfo.WeekOfMonth  = WeekOfMonth.None;
            }
        }

        /// <summary>
        /// Reads the index from the sender, so one handler can serve either week-of-month combo.
        /// Indexes 0 to 3 map to First to Fourth. Any higher index, and -1 when nothing is
        /// selected, falls to default and sets Last.
        /// </summary>
        private void cbWeekOfMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as ComboBox;
            switch (cb.SelectedIndex)
            {
                case 0:RecurrenceInfo.WeekOfMonth = WeekOfMonth.First ;
                    break;
                case 1: RecurrenceInfo.WeekOfMonth = WeekOfMonth.Second;
                    break;
                case 2: RecurrenceInfo.WeekOfMonth = WeekOfMonth.Third;
                    break;
                case 3: RecurrenceInfo.WeekOfMonth = WeekOfMonth.Fourth;
                    break;
                default: RecurrenceInfo.WeekOfMonth = WeekOfMonth.Last;
                    break;
            }
        }

        /// <summary>
        /// Reverses the setter's weekday mapping. A selection replaces the whole mask, so a
        /// multi-day mask built with the check boxes is lost, and the check boxes are not
        /// refreshed. Index 9 and -1 (no selection) both set EveryDay.
        /// </summary>
        private void cbWeekDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as ComboBox;
            switch (cb.SelectedIndex)
            {
                case 0: RecurrenceInfo.WeekDays = WeekDays.Monday;
                    break;
                case 1:RecurrenceInfo.WeekDays = WeekDays.Tuesday;
                    break;
                case 2:RecurrenceInfo.WeekDays = WeekDays.Wednesday;
                    break;
                case 3:RecurrenceInfo.WeekDays = WeekDays.Thursday;
                    break;
                case 4: RecurrenceInfo.WeekDays = WeekDays.Friday;
                    break;
                case 5: RecurrenceInfo.WeekDays = WeekDays.Saturday;
                    break;
                case 6: RecurrenceInfo.WeekDays = WeekDays.Sunday;
                    break;
                case 7: RecurrenceInfo.WeekDays = WeekDays.WorkDays;
                    break;
                case 8: RecurrenceInfo.WeekDays = WeekDays.WeekendDays;
                    break;
                default: RecurrenceInfo.WeekDays = WeekDays.EveryDay;
                    break;
            }
        }
        #endregion
        #region 结束
        /// <summary>
        /// Sets only the end rule. The stored count and end date stay unchanged in the object.
        /// </summary>
        private void rbNoEndDate_Click(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb.IsChecked == true)
            {
                RecurrenceInfo.Range = RecurrenceRange.NoEndDate;
            }
        }
        /// <summary>
        /// Switches to a count-based end without reading iuOcurrenceCount, so the OccurrenceCount
        /// already in the object stays in effect.
        /// </summary>
        private void rbOcurrenceCount_Click(object sender, RoutedEventArgs e)
        {
            if (rbOcurrenceCount.IsChecked == true)
            {
                RecurrenceInfo.Range = RecurrenceRange.OccurrenceCount;
            }
        }
        #endregion
    }
}
