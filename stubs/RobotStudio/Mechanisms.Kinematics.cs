// Stand-in for the host program's API (DRAVEVIO RobotStudio): mechanisms as joint chains with forward and numeric inverse kinematics, robot configurations and mechanical units.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum JointType { RotationalJoint, LinearJoint }
    public enum ForwardKinematicsResult { Success, Invalid, NoError = Success }
    public enum ConfigurationStatus { None, NotVerified, Verified, Solved, CouldNotSolve, NoSolutions, NotApplicable, OnlyShapeSwitch, StbsaSwitchOn, Specified, ValidButNotChecked, PathReady, ToApproach, Executed, Done }
    public enum ReachabilityState { Unknown, Reachable, NotReachable, Unreachable, OutOfReach, ConfigurationError, ReachableWithOtherConfiguration, ReachableBySkipping, UnreachableWithCurrentConfig, TemporarilyUnreachable, NotApplicable }
    public enum MechanicalUnitType { Robot, Tool, ExternalAxis, ExternalAxisSingle, ExternalAxisManipulator, ExternalAxisRobot, LinearTrack }
    public enum MechanicalUnitActivationMode { Off, On, Active }

    /// <summary>A joint: its fixed frame relative to the previous joint, then a turn about or a move along its z axis.</summary>
    public partial class MechanismJoint
    {
        public MechanismJoint(JointType type, Matrix4 offset, double min, double max) { Type = type; Offset = offset; Min = min; Max = max; }
        public JointType Type { get; }
        public Matrix4 Offset { get; }
        public double Min { get; }
        public double Max { get; }
        internal Matrix4 Motion(double v) => Type == JointType.LinearJoint ? new Matrix4(new Vector3(0, 0, v)) : new Matrix4(new Vector3(), new Vector3(0, 0, v));
    }

    /// <summary>A robot configuration: the quadrants of axes 1, 4 and 6, the sign of axis 5, and the joint values it came from.</summary>
    public partial class ConfigurationData
    {
        private readonly double[] joints = new double[0];
        public ConfigurationData() { }
        public ConfigurationData(double[] joints)
        {
            this.joints = (double[])joints.Clone();
            int Q(int i) => i < joints.Length ? (int)System.Math.Floor(joints[i] / (System.Math.PI / 2) + 1e-9) : 0;
            Cf1 = Q(0); Cf4 = Q(3); Cf6 = Q(5); Cfx = joints.Length > 4 && joints[4] < 0 ? 1 : 0;
        }
        public int Cf1 { get; set; }
        public int Cf4 { get; set; }
        public int Cf6 { get; set; }
        public int Cfx { get; set; }
        /// <summary>Empty when the configuration was not taken from joint values.</summary>
        public double[] GetJointValues() => (double[])joints.Clone();
        public override string ToString() => $"[{Cf1},{Cf4},{Cf6},{Cfx}]";
        public override bool Equals(object obj) => obj is ConfigurationData c && c.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();
        public static bool operator ==(ConfigurationData a, ConfigurationData b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ConfigurationData a, ConfigurationData b) => !(a == b);
    }

    public partial class Mechanism
    {
        private double[] jointValues;
        public List<MechanismJoint> Joints { get; } = new List<MechanismJoint>();
        /// <summary>The flange frame relative to the last joint.</summary>
        public Matrix4 Flange { get; set; } = Matrix4.Identity;
        public int NumActiveJoints => Joints.Count;
        /// <summary>A robot with a seventh axis that turns its arm plane.</summary>
        public bool MultiAxisRobot => MechanismType == MechanismType.Robot && Joints.Count == 7;
        public bool Highlighted { get; private set; }
        public void Highlight(bool on, System.Drawing.Color color) { Highlighted = on; }

        public double[] GetJointValues() => (double[])(jointValues ??= new double[Joints.Count]).Clone();
        public JointType[] GetJointTypes() => Joints.Select(j => j.Type).ToArray();
        public void GetJointLimits(double[] values, out double[] min, out double[] max) { min = Joints.Select(j => j.Min).ToArray(); max = Joints.Select(j => j.Max).ToArray(); }
        public bool InsideLimits(double[] values) => values != null && values.Length == Joints.Count && Joints.Select((j, i) => values[i] >= j.Min - 1e-9 && values[i] <= j.Max + 1e-9).All(b => b);

        /// <summary>Sets the joints when they are inside the limits; the change joins the open undo step.</summary>
        public Task<bool> SetJointValuesAsync(double[] values, bool updateController = false)
        {
            if (!InsideLimits(values)) return System.Threading.Tasks.Task.FromResult(false);
            var old = GetJointValues();
            Project.UndoContext.AddUndoAction(() => jointValues = old);
            jointValues = (double[])values.Clone();
            OnChanged("JointValues");
            JointValuesChanged?.Invoke(this, EventArgs.Empty);
            return System.Threading.Tasks.Task.FromResult(true);
        }

        /// <summary>The frame of joint index (after its motion) relative to the base.</summary>
        public bool GetJointTransform(int index, double[] values, ref Matrix4 frame)
        {
            if (index < 0 || index >= Joints.Count || values.Length < Joints.Count) return false;
            var m = Matrix4.Identity;
            for (int i = 0; i <= index; i++) m = m * Joints[i].Offset * Joints[i].Motion(values[i]);
            frame = m;
            return true;
        }
        public Matrix4 GetJointTransform(int index) { var m = Matrix4.Identity; GetJointTransform(index, GetJointValues(), ref m); return m; }

        /// <summary>The flange in the base frame.</summary>
        public Matrix4 CalculateForwardKinematics(double[] values, out ForwardKinematicsResult result)
        {
            var m = Matrix4.Identity;
            result = values != null && values.Length == Joints.Count && GetJointTransform(Joints.Count - 1, values, ref m) ? ForwardKinematicsResult.Success : ForwardKinematicsResult.Invalid;
            return m * Flange;
        }

        public ConfigurationData GetConfiguration() => new ConfigurationData(GetJointValues());
        public ConfigurationData GetConfiguration(double[] values) => new ConfigurationData(values);

        /// <summary>Joints that put tool at pose (both in the base frame), searched from the seed; null when out of reach (or limits).</summary>
        public double[] SolveInverseKinematics(Matrix4 pose, Matrix4 tool, double[] seed, bool checkLimits = true)
        {
            var q = (double[])seed.Clone();
            int n = Joints.Count;
            double[] Error(double[] v)
            {
                var m = CalculateForwardKinematics(v, out _) * tool;
                var r = new Vector3(m.x).Cross(new Vector3(pose.x)) + new Vector3(m.y).Cross(new Vector3(pose.y)) + new Vector3(m.z).Cross(new Vector3(pose.z));
                var p = pose.Translation - m.Translation;
                return new[] { p.x, p.y, p.z, r.x / 2, r.y / 2, r.z / 2 };
            }
            for (int it = 0; it < 200; it++)
            {
                var e = Error(q);
                if (e.Sum(x => x * x) < 1e-14) return !checkLimits || InsideLimits(q) ? q : null;
                var J = new double[6, n];
                for (int j = 0; j < n; j++)
                {
                    var d = (double[])q.Clone(); d[j] += 1e-6;
                    var ed = Error(d);
                    for (int k = 0; k < 6; k++) J[k, j] = (e[k] - ed[k]) / 1e-6;
                }
                var A = new double[6, 7];
                for (int r = 0; r < 6; r++) { for (int c = 0; c < 6; c++) { double s = r == c ? 1e-6 : 0; for (int j = 0; j < n; j++) s += J[r, j] * J[c, j]; A[r, c] = s; } A[r, 6] = e[r]; }
                var y = SolveLinear(A);
                for (int j = 0; j < n; j++) { double s = 0; for (int k = 0; k < 6; k++) s += J[k, j] * y[k]; q[j] += s; }
            }
            return null;
        }

        private static double[] SolveLinear(double[,] a)
        {
            for (int c = 0; c < 6; c++)
            {
                int p = Enumerable.Range(c, 6 - c).OrderByDescending(r => System.Math.Abs(a[r, c])).First();
                for (int k = 0; k < 7; k++) { var t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
                for (int r = 0; r < 6; r++) if (r != c) { double f = a[r, c] / a[c, c]; for (int k = c; k < 7; k++) a[r, k] -= f * a[c, k]; }
            }
            return Enumerable.Range(0, 6).Select(r => a[r, 6] / a[r, r]).ToArray();
        }

        /// <summary>Seeds for the different configurations: the given joints, axis 1 turned half round, and the wrist flipped.</summary>
        private IEnumerable<double[]> Seeds(double[] seed)
        {
            foreach (var d1 in new[] { 0, System.Math.PI, -System.Math.PI })
                foreach (var flip in new[] { false, true })
                {
                    var s = (double[])seed.Clone();
                    if (s.Length > 0) s[0] += d1;
                    if (flip && s.Length > 5) { s[3] += System.Math.PI; s[4] = -s[4]; s[5] += System.Math.PI; }
                    yield return s;
                }
        }

        /// <summary>Every configuration that reaches the pose, one solution each.</summary>
        public ConfigurationData[] GetAllConfigurations(Matrix4 pose, Matrix4 tool)
        {
            return Seeds(GetJointValues()).Select(s => SolveInverseKinematics(pose, tool, s)).Where(q => q != null)
                .Select(q => new ConfigurationData(q)).GroupBy(c => c.ToString()).Select(g => g.First()).ToArray();
        }

        public Task<double[]> CalculateInverseKinematicsAsync(Matrix4 pose, Matrix4 tool, bool fixedObject) => System.Threading.Tasks.Task.FromResult(SolveInverseKinematics(pose, tool, GetJointValues()));
        public Task<double[]> CalculateInverseKinematicsAsync(Matrix4 pose, double[] seed, double[] externalAxes, Matrix4 tool, bool fixedObject) => System.Threading.Tasks.Task.FromResult(SolveInverseKinematics(pose, tool, seed));
        public Task<bool> CanReachAsync(Matrix4 pose, Matrix4 tool) => System.Threading.Tasks.Task.FromResult(GetAllConfigurations(pose, tool).Length > 0);

        /// <summary>The target's pose in the base frame, for the tool; with a stationary tool the roles of target and tool swap.</summary>
        private (Matrix4 Pose, Matrix4 Tool) PoseOf(RsTarget target, RsToolData tool)
        {
            var baseInv = Transform.GlobalMatrix.Inverse();
            if (tool == null || tool.RobotHold) return (baseInv * target.Transform.GlobalMatrix, tool?.Frame.Matrix ?? Matrix4.Identity);
            return (baseInv * tool.Frame.GlobalMatrix, target.Transform.GlobalMatrix.Inverse());
        }

        /// <summary>With useConfiguration, only a solution in the target's stored configuration is accepted.</summary>
        public Task<double[]> CalculateInverseKinematicsAsync(RsTarget target, RsToolData tool, bool useConfiguration)
        {
            var (pose, t) = PoseOf(target, tool);
            var stored = target.RobTarget?.ConfigurationData;
            if (!useConfiguration || stored == null) return System.Threading.Tasks.Task.FromResult(SolveInverseKinematics(pose, t, GetJointValues()));
            return System.Threading.Tasks.Task.FromResult(GetAllConfigurations(pose, t).FirstOrDefault(c => c == stored)?.GetJointValues());
        }

        public Task<ConfigurationData[]> GetAllConfigurationsAsync(RsTarget target, RsToolData tool, bool sort = false)
        {
            var (pose, t) = PoseOf(target, tool);
            return System.Threading.Tasks.Task.FromResult(GetAllConfigurations(pose, t));
        }
        public Task<ConfigurationData[]> GetAllConfigurationsAsync(RsMoveInstruction instruction, bool sort = false) => GetAllConfigurationsAsync(instruction.GetToTarget(), instruction.GetToolData(), sort);
        /// <summary>The configurations for the flange's present pose.</summary>
        public Task<ConfigurationData[]> GetAllConfigurationsAsync() => System.Threading.Tasks.Task.FromResult(GetAllConfigurations(CalculateForwardKinematics(GetJointValues(), out _), Matrix4.Identity));
    }

    /// <summary>A mechanism as the controller sees it: which of its joints are which logical axes (1-6 robot, 7-12 external).</summary>
    public partial class RsMechanicalUnit : ProjectObject
    {
        public RsMechanicalUnit() { BaseFrame = new Transform(this); }
        public Mechanism Mechanism { get; set; }
        public RsTask Task { get; set; }
        public MechanicalUnitType MechanicalUnitType { get; set; }
        public MechanicalUnitActivationMode ActivationMode { get; set; } = MechanicalUnitActivationMode.Active;
        public bool ActivationAllowed { get; set; } = true;
        public Transform BaseFrame { get; }
        public int[] LogicalAxes { get; set; } = new int[0];
        public int[] GetLogicalAxis() => (int[])LogicalAxes.Clone();
        /// <summary>The mechanism joint (0-based) of each logical axis.</summary>
        public int[] GetMechanismJointIndex() => LogicalAxes.Select((a, i) => i).ToArray();
        /// <summary>The joint numbers (1-based) the unit uses.</summary>
        public int[] GetActiveJoints() => LogicalAxes.Select((a, i) => i + 1).Where(j => LogicalAxes[j - 1] != -1).ToArray();
        public bool IsConveyor() => Mechanism is Conveyor;
    }

    public partial class RsIrc5Controller
    {
        public static RsMechanicalUnit[] FindMechanicalUnitsByTask(RsTask task) =>
            (task?.Parent as RsIrc5Controller)?.MechanicalUnits.Where(u => u.Task == task).ToArray() ?? new RsMechanicalUnit[0];
    }
}

