namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.VirtualCBS
{
    partial class VCBSControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnReset = new System.Windows.Forms.Button();
            this.lblController = new System.Windows.Forms.Label();
            this.tbController = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.gbVCS = new System.Windows.Forms.GroupBox();
            this.tlpVCBS = new System.Windows.Forms.TableLayoutPanel();
            this.lblParam1 = new System.Windows.Forms.Label();
            this.lblParam5 = new System.Windows.Forms.Label();
            this.tbFillFlow = new System.Windows.Forms.TextBox();
            this.lblParam4 = new System.Windows.Forms.Label();
            this.tbGripSpeed = new System.Windows.Forms.TextBox();
            this.lblParam3 = new System.Windows.Forms.Label();
            this.tbServoResp = new System.Windows.Forms.TextBox();
            this.lblParam2 = new System.Windows.Forms.Label();
            this.tbArmHSpeed = new System.Windows.Forms.TextBox();
            this.tbArmVSpeed = new System.Windows.Forms.TextBox();
            this.ttVCBS = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.gbVCS.SuspendLayout();
            this.tlpVCBS.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.lblController);
            this.panel1.Controls.Add(this.tbController);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.gbVCS);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(196, 366);
            this.panel1.TabIndex = 0;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnReset.Location = new System.Drawing.Point(15, 334);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(98, 23);
            this.btnReset.TabIndex = 4;
            this.btnReset.Text = "Reset CBS Data";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // lblController
            // 
            this.lblController.AutoSize = true;
            this.lblController.Location = new System.Drawing.Point(11, 21);
            this.lblController.Name = "lblController";
            this.lblController.Size = new System.Drawing.Size(72, 13);
            this.lblController.TabIndex = 3;
            this.lblController.Text = "System Name";
            // 
            // tbController
            // 
            this.tbController.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbController.BackColor = System.Drawing.Color.LightGray;
            this.tbController.Location = new System.Drawing.Point(89, 18);
            this.tbController.Name = "tbController";
            this.tbController.ReadOnly = true;
            this.tbController.Size = new System.Drawing.Size(96, 20);
            this.tbController.TabIndex = 2;
            this.tbController.TextChanged += new System.EventHandler(this.tbController_TextChanged);
            this.tbController.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VCBSControl_KeyPress);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSave.Location = new System.Drawing.Point(116, 334);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gbVCS
            // 
            this.gbVCS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbVCS.Controls.Add(this.tlpVCBS);
            this.gbVCS.Location = new System.Drawing.Point(8, 49);
            this.gbVCS.Name = "gbVCS";
            this.gbVCS.Size = new System.Drawing.Size(183, 279);
            this.gbVCS.TabIndex = 0;
            this.gbVCS.TabStop = false;
            this.gbVCS.Text = "CBS Parameters";
            // 
            // tlpVCBS
            // 
            this.tlpVCBS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpVCBS.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpVCBS.ColumnCount = 1;
            this.tlpVCBS.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 201F));
            this.tlpVCBS.Controls.Add(this.lblParam1, 0, 0);
            this.tlpVCBS.Controls.Add(this.lblParam5, 0, 8);
            this.tlpVCBS.Controls.Add(this.tbFillFlow, 0, 9);
            this.tlpVCBS.Controls.Add(this.lblParam4, 0, 6);
            this.tlpVCBS.Controls.Add(this.tbGripSpeed, 0, 7);
            this.tlpVCBS.Controls.Add(this.lblParam3, 0, 4);
            this.tlpVCBS.Controls.Add(this.tbServoResp, 0, 5);
            this.tlpVCBS.Controls.Add(this.lblParam2, 0, 2);
            this.tlpVCBS.Controls.Add(this.tbArmHSpeed, 0, 3);
            this.tlpVCBS.Controls.Add(this.tbArmVSpeed, 0, 1);
            this.tlpVCBS.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpVCBS.Location = new System.Drawing.Point(6, 19);
            this.tlpVCBS.Name = "tlpVCBS";
            this.tlpVCBS.RowCount = 10;
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVCBS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpVCBS.Size = new System.Drawing.Size(171, 249);
            this.tlpVCBS.TabIndex = 0;
            // 
            // lblParam1
            // 
            this.lblParam1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParam1.AutoSize = true;
            this.lblParam1.Location = new System.Drawing.Point(3, 3);
            this.lblParam1.Name = "lblParam1";
            this.lblParam1.Size = new System.Drawing.Size(195, 13);
            this.lblParam1.TabIndex = 0;
            this.lblParam1.Text = "Arm vertical Speed";
            // 
            // lblParam5
            // 
            this.lblParam5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParam5.AutoSize = true;
            this.lblParam5.Location = new System.Drawing.Point(3, 203);
            this.lblParam5.Name = "lblParam5";
            this.lblParam5.Size = new System.Drawing.Size(195, 13);
            this.lblParam5.TabIndex = 4;
            this.lblParam5.Text = "Cartridge Filling Flow [cc/sec]";
            // 
            // tbFillFlow
            // 
            this.tbFillFlow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFillFlow.Location = new System.Drawing.Point(3, 225);
            this.tbFillFlow.MaxLength = 5;
            this.tbFillFlow.Name = "tbFillFlow";
            this.tbFillFlow.Size = new System.Drawing.Size(195, 20);
            this.tbFillFlow.TabIndex = 9;
            this.tbFillFlow.TextChanged += new System.EventHandler(this.tbController_TextChanged);
            this.tbFillFlow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VCBSControl_KeyPress);
            this.tbFillFlow.MouseHover += new System.EventHandler(this.tbFillFlow_MouseHover);
            // 
            // lblParam4
            // 
            this.lblParam4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParam4.AutoSize = true;
            this.lblParam4.Location = new System.Drawing.Point(3, 153);
            this.lblParam4.Name = "lblParam4";
            this.lblParam4.Size = new System.Drawing.Size(195, 13);
            this.lblParam4.TabIndex = 3;
            this.lblParam4.Text = "Gripper Speed [sec]";
            // 
            // tbGripSpeed
            // 
            this.tbGripSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbGripSpeed.Location = new System.Drawing.Point(3, 175);
            this.tbGripSpeed.MaxLength = 5;
            this.tbGripSpeed.Name = "tbGripSpeed";
            this.tbGripSpeed.Size = new System.Drawing.Size(195, 20);
            this.tbGripSpeed.TabIndex = 8;
            this.tbGripSpeed.TextChanged += new System.EventHandler(this.tbController_TextChanged);
            this.tbGripSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VCBSControl_KeyPress);
            this.tbGripSpeed.MouseHover += new System.EventHandler(this.tbGripSpeed_MouseHover);
            // 
            // lblParam3
            // 
            this.lblParam3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParam3.AutoSize = true;
            this.lblParam3.Location = new System.Drawing.Point(3, 103);
            this.lblParam3.Name = "lblParam3";
            this.lblParam3.Size = new System.Drawing.Size(195, 13);
            this.lblParam3.TabIndex = 2;
            this.lblParam3.Text = "Servo Driver Response";
            // 
            // tbServoResp
            // 
            this.tbServoResp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServoResp.Location = new System.Drawing.Point(3, 125);
            this.tbServoResp.MaxLength = 5;
            this.tbServoResp.Name = "tbServoResp";
            this.tbServoResp.Size = new System.Drawing.Size(195, 20);
            this.tbServoResp.TabIndex = 7;
            this.tbServoResp.TextChanged += new System.EventHandler(this.tbController_TextChanged);
            this.tbServoResp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VCBSControl_KeyPress);
            this.tbServoResp.MouseHover += new System.EventHandler(this.tbServoResp_MouseHover);
            // 
            // lblParam2
            // 
            this.lblParam2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParam2.AutoSize = true;
            this.lblParam2.Location = new System.Drawing.Point(3, 53);
            this.lblParam2.Name = "lblParam2";
            this.lblParam2.Size = new System.Drawing.Size(195, 13);
            this.lblParam2.TabIndex = 1;
            this.lblParam2.Text = "Arm Horizontal Speed";
            // 
            // tbArmHSpeed
            // 
            this.tbArmHSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbArmHSpeed.Location = new System.Drawing.Point(3, 75);
            this.tbArmHSpeed.MaxLength = 5;
            this.tbArmHSpeed.Name = "tbArmHSpeed";
            this.tbArmHSpeed.Size = new System.Drawing.Size(195, 20);
            this.tbArmHSpeed.TabIndex = 6;
            this.tbArmHSpeed.TextChanged += new System.EventHandler(this.tbController_TextChanged);
            this.tbArmHSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VCBSControl_KeyPress);
            this.tbArmHSpeed.MouseHover += new System.EventHandler(this.tbArmHSpeed_MouseHover);
            // 
            // tbArmVSpeed
            // 
            this.tbArmVSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbArmVSpeed.Location = new System.Drawing.Point(3, 25);
            this.tbArmVSpeed.MaxLength = 5;
            this.tbArmVSpeed.Name = "tbArmVSpeed";
            this.tbArmVSpeed.Size = new System.Drawing.Size(195, 20);
            this.tbArmVSpeed.TabIndex = 5;
            this.tbArmVSpeed.TextChanged += new System.EventHandler(this.tbController_TextChanged);
            this.tbArmVSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VCBSControl_KeyPress);
            this.tbArmVSpeed.MouseHover += new System.EventHandler(this.tbArmVSpeed_MouseHover);
            // 
            // VCBSControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(190, 366);
            this.Controls.Add(this.panel1);
            this.Name = "VCBSControl";
            this.Size = new System.Drawing.Size(196, 366);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VCBSControl_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbVCS.ResumeLayout(false);
            this.tlpVCBS.ResumeLayout(false);
            this.tlpVCBS.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox gbVCS;
        private System.Windows.Forms.TableLayoutPanel tlpVCBS;
        private System.Windows.Forms.Label lblParam1;
        private System.Windows.Forms.Label lblParam2;
        private System.Windows.Forms.Label lblParam3;
        private System.Windows.Forms.Label lblParam4;
        private System.Windows.Forms.Label lblParam5;
        private System.Windows.Forms.TextBox tbArmVSpeed;
        private System.Windows.Forms.TextBox tbArmHSpeed;
        private System.Windows.Forms.TextBox tbServoResp;
        private System.Windows.Forms.TextBox tbGripSpeed;
        private System.Windows.Forms.TextBox tbFillFlow;
        private System.Windows.Forms.Label lblController;
        private System.Windows.Forms.TextBox tbController;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.ToolTip ttVCBS;
    }
}
