using System.IO;
using System.Reflection;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using Xunit;

/// <summary>Jobs of the 009 add-in on the host example's station, from its ribbon buttons.</summary>
[Collection("Station")]
public class P009StationJobTests
{
    [Fact]
    public void ViewRobotAtTargetTurnsOnFromItsButtonWithTheExampleControllerRunning()
    {
        P001StartTests.NewStation();
        Options.LoadDefaults(Path.Combine(Repo.Root, "stubs", "Host", "Options.xml"));
        HostExample.BuiltInCommands.Register();
        try
        {
            // Under Mono the start stops at its first WPF browser; the controllers are loaded as its next step does.
            Record.Exception(() => new MainClass().OnActivate());
            typeof(UIManager).GetMethod("InitControllers", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(UIManager.Instance, null);
            var button = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
            // The click asks the button's state first: refused ("Connect to controller to run batch.") while no controller is started.
            // After the handler, the tab's after-command handler reaches the WPF panel browser, which does not load under Mono;
            // so does the robot's jump when a move is selected in this mode.
            Record.Exception(() => button.Execute());
            Assert.True(button.DefaultChecked);
        }
        finally
        {
            Record.Exception(() => UIManager.Instance.TabPaintingPP.UninitTab());
        }
    }
}
