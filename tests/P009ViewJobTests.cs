using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Common;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule;
using Xunit;
using LoadAction = DRAVEVIO.Robotics.RobotStudioPaint.UI.LoadAction;
using Program = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.Program;

/// <summary>Jobs of the 009 add-in's views and menus, each followed from its handler past the WPF view.</summary>
[Collection("Station")]
public class P009ViewJobTests
{
    [Fact]
    public async System.Threading.Tasks.Task LoadProgramsSyncsTheTickedModuleIntoTheTask()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        controller.Programs = new List<Program>();
        foreach (var (name, number) in new[] { ("Hood", 0), ("Door", 3) })
        {
            File.WriteAllLines(Path.Combine(controller.ProgramsDirectory, name + ".mod"), new[] { "MODULE " + name, "PROC p" + name + "()", "ENDPROC", "ENDMODULE" });
            controller.Programs.Add(new Program { Name = name, Number = number });
            controller.Programs.Last().Modules.Add(new ModuleInfo(name));
        }
        // UCLoadPrograms (WPF) passes the picked program (Door, 3) and the ticked modules to the program loader dialog;
        // its worker queues the ticked modules of that program.
        var ticked = new[] { "Hood", "Door" }.Select(m => new ModuleData { ModuleName = m, Action = LoadAction.Reload }).ToList();
        var loader = new ProgramLoader(controller, 3, ticked);
        loader.LoadModulesToTask();
        var queued = P001JobTests.Field<List<ModuleInfo>>(loader, "modulesToBeLoaded").Single();
        // Its completion handler, which also names the WPF path browser and so does not load under Mono, syncs each queued module.
        Assert.True(controller.CheckIfPathExists(queued.Name));
        var result = await controller.Tasks[0].SyncToStationAsync(Path.Combine(controller.ProgramsDirectory, queued.Name + ".mod"), new List<string>());
        Assert.True(result.Success);
        Assert.Contains(controller.Irc5Controller.Tasks[0].PathProcedures.Cast<RsPathProcedure>(), p => p.Name == "pDoor" && p.ModuleName == "Door");
    }

    // A procedure "pDoor": PaintL to x = 0 m, SetBrush 1 \X:=500 (mm), PaintL to x = 1 m.
    static RsPathProcedure PaintProcedure(RsTask task)
    {
        var proc = new RsPathProcedure("pDoor") { ModuleName = "Door" };
        task.PathProcedures.Add(proc);
        if (task.ActiveWorkObject == null) task.DataDeclarations.Add(task.ActiveWorkObject = new RsWorkObject { Name = "wobj1", ModuleName = "Door" });
        RsMoveInstruction PaintL(int x)
        {
            var target = new RsRobTarget { Name = "p" + x, ModuleName = "Door" };
            target.Frame.Matrix = new Matrix4(new Vector3(x, 0, 0.3));
            task.DataDeclarations.Add(target);
            task.Targets.Add(new RsTarget(task.ActiveWorkObject, target));
            var move = new RsMoveInstruction { Name = "PaintL" };
            move.InstructionArguments.Add(new RsInstructionArgument("ToPoint", target.Name));
            return move;
        }
        var setBrush = new RsActionInstruction(task, "SetBrush", "Default");
        // Its arguments come from the task's SetBrush description (Paint.xml).
        setBrush.InstructionArguments["BrushNumber"].Value = "1";
        setBrush.InstructionArguments["X"].Value = "500";
        proc.Instructions.Add(PaintL(0));
        proc.Instructions.Add(setBrush);
        proc.Instructions.Add(PaintL(1));
        return proc;
    }

    [Fact]
    public void TrigErrorsListsTheSetBrushThatItsValidationRejects()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        PaintProcedure(controller.Tasks[0].Task);
        // What MENU_CHECKTRIGERRORS shows in the right tool window; the trigger lies between its PaintL targets,
        // which PaintActionInstruction.ValidateEvent reports as MSG_NOT_VALID.
        Assert.Equal(1, new UCTrigErrors().ErrorCount);
    }

    // A second PaintWare controller beside the stand-in station's first.
    internal static PaintController SecondController()
    {
        var id = System.Guid.NewGuid();
        var system = Path.Combine(System.Environment.GetEnvironmentVariable("DRAVEVIO_CONTROLLERS"), "PaintSystem_" + id.ToString("N").Substring(0, 8));
        Directory.CreateDirectory(system);
        File.WriteAllText(Path.Combine(system, "system.id"), "id=" + id.ToString("B") + "\nrobotware=6.8\noption=PaintWare\n");
        var rs = new RsIrc5Controller { Name = Path.GetFileName(system), SystemId = id.ToString("B").ToUpper(), SystemPath = system };
        rs.Tasks.Add(new RsTask { Name = "T_ROB1" });
        Station.ActiveStation.Irc5Controllers.Add(rs);
        var controller = new PaintController(rs);
        PaintStation.Instance.Controllers.Add(controller);
        return controller;
    }

    [Fact]
    public void DistributionRuleViewModelWritesACopyRule()
    {
        var first = P009JobTests.NewPaintStation(out _);
        var second = SecondController();
        File.Delete(DRuleXmlWriter.FilePath);
        // RBN_DISTRIBUTION_RULE_ID's WPF view binds its check boxes to this view model's rows.
        var vm = new UCDistributionViewModel(PaintStation.Instance.Controllers);
        var row = vm.Rules.Single(r => r.ParentControllerUniqueID == first.Irc5Controller.UniqueId);
        row.Data.Single(d => d.operation == Operation.Copy).ProgramFile = true;
        var copy = System.Xml.Linq.XDocument.Load(DRuleXmlWriter.FilePath).Descendants("CopyAction").Single();
        Assert.Equal(new[] { first.Irc5Controller.UniqueId, second.Irc5Controller.UniqueId }, copy.Elements("PartOf").Select(e => e.Value));
        // The other row's box writes the pair the other way round; clearing one box takes out the pair in both orders.
        vm.Rules.Single(r => r.ParentControllerUniqueID == second.Irc5Controller.UniqueId).Data.Single(d => d.operation == Operation.Copy).ProgramFile = true;
        row.Data.Single(d => d.operation == Operation.Copy).ProgramFile = false;
        Assert.Empty(System.Xml.Linq.XDocument.Load(DRuleXmlWriter.FilePath).Descendants("CopyAction"));
    }

    [Fact]
    public void QuickSimulationSetsTheSelectedProceduresEntryPointAndPlays()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        HostExample.BuiltInCommands.Register();
        var task = controller.Tasks[0].Task;
        DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
        DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(PaintProcedure(task));
        // The paint objects that the start makes from the task's procedures.
        UIManager.Instance.InitPaintObjects();
        bool played = false;
        DRAVEVIO.Robotics.RobotStudio.Environment.ExecuteCommandEventHandler onPlay = (_, e) => played = true;
        var play = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("SimulationPlay");
        play.ExecuteCommand += onPlay;
        try { Assert.Null(P009JobTests.Run("Rbn_Quick_Simulation_ID")); }
        finally { play.ExecuteCommand -= onPlay; Simulator.Stop(); }
        Assert.Equal("QuickSim_pDoor", Station.ActiveStation.SimulationConfigurations[0].ControllerConfigurations[controller.Irc5Controller].TaskConfigurations[task].EntryPoint);
        Assert.True(played);
    }

    [Fact]
    public void PasteIntoAModuleCopiesTheProceduresCircularMove()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        var task = controller.Tasks[0].Task;
        PaintProcedure(task);
        var arc = new RsPathProcedure("pArc") { ModuleName = "Door" };
        task.PathProcedures.Add(arc);
        arc.Instructions.Add(new RsMoveInstruction(task, "Paint", "Default", "wobj1", "p0", "p1", "tool0"));
        UIManager.Instance.InitPaintObjects();
        // PasteToClipboard.Paste copies each copied procedure into the module picked in the WPF path browser, here without new targets.
        var copy = controller.Tasks[0].CreateProcedureFromExistingProcedure(controller.Tasks[0].GetAllProcedures().Single(p => p.Path == arc), "Door", false);
        var move = (RsMoveInstruction)Assert.Single(copy.Instructions);
        Assert.Equal(("p0", "p1"), (move.GetCirPointArgument().Value, move.GetToPointArgument().Value));
    }

    [Fact]
    public void DeleteBatchMenuRemovesTheBatchFromTheBatchList()
    {
        P009JobTests.NewPaintStation(out _);
        PaintStation.Instance.BatchInfo = null;
        P009JobTests.Run("RBN_NEWBATCH_ID");
        P009JobTests.Run("RBN_NEWBATCH_ID");
        var batches = PaintStation.Instance.BatchInfo.Batches.ToList();
        // NodeBatch's DELETEBATCH_ID (made by ContextMenuHandler) removes the batches selected in the WPF batch tree,
        // then fills the ribbon's batch combo again.
        PaintStation.Instance.BatchInfo.RemoveBatch(batches[0].ID);
        var combo = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox("P009_BATCH_CMB");
        (UIManager.Instance.TabPaintingPP ?? new TabPaintingPP()).PopulateBatches(combo);
        Assert.Equal(new[] { batches[1].Name }, combo.Items.Cast<DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBoxItem>().Select(i => i.Text));
    }

    [Fact]
    public void ToolAtTargetDrawsTheRobotsToolAtTheSelectedTarget()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        var robot = new Mechanism { Name = "Robot", MechanismType = MechanismType.TCPRobot };
        var gun = new Part { Name = "Gun" };
        robot.GraphicComponents.Add(gun);
        robot.ToolData.Add(new ToolDataInfo { Name = "tGun", ToolComponent = gun, ToolFrame = new Matrix4(new Vector3(0, 0, 0.2)) });
        Station.ActiveStation.GraphicComponents.Add(robot);
        PaintProcedure(controller.Tasks[0].Task);
        var target = controller.Tasks[0].Task.Targets.Cast<RsTarget>().Last();
        DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
        DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(target);
        var tab = typeof(UIManager).GetProperty("TabPaintingPP");
        var before = tab.GetValue(UIManager.Instance);
        tab.SetValue(UIManager.Instance, before ?? new TabPaintingPP());
        // UCModifyInstruction's tool-at-target button finds the tool named in its WPF combo among the robots' tool data, then:
        try { ViewToolAtTarget.Execute(new ToolInfo(robot, 0, "tGun"), true); }
        finally { tab.SetValue(UIManager.Instance, before); }
        var drawn = Station.ActiveStation.TemporaryGraphics.Single(g => g.Kind == "Part");
        Assert.Same(target, drawn.AttachedTo);
        Assert.Equal(-0.2, drawn.Matrix.Translation.z, 9);
        ViewToolAtTarget.Execute(null, false);
    }

    [Fact]
    public void ManualPathPointsItsTargetsIntoThePickedFace()
    {
        var controller = P009JobTests.NewPaintStation(out var box);
        var task = controller.Tasks[0].Task;
        var proc = new RsPathProcedure("pDoor") { ModuleName = "Door" };
        task.PathProcedures.Add(proc);
        var wobj = new RsWorkObject { Name = "wobj1", ModuleName = "Door" };
        task.DataDeclarations.Add(wobj);
        // INSERT_PAINT_STROKE's WPF view (UCManualHost) does not load under Mono; each pick on the box's top face
        // in its view model adds a target and its PaintL, then the manual path helper gives the target's frame.
        var helper = new ManualPathHelper();
        var points = new[] { new Vector3(1.1, 0.1, 0.3), new Vector3(1.4, 0.1, 0.3), new Vector3(1.4, 0.3, 0.3) };
        for (int click = 1; click <= points.Length; click++)
        {
            var robTarget = new RsRobTarget { Name = "Paint_" + click, ModuleName = "Door" };
            task.DataDeclarations.Add(robTarget);
            task.Targets.Add(new RsTarget(wobj, robTarget));
            proc.Instructions.Add(helper.TrgInstr = new RsMoveInstruction(task, "Paint", "Default", MotionType.Linear, "wobj1", robTarget.Name, "tool0"));
            bool isDifferent = false;
            var pick = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicPickEventArgs(box.Bodies[0].Faces[5], points[click - 1]);
            robTarget.Frame.Matrix = helper.GenerateFinalmatrix(pick, new Matrix4(pick.PickedPosition), new Matrix4(), task, false, Matrix4.Identity, click, ref isDifferent, ref robTarget);
        }
        // Each target's tool z points into the face.
        Assert.All(task.Targets.Cast<RsTarget>().Select(t => t.Transform.GlobalMatrix.z), z => Assert.Equal(new[] { 0, 0, -1.0 }, new[] { z.x, z.y, z.z }.Select(v => System.Math.Round(v, 6))));
    }
}
