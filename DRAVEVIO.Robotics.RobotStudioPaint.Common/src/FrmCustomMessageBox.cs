/*
 * Builds in code a fixed-size dialog with an icon chosen by type, the message, Yes and No buttons,
 * and a check box. After ShowDialog the caller reads DialogResult and DoNotShowAgain.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    /// <summary>
    /// A Yes/No message box with a "do not show again" check box.
    /// </summary>
    public class FrmCustomMessageBox : Form
    {
        public enum MessageType { Information, Warning, Error }

        /// <summary>
        /// Kept as a field so DoNotShowAgain can still read it after the dialog has closed.
        /// </summary>
        private readonly CheckBox chkDoNotShow = new CheckBox { Text = "Do not show this message again", AutoSize = true, Dock = DockStyle.Bottom };

        public FrmCustomMessageBox(string message, string caption, MessageType type)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 150);
            // Any type other than Error or Warning gets the Information icon.
            var icon = type == MessageType.Error ? SystemIcons.Error : type == MessageType.Warning ? SystemIcons.Warning : SystemIcons.Information;
            // The left padding of 48 leaves room for the icon drawn at the top left.
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, Padding = new Padding(48, 12, 12, 0), Image = icon.ToBitmap(), ImageAlign = ContentAlignment.TopLeft });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var no = new Button { Text = "No", DialogResult = DialogResult.No };
            var yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
            // In right-to-left flow the first control added sits at the right edge, so No is on
            // the right and Yes to its left.
            buttons.Controls.AddRange(new Control[] { no, yes });
            Controls.Add(chkDoNotShow);
            Controls.Add(buttons);
            // Enter chooses Yes and Esc chooses No.
            AcceptButton = yes;
            CancelButton = no;
        }

        public bool DoNotShowAgain => chkDoNotShow.Checked;
    }
}
