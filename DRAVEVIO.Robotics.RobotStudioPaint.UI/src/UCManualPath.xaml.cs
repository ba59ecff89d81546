/*
 * Code-behind for the manual path panel: it fills labels, headers and buttons from localized
 * resources, binds the panel to the given view model, and blocks unwanted characters typed into
 * numeric text boxes.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Xaml;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UCManualPath.xaml
    /// </summary>
    public partial class UCManualPath : UserControl
    {
        public UCManualPath(UCManualPathViewModel ucmodel)
        {
            InitializeComponent();
            // This runs after InitializeComponent because the named controls exist only once the
            // XAML is loaded.
            SetControlText();
            this.DataContext = ucmodel;
        }

        #region PropertyPane General

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any character other than a digit or a dot makes IsMatch true, and marking the event
            // handled drops the input. Only the typed characters are checked, not the number they
            // form, so "1.2.3" still passes.
            Regex regex = new Regex("[^0-9.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void Rotation_Angles_TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same filter with the minus sign also allowed, so rotation angles can be negative.
            Regex regex = new Regex("[^0-9.-]+");
            e.Handled = true;
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Method to set the Control text with respect to current culture
        /// </summary>
        private void SetControlText()
        {
            lblRobot.Content = ResManager.GetString("ROBOT_TEXT");
            lblModule.Content = ResManager.GetString("MODULE");
            txtTool.Text = ResManager.GetString("TOOL");
            txtWorkObject.Text = ResManager.GetString("WORKOBJECT_TEXT");
            btnClear.Content = ResManager.GetString("TXT_CLEAR_JOBS");
            btnStart.Content = ResManager.GetString("BTN_START");
            gbPaintingType.Header = ResManager.GetString("PAINTING_TYPE");
            gbInstructionParameter.Header = ResManager.GetString("INSTRUCTION_PARAMETER");
            rBStayON.Content = ResManager.GetString("LBL_STAYON");
            rBSprayGun.Content = ResManager.GetString("LBL_SPRAYGUN");
            btnClose.Content = ResManager.GetString("BTN_CLOSE");

        }
        #endregion
    }
}
