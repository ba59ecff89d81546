namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    public partial class BrushTable
    {
        /// <summary>
        /// Builds the editor: the specifications on top, the brush tables of the system on the left,
        /// the selected table's rows in the middle and the spray pattern on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsBrushTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteMenu = new System.Windows.Forms.ToolStripMenuItem("Delete");
            this.pBrushTable = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpSpecificationControls = new System.Windows.Forms.TableLayoutPanel();
            this.lblApplicator = new System.Windows.Forms.Label();
            this.cbApplicator = new System.Windows.Forms.ComboBox();
            this.lblBrushSpecification = new System.Windows.Forms.Label();
            this.cbBrushSpecification = new System.Windows.Forms.ComboBox();
            this.lblPaint = new System.Windows.Forms.Label();
            this.cbPaint = new System.Windows.Forms.ComboBox();
            this.gbBrushTable = new System.Windows.Forms.GroupBox();
            this.lbBrushTable = new System.Windows.Forms.ListBox();
            this.tblPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.bNew = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.gbBrushTableData = new System.Windows.Forms.GroupBox();
            this.dgvBrushTable = new System.Windows.Forms.DataGridView();
            this.grbSprayPattern = new System.Windows.Forms.GroupBox();
            this.sprayPatternVisualization1 = new SprayPatternControl.SprayPatternVisualization();
            this.grbProtect = new System.Windows.Forms.GroupBox();
            this.chBoxProtect = new System.Windows.Forms.CheckBox();
            this.tlpCalculate = new System.Windows.Forms.TableLayoutPanel();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.pbVALogo = new System.Windows.Forms.PictureBox();
            this.grbButtons = new System.Windows.Forms.GroupBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.cmsBrushTable.Items.Add(this.deleteMenu);
            this.deleteMenu.Click += new System.EventHandler(this.deleteMenu_Click);

            // Specifications: applicator, brush specification and paint.
            this.tlpSpecificationControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpSpecificationControls.ColumnCount = 6;
            this.tlpSpecificationControls.Height = 30;
            this.lblApplicator.Text = "Applicator";
            this.lblBrushSpecification.Text = "Brush Specification";
            this.lblPaint.Text = "Paint";
            foreach (System.Windows.Forms.Label label in new[] { this.lblApplicator, this.lblBrushSpecification, this.lblPaint })
                label.AutoSize = true;
            foreach (System.Windows.Forms.ComboBox combo in new[] { this.cbApplicator, this.cbBrushSpecification, this.cbPaint })
                combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tlpSpecificationControls.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblApplicator, this.cbApplicator, this.lblBrushSpecification, this.cbBrushSpecification, this.lblPaint, this.cbPaint });
            this.cbApplicator.SelectedIndexChanged += new System.EventHandler(this.cbApplicator_SelectedIndexChanged);
            this.cbBrushSpecification.Click += new System.EventHandler(this.cbBrushSpecification_Click);
            this.cbPaint.Click += new System.EventHandler(this.cbPaint_Click);
            this.cbPaint.SelectedIndexChanged += new System.EventHandler(this.cbPaint_SelectedIndexChanged);

            // Brush tables of the system and their buttons.
            this.gbBrushTable.Text = "Brush Tables";
            this.gbBrushTable.Dock = System.Windows.Forms.DockStyle.Left;
            this.gbBrushTable.Width = 150;
            this.lbBrushTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tblPanelButtons.ColumnCount = 2;
            this.tblPanelButtons.Height = 90;
            this.bNew.Text = "New";
            this.btnDelete.Text = "Delete";
            this.btnSave.Text = "Save";
            this.btnPrevious.Text = "Last Saved Process Parameters";
            this.btnRefresh.Text = "Refresh";
            this.tblPanelButtons.Controls.AddRange(new System.Windows.Forms.Control[] { this.bNew, this.btnDelete, this.btnSave, this.btnRefresh, this.btnPrevious });
            this.gbBrushTable.Controls.Add(this.lbBrushTable);
            this.gbBrushTable.Controls.Add(this.tblPanelButtons);
            this.bNew.Click += new System.EventHandler(this.bNew_Click);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);

            // Rows of the selected table.
            this.gbBrushTableData.Text = "Brush Table Data";
            this.gbBrushTableData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBrushTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBrushTable.AllowUserToAddRows = false;
            this.dgvBrushTable.ContextMenuStrip = this.cmsBrushTable;
            foreach (string column in new[] { "Description", "Fluid", "Atom", "Shape", "Shape1", "Shape2", "HV", "Pitch", "SparyDist", "TCPSpeed", "TargetThickness", "PitchPriority", "TCPPriority", "ThicknessPriority", "Protection" })
                this.dgvBrushTable.Columns.Add(column, column);
            this.gbBrushTableData.Controls.Add(this.dgvBrushTable);
            this.dgvBrushTable.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvBrushTable_CellBeginEdit);
            this.dgvBrushTable.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBrushTable_CellClick);
            this.dgvBrushTable.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvBrushTable_CurrentCellDirtyStateChanged);
            this.dgvBrushTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvBrushTable_DataError);
            this.dgvBrushTable.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvBrushTable_EditingControlShowing);
            this.dgvBrushTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvBrushTable_MouseDown);
            this.dgvBrushTable.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBrushTable_RowEnter);
            this.dgvBrushTable.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvBrushTable_RowHeaderMouseClick);
            this.dgvBrushTable.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvBrushTable_RowsAdded);
            this.dgvBrushTable.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvBrushTable_RowsRemoved);

            // Spray pattern, protection and calculation on the right.
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.tableLayoutPanel1.Width = 220;
            this.tableLayoutPanel1.RowCount = 3;
            this.grbSprayPattern.Text = "Spray Pattern";
            this.grbSprayPattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbSprayPattern.Height = 200;
            this.sprayPatternVisualization1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbSprayPattern.Controls.Add(this.sprayPatternVisualization1);
            this.grbSprayPattern.Enter += new System.EventHandler(this.grbSprayPattern_Enter);
            this.grbProtect.Text = "Protect";
            this.grbProtect.Height = 45;
            this.chBoxProtect.Text = "Protect selected rows";
            this.chBoxProtect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbProtect.Controls.Add(this.chBoxProtect);
            this.chBoxProtect.CheckedChanged += new System.EventHandler(this.chBoxProtect_CheckedChanged);
            this.tlpCalculate.ColumnCount = 2;
            this.tlpCalculate.Height = 40;
            this.btnCalculate.Text = "Calculate";
            this.pbVALogo.Size = new System.Drawing.Size(32, 32);
            this.tlpCalculate.Controls.Add(this.btnCalculate);
            this.tlpCalculate.Controls.Add(this.pbVALogo);
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            this.tableLayoutPanel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.grbSprayPattern, this.grbProtect, this.tlpCalculate });

            // Close button at the bottom.
            this.grbButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grbButtons.Height = 45;
            this.btnClose.Text = "Close";
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.grbButtons.Controls.Add(this.btnClose);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            this.pBrushTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBrushTable.Controls.Add(this.gbBrushTableData);
            this.pBrushTable.Controls.Add(this.tableLayoutPanel1);
            this.pBrushTable.Controls.Add(this.gbBrushTable);
            this.pBrushTable.Controls.Add(this.tlpSpecificationControls);
            this.Controls.Add(this.pBrushTable);
            this.Controls.Add(this.grbButtons);
            this.Name = "BrushTable";
            this.Size = new System.Drawing.Size(900, 500);
            this.Load += new System.EventHandler(this.BrushTable_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BrushTable_KeyPress);
            this.ResumeLayout(false);
        }
    }
}
