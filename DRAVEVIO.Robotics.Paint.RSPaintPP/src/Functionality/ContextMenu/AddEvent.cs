/*
 * A panel for placing brush-change events on the selected paint instruction. The user clicks
 * points in the 3D view that lie between this instruction's target and the previous paint target,
 * and each accepted click shows a coloured box marker. On Apply, every pending marker becomes a
 * SetBrush browser node plus a matching action instruction in the path procedure. The constructor
 * makes the task active, then InitializeEdit reads both targets and derives the pick box, the
 * dominant trigger axis and the direction; IntializePick then subscribes the pick handler. Each
 * accepted pick is stored in eventList under an "EventN" key that is mirrored by an lvEvents item,
 * and the brush, applicator and condition controls edit the focused entry. btnAddEvent_Click asks
 * GetPrevRsInstruction_Basedon_MajorAxis which instruction each event must follow and hands it to
 * AddActionInstructions; closing, clearing or applying removes the markers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using System.Windows.Forms;
using System.Linq;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;

#pragma warning disable 0219


namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu
{

	public partial class AddEvent : SettingEditor
	{
		/// <summary>
		/// x, y, z hold the current paint target position and prevX, prevY, prevZ the previous
		/// paint target, in metres. The start and end fields hold the per-axis minimum and maximum
		/// of those two points, and xx, yy, zz hold the last hover position.
		/// </summary>
		private double x, y, z, xx, yy, zz, prevX, prevY, prevZ, startTargetX, startTargetY, startTargetZ, endTargetX, endTargetY, endTargetZ;
		/// <summary>
		/// Whether the stroke runs towards larger (POSITIVE) or smaller (NEGATIVE) values on the
		/// trigger axis. InitializeEdit sets it once, and GetPrevRsInstruction_Basedon_MajorAxis
		/// reads it to pick the direction of its range comparisons.
		/// </summary>
		private DirectionSequence dirSequence;
		/// <summary>
		/// Marker created by the most recent accepted pick. Each pending event also keeps its own
		/// reference in eventList, and that reference is the one removed later.
		/// </summary>
		private IndicatorObject m_ToolIndicator;
		private TemporaryGraphic pickedObject = null;
		private TemporaryGraphic[] _tempGraphicObjs = new TemporaryGraphic[0];
		private Color _objectColor = Color.Red;
		/// <summary>
		/// Station target that matches the selected instruction's target by display name and
		/// module. Its work object frame converts picked points into the coordinates the bounds are
		/// compared in.
		/// </summary>
		private RsTarget dominantRsTarget = null;
		/// <summary>
		/// Work object global matrix, inverted in place during a pick and reloaded from
		/// dominantRsTarget at the start of every accepted pick.
		/// </summary>
		private Matrix4 workObjectGlobalMatrix;
		private string selectedPaintStroke = String.Empty;
		private GraphicControl _graphicControl = new GraphicControl();
		private string PaintStrokeInfo = "";
		private Vector3 vecPickedVectorPoint = new Vector3(0, 0, 0);
		/// <summary>
		/// Pending events keyed "Event1", "Event2" and so on, with EventsBeingAdded values. Every
		/// key is also the text of an lvEvents item, so the list handlers find an event from the
		/// focused item's text. Hashtable enumeration does not follow insertion order.
		/// </summary>
		private Hashtable eventList = new Hashtable();
		PpRsControllerInfo rsControllerInfo;
		public bool isWindowOpen = false;
		private TreeNode selectedNode;
		private string ctrlName = String.Empty;
		/// <summary>
		/// Station groups hidden by HideWorkpieces, kept so that ShowWorkpieces makes visible
		/// exactly those and no others.
		/// </summary>
		private List<GraphicComponent> graphicComponentCollection = new List<GraphicComponent>();
		private int _brushNumber;
		/// <summary>
		/// Set per event in AddActionInstructions just before InsertRsActionInstruction writes it
		/// into the first instruction argument.
		/// </summary>
		public int BrushNumber
		{
			get { return _brushNumber; }
			set { this._brushNumber = value; }
		}
		private string _applicatorNumber;
		/// <summary>
		/// Applicator text taken from the combo box; the value "All Applicators" means no
		/// applicator argument is written.
		/// </summary>
		public string ApplicatorNumber
		{
			get { return _applicatorNumber; }
			set { this._applicatorNumber = value; }
		}
		private decimal _offset;
		public decimal Offset
		{
			get { return _offset; }
			set { this._offset = value; }
		}

		private Axis _selectedAxis;
		/// <summary>
		/// Trigger axis of the last accepted pick. InsertPaintEvent and InsertRsActionInstruction
		/// compare its name with "X", "Y" and "Z", so those branches depend on the Axis member
		/// names.
		/// </summary>
		public Axis SelectedAxis
		{
			get { return _selectedAxis; }
			set { this._selectedAxis = value; }
		}

		/// <summary>
		/// Sign of the change from the previous target to the current one along the trigger axis.
		/// </summary>
		private enum DirectionSequence
		{
			POSITIVE,
			NEGATIVE
		}
		/// <summary>
		/// Name of the undo step opened in btnAddEvent_Click; the finally block closes the step and
		/// resets the name to null.
		/// </summary>
		private String undoAddEventStepName;
		private Guid EventGuid;
	    /// <summary>
	    /// Task passed to the constructor. It is made active again before each pick and before
	    /// Apply, so that station.ActiveTask refers to it.
	    /// </summary>
	    private LgTask currentTask;
	    /// <summary>
	    /// Active path procedure captured after the task sync; btnAddEvent_Click restores it if a
	    /// different procedure became active in the meantime.
	    /// </summary>
	    private RsPathProcedure activeProc;
	    private IndicatorObject.EventObjectAxis objectAxis;
	    /// <summary>
	    /// True once Apply has turned the markers into instructions, and false again as soon as a
	    /// new marker is picked. OnCloseClick and DisposeEventWhenTrue remove markers only while it
	    /// is false.
	    /// </summary>
	    public bool stateOfAddButton;
	    private ContextMenuStrip _contextMenuGraphic;
        /// <summary>
        /// SetBrush nodes already placed before the selected instruction plus markers picked in
        /// this session. A pick is accepted only while this is at most nine, so ten markers in
        /// total is the limit. Clear recomputes it from the tree.
        /// </summary>
        private int toolIndicatorCount;
	    /// <summary>
	    /// Counter for the "EventN" names. It only grows, even when events are deleted, cleared or
	    /// applied, so a new key never collides with one still in eventList, where Hashtable.Add
	    /// would throw on a duplicate.
	    /// </summary>
	    private int count; 
	    /// <summary>
	    /// Station captured when the object is created. The constructor and Apply use it; the other
	    /// methods fetch Project.ActiveProject again.
	    /// </summary>
	    private Station stn = Project.ActiveProject as Station;
	    /// <summary>
	    /// Target of the selected paint instruction; InitializeEdit finds it and ZoomView selects
	    /// it.
	    /// </summary>
	    private RsTarget currentTarget;
	    /// <summary>
	    /// Calls neither InitializeComponent nor InitializeEdit, so no controls, task, target or
	    /// pick handler are set up by this constructor.
	    /// </summary>
	    public AddEvent()
		{
		}

		public AddEvent(SettingCtrl settingCtrl) : base(settingCtrl)
		{
		}
		/// <summary>
		/// Order matters here. The task sync must make stn.ActiveTask valid before InitializeEdit
		/// reads its targets, and InitializeComponent must create the controls that InitializeEdit
		/// fills. ZoomView needs the currentTarget that InitializeEdit finds, and picking is
		/// enabled last, once the bounds and the axis are ready.
		/// </summary>
		public AddEvent(SettingCtrl settingCtrl, String paintStroke, LgTask lgTask, TreeNode paintNode) : base(settingCtrl)
		{
		    currentTask = lgTask;
		    // Controller name, used as the source label in every log message from this panel.
		    this.ctrlName = currentTask.Task.Parent.ToString();
            try
		    {
                // Making the task active runs in its own undo step, separate from the later event
                // insertion. A failure here is only logged and construction continues.
                PaintAddin.UndoStepStart("Set as active", false);
                Helper.SyncValidActiveTask(currentTask);
                if (stn.ActiveTask.ActivePathProcedure != null)
                {
                    activeProc = stn.ActiveTask.ActivePathProcedure;    
                }
                PaintAddin.UndoStepEnd();
            }
            catch (Exception ex)
		    {
		        PaintAddin.ErrorLog(ex);
		    }
			InitializeComponent();   
            this.selectedNode = paintNode;
			InitializeEdit(paintStroke, paintNode);
			// The position box is read-only for the user; picks and list selection write into it.
			numericUpDown1.Enabled = false;
			this.selectedPaintStroke = paintStroke;
			this._contextMenuGraphic = new ContextMenuStrip();
		    // InitializeEdit leaves only the "<Add Event>" placeholder in the list. Selecting it
		    // puts the picker into geometry mode through lvEvents_SelectedIndexChanged.
		    if (lvEvents.Items.Count > 0)
		    {
		        lvEvents.Items[0].Selected = true;
		    }

		    this.BackColor = UIHelper.GetRSBackGroundColor();

		    // Removed again in OnCloseClick.
		    UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
		    ZoomView();
            IntializePick();
        }

		/// <summary>
		/// Keeps the background in step with the RobotStudio theme.
		/// </summary>
		private void VisualStyle_ThemeChanged(object sender, EventArgs e)
		{
			this.BackColor = UIHelper.GetRSBackGroundColor();
		}


		/// <summary>
		/// Fills the controls from the chosen paint instruction and works out the geometry that
		/// every later pick is tested against. An exception is logged and skips the remaining
		/// setup, including adding the placeholder list item.
		/// </summary>
		void InitializeEdit(String paintStroke, TreeNode paintNode)
		{
			try
			{
				this.isWindowOpen = true;
				this.lblApplicatorNumber.Text = ResManager.GetString("L_APPLICATORNUMBER");
				this.lblBrushNumber.Text = ResManager.GetString("L_BRUSHNUMBER");
				this.lblLocation.Text = ResManager.GetString("SetBrush Position (mm)");

                this.gbTr.Text = ResManager.GetString("L_TRIGGERAXIS");
                this.lblPaintLInstruction.Text = ResManager.GetString("Instruction");
                UIHelper.DefineButton(btnCancel, 10);
                this.tbPaintLInstruction.Text = paintNode.Text;
                this.tbPaintLInstruction.Enabled = false;
                // Controller info for the task's controller. Its ShortName finds the browser task
                // node and the association key, and its BaseDirectory locates the brush
                // specification files.
                this.rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(((RsTask)currentTask.Task).Parent as RsIrc5Controller);
                System.Windows.Forms.TabControl control = (PaintAddin.BrowserToolWindow as Window).Control.Controls[0] as System.Windows.Forms.TabControl;
                
                // Browser tree node for this controller's task; the loops below and in
                // InsertPaintEvent walk its children.
                PaintAddin.pPBrowserRootProgramNode = Helper.GetTaskNode(rsControllerInfo.ShortName);

				Station station = Project.ActiveProject as Station;
	            RsTarget[] targets = station.ActiveTask.Targets.ToArray();
		        // With no previous paint instruction, prevX, prevY and prevZ keep their default of
		        // zero, so the pick box then stretches from the origin to the current target.
		        RsTarget prevRsTarget = FindPreviousPaintStroke(paintNode);
	            RsInstruction rsInstruction = Helper.GetRsInstruction((NodePaintL) paintNode);
	            if (rsInstruction != null)
	            {
	                currentTarget = Helper.GetTargetFromInstruction((RsMoveInstruction) rsInstruction);
                }

	            if (prevRsTarget != null)
				{
					this.prevX = prevRsTarget.Transform.X;
					this.prevY = prevRsTarget.Transform.Y;
					this.prevZ = prevRsTarget.Transform.Z;
				}
				// The program node is matched by the text of paintNode's great-grandparent. Its
				// association entry is keyed "program;controller" and holds the brush definition
				// name in its first ';'-separated field, which GetAllBrushes uses as the .bs file
				// name.
				foreach (TreeNode programNode in PaintAddin.pPBrowserRootProgramNode.Nodes)
				{
					if (programNode.Text == paintNode.Parent.Parent.Parent.Text)
					{
						var value = PaintAddin.htProgramAssociations[programNode.Text + ";" + this.rsControllerInfo.ShortName];
						if (value != null)
						{
							string[] entry = value.ToString().Split(new char[] { ';' });
							PaintAddin.brushDefn = entry[0].ToString();							
						}
					}
				}

		        // Matching on both display name and module keeps a same-named target from another
		        // module from being taken. If several targets match, the last one wins. If none
		        // matches, dominantRsTarget stays null and x, y and z stay zero.
		        foreach (RsTarget rstarget in targets)
		        {
		            if (rstarget.DisplayName == currentTarget.DisplayName &&
		                rstarget.RobTarget.ModuleName == currentTarget.RobTarget.ModuleName)
		            {
		                this.dominantRsTarget = rstarget;
		                x = rstarget.Transform.X;
		                y = rstarget.Transform.Y;
		                z = rstarget.Transform.Z;
		            }
		        }

		        // Orders each axis into start ≤ end, whatever the stroke direction. For example,
		        // prev (0.10, 0.50, 0.20) and current (0.40, 0.45, 0.20) give X 0.10–0.40, Y
		        // 0.45–0.50 and Z 0.20–0.20.
		        if (this.prevX < this.x)
				{
					this.startTargetX = this.prevX;
					this.endTargetX = this.x;
				}
				else
				{
					this.startTargetX = this.x;
					this.endTargetX = this.prevX;
				}
				if (this.prevY < this.y)
				{
					this.startTargetY = this.prevY;
					this.endTargetY = this.y;
				}
				else
				{
					this.startTargetY = this.y;
					this.endTargetY = this.prevY;
				}
				if (this.prevZ < this.z)
				{
					this.startTargetZ = this.prevZ;
					this.endTargetZ = this.z;
				}
				else
				{
					this.startTargetZ = this.z;
					this.endTargetZ = this.prevZ;
				}
				// With the example above, the absolute differences are 0.30, 0.05 and 0.00, so
				// Compute selects X and disables Y and Z.
				this.Compute(this.x, this.y, this.z, this.prevX, this.prevY, this.prevZ);
				// Direction follows the checked axis: in the example prevX 0.10 < x 0.40 gives
				// POSITIVE. Equal values give NEGATIVE. If no button is checked, the enum default
				// POSITIVE remains.
				if (this.rbX.Checked == true)
				{
					if (this.prevX < this.x)
						this.dirSequence = DirectionSequence.POSITIVE;
					else
						this.dirSequence = DirectionSequence.NEGATIVE;
				}
				else if (this.rbY.Checked == true)
				{
					if (this.prevY < this.y)
						this.dirSequence = DirectionSequence.POSITIVE;
					else
						this.dirSequence = DirectionSequence.NEGATIVE;
				}
				else if (this.rbZ.Checked == true)
				{
					if (this.prevZ < this.z)
						this.dirSequence = DirectionSequence.POSITIVE;
					else
						this.dirSequence = DirectionSequence.NEGATIVE;
				}
				String targetDir = this.rsControllerInfo.BaseDirectory;
				// Loads the instruction's own brush number into numBrushNumber, so new events
				// start with it.
				GetBrushNumberValue(PaintAddin.pPBrowserRootProgramNode,paintStroke);
				// Counts the SetBrush nodes directly before the selected instruction, so the
				// ten-marker cap includes events placed earlier.
				ArrayList temp = this.GetAllAssociatedActionIntructions(this.selectedNode);
			    this.toolIndicatorCount = temp.Count;

                // The placeholder item has no eventList entry, and the handlers use that to tell
                // it apart from real events.
                this.lvEvents.Items.Add("<Add Event>");

			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}

	    /// <summary>
	    /// Turns a left click on geometry into a pending event. The point is converted into work
	    /// object coordinates and must lie within the box between the two targets. A marker is then
	    /// drawn there, and its record is stored in eventList and in the list view, with the
	    /// current brush, applicator and condition. Rejected picks change nothing.
	    /// </summary>
	    public void GraphicPicker_GraphicPick_Events(object sender, GraphicPickEventArgs e)
		{
			try
			{
				Station station = Project.ActiveProject as Station;
			    // Re-activates currentTask on every pick, so the active task and procedure match
			    // this panel before anything is added. The procedure captured here is the one
			    // Apply restores.
			    try
			    {
                    PaintAddin.UndoStepStart("Set as active", false);
                    Helper.SyncValidActiveTask(currentTask);
                    if (station.ActiveTask.ActivePathProcedure != null)
                    {
                        activeProc = station.ActiveTask.ActivePathProcedure;
                    }
                    PaintAddin.UndoStepEnd();
                }
                catch (Exception ex)
			    {
			        PaintAddin.ErrorLog(ex);
			    }

				Vector3 sourcePos = e.PickedPosition;

                // A fresh record per pick; it is stored only when the pick passes every test
                // below.
                EventsBeingAdded eventsBeingAdded = new EventsBeingAdded();

                // Picks made while the right mouse button is down do nothing, and so do picks that
                // hit no object.
                if (Control.MouseButtons != MouseButtons.Right)
                {
					Cursor.Current = Cursors.Arrow;
					if (e.PickedObject == null)
					{
						return;
					}
					Station station1 = Project.ActiveProject as Station;

					Matrix4 transform = new Matrix4();
                    // At the cap the handler logs a warning and unsubscribes itself, and no later
                    // code in this class subscribes it again.
                    if (toolIndicatorCount <= 9)
                    {
                        workObjectGlobalMatrix = new Matrix4();
                        // Get parent part global Matrix4 of work object and paint stroke
                        workObjectGlobalMatrix = this.dominantRsTarget.WorkObject.ObjectFrame.GlobalMatrix;
                        Matrix4 GlobalMatrix = new Matrix4(sourcePos);
                        workObjectGlobalMatrix.InvertRigid();
                        transform = workObjectGlobalMatrix * GlobalMatrix;
                        Vector3 pos = new Vector3(transform.Translation.x, transform.Translation.y, transform.Translation.z);
                        // Inverting a second time restores the original work object matrix.
                        // Multiplying it by the local position gives a global matrix at the picked
                        // point's translation, and the marker is drawn there.
                        Matrix4 relativeToPartGlobalMatrix = new Matrix4(pos);
                        workObjectGlobalMatrix.InvertRigid();
                        Matrix4 workObjecRelativeToPartGlobalMatrix = workObjectGlobalMatrix * relativeToPartGlobalMatrix;
                        // All compared values are rounded to three decimals, so coordinates that
                        // differ only past the third decimal count as equal in the inclusive tests
                        // below.
                        double pickedX = System.Math.Round(transform.Translation.x, 3);
                        double pickedY = System.Math.Round(transform.Translation.y, 3);
                        double pickedZ = System.Math.Round(transform.Translation.z, 3);
                        double startRsTargetX = System.Math.Round(this.startTargetX, 3);
                        double startRsTargetY = System.Math.Round(this.startTargetY, 3);
                        double startRsTargetZ = System.Math.Round(this.startTargetZ, 3);
                        double endRsTargetX = System.Math.Round(this.endTargetX, 3);
                        double endRsTargetY = System.Math.Round(this.endTargetY, 3);
                        double endRsTargetZ = System.Math.Round(this.endTargetZ, 3);
                        // The pick must lie inside the box on all three axes, bounds included. For
                        // example, with X from 0.100 to 0.400, a pick at 0.2504 rounds to 0.250
                        // and passes.
                        if ((startRsTargetX <= pickedX) && (pickedX <= endRsTargetX))
                        {
                            if ((startRsTargetY <= pickedY) && (pickedY <= endRsTargetY))
                            {
                                if ((startRsTargetZ <= pickedZ) && (pickedZ <= endRsTargetZ))
                                {
                                    double pick1 = System.Math.Round(transform.Translation.x, 3);
                                    double pick2 = System.Math.Round(transform.Translation.y, 3);
                                    double pick3 = System.Math.Round(transform.Translation.z, 3);
                                    // This branch and the next both compare the X coordinate,
                                    // whichever axis is selected. This one accepts picks between
                                    // prevX and x when prevX is the smaller; the next handles the
                                    // case where x is the smaller. Values are scaled to
                                    // millimetres before comparing.
                                    if ((pick1 * 1000) <= (System.Math.Round(this.x, 3) * 1000) && (pick1 * 1000) >= (System.Math.Round(this.prevX, 3) * 1000))
                                    {
                                        // Keeps the raw world position of the pick; the event
                                        // itself records the work-object position taken from
                                        // transform.
                                        this.vecPickedVectorPoint = new Vector3(e.PickedPosition.x, e.PickedPosition.y, e.PickedPosition.z);
                                        GraphicControl.ActiveGraphicControl.PickingEnabled = true;
                                        // The radio button checked by Compute decides the axis
                                        // stored in SelectedAxis and the orientation of the
                                        // marker.
                                        if (this.rbX.Checked == true)
                                        {
                                            this.SelectedAxis = Axis.X;
                                            this.objectAxis = IndicatorObject.EventObjectAxis.xAxis;
                                            // The marker colour comes from the brush specification
                                            // line for the current brush number, an ARGB integer
                                            // held as text. With no matching line, the empty
                                            // result falls back to CornflowerBlue.
                                            string brushColor = GetColorFromBrushSpecification(numBrushNumber.Value.ToString());
                                            if (brushColor != "")
                                            {
                                                // Convert.ToInt32 throws on text that is not an
                                                // integer; the outer catch then logs it and no event
                                                // is stored.
                                                int convertToInt = Convert.ToInt32(brushColor);
                                                Color cctobrush = Color.FromArgb(convertToInt);
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix, 0.05, cctobrush, IndicatorObject.EventObjectAxis.xAxis);
                                            }
                                            else
                                            {
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.05, Color.CornflowerBlue, IndicatorObject.EventObjectAxis.xAxis);
                                            }
                                            m_ToolIndicator.Position = workObjecRelativeToPartGlobalMatrix;
                                            // Both counters grow together: toolIndicatorCount
                                            // feeds the cap and count names the event.
                                            this.toolIndicatorCount = this.toolIndicatorCount + 1;
                                            this.count = this.count + 1;
                                            eventsBeingAdded.EventObject = this.m_ToolIndicator;
                                            eventsBeingAdded.EventPosition = transform.Translation;
                                            eventsBeingAdded.EventBrushNumber = Convert.ToInt32(numBrushNumber.Value);
                                            eventsBeingAdded.EventApplicatorNumber = cbApplicatorNumber.Text;
                                            eventsBeingAdded.ConditionalParameter = comboBox1.Text;
                                            // Key and list item text must be identical, because
                                            // the list handlers look events up by the focused
                                            // item's text.
                                            this.eventList.Add("Event" + count, eventsBeingAdded);
                                            this.lvEvents.Items.Add("Event" + count);
                                            // Shows the pick on the trigger axis in millimetres;
                                            // for example, pick1 = 0.257 gives 257.
                                            numericUpDown1.Text = (pick1 * 1000).ToString();
                                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Geometry;
                                            // Apply becomes available and stateOfAddButton turns
                                            // false, so closing now removes the pending markers.
                                            btnAddEvent.Enabled = true;
                                            stateOfAddButton = false;
                                        }
                                        else if (this.rbY.Checked == true)
                                        {
                                            this.objectAxis = IndicatorObject.EventObjectAxis.yAxis;
                                            this.SelectedAxis = Axis.Y;
                                            string brushColor = GetColorFromBrushSpecification(numBrushNumber.Value.ToString());
                                            if (brushColor != "")
                                            {
                                                int convertToInt = Convert.ToInt32(brushColor);
                                                Color cctobrush = Color.FromArgb(convertToInt);
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, cctobrush, IndicatorObject.EventObjectAxis.yAxis);
                                            }
                                            else
                                            {
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, Color.CornflowerBlue, IndicatorObject.EventObjectAxis.yAxis);
                                            }
                                            m_ToolIndicator.Position = workObjecRelativeToPartGlobalMatrix;
                                            this.toolIndicatorCount = this.toolIndicatorCount + 1;
                                            this.count = this.count + 1;
                                            eventsBeingAdded.EventObject = this.m_ToolIndicator;
                                            eventsBeingAdded.EventPosition = transform.Translation;
                                            eventsBeingAdded.EventBrushNumber = Convert.ToInt32(numBrushNumber.Value);
                                            eventsBeingAdded.EventApplicatorNumber = cbApplicatorNumber.Text;
                                            eventsBeingAdded.ConditionalParameter = comboBox1.Text;
                                            this.eventList.Add("Event" + this.count, eventsBeingAdded);
                                            this.lvEvents.Items.Add("Event" + this.count);
                                            numericUpDown1.Text = (pick2 * 1000).ToString();
                                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Geometry;
                                            btnAddEvent.Enabled = true;
                                            stateOfAddButton = false;
                                        }
                                        else if (this.rbZ.Checked == true)
                                        {
                                            this.objectAxis = IndicatorObject.EventObjectAxis.zAxis;
                                            this.SelectedAxis = Axis.Z;
                                            string brushColor = GetColorFromBrushSpecification(numBrushNumber.Value.ToString());
                                            if (brushColor != "")
                                            {
                                                int convertToInt = Convert.ToInt32(brushColor);
                                                Color cctobrush = Color.FromArgb(convertToInt);
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, cctobrush, IndicatorObject.EventObjectAxis.zAxis);
                                            }
                                            else
                                            {
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, Color.CornflowerBlue, IndicatorObject.EventObjectAxis.zAxis);
                                            }
                                            m_ToolIndicator.Position = workObjecRelativeToPartGlobalMatrix;
                                            this.toolIndicatorCount = this.toolIndicatorCount + 1;
                                            this.count = this.count + 1;
                                            eventsBeingAdded.EventObject = this.m_ToolIndicator;
                                            eventsBeingAdded.EventPosition = transform.Translation;
                                            eventsBeingAdded.EventBrushNumber = Convert.ToInt32(numBrushNumber.Value);
                                            eventsBeingAdded.EventApplicatorNumber = cbApplicatorNumber.Text;
                                            eventsBeingAdded.ConditionalParameter = comboBox1.Text;
                                            this.eventList.Add("Event" + this.count, eventsBeingAdded);
                                            this.lvEvents.Items.Add("Event" + this.count);
                                            numericUpDown1.Text = (pick3 * 1000).ToString();
                                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Geometry;
                                            btnAddEvent.Enabled = true;
                                            stateOfAddButton = false;
                                        }
                                    }
                                    else if ((pick1 * 1000) >= (System.Math.Round(this.x, 3) * 1000) && (pick1 * 1000) <= (System.Math.Round(this.prevX, 3) * 1000))
                                    {
                                        GraphicControl.ActiveGraphicControl.PickingEnabled = true;
                                        this.vecPickedVectorPoint = new Vector3(e.PickedPosition.x, e.PickedPosition.y, e.PickedPosition.z);
                                        if (this.rbX.Checked == true)
                                        {
                                            this.objectAxis = IndicatorObject.EventObjectAxis.xAxis;
                                            this.SelectedAxis = Axis.X;
                                            string brushColor = GetColorFromBrushSpecification(numBrushNumber.Value.ToString());
                                            if (brushColor != "")
                                            {
                                                int convertToInt = Convert.ToInt32(brushColor);
                                                Color cctobrush = Color.FromArgb(convertToInt);
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, cctobrush, IndicatorObject.EventObjectAxis.xAxis);
                                            }
                                            else
                                            {
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, Color.CornflowerBlue, IndicatorObject.EventObjectAxis.xAxis);
                                            }
                                            m_ToolIndicator.Position = workObjecRelativeToPartGlobalMatrix;
                                            this.toolIndicatorCount = this.toolIndicatorCount + 1;
                                            this.count = this.count + 1;
                                            eventsBeingAdded.EventObject = this.m_ToolIndicator;
                                            eventsBeingAdded.EventPosition = transform.Translation;
                                            eventsBeingAdded.EventBrushNumber = Convert.ToInt32(numBrushNumber.Value);
                                            eventsBeingAdded.EventApplicatorNumber = cbApplicatorNumber.Text;
                                            eventsBeingAdded.ConditionalParameter = comboBox1.Text;
                                            this.eventList.Add("Event" + this.count, eventsBeingAdded);
                                            this.lvEvents.Items.Add("Event" + this.count);
                                            numericUpDown1.Text = (pick1 * 1000).ToString();
                                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Geometry;
                                            btnAddEvent.Enabled = true;
                                            stateOfAddButton = false;
                                        }
                                        else if (this.rbY.Checked == true)
                                        {
                                            this.objectAxis = IndicatorObject.EventObjectAxis.yAxis;
                                            this.SelectedAxis = Axis.Y;
                                            // The matrix, already restored by the second
                                            // inversion, is inverted once more and transform
                                            // recomputed. The result equals the transform already
                                            // computed, so the stored position matches the other
                                            // branches. The field stays inverted until the next
                                            // pick reloads it.
                                            workObjectGlobalMatrix.InvertRigid();
                                            transform = this.workObjectGlobalMatrix * GlobalMatrix;
                                            string brushColor = GetColorFromBrushSpecification(numBrushNumber.Value.ToString());
                                            if (brushColor != "")
                                            {
                                                int convertToInt = Convert.ToInt32(brushColor);
                                                Color cctobrush = Color.FromArgb(convertToInt);
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, cctobrush, IndicatorObject.EventObjectAxis.yAxis);
                                            }
                                            else
                                            {
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, Color.CornflowerBlue, IndicatorObject.EventObjectAxis.yAxis);
                                            }
                                            m_ToolIndicator.Position = workObjecRelativeToPartGlobalMatrix;
                                            this.toolIndicatorCount = this.toolIndicatorCount + 1;
                                            this.count = this.count + 1;
                                            eventsBeingAdded.EventObject = this.m_ToolIndicator;
                                            eventsBeingAdded.EventPosition = transform.Translation;
                                            eventsBeingAdded.EventBrushNumber = Convert.ToInt32(numBrushNumber.Value);
                                            eventsBeingAdded.EventApplicatorNumber = cbApplicatorNumber.Text;
                                            eventsBeingAdded.ConditionalParameter = comboBox1.Text;
                                            this.eventList.Add("Event" + this.count, eventsBeingAdded);
                                            this.lvEvents.Items.Add("Event" + this.count);
                                            numericUpDown1.Text = (pick2 * 1000).ToString();
                                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Geometry;
                                            btnAddEvent.Enabled = true;
                                            stateOfAddButton = false;
                                        }
                                        else if (this.rbZ.Checked == true)
                                        {
                                            this.objectAxis = IndicatorObject.EventObjectAxis.zAxis;
                                            this.SelectedAxis = Axis.Z;
                                            string brushColor = GetColorFromBrushSpecification(numBrushNumber.Value.ToString());
                                            if (brushColor != "")
                                            {
                                                int convertToInt = Convert.ToInt32(brushColor);
                                                Color cctobrush = Color.FromArgb(convertToInt);
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, cctobrush, IndicatorObject.EventObjectAxis.zAxis);
                                            }
                                            else
                                            {
                                                m_ToolIndicator = IndicatorObject.CreateIndicator_BoxEvent(
                                                    workObjecRelativeToPartGlobalMatrix,
                                                    0.01, Color.CornflowerBlue, IndicatorObject.EventObjectAxis.zAxis);
                                            }
                                            m_ToolIndicator.Position = workObjecRelativeToPartGlobalMatrix;
                                            this.toolIndicatorCount = this.toolIndicatorCount + 1;
                                            this.count = this.count + 1;
                                            eventsBeingAdded.EventObject = this.m_ToolIndicator;
                                            eventsBeingAdded.EventPosition = transform.Translation;
                                            eventsBeingAdded.EventBrushNumber = Convert.ToInt32(numBrushNumber.Value);
                                            eventsBeingAdded.EventApplicatorNumber = cbApplicatorNumber.Text;
                                            eventsBeingAdded.ConditionalParameter = comboBox1.Text;
                                            this.eventList.Add("Event" + this.count, eventsBeingAdded);
                                            this.lvEvents.Items.Add("Event" + this.count);
                                            numericUpDown1.Text = (pick3 * 1000).ToString();
                                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Geometry;
                                            btnAddEvent.Enabled = true;
                                            stateOfAddButton = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The handler removes itself here, so every later click in this panel is
                        // ignored.
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, ctrlName, "Cannot have more than ten events for the selected Paint Instruction");
                        GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
                    }
                }
                
            }
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}
		/// <summary>
		/// While the left mouse button is held and pickedObject carries an IndicatorObject in its
		/// Tag, that marker follows the hover position and xx, yy, zz record it.
		/// </summary>
		void GraphicPicker_GraphicHover(object sender, GraphicHoverEventArgs e)
		{
			if (this.pickedObject != null)
			{
				if (Control.MouseButtons == MouseButtons.Left)
				{
					if (this.pickedObject.Tag != null)
					{
						IndicatorObject indicatorObject = (IndicatorObject)this.pickedObject.Tag;
						indicatorObject.Position = new Matrix4(e.HoverPosition);
						this.xx = e.HoverPosition.x;
						this.yy = e.HoverPosition.y;
						this.zz = e.HoverPosition.z;
					}
				}
			}
		}

		/// <summary>
		/// Straight-line distance between two points; for example, (0,0,0) and (3,4,0) give sqrt(9
		/// + 16 + 0) = 5.
		/// </summary>
		private double CalculateOffset(double x, double y, double z, double graphicX, double graphicY, double graphicZ)
		{
			double diffX, diffY, diffZ;
			diffX = graphicX - x;
			diffY = graphicY - y;
			diffZ = graphicZ - z;
			double two = 2;
			double val = System.Math.Sqrt(System.Math.Pow(diffX, two) + System.Math.Pow(diffY, two) + System.Math.Pow(diffZ, two));
			return val;
		}
		/// <summary>
		/// Chooses the axis along which the stroke moves furthest and makes it the only enabled,
		/// checked radio button. It also resets the applicator and condition to their first entries
		/// and the position box to "0". If isGreaterorLesser returns -1, no case runs and no radio
		/// button gets checked, so later picks pass the bounds tests but add no marker.
		/// </summary>
		private void Compute(double x, double y, double z, double xx, double yy, double zz)
		{
			double diffX, diffY, diffZ;
			diffX = System.Math.Abs(xx - x);
			diffY = System.Math.Abs(yy - y);
			diffZ = System.Math.Abs(zz - z);
			int foo = this.isGreaterorLesser(diffX, diffY, diffZ);
			switch (foo)
			{
				case 0:
					this.rbX.Enabled = true;
					this.rbX.Checked = true;
					this.rbY.Enabled = false;
					this.rbZ.Enabled = false;
					cbApplicatorNumber.SelectedIndex = 0;
					comboBox1.SelectedIndex = 0;
					numericUpDown1.Text = "0";
					break;
				case 1:
					this.rbY.Enabled = true;
					this.rbY.Checked = true;
					this.rbX.Enabled = false;
					this.rbZ.Enabled = false;
					cbApplicatorNumber.SelectedIndex = 0;
					comboBox1.SelectedIndex = 0;
					numericUpDown1.Text = "0";
					break;
				case 2:
					this.rbX.Enabled = false;
					this.rbY.Enabled = false;
					this.rbZ.Enabled = true;
					this.rbZ.Checked = true;
					cbApplicatorNumber.SelectedIndex = 0;
					comboBox1.SelectedIndex = 0;
				numericUpDown1.Text = "0";
                break;
			}
		}
		/// <summary>
		/// Returns 0, 1 or 2 for the strictly largest of the X, Y and Z differences. When the two
		/// largest are equal, for example 0.2, 0.2 and 0.1, or when all three are equal, it returns
		/// -1.
		/// </summary>
		private int isGreaterorLesser(double diffX, double diffY, double diffZ)
		{
			if ((diffX > diffY) && (diffX > diffZ))
			{
				return 0;
			}
			else if ((diffY > diffZ) && ( diffY > diffX))
			{
				return 1;
			}
			else if ((diffZ > diffX) && (diffZ > diffY))
			{
				return 2;
			}
			else
				return -1;

		}

		/// <summary>
		/// Returns the name of the station target that follows the one named paintStroke in the
		/// active task's target list. It returns an empty string when that target is last or
		/// absent; if the name occurs more than once, the last occurrence decides.
		/// </summary>
		private string FindNextPaintStroke(string paintStroke)
		{
			string nextPaintStroke = String.Empty;
			try
			{
				Station station = Project.ActiveProject as Station;
				RsTarget[] targets = station.ActiveTask.Targets.ToArray();
				for (int loop = 0; loop < targets.Length; loop++)
				{
					if (targets[loop].Name == paintStroke)
					{
						if (loop + 1 <= targets.Length - 1)
							nextPaintStroke = targets[loop + 1].Name;
						else
							nextPaintStroke = "";
					}
				}
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
			return nextPaintStroke;
		}
		/// <summary>
		/// Returns the target of the paint instruction before paintNode's instruction. It returns
		/// null when paintNode is not a paint instruction node or when there is no earlier one. On
		/// failure, the axis, applicator, brush and position controls are disabled before the error
		/// is logged.
		/// </summary>
		private RsTarget FindPreviousPaintStroke(TreeNode paintNode)
		{
			RsTarget prevRsTarget = null;
			try
			{
				if (paintNode is NodePaintL)
				{
					NodePaintL paintInstrction = (NodePaintL)paintNode;
					RsInstruction currentMoveInstruction = Helper.GetRsInstruction(paintInstrction);
					RsInstruction prevPaintNode = Helper.GetPrevPaintLInstruction(currentMoveInstruction);
					if (prevPaintNode != null)
					{
						prevRsTarget = Helper.GetTargetFromInstruction((RsMoveInstruction)prevPaintNode);
					}
					return prevRsTarget;
				}
			}
			catch (Exception ex)
			{
				this.gbTr.Enabled = false;
				this.cbApplicatorNumber.Enabled = false;
				this.numBrushNumber.Enabled = false;
				numericUpDown1.Enabled = false;
				PaintAddin.ErrorLog(ex);
			}
			return prevRsTarget;
		}
		/// <summary>
		/// Counts SetBrush nodes four levels below programNode, skipping any node whose text equals
		/// pPaintStroke. Reaching the paintStroke node stops only that innermost list, so SetBrush
		/// nodes in later procedures and modules are still counted.
		/// </summary>
		private int GetCountActionInstructions(TreeNode programNode, String paintStroke, String pPaintStroke)
		{
			int actionCount = 0;
			try
			{
				foreach (TreeNode subProgramNode in programNode.Nodes)
				{
					foreach (TreeNode moduleNode in subProgramNode.Nodes)
					{
						foreach (TreeNode subModuleNode in moduleNode.Nodes)
						{
							foreach (TreeNode node in subModuleNode.Nodes)
							{
								if (node.Text != pPaintStroke)
								{
									if (node is NodeSetBrush)
									{
										actionCount++;
									}
									else if (node.Text == paintStroke)
										break;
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
			return actionCount;
		}
		/// <summary>
		/// Finds every node four levels below programNode whose text equals paintStroke. It loads
		/// that node's brush number into numBrushNumber and its parent's text into PaintStrokeInfo.
		/// A matching node that is not NodePaintL throws and is logged, and so does a brush number
		/// above the control's maximum of 99.
		/// </summary>
		private void GetBrushNumberValue(TreeNode programNode, String paintStroke)
		{
			try
			{
				foreach (TreeNode subProgramNode in programNode.Nodes)
				{
					foreach (TreeNode moduleNode in subProgramNode.Nodes)
					{
						foreach (TreeNode subMouduleNode in moduleNode.Nodes)
						{
							foreach (TreeNode node in subMouduleNode.Nodes)
							{
								if (node.Text == paintStroke)
								{
									NodePaintL nodePaintL = (NodePaintL)node;
									// Setting Value raises numBrushNumber_ValueChanged, which does
									// nothing while eventList is still empty.
									this.numBrushNumber.Value = Convert.ToDecimal(nodePaintL.PaintBrushNumber);
									TreeNode prevNode = nodePaintL.Parent;
									this.PaintStrokeInfo = prevNode.Text;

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
		/// Heading shown for this editor, read from the resource strings.
		/// </summary>
		public override string Title
		{
			get
			{
				return ResManager.GetString("TW_TITLE_ADD_EVENT");
			}
		}

		/// <summary>
		/// Stops listening for picks and shows any hidden workpieces again, but leaves pending
		/// markers in place. Removing with a newly built delegate works because delegates compare
		/// equal by target and method.
		/// </summary>
		public void DisposeEvent()
		{
			GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
            ShowWorkpieces();
			isWindowOpen = false;
		}

		/// <summary>
		/// After Apply, only the pick handler is detached. Otherwise every pending marker is
		/// removed as well and hidden workpieces are shown again. Removing the handler several
		/// times is harmless, since removing one that is not attached does nothing.
		/// </summary>
		public void DisposeEventWhenTrue()
		{
			if (stateOfAddButton)
			{
				GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
			}
			else
			{
				foreach (DictionaryEntry entry in eventList)
				{
					GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
					EventsBeingAdded eve = (EventsBeingAdded)entry.Value;
					IndicatorObject obj = eve.EventObject;
					if (obj != null)
					{
						obj.Remove();
					}
				}
				if(lvEvents.SelectedItems.Count == 1 && lvEvents.SelectedItems[0].Text == "<Add Event>")
				{
					GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
				}
				ShowWorkpieces();
			}
		}
		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			OnCloseClick();
		}

		/// <summary>
		/// Detaches the pick handler and closes the editor. It then removes markers that were never
		/// applied, empties eventList, shows hidden workpieces and drops the theme subscription
		/// made in the constructor.
		/// </summary>
		public void OnCloseClick()
		{
			GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
			this.isWindowOpen = false;
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            if (!(stateOfAddButton))
            {
                foreach (DictionaryEntry entry in eventList)
                {
                    EventsBeingAdded eve = (EventsBeingAdded)entry.Value;
                    IndicatorObject obj = eve.EventObject;
                    if (obj != null)
                    {
                        obj.Remove();
                    }

                }
            }
			eventList.Clear();
            ShowWorkpieces();
            UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
		}
		/// <summary>
		/// Inserts one event. InsertPaintEvent adds the SetBrush tree node right after prevNode,
		/// and InsertRsActionInstruction adds the matching action instruction after
		/// prevRsInstruction. The node text is then replaced with the instruction's display name.
		/// Nothing happens if the task has no SetBrush instruction description, and errors are
		/// logged.
		/// </summary>
		private void AddActionInstructions(RsInstruction prevRsInstruction, TreeNode prevNode, TreeNode nextNode, Vector3 vec3Obj, int brushNumber, string applicatorNumber, string conditionalParameter)
		{
			try
			{
				Station currentStation = Project.ActiveProject as Station;
				RsInstructionDescription setBrushDesc;
				// Passed by reference and replaced inside InsertRsActionInstruction with the
				// procedure found from the tree.
				RsPathProcedure proc = currentStation.ActiveTask.ActivePathProcedure;
				// Copied into the properties because InsertRsActionInstruction reads BrushNumber
				// and ApplicatorNumber instead of taking them as arguments.
				BrushNumber = brushNumber;
				ApplicatorNumber = applicatorNumber;
				if (currentStation.ActiveTask.InstructionDescriptions.TryGetInstructionDescription("SetBrush", out setBrushDesc))
				{
					RsActionInstructionDescription actionsetBrushDesc = (RsActionInstructionDescription)setBrushDesc;
					if (actionsetBrushDesc.ActiveTemplate != null)
						Logger.AddMessage(new LogMessage("ActiveTemplate: " + actionsetBrushDesc.ActiveTemplate.Name));
					NodeSetBrush SetBrush = InsertPaintEvent(prevNode, nextNode, vec3Obj, brushNumber, applicatorNumber, conditionalParameter);
					InsertRsActionInstruction(prevRsInstruction, prevNode, ref vec3Obj, currentStation, ref proc, actionsetBrushDesc, SetBrush);
					SetBrush.Text = SetBrush.RsInstruction.DisplayName;
				}
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}
		/// <summary>
		/// Builds a SetBrush action instruction from the "Default" template and fills its arguments
		/// by position: 0 brush number, 1 to 3 the X, Y or Z trigger value, 4 applicator, 5
		/// condition. Only the selected axis gets a value, in millimetres rounded to two decimals
		/// (x = 0.12345 m gives "123.45"); the other two axes are disabled. The instruction goes
		/// right after prevRsInstruction in the procedure of prevNode's grandparent.
		/// </summary>
		private void InsertRsActionInstruction(RsInstruction prevRsInstruction, TreeNode prevNode, ref Vector3 vec3Obj, Station station, ref RsPathProcedure myPath, RsActionInstructionDescription setBrushDesc, NodeSetBrush SetBrush)
		{
			NodeProcedure node = prevNode.Parent.Parent as NodeProcedure;
			RsPathProcedure rsPath = Helper.GetRsPathProcedure(node);
			myPath = rsPath;

			Helper.HightlightActiveProcedure();
			RsActionInstruction correctActionInstruction = new RsActionInstruction(station.ActiveTask, setBrushDesc.Name, "Default");
			SetBrush.RsInstruction = correctActionInstruction;
			RsInstructionArgument[] instructionArgs = correctActionInstruction.InstructionArguments.ToArray();
			instructionArgs[0].Value = BrushNumber.ToString();
			if (SelectedAxis.ToString() == "X")
			{
				instructionArgs[1].Value = System.Math.Round((vec3Obj.x * 1000), 2).ToString();
				instructionArgs[2].Enabled = false;
				instructionArgs[3].Enabled = false;
			}
			else if (SelectedAxis.ToString() == "Y")
			{
				instructionArgs[2].Value = System.Math.Round((vec3Obj.y * 1000), 2).ToString();
				instructionArgs[1].Enabled = false;
				instructionArgs[3].Enabled = false;
			}
			else if (SelectedAxis.ToString() == "Z")
			{
				instructionArgs[3].Value = System.Math.Round((vec3Obj.z * 1000), 2).ToString();
				instructionArgs[2].Enabled = false;
				instructionArgs[1].Enabled = false;
			}
			// For "All Applicators", argument 4 keeps the template's value.
			if (ApplicatorNumber.ToString() != "All Applicators")
			{
				instructionArgs[4].Value = ApplicatorNumber.ToString();
			}
            // The "Disabled" choice writes an empty condition; "True" or "False" is written as it
            // stands.
            if(SetBrush.ConditionalParamter == "Disabled")
               instructionArgs[5].Value = "";
            else
			   instructionArgs[5].Value = SetBrush.ConditionalParamter;

			rsPath.Instructions.Add(correctActionInstruction, prevRsInstruction);
		}

		/// <summary>
		/// Creates the browser node for one event, tied to AssociatedNode when that is a paint
		/// instruction, with a fresh GUID, brush number, condition and position. The selected axis
		/// value is stored in millimetres and the applicator is parsed as a number, or set to -99
		/// for "All Applicators". The node goes right after prevNode in the procedure node found
		/// below. On any error the method logs and returns null.
		/// </summary>
		private NodeSetBrush InsertPaintEvent(TreeNode prevNode, TreeNode AssociatedNode, Vector3 vec3Obj, int brushNumber, string applicatorNumber, string conditionalParameter)
		{
			try
			{
				NodeSetBrush SetBrush = null;
				if (AssociatedNode is NodePaintL)
				{
					NodePaintL paintL = (NodePaintL)AssociatedNode as NodePaintL;
					SetBrush = new NodeSetBrush(paintL);
				}
				else
				{
					SetBrush = new NodeSetBrush();
				}

				EventGuid = Guid.NewGuid();
				string uid = EventGuid.ToString();
				string application = string.Empty;
				SetBrush.BrushNumber = brushNumber;
				SetBrush.ConditionalParamter = conditionalParameter;
				SetBrush.EventPosition = new Matrix4(vec3Obj);
				if (applicatorNumber != "All Applicators")
				{
					switch (SelectedAxis.ToString())
					{
						case "X":
							// decimal.Parse reads the double's text form; for example, 0.2575 m
							// gives 257.5.
							SetBrush.XMajorAxis = decimal.Parse((vec3Obj.x * 1000).ToString());
							SetBrush.ApplicatorNumber = int.Parse(applicatorNumber);
                            if (conditionalParameter != "Disabled")
                            {
                                string[] xApp ={ "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(),":=", System.Math.Round(SetBrush.XMajorAxis, 2).ToString(), " App:=", SetBrush.ApplicatorNumber.ToString(), " Cond:=", SetBrush.ConditionalParamter.ToString() };
                                application = string.Concat(xApp);
                            }
                            else
                            {
                                string[] xApp ={ "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.XMajorAxis, 2).ToString(), " App:=", SetBrush.ApplicatorNumber.ToString() };
                                application = string.Concat(xApp);
                            }
							break;
						case "Y":
							SetBrush.YMajorAxis = decimal.Parse((vec3Obj.y * 1000).ToString());
							SetBrush.ApplicatorNumber = int.Parse(applicatorNumber);
                            if (conditionalParameter != "Disabled")
                            {
                                string[] yApp ={ "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(),":=", System.Math.Round(SetBrush.YMajorAxis, 2).ToString(), " App:=", SetBrush.ApplicatorNumber.ToString(), " Cond:=", SetBrush.ConditionalParamter.ToString() };
                                application = string.Concat(yApp);
                            }
                            else
                            {
                                string[] yApp ={ "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.YMajorAxis, 2).ToString(), " App:=", SetBrush.ApplicatorNumber.ToString() };
                                application = string.Concat(yApp);
                            }
							break;
						case "Z":
							SetBrush.ZMajorAxis = decimal.Parse((vec3Obj.z * 1000).ToString());
							SetBrush.ApplicatorNumber = int.Parse(applicatorNumber);
                            if (conditionalParameter != "Disabled")
                            {
                                string[] zApp ={ "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(),":=", System.Math.Round(SetBrush.ZMajorAxis, 2).ToString(), " App:=", SetBrush.ApplicatorNumber.ToString(), " Cond:=", SetBrush.ConditionalParamter.ToString() };
                                application = string.Concat(zApp);
                            }
                            else
                            {
                                string[] zApp ={ "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.ZMajorAxis, 2).ToString(), " App:=", SetBrush.ApplicatorNumber.ToString() };
                                application = string.Concat(zApp);
                            }
							break;
					}
				}
				else
				{
					switch (SelectedAxis.ToString())
					{
						case "X":
						SetBrush.XMajorAxis = decimal.Parse((vec3Obj.x * 1000).ToString());
							SetBrush.ApplicatorNumber = -99;
							if (conditionalParameter != "Disabled")
							{
								string[] xAll = { "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.XMajorAxis, 2).ToString(), " Cond:=", SetBrush.ConditionalParamter.ToString() };
								application = string.Concat(xAll);
							}
							else
							{
								string[] xAll = { "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.XMajorAxis, 2).ToString() };
								application = string.Concat(xAll);
							}
							break;
						case "Y":
							SetBrush.YMajorAxis = decimal.Parse((vec3Obj.y * 1000).ToString());
							SetBrush.ApplicatorNumber = -99;
							if (conditionalParameter != "Disabled")
							{
								string[] yAll = { "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.YMajorAxis, 2).ToString(), " Cond:=", SetBrush.ConditionalParamter.ToString() };
								application = string.Concat(yAll);
							}
							else
							{
								string[] yAll = { "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.YMajorAxis, 2).ToString() };
								application = string.Concat(yAll);
							}
							break;
						case "Z":
							SetBrush.ZMajorAxis = decimal.Parse((vec3Obj.z * 1000).ToString());
							SetBrush.ApplicatorNumber = -99;
							if (conditionalParameter != "Disabled")
							{
								string[] zAll = { "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.ZMajorAxis, 2).ToString(), " Cond:=", SetBrush.ConditionalParamter.ToString() };
								application = string.Concat(zAll);
							}
							else
							{
								string[] zAll = { "SetBrush ", SetBrush.BrushNumber.ToString(), " ", SelectedAxis.ToString(), ":=", System.Math.Round(SetBrush.ZMajorAxis, 2).ToString() };
								application = string.Concat(zAll);
							}
							break;
					}
				}
				// Starts from prevNode's parent and switches to the tree node whose child prevNode
				// is directly followed by AssociatedNode, matched by module and node texts. The
				// break leaves only the innermost loop, so a later match would win.
				TreeNode procNode = prevNode.Parent;
				foreach (TreeNode nodeProgram in PaintAddin.pPBrowserRootProgramNode.Nodes)
				{
					foreach (TreeNode nodeSubProgram in nodeProgram.Nodes)
					{
						foreach (TreeNode nodeModule in nodeSubProgram.Nodes)
						{
							if (nodeModule.Text == procNode.Text)
							{
								foreach (TreeNode subnodeModule in nodeModule.Nodes)
								{
									if (subnodeModule.Text == prevNode.Text && subnodeModule.NextNode != null && subnodeModule.NextNode.Text == AssociatedNode.Text)
									{
										procNode = subnodeModule.Parent;
										break;
									}
								}
							}
						}
					}
				}
				SetBrush.ImageIndex = 7;
				SetBrush.UID = uid;
				// prevNode.Index is its position in its own parent, so the node lands right after
				// prevNode when procNode is that parent.
				procNode.Nodes.Insert(prevNode.Index + 1, SetBrush);

				return SetBrush;
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
				return null;
			}

		}
		/// <summary>
		/// Collects the nodes between tnNode and the previous paint instruction, nearest first, but
		/// only when tnNode's immediate predecessor is a SetBrush node. For example, siblings
		/// PaintL A, SetBrush s1, SetBrush s2, PaintL B give [s2, s1] for B. Without an earlier
		/// paint instruction, the walk runs to the first sibling.
		/// </summary>
		private ArrayList GetAllAssociatedActionIntructions(TreeNode tnNode)
		{
			ArrayList arrList = new ArrayList();
			try
			{
				if (tnNode.PrevNode != null)
				{
					arrList.Clear();
					if (tnNode.PrevNode is NodeSetBrush)
					{
						while (!(tnNode.PrevNode is NodePaintL))
						{
							tnNode = tnNode.PrevNode;
							if (tnNode == null)
								break;
							arrList.Add(tnNode);
						}
					}
				}
				return arrList;
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
				return arrList;
			}
		}
		/// <summary>
		/// Decides which instruction a new event at NewSetBrush must follow. It returns the
		/// previous paint instruction, one of the SetBrush instructions already between it and the
		/// selected one, or null when no interval on the trigger axis contains the point. The
		/// interval search runs only when every SetBrush node found before the selected instruction
		/// uses the selected axis. Otherwise, or when there are none, the previous paint
		/// instruction is returned.
		/// </summary>
		private RsInstruction GetPrevRsInstruction_Basedon_MajorAxis(Vector3 NewSetBrush, TreeNode SelectedNode)
		{
			try
			{
				bool isMatchOfAxes = false;
				List<NodeSetBrush> arr = new List<NodeSetBrush>();
				List<string> arrAxis = new List<string>();
				NodeSetBrush refNodeSetBrushInstruction = null;
				string refRsInstAxis = string.Empty;
				NodePaintL cNodePaintL = null;
				RsInstruction cRsInstruction = null;
				RsTarget currentTarget = null;
				RsInstruction prevRsInstruction = null;
				RsTarget prevTarget = null;
				if (SelectedNode is NodePaintL)
				{
					cNodePaintL = SelectedNode as NodePaintL;
					if (cNodePaintL != null)
					{
                        // Walks backwards from the selected paint node, gathering SetBrush nodes
                        // until the previous paint node.
                        for (TreeNode prvnextNode = cNodePaintL.PrevNode; prvnextNode != null; prvnextNode = prvnextNode.PrevNode)
                        {
                            if (prvnextNode is NodeSetBrush)
                            {
                                refNodeSetBrushInstruction = prvnextNode as NodeSetBrush;
                                arr.Add(refNodeSetBrushInstruction);
                            }
                            else if (prvnextNode is NodePaintL)
                            {
                                break;
                            }
                        }
						// Takes the text before the first ':' in the fourth space-separated word
						// of each SetBrush node's text as that node's axis.
						foreach (NodeSetBrush nChildNode in arr)
						{
							if (nChildNode != null)
							{
								string instText = nChildNode.Text;
								string[] words = instText.Split(' ');
								if (words.Length >= 4)
								{
									string[] substr = words[3].Split(':');
									if (substr.Length >= 1)
									{
										string axisval = substr[0].ToString();
										arrAxis.Add(axisval);
									}
								}
							}
						}
					}
				}
				if (cNodePaintL != null)
				{
					cRsInstruction = Helper.GetRsInstruction(cNodePaintL);
					if (cRsInstruction != null)
					{
						prevRsInstruction = Helper.GetPrevPaintLInstruction(cRsInstruction);
						if (prevRsInstruction != null)
						{
							// The node looked up here is not kept.
							Helper.GetNodeFromUniqueId(prevRsInstruction.UniqueId);
						}
					}
				}

				ArrayList setBrushInstructions = null;
				if (cRsInstruction != null)
				{
					// The associated SetBrush instructions are reversed so the loops below walk
					// them from index 0 to the last.
					setBrushInstructions = Helper.GetAllAssociatedSetBrusheInstructions(cRsInstruction);
					if (setBrushInstructions != null)
					{
						setBrushInstructions.Reverse();
					}
				}

				// The direction and axis come from InitializeEdit and the radio buttons, not from
				// the event record.
				DirectionSequence directionSeq = this.dirSequence;
				Axis result = default(Axis);
				if (this.rbX.Checked)
				{
					result = Axis.X;
				}
				else if (this.rbY.Checked)
				{
					result = Axis.Y;
				}
				else if (this.rbZ.Checked)
				{
					result = Axis.Z;
				}

				string selectedTriggerAxis = result.ToString();

				// Any axis that differs clears the flag. An empty list leaves it false, and the
				// previous paint instruction is then returned below.
				foreach (string str in arrAxis)
				{
					if (str != selectedTriggerAxis)
					{
						isMatchOfAxes = false;
						break;
					}
					isMatchOfAxes = true;
				}
				// Both targets are needed as the outer bounds of the interval search, so a missing
				// one gives null.
				if (prevRsInstruction != null && cRsInstruction !=  null)
				{
				    prevTarget = Helper.GetTargetFromInstruction((RsMoveInstruction) prevRsInstruction);
				    currentTarget = Helper.GetTargetFromInstruction((RsMoveInstruction) cRsInstruction);
				    if (prevTarget == null || currentTarget == null)
				    {
				        return null;
				    }
				}


				if (isMatchOfAxes)
				{


					if (setBrushInstructions.Count != 0)
					{
						// POSITIVE direction uses ascending intervals. The position arguments are
						// millimetre text, divided by 1000 to compare in metres.
						if (directionSeq == DirectionSequence.POSITIVE)
						{
							if (selectedTriggerAxis == "X")
							{
								// Example on X: previous target 0.10, SetBrush values 200 and 400
								// mm, current target 0.50. A point at 0.15 returns the previous
								// paint instruction, 0.30 returns the first SetBrush, and 0.45
								// returns the last one.
								double prevInstX = (Convert.ToDouble(((RsInstruction)setBrushInstructions[0]).InstructionArguments[1].Value)) / 1000;
								if ((prevTarget.Transform.X <= NewSetBrush.x) && (NewSetBrush.x <= prevInstX))
								{
									return prevRsInstruction ;
								}
								// Between two consecutive SetBrush values, the event goes after
								// the first of them.
								for (int cincr = 0; cincr < (setBrushInstructions.Count - 1); cincr++)
								{
									double refVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr]).InstructionArguments[1].Value)) / 1000);
									double nextVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr + 1]).InstructionArguments[1].Value)) / 1000);
									if ((refVal <= NewSetBrush.x) && (NewSetBrush.x <= nextVal))
									{
										return (RsInstruction)setBrushInstructions[cincr];
									}
								}
								// Past the last SetBrush value and up to the current target, the
								// event goes after the last SetBrush.
								double chlastVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1]).InstructionArguments[1].Value)) / 1000);
								if ((chlastVal <= NewSetBrush.x) && (NewSetBrush.x <= currentTarget.Transform.X))
								{
									return (RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1];
								}

							}
							if (selectedTriggerAxis == "Y")
							{

								double prevInstX = (Convert.ToDouble(((RsInstruction)setBrushInstructions[0]).InstructionArguments[2].Value)) / 1000;
								if ((prevTarget.Transform.Y <= NewSetBrush.y) && (NewSetBrush.y <= prevInstX))
								{
									return prevRsInstruction;
								}
								for (int cincr = 0; cincr < (setBrushInstructions.Count - 1); cincr++)
								{
									double refVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr]).InstructionArguments[2].Value)) / 1000);
									double nextVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr + 1]).InstructionArguments[2].Value)) / 1000);
									if ((refVal <= NewSetBrush.y) && (NewSetBrush.y <= nextVal))
									{
										return (RsInstruction)setBrushInstructions[cincr];
									}
								}
								double chlastVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1]).InstructionArguments[2].Value)) / 1000);
								if ((chlastVal <= NewSetBrush.y) && (NewSetBrush.y <= currentTarget.Transform.Y))
								{
									return (RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1];
								}
							}
							else if (selectedTriggerAxis == "Z")
							{
								double prevInstX = (Convert.ToDouble(((RsInstruction)setBrushInstructions[0]).InstructionArguments[3].Value)) / 1000;
								if ((prevTarget.Transform.Z <= NewSetBrush.z) && (NewSetBrush.z <= prevInstX))
								{
									return prevRsInstruction;
								}
								for (int cincr = 0; cincr < (setBrushInstructions.Count - 1); cincr++)
								{
									double refVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr]).InstructionArguments[3].Value)) / 1000);
									double nextVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr + 1]).InstructionArguments[3].Value)) / 1000);
									if ((refVal <= NewSetBrush.z) && (NewSetBrush.z <= nextVal))
									{
										return (RsInstruction)setBrushInstructions[cincr];
									}
								}
								double chlastVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1]).InstructionArguments[3].Value)) / 1000);
								if ((chlastVal <= NewSetBrush.z) && (NewSetBrush.z <= currentTarget.Transform.Z))
								{
									return (RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1];
								}
							}
						}
						else if (directionSeq == DirectionSequence.NEGATIVE)
						{
							// NEGATIVE direction repeats the same three tests with every
							// comparison reversed, for strokes moving towards smaller values.
							if (selectedTriggerAxis == "X")
							{
								double prevInstX = (Convert.ToDouble(((RsInstruction)setBrushInstructions[0]).InstructionArguments[1].Value)) / 1000;
								if ((prevTarget.Transform.X >= NewSetBrush.x) && (NewSetBrush.x >= prevInstX))
								{
									return prevRsInstruction;
								}
								for (int cincr = 0; cincr < (setBrushInstructions.Count - 1); cincr++)
								{
									double refVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr]).InstructionArguments[1].Value)) / 1000);
									double nextVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr + 1]).InstructionArguments[1].Value)) / 1000);
									if ((refVal >= NewSetBrush.x) && (NewSetBrush.x >= nextVal))
									{
										return (RsInstruction)setBrushInstructions[cincr];
									}
								}
								double chlastVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1]).InstructionArguments[1].Value)) / 1000);
								if ((chlastVal >= NewSetBrush.x) && (NewSetBrush.x >= currentTarget.Transform.X))
								{
									return (RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1];
								}
							}
							if (selectedTriggerAxis == "Y")
							{

								double prevInstY = (Convert.ToDouble(((RsInstruction)setBrushInstructions[0]).InstructionArguments[2].Value)) / 1000;
								if ((prevTarget.Transform.Y >= NewSetBrush.y) && (NewSetBrush.y >= prevInstY))
								{
									return prevRsInstruction;
								}
								for (int cincr = 0; cincr < (setBrushInstructions.Count - 1); cincr++)
								{
									double refVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr]).InstructionArguments[2].Value)) / 1000);
									double nextVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr + 1]).InstructionArguments[2].Value)) / 1000);
									if ((refVal >= NewSetBrush.y) && (NewSetBrush.y >= nextVal))
									{
										return (RsInstruction)setBrushInstructions[cincr];
									}
								}
								double chlastVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1]).InstructionArguments[2].Value)) / 1000);
								if ((chlastVal >= NewSetBrush.y) && (NewSetBrush.y >= currentTarget.Transform.Y))
								{
									return (RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1];
								}
							}
							else if (selectedTriggerAxis == "Z")
							{
								double prevInstZ = (Convert.ToDouble(((RsInstruction)setBrushInstructions[0]).InstructionArguments[3].Value)) / 1000;
								if ((prevTarget.Transform.Z >= NewSetBrush.z) && (NewSetBrush.z >= prevInstZ))
								{
									return prevRsInstruction;
								}
								for (int cincr = 0; cincr < (setBrushInstructions.Count - 1); cincr++)
								{
									double midval1 = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr]).InstructionArguments[3].Value)) / 1000);
									double midval2 = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[cincr + 1]).InstructionArguments[3].Value)) / 1000);
									if ((midval1 >= NewSetBrush.z) && (NewSetBrush.z >= midval2))
									{
										return (RsInstruction)setBrushInstructions[cincr];
									}
								}
								double chlastVal = ((Convert.ToDouble(((RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1]).InstructionArguments[3].Value)) / 1000);
								if ((chlastVal >= NewSetBrush.z) && (NewSetBrush.z >= currentTarget.Transform.Z))
								{
									return (RsInstruction)setBrushInstructions[setBrushInstructions.Count - 1];
								}
							}
						}
					}
					else
					{
						// No SetBrush instructions yet: the event directly follows the previous
						// paint instruction.
						return prevRsInstruction;
					}
				}
				else
				{
					return prevRsInstruction ;
				}
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
			// Reached when no interval matched or an exception was logged; the caller then skips
			// this event.
			return null;
		}
		/// <summary>
		/// Applies every pending event inside one "Add Event" undo step. For each event, it removes
		/// the marker, finds the instruction the event must follow, and inserts the node and
		/// instruction. Then it logs success or failure and resets the list to the placeholder.
		/// Events are processed in Hashtable order, and each lookup sees instructions inserted for
		/// earlier events.
		/// </summary>
		private void btnAddEvent_Click(object sender, System.EventArgs e)
		{
		    this.undoAddEventStepName = "Add Event";
			if (this.undoAddEventStepName != null)
			{
				PaintAddin.UndoStepStart(this.undoAddEventStepName, false);
			}
			try
			{
				bool foundPath = false;
				string eveAdded = string.Empty;
				Helper.SyncValidActiveTask(currentTask);
				// The active procedure is set back to the one captured at the last sync, so the
				// inserts land in the path this panel was opened for.
				if (stn.ActiveTask.ActivePathProcedure != null )
				{
					if(stn.ActiveTask.ActivePathProcedure != activeProc)
				    {
				        stn.ActiveTask.ActivePathProcedure = activeProc;
				    }
				    
				}
				Cursor.Current = Cursors.Hand;
				int eventsvalue = eventList.Count;
				foreach (DictionaryEntry entry in eventList)
				{
					EventsBeingAdded eve = (EventsBeingAdded)entry.Value;
					IndicatorObject obj = eve.EventObject;
					// The marker is removed before the insertion is tried, so it is gone even when
					// no anchor instruction is found.
					obj.Remove();
					int brushNumber = eve.EventBrushNumber;
					string applicatorNumber = eve.EventApplicatorNumber;
					string conditionalParameter = eve.ConditionalParameter;
                    Vector3 newVectorPosition = eve.EventPosition;
                    RsInstruction rsInstructionToExtract =
                        GetPrevRsInstruction_Basedon_MajorAxis(newVectorPosition, selectedNode);
                    TreeNode prevNode = null;
					if (rsInstructionToExtract != null)
					{
					    prevNode = Helper.GetNodeFromUniqueId((rsInstructionToExtract).UniqueId);
					    if (prevNode != null)
					    {
					        AddActionInstructions(rsInstructionToExtract, prevNode, selectedNode, newVectorPosition, brushNumber,applicatorNumber,conditionalParameter);
					    }
					    
						// Set when an anchor instruction was found, even if its browser node could
						// not be located and nothing was inserted.
						foundPath = true;
					}
				}

				if (foundPath)
				{
					PaintAddin.OutputLog(LogMessageSeverity.Information, ((RsTask)stn.ActiveTask).Parent.ToString(), ResManager.GetString("MSG_EVENT_ADDED"));
				}
				else
				{
					PaintAddin.OutputLog(LogMessageSeverity.Warning, ((RsTask)stn.ActiveTask).Parent.ToString(), ResManager.GetString("Path is invalid, Event(s) not added"));
				}
				// After Apply, the panel returns to its initial state. toolIndicatorCount is left
				// as it is, so events inserted here still count towards the cap.
				btnAddEvent.Enabled = false;
				this.stateOfAddButton = true;

				eventList.Clear();
				lvEvents.Items.Clear();
				lvEvents.Items.Add("<Add Event>");
				numericUpDown1.Text = "0.00";
				if (lvEvents.Items.Count > 0)
				{
					lvEvents.Items[0].Focused = true;
				}
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
			finally
			{
				// Always runs, so the undo step opened above is closed even when an exception was
				// logged.
				if (this.undoAddEventStepName != null)
				{
					PaintAddin.UndoStepEnd();
					this.undoAddEventStepName = null;
				}
			}
		}

		/// <summary>
		/// Returns the colour field of the brush specification line numbered brushNumber. The line
		/// number is the position among non-empty lines, starting at 1, matched against the key's
		/// text. It returns CornflowerBlue's ARGB text when no brushes are loaded, and an empty
		/// string when the number has no line or an error occurs.
		/// </summary>
		private String GetColorFromBrushSpecification(string brushNumber)
		{
			string brushSpecification = string.Empty;
			try
			{
				Hashtable htUpdatedBrushVal = GetAllBrushes();
				if (htUpdatedBrushVal.Count > 0)
				{
					foreach (DictionaryEntry entry in htUpdatedBrushVal)
					{
						if (brushNumber == entry.Key.ToString())
						{
							// Fields are comma-separated; index 2 holds the colour that the caller
							// parses as an ARGB integer.
							string[] strtaxx = entry.Value.ToString().Split(new char[] { ',' });
							brushSpecification = strtaxx[2].ToString();
							return brushSpecification;
						}
					}
				}
				else
				{
                    PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "Brush Specification not present,Default color will be used");
					brushSpecification = Color.CornflowerBlue.ToArgb().ToString();
					return brushSpecification;
				}
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
			return brushSpecification;
		}
		/// <summary>
		/// Reads BrushSpecification\&lt;brushDefn&gt;.bs under the controller's base directory into
		/// a table keyed 1, 2, 3 and so on by non-empty line. A missing folder shows a message box
		/// and a missing file is logged. An empty definition name gives an empty table.
		/// </summary>
		private Hashtable GetAllBrushes()
		{
			Hashtable htBrushes = new Hashtable();
			String targetDir = this.rsControllerInfo.BaseDirectory;
			int brushcount = 0;
			if (Directory.Exists(targetDir + "\\BrushSpecification"))
			{
				if (PaintAddin.brushDefn != "")
				{
					if (File.Exists(targetDir + "\\BrushSpecification\\" + PaintAddin.brushDefn + ".bs"))
					{
						using (StreamReader readr = File.OpenText(targetDir + "\\BrushSpecification\\" + PaintAddin.brushDefn + ".bs"))
						{
							string stmsg = readr.ReadLine();
							while (stmsg != null)
							{
								if (stmsg != "")
								{
									brushcount++;
									htBrushes.Add(brushcount, stmsg);
								}
								stmsg = readr.ReadLine();
							}
							readr.Close();

						}
					}
					else
					{
                        PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "BrushSpecification File does not exist");
					}
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Please Define a Brush Specification", "Add Event: ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			return htBrushes;
		}
        
		/// <summary>
		/// Discards pending events without inserting anything. It removes their markers, resets the
		/// list, position and applicator, and disables Apply. toolIndicatorCount is recounted from
		/// the tree, so the cap counts only SetBrush nodes that really exist.
		/// </summary>
		private void btnCancelButton_Click(object sender, EventArgs e)
		{
			foreach (DictionaryEntry entry in eventList)
			{
				EventsBeingAdded eve = (EventsBeingAdded)entry.Value;
				IndicatorObject obj = eve.EventObject;
				if (obj != null)
				{
					obj.Remove();
				}
			}
			numericUpDown1.Text = "0.00";
			if (cbApplicatorNumber.Items.Count > 0)
			{
				cbApplicatorNumber.SelectedIndex = 0;
			}
			eventList.Clear();
			lvEvents.Items.Clear();
			lvEvents.Items.Add("<Add Event>");
			btnAddEvent.Enabled = false;
			ArrayList temp = this.GetAllAssociatedActionIntructions(this.selectedNode);
		    this.toolIndicatorCount = temp.Count;
            if (lvEvents.Items.Count > 0)
			{
				lvEvents.Items[0].Focused = true;
			}
		}

		private void lvEvents_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{

		}

		/// <summary>
		/// Enter is ignored. Escape closes the editor through the browser window, without the
		/// marker and handler cleanup that OnCloseClick does.
		/// </summary>
		private void AddEvent_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Enter)
			{
                return;
			}
			if (e.KeyChar == (char)Keys.Escape)
			{
				PaintAddin.browserWindow.ClosePropertiesSettingEditor();
			}
		}

		/// <summary>
		/// Focusing the placeholder switches the picker to geometry mode for the next pick; any
		/// other selection loads that event into the controls.
		/// </summary>
		private void lvEvents_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvEvents.SelectedItems != null && lvEvents.SelectedIndices != null)
			{
				if (lvEvents.SelectedItems.Count == 1 && lvEvents.SelectedIndices.Count == 1 && lvEvents.FocusedItem != null && lvEvents.FocusedItem.Text == "<Add Event>")
				{
					if (GraphicControl.ActiveGraphicControl != null)
					{
						if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode != SelectionModes.Geometry)
						{
							GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Geometry;
						}
					}
				}
				else
				{
					UpdateUI();
				}
			}
		}

		/// <summary>
		/// Removing twice also detaches a second subscription of the same handler.
		/// </summary>
		private void UninitializePick()
		{
			GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
			GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
		}

		/// <summary>
		/// Subscribes the pick handler and sets geometry picking with a dark blue selection colour.
		/// The handler stays attached until it is removed on close, at the event cap or by another
		/// removal call.
		/// </summary>
		private void IntializePick()
		{
			GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick_Events);
			if (GraphicControl.ActiveGraphicControl != null)
			{
				if (GraphicControl.ActiveGraphicControl.Picker != null)
				{
					GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Geometry;
				}
			}
			PaintAddin.GetGraphicControl().Picker.SelectionColor = Color.DarkBlue;
		}
		/// <summary>
		/// Loads the focused event's applicator, brush number and trigger-axis position, shown in
		/// millimetres to three decimals. Setting the controls raises their change handlers, which
		/// write the same values back into the event.
		/// </summary>
		private void UpdateUI()
		{
			if (eventList.Count > 0)
			{
				if (lvEvents.FocusedItem != null)
				{
					EventsBeingAdded eve = eventList[this.lvEvents.FocusedItem.Text] as EventsBeingAdded;
					if (eve != null)
					{
						this.cbApplicatorNumber.SelectedItem = eve.EventApplicatorNumber;
						this.numBrushNumber.Value = eve.EventBrushNumber;
						if (eve.EventObject.ActiveEventObjectAxis == IndicatorObject.EventObjectAxis.xAxis)
						{
							numericUpDown1.Text = System.Math.Round((eve.EventPosition.x * 1000), 3).ToString();
						}
						else if (eve.EventObject.ActiveEventObjectAxis == IndicatorObject.EventObjectAxis.yAxis)
						{
							numericUpDown1.Text = System.Math.Round((eve.EventPosition.y * 1000), 3).ToString();
						}
						else if (eve.EventObject.ActiveEventObjectAxis == IndicatorObject.EventObjectAxis.zAxis)
						{
							numericUpDown1.Text = System.Math.Round((eve.EventPosition.z * 1000), 3).ToString();
						}
					}
				}
			}
		}
		/// <summary>
		/// Deletes the focused pending event and its marker, then refocuses the first item. The
		/// placeholder has no eventList entry, so the null check leaves it in place.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (eventList.Count > 0)
			{
				if (lvEvents.FocusedItem != null)

					if (lvEvents.FocusedItem.ToString() != "<Add Event>")
					{
						EventsBeingAdded eventsBeingAdded = this.eventList[this.lvEvents.FocusedItem.Text] as EventsBeingAdded;
						if (eventsBeingAdded != null)
						{
							IndicatorObject indicatorObject = eventsBeingAdded.EventObject;
							indicatorObject.Remove();
							this.eventList.Remove(this.lvEvents.FocusedItem.Text);
							this.lvEvents.Items.RemoveAt(lvEvents.FocusedItem.Index);
							lvEvents.Refresh();
							if (lvEvents.Items.Count > 0)
							{
								lvEvents.Items[0].Focused = true;
							}
						}
					}
			}
		}

		/// <summary>
		/// Edits made while an event is focused change only that event's stored applicator.
		/// </summary>
		private void cbApplicatorNumber_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (eventList.Count > 0 && lvEvents.FocusedItem != null)
			{
				EventsBeingAdded eve = eventList[this.lvEvents.FocusedItem.Text] as EventsBeingAdded;
				if (eve != null)
				{
					eve.EventApplicatorNumber = cbApplicatorNumber.SelectedItem.ToString();
				}
			}
		}

		/// <summary>
		/// Writes the new brush number into the focused event only. The colour of a marker that is
		/// already drawn stays as it is.
		/// </summary>
		private void numBrushNumber_ValueChanged(object sender, EventArgs e)
		{
			if (eventList.Count > 0)
			{
				if (lvEvents.FocusedItem != null)
				{
					EventsBeingAdded eve = eventList[this.lvEvents.FocusedItem.Text] as EventsBeingAdded;
					if (eve != null)
					{
						eve.EventBrushNumber = Convert.ToInt32(numBrushNumber.Value);
					}
				}
			}
		}

		/// <summary>
		/// Selects the current target and runs the view's examine command so the stroke is in view
		/// for picking.
		/// </summary>
		private void ZoomView()
		{
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
			DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(currentTarget);
			CommandBarButton objZoomButton = CommandBarButton.FromID("ViewExamine");
			if (objZoomButton != null)
			{
				objZoomButton.Execute();
			}
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.button1_Click(sender, e);
		}

		/// <summary>
		/// Hides or restores the workpiece groups so picks can reach the path geometry.
		/// </summary>
		private void chkHideWorkpieces_CheckedChanged(object sender, EventArgs e)
		{
			if (chkHideWorkpieces.Checked)
			{
				this.HideWorkpieces();
			}
			else
			{
				this.ShowWorkpieces();
			}
		}

		/// <summary>
		/// Hides only groups that are visible now and remembers them for ShowWorkpieces.
		/// </summary>
		private void HideWorkpieces()
		{
			graphicComponentCollection.Clear();
			Station currentStation = Project.ActiveProject as Station;
			foreach (GraphicComponent gComponent in currentStation.GraphicComponents)
			{
				if (gComponent is GraphicComponentGroup)
				{
					if (gComponent.Visible == true)
					{
						gComponent.Visible = false;
						graphicComponentCollection.Add(gComponent);
					}

				}
			}
		}
		/// <summary>
		/// Shows only the remembered groups, then forgets them, so calling it again does nothing.
		/// </summary>
		internal void ShowWorkpieces()
		{
			foreach (GraphicComponent gComponent in graphicComponentCollection)
			{
				if (gComponent is GraphicComponentGroup)
				{
					gComponent.Visible = true;
				}
			}
			graphicComponentCollection.Clear();
		}

		/// <summary>
		/// Writes the chosen condition ("Disabled", "True" or "False") into the focused event.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (eventList.Count > 0)
			{
                if (lvEvents.FocusedItem != null)
                {
                    EventsBeingAdded eve = eventList[this.lvEvents.FocusedItem.Text] as EventsBeingAdded;
                    if (eve != null)
                    {
                        eve.ConditionalParameter = comboBox1.SelectedItem.ToString();
                    }
                }
            }
		}
	}
}
