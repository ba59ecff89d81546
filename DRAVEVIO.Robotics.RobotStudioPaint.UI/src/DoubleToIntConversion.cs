/*
 * WPF binding converter that turns the bound value into a double and multiplies it by 1000;
 * converting back from the target is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    class DoubleToIntConversion : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // The result stays a double, so 0.25 becomes 250.0.
            return System.Convert.ToDouble(value) * 1000;

        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue tells the binding engine that no value was produced, so the source is
            // left unchanged.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }

}
