/*
 * Describes a hosted document window: its control, identifier, dirty marker, show, close and
 * rename.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public interface IPaintDocument
	{
		Control Control { get; }
		object Id { get; }
		bool DisplayAsDirty { get; set; }

		void Show();
		void Close();
		void SetName(string newName);

		/// <summary>
		/// Handlers can set Cancel on the event arguments to stop the close.
		/// </summary>
		event CancelEventHandler Closing;
	}
}
