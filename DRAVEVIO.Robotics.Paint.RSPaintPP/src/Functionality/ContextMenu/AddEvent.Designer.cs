namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu
{
	partial class AddEvent
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblBrushNumber = new System.Windows.Forms.Label();
			this.lblApplicatorNumber = new System.Windows.Forms.Label();
			this.cbApplicatorNumber = new System.Windows.Forms.ComboBox();
			this.lblLocation = new System.Windows.Forms.Label();
			this.gbTr = new System.Windows.Forms.GroupBox();
			this.tLPTriggerAxis = new System.Windows.Forms.TableLayoutPanel();
			this.rbX = new System.Windows.Forms.RadioButton();
			this.rbZ = new System.Windows.Forms.RadioButton();
			this.rbY = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnAddEvent = new System.Windows.Forms.Button();
			this.tlpBtn = new System.Windows.Forms.TableLayoutPanel();
			this.btnCancelButton = new System.Windows.Forms.Button();
			this.lblPaintLInstruction = new System.Windows.Forms.Label();
			this.tbPaintLInstruction = new System.Windows.Forms.TextBox();
			this.lvEvents = new System.Windows.Forms.ListView();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lblEvents = new System.Windows.Forms.Label();
			this.numBrushNumber = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown1 = new System.Windows.Forms.TextBox();
			this.chkHideWorkpieces = new System.Windows.Forms.CheckBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.lblCondition = new System.Windows.Forms.Label();
			this.gbTr.SuspendLayout();
			this.tLPTriggerAxis.SuspendLayout();
			this.tlpBtn.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBrushNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// lblBrushNumber
			// 
			this.lblBrushNumber.AutoSize = true;
			this.lblBrushNumber.Location = new System.Drawing.Point(3, 140);
			this.lblBrushNumber.Name = "lblBrushNumber";
			this.lblBrushNumber.Size = new System.Drawing.Size(74, 13);
			this.lblBrushNumber.TabIndex = 0;
			this.lblBrushNumber.Text = "Brush Number";
			// 
			// lblApplicatorNumber
			// 
			this.lblApplicatorNumber.AutoSize = true;
			this.lblApplicatorNumber.Location = new System.Drawing.Point(3, 184);
			this.lblApplicatorNumber.Name = "lblApplicatorNumber";
			this.lblApplicatorNumber.Size = new System.Drawing.Size(94, 13);
			this.lblApplicatorNumber.TabIndex = 2;
			this.lblApplicatorNumber.Text = "Applicator Number";
			// 
			// cbApplicatorNumber
			// 
			this.cbApplicatorNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbApplicatorNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbApplicatorNumber.FormattingEnabled = true;
			this.cbApplicatorNumber.Items.AddRange(new object[] {
            "All Applicators",
            "1",
            "2",
            "3",
            "4"});
			this.cbApplicatorNumber.Location = new System.Drawing.Point(6, 203);
			this.cbApplicatorNumber.Name = "cbApplicatorNumber";
			this.cbApplicatorNumber.Size = new System.Drawing.Size(253, 21);
			this.cbApplicatorNumber.TabIndex = 7;
			this.cbApplicatorNumber.SelectedIndexChanged += new System.EventHandler(this.cbApplicatorNumber_SelectedIndexChanged);
			this.cbApplicatorNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// lblLocation
			// 
			this.lblLocation.AutoSize = true;
			this.lblLocation.Location = new System.Drawing.Point(8, 96);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(115, 13);
			this.lblLocation.TabIndex = 4;
			this.lblLocation.Text = "SetBrush Position (mm)";
			// 
			// gbTr
			// 
			this.gbTr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gbTr.Controls.Add(this.tLPTriggerAxis);
			this.gbTr.Location = new System.Drawing.Point(6, 49);
			this.gbTr.Name = "gbTr";
			this.gbTr.Size = new System.Drawing.Size(252, 44);
			this.gbTr.TabIndex = 6;
			this.gbTr.TabStop = false;
			this.gbTr.Text = "Trigger Axis";
			// 
			// tLPTriggerAxis
			// 
			this.tLPTriggerAxis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tLPTriggerAxis.ColumnCount = 3;
			this.tLPTriggerAxis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tLPTriggerAxis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tLPTriggerAxis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tLPTriggerAxis.Controls.Add(this.rbX, 0, 0);
			this.tLPTriggerAxis.Controls.Add(this.rbZ, 2, 0);
			this.tLPTriggerAxis.Controls.Add(this.rbY, 1, 0);
			this.tLPTriggerAxis.Location = new System.Drawing.Point(4, 14);
			this.tLPTriggerAxis.Name = "tLPTriggerAxis";
			this.tLPTriggerAxis.RowCount = 1;
			this.tLPTriggerAxis.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tLPTriggerAxis.Size = new System.Drawing.Size(242, 24);
			this.tLPTriggerAxis.TabIndex = 3;
			// 
			// rbX
			// 
			this.rbX.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbX.AutoSize = true;
			this.rbX.Location = new System.Drawing.Point(3, 3);
			this.rbX.Name = "rbX";
			this.rbX.Size = new System.Drawing.Size(32, 17);
			this.rbX.TabIndex = 2;
			this.rbX.TabStop = true;
			this.rbX.Text = "X";
			this.rbX.UseVisualStyleBackColor = true;
			this.rbX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// rbZ
			// 
			this.rbZ.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbZ.AutoSize = true;
			this.rbZ.Location = new System.Drawing.Point(163, 3);
			this.rbZ.Name = "rbZ";
			this.rbZ.Size = new System.Drawing.Size(32, 17);
			this.rbZ.TabIndex = 4;
			this.rbZ.TabStop = true;
			this.rbZ.Text = "Z";
			this.rbZ.UseVisualStyleBackColor = true;
			this.rbZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// rbY
			// 
			this.rbY.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbY.AutoSize = true;
			this.rbY.Location = new System.Drawing.Point(83, 3);
			this.rbY.Name = "rbY";
			this.rbY.Size = new System.Drawing.Size(32, 17);
			this.rbY.TabIndex = 3;
			this.rbY.TabStop = true;
			this.rbY.Text = "Y";
			this.rbY.UseVisualStyleBackColor = true;
			this.rbY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnCancel.Location = new System.Drawing.Point(167, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnCancel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// btnAddEvent
			// 
			this.btnAddEvent.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnAddEvent.Enabled = false;
			this.btnAddEvent.Location = new System.Drawing.Point(85, 3);
			this.btnAddEvent.Name = "btnAddEvent";
			this.btnAddEvent.Size = new System.Drawing.Size(75, 23);
			this.btnAddEvent.TabIndex = 8;
			this.btnAddEvent.Text = "Apply";
			this.btnAddEvent.UseVisualStyleBackColor = true;
			this.btnAddEvent.Click += new System.EventHandler(this.btnAddEvent_Click);
			this.btnAddEvent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// tlpBtn
			// 
			this.tlpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpBtn.ColumnCount = 3;
			this.tlpBtn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpBtn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpBtn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpBtn.Controls.Add(this.btnCancel, 2, 0);
			this.tlpBtn.Controls.Add(this.btnAddEvent, 1, 0);
			this.tlpBtn.Controls.Add(this.btnCancelButton, 0, 0);
			this.tlpBtn.Location = new System.Drawing.Point(13, 443);
			this.tlpBtn.Name = "tlpBtn";
			this.tlpBtn.RowCount = 1;
			this.tlpBtn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpBtn.Size = new System.Drawing.Size(247, 32);
			this.tlpBtn.TabIndex = 12;
			// 
			// btnCancelButton
			// 
			this.btnCancelButton.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnCancelButton.Location = new System.Drawing.Point(3, 3);
			this.btnCancelButton.Name = "btnCancelButton";
			this.btnCancelButton.Size = new System.Drawing.Size(75, 23);
			this.btnCancelButton.TabIndex = 10;
			this.btnCancelButton.Text = "Clear";
			this.btnCancelButton.UseVisualStyleBackColor = true;
			this.btnCancelButton.Click += new System.EventHandler(this.btnCancelButton_Click);
			this.btnCancelButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// lblPaintLInstruction
			// 
			this.lblPaintLInstruction.AutoSize = true;
			this.lblPaintLInstruction.Location = new System.Drawing.Point(3, 6);
			this.lblPaintLInstruction.Name = "lblPaintLInstruction";
			this.lblPaintLInstruction.Size = new System.Drawing.Size(83, 13);
			this.lblPaintLInstruction.TabIndex = 13;
			this.lblPaintLInstruction.Text = "Paint Instruction";
			// 
			// tbPaintLInstruction
			// 
			this.tbPaintLInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPaintLInstruction.Location = new System.Drawing.Point(6, 23);
			this.tbPaintLInstruction.Name = "tbPaintLInstruction";
			this.tbPaintLInstruction.Size = new System.Drawing.Size(251, 20);
			this.tbPaintLInstruction.TabIndex = 1;
			this.tbPaintLInstruction.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// lvEvents
			// 
			this.lvEvents.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.lvEvents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lvEvents.ContextMenuStrip = this.contextMenuStrip1;
			this.lvEvents.HideSelection = false;
			this.lvEvents.Location = new System.Drawing.Point(6, 305);
			this.lvEvents.MultiSelect = false;
			this.lvEvents.Name = "lvEvents";
			this.lvEvents.Size = new System.Drawing.Size(252, 98);
			this.lvEvents.TabIndex = 14;
			this.lvEvents.UseCompatibleStateImageBehavior = false;
			this.lvEvents.View = System.Windows.Forms.View.List;
			this.lvEvents.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvEvents_ItemSelectionChanged);
			this.lvEvents.SelectedIndexChanged += new System.EventHandler(this.lvEvents_SelectedIndexChanged);
			this.lvEvents.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(108, 26);
			this.contextMenuStrip1.Text = "Delete";
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.deleteToolStripMenuItem.Text = "Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// lblEvents
			// 
			this.lblEvents.AutoSize = true;
			this.lblEvents.Location = new System.Drawing.Point(3, 286);
			this.lblEvents.Name = "lblEvents";
			this.lblEvents.Size = new System.Drawing.Size(40, 13);
			this.lblEvents.TabIndex = 15;
			this.lblEvents.Text = "Events";
			// 
			// numBrushNumber
			// 
			this.numBrushNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.numBrushNumber.Location = new System.Drawing.Point(6, 158);
			this.numBrushNumber.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numBrushNumber.Name = "numBrushNumber";
			this.numBrushNumber.Size = new System.Drawing.Size(254, 20);
			this.numBrushNumber.TabIndex = 4;
			this.numBrushNumber.ValueChanged += new System.EventHandler(this.numBrushNumber_ValueChanged);
			this.numBrushNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDown1.Enabled = false;
			this.numericUpDown1.Location = new System.Drawing.Point(9, 114);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(251, 20);
			this.numericUpDown1.TabIndex = 17;
			// 
			// chkHideWorkpieces
			// 
			this.chkHideWorkpieces.AutoSize = true;
			this.chkHideWorkpieces.Location = new System.Drawing.Point(8, 420);
			this.chkHideWorkpieces.Name = "chkHideWorkpieces";
			this.chkHideWorkpieces.Size = new System.Drawing.Size(108, 17);
			this.chkHideWorkpieces.TabIndex = 18;
			this.chkHideWorkpieces.Text = "Hide Workpieces";
			this.chkHideWorkpieces.UseVisualStyleBackColor = true;
			this.chkHideWorkpieces.CheckedChanged += new System.EventHandler(this.chkHideWorkpieces_CheckedChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(new object[] {
            "Disabled",
            "True",
            "False"});
			this.comboBox1.Location = new System.Drawing.Point(7, 252);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(248, 21);
			this.comboBox1.TabIndex = 26;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// lblCondition
			// 
			this.lblCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblCondition.AutoSize = true;
			this.lblCondition.Location = new System.Drawing.Point(4, 234);
			this.lblCondition.Name = "lblCondition";
			this.lblCondition.Size = new System.Drawing.Size(51, 13);
			this.lblCondition.TabIndex = 25;
			this.lblCondition.Text = "Condition";
			// 
			// AddEvent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(268, 493);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.lblCondition);
			this.Controls.Add(this.chkHideWorkpieces);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.numBrushNumber);
			this.Controls.Add(this.lblEvents);
			this.Controls.Add(this.lvEvents);
			this.Controls.Add(this.tbPaintLInstruction);
			this.Controls.Add(this.lblPaintLInstruction);
			this.Controls.Add(this.tlpBtn);
			this.Controls.Add(this.gbTr);
			this.Controls.Add(this.lblLocation);
			this.Controls.Add(this.cbApplicatorNumber);
			this.Controls.Add(this.lblApplicatorNumber);
			this.Controls.Add(this.lblBrushNumber);
			this.Name = "AddEvent";
			this.Size = new System.Drawing.Size(268, 493);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AddEvent_KeyPress);
			this.gbTr.ResumeLayout(false);
			this.tLPTriggerAxis.ResumeLayout(false);
			this.tLPTriggerAxis.PerformLayout();
			this.tlpBtn.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numBrushNumber)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblBrushNumber;
		private System.Windows.Forms.Label lblApplicatorNumber;
		private System.Windows.Forms.ComboBox cbApplicatorNumber;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.GroupBox gbTr;
		private System.Windows.Forms.RadioButton rbY;
		private System.Windows.Forms.RadioButton rbX;
		private System.Windows.Forms.RadioButton rbZ;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TableLayoutPanel tLPTriggerAxis;
		private System.Windows.Forms.Button btnAddEvent;
		private System.Windows.Forms.TableLayoutPanel tlpBtn;
		private System.Windows.Forms.Label lblPaintLInstruction;
		private System.Windows.Forms.TextBox tbPaintLInstruction;
		private System.Windows.Forms.Button btnCancelButton;
		private System.Windows.Forms.ListView lvEvents;
		private System.Windows.Forms.Label lblEvents;
		private System.Windows.Forms.NumericUpDown numBrushNumber;
		private System.Windows.Forms.TextBox numericUpDown1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.CheckBox chkHideWorkpieces;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label lblCondition;
	}
}
