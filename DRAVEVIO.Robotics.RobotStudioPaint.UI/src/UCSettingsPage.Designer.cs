namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Options page for painter applications.
    /// </summary>
    public partial class UCSettingsPage : System.Windows.Forms.UserControl, DRAVEVIO.Robotics.RobotStudio.Environment.IOptionsPage
    {
        /// <summary> 
        /// Required designer option variable.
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSettingsPage));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbFilesFolders = new System.Windows.Forms.GroupBox();
            this.lblLoadWorkpieceFrom = new System.Windows.Forms.Label();
            this.txtLoadWorkpiece = new System.Windows.Forms.TextBox();
            this.btnBrowsePath = new System.Windows.Forms.Button();
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbMoveToSpeed = new System.Windows.Forms.GroupBox();
            this.lblMoveToSpeed = new System.Windows.Forms.Label();
            this.tBMoveToSpeed = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.gbFilesFolders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            this.gbMoveToSpeed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tBMoveToSpeed)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // gbFilesFolders
            // 
            resources.ApplyResources(this.gbFilesFolders, "gbFilesFolders");
            this.gbFilesFolders.Controls.Add(this.lblLoadWorkpieceFrom);
            this.gbFilesFolders.Controls.Add(this.txtLoadWorkpiece);
            this.gbFilesFolders.Controls.Add(this.btnBrowsePath);
            this.gbFilesFolders.Name = "gbFilesFolders";
            this.gbFilesFolders.TabStop = false;
            // 
            // lblLoadWorkpieceFrom
            // 
            resources.ApplyResources(this.lblLoadWorkpieceFrom, "lblLoadWorkpieceFrom");
            this.lblLoadWorkpieceFrom.Name = "lblLoadWorkpieceFrom";
            // 
            // txtLoadWorkpiece
            // 
            resources.ApplyResources(this.txtLoadWorkpiece, "txtLoadWorkpiece");
            this.txtLoadWorkpiece.Name = "txtLoadWorkpiece";
            this.txtLoadWorkpiece.TextChanged += new System.EventHandler(this.txtLoadWorkpiece_TextChanged);
            // 
            // btnBrowsePath
            // 
            resources.ApplyResources(this.btnBrowsePath, "btnBrowsePath");
            this.btnBrowsePath.Name = "btnBrowsePath";
            this.btnBrowsePath.UseVisualStyleBackColor = true;
            this.btnBrowsePath.Click += new System.EventHandler(this.btnBrowsePath_Click);
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // gbMoveToSpeed
            // 
            this.gbMoveToSpeed.Controls.Add(this.lblMoveToSpeed);
            this.gbMoveToSpeed.Controls.Add(this.tBMoveToSpeed);
            resources.ApplyResources(this.gbMoveToSpeed, "gbMoveToSpeed");
            this.gbMoveToSpeed.Name = "gbMoveToSpeed";
            this.gbMoveToSpeed.TabStop = false;
            // 
            // lblMoveToSpeed
            // 
            resources.ApplyResources(this.lblMoveToSpeed, "lblMoveToSpeed");
            this.lblMoveToSpeed.Name = "lblMoveToSpeed";
            // 
            // tBMoveToSpeed
            // 
            this.tBMoveToSpeed.LargeChange = 1;
            resources.ApplyResources(this.tBMoveToSpeed, "tBMoveToSpeed");
            this.tBMoveToSpeed.Maximum = 5;
            this.tBMoveToSpeed.Minimum = 1;
            this.tBMoveToSpeed.Name = "tBMoveToSpeed";
            this.tBMoveToSpeed.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.tBMoveToSpeed.Value = 3;
            this.tBMoveToSpeed.ValueChanged += new System.EventHandler(this.tbMoveToSpeedValueChanged);
            // 
            // UCSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbMoveToSpeed);
            this.Controls.Add(this.gbFilesFolders);
            this.Name = "UCSettingsPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.gbFilesFolders.ResumeLayout(false);
            this.gbFilesFolders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            this.gbMoveToSpeed.ResumeLayout(false);
            this.gbMoveToSpeed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tBMoveToSpeed)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.GroupBox gbFilesFolders;
        private System.Windows.Forms.Label lblLoadWorkpieceFrom;
        private System.Windows.Forms.TextBox txtLoadWorkpiece;
        private System.Windows.Forms.Button btnBrowsePath;
        private System.Windows.Forms.ErrorProvider errorProvider2;
        private System.Windows.Forms.GroupBox gbMoveToSpeed;
        private System.Windows.Forms.Label lblMoveToSpeed;
        private System.Windows.Forms.TrackBar tBMoveToSpeed;
    }
}
