/*
 * Shows and edits five numeric parameters of the cbssim RAPID task on a virtual controller, and
 * can send a reset command to that controller. The constructor or Redraw runs InitializeEdit,
 * which resolves the five RapidData handles and reads their values into the static VCBSParam
 * fields. LoadParamToGui then formats those values into the text boxes, and Save is disabled.
 * Typing enables Save; Save, from the button or the Enter key, parses the boxes back into
 * VCBSParam through LoadGuiToParam, takes RAPID mastership, writes the values and releases it. The
 * RapidData fields and the controllerInfo field are set only by a successful InitializeEdit, so
 * Save and Reset depend on it having run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using String = System.String;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.VirtualCBS
{
    /// <summary>
    /// Creates the user interface for the virtual CBS simulation
    /// </summary>
    public partial class VCBSControl : SettingEditor
    {        
        #region Non UI Variables
        /// <summary>
        /// To hold the reference of the controller Rapid Array module variable, nSimArmVSpeed 
        /// </summary>
        private RapidData rdnSimArmVSpeed;
        /// <summary>
        /// To hold the reference of the controller Rapid Array module variable, nSimArmHSpeed
        /// </summary>
        private RapidData rdnSimArmHSpeed;
        /// <summary>
        /// To hold the reference of the controller Rapid Array module variable, nSimServoResp
        /// </summary>
        private RapidData rdnSimServoResp;
        /// <summary>
        /// To hold the reference of the controller Rapid Array module variable, nSimGripSpeed
        /// </summary>
        private RapidData rdnSimGripSpeed;
        /// <summary>
        /// To hold the reference of the controller Rapid Array module variable, nSimFillFlow
        /// </summary>
        private RapidData rdnSimFillFlow;
        /// <summary>
        /// To hold the reference of the controller initialized by this UI
        /// </summary>
        private PpRsControllerInfo controllerInfo = null;
        /// <summary>
        /// Determines weather VCBS UI is open
        /// </summary>
        public static bool isVCBSOpen = false;
        /// <summary>
        /// To hold the reference of the controller
        /// </summary>
        private String ctrlName = String.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        private VCBSControl()
        {
            // Only builds the designer controls; ctrlName stays empty and controllerInfo stays
            // null, so no controller values are loaded.
            InitializeComponent();
        }

        /// <summary>
        /// Overloaded Constructor to initialize all the values controller
        /// </summary>
        /// <param name="controllerInfo">Information about controller</param>
        public VCBSControl(PpRsControllerInfo controllerInfo)
        {
            InitializeComponent();
            // With a null argument the panel keeps its empty designer controls and no controller
            // is bound.
            if (null != controllerInfo)
            {
                // Captured before InitializeEdit because the disconnected branch there logs its
                // error under this name.
                ctrlName = controllerInfo.ShortName;
                InitializeEdit(controllerInfo);
                // Focus goes to the read-only system name box, whose KeyPress is wired to
                // VCBSControl_KeyPress, so Enter and Escape work as soon as the panel opens.
                tbController.Select();
                BackColor = UIHelper.GetRSBackGroundColor();;
            }
        }

        /// <summary>
        /// Property to enable or disable the save feature
        /// </summary>
        private bool EnableSave
        {
            // There is no separate dirty flag; the button's Enabled state is the flag. Save checks
            // it, so while the button is disabled the Enter key saves nothing either.
            get { return btnSave.Enabled; }
            set { btnSave.Enabled = value; }
        }

        /// <summary>
        /// Overriden Property to set the caption of the VCBS
        /// </summary>
        public override string Title
        {
            // The caption comes from the resource string TW_TITLE_VCBS.
            get { return ResManager.GetString("TW_TITLE_VCBS"); }
        }

        /// <summary>
        /// Disposes the VCBS UI
        /// </summary>
        public void DisposeVCBS()
        {
            // The parameterless Component.Dispose calls Dispose(true), which reaches the designer
            // override and disposes the components container that holds the tooltip.
            base.Dispose();            
        }

        /// <summary>
        /// Redraws VCBS UI with respect to the controller
        /// </summary>
        /// <param name="controllerInfo">Information about controller</param>
        internal void Redraw(PpRsControllerInfo controllerInfo)
        {
            // Re-reads every value from the controller, so any unsaved edits are overwritten and
            // Save is disabled again.
            InitializeEdit(controllerInfo);
        }

        /// <summary>
        /// Initializes Edit with controller
        /// </summary>
        /// <param name="controllerInfo">Information about controller</param>
        private void InitializeEdit(PpRsControllerInfo controllerInfo)
        {
            // Every failure below is logged and not rethrown, so the panel can be left partly
            // filled, for example with handles resolved but the text boxes not updated.
            try
            {
                Controller ctrl = null;

                
                // A null VirtController skips everything, including setting isVCBSOpen.
                ctrl = controllerInfo.VirtController;
                if (null != ctrl)
                {
                    if (ctrl.Connected)
                    {
                        // The fields are assigned only when the cbssim task exists. Without it the
                        // boxes stay enabled but unfilled, and the controllerInfo field keeps
                        // whatever controller it was bound to before.
                        Task cbsSimTask = ctrl.Rapid.GetTask("cbssim");
                        if(null != cbsSimTask)  
                        {
                           
                            
                                // Making the first task active is wrapped in one undo step. Any
                                // failure here is swallowed so that loading the parameters still
                                // goes ahead.
                                try
                                {
                                    PaintAddin.UndoStepStart("Set as active", false);
                                    RsIrc5Controller ic5Ctrl = null;
                                    // ic5Ctrl stays null when no station controller has this
                                    // system name; the Tasks[0] access then throws, and the empty
                                    // catch skips the rest of the block.
                                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.GetStation().Irc5Controllers.TryGetIrc5Controller(ctrl.SystemName, out ic5Ctrl);
                                    PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(ic5Ctrl);
                                    // Wraps the first task of the station controller and syncs it
                                    // as the valid active task.
                                    Paint.RSPaintPP.ObjectLogic.LgTask obj = new Paint.RSPaintPP.ObjectLogic.LgTask(ic5Ctrl.Tasks[0]);
                                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.SyncValidActiveTask(obj);
                                    PaintAddin.UndoStepEnd();
                                }
                                catch
                                {
                                }
                            
                            // Each handle is resolved by name from module cbssim in task cbssim.
                            // The handles are kept so that a later Save writes to these same
                            // variables; a name that fails to resolve ends in the outer catch.
                            rdnSimArmVSpeed = cbsSimTask.GetModule("cbssim").GetRapidData("nSimArmVSpeed");
                            rdnSimArmHSpeed = cbsSimTask.GetModule("cbssim").GetRapidData("nSimArmHSpeed");
                            rdnSimServoResp = cbsSimTask.GetModule("cbssim").GetRapidData("nSimServoResp");
                            rdnSimGripSpeed = cbsSimTask.GetModule("cbssim").GetRapidData("nSimGripSpeed");
                            rdnSimFillFlow = cbsSimTask.GetModule("cbssim").GetRapidData("nSimFillFlow");

                            // The controller gives point-decimal values whatever the thread culture.
                            VCBSParam.nSimArmVSpeed = Convert.ToDouble(rdnSimArmVSpeed.StringValue, System.Globalization.CultureInfo.InvariantCulture);
                            VCBSParam.nSimArmHSpeed = Convert.ToDouble(rdnSimArmHSpeed.StringValue, System.Globalization.CultureInfo.InvariantCulture);
                            VCBSParam.nSimServoResp = Convert.ToDouble(rdnSimServoResp.StringValue, System.Globalization.CultureInfo.InvariantCulture);
                            VCBSParam.nSimGripSpeed = Convert.ToDouble(rdnSimGripSpeed.StringValue, System.Globalization.CultureInfo.InvariantCulture);
                            VCBSParam.nSimFillFlow = Convert.ToDouble(rdnSimFillFlow.StringValue, System.Globalization.CultureInfo.InvariantCulture);

                            // Filling the boxes fires their TextChanged handlers, which enable
                            // Save. That is why Save is disabled only after this call.
                            LoadParamToGui(controllerInfo);

                            //disable save
                            EnableSave = false;
                            // The only place the controllerInfo field is set, after a successful
                            // load; Save and ResetData both rely on it.
                            this.controllerInfo = controllerInfo;
                        }
                    }
                    else
                    {
                        // When the controller is not connected, every input and both buttons are
                        // disabled, so neither saving nor resetting can start.
                        tbArmHSpeed.Enabled = false;
                        tbArmVSpeed.Enabled = false;
                        tbController.Enabled = false;
                        tbFillFlow.Enabled = false;
                        tbGripSpeed.Enabled = false;
                        tbServoResp.Enabled = false;
                        btnSave.Enabled = false;
                        btnReset.Enabled = false;
                        PaintAddin.OutputLog(LogMessageSeverity.Error, ctrlName, "No Connection with Controller");
                    }

                    // Static, so it is shared by all instances. It is set whenever a controller
                    // object exists, whether or not it is connected.
                    isVCBSOpen = true;
                }

            }
            catch (Exception e)
            {
                // Any exception from the steps above ends here and is only logged.
                PaintAddin.ErrorLog(e);
            }
        }

        #endregion

        #region Parameter Update
        /// <summary>
        /// Initializes the UI parameters from the Virtual CBS model parameters
        /// </summary>
        /// <param name="controllerInfo">Information about controller</param>
        private void LoadParamToGui(PpRsControllerInfo controllerInfo)
        {
            // Formats each value with the invariant culture. When PaintAddin.culture does not use
            // a point as decimal separator, points are replaced with commas; for example 1.5
            // prints "1.5" and is shown as "1,5".
            try
            {
                tbController.Text = controllerInfo.VirtController.SystemName;
                // The choice follows PaintAddin.culture, the same culture LoadGuiToParam parses
                // with and NumericTextValidation follows.
                if (!(PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals(".")))
                {
                    tbArmHSpeed.Text = VCBSParam.nSimArmHSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                    tbArmVSpeed.Text = VCBSParam.nSimArmVSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                    tbFillFlow.Text = VCBSParam.nSimFillFlow.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                    tbGripSpeed.Text = VCBSParam.nSimGripSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                    tbServoResp.Text = VCBSParam.nSimServoResp.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                }
                else
                {
                    // With a point culture the invariant string is shown unchanged.
                    tbArmHSpeed.Text = VCBSParam.nSimArmHSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    tbArmVSpeed.Text = VCBSParam.nSimArmVSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    tbFillFlow.Text = VCBSParam.nSimFillFlow.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    tbGripSpeed.Text = VCBSParam.nSimGripSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    tbServoResp.Text = VCBSParam.nSimServoResp.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }

        /// <summary>
        /// Update the Virtual CBS model parameters from the UI parameters
        /// </summary>
        /// <param name="controllerInfo">Information about controller</param>
        /// <returns>true only when all five values were written to the controller</returns>
        private bool LoadGuiToParam(PpRsControllerInfo controllerInfo)
        {
            // Each box is parsed with PaintAddin.culture, allowing only a decimal point and group
            // separators, so signs and exponents fail. Under a point culture "1,250.5" gives
            // 1250.5, while "-1" throws FormatException. That is caught and logged and nothing is
            // written to the controller, but fields parsed earlier in the order HSpeed, VSpeed,
            // FillFlow, GripSpeed, ServoResp keep their new values.
            try
            {
                VCBSParam.nSimArmHSpeed = double.Parse(tbArmHSpeed.Text, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture);
                VCBSParam.nSimArmVSpeed = double.Parse(tbArmVSpeed.Text, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture);
                VCBSParam.nSimFillFlow = double.Parse(tbFillFlow.Text, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture);
                VCBSParam.nSimGripSpeed = double.Parse(tbGripSpeed.Text, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture);
                VCBSParam.nSimServoResp = double.Parse(tbServoResp.Text, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture);
                Mastership master = null;

                // The controller is written only when mastership was granted and a Mastership
                // object came back.
                if (this.GetRapidMasterShip(controllerInfo, ref master))
                {
                    if (master != null)
                    {
                        // ToString uses the current thread culture, and any comma is turned into a
                        // point, so the controller always gets a point decimal; for example "2,75"
                        // becomes "2.75".
                        rdnSimArmVSpeed.StringValue = VCBSParam.nSimArmVSpeed.ToString().Replace(',', '.');
                        rdnSimArmHSpeed.StringValue = VCBSParam.nSimArmHSpeed.ToString().Replace(',', '.');
                        rdnSimServoResp.StringValue = VCBSParam.nSimServoResp.ToString().Replace(',', '.');
                        rdnSimGripSpeed.StringValue = VCBSParam.nSimGripSpeed.ToString().Replace(',', '.');
                        rdnSimFillFlow.StringValue = VCBSParam.nSimFillFlow.ToString().Replace(',', '.');
                        // Mastership is released only after all five writes.
                        ReleaseRapidMasterShip(master);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e); 
            }
            return false;
        }

        /// <summary>
        /// Release all mastership associated
        /// </summary>
        /// <param name="master">Mastership access to the controller</param>
        private void ReleaseRapidMasterShip(Mastership master)
        {
            // Disposing the Mastership object releases it, and this is done only while it is still
            // held. Any exception during release is logged.
            try
            {
                if (master.IsMaster)
                {
                    master.Dispose();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        #endregion

        #region Helper method

        /// <summary>
        /// Get the Mastership to access and update the controller parameters
        /// </summary>
        /// <param name="master">Mastership access to the controller</param>
        /// <param name="controllerInfo">Information about controller</param>
        /// <Return>returns true or false based on mastership access is gained or not</Return>
        private Boolean GetRapidMasterShip(PpRsControllerInfo controllerInfo, ref Mastership master)
        {
            // The result depends on the operating mode. In Auto it requests mastership and returns
            // whether it is held. In manual reduced speed it asks controllerInfo to switch to Auto
            // and then calls itself again to re-read the mode. Manual full speed and any other
            // mode return false.
            try
            {
                Controller ctrl = controllerInfo.VirtController;
                if (ctrl.OperatingMode == ControllerOperatingMode.Auto)
                {
                    // master is handed back through ref even when mastership is not granted, but
                    // the caller writes values only when true is returned.
                    master = Mastership.Request(ctrl.Rapid);
                    if (master.IsMaster)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (ctrl.OperatingMode == ControllerOperatingMode.ManualReducedSpeed)
                {
                    if (controllerInfo.ForceControllerToAutoMode(true))
                    {
                        return this.GetRapidMasterShip(controllerInfo, ref master);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (ctrl.OperatingMode == ControllerOperatingMode.ManualFullSpeed)
                {
                    // In manual full speed the user is told to switch to Auto, and nothing is
                    // saved.
                    MessageBox.Show("Inorder to the save the parameters change the controller mode to Auto mode", "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                // Any mode not handled above gives false.
                return false;
            }
            catch (System.InvalidOperationException)
            {
                // An InvalidOperationException during the request is reported to the user as
                // mastership held by another client.
                MessageBox.Show("Mastership is held by another client.", "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);  
                return false;
            }
        }
        #endregion

        #region User Interface Event handlers

        /// <summary>
        /// Handles the mouse hover event and shows tooltip on VCBS feature
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void tbArmVSpeed_MouseHover(object sender, EventArgs e)
        {
            // Each hover handler passes a fixed title and a description of its field to
            // VCBSToolTip.
            VCBSToolTip(sender, "Virtual CBS", "Arm vertical air-cylinder speed");
        }

        /// <summary>
        /// Handles the mouse hover event and shows tooltip on VCBS feature
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void tbArmHSpeed_MouseHover(object sender, EventArgs e)
        {
            // Hover text for the horizontal arm speed box.
            VCBSToolTip(sender, "Virtual CBS", "Arm horizontal servo speed");
        }

        /// <summary>
        /// Handles the mouse hover event and shows tooltip on VCBS feature
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void tbServoResp_MouseHover(object sender, EventArgs e)
        {
            // Hover text for the servo response box.
            VCBSToolTip(sender, "Virtual CBS", "Forced servo driver response delay");
        }

        /// <summary>
        /// Handles the mouse hover event and shows tooltip on VCBS feature
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void tbGripSpeed_MouseHover(object sender, EventArgs e)
        {
            // Hover text for the gripper speed box, which is measured in seconds per step.
            VCBSToolTip(sender, "Virtual CBS", "Time in seconds for gripper to move 1 step");
        }

        /// <summary>
        /// Handles the mouse hover event and shows tooltip on VCBS feature
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void tbFillFlow_MouseHover(object sender, EventArgs e)
        {
            // Hover text for the fill flow box, which is measured in cc/sec.
            VCBSToolTip(sender, "Virtual CBS", "Cartridge filling flow in cc/sec");
        }

        /// <summary>
        /// Save the parameters in the controller active Task nam cbssim
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Clicking the button runs the same path as pressing Enter.
            Save();
        }

        /// <summary>
        /// Sets the enabling save event with value to true on all the edit box parameters
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void tbArmVSpeed_TextChanged(object sender, EventArgs e)
        {
            EnableSave = true;
        }

        /// <summary>
        /// Sets the enabling save event with value to true on all the edit box parameters
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void tbController_TextChanged(object sender, EventArgs e)
        {
            // The designer wires this handler to every text box, including the system name box.
            // Any text change, including the ones LoadParamToGui makes, therefore enables Save.
            EnableSave = true;
        }

        /// <summary>
        /// Validates the key stroke to be numeric and enter key stroke to be default action
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void VCBSControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Serves every text box and the control itself. The filter runs first: Enter and
            // Escape are not allowed characters, so they are marked handled and not inserted, but
            // DefaultBehaviourValidation still reads KeyChar and acts on them.
            NumericTextValidation(sender, e);
            DefaultBehaviourValidation(e);
        }

        /// <summary>
        /// Saves the parameters to the controller
        /// </summary>
        private void Save()
        {
            // Does nothing unless Save is enabled, so pressing Enter with no edits makes no
            // controller call.
            if (EnableSave)
            {
                // All five parameter boxes must be non-empty; otherwise the user is asked to fill
                // them and nothing is parsed.
                if (!(String.IsNullOrEmpty(tbArmHSpeed.Text)) && 
                    !(String.IsNullOrEmpty(tbArmVSpeed.Text)) && 
                    !(String.IsNullOrEmpty(tbFillFlow.Text)) && 
                    !(String.IsNullOrEmpty(tbGripSpeed.Text)) && 
                    !(String.IsNullOrEmpty(tbServoResp.Text)))
                {
                    ThreadedProgressPane.StartProgressBar();
                    // Parsing, the mastership request and the writes all happen here. Their errors
                    // are logged inside; Save only learns whether the values were written.
                    bool saved = LoadGuiToParam(controllerInfo);
                    // controllerInfo is still null when InitializeEdit found no cbssim task; then
                    // nothing was written and ctrl stays null.
                    Controller ctrl = null != controllerInfo ? controllerInfo.VirtController : null;
                    // Save is disabled and the success message logged only when the values were
                    // written. Otherwise Save stays enabled, so the user can retry after fixing the
                    // boxes or changing the mode.
                    if (saved && null != ctrl && ctrl.OperatingMode != ControllerOperatingMode.ManualFullSpeed)
                    {
                        if (EnableSave)
                        {
                            EnableSave = false;
                        }
                        PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "CBS parameters saved");
                    }
                    // Blocks the calling thread for one second before the progress bar is stopped.
                    System.Threading.Thread.Sleep(1000);
                    ThreadedProgressPane.StopProgressBar();
                }
                else
                {
                    MessageBox.Show("Please Specify All Data to Save", "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Provides tool tip With title and text with respect to the control
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="tipTitle">String value for title</param>
        /// <param name="tipText">String value for text</param>
        private void VCBSToolTip(object sender, string tipTitle, string tipText)
        {
            try
            {
                // The sender is cast to TextBox; any other sender throws InvalidCastException,
                // which is logged.
                TextBox tb = (TextBox)sender;
                Point toolTipPoint = new Point(new System.Drawing.Size(tb.Width + 2, tb.Location.Y - 50));
                ttVCBS.ToolTipTitle = tipTitle;
                ttVCBS.ToolTipIcon = ToolTipIcon.Info;
                ttVCBS.BackColor = Color.Cornsilk;
                ttVCBS.IsBalloon = false;
                // The tip is shown relative to this whole control rather than to the hovered box.
                ttVCBS.Show(tipText, this);
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }

        /// <summary>
        /// Validates the character passed to be valid for default behaviour
        /// </summary>
        /// <param name="e">Key press information passed in as parameter</param>
        private void DefaultBehaviourValidation(KeyPressEventArgs e)
        {
            // Enter runs Save, with its enabled and non-empty checks. Escape closes the settings
            // editor through the browser window.
            if (e.KeyChar == '\r')
            {
                Save();
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
        }

        /// <summary>
        /// Validates the character passed to be a digit, unless makes the character event to handled
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Key press information passed in as parameter</param>
        private static void NumericTextValidation(object sender, KeyPressEventArgs e)
        {
            // A key is rejected unless shown acceptable. Only digits, backspace (8), '.' and ','
            // can be accepted.
            bool handled = true;
            TextBox tb = null;
            // For a sender that is not a TextBox, such as the control itself, e is left as it came
            // in.
            if (sender is TextBox)
            {
                tb = (TextBox)sender;
                // only allow one decimal point
                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.' || (e.KeyChar == 8) || (e.KeyChar == ','))
                {
                    // Both decimal keys are turned into the decimal separator of
                    // PaintAddin.culture. Under a point culture ',' becomes '.', and under any
                    // other culture '.' becomes ','.
                    if (PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                    {
                        if ((e.KeyChar == '.') || (e.KeyChar == ','))
                        {
                            e.KeyChar = '.';
                        }
                    }
                    else if ((e.KeyChar == '.') || (e.KeyChar == ','))
                    {
                        e.KeyChar = ',';
                    }
                        // The key is accepted unless it is a separator and the box already holds
                        // either separator. For example, with "12,5" in a comma culture a typed
                        // '.' becomes ',' and is rejected. This applies even when the existing
                        // text is selected and would be replaced.
                        handled = false;
                        if ((e.KeyChar == '.') || (e.KeyChar == ','))
                        {
                            if (tb.Text.Contains(",") || tb.Text.Contains("."))
                            {
                                handled = true;
                            }
                        }
                   
                    
                }
                // Handled set to true stops the character from reaching the text box.
                if (handled == true)
                {
                    // if keychar is not a digit stop upward propagation
                    e.Handled = true;
                }
                else
                {
                    // if keychar is accepted resume upward propagation
                    e.Handled = false;
                }
            }
        }
        /// <summary>
        /// Handles the button reset click event
        /// </summary>
        /// <param name="sender">Information about the object on which action is performed</param>
        /// <param name="e">Event parameters passed by user</param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetData();
        }

        /// <summary>
        /// Reset the VCBS model data
        /// </summary>
        private void ResetData()
        {
            // Builds the command from three tokens joined by single spaces, giving "705 1 21", and
            // sends it only to this panel's controller.
            string cmd1 = "1";
            string cmd2 = "21";

            // Walks the add-in's virtual controller list and considers only entries that are
            // non-null and connected.
            for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
            {
                PpRsControllerInfo controllerInfo = PaintAddin.myVc.RsVirtControllers.List[i];
                if (null != controllerInfo && null != controllerInfo.VirtController && controllerInfo.VirtController.Connected)
                {
                    // Matching is by ShortName. If no controller was ever bound, the field is null
                    // and nothing is sent; if several entries share the name, each one gets the
                    // command.
                    if (this.controllerInfo != null && controllerInfo.ShortName == this.controllerInfo.ShortName)
                    {
                        // A new socket connection is opened for each command and closed straight
                        // after it runs.
                        JobQueueCommand vcbsCommand = ConnectionToController(controllerInfo);
                        string cmd = "705" + " " + cmd1 + " " + cmd2;

                        // ConnectionToController can return null or an unconnected object after a
                        // logged failure; either way no command is sent.
                        if (null != vcbsCommand && vcbsCommand.Connected)
                        {
                            vcbsCommand.ExecuteCommand(cmd);
                            vcbsCommand.Disconnect();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To start and listen the controller to perform an action
        /// </summary>
        /// <param name="rsControllerInfo">Controller information</param>
        /// <returns>Returns jobQueueCommand</returns>
        private JobQueueCommand ConnectionToController(PpRsControllerInfo rsControllerInfo)
        {
            JobQueueCommand jobQueueCmd = null;
            try
            {
                // The port number is read from RAPID variable nGuiSocketPort in module global of
                // task guisock on the bound controller.
                RapidData myData = this.controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData("nGuiSocketPort");
                string controllerPortStr = myData.StringValue;
                // A value that is not an integer throws here; it is caught and logged, and null is
                // returned.
                int controllerPort = Convert.ToInt32(controllerPortStr);

                jobQueueCmd = new JobQueueCommand(IPAddress.Parse("127.0.0.1"), controllerPort);                
                jobQueueCmd.Connect();
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
            // When Connect throws, the constructed but unconnected object is still returned, which
            // is why the caller checks Connected.
            return jobQueueCmd;
        }
        #endregion
    }
}
