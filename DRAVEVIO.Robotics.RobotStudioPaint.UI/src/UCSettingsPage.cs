using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Windows.Forms;
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Options page for painter applications.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class UCSettingsPage : System.Windows.Forms.UserControl, DRAVEVIO.Robotics.RobotStudio.Environment.IOptionsPage
    {
        /// <summary>
        /// The main constructor
        /// </summary>
        public UCSettingsPage()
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
            gbFilesFolders.Text = ResManager.GetString("TXT_FILE_FOLDERS");
            lblLoadWorkpieceFrom.Text = ResManager.GetString("TXT_LOAD_WORKPIECE");
            SpeedValue = (string)Options.GetDefaultValue("RobotStudio", "Painting.Settings.MoveToSpeed");
            lblMoveToSpeed.Text = SpeedValue;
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
            Modified = false;
            Options.SetValue("RobotStudio", "Painting.Settings.WorkpieceLocation", txtLoadWorkpiece.Text);
            Options.SetValue("RobotStudio", "Painting.Settings.MoveToSpeed", SpeedValue);            
        }

        /// <summary>
        /// Called when the user presses the Reset button in the Options dialog. Should reset all 
        /// controls to the values saved in the registry.
        /// </summary>
        public void Reset()
        {
            Modified = false;

            object currentValue = Options.GetValue("RobotStudio", "Painting.Settings.WorkpieceLocation");
            txtLoadWorkpiece.Text = (string)currentValue;

            currentValue = Options.GetValue("RobotStudio", "Painting.Settings.MoveToSpeed");

            switch ((string)currentValue)
            {
                case "Slowest":
                    tBMoveToSpeed.Value = 1;
                    break;
                case "Slow":
                    tBMoveToSpeed.Value = 2;
                    break;
                case "Medium":
                    tBMoveToSpeed.Value = 3;
                    break;
                case "Fast":
                    tBMoveToSpeed.Value = 4;
                    break;
                case "Fastest":
                    tBMoveToSpeed.Value = 5;
                    break;
                default:
                    tBMoveToSpeed.Value = 3;
                    break;
            }
            lblMoveToSpeed.Text = (string)currentValue;
            Modified = false;
        }

        /// <summary>
        /// Should set all options to their default values.
        /// Note: This will only update the UI with the defaults, but it 
        /// will not save. The user needs to hit Apply for the values to be saved.
        /// </summary>
        public void SetDefault()
        {
            // Set default for Files and folders
            object currentValue = Options.GetDefaultValue("RobotStudio", "Painting.Settings.WorkpieceLocation");
            txtLoadWorkpiece.Text = (string)currentValue;

            // Set defult Move to speed value
            SpeedValue = (string)Options.GetDefaultValue("RobotStudio", "Painting.Settings.MoveToSpeed");
            tBMoveToSpeed.Value = 3;
            lblMoveToSpeed.Text = SpeedValue;
        }

        ///<summary>
        ///Returns true if there are any errors in the options page.
        ///RobotStudio will not let the user leave the options page if there
        ///are any errors. Each error should be reported using the error provider.
        ///</summary>
        public bool HasErrors()
        {
            return !Directory.Exists(txtLoadWorkpiece.Text);
        }

        /// <summary>
        /// Gets the identifier of the options page.
        /// </summary>
        public string Id => "Painting.Settings";

        /// <summary>
        /// Gets the Caption that should be displayed in the tree.
        /// </summary>
        public string Caption => ResManager.GetString("MSG_GENERAL");

        /// <summary>
        /// Gets the Description that should be displayed in the options page flyout.
        /// </summary>
        public string Description => ResManager.GetString("MSG_GENERAL");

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

        public static string SpeedValue
        {
            get;
            set;
        }

        /// <summary>
        /// Browse to the path that is selected for the workpiece
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Instance containing the event data.</param>
        private void btnBrowsePath_Click(object sender, System.EventArgs e)
        {
            Modified = true;
            ShellFolderBrowser folderBrowser = new ShellFolderBrowser();
            folderBrowser.SelectedPath = txtLoadWorkpiece.Text;
            if (folderBrowser.ShowDialog() == DialogResult.OK)
                txtLoadWorkpiece.Text = folderBrowser.SelectedPath;
        }

        /// <summary>
        /// Shows an error next to the textbox if the written path does not exist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLoadWorkpiece_TextChanged(object sender, EventArgs e)
        {
            Modified = true;
            if (!Directory.Exists(txtLoadWorkpiece.Text))
                errorProvider1.SetError(txtLoadWorkpiece, ResManager.GetString("MSG_INVALID_PATH"));
            else errorProvider1.SetError(txtLoadWorkpiece, null);
        }

        private void tbMoveToSpeedValueChanged(object sender, EventArgs e)
        {
            Modified = true;
            switch (tBMoveToSpeed.Value)
            {
                case 1:
                    SpeedValue = "Slowest";
                    break;
                case 2:
                    SpeedValue = "Slow";
                    break;
                case 3:
                    SpeedValue = "Medium";
                    break;
                case 4:
                    SpeedValue = "Fast";
                    break;
                case 5:
                    SpeedValue = "Fastest";
                    break;
                default:
                    SpeedValue = "Medium";
                    break;

            }
            lblMoveToSpeed.Text = SpeedValue;
        }
    }
}
