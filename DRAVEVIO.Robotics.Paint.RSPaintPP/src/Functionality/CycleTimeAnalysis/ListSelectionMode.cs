namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    /// <summary>Whether an action applies to the one report named or to all selected reports.</summary>
    public enum ListSelectionMode { Single, Multiple }
}
