using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Common;
using DRAVEVIO.Robotics.Math;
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
        File.WriteAllLines(Path.Combine(controller.ProgramsDirectory, "Door.mod"), new[] { "MODULE Door", "PROC pDoor()", "ENDPROC", "ENDMODULE" });
        var program = new Program { Name = "Door", Number = 0 };
        program.Modules.Add(new ModuleInfo("Door"));
        controller.Programs = new List<Program> { program };
        // UCLoadPrograms (WPF) passes the ticked modules to the program loader dialog; its worker queues them.
        var loader = new ProgramLoader(controller, 0, new List<ModuleData> { new ModuleData { ModuleName = "Door", Action = LoadAction.Reload } });
        loader.LoadModulesToTask();
        var queued = P001JobTests.Field<List<ModuleInfo>>(loader, "modulesToBeLoaded").Single();
        // Its completion handler, which also names the WPF path browser and so does not load under Mono, syncs each queued module.
        Assert.True(controller.CheckIfPathExists(queued.Name));
        var result = await controller.Tasks[0].SyncToStationAsync(Path.Combine(controller.ProgramsDirectory, queued.Name + ".mod"), new List<string>());
        Assert.True(result.Success);
        Assert.Contains(controller.Irc5Controller.Tasks[0].PathProcedures.Cast<RsPathProcedure>(), p => p.Name == "pDoor" && p.ModuleName == "Door");
    }

    // A procedure "pDoor": PaintL to x = 0 m, SetBrush 1 \X:=<x mm>, PaintL to x = 1 m.
    internal static RsPathProcedure PaintProcedure(RsTask task, string setBrushX)
    {
        var proc = new RsPathProcedure("pDoor") { ModuleName = "Door" };
        task.PathProcedures.Add(proc);
        foreach (var x in new[] { 0, -1, 1 })
        {
            if (x < 0)
            {
                var setBrush = new RsActionInstruction(task, "SetBrush", "Default");
                setBrush.InstructionArguments.Add(new RsInstructionArgument("BrushNumber", "1"));
                setBrush.InstructionArguments.Add(new RsInstructionArgument("X", setBrushX));
                proc.Instructions.Add(setBrush);
                continue;
            }
            var target = new RsRobTarget { Name = "p" + x, ModuleName = "Door" };
            target.Frame.Matrix = new Matrix4(new Vector3(x, 0, 0.3));
            task.DataDeclarations.Add(target);
            task.Targets.Add(new RsTarget(task.ActiveWorkObject, target));
            var move = new RsMoveInstruction { Name = "PaintL" };
            move.InstructionArguments.Add(new RsInstructionArgument("ToPoint", target.Name));
            proc.Instructions.Add(move);
        }
        return proc;
    }

    [Fact]
    public void TrigErrorsListsTheSetBrushThatItsValidationRejects()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        PaintProcedure(controller.Tasks[0].Task, "500");
        // What MENU_CHECKTRIGERRORS shows in the right tool window; the trigger lies between its PaintL targets,
        // which PaintActionInstruction.ValidateEvent reports as MSG_NOT_VALID.
        Assert.Equal(1, new UCTrigErrors().ErrorCount);
    }
}
