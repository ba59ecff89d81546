namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Options page for painter applications.
    /// </summary>
    public partial class UCConnectionPage : System.Windows.Forms.UserControl, DRAVEVIO.Robotics.RobotStudio.Environment.IOptionsPage
    {
        private System.Windows.Forms.ErrorProvider errorProvider1;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCConnectionPage));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbConveyor = new System.Windows.Forms.GroupBox();
            this.chkUpdateWorkobjectValues = new System.Windows.Forms.CheckBox();
            this.gbDefaultCredential = new System.Windows.Forms.GroupBox();
            this.chkBoxSowHide = new System.Windows.Forms.CheckBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.gbConveyor.SuspendLayout();
            this.gbDefaultCredential.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // gbConveyor
            // 
            resources.ApplyResources(this.gbConveyor, "gbConveyor");
            this.gbConveyor.Controls.Add(this.chkUpdateWorkobjectValues);
            this.gbConveyor.Name = "gbConveyor";
            this.gbConveyor.TabStop = false;
            // 
            // chkUpdateWorkobjectValues
            // 
            resources.ApplyResources(this.chkUpdateWorkobjectValues, "chkUpdateWorkobjectValues");
            this.chkUpdateWorkobjectValues.Name = "chkUpdateWorkobjectValues";
            this.chkUpdateWorkobjectValues.UseVisualStyleBackColor = true;
            this.chkUpdateWorkobjectValues.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // gbDefaultCredential
            // 
            resources.ApplyResources(this.gbDefaultCredential, "gbDefaultCredential");
            this.gbDefaultCredential.Controls.Add(this.chkBoxSowHide);
            this.gbDefaultCredential.Controls.Add(this.lblPassword);
            this.gbDefaultCredential.Controls.Add(this.txtPassword);
            this.gbDefaultCredential.Controls.Add(this.lblUserName);
            this.gbDefaultCredential.Controls.Add(this.txtUserName);
            this.gbDefaultCredential.Name = "gbDefaultCredential";
            this.gbDefaultCredential.TabStop = false;
            // 
            // chkBoxSowHide
            // 
            resources.ApplyResources(this.chkBoxSowHide, "chkBoxSowHide");
            this.chkBoxSowHide.BackColor = System.Drawing.Color.Transparent;
            this.chkBoxSowHide.Checked = true;
            this.chkBoxSowHide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxSowHide.ForeColor = System.Drawing.Color.Black;
            this.chkBoxSowHide.Name = "chkBoxSowHide";
            this.chkBoxSowHide.UseVisualStyleBackColor = false;
            this.chkBoxSowHide.CheckedChanged += new System.EventHandler(this.chkShowHide);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            // 
            // UCConnectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbDefaultCredential);
            this.Controls.Add(this.gbConveyor);
            this.Name = "UCConnectionPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.gbConveyor.ResumeLayout(false);
            this.gbConveyor.PerformLayout();
            this.gbDefaultCredential.ResumeLayout(false);
            this.gbDefaultCredential.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox gbConveyor;
        private System.Windows.Forms.CheckBox chkUpdateWorkobjectValues;
        private System.Windows.Forms.GroupBox gbDefaultCredential;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.CheckBox chkBoxSowHide;
    }
}
