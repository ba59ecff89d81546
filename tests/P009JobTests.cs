using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using Xunit;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;
using SplitLevel = DRAVEVIO.Robotics.RobotStudioPaint.Process.SplitLevel;

[Collection("Station")]
public class P009JobTests
{
    static readonly string ControllersRoot = Path.Combine(Path.GetTempPath(), "p009tests", Guid.NewGuid().ToString("N"));

    // A station with a PaintWare controller (task T_ROB1 and its spray output, from a system folder the controller stand-in reads) and the box part.
    internal static PaintController NewPaintStation(out Part box)
    {
        Environment.SetEnvironmentVariable("DRAVEVIO_CONTROLLERS", ControllersRoot);
        Options.SetDefaultValue("RobotStudio", "Directories.UserDocuments", Path.Combine(ControllersRoot, "docs"));
        var id = Guid.NewGuid();
        var system = Path.Combine(ControllersRoot, "PaintSystem_" + id.ToString("N").Substring(0, 8));
        Directory.CreateDirectory(system);
        File.WriteAllText(Path.Combine(system, "system.id"), "id=" + id.ToString("B") + "\nrobotware=6.8\noption=PaintWare\n");
        File.WriteAllText(Path.Combine(system, "EIO.cfg"), "EIO_SIGNAL:\n  -Name \"doT_ROB1_Spray\" -SignalType \"DO\"\n");
        var station = new Station { Name = "PaintStation" };
        Project.ActiveProject = station;
        var rsController = new RsIrc5Controller { Name = Path.GetFileName(system), SystemId = id.ToString("B").ToUpper(), SystemPath = system };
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

    // Runs the Painting tab's command handler as a click on the button does; gives what it threw.
    internal static Exception Run(string id)
    {
        var button = CommandBarControl.FromID(id) as CommandBarButton ?? new CommandBarButton(id);
        var handler = typeof(TabPaintingPP).GetMethod("cmd_ExecuteCommand", BindingFlags.NonPublic | BindingFlags.Instance);
        // A new shared progress dialog for each run: under Mono a form answers only on the thread that made it, and xunit
        // may run each test on another thread.
        typeof(ProgressDialog).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return Record.Exception(() => handler.Invoke(UIManager.Instance.TabPaintingPP ?? new TabPaintingPP(), new object[] { button, new ExecuteCommandEventArgs(id) }))?.InnerException;
    }

    [Fact]
    public void BrushEditorSavesTheEditedTable()
    {
        var controller = NewPaintStation(out _);
        var device = controller.IPS.ActiveBrushDevice;
        // A folder mirrored from the robot whose name is no number is listed too.
        Directory.CreateDirectory(Path.Combine(controller.IPS.Path, "A1Brush", "Mirror"));
        device.UpdateSubFolderList();
        Assert.Equal(new[] { "A1Brush", "Mirror" }, device.SubFolders);
        device.ActiveBrushTable = device.CreateBrushTable(2, 1);
        // The document service that the start makes after the first WPF browser.
        if (UIManager.Instance.DocumentService == null)
            typeof(UIManager).GetProperty("DocumentService").SetValue(UIManager.Instance, new DocumentWindowService());
        Assert.Null(Run("Rbn_BrushTable_Edit_ID"));
        var editor = (UCBrushEditor)UIManager.Instance.DocumentService.Documents.Single(d => d.Id == "Rbn_BrushTable_Edit_ID").Control;
        var grid = editor.Controls.OfType<DataGridView>().Single();
        grid[0, 1].Value = 42.5;
        editor.Controls.OfType<Button>().Single().PerformClick();
        var home = Path.Combine(controller.IPS.Path, "A1Brush", "table1.bt");
        Assert.Equal(42.5, new BrushTable(home).Brushes[1].Values[0]);
    }

    [Fact]
    public void JobQueueListsTheControllersJobs()
    {
        var controller = NewPaintStation(out _);
        controller.Irc5Controller.SystemState = SystemState.VirtualController;
        var queue = new DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6.JobQueue(controller);
        Assert.True(queue.Append(queue.CreateJobData(4, 2, 0, 5)) && queue.Append(queue.CreateJobData(9, 1, 0, 1)));
        // The case names the WPF job queue view, so it stops before its first step; that step reads the queue.
        Assert.IsType<FileNotFoundException>(Run("Rbn_JobQueue_ID"));
        PaintStation.Instance.InitializeJobQueue();
        // The view subscribes to each queue's QueueChanged (the queue registers with the controller in the background),
        // so that the queue reads the controller again after each change.
        var changed = new AutoResetEvent(false);
        controller.JobQueue.QueueChanged += (s, q) => changed.Set();
        Thread.Sleep(200);
        Assert.Equal(new[] { 4, 9 }, controller.JobQueue.Queue.Select(j => j.Program));
        Assert.True(controller.JobQueue.Delete(controller.JobQueue.Queue[0]) && changed.WaitOne(5000));
        // The editor's OK (WPF) hands the view a new job for the controller, which the view appends to its queue.
        Assert.True(controller.JobQueue.Append(controller.JobQueue.CreateJobData(7, 1, 0, 2)) && changed.WaitOne(5000));
        Assert.Equal(new[] { 9, 7 }, controller.JobQueue.Queue.Select(j => j.Program));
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
        workpiece.CreatePanel("Panel_1").PanelArea = 1.5;
        // The station is saved where the decimal separator is a comma and opened where it is a period.
        var culture = Thread.CurrentThread.CurrentCulture;
        try
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            PanelXmlHelper.AddPanelInfoAsAttributes();
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            var read = PanelXmlHelper.CreateWorkpieces(box, true);
            Assert.Equal(new[] { "Panel_1" }, read.PanelRefs.Select(p => p.Name));
            Assert.Equal(1.5, read.PanelRefs.Single().PanelArea);
        }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
    }

