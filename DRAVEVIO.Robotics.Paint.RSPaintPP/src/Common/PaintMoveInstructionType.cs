namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    /// <summary>The paint move instruction that a process definition file describes.</summary>
    public enum PaintMoveInstructionType { PaintL, PaintLDO, PaintC }
}
