/*
 * Wraps a WPF UserControl in a WinForms control through an ElementHost that fills it, and sets the
 * caption, starting size, optional fixed size and background colour. It watches the right tool
 * window's visibility. When the window is hidden, it asks the child's DataContext, if it
 * implements ICrudOperation, to close, and shows the window again if Close returns false. The
 * visibility handler is detached after a successful close or on dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.Integration;
using System.Windows;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.UI;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Workpiece
{
    public sealed class UCHost : UCBase
    {
        UserControl ChildControl;
        public UCHost(System.Windows.Controls.UserControl childControl, string caption, System.Windows.Size preferredSize, bool blockResize = false) 
            : base()
        {
            InitializeComponent();
            this.elementHost1.Child = childControl;
            this.ChildControl = childControl;

            // Fractional WPF sizes are truncated by the cast, for example 320.7 becomes 320.
            Size = new System.Drawing.Size((int)preferredSize.Width,(int)preferredSize.Height);
            if(blockResize)
            {
                // Equal minimum and maximum sizes stop the user from resizing the control.
                MinimumSize = new System.Drawing.Size((int)preferredSize.Width, (int)preferredSize.Height);
                MaximumSize = new System.Drawing.Size((int)preferredSize.Width, (int)preferredSize.Height);
            }
            this.BackColor = RobotStudioPaint.Common.UIHelper.GetBackGroundColor();
            this.ControlHeaderText = caption;
            // This subscription keeps a reference to this control until it is removed by the
            // handler or in Dispose.
            UIManager.Instance.RightTW.VisibleChanged += new EventHandler(RightTW_VisibleChanged);
        }

    void RightTW_VisibleChanged(object sender, EventArgs e)
    {
      if( !UIManager.Instance.RightTW.Visible )
      {
        ICrudOperation childobj = this.ChildControl.DataContext as ICrudOperation;
        // A child without an ICrudOperation DataContext leaves the window hidden and keeps the
        // subscription.
        if( childobj == null ) return;
        if( !childobj.Close() )
        {
          // Setting Visible raises VisibleChanged again, but the window is then visible, so the
          // handler does nothing.
          UIManager.Instance.RightTW.Visible = true;
        }
        else
          UIManager.Instance.RightTW.VisibleChanged -= RightTW_VisibleChanged;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      // Detaches from the tool window so it no longer calls into a disposed control.
      if (disposing && UIManager.Instance.RightTW != null)
        UIManager.Instance.RightTW.VisibleChanged -= RightTW_VisibleChanged;
      base.Dispose(disposing);
    }
    #region Component Designer generated code
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Integration.ElementHost elementHost1;
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
        this.SuspendLayout();
        // 
        // elementHost1
        // 
        this.elementHost1.AutoSize = true;
        this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.elementHost1.Location = new System.Drawing.Point(0, 0);
        this.elementHost1.Name = "elementHost1";
        this.elementHost1.Size = new System.Drawing.Size(320, 657);
        this.elementHost1.TabIndex = 0;
        this.elementHost1.Text = "elementHost1";
        this.elementHost1.Child = null;
        // 
        // UCHost
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoScroll = true;
        this.Controls.Add(this.elementHost1);
        this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = "UCHost";
        this.Size = new System.Drawing.Size(320, 657);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
  }
  
}
