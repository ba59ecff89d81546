// Stand-in for the host program's RAPID objects (DRAVEVIO RobotStudio): name rules and look-ups of a task, instruction descriptions, process templates and instructions built from them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsTask
    {
        public RsProcessDefinitionCollection ProcessDefinitions { get; } = RsProcessDefinitionCollection.CreateDefault();

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        private static bool IsIdentifier(string name) => name != null && Regex.IsMatch(name, "^[A-Za-z][A-Za-z0-9_]{0,31}$");
        /// <summary>The names that code in a module sees: its own symbols and the global ones of every module.</summary>
        private IEnumerable<string> VisibleNames(string moduleName) =>
            DataDeclarations.Where(d => moduleName == null || Same(d.ModuleName, moduleName) || !d.Local).Select(d => d.Name)
            .Concat(PathProcedures.Where(p => moduleName == null || Same(p.ModuleName, moduleName) || !p.Local).Select(p => p.Name));

        public bool IsValidRapidNameInTaskScope(string name) => IsIdentifier(name) && !VisibleNames(null).Any(n => Same(n, name));
        public bool IsValidRapidNameInModuleScope(string moduleName, string name) => IsIdentifier(name) && !VisibleNames(moduleName).Any(n => Same(n, name));
        /// <summary>baseName + separator + the first multiple of step that gives a name free in the task.</summary>
        public string GetValidRapidName(string baseName, string separator, int step)
        {
            for (int n = step; ; n += step) if (IsValidRapidNameInTaskScope(baseName + separator + n)) return baseName + separator + n;
        }
        public RsPathProcedure FindPathProcedureFromModuleScope(string name, string moduleName) =>
            PathProcedures.FirstOrDefault(p => Same(p.Name, name) && Same(p.ModuleName, moduleName)) ?? PathProcedures.FirstOrDefault(p => Same(p.Name, name) && !p.Local);
        public RsTarget[] FindTargetsByWorkObject(RsWorkObject workObject) => Targets.Where(t => t.WorkObject == workObject).ToArray();
    }

    public partial class RsRobTarget
    {
        public bool IsInline { get; set; }
    }

    public partial class RsInstructionParameter
    {
        public RsInstructionParameter(string name, string dataType) { Name = name; DataType = dataType; }
        public string Name { get; }
        public string DataType { get; }
    }

    public partial class RsInstructionParameterGroup
    {
        public RsInstructionParameterGroup(params RsInstructionParameter[] parameters) { InstructionParameters.AddRange(parameters); }
        public List<RsInstructionParameter> InstructionParameters { get; } = new List<RsInstructionParameter>();
    }

    public abstract partial class RsInstructionDescription
    {
        public List<RsInstructionParameterGroup> InstructionParameterGroups { get; } = new List<RsInstructionParameterGroup>();
    }

    public partial class RsProcessTemplate : ProjectObject
    {
    }

    public partial class RsProcessDefinitionCollection : List<RsProcessDefinition>
    {
        public bool TryGetProcessDefinition(string name, out RsProcessDefinition definition) => (definition = Find(d => d.Name == name)) != null;
    }

    public partial class RsMoveInstruction
    {
        /// <summary>A move made by a process template of the task (the plain moves when it has none); the robtarget, tool and work object fill its arguments.</summary>
        public RsMoveInstruction(RsTask task, string processDefinition, string processTemplate, MotionType motionType, string workObject, string target, string tool)
        {
            ProcessDefinitionName = processDefinition; ProcessTemplateName = processTemplate;
            var template = task.ProcessDefinitions.Find(d => d.Name == processDefinition)?.ProcessTemplates.Find(t => t.Name == processTemplate)?.GetTemplate(motionType);
            SetInstructionTemplate(template ?? GetProcessTemplate().GetTemplate(motionType));
            foreach (var (arg, value) in new[] { ("ToPoint", target), ("Tool", tool), ("WObj", workObject) })
                if (InstructionArguments[arg] != null) InstructionArguments[arg].Value = value;
        }
        public RsInstructionArgument GetWObjArgument() => InstructionArguments["WObj"];
    }

    public partial class RsActionInstruction
    {
        /// <summary>An action instruction with one empty argument per parameter of its description in the task.</summary>
        public RsActionInstruction(RsTask task, string instructionName, string templateName)
        {
            Name = instructionName;
            foreach (var p in task.InstructionDescriptions[instructionName]?.InstructionParameterGroups.SelectMany(g => g.InstructionParameters) ?? Enumerable.Empty<RsInstructionParameter>())
                InstructionArguments.Add(new RsInstructionArgument(p.Name, string.Empty));
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsProcessDefinition : ProjectObject
    {
        public RsProcessDefinition() { }
        public RsProcessDefinition(string name) { Name = name; }
        public List<RsProcessTemplate> ProcessTemplates { get; } = new List<RsProcessTemplate>();
    }
}
