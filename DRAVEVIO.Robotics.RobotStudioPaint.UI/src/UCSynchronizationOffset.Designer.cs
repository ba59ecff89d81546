namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    partial class UCSynchronizationOffset
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblSynchornizationOffset;
        private System.Windows.Forms.NumericUpDown numOffset;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cbSelectConnection;
        private System.Windows.Forms.Label lblConnections;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblSynchornizationOffset = new System.Windows.Forms.Label();
            this.numOffset = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbSelectConnection = new System.Windows.Forms.ComboBox();
            this.lblConnections = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSynchornizationOffset
            // 
            this.lblSynchornizationOffset.AutoSize = true;
            this.lblSynchornizationOffset.Location = new System.Drawing.Point(3, 57);
            this.lblSynchornizationOffset.Name = "lblSynchornizationOffset";
            this.lblSynchornizationOffset.Size = new System.Drawing.Size(173, 13);
            this.lblSynchornizationOffset.TabIndex = 0;
            this.lblSynchornizationOffset.Text = "Synchronization Switch Offset (mm)";
            // 
            // numOffset
            // 
            this.numOffset.DecimalPlaces = 2;
            this.numOffset.Location = new System.Drawing.Point(6, 77);
            this.numOffset.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numOffset.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.numOffset.Name = "numOffset";
            this.numOffset.Size = new System.Drawing.Size(201, 20);
            this.numOffset.TabIndex = 1;
            this.numOffset.ValueChanged += new System.EventHandler(this.numOffset_ValueChanged);
            this.numOffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numOffset_KeyPress);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(54, 107);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Apply";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(135, 107);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbSelectConnection
            // 
            this.cbSelectConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectConnection.FormattingEnabled = true;
            this.cbSelectConnection.Location = new System.Drawing.Point(6, 27);
            this.cbSelectConnection.Name = "cbSelectConnection";
            this.cbSelectConnection.Size = new System.Drawing.Size(201, 21);
            this.cbSelectConnection.Sorted = true;
            this.cbSelectConnection.TabIndex = 4;
            this.cbSelectConnection.SelectedIndexChanged += new System.EventHandler(this.cbSelectConnection_SelectedIndexChanged);
            // 
            // lblConnections
            // 
            this.lblConnections.AutoSize = true;
            this.lblConnections.Location = new System.Drawing.Point(6, 8);
            this.lblConnections.Name = "lblConnections";
            this.lblConnections.Size = new System.Drawing.Size(109, 13);
            this.lblConnections.TabIndex = 5;
            this.lblConnections.Text = "Conveyor Connection";
            // 
            // UCSynchronizationOffset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblConnections);
            this.Controls.Add(this.cbSelectConnection);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.numOffset);
            this.Controls.Add(this.lblSynchornizationOffset);
            this.Name = "UCSynchronizationOffset";
            this.Size = new System.Drawing.Size(223, 141);
            ((System.ComponentModel.ISupportInitialize)(this.numOffset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
