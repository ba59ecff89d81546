// Stand-in for the host program's windows, graphic view and log (DRAVEVIO RobotStudio): plain objects that hold their state.
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class LogMessage
    {
        public LogMessage(string text, string category) : this(text) { Category = category; }
    }

    public partial class ProjectObjectCollection<T>
    {
        /// <summary>Inserts an item before another one, or at the end when that one is not in the list.</summary>
        public void Add(T item, T before) => Insert(before != null && Contains(before) ? IndexOf(before) : Count, item);
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public abstract partial class Window
    {
        public Control Control { get; set; }
    }

    public partial class DocumentWindow : Window
    {
    }

    public static partial class UIEnvironment
    {
        public static List<Window> Windows { get; } = new List<Window>();
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public enum GraphicDetailLevel { Coarse, Medium, Fine }

    public partial class GraphicPicker
    {
        public SelectionModes SelectionMode { get; set; }
    }

    public partial class GraphicControl
    {
        private static GraphicControl active;
        /// <summary>The graphic view in use; one is made when none has been set.</summary>
        public static GraphicControl ActiveGraphicControl { get => active ?? (active = new GraphicControl()); set => active = value; }
        public GraphicDetailLevel DetailLevel { get; set; } = GraphicDetailLevel.Medium;
        public GraphicPicker Picker { get; } = new GraphicPicker();
    }
}
