/*
 * Maps a CirculateType value to Visible when its name equals the binding's converter parameter,
 * and to Collapsed otherwise. A null value gives Collapsed, and converting back is not supported.
 */
using System;
using System.Windows.Data;
using Dalbetix.TaskManager.Models;
using System.Windows;


namespace Dalbetix.TaskManager
{
	class CirculateTypeToCollapsedConverter:IValueConverter
	{
		#region IValueConverter 成员

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (null == value)
				return Visibility.Collapsed;
			// The comparison is case-sensitive, and a value of another type makes the cast throw.
			if (((CirculateType)value).ToString() == (string)parameter)
				return Visibility.Visible;
			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
