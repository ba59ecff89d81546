/*
 * Shows a paint path procedure as a container node in the paint path browser that accepts drops
 * but cannot be dragged. The label is the path name, the tooltip shows scope and location, and the
 * icon depends on whether the procedure holds move instructions and whether it is visible.
 * SetAsActive makes this procedure the task's active path procedure, clears the highlight from
 * every other active procedure node under the same task, highlights this node and re-highlights
 * the active task after a short timer. Renames are recorded as old-to-new mappings on the
 * controller, and label edits are checked against RAPID naming within the task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Media;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    #region NodeProcedure
    public class NodeProcedure : PaintInstructionNode
    {
        #region Fields

        private string uid;
        /// <summary>
        /// Whether this node is currently highlighted as the active procedure; SetAsActive reads
        /// and clears it on the procedure nodes of the task and sets it on this node.
        /// </summary>
        private bool isActive;
        #endregion

        #region Properties

        public PaintPath RefPath
        {
            get
            {
                return RefBaseObject as PaintPath;
            }
            set
            {
                this.RefBaseObject = value;
            }
        }

        internal bool IsActive
        {
            get { return isActive; }
            set { this.isActive = value; }
        }
        #endregion

        #region Construction

        public NodeProcedure(PaintPath paintPath)
            : base(paintPath)
        {
            RefPath = paintPath;
            uid = paintPath.ID;

            this.Init();
        }
        #endregion

        #region Private Methods

        protected override void Init()
        {
            base.Init();
            AddNodeInHash();
            InitDragDropProperties();
            UpdateTreeNode();
        }

        internal override void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }

        public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            UpdateImageKey();
        }

        protected override void InitDragDropProperties()
        {
            Droppable = true;
            // Droppable but not draggable, and not a leaf, so the node can hold child instruction
            // nodes.
            Draggable = false;
            LeafNode = false;
        }

        /// <summary>
        /// Records the rename on the controller of the owning program, keyed by module name and old
        /// procedure name. It returns false when the mapping was recorded and true when the parent
        /// is not a NodeProgram or any step threw.
        /// </summary>
        internal bool UpdateProcedureOnRename(string moduleName ,string oldProcName, string newProcName)
        {
            try
            {
                NodeProgram refProgram = this.Parent as NodeProgram;
                if (refProgram != null)
                {
                    PaintController pController = refProgram.RefProgram.Task.ParentController;

                    //  if there are some procedures that has been renamed prior without changing
                    // RAPID program, then remove oldProcName-key from dictionary
                    if (pController.RenamedProcedures.ContainsKey(moduleName +"_"+ oldProcName))
                    {
                        // An existing entry for the same key is removed first, so the new mapping
                        // replaces the earlier one instead of being added twice.
                        pController.RenamedProcedures.Remove(moduleName + "_" + oldProcName);
                    }
                    // For example, module "Module1" renaming "Path_10" to "Path_20" stores key
                    // "Module1_Path_10" with value "Path_20".
                    pController.RenamedProcedures.Add(moduleName + "_" + oldProcName, newProcName);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return true;
            }

            return true;
        }

        public override void UpdateToolTipText()
        {
            try
            {
                string scope = string.Empty;

                RsPathProcedure instruction = this.RefPath.Path;

                if (instruction != null)
                {
                    // The tooltip is "LOCAL " for local procedures, then parent, module and name
                    // joined by slashes, e.g. "LOCAL <parent>/Module1/Path_10", where the parent
                    // part is whatever instruction.Parent formats to. With no underlying path
                    // procedure the tooltip is left unchanged.
                    scope = instruction.Local ? "LOCAL " : string.Empty;

                    this.ToolTip = string.Format("{0}{1}/{2}/{3}", scope, instruction.Parent, instruction.ModuleName, instruction.Name);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();
            if (this.RefPath == null) { return; }

            Text = RefPath.Name;
            UpdateToolTipText();
        }

        private void UpdateImageKey()
        {
            if (this.RefPath.Path != null)
            {
                // A procedure containing at least one RsMoveInstruction gets the path procedure
                // icon, any other gets the plain RAPID procedure icon, each with an invisible
                // variant chosen by the path's visibility.
                if (this.RefPath.Path.Instructions.Any(i => i is RsMoveInstruction))
                {
                    this.Image = this.RefPath.Path.Visible ? new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsPathProcedure", ".png")) : new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsPathProcedure_Invisible", ".png"));
                }
                else
                {
                    this.Image = this.RefPath.Path.Visible ? new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RapidProcedure", ".png")) : new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RapidProcedureInvisible", ".png"));
                }
            }
            else
            {
                // Without an underlying path procedure the visible RAPID procedure icon is used.
                this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RapidProcedure", ".png"));
            }
        }



        internal void SetAsActive()
        {
            // Every exception in this method is caught and discarded without logging, so a failure
            // part way through can leave the highlights of the task's procedure nodes only partly
            // updated.
            try
            {
                NodeTask taskNode = this.TaskNode as NodeTask;

                if (taskNode != null)
                {
                    // The owning task is made active first, then its active path procedure is set
                    // to this node's path.
                    if (!taskNode.IsActive)
                    {
                        taskNode.SetAsActive();
                    }

                    taskNode.RefTask.Task.ActivePathProcedure = this.RefPath.Path;
                }

                // De-Activate the other nodes
                if (taskNode != null)
                foreach (WpfTreeNode moduleNode in taskNode.Children)
                {
                    // Only two levels below the task node are searched (the task's children and
                    // their children), and only NodeProcedure nodes among them are touched.
                    foreach (WpfTreeNode node in moduleNode.Children)
                    {
                        NodeProcedure procNode = node as NodeProcedure;
                        if (procNode != null)
                        {
                            // This node is also cleared here if it was active, so the check below
                            // finds it inactive and highlights it again; calling SetAsActive on an
                            // already active node therefore re-highlights it and starts the timer
                            // again.
                            if (procNode.IsActive)
                            {
                                UIManager.Instance.paintPathBrowser.HighlightNode(procNode.UID, false);
                                procNode.IsActive = false;
                            }
                        }
                    }
                }

                // Activate this node
                if (!this.IsActive)
                {
                    // The highlight is followed by a delayed re-highlight of the active task node.
                    UIManager.Instance.paintPathBrowser.HighlightNode(this.UID, true);
                    this.isActive = true;

                    MakeTaskNodeAsBold();
                }
            }
            catch { }

        }

        private static void MakeTaskNodeAsBold()
        {
            // A 300 ms timer used as a one-shot delay: its handler stops it on the first tick, so
            // the task highlight is applied after the current work rather than immediately.
            System.Timers.Timer t = new System.Timers.Timer();
            t.Interval = 300;
            t.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            t.Start();
        }

        private static void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            System.Timers.Timer timer = sender as System.Timers.Timer;

            if (timer != null)
            {
                timer.Stop();
                // The manager and browser are checked again because the handler runs later, and
                // only the ID of the station's active task at that moment is highlighted.
                if (DRAVEVIO.Robotics.RobotStudioPaint.UI.UIManager.Instance != null && DRAVEVIO.Robotics.RobotStudioPaint.UI.UIManager.Instance.paintPathBrowser != null)
                {
                    UIManager.Instance.paintPathBrowser.HighlightNode(PaintStation.Instance.ActiveTask.ID, true);
                }
            }
        }

        /// <summary>
        /// Gathers the PaintPath objects from the browser's current selection in enumeration order,
        /// skipping all other types; an empty selection gives an empty collection.
        /// </summary>
        private PaintPathCollection GetPathCollection()
        {
            PaintPathCollection coll = new PaintPathCollection();
            foreach (var obj in UIManager.Instance.paintPathBrowser.SelectedPaintObjects)
            {
                if (obj is PaintPath)
                {
                    PaintPath item = obj as PaintPath;
                    coll.Add(item);
                }
            }

            return coll;
        }
        #endregion

        #region Callbacks
        public override bool CheckAfterLabelEdit(string newLabel, out string errorMsg)
        {
            // The new label must pass the base check, be non-empty and be a valid RAPID name
            // within the task's scope; failing any of these rejects the edit.
            if (base.CheckAfterLabelEdit(newLabel, out errorMsg))
            {
                NodeTask taskNode = this.TaskNode as NodeTask;

                if (newLabel == string.Empty) { return false; }

                if (!taskNode.RefTask.Task.IsValidRapidNameInTaskScope(newLabel)) { return false; }

                return true;
            }

            return false;
        }
        #endregion

        #region Internal Properties

        internal override string UID
        {
            get { return this.uid; }
        }
        #endregion
    }
    #endregion
}
