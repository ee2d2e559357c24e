/*
 * WPF value converter that maps true to Visibility.Visible and false to Visibility.Hidden, so a
 * hidden element still takes up its layout space. ConvertBack returns the incoming value
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ContactTechnicalSupport.ViewModel
{
    public class BoolToVisibilityHidden : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing requires a real bool, so a null or non-bool value throws here instead of
            // falling back to Hidden.
            bool isVisible = (bool)value;

            if (isVisible)
            {
                return Visibility.Visible;
            }

            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
