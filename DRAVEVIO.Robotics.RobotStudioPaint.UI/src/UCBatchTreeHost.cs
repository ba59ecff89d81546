/*
 * WinForms user control that fills itself with an ElementHost and puts a new WPF batch tree inside
 * it, so the tree can sit in WinForms layouts. The tree is exposed for callers to reach its model.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class UCBatchTreeHost : UserControl
    {
        UCWpfBatchTree batchTree;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elementHost1;

        public UCBatchTreeHost()
        {
            this.InitializeComponent();

            this.batchTree = new UCWpfBatchTree();

            // InitializeComponent leaves Child null, so the tree is attached here after the host
            // exists.
            this.elementHost1.Child = this.batchTree;
        }

        public UCWpfBatchTree BatchTree {
            get
            {
                return this.batchTree;
            }
        }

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
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(363, 498);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // TreeViewHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Name = "TreeViewHost";
            this.Size = new System.Drawing.Size(363, 498);
            this.ResumeLayout(false);
        }
    }
}
