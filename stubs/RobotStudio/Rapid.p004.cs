// Stand-in for the host program's API (DRAVEVIO RobotStudio): what move instructions point to (targets, tool, work object), robot configurations on targets and external axis values with their units.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class ExternalAxisValues
    {
        public double[] GetAxisValues() => new[] { Eax_a, Eax_b, Eax_c, Eax_d, Eax_e, Eax_f };
        /// <summary>The values of the given logical axes (7 = Eax_a); other entries give NOT_USED.</summary>
        public double[] GetAxisValues(int[] logicalAxes) => logicalAxes.Select(a => a >= 7 && a <= 12 ? GetAxisValues()[a - 7] : NOT_USED).ToArray();

        /// <summary>Converts between RAPID units (degrees, mm) and SI by the joint type of the task's unit for each axis.</summary>
        internal ExternalAxisValues Convert(RsTask task, bool toSI)
        {
            var v = GetAxisValues();
            foreach (var unit in RsIrc5Controller.FindMechanicalUnitsByTask(task).Where(u => u.Mechanism != null))
            {
                var la = unit.GetLogicalAxis();
                var types = unit.Mechanism.GetJointTypes();
                for (int i = 0; i < la.Length && i < types.Length; i++)
                {
                    if (la[i] < 7 || la[i] > 12 || v[la[i] - 7] == NOT_USED) continue;
                    double f = types[i] == JointType.RotationalJoint ? System.Math.PI / 180 : 0.001;
                    v[la[i] - 7] = toSI ? v[la[i] - 7] * f : v[la[i] - 7] / f;
                }
            }
            var r = new ExternalAxisValues();
            SetAxisValues(ref r, v);
            return r;
        }
    }

    /// <summary>The six robot axis values of a joint target.</summary>
    public partial class RobotAxisValues
    {
        private readonly double[] values;
        public RobotAxisValues(double[] values) { this.values = (double[])values.Clone(); }
        public double[] GetAxisValues() => (double[])values.Clone();
    }

    public partial class RsRobTarget
    {
        private ConfigurationData configurationData = new ConfigurationData();
        private ConfigurationStatus configurationStatus = ConfigurationStatus.NotVerified;
        public ConfigurationData ConfigurationData { get => configurationData; set { var old = configurationData; Project.UndoContext.AddUndoAction(() => configurationData = old); configurationData = value; OnChanged("ConfigurationData"); } }
        public ConfigurationStatus ConfigurationStatus { get => configurationStatus; set { var old = configurationStatus; Project.UndoContext.AddUndoAction(() => configurationStatus = old); configurationStatus = value; OnChanged("ConfigurationStatus"); } }
        /// <summary>The external axes, in SI or as stored in RAPID units (degrees, mm).</summary>
        public ExternalAxisValues GetExternalAxes(bool convertToSI) => convertToSI ? ExternalAxes.Convert(FindParent<RsTask>(), true) : ExternalAxes.Convert(null, false);
        public void SetExternalAxes(ExternalAxisValues values, bool convertFromSI) => ExternalAxes = convertFromSI ? values.Convert(FindParent<RsTask>(), false) : values.Convert(null, false);
        public RsInstruction[] GetReferencingInstructions() =>
            FindParent<RsTask>()?.PathProcedures.SelectMany(p => p.Instructions).OfType<RsMoveInstruction>().Where(m => m.GetAllRobTargets().Contains(this)).ToArray() ?? new RsInstruction[0];
    }

    public partial class RsJointTarget
    {
        /// <summary>Robot axes in degrees, as RAPID stores them.</summary>
        public RobotAxisValues RobotAxes { get; set; } = new RobotAxisValues(new double[6]);
        public ExternalAxisValues ExternalAxes { get; set; } = new ExternalAxisValues { Eax_a = ExternalAxisValues.NOT_USED, Eax_b = ExternalAxisValues.NOT_USED, Eax_c = ExternalAxisValues.NOT_USED, Eax_d = ExternalAxisValues.NOT_USED, Eax_e = ExternalAxisValues.NOT_USED, Eax_f = ExternalAxisValues.NOT_USED };
        public bool Visible { get; set; } = true;
        public RobotAxisValues GetRobotAxes(bool convertToSI) => convertToSI ? new RobotAxisValues(RobotAxes.GetAxisValues().Select(v => v * System.Math.PI / 180).ToArray()) : RobotAxes;
        public ExternalAxisValues GetExternalAxes(bool convertToSI) => ExternalAxes.Convert(convertToSI ? FindParent<RsTask>() : null, convertToSI);
        /// <summary>The mechanism's joint values: the robot axes, then for a seventh axis the arm angle from Eax_a.</summary>
        public double[] GetJointValues(Mechanism mechanism, bool convertToSI = false)
        {
            var v = GetRobotAxes(convertToSI).GetAxisValues().ToList();
            if (mechanism.MultiAxisRobot) v.Insert(2, GetExternalAxes(convertToSI).Eax_a);
            return v.Take(mechanism.NumActiveJoints).ToArray();
        }
        /// <summary>The flange of the task's robot at these joints, in world coordinates.</summary>
        public Matrix4 GetGlobalMatrix()
        {
            var mech = FindParent<RsTask>()?.Mechanism;
            if (mech == null) return Matrix4.Identity;
            var m = mech.CalculateForwardKinematics(GetJointValues(mech, true), out var result);
            return result == ForwardKinematicsResult.Success ? mech.Transform.GlobalMatrix * m : Matrix4.Identity;
        }
    }

    public partial class RsWorkObject
    {
        public Transform UserFrame => Frame;
    }

    public partial class RsTarget
    {
        public bool Visible { get; set; } = true;
    }

    public partial class RsTask
    {
        /// <summary>The task frame in world coordinates.</summary>
        public Matrix4 Frame { get; set; } = Matrix4.Identity;
        public RsTarget[] FindTargets(RsWorkObject workObject, RsRobTarget robTarget) => Targets.Where(t => t.WorkObject == workObject && t.RobTarget == robTarget).ToArray();
    }

    public partial class RsMoveInstruction
    {
        public bool Visible { get; set; } = true;
        public MotionType GetMotionType() => MotionType;
        private RsTask Task => FindParent<RsTask>();
        private T Data<T>(string argument, string defaultName = null) where T : RsDataDeclaration
        {
            var name = InstructionArguments[argument] is RsInstructionArgument a && a.Enabled ? a.Value : defaultName;
            return name == null ? null : Task?.DataDeclarations[name] as T;
        }
        private RsTarget TargetOf(RsRobTarget rt) => rt == null ? null : Task.FindTargets(GetWorkObject(), rt).FirstOrDefault() ?? Task.FindTargetsByRobTarget(rt).FirstOrDefault();
        public RsWorkObject GetWorkObject() => Data<RsWorkObject>("WObj", "wobj0");
        public RsToolData GetToolData() => Data<RsToolData>("Tool", "tool0");
        public RsRobTarget GetToRobTarget() => Data<RsRobTarget>("ToPoint");
        public RsRobTarget GetCirRobTarget() => Data<RsRobTarget>("CirPoint");
        public RsRobTarget GetViaRobTarget() => Data<RsRobTarget>("ViaPoint");
        public RsJointTarget GetToJointTarget() => Data<RsJointTarget>("ToJointPos");
        public RsTarget GetToTarget() => TargetOf(GetToRobTarget());
        public RsTarget GetCirTarget() => TargetOf(GetCirRobTarget());
        public RsTarget GetViaTarget() => TargetOf(GetViaRobTarget());
        public List<RsRobTarget> GetAllRobTargets() => new[] { GetCirRobTarget(), GetViaRobTarget(), GetToRobTarget() }.Where(t => t != null).ToList();

        /// <summary>Whether the task's robot reaches the to-point: in its stored configuration, in another one, or not at all.</summary>
        public ReachabilityState Reachable
        {
            get
            {
                var mech = Task?.Mechanism;
                var target = GetToTarget();
                if (mech == null) return ReachabilityState.Unknown;
                if (target == null) return GetToJointTarget() is RsJointTarget jt && mech.InsideLimits(jt.GetJointValues(mech, true)) ? ReachabilityState.Reachable : ReachabilityState.NotApplicable;
                if (mech.CalculateInverseKinematicsAsync(target, GetToolData(), true).Result != null) return ReachabilityState.Reachable;
                return mech.GetAllConfigurationsAsync(target, GetToolData()).Result.Length > 0 ? ReachabilityState.ReachableWithOtherConfiguration : ReachabilityState.NotReachable;
            }
        }
    }
}
