using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece
{
    /// <summary>A message with a "do not show again" box (the common one of 006).</summary>
    public class CustomMessageBox : FrmCustomMessageBox
    {
        public CustomMessageBox(string message, string caption, MessageType type) : base(message, caption, type)
        {
        }
    }
}
