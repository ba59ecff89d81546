// Stand-in for the host program's API (DRAVEVIO RobotStudio): synchronization of a task's procedures and data with its virtual controller (the controller stand-in's RAPID), written and read as RAPID text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Math;
using VC = DRAVEVIO.Robotics.Controllers;
using RapidDomain = DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsTask
    {
        /// <summary>RAPID's optional move arguments, written as \Name:=value; the others go by position.</summary>
        private static readonly string[] optionalArguments = { "ID", "T", "V", "Z", "Inpos", "WObj", "TLoad", "Conc" };

        /// <summary>Copies the data (path "module/name") between the station and the virtual controller's module; false when the source lacks it.</summary>
        public bool SyncData(string path, SyncDirection direction, IList messages)
        {
            var (module, name, vc) = SyncTarget(path);
            if (direction == SyncDirection.ToController)
            {
                var data = DataDeclarations.FirstOrDefault(d => Same(d.ModuleName, module) && Same(d.Name, name));
                // BASE and the other system modules hold the controller's built-in data, which stays as it is.
                if (Same(module, "BASE") || vc?.FindModule(module)?.IsSystem == true) return false;
                if (data == null || vc == null) return NotSynchronized(messages, path);
                vc.Put(module, ToRapid(data));
                return data.Synchronize = true;
            }
            var decl = vc?.FindModule(module)?.Data.FirstOrDefault(d => Same(d.Name, name));
            var v = decl?.GetValue();
            var found = DataDeclarations.FirstOrDefault(d => Same(d.Name, name)) ?? (v is RapidDomain.RobTarget ? new RsRobTarget() : v is RapidDomain.WobjData ? new RsWorkObject() : v is RapidDomain.ToolData ? (RsDataDeclaration)new RsToolData() : null);
            if (decl == null || found == null) return NotSynchronized(messages, path);
            found.Name = decl.Name; found.ModuleName = module; found.Local = decl.IsLocal;
            found.StorageType = decl.Storage == "CONST" ? RapidStorageType.Constant : decl.Storage == "VAR" ? RapidStorageType.Variable : RapidStorageType.Persistent;
            if (v is RapidDomain.RobTarget rt && found is RsRobTarget t)
            {
                t.Frame.Matrix = ToMatrix(new RapidDomain.Pose { Trans = rt.Trans, Rot = rt.Rot });
                t.ConfigurationData = new ConfigurationData { Cf1 = rt.Robconf.Cf1, Cf4 = rt.Robconf.Cf4, Cf6 = rt.Robconf.Cf6, Cfx = rt.Robconf.Cfx };
            }
            else if (v is RapidDomain.WobjData w && found is RsWorkObject o)
            {
                o.RobotHold = w.Robhold; o.UserFrameProgrammed = w.Ufprog; o.UserFrameMechanicalUnit = w.Ufmec;
                o.Frame.Matrix = ToMatrix(w.Uframe); o.ObjectFrame.Matrix = ToMatrix(w.Oframe);
            }
            else if (v is RapidDomain.ToolData td && found is RsToolData tool) { tool.RobotHold = td.Robhold; tool.Frame.Matrix = ToMatrix(td.Tframe); }
            if (!DataDeclarations.Contains(found)) DataDeclarations.Add(found);
            return found.Synchronize = true;
        }

        /// <summary>Copies a procedure (path "module/name") between the station and the virtual controller's module; false when the source lacks it.
        /// From the controller, its instructions replace the procedure's, and the targets, work objects and tools they name come along.</summary>
        public bool SyncPathProcedure(string path, SyncDirection direction, IList changes, ProgressNotification progress = null, double progressStart = 0, double progressEnd = 1)
        {
            var (module, name, vc) = SyncTarget(path);
            var procedure = PathProcedures.FirstOrDefault(p => Same(p.ModuleName, module) && Same(p.Name, name));
            if (direction == SyncDirection.ToController)
            {
                if (procedure == null || vc == null) return NotSynchronized(changes, path);
                vc.Put(module, "PROC " + procedure.Name + "()\n" + string.Concat(procedure.Instructions.Select(i => "    " + ToRapid(i) + "\n")) + "ENDPROC");
            }
            else
            {
                var routine = vc?.FindModule(module)?.Routines.FirstOrDefault(r => Same(r.Name, name));
                if (routine == null) return NotSynchronized(changes, path);
                if (procedure == null) PathProcedures.Add(procedure = new RsPathProcedure(routine.Name) { ModuleName = module });
                procedure.Instructions.Clear();
                // This stub reads a statement only when it ends with ';' on the same line, as in
                // 'MoveL p10,v100,z10,tool0;', and skips one spread over several lines, whereas
                // the host reads the routine as RAPID.
                foreach (Match line in Regex.Matches(routine.Text, @"^[ \t]*(\w+)(?:[ \t]+([^;:\n][^;\n]*))?;", RegexOptions.Multiline))
                {
                    var instruction = FromRapid(line.Groups[1].Value, line.Groups[2].Value);
                    procedure.Instructions.Add(instruction);
                    foreach (var a in instruction.InstructionArguments.Where(a => DataDeclarations[a.Value] == null))
                    {
                        var owner = vc.Modules.FirstOrDefault(m => m.Data.Any(d => Same(d.Name, a.Value) && Regex.IsMatch(d.TypeName, "^(robtarget|wobjdata|tooldata)$", RegexOptions.IgnoreCase)));
                        if (owner != null) SyncData(owner.Name + "/" + a.Value, direction, changes);
                    }
                    if (instruction is RsMoveInstruction move && move.GetToRobTarget() is RsRobTarget to && !Targets.Any(t => t.RobTarget == to))
                        Targets.Add(new RsTarget(move.GetWorkObject() ?? ActiveWorkObject, to));
                }
            }
            procedure.Synchronize = true;
            progress?.Report(procedure.Name);
            return true;
        }

        /// <summary>Module and name of a "module/name" path, and the virtual controller's task of this task's name (null when it has none).</summary>
        private (string, string, VC.TaskState) SyncTarget(string path)
        {
            int i = path.IndexOf('/');
            var vc = Parent is RsIrc5Controller c && Guid.TryParse(c.SystemId, out var id) ? VC.ControllerSystem.Get(id).FindTask(Name) : null;
            return (i > 0 ? path.Substring(0, i) : string.Empty, path.Substring(i + 1), vc);
        }

        private bool NotSynchronized(IList messages, string path)
        {
            string text = path + " could not be synchronized in task " + Name;
            messages?.Add(messages is List<SyncLogMessage> ? new SyncLogMessage { Text = text, StringArguments = new[] { path, "{0} could not be synchronized" } } : (object)text);
            return false;
        }

        private static string ToRapid(RsDataDeclaration d)
        {
            string value = null;
            if (d is RsRobTarget t)
            {
                var p = ToPose(t.Frame.Matrix);
                var c = t.ConfigurationData;
                value = RapidDomain.RapidLiteral.Join(p.Trans, p.Rot, RapidDomain.RapidLiteral.Join(c.Cf1, c.Cf4, c.Cf6, c.Cfx), "[9E9,9E9,9E9,9E9,9E9,9E9]");
            }
            else if (d is RsWorkObject o)
                value = new RapidDomain.WobjData { Robhold = o.RobotHold, Ufprog = o.UserFrameProgrammed, Ufmec = o.UserFrameMechanicalUnit, Uframe = ToPose(o.Frame.Matrix), Oframe = ToPose(o.ObjectFrame.Matrix) }.ToString();
            else if (d is RsToolData tool)
            {
                var l = tool.LoadData ?? new RsLoadData(1, new Vector3(), new Quaternion(1, 0, 0, 0), new Vector3());
                var cog = ToPose(new Matrix4(l.CenterOfGravity, l.AxesOfMoment));
                var load = new RapidDomain.LoadData { Mass = l.Mass, Cog = cog.Trans, Aom = cog.Rot, Ix = l.Inertia.x, Iy = l.Inertia.y, Iz = l.Inertia.z };
                value = new RapidDomain.ToolData { Robhold = tool.RobotHold, Tframe = ToPose(tool.Frame.Matrix), Tload = load }.ToString();
            }
            string storage = d.StorageType == RapidStorageType.Constant ? "CONST" : d.StorageType == RapidStorageType.Variable ? "VAR" : "PERS";
            return (d.Local ? "LOCAL " : string.Empty) + storage + " " + d.DataType + " " + d.Name + (value != null ? ":=" + value : string.Empty) + ";";
        }

        private static string ToRapid(RsInstruction i)
        {
            var args = i.InstructionArguments.Where(a => a.Enabled).ToList();
            var positional = args.Where(a => !optionalArguments.Contains(a.Name)).Select(a => a.Value).ToList();
            return i.Name + (positional.Count > 0 ? " " + string.Join(",", positional) : string.Empty)
                + string.Concat(args.Where(a => optionalArguments.Contains(a.Name) && !string.IsNullOrEmpty(a.Value)).Select(a => "\\" + a.Name + ":=" + a.Value)) + ";";
        }

        /// <summary>A move when a process template of the task (or a plain move) has the name, else an action; arguments by position, then \Name:=value.</summary>
        private RsInstruction FromRapid(string name, string args)
        {
            var template = ProcessDefinitions.SelectMany(d => d.ProcessTemplates.SelectMany(t => t.Templates.Values.Select(x => (d: d.Name, t: t.Name, x))))
                .Concat(new RsMoveInstruction().GetProcessTemplate().Templates.Values.Select(x => (d: (string)null, t: (string)null, x))).FirstOrDefault(f => Same(f.x.Name, name));
            RsInstruction i;
            if (template.x != null) { var m = new RsMoveInstruction { ProcessDefinitionName = template.d, ProcessTemplateName = template.t }; m.SetInstructionTemplate(template.x); i = m; }
            else i = new RsActionInstruction(this, name, "Default");
            var positional = i.InstructionArguments.Where(a => !optionalArguments.Contains(a.Name)).ToList();
            int k = 0;
            foreach (var part in args.Trim().Length > 0 ? args.Split(',') : new string[0])
            {
                var pieces = part.Split('\\');
                if (!part.Trim().StartsWith("\\"))
                {
                    if (k >= positional.Count) { positional.Add(new RsInstructionArgument("Arg" + k, string.Empty)); i.InstructionArguments.Add(positional[k]); }
                    positional[k++].Value = pieces[0].Trim();
                }
                foreach (var named in pieces.Skip(1).Select(p => p.Split(new[] { ":=" }, 2, StringSplitOptions.None)))
                {
                    var a = i.InstructionArguments[named[0].Trim()];
                    if (a == null) i.InstructionArguments.Add(a = new RsInstructionArgument(named[0].Trim(), string.Empty));
                    a.Value = named.Length > 1 ? named[1].Trim() : string.Empty;
                }
            }
            return i;
        }

        private static RapidDomain.Pose ToPose(Matrix4 m)
        {
            var p = m.Translation * 1000;
            var q = m.Quaternion;
            return new RapidDomain.Pose { Trans = new RapidDomain.Pos { X = p.x, Y = p.y, Z = p.z }, Rot = new RapidDomain.Orient { Q1 = q.q1, Q2 = q.q2, Q3 = q.q3, Q4 = q.q4 } };
        }

        private static Matrix4 ToMatrix(RapidDomain.Pose p) => new Matrix4(new Vector3(p.Trans.X, p.Trans.Y, p.Trans.Z) / 1000, new Quaternion(p.Rot.Q1, p.Rot.Q2, p.Rot.Q3, p.Rot.Q4));
    }
}
