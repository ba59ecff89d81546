// Stand-in for the host program's API (DRAVEVIO RobotStudio): station events and look-ups that 009 uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public delegate void ProjectObjectPropertyChangedEventHandler(object sender, ProjectObjectPropertyChangedEventArgs e);

    public partial class ProjectObjectPropertyChangedEventArgs : EventArgs
    {
        public ProjectObjectPropertyChangedEventArgs(ProjectObject obj, string propertyName) { ProjectObject = obj; PropertyName = propertyName; }
        public ProjectObject ProjectObject { get; }
        public string PropertyName { get; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station
    {
        private RsTask _activeTask;
        /// <summary>Raised when another task becomes the active one.</summary>
        public event ProjectObjectPropertyChangedEventHandler ActiveTaskChanged;
    }
}
