// Stand-in for the host program's API (DRAVEVIO RobotStudio): instruction parameter descriptions and selection events, used by the property pane.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum ParameterAccessMode { In, InOut }

    /// <summary>One parameter of an instruction: its name, RAPID data type and how it is passed.</summary>
    public partial class RsInstructionParameter
    {
        public RsInstructionParameter(string name, string dataType, bool optional = false, ParameterAccessMode accessMode = ParameterAccessMode.In)
        { Name = name; DataType = dataType; Optional = optional; AccessMode = accessMode; }
        public string Name { get; }
        public string DataType { get; }
        public bool Optional { get; }
        public ParameterAccessMode AccessMode { get; }
    }

    /// <summary>Parameters of which only one may be used at a time (e.g. \V or \T).</summary>
    public partial class RsInstructionParameterGroup
    {
        public List<RsInstructionParameter> InstructionParameters { get; } = new List<RsInstructionParameter>();
    }

    public abstract partial class RsInstructionDescription
    {
        public List<RsInstructionParameterGroup> InstructionParameterGroups { get; } = new List<RsInstructionParameterGroup>();
    }

    public partial class RsIrc5Controller
    {
        public ProjectObjectCollection<RsMechanicalUnit> MechanicalUnits => mechanicalUnits ??= new ProjectObjectCollection<RsMechanicalUnit>(this);
        private ProjectObjectCollection<RsMechanicalUnit> mechanicalUnits;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio
{
    /// <summary>The stand-in reports every change of an object as an attribute change.</summary>
    public enum ProjectObjectChangeType { Attribute }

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
        public event EventHandler<SelectionEventArgs> ObjectAdded;
        public event EventHandler<SelectionEventArgs> ObjectRemoved;
        /// <summary>Raises ObjectAdded and ObjectRemoved from the change of the selection.</summary>
        public SelectionContainer()
        {
            SelectionChanged += (s, e) =>
            {
                var now = this.ToList();
                foreach (var o in lastItems.Except(now)) ObjectRemoved?.Invoke(this, new SelectionEventArgs(o));
                foreach (var o in now.Except(lastItems)) ObjectAdded?.Invoke(this, new SelectionEventArgs(o));
                lastItems = now;
            };
        }
    }
}
