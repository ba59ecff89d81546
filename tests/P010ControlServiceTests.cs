using System.Reflection;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using Xunit;

[Collection("UAS")]
public class P010ControlServiceTests
{
    [Fact]
    public void TheCommandLogsInAndOutThroughTheServiceThatTheAddInOpens()
    {
        // Under Mono the add-in's start stops at its first WPF control, before these two steps; they are called directly.
        var addIn = new MainClass();
        // Each step runs on a thread of its own: Mono's WCF leaves the transaction scope that it opens the service's listener
        // in on the opening thread, and System.Data.Linq then refuses every later query there (the recorder's, in other tests).
        foreach (var step in new[] { "InitializeUAS", "StartCmdService" })
            System.Threading.Tasks.Task.Factory.StartNew(() => typeof(MainClass).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(addIn, null),
                System.Threading.Tasks.TaskCreationOptions.LongRunning).Wait();
        try
        {
            // Logout (-o 5) does not look for the host's process, so the command goes straight to the service.
            Assert.Contains("Could not login user: Operator", P010CommandLineTests.Run("-o 5 -u Operator -up wrong"));
            Assert.Null(UASManager.Instance.Model.CurrentUser);
            string output = P010CommandLineTests.Run("-o 5 -u Operator -up operator");
            Assert.Contains("Operator has been logged out", output);
            Assert.Equal("Operator", UASManager.Instance.Model.LastLoggedUser.Name);
            Assert.Contains("No user is loged in", P010CommandLineTests.Run("-o 5"));
        }
        finally
        {
            CmdControlServiceProcess.StopService();
        }
    }
}