namespace RobotStudio.API.Internal
{
    public static partial class MechanismHelper
    {
        /// <summary>The task's units switched on (Active and On both count) or off.</summary>
        public static RsMechanicalUnit[] GetMechanicalUnitsOfMode(RsTask task, MechanicalUnitActivationMode mode) =>
            RsIrc5Controller.FindMechanicalUnitsByTask(task).Where(u => (u.ActivationMode == MechanicalUnitActivationMode.Off) == (mode == MechanicalUnitActivationMode.Off)).ToArray();
        public static RsMechanicalUnit[] GetMechanicalUnits(Mechanism mechanism) =>
            Station.ActiveStation?.Irc5Controllers.SelectMany(c => c.MechanicalUnits).Where(u => u.Mechanism == mechanism).ToArray() ?? new RsMechanicalUnit[0];

        /// <summary>Sets the task's external axes to the target's values (9E+09 leaves an axis where it is).</summary>
        public static async Task JumpEaxAsync(RsTarget target)
        {
            var task = target.FindParent<RsTask>();
            var eax = target.RobTarget.GetExternalAxes(true).GetAxisValues();
            foreach (var unit in GetMechanicalUnitsOfMode(task, MechanicalUnitActivationMode.Active).Where(u => u.Mechanism != null && u.Mechanism != task.Mechanism))
            {
                var jv = unit.Mechanism.GetJointValues();
                var la = unit.GetLogicalAxis();
                for (int i = 0; i < la.Length && i < jv.Length; i++) if (la[i] >= 7 && eax[la[i] - 7] != ExternalAxisValues.NOT_USED) jv[i] = eax[la[i] - 7];
                await unit.Mechanism.SetJointValuesAsync(jv);
            }
        }
    }

