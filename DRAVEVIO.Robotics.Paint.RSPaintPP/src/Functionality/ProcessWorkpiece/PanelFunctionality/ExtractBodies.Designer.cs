namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality
{
    partial class ExtractBodies
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.panelExtract = new System.Windows.Forms.Panel();
            this.groupBoxPartExtraction = new System.Windows.Forms.GroupBox();
            this.btnClear = new System.Windows.Forms.Button();
            this._btnClose = new System.Windows.Forms.Button();
            this.cbPanelList = new System.Windows.Forms.ComboBox();
            this._lblPanelName = new System.Windows.Forms.Label();
            this.txtSelectedSurfaces = new System.Windows.Forms.TextBox();
            this.btnExtractPart = new System.Windows.Forms.Button();
            this.labelCountOfSelectedSurfaces = new System.Windows.Forms.Label();
            this.panelExtract.SuspendLayout();
            this.groupBoxPartExtraction.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelExtract
            // 
            this.panelExtract.Controls.Add(this.groupBoxPartExtraction);
            this.panelExtract.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExtract.Location = new System.Drawing.Point(0, 0);
            this.panelExtract.Name = "panelExtract";
            this.panelExtract.Size = new System.Drawing.Size(262, 168);
            this.panelExtract.TabIndex = 0;
            // 
            // groupBoxPartExtraction
            // 
            this.groupBoxPartExtraction.Controls.Add(this.btnClear);
            this.groupBoxPartExtraction.Controls.Add(this._btnClose);
            this.groupBoxPartExtraction.Controls.Add(this.cbPanelList);
            this.groupBoxPartExtraction.Controls.Add(this._lblPanelName);
            this.groupBoxPartExtraction.Controls.Add(this.txtSelectedSurfaces);
            this.groupBoxPartExtraction.Controls.Add(this.btnExtractPart);
            this.groupBoxPartExtraction.Controls.Add(this.labelCountOfSelectedSurfaces);
            this.groupBoxPartExtraction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPartExtraction.Location = new System.Drawing.Point(0, 0);
            this.groupBoxPartExtraction.Name = "groupBoxPartExtraction";
            this.groupBoxPartExtraction.Size = new System.Drawing.Size(262, 168);
            this.groupBoxPartExtraction.TabIndex = 43;
            this.groupBoxPartExtraction.TabStop = false;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Location = new System.Drawing.Point(17, 128);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 54;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.BackColor = System.Drawing.SystemColors.Control;
            this._btnClose.Location = new System.Drawing.Point(179, 128);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 53;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // cbPanelList
            // 
            this.cbPanelList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPanelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPanelList.FormattingEnabled = true;
            this.cbPanelList.Location = new System.Drawing.Point(46, 28);
            this.cbPanelList.Name = "cbPanelList";
            this.cbPanelList.Size = new System.Drawing.Size(208, 21);
            this.cbPanelList.TabIndex = 51;
            this.cbPanelList.SelectionChangeCommitted += new System.EventHandler(this.cbPanelList_SelectionChangeCommitted);
            this.cbPanelList.Click += new System.EventHandler(this.cbPanelList_Click);
            // 
            // _lblPanelName
            // 
            this._lblPanelName.AutoSize = true;
            this._lblPanelName.Location = new System.Drawing.Point(6, 31);
            this._lblPanelName.Name = "_lblPanelName";
            this._lblPanelName.Size = new System.Drawing.Size(34, 13);
            this._lblPanelName.TabIndex = 52;
            this._lblPanelName.Text = "Panel";
            // 
            // txtSelectedSurfaces
            // 
            this.txtSelectedSurfaces.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSelectedSurfaces.Location = new System.Drawing.Point(7, 88);
            this.txtSelectedSurfaces.Name = "txtSelectedSurfaces";
            this.txtSelectedSurfaces.ReadOnly = true;
            this.txtSelectedSurfaces.Size = new System.Drawing.Size(247, 20);
            this.txtSelectedSurfaces.TabIndex = 1;
            this.txtSelectedSurfaces.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSelectedSurfaces_KeyPress);
            // 
            // btnExtractPart
            // 
            this.btnExtractPart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExtractPart.BackColor = System.Drawing.SystemColors.Control;
            this.btnExtractPart.Location = new System.Drawing.Point(98, 128);
            this.btnExtractPart.Name = "btnExtractPart";
            this.btnExtractPart.Size = new System.Drawing.Size(75, 23);
            this.btnExtractPart.TabIndex = 2;
            this.btnExtractPart.Text = "Extract";
            this.btnExtractPart.UseVisualStyleBackColor = true;
            this.btnExtractPart.Click += new System.EventHandler(this.btnExtractPart_Click);
            // 
            // labelCountOfSelectedSurfaces
            // 
            this.labelCountOfSelectedSurfaces.AutoSize = true;
            this.labelCountOfSelectedSurfaces.Location = new System.Drawing.Point(6, 70);
            this.labelCountOfSelectedSurfaces.Name = "labelCountOfSelectedSurfaces";
            this.labelCountOfSelectedSurfaces.Size = new System.Drawing.Size(133, 13);
            this.labelCountOfSelectedSurfaces.TabIndex = 47;
            this.labelCountOfSelectedSurfaces.Text = "Number of selected bodies";
            // 
            // ExtractBodies
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(262, 168);
            this.Controls.Add(this.panelExtract);
            this.Name = "ExtractBodies";
            this.Size = new System.Drawing.Size(262, 168);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ExtractSurface_KeyPress);
            this.panelExtract.ResumeLayout(false);
            this.groupBoxPartExtraction.ResumeLayout(false);
            this.groupBoxPartExtraction.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelExtract;
        private System.Windows.Forms.GroupBox groupBoxPartExtraction;
        private System.Windows.Forms.TextBox txtSelectedSurfaces;
        private System.Windows.Forms.Label labelCountOfSelectedSurfaces;
        private System.Windows.Forms.Button btnExtractPart;
        private System.Windows.Forms.ComboBox cbPanelList;
        private System.Windows.Forms.Label _lblPanelName;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Button btnClear;
    }
}
