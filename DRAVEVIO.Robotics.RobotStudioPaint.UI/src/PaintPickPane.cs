using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Drawing;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// A status bar pane holding a popup of the built-in measuring commands.
    /// </summary>
    class PaintPickPane : ToolBarControl
    {
        internal static void Init()
        {
            // construct the status bar pane containing the pick pane
            StatusBarPane item = new StatusBarPane(new PaintPickPane());

            // Optional pane settings
            // Pane size
            item.AutoSize = true;
            // Raised by 3 pixels to line up with the other status bar panes.
            item.ControlOffset = new Point(0, -3);

            // Hide the pane by default
            item.DefaultTabVisibility = false;
            // Shown only on these tabs; hidden on every other tab.
            item.SetTabVisibility("Home", true);
            item.SetTabVisibility("Modeling", true);
            item.SetTabVisibility("Simulation", true);

            // Add the pane to the UI at a specified location
            if (UIEnvironment.StatusBar.Panes.Count > 3)
            {
                // Placed before the last three panes; with three or fewer panes it is never added.
                UIEnvironment.StatusBar.Panes.Insert(UIEnvironment.StatusBar.Panes.Count - 3, item);
            }
        }

        // Constructor - This is where we populate the pick pane with command bars and controls
        internal PaintPickPane()
        {
            // Create command bar Popup
            CommandBarPopup measure = new CommandBarPopup("MeasureId", "Measuring Tools");

            // Add the built-in measuring buttons to the popup control
            measure.Controls.Add(CommandBarButton.FromID("MeasurePointToPoint"));
            measure.Controls.Add(CommandBarButton.FromID("MeasureObjectToObject"));
            measure.Controls.Add(CommandBarButton.FromID("MeasureAngle"));
            measure.Controls.Add(CommandBarButton.FromID("MeasureCircle"));
            measure.Controls.Add(CommandBarButton.FromID("MeasureSticky"));

            // Width is set after the controls are added, because PreferredWidth depends on them.
            this.CommandBar.Controls.Add(measure);

            // Get the desired width of our pick pane and set the width property of the ToolBarControl
            Width = PreferredWidth;
        }
    }
}
