using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Options page for painter applications.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class UCBrushTablePage : System.Windows.Forms.UserControl, DRAVEVIO.Robotics.RobotStudio.Environment.IOptionsPage
    {
        /// <summary>
        /// The main constructor
        /// </summary>
        public UCBrushTablePage()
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
            gbBrushEditor.Text = ResManager.GetString("TXT_EDITOR_SETTINGS");
            lblRowCount.Text = ResManager.GetString("TXT_ROW_COUNT");
            chkBrushTableRows.Text = ResManager.GetString("TXT_GRAPHICAL_EDITING");
            gbSprayFanSettings.Text = ResManager.GetString("TXT_SPRAYFAN_SETTINGS");
            lblDefaultRowCount.Text = ResManager.GetString("TXT_ROW_COUNT");
            lblDefaultName.Text = ResManager.GetString("TXT_DEFAULTNAME");
            numRowCount.TextChanged += NumRowCount_TextChanged;
        }

        /// <summary>
        /// Changes the modified flag of the options page.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void NumRowCount_TextChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Changes the modified flag of the options page if any controls been checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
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
            // use Round and then ToString.
            Options.SetValue("RobotStudio", "Painting.BrushTables.GraphicalEditing", chkBrushTableRows.Checked);
            Options.SetValue("RobotStudio", "Painting.BrushTables.BrushTableRows", System.Math.Round(numRowCount.Value, 0).ToString(CultureInfo.InvariantCulture));
            Options.SetValue("RobotStudio", "Painting.SprayFanTables.TableRows", System.Math.Round(numericUpDown1.Value, 0).ToString(CultureInfo.InvariantCulture));
            Options.SetValue("RobotStudio", "Painting.SprayFanTables.Name", txtPrefixName.Text);
            Modified = false;
        }

        /// <summary>
        /// Called when the user presses the Reset button in the Options dialog. Should reset all 
        /// controls to the values saved in the registry.
        /// </summary>
        public void Reset()
        {
            object currentValue = Options.GetValue("RobotStudio", "Painting.BrushTables.GraphicalEditing");
            chkBrushTableRows.Checked = (bool)currentValue;

            decimal columnCountTemp = Convert.ToDecimal(Options.GetValue("RobotStudio", "Painting.BrushTables.BrushTableRows"));
            numRowCount.Value = System.Math.Round(columnCountTemp, 0);

            decimal tableRowTemp = Convert.ToDecimal(Options.GetValue("RobotStudio", "Painting.SprayFanTables.TableRows"));
            numericUpDown1.Value = System.Math.Round(tableRowTemp, 0);

            object sprayFanName = Options.GetValue("RobotStudio", "Painting.SprayFanTables.Name");
            txtPrefixName.Text = (string)sprayFanName;

            Modified = false;
        }

        /// <summary>
        /// Should set all options to their default values.
        /// Note: This will only update the UI with the defaults, but it 
        /// will not save. The user needs to hit Apply for the values to be saved.
        /// </summary>
        public void SetDefault()
        {
            object currentValue = Options.GetDefaultValue("RobotStudio", "Painting.BrushTables.GraphicalEditing");
            chkBrushTableRows.Checked = (bool)currentValue;

            decimal columnCountTemp = Convert.ToDecimal(Options.GetDefaultValue("RobotStudio", "Painting.BrushTables.BrushTableRows"));
            numRowCount.Value = System.Math.Round(columnCountTemp, 0);

            decimal tableRowTemp = Convert.ToDecimal(Options.GetDefaultValue("RobotStudio", "Painting.SprayFanTables.TableRows"));
            numericUpDown1.Value = System.Math.Round(tableRowTemp, 0);

            object sprayFanName = Options.GetDefaultValue("RobotStudio", "Painting.SprayFanTables.Name");
            txtPrefixName.Text = (string)sprayFanName;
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
        public string Id => "Painting.BrushTables";

        /// <summary>
        /// Gets the Caption that should be displayed in the tree.
        /// </summary>
        public string Caption => ResManager.GetString("HEADER_TABLES");

        /// <summary>
        /// Gets the Description that should be displayed in the options page flyout.
        /// </summary>
        public string Description => ResManager.GetString("HEADER_TABLES");

        /// <summary>
        /// Gets the Caption of the parent node in the Options tree
        /// Use this to group your options pages under another page.
        /// </summary>
        public string GroupCaption => "Painting";

        /// <summary>
        /// Gets the control for this page. Normally returns instance of self.
        /// </summary>
        public Control PageControl => this;

        /// <summary>
        /// Sets the modified flag when the user has changed the value.
        /// </summary>
        private void numRowCount_ValueChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Sets the modified flag when the user has changed the value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPrefixName_TextChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        #endregion
    }
}
