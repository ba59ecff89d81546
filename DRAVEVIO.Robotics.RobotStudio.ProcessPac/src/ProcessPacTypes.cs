using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    /// <summary>
    /// Role of a move in a process path, stored as an int attribute on its target (1 when unset).
    /// </summary>
    public enum PpInstructionType { None = 0, Air = 1, Approach = 2, ProcStart = 3, ProcVia = 4, ProcEnd = 5, Depart = 6 }

    public enum PpPathProcedureType { ServicePath = 0 }

    public enum PpSearchType { None = 0 }

    /// <summary>
    /// Process tool geometry, kept on tool data and targets as serialized XML.
    /// </summary>
    public class ProcessPacToolGeometryProperties
    {
    }

    /// <summary>
    /// Step sizes and wait time of an incremental move-to. Speed 1 is the slowest.
    /// </summary>
    public class IncMoveToSpeedSetting
    {
        public TimeSpan ThreadWaitTime { get; }
        public double MaxDistIpoPos { get; }
        public double MaxDistIpoOri { get; }
        public double MaxJointOri { get; }
        public int Speed { get; }

        public IncMoveToSpeedSetting(int Speed)
            : this(TimeSpan.FromMilliseconds(10), Speed * 0.002, Speed * System.Math.PI / 900, Speed * System.Math.PI / 180, Speed * 2)
        {
        }

        public IncMoveToSpeedSetting(TimeSpan ThreadWaitTime, double MaxDistIpoPos, double MaxDistIpoOri, double MaxJointOri, int Speed)
        {
            this.ThreadWaitTime = ThreadWaitTime;
            this.MaxDistIpoPos = MaxDistIpoPos;
            this.MaxDistIpoOri = MaxDistIpoOri;
            this.MaxJointOri = MaxJointOri;
            this.Speed = Speed;
        }
    }

    /// <summary>
    /// One increment of a joint move.
    /// </summary>
    public class IncJointMove
    {
        public double[] JointValues { get; }

        public IncJointMove(double[] JointValues)
        {
            this.JointValues = JointValues;
        }
    }

    /// <summary>
    /// Walks the increments of a move: robot joints (JointMove) and external axes (EaxJointMove)
    /// advance one entry per call.
    /// </summary>
    public class JointMoveArray
    {
        private int _JointIndex;
        private int _EaxIndex;
        private readonly bool _LongMove;

        public IncJointMove[] JointMove { get; set; }
        public IncJointMove[] EaxJointMove { get; set; }
        public bool MoveComplete { get; private set; }

        /// <summary>
        /// External axes only, in steps of at most MaxStep; 9E+09 entries stay untouched.
        /// </summary>
        public JointMoveArray(double[] Start, double[] To, double MaxStep)
        {
            double max = Start.Zip(To, (s, t) => s == 9E+09 ? 0 : System.Math.Abs(t - s)).DefaultIfEmpty(0).Max();
            int steps = System.Math.Max(1, (int)System.Math.Round(max / MaxStep));
            EaxJointMove = MoveToHelper.GetEaxJointMoveArray(Start, To, steps);
            _LongMove = steps > 1;
        }

        /// <summary>
        /// A move between two tool frames; a short one (under 1 mm and 0.5 degrees) is made in one jump.
        /// </summary>
        public JointMoveArray(Matrix4 Start, Matrix4 End)
        {
            double angle = new Vector3(Start.z).Angle(new Vector3(End.z)) + new Vector3(Start.x).Angle(new Vector3(End.x));
            _LongMove = Start.Translation.Distance(End.Translation) > 0.001 || angle > System.Math.PI / 360;
        }

        public bool MakeIncrementalMove => _LongMove;

        public bool LastMoveIncrement => JointMove != null ? _JointIndex >= JointMove.Length - 1 : _EaxIndex >= EaxJointMove.Length - 1;

        /// <summary>
        /// Next external axis values; with CompletesMove the last entry ends the move.
        /// </summary>
        public double[] GetNexEaxJointValues(bool CompletesMove = false)
        {
            int i = System.Math.Min(_EaxIndex++, EaxJointMove.Length - 1);
            if (CompletesMove && i == EaxJointMove.Length - 1) MoveComplete = true;
            return EaxJointMove[i].JointValues;
        }

        public double[] GetNexJointValues()
        {
            int i = System.Math.Min(_JointIndex++, JointMove.Length - 1);
            if (i == JointMove.Length - 1) MoveComplete = true;
            return JointMove[i].JointValues;
        }
    }

    /// <summary>
    /// Outcome of one move-to. It counts as complete when it was neither cancelled nor failed and
    /// reached its end (a configuration or the end of the animation).
    /// </summary>
    public class MoveToResult
    {
        public MotionType MotionType { get; set; } = MotionType.Linear;
        public ConfigurationData ConfigData { get; set; }
        public bool Canceled { get; set; }
        public bool MoveFailed { get; set; }
        public bool NoSolution { get; set; }
        public double AnimationPointEnd { get; set; }
        public int PathIndex { get; set; } = -1;

        public bool Complete => !Canceled && !MoveFailed && !NoSolution && (ConfigData != null || AnimationPointEnd >= 1);

        public MoveToResult() { }

        public MoveToResult(MotionType MotionType)
        {
            this.MotionType = MotionType;
        }

        public MoveToResult(ConfigurationData ConfigData)
        {
            this.ConfigData = ConfigData;
        }
    }

    /// <summary>
    /// Outcome of a move from a start instruction to an end instruction.
    /// </summary>
    public class SegmentMoveResult
    {
        public string StartPointDisplayName { get; set; } = string.Empty;
        public string ToPointDisplayName { get; set; } = string.Empty;
        public bool MovedFromPresentLocation { get; set; }
        public MoveToResult MoveToResultStart { get; set; } = new MoveToResult();
        public MoveToResult MoveToResultEnd { get; set; } = new MoveToResult();

        public bool Complete => MoveToResultEnd.Complete;

        public SegmentMoveResult() { }

        public SegmentMoveResult(RsMoveInstruction StartInstruction, RsMoveInstruction EndInstruction)
        {
            StartPointDisplayName = StartInstruction?.DisplayName ?? string.Empty;
            ToPointDisplayName = EndInstruction?.DisplayName ?? string.Empty;
        }
    }

    /// <summary>
    /// Joint values that one mechanism was set to in a recorded step.
    /// </summary>
    public class PathSegmentMechanismStep
    {
        public string TaskName { get; }
        public bool TaskMechanism { get; }
        public string MechanismName { get; }
        public double[] JointValues { get; }

        public PathSegmentMechanismStep(string TaskName, bool TaskMechanism, string MechanismName, double[] JointValues)
        {
            this.TaskName = TaskName;
            this.TaskMechanism = TaskMechanism;
            this.MechanismName = MechanismName;
            this.JointValues = (double[])JointValues.Clone();
        }
    }

    public class PathSegmentStep
    {
        public List<PathSegmentMechanismStep> MechanismSteps { get; } = new List<PathSegmentMechanismStep>();

        public void AddMechanismStep(PathSegmentMechanismStep Step)
        {
            MechanismSteps.Add(Step);
        }
    }

    /// <summary>
    /// The steps of the incremental moves made so far, in order.
    /// </summary>
    public static class MoveToSegmentRecorder
    {
        public static List<PathSegmentStep> Steps { get; } = new List<PathSegmentStep>();
    }

    /// <summary>
    /// Runs station edits as one undo step; a failing edit rolls back what it had changed.
    /// </summary>
    public static class ProcessPacHelper
    {
        public static void WithUndo(string UndoStepName, Action Edit)
        {
            Project.UndoContext.BeginUndoStep(UndoStepName);
            Run(Edit);
        }

        /// <summary>
        /// Like WithUndo, but joins the last undo step when possible.
        /// </summary>
        public static void WithUndoAppend(string UndoStepName, Action Edit)
        {
            Project.UndoContext.AppendToUndoStep(UndoStepName);
            Run(Edit);
        }

        private static void Run(Action Edit)
        {
            try
            {
                Edit();
            }
            catch
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
                throw;
            }
            Project.UndoContext.EndUndoStep();
        }
    }

    /// <summary>
    /// A RAPID partdata record read from its initial expression, e.g. [1,"Part",[0,0,0]]; a text
    /// that is no record throws.
    /// </summary>
    public class PartData
    {
        private readonly List<string> _Components = new List<string>();

        public PartData(string InitialExpression)
        {
            string text = InitialExpression.Trim();
            if (!text.StartsWith("[") || !text.EndsWith("]"))
            {
                throw new FormatException("Not a RAPID record: " + InitialExpression);
            }
            int depth = 0, start = 1;
            for (int i = 1; i < text.Length - 1; i++)
            {
                if (text[i] == '[') depth++;
                else if (text[i] == ']') depth--;
                else if (text[i] == ',' && depth == 0) { _Components.Add(text.Substring(start, i - start)); start = i + 1; }
            }
            _Components.Add(text.Substring(start, text.Length - 1 - start));
        }
    }
}
