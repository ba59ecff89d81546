namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	/// <summary>
	/// Defines the children of property pane.
	/// </summary>
	public enum PropertyPaneType
	{
		/// <summary>
		/// None
		/// </summary>
		None,

		/// <summary>
		/// Target
		/// </summary>
		Target,
		/// <summary>
		/// SetBrush
		/// </summary>
		SetBrush,
		/// <summary>
		/// Instruction
		/// </summary>
		Instruction,
		/// <summary>
		/// Generic
		/// </summary>
		Generic,
		/// <summary>
		/// JointTarget
		/// </summary>
		JointTarget
	}
}
