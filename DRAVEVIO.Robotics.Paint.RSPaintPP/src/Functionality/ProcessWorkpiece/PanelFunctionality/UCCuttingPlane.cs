/*
 * Lets the user pick a workpiece and one of its panels, set how many cutting planes (0 to 5) run
 * along the short, long and middle edges, then preview, apply or clear them. The Apply button has
 * two modes tracked by isPreview. In preview mode it builds a ClippingNumber from the three
 * spinners, selects the panel's parts and asks PartProcess to draw the planes. If that yields a
 * non-empty plane group, the button switches to apply mode, which splits the panel, clears the
 * planes, saves panel info and rebuilds the panel list. Changing the workpiece, panel list or
 * counts while a preview is pending first asks whether to apply it. The chosen panel's parts are
 * tinted Ivory and set back to defaultColor when the panel is left.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using System.Drawing;
using System.Linq;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality
{
    /// <summary>
    /// Combo boxes, spinners and buttons share state through selectedNode, isPreview and the
    /// station's plane group, so event handlers can re-enter one another through programmatic
    /// selection changes.
    /// </summary>
    public class UCCuttingPlane : SettingEditor
    {
        /// <summary>
        /// Name of the station graphic group that holds previewed planes; Preview counts its
        /// children to decide the mode and ClearObjects removes it.
        /// </summary>
        private const string meshModelClippingPlane = "MeshModel_ClippingPlane";
        /// <summary>
        /// Attribute key on the bounding-box group whose value is cached in selectedNode.Tag
        /// between previews.
        /// </summary>
        private const string attributeName = "BoundingBoxValues";
        /// <summary>
        /// Name of the bounding-box group looked up by Preview before and after plane creation.
        /// </summary>
        private const string meshModel_BoundingBox = "MeshModel_BoundingBox";

        /// <summary>
        /// Panel whose parts are selected, split and recolored; set by the constructor or by
        /// choosing a NodePanel in cbPanelList, and its Tag caches the bounding-box attribute.
        /// </summary>
        private NodePanel selectedNode;
        private ProjectObject po;
        /// <summary>
        /// Captured once when the control is built, so later plane lookups use that station.
        /// </summary>
        private readonly Station station = Project.ActiveProject as Station;
        /// <summary>
        /// True means btnApply runs Preview; false means planes are shown and btnApply runs Apply,
        /// and ConfirmChanges prompts before other changes.
        /// </summary>
        private bool isPreview = true;
        /// <summary>
        /// Color given back to panel parts when they stop being highlighted; it is taken from a
        /// panel's first part before that panel is tinted, or from the selected workpiece's first
        /// child when no panel is chosen.
        /// </summary>
        private Color defaultColor = Color.Gray;

        private System.ComponentModel.IContainer components;
        private Panel pnlCuttingPlanes;
        private Label _lblX;
        private Label _lblY;
        private NumericUpDown _numUpDownX;
        private NumericUpDown _numUpDownY;
        private GroupBox _gbCuttingPlane;
        private Label _lblPanelName;
        private TableLayoutPanel tableLayoutPanel1;
        private ComboBox cbPanelList;
        private ComboBox cbWorkpiece;
        private Label lbWorkpiece;
        private TableLayoutPanel tableLayoutPanel2;
        private Button _btnClear;
        private GroupBox gbAdvanced;
        private Button btnMore;
        private Button _btnClose;
        private Button btnApply;
        private UCPlanes ucPlanes1;
        private Label _lblZ;
        private NumericUpDown _numUpDownZ;

        public UCCuttingPlane()
        {
            // Controls must exist before InitializeEdit writes to them.
            InitializeComponent();
            Helper.SetSelectionMode(SelectionModes.Surface);
            InitializeEdit();

            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Sets selectedNode before InitializeEdit so PopulateWorkpieces and PopulatePanels can
        /// preselect this panel's workpiece and the panel itself.
        /// </summary>
        public UCCuttingPlane(NodePanel panel)
        {
            InitializeComponent();
            selectedNode = panel;
            if (panel != null && panel.PartCollection.Count > 0)
            {
                defaultColor = ((GraphicComponent)panel.PartCollection[0].RsPart).Color;
            }
            Helper.SetSelectionMode(SelectionModes.Surface);
            InitializeEdit();

            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        public override string Title
        {
            get
            {
                return ResManager.GetString("TITLE_CUTTINGPLANE");
            }
        }

        /// <summary>
        /// Initialise the editor, populates the workpieces and panels combo
        /// </summary>
        private void InitializeEdit()
        {
            // Order matters: setting a workpiece in PopulateWorkpieces raises
            // SelectedIndexChanged, which fills the panel list and can select a panel, so labels
            // and spinners are set up first.
            InitializeDefaults();
            PopulateWorkpieces();
            ucPlanes1.Reset();
        }

        /// <summary>
        /// Localizing the strings
        /// </summary>
        private void InitializeDefaults()
        {
            _numUpDownX.Value = 0;
            // Each assignment that changes a value raises the shared ValueChanged handler; a
            // long-edge count of 1 keeps the three counts from all being zero, so Apply stays
            // enabled.
            _numUpDownY.Value = 1; //always shows last axos of cutting plane
            _numUpDownZ.Value = 0;
            _btnClear.Enabled = false;
            btnApply.Enabled = true;
            btnApply.Text = ResManager.GetString("BTN_PREVIEW");
            _btnClear.Text = ResManager.GetString("CustomizedPoints_ClearAllPoints");
            _btnClose.Text = ResManager.GetString("BTN_CLOSE");
            lbWorkpiece.Text = ResManager.GetString("LBL_WORKPIECE");
            _lblPanelName.Text = ResManager.GetString("RIBBON_CREATEPANEL");
            _lblX.Text = ResManager.GetString("LBL_SHORTEDGE");
            _lblY.Text = ResManager.GetString("LBL_LONGEDGE");
            _lblZ.Text = ResManager.GetString("LBL_MIDDLEEDGE");
            _gbCuttingPlane.Text = ResManager.GetString("GBMSG_NUMBEROFCUTTINGPLANES");
        }

        /// <summary>
        /// Reset and defaults on deactivation of the control
        /// </summary>
        public void DeactivateControl()
        {
            // ClearObjects tints the panel Ivory, and the loop below then overrides that with
            // defaultColor.
            ClearObjects();

            var selectedPanel = cbPanelList.SelectedItem as NodePanel;
            if (selectedPanel != null)
            {
                foreach (PaintPart part in selectedPanel.PartCollection)
                {
                    ((GraphicComponent)part.RsPart).Color = defaultColor;
                }
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // isPreview picks which step the same button performs.
            if (!isPreview)
            {
                Apply();
            }
            else
            {
                Preview();
            }
        }

        /// <summary>
        /// Previews the cutting planes.
        /// </summary>
        private void Preview()
        {
            // Saved so the cursor is restored in finally even when plane creation throws.
            Cursor cursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Counts are read before ReSelectPanel changes the selection.
                ClippingNumber clippingNumber = PreviewCuttingPlanes();
                bool isClearGrComponent = false;
                ReSelectPanel();
                
                // With no cached value, CreateCuttingPlane gets true as its third argument and the
                // resulting attribute is cached afterwards; with a cached value, the string is
                // written back onto the bounding-box group before planes are made.
                if (selectedNode.Tag == null)
                {
                    isClearGrComponent = true;
                }
                else
                {
                    GraphicComponentGroup boundingBox = CommonFunctions.RetrieveGraphicComponentGroup(meshModel_BoundingBox, true);
                    string attrNameString = selectedNode.Tag as string;
                    boundingBox.Attributes.Add(attributeName, attrNameString);
                }
                    
                // Relies on ReSelectPanel above having filled the selection with this panel's
                // parts.
                IList<ProjectObject> componentList = CommonFunctions.RetrievePartListFromSelection();
                PartProcess.CreateCuttingPlane(componentList, clippingNumber);

                if (isClearGrComponent)
                {
                    GraphicComponentGroup boundingBox = CommonFunctions.RetrieveGraphicComponentGroup(meshModel_BoundingBox, true);
                    selectedNode.Tag = boundingBox.Attributes[attributeName];
                }
                
                // Switches to apply mode only when the plane group exists and has at least one
                // child; otherwise the button stays in preview mode.
                if (station.GraphicComponents.Contains(meshModelClippingPlane))
                {
                    GraphicComponent clippingGroup;
                    station.GraphicComponents.TryGetGraphicComponent(meshModelClippingPlane, out clippingGroup);
                    if (clippingGroup != null)
                    {
                        GraphicComponentGroup clippingGrComponent = clippingGroup as GraphicComponentGroup;
                        if (clippingGrComponent != null && clippingGrComponent.GraphicComponents.Count > 0)
                        {
                            _btnClear.Enabled = true;
                            btnApply.Text = ResManager.GetString("BTN_APPLY");
                            isPreview = false;

                            //Set the plane values
                            ucPlanes1.InitUI(true);
                        }
                        else
                        {
                            _btnClear.Enabled = false;
                        }
                    }
                }

            }
            catch (RobotStudioLicenseException licenseException)
            {
                // License failures are logged as warnings rather than errors.
                PaintAddin.OutputLog(LogMessageSeverity.Warning, licenseException.Message);
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
            finally
            {
                Cursor.Current = cursor;
                // Runs even after failure, so the selection ReSelectPanel built never outlives the
                // preview.
                Selection.SelectedObjects.Clear();
                PaintAddin.UndoStepCLear();
            }
        }

        /// <summary>
        /// Re-selects the current panel in the tree to highlight the cutting planes and
        /// to enable this panel in cutting planes to get processed properly
        /// </summary>
        private void ReSelectPanel()
        {
            // The selection is replaced, not extended; with no selectedNode it is left empty.
            Selection.SelectedObjects.Clear();
            if (selectedNode != null)
            {
                foreach (PaintPart paintPart in selectedNode.PartCollection)
                {
                    Selection.SelectedObjects.Add(paintPart.RsPart);
                }
            }
        }

        /// <summary>
        /// Preparation of cutting planes parameters.
        /// </summary>
        /// <returns></returns>
        private ClippingNumber PreviewCuttingPlanes()
        {
            ClippingNumber clippingNumber;
            // Each spinner value is rounded to zero decimals, formatted and parsed back to an int,
            // e.g. 2 becomes "2" then 2. Arguments go in short, long, middle order, so the
            // defaults 0, 1, 0 give ClippingNumber(0, 1, 0).
            decimal x = System.Math.Round(_numUpDownX.Value, 0);

            clippingNumber =
                new ClippingNumber(int.Parse(x.ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture),
                    int.Parse(System.Math.Round(_numUpDownY.Value, 0).ToString(CultureInfo.CurrentCulture),
                        CultureInfo.CurrentCulture),
                    int.Parse(System.Math.Round(_numUpDownZ.Value, 0).ToString(CultureInfo.CurrentCulture),
                        CultureInfo.CurrentCulture));
            return clippingNumber;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Also reached from Esc through CuttingPlane_KeyPress.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
        }

        /// <summary>
        /// Split panel algorithm.
        /// </summary>
        private void Apply()
        {
            // Steps run in order: reselect the parts, split, remove the planes and return to
            // preview mode, save panel attributes, then rebuild the panel list because the split
            // changes the workpiece's panel nodes.
            Cursor cursorStatus = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

               //Re-stablish selection for H functionality 
                ReSelectPanel();

                SplitPanel.SplitPanelByMechanism(selectedNode);
                //Clears the bounding box if any and removes the cutting plane
                ClearObjects();

                // Serialize panel info as attributes
                PanelSerialization.AddPanelInfoAsAttributes();

                // Reselects selectedNode if it is still a child of the workpiece, otherwise leaves
                // the placeholder selected.
                PopulatePanels();
                
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
            finally
            {
                Cursor.Current = cursorStatus;
                PaintAddin.UndoStepCLear();
            }
        }

        private void CuttingPlane_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Character 27 is Escape; the handler is attached to all three spinners and to the
                // control itself.
                if (e.KeyChar == (Char)27)
                {
                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                }
            }
            catch (Exception exception)
            {
                //We do not expect this to happen, but just in case something goes wrong
                PaintAddin.ErrorLog(exception);
            }
        }

        private void _btnClear_Click(object sender, EventArgs e)
        {
            ClearObjects();
        }

        /// <summary>
        /// Restores the original state with out cutting planes and the survace color.
        /// </summary>
        private void ClearObjects()
        {
            // Puts the editor back into preview mode: removes the plane group, tints the current
            // panel Ivory, disables Clear and resets ucPlanes1. Only SystemException is caught.
            try
            {
                //Clear the cutting plane.
                if (station.GraphicComponents.Contains(meshModelClippingPlane))
                {
                    GraphicComponent clippingGroup;
                    station.GraphicComponents.TryGetGraphicComponent(meshModelClippingPlane, out clippingGroup);
                    if (clippingGroup != null)
                    {
                        station.GraphicComponents.Remove(clippingGroup);
                        PaintAddin.UndoStepCLear();
                    }
                }

                // Uses the combo's item, which can differ from selectedNode when the placeholder
                // is selected.
                var selectedPanel = cbPanelList.SelectedItem as NodePanel;
                if (selectedPanel != null)
                {
                    foreach (PaintPart part in selectedPanel.PartCollection)
                    {
                        ((GraphicComponent)part.RsPart).Color = Color.Ivory;
                    }
                }

                _btnClear.Enabled = false;
                btnApply.Text = ResManager.GetString("BTN_PREVIEW");
                isPreview = true;
                //Reset the plane settings
                ucPlanes1.Reset();
                Selection.SelectedObjects.Clear();
            }
            catch (SystemException exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        /// <summary>
        ///  Disable the preview button if the input value is zero in all the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _numUpDownX_ValueChanged(object sender, EventArgs e)
        {
            // Shared by all three spinners. A pending preview is offered first; if the user
            // declines, the preview is cleared and button states are left as ClearObjects set
            // them.
            if (ConfirmChanges())
                return;

            NumericUpDown numricUpDown = sender as NumericUpDown;
            if (numricUpDown != null)
            {
                // An out-of-range value is logged and replaced by the spinner's Maximum, 5 as set
                // in InitializeComponent.
                if ((numricUpDown.Value >= numricUpDown.Minimum) && (numricUpDown.Value <= numricUpDown.Maximum))
                {
                }
                else
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_BRUSH_INVALID_VALUES"));
                    numricUpDown.Value = (decimal)numricUpDown.Maximum;
                }
            }
            // With all three counts at zero there is nothing to preview, so both Apply and Clear
            // are disabled.
            if (_numUpDownX.Value == 0 && _numUpDownY.Value == 0 && _numUpDownZ.Value == 0)
            {
                _btnClear.Enabled = false;
                btnApply.Enabled = false;
                return;
            }
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Loads combo box with the panel list.
        /// </summary>
        private void cbPanelList_Click(object sender, EventArgs e)
        {
            // Rebuilding the list resets its selection, which fires SelectedIndexChanged and
            // recolors the panels.
            if (ConfirmChanges())
                return;
            
            PopulatePanels();
        }

        /// <summary>
        /// Validates the cutting plane previews are Applied.
        /// </summary>
        /// <returns></returns>
        private bool ConfirmChanges()
        {
            //If preview
            if (!isPreview)
            {
                // Returns false when nothing is pending or after Yes has applied the planes, so
                // the caller carries on; returns true only after No has discarded them, telling
                // the caller to stop.
                DialogResult dr = MessageBox.Show(ResManager.GetString("MSG_APPLY_CHANGES"), "Painting Powerpac",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dr == DialogResult.Yes)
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
        /// Builds a list of the panels in a workpiece
        /// </summary>
        private void PopulatePanels()
        {
            // Index 0 is always the placeholder string when a workpiece is selected; with no
            // workpiece the list stays empty.
            cbPanelList.Items.Clear();
            cbPanelList.DisplayMember = "Name";
            GraphicComponent workpiece = cbWorkpiece.SelectedItem as GraphicComponent;
            if (workpiece != null)
            {
                cbPanelList.Items.Add("<Select Panel>"); //panel list to include <select panel>
                cbPanelList.SelectedItem = "<Select Panel>";
                foreach (NodeWorkpiece nodeWorkpiece in NodeWorkpieces.Instance.Nodes)
                {
                    // Workpiece nodes are matched to the combo item by name, ignoring case.
                    if (nodeWorkpiece.Component.Name.Equals(workpiece.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        foreach (NodePanel panel in nodeWorkpiece.Nodes)
                        {
                            cbPanelList.Items.Add(panel);
                            // Reference match with the current panel keeps it selected after a
                            // rebuild, such as after a split.
                            if (panel == selectedNode)
                            {
                                cbPanelList.SelectedItem = panel;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a list of the workpieces
        /// </summary>
        private void PopulateWorkpieces()
        {
            cbWorkpiece.Items.Clear();
            WorkPieces workPieces = NodeWorkpieces.Instance.ComponentCollection;
            
            foreach (WorkPiece wp in workPieces)
            {
                // Only components that have children are listed, and each only once.
                if (wp.ProjectComponent != null && wp.ProjectComponent.Children.Any())
                {
                    if (!cbWorkpiece.Items.Contains(wp.ProjectComponent))
                    {
                        cbWorkpiece.Items.Add(wp.ProjectComponent);
                    }
                }
            }

            // Prefers the workpiece that owns the given panel, falling back to the first entry.
            if (selectedNode != null && selectedNode.Parent is NodeWorkpiece)
            {
                var nodeWorkpiece = (NodeWorkpiece)selectedNode.Parent;
                if (cbWorkpiece.Items.Contains(nodeWorkpiece.Component))
                {
                    cbWorkpiece.SelectedItem = nodeWorkpiece.Component;
                }
                else
                {
                    cbWorkpiece.SelectedIndex = 0;
                }
            }
            else if (cbWorkpiece.Items.Count > 0)
            {
                cbWorkpiece.SelectedIndex = 0;
            }
            
            // When no panel is chosen, takes the first child's color of the chosen workpiece group
            // as the color used for un-highlighting.
            if (!(cbPanelList.SelectedItem is NodePanel) && cbWorkpiece.SelectedItem is GraphicComponentGroup workpiece && workpiece.GraphicComponents.Count > 0)
            {
                defaultColor = workpiece.GraphicComponents[0].Color;
            }
        }

        /// <summary>
        /// Focus to combo box selected panel 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbPanelList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Attached to SelectedIndexChanged, so it also runs when PopulatePanels selects items
            // in code.
            var newSelectedPanel = cbPanelList.SelectedItem as NodePanel;
            //Restore default color for previously selected panel
            if (selectedNode != null)
            {
                foreach (PaintPart part in selectedNode.PartCollection)
                {
                    ((GraphicComponent)part.RsPart).Color = defaultColor;
                }
            }

            // Apply is enabled only for a real panel: with items placeholder, A and B, choosing A
            // enables it, choosing the placeholder disables it.
            btnApply.Enabled = ((cbPanelList.Items.Count > 1) && !cbPanelList.SelectedItem.ToString().Equals("<Select Panel>"));

            // Choosing the placeholder leaves selectedNode unchanged.
            if (newSelectedPanel != null)
            {
                selectedNode = newSelectedPanel;
                defaultColor = ((GraphicComponent)selectedNode.PartCollection[0].RsPart).Color;

                /* 
                   Get the last part of a selected panel and select it
                   This is a workaround to make RS recreate the selection 3D graphics. 
                   This is done only when custom color is applied to a panel
                   P106559 - RS doesn't render to correct selection when software is loaded the first time
                */
                Selection.SelectedObjects.Clear();
                // Uses the last part of the panel, so the panel must have at least one part.
                Selection.SelectedObjects.Add(selectedNode.PartCollection[selectedNode.PartCollection.Count - 1].RsPart);
                // Runs the ViewExamine command on the single selected part before the selection is
                // cleared again.
                CommandBarButton viewFitButton = CommandBarButton.FromID("ViewExamine");
                viewFitButton.Execute();

                Selection.SelectedObjects.Clear();
                foreach (PaintPart part in selectedNode.PartCollection)
                {
                    ((GraphicComponent)part.RsPart).Color = Color.Ivory;
                }
            }
        }

        /// <summary>
        /// Focus to newly selected workpiece in combo box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbWorkpiece_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Asked first so a pending preview on the old workpiece is applied or discarded
                // before the panel list changes.
                ConfirmChanges();
                
                PopulatePanels();
                // Runs after PopulatePanels; Apply is enabled only when a panel is selected.
                UpdateButtonStatus();
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }

        /// <summary>
        /// Button-row position used while the advanced plane editor is shown.
        /// </summary>
        private Point tblPoint = new Point();

        private void button1_Click(object sender, EventArgs e)
        {
            // Toggles on the button's current text: when it reads the localized "more" text,
            // ucPlanes1 is shown and the button row moves to tblPoint; otherwise ucPlanes1 is
            // hidden and the row moves up to ucPlanes1's top.
            if (btnMore.Text == ResManager.GetString("BTN_MORE") )
            {
                btnMore.Text = ResManager.GetString("BTN_LESS");
                ucPlanes1.Visible = true;
                tableLayoutPanel1.Location = tblPoint;
            }
            else
            {
                btnMore.Text = ResManager.GetString("BTN_MORE");
                ucPlanes1.Visible = false;
                tableLayoutPanel1.Location = new Point(tblPoint.X, ucPlanes1.Location.Y);
            }
        }

        /// <summary>
        /// Enables or Disables the Cutting plane button if there is Selection
        /// </summary>
        private void UpdateButtonStatus()
        {
            // Enables Apply only when a panel, not the placeholder, is selected.
            btnApply.Enabled = cbPanelList.SelectedItem is NodePanel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: spinners allow 0 to 5 and share one ValueChanged handler and the Esc
        /// handler; btnMore, gbAdvanced and ucPlanes1 start hidden; the panel combo's
        /// SelectedIndexChanged and Click go to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblPanelName = new System.Windows.Forms.Label();
            this.pnlCuttingPlanes = new System.Windows.Forms.Panel();
            this.btnMore = new System.Windows.Forms.Button();
            this.gbAdvanced = new System.Windows.Forms.GroupBox();
            this.cbWorkpiece = new System.Windows.Forms.ComboBox();
            this.lbWorkpiece = new System.Windows.Forms.Label();
            this._gbCuttingPlane = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._lblX = new System.Windows.Forms.Label();
            this._lblZ = new System.Windows.Forms.Label();
            this._lblY = new System.Windows.Forms.Label();
            this._numUpDownY = new System.Windows.Forms.NumericUpDown();
            this._numUpDownZ = new System.Windows.Forms.NumericUpDown();
            this._numUpDownX = new System.Windows.Forms.NumericUpDown();
            this.cbPanelList = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnClear = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.ucPlanes1 = new UCPlanes();
            this.pnlCuttingPlanes.SuspendLayout();
            this._gbCuttingPlane.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownX)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblPanelName
            // 
            this._lblPanelName.AutoSize = true;
            this._lblPanelName.Location = new System.Drawing.Point(10, 50);
            this._lblPanelName.Name = "_lblPanelName";
            this._lblPanelName.Size = new System.Drawing.Size(34, 13);
            this._lblPanelName.TabIndex = 44;
            this._lblPanelName.Text = "Panel";
            // 
            // pnlCuttingPlanes
            // 
            this.pnlCuttingPlanes.Controls.Add(this.ucPlanes1);
            this.pnlCuttingPlanes.Controls.Add(this.btnMore);
            this.pnlCuttingPlanes.Controls.Add(this.gbAdvanced);
            this.pnlCuttingPlanes.Controls.Add(this.cbWorkpiece);
            this.pnlCuttingPlanes.Controls.Add(this.lbWorkpiece);
            this.pnlCuttingPlanes.Controls.Add(this._gbCuttingPlane);
            this.pnlCuttingPlanes.Controls.Add(this.cbPanelList);
            this.pnlCuttingPlanes.Controls.Add(this.tableLayoutPanel1);
            this.pnlCuttingPlanes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCuttingPlanes.Location = new System.Drawing.Point(0, 0);
            this.pnlCuttingPlanes.Name = "pnlCuttingPlanes";
            this.pnlCuttingPlanes.Size = new System.Drawing.Size(300, 222);
            this.pnlCuttingPlanes.TabIndex = 40;
            // 
            // btnMore
            // 
            this.btnMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMore.Location = new System.Drawing.Point(208, 222);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(75, 23);
            this.btnMore.TabIndex = 47;
            this.btnMore.Text = "More >>";
            this.btnMore.UseVisualStyleBackColor = true;
            this.btnMore.Visible = false;
            this.btnMore.Click += new System.EventHandler(this.button1_Click);
            // 
            // gbAdvanced
            // 
            this.gbAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAdvanced.Location = new System.Drawing.Point(13, 229);
            this.gbAdvanced.Name = "gbAdvanced";
            this.gbAdvanced.Size = new System.Drawing.Size(189, 14);
            this.gbAdvanced.TabIndex = 48;
            this.gbAdvanced.TabStop = false;
            this.gbAdvanced.Visible = false;
            // 
            // cbWorkpiece
            // 
            this.cbWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWorkpiece.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkpiece.FormattingEnabled = true;
            this.cbWorkpiece.Location = new System.Drawing.Point(10, 25);
            this.cbWorkpiece.Name = "cbWorkpiece";
            this.cbWorkpiece.Size = new System.Drawing.Size(265, 21);
            this.cbWorkpiece.TabIndex = 45;
            this.cbWorkpiece.SelectedIndexChanged += new System.EventHandler(this.cbWorkpiece_SelectedIndexChanged);
            // 
            // lbWorkpiece
            // 
            this.lbWorkpiece.AutoSize = true;
            this.lbWorkpiece.Location = new System.Drawing.Point(7, 7);
            this.lbWorkpiece.Name = "lbWorkpiece";
            this.lbWorkpiece.Size = new System.Drawing.Size(59, 13);
            this.lbWorkpiece.TabIndex = 46;
            this.lbWorkpiece.Text = "Workpiece";
            // 
            // _gbCuttingPlane
            // 
            this._gbCuttingPlane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._gbCuttingPlane.Controls.Add(this.tableLayoutPanel2);
            this._gbCuttingPlane.Location = new System.Drawing.Point(7, 101);
            this._gbCuttingPlane.Name = "_gbCuttingPlane";
            this._gbCuttingPlane.Size = new System.Drawing.Size(280, 76);
            this._gbCuttingPlane.TabIndex = 46;
            this._gbCuttingPlane.TabStop = false;
            this._gbCuttingPlane.Text = "Number of cutting planes along";
            this._gbCuttingPlane.UseCompatibleTextRendering = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Controls.Add(this._lblX, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._lblZ, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this._lblY, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._numUpDownY, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this._numUpDownZ, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this._numUpDownX, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(274, 57);
            this.tableLayoutPanel2.TabIndex = 7;
            // 
            // _lblX
            // 
            this._lblX.AutoSize = true;
            this._lblX.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblX.Location = new System.Drawing.Point(3, 0);
            this._lblX.Name = "_lblX";
            this._lblX.Size = new System.Drawing.Size(85, 13);
            this._lblX.TabIndex = 0;
            this._lblX.Text = "Short Edge";
            this._lblX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblZ
            // 
            this._lblZ.AutoSize = true;
            this._lblZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblZ.Location = new System.Drawing.Point(185, 0);
            this._lblZ.Name = "_lblZ";
            this._lblZ.Size = new System.Drawing.Size(86, 13);
            this._lblZ.TabIndex = 2;
            this._lblZ.Text = "Middle Edge";
            this._lblZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblY
            // 
            this._lblY.AutoSize = true;
            this._lblY.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblY.Location = new System.Drawing.Point(94, 0);
            this._lblY.Name = "_lblY";
            this._lblY.Size = new System.Drawing.Size(85, 13);
            this._lblY.TabIndex = 1;
            this._lblY.Text = "Long Edge";
            this._lblY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _numUpDownY
            // 
            this._numUpDownY.Dock = System.Windows.Forms.DockStyle.Fill;
            this._numUpDownY.Location = new System.Drawing.Point(94, 16);
            this._numUpDownY.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._numUpDownY.Name = "_numUpDownY";
            this._numUpDownY.Size = new System.Drawing.Size(85, 20);
            this._numUpDownY.TabIndex = 4;
            this._numUpDownY.ValueChanged += new System.EventHandler(this._numUpDownX_ValueChanged);
            this._numUpDownY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CuttingPlane_KeyPress);
            // 
            // _numUpDownZ
            // 
            this._numUpDownZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this._numUpDownZ.Location = new System.Drawing.Point(185, 16);
            this._numUpDownZ.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._numUpDownZ.Name = "_numUpDownZ";
            this._numUpDownZ.Size = new System.Drawing.Size(86, 20);
            this._numUpDownZ.TabIndex = 6;
            this._numUpDownZ.ValueChanged += new System.EventHandler(this._numUpDownX_ValueChanged);
            this._numUpDownZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CuttingPlane_KeyPress);
            // 
            // _numUpDownX
            // 
            this._numUpDownX.Dock = System.Windows.Forms.DockStyle.Fill;
            this._numUpDownX.Location = new System.Drawing.Point(3, 16);
            this._numUpDownX.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._numUpDownX.Name = "_numUpDownX";
            this._numUpDownX.Size = new System.Drawing.Size(85, 20);
            this._numUpDownX.TabIndex = 5;
            this._numUpDownX.ValueChanged += new System.EventHandler(this._numUpDownX_ValueChanged);
            this._numUpDownX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CuttingPlane_KeyPress);
            // 
            // cbPanelList
            // 
            this.cbPanelList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPanelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPanelList.FormattingEnabled = true;
            this.cbPanelList.Location = new System.Drawing.Point(10, 67);
            this.cbPanelList.Name = "cbPanelList";
            this.cbPanelList.Size = new System.Drawing.Size(262, 21);
            this.cbPanelList.TabIndex = 8;
            this.cbPanelList.SelectedIndexChanged += new System.EventHandler(this.cbPanelList_SelectionChangeCommitted);
            this.cbPanelList.Click += new System.EventHandler(this.cbPanelList_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this._btnClose, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._btnClear, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnApply, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(16, 183);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(264, 29);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // _btnClose
            // 
            this._btnClose.BackColor = System.Drawing.SystemColors.Control;
            this._btnClose.AutoSize = false;
            this._btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnClose.Location = new System.Drawing.Point(179, 3);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(82, 23);
            this._btnClose.TabIndex = 43;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // _btnClear
            // 
            this._btnClear.BackColor = System.Drawing.SystemColors.Control;
            this._btnClear.AutoSize = false;
            this._btnClear.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnClear.Location = new System.Drawing.Point(3, 3);
            this._btnClear.Name = "_btnClear";
            this._btnClear.Size = new System.Drawing.Size(82, 23);
            this._btnClear.TabIndex = 53;
            this._btnClear.Text = "Clear";
            this._btnClear.UseVisualStyleBackColor = true;
            this._btnClear.Click += new System.EventHandler(this._btnClear_Click);
            // 
            // btnApply
            // 
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.AutoSize = false;
            this.btnApply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnApply.Location = new System.Drawing.Point(91, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(82, 23);
            this.btnApply.TabIndex = 42;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // ucPlanes1
            // 
            this.ucPlanes1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPlanes1.AutoScroll = true;
            this.ucPlanes1.AutoScrollMinSize = new System.Drawing.Size(263, 167);
            this.ucPlanes1.Location = new System.Drawing.Point(10, 249);
            this.ucPlanes1.Name = "ucPlanes1";
            this.ucPlanes1.Size = new System.Drawing.Size(273, 181);
            this.ucPlanes1.TabIndex = 49;
            this.ucPlanes1.Visible = false;
            // 
            // UCCuttingPlane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lblPanelName);
            this.Controls.Add(this.pnlCuttingPlanes);
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(171, 303);
            this.Name = "UCCuttingPlane";
            this.Size = new System.Drawing.Size(300, 222);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CuttingPlane_KeyPress);
            this.pnlCuttingPlanes.ResumeLayout(false);
            this.pnlCuttingPlanes.PerformLayout();
            this._gbCuttingPlane.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownX)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
