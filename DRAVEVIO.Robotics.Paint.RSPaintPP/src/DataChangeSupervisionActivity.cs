namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    /// <summary>Delays (ms) before data change supervision starts after an activity.</summary>
    internal static class DATA_CHANGE_SUPERVISION_ACTIVITY
    {
        public const int MODULE_LOAD = 500;
    }
}
