using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RSPaintPP.Synchronization;
using Xunit;
using static P001JobTests;

/// <summary>Station/VC synchronization and freehand cutting planes of the 001 add-in, behind the licence check.</summary>
[Collection("Station")]
public class P001SyncJobTests : System.IDisposable
{
    readonly int logged = Logger.Messages.Count;
    public void Dispose() => PaintAddin.CloseProcessPac();

    static Task ControllerTask() => PaintAddin.myVc.RsVirtControllers.List[0].VirtController.Rapid.GetTask("T_ROB1");

    [Fact]
    public void SyncToVCWritesTheProcedureAndItsTargetIntoTheControllersModule()
    {
        var task = OpenPaintSystem().ActiveTask;
        NewProgram("Door");
        var target = new RsRobTarget { Name = "Paint_10", ModuleName = "Door" };
        target.Frame.Matrix = new Matrix4(new Vector3(0.1, 0, 0.3));
        task.DataDeclarations.Add(target);
        task.PathProcedures["mainDoor"].Instructions.Add(new RsMoveInstruction(task, "ProcessDefinitions_Paint_0", "Paint", MotionType.Linear, "wobj1", "Paint_10", "tool1"));
        // OK with every procedure and data of the task ticked.
        WhenShown<SynchronizationVCDialog>(dialog => dialog.Controls.OfType<Button>().Single().PerformClick());
        Helper.SyncToVC();
        var folder = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
        ControllerTask().GetModule("Door").SaveToFile(folder);
        var text = File.ReadAllText(Path.Combine(folder, "Door.mod"));
        Assert.Contains("PROC mainDoor()", text);
        Assert.Contains("PaintL Paint_10,", text);
        Assert.Equal("[[100,0,300],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]]", ControllerTask().GetModule("Door").GetRapidData("Paint_10").StringValue);
        Assert.Null(ControllerTask().GetModule("BASE"));
    }

    [Fact]
    public void SyncToStationReadsAControllerRoutineWithItsTargetIntoTheTask()
    {
        var station = OpenPaintSystem();
        var file = Path.Combine(Path.GetTempPath(), "Hood" + System.Guid.NewGuid().ToString("N").Substring(0, 6) + ".mod");
        File.WriteAllText(file, "MODULE Hood\n  PERS robtarget p10:=[[500,0,300],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];\n"
            + "  PROC mainHood()\n    MoveL p10,v1000,z50,tool1\\WObj:=wobj1;\n    Hood_2;\n  ENDPROC\n  PROC Hood_2()\n  ENDPROC\nENDMODULE\n");
        ControllerTask().LoadModuleFromFile(file, RapidLoadMode.Replace);
        string[] offered = null;
        WhenShown<SynchronizationStationDialog>(dialog =>
        {
            var tree = Field<DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization.TreeListView>(dialog, "treeListView");
            var nodes = new System.Collections.Generic.List<System.Windows.Forms.TreeListView.Tree.Node>();
            tree.GetChildNodes(nodes, tree.SelectedNode);
            offered = nodes.Where(n => n.Module == "Hood").Select(n => n.Text).ToArray();
            nodes.Single(n => n.Text == "mainHood").CheckState = CheckState.Checked;
            Field<Button>(dialog, "btnOK").PerformClick();
        });
        Helper.SyncToStation();
        // Hood_2 is called by mainHood: a routine in use is not offered.
        Assert.Equal(new[] { "mainHood" }, offered);
        var move = Assert.IsType<RsMoveInstruction>(station.ActiveTask.PathProcedures["mainHood"].Instructions[0]);
        Assert.Equal("MoveL p10 v1000 z50 tool1 wobj1", move.Name + " " + string.Join(" ", move.InstructionArguments.Select(a => a.Value)));
        Assert.Equal(new Vector3(0.5, 0, 0.3), move.GetToTarget().Transform.Matrix.Translation);
        Assert.Same(station.ActiveTask.DataDeclarations["wobj1"], move.GetToTarget().WorkObject);
    }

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
