/*
 * Activates the add-in and checks that it registers the painting ribbon tab in basic mode. It also
 * checks that every command the tab's command handler handles can be reached from a tab control or
 * a batch button. HandledCommands reads the handler's case labels from its source file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using Xunit;

[Collection("Station")]
public class P009StartTests
{
    // The commands that TabPaintingPP.cmd_ExecuteCommand handles, read from its switch.
    private static IEnumerable<string> HandledCommands()
    {
        string src = File.ReadAllText(Path.Combine(Repo.Root, "DRAVEVIO.Robotics.RobotStudioPaint.UI", "src", "TabPaintingPP.ExecuteCommand.cs"));
        int start = src.IndexOf("void cmd_ExecuteCommand");
        // The body ends at the first closing brace indented eight spaces; if that text is not
        // found, the negative length makes Substring throw.
        string body = src.Substring(start, src.IndexOf("\n        }\n", start) - start);
        // Each quoted case label is captured, so case "RBN_X": gives RBN_X.
        return Regex.Matches(body, "case \"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value);
    }

    [Fact]
    public void LoadPowerpacRegistersThePaintingTabInBasicModeBeforeTheFirstWpfControl()
    {
        P001StartTests.NewStation();
        Options.LoadDefaults(Path.Combine(Repo.Root, "stubs", "Host", "Options.xml"));
        HostExample.BuiltInCommands.Register();
        var log = new List<string>();
        // The handler is kept in a variable so that the finally block can remove it.
        System.EventHandler<LogMessage> onLog = (s, m) => log.Add(m.Text);
        Logger.MessageAdded += onLog;
        var addIn = new MainClass();
        RibbonTab painting;
        try
        {
            // Under Mono the start stops where the browsers create their WPF trees.
            Record.Exception(() => addIn.OnActivate());
            painting = UIEnvironment.RibbonTabs["PaintingTab"];
        }
        finally
        {
            Logger.MessageAdded -= onLog;
            // The tab's station and UI events are let go again, so later tests' stations do not reach them.
            Record.Exception(() => UIManager.Instance.TabPaintingPP.UninitTab());
        }

        Assert.Contains(log, m => m.Contains(ResManager.GetString("PaintingPowerPacBasic")));
        Assert.NotNull(painting);
        var onTab = new HashSet<string>(painting.Groups.SelectMany(g => g.Controls).Select(c => c.Id));
        // BatchButtons is private and static, so it is read by reflection; the first item of each
        // tuple is taken as a command id.
        var batchRun = ((System.Tuple<string, string, System.Drawing.Image>[])typeof(TabPaintingPP)
            .GetField("BatchButtons", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Select(b => b.Item1);
        // Handled commands that are on neither the tab nor a batch button fail the test; extra ids
        // on the tab are allowed.
        Assert.Empty(HandledCommands().Except(onTab).Except(batchRun));
        // Every control on the tab must have a non-empty caption.
        Assert.All(onTab, id => Assert.True(CommandBarControl.FromID(id).Caption.Length > 0));
    }
}
