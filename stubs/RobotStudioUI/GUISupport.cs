// Stand-in for the host program's WPF UI assembly (DRAVEVIO RobotStudio): state marks drawn over tree images.
using System.Windows;
using System.Windows.Media;

namespace DRAVEVIOInternal.GUISupport
{
    public enum TreeImageOverlay { None, Running_8x16, CheckForErrorRob, Error, Warning }

    public static class TreeImageHelper
    {
        /// <summary>The image with a small coloured mark in its lower right corner.</summary>
        public static ImageSource AddOverlay(ImageSource image, TreeImageOverlay overlay)
        {
            if (overlay == TreeImageOverlay.None) return image;
            Brush brush = overlay == TreeImageOverlay.Running_8x16 ? Brushes.Green : overlay == TreeImageOverlay.Warning ? Brushes.Orange : Brushes.Red;
            var group = new DrawingGroup();
            group.Children.Add(new ImageDrawing(image, new Rect(0, 0, 16, 16)));
            group.Children.Add(new GeometryDrawing(brush, null, new EllipseGeometry(new Point(12, 12), 4, 4)));
            return new DrawingImage(group);
        }
    }
}

namespace DRAVEVIOInternal.GUISupport
{
    /// <summary>A browser window of the host (object, element browser) showing a tree.</summary>
    public interface IObjectBrowser
    {
        DRAVEVIO.Robotics.RobotStudio.UI.WpfTreeView TreeView { get; }
    }
}
