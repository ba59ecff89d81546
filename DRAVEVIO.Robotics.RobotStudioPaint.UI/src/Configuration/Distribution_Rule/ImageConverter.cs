/*
 * WPF converter that turns a System.Drawing.Image into a BitmapImage by saving it to a memory
 * stream in its original format and decoding that stream; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule
{
    class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            System.Drawing.Image source = value as System.Drawing.Image;
            // Null or any non-Image value converts to null.
            if (source == null)
            {
                return null;
            }

            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

            source.Save(memoryStream, source.RawFormat);

            // Save leaves the position at the end; without rewinding, the decoder would find no
            // data.
            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

            BitmapImage bitmapImage = new BitmapImage();

            bitmapImage.BeginInit();

            bitmapImage.StreamSource = memoryStream;

            bitmapImage.EndInit();

            return bitmapImage;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue tells the binding no value is produced, so the source is never updated.
            return DependencyProperty.UnsetValue;
        }
    }

}
