using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;
using Xunit.Abstractions;

[Collection("Station")]
public class P001ScratchTests : System.IDisposable
{
    readonly ITestOutputHelper o;
    public P001ScratchTests(ITestOutputHelper o) { this.o = o; }
    public void Dispose() => PaintAddin.CloseProcessPac();
    void Dump(TreeNodeCollection nodes, string ind) { foreach (TreeNode n in nodes) { o.WriteLine(ind + n.GetType().Name + " " + n.Text); Dump(n.Nodes, ind + "  "); } }
    [Fact]
    public void Scratch()
    {
        var log = new System.Collections.Generic.List<string>();
        System.AppDomain.CurrentDomain.FirstChanceException += (s, e) => { lock (log) log.Add(e.Exception.GetType().Name + ": " + e.Exception.Message + "\n" + System.Environment.StackTrace); };
        try { Body(); } finally { foreach (var l in log.ToArray()) o.WriteLine(l.Length > 2500 ? l.Substring(0, 2500) : l); }
    }
    void Body()
    {
        var station = P001JobTests.OpenForScratch();
        P001JobTests.NewProgramForScratch("Door");
        var task = station.ActiveTask;
        var proc = task.PathProcedures["mainDoor"];
        foreach (var a in proc.Attributes) o.WriteLine("attr " + a);
        int i = 0;
        foreach (var brush in new[] { "1", null, null, "0" })
        {
            if (brush != null) { var sb = new RsActionInstruction(task, "SetBrush", "Default"); sb.InstructionArguments[0].Value = brush; proc.Instructions.Add(sb); continue; }
            var t = new RsRobTarget { Name = "Paint_" + (10 * ++i), ModuleName = "Door" };
            t.Frame.Matrix = new DRAVEVIO.Robotics.Math.Matrix4(new DRAVEVIO.Robotics.Math.Vector3(0.8 + 0.1 * i, 0, 0.3));
            task.DataDeclarations.Add(t);
            task.Targets.Add(new RsTarget(task.ActiveWorkObject, t));
            proc.Instructions.Add(new RsMoveInstruction(task, "ProcessDefinitions_Paint_0", "Paint", MotionType.Linear, "wobj1", t.Name, "tool1"));
        }
        foreach (System.Collections.DictionaryEntry a in proc.Attributes) o.WriteLine(a.Key + "=" + a.Value);
        Dump(PaintAddin.browserWindow.ActiveTabView.Nodes, "");
        o.WriteLine("----");
        PaintAddin.CloseProcessPac();
        task.ActivePathProcedure = proc;
        P001JobTests.OpenForScratch(station);
        o.WriteLine("vcs " + PaintAddin.myVc.RsVirtControllers.List.Count + " active " + task.ActivePathProcedure?.Name + " prog " + DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.GetProgramNode(station.Irc5Controllers[0])?.Text);
        DRAVEVIO.Robotics.RobotStudio.Logger.Messages.Clear();
        foreach (var pp in station.Irc5Controllers[0].Tasks[0].PathProcedures) o.WriteLine("proc " + pp.Name + " " + pp.Attributes.ContainsAttributeKey("PathInfo") + " " + pp.Instructions.Count);
        DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.LoadProgram();
        o.WriteLine("tabs " + PaintAddin.browserWindow.TabCtrl.TabPages.Count + " same " + (PaintAddin.browserWindow.ActiveTabView == PaintAddin.browserWindow.TabCtrl.TabPages[0].Controls[0]));
        Dump(DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.GetProgramNode(station.Irc5Controllers[0]).Nodes, "P ");
        Dump(PaintAddin.browserWindow.ActiveTabView.Nodes, "");
        foreach (var m in DRAVEVIO.Robotics.RobotStudio.Logger.Messages) o.WriteLine("LOG " + m.Severity + " " + m.Text);
    }
}
