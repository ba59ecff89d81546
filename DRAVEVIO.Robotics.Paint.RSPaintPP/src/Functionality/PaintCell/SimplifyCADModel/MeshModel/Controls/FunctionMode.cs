namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Controls
{
    /// <summary>Whether a picking editor takes bodies out of a part or separates a part.</summary>
    public enum FunctionMode { ExtractPart, SeparatePart }
}
