/*
 * Handles context menu commands on workpiece and panel nodes. Pasting walks the copied workpiece
 * nodes inside one undo step and writes an information log line for each node of workpiece type.
 * Any exception goes to the error log, and the undo step is closed in every case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

using DRAVEVIO.Robotics.Math;
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Handles the workpiece and panel node context menu commands.
    /// </summary>
    public class WorkpiecePanelHandler
    {
        /// <summary>
        /// Reference the copied workpiece.
        /// </summary>
		private PanelBrowserNode copiedWorkpieceObject;

        /// <summary>
        /// Holds the nodes gathered by a copy command. Paste reads the workpiece list without
        /// clearing it, so the same nodes can be pasted again.
        /// </summary>
        internal readonly List<PanelBrowserNode> copiedWorkpiecesReference = new List<PanelBrowserNode>();
        internal readonly List<PanelBrowserNode> copiedPanelsReference = new List<PanelBrowserNode>();
	

        /// <summary>
        /// Handle Paste menu for the copied workpieces.
        /// </summary>
        internal void PasteWorkpiece()
        {
            if (this.copiedWorkpiecesReference != null)
            {
                PPUndo.UndoStepStart("Paste Workpiece", false);
                try
                {
                    foreach (PanelBrowserNode selectedWorkpieceNode in copiedWorkpiecesReference)
                    {
                        // Nodes of any other type in the list are skipped without a log entry.
                        if (selectedWorkpieceNode.Type == PanelBrowserNode.PanelNodeType.Workpiece)
                        {                           
                            Helper.OutputLog(LogMessageSeverity.Information, selectedWorkpieceNode.Text + " pasted successfully", string.Empty);
                        }

                    }
                }
                catch (Exception caughtException)
                {
                    Helper.ErrorLog(caughtException);
                }
                finally
                {
                    // Runs even after an exception, so the step opened above is always ended.
                    PPUndo.UndoStepEnd();
                }
            }
        }
    }
}
