// Stand-in for the host program's API (DRAVEVIO RobotStudio): the ribbon tabs of the main window.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public partial class RibbonTab
    {
        public RibbonTab(string id, string caption) { Id = id; Caption = caption; }
        public string Id { get; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
    }

    public partial class RibbonTabCollection : List<RibbonTab>
    {
    }

    public static partial class UIEnvironment
    {
        public static RibbonTabCollection RibbonTabs { get; } = new RibbonTabCollection();
    }
}
