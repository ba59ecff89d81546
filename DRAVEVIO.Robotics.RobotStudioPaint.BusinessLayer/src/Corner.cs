namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// 
    /// 	<para>Defines an enumeration for RobotStudioPaint.BusinessLayer.Corner</para>
    /// 
    /// </summary>
    public enum Corner
    {
        /// <summary>
        /// Values are explicit and zero-based, so they can serve as array indices.
        /// </summary>
        Corner1 = 0,
        Corner2 = 1,
        Corner3 = 2,
        Corner4 = 3
    }
}
