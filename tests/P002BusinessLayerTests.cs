using System;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using Xunit;
using Rw6 = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6;

[Collection("Station")]
public class P002BusinessLayerTests
{
    static P002BusinessLayerTests()
    {
        // The host's user documents folder, which the paint add-in's folders are made under.
        Options.SetDefaultValue("RobotStudio", "Directories.UserDocuments", NewDir());
    }

    static string NewDir()
    {
        var dir = Path.Combine(Path.GetTempPath(), "p002tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void PaintCommandGoesToTheControllerAndItsResponseIsReadBack()
    {
        var commands = new Rw6.PaintCommands(P009JobTests.NewPaintStation(out _));
        Assert.True(commands.SetBrushFactor(1, 0, 2, 1.25));
        Assert.True(commands.GetBrushFactors(1, 0, out var factors));
        Assert.Equal(1.25, factors[1]);
        Assert.True(commands.SetAccumulatedVolume(3, 4, 0.5));
        Assert.True(commands.GetAccumulatedVolume(3, 4, out var volume));
        Assert.Equal(0.5, volume);
        // A command the controller does not carry out is refused, and an unset factor reads as failed.
        Assert.Equal(PaintCommandResult.UnknownCommand, commands.ExecutePCPCommand(PaintCommandIds.ControllerResetError).Result);
        Assert.False(commands.GetBrushFactors(2, 0, out _));
    }

    [Fact]
    public void CommandReplyArrivingInTwoPartsIsReadWhole()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        System.Threading.Tasks.Task.Run(() =>
        {
            using (var c = listener.AcceptTcpClient())
            {
                var s = c.GetStream();
                s.Read(new byte[64], 0, 64);
                s.Write(System.Text.Encoding.ASCII.GetBytes("DO"), 0, 2);
                System.Threading.Thread.Sleep(200);
                s.Write(System.Text.Encoding.ASCII.GetBytes("NE: 1\n"), 0, 6);
            }
        });
        var client = new CommandClient(System.Net.IPAddress.Loopback, ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
        client.Connect();
        Assert.Equal(CommandClient.CmdResult.Success, client.ExecuteCommand("10 1 1\n", out string reply));
        Assert.Equal("DONE: 1\n", reply);
        client.Disconnect();
        listener.Stop();
    }

    [Fact]
    public void JobQueueAppendsInsertsAndDeletes()
    {
        var queue = new Rw6.JobQueue(P009JobTests.NewPaintStation(out _));
        Assert.True(queue.Append(queue.CreateJobData(1, 2, 0, 5)));
        Assert.True(queue.Append(queue.CreateJobData(3, 2, 0, 1)));
        var job = queue.CreateJobData(7, 1, 0, 2);
        job.Position = 1;
        Assert.True(queue.Insert(job));
        Assert.Equal(new[] { 7, 1, 3 }, Enumerable.Range(1, 3).Select(i => queue.GetJob(i).Program));
        Assert.True(queue.Delete(queue.GetJob(2)));
        Assert.Equal(new[] { 7, 3 }, Enumerable.Range(1, 2).Select(i => queue.GetJob(i).Program));
        // Deleting a job twice, or reading past the end, fails.
        var first = queue.GetJob(1);
        Assert.True(queue.Delete(first));
        Assert.False(queue.Delete(first));
        Assert.Null(queue.GetJob(2));
    }

    [Fact]
    public void BrushTableIsWrittenAndReadBack()
    {
        var dir = NewDir();
        var temp = Path.Combine(dir, "table3.bt");
        var home = Path.Combine(dir, "home_table3.bt");
        var table = new BrushTable(temp, home);
        using (var text = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("# header\n100,250.5,0.3\t#first\n120;300;0.4\n1,x,3\n")))
            Assert.True(table.Load(text));
        Assert.Equal(3, table.Number);
        Assert.Equal(3, table.Channels);
        Assert.True(table.Save(true));
        Assert.False(File.Exists(temp));
        var back = new BrushTable(home).Brushes;
        Assert.Equal(3, back.Count);
        Assert.Equal(new[] { 100, 250.5, 0.3 }, back[0].Values);
        Assert.Equal("first", back[0].Description);
        Assert.Equal(new[] { 120, 300, 0.4 }, back[1].Values);
        // A field that is no number stops the line's conversion: it and the fields after it read 0.
        Assert.Equal(new double[] { 1, 0, 0 }, back[2].Values);
        // A table whose brushes were never read keeps them when it is moved.
        var moved = Path.Combine(dir, "table4.bt");
        Assert.True(new BrushTable(home, moved).Save(true));
        Assert.Equal(3, new BrushTable(moved).Brushes.Count);
        Assert.Equal(-1, new BrushTable(Path.Combine(dir, "table0.bt")).Number);
    }

    [Fact]
    public void RecorderSessionIsWrittenAndReadBackThroughDataStore()
    {
        var file = Path.Combine(NewDir(), "recording.sdf");
        var speed = new DataRecorderSignal("\\#sys\\IOSignal\\aoSpeed", "Speed", new DataRecorderSignalInfo { DataType = SignalDataType.Int });
        var spray = new DataRecorderSignal("\\#sys\\IOSignal\\doSpray", "Spray", new DataRecorderSignalInfo { DataType = SignalDataType.Bool });
        var recorder = new DataRecorderBase();
        using (var sink = new RecorderDbSink("PaintSink", file, new[] { speed, spray }) { Enabled = true })
        {
            recorder.Sinks.Add(sink);
            recorder.Start();
            recorder.Record(speed, 0.25, 0.1);
            recorder.Record(spray, 1, 0.2);
            recorder.Record(speed, 0.5, 0.3);
            // The sink writes every 200 ms; the count stored at the stop holds what was written by then.
            System.Threading.Thread.Sleep(500);
            recorder.Stop();
            var session = sink.DbContent.GetSessions().Single();
            Assert.Equal(new[] { 0.25, 0.5 }, sink.DbContent.GetNumberLogItems(session.SessionId).Select(i => (double)i.Value));
            Assert.Single(sink.DbContent.GetBitLogItems(session.SessionId));
            Assert.Equal(2, sink.DbContent.GetSignals(session.SessionId).Count);
        }
        // Reopened, the file keeps the session; a session without data is dropped when it ends.
        using (var sink = new RecorderDbSink("PaintSink", file, new[] { speed }) { Enabled = true })
        {
            Assert.Equal(1, sink.NumberSessions);
            recorder.Sinks.Clear();
            recorder.Sinks.Add(sink);
            recorder.Start();
            recorder.Stop();
            Assert.Single(sink.DbContent.GetSessions());
            // A recording stopped before the sink's first write keeps its count, and so stays on reopening.
            recorder.Start();
            recorder.Record(speed, 0.75, 0.1);
            recorder.Stop();
        }
        using (var sink = new RecorderDbSink("PaintSink", file, new[] { speed }))
            Assert.Equal(2, sink.NumberSessions);
    }

    [Fact]
    public void FileDifferenceComparesCacheBaselineAndHome()
    {
        var controller = P009JobTests.NewPaintStation(out _);
        const string module = "Prog1.mod";
        void Write(string dir, params string[] lines) => File.WriteAllLines(Path.Combine(dir, module), lines);
        Write(controller.CacheProgramsDirectory, "MODULE Prog1", "PROC p()", "ENDPROC", "ENDMODULE");
        Write(controller.BaselineProgramsDirectory, "MODULE Prog1", "PROC p()", "ENDPROC", "ENDMODULE");
        Write(controller.ProgramsDirectory, "MODULE Prog1", "PROC p()", "ENDPROC", "ENDMODULE");
        Assert.Equal(LoadAction.LOAD, FileDifference.GetLoadAction(controller, module).LoadAction);
        // Home edited: cache still equals baseline.
        Write(controller.ProgramsDirectory, "MODULE Prog1", "PROC p()", "  MoveL p10;", "  MoveL p20;", "ENDPROC", "ENDMODULE");
        var result = FileDifference.GetLoadAction(controller, module);
        Assert.Equal(LoadAction.DISCARDMERGE, result.LoadAction);
        Assert.Equal(2, result.ChangedLines);
        // A copy that cannot be read, held by another program, is not taken for unchanged.
        using (File.Open(Path.Combine(controller.ProgramsDirectory, module), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            Assert.Equal(LoadAction.NOTAPPLICABLE, FileDifference.GetLoadAction(controller, module).LoadAction);
        // Cache edited too, differently: all three differ.
        Write(controller.CacheProgramsDirectory, "MODULE Prog1", "PROC q()", "ENDPROC", "ENDMODULE");
        Assert.Equal(LoadAction.DISCARDMERGECONTINUE, FileDifference.GetLoadAction(controller, module).LoadAction);
        // A missing copy makes the comparison not applicable.
        File.Delete(Path.Combine(controller.CacheProgramsDirectory, module));
        Assert.Equal(LoadAction.NOTAPPLICABLE, FileDifference.GetLoadAction(controller, module).LoadAction);
    }

    [Fact]
    public void PreferencesAndTemplatesRoundTripThroughXml()
    {
        var xml = new XmlObjectSerialization();
        var template = new PaintTemplate { PaintTemplateName = "Door", PaintTool = "tSpray", PaintSpeed = "v400", PaintStartBrushNumber = 5, Pitch = 0.05 };
        var preferences = new PaintPreferences();
        preferences.Templates.PaintTemplatesList.Add(template);
        var back = xml.DeserializeObject(xml.SerializeObject(preferences).TrimStart('\uFEFF'));
        Assert.Equal("tSpray", back.Templates[0].PaintTool);
        Assert.Equal(5, back.Templates[0].PaintStartBrushNumber);
        var file = Path.Combine(NewDir(), "Door.xml");
        Assert.True(xml.SerializeTemplateToFile(template, file));
        var read = xml.DeSerializeTemplateFromFile(file);
        Assert.Equal("v400", read.PaintSpeed);
        Assert.Equal(0.05, read.Pitch);
        // A brush number out of 0..99 falls back to the default; broken XML gives null.
        read.PaintStartBrushNumber = 120;
        Assert.Equal(2, read.PaintStartBrushNumber);
        Assert.Null(xml.DeserializeObject("<PaintPreferences><Templates>"));
    }

    [Fact]
    public void PaintLicenseIsRefusedByTheHost()
    {
        Assert.False(PaintLicenseValidator.IsLicenseValid("Painting_PowerPac", "2008"));
        Assert.Equal("No License found", PaintLicenseValidator.GetLicenseValidDate());
    }
}
