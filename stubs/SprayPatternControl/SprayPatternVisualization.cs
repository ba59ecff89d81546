// Stand-in for the spray pattern visualization control library (SprayPatternControl): draws a spray pattern file (a grid of numbers) as grey levels.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SprayPatternControl
{
    public class SprayPatternVisualization : UserControl
    {
        private readonly PictureBox _picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        private string _fileName;

        public SprayPatternVisualization() { Controls.Add(_picture); }

        /// <summary>The pattern file shown: one row of values per line.</summary>
        public string FileName
        {
            get => _fileName;
            set { _fileName = value; if (File.Exists(value)) _picture.Image = Draw(File.ReadAllLines(value)); }
        }

        /// <summary>Clears the picture and shows a message instead.</summary>
        public void ReInitializePictureBox(string message)
        {
            var image = new Bitmap(Math.Max(Width, 200), Math.Max(Height, 100));
            using (var g = Graphics.FromImage(image)) { g.Clear(Color.White); g.DrawString(message, Font, Brushes.Black, new RectangleF(0, 0, image.Width, image.Height)); }
            _picture.Image = image;
        }

        public void UnSubscribe() { _picture.Image = null; }

        private static Bitmap Draw(string[] lines)
        {
            var rows = lines.Select(l => l.Split(new[] { ' ', '\t', ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0).ToArray()).Where(r => r.Length > 0).ToArray();
            int w = rows.Length == 0 ? 1 : rows.Max(r => r.Length), h = Math.Max(rows.Length, 1);
            double max = rows.SelectMany(r => r).DefaultIfEmpty(0).Max(), min = rows.SelectMany(r => r).DefaultIfEmpty(0).Min();
            var image = new Bitmap(w, h);
            for (int y = 0; y < rows.Length; y++)
                for (int x = 0; x < rows[y].Length; x++)
                {
                    int level = max > min ? (int)(255 * (rows[y][x] - min) / (max - min)) : 0;
                    image.SetPixel(x, y, Color.FromArgb(255 - level, 255 - level, 255 - level));
                }
            return image;
        }
    }
}
