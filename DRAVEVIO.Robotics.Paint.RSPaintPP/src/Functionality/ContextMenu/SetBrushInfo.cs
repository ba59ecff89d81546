using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu
{
    /// <summary>Where a SetBrush event was before a pose change, and the axis it is placed along.</summary>
    internal class SetBrushInfo
    {
        public Matrix4 eventPosition;
        public string majorAxix;

        public SetBrushInfo(Matrix4 eventPosition, string majorAxis)
        {
            this.eventPosition = eventPosition;
            majorAxix = majorAxis;
        }
    }
}
