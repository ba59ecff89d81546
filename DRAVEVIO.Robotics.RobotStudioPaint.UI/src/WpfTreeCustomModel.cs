using DRAVEVIO.Robotics.RobotStudio.UI;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	/// <summary>
	/// Tree model of the paint program tree.
	/// </summary>
	public class WpfTreeCustomModel : WpfTreeModel
	{
	}
}
