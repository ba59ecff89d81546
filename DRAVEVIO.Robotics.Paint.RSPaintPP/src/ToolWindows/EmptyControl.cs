/*
 * A user control with no child controls of its own. Its only settings are its name and font-based
 * auto-scaling, so it shows nothing but its background.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Controllers;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows
{
    public class EmptyControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Empty.
        /// </summary>
        public EmptyControl()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }
        
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is never assigned here, so in practice only the base
            // disposal runs.
            if (disposing && (components != null))
            { 
                components.Dispose();

            }
            base.Dispose(disposing);
        }

		/// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.SuspendLayout();			
			//			
			// EmptyControl
			//			
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;			
			this.Name = "EmptyControl";
			this.ResumeLayout(false);			
		}
		#endregion
    }
}
