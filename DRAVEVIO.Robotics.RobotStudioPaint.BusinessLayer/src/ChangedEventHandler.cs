namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// A delegate that describes a change notification from a sender
    /// </summary>
    public delegate void ChangedEventHandler<TSender>(TSender sender);

    /// <summary>
    /// A delegate that describes a change notification from a sender together with the new value
    /// </summary>
    public delegate void ChangedEventHandler<TSender, TValue>(TSender sender, TValue value);
}
