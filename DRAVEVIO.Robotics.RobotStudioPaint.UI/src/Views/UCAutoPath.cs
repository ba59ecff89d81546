using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// The generate-paths view of a panel; the work is done by its UCAutoPathViewModel.
    /// </summary>
    public class UCAutoPath : System.Windows.Controls.UserControl
    {
        public UCAutoPath(NodePanel panel, NodeWorkpieces workpieces)
        {
            Width = 320;
            Height = 480;
            ViewModel = new UCAutoPathViewModel(panel?.Tag as PaintPanel, Dispatcher);
            DataContext = ViewModel;
        }

        internal UCAutoPathViewModel ViewModel { get; }
    }
}
