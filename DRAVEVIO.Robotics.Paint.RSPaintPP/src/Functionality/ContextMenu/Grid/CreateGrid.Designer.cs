namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Grid
{
    partial class CreateGrid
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateGrid));
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbRefenceBB = new System.Windows.Forms.CheckBox();
            this.bCreateGrid = new System.Windows.Forms.Button();
            this.gbRotation = new System.Windows.Forms.GroupBox();
            this.lblZRot = new System.Windows.Forms.Label();
            this.lblYRot = new System.Windows.Forms.Label();
            this.lblXRot = new System.Windows.Forms.Label();
            this.hsbZRotation = new DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx();
            this.hsbYRotation = new DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx();
            this.hsbXRotation = new DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx();
            this.gbGridAxis = new System.Windows.Forms.GroupBox();
            this.cbAxisZ = new System.Windows.Forms.CheckBox();
            this.cbAxisY = new System.Windows.Forms.CheckBox();
            this.cbAxisX = new System.Windows.Forms.CheckBox();
            this.nudPitch = new System.Windows.Forms.NumericUpDown();
            this.lPitch = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.gbRotation.SuspendLayout();
            this.gbGridAxis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPitch)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbRefenceBB);
            this.panel1.Controls.Add(this.bCreateGrid);
            this.panel1.Controls.Add(this.gbRotation);
            this.panel1.Controls.Add(this.gbGridAxis);
            this.panel1.Controls.Add(this.nudPitch);
            this.panel1.Controls.Add(this.lPitch);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // cbRefenceBB
            // 
            resources.ApplyResources(this.cbRefenceBB, "cbRefenceBB");
            this.cbRefenceBB.Name = "cbRefenceBB";
            this.cbRefenceBB.UseVisualStyleBackColor = true;
            this.cbRefenceBB.CheckedChanged += new System.EventHandler(this.cbRefenceBB_CheckedChanged);
            // 
            // bCreateGrid
            // 
            resources.ApplyResources(this.bCreateGrid, "bCreateGrid");
            this.bCreateGrid.BackColor = System.Drawing.SystemColors.ControlLight;
            this.bCreateGrid.Name = "bCreateGrid";
            this.bCreateGrid.UseVisualStyleBackColor = true;
            this.bCreateGrid.Click += new System.EventHandler(this.bCreateGrid_Click);
            // 
            // gbRotation
            // 
            resources.ApplyResources(this.gbRotation, "gbRotation");
            this.gbRotation.Controls.Add(this.lblZRot);
            this.gbRotation.Controls.Add(this.lblYRot);
            this.gbRotation.Controls.Add(this.lblXRot);
            this.gbRotation.Controls.Add(this.hsbZRotation);
            this.gbRotation.Controls.Add(this.hsbYRotation);
            this.gbRotation.Controls.Add(this.hsbXRotation);
            this.gbRotation.Name = "gbRotation";
            this.gbRotation.TabStop = false;
            // 
            // lblZRot
            // 
            resources.ApplyResources(this.lblZRot, "lblZRot");
            this.lblZRot.Name = "lblZRot";
            // 
            // lblYRot
            // 
            resources.ApplyResources(this.lblYRot, "lblYRot");
            this.lblYRot.Name = "lblYRot";
            // 
            // lblXRot
            // 
            resources.ApplyResources(this.lblXRot, "lblXRot");
            this.lblXRot.Name = "lblXRot";
            // 
            // hsbZRotation
            // 
            this.hsbZRotation.AllowEdit = true;
            resources.ApplyResources(this.hsbZRotation, "hsbZRotation");
            this.hsbZRotation.BackColor = System.Drawing.Color.Transparent;
            this.hsbZRotation.FineTune = false;
            this.hsbZRotation.FineTuneDelta = 1D;
            this.hsbZRotation.InnerMaxLimit = 180D;
            this.hsbZRotation.InnerMinLimit = -180D;
            this.hsbZRotation.IsExtAxis = false;
            this.hsbZRotation.LargeDelta = 10D;
            this.hsbZRotation.Name = "hsbZRotation";
            this.hsbZRotation.OuterMaxLimit = 180D;
            this.hsbZRotation.OuterMinLimit = -180D;
            this.hsbZRotation.RubberBandMode = false;
            this.hsbZRotation.ShowButtons = false;
            this.hsbZRotation.ShowLimits = true;
            this.hsbZRotation.ShowSliderValue = true;
            this.hsbZRotation.SmallDelta = 1D;
            this.hsbZRotation.Value = 0D;
            this.hsbZRotation.ValueChanged += new System.EventHandler(this.hsbZRotation_ValueChanged);
            this.hsbZRotation.TextChanged += new System.EventHandler(this.hsbZRotation_TextChanged);
            this.hsbZRotation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid_KeyPress);
            // 
            // hsbYRotation
            // 
            this.hsbYRotation.AllowEdit = true;
            resources.ApplyResources(this.hsbYRotation, "hsbYRotation");
            this.hsbYRotation.BackColor = System.Drawing.Color.Transparent;
            this.hsbYRotation.FineTune = false;
            this.hsbYRotation.FineTuneDelta = 1D;
            this.hsbYRotation.InnerMaxLimit = 180D;
            this.hsbYRotation.InnerMinLimit = -180D;
            this.hsbYRotation.IsExtAxis = false;
            this.hsbYRotation.LargeDelta = 10D;
            this.hsbYRotation.Name = "hsbYRotation";
            this.hsbYRotation.OuterMaxLimit = 180D;
            this.hsbYRotation.OuterMinLimit = -180D;
            this.hsbYRotation.RubberBandMode = false;
            this.hsbYRotation.ShowButtons = false;
            this.hsbYRotation.ShowLimits = true;
            this.hsbYRotation.ShowSliderValue = true;
            this.hsbYRotation.SmallDelta = 1D;
            this.hsbYRotation.Value = 0D;
            this.hsbYRotation.ValueChanged += new System.EventHandler(this.hsbYRotation_ValueChanged);
            this.hsbYRotation.TextChanged += new System.EventHandler(this.hsbYRotation_TextChanged);
            this.hsbYRotation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid_KeyPress);
            // 
            // hsbXRotation
            // 
            this.hsbXRotation.AllowEdit = true;
            resources.ApplyResources(this.hsbXRotation, "hsbXRotation");
            this.hsbXRotation.BackColor = System.Drawing.Color.Transparent;
            this.hsbXRotation.FineTune = false;
            this.hsbXRotation.FineTuneDelta = 1D;
            this.hsbXRotation.InnerMaxLimit = 180D;
            this.hsbXRotation.InnerMinLimit = -180D;
            this.hsbXRotation.IsExtAxis = false;
            this.hsbXRotation.LargeDelta = 10D;
            this.hsbXRotation.Name = "hsbXRotation";
            this.hsbXRotation.OuterMaxLimit = 180D;
            this.hsbXRotation.OuterMinLimit = -180D;
            this.hsbXRotation.RubberBandMode = false;
            this.hsbXRotation.ShowButtons = false;
            this.hsbXRotation.ShowLimits = true;
            this.hsbXRotation.ShowSliderValue = true;
            this.hsbXRotation.SmallDelta = 1D;
            this.hsbXRotation.Value = 0D;
            this.hsbXRotation.ValueChanged += new System.EventHandler(this.hsbXRotation_ValueChanged);
            this.hsbXRotation.TextChanged += new System.EventHandler(this.hsbXRotation_TextChanged);
            this.hsbXRotation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid_KeyPress);
            // 
            // gbGridAxis
            // 
            resources.ApplyResources(this.gbGridAxis, "gbGridAxis");
            this.gbGridAxis.Controls.Add(this.cbAxisZ);
            this.gbGridAxis.Controls.Add(this.cbAxisY);
            this.gbGridAxis.Controls.Add(this.cbAxisX);
            this.gbGridAxis.Name = "gbGridAxis";
            this.gbGridAxis.TabStop = false;
            // 
            // cbAxisZ
            // 
            resources.ApplyResources(this.cbAxisZ, "cbAxisZ");
            this.cbAxisZ.Name = "cbAxisZ";
            this.cbAxisZ.UseVisualStyleBackColor = true;
            this.cbAxisZ.Click += new System.EventHandler(this.cbAxisZ_Click);
            this.cbAxisZ.CheckedChanged += new System.EventHandler(this.cbAxisZ_CheckedChanged);
            this.cbAxisZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid_KeyPress);
            // 
            // cbAxisY
            // 
            resources.ApplyResources(this.cbAxisY, "cbAxisY");
            this.cbAxisY.Name = "cbAxisY";
            this.cbAxisY.UseVisualStyleBackColor = true;
            this.cbAxisY.Click += new System.EventHandler(this.cbAxisY_Click);
            this.cbAxisY.CheckedChanged += new System.EventHandler(this.cbAxisY_CheckedChanged);
            this.cbAxisY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid_KeyPress);
            // 
            // cbAxisX
            // 
            resources.ApplyResources(this.cbAxisX, "cbAxisX");
            this.cbAxisX.Name = "cbAxisX";
            this.cbAxisX.UseVisualStyleBackColor = true;
            this.cbAxisX.Click += new System.EventHandler(this.cbAxisX_Click);
            this.cbAxisX.CheckedChanged += new System.EventHandler(this.cbAxisX_CheckedChanged);
            this.cbAxisX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid_KeyPress);
            // 
            // nudPitch
            // 
            resources.ApplyResources(this.nudPitch, "nudPitch");
            this.nudPitch.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudPitch.Name = "nudPitch";
            this.nudPitch.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudPitch.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            this.nudPitch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid_KeyPress);
            // 
            // lPitch
            // 
            resources.ApplyResources(this.lPitch, "lPitch");
            this.lPitch.Name = "lPitch";
            // 
            // CreateGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "CreateGrid";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbRotation.ResumeLayout(false);
            this.gbRotation.PerformLayout();
            this.gbGridAxis.ResumeLayout(false);
            this.gbGridAxis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPitch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lPitch;
        private System.Windows.Forms.NumericUpDown nudPitch;
        private System.Windows.Forms.GroupBox gbGridAxis;
        private System.Windows.Forms.CheckBox cbAxisZ;
        private System.Windows.Forms.CheckBox cbAxisY;
        private System.Windows.Forms.CheckBox cbAxisX;
        private System.Windows.Forms.GroupBox gbRotation;
        private DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx hsbXRotation;
        private System.Windows.Forms.Button bCreateGrid;
        private DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx hsbYRotation;
        private DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx hsbZRotation;
        private System.Windows.Forms.Label lblXRot;
        private System.Windows.Forms.Label lblZRot;
        private System.Windows.Forms.Label lblYRot;
        private System.Windows.Forms.CheckBox cbRefenceBB;
    }
}
