// Stand-in for the host program's API (DRAVEVIO RobotStudio): instruction parameter descriptions and selection events, used by the property pane.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum ParameterAccessMode { In, InOut }

    public partial class RsInstructionParameter
    {
        public bool Optional { get; set; }
        public ParameterAccessMode AccessMode { get; set; }
    }

    public partial class RsIrc5Controller
    {
        public RsMechanicalUnitCollection MechanicalUnits => mechanicalUnits ??= new RsMechanicalUnitCollection(this);
        private RsMechanicalUnitCollection mechanicalUnits;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio
{
    /// <summary>The stand-in reports every change of an object as an attribute change.</summary>
    public partial class ProjectObjectChangedEventArgs
    {
        public ProjectObjectChangeType ChangeType => ProjectObjectChangeType.Attribute;
    }

    public partial class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(object obj) { SelectedObject = obj; }
        public object SelectedObject { get; }
    }

    public partial class SelectionContainer
    {
        private List<object> lastItems = new List<object>();
        public event SelectionEventHandler ObjectAdded;
        public event SelectionEventHandler ObjectRemoved;
        /// <summary>Raises ObjectAdded and ObjectRemoved from the change of the selection.</summary>
        public SelectionContainer()
        {
            SelectionChanged += (s, e) =>
            {
                var now = this.ToList();
                var last = lastItems;
                lastItems = now;
                foreach (var o in last.Except(now)) ObjectRemoved?.Invoke(this, new SelectionEventArgs(o));
                foreach (var o in now.Except(last)) ObjectAdded?.Invoke(this, new SelectionEventArgs(o));
            };
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class ExceptionLogMessage
    {
        public ExceptionLogMessage(string text, Exception exception) : this(text, null, exception) { }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public partial class ToolWindow
    {
        public System.Drawing.Size PreferredSize { get; set; }
        /// <summary>Whether the window's tab shows when it is docked with others.</summary>
        public bool DefaultTabVisibility { get; set; }
    }

    public partial class WindowCollection
    {
        public Window[] FindWindows(Func<Window, bool> match) => this.Where(match).ToArray();
        public int RemoveAll(Func<Window, bool> match) => FindWindows(match).Count(w => Remove(w));
    }
}
