using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Common;
using Xunit;

/// <summary>Jobs of the 009 add-in that make paint programs.</summary>
[Collection("Station")]
public class P009ProgramJobTests
{
    [Fact]
    public void ImportPathMakesPaintLInstructions()
    {
        var task = P009JobTests.NewPaintStation(out _).Tasks[0].Task;
        task.DataDeclarations.Add(task.ActiveWorkObject = new RsWorkObject { Name = "wobj1", ModuleName = "Door" });
        task.DataDeclarations.Add(task.ActiveTool = new RsToolData { Name = "tool1", ModuleName = "Door" });
        var proc = new RsPathProcedure("pDoor") { ModuleName = "Door" };
        task.PathProcedures.Add(proc);
        Selection.SelectedObjects.Clear();
        Selection.SelectedObjects.Add(proc);
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p009import" + System.Guid.NewGuid().ToString("N"))).FullName;
        var csv = Path.Combine(folder, "p009import.csv");
        // The dialog opens in the folder of an earlier import, which holds only the file: its default, "Desktop", is a folder that
        // Mono's dialog reports missing, and Mono's dialog can hang on closing while it makes thumbnails of a folder's pictures.
        typeof(DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintTask).GetField("defaultImportDirectory", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintStation.Instance.ActiveController.Tasks[0], folder);
        File.WriteAllLines(csv, new[] { "name,x,y,z,rx,ry,rz", "p10,100,0,300,0,180,0" });
        // The path menu's Import Path asks for the file in the open dialog; the name is typed and Open clicked.
        P001JobTests.WhenShown<Form>(dialog =>
        {
            dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = csv;
            dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
        }, form => form.Controls.OfType<Button>().Any(b => b.Text == "Open"));
        var tab = typeof(UIManager).GetProperty("TabPaintingPP");
        var before = tab.GetValue(UIManager.Instance);
        tab.SetValue(UIManager.Instance, before ?? new TabPaintingPP());
        // After the import the handler refreshes the WPF path browser, which does not load under Mono.
        try
        {
            Record.Exception(() => typeof(ContextMenuHandler).GetMethod("CmdImportPath_ExecuteCommand", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new ContextMenuHandler(), new object[] { null, new ExecuteCommandEventArgs("Cmd_ImportPath_ID") }));
        }
        finally { tab.SetValue(UIManager.Instance, before); }
        var paintL = (RsMoveInstruction)Assert.Single(proc.Instructions);
        Assert.Equal(("PaintL p10", "v500", "z10"), (paintL.DisplayName, paintL.InstructionArguments["Speed"].Value, paintL.InstructionArguments["Zone"].Value));
    }
}
