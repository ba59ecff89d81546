/*
 * A button that draws a small downward arrow with a separator on its right edge and carries a
 * context menu holding "Print" and "Print Preview". The arrow image is drawn once, at layout time,
 * from the button's height at that moment. Position tells whether the mouse is over the arrow
 * strip, so a click handler can decide between the button action and opening the menu.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis;

    class SplitButton : Button
    {
        //Declarations
        private Bitmap bitmap;
        private bool menuItemsAdded;

        protected override void InitLayout()
        {
            base.InitLayout();
            PaintControl(); 
            // InitLayout runs each time the control is added to a container; the two entries
            // are appended to the menu on the first run only.
            if (!menuItemsAdded)
            {
                contextMenuStrip.Items.Add("Print");
                contextMenuStrip.Items.Add("Print Preview");
                menuItemsAdded = true;
            }
        }
        
        public bool Position()
        {
            bool mouseIsHere = false;
            int x, y;
            System.Drawing.Point localClientPoint = this.PointToClient(Control.MousePosition);
            x = localClientPoint.X;
            y = this.PointToClient(Control.MousePosition).Y;
            // The arrow strip is the rightmost bitmap.Width (20) pixels; for a button 80 wide, x
            // must be 61 to 79. The bitmap has to exist, so PaintControl must have run through
            // InitLayout first.
            if (x > (this.Width - bitmap.Width) && x < this.Width && y > 0 && y < this.Height)
                mouseIsHere = true;
            return mouseIsHere;
        }

        private void PaintControl()
        {
            //Creating bitmap graphic with this.Height
            Bitmap previousBitmap = bitmap;
            bitmap = new Bitmap(20, this.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            // For a height of 21, bitmap.Height / 2 is 10, giving corners (17,5), (7,5) and
            // (12,10): a downward triangle 10 pixels wide near the right edge.
            System.Drawing.Point[] p = { new System.Drawing.Point(bitmap.Width - 3, (bitmap.Height / 2) - 5), new System.Drawing.Point(bitmap.Width - 13, (bitmap.Height / 2) - 5), new System.Drawing.Point(bitmap.Width - 8, bitmap.Height / 2) };
            //Drawing Triangle design for Button
            using (SolidBrush brush = new SolidBrush(System.Drawing.Color.Black)) g.FillPolygon(brush, p);
            // The separator runs down the bitmap's left column, from a tenth of the height to half
            // of it; for height 21 that is y = 2 to y = 11.
            using (Pen pen = new Pen((System.Drawing.Color.Silver))) g.DrawLine(pen, new System.Drawing.Point(0, bitmap.Height / 10), new System.Drawing.Point(0, bitmap.Height - (bitmap.Height / 2)));
            g.Dispose();
            //settings for button image
            this.ImageAlign = ContentAlignment.MiddleRight;
            this.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.Image = bitmap;
            if (previousBitmap != null)
                previousBitmap.Dispose();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.MinimumSize = new System.Drawing.Size(57, 21);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only the items are added in this class; showing the menu and reacting to its entries is
        /// left to the code using the button.
        /// </summary>
        public ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
    }
}
