/*
 * A WPF toggle button whose content is a horizontal row of a 16-pixel image and a text title.
 * Title reads and writes the text block. CustomImage takes a System.Drawing bitmap and converts it
 * for WPF: it saves the bitmap as PNG into a memory stream and loads that stream into a
 * BitmapImage.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;

namespace WpfUIControls
{
    /// <summary>
    /// A toggle button showing an image and a title side by side.
    /// </summary>
    public class CustomToggleButton : ToggleButton
    {
        private readonly Image image = new Image { Width = 16, Height = 16, Margin = new System.Windows.Thickness(2) };
        private readonly TextBlock title = new TextBlock { VerticalAlignment = System.Windows.VerticalAlignment.Center };

        public CustomToggleButton()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(image);
            panel.Children.Add(title);
            Content = panel;
        }

        public string Title
        {
            get { return title.Text; }
            set { title.Text = value; }
        }

        /// <summary>
        /// The image, given as a WinForms bitmap from the resources.
        /// </summary>
        public System.Drawing.Bitmap CustomImage
        {
            set
            {
                var stream = new MemoryStream();
                value.Save(stream, ImageFormat.Png);
                // Rewound to the start, because saving leaves the position at the end and the
                // decoder reads from the current position.
                stream.Position = 0;
                var source = new BitmapImage();
                source.BeginInit();
                source.StreamSource = stream;
                source.EndInit();
                image.Source = source;
            }
        }
    }
}
