using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches;
using Xunit;

/// <summary>Jobs of the 009 add-in that run with the host's simulation and file service: recordings, batches, distribution rules.</summary>
[Collection("Station")]
public class P009RecorderJobTests
{
    static void WaitUntil(Func<bool> done)
    {
        for (var wait = System.Diagnostics.Stopwatch.StartNew(); !done() && wait.ElapsedMilliseconds < 15000;) Application.DoEvents();
    }

    [Fact]
    public void RecordingKeepsTheSimulatedSpraySignalsValues()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        HostExample.BuiltInCommands.Register();
        CommandBarButton.FromID("SimulationStop").Execute();
        // The station load's steps after the start's first WPF browser (MainClass.InitializeObjects).
        PaintStationSinkManager.Initialize();
        var sink = PaintStationSinkManager.GetCurrentSink(true);
        PaintStationSinkManager.InitializeSinkState();
        int before = sink.DbContent.GetSessions().Select(s => s.SessionId).DefaultIfEmpty().Max();
        var recording = CommandBarButton.FromID("RBN_RECORDING_ENABLED_BTN_ID");
        if (recording?.DefaultChecked != true) P009JobTests.Run("RBN_RECORDING_ENABLED_BTN_ID");
        try
        {
            WaitUntil(() => RecordingSetup.EventSubscriptionCompleted);
            Assert.Null(P009JobTests.Run("Rbn_Full_Simulation_ID"));
            // The paint program turns the spray on, then the host's Stop ends the run.
            controller.VirtualController.IOSystem.GetSignal("doT_ROB1_Spray").Value = 1;
            CommandBarButton.FromID("SimulationStop").Execute();
        }
        finally { P009JobTests.Run("RBN_RECORDING_ENABLED_BTN_ID"); }
        var session = sink.DbContent.GetSessions().Single(s => s.SessionId > before);
        Assert.Equal(new[] { false, true }, sink.DbContent.GetBitLogItems(session.SessionId).Select(i => i.Value));
    }

    [Fact]
    public void BatchRunEndsWhenItsGroupTimesOut()
    {
        P009JobTests.NewPaintStation(out _);
        // The host example's options, which hold the add-in's simulation options.
        Options.LoadDefaults(Path.Combine(Repo.Root, "stubs", "Host", "Options.xml"));
        PaintStation.Instance.BatchInfo = null;
        P009JobTests.Run("RBN_NEWBATCH_ID");
        var batch = PaintStation.Instance.BatchInfo.Batches.Single();
        batch.AddBatchItemGroup().Timeout = 1;
        // What choosing the batch in the ribbon's batch combo does.
        BatchManager.Instance.ActiveBatch = batch;
        var log = new List<string>();
        EventHandler<LogMessage> onLog = (_, m) => log.Add(m.Text);
        Logger.MessageAdded += onLog;
        try
        {
            Assert.Null(P009JobTests.Run("RBN_EXECUTE_BTN_ID"));
            WaitUntil(() => !BatchManager.Instance.SimulationInProgress);
        }
        finally { Logger.MessageAdded -= onLog; }
        Assert.False(BatchManager.Instance.SimulationInProgress);
        Assert.Equal(SimulationState.Stopped, Simulator.State);
        Assert.Contains(ResManager.GetString("MSG_BATCH_COMPLETED"), log);
    }

    [Fact]
    public void DistributionRulesAreReadBackOnReopeningTheView()
    {
        var first = P009JobTests.NewPaintStation(out _);
        P009ViewJobTests.SecondController();
        // The start's step after its first WPF browser (MainClass.OnActivate): where the file service runs.
        Dravevio.Robotics.Paint.Io.FileService.Settings.FileServicePath = Path.Combine(AppConfiguration.FileServiceDirectory, "FileServicesProcess.exe");
        File.Delete(DRuleXmlWriter.FilePath);
        // RBN_DISTRIBUTION_RULE_ID's WPF view binds its check boxes to the view model's rows: copy brushes, mirror programs.
        DistributionRuleData Row(UCDistributionViewModel vm) => vm.Rules.Single(r => r.ParentControllerUniqueID == first.Irc5Controller.UniqueId);
        var written = Row(new UCDistributionViewModel(PaintStation.Instance.Controllers));
        written.Data[0].BrushFile = true;
        written.Data[1].ProgramFile = true;
        var read = Row(new UCDistributionViewModel(PaintStation.Instance.Controllers));
        Assert.Equal(new[] { false, true }, read.Data.Select(d => d.ProgramFile));
        Assert.Equal(new[] { true, false }, read.Data.Select(d => d.BrushFile));
    }
}
