// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.Controllers): the device itself, a system held in memory over a local folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DRAVEVIO.Robotics.RobApi2")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DRAVEVIO.Robotics.RobotStudio")]

namespace DRAVEVIO.Robotics.Controllers
{
    /// <summary>
    /// One controller system. Its disk is the folder Root\&lt;system name&gt; holding "system.id"
    /// (lines id=&lt;guid&gt;, robotware=&lt;version&gt;, option=&lt;text&gt;, sub-options indented), RAPID\&lt;task&gt;\*.mod|*.sys
    /// (loaded at start) and EIO.cfg (signals: -Name "x" -SignalType "DO" [-Default "1"]).
    /// Root is %DRAVEVIO_CONTROLLERS% or %TEMP%\DRAVEVIO.Controllers.
    /// </summary>
    internal sealed partial class ControllerSystem
    {
        static readonly Dictionary<Guid, ControllerSystem> systems = new Dictionary<Guid, ControllerSystem>();
        static int nextPort = 50001;
        internal readonly object Sync = new object();
        internal Guid Id;
        internal string Name, BaseDirectory;
        internal int WebServicesPort;
        internal Version RobotWareVersion = new Version(6, 0);
        internal readonly List<KeyValuePair<string, List<string>>> Options = new List<KeyValuePair<string, List<string>>>();
        internal ControllerOperatingMode Mode = ControllerOperatingMode.Auto;
        internal ControllerState State = ControllerState.MotorsOn;
        internal ExecutionStatus Execution = ExecutionStatus.Stopped;
        internal object RapidMaster, ConfigurationMaster;
        int rapidCount, configurationCount;
        internal readonly List<TaskState> Tasks = new List<TaskState>();
        internal readonly Dictionary<string, SignalDevice> Signals = new Dictionary<string, SignalDevice>(StringComparer.OrdinalIgnoreCase);
        internal event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;
        internal event EventHandler ExecutionChanged, MastershipChanged;

        internal static string Root
        {
            get { return Environment.GetEnvironmentVariable("DRAVEVIO_CONTROLLERS") ?? Path.Combine(Path.GetTempPath(), "DRAVEVIO.Controllers"); }
        }

