/*
 * Hosts one setting editor at a time inside a panel with a title bar, a help button and a close
 * button. OpenEdit always closes the current editor first: it unhooks that editor's TitleChanged
 * handler, lets it finish through CtrlClosingEdit and clears the panel, then docks the new editor
 * and shows its title. Closing hides the control and returns focus to the active tab of the
 * browser tool window.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;


namespace DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl
{
    /// <summary>
    /// Summary description for SettingCtrl.
    /// </summary>
    public partial class SettingCtrl : UserControl
    {
        private SettingEditor _settingEditor;

        public SettingCtrl()
        {
            InitializeComponent();
            // The control starts hidden; ShowSettingCtrl makes it visible.
            Visible = false;

            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        #region Property

        public SettingEditor SettingEditor
        {
            get
            {
                // Null when no editor is open.
                return _settingEditor;
            }
        }

        #endregion


        #region Operation Method

        public void ShowSettingCtrl(SettingEditor editor)
        {
            this.OpenEdit(editor);
            // 325 matches the designed height: a 25-pixel tool strip above a 300-pixel client
            // panel.
            this.Height = 325;
            this.Visible = true;
            editor.Enabled = true;
            this.Show();
        }

        public virtual void CloseSettingCtrl()
        {
            this.CloseEdit();
            this.Visible = false;

            // Focus goes back to the active tab of the browser, which is taken as the first
            // control in the browser tool window.
            var settingCtrl = PaintAddin.BrowserToolWindow.Control.Controls[0] as DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser;
            settingCtrl.ActiveTabView.Focus();
        }

        #endregion

        #region Event Handling

        private void tsBtnHelp_Click(object sender, EventArgs e)
        {
            // When no editor is open, the user gets an information message instead of help.
            if (this._settingEditor != null)
            {
                this._settingEditor.ShowHelp();
            }
            else
            {
                MessageBox.Show(ResManager.GetString("MSG_DLG_NO_CTRL_HELP_INFORMATION"),
                    ResManager.GetString("PP_APPNAME"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.CloseSettingCtrl();
        }

        private void OpenEdit(SettingEditor editor)
        {
            this.CloseEdit();
            this._settingEditor = editor;
            this._settingEditor.TitleChanged += new SettingEditor.TitleChangedEventHandler(_settingEditor_TitleChanged);
            this._titleLabel.Text = this._settingEditor.Title;
            this.plClient.Controls.Add(this._settingEditor);
            this._settingEditor.Dock = DockStyle.Fill;
        }

        public void UpdateTitle(SettingEditor editor)
        {
            // This only swaps the reference and the label text; it neither moves the editor into
            // the panel nor changes which editor's TitleChanged handler is hooked.
            this._settingEditor = editor;
            this._titleLabel.Text = this._settingEditor.Title;
        }

        private void CloseEdit()
        {
            if (this._settingEditor != null)
            {
                this._settingEditor.TitleChanged -= new DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl.SettingEditor.TitleChangedEventHandler(_settingEditor_TitleChanged);
                this._settingEditor.CtrlClosingEdit();
                this._settingEditor = null;
            }
            this._titleLabel.Text = "";
            // The label and panel are cleared even when no editor was open, so a second call gives
            // the same result.
            this.plClient.Controls.Clear();
        }

        private void _settingEditor_TitleChanged()
        {
            this._titleLabel.Text = _settingEditor.Title;
        }

        #endregion 

    }
}
