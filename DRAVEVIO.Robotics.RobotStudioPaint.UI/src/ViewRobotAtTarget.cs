/*
 * Makes the robot jump to each move instruction as it is added to the selection. Subscribe hooks
 * the selection's ObjectAdded event once, Enabled is checked each time an object is added, and
 * Unsubscribe removes the hook and clears the flag so a later Subscribe can add it again.
 */
using System.Threading;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// While enabled and subscribed, the robot jumps to each move instruction that is selected.
    /// </summary>
    internal static class ViewRobotAtTarget
    {
        /// <summary>
        /// Keeps Subscribe from adding the handler a second time, which would run the handler twice
        /// for each selected instruction.
        /// </summary>
        private static bool subscribed;

        internal static bool Enabled { get; set; }

        internal static void Subscribe()
        {
            if (subscribed)
                return;
            Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(Selection_ObjectAdded);
            subscribed = true;
        }

        internal static void Unsubscribe()
        {
            Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(Selection_ObjectAdded);
            subscribed = false;
        }

        private static async void Selection_ObjectAdded(object sender, SelectionEventArgs e)
        {
            if (Enabled && e.SelectedObject is RsMoveInstruction instruction)
                await instruction.JumpToMoveAsync(CancellationToken.None, MoveToHelper.GetFastMoveToSpeedSetting(), false);
        }
    }
}
