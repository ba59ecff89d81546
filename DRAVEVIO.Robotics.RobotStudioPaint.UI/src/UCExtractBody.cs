/*
 * Provides a panel for picking bodies out of a paint panel's parts in the graphics view and
 * extracting them into a new panel of the same workpiece. Picks arrive through the selection's
 * ObjectAdded event: a picked face is mapped to its owning body, and the body is toggled in
 * selectedFaceList, highlighted and counted. Extract, or Return in the graphics view or count box,
 * goes through Apply to ExtractPart, which asks for confirmation and calls
 * PartProcess.ExtractPart. It then builds a sibling panel holding the resulting parts.
 * ActivateControl wires selection, key and workpiece events and DeactivateControl unwires them, so
 * the two calls are expected to come in pairs. Both rely on the constructor having resolved a
 * panel and a workpiece.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using RobotStudio.API.Internal;
using static DRAVEVIO.Robotics.RobotStudio.Selection;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class UCExtractBody : UCBase
    {
        /// <summary>
        /// Tree node this control was opened on; its Tag supplies the panel, and ExtractPart passes
        /// it on as the base for naming the new panel.
        /// </summary>
        private NodePanel selectedNode;
        private PaintPanel paintPanel;
        private Button btnExtractPart;
        private PaintWorkpiece paintWorkPiece;
        private GroupBox groupBoxPartExtraction;
        private Label lblPaintParts;
        private Panel panelExtract;
        private TextBox txtPaintParts;
        /// <summary>
        /// Snapshot of the panel's part references taken in the constructor; SetColor walks only
        /// these parts, so parts added later are not recolored.
        /// </summary>
        private List<GraphicComponent> _graphicComponents;

        /// <summary>
        /// True when the panel references at least one part; together with a non-empty selection it
        /// gates the Extract and Clear buttons.
        /// </summary>
        private bool IsPartAvalable => paintPanel.PartRefs.ToList().Count > 0;

        /// <summary>
        /// Building the display name for extraction of panel.
        /// </summary>
        private string selectedWorkpiece => ResManager.GetString("LBL_WORKPIECE") + " : " + paintWorkPiece.Name;

        /// <summary>
        /// Holds the Body objects the user has toggled on; Selection_ObjectAdded stores the owning
        /// body even when a face was picked.
        /// </summary>
        private readonly IList<ProjectObject> selectedFaceList = new List<ProjectObject>();

        public UCExtractBody(NodePanel panel)
        {
            // Designer controls must exist before the fields below are used; the early return
            // leaves _graphicComponents null when the node is not a panel under a workpiece.
            InitializeComponent();
            selectedNode = panel;
            paintPanel = panel.Tag as PaintPanel;
            paintWorkPiece = paintPanel?.Parent as PaintWorkpiece;
            if (paintPanel == null || paintWorkPiece == null)
            {
                return;
            }
            _graphicComponents = new List<GraphicComponent>();
            _graphicComponents.AddRange(paintPanel.PartRefs);
        }

        /// <summary>
        /// Subscribing to store events
        /// </summary>
        private void Subscribe()
        {
            // Paired with UnSubscribe in DeactivateControl; a second ActivateControl without a
            // deactivate would attach the handler twice.
            paintWorkPiece.PanelModified += PaintWorkPiece_PanelModified;
        }

        /// <summary>
        /// Setting controls according to modification
        /// </summary>
        /// <param name="projectObject"></param>
        private void PaintWorkPiece_PanelModified(ProjectObject projectObject)
        {
            // A workpiece rename only refreshes the workpiece label; the rest of the handler runs
            // only for changes to this panel.
            if (paintWorkPiece.UniqueId == projectObject.UniqueId)
            {
                lbWorkpiece.Text = selectedWorkpiece;
            }

            if (paintPanel.UniqueId != projectObject.UniqueId)
            {
                return;
            }

            _lblPanelName.Text = paintPanel.Name;
            // Enabled state is recomputed from the current selection so a panel edit cannot leave
            // Extract enabled when the panel has lost its parts.
            UpdateButton(selectedFaceList.Count > 0 && IsPartAvalable, projectObject);
        }

        /// <summary>
        /// This method updates buttons and highlights the body.
        /// </summary>
        /// <param name="enable"></param>
        private void UpdateButton(bool enable, ProjectObject projectObject)
        {
            // The enable flag doubles as the pending-changes flag, which DeactivateControl checks
            // before closing.
            UcDataChanged = enable;
            btnExtractPart.Enabled = btnClear.Enabled = (selectedFaceList.Count > 0
                && IsPartAvalable);
            // If the modified object is itself a selected body, its highlight is left as is and no
            // recoloring happens.
            if (selectedFaceList.Contains(projectObject))
            {
                return;
            }
            // UcDataChanged was just set to enable, so when highlighting, SetColor skips selected
            // bodies, and when clearing, it resets every body.
            SetColor(enable);
        }

        /// <summary>
        /// This method sets color to default or highlight.
        /// </summary>
        /// <param name="highlight"></param>
        private void SetColor(bool highlight)
        {
            foreach (var graphicComponent in _graphicComponents)
            {
                // Each referenced component is cast to Part, so a non-Part entry in PartRefs would
                // throw here.
                foreach (Body body in ((Part)graphicComponent).Bodies)
                {
                    if (UcDataChanged && selectedFaceList.Contains(body))
                    {
                        continue;
                    }
                    DRAVEVIO.Robotics.RobotStudioPaint.Common.UIHelper.Highlight(body, highlight);
                }
            }
        }

        /// <summary>
        /// Unsubscribing event
        /// </summary>
        private void UnSubscribe()
        {
            paintWorkPiece.PanelModified -= PaintWorkPiece_PanelModified;
        }

        /// <summary>
        /// Initializes the UI control.
        /// </summary>
        private void InitializeUI()
        {
            // All visible texts come from the resource manager; the designer texts are only
            // placeholders.
            ControlHeaderText = ResManager.GetString("MSG_EXTRACT_HEADERTEXT");

            _btnClose.Text = ResManager.GetString("BTN_CLOSE");
            lbWorkpiece.Text = selectedWorkpiece;
            _lblPanelName.Text = paintPanel.Name;
            btnClear.Text = ResManager.GetString("CustomizedPoints_ClearAllPoints");
            btnExtractPart.Text = ResManager.GetString("BTN_EXTRACT");
            lblPaintParts.Text = ResManager.GetString("LBL_SELECTEDBODIESCOUNT");
            // The count box is read-only, so a white background is set explicitly to keep it from
            // looking disabled.
            txtPaintParts.BackColor = Color.White;
            txtPaintParts.Text = "0";
            txtPaintParts.TabStop = false;
            txtPaintParts.BorderStyle = BorderStyle.FixedSingle;
            UpdateColor();
            // Shows a notification in the graphics window when the global selection level is not
            // Body, since only body picks are acted on.
            if (CommonFunctions.ModeSelection != SelectionModes.Body)
            {
                ShowHideLabel(true, ResManager.GetString("MSG_ENABLE_SELECTIONLEVEL_BODYPART"));
            }

            this.BackColor = DRAVEVIO.Robotics.RobotStudioPaint.Common.UIHelper.GetBackGroundColor();
        }

        public override void ActivateControl()
        {
            // InitializeEdit runs first so the selection is cleared and the ObjectAdded handler
            // attached before the labels are filled in.
            InitializeEdit();
            InitializeUI();
            Subscribe();
        }

        public override void DeactivateControl()
        {
            UnSubscribe();
            // When a selection is still pending, the close request is raised before the state is
            // cleared.
            if (UcDataChanged)
            {
                SendClosePressed();
            }
            Clear();
            DeInitalizes();
            // Discards any undo steps collected while the control was open.
            PPUndo.UndoStepClear();
        }

        internal void DeInitalizes()
        {
            try
            {
                if (GraphicControl.ActiveGraphicControl != null)
                {
                    // Removes handlers attached by InitializeEdit and SetMode; exceptions are
                    // logged rather than thrown so deactivation always completes.
                    GraphicControl.ActiveGraphicControl.KeyPress -= ActiveGraphicControl_KeyPress;
                }
                SelectedObjects.ObjectAdded -= Selection_ObjectAdded;
                if (paintPanel != null)
                {
                    // By the time DeactivateControl gets here, Clear has emptied the selection
                    // list, so this loop has nothing to visit.
                    Highlight(false);
                    // An empty string is passed to drop any node highlight in the browser.
                    selectedNode.HighlightNode(string.Empty);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This method Initializes edit panel.
        /// </summary>
        private void InitializeEdit()
        {
            try
            {
                // Evaluated before SetMode clears the selection, so on a fresh activation with an
                // empty list both buttons start disabled.
                btnExtractPart.Enabled = btnClear.Enabled = (selectedFaceList.Count > 0 && IsPartAvalable);
                btnClear.Click += btnClear_Click;
                _btnClose.Click += _btnClose_Click;
                btnExtractPart.Click += btnExtractPart_Click;
                txtPaintParts.KeyPress += txtPaintParts_KeyPress;
                SelectedObjects.Clear();
                Helper.SetSelectionMode(SelectionModes.Body);
                // Detaching before attaching keeps exactly one key handler on the graphics control
                // across repeated activations.
                GraphicControl.ActiveGraphicControl.KeyPress -= ActiveGraphicControl_KeyPress;
                GraphicControl.ActiveGraphicControl.KeyPress += ActiveGraphicControl_KeyPress;
                SetMode(FunctionMode.ExtractPart);
                UcDataChanged = false;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        private void ActiveGraphicControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Exceptions from the key handling are logged so they do not escape into the
                // graphics control's event loop.
                ExtractSurface_KeyPress(sender, e);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// This method creates a new part based on the selected faces and extracts it from the main part
        /// in case of closed faces it will add new neighbor bodies.
        /// </summary>
        /// <param name="selectedNode"></param>
        private void ExtractPart(PanelBrowserNode selectedNode)
        {
            try
            {
                // Nothing happens unless bodies are selected and the global selection level is
                // still Body.
                if (selectedFaceList.Count > 0 && CommonFunctions.ModeSelection == SelectionModes.Body)
                {
                    // Chooses the singular or plural resource word; with 3 bodies the dialog gets
                    // 3 and the STR_BODIES text.
                    string bodyText = selectedFaceList.Count == 1 ? ResManager.GetString("STR_BODY") : ResManager.GetString("STR_BODIES");

                    if (UIHelper.ShowPPPMessageBox(string.Format(ResManager.GetString("MSG_EXTRACTPART_DIALOG"), selectedFaceList.Count, bodyText), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        if (PartProcess.ExtractPart(selectedFaceList, out List<Part> newListPart))
                        {
                            // Clears the old selection and highlights before the new parts are put
                            // into the selection.
                            ResetGUI();
                            CommonFunctions.ModeSelection = SelectionModes.Body;
                            string partcollection = string.Empty;
                            foreach (Part item in newListPart)
                            {
                                // The selection is cleared on every pass, so after the loop only
                                // the last new part remains selected.
                                SelectedObjects.Clear();
                                SelectedObjects.Add(item);
                                partcollection = partcollection + " " + item.Name;
                            }
                            if (newListPart.Count > 0)
                            {
                                // A new panel is created only when extraction produced parts;
                                // panel info is then written back as XML attributes.
                                ExtractNewPanelBasedonPaintPanel(selectedNode, newListPart);
                                PanelXmlHelper.AddPanelInfoAsAttributes();
                            }
                        }
                    }
                    else
                    {
                        // Declining the dialog also drops the current selection.
                        ResetGUI();
                    }
                }
            }
            catch (RobotStudioLicenseException ex)
            {
                // A licence failure is reported as a warning instead of an error log.
                Helper.OutputLog(LogMessageSeverity.Warning, ex.Message);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                // Runs on success, refusal and failure alike, so no partial undo history survives
                // an extraction attempt.
                PPUndo.UndoStepClear();
            }
        }
        
        /// <summary>
        /// Creates a new panel based on selectednode
        /// </summary>
        /// <param name="selectedNode"></param>
        /// <param name="newListPart"></param>
        private static void ExtractNewPanelBasedonPaintPanel(PanelBrowserNode selectedNode, List<Part> newListPart)
        {
            // A null node, a node without a parent or an empty part list is reported as a failed
            // extraction; a parent that is not a workpiece node does nothing silently.
            if (selectedNode != null && selectedNode.Parent != null && newListPart.Count > 0)
            {
                var nodeWorkpiece = selectedNode.Parent as NodeWorkpiece;
                var paintWorkPiece = (selectedNode?.Tag as PaintPanel)?.Parent as PaintWorkpiece;
                if (nodeWorkpiece != null)
                {
                    // The new name is derived from the source node's text and checked against the
                    // workpiece's existing panels.
                    var validPanelName = nodeWorkpiece.GetValidPanelNameBasedOnExisting(selectedNode.Text, paintWorkPiece);
                    var paintpanel = paintWorkPiece.CreatePanel(validPanelName);
                    foreach (var part in newListPart)
                    {
                        paintpanel.AddPartRef(part);
                        // The workpiece's graphic group is looked up again for each part; if it
                        // cannot be resolved, the part is still referenced by the panel but not
                        // added to the group.
                        var gfxGroup = Station.ActiveStation.GetObjectFromUniqueId(paintWorkPiece.WorkPieceUniqueId) as GraphicComponentGroup;
                        if (gfxGroup != null)
                        {
                            gfxGroup.GraphicComponents.Add(part);
                        }
                    }
                    Helper.OutputLog(LogMessageSeverity.Information, paintpanel.Name + " extracted");
                }
            }
            else
            {
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PANEL_EXTRACT_FAILED"));
            }
        }
        /// <summary>
        /// This method resets the class control.
        /// </summary>
        private void ResetGUI()
        {
            try
            {
                // Only Extract is disabled here; Clear leaves the count at zero and the highlights
                // removed.
                btnExtractPart.Enabled = false;
                Clear();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void Selection_ObjectAdded(object sender, SelectionEventArgs e)
        {
            // Picks of other kinds, such as parts or edges, are ignored.
            if (e.SelectionObject is Body || e.SelectionObject is Face)
            {
                Body body = GetBody(e.SelectionObject);
                if (body == null)
                {
                    return;
                }
                // The Any test does not depend on i, so the loop either acts on its first pass and
                // breaks, or repeats the same false test once per part reference.
                for (int i = 0; i < paintPanel.PartRefs.ToList().Count; i++)
                {
                    if (paintPanel.PartRefs.Any(X => (X as Part).Bodies.Contains(body)))
                    {
                        var selObj = body;
                        // Picking the same body again deselects it, so each click toggles
                        // membership and highlight.
                        if (selectedFaceList.Contains(selObj))
                        {
                            UIHelper.Highlight(selObj, false);
                            selectedFaceList.Remove(selObj);
                        }
                        else
                        {
                            UIHelper.Highlight(selObj, true);
                            selectedFaceList.Add(selObj);
                        }
                            
                        // Updates the count, the pending flag and the button states after every
                        // toggle.
                        SelectionChanged();
                        break;
                    }
                }
            }
        }

        private Body GetBody(object selectionObject)
        {
            Body body;
            // A picked face stands for its whole body, so picking several faces of one body
            // toggles that body each time.
            if (selectionObject is Face)
            {
                body = (selectionObject as Face).Body;
            }
            else
            {
                body =  selectionObject as Body;
            }

            return body;
        }

        /// <summary>
        /// This method shows or hides the label based on provided parameters 
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="message"></param>
        private void ShowHideLabel(bool visible, string message)
        {
            // Any existing notification is removed first, so calling with visible false just
            // clears it.
            UIEnvironment.HideNotificationArea();
            if (visible)
            {
                // The target window is found by type name; if none matches, null is passed as the
                // host window.
                var documentwindow = UIEnvironment.Windows.OfType<DocumentWindow>().FirstOrDefault((DocumentWindow w) => w.GetType().Name == "GraphicWindow");
                UIEnvironment.ShowNotificationArea(UI.Properties.RibbonImages.Warning, message, null, "UCExtractBody", documentwindow);
            }
            // The in-panel warning icon and label are always hidden, whichever branch ran.
            pbWarning.Visible = false;
            pbWarning.Image = null;
            lblWarning.Visible = false;
            lblWarning.Text = string.Empty;
        }

        /// <summary>
        /// Collects the selected part collection information and process accordingly.
        /// </summary>
        private void SelectionChanged()
        {
            try
            {
                // For example, two selected bodies show "2" and mark the control as having pending
                // changes; an empty list shows "0" and clears the flag.
                if (selectedFaceList.Count > 0)
                {
                    txtPaintParts.Text = selectedFaceList.Count.ToString();
                    // Selecting the text keeps the count box ready for key input, so Return and
                    // Escape reach txtPaintParts_KeyPress.
                    txtPaintParts.SelectAll();
                    UcDataChanged = true;
                }
                else
                {
                    txtPaintParts.Text = "0";
                    UcDataChanged = false;
                }

                btnExtractPart.Enabled = btnClear.Enabled = (selectedFaceList.Count > 0 && IsPartAvalable);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// On key press event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExtractSurface_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Return triggers the same path as the Extract button and Escape requests a close;
                // all other keys are ignored.
                if (e.KeyChar == (char)Keys.Return)
                {
                    btnExtractPart_Click(sender, e);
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

        private void btnExtractPart_Click(object sender, EventArgs e)
        {
            Apply();
        }

        public override void Apply()
        {
            // The caller's cursor is saved so it can be restored even when extraction fails.
            Cursor cursor = Cursor.Current;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                ExtractPart(selectedNode);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                Cursor.Current = cursor;
                // ExtractPart may change the selection mode, so Body mode is set again and the
                // pending flag cleared whatever the outcome.
                Helper.SetSelectionMode(SelectionModes.Body);
                UcDataChanged = false;
            }
        }

        private void txtPaintParts_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Shares the Return and Escape handling with the graphics view.
                ExtractSurface_KeyPress(sender, e);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Sets the specified mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        private void SetMode(FunctionMode mode)
        {
            try
            {
                // Clearing the selection first means no earlier pick is fed to the ObjectAdded
                // handler.
                SelectedObjects.Clear();
                if (FunctionMode.ExtractPart == mode)
                {
                    // Switches the global mode to Body, and logs that it did so, only when the
                    // picker is on another level.
                    if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode != SelectionModes.Body)
                    {
                        CommonFunctions.AddLog(ResManager.GetString("MSG_SELECTIONMODE_BODY"));
                        CommonFunctions.ModeSelection = SelectionModes.Body;
                    }
                }
                // Detaching before attaching prevents a second ObjectAdded subscription on
                // repeated activation.
                SelectedObjects.ObjectAdded -= Selection_ObjectAdded;
                SelectedObjects.ObjectAdded += Selection_ObjectAdded;
                ResetGUI();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Updates the node color
        /// </summary>
        private void UpdateColor()
        {
            // With a resolved panel this clears the notification area and the in-panel warning.
            if (paintPanel != null)
            {
                ShowHideLabel(false, string.Empty);
            }
        }

        /// <summary>
        /// Highlights the parts so that the selected parts stands out. 
        /// </summary>
        /// <param name="highight"></param>
        private void Highlight(bool highight)
        {
            // Treats each selection entry as a Part and sets the highlight on every body it owns.
            foreach (Part item in selectedFaceList.Cast<Part>())
            {
                foreach (IGfxObject body in item.Bodies)
                {
                    UIHelper.Highlight((Body)body, highight);
                }
            }
        }
        /// <summary>
        /// This method clears the selected parts. 
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// This method clears the selected parts. 
        /// </summary>
        private void Clear()
        {
            // Highlights are removed before the list is emptied; afterwards nothing remembers
            // which bodies were lit.
            foreach (var item in selectedFaceList)
            {
                if (item is Body)
                {
                    UIHelper.Highlight(item as IGfxObject, false);
                }
            }
            selectedFaceList.Clear();
            // The global selection is cleared too, so the graphics view and the count agree.
            SelectedObjects.Clear();
            txtPaintParts.Text = "0";
            ShowHideLabel(false, string.Empty);
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            // Closing goes through the same request used by Escape and by deactivation with
            // pending changes.
            SendClosePressed();
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Label _lblPanelName;
        private Button _btnClose;
        private Button btnClear;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lbWorkpiece;
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// The warning icon and label are set only in ShowHideLabel, which always hides them;
        /// notifications are shown in the graphics window.
        /// </summary>
        private PictureBox pbWarning;
        private Label lblWarning;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelExtract = new System.Windows.Forms.Panel();
            this.groupBoxPartExtraction = new System.Windows.Forms.GroupBox();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtPaintParts = new System.Windows.Forms.TextBox();
            this.lbWorkpiece = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClear = new System.Windows.Forms.Button();
            this._btnClose = new System.Windows.Forms.Button();
            this.btnExtractPart = new System.Windows.Forms.Button();
            this._lblPanelName = new System.Windows.Forms.Label();
            this.lblPaintParts = new System.Windows.Forms.Label();
            this.panelExtract.SuspendLayout();
            this.groupBoxPartExtraction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelExtract
            // 
            this.panelExtract.Controls.Add(this.groupBoxPartExtraction);
            this.panelExtract.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExtract.Location = new System.Drawing.Point(0, 0);
            this.panelExtract.Name = "panelExtract";
            this.panelExtract.Size = new System.Drawing.Size(270, 300);
            this.panelExtract.TabIndex = 0;
            // 
            // groupBoxPartExtraction
            // 
            this.groupBoxPartExtraction.Controls.Add(this.pbWarning);
            this.groupBoxPartExtraction.Controls.Add(this.lblWarning);
            this.groupBoxPartExtraction.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxPartExtraction.Controls.Add(this.lbWorkpiece);
            this.groupBoxPartExtraction.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxPartExtraction.Controls.Add(this._lblPanelName);
            this.groupBoxPartExtraction.Controls.Add(this.lblPaintParts);
            this.groupBoxPartExtraction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPartExtraction.Location = new System.Drawing.Point(0, 0);
            this.groupBoxPartExtraction.Name = "groupBoxPartExtraction";
            this.groupBoxPartExtraction.Size = new System.Drawing.Size(270, 300);
            this.groupBoxPartExtraction.TabIndex = 43;
            this.groupBoxPartExtraction.TabStop = false;
            // 
            // pbWarning
            // 
            this.pbWarning.Location = new System.Drawing.Point(9, 251);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(42, 27);
            this.pbWarning.TabIndex = 61;
            this.pbWarning.TabStop = false;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Location = new System.Drawing.Point(49, 202);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(0, 20);
            this.lblWarning.TabIndex = 60;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.txtPaintParts, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(9, 146);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(252, 28);
            this.tableLayoutPanel2.TabIndex = 59;
            // 
            // txtPaintParts
            // 
            this.txtPaintParts.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.txtPaintParts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPaintParts.Location = new System.Drawing.Point(3, 3);
            this.txtPaintParts.Name = "txtPaintParts";
            this.txtPaintParts.ReadOnly = true;
            this.txtPaintParts.Size = new System.Drawing.Size(246, 26);
            this.txtPaintParts.TabIndex = 1;
            // 
            // lbWorkpiece
            // 
            this.lbWorkpiece.AutoSize = true;
            this.lbWorkpiece.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWorkpiece.Location = new System.Drawing.Point(9, 72);
            this.lbWorkpiece.Name = "lbWorkpiece";
            this.lbWorkpiece.Size = new System.Drawing.Size(89, 23);
            this.lbWorkpiece.TabIndex = 57;
            this.lbWorkpiece.Text = "Workpiece";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.12033F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.26971F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.19502F));
            this.tableLayoutPanel1.Controls.Add(this.btnClear, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._btnClose, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnExtractPart, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(21, 193);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(241, 36);
            this.tableLayoutPanel1.TabIndex = 55;
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClear.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(3, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(69, 30);
            this.btnClear.TabIndex = 54;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // _btnClose
            // 
            this._btnClose.BackColor = System.Drawing.SystemColors.Control;
            this._btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnClose.Location = new System.Drawing.Point(163, 3);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 30);
            this._btnClose.TabIndex = 53;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            // 
            // btnExtractPart
            // 
            this.btnExtractPart.BackColor = System.Drawing.SystemColors.Control;
            this.btnExtractPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExtractPart.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExtractPart.Location = new System.Drawing.Point(78, 3);
            this.btnExtractPart.Name = "btnExtractPart";
            this.btnExtractPart.Size = new System.Drawing.Size(79, 30);
            this.btnExtractPart.TabIndex = 2;
            this.btnExtractPart.Text = "Extract";
            this.btnExtractPart.UseVisualStyleBackColor = true;
            // 
            // _lblPanelName
            // 
            this._lblPanelName.AutoSize = true;
            this._lblPanelName.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPanelName.Location = new System.Drawing.Point(6, 9);
            this._lblPanelName.Name = "_lblPanelName";
            this._lblPanelName.Size = new System.Drawing.Size(96, 45);
            this._lblPanelName.TabIndex = 52;
            this._lblPanelName.Text = "Panel";
            // 
            // lblPaintParts
            // 
            this.lblPaintParts.AutoSize = true;
            this.lblPaintParts.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPaintParts.Location = new System.Drawing.Point(9, 101);
            this.lblPaintParts.Name = "lblPaintParts";
            this.lblPaintParts.Size = new System.Drawing.Size(227, 25);
            this.lblPaintParts.TabIndex = 47;
            this.lblPaintParts.Text = "Number of selected bodies";
            // 
            // UCExtractBody
            // 
            this.Controls.Add(this.panelExtract);
            this.MinimumSize = new System.Drawing.Size(162, 110);
            this.Name = "UCExtractBody";
            this.Size = new System.Drawing.Size(270, 300);
            this.panelExtract.ResumeLayout(false);
            this.groupBoxPartExtraction.ResumeLayout(false);
            this.groupBoxPartExtraction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer component container; the event handlers are detached in
            // DeactivateControl, not here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
