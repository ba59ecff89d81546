using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Hosts the WPF workpiece and panel tree in Windows Forms through an ElementHost.
    /// </summary>
    public class UCWorkpieceTreeHost : UserControl
    {
        private readonly UCWpfWorkpieceTree tree;

        public UCWorkpieceTreeHost()
        {
            this.tree = new UCWpfWorkpieceTree();
            this.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = this.tree });
        }

        public UCWpfWorkpieceTree WorkpieceTree => this.tree;
    }
}
