/*
 * A settings side panel that edits one paint panel node. Construction loads the node's name,
 * workpiece and parts into the controls, then hooks picker, selection and key events. Each select
 * or deselect of a single part in the 3D view toggles it in the parts list, and only direct
 * children of the workpiece are accepted. Apply or Enter hands the list and the new name to the
 * node's Edit and closes the editor; an empty list closes it without editing. Dispose unhooks the
 * global events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality
{
    public class EditPanel : SettingEditor
	{
        /// <summary>
        /// The node being edited; it is set only when the constructor receives a panel-type node.
        /// </summary>
        private NodePanel _selectedPanel;
        private Station stn = Project.ActiveProject as Station;

		public EditPanel(PntPanel selectedPanel)
		{
            // InitializeComponent must run before InitializeEdit, because LoadPanel and the focus
            // calls fill controls that the designer code creates.
            if (selectedPanel.Type == PntPanel.PanelNodeType.Panel)
            {
                var item = selectedPanel as NodePanel;
                _selectedPanel = item;
                InitializeComponent();
                InitializeEdit(item);
                InitializeSelectionEvent();
                InitializeActiveGraphicControlEvent();
            }
		}

        private void InitializeEdit(NodePanel selectedPanel)
        {
            if (selectedPanel != null)
            {
                // GraphicPick is a static event, so this subscription stays in place until
                // DeInitalizEvents removes it in Dispose.
                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                SetSelectionLevelToPart();
                LoadPanel(selectedPanel);
                SetContainedControlsVisibility();
                SetRsSelection();
            }
        }

        void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            // Reapplies shape selection with part-group-body snapping after every pick, so the
            // picker stays at part level while the editor is open.
            SetSelectionLevelToPart();
        }

        private static void SetSelectionLevelToPart()
        {
            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Shape;
            GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.PartGroupBody;
            GraphicControl.ActiveGraphicControl.Picker.FreehandMode = FreehandMode.Flat;
        }


        private void LoadPanel(NodePanel panel)
        {
      
            txtPanelName.Text = panel.Name;
            // The combo gets each workpiece's component once, and workpieces without a
            // ProjectComponent are skipped. The combo is disabled in the designer, so its
            // selection only records the panel's own workpiece.
            WorkPieces workpieces = NodeWorkpieces.Instance.ComponentCollection;
            foreach (WorkPiece workpiece in workpieces)
            {
                if (workpiece.ProjectComponent != null)
                {
                    if (cbWorkpiece.Items.Contains(workpiece.ProjectComponent) == false)
                        cbWorkpiece.Items.Add(workpiece.ProjectComponent);
                }
            }
            // The selected item is the filter used by AddSelectedGraphicComponent: only parts
            // whose Parent equals it can be added. If the component is not listed, nothing is
            // selected and no part can be added.
            if(cbWorkpiece.Items.Contains((panel.Parent as NodeWorkpiece).Component))
            {
                cbWorkpiece.SelectedItem = (panel.Parent as NodeWorkpiece).Component;
            }
            listParts.Items.Clear();
            // The list starts from the panel's current parts, skipping duplicates and parts whose
            // RsPart has no parent.
            foreach (PaintPart part in panel.PartCollection)
            {
                if(!listParts.Items.Contains(part.RsPart) && part.RsPart.Parent != null)
                    listParts.Items.Add(part.RsPart);
            }

        }

        private void SetContainedControlsVisibility()
        {
            btnEdit.Enabled = false;
            txtPanelName.Focus();
            txtPanelName.SelectAll();

            this.lImportantInfo.Text = "      " + ResManager.GetString("MSG_IMPORTANTINFO");
        }

        private static void SetRsSelection()
        {
            Helper.SetSelectionMode(SelectionModes.Shape);
        }

        private void InitializeSelectionEvent()
        {
            // Removing before adding leaves exactly one subscription of this instance's handler,
            // even if the method runs twice.
            Selection.SelectedObjects.ObjectAdded -= Selection_ObjectAdded;
            Selection.SelectedObjects.ObjectAdded += Selection_ObjectAdded;

            Selection.SelectedObjects.ObjectRemoved -= Selection_ObjectRemoved;
            Selection.SelectedObjects.ObjectRemoved += Selection_ObjectRemoved;
        }

        private void InitializeActiveGraphicControlEvent()
        {
            GraphicControl.ActiveGraphicControl.KeyPress -= ActiveGraphicControl_KeyPress;
            GraphicControl.ActiveGraphicControl.KeyPress += ActiveGraphicControl_KeyPress;
        }

        private void Selection_ObjectAdded(object sender, SelectionEventArgs e)
        {
            try
            {
                //NOTE: include GraphicComponentGroup, when GraphicComponent is part Check.
                if (e.SelectionObject is GraphicComponent && !(e.SelectionObject is GraphicComponentGroup))
                {
                    // Groups are ignored. A single part is toggled in the list, and Apply is then
                    // enabled only if the list is non-empty.
                    PatchSelection(e.SelectionObject as GraphicComponent);
                    if (listParts.Items.Count != 0)
                    {
                        btnEdit.Enabled = true;
                    }
                    else btnEdit.Enabled = false;
                }
            }
            catch (Exception x)
            {
                PaintAddin.ErrorLog(x);
            }

        }

        private void Selection_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            try
            {
                if (e.SelectionObject is GraphicComponent && !(e.SelectionObject is GraphicComponentGroup))
                {
                    PatchSelection(e.SelectionObject as GraphicComponent);
                    if (listParts.Items.Count != 0)
                    {
                        btnEdit.Enabled = true;
                    }
                    else btnEdit.Enabled = false;
                }
            }
            catch (Exception x)
            {
                PaintAddin.ErrorLog(x);
            }

        }

        /// <summary>
        /// Toggles membership: a part already in listParts is removed, and otherwise
        /// AddSelectedGraphicComponent decides whether it is added. Example: selecting a listed
        /// part drops it, and selecting it again adds it back. The same happens for deselect
        /// events.
        /// </summary>
        private void PatchSelection(GraphicComponent graphicSelectedObject)
        {
            try
            {
                if (graphicSelectedObject != null)
                {
                    // May be null when no workpiece is selected; then the Equals check never
                    // matches and nothing is added.
                    GraphicComponent comp = cbWorkpiece.SelectedItem as GraphicComponent;

                    if (listParts.Items.Contains(graphicSelectedObject) == false)
                    {
                        AddSelectedGraphicComponent(graphicSelectedObject, comp);
                    }
                    else listParts.Items.Remove(graphicSelectedObject);
                }

            }
            catch (Exception x)
            {
                PaintAddin.ErrorLog(x);
            }

        }

        /// <summary>
        /// Accepts only direct children of the chosen workpiece. A part from another workpiece, or
        /// a nested part, is taken out of the station selection instead, so the 3D view and the
        /// list agree. If that removal raises ObjectRemoved, the handler comes back here and the
        /// Contains check prevents a second removal. A part with no Parent is neither listed nor
        /// deselected.
        /// </summary>
        private void AddSelectedGraphicComponent(GraphicComponent graphicSelectedObject, GraphicComponent workpiece)
        {
            if (graphicSelectedObject.Parent != null)
            {
                if (graphicSelectedObject.Parent.Equals(workpiece))
                {
                    listParts.Items.Add(graphicSelectedObject);
                }
                else
                {
                    if (Selection.SelectedObjects.Contains(graphicSelectedObject))
                    {
                        Selection.SelectedObjects.Remove(graphicSelectedObject);
                    }
                }
            }
        }

        public override string Title
        {
            get
            {
                // The title is built from the resource string and the node's Text, so it needs
                // _selectedPanel to be set.
                string sTitle = ResManager.GetString("EDITPANEL") + ": " + _selectedPanel.Text;
                return sTitle;                
            }
        }

        void ActiveGraphicControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Forwarding keys from the 3D view lets Enter and Esc act on this editor while focus
            // is in the graphics.
            EditPanel_KeyPress(sender, e);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (NodePanel.ValidatePanelName(txtPanelName.Text) && listParts.Items.Count != 0 && _selectedPanel != null)
            {
                // The ListBox items are copied into a typed list because Edit takes a List of
                // GraphicComponent.
                List<GraphicComponent> listOfParts = new List<GraphicComponent>();
                foreach (GraphicComponent part in listParts.Items)
                {
                    listOfParts.Add(part);
                }
                string sName = txtPanelName.Text;
                _selectedPanel.Edit(listOfParts, sName);

                // After Edit, the editor is closed and disposed, and Dispose unhooks the global
                // events.
                PaintAddin.PropertiesToolWindow.CloseSettingEditor();
                this.Dispose(true);
            }
            else
            {
                // An invalid name keeps the editor open with the name selected and logs a warning.
                // A valid name with no parts logs a note and closes the editor without calling
                // Edit.
                if (NodePanel.ValidatePanelName(txtPanelName.Text) == false)
                {
                    txtPanelName.Focus();
                    txtPanelName.SelectAll();
                    btnEdit.Enabled = false;
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, txtPanelName.Text + " is not valid panel name");                    
                }
                else if (listParts.Items.Count == 0)
                {
                    btnEdit.Enabled = false;
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "Panel does not contains parts");
                    PaintAddin.PropertiesToolWindow.CloseSettingEditor();
                    this.Dispose(true);
                }
            }

        }

        private void EditPanel_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the same path as Apply. Character 27 is Esc, which closes the editor
            // without saving.
            if (e.KeyChar == '\r')
            {
                btnEdit_Click(sender, e);
            }
            else if (e.KeyChar == (Char)27)
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
        }

        private void DeInitalizEvents()
        {
            // Every handler hooked on static or shared objects is removed here; without this step
            // they would keep firing into a disposed control.
            GraphicControl.ActiveGraphicControl.KeyPress -= ActiveGraphicControl_KeyPress;
            GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;

            Selection.SelectedObjects.ObjectAdded -= Selection_ObjectAdded;
            Selection.SelectedObjects.ObjectRemoved -= Selection_ObjectRemoved;
        }

        private void txtPanelName_TextChanged(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                // Any non-empty name enables Apply, even when there are no parts; the name's
                // validity is checked only in btnEdit_Click.
                btnEdit.Enabled = tb.Text != "";
            }
        }

        private void listParts_DrawItem(object sender, DrawItemEventArgs e)
        {
            ListBox lb = sender as ListBox;

            (lb.Items[e.Index] as Part).Parent.Equals((_selectedPanel.Parent as NodeWorkpiece).Component);
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
            DeInitalizEvents();
            base.Dispose(disposing);

		}

        #region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPanel));
            this.pSegment = new System.Windows.Forms.Panel();
            this.GbPanel = new System.Windows.Forms.GroupBox();
            this.lPanelName = new System.Windows.Forms.Label();
            this.cbWorkpiece = new System.Windows.Forms.ComboBox();
            this.lWorkpiece = new System.Windows.Forms.Label();
            this.lImportantInfo = new System.Windows.Forms.Label();
            this.gbParts = new System.Windows.Forms.GroupBox();
            this.listParts = new System.Windows.Forms.ListBox();
            this.txtPanelName = new System.Windows.Forms.TextBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.pSegment.SuspendLayout();
            this.GbPanel.SuspendLayout();
            this.gbParts.SuspendLayout();
            this.SuspendLayout();
            // 
            // pSegment
            // 
            this.pSegment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pSegment.Controls.Add(this.GbPanel);
            this.pSegment.Location = new System.Drawing.Point(4, 3);
            this.pSegment.Name = "pSegment";
            this.pSegment.Size = new System.Drawing.Size(113, 328);
            this.pSegment.TabIndex = 0;
            // 
            // GbPanel
            // 
            this.GbPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GbPanel.Controls.Add(this.lPanelName);
            this.GbPanel.Controls.Add(this.cbWorkpiece);
            this.GbPanel.Controls.Add(this.lWorkpiece);
            this.GbPanel.Controls.Add(this.lImportantInfo);
            this.GbPanel.Controls.Add(this.gbParts);
            this.GbPanel.Controls.Add(this.txtPanelName);
            this.GbPanel.Controls.Add(this.btnEdit);
            this.GbPanel.Location = new System.Drawing.Point(3, 3);
            this.GbPanel.Name = "GbPanel";
            this.GbPanel.Size = new System.Drawing.Size(107, 322);
            this.GbPanel.TabIndex = 0;
            this.GbPanel.TabStop = false;
            this.GbPanel.Text = "Panel";
            // 
            // lPanelName
            // 
            this.lPanelName.AutoSize = true;
            this.lPanelName.Location = new System.Drawing.Point(6, 17);
            this.lPanelName.Name = "lPanelName";
            this.lPanelName.Size = new System.Drawing.Size(65, 13);
            this.lPanelName.TabIndex = 9;
            this.lPanelName.Text = "Panel Name";
            // 
            // cbWorkpiece
            // 
            this.cbWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWorkpiece.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkpiece.Enabled = false;
            this.cbWorkpiece.FormattingEnabled = true;
            this.cbWorkpiece.Location = new System.Drawing.Point(9, 78);
            this.cbWorkpiece.Name = "cbWorkpiece";
            this.cbWorkpiece.Size = new System.Drawing.Size(92, 21);
            this.cbWorkpiece.TabIndex = 7;
            this.cbWorkpiece.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditPanel_KeyPress);
            // 
            // lWorkpiece
            // 
            this.lWorkpiece.AutoSize = true;
            this.lWorkpiece.Location = new System.Drawing.Point(6, 61);
            this.lWorkpiece.Name = "lWorkpiece";
            this.lWorkpiece.Size = new System.Drawing.Size(59, 13);
            this.lWorkpiece.TabIndex = 8;
            this.lWorkpiece.Text = "Workpiece";
            // 
            // lImportantInfo
            // 
            this.lImportantInfo.AutoSize = true;
            this.lImportantInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lImportantInfo.Image = ((System.Drawing.Image)(resources.GetObject("lImportantInfo.Image")));
            this.lImportantInfo.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lImportantInfo.Location = new System.Drawing.Point(11, 264);
            this.lImportantInfo.Name = "lImportantInfo";
            this.lImportantInfo.Size = new System.Drawing.Size(0, 15);
            this.lImportantInfo.TabIndex = 4;
            // 
            // gbParts
            // 
            this.gbParts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbParts.Controls.Add(this.listParts);
            this.gbParts.Location = new System.Drawing.Point(7, 106);
            this.gbParts.Name = "gbParts";
            this.gbParts.Size = new System.Drawing.Size(94, 146);
            this.gbParts.TabIndex = 3;
            this.gbParts.TabStop = false;
            this.gbParts.Text = "Selected Parts";
            this.gbParts.UseCompatibleTextRendering = true;
            // 
            // listParts
            // 
            this.listParts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listParts.BackColor = System.Drawing.Color.LightYellow;
            this.listParts.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.listParts.FormattingEnabled = true;
            this.listParts.Location = new System.Drawing.Point(6, 19);
            this.listParts.Name = "listParts";
            this.listParts.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listParts.Size = new System.Drawing.Size(82, 121);
            this.listParts.TabIndex = 2;
            this.listParts.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listParts_DrawItem);
            this.listParts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditPanel_KeyPress);
            // 
            // txtPanelName
            // 
            this.txtPanelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPanelName.Location = new System.Drawing.Point(7, 34);
            this.txtPanelName.MaxLength = 24;
            this.txtPanelName.Name = "txtPanelName";
            this.txtPanelName.Size = new System.Drawing.Size(94, 20);
            this.txtPanelName.TabIndex = 0;
            this.txtPanelName.TextChanged += new System.EventHandler(this.txtPanelName_TextChanged);
            this.txtPanelName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditPanel_KeyPress);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnEdit.Location = new System.Drawing.Point(26, 291);
            this.btnEdit.MinimumSize = new System.Drawing.Size(61, 25);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 25);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "Apply";
            this.btnEdit.UseVisualStyleBackColor = false;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // EditPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pSegment);
            this.MinimumSize = new System.Drawing.Size(120, 334);
            this.Name = "EditPanel";
            this.Size = new System.Drawing.Size(120, 334);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditPanel_KeyPress);
            this.pSegment.ResumeLayout(false);
            this.GbPanel.ResumeLayout(false);
            this.GbPanel.PerformLayout();
            this.gbParts.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private Panel pSegment;
        private GroupBox GbPanel;
        private GroupBox gbParts;
        /// <summary>
        /// Holds the panel's GraphicComponent parts; this is the working set passed to Edit.
        /// </summary>
        private ListBox listParts;
        private TextBox txtPanelName;
        private Button btnEdit;
        private IContainer components;
        private Label lImportantInfo;
        private ComboBox cbWorkpiece;
        private Label lWorkpiece;
        private Label lPanelName;
	}
}
