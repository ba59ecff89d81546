// Stand-in for the QuickFont text library for OpenTK: a font that measures text with GDI+; it draws nothing.
using System.Drawing;
using OpenTK.Graphics;

namespace QuickFont
{
    public enum QFontAlignment { Left, Right, Centre }

    public class QFontRenderOptions
    {
        public Color4 Colour { get; set; } = Color4.White;
    }

    public class QFont
    {
        private static readonly Graphics measurer = Graphics.FromImage(new Bitmap(1, 1));
        private readonly Font font;
        public QFont(Font font) { this.font = font; }
        public QFontRenderOptions Options { get; } = new QFontRenderOptions();
        public SizeF Measure(string text) { lock (measurer) return measurer.MeasureString(text ?? string.Empty, font); }
        public SizeF Print(string text, QFontAlignment alignment) => Measure(text);
        public static void Begin() { }
        public static void End() { }
        public static void InvalidateViewport() { }
    }
}
