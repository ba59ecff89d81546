namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Controls
{
    /// <summary>The panel browser's Divide editor: the part picked in the station is separated into workpieces.</summary>
    public class DivideWorkpieceNewUI : SelectFromStation
    {
        public DivideWorkpieceNewUI() : base(false)
        {
        }
    }
}
