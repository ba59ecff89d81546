using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Dravevio.Robotics.Paint.Io.FileService;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    internal static class PaintControllerExtensions
    {
        /// <summary>
        /// Sends program modules from their module paths to the controller's programs folder on
        /// the controller; offline controllers take nothing.
        /// </summary>
        internal static Task UpdatePrograms(this PaintController controller, List<ProgramInfo> programs) => Task.Run(() =>
        {
            if (!controller.IsOnline || controller.PaintRemoteMachine == null)
                return;
            foreach (ProgramInfo program in programs)
                using (Stream stream = File.OpenRead(program.ModulePath))
                    controller.PaintRemoteMachine.PutFile(SpecialFolderId.ProgMod, Path.GetFileName(program.ModulePath), stream, string.Empty, program.ChangeType.ToString());
        });

        /// <summary>
        /// Writes the exception to the paint log.
        /// </summary>
        internal static void ErrorLog(this Exception exception) => Helper.ErrorLog(exception);
    }
}
