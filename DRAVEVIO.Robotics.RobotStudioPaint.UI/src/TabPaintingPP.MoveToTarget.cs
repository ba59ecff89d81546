/*
 * Part of the painting tab class: it animates the robot through the move instructions reached from
 * the current selection, one at a time, and mirrors progress in the tree. Move_To_Target runs
 * Move_To and then refreshes the project browser. Move_To walks the selected items and sends each
 * move instruction to ExecuteMoveToAnimated. That method restores the previous node with
 * ResetInstructionNode and ResetImage, replaces the station selection, and marks the current node
 * with HighlightNode before awaiting the move. IsMoveToExecuting and the shared _Cts token span
 * the whole run. The file also sets bold text on expanded panel nodes and tears down the batch
 * tool window.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIOInternal.GUISupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using RobotStudio.API.Internal;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class TabPaintingPP

    {
        /// <summary>
        /// Makes the expanded panel node for the current paintPanel bold and every other expanded
        /// node normal.
        /// </summary>
        private void ExpandedNodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Every expanded node is revisited on each change, whatever the event args report, so
            // the result depends only on the current expanded set and paintPanel.UniqueId.
            foreach (TreeNodeEx current in UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel.ExpandedNodes)
            {
                if (current.Object is NodePanel)
                {
                    current.FontWeight = ((current.Object as NodePanel).UID == paintPanel.UniqueId) ?
                    FontWeights.Bold : FontWeights.Normal;
                }
                else
                    current.FontWeight = FontWeights.Normal;
            }
        }
        /// <summary>
        /// Callers can't await this async void method. Move_To catches its own exceptions, so the
        /// browser refresh runs after the run ends, whether the moves succeeded, failed or were
        /// cancelled.
        /// </summary>
        public async void Move_To_Target(string id)
        {
            await Move_To(id);
            UIManager.Instance.RefreshProjectBrowser();
        }

        private async Task Move_To(string id)
        {
            try
            {
                // Stays true for the whole sequence; the finally block clears it even when an
                // exception is logged.
                IsMoveToExecuting = true;
                List<string> lstInstrExecuted = new List<string>();
                int speedSetting = 5; //This is a speed setting for the animation

                // Replaces the initial value with the speed mapped from the ribbon label.
                speedSetting = GetAnimationSpeed(id);

                // Snapshot of the selection. ExecuteMoveToAnimated clears and refills the live
                // selection on every move, so enumerating it directly would see only the
                // instruction currently moving.
                var items = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ToList();
                RsMoveInstruction prevInstruction = null;
                // Holds the outcome of the most recent move across all items. An item that is none
                // of the three handled kinds leaves it unchanged, so that item stops the loop only
                // if no move has succeeded yet.
                bool result = false;

                if (items != null && items.Count > 0)
                {
                    // Cleared only at the end of an outer item, so every move inside the first
                    // selected item, even a whole procedure, is passed as first.
                    bool firstInstruction = true;
                    var lastItem = items.Last();
                    bool updateController = false;

                    foreach (var item in items)
                    {
                        /*Execute the move for Move Instruction*/
                        {
                            RsMoveInstruction inst = item as RsMoveInstruction;

                            if (inst != null && UIManager.Instance.TabPaintingPP.RibbonTabPainting != null)
                            {
                                // True only when this direct move instruction is the last selected
                                // item. Moves reached through procedures or path calls always pass
                                // false.
                                updateController = item.Equals(lastItem);
                                result = await ExecuteMoveToAnimated(inst, _Cts.Token, speedSetting, firstInstruction, prevInstruction, updateController);
                                prevInstruction = inst;

                                if (result)
                                {
                                    // On success, the parent procedure's tree node is deselected.
                                    NodeProcedure node = NodeHelper.GetNodeFromUniqueId(((ProjectObject)inst).UniqueId)?.Parent as NodeProcedure;
                                    if (node != null)
                                        node.IsSelected = false;
                                    lstInstrExecuted.Add(inst.DisplayName);
                                }
                            }
                        }

                        /*Execute the move to procedure*/
                        {
                            RsPathProcedure procedure = item as RsPathProcedure;

                            if (procedure != null && UIManager.Instance.TabPaintingPP.RibbonTabPainting != null)
                            {
                                RsMoveInstruction moveInstruction;

                                // Instructions run in procedure order. Move instructions animate
                                // directly, path calls expand one level into the called
                                // procedure's moves, and other instruction kinds are skipped.
                                foreach (var instruction in procedure.Instructions)
                                {
                                    if ((moveInstruction = instruction as RsMoveInstruction) != null)
                                    {
                                        result = await ExecuteMoveToAnimated(moveInstruction, _Cts.Token, speedSetting, firstInstruction, prevInstruction, false);
                                        prevInstruction = moveInstruction;

                                        if (!result)
                                            break;

                                        lstInstrExecuted.Add(moveInstruction.DisplayName);
                                    }
                                    else
                                    {
                                        RsPathCallInstruction pathcall = instruction as RsPathCallInstruction;    //..Else if instruction is a path call
                                        if (pathcall != null)
                                        {
                                            RsPathProcedure callProcedure = pathcall.FindPathProcedure();    //..Find the call procedure
                                            bool callFailed = false;
                                            // Only the called procedure's move instructions run;
                                            // path calls inside it are not followed further.
                                            foreach (var insr in callProcedure.Instructions)    //..Start to find all move instructions
                                            {
                                                {
                                                    if ((moveInstruction = insr as RsMoveInstruction) != null)
                                                    {
                                                        result = await ExecuteMoveToAnimated(moveInstruction, _Cts.Token, speedSetting, firstInstruction, prevInstruction, false);
                                                        prevInstruction = moveInstruction;

                                                        // This exits this loop, and the flag then stops
                                                        // the enclosing instruction loop as well.
                                                        if (!result)
                                                        {
                                                            callFailed = true;
                                                            break;
                                                        }

                                                        lstInstrExecuted.Add(moveInstruction.DisplayName);
                                                    }
                                                }
                                            }
                                            if (callFailed)
                                                break;
                                        }
                                    }
                                }
                            }
                        }

                        /*Execute the move to path call*/
                        {
                            RsPathCallInstruction pathCallInstruction = item as RsPathCallInstruction;

                            if (pathCallInstruction != null && UIManager.Instance.TabPaintingPP.RibbonTabPainting != null)
                            {
                                RsMoveInstruction moveInstruction;
                                // A selected path call runs the move instructions of the procedure
                                // it calls, in order, without following any nested calls.
                                RsPathProcedure procedure = pathCallInstruction.FindPathProcedure();

                                foreach (var instruction in procedure.Instructions)
                                {
                                    if ((moveInstruction = instruction as RsMoveInstruction) != null)
                                    {
                                        result = await ExecuteMoveToAnimated(moveInstruction, _Cts.Token, speedSetting, firstInstruction, prevInstruction, false);
                                        prevInstruction = moveInstruction;

                                        if (!result)
                                            break;

                                        lstInstrExecuted.Add(moveInstruction.DisplayName);
                                    }
                                }
                            }
                        }

                        // Any failure ends the whole run. For example, with selection A, B, C, if
                        // B fails then C never moves and no success message is written.
                        if (!result)
                            break;
                        // Cleared here, so later items pass false for the first-instruction flag.
                        firstInstruction = false;
                    }
                }

                // Written only when at least one move ran and the last attempt succeeded. If p10
                // through p40 were executed, it reads "from p10 to p40".
                if (UIManager.Instance.TabPaintingPP.RibbonTabPainting != null && lstInstrExecuted.Count > 0 && result)
                    Helper.OutputLog(LogMessageSeverity.Information, "All Selected Instructions from " + lstInstrExecuted[0] + " to " + lstInstrExecuted[lstInstrExecuted.Count - 1] + " executed successfully");

                /*Reset the last executed instruction*/
                if (prevInstruction != null)
                {
                    // prevInstruction is the last move attempted, whether it succeeded or not. Its
                    // pointer highlight is removed and its node is left selected in the tree.
                    ResetInstructionNode(prevInstruction);
                    TreeNodeEx node = NodeHelper.GetNode(prevInstruction);
                    if (node != null)
                        node.IsSelected = true;
                }

            }
            catch (Exception exp)
            {
                //Write the exception to the log
                Helper.ErrorLog(exp);
            }
            finally
            {
                // Runs on success, failure and exceptions alike, so the flag never stays set after
                // a run.
                IsMoveToExecuting = false;
            }
        }

        /// <summary>
        /// Maps a speed label to an odd level from 1 to 9; any unmatched id, including null, gives
        /// 5.
        /// </summary>
        private int GetAnimationSpeed(string id)
        {
            int animationSpeed = 5;

            // For example, "Fast" gives 7, and a label such as "Normal" falls to the default of 5.
            switch (id)
            {
                case "Slowest":
                    animationSpeed = 1;
                    break;

                case "Slow":
                    animationSpeed = 3;
                    break;

                case "Medium":
                    animationSpeed = 5;
                    break;

                case "Fast":
                    animationSpeed = 7;
                    break;

                case "Fastest":
                    animationSpeed = 9;
                    break;

                default:
                    animationSpeed = 5;
                    break;

            }

            return animationSpeed;
        }

        /// <summary>
        /// Moves to one instruction and returns true only when the move completed and wasn't
        /// cancelled. Callers use false to stop their loops.
        /// </summary>
        private async Task<bool> ExecuteMoveToAnimated(RsMoveInstruction inst, CancellationToken token, int SpeedSetting, bool firstInstruction, RsMoveInstruction prevInstruction, bool UpdateController)
        {
            // The previous node is restored before the new one is highlighted, so only one node
            // shows the program pointer; a null previous instruction does nothing.
            ResetInstructionNode(prevInstruction);

            // The selection is reduced to just this instruction, so the station selection follows
            // the moving instruction.
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(inst);

            HighlightNode(inst);

            SegmentMoveResult ret = await MoveToHelper.MoveToInstruction(inst, token, SpeedSetting, false, UpdateController, 0d, false);
            // Cancellation is checked after the awaited move returns. A cancelled move is logged
            // as a warning and returns false whatever ret reports.
            if (token.IsCancellationRequested)
            {
                Helper.OutputLog(LogMessageSeverity.Warning, "MoveTo cancelled: " + inst.DisplayName);
                return false;
            }
            else
            {
                // An incomplete joint move is reported as not reachable. An incomplete move of any
                // other type names its motion type followed by "move failed".
                if (!ret.Complete && ret.MoveToResultEnd.MotionType == DRAVEVIO.Robotics.RobotStudio.Stations.MotionType.Joint)
                {
                    Helper.OutputLog(LogMessageSeverity.Error, ret.ToPointDisplayName + " " + ResManager.GetString("NOT_REACHABLE"));
                    return false;
                }
                else if (!ret.Complete)
                {
                    Helper.OutputLog(LogMessageSeverity.Error, ret.ToPointDisplayName + " " + ret.MoveToResultEnd.MotionType.ToString() + " move failed");
                    return false;
                }

                // A start-point warning doesn't fail the move; execution still returns true.
                if (ret.MovedFromPresentLocation && ret.StartPointDisplayName != string.Empty)
                {
                    Helper.OutputLog(LogMessageSeverity.Warning, "Start Point: " + ret.StartPointDisplayName + ResManager.GetString("NOT_REACHABLE"));
                }
            }

            return true;
        }

        /// <summary>
        /// Undoes HighlightNode: restores normal weight and black text, and rebuilds the
        /// motion-type image. It does nothing if the instruction or its node is missing.
        /// </summary>
        private void ResetInstructionNode(RsMoveInstruction instr)
        {
            if (instr != null)
            {
                TreeNodeEx node = NodeHelper.GetNode(instr);
                if (node != null)
                {
                    node.FontWeight = FontWeights.Normal;
                    node.Foreground = Brushes.Black;
                    ResetImage(instr, node);
                }
            }
        }

        /// <summary>
        /// Rebuilds the node image from the instruction's motion type, visibility and reachability.
        /// </summary>
        private void ResetImage(RsMoveInstruction prevInstruction, TreeNodeEx node)
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.MotionType mType = Helper.GetMotionType(prevInstruction);

            string imageJCLType = string.Empty;

            // The image key combines the motion type and visibility. For example, a hidden linear
            // move uses "RsMoveInstructionL_Invisible".
            switch (mType)
            {
                case DRAVEVIO.Robotics.RobotStudio.Stations.MotionType.Circular:
                    imageJCLType = prevInstruction.Visible ? "RsMoveInstructionC" : "RsMoveInstructionC_Invisible";
                    break;

                case DRAVEVIO.Robotics.RobotStudio.Stations.MotionType.Linear:
                    imageJCLType = prevInstruction.Visible ? "RsMoveInstructionL" : "RsMoveInstructionL_Invisible";
                    break;

                case DRAVEVIO.Robotics.RobotStudio.Stations.MotionType.Joint:
                    imageJCLType = prevInstruction.Visible ? "RsMoveInstructionJ" : "RsMoveInstructionJ_Invisible";
                    break;

                default:
                    break;
            }

            ReachabilityState reachInformation = prevInstruction.Reachable;
            // Unreachable instructions get an error overlay, unknown reachability gets a warning
            // overlay, and any other state shows the plain image.
            switch (reachInformation)
            {
                case ReachabilityState.NotReachable:
                    node.Image = DRAVEVIOInternal.GUISupport.TreeImageHelper.AddOverlay(new BitmapImage(UIDef.ImageSource(imageJCLType, ".png")), DRAVEVIOInternal.GUISupport.TreeImageOverlay.Error);
                    break;

                case ReachabilityState.Unknown:
                    node.Image = DRAVEVIOInternal.GUISupport.TreeImageHelper.AddOverlay(new BitmapImage(UIDef.ImageSource(imageJCLType, ".png")), DRAVEVIOInternal.GUISupport.TreeImageOverlay.Warning);
                    break;

                default:
                    node.Image = new BitmapImage(UIDef.ImageSource(imageJCLType, ".png"));
                    break;
            }
        }

        /// <summary>
        /// Marks the instruction currently being moved with bold brown text and the program pointer
        /// image; ResetInstructionNode reverses it.
        /// </summary>
        private void HighlightNode(RsMoveInstruction inst)
        {
            TreeNodeEx node = NodeHelper.GetNode(inst);
            if (node != null)
            {
                node.Foreground = Brushes.SaddleBrown;
                node.FontWeight = FontWeights.Bold;
                node.Image = new BitmapImage(UIDef.ImageSource("ProgPointer", ".png"));
            }
        }

        /// <summary>
        /// Applies the same restore as ResetInstructionNode.
        /// </summary>
        private void ResetPrevInstruction(RsMoveInstruction prevInstruction)
        {
            if (prevInstruction != null)
            {
                TreeNodeEx node = NodeHelper.GetNode(prevInstruction);
                if (node != null)
                {
                    node.FontWeight = FontWeights.Normal;
                    node.Foreground = Brushes.Black;
                    ResetImage(prevInstruction, node);
                }

            }
        }

        /// <summary>
        /// Does nothing when no batch browser exists. Otherwise it deactivates the right
        /// tool-window control and unsubscribes the browser's events before removing its window.
        /// </summary>
        internal void CloseBatchTab()
        {
            if (UIManager.Instance.paintBatchBrowser == null)
                return;
            UIManager.Instance.DeactivateRightTWControl();
            UIManager.Instance.paintBatchBrowser.UnsubscribeEvents();
            // The window is removed only if it is still registered, so a window that is already
            // gone isn't removed twice.
            if (UIEnvironment.Windows.Contains(UIManager.Instance.paintBatchBrowser.BatchToolWindow))
                UIEnvironment.Windows.Remove(UIManager.Instance.paintBatchBrowser.BatchToolWindow);
            // Clearing the reference makes any later call return at the guard above before
            // RemoveBatchTab runs.
            UIManager.Instance.paintBatchBrowser = null;

            RemoveBatchTab();
        }
    }
}
