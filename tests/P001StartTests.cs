using System.Linq;
using System.Reflection;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

[Collection("Station")]
public class P001StartTests
{
    // The host example's station: one running paint controller (task T_ROB1 with a robot, wobj1, tool1, the built-in tool0 and
    // wobj0; its system on the controller's disk) and a box. Each station gets a new controller disk, so that no test sees another's modules.
    internal static Station NewStation()
    {
        System.Environment.SetEnvironmentVariable("DRAVEVIO_CONTROLLERS", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p001tests", System.Guid.NewGuid().ToString("N")));
        var station = HostExample.Program.CreateStation();
        Project.ActiveProject = station;
        // The host's graphics view, in a document window.
        if (!UIEnvironment.Windows.Contains("Graphics"))
            UIEnvironment.Windows.Add(new DocumentWindow("Graphics", new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl(), "Station"));
        return station;
    }

    internal static object Call(PaintAddin addIn, string name) =>
        typeof(PaintAddin).GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(addIn, null);

    [Fact]
    public void ActivationStopsAtTheLicenceCheck()
    {
        NewStation();
        var addIn = new PaintAddin();
        addIn.OnLoad();
        Assert.True(addIn.CanActivate(out _));
        Assert.False(addIn.OnActivate());
        Assert.DoesNotContain(UIEnvironment.RibbonTabs, t => t.Id == TabPaintingDef.Rbn_Path_ID);
    }

    [Fact]
    public void BehindTheCheckTheRibbonAndWindowsOpenAndACommandReachesItsHandler()
    {
        NewStation();
        var addIn = new PaintAddin();
        // The steps of OnActivate after the licence check.
        Assert.True((bool)Call(addIn, "OpenProcessPac"));
        PaintAddin.PpPreferences = new DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.PaintPreference.PaintPreferences();
        Call(addIn, "LoadPaintTemplates");
        Call(addIn, "LoadDefaultPaintSpecification");
        PaintAddin.AddPanelToolWindow();
        PaintAddin.tabPaintingPP.InitAdditionalTabs();
        addIn.LoadPaintProgramIfExists();

        foreach (var (id, caption) in new[] { (TabPaintingDef.Rbn_ID, "Painting"), (TabPaintingDef.Rbn_Path_ID, "Paint Path"), (TabPaintingDef.Rbn_Panel_ID, "Paint Panel") })
        {
            var tab = UIEnvironment.RibbonTabs[id];
            Assert.Equal(caption, tab.Caption);
            Assert.All(tab.Groups, g => Assert.NotEmpty(g.Controls));
        }
        Assert.Contains(UIEnvironment.Windows, w => w == PaintAddin.BrowserToolWindow);
        Assert.Contains(UIEnvironment.Windows, w => w == PaintAddin.PanelToolWindow);

        var newProgram = (CommandBarButton)UIEnvironment.RibbonTabs[TabPaintingDef.Rbn_ID].Groups[TabPaintingDef.Rbn_PaintProgramGroup_ID].Controls[TabPaintingDef.Rbn_PaintProgram_New_ID];
        newProgram.Execute();
        Assert.IsType<NewProgram>(PaintAddin.PropertiesToolWindow.SettingEditor);
        Assert.False(((CommandBarButton)UIEnvironment.RibbonTabs[TabPaintingDef.Rbn_ID].Groups[TabPaintingDef.Rbn_ProductionGroup_ID].Controls[TabPaintingDef.Rbn_Production_ConveyorSimulation_ID]).Enabled);
        PaintAddin.CloseProcessPac();
    }
}
