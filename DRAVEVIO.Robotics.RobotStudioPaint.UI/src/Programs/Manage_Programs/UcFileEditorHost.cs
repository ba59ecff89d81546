/*
 * Hosts a WPF generic file editor inside a WinForms tool-window control and guards the closing of
 * the right tool window: when that window is hidden, the editor's view model is asked whether
 * closing was cancelled, and if it was, the window is shown again.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs.Manage_Programs
{
    public partial class UcFileEditorHost: UCBase
    {     
        UCGenericFileEditor fileEditor = null;
        public UcFileEditorHost(UCGenericFileEditor childControl, string caption, System.Windows.Size preferredSize)
        {
            InitializeComponent();
            this.fileEditor = childControl;
            elementHost1.Child = childControl;
            // The preferred size is in WPF doubles and the cast truncates, so 780.9 by 539.4
            // becomes 780 by 539.
            this.Size = new System.Drawing.Size((int)preferredSize.Width, (int)preferredSize.Height);
            this.BackColor = UIHelper.GetBackGroundColor();
            ControlHeaderText = caption;
            UIManager.Instance.RightTW.VisibleChanged += new EventHandler(RightTW_VisibleChanged);
        }

        void RightTW_VisibleChanged(object sender, EventArgs e)
        {
            if (!UIManager.Instance.RightTW.Visible)
            {
                // True means the user chose Cancel at the save prompt, so the hide is undone;
                // otherwise the handler detaches because the editor is closing.
                if (this.fileEditor.VmGenericEditor.OnClosing())
                {
                    UIManager.Instance.RightTW.Visible=true;
                }
                else
                {
                    UIManager.Instance.RightTW.VisibleChanged -= RightTW_VisibleChanged;
                }
            }
        }
   }
}
