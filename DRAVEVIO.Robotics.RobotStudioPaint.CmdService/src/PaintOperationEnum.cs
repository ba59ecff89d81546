namespace DRAVEVIO.Robotics.RobotStudioPaint.CmdService
{
    /// <summary>
    /// The operations PaintShopFloorCmd sends, by the numbers its help gives.
    /// </summary>
    public enum PaintOperationEnum
    {
        LoginUser = 1,
        TopmostSetTrue = 2,
        TopmostSetFalse = 3,
        EnableUAS = 4,
        LogoutUser = 5,
        ChangeRemoteUser = 6,
        CloseRobotStudio = 99
    }

    public enum PaintResult
    {
        RequestedActionPerformed = 0,
        RequestedActionFailedOperationFailed = -1
    }
}
