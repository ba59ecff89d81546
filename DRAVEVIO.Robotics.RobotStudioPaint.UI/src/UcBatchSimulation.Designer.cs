namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    partial class UcBatchSimulation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.radioButtonSCProp = new System.Windows.Forms.RadioButton();
            this.radioButtonSCSignal = new System.Windows.Forms.RadioButton();
            this.radioButtonRapidVar = new System.Windows.Forms.RadioButton();
            this.radioButtonCtrlIO = new System.Windows.Forms.RadioButton();
            this.radioButtonCnv = new System.Windows.Forms.RadioButton();
            this.rbProgram = new System.Windows.Forms.RadioButton();
            this.rbStopExecutionAfter = new System.Windows.Forms.RadioButton();
            this.comboBoxObject = new System.Windows.Forms.ComboBox();
            this.labelObject = new System.Windows.Forms.Label();
            this.comboBoxItem = new System.Windows.Forms.ComboBox();
            this.labelItem = new System.Windows.Forms.Label();
            this.textBoxValues = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._btnClose = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.lblBatchName = new System.Windows.Forms.Label();
            this.lblBatchGroupId = new System.Windows.Forms.Label();
            this.lblBatchTimeout = new System.Windows.Forms.Label();
            this.numTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.cbBatchGroupIds = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(13, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(220, 192);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parameter type";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.radioButtonSCProp);
            this.flowLayoutPanel1.Controls.Add(this.radioButtonSCSignal);
            this.flowLayoutPanel1.Controls.Add(this.radioButtonRapidVar);
            this.flowLayoutPanel1.Controls.Add(this.radioButtonCtrlIO);
            this.flowLayoutPanel1.Controls.Add(this.radioButtonCnv);
            this.flowLayoutPanel1.Controls.Add(this.rbProgram);
            this.flowLayoutPanel1.Controls.Add(this.rbStopExecutionAfter);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 18);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(214, 171);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // radioButtonSCProp
            // 
            this.radioButtonSCProp.AutoSize = true;
            this.radioButtonSCProp.Location = new System.Drawing.Point(3, 3);
            this.radioButtonSCProp.Name = "radioButtonSCProp";
            this.radioButtonSCProp.Size = new System.Drawing.Size(163, 17);
            this.radioButtonSCProp.TabIndex = 0;
            this.radioButtonSCProp.TabStop = true;
            this.radioButtonSCProp.Text = "Smart component property";
            this.radioButtonSCProp.UseVisualStyleBackColor = true;
            this.radioButtonSCProp.CheckedChanged += new System.EventHandler(this.RadioButtonParamType_CheckedChanged);
            // 
            // radioButtonSCSignal
            // 
            this.radioButtonSCSignal.AutoSize = true;
            this.radioButtonSCSignal.Location = new System.Drawing.Point(3, 26);
            this.radioButtonSCSignal.Name = "radioButtonSCSignal";
            this.radioButtonSCSignal.Size = new System.Drawing.Size(150, 17);
            this.radioButtonSCSignal.TabIndex = 1;
            this.radioButtonSCSignal.TabStop = true;
            this.radioButtonSCSignal.Text = "Smart component signal";
            this.radioButtonSCSignal.UseVisualStyleBackColor = true;
            this.radioButtonSCSignal.CheckedChanged += new System.EventHandler(this.RadioButtonParamType_CheckedChanged);
            // 
            // radioButtonRapidVar
            // 
            this.radioButtonRapidVar.AutoSize = true;
            this.radioButtonRapidVar.Location = new System.Drawing.Point(3, 49);
            this.radioButtonRapidVar.Name = "radioButtonRapidVar";
            this.radioButtonRapidVar.Size = new System.Drawing.Size(99, 17);
            this.radioButtonRapidVar.TabIndex = 2;
            this.radioButtonRapidVar.TabStop = true;
            this.radioButtonRapidVar.Text = "RAPID variable";
            this.radioButtonRapidVar.UseVisualStyleBackColor = true;
            this.radioButtonRapidVar.CheckedChanged += new System.EventHandler(this.RadioButtonParamType_CheckedChanged);
            // 
            // radioButtonCtrlIO
            // 
            this.radioButtonCtrlIO.AutoSize = true;
            this.radioButtonCtrlIO.Location = new System.Drawing.Point(3, 72);
            this.radioButtonCtrlIO.Name = "radioButtonCtrlIO";
            this.radioButtonCtrlIO.Size = new System.Drawing.Size(75, 17);
            this.radioButtonCtrlIO.TabIndex = 3;
            this.radioButtonCtrlIO.TabStop = true;
            this.radioButtonCtrlIO.Text = "I/O signal";
            this.radioButtonCtrlIO.UseVisualStyleBackColor = true;
            this.radioButtonCtrlIO.CheckedChanged += new System.EventHandler(this.RadioButtonParamType_CheckedChanged);
            // 
            // radioButtonCnv
            // 
            this.radioButtonCnv.AutoSize = true;
            this.radioButtonCnv.Location = new System.Drawing.Point(3, 95);
            this.radioButtonCnv.Name = "radioButtonCnv";
            this.radioButtonCnv.Size = new System.Drawing.Size(128, 17);
            this.radioButtonCnv.TabIndex = 4;
            this.radioButtonCnv.TabStop = true;
            this.radioButtonCnv.Text = "Conveyor parameter";
            this.radioButtonCnv.UseVisualStyleBackColor = true;
            this.radioButtonCnv.CheckedChanged += new System.EventHandler(this.RadioButtonParamType_CheckedChanged);
            // 
            // rbProgram
            // 
            this.rbProgram.AutoSize = true;
            this.rbProgram.Location = new System.Drawing.Point(3, 118);
            this.rbProgram.Name = "rbProgram";
            this.rbProgram.Size = new System.Drawing.Size(68, 17);
            this.rbProgram.TabIndex = 5;
            this.rbProgram.TabStop = true;
            this.rbProgram.Text = "Program";
            this.rbProgram.UseVisualStyleBackColor = true;
            this.rbProgram.CheckedChanged += new System.EventHandler(this.RadioButtonParamType_CheckedChanged);
            // 
            // rbStopExecutionAfter
            // 
            this.rbStopExecutionAfter.AutoSize = true;
            this.rbStopExecutionAfter.Location = new System.Drawing.Point(3, 141);
            this.rbStopExecutionAfter.Name = "rbStopExecutionAfter";
            this.rbStopExecutionAfter.Size = new System.Drawing.Size(129, 17);
            this.rbStopExecutionAfter.TabIndex = 6;
            this.rbStopExecutionAfter.TabStop = true;
            this.rbStopExecutionAfter.Text = "Stop execution after";
            this.rbStopExecutionAfter.UseVisualStyleBackColor = true;
            this.rbStopExecutionAfter.CheckedChanged += new System.EventHandler(this.RadioButtonParamType_CheckedChanged);
            // 
            // comboBoxObject
            // 
            this.comboBoxObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxObject.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxObject.FormattingEnabled = true;
            this.comboBoxObject.Location = new System.Drawing.Point(16, 282);
            this.comboBoxObject.Name = "comboBoxObject";
            this.comboBoxObject.Size = new System.Drawing.Size(215, 21);
            this.comboBoxObject.TabIndex = 3;
            this.comboBoxObject.SelectedIndexChanged += new System.EventHandler(this.comboBoxObject_SelectedIndexChanged);
            // 
            // labelObject
            // 
            this.labelObject.AutoSize = true;
            this.labelObject.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelObject.Location = new System.Drawing.Point(16, 265);
            this.labelObject.Name = "labelObject";
            this.labelObject.Size = new System.Drawing.Size(41, 13);
            this.labelObject.TabIndex = 4;
            this.labelObject.Text = "Object";
            // 
            // comboBoxItem
            // 
            this.comboBoxItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxItem.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxItem.FormattingEnabled = true;
            this.comboBoxItem.Location = new System.Drawing.Point(16, 327);
            this.comboBoxItem.Name = "comboBoxItem";
            this.comboBoxItem.Size = new System.Drawing.Size(215, 21);
            this.comboBoxItem.TabIndex = 5;
            this.comboBoxItem.SelectedIndexChanged += new System.EventHandler(this.comboBoxItem_SelectedIndexChanged);
            // 
            // labelItem
            // 
            this.labelItem.AutoSize = true;
            this.labelItem.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelItem.Location = new System.Drawing.Point(16, 309);
            this.labelItem.Name = "labelItem";
            this.labelItem.Size = new System.Drawing.Size(29, 13);
            this.labelItem.TabIndex = 6;
            this.labelItem.Text = "Item";
            // 
            // textBoxValues
            // 
            this.textBoxValues.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxValues.Location = new System.Drawing.Point(16, 374);
            this.textBoxValues.Name = "textBoxValues";
            this.textBoxValues.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxValues.Size = new System.Drawing.Size(215, 22);
            this.textBoxValues.TabIndex = 7;
            this.textBoxValues.TextChanged += new System.EventHandler(this.textBoxValues_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(16, 356);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Value";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._btnClose, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnApply, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(53, 410);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(183, 32);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // _btnClose
            // 
            this._btnClose.BackColor = System.Drawing.SystemColors.Control;
            this._btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnClose.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnClose.Location = new System.Drawing.Point(94, 3);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(86, 26);
            this._btnClose.TabIndex = 43;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnApply
            // 
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnApply.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.Location = new System.Drawing.Point(3, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(85, 26);
            this.btnApply.TabIndex = 42;
            this.btnApply.Text = "Add";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblBatchName
            // 
            this.lblBatchName.AutoSize = true;
            this.lblBatchName.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBatchName.Location = new System.Drawing.Point(12, 1);
            this.lblBatchName.Name = "lblBatchName";
            this.lblBatchName.Size = new System.Drawing.Size(121, 30);
            this.lblBatchName.TabIndex = 47;
            this.lblBatchName.Text = "BatchName";
            // 
            // lblBatchGroupId
            // 
            this.lblBatchGroupId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBatchGroupId.AutoSize = true;
            this.lblBatchGroupId.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBatchGroupId.Location = new System.Drawing.Point(3, 7);
            this.lblBatchGroupId.Name = "lblBatchGroupId";
            this.lblBatchGroupId.Size = new System.Drawing.Size(49, 13);
            this.lblBatchGroupId.TabIndex = 48;
            this.lblBatchGroupId.Text = "Batch Id";
            this.lblBatchGroupId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBatchTimeout
            // 
            this.lblBatchTimeout.AutoSize = true;
            this.lblBatchTimeout.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBatchTimeout.Location = new System.Drawing.Point(16, 264);
            this.lblBatchTimeout.Name = "lblBatchTimeout";
            this.lblBatchTimeout.Size = new System.Drawing.Size(35, 13);
            this.lblBatchTimeout.TabIndex = 49;
            this.lblBatchTimeout.Text = "Value";
            // 
            // numTimeout
            // 
            this.numTimeout.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numTimeout.Location = new System.Drawing.Point(16, 281);
            this.numTimeout.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numTimeout.Name = "numTimeout";
            this.numTimeout.Size = new System.Drawing.Size(142, 22);
            this.numTimeout.TabIndex = 50;
            this.numTimeout.ValueChanged += new System.EventHandler(this.numTimeout_ValueChanged);
            this.numTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numTimeout_KeyPress);
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(160, 285);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(47, 13);
            this.lblSeconds.TabIndex = 51;
            this.lblSeconds.Text = "seconds";
            // 
            // cbBatchGroupIds
            // 
            this.cbBatchGroupIds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBatchGroupIds.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbBatchGroupIds.FormattingEnabled = true;
            this.cbBatchGroupIds.Location = new System.Drawing.Point(58, 3);
            this.cbBatchGroupIds.Name = "cbBatchGroupIds";
            this.cbBatchGroupIds.Size = new System.Drawing.Size(74, 21);
            this.cbBatchGroupIds.TabIndex = 54;
            this.cbBatchGroupIds.SelectionChangeCommitted += new System.EventHandler(this.cbBatchGroupIds_SelectionChangeCommitted);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lblBatchGroupId, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbBatchGroupIds, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(13, 34);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(223, 27);
            this.tableLayoutPanel2.TabIndex = 55;
            // 
            // UcBatchSimulation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.lblSeconds);
            this.Controls.Add(this.numTimeout);
            this.Controls.Add(this.lblBatchTimeout);
            this.Controls.Add(this.lblBatchName);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxValues);
            this.Controls.Add(this.labelItem);
            this.Controls.Add(this.comboBoxItem);
            this.Controls.Add(this.labelObject);
            this.Controls.Add(this.comboBoxObject);
            this.Controls.Add(this.groupBox1);
            this.Name = "UcBatchSimulation";
            this.Size = new System.Drawing.Size(250, 450);
            this.groupBox1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.RadioButton radioButtonSCProp;
        private System.Windows.Forms.RadioButton radioButtonSCSignal;
        private System.Windows.Forms.RadioButton radioButtonRapidVar;
        private System.Windows.Forms.RadioButton radioButtonCtrlIO;
        private System.Windows.Forms.ComboBox comboBoxObject;
        private System.Windows.Forms.Label labelObject;
        private System.Windows.Forms.ComboBox comboBoxItem;
        private System.Windows.Forms.Label labelItem;
        private System.Windows.Forms.RadioButton radioButtonCnv;
        private System.Windows.Forms.TextBox textBoxValues;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbProgram;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Label lblBatchName;
        private System.Windows.Forms.Label lblBatchGroupId;
        private System.Windows.Forms.Label lblBatchTimeout;
        private System.Windows.Forms.NumericUpDown numTimeout;
        private System.Windows.Forms.Label lblSeconds;
        private System.Windows.Forms.RadioButton rbStopExecutionAfter;
        private System.Windows.Forms.ComboBox cbBatchGroupIds;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
