using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Dialog around the program distribution scope rules; its OK button follows the rules' state and applies them.
    /// </summary>
    public class FrmProgramScopeRules : Form
    {
        private readonly Button btnOK = new Button { Text = ResManager.GetString("BTN_OK") };
        private readonly Button btnCancel = new Button { Text = ResManager.GetString("BTN_CANCEL"), DialogResult = DialogResult.Cancel };

        public FrmProgramScopeRules()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Rules = new UCProgramScopeRules { Dock = DockStyle.Fill };
            Controls.Add(Rules);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Load += (s, e) => Rules.UpdateDataToControls();
            btnOK.Click += async (s, e) => { await Rules.ApplyChanges(); DialogResult = DialogResult.OK; };
        }

        internal UCProgramScopeRules Rules { get; }

        internal void UpdateButtons(bool canApply) => btnOK.Enabled = canApply;
    }
}
