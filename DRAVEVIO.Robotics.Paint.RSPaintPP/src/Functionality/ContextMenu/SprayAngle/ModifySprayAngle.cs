/*
 * Lets the user tilt the spray direction (the z axis) of every paint target under the selected
 * tree nodes by an angle in degrees. Each target is rotated about an axis perpendicular to both
 * its z axis and the path toward its neighbouring target. When the panel opens or is updated, it
 * records each affected target's global pose in a table keyed by instruction UID. Apply always
 * rotates from those recorded poses and then records the results, while Close and Update write the
 * recorded poses back. Every pose change runs inside an undo step whose name is held in a static
 * field, so nested calls join the same step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.SprayAngle
{
    /// <summary>
    /// An user control for modify spray angle
    /// </summary>
    public class ModifySprayAngle : SettingEditor
    {
        #region Private Results param

        /// <summary>
        /// Task whose parent names the source of the Apply log entries; Apply does nothing while it
        /// is null.
        /// </summary>
        private RsTask currentTask;
        private TreeNode currentNode = new TreeNode();
        /// <summary>
        /// Selection roots; each may be a procedure, a stroke or a single PaintL target. Store
        /// expands them to targets, and Title uses the count to choose its wording.
        /// </summary>
        private List<TreeNode> currentNodes = new List<TreeNode>();
        /// <summary>
        /// Text of the selected node, shown in Title when only one node is selected.
        /// </summary>
        private string nodeText = string.Empty;
        /// <summary>
        /// Maps each target's instruction UID string to its recorded Matrix4 global pose. Every
        /// rotation starts from these values, and restoring writes them back.
        /// </summary>
        Hashtable initialTargets;
        string title;
        /// <summary>
        /// Static, so it is shared by all instances. This class sets it to false on construction
        /// and Update, and to true after Apply, a value edit or Close; it is never read here.
        /// </summary>
        public static bool closeModifySprayAngle = false;
        /// <summary>
        /// Null means no undo step of this panel is open. While it is set, later UndoStepStart
        /// calls pass true and join the same named step. Whichever method opened the step ends it
        /// and sets the field back to null.
        /// </summary>
        public static string undoModifySprayAngleStepName = null;

        #endregion

        #region Modify Spray Angle Constructor

        /// <summary>
        /// This is the Contructor for the Modify Spray Angle
        /// </summary>
        public ModifySprayAngle()
        {
            // Builds the controls only: there is no setting control, selection or task, and the
            // pose table is not created.
            InitializeComponent();
        }

        /// <summary>
        /// This is the Contructor for the Modify Spray Angle
        /// </summary>
        /// <param name="currentSelectedNodes">Current selectd nodes</param> 
        /// <param name="selectedNode">Currently selected node</param>
        /// <param name="settingCtrl">Setting control</param>
        /// <param name="task">Task</param>
        public ModifySprayAngle(List<TreeNode> currentSelectedNodes, string selectedNode, SettingCtrl settingCtrl, RsTask task)
            : base(settingCtrl)
        {
            // Reset here because the static flag may still be true from an earlier panel.
            closeModifySprayAngle = false;
            InitializeComponent();
            nodeText = selectedNode;
            currentNodes = currentSelectedNodes;
            currentTask = task;
            initialTargets = new Hashtable();
            try
            {
                // A failure while recording poses is only logged, and the finally block still
                // focuses the angle box so the user can type at once.
                StoreIntialValuesOfTargets();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":" + ResManager.GetString("MOD_SPRAY_LOAD_FAIL") + ":", ex.Message);
            }
            finally
            {
                sprayAngle.Select();
                sprayAngle.Focus();
            }
            // Starting at 0 means pressing Apply without editing changes nothing and logs the
            // no-change message.
            sprayAngle.Value = 0;
            this.BackColor = UIHelper.GetRSBackGroundColor();
            // Keeps the background in step with the theme; Close removes this handler.
            UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets and Sets for property Title
        /// </summary>
        public override string Title
        {
            get
            {
                // With several selected nodes the title shows a fixed text instead of a node name.
                if (currentNodes.Count > 1)
                {
                    return (ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":Multiple Targets");
                }
                else
                {
                    return (ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":" + nodeText);
                }
            }

            set
            {
                title = value;
            }
        }
        #endregion

        /// <summary>
        /// Reapplies the environment background colour whenever the visual style theme changes.
        /// </summary>
        void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// This method update current selected nodes
        /// </summary>
        /// <param name="currentSelectedNodes">Current selected nodes</param>
        /// <param name="selectedNode">Selected node</param>
        /// <param name="settingCtrl">Setting control</param>
        /// <param name="task">Task</param>
        public void Update(List<TreeNode> currentSelectedNodes, string selectedNode, SettingCtrl settingCtrl, RsTask task)
        {
            try
            {
                closeModifySprayAngle = false;
                // Opens a new undo step if none is open, otherwise joins the one already open, so
                // the restore and the recapture below are undone as one step.
                if (undoModifySprayAngleStepName == null)
                {
                    undoModifySprayAngleStepName = "Modify Spray Angle";
                    PaintAddin.UndoStepStart(undoModifySprayAngleStepName, false);
                }
                else
                {
                    PaintAddin.UndoStepStart(undoModifySprayAngleStepName, true);
                }
                try
                {
                    // Writes the recorded poses back to the previous selection and empties the
                    // table. This must happen before currentNodes is replaced, because the table
                    // still holds the old selection's UIDs.
                    RestoreIntialValuesOfTargets();

                    currentNodes = currentSelectedNodes;

                    currentTask = task;
                    StoreIntialValuesOfTargets();

                    // The angle box is cleared because the new baseline poses have no tilt applied
                    // to them yet.
                    sprayAngle.Value = 0;
                }
                catch (Exception ex)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error,
                                                ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":update:" +
                                                ResManager.GetString("MOD_SPRAY_UPDATE_ERROR") + ":", ex.Message);
                }
                // Ends the step opened above and clears the name, so the next action starts a new
                // step.
                if (undoModifySprayAngleStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoModifySprayAngleStepName = null;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":update:" + ResManager.GetString("MOD_SPRAY_UPDATE_ERROR") + ":", ex.Message);
            }
        }

        /// <summary>
        /// This method applies modifications to spray angle
        /// </summary>
        /// <param name="sprayAngle">Spray angle value</param>
        void ApplySprayAngleModification(double sprayAngle)
        {
            try
            {
                // An angle of 0 skips the rotation entirely, leaving every target at its recorded
                // pose.
                if (sprayAngle != 0)
                {
                    try
                    {
                        ModifySprayAngle_CurrentNodes(sprayAngle);
                    }
                    catch (Exception ex)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":applySprayAngleModification:" + ResManager.GetString("MOD_SPRAY_APPLY_ERROR") + ":", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":applySprayAngleModification:" + ResManager.GetString("MOD_SPRAY_APPLY_ERROR") + ":", ex.Message);
            }
        }

        /// <summary>
        /// This method store intial values of target
        /// </summary>
        void StoreIntialValuesOfTargets()
        {
            try
            {
                // Cleared so the table holds only the targets of the current selection.
                initialTargets.Clear();
                foreach (var node in currentNodes)
                {
                    // A procedure expands to its strokes and each stroke to its PaintL targets. A
                    // stroke is expanded directly, and a PaintL is recorded as is; other node
                    // types are ignored.
                    if (node is NodeProcedure)
                    {
                        ArrayList strokeNodesList = Helper.GetPaintStrokes(node);
                        if (strokeNodesList.Count > 0)
                        {
                            foreach (TreeNode treeNode in strokeNodesList)
                            {
                                StoreIntialValuesOfTargets_PaintStroke((NodeStroke)treeNode);
                            }
                        }
                    }
                    else if (node is NodeStroke)
                    {
                        StoreIntialValuesOfTargets_PaintStroke((NodeStroke)node);
                    }
                    else if (node is NodePaintL)
                    {
                        StoreIntialValuesOfTargets_Target((NodePaintL)node);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":storeIntialValuesOfTargets:", ex.Message);
            }
        }

        /// <summary>
        /// This method store intial values of target paint stroke
        /// </summary>
        void StoreIntialValuesOfTargets_PaintStroke(NodeStroke selectedNode)
        {
            try
            {
                ArrayList subNodeList = null;
                subNodeList = Helper.GetSubNodes(selectedNode);
                if (subNodeList.Count > 0)
                {
                    foreach (TreeNode node in subNodeList)
                    {
                        if (node is NodePaintL)
                        {
                            StoreIntialValuesOfTargets_Target((NodePaintL)node);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":storeIntialValuesOfTargets_PaintStroke:", ex.Message);
            }
        }

        /// <summary>
        /// This method store intial values of target
        /// </summary>
        /// <param name="node">Node paint L</param>
        void StoreIntialValuesOfTargets_Target(NodePaintL node)
        {
            try
            {
                if (node != null)
                {
                    NodePaintL moveinstr = (NodePaintL)node;
                    // A target without a UID cannot serve as a table key, so it is skipped and
                    // never tilted.
                    if (moveinstr.UID != "")
                    {
                        RsInstruction instr = Helper.GetRsInstruction((PaintInstructionNode)moveinstr);
                        if (instr != null)
                        {
                            RsTarget target = Helper.GetTargetFromInstruction((RsMoveInstruction)instr);

                            // If a target is reached twice, for example when both a stroke and one
                            // of its targets are selected, the old entry is removed so
                            // Hashtable.Add does not throw on the duplicate key. One entry is
                            // kept, holding the latest pose.
                            if (initialTargets.Contains(moveinstr.UID))
                            {
                                initialTargets.Remove(moveinstr.UID);
                            }
                            Matrix4 originalMatrix = target.Transform.GlobalMatrix;
                            initialTargets.Add(moveinstr.UID, originalMatrix);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":storeIntialValuesOfTargets_Target:", ex.Message);
            }
        }

        /// <summary>
        /// This method update the intial values of target
        /// </summary>
        void UpdateIntialValuesOfTargets()
        {
            try
            {
                // The keys are copied first because a Hashtable cannot be changed while its Keys
                // collection is being enumerated, and the loop removes and re-adds entries. A UID
                // whose instruction no longer resolves keeps its old matrix.
                ArrayList targetIdList = new ArrayList(initialTargets.Keys);
                if (initialTargets.Count > 0)
                {
                    foreach (string targetId in targetIdList)
                    {
                        RsInstruction instr = Helper.GetRsInstruction(targetId);
                        if (instr != null)
                        {
                            RsTarget target = Helper.GetTargetFromInstruction((RsMoveInstruction)instr);

                            if (initialTargets.Contains(targetId))
                            {
                                initialTargets.Remove(targetId);
                            }
                            Matrix4 originalMatrix = target.Transform.GlobalMatrix;
                            initialTargets.Add(targetId, originalMatrix);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":updateIntialValuesOfTargets:", ex.Message);
            }
        }

        /// <summary>
        /// This method restore intial values of Targets
        /// </summary>
        internal void RestoreIntialValuesOfTargets()
        {
            try
            {
                // Joins the open undo step when there is one. When there is none, the restore runs
                // without opening a step of its own.
                if (undoModifySprayAngleStepName != null)
                {
                    PaintAddin.UndoStepStart(undoModifySprayAngleStepName, true);
                }
                try
                {
                    if (initialTargets.Count > 0)
                    {
                        // Reset followed by one MoveNext places the enumerator on the first entry.
                        // Count > 0 guarantees that entry exists, so the do-while visits each
                        // entry once.
                        IDictionaryEnumerator globalMatrixEnum = initialTargets.GetEnumerator();

                        globalMatrixEnum.Reset();
                        globalMatrixEnum.MoveNext();

                        do
                        {
                            RsInstruction instr = Helper.GetRsInstruction(globalMatrixEnum.Key as string);
                            if (instr != null)
                            {
                                RsTarget target = Helper.GetTargetFromInstruction((RsMoveInstruction)instr);
                                target.Transform.GlobalMatrix = (Matrix4)initialTargets[globalMatrixEnum.Key];
                            }
                        } while (globalMatrixEnum.MoveNext());
                    }
                    // The table is emptied even when nothing was restored, so it stays empty until
                    // the next Store fills it again.
                    initialTargets.Clear();
                }
                catch (Exception ex)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":restoreIntialValuesOfTargets:", ex.Message);
                }
                if (undoModifySprayAngleStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":restoreIntialValuesOfTargets:", ex.Message);
            }
        }
        #region OK,Close,Cancel Clicks

        /// <summary>
        /// Eventhandler for Apply Button.
        /// </summary>
        /// <param name="sender">Indicates the object of the event sender</param>
        /// <param name="e">Indicates the object of the event data</param>
        void BtnApply_Click(Object sender, EventArgs e)
        {
            // Stays empty if there is no task, in which case nothing is applied or logged.
            string ownerkey = string.Empty;
            try
            {
                if (currentTask != null)
                {
                    // The text of the task's parent is used as the source of the information log
                    // entries.
                    ownerkey = currentTask.Parent.ToString();
                    if (undoModifySprayAngleStepName == null)
                    {
                        undoModifySprayAngleStepName = "Modify Spray Angle";
                        PaintAddin.UndoStepStart(undoModifySprayAngleStepName, false);
                    }
                    try
                    {
                        // The cast truncates toward zero: 12.9 becomes 12, and -0.5 becomes 0,
                        // which then logs the no-change message.
                        int sprayAngl = (int)sprayAngle.Value;
                        ApplySprayAngleModification(sprayAngl);
                        // Records the tilted poses as the new baseline. After this, a second Apply
                        // of 10 tilts a further 10 degrees from the result, and Close or Update
                        // restores to this applied state.
                        UpdateIntialValuesOfTargets();
                        if (sprayAngl == 0)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Information, ownerkey, ResManager.GetString("MSG_SPRAYAGL_NOCHANGE"));
                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Information, ownerkey, ResManager.GetString("MOD_SPRAY_SUCCESS") + sprayAngl + " deg.");
                        }
                    }
                    catch (Exception ex)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":btnApply_Click:" + ex.Message);
                    }
                    // Set even when the rotation itself failed and was only logged.
                    closeModifySprayAngle = true;
                }
            }
            catch (Exception ex)
            {
                // Undoes everything done in the open step, then clears the name so the finally
                // block does not end a step that was rolled back.
                if (undoModifySprayAngleStepName != null)
                {
                    PaintAddin.UndoStepRollback();
                    undoModifySprayAngleStepName = null;
                }
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":btnApply_Click:" + ex.Message);
            }
            finally
            {
                // Ends the step opened by this handler and clears the name, so the next Apply
                // starts a separate undo step.
                if (undoModifySprayAngleStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoModifySprayAngleStepName = null;
                }
            }
        }

        /// <summary>
        /// Event handler for Close button
        /// </summary>
        /// <param name="sender">Indicates the object of the event sender</param>
        /// <param name="e">Indicates the object of the event data</param>
        void BtnClose_Click(Object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This method Close the Modify Spray Angle User Control
        /// </summary>
        public void Close()
        {
            try
            {
                // Opens or joins the undo step so that the restore below belongs to it.
                if (undoModifySprayAngleStepName == null)
                {
                    undoModifySprayAngleStepName = "Modify Spray Angle";
                    PaintAddin.UndoStepStart(undoModifySprayAngleStepName, false);
                }
                else
                {
                    PaintAddin.UndoStepStart(undoModifySprayAngleStepName, true);
                }
                try
                {
                    // Because the step name is set at this point, the restore joins the same step
                    // instead of opening another.
                    RestoreIntialValuesOfTargets();

                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                    closeModifySprayAngle = true;
                    // Tells the browser that the panel is no longer open.
                    PpBrowser.isModifySprayAngleOpen = false;
                }
                catch (Exception ex)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":btnClose_Click:", ex.Message);
                }
                if (undoModifySprayAngleStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoModifySprayAngleStepName = null;
                }
                // Removing a new delegate instance works because delegates compare equal by target
                // and method, so this removes the handler added in the constructor.
                UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":btnClose_Click:", ex.Message);
            }
        }

        /// <summary>
        /// This method handles Spray angle value changed event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        void SprayAngle_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Any edit of the angle box sets the shared flag to true.
                closeModifySprayAngle = true;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":sprayAngle_ValueChanged:", ex.Message);
            }

        }

        #endregion

        #region Function to spray angle nodes

        /// <summary>
        /// This method modifies spray angle of  nodes
        /// </summary>
        /// <param name="spryAngle">Spray angle</param>
        public void ModifySprayAngle_CurrentNodes(double spryAngle)
        {
            try
            {
                // Converts degrees to radians once for all targets, for example 30 degrees to
                // about 0.5236.
                double sprayAngle = Globals.DegToRad(spryAngle);
                try
                {
                    ArrayList targetIdList = new ArrayList(initialTargets.Keys);
                    if (targetIdList.Count > 0)
                    {
                        foreach (string targetId in targetIdList)
                        {
                            RsInstruction instr = Helper.GetRsInstruction(targetId);
                            if (instr != null)
                            {
                                RsTarget target = Helper.GetTargetFromInstruction((RsMoveInstruction)instr);
                                // Each target is first reset to its recorded pose, so every call
                                // tilts by the given angle from that baseline. Repeating a call
                                // with the same angle therefore gives the same result instead of
                                // adding up.
                                target.Transform.GlobalMatrix = (Matrix4)initialTargets[targetId];
                                ModifySprayAngle_Target(target, instr, currentTask, sprayAngle);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":modifySprayAngle:", ex.Message);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":modifySprayAngle:", ex.Message);
            }
        }

        /// <summary>
        /// This method modifies spray angle of target
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="instr">Instruction of the target</param>
        /// <param name="currentTask">Current task</param>
        /// <param name="sprayAngle">Spray angle</param>
        public void ModifySprayAngle_Target(RsTarget target, RsInstruction instr, RsTask currentTask, double sprayAngle)
        {
            try
            {
                Project sp_project = Project.ActiveProject;
                if (target != null && instr != null)
                {
                    RsTarget prevTarget = null;
                    RsTarget nextTarget = null;
                    // The previous PaintL instruction, when there is one, supplies the incoming
                    // path direction.
                    RsInstruction prevPaintl = Helper.GetPrevPaintLInstruction(instr);
                    if (prevPaintl != null)
                    {
                        prevTarget = Helper.GetTargetFromInstruction(prevPaintl);
                    }
                    RsInstruction nextPaintl = null;
                    PaintInstructionNode node = Helper.GetNodeFromUniqueId(instr.UniqueId);
                    PaintInstructionNode PaintStrokeNode = node.PaintStrokeNode;
                    // The last PaintL of the stroke that this target belongs to.
                    NodePaintL LastPaintL = PaintStrokeNode.Nodes.OfType<NodePaintL>().LastOrDefault();

                    // The stroke's last target gets no next neighbour, so its direction never
                    // reaches into the following stroke; it uses the incoming direction from the
                    // previous target instead.
                    nextPaintl = object.ReferenceEquals(node, LastPaintL)
                                    ? null : Helper.GetNextPaintLInstruction(instr);
                    if (nextPaintl != null)
                    {
                        nextTarget = Helper.GetTargetFromInstruction(nextPaintl);
                    }
                    // A target with no neighbour on either side, such as a single-target stroke,
                    // has no path direction and is left unchanged.
                    if (nextTarget != null || prevTarget != null)
                    {
                        Vector3 currentPos = new Vector3(target.Transform.GlobalMatrix.Translation.x,
                                                         target.Transform.GlobalMatrix.Translation.y,
                                                         target.Transform.GlobalMatrix.Translation.z);

                        // These default matrices are only read when the matching neighbour exists.
                        Matrix4 prevMatrix = new Matrix4();
                        Matrix4 nextMatrix = new Matrix4();
                        if (prevTarget != null)
                        {
                            prevMatrix = prevTarget.Transform.GlobalMatrix;
                        }
                        if (nextTarget != null)
                        {
                            nextMatrix = nextTarget.Transform.GlobalMatrix;
                        }
                        Matrix4 currentMatrix = target.Transform.GlobalMatrix;
                        Vector3 pathDir = new Vector3();
                        // For example, a current target at (0,0,0) and a next target at (100,0,0)
                        // give a path direction of (1,0,0) after normalising.
                        if (nextTarget != null)
                        {
                            pathDir = nextMatrix.Translation.Subtract(currentMatrix.Translation);
                        }
                        else if (prevTarget != null)
                        {
                            pathDir = currentMatrix.Translation.Subtract(prevMatrix.Translation);
                        }
                        pathDir.Normalize();
                        Vector3 zDir = new Vector3(currentMatrix.z.x, currentMatrix.z.y, currentMatrix.z.z);
                        zDir.Normalize();

                        // With path (1,0,0) and z (0,0,-1) the cross product is (0,1,0). Rotating
                        // about that axis tilts z within the plane that contains both the path and
                        // z.
                        Vector3 cross = pathDir.Cross(zDir);
                        cross.Normalize();

                        // The pivot is the target's own translation, so its position stays the
                        // same and only its orientation turns. The angle is negated, which sets
                        // the direction of the tilt.
                        currentMatrix.Rotate(currentMatrix.Translation, cross, (-1 * sprayAngle));

                        Vector3 newZDir = new Vector3(currentMatrix.z.x, currentMatrix.z.y, currentMatrix.z.z);
                        newZDir.Normalize();
                        // Measures how close the tilted spray axis now lies to the path line, in
                        // degrees.
                        double angleInRadians = newZDir.Angle(pathDir);
                        double angle = Globals.RadToDeg(angleInRadians);
                        // A result within 3 degrees of the path, in either direction, counts as
                        // tangent. For example, z at 90 degrees to the path tilted by 88 ends at 2
                        // or 178 degrees and is turned a further 3 degrees about the same axis.
                        if (angle <= 3 || angle >= 177)
                        {
                            currentMatrix.Rotate(currentMatrix.Translation, cross, Globals.DegToRad(3));
                            newZDir = new Vector3(currentMatrix.z.x, currentMatrix.z.y, currentMatrix.z.z);
                            newZDir.Normalize();
                            angleInRadians = newZDir.Angle(pathDir);
                            double newAngle = Globals.RadToDeg(angleInRadians);
                            // The extra 3 degrees may move z closer to the path. If it ends under
                            // 1 degree, a second 3 degree turn is made in the same direction.
                            if (newAngle < 1)
                            {
                                currentMatrix.Rotate(currentMatrix.Translation, cross, Globals.DegToRad(3));
                            }
                        }
                        // Writes the final pose back to the station target.
                        target.Transform.GlobalMatrix = currentMatrix;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("TW_TITLE_MODIFY_SPRAY_ANGLE") + ":modifySprayAngle_Target:", ex.Message);
            }
        }

        private void ModifySprayAngle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (13) triggers Apply, but only while the Apply button is visible.
            if (e.KeyChar == (char)13)
            {
                if (btnApply.Visible)
                {
                    BtnApply_Click(sender, e);
                }
            }
            else if (e.KeyChar == (char)27)
            {
                // Escape (27) closes the editor directly, without the restore and undo handling
                // that Close performs.
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the theme handler is removed in Close,
            // not here.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.modifySpryAnglPanel = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.sprayAngle = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.spAngl = new System.Windows.Forms.Label();
            this.modifySpryAnglPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // modifySpryAnglPanel
            // 
            this.modifySpryAnglPanel.Controls.Add(this.btnClose);
            this.modifySpryAnglPanel.Controls.Add(this.btnApply);
            this.modifySpryAnglPanel.Controls.Add(this.sprayAngle);
            this.modifySpryAnglPanel.Controls.Add(this.spAngl);
            this.modifySpryAnglPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modifySpryAnglPanel.Location = new System.Drawing.Point(0, 0);
            this.modifySpryAnglPanel.MinimumSize = new System.Drawing.Size(190, 85);
            this.modifySpryAnglPanel.Name = "modifySpryAnglPanel";
            this.modifySpryAnglPanel.Size = new System.Drawing.Size(190, 85);
            this.modifySpryAnglPanel.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(103, 51);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 20;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnApply.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnApply.Location = new System.Drawing.Point(22, 51);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 19;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.BtnApply_Click);
            // 
            // sprayAngle
            // 
            this.sprayAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sprayAngle.ErrorProviderControl = null;
            this.sprayAngle.ExpressionErrorString = "Bad Expression";
            this.sprayAngle.LabelText = null;
            this.sprayAngle.Location = new System.Drawing.Point(7, 25);
            this.sprayAngle.MaxValue = 180D;
            this.sprayAngle.MaxValueErrorString = "Value exceeds maximum";
            this.sprayAngle.MinValue = -180D;
            this.sprayAngle.MinValueErrorString = "Value is below minimum";
            this.sprayAngle.Name = "sprayAngle";
            this.sprayAngle.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
            this.sprayAngle.ReadOnly = false;
            this.sprayAngle.ShowLabel = false;
            this.sprayAngle.Size = new System.Drawing.Size(171, 20);
            this.sprayAngle.StepSize = 1D;
            this.sprayAngle.TabIndex = 0;
            this.sprayAngle.UserEdited = false;
            this.sprayAngle.Value = 0D;
            this.sprayAngle.ValueChanged += new System.EventHandler(this.SprayAngle_ValueChanged);
            this.sprayAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ModifySprayAngle_KeyPress);
            // 
            // spAngl
            // 
            this.spAngl.AutoSize = true;
            this.spAngl.Location = new System.Drawing.Point(4, 5);
            this.spAngl.Name = "spAngl";
            this.spAngl.Size = new System.Drawing.Size(91, 13);
            this.spAngl.TabIndex = 31;
            this.spAngl.Text = "Spray Angle (deg)";
            // 
            // ModifySprayAngle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(190, 85);
            this.Controls.Add(this.modifySpryAnglPanel);
            this.Name = "ModifySprayAngle";
            this.Size = new System.Drawing.Size(190, 85);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ModifySprayAngle_KeyPress);
            this.modifySpryAnglPanel.ResumeLayout(false);
            this.modifySpryAnglPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer container; it is disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel modifySpryAnglPanel;
        private Button btnApply;
        private Label spAngl;
        /// <summary>
        /// Numeric box limited to -180..180 with a step of 1 in InitializeComponent. Apply reads
        /// its value and truncates it to whole degrees.
        /// </summary>
        private NumericTextBox sprayAngle;
        private Button btnClose;
    }
}
