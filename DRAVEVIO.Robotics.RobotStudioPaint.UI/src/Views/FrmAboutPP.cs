/*
 * Builds a fixed-border About dialog whose label shows the product name followed by the executing
 * assembly's version. The OK button is also the accept button and closes the dialog with
 * DialogResult.OK.
 */
using System.Reflection;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// The About box: product name and the add-in's version.
    /// </summary>
    public class FrmAboutPP : Form
    {
        public FrmAboutPP()
        {
            Text = ResManager.GetString("RIBBON_ABOUT_CAPTION");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var ok = new Button { Text = ResManager.GetString("BTN_OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Painting PowerPac " + Assembly.GetExecutingAssembly().GetName().Version });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