        /// <summary>The system with this id; a new empty one (folder Root\&lt;id&gt;) when no folder carries it.</summary>
        internal static ControllerSystem Get(Guid id)
        {
            lock (systems)
            {
                ControllerSystem s;
                // An id that no folder carries gets a new empty system created on disk here,
                // whereas the library cannot connect to a controller system it does not find and
                // throws.
                if (systems.TryGetValue(id, out s)) return s;
                Scan();
                if (systems.TryGetValue(id, out s)) return s;
                string dir = Path.Combine(Root, id.ToString("D"));
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "system.id"), "id=" + id.ToString("B") + Environment.NewLine);
                return Open(dir);
            }
        }

        /// <summary>All systems whose folder is under Root, plus those already open.</summary>
        internal static List<ControllerSystem> Scan()
        {
            lock (systems)
            {
                if (Directory.Exists(Root))
                    foreach (string dir in Directory.GetDirectories(Root))
                        if (File.Exists(Path.Combine(dir, "system.id")) && !systems.Values.Any(s => PathEquals(s.BaseDirectory, dir)))
                            Open(dir);
                return systems.Values.ToList();
            }
        }

        internal static ControllerSystem ByPort(int port)
        {
            return Scan().FirstOrDefault(s => s.WebServicesPort == port);
        }

        static bool PathEquals(string a, string b)
        {
            return string.Equals(Path.GetFullPath(a).TrimEnd('\\', '/'), Path.GetFullPath(b).TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase);
        }

        static ControllerSystem Open(string dir)
        {
            var s = new ControllerSystem { BaseDirectory = dir, Name = Path.GetFileName(dir.TrimEnd('\\', '/')), WebServicesPort = nextPort++ };
            foreach (string line in File.ReadAllLines(Path.Combine(dir, "system.id")))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq).Trim().ToLowerInvariant(), value = line.Substring(eq + 1);
                if (key == "id") s.Id = new Guid(value.Trim());
                else if (key == "robotware") s.RobotWareVersion = new Version(value.Trim());
                else if (key == "option" && value.StartsWith(" ") && s.Options.Count > 0) s.Options[s.Options.Count - 1].Value.Add(value.Trim());
                else if (key == "option") s.Options.Add(new KeyValuePair<string, List<string>>(value.Trim(), new List<string>()));
            }
            if (s.Id == Guid.Empty) return null;
            s.LoadProgramsAndSignals();
            s.StartGuiSocket();
            systems[s.Id] = s;
            return s;
        }

        void LoadProgramsAndSignals()
        {
            string rapid = Path.Combine(BaseDirectory, "RAPID");
            if (Directory.Exists(rapid))
                foreach (string taskDir in Directory.GetDirectories(rapid).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
                {
                    var task = new TaskState(this, Path.GetFileName(taskDir));
                    foreach (string f in Directory.GetFiles(taskDir).Where(f => f.EndsWith(".mod", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".sys", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f))
                        task.Load(f, true);
                    Tasks.Add(task);
                }
            string eio = Path.Combine(BaseDirectory, "EIO.cfg");
            if (File.Exists(eio))
                foreach (Match m in Regex.Matches(File.ReadAllText(eio), "-Name\\s+\"([^\"]+)\"[^\\r\\n]*?-SignalType\\s+\"(\\w+)\"(?:[^\\r\\n]*?-Default\\s+\"([^\"]*)\")?"))
                {
                    var sig = new SignalDevice { Name = m.Groups[1].Value, Type = SignalDevice.ParseType(m.Groups[2].Value) };
                    if (m.Groups[3].Success) sig.Value = float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
                    Signals[sig.Name] = sig;
                }
        }

        internal TaskState FindTask(string name)
        {
            lock (Sync) return Tasks.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal void SetExecution(ExecutionStatus status)
        {
            Execution = status;
            ExecutionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A restart drops every connection for a moment; RAPID and I/O values are kept, execution stops, masters are released.</summary>
        internal void Restart()
        {
            // The disconnect and reconnect events are raised back to back here, without the time
            // offline that a real controller restart takes.
            ConnectionChanged?.Invoke(this, new ConnectionChangedEventArgs(false));
            lock (Sync) { RapidMaster = ConfigurationMaster = null; rapidCount = configurationCount = 0; }
            MastershipChanged?.Invoke(this, EventArgs.Empty);
            SetExecution(ExecutionStatus.Stopped);
            ConnectionChanged?.Invoke(this, new ConnectionChangedEventArgs(true));
        }

        /// <summary>Gives mastership to a connection (a Controller or a RobApi2 connection), counting repeated requests; another holder makes it throw.</summary>
        internal void RequestMaster(object by, bool rapid, bool configuration)
        {
            lock (Sync)
            {
                if ((rapid && RapidMaster != null && RapidMaster != by) || (configuration && ConfigurationMaster != null && ConfigurationMaster != by))
                    throw new InvalidOperationException("Mastership is held by another client.");
                if (rapid) { RapidMaster = by; rapidCount++; }
                if (configuration) { ConfigurationMaster = by; configurationCount++; }
            }
            MastershipChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void ReleaseMaster(object by, bool rapid, bool configuration)
        {
            lock (Sync)
            {
                if (rapid && RapidMaster == by && --rapidCount <= 0) { RapidMaster = null; rapidCount = 0; }
                if (configuration && ConfigurationMaster == by && --configurationCount <= 0) { ConfigurationMaster = null; configurationCount = 0; }
            }
            MastershipChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Drops every request of a connection that closes.</summary>
        internal void ReleaseAll(object by)
        {
            lock (Sync)
            {
                if (RapidMaster == by) { RapidMaster = null; rapidCount = 0; }
                if (ConfigurationMaster == by) { ConfigurationMaster = null; configurationCount = 0; }
            }
            MastershipChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A RAPID task: its loaded modules and program pointer.</summary>
    internal sealed class TaskState
    {
        internal readonly ControllerSystem System;
        internal readonly string Name;
        internal readonly List<ModuleState> Modules = new List<ModuleState>();
        internal string PointerModule = string.Empty, PointerRoutine = string.Empty;
        internal event EventHandler<ProgramPositionEventArgs> PointerChanged;

        internal TaskState(ControllerSystem system, string name) { System = system; Name = name; }

        internal ModuleState FindModule(string name)
        {
            lock (System.Sync) return Modules.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Parses the file and adds its module; with replace, a loaded module of that name is dropped first.</summary>
        internal bool Load(string path, bool replace)
        {
            ModuleState module = ModuleState.Parse(File.ReadAllText(path), this);
            if (module == null) return false;
            module.IsSystem |= path.EndsWith(".sys", StringComparison.OrdinalIgnoreCase);
            lock (System.Sync)
            {
                ModuleState old = FindModule(module.Name);
                if (old != null && !replace) return false;
                if (old != null) Modules.Remove(old);
                Modules.Add(module);
            }
            return true;
        }

        /// <summary>Puts routines and declarations (RAPID text) into the module, each replacing one of its name; a missing module is made.</summary>
        internal void Put(string module, string text)
        {
            lock (System.Sync)
            {
                ModuleState m = FindModule(module);
                if (m == null) Modules.Add(m = ModuleState.Parse("MODULE " + module + "\nENDMODULE", this));
                foreach (object item in ModuleState.Parse("MODULE " + module + "\n" + text + "\nENDMODULE", this).Items)
                {
                    if (item is DataDecl) ((DataDecl)item).Module = m;
                    if (item is RoutineDecl) ((RoutineDecl)item).Module = m;
                    int i = m.Items.FindIndex(x => ModuleState.NameOf(x) != null && string.Equals(ModuleState.NameOf(x), ModuleState.NameOf(item), StringComparison.OrdinalIgnoreCase));
                    if (i < 0) m.Items.Add(item); else m.Items[i] = item;
                }
            }
        }

        internal void SetPointer(string module, string routine)
        {
            PointerModule = module ?? string.Empty;
            PointerRoutine = routine ?? string.Empty;
            PointerChanged?.Invoke(this, new ProgramPositionEventArgs(new ProgramPosition(PointerModule, PointerRoutine)));
        }
    }

    /// <summary>A loaded module: its text kept in pieces, data declarations and routines parsed out.</summary>
    internal sealed class ModuleState
    {
        internal TaskState Task;
        internal string Name, Header;
        internal bool IsSystem, IsReadOnly, IsNoView, IsNoStepIn, IsViewOnly, IsEncoded;
        internal readonly List<object> Items = new List<object>();
        static readonly Regex moduleHead = new Regex(@"^\s*MODULE\s+(\w+)\s*(?:\(([^)]*)\))?", RegexOptions.IgnoreCase);
        static readonly Regex dataDecl = new Regex(@"^\s*(LOCAL\s+)?(TASK\s+)?(VAR|PERS|CONST)\s+(\w+)\s+(\w+)\s*(?:\{([^}]*)\})?\s*(?::=\s*(.*?))?\s*;[ \t]*(!.*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex routineHead = new Regex(@"^\s*(?:LOCAL\s+)?(?:(PROC|TRAP)\s+(\w+)|FUNC\s+\w+\s+(\w+))\s*(?:\(([^)]*)\))?", RegexOptions.IgnoreCase);

        internal IEnumerable<DataDecl> Data { get { return Items.OfType<DataDecl>(); } }
        internal IEnumerable<RoutineDecl> Routines { get { return Items.OfType<RoutineDecl>(); } }

        internal static ModuleState Parse(string text, TaskState task)
        {
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int i = 0;
            while (i < lines.Length && !moduleHead.IsMatch(lines[i])) i++;
            if (i == lines.Length) return null;
            Match head = moduleHead.Match(lines[i]);
            var m = new ModuleState { Task = task, Name = head.Groups[1].Value, Header = lines[i] };
            foreach (string attr in head.Groups[2].Value.Split(',').Select(a => a.Trim().ToUpperInvariant()))
            {
                if (attr == "SYSMODULE") m.IsSystem = true;
                else if (attr == "READONLY") m.IsReadOnly = true;
                else if (attr == "NOVIEW") m.IsNoView = true;
                else if (attr == "NOSTEPIN") m.IsNoStepIn = true;
                else if (attr == "VIEWONLY") m.IsViewOnly = true;
                else if (attr == "ENCODED") m.IsEncoded = true;
            }
            for (i++; i < lines.Length && !Regex.IsMatch(lines[i], @"^\s*ENDMODULE\b", RegexOptions.IgnoreCase); i++)
            {
                string word = Regex.Match(lines[i], @"^\s*(?:LOCAL\s+)?(?:TASK\s+)?(\w+)").Groups[1].Value.ToUpperInvariant();
                if (word == "PROC" || word == "FUNC" || word == "TRAP" || word == "RECORD")
                {
                    string end = word == "RECORD" ? "ENDRECORD" : "END" + word;
                    var sb = new StringBuilder(lines[i]);
                    int start = i;
                    while (i + 1 < lines.Length && !Regex.IsMatch(lines[i], @"^\s*" + end + @"\b", RegexOptions.IgnoreCase)) sb.Append('\n').Append(lines[++i]);
                    if (word == "RECORD") m.Items.Add(new RecordDecl { Name = Regex.Match(lines[start], @"RECORD\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value, Text = sb.ToString() });
                    else m.Items.Add(RoutineDecl.From(routineHead.Match(lines[start]), sb.ToString(), m));
                }
                else if (word == "VAR" || word == "PERS" || word == "CONST")
                {
                    var sb = new StringBuilder(lines[i]);
                    while (!EndsStatement(sb.ToString()) && i + 1 < lines.Length) sb.Append('\n').Append(lines[++i]);
                    Match d = dataDecl.Match(sb.ToString());
                    if (d.Success) m.Items.Add(new DataDecl(m, d));
                    else m.Items.Add(sb.ToString());
                }
                else m.Items.Add(lines[i]);
            }
            return m;
        }

        static bool EndsStatement(string s)
        {
            bool inString = false;
            foreach (char c in s)
            {
                if (c == '"') inString = !inString;
                else if (!inString && c == '!') return false;
                else if (!inString && c == ';') return true;
            }
            return false;
        }

        internal static string TextOf(object item)
        {
            return item is DataDecl ? ((DataDecl)item).ToText() : item is RoutineDecl ? ((RoutineDecl)item).Text : item is RecordDecl ? ((RecordDecl)item).Text : (string)item;
        }

        internal static string NameOf(object item)
        {
            return item is DataDecl ? ((DataDecl)item).Name : item is RoutineDecl ? ((RoutineDecl)item).Name : item is RecordDecl ? ((RecordDecl)item).Name : null;
        }

        internal string ToText()
        {
            var sb = new StringBuilder(Header).Append("\r\n");
            foreach (object item in Items) sb.Append(TextOf(item)).Append("\r\n");
            return sb.Append("ENDMODULE\r\n").ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
        }
    }

    /// <summary>A data declaration; its value is kept as RAPID literal text.</summary>
    internal sealed class DataDecl
    {
        internal ModuleState Module;
        internal readonly bool IsLocal, IsTask;
        internal readonly string Storage, TypeName, Name, Comment;
        internal readonly int[] Dims;
        string literal;
        internal event EventHandler Changed;

        internal DataDecl(ModuleState module, Match d)
        {
            Module = module;
            IsLocal = d.Groups[1].Success;
            IsTask = d.Groups[2].Success;
            Storage = d.Groups[3].Value.ToUpperInvariant();
            TypeName = d.Groups[4].Value;
            Name = d.Groups[5].Value;
            if (d.Groups[6].Success) Dims = d.Groups[6].Value.Split(',').Select(x => int.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
            literal = d.Groups[7].Success && d.Groups[7].Value.Length > 0 ? d.Groups[7].Value.Trim() : null;
            Comment = d.Groups[8].Value;
        }

        internal SymbolTypes SymbolType
        {
            get { return Storage == "CONST" ? SymbolTypes.Constant : Storage == "VAR" ? SymbolTypes.Variable : SymbolTypes.Persistent; }
        }

        internal IRapidData GetValue()
        {
            string text;
            lock (Module.Task.System.Sync) text = literal;
            return RapidValue.Create(TypeName, Dims, text);
        }

        internal void SetLiteral(string text)
        {
            if (Storage == "CONST") throw new GenericControllerException("The constant " + Name + " cannot be written.");
            RapidValue.Create(TypeName, Dims, text);
            lock (Module.Task.System.Sync) literal = text;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal string ToText()
        {
            string text = (IsLocal ? "LOCAL " : "") + (IsTask ? "TASK " : "") + Storage + " " + TypeName + " " + Name
                + (Dims != null ? "{" + string.Join(",", Dims) + "}" : "");
            return "    " + text + (literal != null ? ":=" + literal : "") + ";" + (Comment.Length > 0 ? " " + Comment : "");
        }
    }

    internal sealed class RoutineDecl
    {
        internal ModuleState Module;
        internal string Name, Text;
        internal SymbolTypes Kind;
        internal List<KeyValuePair<string, string>> Parameters = new List<KeyValuePair<string, string>>();

        internal static RoutineDecl From(Match head, string text, ModuleState module)
        {
            var r = new RoutineDecl { Module = module, Text = text };
            string kind = head.Groups[1].Value.ToUpperInvariant();
            r.Kind = kind == "PROC" ? SymbolTypes.Procedure : kind == "TRAP" ? SymbolTypes.Trap : SymbolTypes.Function;
            r.Name = head.Groups[2].Success ? head.Groups[2].Value : head.Groups[3].Value;
            foreach (string p in head.Groups[4].Value.Split(',', '|'))
            {
                string[] words = p.Replace("\\", " ").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Where(w => !Regex.IsMatch(w, "^(VAR|PERS|INOUT)$", RegexOptions.IgnoreCase)).ToArray();
                if (words.Length >= 2) r.Parameters.Add(new KeyValuePair<string, string>(words[0], Regex.Replace(words[1], @"\{.*", "")));
            }
            return r;
        }
    }

    internal sealed class RecordDecl
    {
        internal string Name, Text;
    }

    /// <summary>One I/O signal of the device.</summary>
    internal sealed class SignalDevice
    {
        internal string Name;
        internal SignalType Type;
        internal float Value;
        internal event EventHandler Changed;

        internal static SignalType ParseType(string code)
        {
            switch (code.ToUpperInvariant())
            {
                case "DI": return SignalType.DigitalInput;
                case "DO": return SignalType.DigitalOutput;
                case "AI": return SignalType.AnalogInput;
                case "AO": return SignalType.AnalogOutput;
                case "GI": return SignalType.GroupInput;
                case "GO": return SignalType.GroupOutput;
                default: return SignalType.Unknown;
            }
        }

        internal string TypeCode
        {
            get { return Type == SignalType.Unknown ? "" : Regex.Replace(Type.ToString(), "[a-z]", "").Substring(0, 2); }
        }

        internal void Set(float value)
        {
            bool digital = Type == SignalType.DigitalInput || Type == SignalType.DigitalOutput;
            if (digital && value != 0 && value != 1) throw new ArgumentOutOfRangeException("value", "A digital signal is 0 or 1.");
            if (Value == value) return;
            Value = value;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
