namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions
{
    /// <summary>Positions of the values in a SetBrush instruction's argument list.</summary>
    internal static class Constants
    {
        public const int INDEX_ZERO = 0;
        public const int INDEX_ONE = 1;
        public const int INDEX_TWO = 2;
        public const int INDEX_THREE = 3;
    }
}
