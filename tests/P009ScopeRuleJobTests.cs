using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using Xunit;

[Collection("Station")]
public class P009ScopeRuleJobTests
{
    [Fact]
    public void ProgramScopeRulesOkSavesTheAddedModuleIntoTheController()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        string backup = Path.Combine(controller.TemporaryDirectory, "NewMod.mod"), text = "MODULE NewMod\nENDMODULE\n";
        File.WriteAllText(backup, text);
        controller.ChangedObject.ProgramFiles["NewMod"] = new ChangeInfo(ChangeType.Added, null);
        controller.IsDirty = true;
        // Clicks OK on the scope rules dialog that TabPaintingPP.Save shows.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.OfType<FrmProgramScopeRules>().FirstOrDefault();
            if (form == null) return;
            timer.Dispose();
            form.AcceptButton.PerformClick();
            form.Close();
        };
        timer.Start();
        (UIManager.Instance.TabPaintingPP ?? new TabPaintingPP()).SaveProgram(false);
        Assert.Equal(text, File.ReadAllText(Path.Combine(controller.ProgramsDirectory, "NewMod.mod")));
        Assert.False(File.Exists(backup));
        Assert.False(controller.IsDirty);
    }
}
