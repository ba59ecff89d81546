/*
 * Code-behind for a controller mapping user control. The constructor builds the XAML content and
 * fills the group-box headers, labels, check box and button captions from localized resources. It
 * then applies the host background brush and passes the given controller list to a new
 * UCControllerMappingViewModel as the data context.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class UCControllerMapping : UserControl
    {
        public UCControllerMapping(List<ControllerMappingInfo> controllerCollection)
        {
            InitializeComponent();
            // Texts are set after InitializeComponent, because the named controls exist only once
            // it has run.
            SetControlsText();
            Background = (Brush)UIHelper.GetRSBackGroundColor();
            DataContext = new UCControllerMappingViewModel(controllerCollection);
        }
        private void SetControlsText()
        {
            gbCredentials.Header = ResManager.GetString("LBL_CREDENTIALS");
            VirtualControllerGroupBox.Header = ResManager.GetString("LBL_VIRTUALCONTROLLERS");
            gbController.Header = ResManager.GetString("LBL_CONTROLLER");
            lblVCName.Content = ResManager.GetString("LBL_VCNAME");
            lblIPAddress.Content = ResManager.GetString("LBL_IPADDRESS");
            lblUserName.Content = ResManager.GetString("LBL_USERNAME");
            lblPassword.Content = ResManager.GetString("LBL_PASSWORD");
            chkboxDefaultUser.Content = ResManager.GetString("USE_DEF_CREDENTIALS");
            BtnApply.Content = ResManager.GetString("BTN_APPLY");
            BtnCancel.Content = ResManager.GetString("BTN_CANCEL");
            BtnClose.Content = ResManager.GetString("BTN_CLOSE");
        }
    }
}
