using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Common;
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
}
