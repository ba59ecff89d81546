/*
 * Tells whether a procedure or an instruction is the current selection.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public enum SelectionType
	{
		SelectedProcedure,
		SelectedInstruction
	}
}
