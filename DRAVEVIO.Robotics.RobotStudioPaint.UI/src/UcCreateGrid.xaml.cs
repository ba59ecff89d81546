/*
 * A user control that gathers the grid settings: pitch, long, middle and short edge choices, part
 * selection, and create and clear actions. Building it loads the XAML layout and then fills every
 * caption from the resource manager.
 */
using System.Text;
using System.Windows;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    using System.Windows.Controls;

    /// <summary>
    /// Get User Input for Create Grid.
    /// </summary>
    public partial class UcCreateGrid : UserControl
    {
        #region Constructor 

        public UcCreateGrid()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because the named controls exist only after
            // the XAML is loaded.
            this.SetControlText();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the text according to the current language setting.
        /// </summary>
        private void SetControlText()
        {
            // Captions are read once, at construction, so this code does not reapply a later
            // language change.
            this.lblPitch.Content = ResManager.GetString("LBL_GRID_PITCH");
            this.btnCreate.Content = ResManager.GetString("BTN_CREATE");
            this.btnClearGrid.Content = ResManager.GetString("BTN_CLEAR_GRID");
            this.chkLongEdge.Content = ResManager.GetString("CHK_LONG_EDGE");
            this.chkMiddleEdge.Content = ResManager.GetString("CHK_MIDDLE_EDGE");
            this.chkShortEdge.Content = ResManager.GetString("CHK_SHORT_EDGE");
            this.gbSelectParts.Header = ResManager.GetString("SELECT_PARTS");
            this.gbGridAxis.Header = ResManager.GetString("SHOWHIDE");
        } 
        #endregion
    }
}
