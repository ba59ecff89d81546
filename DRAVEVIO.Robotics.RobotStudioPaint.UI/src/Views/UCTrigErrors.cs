/*
 * Lists, when the control is made, each SetBrush action instruction in the active task's path
 * procedures whose event check fails. Each entry shows the procedure name and the message for the
 * error code. With no active task the list stays empty. ErrorCount gives the number of listed
 * errors.
 */
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Checks the trigger (SetBrush) events of the active task and lists those that are not valid.
    /// </summary>
    public class UCTrigErrors : UCBase
    {
        private readonly ListBox lstErrors = new ListBox { Dock = DockStyle.Fill };

        public UCTrigErrors()
        {
            Controls.Add(lstErrors);
            RsTask task = PaintStation.Instance?.ActiveTask?.Task;
            if (task == null)
                return;
            foreach (RsActionInstruction instruction in task.PathProcedures.SelectMany(p => p.Instructions).OfType<RsActionInstruction>().Where(i => i.Name == "SetBrush"))
            {
                // Every result other than MSG_VALID counts as an error.
                ErrorCodes result = new PaintActionInstruction(instruction).ValidateEvent();
                if (result != ErrorCodes.MSG_VALID)
                    lstErrors.Items.Add(((RsPathProcedure)instruction.Parent).Name + ": " + ResManager.GetString(result.ToString(), result.ToString()));
            }
        }

        internal int ErrorCount => lstErrors.Items.Count;
    }
}
