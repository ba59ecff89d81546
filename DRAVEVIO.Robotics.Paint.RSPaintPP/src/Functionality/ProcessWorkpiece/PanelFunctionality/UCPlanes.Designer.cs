namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality
{
    partial class UCPlanes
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

        private void InitializeComponent()
        {
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.numRotationY = new System.Windows.Forms.NumericUpDown();
            this.numRotationZ = new System.Windows.Forms.NumericUpDown();
            this.numRotationX = new System.Windows.Forms.NumericUpDown();
            this.lblRotate = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.numTranslateY = new System.Windows.Forms.NumericUpDown();
            this.numTranslateZ = new System.Windows.Forms.NumericUpDown();
            this.numTranslateX = new System.Windows.Forms.NumericUpDown();
            this.lblTranslate = new System.Windows.Forms.Label();
            this.cbSelectPlane = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRotationY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRotationZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRotationX)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTranslateY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTranslateZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTranslateX)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.71212F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.95455F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.Controls.Add(this.numRotationY, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.numRotationZ, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.numRotationX, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(7, 126);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(243, 27);
            this.tableLayoutPanel4.TabIndex = 61;
            // 
            // numRotationY
            // 
            this.numRotationY.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.numRotationY.DecimalPlaces = 2;
            this.numRotationY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numRotationY.Location = new System.Drawing.Point(84, 3);
            this.numRotationY.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.numRotationY.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.numRotationY.Name = "numRotationY";
            this.numRotationY.Size = new System.Drawing.Size(74, 20);
            this.numRotationY.TabIndex = 4;
            this.numRotationY.ValueChanged += new System.EventHandler(this.numRotationY_ValueChanged);
            // 
            // numRotationZ
            // 
            this.numRotationZ.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.numRotationZ.DecimalPlaces = 2;
            this.numRotationZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numRotationZ.Location = new System.Drawing.Point(164, 3);
            this.numRotationZ.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.numRotationZ.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.numRotationZ.Name = "numRotationZ";
            this.numRotationZ.Size = new System.Drawing.Size(76, 20);
            this.numRotationZ.TabIndex = 6;
            this.numRotationZ.ValueChanged += new System.EventHandler(this.numRotationZ_ValueChanged);
            // 
            // numRotationX
            // 
            this.numRotationX.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.numRotationX.DecimalPlaces = 2;
            this.numRotationX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numRotationX.Location = new System.Drawing.Point(3, 3);
            this.numRotationX.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.numRotationX.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.numRotationX.Name = "numRotationX";
            this.numRotationX.Size = new System.Drawing.Size(75, 20);
            this.numRotationX.TabIndex = 5;
            this.numRotationX.ValueChanged += new System.EventHandler(this.numRotationX_ValueChanged);
            // 
            // lblRotate
            // 
            this.lblRotate.AutoSize = true;
            this.lblRotate.Location = new System.Drawing.Point(6, 108);
            this.lblRotate.Name = "lblRotate";
            this.lblRotate.Size = new System.Drawing.Size(66, 13);
            this.lblRotate.TabIndex = 60;
            this.lblRotate.Text = "Rotate (deg)";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.71212F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.95455F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.Controls.Add(this.numTranslateY, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.numTranslateZ, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.numTranslateX, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(7, 72);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(243, 27);
            this.tableLayoutPanel3.TabIndex = 59;
            // 
            // numTranslateY
            // 
            this.numTranslateY.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.numTranslateY.DecimalPlaces = 2;
            this.numTranslateY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numTranslateY.Location = new System.Drawing.Point(84, 3);
            this.numTranslateY.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numTranslateY.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.numTranslateY.Name = "numTranslateY";
            this.numTranslateY.Size = new System.Drawing.Size(74, 20);
            this.numTranslateY.TabIndex = 4;
            this.numTranslateY.ValueChanged += new System.EventHandler(this.numTranslateY_ValueChanged);
            // 
            // numTranslateZ
            // 
            this.numTranslateZ.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.numTranslateZ.DecimalPlaces = 2;
            this.numTranslateZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numTranslateZ.Location = new System.Drawing.Point(164, 3);
            this.numTranslateZ.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numTranslateZ.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.numTranslateZ.Name = "numTranslateZ";
            this.numTranslateZ.Size = new System.Drawing.Size(76, 20);
            this.numTranslateZ.TabIndex = 6;
            this.numTranslateZ.ValueChanged += new System.EventHandler(this.numTranslateZ_ValueChanged);
            // 
            // numTranslateX
            // 
            this.numTranslateX.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.numTranslateX.DecimalPlaces = 2;
            this.numTranslateX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numTranslateX.Location = new System.Drawing.Point(3, 3);
            this.numTranslateX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numTranslateX.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.numTranslateX.Name = "numTranslateX";
            this.numTranslateX.Size = new System.Drawing.Size(75, 20);
            this.numTranslateX.TabIndex = 5;
            this.numTranslateX.ValueChanged += new System.EventHandler(this.numTranslateX_ValueChanged);
            // 
            // lblTranslate
            // 
            this.lblTranslate.AutoSize = true;
            this.lblTranslate.Location = new System.Drawing.Point(6, 55);
            this.lblTranslate.Name = "lblTranslate";
            this.lblTranslate.Size = new System.Drawing.Size(76, 13);
            this.lblTranslate.TabIndex = 58;
            this.lblTranslate.Text = "Translate (mm)";
            // 
            // cbSelectPlane
            // 
            this.cbSelectPlane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSelectPlane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectPlane.FormattingEnabled = true;
            this.cbSelectPlane.Location = new System.Drawing.Point(8, 26);
            this.cbSelectPlane.Name = "cbSelectPlane";
            this.cbSelectPlane.Size = new System.Drawing.Size(242, 21);
            this.cbSelectPlane.TabIndex = 56;
            this.cbSelectPlane.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.cbSelectPlane.Click += new System.EventHandler(this.cbSelectPlane_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 57;
            this.label1.Text = "Adjust Planes";
            // 
            // UCPlanes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(263, 167);
            this.Controls.Add(this.tableLayoutPanel4);
            this.Controls.Add(this.lblRotate);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.lblTranslate);
            this.Controls.Add(this.cbSelectPlane);
            this.Controls.Add(this.label1);
            this.Name = "UCPlanes";
            this.Size = new System.Drawing.Size(263, 167);
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numRotationY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRotationZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRotationX)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numTranslateY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTranslateZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTranslateX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.NumericUpDown numRotationY;
        private System.Windows.Forms.NumericUpDown numRotationZ;
        private System.Windows.Forms.NumericUpDown numRotationX;
        private System.Windows.Forms.Label lblRotate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.NumericUpDown numTranslateY;
        private System.Windows.Forms.NumericUpDown numTranslateZ;
        private System.Windows.Forms.NumericUpDown numTranslateX;
        private System.Windows.Forms.Label lblTranslate;
        private System.Windows.Forms.ComboBox cbSelectPlane;
        private System.Windows.Forms.Label label1;
    }
}
