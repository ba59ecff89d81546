// Stand-in for the host program's graphic view, log and object lists (DRAVEVIO RobotStudio): plain objects that hold their state.

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class LogMessage
    {
        public LogMessage(string text, string category) : this(text) { Category = category; }
    }

    public partial class ProjectObjectCollection<T>
    {
        /// <summary>Inserts an item after another one (first when that is null), or at the end when that one is not in the list.</summary>
        public void Add(T item, T after) => Insert(after == null ? 0 : Contains(after) ? IndexOf(after) + 1 : Count, item);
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
