using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Dialog around the brush table distribution scope rules; its OK button follows the rules' state.
    /// </summary>
    public class FrmBrushScopeRules : Form
    {
        private readonly Button btnOK = new Button { Text = ResManager.GetString("BTN_OK"), DialogResult = DialogResult.OK, Enabled = false };
        private readonly Button btnCancel = new Button { Text = ResManager.GetString("BTN_CANCEL"), DialogResult = DialogResult.Cancel };

        public FrmBrushScopeRules()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Rules = new UCBrushScopeRules { Dock = DockStyle.Fill };
            Controls.Add(Rules);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        internal UCBrushScopeRules Rules { get; }

        internal void UpdateButtons(bool canApply) => btnOK.Enabled = canApply;
    }
}
