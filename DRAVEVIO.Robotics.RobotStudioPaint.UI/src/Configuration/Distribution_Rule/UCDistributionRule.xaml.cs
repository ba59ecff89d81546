/*
 * Code-behind that sets the control's DataContext to a view model built from the given controller
 * collection.
 */
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule
{
    public partial class UCDistributionRule : UserControl
    {
        public UCDistributionRule(PaintControllerCollection controller)
        {
            InitializeComponent();
            DataContext = new UCDistributionViewModel(controller);
        }
    }
}
