using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using System.IO;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Windows.Forms;
using System.Windows.Media;
using RobotStudio.API.Internal;
using Color = System.Drawing.Color;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    public class UIHelper
    {
        /// <summary>
        /// UIHelper is the helper class containing all methods dealing withRobotStudio ‘user interface’.
        /// </summary>

        #region Messagebox
        /// <summary>
        /// Gets Application name
        /// </summary>
        private static string _applicationName = "Painting PowerPac";

        public static string ApplicationFullName
        {
            get { return UIHelper._applicationName; }
        }

        /// <summary>
        /// Gets or Sets visibility
        /// </summary>
        public static bool isEditWindowOpen = false;
        /// <summary>
        /// Static, so a single flag is shared across the whole add-in. The public field next to it
        /// can also be written directly, bypassing this property.
        /// </summary>
        public static bool IsEditWindowOpen
        {
            get
            {
                return isEditWindowOpen;

            }
            set
            {
                isEditWindowOpen = value;
            }
        }

        /// <summary>
        /// Displays the PPPess message box.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        public static void ShowPPPMessageBox(string msg)
        {
            if (msg != null)
            {
                MessageBox.Show(msg, _applicationName);
            }
        }

        /// <summary>
        /// Displays the message box.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="msgBtn">The MSG BTN.</param>
        public static DialogResult ShowPPPMessageBox(string msg, MessageBoxButtons msgBtn)
        {
            if (msg != null)
            {
                return MessageBox.Show(msg, _applicationName, msgBtn);
            }
            // A null message shows no box and returns Yes, so a caller asking a yes/no question
            // with a null message proceeds as if the user had agreed.
            return DialogResult.Yes;
        }

        /// <summary>
        /// Show the message upon with buttons and icon
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="msgBtn"></param>
        /// <param name="msgIcon"></param>
        /// <returns></returns>
        public static DialogResult ShowPPPMessageBox(string msg, MessageBoxButtons msgBtn, MessageBoxIcon msgIcon)
        {
            if (msg != null)
            {
                return MessageBox.Show(msg, _applicationName, msgBtn, msgIcon);
            }
            // Same null behaviour as the overload above: no box is shown and the result is Yes.
            return DialogResult.Yes;
        }

        /// <summary>
        /// Shows the message with owner
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="msg"></param>
        /// <param name="msgBtn"></param>
        /// <param name="msgIcon"></param>
        /// <returns></returns>
        public static DialogResult ShowPPPMessageBox(System.Windows.Forms.IWin32Window owner, string msg, MessageBoxButtons msgBtn, MessageBoxIcon msgIcon)
        {
            if (msg != null)
            {
                return MessageBox.Show(owner, msg, _applicationName, msgBtn, msgIcon);
            }
            // Same null behaviour as the overload above: no box is shown and the result is Yes.
            return DialogResult.Yes;
        }

        //Display the custom message box
        public static DialogResult ShowPPPCustomMessageBox(string msg, MessageBoxButtons msgBtn, MessageBoxIcon msgIcon)
        {
            DialogResult result = DialogResult.No;
            // The dialog is skipped entirely once the user has ticked "do not show again". In that
            // case the result is DialogResult.No, not the Yes returned by the other message boxes.
            if (msg != null && Helper.DoNotShowDialog == false)
            {
                // The msgIcon argument is not passed on, so this box always shows as a warning
                // whatever icon the caller asks for.
                Common.FrmCustomMessageBox msgBox = new Common.FrmCustomMessageBox(msg, _applicationName, Common.FrmCustomMessageBox.MessageType.Warning);
                result = msgBox.ShowDialog(UIEnvironment.MainWindow);
                // Copies the checkbox state into a shared static flag, so suppressing the dialog
                // once suppresses every later custom message box that checks this flag.
                Helper.DoNotShowDialog = msgBox.DoNotShowAgain;
                msgBox.Dispose();
                return result;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Let the user confirm whether the selected COBObject should really be deleted.
        /// </summary>
        /// <param name="objectName">Name of the item to delete.</param>
        /// <returns>true or false.</returns>
        public static bool ConfirmDeletion(string objectName)
        {
            // Only an explicit Yes counts as confirmation. No, or closing the box, returns false.
            if (ShowPPPMessageBox("Do you want to delete " + objectName + "?", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Give the confimration of the close
        /// </summary>
        /// <returns>result of 6 types</returns>
        public static DialogResult ConfirmClose(string message)
        {
            string msg = message;
            // Both null and empty messages fall back to the default save prompt.
            if (string.IsNullOrEmpty(msg))
                msg = "Do you want to save your changes?";
            // The result can be Yes, No or Cancel. Callers need to handle Cancel separately,
            // because it aborts the close rather than meaning "don't save".
            return ShowPPPMessageBox(msg, MessageBoxButtons.YesNoCancel);
        }
        #endregion

        #region Property Functions

        /// <summary>
        /// Sets the minimum value of every numeric text box in the array.
        /// </summary>
        /// <param name="con">Pass the Control</param>
        /// <param name="minValue">Pass the Min Value</param>
        public static void SetNumericArrayMinValue(NumericTextBoxArray con, double minValue)
        {
            // A null array is ignored here, unlike the other numeric-array helpers, which
            // dereference it directly.
            if (con == null)
                return;
            for (int i = 0; i < con.NumTextBoxes; ++i)
            {
                con[i].MinValue = minValue;
            }
        }


        /// <summary>
        /// Validate the Numerica value based on minimum value.
        /// </summary>
        /// <param name="con">Pass the Control</param>
        /// <param name="minValue">Pass the Minimum value</param>
        /// <param name="changeColor">Pass the Lock value</param>
        /// <param name="setMinValue">Pass the Setting value</param>
        /// <returns></returns>
        public static bool ValidateNumericArrayMinValue(NumericTextBoxArray con, double minValue, bool changeColor, bool setMinValue)
        {
            bool valid = true;
            // Every box is checked even after one has failed, so every box gets its colour update
            // and optional clamp in a single pass.
            for (int i = 0; i < con.NumTextBoxes; ++i)
            {
                if (con[i].Value < minValue)
                {
                    valid = false;
                    // When clamping is on, a box below the minimum is raised to minValue, but the
                    // method still returns false so the caller knows that input was corrected.
                    if (setMinValue)
                        con[i].Value = minValue;
                    // When changeColor is false, the existing BackColor of every box is left
                    // unchanged, including a red left behind by an earlier call.
                    if (changeColor)
                        con[i].BackColor = Color.Red;
                }
                else
                {
                    if (changeColor)
                        con[i].BackColor = Color.White;
                }
            }
            return valid;
        }

        /// <summary>
        /// Reads all controls present in the NumericTextBoxArray into a vector3 value.
        /// </summary>
        /// <param name="con">NumericTextBoxArray whose numeric controls are to be read</param>
        /// <returns></returns>
        public static Vector3 ReadNumericArrayValue(NumericTextBoxArray con)
        {
            // Needs at least three boxes in the array. Only indices 0 to 2 are read, and any
            // further boxes are ignored.
            return new Vector3(con[0].Value, con[1].Value, con[2].Value);
        }

        /// <summary>
        /// Sets all controls present in the NumericTextBoxArray value.
        /// </summary>
        /// <returns></returns>
        public static void SetNumericArrayValue(NumericTextBoxArray con, Vector3 value)
        {
            con[0].Value = value.x;
            con[1].Value = value.y;
            con[2].Value = value.z;
        }

        //--------------DISTANCE and POSITIONS---------------------
        /// <summary>
        /// Reads the values of distance and position of the controls of the NumericTextBoxArray and the converts to SI unit of measurement.
        /// </summary>
        /// <param name="con">NumericTextBoxArray</param>
        /// <param name="convertToSI">bool value </param>
        /// <returns></returns>
        public static Vector3 ReadNumericArrayLength(NumericTextBoxArray con, bool convertToSI)
        {
            // When convertToSI is true, the displayed values go through MathHelper and are
            // returned in SI length units.
            if (convertToSI)
                return MathHelper.ConvertLengthToSI(new Vector3(con[0].Value, con[1].Value, con[2].Value));
            else
                return new Vector3(con[0].Value, con[1].Value, con[2].Value);
        }
        /// <summary>
        /// Two-box variant of the length reader. Only indices 0 and 1 are used.
        /// </summary>
        public static Vector2 ReadNumericArrayLengthVec2(NumericTextBoxArray con, bool convertToSI)
        {
            if (convertToSI)
                return MathHelper.ConvertLengthToSI(new Vector2(con[0].Value, con[1].Value));
            else
                return new Vector2(con[0].Value, con[1].Value);
        }
        /// <summary>
        /// Sets all controls of the NumericTextBoxArray value with the values of distance and position that get converted from SI unit of measurement.
        /// </summary>
        /// <returns></returns>
        public static void SetNumericArrayLength(NumericTextBoxArray con, Vector3 value, bool convertFromSI)
        {
            // Converting from SI formats the values for display in the user's length unit. When
            // the flag is false, the raw values are written unchanged.
            if (convertFromSI)
            {
                con[0].Value = MathHelper.ConvertLengthFromSI(value.x);
                con[1].Value = MathHelper.ConvertLengthFromSI(value.y);
                con[2].Value = MathHelper.ConvertLengthFromSI(value.z);
            }
            else
            {
                con[0].Value = value.x;
                con[1].Value = value.y;
                con[2].Value = value.z;
            }
        }
        /// <summary>
        /// Two-box variant of the length writer, using the u and v components of the vector.
        /// </summary>
        public static void SetNumericArrayLength(NumericTextBoxArray con, Vector2 value, bool convertFromSI)
        {
            if (convertFromSI)
            {
                con[0].Value = MathHelper.ConvertLengthFromSI(value.u);
                con[1].Value = MathHelper.ConvertLengthFromSI(value.v);
            }
            else
            {
                con[0].Value = value.u;
                con[1].Value = value.v;
            }
        }

        //--------------ANGLE-------------
        /// <summary>
        /// Read the value of the controls of the NumericTextBoxArray and converts (if requested) the values into SI.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="convertToSI"></param>
        /// <returns></returns>
        public static Vector3 ReadNumericArrayAngle(NumericTextBoxArray con, bool convertToSI)
        {
            // When the flag is set, angles typed in the display unit are converted to SI through
            // MathHelper.
            if (convertToSI)
                return MathHelper.ConvertAngleToSI(new Vector3(con[0].Value, con[1].Value, con[2].Value));
            else
                return new Vector3(con[0].Value, con[1].Value, con[2].Value);
        }

        /// <summary>
        /// Set the value of the controls of the NumericTextBoxArray and converts (if requested) the values from SI.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="value"></param>
        /// <param name="convertFromSI"></param>
        /// <returns></returns>
        public static void SetNumericArrayAngle(NumericTextBoxArray con, Vector3 value, bool convertFromSI)
        {
            // When the flag is set, SI angles are converted to the display unit before they are
            // written into the boxes.
            if (convertFromSI)
            {
                con[0].Value = MathHelper.ConvertAngleFromSI(value.x);
                con[1].Value = MathHelper.ConvertAngleFromSI(value.y);
                con[2].Value = MathHelper.ConvertAngleFromSI(value.z);
            }
            else
            {
                con[0].Value = value.x;
                con[1].Value = value.y;
                con[2].Value = value.z;
            }
        }

        #endregion

        #region Commands from the WayPointManager

        /// <summary>
        /// Retrieves the Examine option from the Station Tree context menu
        /// </summary>
        /// <returns>CommandBarButton Examine station tree context menu button</returns>
        public static CommandBarButton GetCmdBarViewExamine()
        {
            return CommandBarButton.FromID("ViewExamine");
        }

        /// <summary>
        /// Retrieves the Unexamine option from the Station Tree context menu
        /// </summary>
        /// <returns>CommandBarButton Unexamine station tree context menu button</returns>
        public static CommandBarButton GetCmdBarViewUnexamine()
        {
            return CommandBarButton.FromID("ViewUnexamine");
        }

        /// <summary>
        /// Retrieves the Visible option form the Station Tree context menu
        /// </summary>
        /// <returns>CommandBarButton Visible station tree context menu button</returns>
        public static CommandBarButton GetCmdBarViewVisible()
        {
            return CommandBarButton.FromID("ViewVisible");
        }

        /// <summary>
        /// Retrieves the Delete option form the Station Tree context menu
        /// </summary>
        /// <returns>CommandBarButton EditDelete station tree context menu button</returns>
        public static CommandBarButton GetCmdBarEditDelete()
        {
            return CommandBarButton.FromID("EditDelete");
        }

        /// <summary>
        /// Retrieves the Rename option form the Station Tree context menu
        /// </summary>
        /// <returns>CommandBarButton EditRename station tree context menu button</returns>
        public static CommandBarButton GetCmdBarEditRename()
        {
            return CommandBarButton.FromID("EditRename");
        }

        /// <summary>
        /// Retrieves the Copy option form the Station Tree context menu
        /// </summary>
        /// <returns>CommandBarButton EditCopy station tree context menu button</returns>
        public static CommandBarButton GetCmdBarEditCopy()
        {
            return CommandBarButton.FromID("EditCopy");
        }

        /// <summary>
        /// Retrieves the Cut option form the Station Tree context menu
        /// </summary>
        /// <returns>CommandBarButton EditCut station tree context menu button</returns>
        public static CommandBarButton GetCmdBarEditCut()
        {
            return CommandBarButton.FromID("EditCut");
        }

        /// <summary>
        /// Retrieves the Paste option form the Station Tree context menu
        /// </summary>
        /// <returns >CommandBarButton EditPaste station tree context menu button</returns>
        public static CommandBarButton GetCmdBarEditPaste()
        {
            return CommandBarButton.FromID("EditPaste");
        }

        /// <summary>
        /// Retrieves the defeature option form the Station Tree context menu
        /// </summary>
        /// <returns>Defeature station tree context menu button</returns>
        public static CommandBarButton GetCmdBarDeFeature()
        {
            return CommandBarButton.FromID("Defeature");
        }
        /// <summary>
        /// Used to get the command bar's jump home command
        /// </summary>
        public static CommandBarButton GetCmdBarJumpHome()
        {
            return CommandBarButton.FromID("JumpHome");
        }

        /// <summary>
        /// Used to get the command command for set position
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarSetPosition()
        {
            return CommandBarButton.FromID("ToolSetPosition");
        }

        #region Simulate Group

        /// <summary>
        /// Used to get the command bar's simulate play command
        /// </summary>
        public static CommandBarButton GetCmdBarSimulatePlay()
        {
            return CommandBarButton.FromID("SimulationPlay");
        }

        /// <summary>
        /// Used to get the command bar's play with record command
        /// </summary>
        public static CommandBarButton GetCmdBarSimulatePlayWithRecord()
        {
            return CommandBarButton.FromID("SimulationRecord");
        }

        /// <summary>
        /// Used to get the command bar's pause command
        /// </summary>
        public static CommandBarButton GetCmdBarSimulatePause()
        {
            // The "pause" getter returns the host's SimulationStep command.
            return CommandBarButton.FromID("SimulationStep");
        }

        /// <summary>
        /// Used to get the command bar's stop command
        /// </summary>
        public static CommandBarButton GetCmdBarSimulateStop()
        {
            return CommandBarButton.FromID("SimulationStop");
        }

        /// <summary>
        /// Used to get the command bar's reset command
        /// </summary>
        public static CommandBarButton GetCmdBarSimulateReset()
        {
            return CommandBarButton.FromID("SimulationReset");
        }

        #endregion

        #region controller group
        /// <summary>
        /// Used to get the command bar's IO simulator command
        /// </summary>
        public static CommandBarButton GetCmdBarIOSimulator()
        {
            return CommandBarButton.FromID("ControllerIOSimulator");
        }

        /// <summary>
        /// Used to get the command bar's TCP trace tool command
        /// </summary>
        public static CommandBarButton GetCmdBarTCPTraceTool()
        {
            return CommandBarButton.FromID("TcpTraceTool");
        }

        /// <summary>
        /// Used to get the command bar's Simulation monitor command
        /// </summary>
        public static CommandBarButton GetCmdBarSimulationMonitor()
        {
            return CommandBarButton.FromID("SimulationMonitor");
        }
        #endregion
        #region Library Group
        /// <summary>
        /// Used to get the command bar's save as library command
        /// </summary>
        public static CommandBarButton GetCmdBarViewSaveAsLibrary()
        {
            return CommandBarButton.FromID("FileSaveAsLibrary");
        }

        /// <summary>
        /// Used to get the command bar's disconnect library command
        /// </summary>
        public static CommandBarButton GetCmdBarViewDisconnectLibrary()
        {
            return CommandBarButton.FromID("FileDisconnectLibrary");
        }
        /// <summary>
        /// Used to get the command bar's import library command
        /// </summary>
        public static CommandBarButton GetCmdBarImportLibrary()
        {
            return CommandBarButton.FromID("FileImportLibrary");
        }
        #endregion
        /// <summary>
        /// Used to get the command bar's Mechanism Joint Jog property
        /// </summary>
        public static CommandBarButton GetCmdBarModifyMechJoint()
        {
            return CommandBarButton.FromID("ToolMechanismJointJog");
        }
        /// <summary>
        /// Used to get the command bar's Mechanism Linear Jog property
        /// </summary>
        public static CommandBarButton GetCmdModifyMechLinearJog()
        {
            return CommandBarButton.FromID("ToolMechanismLinearJog");
        }

        /// <summary>
        /// Used to get the commandbar control panel
        /// </summary>
        public static CommandBarButton GetCmdBarControlPanel()
        {
            return CommandBarButton.FromID("ControllerControlPanel");
        }

        /// <summary>
        /// Used to get the stationtree button Move Instruction
        /// </summary>
        public static CommandBarButton GetCmdBarCreateMoveInst()
        {
            return CommandBarButton.FromID("CreateMoveInstructionContextMenuCommand");
        }

        /// <summary>
        /// Used to get the stationtree button Action Instruction
        /// </summary>
        public static CommandBarButton GetCmdBarCreateActionInst()
        {
            return CommandBarButton.FromID("CreateActionInstructionContextMenuCommand");
        }

        /// <summary>
        /// Used to get the stationtree button MoveAbsJ Instruction
        /// </summary>
        public static CommandBarButton GetCmdBarCreateMoveAbsJInst()
        {
            return CommandBarButton.FromID("CreateMoveInstructionJointTarget");
        }

        /// <summary>
        /// Used to get the stationtree button Reduced Zone
        /// </summary>
        public static CommandBarButton GetCmdBarReducedZones()
        {
            return CommandBarButton.FromID("ReduceZonesPath");
        }

        /// <summary>
        /// Used to get the stationtree button Show Actual Zone
        /// </summary>
        public static CommandBarButton GetCmdBarShowActualZones()
        {
            return CommandBarButton.FromID("PathShowActualZones");
        }

        /// <summary>
        /// Used to get the stationtree button Show Programmed Zone
        /// </summary>
        public static CommandBarButton GetCmdBarProgrammedZones()
        {
            return CommandBarButton.FromID("PathShowProgrammedZones");
        }

        /// <summary>
        /// Used to get the stationtree button ConveyorTracking Setup
        /// </summary>
        public static CommandBarButton GetCmdBarConveyorTrackingSetUp()
        {
            return CommandBarButton.FromID("ConveyorTrackingSetup");
        }

        /// <summary>
        /// Used to get the stationtree button ConveyorTracking Jog
        /// </summary>
        public static CommandBarButton GetCmdBarConveyorJog()
        {
            return CommandBarButton.FromID("ConveyorJog");
        }

        /// <summary>
        /// Used to get the stationtree button to Reset Conveyor position
        /// </summary>
        public static CommandBarButton GetCmdBarRSClearConveyor()
        {
            return CommandBarButton.FromID("ResetConveyor");
        }

        /// <summary>
        /// Used to get the stationtree button to PPPReset Conveyor position
        /// </summary>
        public static CommandBarButton GetCmdBarPPResetConveyor()
        {
            return CommandBarButton.FromID("PPResetConveyor");
        }

        /// <summary>
        /// Used to get the control panel button to Restart Warm
        /// </summary>
        public static CommandBarButton GetCmdBarControllerRestartWarm()
        {
            return CommandBarButton.FromID("ControllerRestartWarm");
        }

        /// <summary>
        /// Used to get the control panel button to Restart I
        /// </summary>
        public static CommandBarButton GetCmdBarControllerRestartI()
        {
            return CommandBarButton.FromID("ControllerRestart-I");
        }

        /// <summary>
        /// Used to get the control panel button to Restart P
        /// </summary>
        public static CommandBarButton GetCmdBarControllerRestartP()
        {
            return CommandBarButton.FromID("ControllerRestart-P");
        }

        /// <summary>
        /// Used to get the control panel button to Controller Shutdown
        /// </summary>
        public static CommandBarButton GetCmdBarControllerShutdown()
        {
            return CommandBarButton.FromID("ControllerShutdown");
        }

        /// <summary>
        /// Used to get the system builder button in tool ribbon
        /// </summary>
        public static CommandBarButton GetCmdBarToolsSystemBuilder()
        {
            return CommandBarButton.FromID("ToolsSystemBuilder");
        }

        /// <summary>
        /// Used to get the edit workobject button in phome ribbbon.
        /// </summary>
        public static CommandBarButton GetCmdTooEditWorkobject()
        {
            return CommandBarButton.FromID("ToolEditWorkobject");
        }

        /// <summary>
        /// Used to get the mechanical unit properties button in phome ribbbon.
        /// </summary>
        public static CommandBarButton GetCmdBarMechanicalUnitProperties()
        {
            return CommandBarButton.FromID("MechanicalUnitProperties");
        }

        /// <summary>
        /// Used to get the tool at target button in tool ribbon.
        /// </summary>
        public static CommandBarPopup GetCmdBarMenuToolAtTarget()
        {
            return CommandBarPopup.FromID("MenuToolAtTarget");
        }

        /// <summary>
        /// Used to get the robot at target button in tool ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewRobotAtTarget()
        {
            return CommandBarButton.FromID("ViewRobotAtTarget");
        }

        /// <summary>
        /// Used to get the programmed zones button from home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarPathShowProgrammedZones()
        {
            return CommandBarButton.FromID("PathShowProgrammedZones");
        }

        /// <summary>
        /// Used to get the actual zones button from home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarPathShowActualZones()
        {
            return CommandBarButton.FromID("PathShowActualZones");
        }

        /// <summary>
        /// Used to get the axies configurations button from home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarConfiguration()
        {
            return CommandBarButton.FromID("Configurations");
        }

        /// <summary>
        /// Used to get the 'Show Name' button from home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarShowName()
        {
            return CommandBarButton.FromID("ViewShowName");
        }

        /// <summary>
        /// Used to get the reachability button from the tools ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarReachability()
        {
            return CommandBarButton.FromID("ReachabilityTool");
        }

        #region Freehand Jog Related


        /// <summary>
        /// Used to get the 'Set freehand jog mode to linear jog' command bar button ..
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarViewFreehandModeJogLinear()
        {
            return CommandBarButton.FromID("ViewFreehandModeJogLinear");
        }

        /// <summary>
        /// Used to get the 'Set freehand jog mode to reorient' command bar button ..
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarViewFreehandModeJogReorient()
        {
            return CommandBarButton.FromID("ViewFreehandModeJogReorient");
        }


        /// <summary>
        /// Used to get the 'Set freehand jogging coordinate system to
        ///  local coordinate' command bar button ..
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarLocalCoordSystem()
        {
            return CommandBarButton.FromID("ViewFreehandRefLocal");
        }

        /// <summary>
        /// Used to get the 'Set jogging coordinate system to local world' 
        /// command bar button..
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarWorldCoordSystem()
        {
            return CommandBarButton.FromID("ViewFreehandRefGlobal");
        }

        /// <summary>
        /// Used to get the 'Set jogging coordinate system to User coordinate'
        /// command bar button..
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarUCSCoordSystem()
        {
            return CommandBarButton.FromID("ViewFreehandRefUCS");
        }

        /// <summary>
        /// Used to get the 'Set jogging coordinate system to work object'
        /// command bar button..
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarWorkObjectCoordSystem()
        {
            return CommandBarButton.FromID("ViewFreehandRefWobj");
        }

        /// <summary>
        /// Used to get the 'Set jogging coordinate system to Tool coordinates'
        /// command bar button..
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarToolCoordSystem()
        {
            return CommandBarButton.FromID("ViewFreehandRefTool");
        }

        /// <summary>
        /// Used to get the root menu 'Show/Hide' command bar button ..
        /// </summary>
        /// <returns></returns>
        public static CommandBarPopup GetCmdBarMenuShowHide()
        {
            return CommandBarPopup.FromID("MenuShowHide");
        }

        /// <summary>
        /// Used to get the root menu 'Multi Robot Jog' command bar button ..
        /// </summary>
        /// <returns></returns>
        public static CommandBarPopup GetCmdBarMenuMultiRobotJog()
        {
            return CommandBarPopup.FromID("MenuMultiRobotJog");
        }

        #endregion

        #region Target Editor Group

        /// <summary>
        /// Used to get the 'Freehand Reference' combo box.
        /// </summary>
        /// <returns></returns>
        public static CommandBarComboBox GetCmdBarComboFreehandReference()
        {
            return CommandBarComboBox.FromID("ComboFreehandReference");
        }

        /// <summary>
        /// Used to get the 'Move' button  from the target editor upper tool bar.
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarViewFreehandModeMove()
        {
            return CommandBarButton.FromID("ViewFreehandModeMove");
        }

        /// <summary>
        /// Used to get the 'Rotate' button from the target editor upper tool bar.
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarViewFreehandModeRotate()
        {
            return CommandBarButton.FromID("ViewFreehandModeRotate");
        }

        /// <summary>
        /// Used to get the 'Joint' button from the target editor upper tool bar.
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarViewFreehandModeJogJoint()
        {
            return CommandBarButton.FromID("ViewFreehandModeJogJoint");
        }

        #endregion

        #region Target shortcuts group
        /// <summary>
        /// Used to get the target PosePlus 'Normal to surface' option
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarNormalToSurface()
        {
            return CommandBarButton.FromID("TargetNormalToSurface");
        }

        /// <summary>
        /// Used to get the modify mechanical unit button
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarModifyExternalAxis()
        {
            return CommandBarButton.FromID("EditExternalAxis");
        }

        /// <summary>
        /// Used to get the modify target offset button
        /// </summary>
        /// <returns></returns>
        public static CommandBarButton GetCmdBarTargetOffsetPosition()
        {
            return CommandBarButton.FromID("ToolOffsetPosition");
        }
        #endregion
        /// <summary>
        /// Used to get the file import group's InsertGeometry command
        /// </summary>
        public static CommandBarButton GetCmdBarFileImportGeometry()
        {
            return CommandBarButton.FromID("FileImportGeometry");
        }

        /// <summary>
        /// Used to get the file import group's import library command
        /// </summary>
        public static CommandBarButton GetCmdBarFileImportLibrary()
        {
            return CommandBarButton.FromID("FileImportLibrary");
        }

        /// <summary>
        /// Used to get the targetsetposition
        /// </summary>
        public static CommandBarButton GetCmdBarTargetSetPosition()
        {
            return CommandBarButton.FromID("ToolSetPosition");
        }

        /// <summary>
        /// Used to get the Show Target Names button in home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewShowTargetNames()
        {
            return CommandBarButton.FromID("ViewShowTargetNames");
        }

        /// <summary>
        /// Used to get the Show Frames Names button in home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewShowFrameNames()
        {
            return CommandBarButton.FromID("ViewShowFrameNames");
        }

        /// <summary>
        /// Used to get the Show Paths Names button in home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewShowPathNames()
        {
            return CommandBarButton.FromID("ViewShowPathNames");
        }

        /// <summary>
        /// Used to get the Show All Frames button in home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewShowAllFrames()
        {
            return CommandBarButton.FromID("ViewShowAllFrames");
        }

        /// <summary>
        /// Used to get the Show All Paths button in home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewShowAllPaths()
        {
            return CommandBarButton.FromID("ViewShowAllPaths");
        }

        /// <summary>
        /// Used to get the Show All Parts button in home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewShowAllParts()
        {
            return CommandBarButton.FromID("ViewShowAllParts");
        }

        /// <summary>
        /// Used to get the Show All Mechanisms button in home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewShowAllMechanisms()
        {
            return CommandBarButton.FromID("ViewShowAllMechanisms");
        }

        /// <summary>
        /// Used to get the Show All Tags button in home ribbon.
        /// </summary>
        public static CommandBarButton GetCmdBarViewShowAllTags()
        {
            return CommandBarButton.FromID("ViewShowAllTags");
        }

        /// <summary>
        /// Returns true only when one of the two manual files exists and starting it raised no
        /// exception.
        /// </summary>
        public static bool OpenHelpManual()
        {
            bool noError = true;
            // The painting manual is tried first. The default manual from StationHelper is the
            // fallback and is used only when the painting manual file does not exist.
            if (File.Exists(StationHelper.PPManualChm))
            {
                try
                {
                    // A failure to start the viewer is logged and reported through the return
                    // value instead of being thrown. The fallback manual is not tried in that
                    // case.
                    System.Diagnostics.Process.Start(StationHelper.PPManualChm);
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                    noError = false;
                }
            }
            else if (File.Exists(StationHelper.GetDefaultChm()))
            {
                try
                {
                    System.Diagnostics.Process.Start(StationHelper.GetDefaultChm());
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                    noError = false;
                }
            }
            else
                noError = false;

            return noError;
        }

        /// <summary>
        /// Filled once, on the first GetHelpFileForKey call that finds it empty, and never cleared
        /// afterwards. If the alias file holds no usable lines, the map stays empty and the file is
        /// read again on every call.
        /// </summary>
        private static readonly Dictionary<string, string> KeyFileMap = new Dictionary<string, string>();
        /// <summary>
        /// Loads key word and chm page map from Painting.alias file in help folder.
        /// </summary>
        /// <param name="key">key word</param>
        /// <returns>A help page file</returns>
        public static string GetHelpFileForKey(string key)
        {
            string value = null;
            // An empty map means the alias file has not been loaded yet. Two threads arriving here
            // together could both load the file.
            if (KeyFileMap.Count == 0)
            {
                // If the alias file is missing, the StreamReader constructor throws, and the
                // exception reaches the caller because nothing here catches it.
                using (StreamReader file = new StreamReader(Path.Combine(StationHelper.PPHelpFolder, "Painting.alias")))
                {
                    string line = null;
                    while ((line = file.ReadLine())!=null)
                    {
                        // A line is split on single spaces. Runs of spaces leave empty entries,
                        // which the next line removes, so "a  key  page.htm" gives exactly three
                        // parts.
                        List<string> parts = line.Trim().Split(' ').ToList();
                        parts.RemoveAll(item => item == string.Empty);
                        // Only lines with exactly three tokens are used: the second token is the
                        // key and the third is the page. Blank lines and lines with any other
                        // token count are skipped.
                        if (parts.Count() == 3 && !KeyFileMap.ContainsKey(parts[1]))
                        {
                            // A key repeated in the alias file keeps the page from its first
                            // line, and the later lines are skipped.
                            KeyFileMap.Add(parts[1], parts[2]);
                        }
                    }
                }
            }

            // An unknown key returns null instead of throwing, so callers must check the result
            // before using it as a page name.
            if (KeyFileMap.ContainsKey(key))
                value = KeyFileMap[key];

            return value;
        }

        /// <summary>
        /// Used to show help document based on keywords. Lead to a list of topics with the keyword keyword
        /// </summary>
        public static void ShowSpecifiedHelpPage(Control ctrl, string pageKeyWords)
        {
            // Any failure while showing help is swallowed, so a missing manual or an unknown
            // keyword simply shows nothing.
            try
            {
                Help.ShowHelp(ctrl, StationHelper.PPManualChm, pageKeyWords);
            }
            catch
            {
                // No need to handle the error since if there are exceptions, nothing will happen.
            }
        }

        /// <summary>
        /// Used to hide the 'Close Powerpack' button from quick access toolbar.
        /// </summary>
        public static void RemoveClosePowerPacButton()
        {
            try
            {
                // Any failure while touching the toolbar is swallowed, so this method never
                // throws. If the button is absent, nothing happens.
                CommandBarControlCollection commandBarControls = UIEnvironment.QuickAccessToolBar.Controls;
                if (commandBarControls.Count > 0)
                {
                    // Matches the control by its Id string. Only the first control with that Id is
                    // removed.
                    CommandBarControl clsToRemove = commandBarControls.FirstOrDefault(c => c.Id == "DeactivatePowerPac");
                    if (clsToRemove != null)
                    {
                        UIEnvironment.QuickAccessToolBar.Controls.Remove(clsToRemove);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Used to create the login status in backstage
        /// </summary>
        /// <param name="newCustomeBarCustomControl"></param>
        public static void CreateLoginStatusControl(CommandBarCustomControl newCustomeBarCustomControl)
        {
            if (UIEnvironment.ApplicationMenu != null)
            {
                // Removing an existing control with the same Id before adding this one keeps the
                // application menu from holding two controls under one Id when this method is
                // called again.
                if (UIEnvironment.ApplicationMenu.Controls.Contains(newCustomeBarCustomControl.Id))
                {
                    UIEnvironment.ApplicationMenu.Controls.Remove(newCustomeBarCustomControl.Id);
                }
                UIEnvironment.ApplicationMenu.Controls.Add(newCustomeBarCustomControl);

                // Makes the new control the active backstage page straight away. This is skipped
                // when there is no application menu.
                UIEnvironment.ApplicationMenu.ActiveBackstageControl = newCustomeBarCustomControl;
            }

        }
        /// <summary>
        /// Used to get the media solidcolor
        /// </summary>
        /// <returns></returns>
        public static SolidColorBrush GetRSBackGroundColor()
        {
            Color color = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.PortalBackground);
            // The dark and black themes use the control background instead of the portal
            // background.
            if ((UIEnvironment.VisualStyle.Theme == DRAVEVIO.Robotics.RobotStudio.Environment.Theme.Dark) ||
                (UIEnvironment.VisualStyle.Theme == DRAVEVIO.Robotics.RobotStudio.Environment.Theme.Black))
            {
                color = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ControlBackground);
            }
            // Copies each ARGB channel into a WPF colour, so WPF content gets the same colour as
            // the Windows Forms value.
            System.Windows.Media.Color wpfColor = new System.Windows.Media.Color() { A = color.A, R = color.R, G = color.G, B = color.B };
            return new SolidColorBrush(wpfColor);
        }

        /// <summary>
        /// Used to get the color
        /// </summary>
        /// <returns></returns>
        public static Color GetBackGroundColor()
        {
            // Windows Forms counterpart of GetRSBackGroundColor, using the same theme rule.
            Color color = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.PortalBackground);
            if ((UIEnvironment.VisualStyle.Theme == DRAVEVIO.Robotics.RobotStudio.Environment.Theme.Dark) ||
                (UIEnvironment.VisualStyle.Theme == DRAVEVIO.Robotics.RobotStudio.Environment.Theme.Black))
            {
                color = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ControlBackground);
            }
            return color;
        }
        /// <summary>
        /// A bad URI is logged and an uninitialised BitmapImage is returned instead of null, so
        /// callers always receive an object even when there is no image to show.
        /// </summary>
        public static BitmapImage GetImage(string uriPath)
        {
            BitmapImage image = new BitmapImage();
            try
            {
                image.BeginInit();
                image.UriSource = new Uri(uriPath);
                image.EndInit();
            }
            catch(Exception ex)
            {
                Helper.ErrorLog(ex);
            }
          
            return image;
        }

        /// <summary>
        /// Opens a tabbed difference window with given id, window caption texts and document contents.
        /// </summary>
        /// <param name="leftCaption">Caption of the left window of the diff tab</param>
        /// <param name="leftText">Text displayed in the left window of the diff tab</param>
        /// <param name="rightCaption">Caption of the right window of the diff tab</param>
        /// <param name="rightText">Text displayed in the right window of the diff tab</param>
        /// <param name="id">Id of the tab to show</param>
        public static void ShowDifferenceWindow(string leftCaption, string leftText, string rightCaption, string rightText, string id)
        {
            DocumentWindow diffWindow = RobotStudioWindows.ShowDiffWindow(leftCaption, leftText, rightCaption, rightText);
            // The id picks which tab of the diff window becomes visible. The window is then made
            // the active tab.
            diffWindow.SetTabVisibility(id, true);
            diffWindow.ActiveTab = true;
        }
        /// <summary>
        /// Reset conveyor if the option PPP conveyor is true.
        /// </summary>
        public static void ResetConveyorBasedOnOptions()
        {
            // The cast assumes the option exists and holds a bool. A missing or differently typed
            // option throws here.
            if ((bool)Options.GetValue("RobotStudio", "Painting.Simulation.ResetConveyor"))
            {
                var resetConveyorCommand = UIHelper.GetCmdBarPPResetConveyor();
                // The reset runs only when the command exists and is currently enabled. Otherwise
                // the option is silently ignored.
                if (resetConveyorCommand != null && resetConveyorCommand.IsEnabled)
                {
                    resetConveyorCommand.Execute();
                }
            }

        }

        /// <summary>
        /// Get first program option from user program dialog
        /// </summary>
        /// <returns></returns>
        public static int GetFirstProgramOption()
        {
            object firstOption = Options.GetValue("RobotStudio", "Painting.Simulation.FirstProgram");
            // Both a missing option and an unparsable one give -1, because TryParse sets its
            // output to 0 only on success... and on failure it also writes 0, so an unparsable
            // value yields 0 while only a missing option yields -1.
            int firstProgram = -1;
            if (firstOption != null)
            {
                int.TryParse(firstOption.ToString(), out firstProgram);
            }
            return firstProgram;
        }
        /// <summary>
        /// Get last program option from user program dialog
        /// </summary>
        /// <returns></returns>
        public static int GetLastProgramOption()
        {
            object lastOption = Options.GetValue("RobotStudio", "Painting.Simulation.LastProgram");
            // A missing option gives -1. An unparsable value gives 0, because TryParse writes 0 to
            // its output when it fails.
            int lastProgram = -1;
            if (lastOption != null)
            {
                int.TryParse(lastOption.ToString(), out lastProgram);
            }
            return lastProgram;
        }
        /// <summary>
        /// Get quantity option from user program dialog
        /// </summary>
        public static int GetQuantityOption()
        {
            // Convert.ToInt32 of a missing (null) option returns 0, while a non-numeric string
            // throws.
            return Convert.ToInt32(Options.GetValue("RobotStudio", "Painting.Simulation.DefaultQuantity"));
        }

        /// <summary>
        /// Get option value(which option is selected) from user program dialog
        /// </summary>
        public static int GetOptionIndex()
        {
            // A missing option gives index 0, while a non-numeric value throws.
            return Convert.ToInt32(Options.GetValue("RobotStudio", "Painting.Simulation.DefaultOption"));
        }
        /// <summary>
        /// Highlight the trackband 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void Highlight(IGfxObject obj, bool value)
        {
            if (obj == null)
            {
                return;
            }
            if (value)
            {
                // The highlight is added as a Selected render state in cornflower blue. The Remove
                // call below clears the same usage and index 0, so both branches must keep using
                // the same pair.
                obj.GetGfx().AddRenderState(GfxRenderStateUsage.Selected, Color.CornflowerBlue, 0);
            }
            else
            {
                obj.GetGfx().RemoveRenderState(GfxRenderStateUsage.Selected, 0);
            }
            // The selection is cleared in both branches, so any user selection is dropped whenever
            // a highlight is switched on or off.
            Selection.SelectedObjects.Clear();
        }
       
        #endregion
    }
}
