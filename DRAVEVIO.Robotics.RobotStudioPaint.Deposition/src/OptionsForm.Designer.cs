namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    partial class OptionsForm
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chk3DView = new System.Windows.Forms.CheckBox();
            this.chkPath = new System.Windows.Forms.CheckBox();
            this.chkThickness = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbtBack = new System.Windows.Forms.RadioButton();
            this.rbtFront = new System.Windows.Forms.RadioButton();
            this.rbtRight = new System.Windows.Forms.RadioButton();
            this.rbtLeft = new System.Windows.Forms.RadioButton();
            this.rbtTop = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.chkCubesOfPath = new System.Windows.Forms.CheckBox();
            this.chkSmoothedData = new System.Windows.Forms.CheckBox();
            this.chkEmitter = new System.Windows.Forms.CheckBox();
            this.chkBoundingBox = new System.Windows.Forms.CheckBox();
            this.chkMeshModel = new System.Windows.Forms.CheckBox();
            this.chkDensity = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.btnClose);
            this.groupBox1.Controls.Add(this.btnApply);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(357, 248);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chk3DView);
            this.groupBox3.Controls.Add(this.chkPath);
            this.groupBox3.Controls.Add(this.chkThickness);
            this.groupBox3.Location = new System.Drawing.Point(6, 61);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(345, 132);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Paint Parameters";
            // 
            // chk3DView
            // 
            this.chk3DView.AutoSize = true;
            this.chk3DView.Location = new System.Drawing.Point(26, 98);
            this.chk3DView.Name = "chk3DView";
            this.chk3DView.Size = new System.Drawing.Size(66, 17);
            this.chk3DView.TabIndex = 24;
            this.chk3DView.Text = "3D View";
            this.chk3DView.UseVisualStyleBackColor = true;
            // 
            // chkPath
            // 
            this.chkPath.AutoSize = true;
            this.chkPath.Location = new System.Drawing.Point(26, 64);
            this.chkPath.Name = "chkPath";
            this.chkPath.Size = new System.Drawing.Size(48, 17);
            this.chkPath.TabIndex = 17;
            this.chkPath.Text = "Path";
            this.chkPath.UseVisualStyleBackColor = true;
            // 
            // chkThickness
            // 
            this.chkThickness.AutoSize = true;
            this.chkThickness.Location = new System.Drawing.Point(26, 30);
            this.chkThickness.Name = "chkThickness";
            this.chkThickness.Size = new System.Drawing.Size(75, 17);
            this.chkThickness.TabIndex = 14;
            this.chkThickness.Text = "Thickness";
            this.chkThickness.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbtBack);
            this.groupBox2.Controls.Add(this.rbtFront);
            this.groupBox2.Controls.Add(this.rbtRight);
            this.groupBox2.Controls.Add(this.rbtLeft);
            this.groupBox2.Controls.Add(this.rbtTop);
            this.groupBox2.Location = new System.Drawing.Point(6, 7);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(345, 48);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "View";
            // 
            // rbtBack
            // 
            this.rbtBack.AutoSize = true;
            this.rbtBack.Location = new System.Drawing.Point(293, 19);
            this.rbtBack.Name = "rbtBack";
            this.rbtBack.Size = new System.Drawing.Size(50, 17);
            this.rbtBack.TabIndex = 4;
            this.rbtBack.TabStop = true;
            this.rbtBack.Text = "Back";
            this.rbtBack.UseVisualStyleBackColor = true;
            // 
            // rbtFront
            // 
            this.rbtFront.AutoSize = true;
            this.rbtFront.Location = new System.Drawing.Point(217, 19);
            this.rbtFront.Name = "rbtFront";
            this.rbtFront.Size = new System.Drawing.Size(49, 17);
            this.rbtFront.TabIndex = 3;
            this.rbtFront.TabStop = true;
            this.rbtFront.Text = "Front";
            this.rbtFront.UseVisualStyleBackColor = true;
            // 
            // rbtRight
            // 
            this.rbtRight.AutoSize = true;
            this.rbtRight.Location = new System.Drawing.Point(144, 19);
            this.rbtRight.Name = "rbtRight";
            this.rbtRight.Size = new System.Drawing.Size(50, 17);
            this.rbtRight.TabIndex = 2;
            this.rbtRight.TabStop = true;
            this.rbtRight.Text = "Right";
            this.rbtRight.UseVisualStyleBackColor = true;
            // 
            // rbtLeft
            // 
            this.rbtLeft.AutoSize = true;
            this.rbtLeft.Location = new System.Drawing.Point(77, 19);
            this.rbtLeft.Name = "rbtLeft";
            this.rbtLeft.Size = new System.Drawing.Size(43, 17);
            this.rbtLeft.TabIndex = 1;
            this.rbtLeft.TabStop = true;
            this.rbtLeft.Text = "Left";
            this.rbtLeft.UseVisualStyleBackColor = true;
            // 
            // rbtTop
            // 
            this.rbtTop.AutoSize = true;
            this.rbtTop.Location = new System.Drawing.Point(9, 19);
            this.rbtTop.Name = "rbtTop";
            this.rbtTop.Size = new System.Drawing.Size(44, 17);
            this.rbtTop.TabIndex = 0;
            this.rbtTop.TabStop = true;
            this.rbtTop.Text = "Top";
            this.rbtTop.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(274, 200);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(77, 23);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(191, 200);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(77, 23);
            this.btnApply.TabIndex = 14;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // chkCubesOfPath
            // 
            this.chkCubesOfPath.AutoSize = true;
            this.chkCubesOfPath.Location = new System.Drawing.Point(26, 132);
            this.chkCubesOfPath.Name = "chkCubesOfPath";
            this.chkCubesOfPath.Size = new System.Drawing.Size(93, 17);
            this.chkCubesOfPath.TabIndex = 26;
            this.chkCubesOfPath.Text = "Cubes of Path";
            this.chkCubesOfPath.UseVisualStyleBackColor = true;
            // 
            // chkSmoothedData
            // 
            this.chkSmoothedData.AutoSize = true;
            this.chkSmoothedData.Location = new System.Drawing.Point(183, 64);
            this.chkSmoothedData.Name = "chkSmoothedData";
            this.chkSmoothedData.Size = new System.Drawing.Size(100, 17);
            this.chkSmoothedData.TabIndex = 25;
            this.chkSmoothedData.Text = "Smoothed Data";
            this.chkSmoothedData.UseVisualStyleBackColor = true;
            // 
            // chkEmitter
            // 
            this.chkEmitter.AutoSize = true;
            this.chkEmitter.Location = new System.Drawing.Point(183, 132);
            this.chkEmitter.Name = "chkEmitter";
            this.chkEmitter.Size = new System.Drawing.Size(58, 17);
            this.chkEmitter.TabIndex = 19;
            this.chkEmitter.Text = "Emitter";
            this.chkEmitter.UseVisualStyleBackColor = true;
            // 
            // chkBoundingBox
            // 
            this.chkBoundingBox.AutoSize = true;
            this.chkBoundingBox.Location = new System.Drawing.Point(183, 98);
            this.chkBoundingBox.Name = "chkBoundingBox";
            this.chkBoundingBox.Size = new System.Drawing.Size(92, 17);
            this.chkBoundingBox.TabIndex = 18;
            this.chkBoundingBox.Text = "Bounding Box";
            this.chkBoundingBox.UseVisualStyleBackColor = true;
            // 
            // chkMeshModel
            // 
            this.chkMeshModel.AutoSize = true;
            this.chkMeshModel.Location = new System.Drawing.Point(26, 98);
            this.chkMeshModel.Name = "chkMeshModel";
            this.chkMeshModel.Size = new System.Drawing.Size(84, 17);
            this.chkMeshModel.TabIndex = 16;
            this.chkMeshModel.Text = "Mesh Model";
            this.chkMeshModel.UseVisualStyleBackColor = true;
            // 
            // chkDensity
            // 
            this.chkDensity.Location = new System.Drawing.Point(0, 0);
            this.chkDensity.Name = "chkDensity";
            this.chkDensity.Size = new System.Drawing.Size(104, 24);
            this.chkDensity.TabIndex = 0;
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(357, 248);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.KeyboardShortcutsForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chkSmoothedData;
        private System.Windows.Forms.CheckBox chk3DView;
        private System.Windows.Forms.CheckBox chkDensity;
        private System.Windows.Forms.CheckBox chkEmitter;
        private System.Windows.Forms.CheckBox chkBoundingBox;
        private System.Windows.Forms.CheckBox chkPath;
        private System.Windows.Forms.CheckBox chkMeshModel;
        private System.Windows.Forms.CheckBox chkThickness;
        private System.Windows.Forms.RadioButton rbtBack;
        private System.Windows.Forms.RadioButton rbtFront;
        private System.Windows.Forms.RadioButton rbtRight;
        private System.Windows.Forms.RadioButton rbtLeft;
        private System.Windows.Forms.RadioButton rbtTop;
        private System.Windows.Forms.CheckBox chkCubesOfPath;
    }
}
