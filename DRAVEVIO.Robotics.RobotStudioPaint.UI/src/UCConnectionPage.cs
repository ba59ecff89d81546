using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System;
using System.Windows.Forms;


namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Options page for painter applications.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class UCConnectionPage : System.Windows.Forms.UserControl, DRAVEVIO.Robotics.RobotStudio.Environment.IOptionsPage
    {
        /// <summary>
        /// The main constructor
        /// </summary>
        public UCConnectionPage()
        {
            // InitializeComponent
            this.InitializeComponent();

            // Initialize UI
            this.InitUI();

            // Set the options
            this.Reset();
        }

        #region IOptionsPage Members

        /// <summary>
        /// Initializes the GUI texts.
        /// </summary>
        private void InitUI()
        {
            gbConveyor.Text = ResManager.GetString("TXT_CONNECTION_RC");
            chkUpdateWorkobjectValues.Text = ResManager.GetString("TXT_UPDATE_WOBJ");
            gbDefaultCredential.Text = ResManager.GetString("DEF_CREDENTIALS");
            lblUserName.Text = ResManager.GetString("LBL_USERNAME");
            lblPassword.Text = ResManager.GetString("LBL_PASSWORD");
        }

        /// <summary>
        /// Triggers when you change the checkbox value and changes the modefied to true
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Gets or sets if any option has changed in the controls
        /// </summary>
        public bool Modified
        { get; set; }

        /// <summary>
        /// Called when the user presses the Apply button in the Options Dialog.
        /// Should save all values.
        //  The GUI should be updated in case the options change
        //  so it reflects the new settings.
        /// </summary>
        public void Apply()
        {
            // Save all values in the registry, including default values
            Options.SetValue("RobotStudio", "Painting.Connection.UpdateWobjValues", chkUpdateWorkobjectValues.Checked);
            Options.SetValue("RobotStudio", "DefaultUserName", txtUserName.Text);
            Options.SetValue("RobotStudio", "DefaultPassword", txtPassword.Text);

            //Reset the modified flag, since modifications has been saved.
            Modified = false;
        }

        /// <summary>
        /// Called when the user presses the Reset button in the Options dialog. Should reset all 
        /// controls to the values saved in the registry.
        /// </summary>
        public void Reset()
        {
            Modified = false;

            object currentValue = Options.GetValue("RobotStudio", "Painting.Connection.UpdateWobjValues");
            chkUpdateWorkobjectValues.Checked = (bool)currentValue;

            currentValue = Options.GetValue("RobotStudio", "DefaultUserName");
            txtUserName.Text = currentValue.ToString() ;

            currentValue = Options.GetValue("RobotStudio", "DefaultPassword");
            txtPassword.Text = currentValue.ToString();
            Modified = false;
        }

        /// <summary>
        /// Should set all options to their default values.
        /// Note: This will only update the UI with the defaults, but it 
        /// will not save. The user needs to hit Apply for the values to be saved.
        /// </summary>
        public void SetDefault()
        {
            object currentValue = Options.GetDefaultValue("RobotStudio", "Painting.Connection.UpdateWobjValues");
            chkUpdateWorkobjectValues.Checked = (bool)currentValue;

            currentValue = Options.GetDefaultValue("RobotStudio", "DefaultUserName");
            txtUserName.Text = currentValue.ToString();

            currentValue = Options.GetDefaultValue("RobotStudio", "DefaultPassword");
            txtPassword.Text = currentValue.ToString();
        }

        ///<summary>
        ///Returns true if there are any errors in the options page.
        ///RobotStudio will not let the user leave the options page if there
        ///are any errors. Each error should be reported using the error provider.
        ///</summary>
        public bool HasErrors()
        {
            return false;
        }

        /// <summary>
        /// Gets the identifier of the options page.
        /// </summary>
        public string Id => "Painting.Connectivity";

        /// <summary>
        /// Gets the Caption that should be displayed in the tree.
        /// </summary>
        public string Caption => ResManager.GetString("MSG_ROBOT_CONNECTION");

        /// <summary>
        /// Gets the Description that should be displayed in the options page flyout.
        /// </summary>
        public string Description => ResManager.GetString("MSG_ROBOT_CONNECTION");

        /// <summary>
        /// Gets the Caption of the parent node in the Options tree
        /// Use this to group your options pages under another page.
        /// </summary>
        public string GroupCaption => "Painting";

        /// <summary>
        /// Gets the control for this page. Normally returns instance of self.
        /// </summary>
        public Control PageControl => this;

        #endregion

        /// <summary>
        /// Changes the modifed flag depending on if setings are saved or not.
        /// </summary>
        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        private void chkShowHide(object sender, EventArgs e)
        {
            if (chkBoxSowHide.Checked)
            {
                txtPassword.PasswordChar = '*';
                chkBoxSowHide.Text = ResManager.GetString("SHOW");
            }
            else
            {
                txtPassword.PasswordChar = '\0';
                chkBoxSowHide.Text = ResManager.GetString("HIDE");
            }
        }
    }
}
