namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    partial class UCConfigureChannel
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

        private void InitializeComponent()
        {
            this.gbChannels = new System.Windows.Forms.GroupBox();
            this.dgvChannels = new System.Windows.Forms.DataGridView();
            this.dgvName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvMinValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblBrushDevice = new System.Windows.Forms.Label();
            this.txtBrushDevice = new System.Windows.Forms.TextBox();
            this.lblBrushMapType = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.cbDeviceUnit = new System.Windows.Forms.ComboBox();
            this.lbChannelType = new System.Windows.Forms.Label();
            this.rbThree = new System.Windows.Forms.RadioButton();
            this.rbFour = new System.Windows.Forms.RadioButton();
            this.rbFive = new System.Windows.Forms.RadioButton();
            this.gbChannels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).BeginInit();
            this.SuspendLayout();
            // 
            // gbChannels
            // 
            this.gbChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbChannels.Controls.Add(this.dgvChannels);
            this.gbChannels.Location = new System.Drawing.Point(4, 132);
            this.gbChannels.Name = "gbChannels";
            this.gbChannels.Size = new System.Drawing.Size(324, 247);
            this.gbChannels.TabIndex = 3;
            this.gbChannels.TabStop = false;
            this.gbChannels.Text = "Channels";
            // 
            // dgvChannels
            // 
            this.dgvChannels.AllowUserToAddRows = false;
            this.dgvChannels.AllowUserToDeleteRows = false;
            this.dgvChannels.AllowUserToResizeRows = false;
            this.dgvChannels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvChannels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvName,
            this.dgvMaxValue,
            this.dgvMinValue});
            this.dgvChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvChannels.Location = new System.Drawing.Point(3, 16);
            this.dgvChannels.Name = "dgvChannels";
            this.dgvChannels.RowHeadersVisible = false;
            this.dgvChannels.Size = new System.Drawing.Size(318, 228);
            this.dgvChannels.TabIndex = 3;
            this.dgvChannels.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvChannels_CellValidating);
            this.dgvChannels.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvChannels_EditingControlShowing);
            // 
            // dgvName
            // 
            this.dgvName.HeaderText = "Name";
            this.dgvName.Name = "dgvName";
            // 
            // dgvMaxValue
            // 
            this.dgvMaxValue.HeaderText = "MaxValue";
            this.dgvMaxValue.Name = "dgvMaxValue";
            // 
            // dgvMinValue
            // 
            this.dgvMinValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvMinValue.HeaderText = "MinValue";
            this.dgvMinValue.Name = "dgvMinValue";
            // 
            // lblBrushDevice
            // 
            this.lblBrushDevice.AutoSize = true;
            this.lblBrushDevice.Location = new System.Drawing.Point(12, 19);
            this.lblBrushDevice.Name = "lblBrushDevice";
            this.lblBrushDevice.Size = new System.Drawing.Size(77, 13);
            this.lblBrushDevice.TabIndex = 4;
            this.lblBrushDevice.Text = "BrushDevice : ";
            // 
            // txtBrushDevice
            // 
            this.txtBrushDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBrushDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBrushDevice.Location = new System.Drawing.Point(123, 16);
            this.txtBrushDevice.Name = "txtBrushDevice";
            this.txtBrushDevice.Size = new System.Drawing.Size(190, 20);
            this.txtBrushDevice.TabIndex = 5;
            // 
            // lblBrushMapType
            // 
            this.lblBrushMapType.AutoSize = true;
            this.lblBrushMapType.Location = new System.Drawing.Point(12, 99);
            this.lblBrushMapType.Name = "lblBrushMapType";
            this.lblBrushMapType.Size = new System.Drawing.Size(88, 13);
            this.lblBrushMapType.TabIndex = 6;
            this.lblBrushMapType.Text = "BrushMapType : ";
            this.lblBrushMapType.Visible = false;
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "None",
            "Material",
            "Program",
            "Option",
            "AdvProgMtrl",
            "AdvProgOption",
            "AdvMtrlOption"});
            this.comboBox1.Location = new System.Drawing.Point(123, 96);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(190, 21);
            this.comboBox1.TabIndex = 7;
            this.comboBox1.Visible = false;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(12, 59);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(69, 13);
            this.lblUnit.TabIndex = 8;
            this.lblUnit.Text = "Device Unit :";
            // 
            // cbDeviceUnit
            // 
            this.cbDeviceUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDeviceUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeviceUnit.FormattingEnabled = true;
            this.cbDeviceUnit.Items.AddRange(new object[] {
            "Bar",
            "ml/min",
            "Nl/min",
            "rpm",
            "krpm",
            "kV",
            "°/sec "});
            this.cbDeviceUnit.Location = new System.Drawing.Point(123, 56);
            this.cbDeviceUnit.Name = "cbDeviceUnit";
            this.cbDeviceUnit.Size = new System.Drawing.Size(190, 21);
            this.cbDeviceUnit.TabIndex = 9;
            // 
            // lbChannelType
            // 
            this.lbChannelType.AutoSize = true;
            this.lbChannelType.Location = new System.Drawing.Point(12, 98);
            this.lbChannelType.Name = "lbChannelType";
            this.lbChannelType.Size = new System.Drawing.Size(109, 13);
            this.lbChannelType.TabIndex = 10;
            this.lbChannelType.Text = "Number of Channels :";
            // 
            // rbThree
            // 
            this.rbThree.AutoSize = true;
            this.rbThree.Location = new System.Drawing.Point(141, 96);
            this.rbThree.Name = "rbThree";
            this.rbThree.Size = new System.Drawing.Size(31, 17);
            this.rbThree.TabIndex = 11;
            this.rbThree.Text = "3";
            this.rbThree.UseVisualStyleBackColor = true;
            this.rbThree.CheckedChanged += new System.EventHandler(this.rbThree_CheckedChanged);
            // 
            // rbFour
            // 
            this.rbFour.AutoSize = true;
            this.rbFour.Location = new System.Drawing.Point(196, 96);
            this.rbFour.Name = "rbFour";
            this.rbFour.Size = new System.Drawing.Size(31, 17);
            this.rbFour.TabIndex = 12;
            this.rbFour.Text = "4";
            this.rbFour.UseVisualStyleBackColor = true;
            this.rbFour.CheckedChanged += new System.EventHandler(this.rbFour_CheckedChanged);
            // 
            // rbFive
            // 
            this.rbFive.AutoSize = true;
            this.rbFive.Location = new System.Drawing.Point(252, 96);
            this.rbFive.Name = "rbFive";
            this.rbFive.Size = new System.Drawing.Size(31, 17);
            this.rbFive.TabIndex = 13;
            this.rbFive.Text = "5";
            this.rbFive.UseVisualStyleBackColor = true;
            this.rbFive.CheckedChanged += new System.EventHandler(this.rbFive_CheckedChanged);
            // 
            // UCConfigureChannel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbFive);
            this.Controls.Add(this.rbFour);
            this.Controls.Add(this.rbThree);
            this.Controls.Add(this.lbChannelType);
            this.Controls.Add(this.cbDeviceUnit);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.lblBrushMapType);
            this.Controls.Add(this.txtBrushDevice);
            this.Controls.Add(this.lblBrushDevice);
            this.Controls.Add(this.gbChannels);
            this.Name = "UCConfigureChannel";
            this.Size = new System.Drawing.Size(331, 382);
            this.gbChannels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbChannels;
        private System.Windows.Forms.DataGridView dgvChannels;
        private System.Windows.Forms.Label lblBrushDevice;
        private System.Windows.Forms.TextBox txtBrushDevice;
        private System.Windows.Forms.Label lblBrushMapType;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.ComboBox cbDeviceUnit;
        private System.Windows.Forms.Label lbChannelType;
        private System.Windows.Forms.RadioButton rbThree;
        private System.Windows.Forms.RadioButton rbFour;
        private System.Windows.Forms.RadioButton rbFive;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvMaxValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvMinValue;
    }
}
