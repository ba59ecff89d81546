/*
 * Wraps the WPF PropertyPane in a WinForms UserControl through an ElementHost, and shows that
 * control as a tool window docked on the right.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.GenericPropertyPane
{
    public partial class PropertyPaneHost : UserControl
    {
        public PropertyPaneHost()
        {
            InitializeComponent();

            var propertyPane = new PropertyPane();
            elementHost.Child = propertyPane;
        }

        public void Show(string caption = "Properties" )
        {
            var toolWindow = new ToolWindow("ID_INST_PROP_EDITOR", this, caption)
            {
                PreferredSize = new Size(this.Width, this.Height),
                DefaultTabVisibility = true
            };

            // Only one window with this id is kept: any earlier one is removed before the new
            // window is docked, so calling Show again replaces the pane.
            if (UIEnvironment.Windows.FindWindows(window => window.Id == "ID_INST_PROP_EDITOR").Any())
            {
                UIEnvironment.Windows.RemoveAll(window => window.Id == "ID_INST_PROP_EDITOR");
            }

            // Add the window as a tool window docked to the right.
            UIEnvironment.Windows.AddDocked(toolWindow, DockStyle.Right);


        }
    }
}
