namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Fixed values of the paint views: unit factors, channel limits and message keys.
    /// </summary>
    internal static class Constants
    {
        internal const double FROM_METER_TO_MM = 1000.0;
        internal const double MaxFluidPressureValue = 1000.0;
        internal const double MinBrushChannelValue = 0.0;
        internal const string RES_CANT_REMOVE_PANEL_FROM_WORKPIECE = "INVALID_OPERATION_NOPANEL";
    }
}