    [Fact]
    public void ShowHidePanelsHidesAPanelsParts()
    {
        NewPaintStation(out var box);
        box.Attributes.Add("PanelInfo", string.Empty);
        var workpiece = PanelXmlHelper.CreateWorkpieces(box, true);
        workpiece.CreatePanel("Panel_1").AddPartRef(box);
        WorkPieceManager.Instance.WorkPieceCollection = new PaintWorkpieces { Name = "PaintWorkpieces" };
        WorkPieceManager.Instance.WorkPieceCollection.AddWorkpieceRef(workpiece);
        var list = new UCShowHidePanels().Controls.OfType<CheckedListBox>().Single();
        Assert.True(list.GetItemChecked(0) && box.Visible);
        list.SetItemChecked(0, false);
        Assert.False(box.Visible);
    }

    [Fact]
    public void EscapeInCuttingPlanesClosesWithoutApplying()
    {
        var planes = new UCCuttingPlane(null);
        string pressed = null;
        planes.ApplyPressed += (s, e) => pressed = "apply";
        planes.ClosePressed += (s, e) => pressed = "close";
        typeof(UCCuttingPlane).GetMethod("CuttingPlane_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(planes, new object[] { planes, new KeyPressEventArgs((char)Keys.Escape) });
        Assert.Equal("close", pressed);
    }

    [Fact]
    public void CollisionSetupFoundByTheSetsIdIsKept()
    {
        NewPaintStation(out var box);
        var set = new CollisionSet { Name = "Set1" };
        Station.ActiveStation.CollisionSets.Add(set);
        // As read from a migrated station: the station set's id, but an object that is no longer in the station.
        var setup = new CollisionSetup("Set1") { CollisionUniqueId = set.UniqueId, CollSetObject = new CollisionSet() };
        var cell = new PaintCellSetup("PaintStation", Station.ActiveStation.UniqueId);
        cell.CollisionSetups.Add(setup);
        var workpiece = new WorkpieceSetup("Box") { UniqueId = box.UniqueId };
        workpiece.PaintCells.Add(cell);
        WorkPieceManager.Instance.WorkPieceSetups = new System.Collections.Generic.List<WorkpieceSetup> { workpiece };
        typeof(TabPaintingPP).GetMethod("UpdateCollisionSetAttribute", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new TabPaintingPP(), new object[] { set });
        Assert.Same(set, cell.CollisionSetups.Single().CollSetObject);
    }

    [Fact]
    public void SplitByFacesStopsAtTheLicenceCheck()
    {
        NewPaintStation(out var box);
        Selection.SelectedObjects.Clear();
        Selection.SelectedObjects.Add(box);
        // The part menu's "split by face" opens the progress dialog, whose split stops at 008's licence check; the error is logged.
        var log = new System.Collections.Generic.List<string>();
        System.EventHandler<LogMessage> onLog = (_, m) => log.Add(m.Text);
        Logger.MessageAdded += onLog;
        try { WorkPieceManager.Instance.SplitPart(SplitLevel.Face); }
        finally { Logger.MessageAdded -= onLog; }
        Assert.Contains(log, m => m.Contains(License.message));
        // The step behind the check splits the box into its six faces, which the dialog puts where the box is.
        FrmSplitPartProgress.AddPieces(PartSeparation.SeparatePart(new[] { box }, SplitLevel.Face, CancellationToken.None, out _));
        var pieces = Station.ActiveStation.GraphicComponents.OfType<GraphicComponentGroup>().Single(g => g.Name == "Box");
        Assert.Equal(6, pieces.GraphicComponents.Count);
        Assert.False(box.Visible);
    }

    [Fact]
    public void AutoPathStopsAtTheLicenceCheckWithThePanelSelected()
    {
        var controller = NewPaintStation(out var box);
        PaintStation.Instance.LoadPaintTemplates();
        box.Attributes.Add("PanelInfo", string.Empty);
        var panel = PanelXmlHelper.CreateWorkpieces(box, true).CreatePanel("Panel_1");
        panel.AddPartRef(box);
        if (GraphicControl.ActiveGraphicControl == null) new GraphicControl();
        var vm = new UCAutoPathViewModel(panel, System.Windows.Threading.Dispatcher.CurrentDispatcher);
        Assert.Same(controller, vm.SelectdRobot.Controller);
        // Under Mono's WindowsBase GeneratePathAndCurve stops at Dispatcher.Invoke; its steps: the panel's parts are
        // selected, then 008's curve generation refuses.
        typeof(UCAutoPathViewModel).GetMethod("SelectPanel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, new object[] { panel });
        var parts = CommonFunctions.RetrievePartListFromSelection();
        Assert.Same(box, parts.Single());
        Assert.Throws<PaintingPowerPacLicenseException>(() => PathProcess.GenerateCurve(parts, 0, PaintStation.Instance.PpPreferences.Templates.PaintTemplatesList[0].ToProcessTemplate(), false));
    }

    [Fact]
    public void BatchIsAddedAndEdited()
    {
        NewPaintStation(out _);
        PaintStation.Instance.BatchInfo = null;
        // The batch is added; the batch browser, made after the start's first WPF browser, is not there.
        Run("RBN_NEWBATCH_ID");
        var batch = PaintStation.Instance.BatchInfo.Batches.Single();
        bool nodeUpdated = false;
        var config = new UCConfigureBatch(batch, () => nodeUpdated = true) { BatchName = "Doors" };
        config.Apply();
        Assert.True(nodeUpdated);
        Assert.Equal("Doors", PaintStation.Instance.BatchInfo.Batches.Single().Name);
        // An empty name is not applied.
        config.BatchName = " ";
        config.Apply();
        Assert.Equal("Doors", batch.Name);
    }

    [Fact]
    public void PaintingTabEnableChecksAndWinFormsCommandsRunWithoutWpf()
    {
        P001StartTests.NewStation();
        Options.LoadDefaults(Path.Combine(Repo.Root, "stubs", "Host", "Options.xml"));
        HostExample.BuiltInCommands.Register();
        try
        {
            Record.Exception(() => new MainClass().OnActivate());
            var buttons = UIEnvironment.RibbonTabs["PaintingTab"].Groups.SelectMany(g => g.Controls).OfType<CommandBarButton>().ToList();
            Assert.All(buttons, b => Assert.Null(Record.Exception(() => b.IsEnabled)));
            Assert.True(CommandBarButton.FromID("Rbn_HelpGroup_About_ID").IsEnabled);
            // Panel tools are premium features, off while the host's licence check refuses.
            Assert.False(CommandBarButton.FromID("Rbn_ShapePanel_Freehand_ID").IsEnabled);
            // The right tool window that the start makes after the browsers; then WinForms views open from a click.
            typeof(UIManager).GetMethod("InitRightTW", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(UIManager.Instance, null);
            Assert.True(CommandBarButton.FromID("MENU_CHECKTRIGERRORS").IsEnabled);
            Assert.Null(Run("MENU_CHECKTRIGERRORS"));
            Assert.IsType<UCTrigErrors>(UIManager.Instance.RightTW.Control);
            Assert.Null(Run("Rbn_Show_Hide_Panels_ID"));
            Assert.IsType<UCShowHidePanels>(UIManager.Instance.RightTW.Control);
            // About shows the add-in's version in its modal box; the box is read and closed as a user does.
            string about = null;
            P001JobTests.WhenShown<FrmAboutPP>(box =>
            {
                about = string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text));
                box.DialogResult = DialogResult.OK;
            });
            Assert.Null(Run("Rbn_HelpGroup_About_ID"));
            Assert.Contains(typeof(MainClass).Assembly.GetName().Version.ToString(), about);
        }
        finally
        {
            Record.Exception(() => UIManager.Instance.TabPaintingPP.UninitTab());
        }
    }
}
