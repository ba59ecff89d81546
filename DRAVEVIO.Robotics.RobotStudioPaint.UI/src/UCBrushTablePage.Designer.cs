namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Options page for painter applications.
    /// </summary>
    public partial class UCBrushTablePage : System.Windows.Forms.UserControl, DRAVEVIO.Robotics.RobotStudio.Environment.IOptionsPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCBrushTablePage));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbBrushEditor = new System.Windows.Forms.GroupBox();
            this.numRowCount = new System.Windows.Forms.NumericUpDown();
            this.lblRowCount = new System.Windows.Forms.Label();
            this.chkBrushTableRows = new System.Windows.Forms.CheckBox();
            this.gbSprayFanSettings = new System.Windows.Forms.GroupBox();
            this.txtPrefixName = new System.Windows.Forms.TextBox();
            this.lblDefaultName = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.lblDefaultRowCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.gbBrushEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRowCount)).BeginInit();
            this.gbSprayFanSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // gbBrushEditor
            // 
            resources.ApplyResources(this.gbBrushEditor, "gbBrushEditor");
            this.gbBrushEditor.Controls.Add(this.numRowCount);
            this.gbBrushEditor.Controls.Add(this.lblRowCount);
            this.gbBrushEditor.Controls.Add(this.chkBrushTableRows);
            this.gbBrushEditor.Name = "gbBrushEditor";
            this.gbBrushEditor.TabStop = false;
            // 
            // numRowCount
            // 
            resources.ApplyResources(this.numRowCount, "numRowCount");
            this.numRowCount.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numRowCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRowCount.Name = "numRowCount";
            this.numRowCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numRowCount.ValueChanged += new System.EventHandler(this.numRowCount_ValueChanged);
            // 
            // lblRowCount
            // 
            resources.ApplyResources(this.lblRowCount, "lblRowCount");
            this.lblRowCount.Name = "lblRowCount";
            // 
            // chkBrushTableRows
            // 
            resources.ApplyResources(this.chkBrushTableRows, "chkBrushTableRows");
            this.chkBrushTableRows.Name = "chkBrushTableRows";
            this.chkBrushTableRows.UseVisualStyleBackColor = true;
            this.chkBrushTableRows.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // gbSprayFanSettings
            // 
            resources.ApplyResources(this.gbSprayFanSettings, "gbSprayFanSettings");
            this.gbSprayFanSettings.Controls.Add(this.txtPrefixName);
            this.gbSprayFanSettings.Controls.Add(this.lblDefaultName);
            this.gbSprayFanSettings.Controls.Add(this.numericUpDown1);
            this.gbSprayFanSettings.Controls.Add(this.lblDefaultRowCount);
            this.gbSprayFanSettings.Name = "gbSprayFanSettings";
            this.gbSprayFanSettings.TabStop = false;
            // 
            // txtPrefixName
            // 
            resources.ApplyResources(this.txtPrefixName, "txtPrefixName");
            this.txtPrefixName.Name = "txtPrefixName";
            this.txtPrefixName.TextChanged += new System.EventHandler(this.txtPrefixName_TextChanged);
            // 
            // lblDefaultName
            // 
            resources.ApplyResources(this.lblDefaultName, "lblDefaultName");
            this.lblDefaultName.Name = "lblDefaultName";
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numRowCount_ValueChanged);
            // 
            // lblDefaultRowCount
            // 
            resources.ApplyResources(this.lblDefaultRowCount, "lblDefaultRowCount");
            this.lblDefaultRowCount.Name = "lblDefaultRowCount";
            // 
            // UCBrushTablePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbSprayFanSettings);
            this.Controls.Add(this.gbBrushEditor);
            this.Name = "UCBrushTablePage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.gbBrushEditor.ResumeLayout(false);
            this.gbBrushEditor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRowCount)).EndInit();
            this.gbSprayFanSettings.ResumeLayout(false);
            this.gbSprayFanSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.GroupBox gbBrushEditor;
        private System.Windows.Forms.CheckBox chkBrushTableRows;
        private System.Windows.Forms.NumericUpDown numRowCount;
        private System.Windows.Forms.Label lblRowCount;
        private System.Windows.Forms.GroupBox gbSprayFanSettings;
        private System.Windows.Forms.TextBox txtPrefixName;
        private System.Windows.Forms.Label lblDefaultName;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label lblDefaultRowCount;
    }
}
