/*
 * A small fixed dialog asks for the last brush number, up to 999, with OK as the accept button.
 * Its NumericEditBox hides its first child control and limits typing to three characters. A white
 * label covers the spot beside the text field.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{    
	public class FrmNewBrush : Form
	{
		private System.ComponentModel.Container components = null;
        private Button btnOk;
        private Label lblLastNumber;
        private GroupBox gbBrushNumbers;
        public NumericEditBox nudControl;
        private Label lblHide;

		public FrmNewBrush()
		{
			InitializeComponent();
            this.nudControl.Focus();
            // Removes the first child control, which the NumericEditBox constructor has already
            // hidden.
            this.nudControl.Controls.RemoveAt(0);
		}

		protected override void Dispose( bool disposing )
		{
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnOk = new Button();
            this.lblLastNumber = new Label();
            this.nudControl = new NumericEditBox();
            this.gbBrushNumbers = new GroupBox();
            this.lblHide = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudControl)).BeginInit();
            this.gbBrushNumbers.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.BackColor = SystemColors.ControlLight;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(180, 50);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // lblLastNumber
            // 
            this.lblLastNumber.AutoSize = true;
            this.lblLastNumber.Location = new Point(8, 25);
            this.lblLastNumber.Name = "lblLastNumber";
            this.lblLastNumber.Size = new Size(118, 13);
            this.lblLastNumber.TabIndex = 1;
            this.lblLastNumber.Text = "Brush numbers from 1 to ";
            // 
            // nudControl
            // 
            this.nudControl.Location = new Point(134, 23);
            this.nudControl.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudControl.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudControl.Name = "nudControl";
            this.nudControl.Size = new Size(120, 20);
            this.nudControl.TabIndex = 2;
            this.nudControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // gbBrushNumbers
            // 
            this.gbBrushNumbers.Controls.Add(this.lblHide);
            this.gbBrushNumbers.Controls.Add(this.btnOk);
            this.gbBrushNumbers.Controls.Add(this.nudControl);
            this.gbBrushNumbers.Controls.Add(this.lblLastNumber);
            this.gbBrushNumbers.Location = new Point(9, 7);
            this.gbBrushNumbers.Name = "gbBrushNumbers";
            this.gbBrushNumbers.Size = new Size(267, 86);
            this.gbBrushNumbers.TabIndex = 3;
            this.gbBrushNumbers.TabStop = false;
            this.gbBrushNumbers.Text = "Add";
            // 
            // lblHide
            // 
            this.lblHide.BackColor = Color.White;
            this.lblHide.Location = new Point(236, 24);
            this.lblHide.Name = "lblHide";
            this.lblHide.Size = new Size(17, 18);
            this.lblHide.TabIndex = 3;
            // 
            // AddBrushNumbers
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(285, 100);
            this.Controls.Add(this.gbBrushNumbers);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddBrushNumbers";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Spray Fan";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.nudControl)).EndInit();
            this.gbBrushNumbers.ResumeLayout(false);
            this.gbBrushNumbers.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
    
    }

    public class NumericEditBox : NumericUpDown
    {

        public NumericEditBox()
        {
            this.Controls[0].Visible = false;
            this.Controls[0].BackColor = Color.White;            
            ((TextBox)this.Controls[1]).MaxLength = 3;
        }
    }
}
