namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    partial class UCNewPanel
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip _cxtMenuControl;
        private System.Windows.Forms.Label lWorkpiece;
        private System.Windows.Forms.Label lPanelName;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.Button btnMoreLess;
        private System.Windows.Forms.ToolTip ttEnvelope;
        private System.Windows.Forms.Button btnEnvelope;
        private System.Windows.Forms.Button btnRemoveEnvelope;
        private System.Windows.Forms.ListBox lbPatches;
        private System.Windows.Forms.Label lSelectedComponents;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnApply;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.lSelectedComponents = new System.Windows.Forms.Label();
            this.lbPatches = new System.Windows.Forms.ListBox();
            this.lPanelName = new System.Windows.Forms.Label();
            this.lWorkpiece = new System.Windows.Forms.Label();
            this.btnRemoveEnvelope = new System.Windows.Forms.Button();
            this.btnEnvelope = new System.Windows.Forms.Button();
            this.btnMoreLess = new System.Windows.Forms.Button();
            this._cxtMenuControl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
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
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.lSelectedComponents);
            this.panel1.Controls.Add(this.lbPatches);
            this.panel1.Controls.Add(this.lPanelName);
            this.panel1.Controls.Add(this.lWorkpiece);
            this.panel1.Controls.Add(this.btnRemoveEnvelope);
            this.panel1.Controls.Add(this.btnEnvelope);
            this.panel1.Controls.Add(this.btnMoreLess);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(335, 399);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.17786F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.62055F));
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnClear, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnApply, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(64, 350);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(259, 32);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(179, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(77, 26);
            this.btnClose.TabIndex = 43;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClear.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(3, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(80, 26);
            this.btnClear.TabIndex = 53;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnApply
            // 
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnApply.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.Location = new System.Drawing.Point(89, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(84, 26);
            this.btnApply.TabIndex = 42;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.bCreatePanel_Click);
            // 
            // lSelectedComponents
            // 
            this.lSelectedComponents.AutoSize = true;
            this.lSelectedComponents.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lSelectedComponents.Location = new System.Drawing.Point(10, 65);
            this.lSelectedComponents.Name = "lSelectedComponents";
            this.lSelectedComponents.Size = new System.Drawing.Size(123, 15);
            this.lSelectedComponents.TabIndex = 15;
            this.lSelectedComponents.Text = "Selected Components";
            // 
            // lbPatches
            // 
            this.lbPatches.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPatches.ColumnWidth = 140;
            this.lbPatches.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPatches.FormattingEnabled = true;
            this.lbPatches.HorizontalScrollbar = true;
            this.lbPatches.ItemHeight = 15;
            this.lbPatches.Location = new System.Drawing.Point(10, 84);
            this.lbPatches.MultiColumn = true;
            this.lbPatches.Name = "lbPatches";
            this.lbPatches.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbPatches.Size = new System.Drawing.Size(313, 244);
            this.lbPatches.TabIndex = 2;
            this.lbPatches.SelectedIndexChanged += new System.EventHandler(this.lbPatches_SelectedIndexChanged);
            this.lbPatches.EnabledChanged += new System.EventHandler(this.lbPatches_EnabledChanged);
            this.lbPatches.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NewPanel_KeyPress);
            this.lbPatches.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbPatches_MouseUp);
            // 
            // lPanelName
            // 
            this.lPanelName.AutoSize = true;
            this.lPanelName.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lPanelName.Location = new System.Drawing.Point(7, 7);
            this.lPanelName.Name = "lPanelName";
            this.lPanelName.Size = new System.Drawing.Size(64, 30);
            this.lPanelName.TabIndex = 8;
            this.lPanelName.Text = "Panel";
            // 
            // lWorkpiece
            // 
            this.lWorkpiece.AutoSize = true;
            this.lWorkpiece.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lWorkpiece.Location = new System.Drawing.Point(10, 40);
            this.lWorkpiece.Name = "lWorkpiece";
            this.lWorkpiece.Size = new System.Drawing.Size(62, 13);
            this.lWorkpiece.TabIndex = 6;
            this.lWorkpiece.Text = "Workpiece";
            // 
            // btnRemoveEnvelope
            // 
            this.btnRemoveEnvelope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveEnvelope.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemoveEnvelope.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveEnvelope.Location = new System.Drawing.Point(221, 281);
            this.btnRemoveEnvelope.Name = "btnRemoveEnvelope";
            this.btnRemoveEnvelope.Size = new System.Drawing.Size(104, 23);
            this.btnRemoveEnvelope.TabIndex = 14;
            this.btnRemoveEnvelope.Text = "Remove Envelope";
            this.btnRemoveEnvelope.UseVisualStyleBackColor = true;
            this.btnRemoveEnvelope.Visible = false;
            this.btnRemoveEnvelope.Click += new System.EventHandler(this.btnRemoveEnvelope_Click);
            // 
            // btnEnvelope
            // 
            this.btnEnvelope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnvelope.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnEnvelope.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEnvelope.Location = new System.Drawing.Point(111, 281);
            this.btnEnvelope.Name = "btnEnvelope";
            this.btnEnvelope.Size = new System.Drawing.Size(104, 23);
            this.btnEnvelope.TabIndex = 13;
            this.btnEnvelope.Text = "Create Envelope";
            this.btnEnvelope.UseVisualStyleBackColor = true;
            this.btnEnvelope.Visible = false;
            this.btnEnvelope.Click += new System.EventHandler(this.btnEnvelope_Click);
            // 
            // btnMoreLess
            // 
            this.btnMoreLess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMoreLess.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMoreLess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoreLess.Location = new System.Drawing.Point(7, 281);
            this.btnMoreLess.Name = "btnMoreLess";
            this.btnMoreLess.Size = new System.Drawing.Size(75, 23);
            this.btnMoreLess.TabIndex = 12;
            this.btnMoreLess.Text = "More >>";
            this.btnMoreLess.UseVisualStyleBackColor = true;
            this.btnMoreLess.Visible = false;
            this.btnMoreLess.Click += new System.EventHandler(this.btnLessMore_Click);
            // 
            // UCNewPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(335, 330);
            this.Name = "UCNewPanel";
            this.Size = new System.Drawing.Size(335, 399);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NewPanel_KeyPress);
            this._cxtMenuControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
