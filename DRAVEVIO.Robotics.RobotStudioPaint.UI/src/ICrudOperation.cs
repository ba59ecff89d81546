/*
 * Declares apply, close and cancel actions, each reporting its outcome as a bool.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	interface ICrudOperation
	{
		bool Apply();
		bool Close();
		bool Cancel();
	}
}
