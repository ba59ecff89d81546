using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Hosts the WPF path tree in Windows Forms through an ElementHost.
    /// </summary>
    public class UCTreeHost : UserControl
    {
        private readonly UCWpfTree tree;

        public UCTreeHost()
        {
            this.tree = new UCWpfTree();
            this.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = this.tree });
        }

        public UCWpfTree WpfTree => this.tree;
    }
}
