/*
 * Static clipboard state for copying or cutting path procedures between robot tasks: a caller
 * fills ObjectToPaste and sets Copy, Paste moves or duplicates those procedures inside one undo
 * step, and Pasted records whether it finished. Cut relies on that flag and removes the source
 * procedures only when Copy is false and a paste has completed, so Paste must run before Cut.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class PasteToClipboard
    {
        #region static variables
        /// <summary>
        /// Copy starts true and Pasted false, so Cut removes nothing until a caller clears Copy and
        /// a paste completes.
        /// </summary>
        private static bool _copy = true;
        private static bool _pasted = false;
        #endregion

        #region static properties
        public static List<PaintProjectObject> ObjectToPaste { get; set; }
        public static bool Copy
        {
            get
            {
                return _copy;
            }

            set
            {
                _copy = value;
            }
        }
        public static bool Pasted
        {
            get
            {
                return _pasted;
            }

            set
            {
                _pasted = value;
            }
        }
        public static List<PaintProjectObject> ObjectToCut { get; set; }
        public static PaintProjectObject PasteToObject { get; set; }
        #endregion

        #region
        public static void Paste()
        {
            try
            {
                // Everything done by the paste is grouped into one undo step; the finally block
                // ends it on every path, including the early returns.
                PPUndo.UndoStepStart("Paste To Module", false);
                //Find target task
                RsTask targetTask = (ObjectToPaste[0].ProjectObject as RsPathProcedure)?.GetInternalParentOfType<RsTask>();
                // Only the first item decides the target task; if it is not a procedure or has no
                // parent task, nothing is pasted and Pasted keeps its previous value.
                if (targetTask == null)
                {
                    return;
                }
                //Find source Task
                RsTask sourceTask = PaintStation.Instance.ActiveTask.Task;
                List<RsPathProcedure> projectObjects = new List<RsPathProcedure>();
                foreach (PaintProjectObject item in ObjectToPaste)
                {
                    projectObjects.Add(item.ProjectObject as RsPathProcedure);
                }
                // Different tasks: the procedures are moved to the target task in one command.
                // Same task: each procedure is duplicated instead.
                if (!sourceTask.Equals(targetTask))
                {
                    Selection.SelectedObjects.Clear();
                    MovePathToTaskCommandHandler.Execute(sourceTask, projectObjects.ToArray(), targetTask, true, true);
                }
                else
                {
                    //Paste the copied module into same task
                    if (ObjectToPaste == null)
                    {
                        return;
                    }
                    // The first object selected in the path browser gives the name passed to each
                    // copy.
                    PasteToObject = UIManager.Instance.paintPathBrowser.SelectedPaintObjects[0];
                    List<string> instructionDescriptions = new List<string>();
                    foreach (RsPathProcedure projectObject in projectObjects.ToArray())
                    {
                        foreach (RsInstruction instruction in projectObject.Instructions)
                        {
                            instructionDescriptions.Add(instruction.Name);
                        }
                    }
                    // Source and target are the same task here, so every instruction name used by
                    // the procedures is checked against it; any missing one stops the paste before
                    // copies are made.
                    if (Helper.FindMissingInstructionDescriptions(instructionDescriptions, sourceTask).Count > 0)
                    {
                        MessageBox.Show("One or several instruction descriptions are not present in the destination task", UIHelper.ApplicationFullName, MessageBoxButtons.OK);
                        return;
                    }
                    bool createTarget = true;
                    // Answering No sets createTarget to false for every copy created below.
                    if (UIHelper.ShowPPPMessageBox(ResManager.GetString("SHOULD_NEW_TARGET_BE_CREATED"), MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        createTarget = false;
                    }
                    foreach (PaintProjectObject paintProjectObject in ObjectToPaste)
                    {
                        RsPathProcedure copiedModule = PaintStation.Instance.ActiveTask.CreateProcedureFromExistingProcedure(paintProjectObject, PasteToObject.Name, createTarget);
                        //Update the view to selected module
                        Selection.SelectedObjects.Clear();
                        Selection.SelectedObjects.Add(copiedModule);
                        //Add the Target module into Project
                        PaintStation.Instance.ActiveTask.Task.PathProcedures.Add(copiedModule);
                    }
                }
                Selection.SelectedObjects.Clear();
                UIManager.Instance.RefreshProjectBrowser();
                // Set only when a branch runs to the end; Cut reads it to decide whether the
                // sources may be removed.
                Pasted = true;
            }
            catch (Exception ex)
            {
                Pasted = false;
                // The steps recorded so far are rolled back before the finally block ends the undo
                // step.
                PPUndo.UndoStepRollback();
                Helper.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }
        /// <summary>
        /// Cut operation  that is Deleting the selected module
        /// </summary>
        public static void Cut()
        {
            //if copy option is not set and paste is already done, then delete the selected module
            if (!Copy && Pasted)
            {
                ObjectToCut = ObjectToPaste;
                if (ObjectToCut == null)
                {
                    return;
                }

                //Delete the selected module
                foreach (PaintProjectObject ProjObject in ObjectToCut)
                {
                    RsPathProcedure module = ProjObject.ProjectObject as RsPathProcedure;
                    // Items that are not procedures or have no parent task are skipped by the
                    // null-conditional calls.
                    module?.GetInternalParentOfType<RsTask>()?.PathProcedures.Remove(module);
                    //Refresh the path browser
                    UIManager.Instance.RefreshProjectBrowser();
                }
            }
        }
        #endregion
    }
}
