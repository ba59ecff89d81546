/*
 * Lets the user pick one of four named positions (Home, Material, Ready, User), shows that
 * position's value read from the controller's sysdata module, and replaces it with the tool0 pose
 * whenever the robot is jogged. On Update, the panel moves the station target to that pose and
 * sends teach commands to the controller over a loopback socket. Four static RsRobTarget fields,
 * shared by every panel instance, hold the station declarations pHomePos, pMtrlChPos, pReadyPos
 * and pUserPos; they are created on first open and refreshed from the controller later. The
 * controller and the text boxes use millimetres and degrees, while station frames use metres and
 * radians, so every hop converts. The JointValuesChanged handler enables Update and Cancel on any
 * robot move, so each path that moves the robot itself must disable Update afterwards or set the
 * warm-start flag first.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
    using ObjectLogic;
    using CAPI;
    using Common;
    using DRAVEVIO.Robotics.Math;
    using Controllers.RapidDomain;
    using RobotStudio;
    using System.Net;
    using System.Threading.Tasks;

    /// <summary>
    /// Part of teach position module that provide the user interface
    /// </summary>
    public class TeachPosition : PpSettingCtrl.SettingEditor
    {
        /// <summary>
        /// These four strings and the two master codes below are joined with single spaces into the
        /// command lines sent over the controller socket. Every command carries guiClientID and
        /// randomNumber after its code, so changing either of them changes all four commands.
        /// </summary>
        private const string randomNumber = "21";
        private const string guiClientID = "1";
        /// <summary>
        /// Position-teach code; SystemPositionTeach appends a fourth field, the position index 1 to
        /// 4, while the tool-teach code below is sent with only three fields.
        /// </summary>
        private const string startPosTeach = "210";
        private const string startToolTeach = "211";
        /// <summary>
        /// Codes used by GetMaster and ReleaseMaster; UpdateParameters sends the first before any
        /// teach command and the second after them.
        /// </summary>
        private const string getMaster = "1";
        private const string releaseMaster = "2";

        /// <summary>
        /// Static, so the four references outlive the panel and are shared by every TeachPosition
        /// instance. After CreateRsTargetsWithRapidInfo or UpdateRsTargetsWithRapidInfo they refer
        /// to the station's own RAPID data declarations, and cmbPosition_SelectedIndexChanged loads
        /// nothing until all four are non-null.
        /// </summary>
        private static DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget pHomePosRobTarget = null;
        private static DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget pMtrlChPosRobTarget = null;
        private static DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget pReadyPosRobTarget = null;
        private static DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget pUserPosRobTarget = null;
        /// <summary>
        /// Static mirror of the task attribute TargetsExists. When the active task has no such
        /// attribute, it is reset to false; true sends PosTeachInitialize
        /// down the refresh path instead of the create path.
        /// </summary>
        private static bool _isTargetsExists = false;
        private static bool _statusViewRobotAtTarg = false;
        /// <summary>
        /// Counts JointValuesChanged events while _isWarmStarted is set;
        /// Mechanism_JointValuesChanged uses it to decide when the warm-start flag is cleared.
        /// </summary>
        private static int _isSecondTimeCalled = 1;
        public delegate void UpdateRAPIDCallback();
        /// <summary>
        /// Task this panel edits; its parent is cast to RsIrc5Controller to find the virtual
        /// controller for the RAPID reads and socket commands.
        /// </summary>
        private LgTask currentTask;
        /// <summary>
        /// Taken from the active project in PosTeachInitialize; Dispose uses it to unsubscribe the
        /// joint handler.
        /// </summary>
        private Station station;
        /// <summary>
        /// Task whose mechanism the joint handler was subscribed to; Dispose unsubscribes from it.
        /// </summary>
        private RsTask jointEventTask;
        /// <summary>
        /// Holds the Update button's state while cbViewRobotAtTarget moves the robot, so the jump's
        /// own joint changes do not leave Update enabled.
        /// </summary>
        private bool _statusUpdateButton;
        /// <summary>
        /// Set when a warm start begins so the joint changes the restart produces are not taken as
        /// user jogging; cleared by Mechanism_JointValuesChanged.
        /// </summary>
        private bool _isWarmStarted;
        /// <summary>
        /// Win32 call used to hide the blinking caret in the read-only coordinate boxes when they
        /// receive focus.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "HideCaret")]
        private static extern bool HideCaret(IntPtr hWnd);
        /// <summary>
        /// Controller name shown in Title, captured once in the constructor.
        /// </summary>
        private string controllerName = string.Empty;
        /// <summary>
        /// Combo label that was selected before the current one, so the save prompt and the warm
        /// start can name and save the position the user was editing after the combo has already
        /// moved on. It is empty until the first selection, when Update is disabled, so no prompt
        /// appears then.
        /// </summary>
        string prevSelectedItem = "";
        /// <summary>
        /// A new instance of the class
        /// </summary>
        /// <param name="task">current task</param>
        public TeachPosition(LgTask task)
        {
            // Must be set first, because the controller name and every later RAPID read in
            // PosTeachInitialize go through this task.
            currentTask = task;
            Helper.SetActiveTask(currentTask.Task);
            controllerName = currentTask.Task.Parent.ToString();
            // Controls must exist before PosTeachInitialize, which writes to the text boxes and
            // wires handlers to them.
            InitializeComponent();
            // PosTeachInitialize subscribes cmbPosition.SelectedIndexChanged and sets the four
            // targets. InitializeEdit then sets SelectedIndex 0, which fires that handler and
            // fills the boxes for Home. InitializeEdit's Jog mode also replaces the Select mode
            // set during setup.
            PosTeachInitialize();//<Should be called before InitializeEdit()>
            InitializeEdit();
            // Applied after InitializeComponent, which sets the panel background to Transparent.
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }
        /// <summary>
        /// To avoid flickering
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDownX_GotFocus(object sender, EventArgs e)
        {
            // Shared by all six coordinate boxes; the caret is hidden only while the box is
            // read-only, which the designer sets for all six. The cast holds because every box is
            // a TextBox.
            if (numericUpDownX.ReadOnly)
            {
                HideCaret((sender as TextBox).Handle);
            }
        }
        /// <summary>
        /// To Set Selection Level To Part
        /// </summary>
        private static void SetSelectionLevelToPart()
        {
            // Switches the picker to part selection and snapping; the freehand Select set here is
            // replaced by Jog when InitializeEdit runs afterwards.
            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Part;
            GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.Part;
            GraphicControl.ActiveGraphicControl.Picker.FreehandMode = FreehandMode.Select;
        }
        /// <summary>
        /// Intializes pos teach
        /// </summary>
        private void PosTeachInitialize()
        {
            // Groups all station changes made during setup into one undo step; the finally block
            // closes it even when setup fails.
            PaintAddin.UndoStepStart("Extended Teach Position", false);
            try
            {
                station = Project.ActiveProject as Station;
                jointEventTask = station.ActiveTask;
                _isTargetsExists = false;
                // The attribute on the active task records that the four targets were already
                // created for this task, so reopening the panel refreshes them instead of adding
                // duplicates.
                if(station.ActiveTask.Attributes.ContainsAttributeKey("TargetsExists"))
                {
                    bool target;
                    // The boolean result is ignored because ContainsAttributeKey above has already
                    // shown that the key exists.
                    station.ActiveTask.Attributes.TryGetValue<bool>("TargetsExists",out target);
                    _isTargetsExists = target;
                }
                // First open: declarations and targets are created, then the attribute is
                // recorded. Update starts disabled so the panel opens with nothing to save.
                if (!_isTargetsExists)
                {
                    InitializeTargets();
                    btnUpdate.Enabled = false;//for better performance
                    _isTargetsExists = true;
                    station.ActiveTask.Attributes.Add("TargetsExists", _isTargetsExists);
                }
                else if (_isTargetsExists)
                {
                    // Later opens: the static fields are rebound to the task's existing
                    // declarations and their frames are refreshed from the controller.
                    UpdateRsTargetsWithRapidInfo();
                    btnUpdate.Enabled = false;//for better performance
                }
                // Subscribed here, before LoadSystemPositions sets the first selection, so that
                // first selection fills the boxes.
                cmbPosition.SelectedIndexChanged += new System.EventHandler(this.cmbPosition_SelectedIndexChanged);

                //Handling flickering
                numericUpDownX.GotFocus += new System.EventHandler(this.numericUpDownX_GotFocus);
                numericUpDownY.GotFocus += new System.EventHandler(this.numericUpDownX_GotFocus);
                numericUpDownZ.GotFocus += new System.EventHandler(this.numericUpDownX_GotFocus);
                numericUpDownOriX.GotFocus += new System.EventHandler(this.numericUpDownX_GotFocus);
                numericUpDownOriY.GotFocus += new System.EventHandler(this.numericUpDownX_GotFocus);
                numericUpDownOriZ.GotFocus += new System.EventHandler(this.numericUpDownX_GotFocus);
                //Handling flickering end
                SetSelectionLevelToPart();
                // Cancel only becomes useful after the robot is jogged;
                // Mechanism_JointValuesChanged enables it.
                btnCancel.Enabled = false;
                // Removing before adding leaves a single subscription on this panel if setup runs
                // twice. The handler copies the jogged tool0 pose into the boxes and enables
                // Update.
                jointEventTask.Mechanism.JointValuesChanged -= new System.EventHandler(Mechanism_JointValuesChanged);
                jointEventTask.Mechanism.JointValuesChanged += new System.EventHandler(this.Mechanism_JointValuesChanged);
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the panel still opens, possibly with default
                // values in the boxes.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:PosTeachInitialize", ex.Message);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
        }
        /// <summary>
        /// Updates RS targets with rapid information
        /// </summary>
        /// <returns></returns>
        private bool UpdateRsTargetsWithRapidInfo()
        {
            // Becomes true once at least one of the four named declarations is found and
            // refreshed; the caller ignores the result.
            bool isRsTargetsUpdated = false;
            try
            {
                // Returns all robtarget declarations in the active task; only the four
                // teach-position names are acted on, and any other declaration is left as it is.
                RsDataDeclaration[] robTargets = station.ActiveTask.FindDataDeclarationsByType(typeof(RsRobTarget));
                RsRobTarget robTargetToUpdate;
                RobTarget rob;
                double ox, oy, oz;
                foreach (RsDataDeclaration target in robTargets)
                {
                    // The cast relies on every declaration returned for type RsRobTarget actually
                    // being one.
                    robTargetToUpdate = (RsRobTarget)target;
                    if (robTargetToUpdate.Name == "pHomePos" || robTargetToUpdate.Name == "pMtrlChPos" || robTargetToUpdate.Name == "pReadyPos" || robTargetToUpdate.Name == "pUserPos")
                    {
                        // Rebinds the static field to the station's declaration, so later updates
                        // edit the object the station holds rather than a detached copy.
                        if(robTargetToUpdate.Name == "pHomePos")
                        {
                            pHomePosRobTarget = robTargetToUpdate;
                        }
                        else if(robTargetToUpdate.Name == "pMtrlChPos")
                        {
                            pMtrlChPosRobTarget = robTargetToUpdate;
                        }
                        else if (robTargetToUpdate.Name == "pReadyPos")
                        {
                            pReadyPosRobTarget = robTargetToUpdate;
                        }
                        else if (robTargetToUpdate.Name == "pUserPos")
                        {
                            pUserPosRobTarget = robTargetToUpdate;
                        }
                        // Controller values arrive in millimetres and, after ToEulerAngles, in
                        // degrees, while the frame expects metres and radians.
                        rob = GetPositionsFromRapid(robTargetToUpdate.Name);
                        Orient orient = rob.Rot;
                        orient.ToEulerAngles(out ox, out oy, out oz);
                        // Dividing by 1000 converts millimetres to metres: a Trans.X of 1250
                        // becomes Frame.X 1.25. An Euler angle of 90 becomes about 1.5708 radians
                        // through DegToRad.
                        robTargetToUpdate.Frame.X = rob.Trans.X / 1000;
                        robTargetToUpdate.Frame.Y = rob.Trans.Y / 1000;
                        robTargetToUpdate.Frame.Z = rob.Trans.Z / 1000;
                        robTargetToUpdate.Frame.RX = Globals.DegToRad(ox);
                        robTargetToUpdate.Frame.RY = Globals.DegToRad(oy);
                        robTargetToUpdate.Frame.RZ = Globals.DegToRad(oz);
                        // Only Home fills the boxes, because Home is the item LoadSystemPositions
                        // selects first.
                        if (robTargetToUpdate.Name == "pHomePos")
                        {
                            SetPositionsToTextBox(robTargetToUpdate);
                        }
                        isRsTargetsUpdated = true;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:UpdateRsTargetsWithRapidInfo", ex.Message);
            }
            return isRsTargetsUpdated;
        }
        /// <summary>
        /// Update RS targets with rapid information
        /// </summary>
        /// <param name="target">Rs rob target</param>
        /// <returns></returns>
        private bool UpdateRsTargetsWithRapidInfo(ref RsRobTarget target)
        {
            bool isRsTargetsUpdated = false;
            try
            {
                RobTarget rob = GetPositionsFromRapid(target.Name);
                Orient orient = rob.Rot;
                double ox, oy, oz;
                orient.ToEulerAngles(out ox, out oy, out oz);
                target.Frame.X = rob.Trans.X / 1000;
                target.Frame.Y = rob.Trans.Y / 1000;
                target.Frame.Z = rob.Trans.Z / 1000;
                target.Frame.RX = Globals.DegToRad(ox);
                target.Frame.RY = Globals.DegToRad(oy);
                target.Frame.RZ = Globals.DegToRad(oz);
                if(target.Name=="pHomePos")
                {
                    SetPositionsToTextBox(target);
                }
                isRsTargetsUpdated = true;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:UpdateRsTargetsWithRapidInfo", ex.Message);
            }
            return isRsTargetsUpdated;
        }
        /// <summary>
        /// Update RS targets variable with textbox values
        /// </summary>
        /// <param name="selectedCmbItem"></param>
        /// <returns></returns>
        private bool UpdateRsTargetsWithTBoxValues(string selectedCmbItem)
        {
            PaintAddin.UndoStepStart("Extended Teach Position", false);
            bool isRsTargetsUpdated = false;
            try
            {
                TargetsExists();
                RsRobTarget rsTarget = selectedCmbItem == "Home" ? pHomePosRobTarget : selectedCmbItem == "Material" ? pMtrlChPosRobTarget : selectedCmbItem == "Ready" ? pReadyPosRobTarget : selectedCmbItem == "User" ? pUserPosRobTarget : null;
                {
                    rsTarget.Frame.X = Convert.ToDouble(numericUpDownX.Text) / 1000;
                    rsTarget.Frame.Y = Convert.ToDouble(numericUpDownY.Text) / 1000;
                    rsTarget.Frame.Z = Convert.ToDouble(numericUpDownZ.Text) / 1000;
                    rsTarget.Frame.RX = Globals.DegToRad(Convert.ToDouble(numericUpDownOriX.Text));
                    rsTarget.Frame.RY = Globals.DegToRad(Convert.ToDouble(numericUpDownOriY.Text));
                    rsTarget.Frame.RZ = Globals.DegToRad(Convert.ToDouble(numericUpDownOriZ.Text));
                    isRsTargetsUpdated = true;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:UpdateRsTargetsWithTBoxValues", ex.Message);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
            return isRsTargetsUpdated;
        }
        /// <summary>
        /// Intializes targets
        /// </summary>
        /// <returns></returns>
        private bool InitializeTargets()
        {
            // Each target is created the same way: new object, name, then
            // CreateRsTargetsWithRapidInfo, which may replace the new object with an existing
            // declaration of that name. The name must be set before the call because both the
            // declaration lookup and the RAPID read use it.
            bool isInitialized = false;
            try
            {
                {
                    pHomePosRobTarget = new RsRobTarget();
                }
                pHomePosRobTarget.Name = "pHomePos";
                // Home's boxes are filled only if its creation did not throw.
                if (CreateRsTargetsWithRapidInfo(ref pHomePosRobTarget, GetPositionsFromRapid(pHomePosRobTarget.Name)))
                {
                    SetPositionsToTextBox(pHomePosRobTarget);
                }
                {
                    pMtrlChPosRobTarget = new RsRobTarget();
                }
                pMtrlChPosRobTarget.Name = "pMtrlChPos";
                CreateRsTargetsWithRapidInfo(ref pMtrlChPosRobTarget, GetPositionsFromRapid(pMtrlChPosRobTarget.Name));
                {
                    pReadyPosRobTarget = new RsRobTarget();
                }
                pReadyPosRobTarget.Name = "pReadyPos";
                CreateRsTargetsWithRapidInfo(ref pReadyPosRobTarget, GetPositionsFromRapid(pReadyPosRobTarget.Name));
                {
                    pUserPosRobTarget = new RsRobTarget();
                }
                pUserPosRobTarget.Name = "pUserPos";
                CreateRsTargetsWithRapidInfo(ref pUserPosRobTarget, GetPositionsFromRapid(pUserPosRobTarget.Name));
                // True even when individual creations failed, since CreateRsTargetsWithRapidInfo
                // swallows its own errors and the other results are not checked.
                isInitialized = true;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:InitializeTargets", ex.Message);
            }
            return isInitialized;
        }
        /// <summary>
        /// Create RS targets with rapid information
        /// </summary>
        /// <param name="robTarget">Rs roabot target</param>
        /// <param name="rapidInfo">Rapid Information</param>
        /// <returns></returns>
        private bool CreateRsTargetsWithRapidInfo(ref RsRobTarget robTarget, RobTarget rapidInfo)
        {
            // The frame is first set from controller values (millimetres to metres, degrees to
            // radians). When a declaration of the same name already exists, that work is dropped,
            // because the ref is swapped to the existing object.
            bool istargetCreated = false;
            try
            {
                Orient orient = rapidInfo.Rot;
                double ox, oy, oz;
                orient.ToEulerAngles(out ox, out oy, out oz);
                robTarget.Frame.X = rapidInfo.Trans.X / 1000;
                robTarget.Frame.Y = rapidInfo.Trans.Y / 1000;
                robTarget.Frame.Z = rapidInfo.Trans.Z / 1000;
                robTarget.Frame.RX = Globals.DegToRad(ox);
                robTarget.Frame.RY = Globals.DegToRad(oy);
                robTarget.Frame.RZ = Globals.DegToRad(oz);
                // The lookup is limited to the module scope named Module1, so a declaration of the
                // same name elsewhere is not found here.
                RsDataDeclaration decl = station.ActiveTask.FindDataDeclarationFromModuleScope(robTarget.Name, "Module1");
                if (decl == null)
                {
                    // The new declaration is added to the task data, then a target is created for
                    // it. UpdateRobTarget later finds that target through FindTargetsByRobTarget;
                    // without it, Update cannot move the robot.
                    station.ActiveTask.DataDeclarations.Add(robTarget);
                    robTarget.IsInline = false;
                    RsDataDeclaration[] availableDecls = station.ActiveTask.FindDataDeclarationsByType(typeof(RsWorkObject));
                    RsWorkObject wobj = null;
                    // The target is tied to the work object wobj0, and the search stops at the
                    // first declaration with that name.
                    foreach (RsDataDeclaration dec in availableDecls)
                    {
                        if (dec.Name == "wobj0")
                        {
                            wobj = dec as RsWorkObject;
                            break;
                        }
                    }
                    {
                        // The target takes the robtarget's name, so both carry the same RAPID name
                        // in the station.
                        RsTarget target = new RsTarget(wobj, robTarget);
                        target.Name = robTarget.Name;
                        station.ActiveTask.Targets.Add(target);
                    }
                }
                else
                {
                    // The existing declaration wins: the caller's variable, and through ref the
                    // static field, now refers to it.
                    robTarget = decl as RsRobTarget;
                }
                istargetCreated = true;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:CreateRsTargetsWithRapidInfo", ex.Message);
            }
            return istargetCreated;
        }
        /// <summary>
        /// Sets positions to text box
        /// </summary>
        /// <param name="robTarget">Rs rob target</param>
        private void SetPositionsToTextBox(RsRobTarget robTarget)
        {
            try
            {
                // Ignores the passed target's frame and reads the controller value by the target's
                // name. The boxes therefore show what the controller holds, in millimetres and
                // degrees with two decimals; for example, 1250.456 shows as 1250.46.
                RobTarget rob = GetPositionsFromRapid(robTarget.Name);
                Orient orient = rob.Rot;
                double ox, oy, oz;
                orient.ToEulerAngles(out ox, out oy, out oz);
                numericUpDownX.Text = rob.Trans.X.ToString("0.00");
                numericUpDownY.Text = rob.Trans.Y.ToString("0.00");
                numericUpDownZ.Text = rob.Trans.Z.ToString("0.00");
                numericUpDownOriX.Text = ox.ToString("0.00");
                numericUpDownOriY.Text = oy.ToString("0.00");
                numericUpDownOriZ.Text = oz.ToString("0.00");
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:SetPositionsToTextBox", ex.Message);
            }
        }
        /// <summary>
        /// Gets the selected item position from rapid
        /// </summary>
        /// <param name="selectedItem">Selected teach position</param>
        /// <returns></returns>
        private RobTarget GetPositionsFromRapid(string selectedItem)
        {
            // A freshly constructed RobTarget is returned when the controller is missing,
            // disconnected or the read fails, so callers get that default rather than an
            // exception.
            RobTarget position = new RobTarget();
            try
            {
                // The virtual controller is found by the name of the task's parent controller.
                DRAVEVIO.Robotics.Controllers.Controller controller = PaintAddin.myVc.RsVirtControllers.GetVirtController((currentTask.Task.Parent as RsIrc5Controller).Name);
                if ((controller != null) && (controller.Connected))
                {
                    // Only the four teach-position names map to a RAPID variable; any other name
                    // maps to an empty string.
                    string selectedVariable = (selectedItem == "pHomePos" ? "pHomePos" : selectedItem == "pMtrlChPos" ? "pMtrlChPos" : selectedItem == "pReadyPos" ? "pReadyPos" : selectedItem == "pUserPos" ? "pUserPos" : "");
                    if (!string.IsNullOrEmpty(selectedItem))
                    {
                        // Reads from task T_ROB1, module sysdata, whichever task the panel was
                        // opened for.
                        position = (RobTarget)controller.Rapid.GetTask("T_ROB1").GetModule("sysdata").GetRapidData(new string[] { selectedVariable }).Value;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:GetRapidPositions", ex.Message);
            }
            return position;
        }
        /// <summary>
        /// Gets the tool0 positions from rapid
        /// </summary>
        /// <param name="posX"></param>
        /// <param name="posY"></param>
        /// <param name="posZ"></param>
        /// <param name="orinX"></param>
        /// <param name="orinY"></param>
        /// <param name="orinZ"></param>
        private void GetToolZeroInformation(ref double posX, ref double posY, ref double posZ, ref double orinX, ref double orinY, ref double orinZ)
        {
            try
            {
                // Reads the world pose of tool0 regardless of which tool is active. If no tool0
                // exists, the ref arguments keep the values the caller passed in.
                RsDataDeclaration[] availableDecls = station.ActiveTask.FindDataDeclarationsByType(typeof(RsToolData));
                RsToolData toolData;
                foreach (RsDataDeclaration dec in availableDecls)
                {
                    toolData = dec as RsToolData;
                    if (toolData.Name == "tool0")
                    {
                        // The global matrix translation is in metres, so multiplying by 1000 gives
                        // millimetres: 0.8 becomes 800.
                        Vector4 position4 = toolData.Frame.GlobalMatrix.t;
                        posX = position4.x * 1000;
                        posY = position4.y * 1000;
                        posZ = position4.z * 1000;
                        // The quaternion is copied into an Orient so the same ToEulerAngles
                        // conversion used for controller data yields degrees.
                        Orient orin = new Orient();
                        orin.Q1 = toolData.Frame.GlobalMatrix.Quaternion.q1;
                        orin.Q2 = toolData.Frame.GlobalMatrix.Quaternion.q2;
                        orin.Q3 = toolData.Frame.GlobalMatrix.Quaternion.q3;
                        orin.Q4 = toolData.Frame.GlobalMatrix.Quaternion.q4;
                        orin.ToEulerAngles(out orinX, out orinY, out orinZ);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:GetToolZeroInformation", ex.Message);
            }
        }
        /// <summary>
        /// Updates rob targets
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool UpdateRobTargets(string name)
        {
            // Returns the result of the matching UpdateRobTarget, or false when no declaration
            // matches the label.
            bool isUpdated = false;
            PaintAddin.UndoStepStart("Extended Teach Position", false);
            try
            {
                // Recreates any of the four declarations that no longer exist in the task, so the
                // search below can find the one it needs.
                TargetsExists();
                RsDataDeclaration[] targets = station.ActiveTask.FindDataDeclarationsByType(typeof(RsRobTarget));
                if (cmbPosition.Items.Count > 0)
                {
                    foreach (RsDataDeclaration target in targets)
                    {
                        RsRobTarget rstarget;
                        rstarget = target as RsRobTarget;
                        // Combo labels map to RAPID names: Home to pHomePos, Material to
                        // pMtrlChPos, Ready to pReadyPos, User to pUserPos. A renamed label must
                        // also change here, in cmbPosition_SelectedIndexChanged and in
                        // UpdateParameters.
                        if (name == "Home" && rstarget != null && rstarget.Name == "pHomePos")
                        {
                            isUpdated = UpdateRobTarget(ref rstarget);
                        }
                        else if (name == "Material" && rstarget != null && rstarget.Name == "pMtrlChPos")
                        {
                            isUpdated = UpdateRobTarget(ref rstarget);
                        }
                        else if (name == "Ready" && rstarget != null && rstarget.Name == "pReadyPos")
                        {
                            isUpdated = UpdateRobTarget(ref rstarget);
                        }
                        else if (name == "User" && rstarget != null && rstarget.Name == "pUserPos")
                        {
                            isUpdated = UpdateRobTarget(ref rstarget);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:UpdateRobTargetValues", ex.Message);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
            return isUpdated;
        }
        /// <summary>
        /// Check whether targest are exists of not
        /// </summary>
        private void TargetsExists()
        {
            RsDataDeclaration[] targets;
            try
            {
                // Collects which of the four names are present, then recreates each missing one
                // from controller values; declarations that are present are left untouched.
                targets = station.ActiveTask.FindDataDeclarationsByType(typeof(RsRobTarget));
                System.Collections.ArrayList listTarget = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());
                Parallel.ForEach(targets, (target) =>
                {
                    if (target !=null)
                    {
                        if (target.Name == "pHomePos" || target.Name == "pMtrlChPos" || target.Name == "pReadyPos" || target.Name == "pUserPos")
                        {
                            listTarget.Add(target.Name);
                        }
                    }
                });

                // A missing declaration gets a new object; CreateRsTargetsWithRapidInfo adds it
                // and a wobj0 target to the task and replaces the static field.
                if (!listTarget.Contains("pHomePos"))
                {
                    {
                        pHomePosRobTarget = new RsRobTarget();
                    }
                    pHomePosRobTarget.Name = "pHomePos";
                    CreateRsTargetsWithRapidInfo(ref pHomePosRobTarget, GetPositionsFromRapid("pHomePos"));
                }
                if (!listTarget.Contains("pMtrlChPos"))
                {
                    {
                        pMtrlChPosRobTarget = new RsRobTarget();
                    }
                    pMtrlChPosRobTarget.Name = "pMtrlChPos";
                    CreateRsTargetsWithRapidInfo(ref pMtrlChPosRobTarget, GetPositionsFromRapid("pMtrlChPos"));
                }
                if (!listTarget.Contains("pReadyPos"))
                {
                    {
                        pReadyPosRobTarget = new RsRobTarget();
                    }
                    pReadyPosRobTarget.Name = "pReadyPos";
                    CreateRsTargetsWithRapidInfo(ref pReadyPosRobTarget, GetPositionsFromRapid("pReadyPos"));
                }
                if (!listTarget.Contains("pUserPos"))
                {
                    {
                        pUserPosRobTarget = new RsRobTarget();
                    }
                    pUserPosRobTarget.Name = "pUserPos";
                    CreateRsTargetsWithRapidInfo(ref pUserPosRobTarget, GetPositionsFromRapid("pUserPos"));
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:TargetsExists", ex.Message);
            }
        }
        /// <summary>
        /// Update rob target
        /// </summary>
        /// <param name="robTarget">Rs rob target</param>
        /// <returns></returns>
        private bool UpdateRobTarget(ref RsRobTarget robTarget)
        {
            RsTarget jumpTarget = null;
            try
            {
                robTarget.Frame.X = Convert.ToDouble(numericUpDownX.Text) / 1000;
                robTarget.Frame.Y = Convert.ToDouble(numericUpDownY.Text) / 1000;
                robTarget.Frame.Z = Convert.ToDouble(numericUpDownZ.Text) / 1000;
                robTarget.Frame.RX = Globals.DegToRad(Convert.ToDouble(numericUpDownOriX.Text));
                robTarget.Frame.RY = Globals.DegToRad(Convert.ToDouble(numericUpDownOriY.Text));
                robTarget.Frame.RZ = Globals.DegToRad(Convert.ToDouble(numericUpDownOriZ.Text));
                // Only the first target linked to this robtarget is used; returning inside the
                // loop ends it after one jump.
                RsTarget[] rsTargetsColl = station.ActiveTask.FindTargetsByRobTarget(robTarget);

                if (rsTargetsColl != null)
                {
                    foreach (RsTarget target in rsTargetsColl)
                    {
                        jumpTarget = target as RsTarget;
                        return JumpToTarget(ref jumpTarget);
                    }
                }
                // With no linked target the robot cannot be moved, so the update counts as failed.
                return false;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:UpdateRobTarget", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Jumps to target mentioned in the task panel tree view
        /// </summary>
        /// <param name="rsTarget"></param>
        /// <returns></returns>
        private bool JumpToTarget(ref RsTarget rsTarget)
        {
            // Jumps using tool0 and a configuration computed from the robot's current joint
            // values, so the robot keeps its present arm configuration. Returns false when no
            // tool0 exists or the jump fails.
            bool isJumped = false;
            try
            {
                RsDataDeclaration[] availableDecls = station.ActiveTask.FindDataDeclarationsByType(typeof(RsToolData));
                RsToolData toolData;
                foreach (RsDataDeclaration dec in availableDecls)
                {
                    toolData = dec as RsToolData;
                    if (toolData.Name == "tool0")
                    {
                        double[] jointTargetsValues = station.ActiveTask.Mechanism.GetJointValues();
                        // The configuration comes from the current joints rather than from
                        // anything stored with the target.
                        ConfigurationData confData = station.ActiveTask.Mechanism.GetConfiguration(jointTargetsValues);
                        isJumped = rsTarget.JumpTo(toolData, confData);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:JumpToTarget", ex.Message);
            }
            return isJumped;
        }
        /// <summary>
        /// Handles the JointValuesChanged event of the active mechanism
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Event data</param>
        private void Mechanism_JointValuesChanged(object sender, EventArgs e)
        {
            // Opens an undo step for every joint change; the finally block closes it, including on
            // the early return when no station is set.
            PaintAddin.UndoStepStart("Extended Teach Position", false);
            try
            {
                if (station == null)
                {
                    return;
                }
                double posX = 0;
                double posY = 0;
                double posZ = 0;
                double orinX = 0;
                double orinY = 0;
                double orinZ = 0;
                // The same tool0 pose is written once for each task that has an active tool; if no
                // task has one, the boxes are left unchanged.
                foreach (RsIrc5Controller controller in station.Irc5Controllers)
                {
                    foreach (RsTask task in controller.Tasks)
                    {
                        RsToolData activeTool = task.ActiveTool;
                        if (activeTool != null)
                        {
                            // Reads tool0 from the station's active task, not from the task of
                            // this loop iteration.
                            GetToolZeroInformation(ref posX, ref posY, ref posZ, ref orinX, ref orinY, ref orinZ);
                            numericUpDownX.Text = posX.ToString("0.00");
                            numericUpDownY.Text = posY.ToString("0.00");
                            numericUpDownZ.Text = posZ.ToString("0.00");
                            numericUpDownOriX.Text = orinX.ToString("0.00");
                            numericUpDownOriY.Text = orinY.ToString("0.00");
                            numericUpDownOriZ.Text = orinZ.ToString("0.00");
                        }
                    }
                }
                // During a warm start, the restart's joint changes must not enable Update. With
                // the counter at 1, the first event moves it to 2. The next event finds 2, clears
                // the flag, resets the counter to 1 and increments it back to 2, so any later warm
                // start is cleared by its first event.
                if (_isWarmStarted)
                {
                    if (_isSecondTimeCalled == 2)
                    {
                        _isWarmStarted = false;
                        _isSecondTimeCalled = 1;
                    }
                    _isSecondTimeCalled++;
                }
                else
                {
                    // Any other joint change counts as user jogging: the boxes now differ from the
                    // stored position, so saving and discarding become possible. Robot moves made
                    // by this panel, such as JumpToTarget, also arrive here, which is why their
                    // callers reset Update afterwards.
                    btnUpdate.Enabled = true;
                    btnCancel.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:Mechanism_JointValuesChanged", ex.Message);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
        }
        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbPosition control
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Event data</param>
        private void cmbPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            PaintAddin.UndoStepStart("Extended Teach Position", false);
            try
            {
                // An enabled Update button means jogged values for the earlier item are unsaved;
                // the user is asked to save them under that earlier name before the boxes are
                // overwritten. btnWarmStart_Click and btnCancel_Click also call this handler
                // directly to reload the boxes.
                DialogResult ConfirmUpdate;
                if (btnUpdate.Enabled)
                {
                    ConfirmUpdate = MessageBox.Show("Do you want to update the changes for '" + prevSelectedItem + "' position?", "Saving", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (ConfirmUpdate == DialogResult.Yes)
                    {
                        UpdateClicked(prevSelectedItem);
                        btnUpdate.Enabled = false;
                    }
                }
                // Recorded before loading, so a later prompt names this item.
                prevSelectedItem = cmbPosition.SelectedItem.ToString();
                string selectedVariable = cmbPosition.SelectedItem.ToString() == "Home" ? "pHomePos" : cmbPosition.SelectedItem.ToString() == "Material" ? "pMtrlChPos" : cmbPosition.SelectedItem.ToString() == "Ready" ? "pReadyPos" : cmbPosition.SelectedItem.ToString() == "User" ? "pUserPos" : "";
                // Nothing is loaded until all four targets exist; setup creates them before the
                // first selection.
                if (pHomePosRobTarget != null && pMtrlChPosRobTarget != null && pReadyPosRobTarget != null && pUserPosRobTarget != null)
                {
                    // Matches against the targets' Name fields, which remain the same four RAPID
                    // names even after a swap to an existing declaration.
                    if (selectedVariable == pHomePosRobTarget.Name)
                    {
                        SetPositionsToTextBox(pHomePosRobTarget);
                    }
                    else if (selectedVariable == pMtrlChPosRobTarget.Name)
                    {
                        SetPositionsToTextBox(pMtrlChPosRobTarget);
                    }
                    else if (selectedVariable == pReadyPosRobTarget.Name)
                    {
                        SetPositionsToTextBox(pReadyPosRobTarget);
                    }
                    else if (selectedVariable == pUserPosRobTarget.Name)
                    {
                        SetPositionsToTextBox(pUserPosRobTarget);
                    }
                    // Moving the robot fires JointValuesChanged, which enables Update; the disable
                    // that follows undoes this, so merely viewing a position is not an unsaved
                    // change.
                    if (cbViewRobotAtTarget.Checked)
                    {
                        UpdateRobTargets(cmbPosition.SelectedItem.ToString());
                    }
                    btnUpdate.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:cmbPosition_SelectedIndexChanged", ex.Message);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
        }
        /// <summary>
        /// Handles the CheckedChanged event of the cbViewRobotAtTarget control
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Event data</param>
        private void cbViewRobotAtTarget_CheckedChanged(object sender, EventArgs e)
        {
            PaintAddin.UndoStepStart("Extended Teach Position", false);
            try
            {
                _statusViewRobotAtTarg = cbViewRobotAtTarget.Checked;
                // Saved so the joint change caused by the jump below does not leave Update
                // enabled.
                _statusUpdateButton = btnUpdate.Enabled;
                // Only checking the box moves the robot; unchecking leaves it where it is.
                if (cbViewRobotAtTarget.Checked && !UpdateRobTargets(cmbPosition.SelectedItem.ToString()))
                {
                    btnUpdate.Enabled = false;
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "Position is not reachable!");
                }
                // Runs in both cases, so the button returns to the state it had before the box
                // changed.
                btnUpdate.Enabled = _statusUpdateButton;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:cbViewRobotAtTarget_CheckedChanged", ex.Message);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
        }
        /// <summary>
        /// Handles the Click event of the btnUpdate control
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Event data</param>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor covers the RAPID reads and socket commands in UpdateClicked,
                // which run on the UI thread.
                Cursor.Current = Cursors.WaitCursor;
                UpdateClicked(cmbPosition.SelectedItem.ToString());
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:btnUpdate_Click", ex.Message);
            }
        }
        /// <summary>
        /// Updates the selected position and sends it to the controller
        /// </summary>
        /// <param name="name">Selected teach position</param>
        private void UpdateClicked(string name)
        {
            // The station target is moved first. If no linked target exists or the jump fails,
            // nothing is sent to the controller and the buttons keep their state.
            if (UpdateRobTargets(name))
            {
                btnUpdate.Enabled = false;
                // Warm start is offered here because, as the log message below says, the
                // controller change is only kept after a warm restart.
                btnWarmStart.Enabled = true;
                btnCancel.Enabled = false;
                // The teach commands carry only a position index, not coordinates;
                // SyncValidActiveTask is called before they are sent.
                if (CheckControllerState(currentTask))
                {
                    Helper.SyncValidActiveTask(currentTask);
                    UpdateParameters(name);
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "The  positions have been updated, WarmStart the controller to make the updates permanent");
                }
            }
        }
        /// <summary>
        /// Initializes the edit
        /// </summary>
        private void InitializeEdit()
        {
            // Jog mode is set first, so the user can drag the robot as soon as the panel shows;
            // LoadSystemPositions then triggers the first selection.
            InitializeJoggingMode();
            LoadSystemPositions();
            PaintAddin.OutputLog(LogMessageSeverity.Information, "Position", "Jog the robot and click on update to modify the position");
            cmbPosition.Select();
            cmbPosition.Focus();
        }
        /// <summary>
        /// Enables/ Disables controls
        /// </summary>
        private void EnableDisable()
        {
            if (CheckControllerState(currentTask))
            {
                btnWarmStart.Enabled = true;
            }
            else
            {
                btnWarmStart.Enabled = true;
            }
        }
        /// <summary>
        /// Updates the title
        /// </summary>
        public override string Title
        {
            get
            {
                // Shown as the editor caption; the second part comes from the resource string
                // PosTeach.
                return controllerName + " : " + ResManager.GetString("PosTeach");
            }
        }
        /// <summary>
        /// Loads system positions
        /// </summary>
        private void LoadSystemPositions()
        {
            try
            {
                // These labels are the keys matched in UpdateRobTargets,
                // cmbPosition_SelectedIndexChanged and UpdateParameters.
                cmbPosition.Items.Add("Home");
                cmbPosition.Items.Add("Material");
                cmbPosition.Items.Add("Ready");
                cmbPosition.Items.Add("User");
                // Fires cmbPosition_SelectedIndexChanged, which fills the boxes for Home.
                cmbPosition.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Load parameters mentioned in the cmb teach position box
        /// </summary>
        /// <param name="selectedItem"></param>
        private void LoadParameters(string selectedItem)
        {
            try
            {
                string lowerStatusString = selectedItem;
                switch (lowerStatusString)
                {
                    case "Home":
                        break;
                    case "Material":
                        break;
                    case "Ready":
                        break;
                    case "User":
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Check controller state whether controller is running or not
        /// </summary>
        /// <param name="currentTask">Current task</param>
        /// <returns></returns>
        private bool CheckControllerState(LgTask currentTask)
        {
            // True only when the virtual controller for the task's controller is connected. A
            // missing controller record makes the property access throw; the exception is logged
            // and the result is false.
            bool isControllerState = false;
            try
            {
                PpRsControllerInfo rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(currentTask.Task.Parent as RsIrc5Controller);
                if (rsControllerInfo.VirtController.Connected)
                {
                    isControllerState = true;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
            return isControllerState;
        }
        /// <summary>
        /// Update the parameters
        /// </summary>
        /// <param name="selectedItem"></param>
        private void UpdateParameters(string selectedItem)
        {
            try
            {
                // Every socket command below opens and closes its own connection.
                PpRsControllerInfo rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(currentTask.Task.Parent as RsIrc5Controller);
                if ((rsControllerInfo != null) && (rsControllerInfo.VirtController != null) && (rsControllerInfo.VirtController.Connected))
                {
                    // Master is requested before tool and position teach and released after them.
                    // ReleaseMaster runs outside this check but sends nothing when the controller
                    // is not connected, because ConnectionToController then returns null.
                    GetMaster(rsControllerInfo);
                    // Each label sends tool teach, then position teach with its index: Home 1,
                    // Material 2, Ready 3, User 4. An unknown label sends neither, but master is
                    // still requested and released.
                    switch (selectedItem)
                    {
                        case "Home":
                            {
                                SystemToolTeach(rsControllerInfo);
                                SystemPositionTeach(rsControllerInfo, "1");
                            }
                            break;
                        case "Material":
                            {
                                SystemToolTeach(rsControllerInfo);
                                SystemPositionTeach(rsControllerInfo, "2");
                            }
                            break;
                        case "Ready":
                            {
                                SystemToolTeach(rsControllerInfo);
                                SystemPositionTeach(rsControllerInfo, "3");
                            }
                            break;
                        case "User":
                            {
                                SystemToolTeach(rsControllerInfo);
                                SystemPositionTeach(rsControllerInfo, "4");
                            }
                            break;
                        default:
                            break;
                    }
                }
                ReleaseMaster(rsControllerInfo);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Tool teach at system teach start
        /// </summary>
        /// <param name="rsControllerInfo">rsControllerInfo object is passed in</param>
        private void SystemToolTeach(PpRsControllerInfo rsControllerInfo)
        {
            try
            {
                JobQueueCommand client = ConnectionToController(rsControllerInfo);
                // The command line is the code, client ID and number joined by single spaces, here
                // "211 1 21".
                string position = startToolTeach + " " + guiClientID + " " + randomNumber;
                if (client != null && client.Connected)
                {
                    // Sent only when a connection was made; the client is disconnected right
                    // after, so the next command reconnects.
                    client.ExecuteCommand(position);
                    client.Disconnect();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Get master
        /// </summary>
        /// <param name="rsControllerInfo">rsControllerInfo object is passed in</param>
        private void GetMaster(PpRsControllerInfo rsControllerInfo)
        {
            try
            {
                JobQueueCommand client = ConnectionToController(rsControllerInfo);
                // Builds the command "1 1 21".
                string position = getMaster + " " + guiClientID + " " + randomNumber;
                if (client != null && client.Connected)
                {
                    client.ExecuteCommand(position);
                    client.Disconnect();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Release master
        /// </summary>
        /// <param name="rsControllerInfo">rsControllerInfo object is passed in</param>
        private void ReleaseMaster(PpRsControllerInfo rsControllerInfo)
        {
            try
            {
                JobQueueCommand client = ConnectionToController(rsControllerInfo);
                // Builds the command "2 1 21".
                string position = releaseMaster + " " + guiClientID + " " + randomNumber;
                if (client != null && client.Connected)
                {
                    client.ExecuteCommand(position);
                    client.Disconnect();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Sends teach positions to rapid
        /// </summary>
        /// <param name="rsControllerInfo">rsControllerInfo object is passed in</param>
        /// <param name="position">position to save are passed in</param>
        private void SystemPositionTeach(PpRsControllerInfo rsControllerInfo, string position)
        {
            try
            {
                JobQueueCommand client = ConnectionToController(rsControllerInfo);
                // Four fields instead of three; for Material the command is "210 1 21 2".
                string SavePosition = startPosTeach + " " + guiClientID + " " + randomNumber + " " + position;
                if (client != null && client.Connected)
                {
                    client.ExecuteCommand(SavePosition);
                    client.Disconnect();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Connecting to controller
        /// </summary>
        /// <param name="controllerInfo">rs controller info</param>
        /// <returns></returns>
        private JobQueueCommand ConnectionToController(PpRsControllerInfo controllerInfo)
        {
            JobQueueCommand Client = null;
            try
            {
                if ((controllerInfo != null) && (controllerInfo.VirtController != null) && (controllerInfo.VirtController.Connected))
                {
                    // The port is read on every call from the RAPID variable nGuiSocketPort in
                    // task guisock, module global, so a port change on the controller is picked up
                    // without reopening the panel.
                    RapidData dstPort = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData("nGuiSocketPort");
                    string data = dstPort.StringValue;
                    // Convert.ToInt32 throws on a non-numeric value; the error is logged and null
                    // is returned.
                    int iPort = Convert.ToInt32(data);
                    // Uses the loopback address, so the socket always targets this PC.
                    Client = new JobQueueCommand(IPAddress.Parse("127.0.0.1"), iPort);
                    // The caller owns the connected client and must Disconnect it.
                    Client.Connect();
                }
                return Client;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
            return Client;
        }
        /// <summary>
        /// Handles the Click event of the btnWarmStart control
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Event data</param>
        private void btnWarmStart_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before anything else, so joint changes caused by saving and restarting are
                // not treated as jogging.
                _isWarmStarted = true;
                DialogResult ConfirmUpdate;
                // Pending jogged values are either saved under the previous item or, on No,
                // discarded by reloading the controller values.
                if (btnUpdate.Enabled)
                {
                    ConfirmUpdate = MessageBox.Show(prevSelectedItem + " position has been modified. Do you want to save the change(s)?", "Saving", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (ConfirmUpdate == DialogResult.Yes)
                    {
                        UpdateClicked(prevSelectedItem);
                        btnUpdate.Enabled = false;
                    }
                    else if (ConfirmUpdate == DialogResult.No)
                    {
                        btnUpdate.Enabled = false;
                        cmbPosition_SelectedIndexChanged(sender, e);
                    }
                }
                PaintAddin.OutputLog(LogMessageSeverity.Information, controllerName, "Controller is Restarting");
                // The task's parent controller, which is the object selected for the restart
                // command.
                var currentController = (RsIrc5Controller)currentTask.Task.Parent;
                // Inputs are disabled while the restart command runs.
                cmbPosition.Enabled = false;
                cbViewRobotAtTarget.Enabled = false;
                numericUpDownOriX.Enabled = false;
                numericUpDownOriY.Enabled = false;
                numericUpDownOriZ.Enabled = false;
                numericUpDownX.Enabled = false;
                numericUpDownY.Enabled = false;
                numericUpDownZ.Enabled = false;
                btnCancel.Enabled = false;
                btnUpdate.Enabled = false;

                // The restart is attempted only when a controller record with a virtual controller
                // is found.
                PpRsControllerInfo rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(currentTask.Task.Parent as RsIrc5Controller);
                if ((rsControllerInfo != null) && (rsControllerInfo.VirtController != null))
                {
                    // The warm-restart command acts on the current selection, so the selection is
                    // reduced to this panel's controller first.
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(currentController);
                    // Looked up by command ID; when it is not found no restart happens, but the
                    // controls below are still re-enabled.
                    var WSButton = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("ControllerRestartWarm");
                    if(WSButton!=null)
                    {
                        // Disabled while the command executes and re-enabled at the end.
                        btnWarmStart.Enabled = false;
                        WSButton.Execute();
                    }
                }
                btnUpdate.Enabled = false;
                cmbPosition.Enabled = true;
                cbViewRobotAtTarget.Enabled = true;
                numericUpDownOriX.Enabled = true;
                numericUpDownOriY.Enabled = true;
                numericUpDownOriZ.Enabled = true;
                numericUpDownX.Enabled = true;
                numericUpDownY.Enabled = true;
                numericUpDownZ.Enabled = true;
                // Reloads the boxes from the controller after the restart; Update is disabled just
                // above, so no save prompt appears.
                cmbPosition_SelectedIndexChanged(sender, e);
                btnWarmStart.Enabled = true;
                btnCancel.Enabled = false;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Closes the edit teach position pane
        /// </summary>
        public void CloseWindow()
        {
            // Restores Select mode on the picker before closing, so the graphics view leaves jog
            // mode.
            UnInitializeJoggingMode();
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
        }
        /// <summary>
        /// Initializes the jogging mode
        /// </summary>
        private void InitializeJoggingMode()
        {
            try
            {
                GraphicPicker activePicker = GraphicControl.ActiveGraphicControl.Picker;
                activePicker.FreehandMode = FreehandMode.Jog;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Uninitializes the jogging mode
        /// </summary>
        private void UnInitializeJoggingMode()
        {
            try
            {
                GraphicPicker activePicker = GraphicControl.ActiveGraphicControl.Picker;
                activePicker.FreehandMode = FreehandMode.Select;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, string.Empty, ex.Message);
            }
        }
        /// <summary>
        /// Handles the KeyPress event of the TeachPosition control
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Event data</param>
        private void TeachPosition_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Wired to both the panel and the combo box, so Escape closes the editor from
                // either.
                if (e.KeyChar == (int)Keys.Escape)
                {
                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:TeachPosition_KeyPress", ex.Message);
            }
        }
        /// <summary>
        /// Handles the KeyPress event of the numericUpDownX control
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Event data</param>
        private void numericUpDownX_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == ',')
                {
                    e.KeyChar = '.';
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TeachPosition:numericUpDownX_KeyPress", ex.Message);
            }
        }
        /// <summary>
        /// Handles the Click event of the btnCancel control
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Event data</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Acts only when there are unsaved jogged values. Reloading through the selection
            // handler puts the controller values back in the boxes and, with the view box checked,
            // moves the robot back.
            if (btnUpdate.Enabled)
            {
                btnUpdate.Enabled = false;
                btnCancel.Enabled = false;
                cmbPosition_SelectedIndexChanged(sender, e);
            }
        }
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unsubscribes the joint handler so the mechanism no longer calls into the disposed
            // panel; the new delegate compares equal to the one added in PosTeachInitialize.
            jointEventTask.Mechanism.JointValuesChanged -= new System.EventHandler(Mechanism_JointValuesChanged);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tblPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnWarmStart = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.lblPosition = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPositionText = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.numericUpDownOriZ = new System.Windows.Forms.TextBox();
            this.numericUpDownOriY = new System.Windows.Forms.TextBox();
            this.numericUpDownOriX = new System.Windows.Forms.TextBox();
            this.cbViewRobotAtTarget = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.numericUpDownZ = new System.Windows.Forms.TextBox();
            this.numericUpDownY = new System.Windows.Forms.TextBox();
            this.numericUpDownX = new System.Windows.Forms.TextBox();
            this.cmbPosition = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.tblPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.tblPanel);
            this.panel1.Controls.Add(this.lblPosition);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblPositionText);
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.Controls.Add(this.cbViewRobotAtTarget);
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.cmbPosition);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.MinimumSize = new System.Drawing.Size(213, 200);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(268, 200);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(7, 146);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 17;
            // 
            // tblPanel
            // 
            this.tblPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.tblPanel.ColumnCount = 3;
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanel.Controls.Add(this.btnCancel, 0, 0);
            this.tblPanel.Controls.Add(this.btnWarmStart, 0, 0);
            this.tblPanel.Controls.Add(this.btnUpdate, 0, 0);
            this.tblPanel.Location = new System.Drawing.Point(9, 165);
            this.tblPanel.Name = "tblPanel";
            this.tblPanel.RowCount = 1;
            this.tblPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPanel.Size = new System.Drawing.Size(244, 30);
            this.tblPanel.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(165, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnWarmStart
            // 
            this.btnWarmStart.BackColor = System.Drawing.SystemColors.Control;
            this.btnWarmStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnWarmStart.Location = new System.Drawing.Point(84, 3);
            this.btnWarmStart.Name = "btnWarmStart";
            this.btnWarmStart.Size = new System.Drawing.Size(75, 23);
            this.btnWarmStart.TabIndex = 12;
            this.btnWarmStart.Text = "WarmStart";
            this.btnWarmStart.UseVisualStyleBackColor = false;
            this.btnWarmStart.Click += new System.EventHandler(this.btnWarmStart_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.SystemColors.Control;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnUpdate.Location = new System.Drawing.Point(3, 3);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 11;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.Location = new System.Drawing.Point(7, 53);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(69, 13);
            this.lblPosition.TabIndex = 2;
            this.lblPosition.Text = "Position (mm)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Orientation (deg)";
            // 
            // lblPositionText
            // 
            this.lblPositionText.AutoSize = true;
            this.lblPositionText.Location = new System.Drawing.Point(7, 7);
            this.lblPositionText.Name = "lblPositionText";
            this.lblPositionText.Size = new System.Drawing.Size(90, 13);
            this.lblPositionText.TabIndex = 0;
            this.lblPositionText.Text = "Position to Teach";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Controls.Add(this.numericUpDownOriZ, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.numericUpDownOriY, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.numericUpDownOriX, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(7, 111);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(256, 26);
            this.tableLayoutPanel2.TabIndex = 16;
            // 
            // numericUpDownOriZ
            // 
            this.numericUpDownOriZ.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownOriZ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.numericUpDownOriZ.Location = new System.Drawing.Point(173, 3);
            this.numericUpDownOriZ.Name = "numericUpDownOriZ";
            this.numericUpDownOriZ.ReadOnly = true;
            this.numericUpDownOriZ.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownOriZ.TabIndex = 3;
            this.numericUpDownOriZ.Text = "0.00";
            // 
            // numericUpDownOriY
            // 
            this.numericUpDownOriY.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownOriY.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.numericUpDownOriY.Location = new System.Drawing.Point(88, 3);
            this.numericUpDownOriY.Name = "numericUpDownOriY";
            this.numericUpDownOriY.ReadOnly = true;
            this.numericUpDownOriY.Size = new System.Drawing.Size(79, 20);
            this.numericUpDownOriY.TabIndex = 2;
            this.numericUpDownOriY.Text = "0.00";
            // 
            // numericUpDownOriX
            // 
            this.numericUpDownOriX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownOriX.BackColor = System.Drawing.Color.MistyRose;
            this.numericUpDownOriX.Location = new System.Drawing.Point(3, 3);
            this.numericUpDownOriX.Name = "numericUpDownOriX";
            this.numericUpDownOriX.ReadOnly = true;
            this.numericUpDownOriX.Size = new System.Drawing.Size(79, 20);
            this.numericUpDownOriX.TabIndex = 1;
            this.numericUpDownOriX.Text = "0.00";
            // 
            // cbViewRobotAtTarget
            // 
            this.cbViewRobotAtTarget.AutoSize = true;
            this.cbViewRobotAtTarget.Location = new System.Drawing.Point(7, 142);
            this.cbViewRobotAtTarget.Name = "cbViewRobotAtTarget";
            this.cbViewRobotAtTarget.Size = new System.Drawing.Size(135, 17);
            this.cbViewRobotAtTarget.TabIndex = 8;
            this.cbViewRobotAtTarget.Text = "View Robot @ Position";
            this.cbViewRobotAtTarget.UseVisualStyleBackColor = true;
            this.cbViewRobotAtTarget.Visible = false;
            this.cbViewRobotAtTarget.CheckedChanged += new System.EventHandler(this.cbViewRobotAtTarget_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownZ, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownY, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownX, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(7, 68);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(256, 26);
            this.tableLayoutPanel1.TabIndex = 15;
            // 
            // numericUpDownZ
            // 
            this.numericUpDownZ.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownZ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.numericUpDownZ.Location = new System.Drawing.Point(173, 3);
            this.numericUpDownZ.Name = "numericUpDownZ";
            this.numericUpDownZ.ReadOnly = true;
            this.numericUpDownZ.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownZ.TabIndex = 2;
            this.numericUpDownZ.Text = "0.00";
            // 
            // numericUpDownY
            // 
            this.numericUpDownY.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownY.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.numericUpDownY.Location = new System.Drawing.Point(88, 3);
            this.numericUpDownY.Name = "numericUpDownY";
            this.numericUpDownY.ReadOnly = true;
            this.numericUpDownY.Size = new System.Drawing.Size(79, 20);
            this.numericUpDownY.TabIndex = 1;
            this.numericUpDownY.Text = "0.00";
            // 
            // numericUpDownX
            // 
            this.numericUpDownX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownX.BackColor = System.Drawing.Color.MistyRose;
            this.numericUpDownX.Location = new System.Drawing.Point(3, 3);
            this.numericUpDownX.Name = "numericUpDownX";
            this.numericUpDownX.ReadOnly = true;
            this.numericUpDownX.Size = new System.Drawing.Size(79, 20);
            this.numericUpDownX.TabIndex = 0;
            this.numericUpDownX.TabStop = false;
            this.numericUpDownX.Text = "0.00";
            // 
            // cmbPosition
            // 
            this.cmbPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPosition.FormattingEnabled = true;
            this.cmbPosition.Location = new System.Drawing.Point(9, 24);
            this.cmbPosition.Name = "cmbPosition";
            this.cmbPosition.Size = new System.Drawing.Size(250, 21);
            this.cmbPosition.TabIndex = 1;
            this.cmbPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TeachPosition_KeyPress);
            // 
            // TeachPosition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(272, 205);
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(200, 100);
            this.Name = "TeachPosition";
            this.Size = new System.Drawing.Size(272, 205);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TeachPosition_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tblPanel.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cmbPosition;
        private System.Windows.Forms.Label lblPositionText;
        /// <summary>
        /// Hidden by the designer; its Checked state decides whether selecting a position also
        /// moves the robot.
        /// </summary>
        private System.Windows.Forms.CheckBox cbViewRobotAtTarget;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The six numericUpDown fields are read-only TextBox controls: X, Y, Z in millimetres and
        /// OriX, OriY, OriZ in degrees. They are filled with two decimals and parsed back by
        /// UpdateRobTarget.
        /// </summary>
        private System.Windows.Forms.TextBox numericUpDownOriZ;
        private System.Windows.Forms.TextBox numericUpDownOriY;
        private System.Windows.Forms.TextBox numericUpDownOriX;
        private System.Windows.Forms.TextBox numericUpDownZ;
        private System.Windows.Forms.TextBox numericUpDownY;
        private System.Windows.Forms.TextBox numericUpDownX;
        private System.Windows.Forms.TableLayoutPanel tblPanel;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Enabled after a successful Update and at the end of every warm start; disabled only
        /// while the restart command executes.
        /// </summary>
        private System.Windows.Forms.Button btnWarmStart;
        /// <summary>
        /// Its Enabled state doubles as the unsaved-changes flag read by the selection handler, the
        /// warm start and Cancel.
        /// </summary>
        private System.Windows.Forms.Button btnUpdate;
    }
}
