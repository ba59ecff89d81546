namespace DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer
{
    /// <summary>File extensions of the paint data files.</summary>
    public static class PaintFileExtension
    {
        public const string BrushTable = ".bt";
        public const string Mod = ".mod";
        public const string Map = ".map";
        public const string Index = ".ndx";
    }
}
