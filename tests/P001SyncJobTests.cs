using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using Xunit;
using static P001JobTests;

/// <summary>Station/VC synchronization and freehand cutting planes of the 001 add-in, behind the licence check.</summary>
[Collection("Station")]
public class P001SyncJobTests : System.IDisposable
{
    readonly int logged = Logger.Messages.Count;
    public void Dispose() => PaintAddin.CloseProcessPac();

    [Fact]
    public void FreehandTakesThePicksOnThePanelAndStopsAtTheLicenceCheck()
    {
        var station = Open();
        P001PanelJobTests.BoxPanel(station);
        Run(TabPaintingDef.Rbn_ShapePanelGroup_ID, TabPaintingDef.Rbn_ShapePanel_Freehand_ID, TabPaintingDef.Rbn_Panel_ID);
        var editor = (Freehand)PanelBrowser.FunctionToolEditor;
        var top = P001PanelJobTests.BoxPart(station).Bodies[0].Faces[5];
        // The view's picks of two points on the panel's top face, as the host hands them to GraphicPick.
        foreach (var point in new[] { new Vector3(1.1, 0.1, 0.3), new Vector3(1.4, 0.1, 0.3) })
            typeof(Freehand).GetMethod("GraphicPicker_GraphicPick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, new GraphicPickEventArgs(top, point) });
        Assert.Equal(2, editor.Points.Count);
        Field<Button>(editor, "_btnPreview").PerformClick();
        Assert.Contains(Logger.Messages.Skip(logged), m => m.Text.StartsWith(Assert.Throws<PaintingPowerPacLicenseException>(() => PathProcess.TargetsScope).Message));
    }
}
