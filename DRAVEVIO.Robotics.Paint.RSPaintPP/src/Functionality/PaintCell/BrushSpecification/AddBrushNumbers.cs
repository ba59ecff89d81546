/*
 * Shows a small fixed tool-window dialog where the user enters the last brush number, from 1 to
 * 999, and confirms with OK, which closes it with DialogResult.OK; the caller then reads the
 * number from the public nudControl.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification
{
    using System.Linq;
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.Math;
    using System.ComponentModel;
    using System.Drawing;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using System.Drawing.Drawing2D;
    /// <summary>
    /// Because btnOk is also the AcceptButton, pressing Enter closes the dialog with
    /// DialogResult.OK, just as clicking the button does.
    /// </summary>
    public class AddBrushNumbers : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblLastNumber;
        private System.Windows.Forms.GroupBox gbBrushNumbers;
        /// <summary>
        /// Public so the caller can read Value after the dialog closes; Minimum and Maximum keep it
        /// between 1 and 999.
        /// </summary>
        public NumericEditBox nudControl;
        /// <summary>
        /// This label is added to the group box before nudControl, so it sits above the box in
        /// z-order and can cover the box's right end.
        /// </summary>
        private System.Windows.Forms.Label lblHide;

        public AddBrushNumbers()
        {
            // This call must come first, because nudControl is created inside it.
            this.InitializeComponent();
            // Removes the child at index 0, which the NumericEditBox constructor had only hidden;
            // lblHide, a white label placed over the right end of the box, covers that area.
            this.nudControl.Controls.RemoveAt(0);
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        protected override void Dispose(bool disposing)
        {
            // The components are disposed only when disposing is true, so nothing is disposed on
            // the finalizer path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The BeginInit and EndInit calls around nudControl make its Minimum, Maximum and Value
        /// take effect together, and layout stays suspended until every control is set up.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.lblLastNumber = new System.Windows.Forms.Label();
            this.nudControl = new DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification.NumericEditBox();
            this.gbBrushNumbers = new System.Windows.Forms.GroupBox();
            this.lblHide = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudControl)).BeginInit();
            this.gbBrushNumbers.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(180, 50);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // lblLastNumber
            // 
            this.lblLastNumber.AutoSize = true;
            this.lblLastNumber.Location = new System.Drawing.Point(8, 25);
            this.lblLastNumber.Name = "lblLastNumber";
            this.lblLastNumber.Size = new System.Drawing.Size(124, 13);
            this.lblLastNumber.TabIndex = 1;
            this.lblLastNumber.Text = "Brush numbers from 1 to ";
            // 
            // nudControl
            // 
            this.nudControl.Location = new System.Drawing.Point(134, 23);
            this.nudControl.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudControl.Name = "nudControl";
            this.nudControl.Size = new System.Drawing.Size(120, 20);
            this.nudControl.TabIndex = 2;
            this.nudControl.Value = new decimal(new int[] {
            1,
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
            this.gbBrushNumbers.Location = new System.Drawing.Point(9, 7);
            this.gbBrushNumbers.Name = "gbBrushNumbers";
            this.gbBrushNumbers.Size = new System.Drawing.Size(267, 86);
            this.gbBrushNumbers.TabIndex = 3;
            this.gbBrushNumbers.TabStop = false;
            this.gbBrushNumbers.Text = "Add";
            // 
            // lblHide
            // 
            this.lblHide.BackColor = System.Drawing.Color.White;
            this.lblHide.Location = new System.Drawing.Point(236, 24);
            this.lblHide.Name = "lblHide";
            this.lblHide.Size = new System.Drawing.Size(17, 18);
            this.lblHide.TabIndex = 3;
            // 
            // AddBrushNumbers
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(285, 100);
            this.Controls.Add(this.gbBrushNumbers);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddBrushNumbers";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Brush Specification";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.nudControl)).EndInit();
            this.gbBrushNumbers.ResumeLayout(false);
            this.gbBrushNumbers.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
