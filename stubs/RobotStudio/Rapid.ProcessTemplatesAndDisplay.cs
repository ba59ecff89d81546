// Stand-in for the host program's API (DRAVEVIO RobotStudio): the process templates and instruction descriptions that a process definition file names, how moves and actions show, and the numeric box's text entry.
using System;
using System.Linq;
using System.Xml;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsTask
    {
        /// <summary>Reads the definition's ProcessTemplate elements and their InstructionTemplate elements (MotionType, Arguments as a comma list, each "Name" or "Name:=default value").</summary>
        private static RsProcessDefinition ImportProcessTemplates(XmlReader reader, RsProcessDefinition definition)
        {
            RsProcessTemplate template = null;
            using (var sub = reader.ReadSubtree())
                while (sub.Read())
                {
                    if (sub.NodeType != XmlNodeType.Element || sub.GetAttribute("Name") is not string name) continue;
                    if (sub.LocalName.EndsWith("ProcessTemplate")) definition.ProcessTemplates.Add(template = new RsProcessTemplate { Name = name });
                    else if (sub.LocalName.EndsWith("InstructionTemplate") && template != null)
                    {
                        var t = new RsInstructionTemplate { Name = name, MotionType = (MotionType)Enum.Parse(typeof(MotionType), sub.GetAttribute("MotionType") ?? "Linear") };
                        foreach (var a in (sub.GetAttribute("Arguments") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Split(new[] { ":=" }, 2, StringSplitOptions.None)))
                        {
                            t.ArgumentNames.Add(a[0]);
                            if (a.Length > 1) t.DefaultValues[a[0]] = a[1];
                        }
                        template.Templates[t.MotionType] = t;
                        template.ActiveMotionType = t.MotionType;
                    }
                }
            return definition;
        }

        /// <summary>A MoveInstructionDescription element (MotionType) describes a move, any other an action with the comma-listed Arguments.</summary>
        private static RsInstructionDescription ImportInstructionDescription(XmlReader reader, string name) =>
            reader.LocalName.StartsWith("Move") ? new RsMoveInstructionDescription(name, (MotionType)Enum.Parse(typeof(MotionType), reader.GetAttribute("MotionType") ?? "Linear"))
                : (RsInstructionDescription)new RsActionInstructionDescription(name, reader.GetAttribute("Arguments"));
    }

    public partial class RsMoveInstruction
    {
        /// <summary>As the browser shows a move: its name and the target it goes to.</summary>
        public override string DisplayName => Name + " " + (InstructionArguments["ToPoint"] ?? InstructionArguments["ToJointPos"])?.Value;
    }

    public partial class RsActionInstruction
    {
        /// <summary>As the browser shows an action: its name, its first argument's value, then each further argument that has a value as
        /// RAPID's optional argument, spaced out: "SetBrush 1 \ X:=150".</summary>
        public override string DisplayName => string.Join(" ", new[] { Name }.Concat(InstructionArguments.Where(a => a.Enabled && !string.IsNullOrEmpty(a.Value))
            .Select(a => a == InstructionArguments.FirstOrDefault() ? a.Value : "\\ " + a.Name + ":=" + a.Value)));
    }

    public partial class RsActionInstructionDescription
    {
        /// <summary>A description whose one parameter group holds the comma-listed arguments.</summary>
        public RsActionInstructionDescription(string name, string arguments) : this(name)
        {
            if (!string.IsNullOrEmpty(arguments))
                InstructionParameterGroups.Add(new RsInstructionParameterGroup(arguments.Split(',').Select(a => new RsInstructionParameter(a, "num")).ToArray()));
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public partial class NumericTextBox
    {
        /// <summary>The host's box is a composite of its text entry and its label; here the entry holds the same text.</summary>
        public NumericTextBox()
        {
            var entry = new System.Windows.Forms.TextBox { Visible = false };
            Controls.Add(entry);
            Controls.Add(new System.Windows.Forms.Label { Visible = false });
            TextChanged += (s, e) => entry.Text = Text;
        }
    }
}
