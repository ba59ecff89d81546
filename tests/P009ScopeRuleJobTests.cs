/*
 * Two station tests run the Rbn_Synchronize_VC_ID command through its program scope rules dialog
 * and check where a changed module of the first controller ends up. Each test builds a paint
 * station with extra controllers and clears the stored distribution rules. It then ticks the copy
 * rule in UCDistributionViewModel, marks a module on the first controller as changed and queues a
 * handler for FrmProgramScopeRules. After running the command it reads the files in the program
 * and baseline folders. The handler is queued before Run so that it is in place when the dialog
 * opens.
 */
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule;
using Xunit;

[Collection("Station")]
public class P009ScopeRuleJobTests
{
    [Fact]
    public void ProgramScopeRulesOkSavesTheAddedModuleIntoTheController()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        var second = P009ViewJobTests.SecondController();
        // The stored rule: programs of the first controller are copied to the second.
        Dravevio.Robotics.Paint.Io.FileService.Settings.FileServicePath = Path.Combine(AppConfiguration.FileServiceDirectory, "FileServicesProcess.exe");
        // Deleting the rule file keeps rules written by earlier tests out of this one, so only the
        // copy rule ticked next is stored.
        File.Delete(DRuleXmlWriter.FilePath);
        // Ticking the Copy row's program box makes the view model write the copy rule to
        // DRuleXmlWriter.FilePath; Single needs exactly one rule row with the first controller as
        // parent.
        new UCDistributionViewModel(PaintStation.Instance.Controllers).Rules.Single(r => r.ParentControllerUniqueID == controller.Irc5Controller.UniqueId)
            .Data.Single(d => d.operation == Operation.Copy).ProgramFile = true;
        // An added module starts in the temporary folder; after saving it must be in both
        // controllers' program folders and gone from here.
        string backup = Path.Combine(controller.TemporaryDirectory, "NewMod.mod"), text = "MODULE NewMod\nENDMODULE\n";
        File.WriteAllText(backup, text);
        // The Added entry plus IsDirty mark the module as pending for the save, which must clear
        // IsDirty again.
        controller.ChangedObject.ProgramFiles["NewMod"] = new ChangeInfo(ChangeType.Added, null);
        controller.IsDirty = true;
        // Clicks OK on the scope rules dialog that TabPaintingPP.Save shows, with saving to the other robots checked.
        bool offered = false;
        P001JobTests.WhenShown<FrmProgramScopeRules>(form =>
        {
            var saveToRobots = P001JobTests.Field<System.Windows.Forms.CheckBox>(form.Rules, "chkSaveToRobots");
            // Enabled is read before the box is ticked, so it records whether the dialog offered
            // saving to the other robots.
            offered = saveToRobots.Enabled;
            saveToRobots.Checked = true;
            form.AcceptButton.PerformClick();
            form.Close();
        });
        Assert.Null(P009JobTests.Run("Rbn_Synchronize_VC_ID"));
        // The dialog offered the stored rule.
        Assert.True(offered);
        Assert.Equal(text, File.ReadAllText(Path.Combine(controller.ProgramsDirectory, "NewMod.mod")));
        Assert.Equal(text, File.ReadAllText(Path.Combine(second.ProgramsDirectory, "NewMod.mod")));
        Assert.False(File.Exists(backup));
        Assert.False(controller.IsDirty);
    }

    [Fact]
    public void ProgramScopeRulesKeepTheBaselineOfALaterRobotThatHasTheModule()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        var second = P009ViewJobTests.SecondController();
        // A second call gives a third controller, because each call makes a new id and folder.
        var third = P009ViewJobTests.SecondController();
        Dravevio.Robotics.Paint.Io.FileService.Settings.FileServicePath = Path.Combine(AppConfiguration.FileServiceDirectory, "FileServicesProcess.exe");
        File.Delete(DRuleXmlWriter.FilePath);
        // With three controllers, every rule row whose parent is the first controller has its copy
        // box ticked.
        foreach (var rule in new UCDistributionViewModel(PaintStation.Instance.Controllers).Rules.Where(r => r.ParentControllerUniqueID == controller.Irc5Controller.UniqueId))
            rule.Data.Single(d => d.operation == Operation.Copy).ProgramFile = true;
        // A modified module of the first controller; the second robot lacks it, the third has its own copy.
        string text = "MODULE NewMod\nENDMODULE\n", old = "MODULE NewMod\n! old\nENDMODULE\n";
        // A modified module is already in the program folder, unlike the added one that came from
        // the temporary folder.
        File.WriteAllText(Path.Combine(controller.ProgramsDirectory, "NewMod.mod"), text);
        // The third controller's program folder may not exist yet, so it is made before its own
        // older copy is written.
        Directory.CreateDirectory(third.ProgramsDirectory);
        File.WriteAllText(Path.Combine(third.ProgramsDirectory, "NewMod.mod"), old);
        controller.ChangedObject.ProgramFiles["NewMod"] = new ChangeInfo(ChangeType.Modified, null);
        controller.IsDirty = true;
        P001JobTests.WhenShown<FrmProgramScopeRules>(form =>
        {
            P001JobTests.Field<System.Windows.Forms.CheckBox>(form.Rules, "chkSaveToRobots").Checked = true;
            form.AcceptButton.PerformClick();
            form.Close();
        });
        Assert.Null(P009JobTests.Run("Rbn_Synchronize_VC_ID"));
        // The second robot had no copy, so its baseline takes the new text.
        Assert.Equal(text, File.ReadAllText(Path.Combine(second.BaselineProgramsDirectory, "NewMod.mod")));
        Assert.Equal(text, File.ReadAllText(Path.Combine(third.ProgramsDirectory, "NewMod.mod")));
        // The third robot's baseline is the copy it had before.
        Assert.Equal(old, File.ReadAllText(Path.Combine(third.BaselineProgramsDirectory, "NewMod.mod")));
    }
}
