namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Indicates if this listed target is the first or last target in a batch of targets 
    /// </summary>
    public enum CurveOrder
    {
        /// <summary>
        /// The target is the first target in a series of targets to be executed in a circular move motion 
        /// instruction.
        /// </summary>
        First = 0,

        /// <summary>
        /// The target is neither the first or the last target in a series of targets to be executed in a circular move motion 
        /// instruction.
        /// </summary>
        Middle = 1,

        /// <summary>
        /// The target is the last target in a series of targets to be executed in a circular move motion
        /// instruction.
        /// </summary>
        Last = 2,

        /// <summary>
        /// The target is is neither the first, the last or any middle target.
        /// </summary>
        Unknown = 3
    }
}
