namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    partial class UCCuttingPlane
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
            this.pnlCuttingPlanes = new System.Windows.Forms.Panel();
            this.lblEdgeDetails = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnClear = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this._lblPanelName = new System.Windows.Forms.Label();
            this.lbWorkpiece = new System.Windows.Forms.Label();
            this._gbCuttingPlane = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._lblX = new System.Windows.Forms.Label();
            this._lblZ = new System.Windows.Forms.Label();
            this._lblY = new System.Windows.Forms.Label();
            this._numUpDownY = new System.Windows.Forms.NumericUpDown();
            this._numUpDownZ = new System.Windows.Forms.NumericUpDown();
            this._numUpDownX = new System.Windows.Forms.NumericUpDown();
            this.ucPlanes1 = new DRAVEVIO.Robotics.RobotStudioPaint.UI.UCPlanes();
            this.pnlCuttingPlanes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this._gbCuttingPlane.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownX)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCuttingPlanes
            // 
            this.pnlCuttingPlanes.AutoScroll = true;
            this.pnlCuttingPlanes.Controls.Add(this.lblEdgeDetails);
            this.pnlCuttingPlanes.Controls.Add(this.pictureBox1);
            this.pnlCuttingPlanes.Controls.Add(this.tableLayoutPanel1);
            this.pnlCuttingPlanes.Controls.Add(this._lblPanelName);
            this.pnlCuttingPlanes.Controls.Add(this.ucPlanes1);
            this.pnlCuttingPlanes.Controls.Add(this.lbWorkpiece);
            this.pnlCuttingPlanes.Controls.Add(this._gbCuttingPlane);
            this.pnlCuttingPlanes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCuttingPlanes.Location = new System.Drawing.Point(0, 0);
            this.pnlCuttingPlanes.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlCuttingPlanes.Name = "pnlCuttingPlanes";
            this.pnlCuttingPlanes.Size = new System.Drawing.Size(466, 634);
            this.pnlCuttingPlanes.TabIndex = 40;
            // 
            // lblEdgeDetails
            // 
            this.lblEdgeDetails.AutoSize = true;
            this.lblEdgeDetails.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEdgeDetails.Location = new System.Drawing.Point(22, 289);
            this.lblEdgeDetails.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEdgeDetails.Name = "lblEdgeDetails";
            this.lblEdgeDetails.Size = new System.Drawing.Size(102, 23);
            this.lblEdgeDetails.TabIndex = 51;
            this.lblEdgeDetails.Text = "Edge details";
            this.lblEdgeDetails.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.Resources.Panel_directions;
            this.pictureBox1.Location = new System.Drawing.Point(20, 310);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(434, 243);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 50;
            this.pictureBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.90196F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.15686F));
            this.tableLayoutPanel1.Controls.Add(this._btnClose, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._btnClear, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnApply, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(64, 569);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(390, 50);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // _btnClose
            // 
            this._btnClose.BackColor = System.Drawing.SystemColors.Control;
            this._btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnClose.Location = new System.Drawing.Point(268, 5);
            this._btnClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(118, 40);
            this._btnClose.TabIndex = 43;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // _btnClear
            // 
            this._btnClear.BackColor = System.Drawing.SystemColors.Control;
            this._btnClear.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnClear.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnClear.Location = new System.Drawing.Point(4, 5);
            this._btnClear.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._btnClear.Name = "_btnClear";
            this._btnClear.Size = new System.Drawing.Size(121, 40);
            this._btnClear.TabIndex = 53;
            this._btnClear.Text = "Clear";
            this._btnClear.UseVisualStyleBackColor = true;
            this._btnClear.Click += new System.EventHandler(this._btnClear_Click);
            // 
            // btnApply
            // 
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnApply.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.Location = new System.Drawing.Point(133, 5);
            this.btnApply.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(127, 40);
            this.btnApply.TabIndex = 42;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // _lblPanelName
            // 
            this._lblPanelName.AutoSize = true;
            this._lblPanelName.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPanelName.Location = new System.Drawing.Point(15, 3);
            this._lblPanelName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblPanelName.Name = "_lblPanelName";
            this._lblPanelName.Size = new System.Drawing.Size(96, 45);
            this._lblPanelName.TabIndex = 44;
            this._lblPanelName.Text = "Panel";
            // 
            // lbWorkpiece
            // 
            this.lbWorkpiece.AutoSize = true;
            this.lbWorkpiece.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWorkpiece.Location = new System.Drawing.Point(18, 54);
            this.lbWorkpiece.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbWorkpiece.Name = "lbWorkpiece";
            this.lbWorkpiece.Size = new System.Drawing.Size(89, 23);
            this.lbWorkpiece.TabIndex = 46;
            this.lbWorkpiece.Text = "Workpiece";
            // 
            // _gbCuttingPlane
            // 
            this._gbCuttingPlane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._gbCuttingPlane.Controls.Add(this.tableLayoutPanel2);
            this._gbCuttingPlane.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gbCuttingPlane.Location = new System.Drawing.Point(9, 102);
            this._gbCuttingPlane.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._gbCuttingPlane.Name = "_gbCuttingPlane";
            this._gbCuttingPlane.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._gbCuttingPlane.Size = new System.Drawing.Size(452, 115);
            this._gbCuttingPlane.TabIndex = 46;
            this._gbCuttingPlane.TabStop = false;
            this._gbCuttingPlane.Text = "Number of cutting planes along";
            this._gbCuttingPlane.UseCompatibleTextRendering = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.52166F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.14501F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Controls.Add(this._lblX, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._lblZ, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this._lblY, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._numUpDownY, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this._numUpDownZ, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this._numUpDownX, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(9, 29);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(434, 63);
            this.tableLayoutPanel2.TabIndex = 7;
            // 
            // _lblX
            // 
            this._lblX.AutoSize = true;
            this._lblX.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblX.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblX.Location = new System.Drawing.Point(2, 0);
            this._lblX.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblX.Name = "_lblX";
            this._lblX.Size = new System.Drawing.Size(141, 28);
            this._lblX.TabIndex = 0;
            this._lblX.Text = "Short Edge (S)";
            // 
            // _lblZ
            // 
            this._lblZ.AutoSize = true;
            this._lblZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblZ.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblZ.Location = new System.Drawing.Point(290, 0);
            this._lblZ.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblZ.Name = "_lblZ";
            this._lblZ.Size = new System.Drawing.Size(142, 28);
            this._lblZ.TabIndex = 2;
            this._lblZ.Text = "Middle Edge (M)";
            // 
            // _lblY
            // 
            this._lblY.AutoSize = true;
            this._lblY.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblY.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblY.Location = new System.Drawing.Point(147, 0);
            this._lblY.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblY.Name = "_lblY";
            this._lblY.Size = new System.Drawing.Size(139, 28);
            this._lblY.TabIndex = 1;
            this._lblY.Text = "Long Edge (L)";
            // 
            // _numUpDownY
            // 
            this._numUpDownY.Dock = System.Windows.Forms.DockStyle.Fill;
            this._numUpDownY.Location = new System.Drawing.Point(149, 33);
            this._numUpDownY.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._numUpDownY.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._numUpDownY.Name = "_numUpDownY";
            this._numUpDownY.Size = new System.Drawing.Size(135, 31);
            this._numUpDownY.TabIndex = 4;
            this._numUpDownY.ValueChanged += new System.EventHandler(this._numUpDownX_ValueChanged);
            this._numUpDownY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CuttingPlane_KeyPress);
            // 
            // _numUpDownZ
            // 
            this._numUpDownZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this._numUpDownZ.Location = new System.Drawing.Point(292, 33);
            this._numUpDownZ.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._numUpDownZ.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._numUpDownZ.Name = "_numUpDownZ";
            this._numUpDownZ.Size = new System.Drawing.Size(138, 31);
            this._numUpDownZ.TabIndex = 6;
            this._numUpDownZ.ValueChanged += new System.EventHandler(this._numUpDownX_ValueChanged);
            this._numUpDownZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CuttingPlane_KeyPress);
            // 
            // _numUpDownX
            // 
            this._numUpDownX.Dock = System.Windows.Forms.DockStyle.Fill;
            this._numUpDownX.Location = new System.Drawing.Point(4, 33);
            this._numUpDownX.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._numUpDownX.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._numUpDownX.Name = "_numUpDownX";
            this._numUpDownX.Size = new System.Drawing.Size(137, 31);
            this._numUpDownX.TabIndex = 5;
            this._numUpDownX.ValueChanged += new System.EventHandler(this._numUpDownX_ValueChanged);
            this._numUpDownX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CuttingPlane_KeyPress);
            // 
            // ucPlanes1
            // 
            this.ucPlanes1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPlanes1.ControlHeaderText = null;
            this.ucPlanes1.ControlVisibleFlag = true;
            this.ucPlanes1.HelpTopic = null;
            this.ucPlanes1.LastWindowPosition = new System.Drawing.Point(0, 0);
            this.ucPlanes1.LastWindowSize = new System.Drawing.Size(0, 0);
            this.ucPlanes1.Location = new System.Drawing.Point(9, 222);
            this.ucPlanes1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.ucPlanes1.Name = "ucPlanes1";
            this.ucPlanes1.ParentObject = null;
            this.ucPlanes1.Size = new System.Drawing.Size(444, 69);
            this.ucPlanes1.TabIndex = 49;
            this.ucPlanes1.UcDataChanged = false;
            this.ucPlanes1.UcSizable = true;
            this.ucPlanes1.UndoStepName = null;
            this.ucPlanes1.Visible = false;
            // 
            // UCCuttingPlane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlCuttingPlanes);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(256, 312);
            this.Name = "UCCuttingPlane";
            this.Size = new System.Drawing.Size(466, 634);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CuttingPlane_KeyPress);
            this.pnlCuttingPlanes.ResumeLayout(false);
            this.pnlCuttingPlanes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this._gbCuttingPlane.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numUpDownX)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlCuttingPlanes;
        private System.Windows.Forms.Label _lblX;
        private System.Windows.Forms.Label _lblZ;
        private System.Windows.Forms.Label _lblY;
        private System.Windows.Forms.NumericUpDown _numUpDownZ;
        private System.Windows.Forms.NumericUpDown _numUpDownX;
        private System.Windows.Forms.NumericUpDown _numUpDownY;
        private System.Windows.Forms.GroupBox _gbCuttingPlane;
        private System.Windows.Forms.Label _lblPanelName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbWorkpiece;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button _btnClear;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Button btnApply;
        private UCPlanes ucPlanes1;
        private System.Windows.Forms.Label lblEdgeDetails;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
