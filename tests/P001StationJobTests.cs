using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using Xunit;
using static P001JobTests;

/// <summary>Jobs of the 001 add-in on the host example's station that read what the host shows of its instructions.</summary>
[Collection("Station")]
public class P001StationJobTests : System.IDisposable
{
    public void Dispose() => PaintAddin.CloseProcessPac();

    [Theory]
    [InlineData("2@150", "160.00")]
    [InlineData("2", "")]
    public void ModifyPaintStrokeShiftMovesItsEventsAndKeepsTheStrokesTool(string firstEvent, string firstEventShifted)
    {
        // The last stroke: SetBrush 2 \X:=150 (or with no offset), PaintL, SetBrush 0 \X:=250, PaintL (tool1).
        var task = OpenPaintProgram(null, "1@50", null, firstEvent, null, "0@250", null).ActiveTask;
        var main = task.PathProcedures["mainDoor"];
        var stroke = Nodes<NodeStroke>(PaintAddin.browserWindow.ActiveTabView.Nodes).Last();
        PpBrowser.tnSelectedNode = stroke;
        Helper.ModifyPaintStroke(stroke);
        var editor = (Control)PaintAddin.PropertiesToolWindow.SettingEditor;
        var attributes = Field<object>(editor, "_mpsaObj");
        attributes.GetType().GetProperty("X").SetValue(attributes, 10m);
        Field<Button>(editor, "btnApply").PerformClick();
        // Each event with an offset moves 10 mm along its major axis; the PaintL keep the tool the editor read from the stroke.
        Assert.Equal(new[] { firstEventShifted, "260.00" }, new[] { 3, 5 }.Select(i => main.Instructions[i].InstructionArguments[1].Value));
        Assert.All(new[] { 4, 6 }, i => Assert.Equal("tool1", ((DRAVEVIO.Robotics.RobotStudio.Stations.RsMoveInstruction)main.Instructions[i]).GetToolArgument().Value));
        // Both of the stroke's targets move 10 mm, though the stroke starts with its SetBrush.
        Assert.All(new[] { ("Paint_40", 0.41), ("Paint_60", 0.61) }, t => Assert.Equal(t.Item2, task.Targets.Single(r => r.Name == t.Item1).Transform.GlobalMatrix.Translation.x, 6));
    }

    [Fact]
    public void ComponentNameIsKeptWhenNoStationIsOpen()
    {
        DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject = null;
        var name = System.Threading.Tasks.Task.Run(() => Helper.CreateValidName_GraphicComponent("Gun"));
        Assert.True(name.Wait(5000));
        Assert.Equal("Gun", name.Result);
    }
}
