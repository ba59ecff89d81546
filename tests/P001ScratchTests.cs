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
        DRAVEVIO.Robotics.RobotStudio.Logger.Messages.Clear();
        try { new P001JobTests().InsertEventAddsASetBrushAtThePickBetweenTwoPaintTargets(); }
        finally
        {
            Dump(PaintAddin.browserWindow.ActiveTabView.Nodes, "");
            var ed = DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser.addEvent;
            foreach (var f in ed.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                if (f.FieldType == typeof(double) || f.FieldType == typeof(int) || f.FieldType == typeof(bool)) o.WriteLine("F " + f.Name + "=" + f.GetValue(ed));
            foreach (var m in DRAVEVIO.Robotics.RobotStudio.Logger.Messages) o.WriteLine("LOG " + m.Severity + " " + m.Text);
            foreach (var i in Station.ActiveStation.ActiveTask.PathProcedures["mainDoor"].Instructions) o.WriteLine("I " + i.Name + " " + string.Join(",", i.InstructionArguments.Select(a => a.Value)));
        }
    }
}
