// Stand-in for the host program's API (DRAVEVIO RobotStudio): selection events, graphic picking, project save/remove events, controller information streams and typed collections.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    public partial class SelectionEventArgs
    {
        public object SelectionObject => SelectedObject;
    }

    public delegate void SavingProjectEventHandler(object sender, SavingProjectEventArgs e);

    public partial class SavingProjectEventArgs : EventArgs
    {
        public SavingProjectEventArgs(string fileName) { FileName = fileName; }
        public string FileName { get; }
    }

    public delegate void ProjectObjectRemovedEventHandler(object sender, ProjectObjectRemovedEventArgs e);

    public partial class ProjectObjectRemovedEventArgs : EventArgs
    {
        public ProjectObjectRemovedEventArgs(ProjectObject removed) { RemovedObject = removed; }
        public ProjectObject RemovedObject { get; }
    }

    public partial class Project
    {
        public event SavingProjectEventHandler Saving;
        public event ProjectObjectRemovedEventHandler ProjectObjectRemoved;

        /// <summary>Before saving: the Saving handlers store their data in attributes.</summary>
        protected void OnSaving(string fileName) => Saving?.Invoke(this, new SavingProjectEventArgs(fileName));
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsPathProcedureCollection : ProjectObjectCollection<RsPathProcedure>
    {
        public RsPathProcedureCollection(ProjectObject owner) : base(owner) { }
    }

    public partial class RsIrc5ControllerCollection
    {
        public RsIrc5ControllerCollection(ProjectObject owner) : base(owner) { }
    }

    public delegate void InformationStreamEventHandler(object sender, InformationStreamEventArgs e);

    public partial class InformationStreamEventArgs : EventArgs
    {
        private readonly object[] _events;
        public InformationStreamEventArgs(object[] events) { _events = events; }
        public object[] GetEvents() => _events;
    }

    public partial class IOSignalChangeEvent
    {
        public IOSignalChangeEvent(string name, object value, double timestamp) { Name = name; Value = value; Timestamp = timestamp; }
        public string Name { get; }
        public object Value { get; }
        public double Timestamp { get; }
    }

    /// <summary>The controller's stream of events; it passes on changes of the signals subscribed to.</summary>
    public partial class InformationStream
    {
        private readonly HashSet<string> _signals = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public event InformationStreamEventHandler EventsAvailable;
        public void SubscribeIOSignal(Guid subscriber, string signalName) => _signals.Add(signalName);
        public void UnsubscribeIOSignal(Guid subscriber, string signalName) => _signals.Remove(signalName);
    }

    public partial class RsIrc5Controller
    {
        public InformationStream InformationStream { get; } = new InformationStream();
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public delegate void GraphicPickEventHandler(object sender, GraphicPickEventArgs e);
    public delegate void GraphicHoverEventHandler(object sender, GraphicHoverEventArgs e);

    public partial class GraphicPickEventArgs : EventArgs
    {
        public GraphicPickEventArgs(ProjectObject picked, Vector3 position) { PickedObject = picked; PickedPosition = position; }
        public ProjectObject PickedObject { get; }
        public Vector3 PickedPosition { get; }
    }

    public partial class GraphicHoverEventArgs : EventArgs
    {
        public GraphicHoverEventArgs(Vector3 position) { HoverPosition = position; }
        public Vector3 HoverPosition { get; }
    }

    /// <summary>Picks objects in the graphics view; a pick is told to every GraphicPick handler.</summary>
    public partial class GraphicPicker
    {
        public static event GraphicPickEventHandler GraphicPick;
        public static event GraphicHoverEventHandler GraphicHover;
        public FreehandMode FreehandMode { get; set; }
        public bool SelectionHighlight { get; set; } = true;
    }

    public partial class Picker : GraphicPicker { }

    public partial class GraphicControl
    {
        public bool PickingEnabled { get; set; } = true;
    }

    /// <summary>Chooses the reference frame (world, work object, ...) of a position.</summary>
    public partial class ReferenceComboBox : System.Windows.Forms.ComboBox
    {
        public double GraphicalFrameSize { get; set; }
        public int GraphicalFrameWidth { get; set; }
        public ProjectObject RefCoordSys { get; set; }
        public bool ShowGraphicalFrame { get; set; }
    }
}
