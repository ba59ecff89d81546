// Stand-in for the host program's RAPID objects (DRAVEVIO RobotStudio): name rules and look-ups of a task, instruction descriptions, process templates and instructions built from them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum SystemState { Unknown, Idle, Started }

    public partial class RsIrc5Controller
    {
        public SystemState SystemState { get; set; } = SystemState.Started;
    }

    public partial class RsTask
    {
        public RsInstructionDescriptionCollection InstructionDescriptions { get; } = new RsInstructionDescriptionCollection();
        public RsProcessDefinitionCollection ProcessDefinitions { get; } = new RsProcessDefinitionCollection();
        /// <summary>The joint values of the task's external axes; the stand-in's tasks have none.</summary>
        public double[] GetExternalAxisJointValues() => new double[0];

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        private IEnumerable<(string Name, string Module, bool Local)> Symbols =>
            DataDeclarations.Select(d => (d.Name, d.ModuleName, d.Local)).Concat(PathProcedures.Select(p => (p.Name, p.ModuleName, p.Local)));
        /// <summary>Seen from a module: its own symbols first, then the global ones of other modules.</summary>
        private static T InScope<T>(IEnumerable<T> items, Func<T, (string Name, string Module, bool Local)> s, string name, string module) =>
            items.Where(i => Same(s(i).Name, name) && (Same(s(i).Module, module) || !s(i).Local)).OrderBy(i => Same(s(i).Module, module) ? 0 : 1).FirstOrDefault();
        private static bool IsIdentifier(string name) => name != null && Regex.IsMatch(name, "^[A-Za-z][A-Za-z0-9_]{0,31}$");

        public bool IsValidRapidNameInTaskScope(string name) => IsIdentifier(name) && !Symbols.Any(s => Same(s.Name, name));
        public bool IsValidRapidNameInModuleScope(string moduleName, string name) => IsIdentifier(name) && InScope(Symbols, s => s, name, moduleName).Name == null;
        /// <summary>baseName + separator + the first multiple of step that gives a name free in the task.</summary>
        public string GetValidRapidName(string baseName, string separator, int step)
        {
            for (int n = step; ; n += step) if (IsValidRapidNameInTaskScope(baseName + separator + n)) return baseName + separator + n;
        }
        public RsPathProcedure FindPathProcedureFromModuleScope(string name, string moduleName) => InScope(PathProcedures, p => (p.Name, p.ModuleName, p.Local), name, moduleName);
        public RsDataDeclaration FindDataDeclarationFromModuleScope(string name, string moduleName) => InScope(DataDeclarations, d => (d.Name, d.ModuleName, d.Local), name, moduleName);
        public RsTarget[] FindTargetsByWorkObject(RsWorkObject workObject) => Targets.Where(t => t.WorkObject == workObject).ToArray();
        public RsTarget[] FindTargetsByRobTarget(RsRobTarget robTarget) => Targets.Where(t => t.RobTarget == robTarget).ToArray();
    }

    public partial class RsRobTarget
    {
        public bool IsInline { get; set; }
        public void SetExternalAxes(ExternalAxisValues values, bool all) => ExternalAxes = values;
    }

    public partial class ExternalAxisValues
    {
        public static void SetAxisValues(ref ExternalAxisValues values, double[] axes)
        {
            values.Eax_a = axes[0]; values.Eax_b = axes[1]; values.Eax_c = axes[2]; values.Eax_d = axes[3]; values.Eax_e = axes[4]; values.Eax_f = axes[5];
        }
    }

    public partial class RsInstructionParameter
    {
        public RsInstructionParameter(string name, string dataType) { Name = name; DataType = dataType; }
        public string Name { get; }
        public string DataType { get; }
    }

    public partial class RsInstructionParameterGroup
    {
        public List<RsInstructionParameter> InstructionParameters { get; } = new List<RsInstructionParameter>();
    }

    /// <summary>The signature of a RAPID instruction: its parameters in order, in groups.</summary>
    public partial class RsInstructionDescription : ProjectObject
    {
        public RsInstructionDescription(string name, params RsInstructionParameter[] parameters)
        {
            Name = name;
            var g = new RsInstructionParameterGroup(); g.InstructionParameters.AddRange(parameters);
            InstructionParameterGroups.Add(g);
        }
        public List<RsInstructionParameterGroup> InstructionParameterGroups { get; } = new List<RsInstructionParameterGroup>();
        internal IEnumerable<RsInstructionParameter> Parameters => InstructionParameterGroups.SelectMany(g => g.InstructionParameters);
    }

    public partial class RsInstructionDescriptionCollection : List<RsInstructionDescription>
    {
        public RsInstructionDescription this[string name] => Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        public bool Contains(string name) => this[name] != null;
    }

    /// <summary>A process template: the instruction that a move of each motion type becomes.</summary>
    public partial class RsProcessTemplate : ProjectObject
    {
        public RsProcessTemplate(string name) { Name = name; }
        public Dictionary<MotionType, string> Instructions { get; } = new Dictionary<MotionType, string>();
    }

    public partial class RsProcessDefinition : ProjectObject
    {
        public RsProcessDefinition(string name) { Name = name; }
        public List<RsProcessTemplate> ProcessTemplates { get; } = new List<RsProcessTemplate>();
    }

    public partial class RsProcessDefinitionCollection : List<RsProcessDefinition>
    {
        public bool TryGetProcessDefinition(string name, out RsProcessDefinition definition) => (definition = Find(d => d.Name == name)) != null;
    }

    public partial class RsInstruction
    {
        /// <summary>Names the instruction and gives it one argument per parameter of its description in the task.</summary>
        internal void Describe(RsTask task, string name, Func<RsInstructionParameter, string> value)
        {
            Name = name;
            foreach (var p in task?.InstructionDescriptions[name]?.Parameters ?? Enumerable.Empty<RsInstructionParameter>())
                InstructionArguments.Add(new RsInstructionArgument(p.Name, value(p)) { DataType = p.DataType });
        }
    }

    public partial class RsInstructionArgument
    {
        public string DataType { get; internal set; }
    }

    public partial class RsMoveInstruction
    {
        /// <summary>A move made by the process template: the robtarget, tool and work object go to the arguments of those data types.</summary>
        public RsMoveInstruction(RsTask task, string processDefinition, string processTemplate, MotionType motionType, string workObject, string target, string tool)
        {
            MotionType = motionType;
            string name = null;
            task.ProcessDefinitions.Find(d => d.Name == processDefinition)?.ProcessTemplates.Find(t => t.Name == processTemplate)?.Instructions.TryGetValue(motionType, out name);
            Describe(task, name ?? (motionType == MotionType.Joint ? "MoveJ" : motionType == MotionType.Circular ? "MoveC" : "MoveL"),
                p => p.DataType == "robtarget" ? target : p.DataType == "tooldata" ? tool : p.DataType == "wobjdata" ? workObject : string.Empty);
        }
        public RsInstructionArgument GetWObjArgument() => InstructionArguments.FirstOrDefault(a => a.DataType == "wobjdata");
    }

    public partial class RsActionInstruction
    {
        public RsActionInstruction(RsTask task, string instructionName, string templateName) { Describe(task, instructionName, p => string.Empty); }
    }
}
