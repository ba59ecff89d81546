// Stand-in for the host program's API (DRAVEVIO RobotStudio): the buttons drawn on the graphics view.
using System.Collections.Generic;
using System.Drawing;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public partial class GraphicButton
    {
        public GraphicButton(string id, int x, int y, Image image) { Id = id; Location = new Point(x, y); Image = image; }
        public string Id { get; }
        public Point Location { get; }
        public Image Image { get; }
    }

    public partial class GraphicButtonCollection : List<GraphicButton>
    {
        public GraphicButton Add(string id, int x, int y, Image image) { var b = new GraphicButton(id, x, y, image); Add(b); return b; }
    }

    public partial class GraphicControl
    {
        public GraphicButtonCollection Buttons { get; } = new GraphicButtonCollection();
    }

    /// <summary>A frame that positions and rotations are shown in.</summary>
    public abstract partial class RefCoordSysBase
    {
        public Transform Transform { get; set; }
    }

    public partial class WorldRefCoordSys : RefCoordSysBase { }
    public partial class ParentRefCoordSys : RefCoordSysBase { }
    public partial class LocalRefCoordSys : RefCoordSysBase { }
    public partial class UcsRefCoordSys : RefCoordSysBase { }
    public partial class RefFrameCoordSys : RefCoordSysBase { }

    /// <summary>The frames to choose from and the one chosen.</summary>
    public partial class RefCoordSys
    {
        public List<RefCoordSysBase> Items { get; } = new List<RefCoordSysBase>();
        public RefCoordSysBase Current { get; set; }
    }
}
