// Stand-in for the host program's virtual controller objects (DRAVEVIO.Robotics.RobotStudio.Stations): controllers, tasks, RAPID data, paths and instructions held in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsIrc5Controller : ProjectObject
    {
        public RsIrc5Controller() { Tasks = new RsTaskCollection(this); }
        public RsTaskCollection Tasks { get; }
        public BrushColorCollection BrushIndicatorColors { get; } = new BrushColorCollection();
        public string SystemId { get; set; } = Guid.NewGuid().ToString();
    }

    public partial class RsTask : ProjectObject
    {
        public RsTask()
        {
            DataDeclarations = new RsDataDeclarationCollection(this);
            PathProcedures = new RsPathProcedureCollection(this);
            Targets = new ProjectObjectCollection<RsTarget>(this);
        }
        public RsDataDeclarationCollection DataDeclarations { get; }
        public RsPathProcedureCollection PathProcedures { get; }
        public ProjectObjectCollection<RsTarget> Targets { get; }
        public RsWorkObject ActiveWorkObject { get; set; }
        public RsToolData ActiveTool { get; set; }
        public RsPathProcedure ActivePathProcedure { get; set; }
        public Mechanism Mechanism { get; set; }
    }

    public abstract partial class RsDataDeclaration : ProjectObject
    {
        public string ModuleName { get; set; } = "Module1";
        public bool Local { get; set; }
        public RapidStorageType StorageType { get; set; } = RapidStorageType.Persistent;
        /// <summary>The RAPID data type name, e.g. wobjdata.</summary>
        public virtual string DataType => "num";
    }

    public partial class RsWorkObject : RsDataDeclaration
    {
        public override string DataType => "wobjdata";
        public RsWorkObject() { Frame = new Transform(this); ObjectFrame = new Transform(this); }
        public Transform Frame { get; }
        public Transform ObjectFrame { get; }
        public bool RobotHold { get; set; }
        public bool UserFrameProgrammed { get; set; } = true;
        public string UserFrameMechanicalUnit { get; set; } = string.Empty;
    }

    public partial class RsToolData : RsDataDeclaration
    {
        public override string DataType => "tooldata";
        public RsToolData() { Frame = new Transform(this); }
        public Transform Frame { get; }
        public bool RobotHold { get; set; } = true;
    }

    public abstract partial class RsTarget_Base { }

    public partial class RsRobTarget : RsDataDeclaration
    {
        public override string DataType => "robtarget";
        public RsRobTarget() { Frame = new Transform(this); }
        public Transform Frame { get; }
        public ExternalAxisValues ExternalAxes { get; set; } = new ExternalAxisValues();
    }

    public partial class RsJointTarget : RsDataDeclaration
    {
        public override string DataType => "jointtarget";
    }

    /// <summary>A target: a robtarget placed relative to a work object.</summary>
    public partial class RsTarget : ProjectObject
    {
        public RsTarget() { transform = new Transform(this); }
        public RsTarget(RsWorkObject workObject, RsRobTarget robTarget) : this() { WorkObject = workObject; RobTarget = robTarget; Name = robTarget?.Name; }
        public RsWorkObject WorkObject { get; set; }
        public RsRobTarget RobTarget { get; set; }
        private readonly Transform transform;
        /// <summary>The target's frame in its work object, which is its robtarget's frame.</summary>
        public Transform Transform => RobTarget?.Frame ?? transform;
    }

    public partial class RsPathProcedure : ProjectObject
    {
        public RsPathProcedure() { Instructions = new ProjectObjectCollection<RsInstruction>(this); }
        public RsPathProcedure(string name) : this() { Name = name; }
        public ProjectObjectCollection<RsInstruction> Instructions { get; }
        public string ModuleName { get; set; } = "Module1";
        public bool Local { get; set; }
    }

    public partial class RsInstructionArgument : ProjectObject
    {
        public RsInstructionArgument(string name, string value) { Name = name; Value = value; }
        public string Value { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public partial class RsInstruction : ProjectObject
    {
        public RsInstruction() { InstructionArguments = new ProjectObjectCollection<RsInstructionArgument>(this); }
        public ProjectObjectCollection<RsInstructionArgument> InstructionArguments { get; }
    }

    public partial class RsMoveInstruction : RsInstruction
    {
        public MotionType MotionType { get; set; }
    }

    public partial class RsActionInstruction : RsInstruction
    {
    }

    public partial class RsInstructionTemplate : ProjectObject
    {
    }
}
