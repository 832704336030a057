/*
 * WPF converter between recurrence XML strings and DevExpress RecurrenceInfo objects. Convert
 * builds a fresh RecurrenceInfo from the string and ConvertBack serializes it back. Target type,
 * parameter and culture are ignored.
 */
using DevExpress.XtraScheduler;
using System;
using System.Windows.Data;

namespace Dalbetix.TaskManager
{
   public  class XmlToRecurrenceInfoConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A direct cast, so a non-string value throws instead of converting.
            string xml = (string)value;
            RecurrenceInfo info = new RecurrenceInfo();
            info.FromXml(xml);

            return info;
        }

        #endregion

        #region IValueConverter Members

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The as-cast yields null for anything that is not a RecurrenceInfo.
            return  (value as RecurrenceInfo).ToXml();
        }

        #endregion
    }

  
    

}
