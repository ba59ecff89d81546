/*
 * Hosts a property-grid editor for one paint stroke, bound to a ModifyPSAttributes object that
 * holds an XYZ shift, speed, zone, tool, the stroke name and approach and depart lengths in
 * millimetres. On construction the editor records the active path procedure inside a short undo
 * step, loads defaults and then reads the real values from the stroke's first PaintL and its first
 * and last SetBrush events. Apply opens one undo step and runs four passes in order: speed, zone
 * and tool onto every PaintL; the XYZ shift onto the stroke's targets and SetBrush events; the
 * tool onto the tree nodes; and the approach and depart moves of the stroke's first and last
 * PaintL targets. Target translations are in metres and node and grid values are in millimetres,
 * so values are multiplied by 1000 or 0.001 wherever they cross between the two. Some passes work
 * on the constructor's node and others on the browser's currently selected node, so both must
 * refer to the same stroke while the editor is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions
{
    /// <summary>
    /// Class that implements the graphic editor for PS
    /// </summary>
    internal class ModifyPaintStroke : SettingEditor
    {
        /// <summary>
        /// Taken from the active project when the control is created; the "as" cast yields null
        /// when that project is not a Station, and every later use of the active task goes through
        /// this field.
        /// </summary>
        Station _stn = Project.ActiveProject as Station;
        /// <summary>
        /// Static, so it is shared by all instances of this editor; ApplyTranslation sets it by
        /// procedure name the first time it meets a SetBrush event after InitializeEdit resets
        /// _bIsFirstMPS.
        /// </summary>
        static RsPathProcedure _path;
        /// <summary>
        /// Holds the tool that ApplyMisc last wrote to a PaintL, which ApplyToolDataToPaintL then
        /// copies onto every PaintL node; it stays empty until ApplyMisc has visited at least one
        /// PaintL.
        /// </summary>
        string _stCurrentAppliedTool = "";
        /// <summary>
        /// The object shown in the property grid, and the only source of the values that Apply
        /// writes into the stroke.
        /// </summary>
        private ModifyPSAttributes _mpsaObj = null;
        /// <summary>
        /// Holds the PaintL node ApplyMisc is working on, and afterwards the last one it visited.
        /// </summary>
        NodePaintL _nplNodePaintL;
        /// <summary>
        /// True until ApplyTranslation has looked up _path once for this editor; InitializeEdit
        /// sets it back to true.
        /// </summary>
        bool _bIsFirstMPS = true;

        /// <summary>
        /// Stroke node given to the constructor; ApplyMisc and ApplyToolDataToPaintL use it, while
        /// ApplyTranslation and ChangeOffsetDistance use PpBrowser.tnSelectedNode instead.
        /// </summary>
        private PaintInstructionNode _tnSelectedPS = null;
        /// <summary>
        /// Holds the name of the undo step opened in btnApply_Click, and is null when no such step
        /// is open, so UndoStepEnd there runs only after a matching UndoStepStart.
        /// </summary>
        public static string undoModifyPSStepName;
        private LgTask lgTask = null;
        /// <summary>
        /// Path procedure that was active when the editor opened; btnApply_Click makes it active
        /// again before changing anything.
        /// </summary>
        private RsPathProcedure activeProc;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PropertyGrid PropertyGridMPS;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.TableLayoutPanel tlpBtn;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// The theme subscription made here is removed in btnClose_Click; removing a newly created
        /// delegate works because delegates with the same target and method compare equal.
        /// </summary>
        internal ModifyPaintStroke(DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask lgTask, PaintInstructionNode seletedNode)
        {
            // When lgTask is null or the node is not a paint stroke, InitializeComponent is never
            // called and the control is left without its grid and buttons.
            InitializeParameters(lgTask, seletedNode);
            this.BackColor = UIHelper.GetRSBackGroundColor();

            UIEnvironment.VisualStyle.ThemeChanged += new System.EventHandler(VisualStyle_ThemeChanged);
        }

        /// <summary>
        /// Only the background colour follows a theme change; the grid line and help colours set in
        /// InitializeEdit keep the values they were given.
        /// </summary>
        private void VisualStyle_ThemeChanged(object sender, System.EventArgs e)
        {
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        #region INIT PARAMETERS
        /// <summary>
        /// The node's Type is read outside the try, so seletedNode must not be null whenever lgTask
        /// is non-null.
        /// </summary>
        private void InitializeParameters(DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask lgTask, PaintInstructionNode seletedNode)
        {
            if (null != lgTask && seletedNode.Type == InstructionType.PaintStroke)
            {
                try
                {
                    this.lgTask = lgTask;
                    // The child controls must exist before InitializeEdit binds the property grid.
                    InitializeComponent();                    
                    this.Title = ResManager.GetString("TW_TITLE_MPAINTSTROKE");
                    // Making the task active is recorded as its own undo step, apart from the step
                    // opened later by Apply.
                    PaintAddin.UndoStepStart("Set as active", false);
                    Helper.SyncValidActiveTask(this.lgTask);
                    // activeProc is set only when a procedure is active; otherwise it stays null.
                    if (null != _stn.ActiveTask.ActivePathProcedure)
                    {
                        this.activeProc = _stn.ActiveTask.ActivePathProcedure;
                    }
                    PaintAddin.UndoStepEnd();
                    InitializeEdit(seletedNode);
                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                }
            }
        }

        /// <summary>
        /// Runs in a fixed order: the stroke node is stored first because DefaultAttributes reads
        /// its Text, defaults are bound to the grid, and AssignDefaultValues then overwrites them
        /// with the stroke's real values when it can.
        /// </summary>
        private void InitializeEdit(PaintInstructionNode seletedNode)
        {
            try
            {
                _bIsFirstMPS = true;
                _tnSelectedPS = seletedNode;
                _mpsaObj = new ModifyPSAttributes();
                DefaultAttributes();
                PropertyGridMPS.SelectedObject = _mpsaObj;
                AssignDefaultValues(_tnSelectedPS);
                PropertyGridMPS.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                // Grid line and help colours take the theme's splitter colour once, here.
                PropertyGridMPS.LineColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.DockPanelSplitter);
                PropertyGridMPS.HelpBackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.DockPanelSplitter);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Fills the grid object with a zero shift, speed "v100", zone "z10", tool "tool0", the
        /// stroke's name and zero approach and depart; it also serves as the fallback when the
        /// stroke has no PaintL or no SetBrush.
        /// </summary>
        private void DefaultAttributes()
        {
            try
            {
                // The zero shift is parsed from the string "0" into decimals so it matches the
                // decimal X, Y and Z values used elsewhere.
                string stZero = "0";

                _mpsaObj.AssignAttributes(
                    Convert.ToDecimal(stZero), Convert.ToDecimal(stZero),
                    Convert.ToDecimal(stZero), "v100",
                    "z10", "tool0", _tnSelectedPS.Text, Convert.ToDouble(0), Convert.ToDouble(0));
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Fills the attributes from the first PaintL and the SetBrush events of the Paint Stroke.
        /// </summary>
        /// <param name="paintstrokeNode"></param>
        private void AssignDefaultValues(PaintInstructionNode paintstrokeNode)
        {
            // NullPaintLException is thrown below only after defaults are restored, and the empty
            // catch swallows it, so a stroke without PaintL or SetBrush nodes shows defaults and
            // logs nothing.
            try
            {
                if (paintstrokeNode != null)
                {
                    // Get the first and last nodePaintL in the Paint Stroke Node
                    NodePaintL nplFirstPaintL, nplLastPaintL;
                    nplFirstPaintL = Helper.GetFirstPaintNodeInPaintStroke(paintstrokeNode);
                    nplLastPaintL = Helper.GetLastPaintNodeInPaintStroke(paintstrokeNode);

                    NodeSetBrush nsbFirstSetBrush, nsbLastSetBrush;
                    nsbFirstSetBrush = Helper.GetFirstSetBrushNodeInPaintStroke(paintstrokeNode);
                    nsbLastSetBrush = Helper.GetLastSetBrushNodeInPaintStroke(paintstrokeNode);

                    string stZero = "0";

                    // check if nodes are available
                    if (nplFirstPaintL != null && nplLastPaintL != null)
                    {
                        if (nsbFirstSetBrush != null && nsbLastSetBrush != null)
                        {
                            // When the first and last SetBrush nodes have the same text, as with a
                            // single event, nothing is assigned and the grid keeps the defaults
                            // loaded earlier.
                            if (nsbFirstSetBrush.Text != nsbLastSetBrush.Text)
                            {
                                // Find the Approach length
                                RsInstruction rsiFirstPaintL = Helper.GetRsInstruction((PaintInstructionNode)nplFirstPaintL);
                                // The cast to RsMoveInstruction throws when the first PaintL does
                                // not resolve to a move instruction; the general catch logs it.
                                RsTarget rstFirstPaintL = Helper.GetTargetFromInstruction((RsMoveInstruction)rsiFirstPaintL);
                                Vector3 viFirstPaintL = rstFirstPaintL.Transform.Matrix.Translation;

                                // Find the Depart length
                                RsInstruction rsiLastPaintL = Helper.GetRsInstruction((PaintInstructionNode)nplLastPaintL);
                                RsTarget rstLastPaintL = Helper.GetTargetFromInstruction((RsMoveInstruction)rsiLastPaintL);
                                Vector3 viLastPaintL = rstLastPaintL.Transform.Matrix.Translation;

                                // Find the first SetBrush event position vector
                                RsActionInstruction raiFirstSetBrush = nsbFirstSetBrush.RsInstruction;
                                RsInstruction rsiPrevFirstSetBrush = Helper.GetPrevPaintLInstruction(raiFirstSetBrush);
                                RsInstruction rsiNextFirstSetBrush = Helper.GetNextPaintLInstruction(raiFirstSetBrush);
                                RsTarget rtPrevFirstSetBrush = Helper.GetTargetFromInstruction(rsiPrevFirstSetBrush as RsMoveInstruction);
                                RsTarget rtNextFirstSetBrush = Helper.GetTargetFromInstruction(rsiNextFirstSetBrush as RsMoveInstruction);
                                Vector3 viPrevFirstSetBrush = rtPrevFirstSetBrush.Transform.Matrix.Translation;
                                Vector3 viNextFirstSetBrush = rtNextFirstSetBrush.Transform.Matrix.Translation;
                                // The event's position is worked out by the node from the targets
                                // of the PaintL instructions just before and just after it.
                                Vector3 viFirstSetBrushPosition = nsbFirstSetBrush.GetPosition(viPrevFirstSetBrush, viNextFirstSetBrush);

                                // Find the Second Last SetBrush Position vector
                                RsActionInstruction raiLastSetBrush = nsbLastSetBrush.RsInstruction;
                                RsInstruction rsiPrevLastSetBrush = Helper.GetPrevPaintLInstruction(raiLastSetBrush);
                                RsInstruction rsiNextLastSetBrush = Helper.GetNextPaintLInstruction(raiLastSetBrush);
                                RsTarget rtPrevLastSetBrush = Helper.GetTargetFromInstruction(rsiPrevLastSetBrush as RsMoveInstruction);
                                RsTarget rtNextLastSetBrush = Helper.GetTargetFromInstruction(rsiNextLastSetBrush as RsMoveInstruction);
                                Vector3 viPrevLastSetBrush = rtPrevLastSetBrush.Transform.Matrix.Translation;
                                Vector3 viNextLastSetBrush = rtNextLastSetBrush.Transform.Matrix.Translation;
                                Vector3 viLastSetBrushPosition = nsbLastSetBrush.GetPosition(viPrevLastSetBrush, viNextLastSetBrush);

                                double ApproachLength = 0;
                                double DepartLength = 0;

                                // A stroke whose first and last PaintL targets share one position
                                // keeps both lengths at zero.
                                if (viFirstPaintL != viLastPaintL)
                                {
                                    // Approach is the distance from the PaintL before the first
                                    // event to that event, and depart the distance from the PaintL
                                    // after the last event to that event, both in metres.
                                    ApproachLength = viPrevFirstSetBrush.Distance(viFirstSetBrushPosition);
                                    DepartLength = viNextLastSetBrush.Distance(viLastSetBrushPosition);
                                }

                                // Lengths go to the grid in whole millimetres, for example 0.0504
                                // m times 1000 is 50.4, which rounds to 50; speed, zone and tool
                                // come from the first PaintL node.
                                _mpsaObj.AssignAttributes(
                                    Convert.ToDecimal(stZero), Convert.ToDecimal(stZero),
                                    Convert.ToDecimal(stZero), nplFirstPaintL.Speed,
                                    nplFirstPaintL.Zone, nplFirstPaintL.Tool, _tnSelectedPS.Text,
                                    System.Math.Round((ApproachLength * 1000), 0), System.Math.Round((DepartLength * 1000), 0));
                            }
                        }
                        else
                        {
                            // Defaults are restored before the throw so the grid never shows
                            // values that are only half filled in.
                            DefaultAttributes();
                            throw (new NullPaintLException("SetBrush Instruction is not present in PaintStroke"));
                        }
                    }
                    else
                    {
                        DefaultAttributes();
                        throw (new NullPaintLException("PaintL Instruction is not present in PaintStroke"));
                    }
                }
            }
            catch (NullPaintLException) { }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Returns an empty list for a stroke with fewer than two child nodes, otherwise exactly
        /// two entries: approach at index 0 and depart at index 1, in metres, measured the same way
        /// as in AssignDefaultValues.
        /// </summary>
        private List<double> GetApproachDistance(PaintInstructionNode _currentPaintStroke)
        {
            List<double> listapproachDistance = new List<double>();
            if (_currentPaintStroke.Nodes.Count >= 2)
            {
                NodeSetBrush nsbFirstSetBrush, nsbLastSetBrush;
                nsbFirstSetBrush = Helper.GetFirstSetBrushNodeInPaintStroke(_currentPaintStroke);
                nsbLastSetBrush = Helper.GetLastSetBrushNodeInPaintStroke(_currentPaintStroke);

                // Both SetBrush nodes must exist; a null one throws here, and the exception
                // reaches the caller's catch.
                RsActionInstruction raiFirstSetBrush = nsbFirstSetBrush.RsInstruction;
                RsInstruction rsiPrevFirstSetBrush = Helper.GetPrevPaintLInstruction(raiFirstSetBrush);
                RsInstruction rsiNextFirstSetBrush = Helper.GetNextPaintLInstruction(raiFirstSetBrush);
                RsTarget rtPrevFirstSetBrush = Helper.GetTargetFromInstruction(rsiPrevFirstSetBrush as RsMoveInstruction);
                RsTarget rtNextFirstSetBrush = Helper.GetTargetFromInstruction(rsiNextFirstSetBrush as RsMoveInstruction);

                Vector3 Prev = rtPrevFirstSetBrush.Transform.Matrix.Translation;
                Vector3 Next = rtNextFirstSetBrush.Transform.Matrix.Translation;
                Vector3 first = nsbFirstSetBrush.GetPosition(Prev, Next);

                RsActionInstruction raiLastSetBrush = nsbLastSetBrush.RsInstruction;
                RsInstruction rsiPrevLastSetBrush = Helper.GetPrevPaintLInstruction(raiLastSetBrush);
                RsInstruction rsiNextLastSetBrush = Helper.GetNextPaintLInstruction(raiLastSetBrush);
                RsTarget rtPrevLastSetBrush = Helper.GetTargetFromInstruction(rsiPrevLastSetBrush as RsMoveInstruction);
                RsTarget rtNextLastSetBrush = Helper.GetTargetFromInstruction(rsiNextLastSetBrush as RsMoveInstruction);

                Vector3 NextLast = rtNextLastSetBrush.Transform.Matrix.Translation;
                Vector3 prevLast = rtPrevLastSetBrush.Transform.Matrix.Translation;
                Vector3 last = nsbLastSetBrush.GetPosition(prevLast, NextLast);

                double dFirst = 0;
                double dSecond = 0;
                dFirst = Prev.Distance(first);
                // Distance is symmetric, so measuring from the event to the following PaintL gives
                // the same value as the reverse order used for depart in AssignDefaultValues.
                dSecond = last.Distance(NextLast);

                listapproachDistance.Add(dFirst);
                listapproachDistance.Add(dSecond);
            }
            return listapproachDistance;
        }

        /// <summary>
        /// Called when Finish point got modified. Finding the distance between two point select uising chandling then shifting one pont to another.
        /// </summary>
        /// <param name="_currentPaintStroke"></param>
        public void OnFinishClick(PaintInstructionNode _currentPaintStroke)
        {
            try
            {
                if (_currentPaintStroke.Nodes.Count >= 2)
                {
                    List<double> distance = GetApproachDistance(_currentPaintStroke);

                    NodePaintL nplFirstPaintL, nplLastPaintL;
                    nplFirstPaintL = Helper.GetFirstPaintNodeInPaintStroke(_currentPaintStroke);
                    nplLastPaintL = Helper.GetLastPaintNodeInPaintStroke(_currentPaintStroke);

                    // Node positions are read in millimetres, as RobTargetShifting later writes
                    // them.
                    Vector3 VFirstPaintLPosition = new Vector3(Convert.ToDouble(nplFirstPaintL.XPosition), Convert.ToDouble(nplFirstPaintL.YPosition), Convert.ToDouble(nplFirstPaintL.ZPosition));
                    Vector3 VLastPaintLPosition = new Vector3(Convert.ToDouble(nplLastPaintL.XPosition), Convert.ToDouble(nplLastPaintL.YPosition), Convert.ToDouble(nplLastPaintL.ZPosition));

                    Vector3 First = VFirstPaintLPosition;
                    Vector3 Last = VLastPaintLPosition;
                    // Both offset points are derived from the first and last PaintL positions, the
                    // approach from the first with the grid's approach and the depart from the last
                    // with its depart.
                    Vector3 FirstPaintLApproach = Helper.CalOffsetAxis(VFirstPaintLPosition, VLastPaintLPosition, _mpsaObj.Approach);
                    Vector3 FirstPaintLDepart = Helper.CalOffsetAxis(Last, First, _mpsaObj.Depart);

                    // GetApproachDistance returns either no entries or two, so a non-empty list
                    // makes distance[1] a valid read.
                    if (distance.Count > 0)
                    {
                        // For example, a measured 0.0504 m rounds to 50 mm; with a grid approach
                        // of 80 the first PaintL is moved, and with 50 it is left alone.
                        if (System.Math.Round((distance[0] * 1000), 0) != _mpsaObj.Approach)
                        {
                            RobTargetShifting(nplFirstPaintL, FirstPaintLApproach);
                        }
                        if (System.Math.Round(distance[1] * 1000, 0) != _mpsaObj.Depart)
                        {
                            RobTargetShifting(nplLastPaintL, FirstPaintLDepart);
                        }
                    }
                }
                // Reloads the grid even when the stroke has fewer than two nodes, so the displayed
                // values always come from the stroke after this call.
                AssignDefaultValues(_currentPaintStroke);               
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        // Target Shifting is happend hear
        private void RobTargetShifting(NodePaintL FromPaintL, Vector3 ToPaintL)
        {
            try
            {
                // The node is updated before the target lookup, so it holds the new values even
                // when no target is found.
                FromPaintL.XPosition = Convert.ToDecimal(ToPaintL.x);
                FromPaintL.YPosition = Convert.ToDecimal(ToPaintL.y);
                FromPaintL.ZPosition = Convert.ToDecimal(ToPaintL.z);

                RsTarget rsTarget = Helper.GetTargetFromInstruction(FromPaintL.RsInstruction);

                if (rsTarget != null)
                {
                    Matrix4 mRef=rsTarget.Transform.Matrix;
                    // Millimetres become metres here, for example an XPosition of 250 becomes
                    // 0.25.
                    Vector3 vInstructionPosition = new Vector3(Convert.ToDouble(FromPaintL.XPosition) * 0.001, Convert.ToDouble(FromPaintL.YPosition) * 0.001, Convert.ToDouble(FromPaintL.ZPosition) * 0.001);
                    Matrix4 mInstructionPosition = new Matrix4(vInstructionPosition);
                    // Rebuilding the matrix from the old x, y and z columns and the new t column
                    // changes the position but keeps the orientation.
                    rsTarget.Transform.Matrix = new Matrix4(mRef.x,mRef.y,mRef.z,mInstructionPosition.t);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ManulPaintStroke:RobTargetShifting", ex.Message);
            }
        }

        #region Modify Functionality
        /// <summary>
        /// Changes the Speed, Zone and Tool values to the PaintL Instructions in a  PS.
        /// </summary>
        private void ApplyMisc()
        {
            try
            {
                // Only PaintL children are changed; SetBrush and other child nodes are skipped.
                foreach (TreeNode nodePaintL in _tnSelectedPS.Nodes)
                {
                    if (nodePaintL is NodePaintL)
                    {
                        _nplNodePaintL = (NodePaintL)nodePaintL;

                        _nplNodePaintL.Speed = _mpsaObj.Speed;
                        _nplNodePaintL.Zone = _mpsaObj.Zone;
                        _nplNodePaintL.Tool = _mpsaObj.Tool;
                        // Remembered so that ApplyToolDataToPaintL, which runs after
                        // ApplyTranslation, writes the same tool onto every PaintL node.
                        _stCurrentAppliedTool = _nplNodePaintL.Tool;

                        RsInstruction rsiPaintL = Helper.GetRsInstruction(nodePaintL as PaintInstructionNode);
                        RsInstructionArgument[] riaParaList = rsiPaintL.InstructionArguments.ToArray();
                        // A PaintL that does not resolve to a move instruction throws at the next
                        // line, and the one try around the loop stops the remaining PaintL nodes
                        // from being changed.
                        RsMoveInstruction move = rsiPaintL as RsMoveInstruction;

                        move.GetToolArgument().Value = _nplNodePaintL.Tool;

                        // Speed and zone are written by position, 2 and 4 in the instruction's
                        // argument list, so PaintL instructions must keep those arguments at those
                        // indexes.
                        riaParaList[2].Value = _nplNodePaintL.Speed;

                        riaParaList[4].Value = _nplNodePaintL.Zone;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        // Change the X Y Z translation
        // targets and SetBrush events are always relative to PaintProgram's Workobject, changes are relative to that.
        private void ApplyTranslation()
        {
            // The outer try exists only for the finally below, which clears the shift even when
            // the inner catch has logged an error.
            try
            {

                try
                {
                    /* Find Selected Paint Stroke Relevant MoveInstructions and get it's targets */
                    if (PpBrowser.tnSelectedNode != null && PpBrowser.tnSelectedNode.Type == InstructionType.PaintStroke)
                    {
                        // Targets are found by name: every target in the active task is compared
                        // with each move's ToPoint, so a target used by two moves of the stroke is
                        // shifted once for each of them.
                        List<RsMoveInstruction> moveInstructionsList = Helper.GetAllMoveInstructionsByPaintStroke(PpBrowser.tnSelectedNode);
                        foreach (RsMoveInstruction rsMove in moveInstructionsList)
                        {
                            foreach (RsTarget rsTarget in _stn.ActiveTask.Targets)
                            {
                                string sMoveToName = rsMove.GetToPointArgument().Value;
                                string sTargetName = rsTarget.Name;
                                if (sTargetName == sMoveToName)
                                {
                                    if (!_mpsaObj.X.Equals(""))
                                    {
                                        if (!_mpsaObj.Y.Equals(""))
                                        {
                                            if (!_mpsaObj.Z.Equals(""))
                                            {
                                                Matrix4 mRef = rsTarget.Transform.GlobalMatrix;
                                                // The shift is applied in the global frame, for
                                                // example an X of 10 mm adds 0.01 m to the target's
                                                // global X.
                                                Vector3 vInstructionPosition = new Vector3(rsTarget.Transform.GlobalMatrix.Translation.x + Convert.ToDouble(_mpsaObj.X) * 0.001, rsTarget.Transform.GlobalMatrix.Translation.y + Convert.ToDouble(_mpsaObj.Y) * 0.001, rsTarget.Transform.GlobalMatrix.Translation.z + Convert.ToDouble(_mpsaObj.Z) * 0.001);
                                                Matrix4 mInstructionPosition = new Matrix4(vInstructionPosition);

                                                // Only the translation changes; the x, y and z
                                                // columns keep the target's global orientation.
                                                rsTarget.Transform.GlobalMatrix = new Matrix4(mRef.x, mRef.y, mRef.z, mInstructionPosition.t);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    /* Find Selected Paint Stroke's SetBrush Instructions and get it's event positions */
                    foreach (TreeNode node in PpBrowser.tnSelectedNode.Nodes)
                    {
                        if (node is NodeSetBrush)
                        {
                            NodeSetBrush nsbEvent = (NodeSetBrush)node;

                            // The procedure is looked up once per editor by matching its name with
                            // the text of the event's grandparent node in the tree.
                            if (_bIsFirstMPS)
                            {
                                foreach (RsPathProcedure rsProc in _stn.ActiveTask.PathProcedures)
                                {
                                    if (rsProc.Name == node.Parent.Parent.Text)
                                    {
                                        _path = rsProc;
                                        break;
                                    }
                                }
                                _bIsFirstMPS = false;
                            }

                            if (_path != null)
                            {
                                // Instructions are matched to the event node by UniqueId, so only
                                // the instruction behind this SetBrush node is edited.
                                RsInstruction[] rsInstruction = _path.Instructions.ToArray();

                                foreach (RsInstruction rsiSetBrush in rsInstruction)
                                {
                                    string strUID = rsiSetBrush.UniqueId;
                                    if (strUID == nsbEvent.UID)
                                    {
                                        // The PaintL after the event supplies the work object, so
                                        // an event with no following PaintL is left unshifted.
                                        NodePaintL nNextPaintL = Helper.GetNextPaintNode(nsbEvent);
                                        if (null != nNextPaintL)
                                        {
                                            RsInstruction instPaintL = Helper.GetRsInstruction(nNextPaintL);
                                            RsTarget target = Helper.GetTargetFromInstruction((RsMoveInstruction)instPaintL);
                                            if (null != target)
                                            {
                                                // Event positions are held relative to the work
                                                // object; multiplying by the work-object frame
                                                // brings them into global space before the shift is
                                                // added.
                                                Matrix4 WoFrame = target.WorkObject.ObjectFrame.GlobalMatrix;

                                                Matrix4 mTemp = GetSetBrushEventPosition(nsbEvent);
                                                mTemp = WoFrame * mTemp;

                                                //This solution is used to change position of Set Brush Event when  manually changed the te set brush position.
                                                // while clicking on "apply" button, firstly translation is happening.
                                                // Then, the event position is changing.
                                                Vector3 vInstructionPosition = new Vector3(mTemp.Translation.x + Convert.ToDouble(_mpsaObj.X) * 0.001, mTemp.Translation.y + Convert.ToDouble(_mpsaObj.Y) * 0.001, mTemp.Translation.z + Convert.ToDouble(_mpsaObj.Z) * 0.001);
                                                Matrix4 mInstructionPosition = new Matrix4(vInstructionPosition);
                                                // The event becomes a translation-only matrix; any
                                                // rotation in mTemp is dropped.
                                                mTemp = mInstructionPosition;

                                                WoFrame.InvertRigid();
                                                // For example, with a work-object frame at global
                                                // (1, 0, 0) and an event at (0.2, 0, 0), the global
                                                // point is (1.2, 0, 0), an X shift of 10 mm gives
                                                // 1.21, and the inverse frame brings it back to
                                                // 0.21.
                                                Matrix4 mFinal = WoFrame * mTemp;

                                                nsbEvent.EventPosition = mFinal;
                                                // The fourth space-separated token of the node's
                                                // text names the event's major axis, and only that
                                                // axis is written back to the instruction, using
                                                // argument 1, 2 or 3 for X, Y or Z.
                                                string[] str = nsbEvent.Text.Split(' ');
                                                if (str.Length > 3 && str[3].ToString().StartsWith("X"))
                                                {
                                                    // Metres go back to millimetres and the argument is
                                                    // rounded to two decimals, for example 0.21 m is
                                                    // stored as 210 and written as "210.00".
                                                    nsbEvent.XMajorAxis = ((decimal)(double)mFinal.Translation.x) * 1000;
                                                    rsiSetBrush.InstructionArguments[1].Value = System.Math.Round(nsbEvent.XMajorAxis, 2).ToString();
                                                }
                                                if (str.Length > 3 && str[3].ToString().StartsWith("Y"))
                                                {
                                                    nsbEvent.YMajorAxis = ((decimal)(double)mFinal.Translation.y) * 1000;
                                                    rsiSetBrush.InstructionArguments[2].Value = System.Math.Round(nsbEvent.YMajorAxis, 2).ToString();
                                                }
                                                if (str.Length > 3 && str[3].ToString().StartsWith("Z"))
                                                {
                                                    nsbEvent.ZMajorAxis = ((decimal)(double)mFinal.Translation.z) * 1000;
                                                    rsiSetBrush.InstructionArguments[3].Value = System.Math.Round(nsbEvent.ZMajorAxis, 2).ToString();
                                                }
                                                // Node text is refreshed from the instruction so
                                                // that later parsing of the text sees the new value.
                                                nsbEvent.Text = rsiSetBrush.DisplayName;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                }
            }
            finally
            {
                // Zeroing the shift after every Apply, even a failed one, means a second Apply
                // does not move the stroke a second time.
                _mpsaObj.X = decimal.Parse("0");
                _mpsaObj.Y = decimal.Parse("0");
                _mpsaObj.Z = decimal.Parse("0");
            }
        }
        #endregion

        /// <summary>
        /// Function to write the current applied tool variable to all PaintL instructions in the Paint Stroke.
        /// </summary>
        /// <param name="tnPaintS">The PaintStroke node</param>
        private void ApplyToolDataToPaintL(TreeNode tnPaintS)
        {
            try
            {
                // Find the list of PaintL Node under the PS
                ArrayList altnPaintL = new ArrayList();
                foreach (TreeNode tnPaintL in tnPaintS.Nodes)
                {
                    if (tnPaintL is NodePaintL)
                    {
                        altnPaintL.Add(tnPaintL);
                    }
                }

                // Assign the toola data to all the PaintL.
                NodePaintL nplPaintL;
                foreach (TreeNode tnNode in altnPaintL)
                {
                    nplPaintL = (NodePaintL)tnNode;
                    nplPaintL.Tool = _stCurrentAppliedTool;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        #endregion

        #region SET EVENT EDITOR
        #region UI Element
        /// <summary>
        /// Every change made by one Apply sits in a single undo step; the pass order matters
        /// because ApplyToolDataToPaintL reads the tool ApplyMisc stored and ChangeOffsetDistance
        /// measures from targets and events after ApplyTranslation has moved them.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                var activeProject = Project.ActiveProject;
                // The step name comes from the browser's selection, so a null selection throws
                // here before any undo step is opened.
                undoModifyPSStepName = "Modify PaintStroke : " + PpBrowser.tnSelectedNode.Text.ToString();
                PaintAddin.UndoStepStart(undoModifyPSStepName, false);
                Helper.SyncValidActiveTask(this.lgTask);
                // Makes the procedure recorded when the editor opened active again, so edits go to
                // that procedure even after the user has switched elsewhere.
                if (null != _stn.ActiveTask.ActivePathProcedure && _stn.ActiveTask.ActivePathProcedure != this.activeProc)
                {
                    _stn.ActiveTask.ActivePathProcedure = this.activeProc;
                }
                // The active task's parent name is used as the source of the log messages below.
                string stParentName = _stn.ActiveTask.Parent.Name;
                ApplyMisc();
                ApplyTranslation();
                ApplyToolDataToPaintL(_tnSelectedPS);
                ChangeOffsetDistance();
                // Refreshing shows the zeroed shift and the node values written by the passes
                // above.
                PropertyGridMPS.Refresh();

                // A negative approach or depart logs a warning, since ChangeOffsetDistance moves
                // targets only for positive values; otherwise the change is logged as information.
                if (_mpsaObj.Approach < 0 || _mpsaObj.Depart < 0)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, stParentName, ResManager.GetString("MSG_INVALID_APPDEP_OFFSET"));
                }
                else if (_mpsaObj.Approach >= 0 || _mpsaObj.Depart >= 0)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Information, stParentName, ResManager.GetString("MSG_PS_MODIFIED"));
                }
                
                if (undoModifyPSStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoModifyPSStepName = null;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// function to modify Approach and Depart rob target
        /// </summary>
        private void ChangeOffsetDistance()
        {
            try
            {
                #region Approach offset change
                if (_mpsaObj.Approach.ToString() != "")
                {
                    // The depart change is nested inside this check too, so it needs the same two
                    // values and at least two child nodes.
                    if (_mpsaObj.Depart.ToString() != "" && PpBrowser.tnSelectedNode.Nodes.Count >= 2)
                    {
                        //Changimng the Approach value.
                        TreeNode firstnode = PpBrowser.tnSelectedNode.Nodes[0];
                        if (firstnode is NodePaintL)
                        {
                            NodePaintL nFirstPaintL = firstnode as NodePaintL;
                            if (nFirstPaintL.NextNode != null && nFirstPaintL.NextNode is NodeSetBrush)
                            {
                                NodeSetBrush nextnode = nFirstPaintL.NextNode as NodeSetBrush;
                                // Despite its name, rsiSecondPaintL is the instruction of the
                                // first child, and its target is the one moved; rsiFirstPaintL is
                                // the PaintL instruction that follows it.
                                RsInstruction rsiSecondPaintL = Helper.GetRsInstruction(nFirstPaintL);
                                RsInstruction rsiFirstPaintL = Helper.GetNextPaintLInstruction(rsiSecondPaintL);
                                RsTarget rtSecondPaintL = Helper.GetTargetFromInstruction(rsiSecondPaintL as RsMoveInstruction);
                                Matrix4 m4SecondPaintL = rtSecondPaintL.Transform.Matrix;
                                RsTarget rtFirstPaintL = Helper.GetTargetFromInstruction(rsiFirstPaintL as RsMoveInstruction);
                                Vector3 vFirstPaintL = rtFirstPaintL.Transform.Matrix.Translation;
                                Vector3 vSecondPaintL = rtSecondPaintL.Transform.Matrix.Translation;
                                // The event position is recomputed from the event node, which also
                                // refreshes the node's EventPosition.
                                Vector3 vSetBrush = GetSetBrushEventPosition(nextnode).Translation;
                                // A zero or negative approach leaves the first target where it is.
                                if (_mpsaObj.Approach > 0)
                                {
                                    // The new position is derived from the event position and the
                                    // current target position, with the approach given in metres,
                                    // for example 50 mm becomes 0.05.
                                    Vector3 vSecondPaintLApproachNew = Helper.CalOffsetAxisValue(vSetBrush, vSecondPaintL, _mpsaObj.Approach * 0.001);
                                    Vector3 vSecondPaintLApproach = new Vector3(vSecondPaintLApproachNew.x, vSecondPaintLApproachNew.y, vSecondPaintLApproachNew.z);
                                    Vector4 vInstructionPosition = new Vector4(vSecondPaintLApproach.x, vSecondPaintLApproach.y, vSecondPaintLApproach.z);
                                    Matrix4 mInstructionPosition = new Matrix4(vSecondPaintLApproach);

                                    // The target keeps its rotation columns and takes only the new
                                    // position.
                                    rtSecondPaintL.Transform.Matrix = new Matrix4(m4SecondPaintL.x, m4SecondPaintL.y, m4SecondPaintL.z, vInstructionPosition);
                                    // The node is given the target's new position in millimetres,
                                    // for example 0.25 m becomes 250.
                                    nFirstPaintL.XPosition = Convert.ToDecimal(rtSecondPaintL.Transform.X * 1000);
                                    nFirstPaintL.YPosition = Convert.ToDecimal(rtSecondPaintL.Transform.Y * 1000);
                                    nFirstPaintL.ZPosition = Convert.ToDecimal(rtSecondPaintL.Transform.Z * 1000);
                                }
                            }
                        }
                        #endregion //End //Approach offset change

                        #region Depart offset change
                        //Changimng the Depart value.
                        TreeNode lastnode = PpBrowser.tnSelectedNode.Nodes[PpBrowser.tnSelectedNode.Nodes.Count - 1];
                        // With two or more children the first and last nodes are different
                        // objects, so this block handles only the last child.
                        if (lastnode != firstnode)
                        {
                            if (lastnode is NodePaintL && lastnode.PrevNode != null && lastnode.PrevNode is NodeSetBrush)
                            {
                                NodePaintL nFirstPaintL = lastnode as NodePaintL;
                                NodeSetBrush prevnode = lastnode.PrevNode as NodeSetBrush;
                                RsInstruction rsiSecondPaintL = Helper.GetRsInstruction(nFirstPaintL);
                                // Here rtFirstPaintL is the target of the last node and is the one
                                // moved, while rtSecondPaintL, the target of the PaintL before it,
                                // only has to be non-null for the move to happen.
                                RsInstruction rsiFirstPaintL = Helper.GetPrevPaintLInstruction(rsiSecondPaintL);
                                RsTarget rtFirstPaintL = Helper.GetTargetFromInstruction(rsiSecondPaintL as RsMoveInstruction);
                                RsTarget rtSecondPaintL = Helper.GetTargetFromInstruction(rsiFirstPaintL as RsMoveInstruction);
                                if (rtSecondPaintL != null)
                                {
                                    Vector3 vSetBrush = GetSetBrushEventPosition(prevnode).Translation;
                                    Vector3 vFirstPositionL = rtFirstPaintL.Transform.Matrix.Translation;
                                    Matrix4 m4FirstPaintL = rtFirstPaintL.Transform.Matrix;
                                    // A zero or negative depart leaves the last target where it
                                    // is.
                                    if (_mpsaObj.Depart > 0)
                                    {
                                        Vector3 vFirstPaintLDepart33 = Helper.CalOffsetAxisValue(vSetBrush, vFirstPositionL, _mpsaObj.Depart * 0.001);
                                        Vector3 vFirstPaintLDepart = new Vector3(vFirstPaintLDepart33.x, vFirstPaintLDepart33.y, vFirstPaintLDepart33.z);
                                        Vector4 vInstructionPosition = new Vector4(vFirstPaintLDepart.x, vFirstPaintLDepart.y, vFirstPaintLDepart.z);
                                        rtFirstPaintL.Transform.Matrix = new Matrix4(m4FirstPaintL.x, m4FirstPaintL.y, m4FirstPaintL.z, vInstructionPosition);
                                        nFirstPaintL.XPosition = Convert.ToDecimal(rtFirstPaintL.Transform.X * 1000);
                                        nFirstPaintL.YPosition = Convert.ToDecimal(rtFirstPaintL.Transform.Y * 1000);
                                        nFirstPaintL.ZPosition = Convert.ToDecimal(rtFirstPaintL.Transform.Z * 1000);
                                    }
                                }

                            }
                        }
                        #endregion //End Depart offset change
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        #endregion

        #region SetBrush Event Calculation
        /// <summary>
        /// Rebuilds an event's position from the targets of the PaintL instructions around it and
        /// the millimetre value the node holds for its major axis, stores the result on the node as
        /// a translation-only matrix and returns it; after an error the node's stored position is
        /// returned as it was.
        /// </summary>
        private Matrix4 GetSetBrushEventPosition(NodeSetBrush nsbNode)
        {
            try
            {
                RsActionInstruction raiFirstSetBrush = nsbNode.RsInstruction;
                RsInstruction rsiPre = Helper.GetPrevPaintLInstruction(raiFirstSetBrush);
                RsInstruction rsiNext = Helper.GetNextPaintLInstruction(raiFirstSetBrush);
                RsTarget rtPre = Helper.GetTargetFromInstruction(rsiPre as RsMoveInstruction);
                RsTarget rtNext = Helper.GetTargetFromInstruction(rsiNext as RsMoveInstruction);

                Vector3 vNext = new Vector3(rtNext.Transform.X, rtNext.Transform.Y, rtNext.Transform.Z);
                Vector3 vPrev = new Vector3(rtPre.Transform.X, rtPre.Transform.Y, rtPre.Transform.Z);

                // The major axis defaults to X and is replaced by the part of the fourth text
                // token before its first colon, for example "Y" from a token starting "Y:".
                string strmajor = "X";

                string[] strEventDetail = nsbNode.Text.Split(' ');
                if (strEventDetail.Length > 3)
                {
                    string str = strEventDetail[3].ToString();
                    string[] aix = str.Split(':');
                    strmajor = aix[0].ToString();
                }

                string strEvent = strEventDetail[1].ToString();
                if (strmajor == "X")
                {
                    double xVal = Convert.ToDouble(nsbNode.XMajorAxis) * 0.001;

                    // The slope comes from the event's major coordinate in metres and the
                    // following and preceding targets' coordinates on that axis, and
                    // GetEventPosition uses it as the fraction used to blend the two targets on
                    // the other axes.
                    double slope = Helper.CalculateSlope(Convert.ToDouble(nsbNode.XMajorAxis) * 0.001, Convert.ToDouble(rtNext.Transform.X), rtPre.Transform.X);
                    // The following target is passed as currentVector and the preceding one as
                    // nextVector, so the blending starts at the following target.
                    Vector3 vTemp = GetEventPosition(vNext, vPrev, xVal, slope, strmajor);
                    // The major coordinate is set to the node's stored value, for example an
                    // XMajorAxis of 250 gives x = 0.25.
                    vTemp.x = Convert.ToDouble(nsbNode.XMajorAxis) * 0.001;
                    Matrix4 mTemp = new Matrix4(vTemp);
                    // The event's position is cached on the node; an axis other than X, Y or Z
                    // leaves the stored position unchanged.
                    nsbNode.EventPosition = mTemp;
                }
                else if (strmajor == "Y")
                {
                    double yVal = Convert.ToDouble(nsbNode.YMajorAxis) * 0.001;

                    double slope = Helper.CalculateSlope(Convert.ToDouble(nsbNode.YMajorAxis) * 0.001, Convert.ToDouble(rtNext.Transform.Y), rtPre.Transform.Y);
                    Vector3 vTemp = GetEventPosition(vNext, vPrev, yVal, slope, strmajor);

                    vTemp.y = Convert.ToDouble(nsbNode.YMajorAxis) * 0.001;
                    Matrix4 mTemp = new Matrix4(vTemp);
                    nsbNode.EventPosition = mTemp;
                }
                else if (strmajor == "Z")
                {
                    double zVal = Convert.ToDouble(nsbNode.ZMajorAxis) * 0.001;
                    double slope = Helper.CalculateSlope(Convert.ToDouble(nsbNode.ZMajorAxis) * 0.001, Convert.ToDouble(rtNext.Transform.Z), rtPre.Transform.Z);
                    Vector3 vTemp = GetEventPosition(vNext, vPrev, zVal, slope, strmajor);
                    vTemp.z = Convert.ToDouble(nsbNode.ZMajorAxis) * 0.001;
                    Matrix4 mTemp = new Matrix4(vTemp);
                    nsbNode.EventPosition = mTemp;
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and the method still returns the node's stored EventPosition,
                // so callers always get a matrix back.
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("Modify Paintstroke"), "GetSetBrushEventPosition : " + ex.Message);
            }
            return nsbNode.EventPosition;
        }

        /// <summary>
        /// Fixes the major axis at axisPosition and blends the two vectors on the other axes, for
        /// example with slope 0.25, currentVector.y = 0 and nextVector.y = 0.4, y becomes 0.1; an
        /// axis other than X, Y or Z returns a newly constructed Vector3.
        /// </summary>
        private Vector3 GetEventPosition(Vector3 currentVector, Vector3 nextVector, double axisPosition, double slope, string axis)
        {
            Vector3 eventPostion = new Vector3();
            if (axis == "X")
            {
                double yAxis = currentVector.y + slope * (nextVector.y - currentVector.y);
                double zAxis = currentVector.z + slope * (nextVector.z - currentVector.z);
                Vector3 vresult = new Vector3(axisPosition, yAxis, zAxis);
                eventPostion = vresult;
            }
            else if (axis == "Y")
            {
                double xAxis = currentVector.x + slope * (nextVector.x - currentVector.x);
                double zAxis = currentVector.z + slope * (nextVector.z - currentVector.z);
                Vector3 vresult = new Vector3(xAxis, axisPosition, zAxis);
                eventPostion = vresult;
            }
            else if (axis == "Z")
            {
                double xAxis = currentVector.x + slope * (nextVector.x - currentVector.x);
                double yAxis = currentVector.y + slope * (nextVector.y - currentVector.y);
                Vector3 vresult = new Vector3(xAxis, yAxis, axisPosition);
                eventPostion = vresult;
            }
            return eventPostion;
        }
        #endregion

        /// <summary>
        /// Removes the theme subscription made in the constructor, closes the editor and clears the
        /// browser's flag that an edit is open.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {            
            UIEnvironment.VisualStyle.ThemeChanged -= new System.EventHandler(VisualStyle_ThemeChanged);
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PpBrowser.IsModifyOpen = false;
        }

        /// <summary>
        /// Selecting the X, Y or Z row clears that shift to zero, so the row shows 0 and Apply uses
        /// only what is typed after the row is selected.
        /// </summary>
        private void PropertyGridMPS_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            try
            {
                if (e.NewSelection.Label.Equals("X"))
                {
                    _mpsaObj.X = decimal.Parse("0");
                    PropertyGridMPS.Refresh();

                }
                if (e.NewSelection.Label.Equals("Y"))
                {
                    _mpsaObj.Y = decimal.Parse("0");
                    PropertyGridMPS.Refresh();
                }
                if (e.NewSelection.Label.Equals("Z"))
                {
                    _mpsaObj.Z = decimal.Parse("0");
                    PropertyGridMPS.Refresh();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Enter runs the same code as the Apply button, and Escape closes the editor.
        /// </summary>
        private void ModifyPaintStroke_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == (char)(Keys.Enter))
                {
                    btnApply_Click(sender, e);
                }
                else if (e.KeyChar == (char)(Keys.Escape))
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
        /// Releases designer components when disposing, then hands over to the base editor's
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a categorized property grid with no toolbar or help pane, above Apply
        /// and Close buttons in a two-column table, all inside a panel that fills the control; it
        /// also wires the grid, button and key-press events, with layout suspended until every
        /// control has been added.
        /// </summary>
        private void InitializeComponent()
        {
            this.PropertyGridMPS = new System.Windows.Forms.PropertyGrid();
            this.btnApply = new System.Windows.Forms.Button();
            this.tlpBtn = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tlpBtn.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PropertyGridMPS
            // 
            this.PropertyGridMPS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PropertyGridMPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PropertyGridMPS.HelpVisible = false;
            this.PropertyGridMPS.Location = new System.Drawing.Point(7, 7);
            this.PropertyGridMPS.Name = "PropertyGridMPS";
            this.PropertyGridMPS.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.PropertyGridMPS.Size = new System.Drawing.Size(154, 225);
            this.PropertyGridMPS.TabIndex = 0;
            this.PropertyGridMPS.ToolbarVisible = false;
            this.PropertyGridMPS.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.PropertyGridMPS_SelectedGridItemChanged);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnApply.Location = new System.Drawing.Point(3, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // tlpBtn
            // 
            this.tlpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpBtn.ColumnCount = 2;
            this.tlpBtn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBtn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBtn.Controls.Add(this.btnClose, 1, 0);
            this.tlpBtn.Controls.Add(this.btnApply, 0, 0);
            this.tlpBtn.Location = new System.Drawing.Point(7, 238);
            this.tlpBtn.Name = "tlpBtn";
            this.tlpBtn.RowCount = 1;
            this.tlpBtn.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBtn.Size = new System.Drawing.Size(158, 28);
            this.tlpBtn.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClose.Location = new System.Drawing.Point(84, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PropertyGridMPS);
            this.panel1.Controls.Add(this.tlpBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(169, 269);
            this.panel1.TabIndex = 4;
            // 
            // ModifyPaintStroke
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(131, 269);
            this.Name = "ModifyPaintStroke";
            this.Size = new System.Drawing.Size(169, 269);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ModifyPaintStroke_KeyPress);
            this.tlpBtn.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
