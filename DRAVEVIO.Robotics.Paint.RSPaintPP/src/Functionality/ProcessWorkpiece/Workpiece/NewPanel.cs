/*
 * Drives a side panel that builds a new paint panel from parts picked in the 3D view, or edits an
 * existing one. The constructor picks new or edit mode, fills the workpiece combo box and
 * subscribes to RobotStudio selection, pick and key events; from then on Selection_ObjectAdded
 * toggles each picked part in lbPatches, and bCreatePanel_Click turns the list into a NodePanel
 * inside one undo step. In new mode the envelope buttons run MinVolumeEnvelope, CreateEnvelope and
 * BreakWorkPieceEnvelope, which box the listed parts, divide the box and move the pieces into the
 * workpiece's graphic group, tracking them in graphComp and graphCompNameColl so
 * ClearUnusedEnvelopeParts can strip them again. Static fields carry the envelope counter and
 * names across instances, and DeInitalizes, run from Dispose, unhooks the events and removes
 * leftover envelope parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Math;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece
{
    public partial class NewPanel : DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl.SettingEditor
    {
        #region Data Members

        /// <summary>
        /// Node the panel is built under: in new mode a NodeWorkpiece (replaced by
        /// SelectWorkpieceNode whenever the combo box changes), in edit mode the NodePanel being
        /// edited; Title reads its Text in edit mode.
        /// </summary>
        DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel _selectedNode;
        /// <summary>
        /// Read once when the control is built; it is null if the active project is not a Station,
        /// and the envelope code checks for that before walking station components.
        /// </summary>
        Station stn = Project.ActiveProject as Station;
        /// <summary>
        /// Static suffix for envelope part names, shared by every instance; seeded from the
        /// station's TotalEnvelope attribute in new mode and raised after each envelope is added,
        /// so names run Workpiece_Envelope_1, Workpiece_Envelope_2 and so on.
        /// </summary>
        static int _countEnvelope=1;
        /// <summary>
        /// Static name of the last envelope part CreateEnvelope added; bCreatePanel_Click and
        /// BreakWorkPieceEnvelope find envelope parts by matching their text against it, and
        /// nothing in this class resets it, so it carries over into later instances.
        /// </summary>
        static string _nameEnvelope= null ;
        /// <summary>
        /// Name of the station-level group that receives the raw envelope box;
        /// BreakWorkPieceEnvelope reads the box back from it and then removes the whole group from
        /// the station.
        /// </summary>
        string _envelopeString ="MeshModel_Envelope";
        /// <summary>
        /// Static text of the workpiece selected in the combo box; doubles as the name of the
        /// graphic group that receives the divided envelope pieces, found or created through
        /// GetGraphicComponentGroup.
        /// </summary>
        static string _envelopeSelectedNodeName = null;
        /// <summary>
        /// Set after a successful envelope build and cleared by Create, Clear, Remove Envelope and
        /// a workpiece change; while it is true Selection_ObjectAdded and btnLessMore_Click keep
        /// btnEnvelope disabled.
        /// </summary>
        static bool _isEnvelopeCreated = false;
        /// <summary>
        /// Every envelope piece BreakWorkPieceEnvelope moved into a workpiece group;
        /// ClearUnusedEnvelopeParts removes these from each group named in graphCompNameColl, and
        /// bCreatePanel_Click first drops the listed pieces from it so that those stay in the
        /// group.
        /// </summary>
        List<GraphicComponent> graphComp = new List<GraphicComponent>();
        /// <summary>
        /// Names of groups that received envelope pieces, kept without duplicates by the Contains
        /// checks before each Add.
        /// </summary>
        List<string> graphCompNameColl = new List<string>();
        List<string> partComponents = new List<string>();
        Dictionary<Part, Body> originalPartToBodyMap = new Dictionary<Part, Body>();
        /// <summary>
        /// Objects the last envelope was built from; once envelope pieces are in the list,
        /// bCreatePanel_Click leaves these source parts out of the new panel.
        /// </summary>
        IList<ProjectObject> partListRemove;

        /// <summary>
        /// Fixed for the control's lifetime; true creates a new panel under a workpiece, false
        /// edits an existing panel, and it selects the branch taken in the constructor, Title,
        /// bCreatePanel_Click and btnEnvelope_Click.
        /// </summary>
        readonly bool _isNewPanelOperation;
        /// <summary>
        /// Picker of the graphics view that was active at construction; its selection highlight is
        /// off while the panel is open, on while list rows are mirrored into the selection, and on
        /// again in DeInitalizes.
        /// </summary>
        DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicPicker picker;

        #endregion

        #region ctors

        /// <summary>
        /// val chooses new (true) or edit (false) mode; it is stored first because Title and the
        /// click handlers read it for the rest of the control's life.
        /// </summary>
        public NewPanel(DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel selectedNode, bool val)
        {
            this._isNewPanelOperation = val;

            // Controls must exist before the mode-specific setup fills tbPanel, cbWorkpiece and
            // lbPatches.
            this.InitializeComponent();

            picker = DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl.ActiveGraphicControl.Picker;
            // The view's own selection highlight is switched off here; GraphicPicker_GraphicPick
            // repeats this on every pick and DeInitalizes turns it back on.
            picker.EnableSelectionHighlight(false);
            if (_isNewPanelOperation)
            {
                this.InitializeNewPanelSettings(selectedNode);
                btnMoreLess.Visible = true;

                // Restores the envelope counter saved on the station so new names continue from
                // earlier envelopes; if the key is absent the static keeps whatever value the
                // previous instance left.
                if (stn.Attributes.ContainsAttributeKey("TotalEnvelope"))
                {
                    stn.Attributes.TryGetValue("TotalEnvelope", out _countEnvelope);
                }
            }
            else
            {
                this.InitializeEditPanelSettings(selectedNode);
                btnMoreLess.Visible = false;
            }

            CtrlClosingEdit();
            // Envelope buttons start hidden in both modes; only btnLessMore_Click shows them, and
            // that button is visible in new mode alone.
            btnEnvelope.Visible = false;
            btnRemoveEnvelope.Visible = false;
            btnRemoveEnvelope.Enabled = false;
            // Reset per instance because the flag is static and may still be true from a
            // previously opened panel.
            _isEnvelopeCreated = false;

            UIEnvironment.ShowNotificationArea(null, "Click on part in graphics to add/remove", null, string.Empty);

            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        // Method to initialize the new panel settings based on the workpiece selected
        void InitializeNewPanelSettings(DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel selectedNode)
        {
            try
            {
                // Part level makes each click in the view select a single part, which is what
                // PatchSelection expects to receive.
                SetSelectionLevelToPart();
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear(); // clear any existing selections
                // Only a workpiece node starts new mode; for any other node the combo box stays
                // empty and neither the pick nor the selection event is subscribed.
                if (selectedNode != null && selectedNode is NodeWorkpiece)
                {
                    GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                    NodeWorkpiece actualWorkpiece = (selectedNode as NodeWorkpiece);
                   
    
                    tbPanel.Text = actualWorkpiece.GetValidPanelName();
                    var CompCollection = DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpieces.Instance.ComponentCollection;
                    foreach (var wp in CompCollection)
                    {
                        // Components that are null are skipped and each workpiece component is
                        // offered once.
                        if (wp.ProjectComponent != null)
                        {
                            if (!cbWorkpiece.Items.Contains(wp.ProjectComponent))
                                cbWorkpiece.Items.Add(wp.ProjectComponent);
                        }
                    }

                    // make sure we get the selectednode in the drop down, to avoid save file, close, and open file, and select new panel.
                    if (cbWorkpiece.Items.Contains(actualWorkpiece.PanelCollection.ProjectComponent))
                    {
                        // The handler is detached while the item is set so that preselecting the
                        // node's own workpiece does not run Reset and btnClear_Click on top of
                        // this setup.
                        cbWorkpiece.SelectedValueChanged -= cbWorkpiece_SelectedValueChanged;
                        cbWorkpiece.SelectedItem = actualWorkpiece.PanelCollection.ProjectComponent;
                        cbWorkpiece.SelectedValueChanged += cbWorkpiece_SelectedValueChanged;
                    }
                    lbPatches.Items.Clear();
                    lbPatches.Refresh();

                    // From here on, each object added to the RobotStudio selection reaches
                    // Selection_ObjectAdded, which toggles it in lbPatches.
                    InitializeSelectionEvent();

                    // Create stays disabled until a part is picked; Selection_ObjectAdded and
                    // ValidateCreateButton enable it again.
                    this.btnApply.Enabled = false;

                    this.tbPanel.Focus();
                    this.tbPanel.SelectAll();
                    // Enter and Escape pressed in the 3D view are forwarded to NewPanel_KeyPress,
                    // so they create or close just as they do inside the side panel.
                    GraphicControl.ActiveGraphicControl.KeyPress += new KeyPressEventHandler(ActiveGraphicControl_KeyPress);

                    _selectedNode = selectedNode;
                    // Remembers the workpiece text as the envelope group name; if no item got
                    // selected above this throws, the catch logs it, and _selectedNode has already
                    // been set by then.
                    _envelopeSelectedNodeName = this.cbWorkpiece.SelectedItem.ToString();
                }
            }
            catch (Exception ee)
            {
                PaintAddin.ErrorLog(ee);
            }
        }

        /// <summary>
        /// Empties the part list and puts panleName in the name box without touching the workpiece
        /// choice or the envelope state.
        /// </summary>
        internal void ClearNewPanel(string panleName)
        {
            try
            {
                lbPatches.Items.CustomClear();
                tbPanel.Text = panleName;
            }
            catch(Exception eex)
            {
                PaintAddin.ErrorLog(eex);
            }
        }

        // Method to initialize the edit panel settings based on the panel selected
        void InitializeEditPanelSettings(DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel selectedNode)
        {
            try
            {
                if (selectedNode != null)
                {
                    // In edit mode the events are hooked before the part level is set and the
                    // panel is loaded, so the selection handler is live while LoadPanel fills the
                    // list.
                    InitializeSelectionEvent();

                    DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                    GraphicControl.ActiveGraphicControl.KeyPress += new KeyPressEventHandler(ActiveGraphicControl_KeyPress);

                    SetSelectionLevelToPart();
                    // Fills name, workpiece and part list from the panel being edited.
                    LoadPanel(selectedNode);
                    SetContainedControlsVisibility();
                    _selectedNode = selectedNode;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        // Method to set the panel settings visibility
        private void SetContainedControlsVisibility()
        {
            try
            {
                // Disabling the combo box keeps an edited panel on its current workpiece, since a
                // change there would run Reset and clear the loaded parts.
                this.cbWorkpiece.Enabled = false;
                this.tbPanel.Focus();
                this.tbPanel.SelectAll();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        // Method to load the panel settings based on the selected panel
        void LoadPanel(DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel panel)
        {
            try
            {
                tbPanel.Text = panel.Name;
                var CompCollection = DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpieces.Instance.ComponentCollection;
                // Same workpiece list as in new mode: every workpiece with a component, each added
                // once.
                foreach (var wp in CompCollection)
                {
                    if (wp.ProjectComponent != null)
                    {
                        if (!cbWorkpiece.Items.Contains(wp.ProjectComponent))
                            cbWorkpiece.Items.Add(wp.ProjectComponent);
                    }
                }

                // Handler detached so that selecting the panel's parent workpiece does not fire
                // Reset and wipe the parts about to be loaded.
                cbWorkpiece.SelectedValueChanged -= cbWorkpiece_SelectedValueChanged;
                // panel.Parent must be a NodeWorkpiece; otherwise the cast yields null, the
                // exception is logged by the catch and the part list stays unfilled.
                if (cbWorkpiece.Items.Contains((panel.Parent as NodeWorkpiece).Component))
                    cbWorkpiece.SelectedItem = (panel.Parent as NodeWorkpiece).Component;
                cbWorkpiece.SelectedValueChanged += cbWorkpiece_SelectedValueChanged;

                lbPatches.Items.CustomClear();

                // Only NodePanel nodes carry parts; any other PntPanel leaves the list empty.
                if (panel is NodePanel)
                {
                    NodePanel actualPanel = panel as NodePanel;
                    foreach (PaintPart part in actualPanel.PartCollection)
                    {
                        // Duplicates and parts whose Parent is null are not listed.
                        if (!lbPatches.Items.Contains(part.RsPart) && part.RsPart.Parent != null)
                        {
                            lbPatches.Items.CustomAdd(part.RsPart);
                        }

                    }
                }

                // Clear is usable only when parts were loaded; Create keeps the state the designer
                // gave it.
                btnClear.Enabled = lbPatches.Items.Count > 0;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        // Method to set the selection mode to part selection
        static void SetSelectionLevelToPart()
        {
            // Static because it only touches the active graphic control; snap and freehand are
            // turned off so a click picks a whole part rather than a point or a drawn region.
            try
            {
                GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Part;
                GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.None;
                GraphicControl.ActiveGraphicControl.Picker.FreehandMode = FreehandMode.None;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void ActiveGraphicControl_KeyPress(Object sender, KeyPressEventArgs e)
        {
            this.NewPanel_KeyPress(sender, e);
        }

        #region Override

        #region Properties

        /// <summary>
        /// New mode shows a fixed caption; edit mode shows the EDITPANEL resource text, ": " and
        /// the node text, so _selectedNode must be set before Title is read.
        /// </summary>
        public override string Title
        {
            get
            {
                String title = _isNewPanelOperation ? "New Panel" : ResManager.GetString("EDITPANEL") + ": " + _selectedNode.Text;
                return title;
            }

        }

        #endregion

        #endregion

        #endregion

        #region Events

        private void btnEnvelope_MouseHover(Object sender, EventArgs e)
        {
            try
            {
                ttEnvelope.Show(ResManager.GetString("NEWPANEL_ENVELOPETOOLTIP", "Creates an envelope over the selected parts. Useful \nfor creating paintstrokes over irregular or complex \nworkpieces."), this.btnEnvelope, 3000);
            }
            catch { }
        }

        private static MeshPart GetMesh(Part part)
        {
            MeshPart mesh = null;
            mesh = part.Mesh[DetailLevels.Middle];
            if (mesh == null)
                mesh = part.Mesh[DetailLevels.High];
            if (mesh == null)
                mesh = part.Mesh[DetailLevels.Low];
            return mesh;
        }

        void BuildPartBody(Part part)
        {
            try
            {
                if (part.Bodies.Count <= 1)
                {
                    var mesh = GetMesh(part);
                    if (part.Bodies.Count == 1)
                    {
                        part.Bodies.Remove(part.Bodies[0]);
                    }
                    foreach (MeshBody mb in mesh.Bodies)
                    {
                        foreach (MeshFace mf in mb.Faces)
                        {
                            for (int i = 0; i < mf.TriangleIndices.Count; i += 3)
                            {
                                Vector3[] TriPoint = new Vector3[3];
                                TriPoint[0] = mf.Vertices[mf.TriangleIndices[i]];
                                TriPoint[1] = mf.Vertices[mf.TriangleIndices[i + 1]];
                                TriPoint[2] = mf.Vertices[mf.TriangleIndices[i + 2]];

                                try
                                {
                                    var bd = Body.CreateSurfacePolygon(TriPoint);
                                    part.Bodies.Add(bd);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    if (mesh.Mesh != null)
                        mesh.Mesh.Rebuild();
                }

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        // Method to create a new panel or modify exisitng panel
        private void bCreatePanel_Click(object sender, EventArgs e)
        {
            try
            {
                // Everything Create does, including envelope piece cleanup and the attribute
                // write, falls into one undo step, which finally closes even after an early return
                // or an exception.
                PaintAddin.UndoStepStart("Create Panel");
                this.Cursor = Cursors.WaitCursor;
                
                
                // New mode builds a NodePanel under the workpiece node; the remaining branches
                // apply edits to the existing panel.
                if (_isNewPanelOperation)
                {
                    // Needs a valid name, at least one listed part and a target node; otherwise
                    // only an invalid name gets a message, and an empty list does nothing here.
                    if (NodePanel.ValidatePanelName(tbPanel.Text) && lbPatches.Items.Count != 0 && _selectedNode != null)
                    {
                        if (!_selectedNode.Nodes.ContainsKey(tbPanel.Name))
                        {
                            // The NodePanel is built from the parent node and the typed name; a
                            // null PartCollection afterwards is treated as a name clash further
                            // down.
                            NodePanel pnt = new NodePanel(_selectedNode, tbPanel.Text);

                            if (pnt.PartCollection != null && lbPatches.Items.Count != 0)
                            {
                                // result becomes true when any listed item's text contains the
                                // last envelope name, that is, when envelope pieces are among the
                                // listed parts.
                                bool result = false;
                                foreach (object obj in lbPatches.Items)
                                {
                                    if ((!string.IsNullOrEmpty(_nameEnvelope)) && obj.ToString().Contains(_nameEnvelope))
                                    {
                                        result = true;
                                    }
                                }
                                // With envelope pieces listed, items found in partListRemove (the
                                // parts the envelope was built from) are skipped so the panel
                                // holds the pieces instead; with no pieces, or no envelope built,
                                // every listed item is added. Example: list {A, B, piece of
                                // W_Envelope_3} with partListRemove {A, B} adds only the piece.
                                foreach (object obj in lbPatches.Items)
                                {
                                    if (partListRemove != null && result != false)
                                    {
                                        if (!partListRemove.Contains(obj as ProjectObject) || partListRemove.Count <= 0)
                                        {
                                            pnt.PartCollection.Add(new PaintPart(obj as Part));
                                        }
                                    }
                                    else
                                    {
                                        pnt.PartCollection.Add(new PaintPart(obj as Part));
                                    }
                                }
                                // Disabled first because ClearUnusedEnvelopeParts returns at once
                                // while btnEnvelope is enabled.
                                btnEnvelope.Enabled = false;
                                // Finds the group named after the selected workpiece, which holds
                                // the divided envelope pieces, creating an empty one if the
                                // station has none.
                                var grpGraph = GetGraphicComponentGroup(_envelopeSelectedNodeName, false);
                                if (grpGraph != null)
                                {
                                    // Pieces whose name contains the envelope name are shown again
                                    // in green at half opacity, now as content of the panel.
                                    foreach (GraphicComponent part in grpGraph.GraphicComponents.ToArray())
                                    {
                                        if ((!string.IsNullOrEmpty(_nameEnvelope)) && part.ToString().Contains(_nameEnvelope))
                                        {
                                            part.Color = Color.Green;
                                            part.Opacity = 0.5;
                                            part.Visible = true;
                                        }
                                    }
                                }
                                if (grpGraph != null && !graphCompNameColl.Contains(grpGraph.Name))
                                {
                                    graphCompNameColl.Add(grpGraph.Name);
                                }
                                // Listed pieces are taken out of graphComp so the cleanup below
                                // leaves them in the group; every piece still tracked is removed
                                // from it.
                                if (grpGraph != null)
                                {
                                    foreach (GraphicComponent part in grpGraph.GraphicComponents.ToArray())
                                    {
                                        if (!string.IsNullOrEmpty(_nameEnvelope) && (lbPatches.Items.Contains(part) && part.ToString().StartsWith(_nameEnvelope)))
                                            graphComp.Remove(part);
                                    }
                                }
                                ClearUnusedEnvelopeParts();

                                PanelSerialization.AddPanelInfoAsAttributes();
                            }
                            else if (pnt.PartCollection == null)
                            {
                                PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PANEL_NAMEEXIST"));
                                return;
                            }

                            // ptsHandler, when present, is told that a panel was created.
                            if (PaintAddin.ptsHandler != null)
                            {
                                PaintAddin.ptsHandler.OnPanelCreation();
                            }

                            // Reset empties the list and proposes a fresh name, so several panels
                            // can be created in a row without reopening the editor.
                            this.Reset(_selectedNode as NodeWorkpiece);
                            PaintAddin.OutputLog(LogMessageSeverity.Information, String.Format("{0} created", pnt.Text));

                            
                        }
                    }
                    else if (!NodePanel.ValidatePanelName(tbPanel.Text))
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Error, tbPanel.Text + " is not valid panel name");
                    }
                    
                }
                else if (NodePanel.ValidatePanelName(tbPanel.Text) && lbPatches.Items.Count != 0 && _selectedNode != null )
                {
                    // Reached in edit mode when the name is valid, parts are listed and a
                    // node is set. The items are GraphicComponents because
                    // they come from PatchSelection or from the Part objects LoadPanel adds.
                    var items = lbPatches.Items.Cast<GraphicComponent>().ToList();
                    string panelName = this.tbPanel.Text;
                    NodePanel pnt = _selectedNode as NodePanel;
                    // Hands the new part list and name to the panel node being edited.
                    pnt.Edit(items, panelName);
                    PanelSerialization.AddPanelInfoAsAttributes();
                    // After an edit the editor closes and the control is disposed, which runs
                    // DeInitalizes and unhooks all events.
                    PaintAddin.PropertiesToolWindow.CloseSettingEditor();
                    this.Dispose(true);
                }
                else if (!NodePanel.ValidatePanelName(tbPanel.Text))
                {
                    // Invalid name in edit mode: focus returns to the name box with its text
                    // selected, and the editor stays open for correction.
                    this.tbPanel.Focus();
                    this.tbPanel.SelectAll();
                    PaintAddin.OutputLog(LogMessageSeverity.Error, tbPanel.Text + " is not valid panel name");
                }
                else if (lbPatches.Items.Count == 0)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, "Panel does not contains parts");
                    PaintAddin.PropertiesToolWindow.CloseSettingEditor();
                    this.Dispose(true);
                }            

                // Runs after every branch so Create and Clear match whatever list and name are
                // left behind.
                ValidateCreateButton();
                // Cleared on every Create, whether or not a panel was made.
                _isEnvelopeCreated = false;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
			finally
			{
                this.Cursor = Cursors.Default;
                PaintAddin.UndoStepEnd();
            }
        }
        private void ShowCustomMessageBox()
        {
            if (!Helper.DoNotShowDialog)
            {
                CustomMessageBox msgBox = new CustomMessageBox(ResManager.GetString("MESSAGE_ON_PART_DISAPPEAR_NEW_PANEL"), "Painting Powerpac", CustomMessageBox.MessageType.Information);
                msgBox.ShowDialog();
                Helper.DoNotShowDialog = msgBox.DoNotShowAgain;
            }
        }
        private void cbWorkpiece_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Switching workpiece retargets the panel: the matching node becomes
                // _selectedNode, and the name and list are reset for it.
                GraphicComponent selectedComponent = (sender as ComboBox).SelectedItem as GraphicComponent;
                _isEnvelopeCreated = false;
                SelectWorkpieceNode(selectedComponent);
                Reset(selectedComponent);
                // The name box and part list are enabled only if the new workpiece contains parts;
                // otherwise an information line is logged.
                ValidatePanel = NodeWorkpiece.IsComponentContainsPart(selectedComponent);
                if (cbWorkpiece.SelectedItem != null)
                {
                    // The envelope group name follows the newly chosen workpiece.
                    _envelopeSelectedNodeName = cbWorkpiece.SelectedItem.ToString();
                    if (!string.IsNullOrEmpty(_envelopeSelectedNodeName))
                    {
                        // GetGraphicComponentGroup adds an empty station group under this name if
                        // none exists yet.
                        var childGroup = GetGraphicComponentGroup(_envelopeSelectedNodeName, false);
                        if (childGroup != null)
                        {
                            foreach (var part in childGroup.GraphicComponents.ToArray())
                            {
                                partComponents.Add(part.Name);
                            }
                        }
                    }
                }
                // Ends with a full clear, which also drops tracked envelope pieces and
                // station-level envelope parts left from the previous workpiece.
                btnClear_Click(sender, e);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Write-only switch: one value enables or disables both the name box and the part list,
        /// and lbPatches_EnabledChanged recolours the list to match.
        /// </summary>
        bool ValidatePanel { set { tbPanel.Enabled = lbPatches.Enabled = value; if (value == false) PaintAddin.OutputLog(LogMessageSeverity.Information, "Workpiece does not contain any part"); } }

        void SelectWorkpieceNode(GraphicComponent selectedComponent)
        {
            try
            {
                // SingleOrDefault yields null when no node matches and throws if two nodes share
                // the component; a throw is logged and _selectedNode keeps its old value.
                var workPieceNode = DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpieces.Instance.Nodes.OfType<NodeWorkpiece>()
                    .Where(n => n.Component != null && n.Component.Equals(selectedComponent)).SingleOrDefault();

                this._selectedNode = workPieceNode;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Fires for every object added to the global selection, including those this control adds
        /// itself, which is why lbPatches_SelectedIndexChanged unhooks it while mirroring rows.
        /// </summary>
        void Selection_ObjectAdded(object sender, SelectionEventArgs e)
        {
            try
            {
                // Groups are ignored; any other graphic component is toggled in or out of the
                // list.
                if (e.SelectionObject is GraphicComponent && !(e.SelectionObject is GraphicComponentGroup))
                {
                    PatchSelection(e.SelectionObject as GraphicComponent);
                    this.btnApply.Enabled = lbPatches.Items.Count > 0;
                    this.btnClear.Enabled = btnApply.Enabled;
                }
                // The envelope button follows the list: enabled when parts are listed and no
                // envelope exists yet, disabled otherwise.
                if (lbPatches.Items.Count > 0 && !_isEnvelopeCreated)
                {
                    btnEnvelope.Enabled = true;
                }
                else
                {
                    btnEnvelope.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        void ValidateCreateButton()
        {
            try
            {
                // Create needs at least one part and a non-empty name, and Clear mirrors it, so
                // with parts listed but an empty name Clear is disabled as well.
                btnApply.Enabled = lbPatches.Items.Count != 0 && !tbPanel.Text.Equals(string.Empty, StringComparison.InvariantCulture);
                btnClear.Enabled = btnApply.Enabled;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        void PatchSelection(DRAVEVIO.Robotics.RobotStudio.Stations.GraphicComponent graphicSelectedObject)
        {
            try
            {
                // Picking a listed part again removes it and deselects it in the view, so each
                // click toggles membership.
                if (graphicSelectedObject != null)
                {
                    // The workpiece in the combo box decides which picks are accepted; see
                    // CheckIfBelongsToTheWorkpiece.
                    GraphicComponent workpiece = cbWorkpiece.SelectedItem as GraphicComponent;
                    if (!lbPatches.Items.Contains(graphicSelectedObject))
                    {
                        AddSelectedGraphicComponent(graphicSelectedObject, workpiece);
                    }
                    else
                    {
                        lbPatches.Items.CustomRemove(graphicSelectedObject);
                        DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Remove(graphicSelectedObject);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        void Reset(GraphicComponent selectedGraphicComponent)
        {
            try
            {
                // Looks up the workpiece node whose panel collection belongs to the component;
                // when none is found nothing is reset.
                PntPanel nodeWp = GetWorkpieceNodebasedOnGraphicComponent(selectedGraphicComponent);
                if (nodeWp != null && nodeWp is NodeWorkpiece)
                {
                    var workPiece = (nodeWp as NodeWorkpiece);
                    tbPanel.Text = workPiece.GetValidPanelName();
                    lbPatches.Items.CustomClear();
                    lbPatches.Refresh();
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear(); // clear any existing selections
                    ValidateCreateButton();
                    // Part level is set again because the selection mode may have changed while
                    // the list was rebuilt.
                    Helper.SetSelectionMode(SelectionModes.Part);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Same reset as the GraphicComponent overload but from a node directly; it also disables
        /// Create outright and focuses the name box with its text selected, ready for the next
        /// panel after a create.
        /// </summary>
        void Reset(NodeWorkpiece selectedNode)
        {
            try
            {
                if (selectedNode != null)
                {
                    if (selectedNode is NodeWorkpiece)
                    {
                        NodeWorkpiece nodeWp = selectedNode;
                        NodeWorkpiece workPiece = nodeWp;
                        tbPanel.Text = workPiece.GetValidPanelName();
                        DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear(); // clear any existing selections
                        lbPatches.Items.CustomClear();
                        btnApply.Enabled = false;
                        this.tbPanel.Focus();
                        this.tbPanel.SelectAll();
                        Helper.SetSelectionMode(SelectionModes.Part);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private PntPanel GetWorkpieceNodebasedOnGraphicComponent(DRAVEVIO.Robotics.RobotStudio.Stations.GraphicComponent selectedGraphicComponent)
        {
            // Returns the first workpiece node whose panel collection belongs to the component, or
            // null when none matches.
            return DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpieces.Instance.Nodes.OfType<NodeWorkpiece>()
                .Where(wp => wp != null && wp.PanelCollection != null && wp.PanelCollection.ProjectComponent != null &&wp.PanelCollection.ProjectComponent == selectedGraphicComponent).Cast<PntPanel>().FirstOrDefault();
        }

        /// <summary>
        /// Runs from Dispose inside its own empty catch, so an exception here silently skips the
        /// remaining steps. Handlers removed through new delegates still detach, because delegates
        /// compare equal by target and method.
        /// </summary>
        internal void DeInitalizes()
        {
            try
            {

                if (GraphicControl.ActiveGraphicControl != null)
                {
                    GraphicControl.ActiveGraphicControl.KeyPress -= new KeyPressEventHandler(ActiveGraphicControl_KeyPress);
                }
                this.DeinitializeSelectionEvent();
                DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                // Restores the view's highlight that the constructor turned off.
                picker.EnableSelectionHighlight(true);
                if (!string.IsNullOrEmpty(_envelopeSelectedNodeName))
                {
                    GraphicComponentGroup group = GetGraphicComponentGroup(_envelopeSelectedNodeName, false);
                }
                // Removes the tracked envelope pieces unless btnEnvelope is still enabled.
                ClearUnusedEnvelopeParts();
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                if (stn != null)
                {
                    // Any station-level component whose name contains Envelope_ is removed;
                    // ToArray takes a snapshot so the collection can change during the loop.
                    foreach (GraphicComponent part in stn.GraphicComponents.ToArray())
                    {
                        if (part.Name.Contains("Envelope_"))
                        {
                            stn.GraphicComponents.Remove(part);
                        }
                    }
                }
                lbPatches.Items.CustomClear();
            }
            catch { }
        }
        internal void DeinitializeSelectionEvent()
        {
            // Each call subscribes or unsubscribes one handler; calling InitializeSelectionEvent
            // twice would subscribe twice, so the two are used in pairs.
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(Selection_ObjectAdded);
        }
        public void InitializeSelectionEvent()
        {
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(Selection_ObjectAdded);
        }
        private void Selection_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            try
            {
                if (e.SelectionObject is DRAVEVIO.Robotics.RobotStudio.Stations.GraphicComponent && !(e.SelectionObject is GraphicComponentGroup))
                {
                    lbPatches.Items.Remove(e.SelectionObject as DRAVEVIO.Robotics.RobotStudio.Stations.GraphicComponent);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }
        public void ResetSelectionEvent()
        {
            // Removing first ensures exactly one subscription, however many were active before.
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(Selection_ObjectAdded);
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(Selection_ObjectAdded);
        }

        private void NewPanel_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Shared by the control, the name box, the combo box, the list and the 3D view:
                // Enter takes the same path as Create and Escape closes the editor.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    this.bCreatePanel_Click(sender, e);
                }
                else if (e.KeyChar == (char)Keys.Escape)
                {
                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }

        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            // Every pick restores part-level selection and turns off the highlight, in case
            // something changed them while the panel is open.
            SetSelectionLevelToPart();
            picker.EnableSelectionHighlight(false);
        }

        private void tbPanel_TextChanged(object sender, EventArgs e)
        {
            // Keeps Create and Clear in step with the name as it is typed.
            this.ValidateCreateButton();
        }

        private bool CheckIfBelongsToTheWorkpiece(GraphicComponent graphicSelectedObject, GraphicComponent workpiece)
        {
            // Walks up the parent chain by recursion; each call returns on the first pass, so the
            // while acts as an if. True when the object or its parent is the workpiece; false at
            // the top of the chain or at a parent that is not a GraphicComponent. Example: part P
            // in group G inside workpiece W: P's parent G is not W, so it recurses on G, whose
            // parent is W, giving true.
            while (graphicSelectedObject != null && graphicSelectedObject.Parent != null)
            {
                ProjectObject parent = graphicSelectedObject.Parent;

                if (graphicSelectedObject.Equals(workpiece) || parent.Equals(workpiece))
                    return true;
                else
                    return CheckIfBelongsToTheWorkpiece(parent as GraphicComponent, workpiece);
            }
            return false;
        }

        void AddSelectedGraphicComponent(GraphicComponent graphicSelectedObject, GraphicComponent workpiece)
        {
            try
            {
                // Objects with no Parent are ignored and stay in the global selection.
                if (graphicSelectedObject.Parent != null)
                {
                    if (CheckIfBelongsToTheWorkpiece(graphicSelectedObject, workpiece))
                    {
                        lbPatches.Items.CustomAdd(graphicSelectedObject);
                    }
                    else if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Contains(graphicSelectedObject))
                    {
                        DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Remove(graphicSelectedObject);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void lbPatches_EnabledChanged(object sender, EventArgs e)
        {
            // Greys the list background whenever ValidatePanel disables it.
            lbPatches.BackColor = lbPatches.Enabled ? System.Drawing.SystemColors.Window : System.Drawing.SystemColors.ControlLight;
        }

        private void lbPatches_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.ListBox listBox = sender as System.Windows.Forms.ListBox;
                // Mirrors the selected rows into the RobotStudio selection so they light up in the
                // view; the ObjectAdded handler is unhooked first, or each Add would go through
                // PatchSelection and remove the row from the list.
                this.DeinitializeSelectionEvent();
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                // Highlight is switched on to show the rows; the next pick in the view turns it
                // off again.
                picker.EnableSelectionHighlight(true);
                foreach (object selectedObject in listBox.SelectedItems)
                {
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(selectedObject);
                }
            }
            finally
            {
                // Rehooked in finally so picking keeps working even if an Add throws.
                this.InitializeSelectionEvent();
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The selection is copied with ToList because removing items changes SelectedItems
                // during the loop.
                IEnumerable<GraphicComponent> selObj = (lbPatches.SelectedItems.OfType<GraphicComponent>()).ToList();
                foreach (GraphicComponent item in selObj)
                {
                    lbPatches.Items.CustomRemove(item);
                }
                btnApply.Enabled = true;
                if (lbPatches.Items.Count == 0)
                {
                    btnClear.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void ClearUnusedEnvelopeParts()
        {
            // Returns at once while btnEnvelope is enabled, so callers disable it first to force
            // the cleanup.
            if (btnEnvelope.Enabled)
            {
                return;
            }
            if (graphCompNameColl != null && graphCompNameColl.Count > 0)
            {
                foreach (string graphicComName in graphCompNameColl)
                {
                    var grpGraph = GetGraphicComponentGroup(graphicComName, false);
                    if (grpGraph != null)
                    {
                        // Every tracked piece is removed from every recorded group; graphComp
                        // itself is not emptied, so later calls repeat the same removals.
                        graphComp.ForEach((envlpPart) =>
                                {
                                    grpGraph.GraphicComponents.Remove(envlpPart);
                                });
                    }
                }
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // The selection event is off during the clear and comes back in finally, even when
                // removing envelope parts fails.
                DeinitializeSelectionEvent();
                lbPatches.Items.CustomClear();
                ClearUnusedEnvelopeParts();
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                btnApply.Enabled = lbPatches.Items.Count > 0;
                btnClear.Enabled = false;
                // All envelope controls go back to the initial state, so a new envelope needs new
                // picks first.
                btnEnvelope.Enabled = false;
                btnRemoveEnvelope.Enabled = false;
                _isEnvelopeCreated = false;
                if (stn != null)
                {
                    // Station-level components whose names contain Envelope_ are removed, on a
                    // snapshot so the collection can change in the loop.
                    foreach (GraphicComponent part in stn.GraphicComponents.ToArray())
                    {
                        if (part.Name.Contains("Envelope_"))
                        {
                            stn.GraphicComponents.Remove(part);
                        }
                    }
                }
            }
            catch
            {
                PaintAddin.OutputLog(LogMessageSeverity.Warning, "Error in removing the Envelope parts");
            }
            finally
            {
                InitializeSelectionEvent();
            }
        }

        private void lbPatches_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                    return;
                // IndexFromPoint returns -1 over empty space, so a right-click beside the rows
                // shows no menu.
                int index = lbPatches.IndexFromPoint(e.Location);
                if (index != -1)
                {
                    // Selecting the row under the cursor also fires
                    // lbPatches_SelectedIndexChanged, which highlights it in the view before
                    // Delete is offered.
                    lbPatches.SelectedIndex = index;
                    lbPatches.ContextMenuStrip = _cxtMenuControl;
                    lbPatches.ContextMenuStrip.Show(lbPatches, e.X, e.Y);
                }
                else
                {
                    if (lbPatches.ContextMenuStrip != null)
                    {
                        // Over empty space any open menu is closed and detached, so the default
                        // right-click shows nothing.
                        lbPatches.ContextMenuStrip.Close();
                        lbPatches.ContextMenuStrip = null;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void btnLessMore_Click(object sender, EventArgs e)
        {
            try
            {
                // The toggle is keyed on the button caption itself: More >> shows both envelope
                // buttons, << Less hides them.
                if (btnMoreLess.Text == "More >>")
                {
                    btnEnvelope.Visible = true;
                    btnRemoveEnvelope.Visible = true;
                    btnMoreLess.Text = "<< Less";
                }
                else
                {
                    btnEnvelope.Visible = false;
                    btnRemoveEnvelope.Visible = false;
                    btnMoreLess.Text = "More >>";
                }
                // Rechecked on every toggle: the build button is enabled only when parts are
                // listed and no envelope exists.
                btnEnvelope.Enabled = lbPatches.Items.Count > 0 && !_isEnvelopeCreated;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void btnEnvelope_Click(object sender, EventArgs e)
        {
            try
            {
                string undo = "Envelope";

                if (undo != null)
                {
                    PaintAddin.UndoStepStart(undo);
                }
                // Envelopes are built in new mode only; in edit mode the click opens and closes an
                // empty undo step.
                if (_isNewPanelOperation)
                {
                    // Built from every listed item, not only the selected rows.
                    IList<ProjectObject> partList = new List<ProjectObject>();
                    foreach (var item in this.lbPatches.Items)
                    {
                        partList.Add(item as ProjectObject);
                    }

                    if (partList == null) return;
                    // On success the raw box is divided into pieces, and further envelopes are
                    // blocked until Clear, Remove Envelope, Create or a workpiece change.
                    if (MinVolumeEnvelope(partList))
                    {
                        BreakWorkPieceEnvelope();
                        btnEnvelope.Enabled = false;
                        _isEnvelopeCreated = true;
                    }

                    // Kept for bCreatePanel_Click, which leaves these source parts out of the
                    // panel once pieces are listed.
                    if (partList.Count > 0)
                    {
                        partListRemove = partList;
                    }

                    // Removal is offered only after a successful build.
                    btnRemoveEnvelope.Enabled = _isEnvelopeCreated;
                }
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
        }

        /// <summary>
        /// Method to perform minimum volume enclosure around the selected two or more parts
        /// </summary>
        /// <param name="partList">List of parts</param>
        /// <returns>True if successfully performed minimum volume enclosure around the selected parts</returns>
        public bool MinVolumeEnvelope(IList<ProjectObject> partList)
        {
            try
            {
                Vector3 trans, ori, minCorner, maxCorner;
                // Collects every vertex of the listed parts in world coordinates, fits the
                // smallest-volume box around them, and passes its centre, orientation and corners
                // to CreateEnvelope with _envelopeString as the group; any exception, or a model
                // without a mesh list, returns false.
                PaintMeshModel2 meshModel = new PaintMeshModel2(partList);
                if (meshModel.MeshModelList == null)
                {
                    return false;
                }
                ReadOnlyCollection<Vector3> vertices = new ReadOnlyCollection<Vector3>(meshModel.GetVerticesInWorld()); // Get Vertices from the list of parts selected
                DRAVEVIO.Robotics.RobotStudioPaint.Process.BoundingBox.CalculateMinVolumeBoundingBox(vertices, out trans, out ori, out minCorner, out maxCorner); // Calculate center transform, orientation, min and max corners of the minimum volume bounding box around the parts
                return CreateEnvelope(trans, ori, minCorner, maxCorner, _envelopeString); // Creating Envelope around the Minimum volume bounding box
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates Envelope around the minimum volume bounding box
        /// </summary>
        /// <param name="trans">Center transform of the minimum volume bounding box</param>
        /// <param name="ori">Orientation of the minimum volume bounding box</param>
        /// <param name="minCorner">Minimum corner of the minimum volume bounding box</param>
        /// <param name="maxCorner">Maximum corner of the minimum volume bounding box</param>
        /// <returns>True if envelope is created successfully</returns>
        public bool CreateEnvelope(Vector3 trans, Vector3 ori, Vector3 minCorner, Vector3 maxCorner, String groupName)
        {
            // A flat box is refused with an information line and returns false. Example: minCorner
            // (0,0,0) and maxCorner (200,100,0) give dims (200,100,0); dims.z is 0, so no envelope
            // is made.
            bool result = false;
            try
            {
                // Computing dimension of the envelope with maxCorner and minCorner
                Vector3 dims = maxCorner - minCorner;
                // Check to ensure created envelope is not too small
                if (!dims.AlmostEquals(new Vector3(0, 0, 0)) && dims.x != 0 &&
                    dims.y != 0 && dims.z != 0)
                {
                    // Transforming to envelope size
                    Matrix4 transformation = new Matrix4(trans, ori);
                    // minCorner is local to the box frame; mapping it through (trans, ori) gives
                    // the world corner from which CreateSolidBox grows the box along ori by dims.
                    Vector3 posInEnvelope = transformation.MultiplyPoint(minCorner);

                    // Creating the body
                    Body solidBox = Body.CreateSolidBox(new Matrix4(posInEnvelope, ori), dims);

                    // Part to store the body created
                    Part solidPart = new Part();
                    // The name joins the workpiece text, _Envelope_ and the counter, so with
                    // workpiece Door and counter 3 it reads Door_Envelope_3.
                    solidPart.Name = string.Format("{0}_Envelope_{1}", cbWorkpiece.SelectedItem,_countEnvelope);
                    solidPart.Bodies.Add(solidBox);
                    solidPart.Color = Color.Green;
                    solidPart.Opacity = 0.4;
                    // Add the envelope to active station and set graphics to visible
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        // The box goes into the _envelopeString group, which is created in the
                        // station if absent; the counter and _nameEnvelope change only when a
                        // group was returned.
                        GraphicComponentGroup gp = GetGraphicComponentGroup(groupName, false);
                        if (gp != null)
                        {
                            gp.GraphicComponents.Add(solidPart);
                            gp.Visible = true;
                            // The counter is raised before it is saved, so the station attribute
                            // holds the next free number: after Door_Envelope_3 it stores 4.
                            _countEnvelope++;
                            _nameEnvelope = solidPart.Name;
                            try
                            {
                                if (stn.Attributes.ContainsAttributeKey("TotalEnvelope"))
                                {
                                    // The attribute is removed and added again to replace its
                                    // value; failures here are swallowed, leaving only the static
                                    // counter updated.
                                    stn.Attributes.Remove("TotalEnvelope");
                                }
                                stn.Attributes.Add("TotalEnvelope", _countEnvelope);
                            }
                            catch { }
                        }
                        result = true;
                    }
                }
                else
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "Envelope no created, part size is less than expected");
                }
            }
            catch (Exception err)
            {

                // Any exception shows a message box titled CreateEnvelope and returns the result
                // reached so far.
                MessageBox.Show(err.Message, "CreateEnvelope");
                return result;
            }
            return result;
        }

        //Break down the workpiece into 1000's of small parts

        private void BreakWorkPieceEnvelope()
        {
            try
            {
                decimal reference = 10;                
                Cursor.Current = Cursors.WaitCursor;
                GraphicComponentGroup newGp = new GraphicComponentGroup();
                FilterSize fs = new FilterSize(reference, reference, reference);
                // Resolution handed to DivideWorkpiece below.
                double resolutionVal = 0.001;
                List<int> sizeFilter = null; //to Divide the parts

                // Collects the box CreateEnvelope just added, matched by exact name, from the
                // _envelopeString group.
                List<GraphicComponent> oldEnvelopeCollection = new List<GraphicComponent>();
                if (!string.IsNullOrEmpty(_envelopeString))
                {
                    var grpGraph = GetGraphicComponentGroup(_envelopeString, false);

                    if (grpGraph != null)
                    {
                        foreach (GraphicComponent part in grpGraph.GraphicComponents.ToArray())
                        {
                            if (!string.IsNullOrEmpty(_nameEnvelope) && part.ToString() == _nameEnvelope)
                            {
                                oldEnvelopeCollection.Add(part);
                            }
                        }
                    }
                    // The whole _envelopeString group then leaves the station; the box is still
                    // held in oldEnvelopeCollection for dividing.
                    if (grpGraph != null)
                    {
                        stn.GraphicComponents.Remove(grpGraph);
                    }
                }
                List<DividePartResult> result = new List<DividePartResult>();
                // With no box found, result stays empty and no pieces are added, but the group
                // bookkeeping and station cleanup below still run.
                if (oldEnvelopeCollection != null && oldEnvelopeCollection.Count > 0)
                {
                    List<DividePartResult> dividedPartResult = PartProcess.DivideWorkpiece(oldEnvelopeCollection, resolutionVal, false, new System.Threading.CancellationToken(), out sizeFilter);
                    // If no division succeeded the method returns early and skips the station
                    // cleanup.
                    if (dividedPartResult.Exists(item => item.ErrorCode == ErrorCodes.Success))
                    {
                        result = dividedPartResult;
                    }
                    else
                        return;
                }
                // Pieces go into the workpiece's group, which is recorded in graphCompNameColl for
                // later cleanup.
                if (!string.IsNullOrEmpty(_envelopeSelectedNodeName))
                {
                    var grpGraph = GetGraphicComponentGroup(_envelopeSelectedNodeName, false);
                    if (grpGraph != null)
                    {
                        if (!graphCompNameColl.Contains(grpGraph.Name))
                        {
                            graphCompNameColl.Add(grpGraph.Name);
                        }
                    }

                    foreach (DividePartResult div in result)
                    {
                        // Only successful results contribute pieces; failed entries among them are
                        // skipped.
                        if (div.ErrorCode == ErrorCodes.Success)
                        {
                            Part selPart = div.Part;
                            var comPony = selPart.Parent;
                            var newPart = div.NewParts;
                            if (newPart.Count > 0)
                            {
                                foreach (Part part in newPart)
                                {
                                    // TranformMatrix detaches the piece from its current group and
                                    // sets its local matrix relative to the target group, so it
                                    // keeps its world position.
                                    TranformMatrix(grpGraph, part);

                                    part.Color = Color.Green;
                                    part.Opacity = 0.5;
                                    grpGraph.GraphicComponents.Add(part);
                                    part.Visible = true;
                                    // Tracked in graphComp so ClearUnusedEnvelopeParts can remove
                                    // it if no panel takes it.
                                    graphComp.Add(part);
                                }
                            }
                        }
                    }
                    if (newGp != null)
                    {
                        foreach (GraphicComponent part in newGp.GraphicComponents.ToArray())
                        {
                            if (grpGraph != null)
                            {
                                TranformMatrix(grpGraph, part);
                                part.Color = Color.Green;
                                part.Opacity = 0.5;
                                grpGraph.GraphicComponents.Add(part);
                                part.Visible = true;
                                graphComp.Add(part);
                            }
                        }
                    }
                }
                // Finally any station-level component with Envelope_ in its name is removed.
                if (stn != null)
                {
                    foreach (GraphicComponent part in stn.GraphicComponents.ToArray())
                    {
                        if (part.Name.Contains("Envelope_"))
                        {
                            stn.GraphicComponents.Remove(part);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
        }

        private GraphicComponent TranformMatrix(GraphicComponentGroup groupGraphicComp, GraphicComponent compoGraph)
        {
            try
            {
                //to get parent and check envelope is existing or not , removing from the group
                Matrix4 currentMat;
                currentMat = new Matrix4();
                // Read before the part is detached, while the global matrix still reflects its old
                // parent.
                Matrix4 selCompMat = compoGraph.Transform.GlobalMatrix;
                if (compoGraph.Parent is GraphicComponentGroup)
                {
                    GraphicComponentGroup gp = compoGraph.Parent as GraphicComponentGroup;
                    gp.GraphicComponents.Remove(compoGraph);
                }
                if (groupGraphicComp != null)
                {
                    currentMat = groupGraphicComp.Transform.GlobalMatrix;
                }
                // local = inverse(groupGlobal) * partGlobal, so group * local equals the old
                // global placement. Example: group moved by (100,0,0) and piece at world (150,0,0)
                // give a local offset of (50,0,0).
                currentMat.InvertRigid();
                compoGraph.Transform.Matrix = currentMat * selCompMat;
            }
            catch
            {
                // On failure a warning is logged and the part is returned with whatever transform
                // and parent it has at that point.
                PaintAddin.OutputLog(LogMessageSeverity.Warning, "TranformMatrix");
            }
            return compoGraph;
        }

        public GraphicComponentGroup GetGraphicComponentGroup(String name, bool removeAll)
        {
            // Find-or-create: with no station it returns null; if no station component has this
            // name a new empty group is added; otherwise it scans for the group with that name and
            // empties it first when removeAll is set.
            GraphicComponentGroup comp = null;
            try
            {
                Station station = Project.ActiveProject as Station;
                if (station == null)
                {
                    return comp;
                }
                if (!station.GraphicComponents.Contains(name))
                {
                    comp = new GraphicComponentGroup();
                    comp.Name = name;
                    station.GraphicComponents.Add(comp);
                }
                else
                {
                    foreach (Object obj in station.GraphicComponents)
                    {
                        // The exact type check skips components of types derived from
                        // GraphicComponentGroup.
                        if (obj.GetType() == typeof(GraphicComponentGroup) && ((GraphicComponentGroup)obj).Name == name)
                        {
                            comp = (GraphicComponentGroup)obj;
                            if (comp.Name == name)
                            {
                                if (removeAll)
                                {
                                    foreach (GraphicComponent gc in comp.GraphicComponents.ToArray())
                                    {
                                        comp.GraphicComponents.Remove(gc);
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions show a message box and return whatever group was found so far.
                MessageBox.Show(ex.Message.ToString(), "RsGetGraphicComponentGroup");
            }
            return comp;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing goes through the browser window, the same path Escape takes.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
        }

        private void btnRemoveEnvelope_Click(object sender, EventArgs e)
        {
            // Runs the cleanup because btnEnvelope is disabled after a build; the source parts
            // stay in the list and building is allowed again whenever parts are listed.
            ClearUnusedEnvelopeParts();
            btnRemoveEnvelope.Enabled = false;
            _isEnvelopeCreated = false;
            btnEnvelope.Enabled = lbPatches.Items.Count > 0;
        }

        #endregion
    }
}
