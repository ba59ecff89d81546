/*
 * A small fixed dialog with a number box and an OK button. The owner shows it and then reads
 * Result and TableNumber to name the new table.
 */
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    /// <summary>Asks for the number of a new brush table (Table1 ... Table99).</summary>
    public class NewBrushTable : Form
    {
        public enum NewTableResult { OK, Cancel }

        /// <summary>
        /// NumericUpDown keeps its Value inside 1 to 99, so TableNumber is always in that range.
        /// </summary>
        private readonly NumericUpDown _number = new NumericUpDown { Minimum = 1, Maximum = 99, Dock = DockStyle.Top };

        public NewBrushTable(BrushTable owner)
        {
            Text = "New Brush Table";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // The button's DialogResult closes a modal dialog; the handler records OK as well.
            ok.Click += (s, e) => Result = NewTableResult.OK;
            Controls.Add(_number);
            Controls.Add(ok);
            AcceptButton = ok;
            ClientSize = new System.Drawing.Size(200, 60);
        }

        /// <summary>
        /// Stays Cancel unless OK is clicked, so closing the window any other way reads as Cancel.
        /// </summary>
        public NewTableResult Result { get; private set; } = NewTableResult.Cancel;

        public int TableNumber
        {
            get { return (int)_number.Value; }
        }
    }
}
