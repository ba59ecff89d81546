/*
 * Both exception types write a warning to the add-in log inside their constructors, so merely
 * creating one reports the mistake, even before it is thrown.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming
{
    /*This exception is thrown if no program is selected in project manager
     and the user tries to create a paint stroke.
    */
    class ProgramNodeNotExist : ApplicationException
    {
        public ProgramNodeNotExist(string s): base(s)
        {
            // The message goes second with " : " appended, and the fixed advice goes third.
            PaintAddin.OutputLog(LogMessageSeverity.Warning, s + " : ", "Create Program Before PaintStroke Creation");
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
        }
    }

    /*This exception is thrown if no surface is selected
      while creation of paint stroke.
    */
    class SurfaceSelection:ApplicationException
    {
        public SurfaceSelection(string s): base(s)
        {
            // Unlike above, the fixed text goes second and the message third.
            PaintAddin.OutputLog(LogMessageSeverity.Warning, "Create Paint Stroke", s);
        }
    }
}
