using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintObjects;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using Xunit;

/// <summary>Jobs of 009's entries in the host's context menus, which 009 places beside the host's own entries.</summary>
[Collection("Station")]
public class P009ContextMenuJobTests
{
    // Starts 009 in the host example up to its first WPF browser, lets the Painting tab's handlers go again (they reach WPF types),
    // then runs the start's step after the browsers that puts 009's entries into the host's context menus. The job runs on those
    // menus; then 009's entries are taken out again, as on closing.
    static void OnCustomizedMenus(System.Action job)
    {
        Options.LoadDefaults(Path.Combine(Repo.Root, "stubs", "Host", "Options.xml"));
        HostExample.BuiltInCommands.Register();
        Record.Exception(() => new MainClass().OnActivate());
        Record.Exception(() => UIManager.Instance.TabPaintingPP.UninitTab());
        UIManager.Instance.CustomizeContextMenuCommands();
        try { job(); }
        finally { UIManager.Instance.ResetContextMenuCommands(); }
    }

    [Fact]
    public void SetAsEndBrushFromTheSetBrushMenuMarksEachSetBrushOfItsBrushNumber()
    {
        var task = P009JobTests.NewPaintStation(out _).Tasks[0].Task;
        var proc = new RsPathProcedure("pDoor") { ModuleName = "Door" };
        task.PathProcedures.Add(proc);
        foreach (string brush in new[] { "1", "2", "1" })
        {
            var setBrush = new RsActionInstruction(task, "SetBrush", "Default");
            setBrush.InstructionArguments["BrushNumber"].Value = brush;
            proc.Instructions.Add(setBrush);
        }
        OnCustomizedMenus(() =>
        {
            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(proc.Instructions[0]);
            // The menu of a SetBrush in the path browser.
            ((CommandBarButton)UIEnvironment.GetContextMenu("RsActionInstructionWithGfx").Controls["Trigger_Event"]).Execute();
        });
        Assert.Equal(new[] { 1, 2, 1 }, proc.Instructions.Select(i => PaintObjectsHandler.ReadIntAttribute(i, "EndBrush")));
    }

    [Fact]
    public void ModifyWorkobjectInTheTasksMenuListsTheTasksWorkObjects()
    {
        var task = P009JobTests.NewPaintStation(out _).Tasks[0].Task;
        task.DataDeclarations.Add(new RsWorkObject { Name = "wobj0", ModuleName = "BASE" });
        task.DataDeclarations.Add(new RsWorkObject { Name = "wobjDoor", ModuleName = "Door" });
        string[] listed = null;
        OnCustomizedMenus(() =>
        {
            // The task's menu is the last that 009 customises; its submenu is filled when it opens.
            var popup = (CommandBarPopup)UIEnvironment.GetContextMenu(typeof(RsTask)).Controls["Cmd_Modify_Workobject"];
            popup.Show(0, 0);
            listed = popup.Controls.Select(c => c.Caption).ToArray();
        });
        Assert.Equal(new[] { "wobjDoor" }, listed);
    }

    [Fact]
    public void SynchronizationOffsetInTheConveyorMenuIsOffInBasicMode()
    {
        P009JobTests.NewPaintStation(out _);
        bool enabled = true;
        OnCustomizedMenus(() => enabled = ((CommandBarButton)UIEnvironment.GetContextMenu(typeof(Conveyor)).Controls["ModifySyncSwitchOffset"]).IsEnabled);
        Assert.False(enabled);
    }
}
