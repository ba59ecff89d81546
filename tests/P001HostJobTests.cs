using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using Xunit;
using static P001JobTests;

/// <summary>Jobs of the 001 add-in that reach the host's own commands, started from their ribbon command behind the licence check.</summary>
[Collection("Station")]
public class P001HostJobTests : System.IDisposable
{
    public void Dispose() => PaintAddin.CloseProcessPac();

    [Fact]
    public void PaintDepositionOpensWithItsStepsOffWhileTheStationHasNoProfile()
    {
        Open();
        PaintAddin.ptsHandler = null; // an editor of this station
        // The editor takes its jump buttons' images from the host's JumpHome and JumpToTarget, then sets its controls.
        Run(TabPaintingDef.Rbn_ProductionGroup_ID, TabPaintingDef.Rbn_Production_PaintDeposition_ID);
        Assert.False(Field<TabControl>(PaintAddin.ptsHandler, "tabSteps").Enabled);
        Assert.False(Field<Button>(PaintAddin.ptsHandler, "btnDeleteProfile").Enabled);
        Assert.False(Field<Button>(PaintAddin.ptsHandler, "btnCopyProfile").Enabled);
    }
}
