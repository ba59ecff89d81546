using System;
using System.Text;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
  /// <summary>
  /// A custom exception thrown when the controller and the tasks do not match according to RobotPaint spread sheet
  /// </summary>
  public class HierarchyMismatch : System.Exception
  {
    private string message = string.Empty;

    /// <summary>
    /// For a custom message
    /// </summary>
    /// <param name="message">error message to be shown to user</param>
    public HierarchyMismatch(string message)
    {
      this.message = message;
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public HierarchyMismatch()
    {
      // The parameterless form takes its text from the resource table, so it follows the current
      // UI language.
      message = ResManager.GetString("MSG_HIERARCHYMISMATCH");
    }

    /// <summary>
    /// The text is fixed at construction, so a message passed to the base constructor is never
    /// used; this override is what callers and handlers see.
    /// </summary>
    public override string Message
    {
      get
      {
        return message;
      }
    }
  }
}
