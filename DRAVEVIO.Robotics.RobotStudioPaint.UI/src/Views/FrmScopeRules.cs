using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Dialog around distribution scope rules: the rules control fills it, its data is loaded on open,
    /// and OK follows the rules' state and applies them.
    /// </summary>
    public abstract class FrmScopeRules : Form
    {
        private readonly Button btnOK = new Button { Text = ResManager.GetString("BTN_OK") };
        private readonly Button btnCancel = new Button { Text = ResManager.GetString("BTN_CANCEL"), DialogResult = DialogResult.Cancel };

        protected FrmScopeRules(UCBase rules, Func<Task> apply)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            rules.Dock = DockStyle.Fill;
            Controls.Add(rules);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Load += (s, e) => rules.UpdateDataToControls();
            btnOK.Click += async (s, e) => { await apply(); DialogResult = DialogResult.OK; };
        }

        internal void UpdateButtons(bool canApply) => btnOK.Enabled = canApply;
    }
}
