/*
 * Lets the user pick a part or a component group in the station graphics and register it as a
 * paint workpiece node. On construction the control forces part selection, subscribes to the
 * selection's add and remove events and starts with a blank, read-only name box and a disabled OK
 * button. Each selection change runs SelectionChanged, which shows the picked name and enables OK
 * only for a usable pick. Clicking OK rejects picks whose group is already a workpiece, wraps
 * ImportWithoutDivision (BreakWorkPiece for Divide) in an undo step, then disposes the control,
 * which unsubscribes the events, and closes the settings editor. The station used is the active
 * project at each use, and the static undo-step name is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;
using System.Web.Services.Description;
using System.Diagnostics;
using System.Runtime.InteropServices;

using RsForms = DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using RsStn = DRAVEVIO.Robotics.RobotStudio.Stations;
using RsEnvironment = DRAVEVIO.Robotics.RobotStudio;
using LogMessageSeverity = DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity;
using CommonFunctions = DRAVEVIO.Robotics.RobotStudioPaint.Process.CommonFunctions;
using DividePartResult = DRAVEVIO.Robotics.RobotStudioPaint.Process.DividePartResult;
using PartProcess = DRAVEVIO.Robotics.RobotStudioPaint.Process.PartProcess;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Controls
{
    /// <summary>
    /// Setting editor shown in the properties area; the Title override supplies its heading.
    /// </summary>
    public class SelectFromStation : RSPaintPP.PpSettingCtrl.SettingEditor
    {
        #region [Private_Variables]
        /// <summary>
        /// Read on each use, so it is the project active at that moment, as a station or null.
        /// SelectionChanged uses it as a guard, and ImportWithoutDivision adds copied groups to it.
        /// </summary>
        private static RsStn.Station stn { get { return RobotStudio.Project.ActiveProject as RsStn.Station; } }
        private decimal _percent = 0;
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label6;
        private Label label9;
        private Label label10;
        private Label label11;
        private HScrollBar hScrollBar1;
        private Label label12;
        private GroupBox groupBox1;
        /// <summary>
        /// Chooses the title resource and whether InitilaizeEdit clears the selection before
        /// SetMode runs.
        /// </summary>
        private bool blnSelectFromStation;
        private GroupBox groupBoxPartSeparation;
        private TextBox txtSelectedPart;
        private Label labelSelectPart;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Button btnSeparatePart;
        #endregion
        #region [Constructor]
        /// <summary>
        /// The order matters: InitializeComponent must run first because every later step touches
        /// designer-created controls. InitilaizeEdit then sets the selection mode and subscribes to
        /// selection events, and ResetGUI blanks the box and disables OK before any pick is shown.
        /// </summary>
        public SelectFromStation(bool isSelectFromStation)
        {
            try
            {
                InitializeComponent();

                // The OK button's only Click handler is attached here; the designer code wires no
                // events.
                btnSeparatePart.Click += new System.EventHandler(this.btnSeparatePart_Click);
                blnSelectFromStation = isSelectFromStation;
                InitilaizeEdit();
                // Read-only keeps the user from typing a name. The white back colour stops the box
                // from looking disabled.
                this.txtSelectedPart.ReadOnly = true;
                this.txtSelectedPart.BackColor = Color.White;
                this.txtSelectedPart.SelectAll();
                this.txtSelectedPart.Focus();

                ResetGUI();

                // If a part is still the single selection after set-up, its display name is shown.
                // SelectionChanged shows Name instead, so the two can differ for the same part.
                if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is DRAVEVIO.Robotics.RobotStudio.Stations.Part)
                {
                    RobotStudio.Stations.Part part = RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.Part;
                    this.txtSelectedPart.Text = part.DisplayName;
                }
                else
                {
                    // With no part selected, a hint asking the user to pick the workpiece in the
                    // graphics is written to the log.
                    PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_OP_Message", "Select Workpiece from the graphics"));
                }

                txtSelectedPart.GotFocus += txtSelectedPart_GotFocus;

                // Sets the background color for this control as per the skin type.
                this.BackColor = UIHelper.GetRSBackGroundColor();
            }
            catch (Exception ex1)
            {
                // Any failure during set-up is logged and not rethrown, so the caller still
                // receives the control even if some steps did not run.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "SelectFromStation:", ex1.Message);
            }
        }

        /// <summary>
        /// Hides the caret while the box is read-only, so focusing it shows no blinking cursor. The
        /// sender cast is sound because this handler is only attached to txtSelectedPart.
        /// </summary>
        private void txtSelectedPart_GotFocus(object sender, EventArgs e)
        {
            if (txtSelectedPart.ReadOnly)
            {
                HideCaret((sender as TextBox).Handle);
            }
        }

        public override string Title
        {
            get
            {
                // Uses one resource key when picking from the station and another for dividing.
                string strTitle = blnSelectFromStation ? ResManager.GetString("RIBBON_FROMSTATION_WORKPIECE") : ResManager.GetString("RIBBON_DIVIDE_WORKPIECE");
                return strTitle;
            }
        }

        #endregion
        #region [Private_Functions]

        /// <summary>
        /// Sets the shared selection mode to Part before SetMode runs. SelectionChanged reads that
        /// shared value, so part picks pass its mode test even when SetMode leaves the mode alone.
        /// </summary>
        private void InitilaizeEdit()
        {
            try
            {
                if (blnSelectFromStation)
                {
                    RobotStudio.Selection.SelectedObjects.Clear();
                }
                CommonFunctions.ModeSelection = RsForms.SelectionModes.Part;
                SetMode(FunctionMode.SeparatePart);
            }
            catch (Exception ex1)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TabCAD:InitilaizeEdit", ex1.Message);
            }
        }

        /// <summary>
        /// The progress bar starts before any checks. The finally block always stops it and
        /// restores the cursor, including after the early duplicate returns and after a logged
        /// exception.
        /// </summary>
        private void btnSeparatePart_Click(object sender, System.EventArgs e)
        {
            try
            {
                DRAVEVIO.Robotics.Paint.RSPaintPP.Compute.ThreadedProgressPane.StartProgressBar();
                // Nothing is imported and the panel stays open unless the single selection is a
                // graphic component.
                if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.GraphicComponent)
                {
                    bool isSelectedWorkpieceExist = false;
                    if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.GraphicComponentGroup)
                    {
                        RobotStudio.Stations.GraphicComponentGroup compSelectedworkpiece = RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.GraphicComponentGroup;
                        // A selected group counts as a duplicate when its UniqueId equals the
                        // Component UniqueId of any registered workpiece node. Null entries in the
                        // node list are skipped.
                        foreach (TreeViewNodeData.NodeBreakedWorkpiece workpiece in TreeViewNodeData.NodeWorkpieces.Instance.Nodes)
                        {
                            if (workpiece != null)
                            {
                                if (compSelectedworkpiece.UniqueId == workpiece.Component.UniqueId)
                                {
                                    isSelectedWorkpieceExist = true;
                                    break;
                                }

                            }
                        }
                        // For a duplicate the error is logged and the method returns, so the panel
                        // stays open for another pick.
                        if (isSelectedWorkpieceExist == true)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Error, "Selected graphic component group is already part of workpieces");
                            return;
                        }
                    }
                    else
                    {
                        RobotStudio.Stations.Part selectedPart = RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.Part;
                        foreach (TreeViewNodeData.NodeBreakedWorkpiece workpiece in TreeViewNodeData.NodeWorkpieces.Instance.Nodes)
                        {
                            if (workpiece != null)
                            {
                                // For a part, the part's parent is compared, not the part itself.
                                // A part inside a group that is already a workpiece is therefore
                                // rejected, even if the part was never registered on its own.
                                if (selectedPart.Parent.UniqueId == workpiece.Component.UniqueId)
                                {
                                    isSelectedWorkpieceExist = true;
                                    break;
                                }
                            }
                        }
                        if (isSelectedWorkpieceExist == true)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Error, "Selected part's graphic component group is already part of workpieces");
                            return;
                        }
                    }
                    // A component whose parent is a mechanism only gets a warning here. The import
                    // still goes ahead; SelectionChanged is what normally keeps such picks from
                    // enabling OK.
                    if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject != null && (RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.GraphicComponent).Parent is RobotStudio.Stations.Mechanism)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_INVALIDWORKPIECESLECTION"));
                    }
                    // Both duplicate branches return early, so this block runs for every pick that
                    // reaches this point.
                    if (isSelectedWorkpieceExist == false)
                    {
                        // The static field holds the undo step's name while the step is open and
                        // is reset to null afterwards. All changes made by ImportWithoutDivision
                        // then undo as one step.
                        undoSeperatePart = "Separate Part";
                        if (undoSeperatePart != null)
                        {
                            PaintAddin.UndoStepStart(undoSeperatePart, false);
                        }
                        // Divide (SelectFromStation(false)) splits the pick into a workpiece of its
                        // pieces instead.
                        if (blnSelectFromStation)
                            ImportWithoutDivision();
                        else
                            BreakWorkPiece((double)_percent);
                        if (undoSeperatePart != null)
                        {
                            PaintAddin.UndoStepEnd();
                            undoSeperatePart = null;
                        }
                    }
                    // Dispose(true) runs DeInitailize, which unsubscribes the selection handlers
                    // before the editor is closed.
                    this.Dispose(true);
                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();

                }
            }
            catch (Exception ex1)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TabCAD:btnGenerateMeshPart_Click", ex1.Message);
            }
            finally
            {
                Compute.ThreadedProgressPane.StopProgressBar();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Name of the undo step currently open, or null between steps. It is internal and static,
        /// so code elsewhere in the assembly shares it.
        /// </summary>
        internal static string undoSeperatePart = null;

        /// <summary>
        /// Registers the part or component group selected in the station as a workpiece.
        /// A selected group that is already a workpiece can be copied on request.
        /// </summary>
        private static void ImportWithoutDivision()
        {
            // A part is registered directly under its own Name, with no renaming. A group goes
            // through CreateWorkpiece, which makes its name unique first.
            if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.GraphicComponent != null)
            {
                if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.Part)
                {
                    RobotStudio.Stations.Part _oldPart = (RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.GraphicComponent) as RobotStudio.Stations.Part;
                    // The part is first removed from the panels of the workpiece built on its
                    // parent group, so it does not sit both inside that workpiece and as a
                    // workpiece of its own.
                    RemovePartFromPanels(_oldPart);

                    TreeViewNodeData.NodeBreakedWorkpiece _nodeSelectedWorkpiece = new TreeViewNodeData.NodeBreakedWorkpiece(TreeViewNodeData.NodeWorkpieces.Instance, _oldPart.Name);
                    _nodeSelectedWorkpiece.Component = _oldPart;
                    // After the component is attached, the node's panel information is written
                    // onto it as attributes.
                    _nodeSelectedWorkpiece.UpdatePanelInfoAsAttributes();

                    // The panel tree is refreshed only while the panel area UI exists and is open.
                    // Otherwise the new node appears the next time the tree is built.
                    if (PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
                        PaintAddin.panelAreaUI.updateTreeview(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView, _oldPart.Name, "newworkpiece");
                }
                else if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.GraphicComponentGroup)
                {
                    // Select from Station allows workpiece of same name
                    //if selected component is already a workpiece, offer to create a copy
                    RobotStudio.Stations.GraphicComponentGroup group = RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.GraphicComponentGroup;
                    // Membership here is tested against the workpiece component collection, not
                    // the node list the click handler searched.
                    if (TreeViewNodeData.NodeWorkpieces.Instance.ComponentCollection.Contains(group))
                    {
                        // Choosing Yes copies the group, adds the copy to the station and
                        // registers the copy under a unique name. Choosing No logs an information
                        // message and leaves everything as it was.
                        if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Workpiece '" + group.Name + "' is already a part of Panel \nDo you want to create a copy of selected workpiece?", "Select from Station", MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk ))
                        {
                            RobotStudio.Stations.GraphicComponentGroup NewWpGroup = (group.Copy() as RobotStudio.Stations.GraphicComponentGroup);
                            stn.GraphicComponents.Add(NewWpGroup);
                            CreateWorkpiece(NewWpGroup);
                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Information, group.Name + " is already part of panel", "");
                            return;
                        }
                    }
                    else
                        CreateWorkpiece(group); 
                }
            }
        }

        /// <summary>
        /// Stops at the first workpiece whose project component equals the part's parent. In it,
        /// the part is removed from every panel that holds it, so a part listed in two panels
        /// leaves both. Any exception is logged and swallowed, so registration continues.
        /// </summary>
        private static void RemovePartFromPanels(RobotStudio.Stations.Part part)
        {
            try
            {
                foreach (TreeViewNodeData.WorkPiece _workPiece in TreeViewNodeData.NodeWorkpieces.Instance.ComponentCollection)
                {
                    if (_workPiece.ProjectComponent.Equals(part.Parent))
                    {
                        foreach (TreeViewNodeData.Panel1 _panel in _workPiece)
                        {
                            if (_panel.Contains(part))
                            {
                                _panel.Remove(part);
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message, "");
            }
        }

        /// <summary>
        /// This method will check whether the passed part contains bodies or not. If not then the part won't be considered
        /// for any operations. All operations are not possible without bodies.
        /// </summary>
        /// <param name="part"></param>
        /// <returns></returns>
        private bool IsPartContainBodies(RobotStudio.Stations.Part part)
        {
            try
            {
                if (part != null && part.Bodies.Count > 0)
                    return true;
            }
            catch (COMException)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// A null component is ignored. Otherwise the component is renamed to the name the
        /// workpiece collection returns from GetValidNameBasedOnString, so the station object and
        /// the new node carry the same name. Unlike the part path in ImportWithoutDivision, this
        /// does not refresh the panel tree.
        /// </summary>
        private static void CreateWorkpiece(RobotStudio.Stations.GraphicComponent CopiedWorkpiece)
        {
            if(CopiedWorkpiece != null)
            {
                 string strGrpName = TreeViewNodeData.NodeWorkpieces.Instance.GetValidNameBasedOnString(CopiedWorkpiece.Name);
                 CopiedWorkpiece.Name = strGrpName;

                 TreeViewNodeData.NodeBreakedWorkpiece node = new TreeViewNodeData.NodeBreakedWorkpiece(TreeViewNodeData.NodeWorkpieces.Instance, strGrpName);
                 node.Component = CopiedWorkpiece;
                 node.UpdatePanelInfoAsAttributes();

                 PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("SELECT_FROM_STATION_SUCCESSFUL"), "");
            }
        }

        private void BreakWorkPiece(double tolerance)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                List<RsStn.GraphicComponent> colPartsSelected = new List<DRAVEVIO.Robotics.RobotStudio.Stations.GraphicComponent>();
                string partUniqueId = string.Empty;
                RobotStudio.Stations.GraphicComponentGroup grpInitialWPart = null;

                if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.Part)
                {
                    grpInitialWPart = ((RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.Part).Parent as RobotStudio.Stations.GraphicComponentGroup);

                    colPartsSelected.Add((RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.Part));
                    partUniqueId = (RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.Part).Parent.UniqueId;
                }
                else if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.GraphicComponentGroup)
                {
                    grpInitialWPart = RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.GraphicComponentGroup;
                    foreach (RobotStudio.Stations.GraphicComponent comp in grpInitialWPart.GraphicComponents)
                    {
                        if (comp is RobotStudio.Stations.Part)
                            colPartsSelected.Add(comp);
                    }
                }
                // 008 checks its licence before it divides anything.
                AddPiecesAsWorkpieces(PartProcess.DivideWorkpiece(colPartsSelected, tolerance, false, out List<int> sizeFilter));

                DRAVEVIO.Robotics.Paint.RSPaintPP.Compute.ThreadedProgressPane.StopProgressBar();
                System.Threading.Thread.Sleep(100);
            }
            catch (RobotStudio.RobotStudioLicenseException e) 
            {
                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Warning, e.Message);
            }
        }

        /// <summary>
        /// Each divided part gives way, in its group or the station, to the group of its pieces,
        /// which becomes a workpiece.
        /// </summary>
        internal static void AddPiecesAsWorkpieces(List<DividePartResult> results)
        {
            foreach (DividePartResult div in results.FindAll(r => r.ErrorCode == DRAVEVIO.Robotics.RobotStudioPaint.Process.ErrorCodes.Success && r.NewParts.Count > 0))
            {
                RsStn.IHasGraphicComponents owner = (RsStn.IHasGraphicComponents)div.Part.Parent;
                owner.GraphicComponents.Remove(div.Part);
                owner.GraphicComponents.Add((RsStn.GraphicComponent)div.NewParts[0].Parent);
                CreateWorkpiece((RsStn.GraphicComponent)div.NewParts[0].Parent);
            }
        }

        /// <summary>
        /// Always starts from a blank box and a disabled OK button, then turns them on only when
        /// all conditions pass. When the station is null, that reset state is kept.
        /// </summary>
        private void SelectionChanged()
        {
            try
            {
                RobotStudio.Stations.Part part = null;
                RobotStudio.Stations.GraphicComponentGroup grpComponent = null;
                RsForms.SelectionModes selectionMode = CommonFunctions.ModeSelection;

                this.txtSelectedPart.Text = "";
                this.btnSeparatePart.Enabled = false;

                if (stn != null)
                {
                    // The conditions are: the shared mode is Part or Tree, exactly one graphic
                    // component is selected, and its parent is not a mechanism. Any other pick
                    // ends in the blank, disabled state.
                    if (((selectionMode == RsForms.SelectionModes.Part)||(selectionMode == RsForms.SelectionModes.Tree))&&
                        RobotStudio.Selection.SelectedObjects != null && RobotStudio.Selection.SelectedObjects.SingleSelectedObject != null &&
                        RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.GraphicComponent &&
                        !((RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.GraphicComponent).Parent is RobotStudio.Stations.Mechanism))
                    {
                        if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.Part)
                        {
                            part = RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.Part;
                            if (part.ContainingProject != null)
                            {
                                // A part is accepted when it has geometry with at least one body,
                                // or no geometry at all. For example, HasGeometry true with zero
                                // bodies logs a warning and leaves the name box empty and OK
                                // disabled.
                                if ((part.HasGeometry && part.Bodies.Count > 0) || !part.HasGeometry )
                                {
 
                                     this.txtSelectedPart.Text = part.Name;
                                     this.btnSeparatePart.Enabled = true;
                                }
                                else
                                {
                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, "Selected part does not contain bodies");
                                }
                            }
                        }
                        else if (RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RobotStudio.Stations.GraphicComponentGroup)
                        {
                            grpComponent = RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RobotStudio.Stations.GraphicComponentGroup;
                            // The name is shown, and OK enabled, only for components that still
                            // belong to a project.
                            if (grpComponent.ContainingProject != null)
                            {
                                this.txtSelectedPart.Text = grpComponent.Name;
                                this.btnSeparatePart.Enabled = true;
                            }
                        }
                        this.txtSelectedPart.SelectAll();
                    }
                    else
                    {
                        this.txtSelectedPart.Text = "";
                        this.btnSeparatePart.Enabled = false;
                    }
                }
            }
            catch (Exception ex1)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TabCAD:SelectionChanged", ex1.Message);
            }
        }
        /// <summary>
        /// Both selection events go through SelectionChanged, so the panel always shows the current
        /// single selection.
        /// </summary>
        private void Selection_ObjectAdded(object sender, RobotStudio.SelectionEventArgs e)
        {
            SelectionChanged();
        }
        private void Selection_ObjectRemoved(object sender, RobotStudio.SelectionEventArgs e)
        {
            SelectionChanged();
        }
        /// <summary>
        /// Puts the panel back to its start state: no name shown and OK disabled until
        /// SelectionChanged accepts a pick.
        /// </summary>
        private void ResetGUI()
        {
            try
            {
                if (txtSelectedPart != null)
                {
                    this.txtSelectedPart.Text = "";
                }

                if (this.btnSeparatePart != null)
                {
                    this.btnSeparatePart.Enabled = false;
                }
            }
            catch (Exception ex1)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TabCAD:ResetGUI", ex1.Message);
            }
        }
        /// <summary>
        /// Clears the selection first, so no earlier pick carries into the new mode. SeparatePart
        /// switches the shared mode to Part only when the picker is in neither Part nor Tree mode.
        /// ExtractPart switches it to Surface unless the picker is already in Surface mode. A log
        /// line records each switch.
        /// </summary>
        private void SetMode(FunctionMode mode)
        {
            try
            {
                RobotStudio.Selection.SelectedObjects.Clear();
                if (RsStn.Forms.GraphicControl.ActiveGraphicControl.Picker.SelectionMode != RsForms.SelectionModes.Part && RsStn.Forms.GraphicControl.ActiveGraphicControl.Picker.SelectionMode != RsForms.SelectionModes.Tree && mode == FunctionMode.SeparatePart)
                {
                    CommonFunctions.ModeSelection = RsForms.SelectionModes.Part;
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "Selection mode changed to Part", "");
                }
                else if (RsStn.Forms.GraphicControl.ActiveGraphicControl.Picker.SelectionMode != RsForms.SelectionModes.Surface && mode == FunctionMode.ExtractPart)
                {
                    CommonFunctions.ModeSelection = RsForms.SelectionModes.Surface;
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "Selection mode changed to Surface", "");
                }
                // Each handler is removed before it is added. Delegates built from the same
                // instance and method compare equal, so repeated calls leave exactly one
                // subscription.
                RobotStudio.Selection.SelectedObjects.ObjectAdded -= new RobotStudio.SelectionEventHandler(Selection_ObjectAdded);
                RobotStudio.Selection.SelectedObjects.ObjectAdded += new RobotStudio.SelectionEventHandler(Selection_ObjectAdded);
                RobotStudio.Selection.SelectedObjects.ObjectRemoved -= new RobotStudio.SelectionEventHandler(Selection_ObjectRemoved);
                RobotStudio.Selection.SelectedObjects.ObjectRemoved += new RobotStudio.SelectionEventHandler(Selection_ObjectRemoved);

                ResetGUI();
            }
            catch (Exception ex1)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TabCAD:SetMode", ex1.Message);
            }
        }
        /// <summary>
        /// Removes both selection handlers so a closed panel no longer reacts to picks. Removing a
        /// handler that is not subscribed has no effect, so this can run more than once.
        /// </summary>
        private void DeInitailize()
        {
            try
            {
                RobotStudio.Selection.SelectedObjects.ObjectAdded -= new RobotStudio.SelectionEventHandler(Selection_ObjectAdded);
                RobotStudio.Selection.SelectedObjects.ObjectRemoved -= new RobotStudio.SelectionEventHandler(Selection_ObjectRemoved);

            }
            catch (Exception ex1)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "TabCAD:DeInitailize", ex1.Message);
            }
        }

        /// <summary>
        /// Win32 call that hides the caret of the window with the given handle; its result is not
        /// checked.
        /// </summary>
        [DllImport("user32", EntryPoint = "HideCaret")]
        private static extern bool HideCaret(IntPtr hWnd);
        #endregion
        #region [Overridden_Functions]
        /// <summary>
        /// Designer components are released only when disposing is true. DeInitailize runs on every
        /// path, so the selection events are unhooked whichever way disposal happens.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            DeInitailize();
            base.Dispose(disposing);
        }
        #endregion

        #region [Windows_Form_Designer_generated_code]
        /// <summary>
        /// Layout code: a group box fills the control and holds a one-column table, whose panel
        /// holds the caption, the read-only name box and the OK button anchored bottom right.
        /// Scaling is by DPI at 96, and the base size is 282 by 119.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxPartSeparation = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSeparatePart = new System.Windows.Forms.Button();
            this.labelSelectPart = new System.Windows.Forms.Label();
            this.txtSelectedPart = new System.Windows.Forms.TextBox();
            this.groupBoxPartSeparation.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(182, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 53;
            this.label1.Text = "%";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(159, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 20);
            this.label2.TabIndex = 44;
            this.label2.Text = "X-P";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(162, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 26);
            this.label6.TabIndex = 47;
            this.label6.Text = "Y-P";
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(185, 42);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(15, 13);
            this.label9.TabIndex = 52;
            this.label9.Text = "%";
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(162, 66);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 26);
            this.label10.TabIndex = 48;
            this.label10.Text = "Z-P";
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(185, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(15, 13);
            this.label11.TabIndex = 51;
            this.label11.Text = "%";
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar1.Location = new System.Drawing.Point(71, 42);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(83, 13);
            this.hScrollBar1.TabIndex = 4;
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 13);
            this.label12.TabIndex = 28;
            this.label12.Text = "X";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // groupBoxPartSeparation
            // 
            this.groupBoxPartSeparation.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxPartSeparation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPartSeparation.Location = new System.Drawing.Point(0, 0);
            this.groupBoxPartSeparation.Name = "groupBoxPartSeparation";
            this.groupBoxPartSeparation.Size = new System.Drawing.Size(282, 119);
            this.groupBoxPartSeparation.TabIndex = 41;
            this.groupBoxPartSeparation.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(276, 100);
            this.tableLayoutPanel1.TabIndex = 55;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSeparatePart);
            this.panel1.Controls.Add(this.labelSelectPart);
            this.panel1.Controls.Add(this.txtSelectedPart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 94);
            this.panel1.TabIndex = 0;
            // 
            // btnSeparatePart
            // 
            this.btnSeparatePart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSeparatePart.BackColor = System.Drawing.SystemColors.Control;
            this.btnSeparatePart.Location = new System.Drawing.Point(192, 55);
            this.btnSeparatePart.MaximumSize = new System.Drawing.Size(75, 23);
            this.btnSeparatePart.MinimumSize = new System.Drawing.Size(75, 23);
            this.btnSeparatePart.Name = "btnSeparatePart";
            this.btnSeparatePart.Size = new System.Drawing.Size(75, 23);
            this.btnSeparatePart.TabIndex = 54;
            this.btnSeparatePart.Text = "OK";
            this.btnSeparatePart.UseVisualStyleBackColor = true;
            // 
            // labelSelectPart
            // 
            this.labelSelectPart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelectPart.Location = new System.Drawing.Point(3, 0);
            this.labelSelectPart.Name = "labelSelectPart";
            this.labelSelectPart.Size = new System.Drawing.Size(223, 16);
            this.labelSelectPart.TabIndex = 53;
            this.labelSelectPart.Text = "Select Workpiece";
            // 
            // txtSelectedPart
            // 
            this.txtSelectedPart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSelectedPart.BackColor = System.Drawing.SystemColors.Window;
            this.txtSelectedPart.Location = new System.Drawing.Point(6, 19);
            this.txtSelectedPart.Name = "txtSelectedPart";
            this.txtSelectedPart.ReadOnly = true;
            this.txtSelectedPart.Size = new System.Drawing.Size(261, 20);
            this.txtSelectedPart.TabIndex = 51;
            // 
            // SelectFromStation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(282, 119);
            this.Controls.Add(this.groupBoxPartSeparation);
            this.Name = "SelectFromStation";
            this.Size = new System.Drawing.Size(282, 119);
            this.groupBoxPartSeparation.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
