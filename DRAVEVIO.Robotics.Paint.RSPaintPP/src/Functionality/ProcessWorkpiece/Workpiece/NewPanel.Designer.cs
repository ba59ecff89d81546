namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece
{
    partial class NewPanel
    {
        private System.Windows.Forms.ContextMenuStrip _cxtMenuControl;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip ttEnvelope;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbPanel;
        private System.Windows.Forms.GroupBox gbPart;
        private System.Windows.Forms.ListBox lbPatches;
        private System.Windows.Forms.ComboBox cbWorkpiece;
        private System.Windows.Forms.TextBox tbPanel;
        private System.Windows.Forms.Label lWorkpiece;
        private System.Windows.Forms.Label lPanelName;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnEnvelope;
        private System.Windows.Forms.Button btnRemoveEnvelope;
        private System.Windows.Forms.Button btnMoreLess;
        private System.Windows.Forms.TableLayoutPanel loPanel;

        protected override void Dispose(bool disposing)
        {
            try
            {
                // unsubscribe from selection and graphic events to make sure they are not triggered after this point
                this.DeInitalizes();
            }
            catch
            {
            }

            // if disposing is true it is possible to reach managed resources
            if (disposing && (components != null))
            {
                // dispose managed resources here
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._cxtMenuControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ttEnvelope = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbPanel = new System.Windows.Forms.GroupBox();
            this.btnRemoveEnvelope = new System.Windows.Forms.Button();
            this.btnEnvelope = new System.Windows.Forms.Button();
            this.btnMoreLess = new System.Windows.Forms.Button();
            this.loPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lPanelName = new System.Windows.Forms.Label();
            this.cbWorkpiece = new System.Windows.Forms.ComboBox();
            this.tbPanel = new System.Windows.Forms.TextBox();
            this.lWorkpiece = new System.Windows.Forms.Label();
            this.gbPart = new System.Windows.Forms.GroupBox();
            this.lbPatches = new System.Windows.Forms.ListBox();
            this._cxtMenuControl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbPanel.SuspendLayout();
            this.loPanel.SuspendLayout();
            this.gbPart.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cxtMenuControl
            // 
            this._cxtMenuControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this._cxtMenuControl.Name = "_cxtMenuControl";
            this._cxtMenuControl.Size = new System.Drawing.Size(108, 26);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // ttEnvelope
            // 
            this.ttEnvelope.AutomaticDelay = 10;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(335, 419);
            this.panel1.TabIndex = 0;
            // 
            // gbPanel
            // 
            this.gbPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPanel.Controls.Add(this.btnRemoveEnvelope);
            this.gbPanel.Controls.Add(this.btnEnvelope);
            this.gbPanel.Controls.Add(this.btnMoreLess);
            this.gbPanel.Controls.Add(this.loPanel);
            this.gbPanel.Controls.Add(this.lPanelName);
            this.gbPanel.Controls.Add(this.cbWorkpiece);
            this.gbPanel.Controls.Add(this.tbPanel);
            this.gbPanel.Controls.Add(this.lWorkpiece);
            this.gbPanel.Controls.Add(this.gbPart);
            this.gbPanel.Location = new System.Drawing.Point(2, 3);
            this.gbPanel.Name = "gbPanel";
            this.gbPanel.Size = new System.Drawing.Size(330, 410);
            this.gbPanel.TabIndex = 5;
            this.gbPanel.TabStop = false;
            this.gbPanel.Text = "Panel";
            // 
            // btnRemoveEnvelope
            // 
            this.btnRemoveEnvelope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveEnvelope.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemoveEnvelope.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveEnvelope.Location = new System.Drawing.Point(220, 336);
            this.btnRemoveEnvelope.Name = "btnRemoveEnvelope";
            this.btnRemoveEnvelope.Size = new System.Drawing.Size(104, 23);
            this.btnRemoveEnvelope.TabIndex = 14;
            this.btnRemoveEnvelope.Text = "Remove Envelope";
            this.btnRemoveEnvelope.UseVisualStyleBackColor = true;
            this.btnRemoveEnvelope.Click += new System.EventHandler(this.btnRemoveEnvelope_Click);
            // 
            // btnEnvelope
            // 
            this.btnEnvelope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnvelope.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnEnvelope.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEnvelope.Location = new System.Drawing.Point(110, 336);
            this.btnEnvelope.Name = "btnEnvelope";
            this.btnEnvelope.Size = new System.Drawing.Size(104, 23);
            this.btnEnvelope.TabIndex = 13;
            this.btnEnvelope.Text = "Create Envelope";
            this.btnEnvelope.UseVisualStyleBackColor = true;
            this.btnEnvelope.Click += new System.EventHandler(this.btnEnvelope_Click);
            // 
            // btnMoreLess
            // 
            this.btnMoreLess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMoreLess.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMoreLess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoreLess.Location = new System.Drawing.Point(6, 336);
            this.btnMoreLess.Name = "btnMoreLess";
            this.btnMoreLess.Size = new System.Drawing.Size(75, 23);
            this.btnMoreLess.TabIndex = 12;
            this.btnMoreLess.Text = "More >>";
            this.btnMoreLess.UseVisualStyleBackColor = true;
            this.btnMoreLess.Click += new System.EventHandler(this.btnLessMore_Click);
            // 
            // loPanel
            // 
            this.loPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loPanel.ColumnCount = 3;
            this.loPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.loPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.loPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.loPanel.Controls.Add(this.btnApply, 1, 0);
            this.loPanel.Controls.Add(this.btnClear, 0, 0);
            this.loPanel.Controls.Add(this.btnClose, 2, 0);
            this.loPanel.Location = new System.Drawing.Point(85, 371);
            this.loPanel.Name = "loPanel";
            this.loPanel.RowCount = 1;
            this.loPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.loPanel.Size = new System.Drawing.Size(242, 36);
            this.loPanel.TabIndex = 11;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnApply.AutoSize = true;
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.Location = new System.Drawing.Point(84, 6);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Create";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.bCreatePanel_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClear.AutoSize = true;
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(3, 6);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 10;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClose.AutoSize = true;
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(165, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lPanelName
            // 
            this.lPanelName.AutoSize = true;
            this.lPanelName.Location = new System.Drawing.Point(8, 18);
            this.lPanelName.Name = "lPanelName";
            this.lPanelName.Size = new System.Drawing.Size(65, 13);
            this.lPanelName.TabIndex = 8;
            this.lPanelName.Text = "Panel Name";
            // 
            // cbWorkpiece
            // 
            this.cbWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWorkpiece.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkpiece.FormattingEnabled = true;
            this.cbWorkpiece.Location = new System.Drawing.Point(9, 82);
            this.cbWorkpiece.Name = "cbWorkpiece";
            this.cbWorkpiece.Size = new System.Drawing.Size(315, 21);
            this.cbWorkpiece.TabIndex = 1;
            this.cbWorkpiece.SelectedValueChanged += new System.EventHandler(this.cbWorkpiece_SelectedValueChanged);
            this.cbWorkpiece.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NewPanel_KeyPress);
            // 
            // tbPanel
            // 
            this.tbPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPanel.Location = new System.Drawing.Point(9, 38);
            this.tbPanel.MaxLength = 24;
            this.tbPanel.Name = "tbPanel";
            this.tbPanel.Size = new System.Drawing.Size(315, 20);
            this.tbPanel.TabIndex = 0;
            this.tbPanel.TextChanged += new System.EventHandler(this.tbPanel_TextChanged);
            this.tbPanel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NewPanel_KeyPress);
            // 
            // lWorkpiece
            // 
            this.lWorkpiece.AutoSize = true;
            this.lWorkpiece.Location = new System.Drawing.Point(6, 63);
            this.lWorkpiece.Name = "lWorkpiece";
            this.lWorkpiece.Size = new System.Drawing.Size(59, 13);
            this.lWorkpiece.TabIndex = 6;
            this.lWorkpiece.Text = "Workpiece";
            // 
            // gbPart
            // 
            this.gbPart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPart.Controls.Add(this.lbPatches);
            this.gbPart.Location = new System.Drawing.Point(6, 108);
            this.gbPart.Name = "gbPart";
            this.gbPart.Size = new System.Drawing.Size(319, 222);
            this.gbPart.TabIndex = 4;
            this.gbPart.TabStop = false;
            this.gbPart.Text = "Selected Parts";
            this.gbPart.UseCompatibleTextRendering = true;
            // 
            // lbPatches
            // 
            this.lbPatches.ColumnWidth = 140;
            this.lbPatches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbPatches.FormattingEnabled = true;
            this.lbPatches.HorizontalScrollbar = true;
            this.lbPatches.Location = new System.Drawing.Point(3, 16);
            this.lbPatches.MultiColumn = true;
            this.lbPatches.Name = "lbPatches";
            this.lbPatches.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbPatches.Size = new System.Drawing.Size(313, 203);
            this.lbPatches.TabIndex = 2;
            this.lbPatches.SelectedIndexChanged += new System.EventHandler(this.lbPatches_SelectedIndexChanged);
            this.lbPatches.EnabledChanged += new System.EventHandler(this.lbPatches_EnabledChanged);
            this.lbPatches.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NewPanel_KeyPress);
            this.lbPatches.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbPatches_MouseUp);
            // 
            // NewPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(300, 300);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "NewPanel";
            this.Size = new System.Drawing.Size(335, 419);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NewPanel_KeyPress);
            this._cxtMenuControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gbPanel.ResumeLayout(false);
            this.gbPanel.PerformLayout();
            this.loPanel.ResumeLayout(false);
            this.loPanel.PerformLayout();
            this.gbPart.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
