namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.VirtualCBS
{
    /// <summary>The last values of the virtual CBS simulation parameters, shared by the editor's openings.</summary>
    internal static class VCBSParam
    {
        public static double nSimArmVSpeed, nSimArmHSpeed, nSimServoResp, nSimGripSpeed, nSimFillFlow;
    }
}
