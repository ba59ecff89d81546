using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;
using static P001JobTests;

/// <summary>Controller jobs of the 001 add-in (job queue, teach position, cycle time, conveyor, synchronization), behind the licence check.</summary>
[Collection("Station")]
public class P001ControllerJobTests : System.IDisposable
{
    public void Dispose() => PaintAddin.CloseProcessPac();

    // Fills in and accepts the next Append dialog, which the handler shows modally.
    static void AnswerAppend(string program, string quantity) => WhenShown<Append>(dialog =>
    {
        Field<TextBox>(dialog, "_program").Text = program;
        Field<TextBox>(dialog, "_quantity").Text = quantity;
        ((Button)dialog.AcceptButton).PerformClick();
    });

    [Fact]
    public void AppendingAJobPutsItInTheControllersQueue()
    {
        var station = OpenPaintSystem();
        var map = Path.Combine(PaintAddin.myVc.RsVirtControllers.List[0].BaseDirectory, "HOME", "alias");
        Directory.CreateDirectory(map);
        File.WriteAllText(Path.Combine(map, "program.map"), "3,Base\n");
        Run(TabPaintingDef.Rbn_ProductionGroup_ID, TabPaintingDef.Rbn_Production_JobQueue_ID);
        // The host holds the properties window in its main window (the dialog is placed from that window).
        var host = new Form();
        host.Controls.Add(PaintAddin.PropertiesToolWindow.Control);
        host.Show();
        AnswerAppend("Base", "5");
        Invoke(PpBrowser.jobQueue, "CurrentControllerToolStripMenuItem_Click", null, null);
        // The controller's queue, and the editor's grid that JobQueueUpdate refreshes from it through its JobQueueHandler.
        var grid = Field<DataGridView>(PpBrowser.jobQueue, "dgvAppendedJobs");
        for (var wait = System.Diagnostics.Stopwatch.StartNew(); grid.Rows.Count < 3 && wait.ElapsedMilliseconds < 5000;) Application.DoEvents();
        Assert.StartsWith("[[1,1,1,0,1,1,5],[2,2,1,0,1,1,3],[3,3,0,0,1,1,5]", JobQueueData("JobQueue"));
        Assert.Equal(new object[] { "3", "Base", "No MC", "0", "5" }, grid.Rows[2].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        host.Dispose();
    }

    [Fact]
    public void TheJobQueueOpensWithNoPaintSystemToList()
    {
        Open();
        PpBrowser.jobQueue = null;
        Run(TabPaintingDef.Rbn_ProductionGroup_ID, TabPaintingDef.Rbn_Production_JobQueue_ID);
        Assert.Empty(Field<ComboBox>(PpBrowser.jobQueue, "cmbSystem").Items);
    }

    [Fact]
    public void TeachPositionTakesTheJoggedToolPoseAsTheHomePosition()
    {
        var station = OpenPaintSystem();
        var task = station.ActiveTask;
        // The controller's taught positions, which the editor shows and the teach commands replace.
        var file = Path.Combine(station.Irc5Controllers[0].SystemPath, "RAPID", "T_ROB1", "sysdata.sys");
        File.WriteAllText(file, "MODULE sysdata(SYSMODULE)\n" + string.Concat(new[] { "pHomePos", "pMtrlChPos", "pReadyPos", "pUserPos" }.Select(p => "  PERS robtarget " + p + " := [[0,0,1000],[1,0,0,0],[0,0,0,0],[9E9,9E9,9E9,9E9,9E9,9E9]];\n")) + "ENDMODULE\n");
        var rapid = PaintAddin.myVc.RsVirtControllers.List[0].VirtController.Rapid.GetTask("T_ROB1");
        rapid.LoadModuleFromFile(file, DRAVEVIO.Robotics.Controllers.RapidDomain.RapidLoadMode.Replace);
        // The robot's tool0, where the jog below leaves it.
        ((RsToolData)task.DataDeclarations["tool0"]).Frame.Matrix = new Matrix4(new Vector3(0.8, 0.1, 1.2));
        Run(TabPaintingDef.Rbn_SystemGroup_ID, TabPaintingDef.Rbn_System_PosTeach_ID);
        task.Mechanism.SetJointValues(task.Mechanism.GetJointValues(), false);
        Field<Button>(PpBrowser.pos, "btnUpdate").PerformClick();
        var home = (RsRobTarget)task.DataDeclarations["pHomePos"];
        Assert.Equal(new Vector3(0.8, 0.1, 1.2), home.Frame.Translation);
        Assert.Contains(task.Targets, t => t.RobTarget == home);
        // The robot jumped there, and the controller taught Home where its robot is.
        var taught = (DRAVEVIO.Robotics.Controllers.RapidDomain.RobTarget)rapid.GetModule("sysdata").GetRapidData("pHomePos").Value;
        Assert.Equal(new[] { 800.0, 100, 1200 }, new[] { taught.Trans.X, taught.Trans.Y, taught.Trans.Z }.Select(v => System.Math.Round(v, 6)));
        // Opened later in another station, the editor makes that station's positions too.
        PaintAddin.CloseProcessPac();
        var other = OpenPaintSystem().ActiveTask;
        Run(TabPaintingDef.Rbn_SystemGroup_ID, TabPaintingDef.Rbn_System_PosTeach_ID);
        Assert.Contains(other.Targets, t => t.Name == "pHomePos");
    }

    [Fact]
    public void ACompletedJobGivesACycleTimeReportFromTheControllersData()
    {
        var station = OpenPaintSystem();
        var controller = station.Irc5Controllers[0];
        var vc = LoadCycleInfo(controller, "[[\"\",\"\",\"\",0],[\"\",\"\",\"\",0]]");
        // A report is made at the pause while the job queue is open.
        Run(TabPaintingDef.Rbn_ProductionGroup_ID, TabPaintingDef.Rbn_Production_JobQueue_ID);
        // A second controller in the station whose system is not started.
        station.Irc5Controllers.Add(new RsIrc5Controller { Name = "Stopped", SystemState = SystemState.Stopped });
        Simulator.Start();
        // The controller ends a job: JobComplete, then the cycle's report.
        vc.IOSystem.GetSignal("JobComplete").Value = 1;
        vc.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport").StringValue = "[[\"Door\",\"Prog 1\",\"0000-00-00 10:00:00\",42.5],[\"Hood\",\"Prog 2\",\"0000-00-00 10:01:00\",17]]";
        for (var wait = System.Diagnostics.Stopwatch.StartNew(); wait.ElapsedMilliseconds < 1000;) Application.DoEvents();
        Simulator.Pause();
        Simulator.Stop();
        var report = Assert.Single(PaintAddin._cycleTimeReportCollection).Reports.Single().LastReport.Single();
        Assert.Equal(new[] { 42.5, 17 }, report.RecordCollection.Select(r => r.Duration));
        // The report's chart (Reports > Cycle Time, CTVisualization) is not built here: Mono's Chart throws NotImplementedException
        // from BeginInit and from adding a chart area or series.
    }

    [Fact]
    public void ACycleReportReadAgainWithoutNewDataIsKeptOnce()
    {
        var vc = LoadCycleInfo(OpenPaintSystem().Irc5Controllers[0], "[[\"Door\",\"Prog 1\",\"10:00:00\",42.5],[\"Hood\",\"Prog 2\",\"10:01:00\",17]]");
        new RapidReportReader(vc);
        RapidReportReader.UpdateCycleTimeReport(vc);
        RapidReportReader.UpdateCycleTimeReport(vc);
        Assert.Single(RapidReportReader.CycleReport.GetReportsCollection(vc.SystemName).LastReport);
    }

    // The paint system's cycle information module, with two entries and the given last cycle's report.
    static DRAVEVIO.Robotics.Controllers.Controller LoadCycleInfo(RsIrc5Controller controller, string last)
    {
        var vc = PaintAddin.myVc.RsVirtControllers.List[0].VirtController;
        var file = Path.Combine(controller.SystemPath, "RAPID", "T_ROB1", "cycinfo.sys");
        File.WriteAllText(file, "MODULE cycinfo(SYSMODULE)\n  RECORD cycrec\n    string tag;\n    string info;\n    string start;\n    num duration;\n  ENDRECORD\n"
            + "  CONST num MAX_CR_ENTRIES := 2;\n  PERS cycrec CurrCycReport{2} := [[\"\",\"\",\"\",0],[\"\",\"\",\"\",0]];\n  PERS cycrec LastCycReport{2} := " + last + ";\nENDMODULE\n");
        vc.Rapid.GetTask("T_ROB1").LoadModuleFromFile(file, DRAVEVIO.Robotics.Controllers.RapidDomain.RapidLoadMode.Replace);
        return vc;
    }

    // The example station's controller as a paint system with conveyor tracking (option 606-1), reopened with program "Door":
    // SetBrush 1, PaintL, SetBrush 0.
    static Station OpenConveyorSystem()
    {
        var station = P001StartTests.NewStation();
        var controller = station.Irc5Controllers[0];
        var id = System.Guid.NewGuid();
        controller.Name = "PaintSystem_" + id.ToString("N").Substring(0, 8);
        controller.SystemId = id.ToString();
        controller.SystemPath = Path.Combine(System.Environment.GetEnvironmentVariable("DRAVEVIO_CONTROLLERS") ?? Path.Combine(Path.GetTempPath(), "DRAVEVIO.Controllers"), controller.Name);
        Directory.CreateDirectory(Path.Combine(controller.SystemPath, "RAPID", "T_ROB1"));
        File.WriteAllText(Path.Combine(controller.SystemPath, "system.id"), "id=" + id.ToString("B") + "\nrobotware=5.16\noption=PaintWare\noption=606-1 Conveyor Tracking\n");
        File.WriteAllText(Path.Combine(controller.SystemPath, "RAPID", "T_ROB1", "user.sys"), "MODULE user(SYSMODULE)\nENDMODULE\n");
        var task = Open(station).ActiveTask;
        NewProgram("Door");
        var main = task.PathProcedures["mainDoor"];
        task.DataDeclarations.Add(new RsRobTarget { Name = "Paint_10", ModuleName = "Door" });
        task.Targets.Add(new RsTarget(task.ActiveWorkObject, (RsRobTarget)task.DataDeclarations["Paint_10"]));
        foreach (var brush in new[] { "1", null, "0" })
        {
            var setBrush = new RsActionInstruction(task, "SetBrush", "Default");
            if (brush != null) setBrush.InstructionArguments[0].Value = brush;
            main.Instructions.Add(brush != null ? setBrush : (RsInstruction)new RsMoveInstruction(task, "ProcessDefinitions_Paint_0", "Paint", MotionType.Linear, "wobj1", "Paint_10", "tool1"));
        }
        PaintAddin.CloseProcessPac();
        return Open(station);
    }

    [Fact]
    public void ConveyorSupportInstructionsWaitForTheConveyorWorkObject()
    {
        var task = OpenConveyorSystem().ActiveTask;
        // The browser made one conveyor work object (not one per opening); the program is made on it.
        task.ActiveWorkObject = task.DataDeclarations.OfType<RsWorkObject>().Single(w => w.UserFrameMechanicalUnit == "CNV1");
        var tree = PaintAddin.browserWindow.ActiveTabView;
        tree.SelectedNode = Node<NodeStroke>(tree.Nodes);
        Run(TabPaintingDef.Rbn_InstructionGroup_ID, TabPaintingDef.Rbn_Instruction_SupportInst_Above_ID, TabPaintingDef.Rbn_Path_ID);
        // The support node's Insert menu, "WaitWobj".
        tree.SelectedNode = Node<NodeSupportInstructions>(tree.Nodes);
        var menu = new ToolStripMenuItem();
        ((PaintInstructionNode)tree.SelectedNode).AddDropDownItemsInsertInstructions(menu);
        menu.DropDownItems["WaitWobj"].PerformClick();
        var wait = task.PathProcedures["mainDoor"].Instructions[0];
        Assert.Equal("WaitWObj", wait.Name);
        Assert.Equal(task.ActiveWorkObject.Name, wait.InstructionArguments["WObj"].Value);
    }

    [Fact]
    public void SyncSwitchOffsetIsWrittenToTheConveyorConnection()
    {
        var station = Open();
        var conveyor = new Conveyor { Name = "Conveyor" };
        var connection = new ConveyorConnection { Irc5Controller = station.Irc5Controllers[0], SynchronizationSwitchOffset = 0.1 };
        conveyor.Layout.ConveyorConnections.Add(connection);
        station.GraphicComponents.Add(conveyor);
        Run(TabPaintingDef.Rbn_ModifyTargetsGroup_ID, TabPaintingDef.ModifySyncSwitchOffset, TabPaintingDef.Rbn_Path_ID);
        Assert.Equal(100, Field<NumericUpDown>(PpBrowser.syncOffset, "numOffset").Value);
        Field<NumericUpDown>(PpBrowser.syncOffset, "numOffset").Value = 250; // mm
        Field<Button>(PpBrowser.syncOffset, "btnOK").PerformClick();
        Assert.Equal(0.25, connection.SynchronizationSwitchOffset.Value, 6);
    }
}
