// Stand-in for the host program's API (DRAVEVIO RobotStudio): what move instructions point to (targets, tool, work object), robot configurations on targets and external axis values with their units.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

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
        public RsMoveInstruction() { }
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

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class AttributeCollection
    {
        /// <summary>False when the key is missing or its value is not a T.</summary>
        public bool TryGetValue<T>(string key, out T value) { var found = this[key] is T t; value = found ? (T)this[key] : default; return found; }
        /// <summary>Adds the attribute, or replaces its value when the key is there.</summary>
        public void Add(string key, object value) => this[key] = value;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Wire
    {
        public T GetInternalParentOfType<T>() where T : ProjectObject => Body as T ?? Body?.FindParent<T>();
    }

    public partial class RsTarget
    {
        private Transform referenceFrame;
        /// <summary>A frame the target's angles are given against; at first the world.</summary>
        public Transform ReferenceFrame => referenceFrame ??= new Transform(null);
    }

    public partial class RsInstructionTemplate
    {
        private ProjectObjectCollection<RsInstructionArgument> instructionArguments;
        /// <summary>The template's arguments with their default values, one per argument name.</summary>
        public ProjectObjectCollection<RsInstructionArgument> InstructionArguments
        {
            get
            {
                if (instructionArguments != null) return instructionArguments;
                instructionArguments = new ProjectObjectCollection<RsInstructionArgument>(this);
                foreach (var name in ArgumentNames) instructionArguments.Add(new RsInstructionArgument(name, DefaultValue(name)));
                return instructionArguments;
            }
        }
    }

    public partial class RsMoveInstruction
    {
        public RsInstructionArgument GetToolArgument() => InstructionArguments["Tool"];
        /// <summary>The arguments whose parameter in the task's description of this instruction has the data type.</summary>
        public RsInstructionArgument[] GetArgumentsByDataType(string dataType)
        {
            var parameters = Task?.InstructionDescriptions[Name]?.InstructionParameterGroups.SelectMany(g => g.InstructionParameters) ?? Enumerable.Empty<RsInstructionParameter>();
            return InstructionArguments.Where(a => parameters.Any(p => p.Name == a.Name && string.Equals(p.DataType, dataType, StringComparison.OrdinalIgnoreCase))).ToArray();
        }
    }
}

namespace RobotStudio.API.Internal
{
    public static partial class ApiExtensionMethods
    {
        public static int GetPathInstructionIndex(this RsInstruction instruction) => (instruction.Parent as RsPathProcedure)?.Instructions.IndexOf(instruction) ?? -1;
    }
}

namespace DRAVEVIO.Robotics.Math
{
    public partial struct Matrix4
    {
        /// <summary>Rotation angles about x, then the new y, then the new z.</summary>
        public Vector3 EulerXYZ
        {
            get
            {
                double sy = System.Math.Max(-1, System.Math.Min(1, z.x));
                return System.Math.Abs(sy) < 1 - 1e-12 ? new Vector3(System.Math.Atan2(-z.y, z.z), System.Math.Asin(sy), System.Math.Atan2(-y.x, x.x)) : new Vector3(System.Math.Atan2(y.z, y.y), System.Math.Asin(sy), 0);
            }
            set
            {
                var r = Identity; r.RotateLocal(Axis.X, value.x); r.RotateLocal(Axis.Y, value.y); r.RotateLocal(Axis.Z, value.z);
                x = r.x; y = r.y; z = r.z;
            }
        }
        /// <summary>Makes the rotation orthonormal again, keeping the x axis and the plane of x and y.</summary>
        public void CleanRigid()
        {
            var t0 = Translation;
            this = FromTwoPointXZ(t0, t0 + new Vector3(x), t0 + new Vector3(x).Cross(new Vector3(y)));
        }
        /// <summary>The rotation relative to a reference frame as angles about x, y and z (x first); the position is kept.</summary>
        public Vector3 GetAngleXYS(Matrix4 reference) => (reference.Inverse() * this).EulerXYZ;
        public Matrix4 SetAngleXYS(Matrix4 reference, Vector3 xys)
        {
            var r = reference.Inverse() * this;
            r.EulerXYZ = xys;
            var m = reference * r;
            m.Translation = Translation;
            return m;
        }
    }
}
