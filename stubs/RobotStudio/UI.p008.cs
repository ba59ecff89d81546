// Stand-in for the host program's graphic view, log and object lists (DRAVEVIO RobotStudio): plain objects that hold their state.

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

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public enum GraphicDetailLevel { Coarse, Medium, Fine, Wireframe }

    public partial class GraphicControl
    {
        public GraphicDetailLevel DetailLevel { get; set; } = GraphicDetailLevel.Medium;
    }
}
