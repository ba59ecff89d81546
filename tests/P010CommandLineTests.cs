/*
 * Runs the built PaintShopFloorCmd program under mono and checks its help text and its replies to
 * a bad option value and a stray positional argument. Run is also used by the control service
 * tests.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class P010CommandLineTests
{
    internal static string Run(string args)
    {
        var exe = Path.Combine(Repo.Root, "PaintShopFloorCmd/bin/Debug/PaintShopFloorCmd.exe");
        var psi = new ProcessStartInfo("mono", $"\"{exe}\" {args}") { RedirectStandardOutput = true, UseShellExecute = false };
        using (var p = Process.Start(psi))
        {
            // The output is read asynchronously before waiting, so a full output pipe cannot keep
            // the child process from exiting.
            var output = p.StandardOutput.ReadToEndAsync();
            // After 60 seconds the process is killed, and whatever it wrote until then is
            // returned.
            if (!p.WaitForExit(60000)) p.Kill();
            return output.Result;
        }
    }

    [Fact]
    public void HelpListsTheOperations()
    {
        string output = Run("--help");
        Assert.Contains("Usage: PaintShopFloorCmd [OPTIONS]+", output);
        Assert.Contains("99 = Close RobotStudio", output);
        Assert.Contains("--ur, --remoteUser=VALUE", output);
    }

    [Fact]
    public void BadOptionValueGivesErrorAndHint()
    {
        string output = Run("-o notanumber");
        Assert.StartsWith("PaintShopFloorCmd: ", output);
        Assert.Contains("Try `PaintShopFloorCmd --help' for more information.", output);
    }

    [Fact]
    public void PositionalArgumentGivesOnlyTheHint()
    {
        // Trim drops the trailing newline, so the hint must be the whole output.
        Assert.Equal("Try `PaintShopFloorCmd --help' for more information.", Run("extra").Trim());
    }
}
