using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Dialog around the brush table distribution scope rules (its caller sets Rules.ScopeRule and Rules.ActiveBrushTable); its OK button follows the rules' state and applies them.
    /// </summary>
    public class FrmBrushScopeRules : Form
    {
        private readonly Button btnOK = new Button { Text = ResManager.GetString("BTN_OK"), DialogResult = DialogResult.OK };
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
            Load += (s, e) => Rules.UpdateDataToControls();
            btnOK.Click += (s, e) => Rules.ApplyChanges();
        }

        internal UCBrushScopeRules Rules { get; }

        internal void UpdateButtons(bool canApply) => btnOK.Enabled = canApply;
    }
}
