namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Common 
{
	partial class WorkpieceLoader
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
            this.workpieceProgressBar = new System.Windows.Forms.ProgressBar();
            this.lblWorkpieceName = new System.Windows.Forms.Label();
            this.lblPercentage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // workpieceProgressBar
            // 
            this.workpieceProgressBar.Location = new System.Drawing.Point(10, 27);
            this.workpieceProgressBar.Name = "workpieceProgressBar";
            this.workpieceProgressBar.Size = new System.Drawing.Size(313, 31);
            this.workpieceProgressBar.TabIndex = 1;
            // 
            // lblWorkpieceName
            // 
            this.lblWorkpieceName.AutoSize = true;
            this.lblWorkpieceName.BackColor = System.Drawing.SystemColors.Control;
            this.lblWorkpieceName.ForeColor = System.Drawing.Color.Black;
            this.lblWorkpieceName.Location = new System.Drawing.Point(9, 8);
            this.lblWorkpieceName.Name = "lblWorkpieceName";
            this.lblWorkpieceName.Size = new System.Drawing.Size(71, 13);
            this.lblWorkpieceName.TabIndex = 2;
            this.lblWorkpieceName.Text = "<Workpiece>";
            // 
            // lblPercentage
            // 
            this.lblPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPercentage.AutoSize = true;
            this.lblPercentage.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblPercentage.Location = new System.Drawing.Point(9, 63);
            this.lblPercentage.Name = "lblPercentage";
            this.lblPercentage.Size = new System.Drawing.Size(27, 13);
            this.lblPercentage.TabIndex = 3;
            this.lblPercentage.Text = "10%";
            this.lblPercentage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WorkpieceLoader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 84);
            this.ControlBox = false;
            this.Controls.Add(this.lblPercentage);
            this.Controls.Add(this.lblWorkpieceName);
            this.Controls.Add(this.workpieceProgressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "WorkpieceLoader";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.WorkpieceProgress_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

        private System.Windows.Forms.ProgressBar workpieceProgressBar;
        private System.Windows.Forms.Label lblWorkpieceName;
        public System.Windows.Forms.Label lblPercentage;

	}
}
