/*
 * Holds the array of changed project objects for an event. ChangedData returns the same array
 * reference that was passed to the constructor.
 */
using System;
using RobotStudio.API.Internal;
using DRAVEVIO.Robotics.RobotStudio;
using Base=RobotStudio.API;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class ChangeDataEventArgs : EventArgs
    {
        ProjectObject[] _changeddata;
        public ChangeDataEventArgs(ProjectObject[] changedData)
        {
            _changeddata = changedData;
        }
        public ProjectObject[] ChangedData
        {
            get
            {
                return _changeddata;
            }
        }
    }
}
