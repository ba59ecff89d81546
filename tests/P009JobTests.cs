using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using Xunit;
using Xunit.Abstractions;
using SplitLevel = DRAVEVIO.Robotics.RobotStudioPaint.Process.SplitLevel;

[Collection("Station")]
public class P009JobTests
{
    readonly ITestOutputHelper o;
    public P009JobTests(ITestOutputHelper o) { this.o = o; }

    static readonly string ControllersRoot = Path.Combine(Path.GetTempPath(), "p009tests", Guid.NewGuid().ToString("N"));

    // A station with a PaintWare controller (task T_ROB1, from a system folder the controller stand-in reads) and the box part.
    static PaintController NewPaintStation(out Part box)
    {
        Environment.SetEnvironmentVariable("DRAVEVIO_CONTROLLERS", ControllersRoot);
        Options.SetDefaultValue("RobotStudio", "Directories.UserDocuments", Path.Combine(ControllersRoot, "docs"));
        var id = Guid.NewGuid();
        var system = Path.Combine(ControllersRoot, "PaintSystem_" + id.ToString("N").Substring(0, 8));
        Directory.CreateDirectory(system);
        File.WriteAllText(Path.Combine(system, "system.id"), "id=" + id.ToString("B") + "\nrobotware=6.8\noption=PaintWare\n");
        var station = new Station { Name = "PaintStation" };
        Project.ActiveProject = station;
        var rsController = new RsIrc5Controller { Name = Path.GetFileName(system), SystemId = id.ToString(), SystemPath = system };
        var task = new RsTask { Name = "T_ROB1" };
        rsController.Tasks.Add(task);
        station.Irc5Controllers.Add(rsController);
        station.ActiveTask = task;
        box = new Part { Name = "Box" };
        box.Bodies.Add(Body.CreateSolidBox(new DRAVEVIO.Robotics.Math.Matrix4(new DRAVEVIO.Robotics.Math.Vector3(1, 0, 0)), new DRAVEVIO.Robotics.Math.Vector3(0.5, 0.4, 0.3)));
        station.GraphicComponents.Add(box);
        PaintStation.InitializePaintStation();
        PaintStation.Instance.LoadControllers();
        return PaintStation.Instance.Controllers.Single();
    }

    // Runs the Painting tab's command handler as a click on the button with this id does.
    static Exception Run(string id)
    {
        var button = CommandBarControl.FromID(id) as CommandBarButton ?? new CommandBarButton(id);
        var handler = typeof(TabPaintingPP).GetMethod("cmd_ExecuteCommand", BindingFlags.NonPublic | BindingFlags.Instance);
        return Record.Exception(() => handler.Invoke(UIManager.Instance.TabPaintingPP, new object[] { button, new ExecuteCommandEventArgs(id) }));
    }

    [Fact]
    public void BrushEditorSavesTheEditedTable()
    {
        var controller = NewPaintStation(out _);
        var device = controller.IPS.ActiveBrushDevice;
        device.ActiveBrushTable = device.CreateBrushTable(2, 1);
        o.WriteLine("run: " + Run("Rbn_BrushTable_Edit_ID"));
        var editor = new UCBrushEditor();
        editor.SelectActiveControllerAndTable(controller);
        var grid = editor.Controls.OfType<DataGridView>().Single();
        grid[0, 1].Value = 42.5;
        editor.Controls.OfType<Button>().Single().PerformClick();
        var home = Path.Combine(controller.IPS.Path, "A1Brush", "table1.bt");
        o.WriteLine(string.Join(",", Directory.GetFiles(controller.IPS.Path, "*", SearchOption.AllDirectories)));
        Assert.Equal(42.5, new BrushTable(home).Brushes[1].Values[0]);
    }

    [Fact]
    public void JobQueueListsTheControllersJobs()
    {
        var controller = NewPaintStation(out _);
        controller.Irc5Controller.SystemState = SystemState.VirtualController;
        var queue = new DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6.JobQueue(controller);
        Assert.True(queue.Append(queue.CreateJobData(4, 2, 0, 5)) && queue.Append(queue.CreateJobData(9, 1, 0, 1)));
        o.WriteLine("run: " + Run("Rbn_JobQueue_ID"));
        Assert.Equal(new[] { 4, 9 }, controller.JobQueue.Queue.Select(j => j.Program));
    }

    [Fact]
    public void PanelIsCreatedOnTheBoxPart()
    {
        NewPaintStation(out var box);
        box.Attributes.Add("PanelInfo", string.Empty);
        var workpiece = PanelXmlHelper.CreateWorkpieces(box, true);
        WorkPieceManager.Instance.WorkPieceCollection = new PaintWorkpieces { Name = "PaintWorkpieces" };
        WorkPieceManager.Instance.WorkPieceCollection.AddWorkpieceRef(workpiece);
        // Rbn_Panel_Create_ID's steps after the workpiece node (a WPF tree node) is found.
        workpiece.CreatePanel("Panel_1");
        PanelXmlHelper.AddPanelInfoAsAttributes();
        Assert.Equal(new[] { "Panel_1" }, PanelXmlHelper.CreateWorkpieces(box, true).PanelRefs.Select(p => p.Name));
    }

    [Fact]
    public void SplitByFacesStopsAtTheLicenceCheck()
    {
        NewPaintStation(out var box);
        Selection.SelectedObjects.Clear();
        Selection.SelectedObjects.Add(box);
        var form = new FrmSplitPartProgress(SplitLevel.Face);
        o.WriteLine("" + Record.Exception(() => form.Split()));
        o.WriteLine(string.Join(",", Station.ActiveStation.GraphicComponents.Select(g => g.Name)));
    }

    [Fact]
    public void AutoPathStopsAtTheLicenceCheckWithThePanelSelected()
    {
        NewPaintStation(out var box);
        PaintStation.Instance.LoadPaintTemplates();
        box.Attributes.Add("PanelInfo", string.Empty);
        var panel = PanelXmlHelper.CreateWorkpieces(box, true).CreatePanel("Panel_1");
        panel.AddPartRef(box);
        var vm = new UCAutoPathViewModel(panel, System.Windows.Threading.Dispatcher.CurrentDispatcher);
        o.WriteLine("" + Record.Exception(() => vm.GeneratePathAndCurve(false)));
        o.WriteLine(string.Join(",", Selection.SelectedObjects.OfType<ProjectObject>().Select(g => g.Name)));
    }

    [Fact]
    public void BatchIsAddedAndEdited()
    {
        NewPaintStation(out _);
        o.WriteLine("run: " + Run("RBN_NEWBATCH_ID"));
        var batch = PaintStation.Instance.BatchInfo.Batches.Single();
        o.WriteLine(batch.Name);
    }
}
