using System.IO;
using System.Linq;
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
        P001JobTests.WhenShown<FrmProgramScopeRules>(form =>
        {
            form.AcceptButton.PerformClick();
            form.Close();
        });
        Assert.Null(P009JobTests.Run("Rbn_Synchronize_VC_ID"));
        Assert.Equal(text, File.ReadAllText(Path.Combine(controller.ProgramsDirectory, "NewMod.mod")));
        Assert.False(File.Exists(backup));
        Assert.False(controller.IsDirty);
    }
}
