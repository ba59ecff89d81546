namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public enum DiffEngineLevel
    {
        /// <summary>
        /// Levels run from fastest but least exact to slowest but exact.
        /// </summary>
        FastImperfect = 0,
        Medium,
        SlowPerfect
    }
}
