/*
 * Event data carrying a controller's system GUID, set once when the object is constructed.
 */
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class ControllerAddedEventArgs : EventArgs
    {
        public ControllerAddedEventArgs(Guid systemID)
        {
            this.SystemID = systemID;
        }

        public Guid SystemID { get; private set; }
    }
}
