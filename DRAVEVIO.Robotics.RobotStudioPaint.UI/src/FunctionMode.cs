namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Function mode types of separate asset
    /// </summary>
    public enum FunctionMode
    {
        /// <summary>
        /// Undefined is 0, so an unassigned mode reads as Undefined.
        /// </summary>
        Undefined,
        SeparatePart,
        ExtractPart
    }

}
