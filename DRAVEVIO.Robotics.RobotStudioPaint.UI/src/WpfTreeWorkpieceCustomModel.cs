using DRAVEVIO.Robotics.RobotStudio.UI;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	/// <summary>
	/// Tree model of the workpiece and panel tree.
	/// </summary>
	public class WpfTreeWorkpieceCustomModel : WpfTreeModel
	{
	}
}
