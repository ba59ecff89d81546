namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram
{
    partial class ProgramProperties
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlProperties;
        private System.Windows.Forms.Label lblBrushSpecification;
        private System.Windows.Forms.ComboBox cbWorkPiece;
        private System.Windows.Forms.Label lblWorkPiece;
        private System.Windows.Forms.TextBox tbProgramName;
        private System.Windows.Forms.Label lblProgramName;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.ComboBox cbBrushSpecification;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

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
            pnlProperties = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            btnClose = new System.Windows.Forms.Button();
            btnChange = new System.Windows.Forms.Button();
            cbBrushSpecification = new System.Windows.Forms.ComboBox();
            lblBrushSpecification = new System.Windows.Forms.Label();
            cbWorkPiece = new System.Windows.Forms.ComboBox();
            lblWorkPiece = new System.Windows.Forms.Label();
            tbProgramName = new System.Windows.Forms.TextBox();
            lblProgramName = new System.Windows.Forms.Label();
            pnlProperties.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // pnlProperties
            // 
            pnlProperties.Controls.Add(tableLayoutPanel1);
            pnlProperties.Controls.Add(cbBrushSpecification);
            pnlProperties.Controls.Add(lblBrushSpecification);
            pnlProperties.Controls.Add(cbWorkPiece);
            pnlProperties.Controls.Add(lblWorkPiece);
            pnlProperties.Controls.Add(tbProgramName);
            pnlProperties.Controls.Add(lblProgramName);
            pnlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlProperties.Location = new System.Drawing.Point(0, 0);
            pnlProperties.Name = "pnlProperties";
            pnlProperties.Size = new System.Drawing.Size(174, 148);
            pnlProperties.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(btnClose, 1, 0);
            tableLayoutPanel1.Controls.Add(btnChange, 0, 0);
            tableLayoutPanel1.Location = new System.Drawing.Point(7, 99);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(164, 32);
            tableLayoutPanel1.TabIndex = 8;
            // 
            // btnClose
            // 
            btnClose.BackColor = System.Drawing.SystemColors.Control;
            btnClose.Location = new System.Drawing.Point(84, 3);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 5;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // btnChange
            // 
            btnChange.BackColor = System.Drawing.SystemColors.Control;
            btnChange.Location = new System.Drawing.Point(3, 3);
            btnChange.Name = "btnChange";
            btnChange.Size = new System.Drawing.Size(75, 23);
            btnChange.TabIndex = 4;
            btnChange.Text = "Change";
            btnChange.UseVisualStyleBackColor = true;
            btnChange.Click += new System.EventHandler(btnChange_Click);
            // 
            // cbBrushSpecification
            // 
            cbBrushSpecification.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            cbBrushSpecification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbBrushSpecification.FormattingEnabled = true;
            cbBrushSpecification.Location = new System.Drawing.Point(7, 62);
            cbBrushSpecification.Name = "cbBrushSpecification";
            cbBrushSpecification.Size = new System.Drawing.Size(161, 21);
            cbBrushSpecification.TabIndex = 3;
            cbBrushSpecification.SelectedIndexChanged += new System.EventHandler(cbBrushSpecification_SelectedIndexChanged);
            cbBrushSpecification.Click += new System.EventHandler(cbBrushSpecification_Click);
            cbBrushSpecification.KeyPress += new System.Windows.Forms.KeyPressEventHandler(cbBrushSpecification_KeyPress);
            // 
            // lblBrushSpecification
            // 
            lblBrushSpecification.AutoSize = true;
            lblBrushSpecification.Location = new System.Drawing.Point(6, 47);
            lblBrushSpecification.Name = "lblBrushSpecification";
            lblBrushSpecification.Size = new System.Drawing.Size(95, 13);
            lblBrushSpecification.TabIndex = 3;
            lblBrushSpecification.Text = "BrushSpecification";
            // 
            // cbWorkPiece
            // 
            cbWorkPiece.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            cbWorkPiece.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbWorkPiece.FormattingEnabled = true;
            cbWorkPiece.Location = new System.Drawing.Point(8, 61);
            cbWorkPiece.Name = "cbWorkPiece";
            cbWorkPiece.Size = new System.Drawing.Size(161, 21);
            cbWorkPiece.TabIndex = 2;
            cbWorkPiece.Visible = false;
            cbWorkPiece.SelectedIndexChanged += new System.EventHandler(cbWorkPiece_SelectedIndexChanged);
            cbWorkPiece.Click += new System.EventHandler(cbWorkPiece_Click);
            cbWorkPiece.KeyPress += new System.Windows.Forms.KeyPressEventHandler(cbWorkPiece_KeyPress);
            // 
            // lblWorkPiece
            // 
            lblWorkPiece.AutoSize = true;
            lblWorkPiece.Location = new System.Drawing.Point(6, 45);
            lblWorkPiece.Name = "lblWorkPiece";
            lblWorkPiece.Size = new System.Drawing.Size(60, 13);
            lblWorkPiece.TabIndex = 7;
            lblWorkPiece.Text = "WorkPiece";
            // 
            // tbProgramName
            // 
            tbProgramName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            tbProgramName.BackColor = System.Drawing.Color.WhiteSmoke;
            tbProgramName.Location = new System.Drawing.Point(8, 22);
            tbProgramName.Name = "tbProgramName";
            tbProgramName.ReadOnly = true;
            tbProgramName.Size = new System.Drawing.Size(161, 20);
            tbProgramName.TabIndex = 3;
            tbProgramName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(tbProgramName_KeyPress);
            // 
            // lblProgramName
            // 
            lblProgramName.AutoSize = true;
            lblProgramName.Location = new System.Drawing.Point(6, 6);
            lblProgramName.Name = "lblProgramName";
            lblProgramName.Size = new System.Drawing.Size(74, 13);
            lblProgramName.TabIndex = 2;
            lblProgramName.Text = "ProgramName";
            // 
            // ProgramProperties
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            AutoScrollMinSize = new System.Drawing.Size(174, 148);
            Controls.Add(pnlProperties);
            MinimumSize = new System.Drawing.Size(136, 148);
            Name = "ProgramProperties";
            Size = new System.Drawing.Size(174, 148);
            KeyPress += new System.Windows.Forms.KeyPressEventHandler(ProgramProperties_KeyPress);
            pnlProperties.ResumeLayout(false);
            pnlProperties.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
