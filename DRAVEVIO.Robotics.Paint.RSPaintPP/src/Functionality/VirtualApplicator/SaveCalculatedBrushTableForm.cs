/*
 * Small dialog that asks for a brush table number. It checks that no file for that number already
 * exists in the brush table folder, or that the user agrees to overwrite it, and then closes,
 * leaving Result and TableNumber for the caller to read. The input box accepts only digits and
 * backspace and holds at most two characters. Save is enabled only for a positive number. While
 * open, the form follows the host theme colour, and it unhooks that handler before each close from
 * its buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio.Environment;


namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    public partial class SaveCalculatedBrushTableForm : Form
    {
        /// <summary>
        /// Set to SAVE by typing or by pressing Save, and to CANCEL only by the Cancel button;
        /// otherwise it keeps its default, SAVE.
        /// </summary>
        SaveBrushTableResult result;
        int newTableNumber;
        BrushTable parentBrushTableControl;

        public enum SaveBrushTableResult
        {
            SAVE,
            CANCEL
        }

        public SaveCalculatedBrushTableForm(BrushTable brushTableControl)
        {
            InitializeComponent();

            parentBrushTableControl = brushTableControl;
            // The starting number comes from BrushTable for the parent control's folder, so the
            // box opens already filled.
            TableNumber = BrushTable.GetValidBrushTableFileNumber(parentBrushTableControl.defaultBrowseFolder);
            tbBrushTableNumber.Text = TableNumber.ToString();

            this.BackColor = UIHelper.GetRSBackGroundColor();
            // Removed again before each Close in the button handlers, so the event stops calling
            // into this form once those handlers have closed it.
            UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
        }

        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            base.OnFormClosed(e);
        }

        public int TableNumber
        {
            get { return newTableNumber; }
            private set { newTableNumber = value; }
        }

        public SaveBrushTableResult Result
        {
            get { return result; }
            private set { result = value; }
        }

        private void tbBrushTableNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextboxNumeric_KeyPress(sender, e);
        }

        /// <summary>
        /// Marks every key other than 0-9 and backspace as handled, so the text box never receives
        /// it. Together with the box's MaxLength of 2, typed values stay within 0..99.
        /// </summary>
        private void TextboxNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                bool invalidKey = true;
                if ((e.KeyChar >= '0' && e.KeyChar <= '9') ||
                       e.KeyChar == Convert.ToChar(Keys.Back))
                {
                    invalidKey = false;
                }
                if (invalidKey)
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Builds the file path from the folder and the number, so 7 gives folder\Table7.bt. If
        /// that file exists the user is asked what to do. Yes closes the dialog and keeps the
        /// number. No sets TableNumber to -1, which keeps the dialog open for another number while
        /// Result stays SAVE.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            Result = SaveBrushTableResult.SAVE;
            TableNumber = Convert.ToInt32(tbBrushTableNumber.Text);
            string absFilePath = parentBrushTableControl.defaultBrowseFolder + "\\Table" + TableNumber + ".bt";
            if (File.Exists(absFilePath))
            {
                TableNumber = Convert.ToInt32(tbBrushTableNumber.Text);
                absFilePath = parentBrushTableControl.defaultBrowseFolder + "\\Table" + TableNumber + ".bt";
                DialogResult msgResult = MessageBox.Show("Table" + TableNumber + "already exists.\n\n"
               + "Do you want to overwrite Table" + TableNumber + "?",
                "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (msgResult == DialogResult.Yes)
                {
                    UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
                    this.Close();
                }
                else
                    if (msgResult == DialogResult.No)
                    {
                        TableNumber = -1;
                    }
            }
            if (TableNumber != -1)
            {
                UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
                this.Close();
            }
        }

        /// <summary>
        /// Runs on every edit. An empty box only disables Save, while 0 or 00 disables it and shows
        /// a message. Any positive value enables it again.
        /// </summary>
        private void tbBrushTableNumber_TextChanged(object sender, EventArgs e)
        {
            Result = SaveBrushTableResult.SAVE;
            if (tbBrushTableNumber.Text == string.Empty)
            {
                btnOk.Enabled = false;
                return;
            }
            int number;
            if (!int.TryParse(tbBrushTableNumber.Text, out number))
            {
                btnOk.Enabled = false;
                return;
            }
            if (number <= 0)
            {
                btnOk.Enabled = false;
                MessageBox.Show("Brush table name can not be nagetive", "Invalid Brush table name");
            }
            else { btnOk.Enabled = true; }
        }

        /// <summary>
        /// CANCEL tells the caller not to save; TableNumber keeps whatever value it last held.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Result = SaveBrushTableResult.CANCEL;
            UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            this.Close();
        }
    }
}
