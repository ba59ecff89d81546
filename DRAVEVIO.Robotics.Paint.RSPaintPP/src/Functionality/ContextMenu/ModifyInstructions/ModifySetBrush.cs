using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Web.Services.Description;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions
{
    /// <summary>
    /// Editor panel for one NodeSetBrush at a time. The instance fields below are filled during
    /// InitializeParameters or Apply, so the members only work after the internal constructor has
    /// run with a SetBrush node.
    /// </summary>
    public class ModifySetBrush : SettingEditor
    {
        /// <summary>
        /// Node being edited, cast from the selected tree node in AssignDefaultValues. Apply reads
        /// its axis values and writes the edited brush number, applicator and condition into it. It
        /// stays null if loading stopped before the cast.
        /// </summary>
        NodeSetBrush nsbNodeSetBrush = null;
        /// <summary>
        /// Task passed to InitializeParameters. Initailize and Apply both read from it, so it has
        /// to be set before either runs.
        /// </summary>
        LgTask currentTask;
        PpRsControllerInfo rsControllerInfo = null;
        /// <summary>
        /// Station cast once from the active project when the panel is created. Every later read of
        /// the active task and its path procedures goes through this reference.
        /// </summary>
        Station stn = (Station)Project.ActiveProject;
        /// <summary>
        /// RsTask of currentTask, copied in Initailize.
        /// </summary>
        RsTask rsTask;
        /// <summary>
        /// Axis letter "X", "Y" or "Z" that Apply takes from the edited node's text. Apply uses it
        /// to pick which instruction argument to rewrite, and ReArrange compares it with the
        /// sibling events. Nothing in this class clears it, so it keeps the last letter set.
        /// ReArrange derives it from the node's axis values only while it is still empty.
        /// </summary>
        String strMajorAxis = String.Empty;
        /// <summary>
        /// Path procedure that was active when the panel opened. Apply makes it active again before
        /// editing, in case another procedure was activated in the meantime. It stays null when
        /// none was active.
        /// </summary>
        RsPathProcedure activeProc = null;
        #region Windows.Form Designer generated code
        /// <summary>
        /// Name of the undo step opened by btnApply_Click. It is non-null only while an apply is
        /// running. AssignDefaultValues and GraphicalEventShifting open a nested step under this
        /// name only when it is set.
        /// </summary>
        public static string undoModifyEventStepName = null;
        public static bool IsModifiedOpenInPainting = false;
        /// <summary>
        /// Segment at Constants.INDEX_ZERO of the program association stored for this program and
        /// robot, or empty when none is found. InitializeEdit also copies it into
        /// PaintAddin.brushDefn.
        /// </summary>
        internal static string strBrushSpecificationInfo = String.Empty;
        /// <summary>
        /// Creates no controls. Only the internal constructor, through InitializeParameters, calls
        /// InitializeComponent.
        /// </summary>
        public ModifySetBrush()
        {
        }
        /// <summary>
        /// Fills the panel from the selected node before subscribing to theme changes.
        /// btnClose_Click removes the same subscription.
        /// </summary>
        internal ModifySetBrush(LgTask task, PaintInstructionNode SelectedNode)
        {
            InitializeParameters(task, SelectedNode);
            // Takes the background colour from UIHelper.GetRSBackGroundColor. The handler below
            // repeats this on every theme change so the panel keeps matching the environment.
            BackColor = UIHelper.GetRSBackGroundColor();
            UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
        }

        void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Builds and fills the controls only when a task is given and the node is a SetBrush
        /// instruction; any other node type leaves the panel without controls. An exception while
        /// loading is logged and not rethrown, so the constructor still returns a panel.
        /// </summary>
        internal void InitializeParameters(LgTask task, PaintInstructionNode SelectedNode)
        {
            #region Assigning existing argument values
            if (SelectedNode != null)
            {
                if (task != null && SelectedNode.Type == InstructionType.SetBrush)
                {
                    try
                    {

                        // Has to run first, because every later step, including
                        // AssignDefaultValues, writes into the controls it creates.
                        InitializeComponent();
                        // The title shows the node text as it was before editing.
                        Title = ResManager.GetString("Modify Instruction") + ": " + SelectedNode.Text;
                        // Kept for btnApply_Click, which passes this same node to Apply and
                        // ReArrange.
                        tnSetBrush = SelectedNode;
                        // Syncing the active task and reading its active path procedure happen
                        // inside their own short undo step, which is closed right after.
                        PaintAddin.UndoStepStart("Set as active", false);
                        currentTask = task;
                        Helper.SyncValidActiveTask(currentTask);
                        if (stn.ActiveTask.ActivePathProcedure != null)
                        {
                            // Remembered so Apply can make this procedure active again.
                            activeProc = stn.ActiveTask.ActivePathProcedure;
                        }
                        PaintAddin.UndoStepEnd();
                        // Initailize reads currentTask rather than its argument, so the assignment
                        // above must come first.
                        Initailize(task, tnSetBrush);
                        // Filling the controls fires their change handlers, and each handler
                        // enables Apply. Disabling it here keeps it off until the user actually
                        // changes something.
                        btnAddEvent.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                        // Logged only. The panel stays with whatever was filled in before the
                        // exception.
                        PaintAddin.ErrorLog(ex);
                    }
                }
            }
            else
            {
                btnAddEvent.Enabled = false;
            }
            #endregion
        }

        /// <summary>
        /// Ignores its task argument and uses currentTask, so InitializeParameters must have set
        /// that field first.
        /// </summary>
        internal void Initailize(LgTask task, TreeNode SelectedNode)
        {
            rsTask = currentTask.Task;
            InitializeEdit(SelectedNode);
        }
        /// <summary>
        /// Runs three steps in order: fill the controls, look up the controller info, then read the
        /// brush specification. FindBrushSpecification uses rsControllerInfo.ShortName, so the
        /// lookup has to happen before it. A failure in any step is logged and the remaining steps
        /// are skipped.
        /// </summary>
        private void InitializeEdit(TreeNode SelectedNode)
        {
            try
            {
                AssignDefaultValues(SelectedNode);
                // The task's parent is cast with as to RsIrc5Controller. The info found for it
                // supplies the robot part of the association key.
                rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(currentTask.Task.Parent as
                                                                                          RsIrc5Controller);

                strBrushSpecificationInfo = FindBrushSpecification(SelectedNode);
                // Published on PaintAddin so code outside this panel can read the specification of
                // the program being edited.
                PaintAddin.brushDefn = strBrushSpecificationInfo;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Builds the key "&lt;program node text&gt;;&lt;controller short name&gt;" and, when
        /// PaintAddin.htProgramAssociations holds it, splits the stored value on ';' and returns
        /// the segment at Constants.INDEX_ZERO. For a program node text "P1" and short name "R1"
        /// the key is "P1;R1". Returns an empty string when the node is not a NodeSetBrush, has no
        /// parent, or the key is absent.
        /// </summary>
        private String FindBrushSpecification(TreeNode selectedNode)
        {
            string retValue = string.Empty;
            if (selectedNode is NodeSetBrush)
            {
                if (selectedNode.Parent != null)
                {
                    NodeSetBrush nsb = selectedNode as NodeSetBrush;
                    NodeProgram nodeProgram = nsb.ProgramNode as NodeProgram;
                    string taskname = nodeProgram.Text;
                    string robotId = rsControllerInfo.ShortName;
                    string strKey = taskname + ";" + robotId;
                    if (!string.IsNullOrEmpty(strKey) && PaintAddin.htProgramAssociations.Contains(strKey))
                    {
                        object val = PaintAddin.htProgramAssociations[strKey];
                        if (!string.IsNullOrEmpty(strKey))
                        {
                            string[] tempArray = val.ToString().Split(';');
                            try
                            {
                                // If Constants.INDEX_ZERO lies outside the split result, a warning
                                // is logged for the robot and an empty string is returned.
                                return tempArray.GetValue(Constants.INDEX_ZERO).ToString();
                            }
                            catch (System.IndexOutOfRangeException)
                            {
                                PaintAddin.OutputLog(LogMessageSeverity.Warning, robotId, "Brush Specification does not exist");
                                return string.Empty;
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Copies the node's stored values into the controls. The axis is read from the node text:
        /// the text is split on spaces and the token at Constants.INDEX_THREE is tested for a
        /// leading X, Y or Z. That letter selects both the radio button and which of XMajorAxis,
        /// YMajorAxis or ZMajorAxis fills the offset box. When it matches none, neither the offset
        /// nor an axis button is set.
        /// </summary>
        private void AssignDefaultValues(TreeNode tnSetBrush)
        {
            try
            {
                // A nested undo step is opened only while btnApply_Click has a step name set. The
                // finally block closes it under the same condition.
                if (undoModifyEventStepName != null)
                {
                    PaintAddin.UndoStepStart(undoModifyEventStepName, true);
                }

                // Direct cast, so a node of another type throws here and the catch only logs it.
                nsbNodeSetBrush = (NodeSetBrush)tnSetBrush;

                #region Assigning Major Axis and Axis Value

                string[] textParts = nsbNodeSetBrush.Text.Split(' ');
                if (textParts.Length > Constants.INDEX_THREE && textParts[Constants.INDEX_THREE].StartsWith("X"))
                {
                    // The offset is rounded to two decimals before display. Math.Round on a
                    // decimal rounds halves to even by default, so 12.347 shows as 12.35 and
                    // 12.345 as 12.34. The string round trip turns the value into the double the
                    // text box takes.
                    numericUpDown1[Constants.INDEX_ZERO].Value = double.Parse(System.Math.Round(nsbNodeSetBrush.XMajorAxis, 2).ToString());
                    rbX.Checked = true;
                }
                else if (textParts.Length > Constants.INDEX_THREE && textParts[Constants.INDEX_THREE].StartsWith("Y"))
                {
                    numericUpDown1[Constants.INDEX_ZERO].Value = double.Parse(System.Math.Round(nsbNodeSetBrush.YMajorAxis, 2).ToString());
                    rbY.Checked = true;
                }
                else if (textParts.Length > Constants.INDEX_THREE && textParts[Constants.INDEX_THREE].StartsWith("Z"))
                {
                    numericUpDown1[Constants.INDEX_ZERO].Value = double.Parse(System.Math.Round(nsbNodeSetBrush.ZMajorAxis, 2).ToString());
                    rbZ.Checked = true;
                }
                #endregion

                // -99 is the value the code uses for "All Applicators". Apply maps the same item
                // back to -99 and writes an empty applicator argument for it.
                if (nsbNodeSetBrush.ApplicatorNumber == -99)
                {
                    // The brush number goes through a string to reach the decimal the spinner
                    // takes. The spinner accepts 0 to 99, so a stored number outside that range
                    // makes setting Value throw, and the catch logs it.
                    numBrushNumber.Value = Convert.ToDecimal(nsbNodeSetBrush.BrushNumber.ToString());
                    cbApplicatorNumber.SelectedItem = "All Applicators";

                    // Selects the item equal to the stored condition text. The list offers only
                    // "Disabled", "True" and "False"; any other text leaves the selection
                    // unchanged.
                    comboBox1.SelectedItem = nsbNodeSetBrush.ConditionalParamter;
                }
                else
                {

                    numBrushNumber.Value = Convert.ToDecimal(nsbNodeSetBrush.BrushNumber.ToString());
                    // The applicator number is matched as text against the items "1" to "4".
                    cbApplicatorNumber.SelectedItem = nsbNodeSetBrush.ApplicatorNumber.ToString();
                    // A number outside the list leaves the selection null on a freshly built
                    // panel. The editor then falls back to All Applicators and also rewrites the
                    // node's ApplicatorNumber to -99, before any Apply.
                    if (cbApplicatorNumber.SelectedItem == null)
                    {
                        cbApplicatorNumber.SelectedItem = "All Applicators";
                        nsbNodeSetBrush.ApplicatorNumber = -99;
                    }

                    comboBox1.SelectedItem = nsbNodeSetBrush.ConditionalParamter;
                }

                if (nsbNodeSetBrush.RsInstruction != null) 
                {
                    RsActionInstruction rsi = nsbNodeSetBrush.RsInstruction;
                    // With five instruction arguments there is no slot for the condition, because
                    // Apply writes the condition only into a sixth argument. The condition box is
                    // disabled for that case.
                    if (rsi.InstructionArguments.ToArray().Length == 5)  
                    {
                        comboBox1.Enabled = false; 
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (undoModifyEventStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                }
            }
        }


        /// <summary>
        /// Validates the edited offset and, when it is accepted, writes the edited values to the
        /// node and to the matching RAPID instruction. The instruction must sit between two PaintL
        /// moves, and their target translations, in millimetres, bound the offset along the axis
        /// named in the node text. The per-axis Modify method moves the event position and clears
        /// FlagMajorAxisChange. Only when that flag is false are the instruction arguments
        /// rewritten and the node text refreshed. Each rejection writes a warning to the output
        /// log, and exceptions are logged.
        /// </summary>
        private void Apply(TreeNode SetBrush)
        {
            #region Local Variable Declarations
            TreeNode tnEventNode = null;
            #endregion
            try
            {
                // Resets the active task and path procedure to the ones captured when the panel
                // opened, so the procedure search further down looks in the right task.
                Helper.SyncValidActiveTask(currentTask);
                if (activeProc != null && stn.ActiveTask.ActivePathProcedure != null)  
                {
                    if (stn.ActiveTask.ActivePathProcedure != activeProc)
                    {
                        stn.ActiveTask.ActivePathProcedure = activeProc;
                    }
                }

                string stroldevent = SetBrush.Text;
                // Several rejection branches set this to true. When it is still false after the
                // axis checks, the RAPID arguments are rewritten.
                bool FlagMajorAxisChange = false;
                #region Modify Brush_Number and Applicator_Number
                // Node values change before the offset is validated, so a rejected offset still
                // leaves the new brush number, condition and applicator on the node.
                nsbNodeSetBrush.BrushNumber = Convert.ToInt32(numBrushNumber.Value);

                nsbNodeSetBrush.ConditionalParamter = comboBox1.SelectedItem.ToString();
      
                // The text "All Applicators" maps to -99. Any other item is one of "1" to "4" and
                // is parsed as an int.
                if (cbApplicatorNumber.SelectedItem.ToString() == "All Applicators")
                {
                    nsbNodeSetBrush.ApplicatorNumber = -99;
                }
                else
                {
                    nsbNodeSetBrush.ApplicatorNumber = int.Parse(cbApplicatorNumber.SelectedItem.ToString());
                }
                #endregion
                #region Assign Local data members
                // UID of the edited node. It is used both to find the node again among its
                // siblings and to find its instruction by UniqueId.
                string iD = nsbNodeSetBrush.UID;
                RsInstruction rsClickedInstruction = Helper.GetRsInstruction(nsbNodeSetBrush);

                // The controller node's text names the robot in every warning below.
                string strRobotName = nsbNodeSetBrush.ControllerNode.Text;
                if (rsClickedInstruction != null)
                {
                    // Both neighbouring moves must be PaintL instructions. Otherwise only the
                    // brush number, condition and applicator on the node have changed, and a
                    // warning is logged.
                    if (Helper.IsPrevMoveInstructionPaintL(rsClickedInstruction) && Helper.IsNextMoveInstructionPaintL(rsClickedInstruction))
                    {
                        RsInstruction rsPrecedingInstruction = Helper.GetPrevPaintLInstruction(rsClickedInstruction);
                        RsInstruction rsNextInstruction = Helper.GetNextPaintLInstruction(rsClickedInstruction);
                        // The tree nodes of the two neighbours are looked up by UniqueId. If
                        // either is not found, the axis checks and the RAPID update are skipped
                        // without a warning.
                        TreeNode tempPaintLTreeNode = Helper.GetNodeFromUniqueId(rsPrecedingInstruction.UniqueId);
                        TreeNode tempPaintLTreeNode1 = Helper.GetNodeFromUniqueId(rsNextInstruction.UniqueId);
                        if (tempPaintLTreeNode != null && tempPaintLTreeNode1 != null)
                        {
                            var paintLNode = (NodePaintL)tempPaintLTreeNode;
                            NodePaintL paintLNode2 = (NodePaintL)tempPaintLTreeNode1;
                            var obj = paintLNode2.WorkObject;
                            var prevArgument = Helper.GetRsInstruction(paintLNode);
                            RsInstruction nextArgument = Helper.GetRsInstruction(paintLNode2);
                            var rspaintLInstructionPrevNode = (RsMoveInstruction)prevArgument;
                            var rspaintLInstructionNextNode = (RsMoveInstruction)nextArgument;
                            var rspaintLTargetPrevNode = Helper.GetTargetFromInstruction(rspaintLInstructionPrevNode);
                            var rspaintLTargetNextNode = Helper.GetTargetFromInstruction(rspaintLInstructionNextNode);

                            // Target translations are multiplied by 1000 so they are in
                            // millimetres, like the offset box. A target at x = 0.25 gives 250.
                            Vector3 Vect3PrevNode = new Vector3(1000 * rspaintLTargetPrevNode.Transform.Translation.x,1000 * rspaintLTargetPrevNode.Transform.Translation.y,1000 * rspaintLTargetPrevNode.Transform.Translation.z);
                            Vector3 Vect3NextNode = new Vector3(1000 * rspaintLTargetNextNode.Transform.Translation.x,1000 * rspaintLTargetNextNode.Transform.Translation.y,1000 * rspaintLTargetNextNode.Transform.Translation.z);


                            #region Check for Individual Major Axis Values                          
                            NodeSetBrush ns;
                            string[] strAxis;
                            // Walks the parent's children and acts only on the node whose UID
                            // equals the edited one, which is the edited node itself. Most
                            // branches end in break, which leaves the loop once that node has been
                            // handled.
                            foreach (TreeNode tn in nsbNodeSetBrush.Parent.Nodes)
                            {
                                if (tn is NodeSetBrush)
                                {
                                    ns = (NodeSetBrush)tn;
                                    if (ns.UID == iD)
                                    {
                                        #region (1) Major Axis X

                                        // The axis comes from the token at Constants.INDEX_THREE
                                        // of the node text, not from the radio buttons. A radio
                                        // button for a different axis is rejected with a warning
                                        // further in.
                                        strAxis = ns.Text.Split(' ');
                                        if (strAxis.Length > Constants.INDEX_THREE && strAxis[Constants.INDEX_THREE].StartsWith("X"))
                                        {
                                            strMajorAxis = "X";
                                            string strNumericUpAxis = numericUpDown1[Constants.INDEX_ZERO].Value.ToString();
                                            // A non-zero offset must lie between the two PaintL
                                            // coordinates, both ends inclusive, whichever way the
                                            // path runs. Example: previous x = 100 and next x =
                                            // 300 accept 100 to 300, so 250 is applied and 350 is
                                            // warned. With previous 300 and next 100, the same 100
                                            // to 300 range is checked in the descending branch.
                                            if (decimal.Parse(strNumericUpAxis) != decimal.Parse("0"))
                                            {
                                                // A positive difference means the path runs towards
                                                // larger x. The else branch covers descending or
                                                // equal coordinates with the bounds swapped.
                                                if (double.Parse(Vect3NextNode.x.ToString()) - double.Parse(Vect3PrevNode.x.ToString()) > 0)
                                                {
                                                    if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) <= double.Parse(Vect3NextNode.x.ToString()))
                                                    {
                                                        if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) >= double.Parse(Vect3PrevNode.x.ToString()))
                                                        {
                                                            // The range fits, but the offset is applied only if
                                                            // the X button is the one selected. Any other
                                                            // selected button is reported as out of reach
                                                            // instead of switching the axis.
                                                            if (rbX.Checked)
                                                            {
                                                                ModifyXSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                                  decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                                  ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    // Descending path: the offset must be at least the
                                                    // next coordinate and at most the previous one.
                                                    if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) >= double.Parse(Vect3NextNode.x.ToString()))
                                                    {
                                                        if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) <= double.Parse(Vect3PrevNode.x.ToString()))
                                                        {
                                                            if (rbX.Checked)
                                                            {
                                                                ModifyXSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                                  decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                                  ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                                FlagMajorAxisChange = true;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                            FlagMajorAxisChange = true;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                        FlagMajorAxisChange = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A zero offset is accepted only when the two PaintL
                                                // coordinates lie strictly on opposite sides of
                                                // zero, for example previous -50 and next 80. It is
                                                // rejected if either is exactly 0 or both share a
                                                // sign. These branches do not break out of the
                                                // sibling loop.
                                                if (Vect3NextNode.x > 0 && Vect3PrevNode.x < 0 || Vect3NextNode.x < 0 && Vect3PrevNode.x > 0)
                                                {
                                                    if (rbX.Checked)
                                                    {
                                                        ModifyXSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                                        decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                                        ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                    }
                                                    else
                                                    {
                                                        FlagMajorAxisChange = true;
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                    }
                                                }
                                                else
                                                {
                                                    FlagMajorAxisChange = true;
                                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                }
                                            }
                                        }
                                        #endregion
                                        #region (2) Major Axis Y

                                        // Same checks as for X, using the y coordinates, the Y
                                        // button and ModifyYSetBrush. The X, Y and Z blocks
                                        // exclude one another because the token starts with only
                                        // one of the letters.
                                        if (strAxis.Length > Constants.INDEX_THREE && strAxis[Constants.INDEX_THREE].StartsWith("Y"))
                                        {
                                            strMajorAxis = "Y";
                                            if (decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) != decimal.Parse("0"))
                                            {
                                                if (double.Parse(Vect3NextNode.y.ToString()) - double.Parse(Vect3PrevNode.y.ToString()) > 0)
                                                {
                                                    if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) <= double.Parse(Vect3NextNode.y.ToString()))
                                                    {
                                                        if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) >= double.Parse(Vect3PrevNode.y.ToString()))
                                                        {
                                                            if (rbY.Checked)
                                                            {
                                                                ModifyYSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                                 decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                                 ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) >= double.Parse(Vect3NextNode.y.ToString()))
                                                    {
                                                        if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) <= double.Parse(Vect3PrevNode.y.ToString()))
                                                        {
                                                            if (rbY.Checked)
                                                            {
                                                                ModifyYSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                                 decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                                 ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                                FlagMajorAxisChange = true;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                            FlagMajorAxisChange = true;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                        FlagMajorAxisChange = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (Vect3NextNode.y > 0 && Vect3PrevNode.y < 0 || Vect3NextNode.y < 0 && Vect3PrevNode.y > 0)
                                                {
                                                    if (rbY.Checked)
                                                    {
                                                        ModifyYSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                              decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                              ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                    }
                                                    else
                                                    {
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                        FlagMajorAxisChange = true;
                                                    }
                                                }
                                                else
                                                {
                                                    FlagMajorAxisChange = true;
                                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                }

                                            }
                                        }
                                        #endregion
                                        #region Major Axis Z
                                        // Same checks again for z, with the Z button and
                                        // ModifyZSetBrush.
                                        if (strAxis.Length > Constants.INDEX_THREE && strAxis[Constants.INDEX_THREE].StartsWith("Z"))
                                        {
                                            strMajorAxis = "Z";

                                            if (decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) != decimal.Parse("0"))
                                            {
                                                if (double.Parse(Vect3NextNode.z.ToString()) - double.Parse(Vect3PrevNode.z.ToString()) > 0)
                                                {
                                                    if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) <= double.Parse(Vect3NextNode.z.ToString()))
                                                    {
                                                        if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) >= double.Parse(Vect3PrevNode.z.ToString()))
                                                        {
                                                            if (rbZ.Checked)
                                                            {
                                                                ModifyZSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                                        decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                                        ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) >= double.Parse(Vect3NextNode.z.ToString()))
                                                    {
                                                        if (double.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()) <= double.Parse(Vect3PrevNode.z.ToString()))
                                                        {
                                                            if (rbZ.Checked)
                                                            {
                                                                ModifyZSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                                          decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                                          ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                                FlagMajorAxisChange = true;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                            FlagMajorAxisChange = true;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                        FlagMajorAxisChange = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (Vect3NextNode.z > 0 && Vect3PrevNode.z < 0 || Vect3NextNode.z < 0 && Vect3PrevNode.z > 0)
                                                {
                                                    if (rbZ.Checked)
                                                    {
                                                        ModifyZSetBrush(ref tnEventNode, stroldevent, ref FlagMajorAxisChange,
                                                                       decimal.Parse(numericUpDown1[Constants.INDEX_ZERO].Value.ToString()),
                                                                       ref Vect3PrevNode, ref Vect3NextNode, tn, ns);
                                                    }
                                                    else
                                                    {
                                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                        FlagMajorAxisChange = true;
                                                    }
                                                }
                                                else
                                                {
                                                    FlagMajorAxisChange = true;
                                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH"));
                                                }
                                            }
                                        }
                                        #endregion
                                    }
                                }
                            }
                            #endregion
                            // The RAPID arguments are rewritten only when no branch set the flag.
                            // The Modify methods clear it after moving the event.
                            if (!FlagMajorAxisChange)
                            {
                                #region Save Event in RAPID Program Instruction Argument
                                // The instruction is found first by procedure name, which must
                                // equal the text of the node two levels up, and then by a UniqueId
                                // equal to the edited node's UID. The inner break stops after the
                                // first match inside a procedure.
                                foreach (RsPathProcedure rsPath in stn.ActiveTask.PathProcedures)
                                {
                                    if (nsbNodeSetBrush.Parent.Parent != null &&
                                        rsPath.Name == nsbNodeSetBrush.Parent.Parent.Text)
                                    {
                                        foreach (RsInstruction rsInstruction in rsPath.Instructions)
                                        {
                                            var unique_id = rsInstruction.UniqueId;
                                            if (iD == unique_id.ToString())
                                            {
                                                RsInstructionArgument[] rsargs = rsInstruction.InstructionArguments.ToArray();
                                                #region Save Required values in RAPID Program Instruction Argument

                                                // Argument slots written here: 0 brush number, 1 X
                                                // offset, 2 Y offset, 3 Z offset, 4 applicator and,
                                                // when present, 5 condition. IsSetBrushSequenceValid
                                                // reads the offsets back through
                                                // Constants.INDEX_ONE, INDEX_TWO and INDEX_THREE.
                                                rsargs[0].Value = nsbNodeSetBrush.BrushNumber.ToString();
                                                // Only the slot of the axis chosen in the loop above
                                                // is rewritten. The other two offset slots keep
                                                // their values.
                                                if (strMajorAxis == "X")
                                                {
                                                    rsargs[1].Value = nsbNodeSetBrush.XMajorAxis.ToString();
                                                }
                                                if (strMajorAxis == "Y")
                                                {
                                                    rsargs[2].Value = nsbNodeSetBrush.YMajorAxis.ToString();
                                                }
                                                if (strMajorAxis == "Z")
                                                {
                                                    rsargs[3].Value = nsbNodeSetBrush.ZMajorAxis.ToString();
                                                }

                                                // An applicator of -99 is written as an empty value.
                                                if (nsbNodeSetBrush.ApplicatorNumber != -99)
                                                {
                                                    rsargs[4].Value = nsbNodeSetBrush.ApplicatorNumber.ToString();
                                                }
                                                else if (nsbNodeSetBrush.ApplicatorNumber == -99)
                                                {
                                                    rsargs[4].Value = "";
                                                }

                                                // Only six-argument instructions have the condition
                                                // slot. It is enabled; "Disabled" is written as an
                                                // empty value, while "True" or "False" are written
                                                // as text.
                                                if (rsargs.Length == 6)
                                                {
                                                    rsargs[5].Enabled = true;
                                                    if (nsbNodeSetBrush.ConditionalParamter.ToString() == "Disabled")
                                                    {
                                                        rsargs[5].Value = "";
                                                    }
                                                    else
                                                    {
                                                        rsargs[5].Value = nsbNodeSetBrush.ConditionalParamter.ToString();
                                                    }
                                                }
                                                #endregion region End
                                                break;
                                            }
                                        }
                                    }
                                }
                                #endregion
                                // The display text is refreshed from the instruction after its
                                // arguments change, so the tree shows the new values. Apply is
                                // then disabled until the next edit.
                                nsbNodeSetBrush.Text = nsbNodeSetBrush.RsInstruction.DisplayName;
                                btnAddEvent.Enabled = false;
                            }
                        }
                    }
                    else 
                    {
                        // Logged when either neighbour is not a PaintL move.
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strRobotName, SetBrush.Text + " " + ResManager.GetString("MSG_PRENEXT_INST_MISSING"));
                    }
                }
                #endregion
            }            
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Returns false when the brush changes tied to the next PaintL are out of order along
        /// MajorAxis for the path direction, and then sets newprevInstruction to the instruction
        /// after which the edited one belongs. Direction is POSITIVE when the previous PaintL
        /// target coordinate is smaller than the next one, and NEGATIVE otherwise or when a
        /// neighbour is absent. It returns true for a non-SetBrush node, an empty axis, a list of
        /// fewer than two elements, or after a logged exception.
        /// </summary>
        private bool IsSetBrushSequenceValid(TreeNode ClickedSetBrush, string MajorAxis, ref RsInstruction newprevInstruction)
        {
            bool retValue = true;// if valid
            try
            {
                if ((ClickedSetBrush is NodeSetBrush) && MajorAxis != string.Empty)
                {

                    RsInstruction rsClickedInstruction = null;

                    RsInstruction rsNextInstruction = null;

                    RsInstruction rsPrecedingInstruction = null;

                    RsTarget RsTargetPrev = null;
                    RsTarget RsTargetNext = null;

                    Axis _majorAxis = default(Axis);

                    ArrayList arrlistAssociatedSetbrush = null;

                    DirectionSequence direction = DirectionSequence.NEGATIVE;

                    NodeSetBrush nsbNodeInstruction = null;
                    #region Get & Assign Instances required for current operation
                    
                    if (ClickedSetBrush is NodeSetBrush)
                    {
                        nsbNodeInstruction = ClickedSetBrush as NodeSetBrush;
                    }

                    if (nsbNodeInstruction != null)
                    {
                        rsClickedInstruction = Helper.GetRsInstruction(nsbNodeInstruction); // gets the old instruction

                        if (rsClickedInstruction != null)
                        {
                            rsNextInstruction = Helper.GetNextPaintLInstruction(rsClickedInstruction);
                        }
                    }


                    if (rsClickedInstruction != null)
                    {
                        rsPrecedingInstruction = Helper.GetPrevPaintLInstruction(rsClickedInstruction);
                    }

                    #endregion
                    #region Get Direction of set Brush Sequence
                    // Both neighbours belong to the edited instruction, so the direction is that
                    // of the PaintL segment it sits in. Equal coordinates count as NEGATIVE, and
                    // only their order matters here, not their units.
                    if (rsNextInstruction != null && rsPrecedingInstruction != null)
                    {
                        RsTargetNext = Helper.GetTargetFromInstruction(rsNextInstruction as RsMoveInstruction);
                        RsTargetPrev = Helper.GetTargetFromInstruction(rsPrecedingInstruction as RsMoveInstruction);
                        if (MajorAxis == "X")
                        {
                            if (RsTargetPrev.Transform.X < RsTargetNext.Transform.X)
                            {
                                direction = DirectionSequence.POSITIVE;
                            }
                            else
                            {
                                direction = DirectionSequence.NEGATIVE;
                            }
                        }
                        else if (MajorAxis == "Y")
                        {
                            if (RsTargetPrev.Transform.Y < RsTargetNext.Transform.Y)
                            {
                                direction = DirectionSequence.POSITIVE;
                            }
                            else
                            {
                                direction = DirectionSequence.NEGATIVE;
                            }
                        }
                        else if (MajorAxis == "Z")
                        {
                            if (RsTargetPrev.Transform.Z < RsTargetNext.Transform.Z)
                            {
                                direction = DirectionSequence.POSITIVE;
                            }
                            else
                            {
                                direction = DirectionSequence.NEGATIVE;
                            }
                        }
                    }
                    #endregion
                    #region Get List of Associed SetBrush of current Motion Isnstruction
                    // The list belongs to the next PaintL. A null or empty list skips the order
                    // check, and the method returns true.
                    arrlistAssociatedSetbrush = Helper.GetAllAssociatedSetBrusheInstructions(rsNextInstruction);
                    // arrListTemp is a second reference to the same ArrayList, so the Reverse and
                    // Remove calls below also change the list the helper returned.
                    ArrayList arrListTemp = arrlistAssociatedSetbrush;
                    if (arrlistAssociatedSetbrush != null && arrlistAssociatedSetbrush.Count > 0)
                    {
                        arrListTemp.Reverse();
                        // In the NEGATIVE direction each argument value must be strictly smaller
                        // than the one before it in the reversed list. So 300, 200, 100 passes,
                        // while 300, 100, 200 fails at the third element and stops the loop.
                        // Dividing both sides by 1000 does not change the outcome.
                        if (direction == DirectionSequence.NEGATIVE)
                        {                          
                            if (MajorAxis == "X")
                            {
                                #region Track the Sequence from Negative to Positive
                                for (int i = Constants.INDEX_ONE; i <= arrListTemp.Count - Constants.INDEX_ONE; ++i)
                                {
                                    double xAxis = Convert.ToDouble(((RsInstruction)arrListTemp[i]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;

                                    double prevElement = Convert.ToDouble(((RsInstruction)arrListTemp[i - 1]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;
                                    if (prevElement > xAxis)
                                    {//error[i-1] is greater than error[i]
                                        retValue = true;// sequence is valid
                                    }
                                    else
                                    {
                                        retValue = false;// If the sequence is to be met outside the teach region.
                                        // invalid sequence hnce break;
                                        break;
                                    }
                                    
                                }                              
                                // Set whichever way the loop ends. GetNewPreviousInstruction needs
                                // it to pick the argument slot and target coordinate.
                                _majorAxis = Axis.AX_X;// Major Axis chosen is Axis X
                                #endregion

                            }
                            if (MajorAxis == "Y")
                            {
                                #region Track the sequence from Negative to Positive
                                for (int i = Constants.INDEX_ONE; i <= arrListTemp.Count - Constants.INDEX_ONE; ++i)
                                {
                                    double yAxis = Convert.ToDouble(((RsInstruction)arrListTemp[i]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;

                                    double prevElement = Convert.ToDouble(((RsInstruction)arrListTemp[i - 1]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;
                                    if (prevElement > yAxis)
                                    {//error[i-1] is greater than error[i]
                                        retValue = true;
                                    }
                                    else
                                    {
                                        retValue = false;
                                        break;
                                    }                                    
                                }
                                _majorAxis = Axis.AX_Y;
                                #endregion
                            }
                            if (MajorAxis == "Z")
                            {
                                #region Track the Sequence from Negative to Positive
                                for (int i = Constants.INDEX_ONE; i <= arrListTemp.Count - Constants.INDEX_ONE; ++i)
                                {
                                    double zAxis = Convert.ToDouble(((RsInstruction)arrListTemp[i]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                    double prevElement = Convert.ToDouble(((RsInstruction)arrListTemp[i - 1]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;
                                    if (prevElement > zAxis)
                                    {//error[i-1] is greater than error[i]
                                        retValue = true;
                                    }
                                    else
                                    {
                                        retValue = false;
                                        break;
                                    }
                                    
                                }
                                _majorAxis = Axis.AX_Z;
                                #endregion
                            }
                            
                        }
                        // In the POSITIVE direction each value must be strictly larger than the
                        // one before it, for example 100, 200, 300. Equal neighbours fail in
                        // either direction.
                        if (direction == DirectionSequence.POSITIVE)
                        {
                            if (MajorAxis == "X")
                            {
                                #region Track the Sequence from Positive to Negative

                                for (int i = Constants.INDEX_ONE; i <= arrListTemp.Count - Constants.INDEX_ONE; ++i)
                                {
                                    double xAxis = Convert.ToDouble(((RsInstruction)arrListTemp[i]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;

                                    double prevElement = Convert.ToDouble(((RsInstruction)arrListTemp[i - 1]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;
                                    if (prevElement < xAxis)
                                    {
                                        retValue = true;
                                    }
                                    else
                                    {
                                        retValue = false;
                                        break;
                                    }
                                }
                                _majorAxis = Axis.AX_X;
                                #endregion
                            }
                            if (MajorAxis == "Y")
                            {
                                #region Track the Sequence from Positive to Negative

                                for (int i = Constants.INDEX_ONE; i <= arrListTemp.Count - Constants.INDEX_ONE; ++i)
                                {
                                    double yAxis = Convert.ToDouble(((RsInstruction)arrListTemp[i]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;

                                    double prevElement = Convert.ToDouble(((RsInstruction)arrListTemp[i - 1]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;
                                    if (prevElement < yAxis)
                                    {
                                        retValue = true;
                                    }
                                    else
                                    {
                                        retValue = false;
                                        break;
                                    }
                                   
                                }

                                _majorAxis = Axis.AX_Y;
                                #endregion
                            }
                            if (MajorAxis == "Z")
                            {
                                #region Track the Sequence from Positive to Negative

                                for (int i = Constants.INDEX_ONE; i <= arrListTemp.Count - Constants.INDEX_ONE; ++i)
                                {
                                    double zAxis = Convert.ToDouble(((RsInstruction)arrListTemp[i]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                    double prevElement = Convert.ToDouble(((RsInstruction)arrListTemp[i - 1]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;
                                    if (prevElement < zAxis)
                                    {
                                        retValue = true;
                                    }
                                    else
                                    {
                                        retValue = false;
                                        break;
                                    }
                                   
                                }
                                _majorAxis = Axis.AX_Z;


                                #endregion
                            }
                        }

                    }
                    #endregion
                    #region IF invalid sequence Get the Previous Instruction to paste
                    // A new place is computed only for an out-of-order list. The edited
                    // instruction is taken out of the list so it is never chosen as its own
                    // anchor. Its node's EventPosition translation, stored in metres by the Modify
                    // methods, is then compared with the argument values divided by 1000.
                    if (nsbNodeInstruction != null && !retValue)
                    {
                        if (arrListTemp.Contains(rsClickedInstruction))
                        {
                            arrListTemp.Remove(rsClickedInstruction);
                        }
                        Vector3 newSetBrushPosition = nsbNodeInstruction.EventPosition.Translation;
                        // All arguments are passed by ref but are only read by
                        // GetNewPreviousInstruction.
                        newprevInstruction = GetNewPreviousInstruction(ref newSetBrushPosition, ref direction, ref _majorAxis, ref rsPrecedingInstruction, ref rsNextInstruction, ref arrListTemp);
                    }
                    #endregion
                }
           }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return retValue;
        }

        /// <summary>
        /// When IsValidSequence is false, takes the edited brush change out of both the tree and
        /// its path procedure and reinserts it next to newprevInstruction. The instruction is added
        /// back to the procedure with newprevInstruction as the reference, and the tree node is
        /// inserted one place after the node that carries newprevInstruction's UniqueId. Nothing
        /// happens for a true IsValidSequence or a non-SetBrush node. Exceptions are caught without
        /// logging.
        /// </summary>
        private void ReOrderSetbrush_basedon_IsValidSequence(bool IsValidSequence, RsInstruction newprevInstruction, TreeNode ClickedSetBrush)
        {
            try
            {
                if (ClickedSetBrush is NodeSetBrush)
                {
                    if (!IsValidSequence && newprevInstruction != null) // if the new position of setbrush results in invalid sequence such as like 2,3,4 to 1,2,3 
                    {
                        #region Delete the existing setbrush and Move it to another position

                        TreeNode parentMAMethodnode = null;// get reference to tree parent node
                        TreeNode treenodeClickedSetBrush = ClickedSetBrush;//Stores Selected Setbrush tree node

                        TreeNode newsetbrushnode = null;// to assign a reference for newset brush to be created

                        RsPathProcedure rspath_clickedsetbrush = null;


                        RsInstruction rsclickedSetBrush = null;// gets the rs instance of setbrush node

                        if (ClickedSetBrush != null && ClickedSetBrush is NodeSetBrush)
                        {
                            rsclickedSetBrush = Helper.GetRsInstruction(ClickedSetBrush as NodeSetBrush);

                            // Returns before anything is removed when the instruction is not found
                            // or does not belong to an RsPathProcedure.
                            if (rsclickedSetBrush != null && rsclickedSetBrush.Parent != null && rsclickedSetBrush.Parent is RsPathProcedure)
                            {
                                rspath_clickedsetbrush = rsclickedSetBrush.Parent as RsPathProcedure;
                            }
                            else
                            {
                                return;
                            }

                            // Saved before Remove, because removing a TreeNode clears its Parent.
                            parentMAMethodnode = ClickedSetBrush.Parent;// we use this reference for pasting the clickedsetbrush


                            // The tree node and the instruction are removed together so the tree
                            // and the RAPID procedure keep the same order.
                            ClickedSetBrush.Remove();
                            rspath_clickedsetbrush.Instructions.Remove(rsclickedSetBrush); // delete the setbrush to other position based on the rearrangement
                        }
                        #region Insert 
                        // get the new previous instruction to be pasted
                        if (newprevInstruction != null)
                        {
                            // The same instruction object is added back to the procedure it was
                            // removed from.
                            rspath_clickedsetbrush.Instructions.Add(rsclickedSetBrush, newprevInstruction);

                            newsetbrushnode = Helper.GetNodeFromUniqueId(newprevInstruction.UniqueId);


                            if (parentMAMethodnode != null)
                            {
                                // Inserted right after the anchor node's Index, inside the parent
                                // the node was removed from. The anchor is looked up after the
                                // instruction was added back.
                                parentMAMethodnode.Nodes.Insert(newsetbrushnode.Index + Constants.INDEX_ONE, treenodeClickedSetBrush);    // paste the clicked setbrush to a new position
                            }
                        }

                        #endregion

                        #endregion  
                    }
                }
                 
           }
            catch
            {
               
            }
        } // end of ReOrderSetbrush_basedon_IsValidSequence

        /// <summary>
        /// Chooses the instruction after which a brush change at NewSetBrush belongs, working in
        /// metres along axisMajor. For POSITIVE it returns the previous PaintL when prev ≤ value
        /// &lt; first list value, element i when the value lies strictly between elements i and
        /// i+1, and the last element when last &lt; value ≤ next PaintL. Example: prev 0.10, list
        /// 0.15, 0.20, 0.25, next 0.30. A value of 0.22 gives the 0.20 instruction, and 0.12 gives
        /// the previous PaintL. A value equal to a list value matches nothing and returns null.
        /// </summary>
        private RsInstruction GetNewPreviousInstruction(ref Vector3 NewSetBrush, ref DirectionSequence seq, ref Axis axisMajor, ref RsInstruction rsprevPaintL, ref RsInstruction rsNextPaintL, ref ArrayList arrlistAssociatedSetbrush)
        {
            if (rsprevPaintL != null       &&
                rsNextPaintL != null)
            {
                RsInstruction prevInstruction = null;

                RsTarget RsTargetNextnode = Helper.GetTargetFromInstruction(rsNextPaintL as RsMoveInstruction);
                RsTarget RsTargetPrevNode = Helper.GetTargetFromInstruction(rsprevPaintL as RsMoveInstruction);

                try
                {
                    // A null or empty list leaves prevInstruction null.
                    if (arrlistAssociatedSetbrush != null && arrlistAssociatedSetbrush.Count > 0)
                    {
                        #region Direction of Set Brush Sequence is Positive

                        if (seq == DirectionSequence.POSITIVE)
                        {

                            #region Test this set brush with respect to that of PaintL Instruction Sequence
                            if (axisMajor == Axis.AX_X)
                            {
                                #region AxisX
                                // Argument slot Constants.INDEX_ONE holds the X offset in
                                // millimetres. Dividing by 1000 puts it in metres, like the
                                // targets and NewSetBrush.
                                double firstAssociatedSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[Constants.INDEX_ZERO]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;
                                // if new position results into the new setbrush to fall below the first associated setbrush , occupy its place and push other setbrushes to the back
                                // find its position first

                                if (RsTargetPrevNode.Transform.X <= NewSetBrush.x && NewSetBrush.x < firstAssociatedSetBrushError)
                                {
                                    // The previous PaintL is the anchor when the value falls
                                    // before the first listed brush change. The PaintL end of this
                                    // gap is inclusive.
                                    prevInstruction = rsprevPaintL;
                                }
                                // Adjacent pairs are checked from the start of the list, and the
                                // first pair that strictly encloses the value wins.
                                for (int i = 0; i < arrlistAssociatedSetbrush.Count - 1; ++i)
                                {
                                    double currentSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;

                                    double nextSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i + Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;

                                    if (currentSetBrushError < NewSetBrush.x && NewSetBrush.x < nextSetBrushError)
                                    {
                                        prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[i];
                                        break;
                                    }
                                }

                                // The last list value opens the final gap, which runs up to the
                                // next PaintL target inclusive.
                                double LastAssociationSetbrushErrorValue = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;

                                if (LastAssociationSetbrushErrorValue < NewSetBrush.x && NewSetBrush.x <= RsTargetNextnode.Transform.X)
                                {
                                    prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]; ;
                                }

                                #endregion
                            }



                            // Y uses argument slot Constants.INDEX_TWO and the targets' Y, with
                            // the same three tests.
                            if (axisMajor == Axis.AX_Y)
                            {
                                #region AxisY

                                double firstAssociatedSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[Constants.INDEX_ZERO]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;
                                // if new position results into the new setbrush to fall below the first associated setbrush , occupy its place and push other setbrushes to the back
                                // find its position first

                                if (RsTargetPrevNode.Transform.Y <= NewSetBrush.y && NewSetBrush.y < firstAssociatedSetBrushError)
                                {
                                    prevInstruction = rsprevPaintL;
                                }
                                for (int i = 0; i < arrlistAssociatedSetbrush.Count - 1; ++i)
                                {
                                    double currentSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;

                                    double nextSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i + Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;

                                    if (currentSetBrushError < NewSetBrush.y && NewSetBrush.y < nextSetBrushError)
                                    {
                                        prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[i];
                                        break;
                                    }
                                }

                                double LastAssociationSetbrushErrorValue = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;

                                if (LastAssociationSetbrushErrorValue < NewSetBrush.y && NewSetBrush.y <= RsTargetNextnode.Transform.Y)
                                {
                                    prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]; ;
                                }

                                #endregion

                            }


                            // Z uses argument slot Constants.INDEX_THREE and the targets' Z, with
                            // the same three tests.
                            if (axisMajor == Axis.AX_Z)
                            {
                                #region AxisZ

                                double firstAssociatedSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[Constants.INDEX_ZERO]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;
                                // if new position results into the new setbrush to fall below the first associated setbrush , occupy its place and push other setbrushes to the back
                                // find its position first

                                if (RsTargetPrevNode.Transform.Z <= NewSetBrush.z && NewSetBrush.z < firstAssociatedSetBrushError)
                                {
                                    prevInstruction = rsprevPaintL;
                                }
                                for (int i = 0; i < arrlistAssociatedSetbrush.Count - 1; ++i)
                                {
                                    double currentSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                    double nextSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i + Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                    if (currentSetBrushError < NewSetBrush.z && NewSetBrush.z < nextSetBrushError)
                                    {
                                        prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[i];
                                        break;
                                    }
                                }

                                double LastAssociationSetbrushErrorValue = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                if (LastAssociationSetbrushErrorValue < NewSetBrush.z && NewSetBrush.z <= RsTargetNextnode.Transform.Z)
                                {
                                    prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]; ;
                                }

                                #endregion
                            }
                            #endregion
                        }
                        #endregion
                        #region Direction of Set Brush Sequence is Negative

                        else if (seq == DirectionSequence.NEGATIVE)
                        {


                            #region Test this set brush with respect to that of PaintL Instruction Sequence

                            // NEGATIVE mirrors the tests with the inequalities reversed, because
                            // values fall along the path. Example: prev 0.30, list 0.25, 0.20,
                            // next 0.10. A value of 0.22 gives the 0.25 instruction, and 0.28
                            // gives the previous PaintL.
                            if (axisMajor == Axis.AX_X)
                            {
                                #region AxisX

                                double firstAssociatedSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[Constants.INDEX_ZERO]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;
                                // if new position results into the new setbrush to fall below the first associated setbrush , occupy its place and push other setbrushes to the back
                                // find its position first

                                if (RsTargetPrevNode.Transform.X >= NewSetBrush.x && NewSetBrush.x > firstAssociatedSetBrushError)
                                {
                                    prevInstruction = rsprevPaintL;
                                }
                                for (int i = 0; i < arrlistAssociatedSetbrush.Count - 1; ++i)
                                {
                                    double currentSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;

                                    double nextSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i + Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;

                                    if (currentSetBrushError > NewSetBrush.x && NewSetBrush.x > nextSetBrushError)
                                    {
                                        prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[i];
                                        break;
                                    }
                                }

                                // The final gap runs down from the last list value to the next
                                // PaintL target, inclusive at the PaintL end.
                                double LastAssociationSetbrushErrorValue = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_ONE].Value) / 1000;

                                if (LastAssociationSetbrushErrorValue > NewSetBrush.x && NewSetBrush.x >= RsTargetNextnode.Transform.X)
                                {
                                    prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]; ;
                                }
                                #endregion
                            }

                            // Same mirrored tests on Y through argument slot Constants.INDEX_TWO.
                            if (axisMajor == Axis.AX_Y)
                            {
                                #region AxisY

                                double firstAssociatedSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[Constants.INDEX_ZERO]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;
                                // if new position results into the new setbrush to fall below the first associated setbrush , occupy its place and push other setbrushes to the back
                                // find its position first

                                if (RsTargetPrevNode.Transform.Y >= NewSetBrush.y && NewSetBrush.y > firstAssociatedSetBrushError)
                                {
                                    prevInstruction = rsprevPaintL;
                                }
                                for (int i = 0; i < arrlistAssociatedSetbrush.Count - 1; ++i)
                                {
                                    double currentSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;

                                    double nextSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i + Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;

                                    if (currentSetBrushError > NewSetBrush.y && NewSetBrush.y > nextSetBrushError)
                                    {
                                        prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[i];
                                        break;
                                    }
                                }

                                double LastAssociationSetbrushErrorValue = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_TWO].Value) / 1000;

                                if (LastAssociationSetbrushErrorValue > NewSetBrush.y && NewSetBrush.y >= RsTargetNextnode.Transform.Y)
                                {
                                    prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]; ;
                                }
                                #endregion
                            }

                            // Same mirrored tests on Z through argument slot
                            // Constants.INDEX_THREE.
                            if (axisMajor == Axis.AX_Z)
                            {
                                #region AxisZ
                                double firstAssociatedSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[Constants.INDEX_ZERO]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                if (RsTargetPrevNode.Transform.Z >= NewSetBrush.z && NewSetBrush.z > firstAssociatedSetBrushError)
                                {
                                    prevInstruction = rsprevPaintL;
                                }
                                for (int i = 0; i < arrlistAssociatedSetbrush.Count - 1; ++i)
                                {
                                    double currentSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                    double nextSetBrushError = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[i + Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                    if (currentSetBrushError > NewSetBrush.z && NewSetBrush.z > nextSetBrushError)
                                    {
                                        prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[i];
                                        break;
                                    }
                                }

                                double LastAssociationSetbrushErrorValue = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]).InstructionArguments[Constants.INDEX_THREE].Value) / 1000;

                                if (LastAssociationSetbrushErrorValue > NewSetBrush.z && NewSetBrush.z >= RsTargetNextnode.Transform.Z)
                                {
                                    prevInstruction = (RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - Constants.INDEX_ONE]; ;
                                }
                                #endregion
                            }
                            #endregion
                        }
            
              #endregion  
                    } // ends here arrlistAssociatedSetbrush != null && arrlistAssociatedSetbrush.Count > 0
                }
                catch
                {

                }
                // If an exception is caught inside the tests, the value found so far is returned.
                return prevInstruction;
            }
            
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Recomputes the event position for a new Z offset between the two PaintL points, whose
        /// coordinates are given in millimetres. Helper.CalculateSlope and Helper.GetEventPosition
        /// work from NewZ and the two neighbours. Each coordinate of the result is scaled by 0.001,
        /// so EventPosition is stored in metres. The method then stores NewZ, copies the display
        /// name into the tree node and clears FlagMajorAxisChange so that Apply goes on to rewrite
        /// the RAPID arguments. Errors are logged and leave the flag unchanged.
        /// </summary>
        private void ModifyZSetBrush(ref TreeNode tnEventNode, string stroldevent, ref bool FlagMajorAxisChange,
                                     decimal NewZ, ref Vector3 Vect3PrevNode, ref Vector3 Vect3NextNode, TreeNode tnNode,
                                     NodeSetBrush nsbNode)
        {
            try
            {
                double dSlope = Helper.CalculateSlope(double.Parse(NewZ.ToString()), double.Parse(Vect3PrevNode.z.ToString()), double.Parse(Vect3NextNode.z.ToString()));
                Vector3 vectorGenEvent = Helper.GetEventPosition(Vect3PrevNode, Vect3NextNode, double.Parse(NewZ.ToString()), dSlope, "Z");

                // Scaling every coordinate by 0.001 turns millimetres into metres, so (250, 40,
                // 1200) becomes (0.25, 0.04, 1.2).
                vectorGenEvent.x = vectorGenEvent.x * 0.001;
                vectorGenEvent.y = vectorGenEvent.y * 0.001; // Convert to meters
                vectorGenEvent.z = vectorGenEvent.z * 0.001; //

                // The whole EventPosition is replaced by a new Matrix4 built from the scaled
                // vector.
                nsbNode.EventPosition = new Matrix4(vectorGenEvent);

                nsbNode.ZMajorAxis = NewZ;
                // The display name is read before Apply rewrites the instruction arguments, so
                // Apply sets the text again afterwards.
                tnNode.Text = nsbNode.RsInstruction.DisplayName;
                tnEventNode = tnNode;

                string strRobotName = nsbNode.ControllerNode.Text;
                FlagMajorAxisChange = false;
                PaintAddin.OutputLog(LogMessageSeverity.Information, strRobotName, "Event Modified");
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Same computation as ModifyZSetBrush, along Y. The node text is refreshed before the
        /// position and the offset are stored.
        /// </summary>
        private void ModifyYSetBrush(ref TreeNode tnEventNode, string stroldevent, ref bool FlagMajorAxisChange,
                                    decimal NewY, ref Vector3 Vect3PrevNode, ref Vector3 Vect3NextNode, TreeNode tnNode,
                                    NodeSetBrush nsbNode)
        {
            try
            {
                double dSlope = Helper.CalculateSlope(double.Parse(NewY.ToString()), double.Parse(Vect3PrevNode.y.ToString()), double.Parse(Vect3NextNode.y.ToString()));
                Vector3 vectorGenEvent = Helper.GetEventPosition(Vect3PrevNode, Vect3NextNode, double.Parse(NewY.ToString()), dSlope, "Y");

                vectorGenEvent.x = vectorGenEvent.x * 0.001;
                vectorGenEvent.y = vectorGenEvent.y * 0.001; // Convert to meters
                vectorGenEvent.z = vectorGenEvent.z * 0.001; //


                nsbNode.Text = nsbNode.RsInstruction.DisplayName;
                nsbNode.EventPosition = new Matrix4(vectorGenEvent);

                nsbNode.YMajorAxis = NewY;
                tnEventNode = tnNode;

                string strRobotName = nsbNode.ControllerNode.Text;
                FlagMajorAxisChange = false;
                PaintAddin.OutputLog(LogMessageSeverity.Information, strRobotName, "Event Modified");
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Same computation as ModifyZSetBrush, along X, with the same millimetre-to-metre scaling
        /// and the same effect on FlagMajorAxisChange.
        /// </summary>
        private void ModifyXSetBrush(ref TreeNode tnEventNode, string stroldevent, ref bool FlagMajorAxisChange,
                                     decimal NewX, ref Vector3 Vect3PrevNode, ref Vector3 Vect3NextNode, TreeNode tnNode,
                                     NodeSetBrush nsbNode)
        {
            try
            {
                #region Calcualate and Modify the position of the Generic Event with respect to Translation Co-ordinates

                double dSlope = Helper.CalculateSlope(double.Parse(NewX.ToString()), double.Parse(Vect3PrevNode.x.ToString()), double.Parse(Vect3NextNode.x.ToString()));

                Vector3 vectorGenEvent = Helper.GetEventPosition(Vect3PrevNode, Vect3NextNode, double.Parse(NewX.ToString()), dSlope, "X");

                vectorGenEvent.x = vectorGenEvent.x * 0.001;
                vectorGenEvent.y = vectorGenEvent.y * 0.001; // Convert to meters
                vectorGenEvent.z = vectorGenEvent.z * 0.001; // to convert millimeters to meters

                nsbNode.Text = nsbNode.RsInstruction.DisplayName;
                nsbNode.EventPosition = new Matrix4(vectorGenEvent);


                #region Modify Text

                nsbNode.XMajorAxis = NewX;
                tnEventNode = tnNode;
                #endregion

                string strRobotName = nsbNode.ControllerNode.Text;
                FlagMajorAxisChange = false; // there is no need to change the Major Axis
                #endregion
                PaintAddin.OutputLog(LogMessageSeverity.Information, strRobotName, "Event Modified");
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Places the node's associated indicator object at ToPaintL. When a work object is given,
        /// the position is first taken through its object frame. Returns true when an indicator
        /// exists and was moved, and false when there is none or when an exception was logged. The
        /// nested undo step is opened and closed only while btnApply_Click has a step name set.
        /// </summary>
        private bool GraphicalEventShifting(NodeSetBrush FromEvent, Vector3 ToPaintL, RsWorkObject rsWorkObject)
        {
            if (undoModifyEventStepName != null)
            {
                PaintAddin.UndoStepStart(undoModifyEventStepName, true);
            }

            Matrix4 paintLToInd = new Matrix4(ToPaintL);

            try
            {
                IndicatorObject ic = FromEvent.AssociatedEventObject ;

                if (ic != null) 
                {
                    if (ic.Name == FromEvent.AssociatedEventObject.Name) 
                    {
                        if (rsWorkObject != null) 
                        {
                            Matrix4 wobjFrame = rsWorkObject.ObjectFrame.GlobalMatrix;

                            // The work object's global frame is multiplied on the left. This maps
                            // a position given in the work object into the global frame before it
                            // is assigned.
                            paintLToInd = wobjFrame * paintLToInd;
                        }
                        // Without a work object, ToPaintL is used unchanged as the indicator
                        // position.
                        ic.Position = paintLToInd;
                        return true;
                    }
                }
               return false;
                
               
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return false;
            }
            finally
            {
                if (undoModifyEventStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                }
            }
        }

        /// <summary>
        /// Runs Apply and then ReArrange inside one undo step named after the node text as it was
        /// before editing. ReArrange runs even when Apply rejected the offset. The finally block
        /// closes the step and clears undoModifyEventStepName even after a logged exception, so
        /// AssignDefaultValues and GraphicalEventShifting stop opening nested steps. The Apply
        /// button and the Enter key both lead here.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            #region Local Variable Declaration
            undoModifyEventStepName = "Modify Event : " + tnSetBrush.Text.ToString();
            // Opened before Apply, so the changes made by Apply and ReArrange happen inside this
            // step.
            PaintAddin.UndoStepStart(undoModifyEventStepName, false);
            #endregion
            try
            {
                Apply(tnSetBrush);
                // ReArrange relies on strMajorAxis, which Apply has just set for this node.
                ReArrange(this.tnSetBrush);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (undoModifyEventStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoModifyEventStepName = null;
                }
            }
        }

        /// <summary>
        /// Decides whether the edited brush change must move. It finds the next PaintL after the
        /// node, then walks back from it over sibling nodes until the previous PaintL. Every other
        /// NodeSetBrush found on the way is collected, so events both before and after the edited
        /// one are included. Each one's axis letter is the token at index 3 of its text, cut at
        /// ':'. Only a non-empty list whose letters all equal strMajorAxis leads to
        /// IsSetBrushSequenceValid and ReOrderSetbrush_basedon_IsValidSequence.
        /// </summary>
        internal void ReArrange(TreeNode nodeSetbrush)
        {
            #region Re-ArrangingSettingBrush1
            List<NodeSetBrush> associatedSetbrushList = new List<NodeSetBrush>();
            List<string> associatedMajorAxisList = new List<string>();
            bool gotMajorAxis = false;
            if (nodeSetbrush is NodeSetBrush)
            {
                NodeSetBrush setbrush = nodeSetbrush as NodeSetBrush;
                // When Apply has not set the axis, the first non-zero value among XMajorAxis,
                // YMajorAxis and ZMajorAxis, tested in that order, decides it. If all three are
                // zero, it stays empty.
                if (strMajorAxis == string.Empty)
                {
                    if (setbrush.XMajorAxis != 0)
                    {
                        strMajorAxis = "X";
                    }
                    else if (setbrush.YMajorAxis != 0)
                    {
                        strMajorAxis = "Y";
                    }
                    else if (setbrush.ZMajorAxis != 0)
                    {
                        strMajorAxis = "Z";
                    }
                }
                NodePaintL nextPaintLNode = null;
                NodeSetBrush holdSetBrush = null;
                string thisMajorAxis = string.Empty;
                #region Find Next PaintL And ReArrange Setbrush Which Are Associated
                // With no PaintL after the node, the list stays empty and nothing is reordered.
                for (TreeNode tempnextNode = nodeSetbrush.NextNode; tempnextNode != null; tempnextNode = tempnextNode.NextNode)
                {
                    if (tempnextNode is NodePaintL)
                    {
                        nextPaintLNode = tempnextNode as NodePaintL;
                        break;
                    }
                }

                if (nextPaintLNode != null)
                {
                    for (TreeNode tempprevNode = nextPaintLNode.PrevNode; tempprevNode != null; tempprevNode = tempprevNode.PrevNode)
                    {
                        if (tempprevNode is NodeSetBrush)
                        {
                            holdSetBrush = tempprevNode as NodeSetBrush;
                            if (!holdSetBrush.Equals(setbrush))
                            {
                                associatedSetbrushList.Add(holdSetBrush);
                            }
                        }
                        else if (tempprevNode is NodePaintL)
                        {
                            break;
                        }
                    }
                }
                #region
                foreach (NodeSetBrush sbE in associatedSetbrushList)
                {
                    if (sbE != null)
                    {
                        string strEventID = sbE.Text;
                        string[] strArrEventName = strEventID.Split(' ');
                        if (strArrEventName.Length > 3)
                        {
                            // A token "X:120" contributes "X"; Split always yields at least one
                            // part.
                            string[] strArrMajorAxis = strArrEventName[3].Split(':');
                            if (strArrMajorAxis.Length >= 1)
                            {
                                string strMajorAxisDB = strArrMajorAxis[0].ToString();
                                associatedMajorAxisList.Add(strMajorAxisDB);
                            }
                        }
                    }
                }
                #endregion
                string tempMajorAxis = strMajorAxis;
                // gotMajorAxis becomes true on each matching letter, and the loop stops at the
                // first mismatch with it set to false. So one sibling on a different axis prevents
                // any reordering.
                foreach (string assM in associatedMajorAxisList)
                {
                    if (assM != tempMajorAxis)
                    {
                        gotMajorAxis = false;
                        break;
                    }
                    else
                    {
                        gotMajorAxis = true;
                    }

                }
                #endregion

                #endregion
                if (gotMajorAxis)//Reordering meaning - shifting the selected setbrush to the new position  based upon its position (i.e new positioned)
                {
                    #region Re-ArrangingSettingBrush2
                    // Get the New Previous Instruction Where the Setbrush is to be shifted
                    RsInstruction newprevInstruction = null;
                    // newprevInstruction stays null unless the sequence is invalid and a new place
                    // was found.
                    bool IsValidSequence = IsSetBrushSequenceValid(nodeSetbrush, strMajorAxis, ref newprevInstruction);// a wayo of passing out argument to the method 
                    // Paste the Setbrush based on the result of sequence
                    ReOrderSetbrush_basedon_IsValidSequence(IsValidSequence, newprevInstruction, nodeSetbrush);
                    #endregion

                }
            }
        }

        /// <summary>
        /// Detaches the theme handler added in the constructor. A new delegate for the same
        /// instance method compares equal to the one added, so the removal finds it. It then asks
        /// the browser window to close the editor and clears PpBrowser.IsModifyOpen.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PpBrowser.IsModifyOpen = false;
        }


        /// <summary>
        /// Enter takes the same path as the Apply button. Character 27 is Escape, which takes the
        /// same path as the Close button.
        /// </summary>
        private void ModifySetBrush_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    btnApply_Click(sender, e);
                }
                else if (e.KeyChar == (char)27)
                {
                    btnClose_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        #endregion

        /// <summary>
        /// btnAddEvent is the button captioned Apply.
        /// </summary>
        private void btnAddEvent_Click(object sender, EventArgs e)
        {
            btnApply_Click(sender, e);
        }

        /// <summary>
        /// btnCancel is captioned Close and does the same as closing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnClose_Click(sender, e);
        }

        /// <summary>
        /// Each change handler from here on only enables Apply. Loading values in
        /// InitializeParameters fires them too, which is why that method disables the button
        /// afterwards.
        /// </summary>
        private void rbX_CheckedChanged(object sender, EventArgs e)
        {
            btnAddEvent.Enabled = true;
        }

        private void rbY_CheckedChanged(object sender, EventArgs e)
        {
            btnAddEvent.Enabled = true;
        }

        private void rbZ_CheckedChanged(object sender, EventArgs e)
        {
            btnAddEvent.Enabled = true;
        }

        private void numBrushNumber_ValueChanged(object sender, EventArgs e)
        {
            btnAddEvent.Enabled = true;
        }

        /// <summary>
        /// A click on the offset box enables Apply even when the value does not change.
        /// </summary>
        private void numericUpDown1_Click(object sender, EventArgs e)
        {
            btnAddEvent.Enabled = true;
        }

        private void cbApplicatorNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAddEvent.Enabled = true;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAddEvent.Enabled = true;
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            btnAddEvent.Enabled = true;
        }

        /// <summary>
        /// Node being edited, as set by InitializeParameters. It is the same object that
        /// AssignDefaultValues casts into nsbNodeSetBrush.
        /// </summary>
        PaintInstructionNode tnSetBrush;

        private IContainer components;

        /// <summary>
        /// The components container is disposed only on an explicit Dispose, as the disposing flag
        /// tells. The base class then releases the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region OLD GUI Initialize Component of Set Brush

        /// <summary>
        /// Creates the controls and wires every change handler to enable Apply. It fixes values the
        /// rest of the class relies on: the condition list "Disabled", "True", "False"; applicator
        /// items "All Applicators" and "1" to "4"; a brush number range of 0 to 99; and a single
        /// text box in numericUpDown1, read through Constants.INDEX_ZERO. Apply starts disabled,
        /// and Enter and Escape are handled through the panel's KeyPress event.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.lblCondition = new System.Windows.Forms.Label();
            this.numBrushNumber = new System.Windows.Forms.NumericUpDown();
            this.tlpBtn = new TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAddEvent = new System.Windows.Forms.Button();
            gbTr = new GroupBox();
            this.tLPTriggerAxis = new TableLayoutPanel();
            this.rbX = new System.Windows.Forms.RadioButton();
            this.rbZ = new System.Windows.Forms.RadioButton();
            this.rbY = new System.Windows.Forms.RadioButton();
            this.lblLocation = new System.Windows.Forms.Label();
            this.cbApplicatorNumber = new System.Windows.Forms.ComboBox();
            this.lblApplicatorNumber = new System.Windows.Forms.Label();
            this.lblBrushNumber = new System.Windows.Forms.Label();
            this.numericUpDown1 = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBoxArray();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBrushNumber)).BeginInit();
            this.tlpBtn.SuspendLayout();
            this.gbTr.SuspendLayout();
            this.tLPTriggerAxis.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.lblCondition);
            this.panel1.Controls.Add(this.numBrushNumber);
            this.panel1.Controls.Add(this.tlpBtn);
            this.panel1.Controls.Add(this.gbTr);
            this.panel1.Controls.Add(this.lblLocation);
            this.panel1.Controls.Add(this.cbApplicatorNumber);
            this.panel1.Controls.Add(this.lblApplicatorNumber);
            this.panel1.Controls.Add(this.lblBrushNumber);
            this.panel1.Controls.Add(this.numericUpDown1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(186, 304);
            this.panel1.TabIndex = 7;
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Disabled",
            "True",
            "False"});
            this.comboBox1.Location = new System.Drawing.Point(10, 222);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(156, 21);
            this.comboBox1.TabIndex = 22;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // lblCondition
            // 
            this.lblCondition.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblCondition.AutoSize = true;
            this.lblCondition.Location = new System.Drawing.Point(10, 204);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new System.Drawing.Size(51, 13);
            this.lblCondition.TabIndex = 21;
            this.lblCondition.Text = "Condition";
            // 
            // numBrushNumber
            // 
            this.numBrushNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.numBrushNumber.Location = new System.Drawing.Point(10, 132);
            this.numBrushNumber.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numBrushNumber.Name = "numBrushNumber";
            this.numBrushNumber.Size = new System.Drawing.Size(156, 20);
            this.numBrushNumber.TabIndex = 16;
            this.numBrushNumber.ValueChanged += new System.EventHandler(this.numBrushNumber_ValueChanged);
            // 
            // tlpBtn
            // 
            this.tlpBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tlpBtn.ColumnCount = 2;
            this.tlpBtn.ColumnStyles.Add(new ColumnStyle());
            this.tlpBtn.ColumnStyles.Add(new ColumnStyle());
            this.tlpBtn.Controls.Add(this.btnCancel, 1, 0);
            this.tlpBtn.Controls.Add(this.btnAddEvent, 0, 0);
            this.tlpBtn.Location = new System.Drawing.Point(9, 258);
            this.tlpBtn.Name = "tlpBtn";
            this.tlpBtn.RowCount = 1;
            this.tlpBtn.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpBtn.Size = new System.Drawing.Size(167, 32);
            this.tlpBtn.TabIndex = 20;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel.Location = new System.Drawing.Point(84, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAddEvent
            // 
            this.btnAddEvent.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnAddEvent.Enabled = false;
            this.btnAddEvent.Location = new System.Drawing.Point(3, 3);
            this.btnAddEvent.Name = "btnAddEvent";
            this.btnAddEvent.Size = new System.Drawing.Size(75, 23);
            this.btnAddEvent.TabIndex = 8;
            this.btnAddEvent.Text = "Apply";
            this.btnAddEvent.UseVisualStyleBackColor = true;
            this.btnAddEvent.Click += new System.EventHandler(this.btnAddEvent_Click);
            // 
            // gbTr
            // 
            this.gbTr.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gbTr.Controls.Add(this.tLPTriggerAxis);
            this.gbTr.Location = new System.Drawing.Point(9, 14);
            this.gbTr.Name = "gbTr";
            this.gbTr.Size = new System.Drawing.Size(157, 44);
            this.gbTr.TabIndex = 18;
            this.gbTr.TabStop = false;
            this.gbTr.Text = "Trigger Axis";
            // 
            // tLPTriggerAxis
            // 
            this.tLPTriggerAxis.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tLPTriggerAxis.ColumnCount = 3;
            this.tLPTriggerAxis.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tLPTriggerAxis.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tLPTriggerAxis.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tLPTriggerAxis.Controls.Add(this.rbX, 0, 0);
            this.tLPTriggerAxis.Controls.Add(this.rbZ, 2, 0);
            this.tLPTriggerAxis.Controls.Add(this.rbY, 1, 0);
            this.tLPTriggerAxis.Location = new System.Drawing.Point(4, 14);
            this.tLPTriggerAxis.Name = "tLPTriggerAxis";
            this.tLPTriggerAxis.RowCount = 1;
            this.tLPTriggerAxis.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tLPTriggerAxis.Size = new System.Drawing.Size(147, 24);
            this.tLPTriggerAxis.TabIndex = 3;
            // 
            // rbX
            // 
            this.rbX.Anchor = AnchorStyles.Left;
            this.rbX.AutoSize = true;
            this.rbX.Location = new System.Drawing.Point(3, 3);
            this.rbX.Name = "rbX";
            this.rbX.Size = new System.Drawing.Size(32, 17);
            this.rbX.TabIndex = 2;
            this.rbX.TabStop = true;
            this.rbX.Text = "X";
            this.rbX.UseVisualStyleBackColor = true;
            this.rbX.CheckedChanged += new System.EventHandler(this.rbX_CheckedChanged);
            // 
            // rbZ
            // 
            this.rbZ.Anchor = AnchorStyles.Left;
            this.rbZ.AutoSize = true;
            this.rbZ.Location = new System.Drawing.Point(101, 3);
            this.rbZ.Name = "rbZ";
            this.rbZ.Size = new System.Drawing.Size(32, 17);
            this.rbZ.TabIndex = 4;
            this.rbZ.TabStop = true;
            this.rbZ.Text = "Z";
            this.rbZ.UseVisualStyleBackColor = true;
            this.rbZ.CheckedChanged += new System.EventHandler(this.rbZ_CheckedChanged);
            // 
            // rbY
            // 
            this.rbY.Anchor = AnchorStyles.Left;
            this.rbY.AutoSize = true;
            this.rbY.Location = new System.Drawing.Point(52, 3);
            this.rbY.Name = "rbY";
            this.rbY.Size = new System.Drawing.Size(32, 17);
            this.rbY.TabIndex = 3;
            this.rbY.TabStop = true;
            this.rbY.Text = "Y";
            this.rbY.UseVisualStyleBackColor = true;
            this.rbY.CheckedChanged += new System.EventHandler(this.rbY_CheckedChanged);
            // 
            // lblLocation
            // 
            this.lblLocation.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(8, 70);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(60, 13);
            this.lblLocation.TabIndex = 17;
            this.lblLocation.Text = "Offset (mm)";
            // 
            // cbApplicatorNumber
            // 
            this.cbApplicatorNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cbApplicatorNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbApplicatorNumber.FormattingEnabled = true;
            this.cbApplicatorNumber.Items.AddRange(new object[] {
            "All Applicators",
            "1",
            "2",
            "3",
            "4"});
            this.cbApplicatorNumber.Location = new System.Drawing.Point(10, 177);
            this.cbApplicatorNumber.Name = "cbApplicatorNumber";
            this.cbApplicatorNumber.Size = new System.Drawing.Size(156, 21);
            this.cbApplicatorNumber.TabIndex = 19;
            this.cbApplicatorNumber.SelectedIndexChanged += new System.EventHandler(this.cbApplicatorNumber_SelectedIndexChanged);
            // 
            // lblApplicatorNumber
            // 
            this.lblApplicatorNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblApplicatorNumber.AutoSize = true;
            this.lblApplicatorNumber.Location = new System.Drawing.Point(7, 158);
            this.lblApplicatorNumber.Name = "lblApplicatorNumber";
            this.lblApplicatorNumber.Size = new System.Drawing.Size(94, 13);
            this.lblApplicatorNumber.TabIndex = 14;
            this.lblApplicatorNumber.Text = "Applicator Number";
            // 
            // lblBrushNumber
            // 
            this.lblBrushNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblBrushNumber.AutoSize = true;
            this.lblBrushNumber.Location = new System.Drawing.Point(7, 114);
            this.lblBrushNumber.Name = "lblBrushNumber";
            this.lblBrushNumber.Size = new System.Drawing.Size(74, 13);
            this.lblBrushNumber.TabIndex = 13;
            this.lblBrushNumber.Text = "Brush Number";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.numericUpDown1.ErrorProviderControl = null;
            this.numericUpDown1.ExpressionErrorString = "Bad Expression";
            this.numericUpDown1.LabelQuantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
            this.numericUpDown1.LabelText = null;
            this.numericUpDown1.Location = new System.Drawing.Point(10, 75);
            this.numericUpDown1.MaxValueErrorString = "Value exceeds maximum";
            this.numericUpDown1.MinValueErrorString = "Value is below minimum";
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.NumTextBoxes = 1;
            this.numericUpDown1.ReadOnly = false;
            this.numericUpDown1.ShowLabel = true;
            this.numericUpDown1.Size = new System.Drawing.Size(156, 34);
            this.numericUpDown1.TabIndex = 15;
            this.numericUpDown1.VerticalLayout = false;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            this.numericUpDown1.Click += new System.EventHandler(this.numericUpDown1_Click);
            // 
            // ModifySetBrush
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(186, 304);
            this.Controls.Add(this.panel1);
            this.Name = "ModifySetBrush";
            this.Size = new System.Drawing.Size(186, 304);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ModifySetBrush_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBrushNumber)).EndInit();
            this.tlpBtn.ResumeLayout(false);
            this.gbTr.ResumeLayout(false);
            this.tLPTriggerAxis.ResumeLayout(false);
            this.tLPTriggerAxis.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Condition choice, written into the sixth instruction argument when one exists.
        /// </summary>
        private ComboBox comboBox1;
        private Label lblCondition;
        private Panel panel1;
        /// <summary>
        /// Brush number from 0 to 99, written into argument slot 0.
        /// </summary>
        private NumericUpDown numBrushNumber;
        private TableLayoutPanel tlpBtn;
        private Button btnCancel;
        /// <summary>
        /// The Apply button; it is enabled only after a control changes.
        /// </summary>
        private Button btnAddEvent;
        private GroupBox gbTr;
        private TableLayoutPanel tLPTriggerAxis;
        /// <summary>
        /// The selected axis button must agree with the axis letter in the node text, or Apply
        /// rejects the offset.
        /// </summary>
        private RadioButton rbX;
        private RadioButton rbZ;
        private RadioButton rbY;
        private Label lblLocation;
        /// <summary>
        /// Applicator choice, where "All Applicators" stands for -99.
        /// </summary>
        private ComboBox cbApplicatorNumber;
        private Label lblApplicatorNumber;
        private Label lblBrushNumber;
        /// <summary>
        /// Offset in millimetres along the trigger axis, held in a NumericTextBoxArray with one
        /// box.
        /// </summary>
        private NumericTextBoxArray numericUpDown1;

        #region Enums
        /// <summary>
        /// Direction of the path along the trigger axis: POSITIVE when the previous PaintL target
        /// coordinate is below the next one, and NEGATIVE otherwise, including when the two are
        /// equal.
        /// </summary>
        enum DirectionSequence
        {
            POSITIVE,
            NEGATIVE
        };
        #endregion
    }
}
