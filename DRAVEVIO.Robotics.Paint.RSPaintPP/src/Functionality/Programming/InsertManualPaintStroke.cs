/*
 * Builds a paint stroke from surface picks. After Start, each pick adds a robtarget, a target and
 * a paint instruction to the active procedure, and adds a node to a new tree stroke placed after
 * the selected one. Orientation comes from the face's inward normal and an edge tangent. From the
 * second pick on, it follows the travel direction and is aligned with the previous target. Finish
 * makes the first point a transport move, shifts the end targets by template offsets and inserts
 * start and end SetBrush events. State shared between picks lives in fields, so a stroke runs
 * Start, then picks, then Finish or Clear.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Delete;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Grid;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.PaintPreference;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming
{
    /// <summary>
    /// To create an instance of InsertManualPaintStroke class.
    /// </summary>
    public class InsertManualPaintStroke : SettingEditor
    {
        /// <summary>
        /// Tells AddRsSetBrushEvent which of the two events it is building. Callers pass the member
        /// name through ToString(), and the method compares the strings.
        /// </summary>
        enum SetBrushPosition
        {
            /// <summary>
            /// Start event: uses the start brush number and the approach major axis, and goes after
            /// the first point's instruction.
            /// </summary>
            Start,
            /// <summary>
            /// End event: uses the end brush number and the depart major axis, and is also added to
            /// PaintAddin.arrEndSetBrushList.
            /// </summary>
            End
        }
        #region Private Members

        /// <summary>
        /// variable for  nodeStroke
        /// </summary>
        private NodeStroke nodeStroke;

        /// <summary>
        /// variable for paintPreferences
        /// </summary>
        private PaintPreferences PpPreferences;

        /// <summary>
        /// variable for station
        /// </summary>
        private Station stn;

        /// <summary>
        /// variable for boolean
        /// </summary>
        private bool isProcessDefinitionAvailable;

        /// <summary>
        /// variable for string of speed data
        /// </summary>
        private string speedData;

        /// <summary>
        /// variable for string of zone data
        /// </summary>
        private string zoneData;

        /// <summary>
        /// variable for RSInstruction
        /// </summary>
        private RsInstruction rsInstrInsertAfter;

        /// <summary>
        /// variable for boolean
        /// </summary>
        private bool IsLastNode;

        /// <summary>
        /// variable for RSPath procedure 
        /// </summary>
        private RsPathProcedure OldActivePath;

        /// <summary>
        /// variable for conveyor
        /// </summary>
        private bool isConveyorPresent;

        /// <summary>
        /// variable for boolean
        /// </summary>
        private bool bStartKeyValidate;

        /// <summary>
        /// variable for string of workObject
        /// </summary>
        private string workObject;

        /// <summary>
        ///  variable for decimal of location X
        /// </summary>
        private decimal locationX;

        /// <summary>
        ///  variable for decimal of location Y
        /// </summary>
        private decimal locationY;

        /// <summary>
        /// variable for decimal of location Z
        /// </summary>
        private decimal locationZ;

        /// <summary>
        /// variable for string of undo finish step name
        /// </summary>
        private string undoFinishStepName;

        /// <summary>
        /// Keeping track of the current paint stroke with which you are working
        /// with.
        /// </summary>
        private NodeStroke _currentPaintStroke;

        /// <summary>
        /// object of delete class
        /// </summary>
        private Delete delete;

        /// <summary>
        /// The count of the PaintStroke which ID is added automatically
        /// </summary>
        public static int countPs;

        #endregion

        #region Private data members


        /// <summary>
        /// Holds the active project as a Station, refreshed by InitializeEdit. LoadTemplate,
        /// SelectTemplateUsingTemplate, the picker handler and AddRsSetBrushEvent read the active
        /// task through it, alongside the separately kept stn.
        /// </summary>
        private Station station;
        /// <summary>
        /// The station's active task, captured once in InitializeEdit. Work objects, tool data,
        /// process definitions and external axis values are read from it, so it must be set before
        /// LoadWorkObjects or any pick.
        /// </summary>
        private RsTask rsTask;

        /// <summary>
        /// Overwritten with every procedure-level browser node visited while the picker handler
        /// searches for the active path's node.
        /// </summary>
        private TreeNode CurrentNode;
        /// <summary>
        /// Set to the first paint node added to each new stroke.
        /// </summary>
        private NodePaintL FirstPaintLToEachPS;
        /// <summary>
        /// Set in OnFinishClick from the first and second point positions. AddRsSetBrushEvent uses
        /// it to choose which of arguments 1 to 3 of the start event receives a coordinate.
        /// </summary>
        private IndicatorObject.EventObjectAxis AppMajorAxis;
        /// <summary>
        /// Same as AppMajorAxis, but taken from the last and second-to-last points, and used for
        /// the end event.
        /// </summary>
        private IndicatorObject.EventObjectAxis DepMajorAxis;
        /// <summary>
        /// Controller data for the task being edited, found in InitializeEdit. Its BaseDirectory
        /// locates the brush specification and robdata files, ShortName keys the program
        /// association lookup, and BellChecked persists the bell checkbox.
        /// </summary>
        private PpRsControllerInfo rsControllerInfo;
        /// <summary>
        /// The first point's position converted from millimetres to metres in OnFinishClick, before
        /// the offset shift. It is passed to CreateSetBrush as the start event position.
        /// </summary>
        private Vector3 vec3StartingEvent;
        /// <summary>
        /// The last point's position in metres, taken before the offset shift and used as the end
        /// event position.
        /// </summary>
        private Vector3 vec3EndingEvent;
        /// <summary>
        /// The tree node whose instruction the start SetBrush is inserted after; in CreateSetBrush
        /// it is always the stroke's first node.
        /// </summary>
        private TreeNode tnPreviousToAppSetBrush;
        /// <summary>
        /// The tree node whose instruction the end SetBrush is inserted after: the point just
        /// before the last one once the end node is in the tree.
        /// </summary>
        private TreeNode tnPreviousToDepSetBrush;
        public static int iCount;
        public static int isClosedClick;
        /// <summary>
        /// Distance in millimetres between the last two points, measured in OnFinishClick from
        /// positions read before the depart offset is applied.
        /// </summary>
        private double DisBtwEndEventAndprevPaintL;
        /// <summary>
        /// Set when OnDispose removes a stroke that already had two or more points.
        /// </summary>
        private bool bFinished;
        /// <summary>
        /// Incremented once per line of the brush specification file by LoadBrushNumbers; only
        /// InitializeObjects sets it back to zero.
        /// </summary>
        private int lineCount;
        /// <summary>
        /// Display text of the paint node a SetBrush event is built on. The end event overwrites
        /// the value left by the start event.
        /// </summary>
        private string paintLInfoForSetBrush;

        /// <summary>
        /// To hold the list of all PaintL inside PaintStroke.
        /// </summary>
        internal static List<PaintInstructionNode> arrlist;

        /// <summary>
        /// X axis captured from the second target of a stroke for the bell option; it is only
        /// captured while clickedInTheBeginning is set and isSecondRobTarget is not.
        /// </summary>
        Vector3 xMO = new Vector3(0, 0, 0);
        /// <summary>
        /// Y axis captured together with xMO.
        /// </summary>
        Vector3 yMO = new Vector3(0, 0, 0);
        /// <summary>
        /// Inward surface normal captured together with xMO. It becomes the Z axis of later bell
        /// targets once isSecondRobTarget is set.
        /// </summary>
        Vector3 normalMO = new Vector3(0, 0, 0);

        /// <summary>
        /// Working work object's matrix in global coordinates
        /// </summary>
        private Matrix4 workObjectGlobalMatrix;

        /// <summary>
        /// the current task of program editting
        /// </summary>
        private LgTask currentTask;

        /// <summary>
        /// Flag set when the finish of a PaintStroke has been requested
        /// </summary>
        public static bool isFinishClicked = false;

        /// <summary>
        /// Name of the controller the editor works on
        /// </summary>
        private static string ctrlName = string.Empty;

        /// <summary>
        /// the path of active procedure
        /// </summary>
        private RsPathProcedure activeProc;

        /// <summary>
        /// varibale for string of transport speed data
        /// </summary>
        private string transportSpeedData;

        /// <summary>
        /// variable for string of transport zone data
        /// </summary>
        private string transportZoneData;

        /// <summary>
        /// Count keeps track of how many times insert path button is clicked.
        /// </summary>
        private int clickCount;

        /// <summary>
        /// Keeps track of the global normal vector to the surface where we will 
        /// be adding the path
        /// </summary>
        private Vector3 globalNormalVector;

        /// <summary>
        /// Keeps tracks of all the PaintL isntructions added to the path
        /// </summary>
        private ArrayList currentPaintstrokeCollection;

        /// <summary>
        /// Boolean which keeps track as to whether axis calculation in 180/-180 axis has taken
        /// place or not
        /// </summary>
        private bool isAxisDOF = false;

        /// <summary>
        /// The worknode for the path to which we are adding PaintL instructions
        /// </summary>
        private TreeNode workingnode;

        /// <summary>
        /// The current procedure path to which we are adding PaintL instructions
        /// </summary>
        private RsPathProcedure myPath;

        /// <summary>
        /// The Face to which we are adding the PaintL instruction
        /// </summary>
        private Face objectFace;

        /// <summary>
        /// The previous Face to which we previously added the PaintL instruction
        /// </summary>
        private Face prevObjectFace;

        /// <summary>
        /// The flag to keep track of whether second RobTarget has been created.
        /// </summary>
        private bool isSecondRobTarget;

        /// <summary>
        /// Thde flag indicating if first point is clicked.
        /// </summary>
        private bool clickedInTheBeginning;

        /// <summary>
        /// The flag indicating the end point was clicked.
        /// </summary>
        private bool isFinish = false;

        /// <summary>
        /// The selected axis of approach
        /// </summary>
        private Axis selectedAxisApproach;

        /// <summary>
        /// The selected axis of departure
        /// </summary>
        private Axis selectedAxisDepart;

        #endregion

        #region Controls

        /// <summary>
        /// Container for the tooltip component; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Enabled after every pick and disabled again by Start, Finish and Clear itself. Its key
        /// presses go to ActiveGraphicControl_KeyPress, so S and C work while it has focus.
        /// </summary>
        private System.Windows.Forms.Button btnClear;
        /// <summary>
        /// Drop-down list of work object names. Its preset entry is replaced by the template and
        /// task lists, and on Click by cbWorkObject_Click.
        /// </summary>
        private System.Windows.Forms.ComboBox cbWorkObject;
        private System.Windows.Forms.Label lblEndingBrushNumber;
        private System.Windows.Forms.Label lblStartingBrushNumber;
        private System.Windows.Forms.Label lblWorkObject;
        private System.Windows.Forms.Panel pnlInsertPaintStroke;
        private System.Windows.Forms.Label lblDefaultTemplate;
        private System.Windows.Forms.ComboBox cbTemplate;
        private System.Windows.Forms.Label lblTool;
        private System.Windows.Forms.ComboBox cbTool;
        /// <summary>
        /// One button whose Text drives btnFinish_Click: "Start" begins a stroke, "Finish"
        /// completes it, and "Continue" resumes picking after the paint ribbon tab was left. Enable
        /// and the ribbon handler rewrite the text.
        /// </summary>
        private System.Windows.Forms.Button btnFinish;
        /// <summary>
        /// Hidden and ten pixels high. Its Click also runs btnCreate_Click, and OnFinishClick gives
        /// it focus.
        /// </summary>
        private System.Windows.Forms.Button btnInsertPaintStroke;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Range 0 to 99. It sits in the left column of its table even though its label is in the
        /// right one.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEndBrushNumber;
        /// <summary>
        /// Range 0 to 99. The value is stored as the BrushNumber attribute on every paint
        /// instruction and as argument 0 of the start SetBrush.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numStartBrushNumber;
        /// <summary>
        /// When checked, targets after the first keep the X and Y axes of an earlier target instead
        /// of facing the travel direction, and earlier targets are not rewritten. Its state is
        /// mirrored into rsControllerInfo.BellChecked.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxMaintainOrientation;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnCreateGrid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnClose;

        #endregion


        #region Private Methods

        /// <summary>
        /// Method to initialize all the objects
        /// </summary>
        private void InitializeObjects()
        {
            // Single instance of a new nodestroke
            nodeStroke = null;

            // The as cast gives null when the active project is not a station; stn is not
            // refreshed later, unlike station.
            stn = Project.ActiveProject as Station;
            // Flag to check whether RsPaintProcess definition is available
            isProcessDefinitionAvailable = false;

            // Storing of applicator speed and zone data as strings
            speedData = string.Empty;
            // Filled from the selected template. Speed lands in argument 2 and zone in argument 4
            // of each new paint instruction.
            zoneData = string.Empty;

            // Variable to hold the PaintL instruction to insert it after in the path
            rsInstrInsertAfter = null;

            // Variable to make sure that additional calculations are performed when
            // you are adding a PaintL to the end of procedure.
            IsLastNode = false;

            // The selected path when the tool was called
            OldActivePath = null;

            // Variable to keep track of existence of conveyor
            isConveyorPresent = false;

            // Validating keypress event 
            bStartKeyValidate = false;

            // The selected workObject
            workObject = string.Empty;

            // The X Y Z positions for a robtarget
            locationX = 0;
            // Positions are kept in millimetres and written to each new paint node.
            locationY = 0;
            // Positions are rounded from the target frame, so they are in the work object's frame.
            locationZ = 0;

            //  Validating undo step
            undoFinishStepName = null;

            // Single instance to keep track of all the nodes belonging to a PaintStroke Node.
            _currentPaintStroke = new NodeStroke();

            // Object to support delete operation.
            delete = new Delete();
            // Read again in InitializeEdit, so both station fields point at the same project after
            // construction.
            station = Project.ActiveProject as Station;
            // Replaced by the first paint node of each new stroke.
            FirstPaintLToEachPS = null;
            // Stays null until InitializeEdit finds the controller; brush and robdata lookups need
            // it.
            rsControllerInfo = null;

            // Only set, never read, within the editor's methods.
            bFinished = false;
            // Counter used by LoadBrushNumbers.
            lineCount = 0;
            // Empty until CreateSetBrush stores a node's text.
            paintLInfoForSetBrush = "";

            // Set by the full constructor. InitializeEdit and the picker handler read its Task and
            // controller.
            currentTask = null;
            // Transport settings apply only to a stroke's first point, written during Finish.
            transportSpeedData = string.Empty;
            // Filled together with transportSpeedData from the selected template.
            transportZoneData = string.Empty;

            // Counts accepted picks in the current stroke. It is 1 on the first pick, and
            // travel-direction orientation starts at 2. Finish resets it.
            clickCount = 0;
            // Overwritten with the inward face normal when a target's frame is built from the
            // travel direction.
            globalNormalVector = new Vector3(0, 0, 0);
            // Robtargets created in the current stroke, cleared by InitializeEdit and Finish.
            currentPaintstrokeCollection = new ArrayList();
            // When true, the travel direction is reversed, which turns the new frame 180 degrees
            // about its Z axis. Only the second pick of a non-bell stroke re-evaluates it.
            isAxisDOF = false;

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public InsertManualPaintStroke()
        {
            // Only the field defaults are set; the controls are not created here, so every UI
            // method needs the three-argument constructor.
            InitializeObjects();
        }

        /// <summary>
        /// Function to initialize what actions are to be peformed when the editor is opened.  This initialzation does the 
        /// following tasks.
        /// 1.  It checks whether there are any paint procedures hightlighted in the browser.  If there are it takes the first
        /// such procedure hightlighted and sets it to the active procedure.
        /// 2.  It then analyzes that procedure for the event dependencies it has on other procedures and iterates through them.
        /// 
        /// If the STEP 2 fails, then it sets the procedure to the old procedure whihc was active when the selection happened.
        /// </summary>
        /// <param name="lgTask">The task in which procedures we are working</param>
        /// <param name="settingCtrl">The pointer to settingscontrol</param>
        /// <param name="selectednode">The selection node</param>
        public InsertManualPaintStroke(LgTask lgTask, SettingCtrl settingCtrl, TreeNode selectednode) :
            base(settingCtrl)
        {
            // Field defaults come first so the controls created next and filled by InitializeEdit
            // start from clean state.
            InitializeObjects();
            InitializeComponent();

            // Must be set before InitializeEdit, which looks up the controller from this task.
            currentTask = lgTask;

            // The editor is opened on a stroke node, or on a procedure node for the procedure's
            // first stroke.
            PaintInstructionNode selectedNodeStroke = selectednode as PaintInstructionNode;

            // A stroke node's parent is its procedure node (a procedure node is its own), which
            // Helper maps to the path procedure.
            NodeProcedure parentNode = selectedNodeStroke.ProcedureNode as NodeProcedure;
            RsPathProcedure path = Helper.GetRsPathProcedure(parentNode);
            // Static; every log message from this editor uses it as its source, including messages
            // from instances created later.
            ctrlName = selectedNodeStroke.ControllerNode.Text;

            // Without a resolved path, the active procedure stays as it was and activeProc stays
            // null.
            if (path != null)
            {
                // Switching the active procedure is its own undo step, so undoing the first pick
                // restores this choice instead of jumping elsewhere.
                try
                {                   
                    // We place an undo at this step because if we don't, undo for the path generation will cause a switching to
                    // the current procedure.  If this undo is placed, then for the first undo, it will just set it to the old
                    // procedure which was active when we called the paint stroke editor i.e. when selection took place.
                    PaintAddin.UndoStepStart("Set as active", false);

                    //Sync the server info to make sure we are on the correct procedure
                    Helper.SyncValidActiveTask(lgTask);

                    // Kept so each pick can force the active procedure back to this path before
                    // adding to it.
                    activeProc = path;
                    // Picks add their instructions to whatever procedure is active, so it is set
                    // before InitializeEdit runs and before any pick.
                    station.ActiveTask.ActivePathProcedure = activeProc;

                    // Shows the newly active procedure in the browser.
                    Helper.HightlightActiveProcedure();

                    // Closes the undo step opened at the start of this block.
                    PaintAddin.UndoStepEnd();
                }
                catch (Exception ex)
                {
                    // A failure is only logged; the editor still opens with the previous active
                    // procedure.
                    PaintAddin.ErrorLog(ex);
                }
            }

            // The selected stroke. The new stroke is inserted right after it, and its last paint
            // node gives the first insertion point; a selected procedure takes it at its start.
            this.workingnode = selectednode;

            // Loads templates, tools, work objects and controller data into the controls, and
            // subscribes the graphics key handler.
            InitializeEdit();
            // With no template, nothing can start: the button still reads "Start" and is disabled.
            if (cbTemplate.Items.Count <= 0)
            {
                // Disabled so btnFinish_Click cannot run btnCreate_Click without a template.
                btnFinish.Enabled = false;
                PaintAddin.OutputLog(LogMessageSeverity.Warning,
                    ctrlName, "Templates not present, please create a template before proceeding");
            }
            else
            {
                // The button reads "Start" at this point, so enabling it lets the user begin a
                // stroke.
                btnFinish.Enabled = true;
            }

            // Nothing to clear yet; the picker handler's finally block enables it after each pick.
            btnClear.Enabled = false;

            // Gives keyboard focus to the template list, whose key handler maps Enter and Esc.
            cbTemplate.SelectAll();
            // Focus makes Enter start the stroke through InsertPaintStroke_KeyPress.
            cbTemplate.Focus();

            // Tells the user the first action; picks are ignored until Start subscribes the
            // picker.
            UIEnvironment.ShowNotificationArea(null, "Click on Start button to begin paintsroke.", null, string.Empty);

            //Deal with skin change
            this.BackColor = UIHelper.GetRSBackGroundColor();
            // Removed again by UnSubscribe when the Close button is used.
            UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
        }

        /// <summary>
        /// Function to be called when you press 'Enter' button on the keyboard when the editor is active.
        /// You can construct a new behaviour to add to a PaintStroke depending upon your needs.
        /// Currently the behaviour is that when you press 'Enter' it just validates true or false to determine 
        /// whether you can create a new PaintL or can finish a Paint Process.
        /// </summary>
        /// <param name="sender">object that sent the event</param>
        /// <param name="e">The Key event argument</param>
        private void ActiveGraphicControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Runs for keys pressed in the graphics view and on the Clear button.
            try
            {
                // S or s starts a stroke if none was started, and finishes one that has at least
                // two points.
                if (e.KeyChar == ('S') ||
                    e.KeyChar == ('s'))
                {
                    // btnCreate_Click sets bStartKeyValidate in its finally block, so the next
                    // test is only reached in a later key press.
                    if (!bStartKeyValidate)
                    {
                        btnCreate_Click(sender, e);
                    }
                    // With a stroke started, S decides between finishing and discarding.
                    else if (bStartKeyValidate)
                    {
                        // A stroke needs at least two points before it can be finished.
                        if (_currentPaintStroke.Nodes.Count >= 2)
                        {
                            // Finishing depends on the button text, so it only completes a stroke
                            // when the button reads "Finish".
                            btnFinish_Click(sender, e);
                        }
                        else
                        {
                            // Fewer than two points: the partial stroke and its instructions are
                            // removed.
                            OnDispose();
                            // Shown in the RobotStudio output after the partial stroke has been
                            // removed.
                            Logger.ActivateMessage(new LogMessage("Invalid Number of PaintL Instruction"));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions from starting or finishing are logged, and the finally block still
                // marks the stroke as started.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:ActiveGraphicControl_KeyPress", ex.Message);
            }
            finally
            {
                // Set even after a failure, so the next S goes to the finish-or-discard branch.
                if (e.KeyChar == ('S') || e.KeyChar == ('s'))
                {
                    bStartKeyValidate = true;
                }
            }

            // A separate try block, so a failure in the S handling cannot stop C from clearing.
            try
            {
                // C or c discards the current stroke.
                if (e.KeyChar == ('C') ||
                   (e.KeyChar == ('c')))
                {
                    // Same as clicking Clear.
                    btnClear_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Clear failures are logged and do not propagate.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:ActiveGraphicControl_KeyPress", ex.Message);
            }
        }

        /// <summary>
        /// Method to read Rob files from streamreader
        /// </summary>
        /// <param name="strFileName">the string of file's path </param>
        private void RobDataReader(string strFileName)
        {
            // Exceptions end the read and are logged. A line that is too short therefore stops
            // processing of the rest of the file.
            try
            {
                // Opened for reading; every non-empty line is examined.
                StreamReader streamReader = File.OpenText(strFileName);
                // Holds the current line; null marks the end of the file.
                string sRead = null;
                // Holds the lowercased sixth field of the current line.
                string strTool = null;
                // Reads to the end of the file, one line at a time.
                while ((sRead = streamReader.ReadLine()) != null)
                {
                    // Blank lines are skipped before splitting.
                    if (sRead != "")
                    {
                        // Splits on single spaces, so consecutive spaces produce empty fields and
                        // shift the positions.
                        string[] str = sRead.Split(' ');
                        // Reads the sixth space-separated field. A non-empty line with fewer than
                        // six fields throws, and the catch ends the read.
                        if (!str[5].Equals(""))
                        {
                            // Lowercased so the prefix test below ignores case.
                            strTool = str[5].ToLower().ToString();
                            // Only names starting with t are kept. For example, a sixth field
                            // "Tool1" becomes "tool1" and is added.
                            if (strTool.StartsWith("t"))
                            {
                                // Added without a duplicate check.
                                cbTemplate.Items.Add(strTool);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged; entries added before the failure stay in the list.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Method to read FIle from directory name 
        /// </summary>
        /// <param name="strdirectName">the string of directname </param>
        private void ReadFilesNameFormDirectory(string strdirectName)
        {
            // Returns quietly when the directory does not exist.
            try
            {
                // Holds the file name being turned into a list entry.
                string strTool = string.Empty;
                // A missing directory adds nothing.
                if (Directory.Exists(strdirectName))
                {
                    // Only files with the template extension are listed.
                    string[] sFiles = Directory.GetFiles(strdirectName, "*.tpl");
                    // Each matching file becomes one entry.
                    foreach (string fi in sFiles)
                    {
                        // Takes the part after the last backslash as the file name.
                        string[] path = fi.Split('\\');
                        // Last segment of the path, for example "Blue.tpl".
                        strTool = path[path.Length - 1];
                        // Always true for the filtered list, so every file is added.
                        if (strTool.EndsWith(".tpl"))
                        {
                            // Removes every ".tpl" occurrence, so "Blue.tpl" becomes "Blue".
                            strTool = strTool.Replace(".tpl", "");
                            // Added without a duplicate check.
                            cbTemplate.Items.Add(strTool);
                        }
                    }//end foreach
                }//end if 
            }//end try
            catch (Exception ex)
            {
                // Logged; entries added before the failure stay.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Method to load paint templates to GUI
        /// </summary>
        private void LoadPaintTemplatesToGUI()
        {
            // Failures are logged and leave the lists as they are.
            try
            {
                // Uses its own station variable instead of the field.
                Station station = Project.ActiveProject as Station;
                // Converts preferences between objects and the string stored on the station.
                XmlObjectSerialization xmlObjectSerialization = new XmlObjectSerialization();
                // Preferences saved on the station take priority over the add-in's global ones.
                if (station.Attributes.ContainsAttributeKey("Preferences"))
                {
                    // The stored value is the serialized preferences string.
                    string sPreferences = station.Attributes["Preferences"].ToString();

                    // The station copy goes into PpPreferences. Later template selection still
                    // reads PaintAddin.PpPreferences.
                    PpPreferences = xmlObjectSerialization.DeserializeObject(sPreferences);
                    // Clears the three lists and loads every template from the station copy.
                    loadPreference(PpPreferences);
                }
                else
                {
                    // Without station preferences, a default is created when the global list is
                    // empty; otherwise the global templates are loaded.
                    if (PaintAddin.PpPreferences.Templates.Count == 0)
                    {
                        // Create a default selection of all the template preferences here.
                        DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate templateDefault = new DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate();
                        // Cleared before the default is added, so it is the only template.
                        PaintAddin.PpPreferences.Templates.Clear();
                        // The default template becomes the single global template.
                        PaintAddin.PpPreferences.Templates.PaintTemplatesList.Add(templateDefault);

                        // The global preferences, now holding only the default, are saved on the
                        // station so later openings take the first branch.
                        string sPreferences = xmlObjectSerialization.SerializeObject(PaintAddin.PpPreferences);
                        // Creates the attribute that the first branch reads next time.
                        station.Attributes.Add("Preferences", sPreferences);

                        // Fills the lists with just the default template.
                        LoadTemplate(templateDefault);
                    }
                    else
                    {
                        // Fills the lists with every global template.
                        loadPreference(PaintAddin.PpPreferences);
                    }
                }
            }

            catch (Exception ex)
            {
                // Logged; the lists keep whatever was added before the failure.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Function to reset after the new iteration
        /// </summary>
        private void ResetCreatePS()
        {
            // Empties the three lists before loadPreference rebuilds them.
            cbTemplate.Items.Clear();
            // The tool list is rebuilt from the templates and the task's tool data.
            cbTool.Items.Clear();
            // The work object list gets its entries back from LoadTemplate and LoadWorkObjects.
            cbWorkObject.Items.Clear();
        }

        /// <summary>
        /// Function to load preferences
        /// </summary>
        /// <param name="preferences">the paintPrefernce object </param>
        private void loadPreference(PaintPreferences preferences)
        {
            // Starts from empty lists so entries from an earlier load are not kept.
            ResetCreatePS();
            // Templates are added in list order; LoadTemplate sets the brush numbers, so the last
            // template's values remain.
            foreach (var paintTemplate in preferences.Templates.PaintTemplatesList)
            {
                // Each call adds its name, tool and tool data, and overwrites the brush numbers.
                LoadTemplate(paintTemplate);
            }
        }

        /// <summary>
        /// Function to load template
        /// </summary>
        /// <param name="template">this object of paint template class</param>
        private void LoadTemplate(DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate template)
        {
            // Failures are logged. A brush number outside 0 to 99 makes the NumericUpDown throw,
            // and the remaining steps are skipped.
            try
            {
                // Load the template into the Template options
                if (!cbTemplate.Items.Contains(template.PaintTemplateName))
                {
                    // Names are added only once.
                    cbTemplate.Items.Add(template.PaintTemplateName);
                }

                // By default add the paint Template tool to the tool box
                if (!cbTool.Items.Contains(template.PaintTool))
                {
                    // The template's tool goes first in the tool list.
                    cbTool.Items.Add(template.PaintTool);
                }
                // Every tool data declared in the active task is offered too.
                foreach (RsDataDeclaration dataDeclaration in station.ActiveTask.DataDeclarations)
                {
                    // Only tool data declarations are considered.
                    if (dataDeclaration is RsToolData)
                    {
                        // The declared name is lowercased but the template tool name is not before
                        // this comparison.
                        if (dataDeclaration.Name.ToLower() != template.PaintTool)
                        {
                            // Avoids duplicates across templates.
                            if (!cbTool.Items.Contains(dataDeclaration.Name))
                            {
                                // Added by its declared name.
                                cbTool.Items.Add(dataDeclaration.Name);
                            }
                        }
                    }
                }


                // By default add the paint Template workobject to the tool box
                if (!cbWorkObject.Items.Contains("wobj0"))
                {
                    cbWorkObject.Items.Add("wobj0");
                }
                // Each loaded template overwrites the brush numbers.
                numStartBrushNumber.Value = template.PaintStartBrushNumber;
                // Same range rule as the start number: 0 to 99.
                numEndBrushNumber.Value = template.PaintEndBrushNumber;
            }
            catch (Exception ex)
            {
                // Logged; later templates are still loaded by the caller's loop.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Function to select template using name
        /// </summary>
        /// <param name="preference">the object of PaintPreference class</param>
        /// <param name="templateName">the string of template name</param>
        private void SelectTemplateUsingName(PaintPreferences preference, string templateName)
        {
            // Every template with this name is applied in turn, so with duplicate names the last
            // one's values remain.
            foreach (var paintTemplate in preference.Templates.PaintTemplatesList)
            {
                // Exact, case-sensitive name match.
                if (paintTemplate.PaintTemplateName == templateName)
                {
                    // Applies the template's selections and speed and zone values.
                    SelectTemplateUsingTemplate(paintTemplate);
                }
            }
        }

        /// <summary>
        /// Function to select template using template 
        /// </summary>
        /// <param name="template">object of paint template class </param>
        private void SelectTemplateUsingTemplate(DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate template)
        {
            // Selecting the template raises SelectedIndexChanged, which calls back here by name.
            // The second pass changes no selection, so the recursion stops.
            try
            {
                // True when the active task declares tool data with exactly the template's tool
                // name.
                bool bToolVal = false;
                // Only names already in the list can be selected.
                if (cbTemplate.Items.Contains(template.PaintTemplateName))
                {
                    // Raises cbTemplate_SelectedIndexChanged if the selection changed.
                    cbTemplate.SelectedItem = template.PaintTemplateName;
                }

                // Tool selection is skipped when the template's tool is not in the list.
                if (cbTool.Items.Contains(template.PaintTool))
                {
                    // Scans the task's declarations to confirm the tool exists.
                    foreach (RsDataDeclaration dataDeclaration in station.ActiveTask.DataDeclarations)
                    {
                        // Only tool data declarations are considered.
                        if (dataDeclaration is RsToolData)
                        {
                            // Exact, case-sensitive match.
                            if (dataDeclaration.Name == template.PaintTool)
                            {
                                // The tool exists in the task.
                                bToolVal = true;
                            }
                        }
                    }
                    // A listed but undeclared tool falls back to the task's active tool.
                    if (bToolVal)
                    {
                        // Selects the template's tool.
                        cbTool.SelectedItem = template.PaintTool;
                    }
                    else
                    {
                        // The active tool's string form is used as the item to select.
                        cbTool.SelectedItem = station.ActiveTask.ActiveTool.ToString();
                    }
                }

                // wobj0 is preferred whenever the list holds it.
                if (cbWorkObject.Items.Contains("wobj0"))
                {
                    // The template does not name a work object, so wobj0 is always chosen.
                    cbWorkObject.SelectedItem = "wobj0";
                }

                // Range 0 to 99; other values throw and the catch logs them.
                numStartBrushNumber.Value = template.PaintStartBrushNumber;
                // Written as argument 0 of the end SetBrush at Finish.
                numEndBrushNumber.Value = template.PaintEndBrushNumber;
                // Speed stored for argument 2 of every new paint instruction.
                speedData = template.PaintSpeed;
                // Zone stored for argument 4 of every new paint instruction.
                zoneData = template.PaintZone;
                // Written to the first point's instruction and node at Finish.
                transportSpeedData = template.PaintTransportSpeed;
                // Paired with transportSpeedData for the first point.
                transportZoneData = template.PaintTransportZone;
            }
            catch (Exception ex)
            {
                // Logged; the values set before the failure remain.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Function to select default paint template
        /// </summary>
        private void SelectDefaultPaintTemplate()
        {
            // Reads the add-in's global preferences, not the station copy held in PpPreferences.
            foreach (var paintTemplate in PaintAddin.PpPreferences.Templates.PaintTemplatesList)
            {
                // Only the template with this exact name is applied; without it nothing is
                // selected.
                if (paintTemplate.PaintTemplateName == "PaintDefaultTemplate")
                {
                    // Sets the selection, brush numbers and speed and zone fields.
                    SelectTemplateUsingTemplate(paintTemplate);
                }
            }
        }

        /// <summary>
        /// Function to load work objects
        /// </summary>
        private void LoadWorkObjects()
        {
            // rsTask must already be set, as InitializeEdit does before calling.
            try
            {
                // Every work object declared in the task is listed.
                foreach (RsDataDeclaration dataDeclaration in rsTask.DataDeclarations)
                {
                    // Only work object declarations are considered.
                    if (dataDeclaration is RsWorkObject)
                    {
                        // wobj0, in any case, is skipped because LoadTemplate already added it.
                        if (dataDeclaration.Name.ToLower() != "wobj0")
                        {
                            // Added by its declared name.
                            cbWorkObject.Items.Add(dataDeclaration.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged; the list keeps what was added.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Function to initilize Edit
        /// </summary>
        private void InitializeEdit()
        {
            // Steps run in order, and any exception skips the rest, so later controls can stay
            // unfilled.
            try
            {
                // Refreshes the field from the active project.
                station = Project.ActiveProject as Station;
                // Keeps the picker out of freehand mode while editing.
                DiableFreehand();

                // Controller info for the controller that owns the edited task; brush, robdata and
                // bell lookups read it.
                rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(currentTask.Task.Parent as RsIrc5Controller);

                // Captured before the lists are loaded, because LoadWorkObjects reads it.
                rsTask = station.ActiveTask;
                
                // Lets S and C control the stroke from the graphics view.
                GraphicControl.ActiveGraphicControl.KeyPress += new KeyPressEventHandler(this.ActiveGraphicControl_KeyPress);
                // Fills the template, tool and work object lists.
                LoadPaintTemplatesToGUI();
                // Applies the global default template, if one exists.
                SelectDefaultPaintTemplate();
                // Adds the task's other work objects after wobj0.
                LoadWorkObjects();
                // A new editor starts with no robtargets.
                currentPaintstrokeCollection.Clear();

                // For Spray Gun Processes this has to be false
                checkBoxMaintainOrientation.Enabled = true;
                // Reset here and then overwritten with the stored controller value below.
                checkBoxMaintainOrientation.Checked = false;

                // Root node of the edited controller's program tree.
                PaintAddin.pPBrowserRootProgramNode = Helper.GetTaskNode(currentTask.Task.Parent.Name);

                // Looks for the program node that contains the editor's stroke or procedure.
                foreach (TreeNode node in PaintAddin.pPBrowserRootProgramNode.Nodes)
                {
                    // The program node above the editor's stroke or procedure.
                    if (node.Text == ((PaintInstructionNode)workingnode).ProgramNode.Text)
                    {
                        // Associations are keyed as "<program>;<controller short name>".
                        object value = PaintAddin.htProgramAssociations[node.Text + ";" + rsControllerInfo.ShortName];
                        // Without an association, brushDefn keeps its previous value.
                        if (value != null)
                        {
                            // Only the first entry of the semicolon list is used.
                            string[] brushDefns = value.ToString().Split(';');
                            // Names the .bs brush specification file read by GetAllBrushes and
                            // LoadBrushNumbers.
                            PaintAddin.brushDefn = brushDefns[0].ToString();
                        }
                    }
                }
                // Labels are localized at run time, replacing the resource keys shown at design
                // time.
                lblDefaultTemplate.Text = ResManager.GetString("L_TEMPLATE");
                // Localized work object label.
                lblWorkObject.Text = ResManager.GetString("L_WORKOBJECT");
                // Localized start brush label.
                lblStartingBrushNumber.Text = ResManager.GetString("L_STARTBRUSHNUMBER");
                // Localized end brush label.
                lblEndingBrushNumber.Text = ResManager.GetString("L_ENDBRUSHNUMBER");
                // Localized tool label.
                lblTool.Text = ResManager.GetString("L_TOOL");
                // Picks are accepted only when the task has this paint process definition, which
                // every new paint instruction references.
                foreach (RsProcessDefinition rsProcessDefinition in rsTask.ProcessDefinitions)
                {
                    // Exact name match.
                    if (rsProcessDefinition.Name.ToString() == "ProcessDefinitions_Paint_0")
                    {
                        // Report that we have found the Paint Process Definition.
                        isProcessDefinitionAvailable = true;
                        break;
                    }
                    else
                    {
                        // Reset for each non-matching entry until a match is found.
                        isProcessDefinitionAvailable = false;
                    }
                }

                // Records whether the controller has the conveyor option.
                if (Helper.FindConveyorOption(stn.ActiveTask.Parent as RsIrc5Controller))
                {
                    // Set once and not cleared by this method.
                    isConveyorPresent = true;
                }

                // Preselects the most recently saved template file when the template directory
                // exists.
                if (Directory.Exists(DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport.AppSettings.cDefaultProcTemplateDirectory))
                {
                    // Helper returns an empty string when there is nothing to use.
                    string fileName = Helper.GetLastSavedFile(DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport.AppSettings.cDefaultProcTemplateDirectory);
                    // An empty name leaves the current selection.
                    if (fileName != "")
                    {
                        // Strips the extension, for example "Blue.tpl" becomes "Blue".
                        fileName = fileName.Replace(".tpl", "");
                        // Shows the file name as the template text.
                        cbTemplate.Text = fileName;
                    }
                }


                // Restores the last bell choice for this controller. If this changes the checkbox,
                // its handler writes the same value back.
                checkBoxMaintainOrientation.Checked = rsControllerInfo.BellChecked;

            }
            catch (Exception ex)
            {
                // Logged; controls not yet filled stay empty.
                PaintAddin.ErrorLog(ex);
            }
        }


        /// <summary>
        /// Method to disable the freehandmode
        /// </summary>
        private static void DiableFreehand()
        {
            // Called at editor start and again on every pick, so freehand mode is off while
            // targets are placed.
            GraphicControl.ActiveGraphicControl.Picker.FreehandMode = FreehandMode.DisableFreehand;
        }

        /// <summary>
        /// Method to load brush numbers
        /// </summary>
        public void LoadBrushNumbers()
        {
            // Missing file errors are logged.
            try
            {
                // Brush specifications live under the controller's base directory.
                string defaultPath = rsControllerInfo.BaseDirectory;

                // A missing folder only shows a message; a missing file inside it throws and is
                // logged.
                if (Directory.Exists(defaultPath + "\\BrushSpecification"))
                {
                    // File name is "<brushDefn>.bs" in the BrushSpecification folder.
                    using (StreamReader sr = File.OpenText(defaultPath + "\\BrushSpecification\\" + PaintAddin.brushDefn + ".bs"))
                    {
                        // Counts every line, blank ones included.
                        while (sr.ReadLine() != null)
                        {
                            // Adds to the running total without resetting it first.
                            lineCount++;
                        }
                    }
                }
                else
                {
                    // Modal message; the count stays unchanged.
                    MessageBox.Show("Please Define a Brush Specification", "Insert Paint Stroke", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Property for title string
        /// </summary>
        public override string Title
        {
            // Shown as the editor's title by the setting control host.
            get
            {
                // Looked up in the resources at every read.
                return ResManager.GetString("Insert PaintStroke");
            }
        }

        /// <summary>
        /// Method to load tool name 
        /// </summary>
        private void LoadToolName()
        {
            // Tool data file under HOME\robdata in the controller's base directory.
            string strToolName = rsControllerInfo.BaseDirectory + "\\HOME\\robdata\\robdata.sys";
            // A missing file adds nothing.
            if (File.Exists(strToolName))
            {
                // Adds names from the file to the template list.
                RobDataReader(strToolName);
            }
        }

        /// <summary>
        /// Function to get the off set
        /// </summary>
        /// <param name="strOffsetLoc">the string of offset location </param>
        /// <returns>offset</returns>
        private double GetOffset(string strOffsetLoc)
        {
            // Returns 0 when no template matches the selected template text or the key is unknown.
            double offset = 0;
            // Failures are logged, and whatever was found so far is returned.
            try
            {
                // Reads the global template list.
                if (PaintAddin.PpPreferences.Templates.PaintTemplatesList.Count > 0)
                {
                    // The first template whose name matches decides the value.
                    foreach (DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate paintTemplate in PaintAddin.PpPreferences.Templates.PaintTemplatesList)
                    {
                        // Matches the selected template's name exactly.
                        if (paintTemplate.PaintTemplateName == cbTemplate.Text)
                        {
                            // Case-insensitive key: "approachingOffset" and "APPROACHINGOFFSET"
                            // both match.
                            if (strOffsetLoc.ToUpper() == "APPROACHINGOFFSET")
                            {
                                // Used by OnFinishClick to move the first point.
                                offset = paintTemplate.PaintApproachingOffset;
                                // Ends the search at the first matching template.
                                break;
                            }
                            else if (strOffsetLoc.ToUpper() == "DEPARTINGOFFSET")
                            {
                                // Used by OnFinishClick to move the last point.
                                offset = paintTemplate.PaintDepartingOffset;
                                // Ends the search at the first matching template.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged; the default of 0 is returned.
                PaintAddin.ErrorLog(ex);
            }
            // Holds 0 if nothing matched.
            return offset;
        }

        /// <summary>
        /// Method to seperate the paintStroke in Browser 
        /// </summary>
        /// <param name="nsCurrentNodeStroke"></param>
        private void PaintStrokeSperation(NodeStroke nsCurrentNodeStroke)
        {
            // Errors while walking the instructions are logged.
            try
            {
                // A null stroke is ignored.
                if (nsCurrentNodeStroke != null)
                {
                    // Looks through every procedure in the active task.
                    foreach (RsPathProcedure myPath in station.ActiveTask.PathProcedures)
                    {
                        // Works on a snapshot array of the instructions.
                        RsInstruction[] arrPaths = myPath.Instructions.ToArray();
                        // Scans the instructions in order.
                        for (int index = 0; index < arrPaths.Length; index++)
                        {
                            // Instructions named SetBrush... are skipped. Every other instruction
                            // is treated as a move instruction, and a failed cast throws into the
                            // catch.
                            if (!arrPaths[index].Name.StartsWith("SetBrush"))
                            {
                                // The cast throws for instructions that are not move instructions.
                                RsMoveInstruction rsMoveInstruction = (RsMoveInstruction)arrPaths[index];
                                // The first argument is compared with the stroke's first node
                                // text.
                                RsInstructionArgument[] instArgu = rsMoveInstruction.InstructionArguments.ToArray();
                                // Stops the inner scan at the instruction whose first argument
                                // equals the text of the stroke's first node.
                                if (instArgu[0].Value.ToString() == nsCurrentNodeStroke.Nodes[0].Text.ToString())
                                {
                                    // Ends the inner loop only; the next procedure is still
                                    // scanned.
                                    break;
                                }
                            }
                        }//end for 

                    }//End for each procedure
                }//end if
            }//end try
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Method for clicking Create button to create new PaintStroke
        /// </summary>
        /// <param name="sender">object that sent the event</param>
        /// <param name="e">The click event arguments</param>
        public void btnCreate_Click(object sender, EventArgs e)
        {
            // Stroke number used when the path has no earlier paint count.
            int iStrokeIDValue = 0;
            // Remembered so Clear and Finish can restore the active procedure afterwards.
            OldActivePath = stn.ActiveTask.ActivePathProcedure;
            // Any exception is logged, and the finally block still resets the controls.
            try
            {
                // Create a new PaintStroke instance for each new Insert PaintStroke
                nodeStroke = new NodeStroke();

                // Gets the path where the PaintStrokes are inserted into.
                // This is used for generating the new PaintStroke names.
                PaintInstructionNode path = Helper.GetNodeFromUniqueId(((ProjectObject)stn.ActiveTask.ActivePathProcedure).UniqueId);
                // Helper's count of earlier paint items in the active path. For example, a count
                // of 3 names the stroke "PaintStroke_4", and 0 gives "PaintStroke_0".
                int count = Helper.GetLastPaintLcount(path);

                // Only a positive count changes the stroke number.
                if (count > 0)
                {
                    // One past the existing count.
                    iStrokeIDValue = count + 1;
                }

                // Also used in the Finish undo step name and the log messages.
                nodeStroke.Text = "PaintStroke_" + iStrokeIDValue;
                // Image for stroke nodes in the browser tree.
                nodeStroke.ImageIndex = 8;
                //Assigin the New PaintStroke to the current PaintStroke to
                //hold all the PaintL instruction nodes
                _currentPaintStroke = nodeStroke;

                // Both brush boxes must show text before picking is enabled.
                if (!((numEndBrushNumber.Text.ToString() == "") ||
                    (numStartBrushNumber.Text.ToString() == "")))
                {
                    // Without a graphics control or picker, the selection mode is left alone.
                    if (GraphicControl.ActiveGraphicControl != null &&
                        GraphicControl.ActiveGraphicControl.Picker != null)
                    {
                        // The picker handler only accepts picks in Surface mode.
                        GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Surface;
                    }

                    // Highlight color for picked surfaces.
                    PaintAddin.GetGraphicControl().Picker.SelectionColor = Color.DarkBlue;

                    // With nothing selected in a list, SelectedItem is null and ToString throws,
                    // which the catch logs.
                    if (!((cbTemplate.SelectedItem.ToString() == "") ||
                        (cbWorkObject.SelectedItem.ToString() == "") ||
                        (cbTool.SelectedItem.ToString() == "")))
                    {
                        // Brush numbers were already checked as text above.
                        if (numStartBrushNumber.Value.ToString() != "")
                        {
                            // Same check for the end brush number.
                            if (numEndBrushNumber.Value.ToString() != "")
                            {

                                // The hidden insert button stays off while a stroke is open.
                                btnInsertPaintStroke.Enabled = false;
                                // Enable(true, "Start") in the finally block turns this off again;
                                // the picker handler re-enables it from the second point.
                                btnFinish.Enabled = true;

                                // These locks are undone by Enable(true, "Start") in the finally
                                // block. The first pick locks them again with Enable(false,
                                // "Finish").
                                numStartBrushNumber.Enabled = false;
                                // Locked with the start brush number.
                                numEndBrushNumber.Enabled = false;
                                // Template locked while the stroke is open.
                                cbTemplate.Enabled = false;
                                // Tool locked while the stroke is open.
                                cbTool.Enabled = false;
                                // Work object locked while the stroke is open.
                                cbWorkObject.Enabled = false;

                                //Set the default workobject 0
                                workObject = cbWorkObject.Text;

                                // Each surface pick now calls GraphicPicker_GraphicPicker. Every += adds
                                // another call, and Finish, Clear, OnDispose and leaving the paint tab remove
                                // it again.
                                GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPicker);

                                // Leaving the paint ribbon tab pauses picking; see the handler.
                                UIEnvironment.ActiveRibbonTabChanged += new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);
                            }
                        }
                    }
                    else
                    {
                        // Only the first empty list, in this order, is reported.
                        if (cbTemplate.SelectedItem.ToString() == "")
                        {
                            // Information message; picking is not subscribed.
                            PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "Template is empty, Please Select the value");
                        }
                        else if (cbWorkObject.SelectedItem.ToString() == "")
                        {
                            // The work object list was empty.
                            PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "WorkObject is empty, Please Select the value");
                        }
                        else if (cbTool.SelectedItem.ToString() == "")
                        {
                            // The tool list was empty.
                            PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "Tool is empty, Please Select the value");
                        }
                    }
                }
                else
                {
                    // Picking is not subscribed when a brush box is empty.
                    PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "Brush Number Can not be Empty");
                }
            }
            catch (Exception ex)
            {
                // Logged with the method name as source.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:btnCreate_Click", ex.Message);
            }
            finally
            {
                // Makes the next S or Enter go to the finish-or-discard branch.
                bStartKeyValidate = true;
                // Unlocks the settings and shows a disabled "Start" button until the first pick
                // locks them again.
                Enable(true, "Start");
            }
        }

        /// <summary>
        ///  Event gets triggred when the ribbon tab is changed
        /// </summary>
        /// <param name="sender">object that sent the event</param>
        /// <param name="e">The tab change event arguments</param>
        private void UIEnvironment_ActiveRibbonTabChanged_InsertPS(object sender, EventArgs e)
        {
            // Leaving the paint ribbon tab pauses the stroke without discarding it.
            try
            {
                // Compares the localized texts of the active tab id and the paint tab name.
                if (ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) != (ResManager.GetString("PAINT_RIBBON_TAB_NAME")))
                {
                    // Picks made on other tabs do not add targets.
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                    // Both branches set the same state: the button reads "Continue" and
                    // btnFinish_Click resumes picking.
                    if (btnFinish.Text == "Finish")
                    {
                        // "Continue" re-subscribes the picker and ribbon handler.
                        btnFinish.Text = "Continue";
                        // Enabled so the user can resume.
                        btnFinish.Enabled = true;
                    }
                    else
                    {
                        // Any other button text is replaced the same way.
                        btnFinish.Text = "Continue";
                        // Enabled so the user can resume.
                        btnFinish.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:UIEnvironment_ActiveRibbonTabChanged_InsertPS", ex.Message);
            }
        }

        /// <summary>
        /// Function to get graphic picker
        /// </summary>
        /// <param name="sender">the object that hold graphic picker</param>
        /// <param name="e">graphic picker object e</param>
        public void GraphicPicker_GraphicPicker(object sender, GraphicPickEventArgs e)
        {
            // Non-null while this pick's undo step is open. Every path closes it once and sets it
            // back to null.
            string sLastUids = null; //This is to store the last loaded event between when it is undone and redone.
            // SurfaceSelectionIPS and other failures each end the open undo step and are logged.
            try
            {
                // Freehand is turned off again on each pick.
                DiableFreehand();

                // Temporary path event indicators left from an earlier display are deleted before
                // a point is added.
                if (PaintAddin.IsPathEventIndicators)
                {
                    // Deletes every indicator graphic in the list.
                    if (PaintAddin.arrPathIndicators.Count > 0)
                    {
                        // Each indicator is a temporary graphic.
                        foreach (TemporaryGraphic temporaryGraphic in PaintAddin.arrPathIndicators)
                        {
                            // Removes it from the view.
                            temporaryGraphic.Delete();
                        }
                    }
                    // Emptied so the indicators are not deleted twice.
                    PaintAddin.arrPathIndicators.Clear();
                    // Marks that no indicators are shown.
                    PaintAddin.IsPathEventIndicators = false;
                }

                // Without a graphics control or picker, the pick is ignored.
                if ((GraphicControl.ActiveGraphicControl != null) &&
                    (GraphicControl.ActiveGraphicControl.Picker != null))
                {
                    // Only Surface mode adds points; any other mode is switched back and reported
                    // as an error.
                    if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode ==
                        SelectionModes.Surface)
                    {
                        // Same mode as tested above.
                        GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Surface;
                        // Without the paint process definition, picks are ignored and clickCount
                        // stays unchanged.
                        if (isProcessDefinitionAvailable)
                        {
                            // Counted before anything is built, so the first accepted pick has
                            // clickCount 1.
                            clickCount++;
                            // The stroke's first point has been clicked.
                            clickedInTheBeginning = true;

                            // Its entry point and simulation flags are set at the end.
                            RsTask task = currentTask.Task;

                            // activeProc is only set by the constructor; it is the procedure that
                            // receives the instruction.
                            myPath = activeProc;

                            // This is the last value of the work object that is selected
                            // in the last PaintL instruction.
                            RsWorkObject wObject = null;

                            // This is the last target of the last PaintL instruction.
                            RsRobTarget robTarget = null;

                            // Links the work object and robtarget so the station shows the point.
                            RsTarget target = null;

                            // UniqueId of the selected stroke's last instruction, used to find the
                            // insertion anchor.
                            string lastNodeUid = null;

                            // The selected stroke's last paint node; it stays null when that
                            // stroke has no such node.
                            NodePaintL paintL = null;
                            // Procedure node two levels above paintL.
                            NodeProcedure nodeProcedure = null;

                            // A new GUID per pick becomes this point's node UID.
                            Guid gId = Guid.NewGuid();
                            // String form of the GUID stored on the paint node.
                            string sUIDToPaintStrokeUndo = gId.ToString();

                            // The selected work object is matched by exact name; the last match
                            // wins.
                            foreach (RsDataDeclaration d in rsTask.DataDeclarations)
                            {
                                // Exact name match against the list's text.
                                if (d is RsWorkObject && d.Name == cbWorkObject.Text)
                                {
                                    // Stored for the RsTarget created below.
                                    wObject = d as RsWorkObject;
                                }
                            }


                            // A name starting with "Paint" that is not yet used in the module; it
                            // names the robtarget, target and undo step.
                            string pPath = currentTask.GetValidRapidNameInModuleScope(myPath.ModuleName, "Paint", "_", 10);

                            // Undo step text is "<controller>: PaintL <name>".
                            sLastUids = stn.ActiveTask.Parent.ToString() + ": PaintL " + pPath;
                            // Groups the data, target, instruction and tree changes of this pick
                            // into one undo step.
                            PaintAddin.UndoStepStart(sLastUids, false);

                            //Sync the server info to make sure we are on the correct procedure
                            Helper.SyncValidActiveTask(currentTask);

                            // This is for a redundant check to see whether the currently
                            // active path procedure before we add target is on the active procedure.
                            // We check this here every time we add the PaintL instruction and the robtarget.
                            // Because during an Undo in paint process manager the active procedure is again
                            // toggled and is prone to error.
                            if (station.ActiveTask.ActivePathProcedure != null &&
                                station.ActiveTask.ActivePathProcedure != activeProc)
                            {
                                // Set the path again to the active path.
                                station.ActiveTask.ActivePathProcedure = activeProc;
                            }

                            // One new robtarget per pick.
                            robTarget = new RsRobTarget();
                            // Same name as the undo step and the target.
                            robTarget.Name = pPath;
                            // Declared local to its module.
                            robTarget.Local = true;

                            //If the work object is not set at all we default the value always to wobj0
                            if (wObject == null)
                            {
                                // Without a matching work object, wobj0 is used and the list is
                                // updated to show it.
                                foreach (RsDataDeclaration d in rsTask.DataDeclarations)
                                {
                                    // Exact name wobj0.
                                    if (d is RsWorkObject && d.Name == "wobj0")
                                    {
                                        // Falls back to wobj0.
                                        wObject = d as RsWorkObject;
                                        // Shows the fallback in the list.
                                        cbWorkObject.Text = "wobj0";
                                    }
                                }
                            }

                            // Declared in the task before the target that references it.
                            stn.ActiveTask.DataDeclarations.Add(robTarget);
                            // Pairs the work object with the new robtarget.
                            target = new RsTarget(wObject, robTarget);

                            // Makes the point visible in the station.
                            stn.ActiveTask.Targets.Add(target);
                            // Keeps the target's name equal to the robtarget's.
                            target.Name = robTarget.Name;

                            // Placed in the same module as the receiving path.
                            target.RobTarget.ModuleName = myPath.ModuleName;

                            // Until the new stroke sits beside the selected one in the tree, the
                            // insertion anchor is looked up again from the selected stroke.
                            if (!workingnode.Parent.Nodes.Contains(_currentPaintStroke))
                            {
                                // Forces the lookup below.
                                IsLastNode = false;
                            }

                            // Runs on the first pick, and again whenever the new stroke is not yet
                            // in the tree.
                            if (!IsLastNode)
                            {
                                // The editor's selected stroke node.
                                if (workingnode != null)
                                {
                                    // Local alias of the selected stroke.
                                    TreeNode node = workingnode;

                                    // The selected node must be a stroke with at least one child.
                                    // Otherwise paintL stays null and the access below throws into
                                    // the catch.
                                    if ((node is NodeStroke) &&
                                        (node.LastNode != null))
                                    {
                                        // Only a paint node is accepted as the last child.
                                        if (node.LastNode is NodePaintL)
                                        {
                                            // The selected stroke's last point.
                                            paintL = node.LastNode as NodePaintL;
                                            // Matched against instruction UniqueIds below.
                                            lastNodeUid = paintL.UID;
                                            // Prevents a repeated lookup while IsLastNode stays
                                            // true.
                                            IsLastNode = true;
                                        }
                                    }
                                    // Paint node, then stroke, then procedure node; or the
                                    // selected procedure itself.
                                    nodeProcedure = (node as NodeProcedure) ?? (NodeProcedure)paintL.Parent.Parent;

                                    // Finds the path procedure whose UniqueId equals the procedure
                                    // node's UID.
                                    foreach (RsPathProcedure p in stn.ActiveTask.PathProcedures)
                                    {
                                        // Exact UID match.
                                        if (p.UniqueId == nodeProcedure.UID)
                                        {
                                            // Makes that procedure active for the insertion.
                                            stn.ActiveTask.ActivePathProcedure = p;

                                            // Looks for the selected stroke's last instruction.
                                            foreach (RsInstruction instruction in p.Instructions)
                                            {
                                                // Matched by UniqueId.
                                                if (lastNodeUid == instruction.UniqueId)
                                                {
                                                    // The new instruction will go right after it.
                                                    rsInstrInsertAfter = instruction;
                                                    // Stops at the first match.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Linear paint move that uses the paint process definition, the
                            // "Paint" template, the current work object name, the new robtarget
                            // and the selected tool.
                            RsMoveInstruction paintLInst = new RsMoveInstruction(stn.ActiveTask, "ProcessDefinitions_Paint_0", "Paint", MotionType.Linear, workObject, robTarget.Name, cbTool.Text);

                            //Add the brush number to the PaintL Instruction as an attribute
                            paintLInst.Attributes.Add("BrushNumber", numStartBrushNumber.Value.ToString());
                            // Instruction arguments by position: 2 is speed, 4 is zone, 5 is tool
                            // and 6 is work object.
                            RsInstructionArgument[] args = paintLInst.InstructionArguments.ToArray();

                            // Speed Data is the default speed data 
                            // which is typically v500
                            args[2].Value = speedData;
                            // Zone from the selected template.
                            args[4].Value = zoneData;
                            // Tool from the tool list.
                            args[5].Value = cbTool.Text.ToString();
                            // Work object from the list, which may have been switched to wobj0
                            // above.
                            args[6].Value = cbWorkObject.Text;

                            // Without an anchor instruction, the new instruction is not added to
                            // the path here, except at the start of a selected procedure.
                            if (rsInstrInsertAfter != null || workingnode is NodeProcedure)
                            {
                                // From the second point on, the anchor is the instruction of the
                                // new stroke's last node, so points follow click order.
                                if (_currentPaintStroke != null && _currentPaintStroke.LastNode != null)
                                {
                                    // The new stroke's last point.
                                    NodePaintL lastNode = (NodePaintL)_currentPaintStroke.LastNode;
                                    // Instruction behind that tree node.
                                    RsInstruction instruction = Helper.GetRsInstruction(lastNode);
                                    // Points are inserted after the previous point of this stroke.
                                    rsInstrInsertAfter = instruction;
                                }

                                // Inserted directly after the anchor.
                                myPath.Instructions.Add(paintLInst, rsInstrInsertAfter);
                                // The next point goes after this one.
                                rsInstrInsertAfter = paintLInst;
                            }
                            // Later station operations use this work object.
                            stn.ActiveTask.ActiveWorkObject = target.WorkObject;
                            // Captured and inverted below; CreateSetBrush inverts it again.
                            workObjectGlobalMatrix = target.WorkObject.ObjectFrame.GlobalMatrix;

                            // Start of orientation maintaining code

                            Matrix4 intermediateMatrix = new Matrix4();
                            // Picked world position as a pure translation.
                            Matrix4 workObjectMatrix = new Matrix4(e.PickedPosition);
                            // Inverts the field in place; it now maps world poses into the work
                            // object's frame, as used at the end of this handler.
                            workObjectGlobalMatrix.InvertRigid();
                            // Starts from the picked position.
                            intermediateMatrix = workObjectMatrix;

                            // World pose of the new target, filled by the branches below.
                            Matrix4 interMatrx = new Matrix4();
                            // External axis values from Helper for the task.
                            robTarget.SetExternalAxes(Helper.GetExternalAxisValues(rsTask), true);

                            // 180 degrees in radians, used by the fallback orientation.
                            double ry = Globals.DegToRad(180);
                            // The fallback sets RZ to this plus 90 degrees, which is 270 degrees.
                            double rz = Globals.DegToRad(180);

                            // Keeps the inward face normal for later use as the Z axis.
                            Vector3 securedvector = new Vector3(0, 0, 0);
                            // Frame built from the face normal and an edge tangent.
                            Matrix4 globalUcsMatrix = new Matrix4();
                            // Previous target's position used in the connection step.
                            Vector3 currentposition = new Vector3(0, 0, 0);
                            // Picked position as a vector.
                            Vector3 curPos = new Vector3(0, 0, 0);

                            // Without a picked object, the fallback orientation is used.
                            if (e.PickedObject != null)
                            {
                                // First edge of the face's first loop, for the tangent.
                                Edge edge;
                                // Edge used when the face differs from the previous one.
                                Edge edge1;
                                // Inward normal at the previous target.
                                Vector3 vecvert1 = new Vector3(0, 0, 0);
                                // Holds X = Y × Z.
                                Vector3 vecxAxis = new Vector3(0, 0, 0);
                                // Holds the edge tangent.
                                Vector3 vecyAxis = new Vector3(0, 0, 0);
                                // Holds the inward normal.
                                Vector3 veczAxis = new Vector3(0, 0, 0);

                                // The picked object from the event.
                                object objectResult = e.PickedObject;

                                // The previous face is kept before the new one overwrites it.
                                prevObjectFace = objectFace;
                                // The cast throws when the pick is not a face, and the catch
                                // closes the undo step.
                                objectFace = (Face)objectResult;

                                // A face without loops has no edge for a tangent.
                                bool bIsBoundaryValidated = false;

                                // At least one loop gives an edge to build the Y axis from.
                                if (objectFace.Loops.Count > 0)
                                {
                                    // Enables face-based orientation.
                                    bIsBoundaryValidated = true;
                                }

                                // Edge tangent in world coordinates.
                                Vector3 vectmp1 = new Vector3(0, 0, 0);

                                // Surface normal at the picked point.
                                Vector3 vecNormal = new Vector3(0, 0, 0);
                                // Point on the surface filled alongside the normal.
                                Vector3 normal = new Vector3(0, 0, 0);

                                // Picked world position as a vector.
                                curPos = new Vector3(intermediateMatrix.Translation.x, intermediateMatrix.Translation.y, intermediateMatrix.Translation.z);

                                // Fills vecNormal, which points out of the face and is inverted
                                // below.
                                objectFace.GetNormalToSurface(curPos, ref vecNormal, ref normal);

                                #region Code for connceting two PaintL instructions


                                // When the new instruction has a predecessor, that target's normal
                                // and edge tangent are measured on the previous face.
                                if (Helper.GetPrevRsInstruction(paintLInst) != null)
                                {
                                    // Instruction just before the new one.
                                    RsInstruction prevInstr = Helper.GetPrevRsInstruction(paintLInst);
                                    // Treated as a move instruction.
                                    RsMoveInstruction prevMoveInstr = (RsMoveInstruction)prevInstr;
                                    // Target the previous instruction moves to.
                                    RsTarget prev_Tar = Helper.GetTargetFromInstruction(prevMoveInstr);

                                    // Uses the previous face when there was one.
                                    if (prevObjectFace != null)
                                    {
                                        // Previous target's position from its frame translation.
                                        currentposition = new Vector3(prev_Tar.RobTarget.Frame.Translation.x, prev_Tar.RobTarget.Frame.Translation.y, prev_Tar.RobTarget.Frame.Translation.z);
                                        // Normal of the previous face at that point.
                                        prevObjectFace.GetNormalToSurface(currentposition, ref vecvert1, ref normal);
                                        // Inverted to point into the surface.
                                        vecvert1 = vecvert1.Multiply(-1);
                                        // Unit length.
                                        vecvert1.Normalize();
                                        // The face has a loop.
                                        if (bIsBoundaryValidated == true)
                                        {
                                            // First coedge edge of the previous face's first loop.
                                            Edge edgeBoundary = prevObjectFace.Loops[0].Coedges[0].Edge;
                                            // The point is converted into the body's frame for
                                            // GetTangent, and the tangent is converted back to
                                            // world coordinates.
                                            vectmp1 = edgeBoundary.GetTangent(currentposition.TransformPoint(Matrix4.Identity, edgeBoundary.Body.Transform.GlobalMatrix));
                                            // Converted back into world coordinates.
                                            vectmp1 = vectmp1.TransformVector(edgeBoundary.Body.Transform.GlobalMatrix, Matrix4.Identity);
                                        }
                                    }
                                    else if (bIsBoundaryValidated == true)
                                    {
                                        // First loop of the current face.
                                        Edge edgeFalseBoundary = objectFace.Loops[0].Coedges[0].Edge;
                                        // Tangent at the picked point in body coordinates.
                                        vectmp1 = edgeFalseBoundary.GetTangent(curPos.TransformPoint(Matrix4.Identity, edgeFalseBoundary.Body.Transform.GlobalMatrix));
                                        // Converted back into world coordinates.
                                        vectmp1 = vectmp1.TransformVector(edgeFalseBoundary.Body.Transform.GlobalMatrix, Matrix4.Identity);
                                    }
                                }

                                #endregion


                                // Faces with loops get a frame from their normal and edge tangent;
                                // others use the fixed fallback rotation.
                                if (bIsBoundaryValidated == true)
                                {
                                    #region Orientation from the picked face

                                    // The surface normal points out of the face, the tool Z axis points into it.
                                    vecNormal = vecNormal.Multiply(-1);
                                    // Unit length.
                                    vecNormal.Normalize();

                                    // The first coedge of the first loop gives the tangent that
                                    // becomes the Y axis.
                                    edge = objectFace.Loops[0].Coedges[0].Edge;
                                    // The point is converted into body coordinates, and the
                                    // tangent back into world.
                                    vectmp1 = edge.GetTangent(curPos.TransformPoint(Matrix4.Identity, edge.Body.Transform.GlobalMatrix));
                                    // Tangent in world coordinates.
                                    vectmp1 = vectmp1.TransformVector(edge.Body.Transform.GlobalMatrix, Matrix4.Identity);
                                    // Unit length.
                                    vectmp1.Normalize();

                                    // Inward normal kept for later steps.
                                    securedvector = vecNormal;
                                    // Tangent becomes Y.
                                    vecyAxis = vectmp1;
                                    // Inward normal becomes Z.
                                    veczAxis = vecNormal;
                                    // X = Y × Z keeps the frame right-handed. For example, Y
                                    // (0,1,0) and Z (0,0,-1) give X (-1,0,0).
                                    vecxAxis = vecyAxis.Cross(veczAxis);
                                    // Unit length.
                                    vecxAxis.Normalize();
                                    // Unit length.
                                    vecyAxis.Normalize();
                                    // Unit length.
                                    veczAxis.Normalize();

                                    // Columns are X, Y and Z at the picked world position.
                                    globalUcsMatrix = new Matrix4(vecxAxis, vecyAxis, veczAxis, curPos);

                                    // Default pose unless the relative orientation below replaces
                                    // it.
                                    interMatrx = globalUcsMatrix;

                                    #endregion

                                    #region Orientation relative to the previous target

                                    // From the second pick on, the frame also depends on the
                                    // previous target.
                                    if (clickCount >= 2)
                                    {
                                        // Uses the instruction just before the new one.
                                        if (Helper.GetPrevRsInstruction(paintLInst) != null)
                                        {
                                            // Instruction just before the new one.
                                            RsInstruction lastInstr = Helper.GetPrevRsInstruction(paintLInst);
                                            // Treated as a move instruction.
                                            RsMoveInstruction lastMoveInstr = (RsMoveInstruction)lastInstr;
                                            // Target of the previous instruction.
                                            RsTarget lastTarget = Helper.GetTargetFromInstruction(lastMoveInstr);
                                            // The previous robtarget may be re-oriented below.
                                            PaintAddin.LastKnownGoodTarget = lastTarget.RobTarget;
                                        }
                                        else
                                        {
                                            // No predecessor means no relative orientation.
                                            PaintAddin.LastKnownGoodTarget = null;
                                        }

                                        // The relative steps need a previous target.
                                        if (PaintAddin.LastKnownGoodTarget != null)
                                        {
                                            // Same face: the frame follows the travel direction. A
                                            // new face: its own normal and tangent are used first.
                                            if (prevObjectFace == objectFace)
                                            {
                                                // Instruction just before the new one.
                                                RsInstruction prevInstruction = Helper.GetPrevRsInstruction(paintLInst);
                                                // Treated as a move instruction.
                                                RsMoveInstruction prevMoveInstruction = (RsMoveInstruction)prevInstruction;
                                                // Previous target.
                                                RsTarget prev_Tar = Helper.GetTargetFromInstruction(prevMoveInstruction);
                                                // Updated below unless the bell option is checked.
                                                PaintAddin.LastKnownGoodTarget = prev_Tar.RobTarget;

                                                // Previous target's world position.
                                                Vector3 vecTarInWobj = prev_Tar.Transform.GlobalMatrix.Translation;
                                                // New picked world position.
                                                Vector3 vecPicked = e.PickedPosition;
                                                // Previous target's Z axis.
                                                Vector3 vecPrevZ = new Vector3(prev_Tar.Transform.GlobalMatrix.z.x, prev_Tar.Transform.GlobalMatrix.z.y, prev_Tar.Transform.GlobalMatrix.z.z);
                                                // Travel direction from the previous target to the
                                                // pick.
                                                Vector3 vecDirection = vecPicked.Subtract(vecTarInWobj);
                                                // Unit length.
                                                vecDirection.Normalize();
                                                // X = direction × previous Z, and Y = Z × X is the
                                                // direction made perpendicular to Z. For example,
                                                // direction (1,0,0) and Z (0,0,-1) give X (0,1,0)
                                                // and Y (1,0,0).
                                                Vector3 vecX = vecDirection.Cross(vecPrevZ);
                                                // Unit length.
                                                vecX.Normalize();
                                                // Y = Z × X.
                                                Vector3 vecY = vecPrevZ.Cross(vecX);
                                                // Unit length.
                                                vecY.Normalize();

                                                // Check whether the new Y axis flips against the Y axis of an earlier target
                                                if (clickCount == 2 && checkBoxMaintainOrientation.Checked == false &&
                                                    Helper.GetPrevPaintLInstruction(paintLInst) != null)
                                                {
                                                    // Paint instruction before the new one.
                                                    RsInstruction pPrevInstruction = Helper.GetPrevPaintLInstruction(paintLInst);
                                                    // Treated as a move instruction.
                                                    RsMoveInstruction pPrevMoveInstruction = (RsMoveInstruction)pPrevInstruction;

                                                    // Goes one paint instruction further back.
                                                    if (Helper.GetPrevPaintLInstruction(pPrevMoveInstruction) != null)
                                                    {
                                                        // Two paint instructions back.
                                                        RsInstruction pPrevTmpInstruction = Helper.GetPrevPaintLInstruction(pPrevMoveInstruction);
                                                        // Treated as a move instruction.
                                                        RsMoveInstruction pPrevTmpMoveInstruction = (RsMoveInstruction)pPrevTmpInstruction;
                                                        // Target two paint instructions back.
                                                        RsTarget prevTmp_Tar = Helper.GetTargetFromInstruction(pPrevTmpMoveInstruction);

                                                        // The comparison runs only when a third paint
                                                        // instruction exists before that one.
                                                        if (Helper.GetPrevPaintLInstruction(pPrevTmpMoveInstruction) != null)
                                                        {
                                                            // Y axis of the target two paint instructions back.
                                                            Vector3 vecPrevY = new Vector3(prevTmp_Tar.Transform.GlobalMatrix.y);
                                                            // Angle between the new and the earlier Y axis, in
                                                            // radians.
                                                            double ddAngle = vecY.Angle(vecPrevY);
                                                            // Converted to degrees.
                                                            double dAngle = Globals.RadToDeg(ddAngle);

                                                            // Above 100 degrees counts as flipped. For example,
                                                            // Y (1,0,0) against (-1,0,0) gives 180.
                                                            if (dAngle > 100)
                                                            {
                                                                // The direction will be reversed.
                                                                isAxisDOF = true;
                                                            }
                                                            else
                                                            {
                                                                // Keeps the travel direction.
                                                                isAxisDOF = false;
                                                            }
                                                        }
                                                    }
                                                }

                                                // Reversing the direction negates both X and Y,
                                                // turning the frame 180 degrees about Z.
                                                if (isAxisDOF == true)
                                                {
                                                    // Direction reversed.
                                                    vecDirection = vecDirection.Multiply(-1);
                                                }

                                                // Axes rebuilt from the possibly reversed direction.
                                                vecX = vecDirection.Cross(vecPrevZ);
                                                // Unit length.
                                                vecX.Normalize();
                                                // Y = Z × X.
                                                vecY = vecPrevZ.Cross(vecX);
                                                // Unit length.
                                                vecY.Normalize();

                                                // Records the normal used as Z.
                                                globalNormalVector = securedvector;

                                                // Travel-direction X and Y with the inward face
                                                // normal as Z, at the picked point.
                                                Matrix4 ucsMatrix = new Matrix4(vecX, vecY, securedvector, vecPicked);

                                                // Default pose for the new target.
                                                interMatrx = ucsMatrix;

                                                // The second target's axes are stored once for later
                                                // bell targets.
                                                if (clickedInTheBeginning && !isSecondRobTarget)
                                                {
                                                    // Stored X.
                                                    xMO = vecX;
                                                    // Stored Y.
                                                    yMO = vecY;
                                                    // Stored Z.
                                                    normalMO = securedvector;
                                                    // Stops further capture in this stroke.
                                                    isSecondRobTarget = true;
                                                }

                                                // Without the bell option, the previous target is
                                                // turned to face the new point.
                                                if (checkBoxMaintainOrientation.Checked == false)
                                                {
                                                    // Always true here, because this block runs only
                                                    // from the second pick on.
                                                    if (clickCount > 1)
                                                    {
                                                        // Travel-direction axes with the previous Z and the
                                                        // previous position.
                                                        Matrix4 ownMatrx = new Matrix4(vecX, vecY, vecPrevZ, vecTarInWobj);

                                                        // The world pose is converted into the work object
                                                        // frame with the inverted matrix and written to the
                                                        // previous robtarget.
                                                        PaintAddin.LastKnownGoodTarget.Frame.Matrix = workObjectGlobalMatrix * ownMatrx;

                                                        // The new target uses the travel-direction frame.
                                                        interMatrx = ucsMatrix;
                                                    }
                                                }
                                                else
                                                {
                                                    // With the bell option, earlier axes are kept.
                                                    if (clickCount > 1)
                                                    {
                                                        // Previous X and Y with the new Z and position.
                                                        ucsMatrix = new Matrix4(prev_Tar.Transform.GlobalMatrix.x, prev_Tar.Transform.GlobalMatrix.y, interMatrx.z, interMatrx.t);

                                                        // Once axes were captured, later targets copy them
                                                        // at their own position.
                                                        if (isSecondRobTarget)
                                                        {
                                                            // Stored axes at the picked position.
                                                            interMatrx = new Matrix4(xMO, yMO, normalMO, curPos);
                                                        }
                                                        else
                                                        {
                                                            // Uses the previous X and Y.
                                                            interMatrx = ucsMatrix;
                                                        }
                                                    }
                                                }

                                                // Align the X axis with the X axis of the previous target
                                                string sFirstAxis = "X";
                                                // Z stays fixed while X is aligned.
                                                string sLockAxis = "Z";

                                                // Previous target's world frame.
                                                Matrix4 prevUCSMatrix = prev_Tar.Transform.GlobalMatrix;
                                                // Frame being aligned.
                                                Matrix4 currentUCSMatrix = interMatrx;
                                                // Previous X axis.
                                                Vector3 vecFromState = GetVectorByStringID(prevUCSMatrix, sFirstAxis);
                                                // Current Z axis.
                                                Vector3 vecLocalToStateAxis = GetVectorByStringID(currentUCSMatrix, sLockAxis);

                                                // Plane through the origin with the current Z as its
                                                // normal.
                                                Plane Projectionplane = new Plane(vecLocalToStateAxis, new Vector3(0, 0, 0));
                                                // Projecting removes the Z part. For example,
                                                // previous X (0.8,0,0.6) with Z (0,0,-1) becomes
                                                // (0.8,0,0).
                                                Vector3 vecToStateInPlane = Projectionplane.ProjectPoint(vecFromState);

                                                // Unit length.
                                                vecToStateInPlane.Normalize();

                                                // Keeps Z and sets X to the projection; Y = Z × X.
                                                // For example, X (1,0,0) with Z (0,0,-1) gives Y
                                                // (0,-1,0).
                                                currentUCSMatrix = CreateRightHandedMatrixFromTwoAxis(vecLocalToStateAxis, vecToStateInPlane, currentUCSMatrix.t, sLockAxis, sFirstAxis);

                                                // The aligned frame becomes the new target's pose.
                                                interMatrx = currentUCSMatrix;
                                            }
                                            else
                                            {
                                                // A new face: its own edge tangent and normal give
                                                // the base frame.
                                                edge1 = objectFace.Loops[0].Coedges[0].Edge;
                                                // Tangent at the pick in body coordinates.
                                                vectmp1 = edge1.GetTangent(curPos.TransformPoint(Matrix4.Identity, edge1.Body.Transform.GlobalMatrix));
                                                // Converted back into world coordinates.
                                                vectmp1 = vectmp1.TransformVector(edge1.Body.Transform.GlobalMatrix, Matrix4.Identity);
                                                // Unit length.
                                                vectmp1.Normalize();

                                                // Inward normal kept for later steps.
                                                securedvector = vecNormal;
                                                // Tangent becomes Y.
                                                vecyAxis = vectmp1;
                                                // Normal becomes Z.
                                                veczAxis = vecNormal;
                                                // X = Y × Z.
                                                vecxAxis = vecyAxis.Cross(veczAxis);
                                                // Unit length.
                                                vecxAxis.Normalize();
                                                // Unit length.
                                                vecyAxis.Normalize();
                                                // Unit length.
                                                veczAxis.Normalize();

                                                robTarget.Frame.Matrix = new Matrix4(vecxAxis, vecyAxis, veczAxis, robTarget.Frame.Matrix.Translation);

                                                // The previous target is still used for the travel
                                                // direction.
                                                RsInstruction prevInstruction = Helper.GetPrevRsInstruction(paintLInst);
                                                // Treated as a move instruction.
                                                RsMoveInstruction prevMoveInstruction = (RsMoveInstruction)prevInstruction;
                                                // Previous target.
                                                RsTarget prev_Tar = Helper.GetTargetFromInstruction(prevMoveInstruction);
                                                // May be re-oriented below.
                                                PaintAddin.LastKnownGoodTarget = prev_Tar.RobTarget;

                                                // Previous target's world position.
                                                Vector3 vecTarInWobj = prev_Tar.Transform.GlobalMatrix.Translation;
                                                // New picked position.
                                                Vector3 vecPicked = e.PickedPosition;
                                                // Previous target's Z axis.
                                                Vector3 vecPrevZ = new Vector3(prev_Tar.Transform.GlobalMatrix.z.x, prev_Tar.Transform.GlobalMatrix.z.y, prev_Tar.Transform.GlobalMatrix.z.z);
                                                // Travel direction.
                                                Vector3 vecDirection = vecPicked.Subtract(vecTarInWobj);
                                                // Unit length.
                                                vecDirection.Normalize();
                                                // Same construction as for the same face.
                                                Vector3 vecX = vecDirection.Cross(vecPrevZ);
                                                // Unit length.
                                                vecX.Normalize();
                                                // Y = Z × X.
                                                Vector3 vecY = vecPrevZ.Cross(vecX);
                                                // Unit length.
                                                vecY.Normalize();

                                                // Check whether the new Y axis flips against the Y axis of an earlier target
                                                if (clickCount == 2 && checkBoxMaintainOrientation.Checked == false &&
                                                    Helper.GetPrevPaintLInstruction(paintLInst) != null)
                                                {
                                                    // Paint instruction before the new one.
                                                    RsInstruction pPrevInstruction = Helper.GetPrevPaintLInstruction(paintLInst);
                                                    // Treated as a move instruction.
                                                    RsMoveInstruction pPrevMoveInstruction = (RsMoveInstruction)pPrevInstruction;

                                                    // One paint instruction further back.
                                                    if (Helper.GetPrevPaintLInstruction(pPrevMoveInstruction) != null)
                                                    {
                                                        // Two paint instructions back.
                                                        RsInstruction pPrevTmpInstruction = Helper.GetPrevPaintLInstruction(pPrevMoveInstruction);
                                                        // Treated as a move instruction.
                                                        RsMoveInstruction pPrevTmpMoveInstruction = (RsMoveInstruction)pPrevTmpInstruction;
                                                        // Target two paint instructions back.
                                                        RsTarget prevTmp_Tar = Helper.GetTargetFromInstruction(pPrevTmpMoveInstruction);

                                                        // Needs a third earlier paint instruction.
                                                        if (Helper.GetPrevPaintLInstruction(pPrevTmpMoveInstruction) != null)
                                                        {
                                                            // Earlier Y axis.
                                                            Vector3 vecPrevY = new Vector3(prevTmp_Tar.Transform.GlobalMatrix.y);
                                                            // Angle in radians.
                                                            double ddAngle = vecY.Angle(vecPrevY);
                                                            // Converted to degrees.
                                                            double dAngle = Globals.RadToDeg(ddAngle);

                                                            // Above 120 degrees counts as flipped here.
                                                            if (dAngle > 120)
                                                            {
                                                                // The direction will be reversed.
                                                                isAxisDOF = true;
                                                            }
                                                            else
                                                            {
                                                                // Keeps the direction.
                                                                isAxisDOF = false;
                                                            }
                                                        }
                                                    }
                                                }

                                                // Negates X and Y, a 180 degree turn about Z.
                                                if (isAxisDOF == true)
                                                {
                                                    // Direction reversed.
                                                    vecDirection = vecDirection.Multiply(-1);
                                                }

                                                // Rebuilt from the possibly reversed direction.
                                                vecX = vecDirection.Cross(vecPrevZ);
                                                // Unit length.
                                                vecX.Normalize();
                                                // Y = Z × X.
                                                vecY = vecPrevZ.Cross(vecX);
                                                // Unit length.
                                                vecY.Normalize();

                                                // Without the bell option, the previous target is
                                                // turned toward the new point and the new face frame
                                                // is aligned to it.
                                                if (checkBoxMaintainOrientation.Checked == false)
                                                {
                                                    // Corrected previous frame.
                                                    Matrix4 ownMatrx = new Matrix4(vecX, vecY, vecPrevZ, vecTarInWobj);
                                                    // Written into the previous robtarget through the
                                                    // inverted work object matrix.
                                                    PaintAddin.LastKnownGoodTarget.Frame.Matrix = workObjectGlobalMatrix * ownMatrx;

                                                    // Align the X axis with the X axis of the corrected previous target
                                                    string sFirstAxis = "X";
                                                    // Z stays fixed.
                                                    string sLockAxis = "Z";

                                                    // Face-based frame of the new pick.
                                                    Matrix4 currentUCSMatrix = interMatrx;
                                                    // X of the corrected previous frame.
                                                    Vector3 vecFromState = GetVectorByStringID(ownMatrx, sFirstAxis);
                                                    // Current Z.
                                                    Vector3 vecLocalToStateAxis = GetVectorByStringID(currentUCSMatrix, sLockAxis);

                                                    // Plane normal to Z through the origin.
                                                    Plane Projectionplane = new Plane(vecLocalToStateAxis, new Vector3(0, 0, 0));
                                                    // Previous X with its Z part removed.
                                                    Vector3 vecToStateInPlane = Projectionplane.ProjectPoint(vecFromState);
                                                    // Unit length.
                                                    vecToStateInPlane.Normalize();

                                                    // Z kept and X aligned; Y = Z × X.
                                                    currentUCSMatrix = CreateRightHandedMatrixFromTwoAxis(vecLocalToStateAxis, vecToStateInPlane, currentUCSMatrix.t, sLockAxis, sFirstAxis);
                                                    // Becomes the new target's pose.
                                                    interMatrx = currentUCSMatrix;
                                                }
                                                else
                                                {
                                                    // With the bell option, the previous X and Y are
                                                    // kept and the new inward normal becomes Z.
                                                    string sFirstAxis = "X";
                                                    // Previous X and Y, new normal and the picked
                                                    // position.
                                                    interMatrx = new Matrix4(prev_Tar.Transform.GlobalMatrix.x, prev_Tar.Transform.GlobalMatrix.y, new Vector4(securedvector, 0), interMatrx.t);
                                                    // Z stays fixed.
                                                    string sLockAxis = "Z";

                                                    // Previous world frame.
                                                    Matrix4 prevUCSMatrix = prev_Tar.Transform.GlobalMatrix;
                                                    // Frame being aligned.
                                                    Matrix4 currentUCSMatrix = interMatrx;
                                                    // Previous X.
                                                    Vector3 vecFromState = GetVectorByStringID(prevUCSMatrix, sFirstAxis);
                                                    // Current Z.
                                                    Vector3 vecLocalToStateAxis = GetVectorByStringID(currentUCSMatrix, sLockAxis);

                                                    // Plane normal to Z.
                                                    Plane Projectionplane = new Plane(vecLocalToStateAxis, new Vector3(0, 0, 0));
                                                    // Previous X projected into the plane.
                                                    Vector3 vecToStateInPlane = Projectionplane.ProjectPoint(vecFromState);

                                                    // A zero projection means the previous X lies along
                                                    // the new normal; the next branch uses Y instead.
                                                    if (!vecToStateInPlane.AlmostEquals(new Vector3(0, 0, 0)))
                                                    {
                                                        // Unit length.
                                                        vecToStateInPlane.Normalize();
                                                        // Z kept and X aligned.
                                                        currentUCSMatrix = CreateRightHandedMatrixFromTwoAxis(vecLocalToStateAxis, vecToStateInPlane, currentUCSMatrix.t, sLockAxis, sFirstAxis);
                                                        // Becomes the new target's pose.
                                                        interMatrx = currentUCSMatrix;
                                                    }
                                                    else
                                                    {
                                                        // The previous X axis is parallel to the normal, use the Y axis instead
                                                        sFirstAxis = "Y";
                                                        // Z stays fixed while Y is aligned.
                                                        sLockAxis = "Z";

                                                        // Previous frame.
                                                        prevUCSMatrix = prev_Tar.Transform.GlobalMatrix;
                                                        // Frame being aligned.
                                                        currentUCSMatrix = interMatrx;
                                                        // Previous Y.
                                                        vecFromState = GetVectorByStringID(prevUCSMatrix, sFirstAxis);
                                                        // Current Z.
                                                        vecLocalToStateAxis = GetVectorByStringID(currentUCSMatrix, sLockAxis);

                                                        // Plane normal to Z.
                                                        Projectionplane = new Plane(vecLocalToStateAxis, new Vector3(0, 0, 0));
                                                        // Previous Y projected into the plane.
                                                        vecToStateInPlane = Projectionplane.ProjectPoint(vecFromState);
                                                        // Unit length.
                                                        vecToStateInPlane.Normalize();

                                                        // Z kept and Y aligned, with X = Y × Z.
                                                        currentUCSMatrix = CreateRightHandedMatrixFromTwoAxis(vecLocalToStateAxis, vecToStateInPlane, currentUCSMatrix.t, sLockAxis, sFirstAxis);
                                                        // Becomes the new target's pose.
                                                        interMatrx = currentUCSMatrix;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                }
                                else
                                {
                                    // A face without loops gets a fixed rotation at the picked
                                    // point.
                                    robTarget.Frame.Matrix = intermediateMatrix;
                                    // RY is 180 degrees.
                                    robTarget.Frame.RY = ry;
                                    // RZ is 180 degrees.
                                    robTarget.Frame.RZ = rz;
                                    // RZ becomes 270 degrees.
                                    robTarget.Frame.RZ = robTarget.Frame.RZ + Globals.DegToRad(90);
                                    // The world pose read back from the frame.
                                    interMatrx = robTarget.Frame.Matrix;
                                }
                            }

                            else
                            {
                                // Without a picked object, the same fixed rotation is used.
                                robTarget.Frame.Matrix = intermediateMatrix;
                                // RY is 180 degrees.
                                robTarget.Frame.RY = ry;
                                // RZ is 180 degrees.
                                robTarget.Frame.RZ = rz;
                                // RZ becomes 270 degrees.
                                robTarget.Frame.RZ = robTarget.Frame.RZ + Globals.DegToRad(90);
                                // The world pose read back from the frame.
                                interMatrx = robTarget.Frame.Matrix;
                            }

                            // Tracked for the rest of the stroke.
                            currentPaintstrokeCollection.Add(robTarget);

                            // The inverted work object matrix turns the world pose into the work
                            // object frame.
                            robTarget.Frame.Matrix = workObjectGlobalMatrix * interMatrx;
                            // Position and orientation rounded by Helper.
                            target.RobTarget.Frame.Matrix = Helper.RoundTargetPositionAndOrienation(target.RobTarget);
                            // Metres to millimetres. For example, 0.1234 becomes 123.4.
                            locationX = Convert.ToDecimal(target.RobTarget.Frame.Matrix.Translation.x * 1000);
                            // Y in millimetres.
                            locationY = Convert.ToDecimal(target.RobTarget.Frame.Matrix.Translation.y * 1000);
                            // Z in millimetres.
                            locationZ = Convert.ToDecimal(target.RobTarget.Frame.Matrix.Translation.z * 1000);

                            // The task starts at the receiving path.
                            task.EntryPoint = myPath.Name;
                            // Included in simulation.
                            task.Simulate = true;
                            // Shown in the station.
                            task.Visible = true;

                            // Finds the path's node under the controller's tree root.
                            TreeNode rootNode = Helper.GetTaskNode(currentTask.Task.Parent.Name);
                            // Expanded so the new node is visible.
                            rootNode.Expand();
                            // Walks the station-level nodes.
                            foreach (TreeNode stationNode in rootNode.Nodes)
                            {
                                // Expands each one.
                                stationNode.Expand();
                                // Walks the procedure nodes.
                                foreach (TreeNode rapidNode in stationNode.Nodes)
                                {
                                    // Last procedure node visited.
                                    CurrentNode = rapidNode;
                                    // Matched by procedure name.
                                    if (rapidNode.Text == myPath.Name)
                                    {
                                        // Expanded so the new point shows.
                                        rapidNode.Expand();
                                        // UID for the stroke node on its first insertion.
                                        Guid gPaintStrokeUID = Guid.NewGuid();

                                        // The stroke is inserted only on its first point.
                                        if (!rapidNode.Nodes.Contains(nodeStroke))
                                        {
                                            // Assigned once.
                                            nodeStroke.UID = gPaintStrokeUID.ToString();
                                            // Placed right after the selected stroke. For example,
                                            // a selected index of 2 puts the new stroke at index
                                            // 3. A selected procedure takes it first.
                                            rapidNode.Nodes.Insert(workingnode is NodeProcedure ? 0 : workingnode.Index + 1, nodeStroke);
                                        }

                                        // Shows its points.
                                        nodeStroke.Expand();

                                        // Node holding the work object, millimetre position,
                                        // template and start brush number.
                                        NodePaintL paintLTreeNode = new NodePaintL(workObject, locationX, locationY, locationZ, cbTemplate.SelectedItem.ToString(), numStartBrushNumber.Value.ToString(), false);
                                        // Shows the instruction's display name.
                                        paintLTreeNode.Text = paintLInst.DisplayName;
                                        // Template speed.
                                        paintLTreeNode.Speed = speedData;
                                        // Template zone.
                                        paintLTreeNode.Zone = zoneData;
                                        // Selected tool.
                                        paintLTreeNode.Tool = cbTool.Text;


                                        if (!nodeStroke.Nodes.Contains(paintLTreeNode))
                                        {
                                            // The first point is also remembered in
                                            // FirstPaintLToEachPS.
                                            if (nodeStroke.Nodes.Count == 0)
                                            {
                                                // This pick's GUID.
                                                paintLTreeNode.UID = sUIDToPaintStrokeUndo;
                                                // Millimetre X position.
                                                paintLTreeNode.XPosition = locationX;
                                                // Millimetre Y position.
                                                paintLTreeNode.YPosition = locationY;
                                                // Millimetre Z position.
                                                paintLTreeNode.ZPosition = locationZ;

                                                // First child of the stroke.
                                                nodeStroke.Nodes.Add(paintLTreeNode);
                                                // Remembers the first point.
                                                FirstPaintLToEachPS = paintLTreeNode;
                                            }
                                            else
                                            {
                                                // This pick's GUID.
                                                paintLTreeNode.UID = sUIDToPaintStrokeUndo;
                                                // Millimetre X position.
                                                paintLTreeNode.XPosition = locationX;
                                                // Millimetre Y position.
                                                paintLTreeNode.YPosition = locationY;
                                                // Millimetre Z position.
                                                paintLTreeNode.ZPosition = locationZ;

                                                // Added after the earlier points.
                                                nodeStroke.Nodes.Add(paintLTreeNode);
                                            }

                                            // Finish becomes available from the second point on.
                                            if (nodeStroke.Nodes.Count >= 2)
                                            {
                                                // Locks the settings, relabels the button "Finish"
                                                // and keeps its enabled state.
                                                Enable(false, "Finish");
                                                // Two or more points can be finished.
                                                btnFinish.Enabled = true;
                                            }
                                            else
                                            {
                                                // Locks the settings after the first point.
                                                Enable(false, "Finish");
                                                // One point cannot be finished yet.
                                                btnFinish.Enabled = false;
                                            }
                                        }
                                        // Later steps such as Finish shifting and the anchor
                                        // lookup reach the instruction through this reference.
                                        paintLTreeNode.RsInstruction = paintLInst;

                                        // Image for paint nodes.
                                        paintLTreeNode.ImageIndex = 3;

                                        // Leaves the procedure loop once the node was added.
                                        break;
                                    }
                                }
                            }

                            //This if condition is to save the UI Undo once the PaintL created is saved.
                            if (sLastUids != null)
                            {
                                // Closes this pick's undo step.
                                PaintAddin.UndoStepEnd();
                                // Cleared so the catch blocks cannot end the step a second time.
                                sLastUids = null;
                            }// if ends
                        }
                    }
                    else
                    {
                        // The wrong mode is reset before reporting.
                        if ((GraphicControl.ActiveGraphicControl != null) &&
                            (GraphicControl.ActiveGraphicControl.Picker != null))
                        {
                            // Back to Surface mode.
                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Surface;
                        }
                        // Caught below and logged as an error.
                        throw new SurfaceSelectionIPS("Selection Mode is not Surface, hence will be changed to Surface ");
                    }
                }
            }

            catch (SurfaceSelectionIPS sti)
            {
                // Closes the undo step if this pick opened one.
                if (sLastUids != null)
                {
                    // Ends the step that is still open.
                    PaintAddin.UndoStepEnd();
                }
                // Logged with the controller name.
                PaintAddin.OutputLog(LogMessageSeverity.Error, ctrlName, sti.Message);
            }

            catch (Exception ex)
            {
                // Other failures also close an open undo step.
                if (sLastUids != null)
                {
                    // Ends the step that is still open.
                    PaintAddin.UndoStepEnd();
                }
                // Logged with the method name.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:GraphicPicker_GraphicPicker", ex.Message);
            }

            finally
            {
                // Any pick, even one that failed, makes Clear available.
                btnClear.Enabled = true;
            }
        }

        /// <summary>
        /// Method to create right matrix
        /// </summary>
        /// <param name="lockVec">vector lock </param>
        /// <param name="alignVec">vector align</param>
        /// <param name="translation">the translation</param>
        /// <param name="lockAxis">the string lock axis</param>
        /// <param name="alignAxis">the align axis </param>
        /// <returns> the matrix</returns>
        private static Matrix4 CreateRightHandedMatrixFromTwoAxis(Vector3 lockVec, Vector3 alignVec, Vector4 translation, string lockAxis, string alignAxis)
        {

            // Unknown lockAxis values return the identity matrix, which has no translation. Inputs
            // must be perpendicular unit vectors, since only the third axis is normalized.
            Matrix4 pointMatrix = Matrix4.Identity;
            // Failures are logged and the identity is returned.
            try
            {
                // lockVec always fills the lockAxis column and alignVec the alignAxis column; the
                // third axis is a cross product in right-handed order.
                if (lockAxis == "X")
                {
                    // Z = X × Y.
                    if (alignAxis == "Y")
                    {
                        // Third axis is Z.
                        Vector3 vec3Axis2 = lockVec.Cross(alignVec);
                        // Unit length.
                        vec3Axis2.Normalize();

                        // Columns are X, Y and Z.
                        pointMatrix = new Matrix4(new Vector4(lockVec, 0), new Vector4(alignVec, 0), new Vector4(vec3Axis2, 0), translation);
                    }
                    else
                    {
                        // Any other alignAxis is treated as Z; Y = Z × X.
                        Vector3 vec3Axis3 = alignVec.Cross(lockVec);
                        // Unit length.
                        vec3Axis3.Normalize();

                        // Columns are X, Y and Z.
                        pointMatrix = new Matrix4(new Vector4(lockVec, 0), new Vector4(vec3Axis3, 0), new Vector4(alignVec, 0), translation);
                    }
                }
                else if (lockAxis == "Y")
                {
                    // Z = X × Y.
                    if (alignAxis == "X")
                    {
                        // Third axis is Z.
                        Vector3 vec3Axis3 = alignVec.Cross(lockVec);
                        // Unit length.
                        vec3Axis3.Normalize();

                        // Columns are X, Y and Z.
                        pointMatrix = new Matrix4(new Vector4(alignVec, 0), new Vector4(lockVec, 0), new Vector4(vec3Axis3, 0), translation);
                    }
                    else
                    {
                        // Any other alignAxis is treated as Z; X = Y × Z.
                        Vector3 vec3Axis1 = lockVec.Cross(alignVec);
                        // Unit length.
                        vec3Axis1.Normalize();

                        // Columns are X, Y and Z.
                        pointMatrix = new Matrix4(new Vector4(vec3Axis1, 0), new Vector4(lockVec, 0), new Vector4(alignVec, 0), translation);
                    }
                }
                else if (lockAxis == "Z")
                {
                    // Y = Z × X, as used when aligning a target's X to the previous one.
                    if (alignAxis == "X")
                    {
                        // Third axis is Y.
                        Vector3 vec3Axis2 = lockVec.Cross(alignVec);
                        // Unit length.
                        vec3Axis2.Normalize();

                        // Columns are X, Y and Z.
                        pointMatrix = new Matrix4(new Vector4(alignVec, 0), new Vector4(vec3Axis2, 0), new Vector4(lockVec, 0), translation);
                    }
                    else
                    {
                        // Any other alignAxis is treated as Y; X = Y × Z.
                        Vector3 vec3Axis1 = alignVec.Cross(lockVec);
                        // Unit length.
                        vec3Axis1.Normalize();

                        // Columns are X, Y and Z.
                        pointMatrix = new Matrix4(new Vector4(vec3Axis1, 0), new Vector4(alignVec, 0), new Vector4(lockVec, 0), translation);
                    }
                }

            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:CreateRightHandedMatrixFromTwoAxis", ex.Message);
            }

            // Identity when no branch matched or a step failed.
            return pointMatrix;
        }

        /// <summary>
        /// Method align Matrix by alignVector
        /// </summary>
        /// <param name="origMat">matrix4 object of original matrix</param>
        /// <param name="alignVec">the vector probject aligning mattix by Vector </param>
        /// <param name="alignAxis">the axis to align</param>
        /// <returns>matrix4 object</returns>
        private static Matrix4 AlignMatrix(Matrix4 origMat, Vector3 alignVec, string alignAxis)
        {
            // Sets alignAxis to alignVec and seeds the next axis from the original matrix. For
            // example, the identity aligned with X = (0,1,0) gives Y (-1,0,0) and Z (0,0,1).
            Matrix4 newMat = new Matrix4();

            // Failures are logged and the partly built matrix is returned.
            try
            {
                // alignVec must not be parallel to the original seed axis, or the cross product is
                // zero.
                if (alignAxis == "X")
                {
                    // New X.
                    newMat.x = new Vector4(alignVec, 0);
                    // Y = original Z × X.
                    newMat.y = new Vector4(new Vector3(origMat.z).Cross(alignVec), 0);
                    // Z = X × Y, which is right-handed.
                    newMat.z = new Vector4(alignVec.Cross(new Vector3(newMat.y)), 0);
                }
                else if (alignAxis == "Y")
                {
                    // New Y.
                    newMat.y = new Vector4(alignVec, 0);
                    // Z = original X × Y.
                    newMat.z = new Vector4(new Vector3(origMat.x).Cross(alignVec), 0);
                    // X = Y × Z.
                    newMat.x = new Vector4(alignVec.Cross(new Vector3(newMat.z)), 0);
                }
                else
                {
                    // Any other value aligns Z.
                    newMat.z = new Vector4(alignVec, 0);
                    // X = original Y × Z.
                    newMat.x = new Vector4(new Vector3(origMat.y).Cross(alignVec), 0);
                    // Y = Z × X.
                    newMat.y = new Vector4(alignVec.Cross(new Vector3(newMat.x)), 0);
                }

                // Columns normalized.
                newMat.x.Normalize();
                // Unit length.
                newMat.y.Normalize();
                // Unit length.
                newMat.z.Normalize();
                // Translation kept from the original.
                newMat.t = origMat.t;
            }

            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:AlignMatrix", ex.Message);
            }

            // Returns the realigned matrix.
            return newMat;
        }

        /// <summary>
        /// Method to get vector by string of axisID
        /// </summary>
        /// <param name="mat">matrix4 object mat </param>
        /// <param name="axisID">the axiaID string </param>
        /// <returns>the vector </returns>
        private static Vector3 GetVectorByStringID(Matrix4 mat, string axisID)
        {
            // "X" gives the first column, "Y" the second, and any other value the Z column.
            if (axisID == "X")
            {
                // X axis column.
                return new Vector3(mat.x);
            }
            else if (axisID == "Y")
            {
                // Y axis column.
                return new Vector3(mat.y);
            }
            else
            {
                // Z axis column for every other string.
                return new Vector3(mat.z);
            }
        }


        /// <summary>
        /// Method for clicking clear button to clear new created PaintStroke
        /// </summary>
        /// <param name="sender">object that sent the event</param>
        /// <param name="e">The click event arguments</param>
        public void btnClear_Click(object sender, EventArgs e)
        {
            // Failures are logged under the close source name.
            try
            {
                // A named Finish step is reopened so the disposal is recorded under it.
                if (undoFinishStepName != null)
                {
                    // Reopens the step by name.
                    PaintAddin.UndoStepStart(undoFinishStepName, true);
                }
                // Removes the current stroke. After a Finish, btnCreate_Click has replaced it with
                // an empty stroke, so the finished stroke stays.
                OnDispose();
                // Restores the procedure that was active before Start.
                if (OldActivePath != null)
                {
                    // Previous procedure active again.
                    stn.ActiveTask.ActivePathProcedure = OldActivePath;
                }
                // The next pick looks up a new insertion anchor.
                rsInstrInsertAfter = null;
                // Forces that lookup.
                IsLastNode = false;
                // Nothing left to clear.
                btnClear.Enabled = false;
                // Picks no longer add points.
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                // Ribbon changes no longer pause anything.
                UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);
                // Ends the step opened above.
                if (undoFinishStepName != null)
                {
                    // Closes the reopened step.
                    PaintAddin.UndoStepEnd();
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:btnClose_Click", ex.Message);
            }
        }

        /// <summary>
        /// Method to dispose graphic event
        /// </summary>
        public void DisposeGraphicEvent()
        {
            // Failures are logged.
            try
            {
                // Picks stop first.
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                // Ribbon pausing stops too.
                UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);

                // Two or more points: the stroke is deleted and the editor closed.
                if (_currentPaintStroke.Nodes.Count >= 2)
                {
                    // Removes the stroke's data and instructions.
                    delete.DeletePaintStroke(_currentPaintStroke);
                    // Removes the tree node.
                    _currentPaintStroke.Remove();

                    //UnDo
                    PaintAddin.UndoStepCLear();
                    //Remove the Paint Stroke editor
                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                }
                else if (_currentPaintStroke.Nodes.Count != 0)
                {
                    // A single point cannot be saved.
                    Logger.AddMessage(new LogMessage("Can not save single PaintL Instruction"));

                    // Removed once more.
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);

                    //To Check whether Finish() method is called or not
                    if (!isFinish)
                    {
                        //Undo the sigle PaintL Instruction from the PaintStroke
                        delete.DeletePaintStroke(_currentPaintStroke);
                        // Removed from the tree.
                        _currentPaintStroke.Remove();
                    }

                    // Settings unlocked, button disabled.
                    Enable(true, "Start");
                    // Insert button shown again.
                    btnInsertPaintStroke.Visible = true;
                    // Insert button enabled.
                    btnInsertPaintStroke.Enabled = true;
                    // Finish button hidden.
                    btnFinish.Visible = false;

                    //UnDo
                    PaintAddin.UndoStepCLear();
                    //Remove the Paint Stroke editor
                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();

                    // Prevents a second deletion of the single point.
                    isFinish = true;

                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:DisposeGraphicEvent", ex.Message);
            }
        }

        /// <summary>
        /// Discards the current stroke. With two or more points, the whole stroke is deleted; with
        /// one, the point is deleted and the editor reset; with none, only the handlers are removed
        /// and Start enabled.
        /// </summary>
        public void OnDispose()
        {
            // A named Finish step is reopened so the removal joins it.
            if (undoFinishStepName != null)
            {
                // Reopens the step by name.
                PaintAddin.UndoStepStart(undoFinishStepName, true);
            }

            // Failures are logged.
            try
            {
                // Two or more points.
                if (_currentPaintStroke.Nodes.Count >= 2)
                {
                    // Marks the stroke as ended.
                    bFinished = true;
                    // Static flag shared by all editors.
                    isFinishClicked = true;

                    // Removes the stroke's data and instructions.
                    delete.DeletePaintStroke(_currentPaintStroke);
                    // Removes the tree node.
                    _currentPaintStroke.Remove();

                    // Picks stop.
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                    // Ribbon pausing stops.
                    UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);
                }
                else if (_currentPaintStroke.Nodes.Count != 0)
                {
                    // A single point cannot be kept.
                    Logger.AddMessage(new LogMessage("Can not save single PaintL Instruction"));

                    // Picks stop.
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                    // Ribbon pausing stops.
                    UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);

                    // Removes the lone point.
                    delete.DeletePaintStroke(_currentPaintStroke);
                    // Removes the tree node.
                    _currentPaintStroke.Remove();

                    // Settings unlocked.
                    Enable(true, "Start");

                    // Prevents a second deletion of the point.
                    isFinish = true;

                    //UnDo
                    PaintAddin.UndoStepCLear();
                }
                // Checked after the branches above; this covers a stroke with no nodes, as when
                // disposal follows right after Start.
                if (_currentPaintStroke.Nodes.Count == 0)
                {
                    // Picks stop.
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                    // Ribbon pausing stops.
                    UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);

                    // Enable disables the button, and the next line enables it again so the user
                    // can press Start.
                    Enable(true, "Start");
                    // Start available again.
                    btnFinish.Enabled = true;
                    // Marks the stroke as ended.
                    isFinish = true;

                    //UnDo
                    PaintAddin.UndoStepCLear();
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:OnDispose", ex.Message);
            }
        }

        /// <summary>
        /// Method to find previous target
        /// </summary>
        /// <param name="Target">the found target string </param>
        /// <returns>the found previous target </returns>
        private string FindPreviousTarget(string Target)
        {
            // Returns "" when the name is not found or is the first target.
            string targetFound = string.Empty;
            // Failures return "".
            try
            {
                // Uses the active project.
                Station station = Project.ActiveProject as Station;
                // Targets in task order.
                RsTarget[] targets = station.ActiveTask.Targets.ToArray();

                // With duplicate names, the last match decides.
                for (int index = 0; index < targets.Length; index++)
                {
                    // Exact name match.
                    if (targets[index].Name == Target)
                    {
                        // The first target has no predecessor.
                        if ((index - 1) >= 0)
                        {
                            // For example, targets A, B and C with "C" return "B".
                            targetFound = targets[index - 1].Name;
                        }
                        else
                        {
                            // First target.
                            targetFound = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure returns "".
                targetFound = "";
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "IPS:FindPreviousPaintStroke", ex.ToString());
            }
            // Empty string when nothing was found.
            return targetFound;
        }

        /// <summary>
        /// Method to change select index of template
        /// </summary>
        /// <param name="sender">the object of changing template</param>
        /// <param name="e">the event object</param>
        private void cbTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies the chosen template from the global preferences, updating brush numbers and
            // the speed and zone fields.
            SelectTemplateUsingName(PaintAddin.PpPreferences, cbTemplate.Text);
        }

        /// <summary>
        /// Method to change select index of tool 
        /// </summary>
        /// <param name="sender">the object of changing  tool</param>
        /// <param name="e"> the event object</param>
        private void cbTool_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Function validates if are sure you might want to create 
        /// the new PaintStroke.
        /// </summary>
        private void Enable(bool bVal, string buttonText)
        {
            // Failures are logged.
            try
            {
                // bVal locks or unlocks all five settings.
                cbTemplate.Enabled = bVal;
                // Work object list.
                cbWorkObject.Enabled = bVal;
                // Tool list.
                cbTool.Enabled = bVal;
                // Start brush box.
                numStartBrushNumber.Enabled = bVal;
                // End brush box.
                numEndBrushNumber.Enabled = bVal;
                // The text also selects btnFinish_Click's next action.
                btnFinish.Text = buttonText;

                // "Start" always leaves the button disabled; other texts keep its enabled state.
                if (buttonText == "Start")
                {
                    // Callers enable it again when needed.
                    btnFinish.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:Enable", ex.Message);
            }
        }

        /// <summary>
        /// Function to add RS Set Brush Event
        /// </summary>
        /// <param name="vect3AppSetBrushAxis"></param>
        /// <param name="vect3DepSetBrushAxis"></param>
        /// <param name="tnSetBrush"></param>
        /// <param name="setBrush"></param>
        /// <param name="Uid"></param>
        /// <param name="strCheckPosition"></param>
        private void AddRsSetBrushEvent(Vector3 vect3AppSetBrushAxis, Vector3 vect3DepSetBrushAxis, TreeNode tnSetBrush,
                                            PaintInstructionNode setBrush, string Uid, string strCheckPosition)
        {
            // Failures are logged; nothing is inserted after the point of failure.
            try
            {
                // Assign the Procedure for execution for the new PaintStroke
                RsInstructionDescription instructDesc;
                // Without a SetBrush instruction description in the task, nothing is inserted.
                if (station.ActiveTask.InstructionDescriptions.TryGetInstructionDescription("SetBrush", out instructDesc))
                {
                    // SetBrush is treated as an action instruction.
                    RsActionInstructionDescription actDesc = (RsActionInstructionDescription)instructDesc;

                    // Inserted into the currently active procedure.
                    RsPathProcedure proce = station.ActiveTask.ActivePathProcedure;

                    // Anchor node when it is a paint node.
                    NodePaintL paintLNode;
                    // New SetBrush instruction.
                    RsActionInstruction setBrushInstruction;

                    // The anchor is either a paint node or an earlier SetBrush node.
                    if (!(tnSetBrush is NodeSetBrush))
                    {
                        // Paint node anchor.
                        paintLNode = (NodePaintL)tnSetBrush;
                        // Instruction behind the anchor.
                        RsInstruction instruction = Helper.GetRsInstruction(paintLNode);

                        // The new event goes after a paint instruction, not after another
                        // SetBrush.
                        if (!instruction.Name.StartsWith("SetBrush"))
                        {
                            // Built from the "Default" template.
                            setBrushInstruction = new RsActionInstruction(station.ActiveTask, actDesc.Name, "Default");

                            // Tree node to link.
                            NodeSetBrush node = null;
                            // Links the tree node to its instruction.
                            if (setBrush is NodeSetBrush)
                            {
                                // Cast to the SetBrush node type.
                                node = setBrush as NodeSetBrush;
                                // Only a real SetBrush node is linked.
                                if (node != null)
                                {
                                    // Links node and instruction.
                                    node.RsInstruction = setBrushInstruction;
                                }
                            }

                            // Argument 0 is the brush number, 1 to 3 are X, Y and Z, and 5 is set
                            // empty.
                            RsInstructionArgument[] instArgus = setBrushInstruction.InstructionArguments.ToArray();

                            // Start event.
                            if (strCheckPosition == SetBrushPosition.Start.ToString())
                            {
                                // Start brush number.
                                instArgus[0].Value = numStartBrushNumber.Value.ToString();
                                // Empty argument.
                                instArgus[5].Value = "";//We don't need Undo group wide Name, Use empty String.

                                // The major axis coordinate, in millimetres rounded to two
                                // decimals, fills one argument and the other two are disabled. For
                                // example, y = 0.123456 gives "123.46".
                                if (AppMajorAxis == IndicatorObject.EventObjectAxis.xAxis)
                                {
                                    // X coordinate in millimetres.
                                    instArgus[1].Value = (System.Math.Round(Convert.ToDecimal(vect3AppSetBrushAxis.x * 1000), 2)).ToString();
                                    // Y and Z disabled.
                                    instArgus[3].Enabled = false; instArgus[2].Enabled = false;
                                }
                                // Y is the major axis.
                                if (AppMajorAxis == IndicatorObject.EventObjectAxis.yAxis)
                                {
                                    // Y coordinate in millimetres.
                                    instArgus[2].Value = (System.Math.Round(Convert.ToDecimal(vect3AppSetBrushAxis.y * 1000), 2)).ToString();
                                    // X and Z disabled.
                                    instArgus[1].Enabled = false; instArgus[3].Enabled = false;
                                }
                                // Z is the major axis.
                                if (AppMajorAxis == IndicatorObject.EventObjectAxis.zAxis)
                                {
                                    // Z coordinate in millimetres.
                                    instArgus[3].Value = (System.Math.Round(Convert.ToDecimal(vect3AppSetBrushAxis.z * 1000), 2)).ToString();



                                    // X and Y disabled.
                                    instArgus[1].Enabled = false; instArgus[2].Enabled = false;
                                }

                                // Inserted right after the anchor's instruction.
                                proce.Instructions.Add(setBrushInstruction, instruction);
                                // Node shows the instruction's display name.
                                setBrush.Text = setBrushInstruction.DisplayName;
                            }

                            // End event, built the same way with the end brush number and depart
                            // axis.
                            if (strCheckPosition == SetBrushPosition.End.ToString())
                            {
                                // End brush number.
                                instArgus[0].Value = numEndBrushNumber.Value.ToString();
                                // Empty argument.
                                instArgus[5].Value = "";//We don't need Undo group wide Name, Use empty String.

                                // X is the depart major axis.
                                if (DepMajorAxis == IndicatorObject.EventObjectAxis.xAxis)
                                {
                                    // X coordinate in millimetres.
                                    instArgus[1].Value = (System.Math.Round(Convert.ToDecimal(vect3DepSetBrushAxis.x * 1000), 2)).ToString();
                                    // Z disabled.
                                    instArgus[3].Enabled = false;
                                    // Y disabled.
                                    instArgus[2].Enabled = false;
                                }
                                // Y is the depart major axis.
                                if (DepMajorAxis == IndicatorObject.EventObjectAxis.yAxis)
                                {
                                    // Y coordinate in millimetres.
                                    instArgus[2].Value = (System.Math.Round(Convert.ToDecimal(vect3DepSetBrushAxis.y * 1000), 2)).ToString();
                                    // X disabled.
                                    instArgus[1].Enabled = false;
                                    // Z disabled.
                                    instArgus[3].Enabled = false;
                                }
                                // Z is the depart major axis.
                                if (DepMajorAxis == IndicatorObject.EventObjectAxis.zAxis)
                                {
                                    // Z coordinate in millimetres.
                                    instArgus[3].Value = (System.Math.Round(Convert.ToDecimal(vect3DepSetBrushAxis.z * 1000), 2)).ToString();
                                    // X disabled.
                                    instArgus[1].Enabled = false;
                                    // Y disabled.
                                    instArgus[2].Enabled = false;
                                }
                                // Recorded in the add-in's list of end events.
                                PaintAddin.arrEndSetBrushList.Add(setBrushInstruction);
                                // Inserted after the anchor's instruction.
                                proce.Instructions.Add(setBrushInstruction, instruction);
                                // Node shows the display name.
                                setBrush.Text = setBrushInstruction.DisplayName;
                            }
                        }
                    }
                    else
                    {
                        // An earlier SetBrush node as anchor supports only the end event; a start
                        // event adds nothing here.
                        NodeSetBrush prevSetBrush = (NodeSetBrush)tnSetBrush;
                        // Instruction behind the SetBrush node.
                        RsInstruction instruction = Helper.GetRsInstruction(prevSetBrush);
                        // Must really be a SetBrush.
                        if (instruction.Name.StartsWith("SetBrush"))
                        {
                            // Built from the "Default" template.
                            setBrushInstruction = new RsActionInstruction(station.ActiveTask, actDesc.Name, "Default");

                            // Same argument layout.
                            RsInstructionArgument[] instArgus = setBrushInstruction.InstructionArguments.ToArray();

                            // End event only.
                            if (strCheckPosition == SetBrushPosition.End.ToString())
                            {
                                // End brush number.
                                instArgus[0].Value = numEndBrushNumber.Value.ToString();
                                // Empty argument.
                                instArgus[5].Value = "";//We don't need Undo group wide Name, Use empty String.

                                // X is the depart major axis.
                                if (DepMajorAxis == IndicatorObject.EventObjectAxis.xAxis)
                                {
                                    // X coordinate in millimetres.
                                    instArgus[1].Value = (System.Math.Round(Convert.ToDecimal(vect3DepSetBrushAxis.x * 1000), 2)).ToString();
                                    // Z disabled.
                                    instArgus[3].Enabled = false;
                                    // Y disabled.
                                    instArgus[2].Enabled = false;
                                }
                                // Y is the depart major axis.
                                if (DepMajorAxis == IndicatorObject.EventObjectAxis.yAxis)
                                {
                                    // Y coordinate in millimetres.
                                    instArgus[2].Value = (System.Math.Round(Convert.ToDecimal(vect3DepSetBrushAxis.y * 1000), 2)).ToString();
                                    // X disabled.
                                    instArgus[1].Enabled = false;
                                    // Z disabled.
                                    instArgus[3].Enabled = false;
                                }
                                // Z is the depart major axis.
                                if (DepMajorAxis == IndicatorObject.EventObjectAxis.zAxis)
                                {
                                    // Z coordinate in millimetres.
                                    instArgus[3].Value = (System.Math.Round(Convert.ToDecimal(vect3DepSetBrushAxis.z * 1000), 2)).ToString();
                                    // X disabled.
                                    instArgus[1].Enabled = false;
                                    // Y disabled.
                                    instArgus[2].Enabled = false;
                                }
                                // Recorded in the add-in's list of end events.
                                PaintAddin.arrEndSetBrushList.Add(setBrushInstruction);
                                // Inserted after the earlier SetBrush.
                                proce.Instructions.Add(setBrushInstruction, instruction);

                                // Links the node when one was passed.
                                if (setBrush != null)
                                {
                                    // Only SetBrush nodes are linked.
                                    if (setBrush is NodeSetBrush && setBrushInstruction != null)
                                    {
                                        // Cast to the SetBrush node type.
                                        NodeSetBrush node = setBrush as NodeSetBrush;
                                        // Node linked to the instruction.
                                        node.RsInstruction = setBrushInstruction;
                                        // Node shows the display name.
                                        node.Text = setBrushInstruction.DisplayName;
                                    }
                                }
                                // Done.
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:AddRsSetBrushEvent", ex.Message);
            }
        }

        /// <summary>
        /// Create set brush 
        /// </summary>
        /// <param name="vect3AppSetBrushAxis">vector 3 of appliation setbrush</param>
        /// <param name="vect3DepSetBrushAxis">vector 3 of departion stbrush</param>
        /// <param name="approachAxis">the routine of approach</param>
        /// <param name="departAxis"> the routine of depart </param>
        private void CreateSetBrush(Vector3 vect3AppSetBrushAxis, Vector3 vect3DepSetBrushAxis, IndicatorObject.EventObjectAxis approachAxis, IndicatorObject.EventObjectAxis departAxis)
        {
            // Failures are logged by the catch at its end.
            try
            {
                // The field still holds the inverse left by the last pick, so inverting again
                // restores the work object's global matrix. Event positions in the work object
                // frame are then mapped to world.
                workObjectGlobalMatrix.InvertRigid();

                #region SetBrush Start Event
                // GUID string for each event node.
                string uniqueSetBrushUID;
                // GUID for each event node.
                Guid gUniqueSetBrushUID;

                // Start event position as a translation.
                Matrix4 Robtarget = new Matrix4(vect3AppSetBrushAxis);
                // Converted to world coordinates.
                Robtarget = workObjectGlobalMatrix * Robtarget;

                //Get color as integer value
                string sInteger = GetColorFromBrushSpecification(numStartBrushNumber.Value.ToString());
                // Integer form of the color.
                int iInteger;
                // An empty result skips the conversion.
                if (sInteger != "")
                {
                    // Parsed as an integer.
                    iInteger = Convert.ToInt32(sInteger);
                    // ARGB color from that integer.
                    Color color = Color.FromArgb(iInteger);
                }

                // Built on the second point, the first one after the approach point.
                NodeSetBrush tnSetBrushStart = new NodeSetBrush((NodePaintL)_currentPaintStroke.Nodes[1]);
                // Text of that point.
                paintLInfoForSetBrush = ((NodePaintL)_currentPaintStroke.Nodes[1]).Text.ToString();
                // Image for SetBrush nodes.
                tnSetBrushStart.ImageIndex = 7;
                // Start brush number on the node.
                tnSetBrushStart.BrushNumber = int.Parse(numStartBrushNumber.Value.ToString());
                // World position of the event.
                tnSetBrushStart.EventPosition = Robtarget;
                // Conditional parameter stored as "Disabled".
                tnSetBrushStart.ConditionalParamter = "Disabled";
                // Uses SelectedAxisApproach from ComputeAxis, while the instruction uses
                // AppMajorAxis; the two are computed separately.
                if (SelectedAxisApproach.ToString() == "X")
                {
                    // Millimetres.
                    tnSetBrushStart.XMajorAxis = Convert.ToDecimal(vect3AppSetBrushAxis.x * 1000);

                    // Set to -99 in every branch.
                    tnSetBrushStart.ApplicatorNumber = -99;
                }
                // Y is the approach axis.
                if (SelectedAxisApproach.ToString() == "Y")
                {
                    // Millimetres.
                    tnSetBrushStart.YMajorAxis = Convert.ToDecimal(vect3AppSetBrushAxis.y * 1000);

                    // Set to -99.
                    tnSetBrushStart.ApplicatorNumber = -99;
                }
                // Z is the approach axis.
                if (SelectedAxisApproach.ToString() == "Z")
                {
                    // Millimetres.
                    tnSetBrushStart.ZMajorAxis = Convert.ToDecimal(vect3AppSetBrushAxis.z * 1000);

                    // Set to -99.
                    tnSetBrushStart.ApplicatorNumber = -99;
                }

                // Replaced two lines further down.
                tnPreviousToAppSetBrush = new TreeNode();
                // New GUID for the start event.
                gUniqueSetBrushUID = Guid.NewGuid();
                // String form.
                uniqueSetBrushUID = gUniqueSetBrushUID.ToString();
                // Assigned to the node.
                tnSetBrushStart.UID = uniqueSetBrushUID;

                // Tree order becomes P0, S, P1, and so on.
                _currentPaintStroke.Nodes.Insert(1, tnSetBrushStart);
                // The instruction goes after the first point's instruction.
                tnPreviousToAppSetBrush = _currentPaintStroke.Nodes[0];

                AddRsSetBrushEvent(vect3AppSetBrushAxis, vect3DepSetBrushAxis,
                                    tnPreviousToAppSetBrush, tnSetBrushStart,
                                    uniqueSetBrushUID, SetBrushPosition.Start.ToString());
                #endregion

                #region SetBrush End Event

                // End event position.
                Robtarget = new Matrix4(vect3DepSetBrushAxis);
                // Converted to world coordinates.
                Robtarget = workObjectGlobalMatrix * Robtarget;

                //Get color as integer value
                string sEndInteger = GetColorFromBrushSpecification(numEndBrushNumber.Value.ToString());
                // Integer form of the color.
                int iEndInteger;
                // An empty result skips the conversion.
                if (sEndInteger != "")
                {
                    // Parsed as an integer.
                    iEndInteger = Convert.ToInt32(sEndInteger);
                    // ARGB color from that integer.
                    Color color = Color.FromArgb(iEndInteger);
                }

                // Built on the last point.
                NodeSetBrush tnSetBrushEnd = new NodeSetBrush((NodePaintL)_currentPaintStroke.Nodes[_currentPaintStroke.Nodes.Count - 1]);
                // Text of the last point.
                paintLInfoForSetBrush = ((NodePaintL)_currentPaintStroke.Nodes[_currentPaintStroke.Nodes.Count - 1]).Text.ToString();
                // Image for SetBrush nodes.
                tnSetBrushEnd.ImageIndex = 7;
                // End brush number.
                tnSetBrushEnd.BrushNumber = int.Parse(numEndBrushNumber.Value.ToString());
                // Conditional parameter stored as "Disabled".
                tnSetBrushEnd.ConditionalParamter = "Disabled";
                // World position.
                tnSetBrushEnd.EventPosition = Robtarget;
                // Uses SelectedAxisDepart from ComputeAxis.
                if (SelectedAxisDepart.ToString() == "X")
                {
                    // Millimetres.
                    tnSetBrushEnd.XMajorAxis = Convert.ToDecimal(vect3DepSetBrushAxis.x * 1000);

                    // Set to -99.
                    tnSetBrushEnd.ApplicatorNumber = -99;
                }
                // Y is the depart axis.
                if (SelectedAxisDepart.ToString() == "Y")
                {
                    // Millimetres.
                    tnSetBrushEnd.YMajorAxis = Convert.ToDecimal(vect3DepSetBrushAxis.y * 1000);

                    // Set to -99.
                    tnSetBrushEnd.ApplicatorNumber = -99;
                }
                // Z is the depart axis.
                if (SelectedAxisDepart.ToString() == "Z")
                {
                    // Millimetres.
                    tnSetBrushEnd.ZMajorAxis = Convert.ToDecimal(vect3DepSetBrushAxis.z * 1000);

                    // Set to -99.
                    tnSetBrushEnd.ApplicatorNumber = -99;
                }

                // Replaced below.
                tnPreviousToDepSetBrush = new TreeNode();
                // New GUID for the end event.
                gUniqueSetBrushUID = Guid.NewGuid();
                // String form.
                uniqueSetBrushUID = gUniqueSetBrushUID.ToString();
                // Assigned to the node.
                tnSetBrushEnd.UID = uniqueSetBrushUID;

                // Placed before the last point. For example, P0,S,P1,P2,P3 becomes
                // P0,S,P1,P2,E,P3.
                _currentPaintStroke.Nodes.Insert(_currentPaintStroke.Nodes.Count - 1, tnSetBrushEnd);
                // Count minus 3 is the point before E (P2 in the example), so the instruction goes
                // between P2 and P3.
                tnPreviousToDepSetBrush = _currentPaintStroke.Nodes[_currentPaintStroke.Nodes.Count - 3];

                AddRsSetBrushEvent(vect3AppSetBrushAxis, vect3DepSetBrushAxis,
                                    tnPreviousToDepSetBrush, tnSetBrushEnd,
                                    uniqueSetBrushUID, SetBrushPosition.End.ToString());
                #endregion
            }
            catch (Exception ex)
            {
                // Logged with the localized failure text.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "IPS :CreateSetBrush ", ResManager.GetString("_FAILED") + ex.Message);
            }
        }

        /// <summary>
        /// Set the properties of the set brush to update the position.
        /// </summary>
        /// <param name="EventNode"></param>
        /// <param name="strOffset"></param>
        public void SetProperties(TreeNode EventNode, string strOffset)
        {
            // Failures, such as a non-numeric offset, are logged.
            try
            {
                // The node must be a SetBrush node, otherwise the cast throws.
                NodeSetBrush node = (NodeSetBrush)EventNode;

                // The offset goes into the approach axis field and the other two are zeroed. For
                // example, Y and "12.5" give 0, 12.5, 0.
                if (SelectedAxisApproach.ToString() == "X")
                {
                    // X gets the offset.
                    node.XMajorAxis = Convert.ToDecimal(strOffset);
                    // Y zeroed.
                    node.YMajorAxis = Convert.ToDecimal("0.00");
                    // Z zeroed.
                    node.ZMajorAxis = Convert.ToDecimal("0.00");
                }
                // Y is the approach axis.
                if (SelectedAxisApproach.ToString() == "Y")
                {
                    // X zeroed.
                    node.XMajorAxis = Convert.ToDecimal("0.00");
                    // Y gets the offset.
                    node.YMajorAxis = Convert.ToDecimal(strOffset);
                    // Z zeroed.
                    node.ZMajorAxis = Convert.ToDecimal("0.00");
                }
                // Z is the approach axis.
                if (SelectedAxisApproach.ToString() == "Z")
                {
                    // X zeroed.
                    node.XMajorAxis = Convert.ToDecimal("0.00");
                    // Y zeroed.
                    node.YMajorAxis = Convert.ToDecimal("0.00");
                    // Z gets the offset.
                    node.ZMajorAxis = Convert.ToDecimal(strOffset);
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:SetProperties", ex.Message);
            }
        }

        /// <summary>
        /// Method for clicking the Start/Continue/Finish button
        /// </summary>
        public void btnFinish_Click(object sender, EventArgs e)
        {
            // The finally block always disables this button and the insert button; the picker
            // handler re-enables Finish.
            try
            {
                // Resumes picking paused by a ribbon tab change.
                if (btnFinish.Text == "Continue")
                {
                    // Picks add points again.
                    GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                    // Ribbon pausing active again.
                    UIEnvironment.ActiveRibbonTabChanged += new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);
                    // Finish comes back after the next pick.
                    btnFinish.Text = "Finish";
                    // The finally block disables it as well.
                    btnFinish.Enabled = false;
                }
                else if (btnFinish.Text == "Start")
                {
                    // Disabled before starting.
                    btnFinish.Enabled = false;
                    // Starts a new stroke.
                    btnCreate_Click(sender, e);
                }
                else if (btnFinish.Text == "Finish")
                {
                    // Robtargets of the next stroke start empty.
                    currentPaintstrokeCollection.Clear();
                    // The next pick counts as the first.
                    clickCount = 0;
                    // No previous face.
                    prevObjectFace = null;
                    // Unchecking writes false into the controller's bell setting.
                    checkBoxMaintainOrientation.Checked = false;
                    // Enabled again.
                    checkBoxMaintainOrientation.Enabled = true;
                    // Bell axes can be captured again.
                    isSecondRobTarget = false;
                    // No current face.
                    objectFace = null;
                    // Cleared for the next stroke.
                    this.clickedInTheBeginning = false;

                    // A single-point stroke is discarded before finishing.
                    if (_currentPaintStroke.Nodes.Count == 1)
                    {
                        // Deletes the lone point; OnFinishClick then logs a warning if the count
                        // is still 1.
                        this.OnDispose();
                    }
                    // Converts the stroke and adds its SetBrush events.
                    OnFinishClick();
                    // Replaces the finished stroke with an empty one, so Clear and OnDispose no
                    // longer touch it.
                    btnCreate_Click(sender, e);
                    // Removes the subscriptions btnCreate_Click just added, so picks wait for
                    // Start.
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                    UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);

                    // Restores the procedure active before Start.
                    if (OldActivePath != null)
                    {
                        // Previous procedure active again.
                        stn.ActiveTask.ActivePathProcedure = OldActivePath;
                    }
                    // Nothing to clear.
                    btnClear.Enabled = false;

                    // The add-in's browser window.
                    PpBrowser browser = PaintAddin.browserWindow;
                    // Clears the browser's selection painting.
                    browser.ActiveTabView.UnPaintAllSelectedNode();
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:btnFinish_Click", ex.Message);
            }
            finally
            {
                // Always disabled afterwards.
                btnFinish.Enabled = false;
                // Always disabled afterwards.
                btnInsertPaintStroke.Enabled = false;
            }
        }

        /// <summary>
        /// On finished method
        /// </summary>
        public void OnFinishClick()
        {
            // Static flag shared by all editor instances.
            InsertManualPaintStroke.isFinishClicked = true;
            // Moves focus away from the visible buttons.
            btnInsertPaintStroke.Focus();
            // Failures are logged, and the finally block still resets the editor.
            try
            {
                // Undo step named after the stroke, for example "Finish:PaintStroke_4".
                undoFinishStepName = "Finish:" + _currentPaintStroke.Text;
                // Groups the finish changes.
                PaintAddin.UndoStepStart(undoFinishStepName, false);

                // Needs at least two points.
                if (_currentPaintStroke.Nodes.Count >= 2)
                {
                    // The first point becomes the approach move.
                    NodePaintL paintLAsNSL = (NodePaintL)_currentPaintStroke.Nodes[0];

                    // Transport speed on the node.
                    paintLAsNSL.Speed = transportSpeedData;
                    // Transport zone on the node.
                    paintLAsNSL.Zone = transportZoneData;
                    // Copies them into the instruction.
                    UpdateRsInstructionWithTransportSpeedZoneData(paintLAsNSL);

                    // Second point, used for the start event.
                    NodePaintL _tnEventStartNode = (NodePaintL)_currentPaintStroke.Nodes[1];
                    // Last point.
                    NodePaintL _tnEventEndNode = (NodePaintL)_currentPaintStroke.Nodes[_currentPaintStroke.Nodes.Count - 1];
                    // Point before the last one; for a two-point stroke, this is the first point.
                    NodePaintL _tnPrevEventEndNode = (NodePaintL)_currentPaintStroke.Nodes[_currentPaintStroke.Nodes.Count - 2];

                    // First point in millimetres.
                    Vector3 stPos = new Vector3(Convert.ToDouble(paintLAsNSL.XPosition), Convert.ToDouble(paintLAsNSL.YPosition),
                                                    Convert.ToDouble(paintLAsNSL.ZPosition));
                    // Second point in millimetres.
                    Vector3 exPos = new Vector3(Convert.ToDouble(_tnEventStartNode.XPosition), Convert.ToDouble(_tnEventStartNode.YPosition),
                                                    Convert.ToDouble(_tnEventStartNode.ZPosition));
                    // Major axis of the approach move.
                    AppMajorAxis = Helper.ComputeMajorAxis(stPos, exPos);

                    // Last point.
                    Vector3 edstPos = new Vector3(Convert.ToDouble(_tnEventEndNode.XPosition), Convert.ToDouble(_tnEventEndNode.YPosition),
                                                    Convert.ToDouble(_tnEventEndNode.ZPosition));
                    // Point before the last one.
                    Vector3 edexPos = new Vector3(Convert.ToDouble(_tnPrevEventEndNode.XPosition),
                                                    Convert.ToDouble(_tnPrevEventEndNode.YPosition),
                                                    Convert.ToDouble(_tnPrevEventEndNode.ZPosition));
                    // Major axis of the depart move.
                    DepMajorAxis = Helper.ComputeMajorAxis(edstPos, edexPos);

                    // Event position in metres. For example, 250 mm becomes 0.25.
                    vec3StartingEvent = stPos;
                    // X in metres.
                    vec3StartingEvent.x = vec3StartingEvent.x * 0.001;
                    // Y in metres.
                    vec3StartingEvent.y = vec3StartingEvent.y * 0.001;
                    // Z in metres.
                    vec3StartingEvent.z = vec3StartingEvent.z * 0.001;

                    // End event position in metres.
                    vec3EndingEvent = edstPos;
                    // X in metres.
                    vec3EndingEvent.x = vec3EndingEvent.x * 0.001;
                    // Y in metres.
                    vec3EndingEvent.y = vec3EndingEvent.y * 0.001;
                    // Z in metres.
                    vec3EndingEvent.z = vec3EndingEvent.z * 0.001;

                    // Offset position from the first to the second point, using the template's
                    // approach offset.
                    Vector3 AppOffset =
                        Helper.CalOffsetAxis(stPos, exPos, GetOffset("APPROACHINGOFFSET"));
                    // Offset position from the last to the previous point, using the depart
                    // offset.
                    Vector3 DepOffset =
                    Helper.CalOffsetAxis(edstPos, edexPos, GetOffset("DEPARTINGOFFSET"));

                    // Moves the first target.
                    RobTargetShifting(paintLAsNSL, AppOffset);
                    // Moves the last target.
                    RobTargetShifting(_tnEventEndNode, DepOffset);

                    // Uses the shifted first position against the second point to set
                    // SelectedAxisApproach.
                    ComputeAxis(Convert.ToDouble(_tnEventStartNode.XPosition), Convert.ToDouble(_tnEventStartNode.YPosition), Convert.ToDouble(_tnEventStartNode.ZPosition),
                                    Convert.ToDouble(paintLAsNSL.XPosition), Convert.ToDouble(paintLAsNSL.YPosition), Convert.ToDouble(paintLAsNSL.ZPosition),
                                    "Appraoch");
                    // Uses the previous point against the shifted last point to set
                    // SelectedAxisDepart.
                    ComputeAxis(Convert.ToDouble(_tnPrevEventEndNode.XPosition), Convert.ToDouble(_tnPrevEventEndNode.YPosition), Convert.ToDouble(_tnPrevEventEndNode.ZPosition),
                                    Convert.ToDouble(_tnEventEndNode.XPosition), Convert.ToDouble(_tnEventEndNode.YPosition), Convert.ToDouble(_tnEventEndNode.ZPosition),
                                    "Depart");
                    // Uses positions read before the shift.
                    DisBtwEndEventAndprevPaintL = edstPos.Distance(edexPos);

                    // A failure is reported with the stroke name.
                    try
                    {
                        // Inserts the start and end events.
                        CreateSetBrush(vec3StartingEvent, vec3EndingEvent, AppMajorAxis, DepMajorAxis);
                    }
                    catch
                    {
                        // Error log entry.
                        PaintAddin.OutputLog(LogMessageSeverity.Error, ctrlName, "SetBrush is not Added in " + _currentPaintStroke.Text.ToString());
                    }

                    // Success message.
                    PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, ResManager.GetString("MSG_IPS_INSERTED"));
                }
                else if (_currentPaintStroke.Nodes.Count == 1)
                {
                    // A single point gets no events.
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, ctrlName, "Unable to Create Start and End SetBrush Event : " + _currentPaintStroke.Text.ToString() + " is having only one Insruction");
                }
                // Picks stop.
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPicker);
                // Ribbon pausing stops.
                UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged_InsertPS);
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:OnFinishClick", ex.Message);
            }
            finally
            {
                // Settings unlocked and button disabled.
                Enable(true, "Start");
                // Insert button enabled.
                btnInsertPaintStroke.Enabled = true;
                // Finish disabled.
                btnFinish.Enabled = false;
                // Clear available.
                btnClear.Enabled = true;
                // The next S or Enter starts a stroke.
                bStartKeyValidate = false;
                // Clears the browser's static reference to this editor.
                DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser.InsertPaintStrokeEditor = null;
                if (this == DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser.createPaintStrokeEditor) DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser.createPaintStrokeEditor = null;
                //Remove the Paint Stroke editor
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();


                // Ends the finish step and clears the name, so Clear and OnDispose do not reopen
                // it.
                if (undoFinishStepName != null)
                {
                    // Closes the step.
                    PaintAddin.UndoStepEnd();
                    // No named step remains.
                    undoFinishStepName = null;
                }
            }
        }

        /// <summary>
        /// updates the updateRSInstruction with the correct Transport Speed Zone data
        /// </summary>
        /// <param name="ApproachOffset1">the NodeStroke of the Approach Offset</param>
        private void UpdateRsInstructionWithTransportSpeedZoneData(NodePaintL ApproachOffset1)
        {
            // Failures are logged.
            try
            {
                // Uses the active project.
                Station station = Project.ActiveProject as Station;

                // UniqueId of each instruction.
                string InstUid;
                // Searches the active procedure only.
                foreach (RsInstruction rsInst in station.ActiveTask.ActivePathProcedure.Instructions)
                {
                    // Compared with the node UID.
                    InstUid = rsInst.UniqueId;
                    // Empty ids are skipped.
                    if (InstUid != "")
                    {
                        // The first instruction whose UniqueId equals the node UID is updated.
                        if (ApproachOffset1.UID == InstUid)
                        {
                            // Argument array.
                            RsInstructionArgument[] instArgs;
                            // Instruction arguments.
                            instArgs = rsInst.InstructionArguments.ToArray();
                            // Argument 2 gets the speed.
                            instArgs[2].Value = ApproachOffset1.Speed;
                            // Argument 4 gets the zone.
                            instArgs[4].Value = ApproachOffset1.Zone;
                            // Only the first match.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:UpdateRsInstructionWithTransportSpeedZoneData", ex.Message);
            }
        }

        /// <summary>
        /// Offsets an RobTarget form a Paint Stroke node. 
        /// </summary>
        /// <param name="FromPaintL">VNode which has to be offseted</param>
        /// <param name="ToPaintL">Position to which it should be offseted</param>
        private void RobTargetShifting(NodePaintL FromPaintL, Vector3 ToPaintL)
        {
            // Failures are logged.
            try
            {
                // Offset position in millimetres.
                FromPaintL.XPosition = Convert.ToDecimal(ToPaintL.x);
                // Y in millimetres.
                FromPaintL.YPosition = Convert.ToDecimal(ToPaintL.y);
                // Z in millimetres.
                FromPaintL.ZPosition = Convert.ToDecimal(ToPaintL.z);

                // Target behind the node's instruction.
                RsTarget RsTar = Helper.GetTargetFromInstruction(FromPaintL.RsInstruction);
                // Without a target, only the node is updated.
                if (RsTar != null)
                {
                    // Current frame.
                    Matrix4 mat43 = RsTar.RobTarget.Frame.Matrix;
                    // Millimetres to metres. For example, (250, 0, 100) becomes (0.25, 0, 0.1).
                    Vector3 tmp3 = new Vector3((Convert.ToDouble(FromPaintL.XPosition) * 0.001), (Convert.ToDouble(FromPaintL.YPosition) * 0.001), (Convert.ToDouble(FromPaintL.ZPosition) * 0.001));
                    // Translation matrix for the new position.
                    Matrix4 mat20 = new Matrix4(tmp3);
                    // Rotation is kept and the translation replaced.
                    RsTar.RobTarget.Frame.Matrix = new Matrix4(mat43.x, mat43.y, mat43.z, mat20.t);
                    // Rounded by Helper.
                    Matrix4 roundedMatrix = Helper.RoundTargetPositionAndOrienation(RsTar.RobTarget);
                    // Written back.
                    RsTar.RobTarget.Frame.Matrix = roundedMatrix;

                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:RobTargetShifting", ex.Message);
            }
        }

        /// <summary>
        /// Computes the axis along which the maximum value of the shift has taken place.
        /// </summary>
        /// <param name="x">Base X position of the Target</param>
        /// <param name="y">Base Y position of the Target</param>
        /// <param name="z">Base Z position of the Target</param>
        /// <param name="xx">Shifted X Position position of the Target</param>
        /// <param name="yy">Shifted Y positionof the Target</param>
        /// <param name="zz">Shifted Z positions of the Target</param>
        /// <param name="direction">approach/depart/no</param>

        private void ComputeAxis(double x, double y, double z, double xx, double yy, double zz, string direction)
        {
            // Absolute change per axis.
            double diffX = System.Math.Abs(xx - x);
            // Y change.
            double diffY = System.Math.Abs(yy - y);
            // Z change.
            double diffZ = System.Math.Abs(zz - z);

            // Index 0, 1 or 2, or -1 when no rule matches.
            int highestValue = isGreaterorLesser(diffX, diffY, diffZ);

            // Direction strings must match exactly, including the spelling "Appraoch".
            if (direction == "Appraoch")
            {
                // -1 falls back to X.
                if (highestValue != -1)
                {

                    // X. For example, (0,0,0) to (10,5,2) gives X.
                    if (highestValue == 0)
                    {
                        // X chosen.
                        SelectedAxisApproach = Axis.X;
                    }
                    else if (highestValue == 1)
                    {
                        // Y chosen.
                        SelectedAxisApproach = Axis.Y;
                    }
                    else if (highestValue == 2)
                    {
                        // Z chosen.
                        SelectedAxisApproach = Axis.Z;
                    }
                }
                else
                {
                    // Fallback to X.
                    SelectedAxisApproach = Axis.X;
                }
            }
            else if (direction == "Depart")
            {
                // Same rules for depart.
                if (highestValue != -1)
                {

                    // X.
                    if (highestValue == 0)
                    {
                        // X chosen.
                        SelectedAxisDepart = Axis.X;
                    }
                    else if (highestValue == 1)
                    {
                        // Y chosen.
                        SelectedAxisDepart = Axis.Y;
                    }
                    else if (highestValue == 2)
                    {
                        // Z chosen.
                        SelectedAxisDepart = Axis.Z;
                    }
                }
                else
                {
                    // Fallback to X.
                    SelectedAxisDepart = Axis.X;
                }
            }
        }

        /// <summary>
        /// determines the selected Axis 
        /// </summary>
        /// <param name="diffX">value delta inX axis</param>
        /// <param name="diffY">value delta inY axis</param>
        /// <param name="diffZ">value delta inZ axis</param>
        /// <returns>value determine which axis is selected</returns>
        private int isGreaterorLesser(double diffX, double diffY, double diffZ)
        {
            // 0 when X exceeds both Y and Z, 1 only when Y > X > Z, 2 when Z > Y and X differs
            // from Y, otherwise -1. For example, (1,2,3) gives 2 and (3,3,1) gives -1.
            if (diffX > diffY &&
                diffX > diffZ)
            {
                // X largest.
                return 0;
            }
            else if (diffY > diffX &&
                diffX > diffZ)
            {
                // Y largest.
                return 1;
            }
            else if (diffZ > diffY &&
                (diffX > diffY ||
                diffY > diffX))
            {
                // Z case.
                return 2;
            }

            // No rule matched, for example with equal differences.
            return -1;
        }

        /// <summary>
        /// Set by ComputeAxis during Finish; CreateSetBrush and SetProperties read it.
        /// </summary>
        public Axis SelectedAxisApproach
        {
            get { return selectedAxisApproach; }
            set { selectedAxisApproach = value; }
        }

        /// <summary>
        /// Set by ComputeAxis during Finish; CreateSetBrush reads it for the end event.
        /// </summary>
        public Axis SelectedAxisDepart
        {
            get { return selectedAxisDepart; }
            set { selectedAxisDepart = value; }
        }

        /// <summary>
        /// called as event handler for combo select click to maintain the template values
        /// </summary>
        /// <param name="sender">object sending the event</param>
        /// <param name="e">arguments related to the event</param>
        private void cbTemplate_Click(object sender, EventArgs e)
        {
            // Every click on the list reapplies the global default template, replacing speeds,
            // zones and brush numbers until a different choice fires SelectedIndexChanged.
            SelectDefaultPaintTemplate();
        }

        /// <summary>
        /// called as event handler for combo select click to maintain the workobject values
        /// </summary>
        /// <param name="sender">object sending the event</param>
        /// <param name="e">arguments related to the event</param>
        private void cbWorkObject_Click(object sender, EventArgs e)
        {
            // Failures are logged.
            try
            {


                // Used for the active work object.
                Station station = Project.ActiveProject as Station;

                // Rebuilt on every click.
                cbWorkObject.Items.Clear();

                // wobj0 always comes first.
                cbWorkObject.Items.Add("wobj0");

                // Then the task's other work objects.
                foreach (RsDataDeclaration dataDeclaration in rsTask.DataDeclarations)
                {
                    // Only work objects.
                    if (dataDeclaration is RsWorkObject)
                    {
                        // Skips wobj0 in any case.
                        if (dataDeclaration.Name.ToLower() != "wobj0")
                        {
                            // Added by its declared name.
                            cbWorkObject.Items.Add(dataDeclaration.Name);
                        }
                    }
                }

                // Shows the task's active work object.
                cbWorkObject.Text = station.ActiveTask.ActiveWorkObject.ToString();
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:cbWorkObject_Click", ex.Message);
            }
        }

        /// <summary>
        /// called as event handler for combo select click to maintain the tool values
        /// </summary>
        /// <param name="sender">object sending the event</param>
        /// <param name="e">arguments related to the event</param>
        private void cbTool_Click(object sender, EventArgs e)
        {
            // Failures are logged.
            try
            {

                // Used for the active tool.
                Station station = Project.ActiveProject as Station;


                // Rebuilt on every click.
                cbTool.Items.Clear();

                // tool0 always comes first.
                cbTool.Items.Add("tool0");

                // Then the task's other tool data.
                foreach (RsDataDeclaration dataDeclaration in rsTask.DataDeclarations)
                {
                    // Only tool data.
                    if (dataDeclaration is RsToolData)
                    {
                        // Skips tool0 in any case.
                        if (dataDeclaration.Name.ToLower() != "tool0")
                        {
                            // Added by its declared name.
                            cbTool.Items.Add(dataDeclaration.Name);
                        }
                    }
                }
                // Shows the task's active tool.
                cbTool.Text = station.ActiveTask.ActiveTool.ToString();
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:cbTool_Click", ex.Message);
            }
        }

        /// <summary>
        /// Function to get color from brush specification
        /// </summary>
        /// <param name="brushNumber">the brush number </param>
        /// <returns>the color </returns>
        private string GetColorFromBrushSpecification(string brushNumber)
        {
            // Returns "" when the brush is not found or a step fails.
            string color = string.Empty;
            // Brushes keyed by line number.
            Hashtable ht;
            // Comma-separated fields of one brush line.
            string[] valueList;
            // A null table from GetAllBrushes throws here and returns "".
            try
            {
                // Keys start at 1 and count only non-blank lines.
                ht = GetAllBrushes();
                // An empty table gives the default color.
                if (ht.Count > 0)
                {
                    // Compares each key's text with the brush number.
                    foreach (DictionaryEntry de in ht)
                    {
                        // For example, "2" matches the second non-blank line.
                        if (brushNumber == de.Key.ToString())
                        {
                            // Split on commas.
                            valueList = de.Value.ToString().Split(',');
                            // The third field is returned; fewer fields throw and give "".
                            color = valueList[2].ToString();
                            // Returns the found field.
                            return color;
                        }
                    }
                }
                else
                {
                    // Information message.
                    PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "Brush Specification not present,Default color will be used");
                    // CornflowerBlue as a decimal ARGB string.
                    color = (Color.CornflowerBlue.ToArgb()).ToString();
                    // Returns the default.
                    return color;
                }
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:GetColorFromBrushSpecification", ex.Message);
            }
            // Empty unless a value was found.
            return color;
        }

        /// <summary>
        /// Fucntion to get all brushes
        /// </summary>
        /// <returns>the hastable of the ht </returns>
        private Hashtable GetAllBrushes()
        {
            // Any failure returns null, which callers must allow for.
            try
            {
                // Key is the line counter, value is the raw line.
                Hashtable ht = new Hashtable();
                // Controller base directory.
                string defaultPath = rsControllerInfo.BaseDirectory;
                // Counts non-blank lines.
                int counter = 0;
                // A missing folder shows a message and returns an empty table.
                if (Directory.Exists(defaultPath + "\\BrushSpecification"))
                {
                    // Empty brushDefn gives an empty table.
                    if (PaintAddin.brushDefn != "")
                    {
                        // A missing file is logged and gives an empty table.
                        if (File.Exists(defaultPath + "\\BrushSpecification\\" + PaintAddin.brushDefn + ".bs"))
                        {
                            // Reads the brush specification file.
                            using (StreamReader sr = File.OpenText(defaultPath + "\\BrushSpecification\\" + PaintAddin.brushDefn + ".bs"))
                            {
                                // First line.
                                string s = sr.ReadLine();
                                // Until the end of the file.
                                while (s != null)
                                {
                                    // Blank lines are skipped without using a number.
                                    if (s != "")
                                    {
                                        // Next key.
                                        counter++;
                                        // Line stored under its number.
                                        ht.Add(counter, s);
                                    }
                                    // Next line.
                                    s = sr.ReadLine();
                                }
                                // Closes the reader.
                                sr.Close();
                            }
                        }
                        else
                        {
                            // Information message.
                            PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "BrushSpecification File does not exist");
                        }
                    }
                }
                else
                {
                    // Modal message.
                    MessageBox.Show("Please Define a Brush Specification", "Insert Paint Stroke", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Possibly empty table.
                return ht;
            }
            catch (Exception ex)
            {
                // Logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "InsertManualPaintStroke:GetAllBrushes", ex.Message);
                // Null on failure.
                return null;
            }
        }


        private void checkBoxMaintainOrienation_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the bell choice on the controller so InitializeEdit restores it next time.
            this.rsControllerInfo.BellChecked = Convert.ToBoolean(this.checkBoxMaintainOrientation.Checked.ToString());
            // Hides a tooltip that is showing.
            this.toolTip1.Hide(this.checkBoxMaintainOrientation);
        }

        private void checkBoxMaintainOrientation_MouseHover(object sender, EventArgs e)
        {
            // The sender is the checkbox.
            CheckBox s = (CheckBox)sender;
            // Placed relative to the editor: checkbox width minus 5, and 50 pixels above its top.
            Point mouseOn = new Point(new Size(s.Width - 5, s.Location.Y - 50));
            // Tooltip title.
            this.toolTip1.ToolTipTitle = "Bell Applicator";
            // Info icon.
            this.toolTip1.ToolTipIcon = ToolTipIcon.Info;
            // Background color.
            this.toolTip1.BackColor = Color.Cornsilk;
            // Plain tooltip, not a balloon.
            this.toolTip1.IsBalloon = false;
            // Shown for 2.5 seconds.
            this.toolTip1.Show("Targets created will have the same \r\n orientation as the previous Target.", this, mouseOn, 2500);
        }

        private void checkBoxReverse_MouseHover(object sender, EventArgs e)
        {
            // The sender is the checkbox.
            CheckBox s = (CheckBox)sender;

            // Placed at the checkbox's width and just below its bottom edge.
            Point mouseOn = new Point(new Size(s.Width, s.Height + s.Location.Y));

            // Tooltip title.
            this.toolTip1.ToolTipTitle = "Reverse Target Orientation";

            // Info icon.
            this.toolTip1.ToolTipIcon = ToolTipIcon.Info;

            // Background color.
            this.toolTip1.BackColor = Color.Cornsilk;

            // Shown for 3 seconds.
            this.toolTip1.Show("Rotate the subsequent RobTargets orientation\r\nby 180 degree about Z Axis.", this, mouseOn, 3000);
        }

        private void checkBoxAlignTargets_MouseHover(object sender, EventArgs e)
        {
            // The sender is the checkbox.
            CheckBox s = (CheckBox)sender;

            // Placed below the checkbox.
            Point mouseOn = new Point(new Size(s.Width, s.Height + s.Location.Y));

            // Tooltip title.
            this.toolTip1.ToolTipTitle = "Align Target Orientation";

            // Info icon.
            this.toolTip1.ToolTipIcon = ToolTipIcon.Info;

            // Background color.
            this.toolTip1.BackColor = Color.Cornsilk;

            // Shown for 3 seconds.
            this.toolTip1.Show("Orienation of all RobTargets in the PaintStroke\r\nare same with Y Axis set in the direction between\r\nthe start and end event position.", this, mouseOn, 3000);
        }


        /// <summary>
        /// Handling the KeyPress event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">Key event arguments</param>
        private void InsertPaintStroke_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter follows the same start, finish or discard rules as S, without the message.
            if (e.KeyChar == '\r')
            {
                // Starts when nothing is started; btnCreate_Click sets the flag, so the next test
                // runs in a later key press.
                if (!bStartKeyValidate)
                {
                    // Starts a stroke.
                    this.btnCreate_Click(sender, e);
                }
                // Decides between finishing and discarding.
                else if (bStartKeyValidate)
                {
                    // At least two points.
                    if (_currentPaintStroke.Nodes.Count >= 2)
                    {
                        // Completes only when the button reads "Finish".
                        this.btnFinish_Click(sender, e);
                    }
                    else
                    {
                        // Fewer points: the stroke is removed.
                        this.OnDispose();
                    }
                }
            }
            else if (e.KeyChar == 27)
            {
                // Esc (character 27) closes the editor.
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
        }


        private void btnCreateGrid_Click(object sender, EventArgs e)
        {
            // A new grid editor each time.
            PaintAddin.gridUI = new CreateGrid();
            // Shown in the advanced properties pane at its own size.
            PaintAddin.browserWindow.ShowAdvancePropertiesSettingEditor(PaintAddin.gridUI, PaintAddin.gridUI.Size);
            // Marks the grid editor as open.
            PaintAddin.IsGridEditorOpen = true;
        }

        private void btnCreateGrid_MouseHover(object sender, EventArgs e)
        {
            // The sender is the button.
            Button createGridBtn = (Button)sender;

            // Placed just right of the button and 50 pixels above it.
            Point mouseOn = new Point(new Size(createGridBtn.Width + 2, createGridBtn.Location.Y - 50));

            // Tooltip title.
            toolTip1.ToolTipTitle = "Create Grid";

            // Info icon.
            toolTip1.ToolTipIcon = ToolTipIcon.Info;

            // Background color.
            toolTip1.BackColor = Color.Cornsilk;

            // Plain tooltip, not a balloon.
            toolTip1.IsBalloon = false;

            // Shown for 2.5 seconds.
            toolTip1.Show("Click this button to create a grid", this, mouseOn, 2500);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The grid editor is closed only if one was created.
            if (PaintAddin.gridUI != null)
            {
                // Closes the grid pane.
                PaintAddin.browserWindow.CloseAdvancePropertiesSettingEditor();
            }
            // Closes this editor.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            // Stops the theme subscription from the constructor.
            UnSubscribe();
        }

        internal void UnSubscribe()
        {
            // Removes the handler added in the constructor.
            UIEnvironment.VisualStyle.ThemeChanged -= VisualStyle_ThemeChanged;
            // Removes the graphics key handler added by InitializeEdit.
            GraphicControl.ActiveGraphicControl.KeyPress -= new KeyPressEventHandler(this.ActiveGraphicControl_KeyPress);
        }

        void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            // Follows the RobotStudio background color.
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only during explicit disposal.
            if (disposing && (components != null))
            {
                // Releases the tooltip.
                components.Dispose();
            }
            // An editor replaced by the next one is disposed without UnSubscribe, so its graphics
            // key handler is removed here.
            if (disposing && GraphicControl.ActiveGraphicControl != null)
            {
                GraphicControl.ActiveGraphicControl.KeyPress -= new KeyPressEventHandler(this.ActiveGraphicControl_KeyPress);
            }
            // Base disposal always runs.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertManualPaintStroke));
            this.btnClear = new System.Windows.Forms.Button();
            this.cbWorkObject = new System.Windows.Forms.ComboBox();
            this.lblEndingBrushNumber = new System.Windows.Forms.Label();
            this.lblStartingBrushNumber = new System.Windows.Forms.Label();
            this.lblWorkObject = new System.Windows.Forms.Label();
            this.pnlInsertPaintStroke = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDefaultTemplate = new System.Windows.Forms.Label();
            this.cbTemplate = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.numStartBrushNumber = new System.Windows.Forms.NumericUpDown();
            this.numEndBrushNumber = new System.Windows.Forms.NumericUpDown();
            this.checkBoxMaintainOrientation = new System.Windows.Forms.CheckBox();
            this.lblTool = new System.Windows.Forms.Label();
            this.cbTool = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCreateGrid = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnInsertPaintStroke = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlInsertPaintStroke.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numStartBrushNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndBrushNumber)).BeginInit();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClear.Location = new System.Drawing.Point(3, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 6;
            this.btnClear.Tag = "  ";
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnClear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ActiveGraphicControl_KeyPress);
            // 
            // cbWorkObject
            // 
            this.cbWorkObject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.cbWorkObject, 2);
            this.cbWorkObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkObject.FormattingEnabled = true;
            this.cbWorkObject.Items.AddRange(new object[] {
            "WObj0"});
            this.cbWorkObject.Location = new System.Drawing.Point(3, 56);
            this.cbWorkObject.Name = "cbWorkObject";
            this.cbWorkObject.Size = new System.Drawing.Size(364, 21);
            this.cbWorkObject.TabIndex = 2;
            this.cbWorkObject.Click += new System.EventHandler(this.cbWorkObject_Click);
            this.cbWorkObject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            // 
            // lblEndingBrushNumber
            // 
            this.lblEndingBrushNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblEndingBrushNumber.AutoSize = true;
            this.lblEndingBrushNumber.Location = new System.Drawing.Point(185, 7);
            this.lblEndingBrushNumber.Name = "lblEndingBrushNumber";
            this.lblEndingBrushNumber.Size = new System.Drawing.Size(127, 13);
            this.lblEndingBrushNumber.TabIndex = 104;
            this.lblEndingBrushNumber.Text = "L_ENDBRUSHNUMBER";
            // 
            // lblStartingBrushNumber
            // 
            this.lblStartingBrushNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStartingBrushNumber.AutoSize = true;
            this.lblStartingBrushNumber.Location = new System.Drawing.Point(3, 7);
            this.lblStartingBrushNumber.Name = "lblStartingBrushNumber";
            this.lblStartingBrushNumber.Size = new System.Drawing.Size(140, 13);
            this.lblStartingBrushNumber.TabIndex = 105;
            this.lblStartingBrushNumber.Text = "L_STARTBRUSHNUMBER";
            // 
            // lblWorkObject
            // 
            this.lblWorkObject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblWorkObject.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.lblWorkObject, 2);
            this.lblWorkObject.Location = new System.Drawing.Point(3, 40);
            this.lblWorkObject.Name = "lblWorkObject";
            this.lblWorkObject.Size = new System.Drawing.Size(94, 13);
            this.lblWorkObject.TabIndex = 102;
            this.lblWorkObject.Text = "L_WORKOBJECT";
            // 
            // pnlInsertPaintStroke
            // 
            this.pnlInsertPaintStroke.Controls.Add(this.tableLayoutPanel3);
            this.pnlInsertPaintStroke.Controls.Add(this.btnInsertPaintStroke);
            this.pnlInsertPaintStroke.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInsertPaintStroke.Location = new System.Drawing.Point(0, 0);
            this.pnlInsertPaintStroke.Name = "pnlInsertPaintStroke";
            this.pnlInsertPaintStroke.Size = new System.Drawing.Size(379, 265);
            this.pnlInsertPaintStroke.TabIndex = 82;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.lblDefaultTemplate, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.cbTemplate, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxMaintainOrientation, 0, 7);
            this.tableLayoutPanel3.Controls.Add(this.lblWorkObject, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.cbWorkObject, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.lblTool, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.cbTool, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.panel1, 0, 8);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel1, 1, 8);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 7);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 9;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(370, 255);
            this.tableLayoutPanel3.TabIndex = 106;
            // 
            // lblDefaultTemplate
            // 
            this.lblDefaultTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDefaultTemplate.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.lblDefaultTemplate, 2);
            this.lblDefaultTemplate.Location = new System.Drawing.Point(3, 0);
            this.lblDefaultTemplate.Name = "lblDefaultTemplate";
            this.lblDefaultTemplate.Size = new System.Drawing.Size(110, 13);
            this.lblDefaultTemplate.TabIndex = 101;
            this.lblDefaultTemplate.Text = "L_USINGTEMPLATE";
            // 
            // cbTemplate
            // 
            this.cbTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.cbTemplate, 2);
            this.cbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemplate.FormattingEnabled = true;
            this.cbTemplate.Location = new System.Drawing.Point(3, 16);
            this.cbTemplate.Name = "cbTemplate";
            this.cbTemplate.Size = new System.Drawing.Size(364, 21);
            this.cbTemplate.TabIndex = 1;
            this.cbTemplate.SelectedIndexChanged += new System.EventHandler(this.cbTemplate_SelectedIndexChanged);
            this.cbTemplate.Click += new System.EventHandler(this.cbTemplate_Click);
            this.cbTemplate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel3.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.numStartBrushNumber, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.numEndBrushNumber, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblStartingBrushNumber, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblEndingBrushNumber, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 123);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.85714F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 57.14286F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(364, 49);
            this.tableLayoutPanel2.TabIndex = 96;
            // 
            // numStartBrushNumber
            // 
            this.numStartBrushNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numStartBrushNumber.Location = new System.Drawing.Point(185, 24);
            this.numStartBrushNumber.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numStartBrushNumber.Name = "numStartBrushNumber";
            this.numStartBrushNumber.Size = new System.Drawing.Size(176, 20);
            this.numStartBrushNumber.TabIndex = 5;
            this.numStartBrushNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            // 
            // numEndBrushNumber
            // 
            this.numEndBrushNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numEndBrushNumber.Location = new System.Drawing.Point(3, 24);
            this.numEndBrushNumber.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numEndBrushNumber.Name = "numEndBrushNumber";
            this.numEndBrushNumber.Size = new System.Drawing.Size(176, 20);
            this.numEndBrushNumber.TabIndex = 4;
            this.numEndBrushNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            // 
            // checkBoxMaintainOrientation
            // 
            this.checkBoxMaintainOrientation.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.checkBoxMaintainOrientation, 2);
            this.checkBoxMaintainOrientation.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxMaintainOrientation.Image")));
            this.checkBoxMaintainOrientation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxMaintainOrientation.Location = new System.Drawing.Point(3, 178);
            this.checkBoxMaintainOrientation.Name = "checkBoxMaintainOrientation";
            this.checkBoxMaintainOrientation.Size = new System.Drawing.Size(129, 32);
            this.checkBoxMaintainOrientation.TabIndex = 6;
            this.checkBoxMaintainOrientation.Text = "            Bell Applicator";
            this.checkBoxMaintainOrientation.UseVisualStyleBackColor = true;
            this.checkBoxMaintainOrientation.CheckedChanged += new System.EventHandler(this.checkBoxMaintainOrienation_CheckedChanged);
            this.checkBoxMaintainOrientation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            this.checkBoxMaintainOrientation.MouseHover += new System.EventHandler(this.checkBoxMaintainOrientation_MouseHover);
            // 
            // lblTool
            // 
            this.lblTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTool.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.lblTool, 2);
            this.lblTool.Location = new System.Drawing.Point(3, 80);
            this.lblTool.Name = "lblTool";
            this.lblTool.Size = new System.Drawing.Size(48, 13);
            this.lblTool.TabIndex = 103;
            this.lblTool.Text = "L_TOOL";
            // 
            // cbTool
            // 
            this.cbTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.cbTool, 2);
            this.cbTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTool.FormattingEnabled = true;
            this.cbTool.Location = new System.Drawing.Point(3, 96);
            this.cbTool.Name = "cbTool";
            this.cbTool.Size = new System.Drawing.Size(364, 21);
            this.cbTool.TabIndex = 3;
            this.cbTool.SelectedIndexChanged += new System.EventHandler(this.cbTool_SelectedIndexChanged);
            this.cbTool.Click += new System.EventHandler(this.cbTool_Click);
            this.cbTool.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.Controls.Add(this.btnCreateGrid);
            this.panel1.Location = new System.Drawing.Point(3, 222);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(94, 30);
            this.panel1.TabIndex = 106;
            // 
            // btnCreateGrid
            // 
            this.btnCreateGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreateGrid.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCreateGrid.Location = new System.Drawing.Point(3, 3);
            this.btnCreateGrid.Name = "btnCreateGrid";
            this.btnCreateGrid.Size = new System.Drawing.Size(75, 23);
            this.btnCreateGrid.TabIndex = 105;
            this.btnCreateGrid.Text = "Create Grid";
            this.btnCreateGrid.UseVisualStyleBackColor = true;
            this.btnCreateGrid.Click += new System.EventHandler(this.btnCreateGrid_Click);
            this.btnCreateGrid.MouseHover += new System.EventHandler(this.btnCreateGrid_MouseHover);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClear, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnFinish, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(117, 222);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(250, 30);
            this.tableLayoutPanel1.TabIndex = 89;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Location = new System.Drawing.Point(165, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnFinish.Location = new System.Drawing.Point(84, 3);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 5;
            this.btnFinish.Tag = "";
            this.btnFinish.Text = "Start";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            this.btnFinish.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            // 
            // btnInsertPaintStroke
            // 
            this.btnInsertPaintStroke.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInsertPaintStroke.Location = new System.Drawing.Point(-13, 268);
            this.btnInsertPaintStroke.Name = "btnInsertPaintStroke";
            this.btnInsertPaintStroke.Size = new System.Drawing.Size(146, 10);
            this.btnInsertPaintStroke.TabIndex = 50;
            this.btnInsertPaintStroke.Text = "Start";
            this.btnInsertPaintStroke.UseVisualStyleBackColor = true;
            this.btnInsertPaintStroke.Visible = false;
            this.btnInsertPaintStroke.Click += new System.EventHandler(this.btnCreate_Click);
            this.btnInsertPaintStroke.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            // 
            // InsertManualPaintStroke
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(300, 265);
            this.Controls.Add(this.pnlInsertPaintStroke);
            this.Name = "InsertManualPaintStroke";
            this.Size = new System.Drawing.Size(379, 265);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InsertPaintStroke_KeyPress);
            this.pnlInsertPaintStroke.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numStartBrushNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndBrushNumber)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
