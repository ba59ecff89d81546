/*
 * Lets the user pick how many cutting planes to place along the short, long and middle edges of
 * the selected paint panel, shows them as a preview, and then splits the panel with them. The
 * station graphic group named by meshModelClippingPlane is the shared state: while it exists
 * (IsmeshModel), the main button reads Apply and splits the panel; otherwise it reads Preview and
 * builds that group. ActivateControl resets the controls and subscribes to project and panel
 * events, and DeactivateControl unsubscribes them. ConfirmChanges runs on deactivation and on
 * every count change; while a preview exists for a panel with parts, it asks whether to apply or
 * discard it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Xml;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using System.Threading;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using System.Threading.Tasks;
using System.Linq;
using RobotStudio.API.Internal;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// This partial class contains all functionalities for cutting plane
    /// </summary>
    public partial class UCCuttingPlane : UCBase
    {
        /// <summary>
        /// Name of the station graphic group that holds the previewed planes. Whether it exists
        /// decides the Apply/Preview mode throughout the class.
        /// </summary>
        const string meshModelClippingPlane = "MeshModel_ClippingPlane";
        const string attributeName = "BoundingBoxValues";
        /// <summary>
        /// Name of the group requested from CommonFunctions right after a preview is built.
        /// </summary>
        const string meshModel_BoundingBox = "MeshModel_BoundingBox";

        readonly NodePanel selectedNode;
        /// <summary>
        /// Taken from the active project when the instance is created and used for every later
        /// lookup of the preview group.
        /// </summary>
        readonly Station station = Project.ActiveProject as Station;

        /// <summary>
        /// Both are set only by the NodePanel constructor: the node's Tag as a panel, and that
        /// panel's parent as a workpiece. Each is null when the cast does not match.
        /// </summary>
        PaintPanel paintPanel;
        PaintWorkpiece paintWorkPiece;

        /// <summary>
        /// Gets a value indicating whether part is avalable in panel.
        /// </summary>
        /// <value> <c>true</c> if [is part avalable]; otherwise, <c>false</c>.</value>
        bool IsPartAvalable => paintPanel.PartRefs.ToList().Count > 0;

        /// <summary>
        /// Gets selected WorkPiece.
        /// </summary>
        /// <value>The selected WorkPiece is <see cref="string"/> [selected work piece]</value>
        string selectedWorkpiece => String.Concat(ResManager.GetString("LBL_WORKPIECE"), " : ",
            ((ProjectObject)paintWorkPiece).Name);

        /// <summary>
        /// Initializes a new instance of the <see cref="UCCuttingPlane"/> class.
        /// </summary>
        public UCCuttingPlane()
        {
            InitializeComponent();
            Helper.SetSelectionMode(SelectionModes.Part);//Forcefully set blend to part mode
            InitializeEdit();
            ControlHeaderText = ResManager.GetString("MSG_CUTTINGPLANES_HEADERTEXT");
            ucPlanes1.Visible = true;
            if (CommonFunctions.ModeSelection != SelectionModes.Part)
            {
                ShowHideLabel(false, ResManager.GetString("MSG_ENABLE_SELECTIONLEVEL_PART"));
            }
        }

        /// <summary>
        /// <see cref="UCCuttingPlane"/> class.
        /// </summary>
        public UCCuttingPlane(NodePanel panel)
        {
            // This constructor only captures the node and its panel. Defaults, highlighting and
            // event subscriptions are set up later, when ActivateControl runs.
            InitializeComponent();
            selectedNode = panel;
            paintPanel = selectedNode?.Tag as PaintPanel;
            paintWorkPiece = ((ProjectObject)paintPanel)?.Parent as PaintWorkpiece;
        }

        /// <summary>
        /// Each call adds the handlers again, so every ActivateControl needs a matching
        /// DeactivateControl. Otherwise the handlers run once per extra subscription.
        /// </summary>
        void Subscribe()
        {
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
            paintWorkPiece.PanelModified += PaintPanel_PanelModified;
        }

        void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            // Geometry edits, or a change to the preview group itself, refresh the highlight and
            // buttons to match whether a preview still exists. The planes editor is reset once the
            // preview is gone.
            if (e.ChangeType == ProjectObjectChangeType.ModifyPartGeometry ||
                e.ChangeType == ProjectObjectChangeType.ModifyGraphicsGeometry ||
                (e.ChangedObject != null && e.ChangedObject.Name.Equals(meshModelClippingPlane)))
            {
                UpdateColor(IsmeshModel);
                UpdateButton(IsmeshModel);
                if (IsmeshModel == false)
                {
                    ucPlanes1.Reset();
                }
            }
            //Reset the planes after deleting all cutting planes.
            if (e.ChangeType == ProjectObjectChangeType.Remove)
            {
                // A removal matters only while the preview group exists. Once its last child plane
                // is deleted, the editor is reset and the empty group is removed, which returns
                // the button to Preview.
                if (IsmeshModel == false)
                {
                    return;
                }
                if (station.GraphicComponents.TryGetGraphicComponent(meshModelClippingPlane, out GraphicComponent updatedPanelComponent) &&
                    updatedPanelComponent is GraphicComponentGroup updatedPanelComponentGroup)
                {
                    ucPlanes1.InitUI(true);
                    if (updatedPanelComponentGroup.GraphicComponents.Count <= 0)
                    {
                        ucPlanes1.Reset();
                        ClearMeshModelClippingPlane();
                    }
                }
            }
        }

        void UnSubscribe()
        {
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
            paintWorkPiece.PanelModified -= PaintPanel_PanelModified;
        }

        /// <summary>
        /// This trigger when panel in left-tree is being modified
        /// </summary>
        void PaintPanel_PanelModified(ProjectObject projectObject)
        {
            // A workpiece rename refreshes the workpiece label, even when the change is not about
            // this panel.
            if (((ProjectObject)paintWorkPiece).UniqueId == projectObject.UniqueId)
            {
                lbWorkpiece.Text = selectedWorkpiece;
            }
            // Events for other panels stop here. For this panel, the name is refreshed and the
            // buttons follow whether it still has parts.
            if ((((ProjectObject)paintPanel).UniqueId != projectObject?.UniqueId))
            {
                return;
            }
            _lblPanelName.Text = ((ProjectObject)paintPanel).Name;
            UpdateButton(IsPartAvalable);
        }
        /// <summary>
        /// This method will update the 'Apply/Preview' buttons enability.
        /// </summary>
        /// <param name="enable">Enabled/Disabled the button</param>
        void UpdateButton(bool enable)
        {
            // Any nonzero count keeps Apply enabled whatever enable says. For example, counts
            // 0/1/0 with enable false leave Apply enabled but Clear disabled; counts 0/0/0 disable
            // both.
            btnApply.Enabled = _numUpDownX.Value > decimal.Zero || _numUpDownY.Value > decimal.Zero || _numUpDownZ.Value > decimal.Zero
                   ? true
                   : enable;
            _btnClear.Enabled = enable;
            btnApply.Text = IsmeshModel ? ResManager.GetString("BTN_APPLY") : ResManager.GetString("BTN_PREVIEW");
        }
        /// <summary>
        /// Activate Control
        /// </summary>
        public override void ActivateControl()
        {
            Helper.SetSelectionMode(SelectionModes.Part);//Forcefully set blend to part mode
            InitializeEdit();
            ControlHeaderText = ResManager.GetString("MSG_CUTTINGPLANES_HEADERTEXT");
            ucPlanes1.Visible = true;
            if (CommonFunctions.ModeSelection != SelectionModes.Part)
            {
                ShowHideLabel(false, ResManager.GetString("MSG_ENABLE_SELECTIONLEVEL_PART"));
            }
            // Highlights the node and subscribes after the defaults are set, so the value changes
            // made while resetting run before the event handlers are attached.
            selectedNode.HighlightNode(selectedNode.UID);
            Subscribe();
        }

        void ShowHideLabel(bool visible, string message)
        {
            UIEnvironment.HideNotificationArea();
            if (visible)
            {
                // The warning is placed in the first open document window whose runtime type name
                // is GraphicWindow, or with a null window if none matches. The notification area
                // is always hidden first, so a false call only hides it.
                var window = UIEnvironment.Windows.OfType<DocumentWindow>().FirstOrDefault(w => w.GetType().Name == "GraphicWindow");
                UIEnvironment.ShowNotificationArea(RibbonImages.Warning, message, null, "UCCuttingPlane", window);
            }
        }

        /// <summary>
        /// Reset fields and remove the messh model
        /// </summary>
        void InitializeEdit()
        {
            // The old preview is removed before the defaults are set. As a result, the
            // ValueChanged raised by setting the long-edge count finds no preview, and
            // ConfirmChanges does not prompt.
            ClearMeshModelClippingPlane();
            InitializeDefaults();
            ucPlanes1.Reset();
        }

        /// <summary>
        /// Initialize Default values to all components in Cutting plane.
        /// </summary>
        void InitializeDefaults()
        {
            // Starts with one plane along the long edge and none along the other two.
            _numUpDownX.Value = decimal.Zero;
            _numUpDownY.Value = decimal.One;
            _numUpDownZ.Value = decimal.Zero;
            _btnClear.Enabled = false;
            btnApply.Enabled = true;
            btnApply.Text = ResManager.GetString("BTN_PREVIEW");
            _btnClear.Text = ResManager.GetString("CustomizedPoints_ClearAllPoints");
            _btnClose.Text = ResManager.GetString("BTN_CLOSE");
            lbWorkpiece.Text = paintWorkPiece == null ? string.Empty : selectedWorkpiece;
            _lblPanelName.Text = selectedNode?.Text;
            _lblX.Text = $"{ResManager.GetString("LBL_SHORTEDGE")}(S)";
            _lblY.Text = $"{ResManager.GetString("LBL_LONGEDGE")}(L)";
            _lblZ.Text = $"{ResManager.GetString("LBL_MIDDLEEDGE")}(M)";
            lblEdgeDetails.Text = ResManager.GetString("LBL_EDGEDETAILS");
            _gbCuttingPlane.Text = ResManager.GetString("GBMSG_NUMBEROFCUTTINGPLANES");
            BackColor = UIHelper.GetBackGroundColor();
            UpdateColor(true);
            // Subscribed on every initialization and removed in ClearObjects, which keeps the two
            // calls paired.
            UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.PanelNameChanged += WorkpieceTree_PanelNameChanged;
        }

        void WorkpieceTree_PanelNameChanged(NodePanel sender, string panelName)
        {
            // A rename counts only for the selected node itself.
            if (sender?.Tag != null && sender.Tag.Equals(selectedNode.Tag))
            {
                _lblPanelName.Text = panelName;
            }
        }

        /// <summary>
        /// Deactivate Control and remove the mesh model.
        /// </summary>
        public override void DeactivateControl()
        {
            // If the user declines, ConfirmChanges has already discarded the preview, so only the
            // unsubscribe is left. Otherwise the remaining preview and highlight are cleared and
            // the workpiece tree is refreshed.
            if (ConfirmChanges())
            {
                UnSubscribe();
                return;
            }
            UnSubscribe();
            ClearObjects();
            UpdateColor(false);
            NodeWorkpieces.Instance.RefreshTreeNode();
        }

        /// <summary>
        /// Apply button click event.
        /// </summary>
        void btnApply_Click(object sender, EventArgs e)
        {
            //Check current model is preview or apply.
            if (IsmeshModel)
            {
                Apply();
            }
            else
            {
                Preview();
            }
        }

        /// <summary>
        /// Create preview for the cutting planes
        /// </summary>
        public async Task DoPreviewWork(IProgress<string> progressIndicator, CancellationTokenSource cts)
        {
            try
            {
                // Runs inside the progress dialog. Cancellation is checked before any work starts,
                // and the same token is passed to the plane creation.
                cts.Token.ThrowIfCancellationRequested();
                progressIndicator.Report(ResManager.GetString("ANALYZING"));
                // Reads the parts from the current selection, which is why Preview calls
                // ReSelectPanel before starting this work.
                IList<ProjectObject> partList = CommonFunctions.RetrievePartListFromSelection();
                ClippingNumber clippingNumber = PreviewCuttingPlanes();
                // Plane creation runs on a thread-pool task. It receives the counts as they stand
                // at this moment.
                Task task0 = Task.Factory.StartNew(() => PartProcess.CreateCuttingPlane(partList, clippingNumber, cts.Token));
                await Task.WhenAll(new[] { task0 });
            }
            catch (OperationCanceledException ex)
            {
                // A cancelled run removes any partial preview group and undoes the open preview
                // undo step.
                ClearMeshModelClippingPlane();
                PPUndo.UndoStepRollback();
                Helper.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
        }
        /// <summary>
        /// This method preview the cutting planes user selected.
        /// </summary>
        void Preview()
        {
            Cursor preCursor = Cursor.Current;
            try
            {
                // Everything the preview creates goes into one undo step named after the panel.
                // The catch blocks roll it back, and finally always closes it.
                PPUndo.UndoStepStart(ResManager.GetString("PREVIEW_CUTTINGPLANES") + "-" + selectedNode.Text, false);
                Cursor.Current = Cursors.WaitCursor;
                // The panel's parts must be selected before the work starts, because DoPreviewWork
                // reads its part list from the selection.
                ReSelectPanel();
                ProgressDialog.Instance.StartProgressBar(DoPreviewWork);
                //creating a graphics for boundingbox
                CommonFunctions.RetrieveGraphicComponentGroup(meshModel_BoundingBox);
                // A preview counts as successful only if the group exists and holds at least one
                // plane. Then Clear is enabled and the planes editor is initialized; the finally
                // block still runs after the return.
                if (station.GraphicComponents.Contains(meshModelClippingPlane))
                {
                    station.GraphicComponents.TryGetGraphicComponent(meshModelClippingPlane, out GraphicComponent graphicComponent);
                    if (graphicComponent != null)
                    {
                        if (graphicComponent is GraphicComponentGroup graphicComponentGroup && graphicComponentGroup.GraphicComponents.Count > 0)
                        {
                            UpdateButton(true);
                            ucPlanes1.InitUI(true);
                            return;
                        }
                        // The group exists but is empty, so there is nothing to clear.
                        _btnClear.Enabled = false;
                    }
                }
            }
            catch (RobotStudioLicenseException ex)
            { 
                PPUndo.UndoStepRollback(); 
                Helper.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
            catch (Exception error)
            {
                PPUndo.UndoStepRollback(); //Rollback when exception occured
                Helper.ErrorLog(error); 
            } 
            finally
            {
                // Runs on success, failure and early return alike: the cursor is restored, the
                // part selection is dropped and the undo step is closed.
                Cursor.Current = preCursor;
                Selection.SelectedObjects.Clear();
                PPUndo.UndoStepEnd();
            }
        }

        /// <summary>
        ///  It's select the panel again becuase mesh model is altered the panel selection.
        /// </summary>
        void ReSelectPanel()
        {
            Selection.SelectedObjects.Clear();
            if (selectedNode != null)
            {
                // The selection is rebuilt from every part referenced by the panel. Earlier
                // selected objects are cleared first, so only this panel's parts remain.
                foreach (Part part in paintPanel?.PartRefs)
                {
                    Selection.SelectedObjects.Add(part);
                }
            }
        }

        ClippingNumber PreviewCuttingPlanes()
        {
            // Each decimal count goes through its current-culture string to become an int, in
            // short, long, middle order. For example, spinner values 0, 1 and 2 give
            // ClippingNumber(0, 1, 2).
            return new ClippingNumber(int.Parse(_numUpDownX.Value.ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture),
                                      int.Parse(_numUpDownY.Value.ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture),
                                      int.Parse(_numUpDownZ.Value.ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Close Button Click
        /// </summary>
        void btnClose_Click(object sender, EventArgs e)
        {
            SendClosePressed();
        }

        /// <summary>
        /// This mehod apply the cutting planes to the panel.
        /// </summary>
        public override void Apply()
        {
            Cursor preCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ReSelectPanel();
                // Splits the panel while its parts are selected. After that, the preview and
                // highlight are cleared, and panel info is written as attributes.
                WorkPieceManager.Instance.SplitPanelByMechanism(selectedNode);
                ClearObjects();
                PanelXmlHelper.AddPanelInfoAsAttributes();
            }
            catch (Exception error)
            {
                Helper.OutputLog(LogMessageSeverity.Error, error.Message);
            }
            finally
            {
                Cursor.Current = preCursor;
                // The control closes after Apply whether the split succeeded or an error was
                // logged.
                SendClosePressed();
            }
        }

        void CuttingPlane_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Escape closes the control, as the Close button does.
                if (e.KeyChar == (char)Keys.Escape)
                {
                    SendClosePressed();
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Clear Button Click
        /// </summary>
        void _btnClear_Click(object sender, EventArgs e)
        {
            ClearObjects();
        }
        /// <summary>
        /// This method clear the preview.
        /// </summary>
        void ClearObjects()
        {
            try
            {
                ClearMeshModelClippingPlane();
                // The highlight is removed only when all counts are zero or the panel has no
                // parts. Otherwise the panel stays highlighted for the next preview.
                if ((_numUpDownX.Value <= decimal.Zero && _numUpDownY.Value <= decimal.Zero && _numUpDownZ.Value <= decimal.Zero) || !IsPartAvalable)
                {
                    UpdateColor(false);
                }
                UpdateButton(false);
                ucPlanes1.Reset();
                Selection.SelectedObjects.Clear();
                if (UIManager.Instance.paintPanelBrowser == null)
                {
                    return;
                }
                // Undoes the rename subscription added in InitializeDefaults. It is skipped when
                // no panel browser exists.
                UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.PanelNameChanged -= WorkpieceTree_PanelNameChanged;
            }
            catch (SystemException sEx)
            {
                Helper.ErrorLog(sEx);
            }
        }

        /// <summary>
        /// This method will remove the Preview Plate if the preview is exist.
        /// </summary>
        void ClearMeshModelClippingPlane()
        {
            if (IsmeshModel == false)
            {
                return;
            }
            // Only the preview group is removed; other station graphics are left as they are.
            station.GraphicComponents.TryGetGraphicComponent(meshModelClippingPlane, out GraphicComponent gComponent);
            if (gComponent != null)
            {
                station.GraphicComponents.Remove(gComponent);
            }
        }

        /// <summary>
        /// Value Changed Evenet
        /// </summary>
        void _numUpDownX_ValueChanged(object sender, EventArgs e)
        {
            // Changing any count while a preview exists first asks the user. Yes applies and
            // closes the control; No discards the preview and leaves the new value in place.
            if (ConfirmChanges())
            {
                return;
            }
            // An out-of-range value is logged and replaced by the spinner's Maximum, which the
            // designer sets to 5.
            if (sender is NumericUpDown numericUpDown && (numericUpDown.Value < numericUpDown.Minimum || numericUpDown.Value > numericUpDown.Maximum))
            {
                Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("MSG_BRUSH_INVALID_VALUES"));
                numericUpDown.Value = numericUpDown.Maximum;
            }
            //If no cutting planes than disable the Apply button.
            if ((_numUpDownX.Value <= decimal.Zero && _numUpDownY.Value <= decimal.Zero && _numUpDownZ.Value <= decimal.Zero) || !IsPartAvalable)
            {
                // With no planes requested or no parts to cut, Apply and Clear are disabled; any
                // nonzero count re-enables Apply through UpdateButton.
                UpdateButton(false);
                return;
            }
            UpdateButton(true);
        }

        /// <summary>
        /// True while the preview group is in the station. This is the only test the class uses to
        /// tell Preview mode from Apply mode.
        /// </summary>
        public bool IsmeshModel => station.GraphicComponents.Contains(meshModelClippingPlane);

        /// <summary>
        /// This method checks whether to apply changes or not.
        /// </summary>
        /// <returns>True - no need to apply changes. True is returned when users cancels the changes
        ///          False - need to apply changes. False is returned when users apply the changes or 
        ///                  when no need apply changes.</returns>
        bool ConfirmChanges()
        {
            // Prompts only when a preview exists and the panel has parts. It returns true only
            // when the user discards the preview, and false after Apply or when there is nothing
            // to confirm.
            if (IsmeshModel && IsPartAvalable)
            {
                if (UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_APPLY_CHANGES"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    Apply();
                }
                else
                {
                    ClearObjects();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Update selected panel color
        /// </summary>
        void UpdateColor(bool update)
        {
            if (selectedNode == null)
            {
                return;
            }
            // Highlight is switched on or off for each part the panel references. The notification
            // area is hidden afterwards.
            foreach (GraphicComponent part in paintPanel.PartRefs)
            {
                UIHelper.Highlight((IGfxObject)part, update);
            }
            ShowHideLabel(false, string.Empty);
        }
    }
}
