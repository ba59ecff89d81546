namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    partial class SaveCalculatedBrushTableForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pNewBrushTable = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tbBrushTableNumber = new System.Windows.Forms.TextBox();
            this.lblBTNumber = new System.Windows.Forms.Label();
            this.pNewBrushTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // pNewBrushTable
            // 
            this.pNewBrushTable.Controls.Add(this.btnCancel);
            this.pNewBrushTable.Controls.Add(this.btnOk);
            this.pNewBrushTable.Controls.Add(this.tbBrushTableNumber);
            this.pNewBrushTable.Controls.Add(this.lblBTNumber);
            this.pNewBrushTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pNewBrushTable.Location = new System.Drawing.Point(0, 0);
            this.pNewBrushTable.Name = "pNewBrushTable";
            this.pNewBrushTable.Size = new System.Drawing.Size(167, 68);
            this.pNewBrushTable.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCancel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel.Location = new System.Drawing.Point(85, 39);
            this.btnCancel.MaximumSize = new System.Drawing.Size(75, 23);
            this.btnCancel.MinimumSize = new System.Drawing.Size(75, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnOk.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnOk.Location = new System.Drawing.Point(9, 39);
            this.btnOk.MaximumSize = new System.Drawing.Size(75, 23);
            this.btnOk.MinimumSize = new System.Drawing.Size(75, 23);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "Save";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tbBrushTableNumber
            // 
            this.tbBrushTableNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbBrushTableNumber.Location = new System.Drawing.Point(91, 10);
            this.tbBrushTableNumber.MaxLength = 2;
            this.tbBrushTableNumber.Name = "tbBrushTableNumber";
            this.tbBrushTableNumber.Size = new System.Drawing.Size(46, 20);
            this.tbBrushTableNumber.TabIndex = 4;
            this.tbBrushTableNumber.TextChanged += new System.EventHandler(this.tbBrushTableNumber_TextChanged);
            this.tbBrushTableNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbBrushTableNumber_KeyPress);
            // 
            // lblBTNumber
            // 
            this.lblBTNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBTNumber.AutoSize = true;
            this.lblBTNumber.Location = new System.Drawing.Point(6, 13);
            this.lblBTNumber.Name = "lblBTNumber";
            this.lblBTNumber.Size = new System.Drawing.Size(74, 13);
            this.lblBTNumber.TabIndex = 5;
            this.lblBTNumber.Text = "Table Number";
            // 
            // SaveCalculatedBrushTableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(167, 68);
            this.ControlBox = false;
            this.Controls.Add(this.pNewBrushTable);
            this.MaximumSize = new System.Drawing.Size(183, 106);
            this.MinimumSize = new System.Drawing.Size(183, 106);
            this.Name = "SaveCalculatedBrushTableForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Brush Table";
            this.pNewBrushTable.ResumeLayout(false);
            this.pNewBrushTable.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pNewBrushTable;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblBTNumber;
        private System.Windows.Forms.TextBox tbBrushTableNumber;
        private System.Windows.Forms.Button btnCancel;
    }
}
