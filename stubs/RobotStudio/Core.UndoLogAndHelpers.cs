// Stand-in for the host program's API (DRAVEVIO RobotStudio): undo step appending and suspending, the diagnostic log, animation timing, and small RAPID, vector and geometry helpers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class UndoContext
    {
        public bool IsInUndoStep => open.Count > 0;
        public string CurrentUndoStepName => stepNames.Count > 0 ? stepNames.Peek() : null;
        /// <summary>Joins the open step, else reopens the last finished one, else begins a new step.</summary>
        public void AppendToUndoStep(string name)
        {
            if (open.Count == 0 && done.Count > 0) { var last = done.Pop(); open.Push(last.Undo); stepNames.Push(last.Name); }
            else BeginUndoStep(open.Count > 0 ? CurrentUndoStepName : name);
        }
        public void Clear() => done.Clear();
        /// <summary>Changes made until ResumeUndoStep are not recorded.</summary>
        public void SuspendUndoStep() { open.Push(new List<Action>()); stepNames.Push(null); }
        public void ResumeUndoStep() { if (open.Count > 0 && stepNames.Peek() == null) { open.Pop(); stepNames.Pop(); } }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Diagnostics
{
    /// <summary>The host's diagnostic log; entries go to the output log.</summary>
    public static partial class ApplicationLogger
    {
        public static void LogException(Exception exception) => LogException(exception, true);
        public static void LogException(Exception exception, bool showInOutput) => Logger.AddMessage(new LogMessage(exception.ToString(), LogMessageSeverity.Error));
        public static void LogException(string context, Exception exception) => Logger.AddMessage(new LogMessage(context + ": " + exception, LogMessageSeverity.Error));
        public static void LogInfo(string text) => Logger.AddMessage(new LogMessage(text, LogMessageSeverity.Information));
    }
}

namespace RobotStudio.API.Internal
{
    public static partial class ApiServices
    {
        public static GraphicsServices Graphics { get; } = new GraphicsServices();
    }

    public partial class GraphicsServices
    {
        public AnimationService Animation { get; } = new AnimationService();
    }

    /// <summary>Calls a frame action with the animation time from 0 to 1, for the given seconds, until done or aborted.</summary>
    public partial class AnimationService
    {
        private bool aborted;
        public async Task Animate(Action<double> frame, double duration, string name)
        {
            aborted = false;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!aborted)
            {
                double t = duration <= 0 ? 1 : System.Math.Min(1, clock.Elapsed.TotalSeconds / duration);
                frame(t);
                if (t >= 1) break;
                await Task.Delay(15);
            }
        }
        public void Abort() => aborted = true;
    }

    public static partial class ApiExtensionMethods
    {
        /// <summary>The move instruction before this instruction in its path procedure.</summary>
        public static RsMoveInstruction GetPriorMoveInstruction(this RsInstruction instruction)
        {
            var path = instruction.FindParent<RsPathProcedure>();
            return path?.Instructions.Take(path.Instructions.IndexOf(instruction)).OfType<RsMoveInstruction>().LastOrDefault();
        }
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items) { foreach (var i in items) collection.Add(i); }
    }

    /// <summary>RAPID string literals: text in double quotes.</summary>
    public static partial class StringHelper
    {
        public static bool IsRapidString(string value) => value != null && value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\"");
        public static string RemoveDoubleQuotes(string value) => value.Trim('"');
        public static string RapidStringValue(string value) => "\"" + value + "\"";
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public partial class GraphicControl
    {
        public static void UpdateAll() => ActiveGraphicControl?.Invalidate();
    }
}

namespace DRAVEVIO.Robotics.Math
{
    public partial struct Vector3
    {
        public double Angle(Vector3 v) => AngleBetween(v);
        public Vector3 Normalized() { var v = this; v.Normalize(); return v; }
        public bool AlmostEquals(Vector3 v, double tolerance) => Distance(v) <= tolerance;
    }

    public partial struct Matrix4
    {
        /// <summary>Sets values within 1e-12 of zero to zero.</summary>
        public void Clean()
        {
            for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) if (System.Math.Abs(this[r, c]) < 1e-12) this[r, c] = 0;
        }
    }

    public static partial class MathFunctions
    {
        /// <summary>The circle through three points: radius, centre and the normal of its plane; false for points on a line.</summary>
        public static bool ThreePointCircle(Vector3 p1, Vector3 p2, Vector3 p3, out double radius, out Vector3 center, out Vector3 normal)
        {
            Vector3 a = p2 - p1, b = p3 - p1, n = a.Cross(b);
            double d = 2 * n.Dot(n);
            radius = 0; center = p1; normal = n.Normalized();
            if (d < 1e-18) return false;
            center = p1 + (b * a.Dot(a) - a * b.Dot(b)).Cross(n) * (1 / d);
            radius = center.Distance(p1);
            return true;
        }
    }
}
