namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    using System;

    /// <summary>
    /// The enum defines the different moving robot axes to control. 
    /// There are axes defined for robot axes 1-6 and external axes 1-6.
    /// </summary>
    public enum AxesType
    {
        /// <summary>
        /// Values run 0 to 11 without gaps, robot axes first. ExternalAxesRn equals n + 5, e.g.
        /// ExternalAxesR3 is 8.
        /// </summary>
        RobotAxesR1 = 0,

        RobotAxesR2 = 1,

        RobotAxesR3 = 2,

        RobotAxesR4 = 3,

        RobotAxesR5 = 4,

        RobotAxesR6 = 5,

        ExternalAxesR1=6,

        ExternalAxesR2=7,

        ExternalAxesR3=8,

        ExternalAxesR4=9,

        ExternalAxesR5=10,

        ExternalAxesR6 = 11,
    }

    /// <summary>
    /// Delegate for changed event.
    /// </summary>
    public delegate void ChangedEventHandler(object sender, EventArgs e);

    public delegate void BatchChangedEventHandler(object sender, EventArgs e);
}
