using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Hosts the WPF associate-procedure view in the right tool window.
    /// </summary>
    public class UCAssociateProcedureHost : UCBase
    {
        public UCAssociateProcedureHost(System.Windows.Controls.UserControl child, string caption, System.Windows.Size preferredSize)
        {
            Size = new System.Drawing.Size((int)preferredSize.Width, (int)preferredSize.Height);
            ControlHeaderText = caption;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = child });
        }
    }

    /// <summary>
    /// Hosts the WPF manual path view with a new view model; with readOnly the view only shows.
    /// </summary>
    public class UCManualHost : UCBase
    {
        public UCManualHost(bool readOnly)
        {
            ViewModel = new UCManualPathViewModel();
            ControlHeaderText = ResManager.GetString("BTN_SHOW_MANUAL_PATH");
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new UCManualPath(ViewModel) { IsEnabled = !readOnly } });
        }

        internal UCManualPathViewModel ViewModel { get; }
    }
}