    public static partial class MechanismExtensions
    {
        /// <summary>The track or gantry that carries the mechanism, and the mechanism's base relative to the carrier's flange.</summary>
        public static Mechanism GetTrackAndOffset(this Mechanism mechanism, out Matrix4 offset)
        {
            var carrier = mechanism.FindParent<Mechanism>();
            offset = carrier == null ? Matrix4.Identity : carrier.CalculateForwardKinematics(carrier.GetJointValues(), out _).Inverse() * mechanism.Transform.Matrix;
            return carrier;
        }
    }

    public static partial class ControllerHelper
    {
        /// <summary>
        /// The arm plane of a seven-axis robot: its frame at the elbow (model and world), the arm angle (joint 3, the
        /// seventh axis in RAPID order) and the elbow angle. False for other mechanisms.
        /// </summary>
        public static bool GetArmPlaneInfo(Mechanism mechanism, ref Matrix4 model, ref Matrix4 world, ref double armAngle, ref double jointAngle, ref int configuration)
        {
            if (!mechanism.MultiAxisRobot) return false;
            var jv = mechanism.GetJointValues();
            mechanism.GetJointTransform(3, jv, ref model);
            world = mechanism.Transform.GlobalMatrix * model;
            armAngle = jv[2];
            jointAngle = jv[3];
            configuration = mechanism.GetConfiguration().Cfx;
            return true;
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Mechanism
    {
        public double[] HomePosition { get; set; }
        public double[] GetHomePosition() => (double[])(HomePosition ?? new double[Joints.Count]).Clone();
        public bool SetJointValues(double[] values, bool updateController) => SetJointValuesAsync(values, updateController).Result;
    }

    /// <summary>A component attached to a link of another, so that it moves with it.</summary>
    public partial class Attachment
    {
        public ProjectObject AttachmentParent { get; set; }
        public ProjectObject AttachmentChild { get; set; }
    }

    public partial class Station
    {
        public List<Attachment> Attachments { get; } = new List<Attachment>();
    }

    public partial class ExternalAxisValues
    {
        /// <summary>Sets the axes named by logical axis numbers (7 = Eax_a) to the values.</summary>
        public static void SetAxisValues(ref ExternalAxisValues values, double[] axisValues, int[] logicalAxes)
        {
            var v = values.GetAxisValues();
            for (int i = 0; i < logicalAxes.Length && i < axisValues.Length; i++) if (logicalAxes[i] >= 7 && logicalAxes[i] <= 12) v[logicalAxes[i] - 7] = axisValues[i];
            SetAxisValues(ref values, v);
        }
    }
}
