namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification
{
    partial class NewBrushSpecification
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;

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
            lblName = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            btnApply = new System.Windows.Forms.Button();
            btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Location = new System.Drawing.Point(12, 13);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(35, 13);
            lblName.TabIndex = 0;
            lblName.Text = "Name";
            // 
            // textBox1
            // 
            textBox1.Location = new System.Drawing.Point(12, 28);
            textBox1.MaxLength = 32;
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(225, 20);
            textBox1.TabIndex = 1;
            textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBox1_KeyPress);
            // 
            // btnApply
            // 
            btnApply.BackColor = System.Drawing.SystemColors.Control;
            btnApply.Location = new System.Drawing.Point(81, 57);
            btnApply.Name = "btnApply";
            btnApply.Size = new System.Drawing.Size(75, 23);
            btnApply.TabIndex = 2;
            btnApply.Text = "OK";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += new System.EventHandler(btnApply_Click);
            // 
            // btnClose
            // 
            btnClose.BackColor = System.Drawing.SystemColors.Control;
            btnClose.Location = new System.Drawing.Point(162, 57);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 3;
            btnClose.Text = "Cancel";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // NewBrushSpecification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            ClientSize = new System.Drawing.Size(243, 90);
            ControlBox = false;
            this.Controls.Add(textBox1);
            this.Controls.Add(btnClose);
            this.Controls.Add(lblName);
            this.Controls.Add(btnApply);
            this.DoubleBuffered = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NewBrushSpecification";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "New Brush Specification";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(NewBrushSpecification_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
