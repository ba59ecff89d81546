/*
 * A WPF control for modifying a joint target. The constructor wraps the given RsJointTarget in a
 * UCModifyJointTargetViewModel as DataContext, builds the XAML, then fills expander headers,
 * labels and button captions from ResManager.
 */
using System.Text;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Windows;
using System.Windows.Controls;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.PropertyPanes
{
    public partial class UCModifyJointTarget : UserControl
    {
        public UCModifyJointTarget(RsJointTarget jointTarget)
        {
            // The view model is already in place when InitializeComponent creates the bound
            // elements.
            this.DataContext = new UCModifyJointTargetViewModel(jointTarget);
            InitializeComponent();
            SetControlsText();
        }

        private void SetControlsText()
        {
            expanderJointAxes.Header = ResManager.GetString("JOINT_AXES");
            lblJointAxes.Content = ResManager.GetString("JOINT_AXES");
            // OFFSET_DEGREE labels both offset fields, and RESET_TEXT captions both reset buttons.
            lbloffsetJointAxes.Content = ResManager.GetString("OFFSET_DEGREE");
            btnResetJog.Content = ResManager.GetString("RESET_TEXT");
            // The external axis expander and its label inside both use the EXTERNAL_AXES text.
            expanderExternalAxis.Header = ResManager.GetString("EXTERNAL_AXES");
            lblExternalAxes.Content = ResManager.GetString("EXTERNAL_AXES");
            lblExternalOffset.Content = ResManager.GetString("OFFSET_DEGREE");
            btnExternalReset.Content = ResManager.GetString("RESET_TEXT");
            btnJogJoint.Content = ResManager.GetString("JOG_JOINT");
            btnJogLinear.Content = ResManager.GetString("JOG_LINEAR");
            btnUpdateJoints.Content = ResManager.GetString("UPDATE_JOINT");
            expJog.Header = ResManager.GetString("JOG");
            expLink.Header = ResManager.GetString("ASSOCIATIONS_HEADER_TEXT");
        }
    }

    /// <summary>
    /// Empty UserControl subclass that adds no members of its own.
    /// </summary>
    public class PropertyPaneResource : UserControl { }
}
