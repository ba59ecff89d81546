/*
 * Inserts a new linear paint move into a path procedure, right after the paint move the user
 * selected, and adds a matching node to the browser tree. The main constructor stores the task and
 * the selected node, then InitializeEdit makes the owning procedure active, proposes a free target
 * name and fills the work object and tool lists. It also uses GetPaintStroke to read the stroke
 * settings back from the selected node and to collect the brush events that follow it. A 3D pick
 * (GraphicPicker_GraphicPick_ViaPoint) or typed millimetre values fill _pickedValue and
 * _pickedObject and enable Create. button2_Click then builds the target, places the move and its
 * browser node, and deletes the collected brush events through DeleteIndicatorObjects, all inside
 * one undo step. The pick-handler subscription and the red marker in PaintAddin.graphic are shared
 * state, and Create, Close and DisposeEvent must release them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;

using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu
{
    /// <summary>
    /// Hosted as a setting editor in the browser's properties pane, which every exit path closes
    /// through ClosePropertiesSettingEditor.
    /// </summary>
    public class InsertPaintL : SettingEditor
    {
        /// <summary>
        /// Builds only the controls; none of the task, node or procedure fields are set, so the
        /// insert logic depends on the four-argument constructor.
        /// </summary>
        public InsertPaintL()
        {
            InitializeComponent();
        }

        #region Global decelrations
        /// <summary>
        /// Captured from the active project when the dialog is built; button2_Click uses this
        /// field, while most other methods read a local of the same name at call time.
        /// </summary>
        Station station = Project.ActiveProject as Station;
        /// <summary>
        /// Tool name written into the new move: the tool recorded on the selected node, or the
        /// first tool list entry when that entry is empty.
        /// </summary>
        string _tool = String.Empty;
        /// <summary>
        /// Template string copied from the selected node's attributes; the new browser node is
        /// built with the literal "PaintDefaultTemplate" instead.
        /// </summary>
        string _templateName = string.Empty;
        decimal _positionX;
        decimal _positionY;
        decimal _positionZ;
        /// <summary>
        /// Display text of the selected tree node; the tree is searched for this text again in
        /// GetPaintStroke and InsertPaintTarget.
        /// </summary>
        string _paintStrokeValue;
        RsTarget[] _targets;
        RsRobTarget _robTarget;
        RsWorkObject _wobj;
        RsToolData _tobj;
        /// <summary>
        /// Picked or typed position in metres, wrapped in a matrix; button2_Click reads its
        /// translation and, without a picked face, its rotation as the base frame.
        /// </summary>
        Matrix4 _pickedValue;
        string _speedData = string.Empty;
        string _zoneData = string.Empty;
        string _robTargetName = string.Empty;
        /// <summary>
        /// Brush number for the new move; starts at 1 and is replaced by the selected node's
        /// PaintBrushNumber when stroke attributes are found.
        /// </summary>
        int _brushNumber = 1;
        RsPathProcedure _myPath;
        LgTask _currentTask;
        /// <summary>
        /// Procedure made active in InitializeEdit; button2_Click switches back to it if another
        /// procedure became active while the dialog was open.
        /// </summary>
        RsPathProcedure activeProc;
        RsTask _myTask;
        /// <summary>
        /// Object under the last 3D pick; any typed position resets it to null, which makes
        /// button2_Click use the typed orientation instead of the picked face's geometry.
        /// </summary>
        ProjectObject _pickedObject;
        TreeNode _currentNode;
        bool _isConveyorPresent;
        /// <summary>
        /// True while the pick handler is subscribed; the Enter handlers subscribe only when it is
        /// false, and every handler that detaches the pick clears it.
        /// </summary>
        bool _isGraphicPickerActive;
        /// <summary>
        /// Nodes that follow the selected move up to the next paint move, filled by GetPaintStroke
        /// and deleted by button2_Click after the insert.
        /// </summary>
        ArrayList _actionInstList = new ArrayList();
        /// <summary>
        /// Browser node list loaded on first use by DeleteIndicatorObjects and then kept for the
        /// dialog's lifetime, so later deletions look up neighbours in that first snapshot.
        /// </summary>
        private List<PaintInstructionNode> _arrPpRefrence = new List<PaintInstructionNode>();
        #endregion

        #region Controls
        private IContainer components;
        private Button btnPaintL;
        private ComboBox cbWorkObject;
        private Label lblTargetName;
        private Button btnClose;
        private TextBox txtTargetName;
        private Panel pnlAddInstruction;
        private Label lblOrienation;
        private Label lblPosition;
        private TableLayoutPanel tblPanelPosition;
        private NumericUpDown numPosX;
        private NumericUpDown numPosY;
        private NumericUpDown numPosZ;
        private TextBox txtPaintStroke;
        private Label lblPaintStroke;
        private Label lblWorkObject;
        private TableLayoutPanel tblPanelOrientation;
        private NumericUpDown numOrientationX;
        private NumericUpDown numOrientationY;
        private NumericUpDown numOrienationZ;
        private TableLayoutPanel tblButtons;
        private ErrorProvider errorProvider1;
        private ComboBox cbToolObject;
        private Label label1;
        private ErrorProvider errorProvider2;
        private ErrorProvider errorProvider3;
        #endregion

        /// <summary>
        /// The order matters: the task, node and node text must be stored before InitializeEdit,
        /// because it casts _currentNode and searches the tree with _paintStrokeValue.
        /// </summary>
        public InsertPaintL(LgTask lgTask, PpSettingCtrl.SettingCtrl settingCtrl, string selectedNode, TreeNode selectedTreeNode)
            : base(settingCtrl)
        {
            InitializeComponent();
            _paintStrokeValue = selectedNode;
            _currentTask = lgTask;
            _currentNode = selectedTreeNode;
            InitializeEdit();
            // Gives the X position field focus first; the Enter handlers of the position fields
            // are what switch the 3D view into picking mode.
            numPosX.Select();
            BackColor = UIHelper.GetRSBackGroundColor();
            // Keeps the background in step with the application theme while the dialog is open.
            UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
        }

        private void VisualStyle_ThemeChanged(object sender, EventArgs e) { BackColor = UIHelper.GetRSBackGroundColor(); }
        #region Properties
        /// <summary>
        /// PositionX, PositionY and PositionZ hold the new target's position in millimetres after
        /// rounding. button2_Click sets them just before InsertPaintTarget passes them into the new
        /// NodePaintL.
        /// </summary>
        public decimal PositionX
        {
            get { return _positionX; }
            set { _positionX = value; }
        }
        public decimal PositionY
        {
            get { return _positionY; }
            set { _positionY = value; }
        }
        public decimal PositionZ
        {
            get { return _positionZ; }
            set { _positionZ = value; }
        }
        /// <summary>
        /// The title is looked up through ResManager under the key "Insert PaintL".
        /// </summary>
        public override string Title
        {
            get { return ResManager.GetString("Insert PaintL"); }
        }
        #endregion

        /// <summary>
        /// Releases the pick mode and the marker, but only while picking is active. The marker is
        /// removed only when its Tag is "AddInstruction", so a shared graphic owned by another tool
        /// stays. The handler is detached and the flag cleared whenever picking is active.
        /// </summary>
        public void DisposeEvent()
        {
            if (_isGraphicPickerActive)
            {
                Station station = Project.ActiveProject as Station;
                if (PaintAddin.graphic != null && PaintAddin.graphic.Tag != null)
                {
                    if (PaintAddin.graphic.Tag.ToString() == "AddInstruction")
                    {
                        station.TemporaryGraphics.Remove(PaintAddin.graphic);
                        // Clearing the Tag marks the shared graphic as no longer belonging to this
                        // dialog, so later Tag checks here skip it.
                        PaintAddin.graphic.Tag = null;
                    }
                }
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                _isGraphicPickerActive = false;
            }
        }
        #region ADD INSTRUCTION EVENTS

        /// <summary>
        /// This method initializes values from RAPID
        /// </summary>
        private void InitializeEdit()
        {
            // Runs once from the constructor. It activates the procedure, names the target, fills
            // both lists, applies the selected node's stroke attributes and resolves the matching
            // declarations into _wobj and _tobj. Any exception is logged, and the dialog opens
            // with whatever was filled in before it.
            try
            {
                Station station = Project.ActiveProject as Station;
                Cursor.Current = Cursors.Default;
                NodePaintL nodePl = (NodePaintL)_currentNode;
                // The selected move sits two levels below its procedure node (move, then stroke,
                // then procedure); the cast throws if the tree is shaped differently.
                NodeProcedure nP = (NodeProcedure)_currentNode.Parent.Parent;
                RsPathProcedure p = Helper.GetRsPathProcedure(nP);
                if (p != null)
                {
                    try
                    {
                        // Activation gets its own undo step, and the catch also ends it, so start
                        // and end stay paired even when activation fails.
                        PaintAddin.UndoStepStart("Set as active", false);
                        Helper.SyncValidActiveTask(_currentTask);
                        station.ActiveTask.ActivePathProcedure = Helper.GetRsPathProcedure(nP);
                        // The procedure stored here is the one button2_Click restores before
                        // inserting.
                        if (this.station.ActiveTask.ActivePathProcedure != null)
                        {
                            activeProc = this.station.ActiveTask.ActivePathProcedure;
                        }
                        Helper.HightlightActiveProcedure();
                        PaintAddin.UndoStepEnd();
                    }
                    catch
                    {
                        PaintAddin.UndoStepEnd();
                    }
                }
                // Read from the station whether or not the lookup above succeeded, so it is
                // whichever procedure is active at this point.
                _myPath = station.ActiveTask.ActivePathProcedure;
                // Asks the task for a name from "Paint" and "_" that is not yet used in the
                // procedure's module; the box showing it is disabled, so this name becomes the new
                // target's name.
                _robTargetName = _currentTask.GetValidRapidNameInModuleScope(_myPath.ModuleName, "Paint", "_", 10);
                txtTargetName.Text = _robTargetName;

                //workobj
                cbWorkObject.Items.Add("wobj0");
                cbToolObject.Items.Add("tool0");
                foreach (RsDataDeclaration data in station.ActiveTask.DataDeclarations)
                {
                    if (data is RsWorkObject && data.Name.ToLower() != "wobj0")
                    {
                        cbWorkObject.Items.Add(data.Name);

                    }
                    if (data is RsToolData && data.Name.ToLower() != "tool0")
                    {
                        cbToolObject.Items.Add(data.Name);
                    }
                }

                //Set Paint Stroke details based on comments in Rapid
                string paintStrokeUid = GetPaintStroke(_paintStrokeValue);

                if (paintStrokeUid.Contains(";"))
                {
                    string[] strStrokeNameAttribute = paintStrokeUid.Split(';');
                    if (strStrokeNameAttribute.Length > 2)
                    {
                        txtPaintStroke.Text = strStrokeNameAttribute[0].ToString();
                        // Setting Text on a drop-down list selects the matching item, which also
                        // runs the SelectedIndexChanged handler; a work object that is not in the
                        // list falls back to wobj0 at index 0.
                        if (cbWorkObject.Items.Contains(strStrokeNameAttribute[1].ToString()))
                        {
                            cbWorkObject.Text = strStrokeNameAttribute[1].ToString();
                        }
                        else
                        {
                            cbWorkObject.SelectedIndex = 0;
                        }
                        if (strStrokeNameAttribute[2].ToString() == "")
                        {
                            cbToolObject.SelectedIndex = 0;
                            _tool = cbToolObject.Text;
                        }
                        else
                        {
                            cbToolObject.Text = strStrokeNameAttribute[2].ToString();
                            _tool = strStrokeNameAttribute[2].ToString();
                        }
                        _templateName = strStrokeNameAttribute[3].ToString();
                        _speedData = strStrokeNameAttribute[4].ToString();
                        _zoneData = strStrokeNameAttribute[5].ToString();
                        _brushNumber = Convert.ToInt32(strStrokeNameAttribute[6].ToString());
                    }
                }

                // Resolves the declarations named by the final list texts; if no declaration
                // carries that name, the field stays null and button2_Click falls back to wobj0 or
                // tool0.
                foreach (RsDataDeclaration d in station.ActiveTask.DataDeclarations)
                {
                    if (d is RsWorkObject)
                    {
                        if (((RsWorkObject)d).Name == cbWorkObject.Text)
                        {
                            _wobj = (RsWorkObject)d;
                        }
                    }
                    if (d is RsToolData)
                    {
                        if (((RsToolData)d).Name == cbToolObject.Text)
                        {
                            _tobj = (RsToolData)d;
                        }
                    }
                }
                // The controller is taken as the active task's parent; the flag stays false when
                // FindConveyorOption returns false.
                if (Helper.FindConveyorOption(station.ActiveTask.Parent as RsIrc5Controller))
                {
                    _isConveyorPresent = true;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Searches the browser tree below the controller's task node, four levels deep, for a node
        /// whose text equals the given text and whose parent's text equals the selected node's
        /// parent's text. Brush event nodes are skipped. On the first match it collects the
        /// following events and returns that node's attributes joined by ';'. It returns an empty
        /// string when nothing matches or an error is logged.
        /// </summary>
        string GetPaintStroke(string paintStrokeValue)
        {
            string paintStrokeName = string.Empty;
            try
            {
                Control ctrl = ((Window)PaintAddin.BrowserToolWindow).Control;
                Control tabCtrl = ctrl.Controls[0];
                TreeNode taskNode = Helper.GetTaskNode((_currentTask.Task.Parent as RsIrc5Controller).Name);
                foreach (TreeNode ctrlnode in taskNode.Nodes)
                {
                    foreach (TreeNode prog in ctrlnode.Nodes)
                    {
                        foreach (TreeNode procNode in prog.Nodes)
                        {
                            //Get Destinations UID,WorkObject and Tool Number
                            foreach (TreeNode chldNd in procNode.Nodes)
                            {
                                if (chldNd is NodeSetBrush)
                                    continue;
                                // Matching the text and the parent stroke name together tells
                                // apart two moves with the same text in different strokes; a
                                // second match under a stroke of the same name is never reached.
                                if ((chldNd.Text == paintStrokeValue) && (_currentNode.Parent.Text == procNode.Text))
                                {
                                    _actionInstList = GetAllAssociatedActionIntructions(chldNd);
                                    paintStrokeName = chldNd.Parent.Text;
                                    NodePaintL nodeli = (NodePaintL)chldNd;
                                    // The field order here is the order InitializeEdit reads back
                                    // by index, so both places must change together.
                                    paintStrokeName = chldNd.Parent.Text + ";" + nodeli.WorkObject + ";" + nodeli.Tool + ";" + nodeli.StringPaintDefaultXml + ";" + nodeli.Speed + ";" + nodeli.Zone + ";" + nodeli.PaintBrushNumber;
                                    return paintStrokeName;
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
            return paintStrokeName;
        }

        /// <summary>
        /// This method adds a new instruction with sync to rapid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void button2_Click(object sender, EventArgs e)
        {
            // Runs for Create and for Return in any field. Inside one undo step it adds a
            // robtarget and a target next to the selected instruction, computes the frame,
            // converts it into the work object's frame and rounds it. It then adds the browser
            // node and the move, and deletes the brush events that followed the original move.
            // Exceptions are logged and the finally block always ends the undo step.
            string undoStepName = "Add Instruction";
            try
            {
                if (undoStepName != null)
                {
                    PaintAddin.UndoStepStart(undoStepName, false);
                }
                Helper.SyncValidActiveTask(_currentTask);
                string hintMessage = (_currentTask.Task.Parent).ToString();
                // Another procedure may have become active while the dialog was open; the move
                // must go into the procedure found in InitializeEdit.
                if (station.ActiveTask.ActivePathProcedure != null && station.ActiveTask.ActivePathProcedure != activeProc)
                {
                    station.ActiveTask.ActivePathProcedure = activeProc;
                }

                _targets = station.ActiveTask.Targets.ToArray();
                _myTask = station.ActiveTask;

                // The robtarget is local to the module of the procedure, and it takes the name
                // proposed in InitializeEdit from the disabled name box.
                _robTarget = new RsRobTarget();
                _robTarget.Name = txtTargetName.Text;
                _robTarget.Local = true;
                if (_myPath != null)
                {
                    _robTarget.ModuleName = _myPath.ModuleName;
                    // Create starts disabled and is enabled only by a pick or a typed value.
                    // Before that, this block is skipped, but the picker is still detached and the
                    // editor is still closed below.
                    if (_robTarget != null && btnPaintL.Enabled == true)
                    {
                        ArrayList duplicates = new ArrayList();
                        // The robtarget declaration goes into the task before the target that
                        // refers to it.
                        station.ActiveTask.DataDeclarations.Add(_robTarget);
                        //for paint stroke
                        Guid newGuid = Guid.NewGuid();
                        // This GUID string becomes the UID of the new browser node.
                        string uid = newGuid.ToString();

                        //no need to check for work components
                        if (_wobj == null)
                        {
                            foreach (RsDataDeclaration d in _myTask.DataDeclarations)
                            {
                                if (d is RsWorkObject)
                                {
                                    if (((RsWorkObject)d).Name == "wobj0")
                                    {
                                        _wobj = (RsWorkObject)d;
                                        cbWorkObject.Text = "wobj0";
                                    }
                                }
                            }
                        }
                        //no need to check for tool
                        if (_tobj == null)
                        {
                            foreach (RsDataDeclaration d in _myTask.DataDeclarations)
                            {
                                if (d is RsToolData)
                                {
                                    if (((RsToolData)d).Name == "tool0")
                                    {
                                        _tobj = (RsToolData)d;
                                        cbToolObject.Text = "tool0";
                                    }
                                }
                            }
                        }

                        RsTarget temp = new RsTarget(_wobj, _robTarget);
                        NodePaintL nodepl = (NodePaintL)_currentNode;
                        RsInstruction ins = Helper.GetRsInstruction(nodepl);
                        // The new target is added relative to the target of the selected
                        // instruction, so it sits next to the original move's target.
                        var destination = Helper.GetTargetFromInstruction(ins);

                        temp.RobTarget.ModuleName = _myPath.ModuleName;//same module as that of the procedure
                        string proc = _myPath.ModuleName;
                        station.ActiveTask.Targets.Add(temp, destination);
                        temp.Name = _robTarget.Name; // this is needed because target adds a fresh name with increment
                        foreach (RsDataDeclaration d in _myTask.DataDeclarations)
                        {
                            if (d is RsWorkObject)
                            {
                                if (((RsWorkObject)d).Name == cbWorkObject.Text)
                                {
                                    _wobj = (RsWorkObject)d;
                                }
                            }
                        }
                        //tool
                        foreach (RsDataDeclaration d in _myTask.DataDeclarations)
                        {
                            if (d is RsToolData)
                            {
                                if (((RsToolData)d).Name == cbToolObject.Text)
                                {
                                    _tobj = (RsToolData)d;
                                }
                            }
                        }

                        // Inverted, this frame maps world coordinates into the target's work
                        // object frame at the multiplication below. For a work object at world (1,
                        // 0, 0) m with no rotation, a picked point at (1.2, 0, 0) m becomes (0.2,
                        // 0, 0) m relative to it.
                        Matrix4 parentGlobalWobj = temp.WorkObject.ObjectFrame.GlobalMatrix;
                        Matrix4 clickCoordinates = _pickedValue;
                        parentGlobalWobj.InvertRigid();

                        // External axis values are copied from the task so that the new target
                        // carries them.
                        _robTarget.SetExternalAxes(Helper.GetExternalAxisValues(_myTask), true);

                        Vector3 axisTan = new Vector3(0, 0, 0);
                        Matrix4 target = new Matrix4();
                        Face pickedFace = null;
                        Matrix4 m = new Matrix4();
                        // With a picked face, the orientation comes from the surface and the typed
                        // orientation is ignored. Without one, the typed position keeps the typed
                        // angles.
                        if (_pickedObject != null)
                        {
                            pickedFace = (Face)_pickedObject;

                            Vector3 normal = new Vector3(0, 0, 0);
                            Vector3 tmp = new Vector3(0, 0, 0);
                            Vector3 pt = new Vector3(clickCoordinates.Translation.x, clickCoordinates.Translation.y, clickCoordinates.Translation.z);
                            pickedFace.GetNormalToSurface(pt, ref normal, ref tmp);

                            // Negating the surface normal makes the target's y-axis point into the
                            // surface.
                            normal = normal.Multiply(-1);  //y-axis
                            normal.Normalize();

                            //FIX for Copy/Paste workObject issue
                            if (pickedFace.Loops.Count > 0)
                            {
                                Edge edge = pickedFace.Loops[0].Coedges[0].Edge;
                                Vector3 dirToEdge = edge.GetTangent(pt.TransformPoint(Matrix4.Identity, edge.Body.Transform.GlobalMatrix));
                                dirToEdge = dirToEdge.TransformVector(edge.Body.Transform.GlobalMatrix, Matrix4.Identity);
                                dirToEdge.Normalize();

                                Vector3 xaxis = dirToEdge;
                                Vector3 yaxis = normal;
                                Vector3 zaxis = xaxis.Cross(yaxis);
                                zaxis.Normalize();
                                xaxis.Normalize();
                                yaxis.Normalize();
                                m = new Matrix4(zaxis, xaxis, yaxis, pt);
                                _robTarget.Frame.Matrix = m;

                                target = m;
                            }
                            else
                            {
                                _robTarget.Frame.Matrix = clickCoordinates;
                                _robTarget.Frame.RY = Globals.DegToRad(180);
                                _robTarget.Frame.RZ = Globals.DegToRad(180);
                                _robTarget.Frame.RX = _robTarget.Frame.RX + Globals.DegToRad(Convert.ToDouble(numOrientationX.Value));
                                _robTarget.Frame.RY = _robTarget.Frame.RY + Globals.DegToRad(Convert.ToDouble(numOrientationY.Value));
                                _robTarget.Frame.RZ = _robTarget.Frame.RZ + Globals.DegToRad(Convert.ToDouble(numOrienationZ.Value));
                                target = _robTarget.Frame.Matrix;
                            }
                        }
                        else
                        {
                            // The base orientation is RY 180 degrees and RZ 180 degrees, and each
                            // typed angle is added in radians. With X = 10 and the others 0, RX
                            // grows by about 0.1745 rad while RY and RZ stay at pi.
                            _robTarget.Frame.Matrix = clickCoordinates;
                            _robTarget.Frame.RY = Globals.DegToRad(180);
                            _robTarget.Frame.RZ = Globals.DegToRad(180);
                            _robTarget.Frame.RX = _robTarget.Frame.RX + Globals.DegToRad(Convert.ToDouble(numOrientationX.Value));
                            _robTarget.Frame.RY = _robTarget.Frame.RY + Globals.DegToRad(Convert.ToDouble(numOrientationY.Value));
                            _robTarget.Frame.RZ = _robTarget.Frame.RZ + Globals.DegToRad(Convert.ToDouble(numOrienationZ.Value));
                            target = _robTarget.Frame.Matrix;
                        }

                        // The target frame is stored relative to its work object, not in world
                        // coordinates.
                        _robTarget.Frame.Matrix = parentGlobalWobj * target;

                        // Round off RobTarget matrix to specified resolution
                        Matrix4 newMatrix = Helper.RoundTargetPositionAndOrienation(_robTarget);
                        _robTarget.Frame.Matrix = newMatrix;
                        //Setting position for converting to mm
                        PositionX = Convert.ToDecimal(_robTarget.Frame.Matrix.Translation.x * 1000);
                        PositionY = Convert.ToDecimal(_robTarget.Frame.Matrix.Translation.y * 1000);
                        PositionZ = Convert.ToDecimal(_robTarget.Frame.Matrix.Translation.z * 1000);
                        station.ActiveTask.ActivePathProcedure = _myPath;
                        //Insert the target in the browser
                        NodePaintL nli = InsertPaintTarget(_myPath, _paintStrokeValue, temp, cbWorkObject.Text, uid);
                        //Insert rapid instruction with target and new WorkObject in Rapid
                        // inserting Move Instruction in Procedure
                        RsMoveInstruction ins1 = new RsMoveInstruction(station.ActiveTask, "ProcessDefinitions_Paint_0", "Paint", MotionType.Linear, cbWorkObject.Text, _robTarget.Name, _tool);
                        ins1.Attributes.Add("BrushNumber", _brushNumber.ToString());
                        RsInstructionArgument[] c = ins1.InstructionArguments.ToArray();
                        string target1 = _robTarget.Name;
                        c[2].Value = _speedData;
                        c[4].Value = _zoneData;
                        c[5].Value = _tool;
                        c[6].Value = cbWorkObject.Text;
                        // The new move is placed relative to the selected instruction ins, the one
                        // behind the node the dialog was opened from.
                        _myPath.Instructions.Add(ins1, ins);
                        if (nli != null)
                        {
                            nli.RsInstruction = ins1;
                            nli.Text = ins1.DisplayName;
                        }

                        // The value of the first argument is used only in the log line below.
                        String globalString = c[0].Value;
                        // Sets the procedure as the task's entry point and marks the task for
                        // simulation and as visible.
                        _myTask.EntryPoint = _myPath.Name;
                        _myTask.Simulate = true;
                        _myTask.Visible = true;
                        // The brush events that followed the original move are deleted from the
                        // program and the browser, with a warning for each one telling the user to
                        // create it again. They are then removed from _actionInstList, which
                        // leaves the list empty.
                        if (_actionInstList.Count > 0)
                        {
                            foreach (TreeNode actionNode in _actionInstList)
                            {
                                DeleteIndicatorObjects(actionNode as PaintInstructionNode);
                                duplicates.Add(actionNode);
                                Logger.AddMessage(new LogMessage("Add Instruction : Deleting " + actionNode.Text + ",Create the event again", LogMessageSeverity.Warning));

                            }
                        }
                        if (duplicates.Count > 0)
                        {
                            foreach (TreeNode removeNode in duplicates)
                            {
                                if (_actionInstList.Contains(removeNode))
                                    _actionInstList.Remove(removeNode);
                            }

                        }
                        PaintAddin.OutputLog(LogMessageSeverity.Information, hintMessage, "PaintL " + globalString + " inserted");
                    }
                    // After a create, picking stops and this dialog's marker is removed from the
                    // view.
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                    if (PaintAddin.graphic != null && PaintAddin.graphic.Tag != null && PaintAddin.graphic.Tag.ToString() == "AddInstruction")
                    {
                        station.TemporaryGraphics.Remove(PaintAddin.graphic);
                        PaintAddin.graphic.Tag = null;
                    }
                }
                else
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, hintMessage, "Path is not active");
                }
                // Reached on both the create path and the inactive-path warning; an exception
                // skips it and leaves the editor open.
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                // Setting the name to null makes sure this block ends the undo step only once.
                if (undoStepName != null)
                {
                    undoStepName = null;
                    PaintAddin.UndoStepEnd();
                }
            }
        }

        private void DeleteIndicatorObjects(PaintInstructionNode nodeToDelete)
        {
            // Removes one brush event: it removes the instruction whose UniqueId equals the node's
            // UID from the procedure, records the node for restoring, and removes it from the
            // browser. The cast and the walk five parents up run before the try, so a non-brush
            // node or a shallower tree throws to the caller's handler.
            Station station = Project.ActiveProject as Station;
            NodeSetBrush ns = (NodeSetBrush)nodeToDelete;
            TreeNode currentProgram = nodeToDelete.Parent.Parent.Parent.Parent.Parent;
            TreeNode previousNode = new TreeNode();
            string uid = ns.UID;

            try
            {
                // An undo step is started for each delete-step name that PpBrowser currently
                // holds.
                if (ToolWindows.PpBrowser.undoDeleteEventStepName != null)
                {
                    PaintAddin.UndoStepStart(ToolWindows.PpBrowser.undoDeleteEventStepName, true);
                }
                if (ToolWindows.PpBrowser.undoDeleteInstructionStepName != null)
                {
                    PaintAddin.UndoStepStart(ToolWindows.PpBrowser.undoDeleteInstructionStepName, true);
                }
                if (ToolWindows.PpBrowser.undoDeletePaintStrokeStepName != null)
                {
                    PaintAddin.UndoStepStart(ToolWindows.PpBrowser.undoDeletePaintStrokeStepName, true);
                }
                if (ToolWindows.PpBrowser.undoDeleteProcedureStepName != null)
                {
                    PaintAddin.UndoStepStart(ToolWindows.PpBrowser.undoDeleteProcedureStepName, true);
                }
                if (ToolWindows.PpBrowser.undoDeleteProgramStepName != null)
                {
                    PaintAddin.UndoStepStart(ToolWindows.PpBrowser.undoDeleteProgramStepName, true);
                }

                foreach (RsPathProcedure procedure in station.ActiveTask.PathProcedures)
                {
                    // The event sits two levels below its procedure node, so the procedure is
                    // matched by that node's text and made active before its instructions are
                    // searched.
                    if (nodeToDelete.Parent.Parent.Text == procedure.Name)
                    {
                        station.ActiveTask.ActivePathProcedure = procedure;

                        //deletes from PaintStroke in Rapid
                        foreach (TreeNode node in nodeToDelete.Parent.Nodes)
                        {
                            if (node is NodeSetBrush)
                            {

                                NodeSetBrush nsb = (NodeSetBrush)node;
                                if (ns.UID == nsb.UID)
                                {
                                    // The instruction list is copied to an array because an
                                    // instruction is removed while looping; the loop stops after
                                    // the first instruction with a matching UID.
                                    RsInstruction[] instToDelete = procedure.Instructions.ToArray();
                                    foreach (RsInstruction inst in instToDelete)
                                    {
                                        string rsUid = inst.UniqueId;
                                        if (rsUid == uid)
                                        {
                                            station.ActiveTask.ActivePathProcedure.Instructions.Remove(inst);
                                            break;
                                        }

                                    }

                                }
                            }
                        }
                    }
                }
                //deletes from Browser
                //deletes from gloabl variable also
                if (!PaintAddin.PpDeletedObj.Contains((((NodeSetBrush)nodeToDelete).UID)))
                {
                    if (_arrPpRefrence.Count == 0)
                    {
                        _arrPpRefrence = DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.GetBrowserNodes();
                    }
                    var currentRefNode = Helper.FindPreviousNode(_arrPpRefrence,
                        nodeToDelete);
                    var previousRefNode = Helper.FindPreviousNode(_arrPpRefrence,
                        currentRefNode);

                    PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData((((NodeSetBrush)nodeToDelete).UID), nodeToDelete, nodeToDelete.Parent, nodeToDelete.Parent.Parent,
                        nodeToDelete.Parent.Parent.Parent, previousRefNode, (((NodeSetBrush)nodeToDelete).AssociatedEventObject), nodeToDelete.Parent.Parent.Parent.Parent.Parent));
                }
                // The browser node is removed even when its UID was already recorded.
                nodeToDelete.Remove();
            }
            catch (Exception ex)
            {
                // A failure is logged as an error with the node's text, and the caller's loop goes
                // on with the next event.
                Logger.AddMessage(new LogMessage("Delete Event Failed :- " + nodeToDelete.Text.ToString() + " cannot be deleted : " + ex.ToString(), LogMessageSeverity.Error));
            }

        }

        /// <summary>
        /// This method renders the picked coordinates on the screen for confirmation of picked position
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GraphicPicker_GraphicPick_ViaPoint(object sender, GraphicPickEventArgs e)
        {
            // Shows the picked point in millimetres, so 0.1234 m becomes 123.4. Setting the fields
            // fires their ValueChanged handlers, which rebuild _pickedValue from the field values
            // and clear _pickedObject. The lines after them therefore restore the exact pick and
            // the face. A coordinate beyond the field range of plus or minus one billion makes the
            // setter throw, and the error is logged.
            try
            {

                Station station = Project.ActiveProject as Station;
                numPosX.Value = Convert.ToDecimal(e.PickedPosition.x * 1000);
                numPosY.Value = Convert.ToDecimal(e.PickedPosition.y * 1000);
                numPosZ.Value = Convert.ToDecimal(e.PickedPosition.z * 1000);
                _pickedValue = new Matrix4(e.PickedPosition);
                _pickedObject = e.PickedObject;
                btnPaintL.Enabled = true;
                // Only one marker from this dialog is kept: the old one is removed before a new
                // red one is drawn and tagged "AddInstruction".
                if (PaintAddin.graphic != null && PaintAddin.graphic.Tag != null && PaintAddin.graphic.Tag.ToString() == "AddInstruction")
                {
                    station.TemporaryGraphics.Remove(PaintAddin.graphic);
                    PaintAddin.graphic.Tag = null;
                }
                PaintAddin.graphic = station.TemporaryGraphics.DrawMarker(e.PickedPosition, 10, 5, true, Color.Red);
                PaintAddin.graphic.Tag = "AddInstruction";
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }

        /// <summary>
        /// This method returns all Action Instructions associated with PaintStrokes
        /// </summary>        
        /// <param name="tnNode"></param>
        /// <returns></returns>
        ArrayList GetAllAssociatedActionIntructions(TreeNode tnNode)
        {
            // Collects the siblings that follow the node, but only when the first of them is a
            // brush event. It stops before the next paint move or at the end of the list. With
            // siblings P1, B1, B2, P2, starting at P1 gives [B1, B2]; P1, P2 gives an empty list;
            // and P1, B1 gives [B1]. Siblings of other types after the first brush event are
            // collected as well.
            ArrayList tnCollection = new ArrayList();
            try
            {
                if (tnNode.NextNode == null)
                {
                    tnCollection.Clear();
                    return tnCollection;
                }
                tnCollection.Clear();
                if (tnNode.NextNode is NodeSetBrush)
                {
                    while (!(tnNode.NextNode is NodePaintL))
                    {
                        tnNode = tnNode.NextNode;
                        tnCollection.Add(tnNode);
                        if (tnNode.NextNode == null)
                            return tnCollection;
                    }
                }
                return tnCollection;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return tnCollection;
            }
        }

        /// <summary>
        /// Fills the ComboBox
        /// </summary>
        private void FillComboBox()
        {
            // Refills the work object list with the texts of the non-brush children of every node,
            // three levels below the root program node, whose text equals the selected node's
            // text.
            try
            {
                cbWorkObject.Items.Clear();
                TreeNode nodeCell = PaintAddin.pPBrowserRootProgramNode;
                foreach (TreeNode nodeProgram in nodeCell.Nodes)
                {
                    foreach (TreeNode nodeMP in nodeProgram.Nodes)
                    {
                        foreach (TreeNode current_nodeVP in nodeMP.Nodes)
                        {
                            if (current_nodeVP.Text == _paintStrokeValue)
                            {
                                foreach (TreeNode nodeLinearEvent in current_nodeVP.Nodes)
                                {
                                    if (nodeLinearEvent is NodeSetBrush)
                                        continue;
                                    cbWorkObject.Items.Add(nodeLinearEvent.Text);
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


        /// <summary>
        /// Inserts target in browser
        /// </summary>
        /// <param name="procedure"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private NodePaintL InsertPaintTarget(RsPathProcedure procedure, string currentNode, RsTarget target, string workObject, string uID)
        {
            // Finds the module by the procedure's module name, then the procedure by name. In each
            // stroke it finds the child whose text matches and whose stroke text equals the
            // selected node's parent text, and inserts the new node right after it. If the match
            // is at index 3, the new node goes to index 4 and later siblings such as brush events
            // move down one. It returns null when nothing matches or on error.
            NodePaintL nodepl = null;
            try
            {
                Control ctrl = ((Window)PaintAddin.BrowserToolWindow).Control;
                Control tabCtrl = ctrl.Controls[0];
                TreeNode taskNode = Helper.GetTaskNode((_currentTask.Task.Parent as RsIrc5Controller).Name);
                // The foreach casts every child to PaintInstructionNode; a child of another type
                // throws, and the catch returns null.
                foreach (PaintInstructionNode moduleNode in taskNode.Nodes)
                {
                    if (procedure.ModuleName != null && procedure.ModuleName == moduleNode.Text)
                    {
                        foreach (PaintInstructionNode node_mp in moduleNode.Nodes)
                        {
                            if (procedure.Name == node_mp.Text)
                            {
                                foreach (PaintInstructionNode psNode in node_mp.Nodes)
                                {
                                    //Paint
                                    foreach (PaintInstructionNode p_instNode in psNode.Nodes)
                                    {
                                        if (p_instNode.Text == currentNode && (_currentNode.Parent.Text == psNode.Text))
                                        {
                                            nodepl = new NodePaintL(workObject, PositionX, PositionY, PositionZ, "PaintDefaultTemplate", _brushNumber.ToString(), false);
                                            nodepl.Text = target.Name;
                                            nodepl.UID = uID;
                                            nodepl.ImageIndex = 3;
                                            int indexNode = p_instNode.Index;
                                            psNode.Nodes.Insert(indexNode + 1, nodepl);
                                            // This break leaves only the loop over one stroke's
                                            // children; the break after the stroke loop stops the
                                            // procedure search once the named procedure has been
                                            // handled.
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                return nodepl;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        /// <summary>
        /// This method retrives brush value from rapid based on paintStroke selected
        /// </summary>
        /// <param name="programNode"></param>
        /// <param name="paintStroke"></param>
        /// <returns></returns>
        int GetBrushNumberValue(TreeNode programNode, string paintStroke)
        {
            // Searches four levels below the given node for nodes whose text is the stroke name,
            // and reads the first child in each whose text is "BrushNumber:n". For "BrushNumber:3"
            // the result is 3. It returns 0 when nothing is found, and a later matching stroke
            // overwrites an earlier value; a non-numeric value is logged.
            int brushValue = 0;
            try
            {
                foreach (TreeNode Cell in programNode.Nodes)
                {
                    foreach (TreeNode MP in Cell.Nodes)
                    {
                        foreach (TreeNode VPs in MP.Nodes)
                        {
                            foreach (TreeNode VP in VPs.Nodes)
                            {
                                if (VP.Text == paintStroke)
                                {
                                    foreach (TreeNode brushNode in VP.Nodes)
                                    {
                                        string[] brush = brushNode.Text.Split(':');
                                        if (brush[0] == "BrushNumber")
                                        {
                                            brushValue = Convert.ToInt32(brush[1]);
                                            break;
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
            return brushValue;
        }

        /// <summary>
        /// This event fill check for redraw/update of workObject combobox.
        /// It checks for any change in wobject component and refreshes the combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbWorkObject_Click(object sender, EventArgs e)
        {
            // Rebuilds the list on every click so that work objects added since the dialog opened
            // appear, and then selects the task's active work object. It also stops picking, so
            // the next Enter on a position field starts it again.
            try
            {
                Station station = Project.ActiveProject as Station;
                cbWorkObject.Items.Clear();
                cbWorkObject.Items.Add("wobj0");
                foreach (RsDataDeclaration d in station.ActiveTask.DataDeclarations)
                {
                    if (d is RsWorkObject)
                    {
                        if (d.Name.ToLower() != "wobj0")
                        {
                            cbWorkObject.Items.Add(d.Name);
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                _isGraphicPickerActive = false;
                cbWorkObject.SelectedItem = station.ActiveTask.ActiveWorkObject.ToString();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }
        /// <summary>
        /// CLose button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Leaves without inserting anything: it stops picking, removes this dialog's marker
            // and closes the editor.
            try
            {
                Station station = Project.ActiveProject as Station;
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                if (PaintAddin.graphic != null && PaintAddin.graphic.Tag != null && PaintAddin.graphic.Tag.ToString() == "AddInstruction")
                {
                    station.TemporaryGraphics.Remove(PaintAddin.graphic);
                    PaintAddin.graphic.Tag = null;
                }
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// This event changes the workObject value for wobject component and reflects the change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbWorkObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Points _wobj at the declaration named by the new selection; if none has that name,
            // _wobj keeps its earlier value. Picking stops as well.
            try
            {
                Station station = Project.ActiveProject as Station;
                foreach (RsDataDeclaration d in station.ActiveTask.DataDeclarations)
                {
                    if (d is RsWorkObject)
                    {
                        if (((RsWorkObject)d).Name == cbWorkObject.Text)
                        {
                            _wobj = (RsWorkObject)d;
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                _isGraphicPickerActive = false;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }

        /// <summary>
        /// This event picks the values in PositionX numeric UpDown and reflects the change by rendering the picked values onto the screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numPosX_ValueChanged(object sender, EventArgs e)
        {
            // Assigning a field its own value raises no further ValueChanged, so these lines cause
            // no recursion. The typed millimetres become metres, for example 250 becomes 0.25.
            // Clearing _pickedObject makes Create use the typed orientation. The same handler
            // logic serves the Y and Z fields below.
            numPosX.Value = numPosX.Value;
            numPosY.Value = numPosY.Value;
            numPosZ.Value = numPosZ.Value;
            Vector3 vector = new Vector3();
            vector.x = (Convert.ToDouble(numPosX.Value)) * 0.001;
            vector.y = (Convert.ToDouble(numPosY.Value)) * 0.001;
            vector.z = (Convert.ToDouble(numPosZ.Value)) * 0.001;
            _pickedValue = new Matrix4(vector);
            _pickedObject = null;
            btnPaintL.Enabled = true;
        }
        /// <summary>
        /// This event picks the values in PositionY numeric UpDown and reflects the change by rendering the picked values onto the screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numPosY_ValueChanged(object sender, EventArgs e)
        {
            // Same as the X handler: rebuilds the position in metres from all three fields and
            // enables Create.
            numPosX.Value = numPosX.Value;
            numPosY.Value = numPosY.Value;
            numPosZ.Value = numPosZ.Value;
            Vector3 vector = new Vector3();
            vector.x = (Convert.ToDouble(numPosX.Value)) * 0.001;
            vector.y = (Convert.ToDouble(numPosY.Value)) * 0.001;
            vector.z = (Convert.ToDouble(numPosZ.Value)) * 0.001;
            _pickedValue = new Matrix4(vector);
            _pickedObject = null;
            btnPaintL.Enabled = true;
        }
        /// <summary>
        /// This event picks the values in PositionZ numeric UpDown and reflects the change by rendering the picked values onto the screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numPosZ_ValueChanged(object sender, EventArgs e)
        {
            // Same as the X handler, run for a change in the Z field.
            numPosX.Value = numPosX.Value;
            numPosY.Value = numPosY.Value;
            numPosZ.Value = numPosZ.Value;
            Vector3 vector = new Vector3();
            vector.x = (Convert.ToDouble(numPosX.Value)) * 0.001;
            vector.y = (Convert.ToDouble(numPosY.Value)) * 0.001;
            vector.z = (Convert.ToDouble(numPosZ.Value)) * 0.001;
            _pickedValue = new Matrix4(vector);
            _pickedObject = null;
            btnPaintL.Enabled = true;
        }

        private void numOrientationX_ValueChanged(object sender, EventArgs e)
        {
            // Rebuilds the position from the fields and stops picking, so the orientation typed
            // here is used and not a face's orientation. The angle itself is read only by Create.
            // If the text of the field's child control at index 1 is empty, a "Cannot be blank"
            // error is shown.
            numPosX.Value = numPosX.Value;
            numPosY.Value = numPosY.Value;
            numPosZ.Value = numPosZ.Value;
            Vector3 vector = new Vector3();
            vector.x = (Convert.ToDouble(numPosX.Value)) * 0.001;
            vector.y = (Convert.ToDouble(numPosY.Value)) * 0.001;
            vector.z = (Convert.ToDouble(numPosZ.Value)) * 0.001;
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
            _pickedValue = new Matrix4(vector);
            _pickedObject = null;
            btnPaintL.Enabled = true;
            _isGraphicPickerActive = false;
            if (numOrientationX.Controls[1].Text == "")
            {
                errorProvider1.SetError(numOrientationX, "Cannot be blank");
                return;
            }
            else
            {
                errorProvider1.SetError(numOrientationX, "");
            }
        }

        private void numOrientationY_ValueChanged(object sender, EventArgs e)
        {
            // Same as the X orientation handler, with the blank check on the Y orientation field.
            numPosX.Value = numPosX.Value;
            numPosY.Value = numPosY.Value;
            numPosZ.Value = numPosZ.Value;
            Vector3 vector = new Vector3();
            vector.x = (Convert.ToDouble(numPosX.Value)) * 0.001;
            vector.y = (Convert.ToDouble(numPosY.Value)) * 0.001;
            vector.z = (Convert.ToDouble(numPosZ.Value)) * 0.001;
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
            _pickedValue = new Matrix4(vector);
            _pickedObject = null;
            btnPaintL.Enabled = true;
            _isGraphicPickerActive = false;
            if (numOrientationY.Controls[1].Text == "")
            {
                errorProvider1.SetError(numOrientationY, "Cannot be blank");
                return;
            }
            else
            {
                errorProvider1.SetError(numOrientationY, "");
            }
        }

        private void numOrienationZ_ValueChanged(object sender, EventArgs e)
        {
            // Same as the X orientation handler, with the blank check on the Z orientation field.
            numPosX.Value = numPosX.Value;
            numPosY.Value = numPosY.Value;
            numPosZ.Value = numPosZ.Value;
            Vector3 vector = new Vector3();
            vector.x = (Convert.ToDouble(numPosX.Value)) * 0.001;
            vector.y = (Convert.ToDouble(numPosY.Value)) * 0.001;
            vector.z = (Convert.ToDouble(numPosZ.Value)) * 0.001;
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
            _pickedValue = new Matrix4(vector);
            _pickedObject = null;
            btnPaintL.Enabled = true;
            _isGraphicPickerActive = false;
            if (numOrienationZ.Controls[1].Text == "")
            {
                errorProvider1.SetError(numOrienationZ, "Cannot be blank");
                return;
            }
            else
            {
                errorProvider1.SetError(numOrienationZ, "");
            }
        }

        /// <summary>
        /// This method picks the coordinates on the screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numPosX_Enter(object sender, EventArgs e)
        {
            // To Set the cursor of Graphics control as Cross
            if (!_isGraphicPickerActive)
            {
                // Detaching before attaching keeps exactly one subscription even if the handler
                // was left attached. Picking switches to vertex selection when the active graphic
                // control has a picker, and the cursor shows a cross while picking is active.
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);

                if (GraphicControl.ActiveGraphicControl != null && GraphicControl.ActiveGraphicControl.Picker != null)
                {
                    GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Vertex;
                    GraphicControl.ActiveGraphicControl.Picker.SelectionColor = Color.DarkBlue;
                }
                _isGraphicPickerActive = true;
                Cursor.Current = Cursors.Cross;
            }
        }

        private void numPosY_Enter(object sender, EventArgs e)
        {
            // To Set the cursor of Graphics control as Cross
            if (!_isGraphicPickerActive)
            {
                // Same as the X field's Enter handler, except that the selection colour is set
                // through PaintAddin.GetGraphicControl().
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);

                if (GraphicControl.ActiveGraphicControl != null && GraphicControl.ActiveGraphicControl.Picker != null)
                {
                    GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Vertex;
                }
                PaintAddin.GetGraphicControl().Picker.SelectionColor = Color.DarkBlue;
                _isGraphicPickerActive = true;
                Cursor.Current = Cursors.Cross;
            }
        }

        private void numPosZ_Enter(object sender, EventArgs e)
        {
            // To Set the cursor of Graphics control as Cross
            if (!_isGraphicPickerActive)
            {
                // Same as the Y field's Enter handler, run for the Z field.
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);

                if (GraphicControl.ActiveGraphicControl != null && GraphicControl.ActiveGraphicControl.Picker != null)
                {
                    GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Vertex;
                }
                PaintAddin.GetGraphicControl().Picker.SelectionColor = Color.DarkBlue;
                _isGraphicPickerActive = true;
                Cursor.Current = Cursors.Cross;
            }
        }

        private void cbToolObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Points _tobj at the tool declaration named by the selection, keeping the earlier
            // value when none matches, and stops picking.
            try
            {
                Station station = Project.ActiveProject as Station;
                foreach (RsDataDeclaration d in station.ActiveTask.DataDeclarations)
                {
                    if (d is RsToolData)
                    {
                        if (((RsToolData)d).Name == cbToolObject.Text)
                        {
                            _tobj = (RsToolData)d;
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                _isGraphicPickerActive = false;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void cbToolObject_Click(object sender, EventArgs e)
        {
            // Rebuilds the tool list with tool0 first so that newly added tools appear, selects
            // the task's active tool and stops picking.
            try
            {
                Station station = Project.ActiveProject as Station;
                cbToolObject.Items.Clear();
                cbToolObject.Items.Add("tool0");
                foreach (RsDataDeclaration d in station.ActiveTask.DataDeclarations)
                {
                    if (d is RsToolData)
                    {
                        if (d.Name.ToLower() != "tool0")
                        {
                            cbToolObject.Items.Add(d.Name);
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_ViaPoint);
                _isGraphicPickerActive = false;
                cbToolObject.SelectedItem = station.ActiveTask.ActiveTool.ToString();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void AddViaPoint_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Return runs the same handler as Create. While Create is still disabled, nothing is
            // inserted but the editor is still closed. Escape closes the editor.
            if (e.KeyChar == '\r')
            {
                button2_Click(sender, e);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                // ESC
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
        }

        private void numOrientationX_KeyUp(object sender, KeyEventArgs e)
        {
            // Clearing the text in the box does not change Value, so ValueChanged does not fire;
            // KeyUp is where an emptied orientation field is caught.
            if (numOrientationX.Controls[1].Text == "")
            {
                errorProvider1.SetError(numOrientationX, "Cannot be blank");
                return;
            }
            else
            {
                errorProvider1.SetError(numOrientationX, "");
            }
        }

        private void numOrientationY_KeyUp(object sender, KeyEventArgs e)
        {

            // Same blank check as the X orientation field, on every key release in the Y field.
            if (numOrientationY.Controls[1].Text.ToString() == "")
            {
                errorProvider1.SetError(numOrientationY, "Cannot be blank");
                return;
            }
            else
            {
                errorProvider1.SetError(numOrientationY, "");
            }
        }

        private void numOrienationZ_KeyUp(object sender, KeyEventArgs e)
        {
            // Same blank check, with the error icon moved to the top right of the Z field.
            if (numOrienationZ.Controls[1].Text.ToString() == "")
            {
                errorProvider1.SetError(numOrienationZ, "Cannot be blank");
                errorProvider1.SetIconAlignment(numOrienationZ, ErrorIconAlignment.TopRight);
                return;
            }
            else
            {
                errorProvider1.SetError(numOrienationZ, "");
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the three error providers, before the
            // base class disposes the control.
            if (disposing)
                UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires their events. Position fields accept plus or minus one
        /// billion millimetres with two decimals, and orientation fields accept -360 to 360
        /// degrees. Create starts disabled, and the target name and paint stroke boxes are
        /// disabled, so they only display values. Every field, and the dialog itself, routes key
        /// presses to AddViaPoint_KeyPress.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnPaintL = new System.Windows.Forms.Button();
            this.cbWorkObject = new System.Windows.Forms.ComboBox();
            this.lblTargetName = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.txtTargetName = new System.Windows.Forms.TextBox();
            this.pnlAddInstruction = new System.Windows.Forms.Panel();
            this.cbToolObject = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tblButtons = new System.Windows.Forms.TableLayoutPanel();
            this.txtPaintStroke = new System.Windows.Forms.TextBox();
            this.lblPaintStroke = new System.Windows.Forms.Label();
            this.lblWorkObject = new System.Windows.Forms.Label();
            this.tblPanelOrientation = new System.Windows.Forms.TableLayoutPanel();
            this.numOrientationX = new System.Windows.Forms.NumericUpDown();
            this.numOrientationY = new System.Windows.Forms.NumericUpDown();
            this.numOrienationZ = new System.Windows.Forms.NumericUpDown();
            this.lblOrienation = new System.Windows.Forms.Label();
            this.lblPosition = new System.Windows.Forms.Label();
            this.tblPanelPosition = new System.Windows.Forms.TableLayoutPanel();
            this.numPosX = new System.Windows.Forms.NumericUpDown();
            this.numPosY = new System.Windows.Forms.NumericUpDown();
            this.numPosZ = new System.Windows.Forms.NumericUpDown();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider3 = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlAddInstruction.SuspendLayout();
            this.tblButtons.SuspendLayout();
            this.tblPanelOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOrientationX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrientationY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrienationZ)).BeginInit();
            this.tblPanelPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPosX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPosY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPosZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPaintL
            // 
            this.btnPaintL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPaintL.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnPaintL.Enabled = false;
            this.btnPaintL.Location = new System.Drawing.Point(3, 3);
            this.btnPaintL.Name = "btnPaintL";
            this.btnPaintL.Size = new System.Drawing.Size(75, 23);
            this.btnPaintL.TabIndex = 10;
            this.btnPaintL.Text = "Create";
            this.btnPaintL.UseVisualStyleBackColor = true;
            this.btnPaintL.Click += new System.EventHandler(this.button2_Click);
            this.btnPaintL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            // 
            // cbWorkObject
            // 
            this.cbWorkObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWorkObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkObject.FormattingEnabled = true;
            this.cbWorkObject.Location = new System.Drawing.Point(6, 216);
            this.cbWorkObject.Name = "cbWorkObject";
            this.cbWorkObject.Size = new System.Drawing.Size(182, 21);
            this.cbWorkObject.TabIndex = 8;
            this.cbWorkObject.SelectedIndexChanged += new System.EventHandler(this.cbWorkObject_SelectedIndexChanged);
            this.cbWorkObject.Click += new System.EventHandler(this.cbWorkObject_Click);
            this.cbWorkObject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            // 
            // lblTargetName
            // 
            this.lblTargetName.AutoSize = true;
            this.lblTargetName.Location = new System.Drawing.Point(3, 7);
            this.lblTargetName.Name = "lblTargetName";
            this.lblTargetName.Size = new System.Drawing.Size(69, 13);
            this.lblTargetName.TabIndex = 84;
            this.lblTargetName.Text = "Target Name";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClose.Location = new System.Drawing.Point(84, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtTargetName
            // 
            this.txtTargetName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTargetName.Enabled = false;
            this.txtTargetName.Location = new System.Drawing.Point(6, 26);
            this.txtTargetName.Name = "txtTargetName";
            this.txtTargetName.Size = new System.Drawing.Size(182, 20);
            this.txtTargetName.TabIndex = 1;
            this.txtTargetName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            // 
            // pnlAddInstruction
            // 
            this.pnlAddInstruction.Controls.Add(this.cbToolObject);
            this.pnlAddInstruction.Controls.Add(this.label1);
            this.pnlAddInstruction.Controls.Add(this.tblButtons);
            this.pnlAddInstruction.Controls.Add(this.txtPaintStroke);
            this.pnlAddInstruction.Controls.Add(this.lblPaintStroke);
            this.pnlAddInstruction.Controls.Add(this.lblWorkObject);
            this.pnlAddInstruction.Controls.Add(this.tblPanelOrientation);
            this.pnlAddInstruction.Controls.Add(this.lblOrienation);
            this.pnlAddInstruction.Controls.Add(this.lblPosition);
            this.pnlAddInstruction.Controls.Add(this.tblPanelPosition);
            this.pnlAddInstruction.Controls.Add(this.txtTargetName);
            this.pnlAddInstruction.Controls.Add(this.lblTargetName);
            this.pnlAddInstruction.Controls.Add(this.cbWorkObject);
            this.pnlAddInstruction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAddInstruction.Location = new System.Drawing.Point(0, 0);
            this.pnlAddInstruction.Name = "pnlAddInstruction";
            this.pnlAddInstruction.Size = new System.Drawing.Size(198, 326);
            this.pnlAddInstruction.TabIndex = 87;
            // 
            // cbToolObject
            // 
            this.cbToolObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbToolObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbToolObject.FormattingEnabled = true;
            this.cbToolObject.Location = new System.Drawing.Point(6, 169);
            this.cbToolObject.Name = "cbToolObject";
            this.cbToolObject.Size = new System.Drawing.Size(183, 21);
            this.cbToolObject.TabIndex = 97;
            this.cbToolObject.SelectedIndexChanged += new System.EventHandler(this.cbToolObject_SelectedIndexChanged);
            this.cbToolObject.Click += new System.EventHandler(this.cbToolObject_Click);
            this.cbToolObject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            // 
            // label1
            // 
            this.label1.AllowDrop = true;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 151);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 96;
            this.label1.Text = "Tool";
            // 
            // tblButtons
            // 
            this.tblButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tblButtons.ColumnCount = 2;
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblButtons.Controls.Add(this.btnPaintL, 0, 0);
            this.tblButtons.Controls.Add(this.btnClose, 1, 0);
            this.tblButtons.Location = new System.Drawing.Point(26, 287);
            this.tblButtons.Name = "tblButtons";
            this.tblButtons.RowCount = 1;
            this.tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblButtons.Size = new System.Drawing.Size(162, 30);
            this.tblButtons.TabIndex = 95;
            // 
            // txtPaintStroke
            // 
            this.txtPaintStroke.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPaintStroke.Enabled = false;
            this.txtPaintStroke.Location = new System.Drawing.Point(6, 261);
            this.txtPaintStroke.Name = "txtPaintStroke";
            this.txtPaintStroke.Size = new System.Drawing.Size(182, 20);
            this.txtPaintStroke.TabIndex = 9;
            this.txtPaintStroke.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            // 
            // lblPaintStroke
            // 
            this.lblPaintStroke.AutoSize = true;
            this.lblPaintStroke.Location = new System.Drawing.Point(3, 243);
            this.lblPaintStroke.Name = "lblPaintStroke";
            this.lblPaintStroke.Size = new System.Drawing.Size(62, 13);
            this.lblPaintStroke.TabIndex = 94;
            this.lblPaintStroke.Text = "PaintStroke";
            // 
            // lblWorkObject
            // 
            this.lblWorkObject.AutoSize = true;
            this.lblWorkObject.Location = new System.Drawing.Point(3, 197);
            this.lblWorkObject.Name = "lblWorkObject";
            this.lblWorkObject.Size = new System.Drawing.Size(64, 13);
            this.lblWorkObject.TabIndex = 93;
            this.lblWorkObject.Text = "WorkObject";
            // 
            // tblPanelOrientation
            // 
            this.tblPanelOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblPanelOrientation.ColumnCount = 3;
            this.tblPanelOrientation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tblPanelOrientation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tblPanelOrientation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tblPanelOrientation.Controls.Add(this.numOrientationX, 0, 0);
            this.tblPanelOrientation.Controls.Add(this.numOrientationY, 1, 0);
            this.tblPanelOrientation.Controls.Add(this.numOrienationZ, 2, 0);
            this.tblPanelOrientation.Location = new System.Drawing.Point(3, 119);
            this.tblPanelOrientation.Name = "tblPanelOrientation";
            this.tblPanelOrientation.RowCount = 1;
            this.tblPanelOrientation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPanelOrientation.Size = new System.Drawing.Size(188, 24);
            this.tblPanelOrientation.TabIndex = 21;
            // 
            // numOrientationX
            // 
            this.numOrientationX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numOrientationX.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.numOrientationX.DecimalPlaces = 2;
            this.numOrientationX.Location = new System.Drawing.Point(3, 3);
            this.numOrientationX.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numOrientationX.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numOrientationX.Name = "numOrientationX";
            this.numOrientationX.Size = new System.Drawing.Size(56, 20);
            this.numOrientationX.TabIndex = 5;
            this.numOrientationX.ValueChanged += new System.EventHandler(this.numOrientationX_ValueChanged);
            this.numOrientationX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            this.numOrientationX.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numOrientationX_KeyUp);
            // 
            // numOrientationY
            // 
            this.numOrientationY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numOrientationY.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.numOrientationY.DecimalPlaces = 2;
            this.numOrientationY.Location = new System.Drawing.Point(65, 3);
            this.numOrientationY.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numOrientationY.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numOrientationY.Name = "numOrientationY";
            this.numOrientationY.Size = new System.Drawing.Size(56, 20);
            this.numOrientationY.TabIndex = 6;
            this.numOrientationY.ValueChanged += new System.EventHandler(this.numOrientationY_ValueChanged);
            this.numOrientationY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            this.numOrientationY.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numOrientationY_KeyUp);
            // 
            // numOrienationZ
            // 
            this.numOrienationZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numOrienationZ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.numOrienationZ.DecimalPlaces = 2;
            this.numOrienationZ.Location = new System.Drawing.Point(127, 3);
            this.numOrienationZ.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numOrienationZ.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numOrienationZ.Name = "numOrienationZ";
            this.numOrienationZ.Size = new System.Drawing.Size(58, 20);
            this.numOrienationZ.TabIndex = 7;
            this.numOrienationZ.ValueChanged += new System.EventHandler(this.numOrienationZ_ValueChanged);
            this.numOrienationZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            this.numOrienationZ.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numOrienationZ_KeyUp);
            // 
            // lblOrienation
            // 
            this.lblOrienation.AutoSize = true;
            this.lblOrienation.Location = new System.Drawing.Point(3, 101);
            this.lblOrienation.Name = "lblOrienation";
            this.lblOrienation.Size = new System.Drawing.Size(85, 13);
            this.lblOrienation.TabIndex = 91;
            this.lblOrienation.Text = "Orientation (deg)";
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.Location = new System.Drawing.Point(3, 52);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(99, 13);
            this.lblPosition.TabIndex = 90;
            this.lblPosition.Text = "Position X,Y,Z (mm)";
            // 
            // tblPanelPosition
            // 
            this.tblPanelPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblPanelPosition.ColumnCount = 3;
            this.tblPanelPosition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tblPanelPosition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tblPanelPosition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tblPanelPosition.Controls.Add(this.numPosX, 0, 0);
            this.tblPanelPosition.Controls.Add(this.numPosY, 1, 0);
            this.tblPanelPosition.Controls.Add(this.numPosZ, 2, 0);
            this.tblPanelPosition.Location = new System.Drawing.Point(3, 69);
            this.tblPanelPosition.Name = "tblPanelPosition";
            this.tblPanelPosition.RowCount = 1;
            this.tblPanelPosition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPanelPosition.Size = new System.Drawing.Size(189, 25);
            this.tblPanelPosition.TabIndex = 20;
            // 
            // numPosX
            // 
            this.numPosX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numPosX.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.numPosX.DecimalPlaces = 2;
            this.numPosX.Location = new System.Drawing.Point(3, 3);
            this.numPosX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numPosX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numPosX.Name = "numPosX";
            this.numPosX.Size = new System.Drawing.Size(57, 20);
            this.numPosX.TabIndex = 2;
            this.numPosX.ValueChanged += new System.EventHandler(this.numPosX_ValueChanged);
            this.numPosX.Enter += new System.EventHandler(this.numPosX_Enter);
            this.numPosX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            // 
            // numPosY
            // 
            this.numPosY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numPosY.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.numPosY.DecimalPlaces = 2;
            this.numPosY.Location = new System.Drawing.Point(66, 3);
            this.numPosY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numPosY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numPosY.Name = "numPosY";
            this.numPosY.Size = new System.Drawing.Size(57, 20);
            this.numPosY.TabIndex = 3;
            this.numPosY.ValueChanged += new System.EventHandler(this.numPosY_ValueChanged);
            this.numPosY.Enter += new System.EventHandler(this.numPosY_Enter);
            this.numPosY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            // 
            // numPosZ
            // 
            this.numPosZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numPosZ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.numPosZ.DecimalPlaces = 2;
            this.numPosZ.Location = new System.Drawing.Point(129, 3);
            this.numPosZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numPosZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numPosZ.Name = "numPosZ";
            this.numPosZ.Size = new System.Drawing.Size(57, 20);
            this.numPosZ.TabIndex = 4;
            this.numPosZ.ValueChanged += new System.EventHandler(this.numPosZ_ValueChanged);
            this.numPosZ.Enter += new System.EventHandler(this.numPosZ_Enter);
            this.numPosZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // errorProvider3
            // 
            this.errorProvider3.ContainerControl = this;
            // 
            // InsertPaintL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlAddInstruction);
            this.MinimumSize = new System.Drawing.Size(173, 326);
            this.Name = "InsertPaintL";
            this.Size = new System.Drawing.Size(198, 326);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddViaPoint_KeyPress);
            this.pnlAddInstruction.ResumeLayout(false);
            this.pnlAddInstruction.PerformLayout();
            this.tblButtons.ResumeLayout(false);
            this.tblPanelOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numOrientationX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrientationY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrienationZ)).EndInit();
            this.tblPanelPosition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numPosX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPosY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPosZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
