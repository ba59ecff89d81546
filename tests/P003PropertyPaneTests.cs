using System.Linq;
using System.Reflection;
using DRAVEVIO.Robotics.GenericPropertyPane;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

[Collection("Station")]
public class P003PropertyPaneTests
{
    // The pane's Helper is internal; its lookup is called as the pane calls it.
    static string[] DataNames(RsTask task, string dataType) =>
        (string[])typeof(PropertyPaneHost).Assembly.GetType("DRAVEVIO.Robotics.GenericPropertyPane.Helper")
            .GetMethod("GetDataNamesByDataType", new[] { typeof(RsTask), typeof(string), typeof(string), typeof(string), typeof(bool) })
            .Invoke(null, new object[] { task, string.Empty, string.Empty, dataType, true });

    static RsTask NewTask(SystemState state)
    {
        var station = new Station();
        Project.ActiveProject = station;
        var controller = new RsIrc5Controller { Name = "IRC5_1", SystemState = state };
        station.Irc5Controllers.Add(controller);
        var task = new RsTask { Name = "T_ROB1" };
        controller.Tasks.Add(task);
        foreach (var name in new[] { "tool0", "tGun", "tNozzle" }) task.DataDeclarations.Add(new RsToolData { Name = name });
        task.DataDeclarations.Add(new RsWorkObject { Name = "wobj0" });
        return task;
    }

    [Fact]
    public void SymbolsOfADataTypeComeFromTheVirtualController()
    {
        var task = NewTask(SystemState.Virtual);
        Assert.Equal(new[] { "tool0", "tGun", "tNozzle" }, DataNames(task, "tooldata"));
        Assert.Equal(new[] { "wobj0" }, DataNames(task, "wobjdata"));
    }

    [Fact]
    public void WithoutAVirtualControllerOnlyBuiltInSpeedAndZoneNamesAreOffered()
    {
        var task = NewTask(SystemState.Running);
        Assert.Empty(DataNames(task, "tooldata"));
        var speeds = DataNames(task, "SpeedData");
        Assert.Equal("v5", speeds.First());
        Assert.Contains("vmax", speeds);
        Assert.Equal(new[] { "fine", "z1" }, DataNames(task, "zonedata").Take(2));
    }
}
