namespace DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl
{
    partial class SettingCtrl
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.plClient = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this._titleLabel = new System.Windows.Forms.ToolStripLabel();
            this.tsBtnHide = new System.Windows.Forms.ToolStripButton();
            this.tsBtnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // plClient
            // 
            this.plClient.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.plClient.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.plClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plClient.Location = new System.Drawing.Point(0, 25);
            this.plClient.Name = "plClient";
            this.plClient.Size = new System.Drawing.Size(214, 300);
            this.plClient.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(214, 300);
            this.panel1.TabIndex = 3;
            // 
            // _titleLabel
            // 
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Size = new System.Drawing.Size(88, 22);
            this._titleLabel.Text = "Process Info edit";
            // 
            // tsBtnHide
            // 
            this.tsBtnHide.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBtnHide.AutoToolTip = false;
            this.tsBtnHide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnHide.Image = global::DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.smallclosemark;
            this.tsBtnHide.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnHide.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnHide.Name = "tsBtnHide";
            this.tsBtnHide.Size = new System.Drawing.Size(23, 22);
            this.tsBtnHide.Text = "toolStripButton2";
            this.tsBtnHide.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tsBtnHelp
            // 
            this.tsBtnHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBtnHelp.AutoToolTip = false;
            this.tsBtnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnHelp.Image = global::DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.smallhelpmark;
            this.tsBtnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnHelp.Name = "tsBtnHelp";
            this.tsBtnHelp.Size = new System.Drawing.Size(23, 22);
            this.tsBtnHelp.Text = "toolStripButton1";
            this.tsBtnHelp.ToolTipText = "help";
            this.tsBtnHelp.Click += new System.EventHandler(this.tsBtnHelp_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._titleLabel,
            this.tsBtnHide,
            this.tsBtnHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStrip1.Size = new System.Drawing.Size(214, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // SettingCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.plClient);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SettingCtrl";
            this.Size = new System.Drawing.Size(214, 325);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel plClient;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripLabel _titleLabel;
        private System.Windows.Forms.ToolStripButton tsBtnHide;
        private System.Windows.Forms.ToolStripButton tsBtnHelp;
        private System.Windows.Forms.ToolStrip toolStrip1;
    }
}
