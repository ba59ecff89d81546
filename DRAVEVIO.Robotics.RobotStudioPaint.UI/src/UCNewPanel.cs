/*
 * Lets the user build a panel's part list by picking parts in the station's 3D view, then writes
 * that list back to the panel node inside one undo step. ActivateControl is the entry point: it
 * takes the active graphic picker, runs the new-panel or edit-panel setup, then hooks the
 * workpiece's PanelModified event, and DeactivateControl removes those hooks again. Selection
 * events, graphic picks and key presses from both the graphics window and the list box feed the
 * same handlers; Enter applies and Escape closes. For new panels, an optional envelope path fits a
 * minimum-volume box around the listed parts, hands it to PartProcess.DivideWorkpiece, then strips
 * station components whose names contain "Envelope_". The envelope counter, last envelope name and
 * created flag are static, so every instance shares them, and the counter is also kept in the
 * station attribute "TotalEnvelope".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;
using ErrorCodes = DRAVEVIO.Robotics.RobotStudioPaint.Process.ErrorCodes;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class UCNewPanel : UCBase
    {
        /// <summary>
        /// Numeric suffix for envelope part names. It starts at 1, is reloaded from the station
        /// attribute "TotalEnvelope" when a new-panel session starts and that attribute exists, and
        /// goes up by one after each envelope is added to its group; e.g. at 1 the part becomes
        /// "&lt;workpiece&gt;_Envelope_1" and 2 is stored.
        /// </summary>
        private static int countEnvelope = 1;
        /// <summary>
        /// Set once by the constructor; true selects the new-panel setup in ActivateControl and is
        /// the only case in which btnEnvelope_Click builds anything.
        /// </summary>
        private readonly bool isNewPanelOperation = false;
        /// <summary>
        /// Name of the station-level group that MinVolumeEnvelope passes to CreateEnvelope and that
        /// BreakWorkPieceEnvelope later looks up and removes from the station.
        /// </summary>
        private readonly string _envelopeString = "MeshModel_Envelope";
        /// <summary>
        /// Assigned in ActivateControl from the active graphic control; DeInitalize,
        /// GraphicPicker_GraphicPick and lbPatches_SelectedIndexChanged call it without a null
        /// check, so it must be set before they run.
        /// </summary>
        private GraphicPicker picker;
        /// <summary>
        /// The node given to the constructor; the edit path casts it to NodePanel, while the new
        /// path registers pick and selection handlers only when it is a NodeWorkpiece.
        /// </summary>
        private PanelBrowserNode _selectedNode;
        /// <summary>
        /// ClearUnusedEnvelopeParts removes from each group named in graphCompNameColl the
        /// components that are also in this list.
        /// </summary>
        private readonly List<GraphicComponent> graphComp = new List<GraphicComponent>();
        private readonly List<string> graphCompNameColl = new List<string>();
        /// <summary>
        /// Static name of the last envelope part added to a group; BreakWorkPieceEnvelope matches
        /// group members against it through ToString.
        /// </summary>
        private static string nameEnvelope;
        private readonly List<string> partComponents = new List<string>();
        /// <summary>
        /// Static flag set after a successful envelope in btnEnvelope_Click and reset by
        /// InitializeUI, Apply and Clear; while it is true the Create Envelope button stays
        /// disabled.
        /// </summary>
        private static bool isEnvelopeCreated;
        /// <summary>
        /// Taken once, when the control is built; GetGraphicComponentGroup instead reads
        /// Project.ActiveProject on every call.
        /// </summary>
        private readonly Station stn = Project.ActiveProject as Station;
        private NodePanel panelNode;
        /// <summary>
        /// Holds the part list last sent to the envelope build in btnEnvelope_Click.
        /// </summary>
        private IList<ProjectObject> partListRemove;
        /// <summary>
        /// paintPanel and paintWorkPiece are assigned in this class only by the edit path, from the
        /// panel node's Tag and the panel's Parent; UpdateButton, Subscribe and the PanelModified
        /// handler dereference both.
        /// </summary>
        private PaintPanel paintPanel;
        private PaintWorkpiece paintWorkPiece;

        /// <summary>
        /// Check if the panel contains any parts
        /// </summary>
        private bool IsPartAvalable
        {
            get
            {
                // Counts the panel's stored PartRefs, not the list box entries; Cast throws
                // InvalidCastException if any reference is not a GraphicComponent.
                return paintPanel.PartRefs.Cast<GraphicComponent>().ToList().Count > 0;
            }
        }

        /// <summary>
        /// InitializeUI
        /// </summary>
        internal void InitializeUI()
        {
            // Runs after the mode-specific setup in ActivateControl, so each activation hides the
            // envelope buttons again and resets the shared created flag; only the More toggle
            // shows those buttons.
            btnEnvelope.Visible = false;
            btnRemoveEnvelope.Visible = false;
            btnRemoveEnvelope.Enabled = false;
            isEnvelopeCreated = false;
            // Loads the resource texts, replacing the designer defaults on the header, label and
            // three buttons.
            UIEnvironment.ShowNotificationArea(null, ResManager.GetString("MSG_PANEL_NOTIFICATIONAREA"), null, string.Empty);
            ControlHeaderText = ResManager.GetString("RIBBON_SHOW_HIDE_PANELS");
            this.lSelectedComponents.Text = ResManager.GetString("LBL_SELECTEDCOMPONENTS");
            this.btnApply.Text = ResManager.GetString("BTN_APPLY");
            this.btnClose.Text = ResManager.GetString("BTN_CLOSE");
            this.btnClear.Text = ResManager.GetString("CustomizedPoints_ClearAllPoints");
        }

        /// <summary>
        /// UCNewPanel
        /// </summary>
        /// <param name="selectedNode"></param>
        /// <param name="val"></param>
        public UCNewPanel(NodePanel selectedNode, bool val)
            : base()
        {
            isNewPanelOperation = val;
            InitializeComponent();

            // Only stored here; no selection or pick handling starts until ActivateControl runs
            // one of the setup methods.
            _selectedNode = selectedNode;
        }

        /// <summary>
        /// setting for adding new panel
        /// </summary>
        internal void InitializeNewPanelSettings()
        {
            try
            {
                // Part selection mode comes first so that a click in the graphics selects a whole
                // part, which then reaches Selection_ObjectAdded.
                SetSelectionLevelToPart();

                // The selection is cleared before the handler is attached, so parts that were
                // already selected do not land in the list.
                Selection.SelectedObjects.Clear();

                // Pick, selection and key hooks are added only for a workpiece node; with any
                // other node type nothing is registered on this path.
                if (_selectedNode is NodeWorkpiece)
                {
                    GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                    lbPatches.Items.Clear();
                    lbPatches.Refresh();

                    InitializeSelectionEvent();
                    UpdateButton(false);
                    // Routes key presses in the 3D view to NewPanel_KeyPress so Enter and Escape
                    // work while the graphics have focus; DeInitalize removes it.
                    GraphicControl.ActiveGraphicControl.KeyPress += ActiveGraphicControl_KeyPress;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// setting for editing panel
        /// </summary>
        internal void InitializeEditPanelSettings()
        {
            try
            {
                // Handlers are attached before the node casts below; if a later line throws, the
                // catch only logs and these subscriptions stay until DeInitalize.
                InitializeSelectionEvent();
                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                GraphicControl.ActiveGraphicControl.KeyPress += ActiveGraphicControl_KeyPress;

                SetSelectionLevelToPart();
                // The casts use as and ?., so a node that is not a panel gives null here and the
                // PartRefs loop then throws into the catch.
                panelNode = _selectedNode as NodePanel;
                paintPanel = panelNode?.Tag as PaintPanel;
                paintWorkPiece = paintPanel?.Parent as PaintWorkpiece;

                lbPatches.Items.Clear();
                lbPatches.Refresh();

                // Seeds the list from the panel's saved parts, so the list shows the stored state
                // before the user edits it; each reference is cast to Part.
                foreach (Part part in paintPanel.PartRefs)
                {
                    lbPatches.Items.CustomAdd(part);
                }

                lPanelName.Text = panelNode.Text;
                lWorkpiece.Text = ResManager.GetString("LBL_WORKPIECE") + " : " + panelNode.Parent.Text;
                BackColor = UIHelper.GetBackGroundColor();
                UpdateColor();
                // UcDataChanged is cleared and the same false is passed on, so Apply starts
                // disabled until the list changes.
                UpdateButton(UcDataChanged = false);

                // Keeps the title in step with renames in the panel tree; DeactivateControl
                // unhooks this handler.
                UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.PanelNameChanged += WorkpieceTree_PanelNameChanged;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void Subscribe()
        {
            // Called last in ActivateControl and dereferences paintWorkPiece.
            paintWorkPiece.PanelModified += PaintPanel_PanelModified;
        }

        /// <summary>
        /// One event covers both objects: a change to the owning workpiece refreshes its label, and
        /// only a change to this panel goes on to refresh the title and enable Apply when the
        /// panel's stored PartRefs are not empty.
        /// </summary>
        private void PaintPanel_PanelModified(ProjectObject projectObject)
        {
            if (paintWorkPiece.UniqueId == projectObject.UniqueId)
            {
                lWorkpiece.Text = ResManager.GetString("LBL_WORKPIECE") + " : " + paintWorkPiece.Name;
            }

            if (paintPanel.UniqueId != projectObject?.UniqueId)
            {
                return;
            }

            lPanelName.Text = paintPanel.Name;
            UpdateButton(IsPartAvalable);
        }

        /// <summary>
        /// First checks that the panel is still among the workpiece's PanelRefs, matching either
        /// its current UniqueId or an OldId. If it is gone, Apply and Clear are disabled and
        /// MSG_PANEL_REMOVED is logged with the panel name; otherwise Apply follows enable and
        /// Clear is enabled whenever the list holds an item. Example: two listed parts with enable
        /// false give Apply off and Clear on.
        /// </summary>
        private void UpdateButton(bool enable)
        {
            if (paintWorkPiece.PanelRefs
                .FirstOrDefault(x => x.UniqueId == paintPanel.UniqueId || x.OldId == paintPanel.UniqueId) == null)
            {
                btnApply.Enabled = false;
                btnClear.Enabled = false;
                Helper.OutputLog(LogMessageSeverity.Information, String.Format(ResManager.GetString("MSG_PANEL_REMOVED"), paintPanel.Name));
            }
            else
            {
                btnApply.Enabled = enable;
                btnClear.Enabled = lbPatches.Items.Count > 0;
            }
        }

        private void UnSubscribe()
        {
            // Mirror of Subscribe; called from DeactivateControl.
            paintWorkPiece.PanelModified -= PaintPanel_PanelModified;
        }

        /// <summary>
        /// Renames are shown only when the renamed node is the edited panel.
        /// </summary>
        private void WorkpieceTree_PanelNameChanged(NodePanel sender, string panelName)
        {
            // Matches on Tag equality, so any node that wraps the same panel object counts, not
            // only panelNode itself.
            if (sender != null && sender.Tag != null && sender.Tag.Equals(panelNode.Tag))
            {
                lPanelName.Text = panelName;
            }
        }

        /// <summary>
        /// UpdateColor
        /// </summary>
        private void UpdateColor()
        {
            if (paintPanel == null)
            {
                return;
            }

            // Each stored part is highlighted; the foreach casts every PartRefs entry to
            // GraphicComponent.
            foreach (GraphicComponent gObj in paintPanel.PartRefs)
            {
                UIHelper.Highlight(gObj, true);
            }
        }

        /// <summary>
        /// SetSelectionLevelToPart
        /// </summary>
        private static void SetSelectionLevelToPart()
        {
            // A failure to set the picker modes is only logged, so callers carry on.
            try
            {
                GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Part;
                GraphicControl.ActiveGraphicControl.Picker.SnapMode = 0;
                GraphicControl.ActiveGraphicControl.Picker.FreehandMode = 0;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void ActiveGraphicControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Forwards 3D-view key presses to the list box's handler so Enter and Escape act the
            // same everywhere.
            NewPanel_KeyPress(sender, e);
        }

        private static MeshPart GetMesh(Part part)
        {
            // Falls back from Rendering to Standard to Collision detail, returning null only when
            // all three are missing.
            MeshPart mshPart = part.Mesh[DetailLevels.Rendering];
            if (mshPart == null)
            {
                mshPart = part.Mesh[DetailLevels.Standard];
            }

            if (mshPart == null)
            {
                mshPart = part.Mesh[DetailLevels.Collision];
            }

            return mshPart;
        }

        private void BuildPartBody(Part part)
        {
            try
            {
                // Parts with more than one body are left as they are.
                if (part.Bodies.Count > 1)
                {
                    return;
                }

                MeshPart mesh = GetMesh(part);
                // A single existing body is removed so that it can be replaced by one
                // surface-polygon body per mesh triangle.
                if (part.Bodies.Count == 1)
                {
                    part.Bodies.Remove(part.Bodies[0]);
                }

                foreach (MeshBody mb in mesh.Bodies)
                {
                    foreach (MeshFace mf in mb.Faces)
                    {
                        // TriangleIndices holds three vertex indices per triangle, so it is read
                        // in steps of 3; e.g. 12 indices give 4 triangles and at most 4 new
                        // bodies.
                        for (int i = 0; i < mf.TriangleIndices.Count; i += 3)
                        {
                            var vec = new Vector3[3];
                            vec[0] = mf.Vertices[mf.TriangleIndices[i]];
                            vec[1] = mf.Vertices[mf.TriangleIndices[i + 1]];
                            vec[2] = mf.Vertices[mf.TriangleIndices[i + 2]];
                            try
                            {
                                Body body = Body.CreateSurfacePolygon(vec);
                                part.Bodies.Add(body);
                            }
                            catch (Exception)
                            {
                                //nop
                            }
                        }
                    }
                }

                // The mesh is rebuilt once after all the bodies are added; other exceptions in
                // this method are only logged.
                mesh.Mesh?.Rebuild();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// bCreatePanel_Click
        /// </summary>
        private void bCreatePanel_Click(object sender, EventArgs e)
        {
            // Both the Apply button and the Enter key reach Apply through this handler.
            Apply();
        }

        /// <summary>
        /// Apply
        /// </summary>
        public override void Apply()
        {
            try
            {
                // The edit runs inside one undo step; the finally block always ends it, restores
                // the cursor, hides the notification area and clears the selection, even after an
                // exception.
                PPUndo.UndoStepStart("Create Panel", false);
                Cursor = Cursors.WaitCursor;

                // Without a panel node nothing is written and only the envelope flag is reset.
                if (panelNode != null)
                {
                    // Every list entry is cast to GraphicComponent; a different item type throws
                    // into the catch.
                    List<GraphicComponent> components = lbPatches.Items.Cast<GraphicComponent>().ToList();

                    // Keeps the node's current text as the panel name.
                    panelNode.Edit(components, panelNode.Text);
                    PanelXmlHelper.AddPanelInfoAsAttributes();
                    // An empty list is still saved, with only a warning logged.
                    if (lbPatches.Items.Count == 0)
                    {
                        Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PANELCONTAINSNOPART"));
                    }
                    // Clearing the flag first means a later DeactivateControl does not call
                    // SendClosePressed a second time.
                    UcDataChanged = false;

                    SendClosePressed();
                    Dispose(true);
                }
                isEnvelopeCreated = false;
                return;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                PPUndo.UndoStepEnd();
                UIEnvironment.HideNotificationArea();
                Selection.SelectedObjects.Clear();
            }
        }

        /// <summary>
        /// Selection_ObjectAdded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Selection_ObjectAdded(object sender, SelectionEventArgs e)
        {
            try
            {
                // Non-GraphicComponent selections are ignored, but the Create Envelope button is
                // still re-evaluated for them.
                if (e.SelectionObject is GraphicComponent)
                {
                    PatchSelection(e.SelectionObject as GraphicComponent);
                }

                // Enabled only while the list has at least one part and no envelope has been made
                // yet.
                btnEnvelope.Enabled = lbPatches.Items.Count > 0 && !isEnvelopeCreated;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// PatchSelection
        /// </summary>
        /// <param name="graphicSelectedObject"></param>
        private void PatchSelection(GraphicComponent graphicSelectedObject)
        {
            try
            {
                if (graphicSelectedObject != null)
                {
                    // Returns silently when the panel's parent is not a workpiece node or the UID
                    // lookup yields nothing.
                    NodeWorkpiece nodeWorkpiece = panelNode.Parent as NodeWorkpiece;
                    if (nodeWorkpiece == null)
                    {
                        return;
                    }

                    IEnumerable<ProjectObject> pathObjects = StationHelper.GetObjectFromUniqueId(nodeWorkpiece.UID);
                    if (pathObjects == null)
                    {
                        return;
                    }

                    // If the first match is not a GraphicComponent, workpiece is null and no part
                    // passes the membership check.
                    GraphicComponent workpiece = pathObjects.FirstOrDefault() as GraphicComponent;

                    //To not add same object twice
                    if (!lbPatches.Items.Contains(graphicSelectedObject))
                    {
                        AddSelectedGraphicComponent(graphicSelectedObject, workpiece);
                    }
                    else //remove if object has been already added (toggle)
                    {
                        // Picking a listed part again removes it from both the list and the
                        // selection, marks the data changed and enables Apply.
                        lbPatches.Items.CustomRemove(graphicSelectedObject);
                        Selection.SelectedObjects.Remove(graphicSelectedObject);
                        UcDataChanged = true;
                        UpdateButton(UcDataChanged);
                    }                    
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        internal void DeInitalize()
        {
            try
            {
                // Removes the graphics key hook only if a graphic control is still active.
                if (GraphicControl.ActiveGraphicControl != null)
                {
                    GraphicControl.ActiveGraphicControl.KeyPress -= ActiveGraphicControl_KeyPress;
                }

                DeinitializeSelectionEvent();
                GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;

                // Restores selection highlighting that ActivateControl turned off; every exception
                // in this method is swallowed, so a failure here skips the envelope cleanup below.
                picker.EnableSelectionHighlight(true);
                if (stn != null)
                {
                    // ToArray takes a snapshot so that removing components does not change the
                    // collection being enumerated.
                    foreach (GraphicComponent gObject in stn.GraphicComponents.ToArray())
                    {
                        if (gObject.Name.Contains("Envelope_"))
                        {
                            stn.GraphicComponents.Remove(gObject);
                        }
                    }
                }
            }
            catch { }
        }

        public override void ActivateControl()
        {
            // The picker is stored before setup because the setup and later handlers use it;
            // highlighting stays off while the control is active.
            picker = GraphicControl.ActiveGraphicControl.Picker;
            picker.EnableSelectionHighlight(false);
            if (isNewPanelOperation)
            {
                InitializeNewPanelSettings();
                btnMoreLess.Visible = true;

                // Overwrites the shared counter with the saved value so numbering continues; e.g.
                // a stored 3 makes the next envelope "_Envelope_3".
                if (stn.Attributes.ContainsAttributeKey("TotalEnvelope"))
                {
                    stn.Attributes.TryGetValue("TotalEnvelope", out countEnvelope);
                }
            }
            else
            {
                InitializeEditPanelSettings();
                btnMoreLess.Visible = false;
            }
            // InitializeUI runs after setup and Subscribe runs last; Subscribe needs
            // paintWorkPiece, which in this class only the edit path assigns.
            InitializeUI();
            Subscribe();
        }

        public override void DeactivateControl()
        {
            try
            {
                // Unsaved changes make the control send a close request before it tears down.
                if (UcDataChanged)
                {
                    SendClosePressed();
                }

                // Exceptions in the teardown are swallowed, so a failure partway through leaves
                // the later steps, such as the rename and PanelModified unhooks, undone.
                DeInitalize();
                lbPatches.Items.CustomClear();
                Selection.SelectedObjects.Clear();
                UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.PanelNameChanged -= WorkpieceTree_PanelNameChanged;

                panelNode.HighlightNode(string.Empty);
                UIEnvironment.HideNotificationArea();
                UnSubscribe();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// DeinitalizeSelectionEvent
        /// </summary>
        internal void DeinitializeSelectionEvent()
        {
            // Each InitializeSelectionEvent adds another delegate; the list-box and Clear handlers
            // call this first so the handler stays registered once.
            Selection.SelectedObjects.ObjectAdded -= Selection_ObjectAdded;
        }

        /// <summary>
        /// Initalize UI Event Handlers.
        /// </summary>
        public void InitializeSelectionEvent()
        {
            Selection.SelectedObjects.ObjectAdded += Selection_ObjectAdded;
        }

        /// <summary>
        /// NewPanel_KeyPress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewPanel_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter applies through the same path as the Apply button, Escape closes without
                // applying, and any other key is ignored.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    bCreatePanel_Click(sender, e);
                }
                else if (e.KeyChar == (char)Keys.Escape)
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
        /// GraphicPicker_GraphicPick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            // After every pick, part selection mode and disabled highlighting are reapplied and
            // the notification hint is hidden.
            SetSelectionLevelToPart();
            picker.EnableSelectionHighlight(false);
            UIEnvironment.HideNotificationArea();
        }

        /// <summary>
        /// AddSelectedGraphicComponent
        /// </summary>
        /// <param name="graphicSelectedObject"></param>
        private void AddSelectedGraphicComponent(GraphicComponent graphicSelectedObject, GraphicComponent workpiece)
        {
            try
            {
                // Components without a parent are ignored.
                if (graphicSelectedObject.Parent != null)
                {
                    if (CheckIfBelongsToTheWorkpiece(graphicSelectedObject, workpiece))
                    {
                        // The assignment sets UcDataChanged to true and passes that same true on,
                        // enabling Apply.
                        lbPatches.Items.CustomAdd(graphicSelectedObject);
                        UpdateButton(UcDataChanged = true);
                    }
                    else if (Selection.SelectedObjects.Contains(graphicSelectedObject))
                    {
                        Helper.OutputLog(LogMessageSeverity.Warning, String.Format(ResManager.GetString("MSG_PART_BELONGS_TO_WORKPIECE"), graphicSelectedObject.Name, workpiece?.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private bool CheckIfBelongsToTheWorkpiece(GraphicComponent graphicSelectedObject, GraphicComponent workpiece)
        {
            // Walks up the parent chain recursively: it returns true when the component or its
            // direct parent equals the workpiece, otherwise it recurses on the parent. It returns
            // false at a component with no parent or a parent that is not a GraphicComponent.
            // Example: part P under group G under workpiece W, G is not W so recurse on G, whose
            // parent is W, so true. The inner loop makes at most one pass since both branches
            // return.
            while (graphicSelectedObject != null)
            {
                while (graphicSelectedObject.Parent != null)
                {
                    ProjectObject parent = graphicSelectedObject.Parent;
                    if (graphicSelectedObject.Equals(workpiece) || parent.Equals(workpiece))
                    {
                        return true;
                    }

                    return CheckIfBelongsToTheWorkpiece(parent as GraphicComponent, workpiece);
                }

                return false;
            }

            return false;
        }

        private void lbPatches_EnabledChanged(object sender, EventArgs e)
        {
            // A disabled list gets the ControlLight background, an enabled one the Window colour.
            lbPatches.BackColor = lbPatches.Enabled ? System.Drawing.SystemColors.Window : System.Drawing.SystemColors.ControlLight;
        }

        private void lbPatches_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ListBox box = sender as ListBox;
                // Mirrors the list's selection into the station selection; the ObjectAdded handler
                // is detached first so these Adds do not come back to PatchSelection and toggle
                // the parts out of the list.
                DeinitializeSelectionEvent();
                Selection.SelectedObjects.Clear();
                // Highlighting is turned on so the items chosen in the list show in the 3D view.
                picker.EnableSelectionHighlight(true);

                if (box != null)
                {
                    foreach (object item in box.SelectedItems)
                    {
                        Selection.SelectedObjects.Add(item);
                    }
                }
            }
            finally
            {
                // The handler is reattached in finally so selection tracking resumes even if an
                // Add throws.
                InitializeSelectionEvent();
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the selected items first, since removing entries changes SelectedItems
                // while it is being enumerated.
                List<GraphicComponent> lstGraphicComponent = lbPatches.SelectedItems.OfType<GraphicComponent>().ToList();
                foreach (var gObj in lstGraphicComponent)
                {
                    lbPatches.Items.CustomRemove(gObj);
                }
                // Passes true, so Apply is enabled after a delete even if the list is now empty;
                // UcDataChanged is not changed here.
                UpdateButton(true);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void ClearUnusedEnvelopeParts()
        {
            try
            {
                if (graphCompNameColl != null && graphCompNameColl.Count > 0)
                {
                    foreach (var name in graphCompNameColl)
                    {
                        // The lookup passes false for removeAll but creates an empty group if none
                        // of that name exists; components found in graphComp are removed from it,
                        // and errors are swallowed.
                        GraphicComponentGroup gCG = GetGraphicComponentGroup(name, false);
                        if (gCG != null)
                        {
                            foreach (var grapcomp in gCG.GraphicComponents.ToArray())
                            {
                                if (graphComp.Contains(grapcomp))
                                {
                                    gCG.GraphicComponents.Remove(grapcomp);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Selection tracking is off while clearing and is turned back on in finally, even
                // after a failure.
                DeinitializeSelectionEvent();
                lbPatches.Items.CustomClear();
                ClearUnusedEnvelopeParts();
                // Marks the data changed, so Apply stays available to save an empty panel, while
                // Clear disables itself because the list is now empty.
                UpdateButton(UcDataChanged = true);
                btnEnvelope.Enabled = false;
                btnRemoveEnvelope.Enabled = false;
                // Both envelope buttons are disabled and the shared flag is reset, so a new
                // envelope needs fresh parts and More.
                isEnvelopeCreated = false;

                if (stn != null)
                {
                    foreach (GraphicComponent gObject in stn.GraphicComponents.ToArray())
                    {
                        // Only top-level station components whose names contain "Envelope_" are
                        // removed here.
                        if (gObject.Name.Contains("Envelope_"))
                        {
                            stn.GraphicComponents.Remove(gObject);
                        }
                    }
                }
                Selection.SelectedObjects.Clear();
            }
            catch
            {
                // Any failure is reported only as a generic warning, without the exception
                // details.
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_ERRORIN_REMOVING_PARTS"));
            }
            finally
            {
                InitializeSelectionEvent();
                UIEnvironment.HideNotificationArea();
            }
        }

        private void lbPatches_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Only right-clicks are handled.
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }

                int index = lbPatches.IndexFromPoint(e.Location);
                // Right-clicking an entry selects it and shows the delete menu at the cursor;
                // right-clicking empty space closes and detaches the menu, so no menu appears
                // there.
                if (index != ListBox.NoMatches)
                {
                    lbPatches.SelectedIndex = index;
                    lbPatches.ContextMenuStrip = _cxtMenuControl;
                    lbPatches.ContextMenuStrip.Show(this.lbPatches, e.X, e.Y);
                }
                else if (lbPatches.ContextMenuStrip != null)
                {
                    lbPatches.ContextMenuStrip.Close();
                    lbPatches.ContextMenuStrip = null;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        private void btnLessMore_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows both envelope buttons and switches the label to BTN_LESS when the label
                // equals the BTN_MORE text; any other label hides them and sets BTN_MORE.
                if (btnMoreLess.Text == ResManager.GetString("BTN_MORE"))
                {
                    btnEnvelope.Visible = true;
                    btnRemoveEnvelope.Visible = true;
                    btnMoreLess.Text = ResManager.GetString("BTN_LESS");
                }
                else
                {
                    btnEnvelope.Visible = false;
                    btnRemoveEnvelope.Visible = false;
                    btnMoreLess.Text = ResManager.GetString("BTN_MORE");
                }
                btnEnvelope.Enabled = lbPatches.Items.Count > 0 && !isEnvelopeCreated;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void btnEnvelope_Click(object sender, EventArgs e)
        {
            string operation = "Envelope";
            try
            {
                PPUndo.UndoStepStart(operation, false);
                // Acts only for new-panel operations; the undo step around it turns box creation
                // and workpiece splitting into one undo entry.
                if (isNewPanelOperation)
                {
                    IList<ProjectObject> listPart = new List<ProjectObject>();
                    foreach (var item in lbPatches.Items)
                    {
                        // Entries that are not ProjectObject become null in the list through the
                        // as cast.
                        listPart.Add(item as ProjectObject);
                    }

                    // On success the workpiece is split along the envelope and Create Envelope is
                    // locked; on failure the shared flag keeps its earlier value.
                    if (MinVolumeEnvelope(listPart))
                    {
                        BreakWorkPieceEnvelope();
                        this.btnEnvelope.Enabled = false;
                        isEnvelopeCreated = true;
                    }
                    partListRemove = listPart;
                    // Remove Envelope is enabled only when an envelope exists.
                    btnRemoveEnvelope.Enabled = isEnvelopeCreated;
                }
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }

        public bool MinVolumeEnvelope(IList<ProjectObject> partList)
        {
            var trans = new Vector3();
            var ori = new Vector3();
            var minCorner = new Vector3();
            var maxCorner = new Vector3();
            try
            {
                // Builds a mesh model from the parts and fits a minimum-volume box to its
                // world-space vertices; a null mesh list or any exception, which is swallowed,
                // returns false.
                var mesh =
                    new PaintMeshModel2(partList,
                                       CancellationToken.None);
                if (mesh.MeshModelList == null)
                {
                    return false;
                }

                BoundingBox.CalculateMinVolumeBoundingBox(mesh.GetVerticesInWorld(), out trans, out ori, out minCorner,
                                                                        out maxCorner, CancellationToken.None);
                return CreateEnvelope(trans, ori, minCorner, maxCorner, _envelopeString);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Creates a translucent box part around the given corners and adds it to the named group.
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="ori"></param>
        /// <param name="minCorner"></param>
        /// <param name="maxCorner"></param>
        /// <param name="groupName"></param>
        public bool CreateEnvelope(Vector3 trans, Vector3 ori, Vector3 minCorner, Vector3 maxCorner, string groupName)
        {
            bool status = false;
            try
            {
                // Edge lengths of the box in its own frame; a zero on any axis, e.g. min (0,0,0)
                // and max (2,1,0) giving z 0, logs MSG_ENVELOPE_NOT_CREATED and creates nothing.
                var distance = maxCorner - minCorner;
                if (!distance.AlmostEquals(new Vector3(0, 0, 0)) && distance.x != 0 && distance.y != 0 &&
                    distance.z != 0)
                {
                    Body solidBox;
                    // minCorner is moved into world space through the (trans, ori) frame and the
                    // box keeps that orientation, with its size equal to distance.
                    var basePlacement = new Matrix4(trans, ori);
                    solidBox = Body.CreateSolidBox(
                        new Matrix4(basePlacement.MultiplyPoint(minCorner), ori), distance);
                    var part = new Part();
                    NodeWorkpiece nw = panelNode.Parent as NodeWorkpiece;
                    // The name combines the workpiece node text, "_Envelope_" and the shared
                    // counter; this name is also what BreakWorkPieceEnvelope and the "Envelope_"
                    // cleanups match.
                    part.Name =
                         nw.Text + "_Envelope_" + countEnvelope.ToString();
                    part.Bodies.Add(solidBox);
                    // Green at 0.4 opacity, so the envelope is translucent over the parts.
                    part.Color = System.Drawing.Color.Green;
                    part.Opacity = 0.4;                   

                    if (!String.IsNullOrEmpty(groupName))
                    {
                        var group = GetGraphicComponentGroup(groupName, false);
                        if (group != null)
                        {
                            group.GraphicComponents.Add(part);
                            group.Visible = true;
                            // The counter and last name are updated only when the part really
                            // joins a group.
                            countEnvelope = countEnvelope + 1;
                            nameEnvelope = part.Name;
                            try
                            {
                                // The attribute is removed and added again so the stored value
                                // always equals the new counter; failures are swallowed.
                                if (stn.Attributes.ContainsAttributeKey("TotalEnvelope"))
                                    stn.Attributes.Remove("TotalEnvelope");

                                stn.Attributes.Add("TotalEnvelope", countEnvelope);

                            }
                            catch { }
                        }
                        // status becomes true whenever a group name is given, even when the group
                        // lookup returned null.
                        status = true;
                    }
                }
                else
                {
                    Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_ENVELOPE_NOT_CREATED"));
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return status;
            }
            return status;
        }

        private void BreakWorkPieceEnvelope()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var tolerance = 0.001;
                List<GraphicComponent> lstGraphicComp = new List<GraphicComponent>();
                if (!String.IsNullOrEmpty(_envelopeString))
                {
                    // Finds the envelope part by the last stored name, then removes the whole
                    // group from the station before dividing.
                    GraphicComponentGroup grp = GetGraphicComponentGroup(_envelopeString, false);
                    if (grp != null)
                    {
                        foreach (GraphicComponent item in grp.GraphicComponents.ToArray())
                        {
                            if (!String.IsNullOrEmpty(nameEnvelope))
                            {
                                if (item.ToString() == nameEnvelope)
                                    lstGraphicComp.Add(item);
                            }
                        }
                    }

                    if (grp != null)
                        stn.GraphicComponents.Remove(grp);
                }

                if (lstGraphicComp.Count > 0)
                {
                    List<int> workaroundBugInGfx;
                    // Divides the workpiece by the envelope with a 0.001 tolerance; if no result
                    // reports PassedSpaceLimit the method returns here, leaving other "Envelope_"
                    // components in place.
                    var dpr = PartProcess.DivideWorkpiece(lstGraphicComp, tolerance, false, CancellationToken.None, out workaroundBugInGfx);

                    if (!dpr.Exists(item => item.ErrorCode == ErrorCodes.PassedSpaceLimit))
                    {
                        return;
                    }
                }
                // Otherwise, or when no envelope part was found, every top-level component whose
                // name contains "Envelope_" is removed; errors are logged with their message only.
                if (stn != null)
                {
                    foreach (GraphicComponent gObject in stn.GraphicComponents.ToArray())
                    {
                        if (gObject.Name.Contains("Envelope_"))
                        {
                            stn.GraphicComponents.Remove(gObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
        }

        private GraphicComponent TranformMatrix(GraphicComponentGroup groupGraphicComp, GraphicComponent compoGraph)
        {
            try
            {
                var invertWorldGroup = new Matrix4();
                // The world pose is read before the component leaves its group, because removing
                // it can change its global matrix.
                var componentWorldPose = compoGraph.Transform.GlobalMatrix;

                if (compoGraph.Parent is GraphicComponentGroup)
                {
                    (compoGraph.Parent as GraphicComponentGroup).GraphicComponents.Remove(compoGraph);
                }

                if (groupGraphicComp != null)
                {
                    invertWorldGroup = groupGraphicComp.Transform.GlobalMatrix;
                }

                // Local pose = inverse(group world) × component world, so the component keeps its
                // world placement once it is put under groupGraphicComp; the caller adds it there.
                invertWorldGroup.InvertRigid();
                compoGraph.Transform.Matrix = invertWorldGroup * componentWorldPose;
            }
            catch
            {
                Helper.OutputLog(LogMessageSeverity.Warning, "TranformMatrix");
            }
            return compoGraph;
        }

        public GraphicComponentGroup GetGraphicComponentGroup(string name, bool removeAll)
        {
            GraphicComponentGroup graphicComponentGroup = null;
            try
            {
                var currentStn = Project.ActiveProject as Station;
                if (currentStn == null)
                {
                    return graphicComponentGroup;
                }

                // When no top-level component has this name, a new empty group is created, added
                // and returned.
                if (!currentStn.GraphicComponents.Contains(name))
                {
                    graphicComponentGroup = new GraphicComponentGroup { Name = name };
                    currentStn.GraphicComponents.Add(graphicComponentGroup);
                }
                else
                {
                    foreach (var item in currentStn.GraphicComponents)
                    {
                        // Only entries of exactly GraphicComponentGroup are matched, so subclasses
                        // are skipped; a name held by a non-group component gives null without
                        // creating anything.
                        if (item.GetType() == typeof(GraphicComponentGroup))
                        {
                            graphicComponentGroup = (GraphicComponentGroup)item;
                            if (graphicComponentGroup.Name == name)
                            {
                                // removeAll empties the found group while keeping the group
                                // itself.
                                if (removeAll)
                                {
                                    foreach (GraphicComponent graphicComponent in graphicComponentGroup.GraphicComponents.ToArray())
                                    {
                                        graphicComponentGroup.GraphicComponents.Remove(graphicComponent);
                                    }
                                }

                                break;
                            }

                            // Reset so a group with another name is not returned when the loop
                            // ends without a match.
                            graphicComponentGroup = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box, and whatever was assigned before the failure
                // is returned.
                MessageBox.Show(ex.Message, "RsGetGraphicComponentGroup");
            }
            return graphicComponentGroup;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            int PatchCount = lbPatches.Items.Count;
            // When neither the stored panel nor the list holds a part, the unsaved flag is cleared
            // so the close does not count as a pending change.
            if (!IsPartAvalable && PatchCount <= 0)
            {
                UcDataChanged = false;
            }
            SendClosePressed();
            UIEnvironment.HideNotificationArea();
            Selection.SelectedObjects.Clear();
        }

        private void btnRemoveEnvelope_Click(object sender, EventArgs e)
        {
            // Removes the tracked envelope parts and lets Create Envelope be used again while the
            // list has parts; isEnvelopeCreated is not reset here.
            ClearUnusedEnvelopeParts();
            btnRemoveEnvelope.Enabled = false;
            btnEnvelope.Enabled = lbPatches.Items.Count > 0;
        }
    }
}
