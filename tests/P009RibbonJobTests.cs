using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation;
using Xunit;

/// <summary>Jobs of the controls that the Painting tab's builder adds besides its buttons.</summary>
[Collection("Station")]
public class P009RibbonJobTests : System.IDisposable
{
    [Fact]
    public void ToolAtTargetPopupShowsThePickedToolAtTheSelectedTarget()
    {
        NewPaintStationWithRibbon();
        // A robot on a track of the active task, holding its gun.
        var track = new Mechanism { Name = "Track", Task = Station.ActiveStation.ActiveTask };
        var carriage = new Part { Name = "Carriage" };
        track.GraphicComponents.Add(carriage);
        var robot = new Mechanism { Name = "Robot", MechanismType = MechanismType.Robot };
        var gun = new Part { Name = "Gun" };
        robot.GraphicComponents.Add(gun);
        robot.ToolData.Add(new ToolDataInfo { Name = "tGun", ToolComponent = gun, ToolFrame = new Matrix4(new Vector3(0, 0, 0.2)) });
        Station.ActiveStation.Attachments.Add(new Attachment { AttachmentParent = carriage, AttachmentChild = robot });
        var target = new RsTarget(new RsWorkObject { Name = "wobj1" }, new RsRobTarget { Name = "p1" });
        Selection.SelectedObjects.Clear();
        Selection.SelectedObjects.Add(target);
        var popup = CommandBarPopup.FromID(TabPaintingDef.Rbn_View_Tool_At_Target_ID);
        popup.Show(0, 0);
        var pick = (CommandBarButton)popup.Controls.Single();
        Assert.Equal("ROBOT (TGUN)", pick.Caption);
        // The click picks the tool; the tab's ExecutedCommand handler after it names the WPF path browser (README: under Mono).
        Record.Exception(() => pick.Execute());
        var drawn = Station.ActiveStation.TemporaryGraphics.Single(g => g.Kind == "Part");
        Assert.Same(target, drawn.AttachedTo);
        Assert.Equal(-0.2, drawn.Matrix.Translation.z, 9);
        Assert.True(pick.DefaultChecked);
        Record.Exception(() => pick.Execute());
    }

    [Fact]
    public void FullSimulationQueuesTheProgramChosenInItsComboBox()
    {
        var controller = NewPaintStationWithRibbon();
        controller.Irc5Controller.SystemState = SystemState.Started;
        File.WriteAllText(controller.PaintMappings.ProgramMapPath, "1,Purge\n12,Doors\n");
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(controller.PaintMappings.ProgramMapPath), "material.map"), "3,1\n");
        // Play and Stop lock and free the program list.
        var programs = CommandBarComboBox.FromID(TabPaintingDef.RBN_PROGRAM_COMBO_BOX_ID);
        Simulator.Start();
        Assert.False(programs.Enabled);
        Simulator.Stop();
        Assert.True(programs.Enabled);
        // The start fills the program list (UIManager.InitOthers); the user picks program 12.
        SimulationManager.Instance.Init();
        programs.SelectedItem = programs.Items.Single(i => (i.Tag as Program)?.Number == 12);
        // Two clicks: the shared progress dialog runs each click's work once.
        Assert.Null(P009JobTests.Run("Rbn_Full_Simulation_ID"));
        Assert.Null(P009JobTests.Run("Rbn_Full_Simulation_ID"));
        // The job queue command's steps around its WPF view: the queues are initialized, then the view subscribes to
        // the controller's queue and lists it (off the thread that the progress dialog made a WinForms one). Each click
        // queues the options' first and last program (1) around the chosen one, with the default material's index.
        PaintStation.Instance.InitializeJobQueue();
        QueueChangedEventHandler view = (s, q) => { };
        controller.JobQueue.QueueChanged += view;
        var queue = System.Threading.Tasks.Task.Run(() => controller.JobQueue.Queue).Result;
        controller.JobQueue.QueueChanged -= view;
        Assert.Equal(new[] { 1, 12, 1, 1, 12, 1 }, queue.Select(j => j.Program));
        Assert.All(queue, j => Assert.Equal(3, j.Material));
        Simulator.Stop();
    }

    [Fact]
    public void BatchComboBoxSetsTheActiveBatch()
    {
        NewPaintStationWithRibbon();
        PaintStation.Instance.BatchInfo = null;
        // Two batches are added (the batch browser that the handler refreshes next is not there); opening the list fills it.
        P009JobTests.Run("RBN_NEWBATCH_ID");
        P009JobTests.Run("RBN_NEWBATCH_ID");
        var batches = CommandBarComboBox.FromID("RBN_SELECT_BATCH_CMB");
        batches.OpenDropDown();
        batches.SelectedIndex = 1;
        Assert.Same(PaintStation.Instance.BatchInfo.Batches.Last(), DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches.BatchManager.Instance.ActiveBatch);
    }

    // The example station with the host's options and commands, and the ribbon that the add-in's start builds on it;
    // the tab's station-change handler, which names the WPF path browser, is taken off again (README: under Mono).
    static PaintController NewPaintStationWithRibbon()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        Options.LoadDefaults(Path.Combine(Repo.Root, "stubs", "Host", "Options.xml"));
        HostExample.BuiltInCommands.Register();
        UIManager.Instance.InitRibbonTabs();
        UIManager.Instance.TabPaintingPP.UnSubscribeProjectObjectGlobal();
        return controller;
    }

    // The tab's handlers come off after each test, as the add-in's unload takes them off.
    public void Dispose() => Record.Exception(() => UIManager.Instance.TabPaintingPP?.UninitTab());
}
