namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// A copy of a joint target's robot and external axis values, which the offset converters
    /// show the edited values against. 9e+9 marks an unused external axis.
    /// </summary>
    public class AxesValuesCopy
    {
        public double[] RobotAxesValuesCopy { get; set; } = new double[6];

        public double[] ExternalAxesValuesCopy { get; set; } = new double[6];
    }
}
