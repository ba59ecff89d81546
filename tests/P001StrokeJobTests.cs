using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using Xunit;
using static P001JobTests;

/// <summary>Manual paint strokes of the 001 add-in, started from the ribbon behind the licence check.</summary>
[Collection("Station")]
public class P001StrokeJobTests : System.IDisposable
{
    public void Dispose() => PaintAddin.CloseProcessPac();

    [Fact]
    public void AFirstManualStrokeOnANewProgramPointsItsTargetsIntoThePickedFace()
    {
        var station = Open();
        NewProgram("Door");
        Run(TabPaintingDef.Rbn_ProgrammingGroup_ID, TabPaintingDef.Rbn_Programming_ManualPaintStroke_ID, TabPaintingDef.Rbn_Path_ID);
        var editor = PpBrowser.createPaintStrokeEditor;
        Field<ComboBox>(editor, "cbWorkObject").SelectedItem = "wobj1";
        var start = Field<Button>(editor, "btnFinish");
        start.PerformClick();
        // Three picks on the box's top face.
        var top = ((Part)station.GraphicComponents["Box"]).Bodies[0].Faces[5];
        foreach (var point in new[] { new Vector3(1.1, 0.1, 0.3), new Vector3(1.4, 0.1, 0.3), new Vector3(1.4, 0.3, 0.3) })
            editor.GraphicPicker_GraphicPicker(null, new GraphicPickEventArgs(top, point));
        start.PerformClick();
        var main = station.ActiveTask.PathProcedures["mainDoor"];
        Assert.Equal(new[] { "PaintL", "SetBrush", "PaintL", "SetBrush", "PaintL" }, main.Instructions.Select(i => i.Name));
        Assert.Equal(3, Assert.Single(Nodes<NodeStroke>(PaintAddin.browserWindow.ActiveTabView.Nodes)).Nodes.OfType<NodePaintL>().Count());
        // Each target's tool z points into the face.
        Assert.All(station.ActiveTask.Targets.Select(t => t.Transform.GlobalMatrix.z), z => Assert.Equal(new[] { 0, 0, -1.0 }, new[] { z.x, z.y, z.z }.Select(v => System.Math.Round(v, 6))));
    }
}
