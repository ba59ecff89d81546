/*
 * Collects a name for a new brush specification. Key presses in the text box first go through the
 * Return/Escape handling and are then filtered down to letters, digits, space, backspace and a few
 * control characters. OK checks the whole text against a pattern; if it passes, OK stores the text
 * in BrushSpecificationName and closes. Cancel and Escape close without storing, so the property
 * stays empty and a caller reading it after the form closes can tell that no name was chosen.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification
{
    /// <summary>
    /// Class for New Brush Specification Name
    /// </summary>
    public partial class NewBrushSpecification : Form
    {
        /// <summary>
        /// Backing value for BrushSpecificationName; it stays empty unless OK accepted a name.
        /// </summary>
        private string brushSpecificatioName = string.Empty;
        /// <summary>
        /// Constructor
        /// </summary>
        public NewBrushSpecification()
        {
            InitializeComponent();
            // Focus and select-all let the user type over the text box contents straight away.
            textBox1.Focus();
            textBox1.SelectAll();
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Close button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// OK button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (textBox1.Text != "")
            {
                // The pattern needs a leading letter followed only by letters or digits: "Brush2"
                // passes, while "2Brush" and "My Brush" fail, even though the key filter lets the
                // space through.
                Match matchFileName = Regex.Match(textBox1.Text, @"^[a-zA-Z][a-zA-Z0-9]*$");

                // ToLower makes the reserved-word check case-insensitive, so "None" and "NONE" are
                // rejected as well.
                if (matchFileName.Success && textBox1.Text.ToLower() != "none")
                {
                    // The name is stored before Close so it is ready when the caller reads it.
                    BrushSpecificationName = textBox1.Text;

                    Close();

                }
                else
                {
                    MessageBox.Show("Not a Valid Name. Name must start with an alphabet and can not be \"none\"", "Brush Specification", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("Please enter a Brush Specification Name", "Brush Specification", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Get the Set the Brush Specification Name
        /// </summary>
        public string BrushSpecificationName
        {
            get { return brushSpecificatioName; }
            set { brushSpecificatioName = value; }
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Called first so that Return runs the OK validation and Escape closes before the
                // character filter below runs.
                NewBrushSpecification_KeyPress(sender, e);

                // Letters, digits, backspace, space and Ctrl+C/V/X/A/Z are accepted
                if (!(e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar >= 'A' && e.KeyChar <= 'Z' || e.KeyChar >= 'a' && e.KeyChar <= 'z'
                        || e.KeyChar == (char)Keys.Back || e.KeyChar == (char)3 || e.KeyChar == (char)22
                        || e.KeyChar == (char)24 || e.KeyChar == (char)1 || e.KeyChar == (char)26 || e.KeyChar == (char)Keys.Space))
                {
                    // Marking the event handled keeps the rejected character out of the text box.
                    e.Handled = true;
                }
            }
            catch
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("New Specification") + ResManager.GetString("DEBUG_MSG_ERRORINKEYPRESSPROCEDURENAME"));
            }
        }

        private void NewBrushSpecification_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                // Return goes through the same validation as clicking OK.
                btnApply_Click(sender, e);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
