// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.Controllers): RAPID domain - tasks, modules, routines, symbols and data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Controllers.RapidDomain
{
    public enum ExecutionStatus { Undefined, Running, Stopped }
    public enum StopMode { Immediate }
    public enum RapidLoadMode { Add, Replace }
    public enum SymbolSearchMethod { Block, FromTask }

    [Flags]
    public enum SymbolTypes
    {
        None = 0, Constant = 1, Variable = 2, Persistent = 4, Function = 8, Procedure = 16, Trap = 32, RecordDef = 64, ArgumentDataName = 128,
        Data = Constant | Variable | Persistent, Routine = Function | Procedure | Trap,
        ConstantData = Constant, VariableData = Variable | Persistent, PersistentVariable = Persistent,
        Any = Data | Routine | RecordDef | ArgumentDataName
    }

    public class RapidSymbolNotFoundException : GenericControllerException { public RapidSymbolNotFoundException(string m) : base(m) { } }
    public class RapidTaskNotFoundException : GenericControllerException { public RapidTaskNotFoundException(string m) : base(m) { } }
    public class RapidModuleNotFoundException : GenericControllerException { public RapidModuleNotFoundException(string m) : base(m) { } }
    public class RapidDataFormatException : GenericControllerException { public RapidDataFormatException(string m) : base(m) { } }

    public class ProgramPosition
    {
        public ProgramPosition(string module, string routine) { Module = module; Routine = routine; }
        public string Module { get; private set; }
        public string Routine { get; private set; }
    }

    public class ProgramPositionEventArgs : EventArgs
    {
        public ProgramPositionEventArgs(ProgramPosition position) { Position = position; }
        public ProgramPosition Position { get; private set; }
    }

    public class DataValueChangedEventArgs : EventArgs { }

    /// <summary>The RAPID domain of one controller connection.</summary>
    public class Rapid
    {
        internal Rapid(Controller controller) { Controller = controller; }
        internal Controller Controller { get; private set; }
        public string Name { get { return "RAPID"; } }
        public bool IsMaster { get { return Controller.System.RapidMaster == Controller; } }
        public ExecutionStatus ExecutionStatus { get { return Controller.System.Execution; } }

        public Task[] GetTasks()
        {
            Controller.CheckConnected();
            lock (Controller.System.Sync) return Controller.System.Tasks.Select(t => new Task(Controller, t)).ToArray();
        }

        /// <summary>The task of that name, or null.</summary>
        public Task GetTask(string name)
        {
            Controller.CheckConnected();
            TaskState t = Controller.System.FindTask(name);
            return t == null ? null : new Task(Controller, t);
        }

        /// <summary>Data by path task, module, name; throws when a part is missing.</summary>
        public RapidData GetRapidData(params string[] path)
        {
            if (path == null || path.Length != 3) throw new ArgumentException("A RAPID data path is task, module and name.", "path");
            Task task = GetTask(path[0]);
            if (task == null) throw new RapidTaskNotFoundException("Task " + path[0] + " was not found.");
            Module module = task.GetModule(path[1]);
            if (module == null) throw new RapidModuleNotFoundException("Module " + path[1] + " was not found in task " + path[0] + ".");
            RapidData data = module.GetRapidData(path[2]);
            if (data == null) throw new RapidSymbolNotFoundException("Data " + path[2] + " was not found in module " + path[1] + ".");
            return data;
        }

        public void Stop(StopMode mode)
        {
            Controller.CheckConnected();
            Controller.System.SetExecution(ExecutionStatus.Stopped);
        }
    }

    public class RapidSymbolSearchProperties
    {
        public RapidSymbolSearchProperties() : this(SymbolSearchMethod.Block, SymbolTypes.Any, true, true, true, false) { }
        public RapidSymbolSearchProperties(SymbolSearchMethod method, SymbolTypes types) : this(method, types, true, true, true, false) { }
        public RapidSymbolSearchProperties(SymbolSearchMethod method, SymbolTypes types, bool recursive, bool globalSymbols, bool localSymbols, bool inUse)
        {
            SearchMethod = method; Types = types; Recursive = recursive; GlobalSymbols = globalSymbols; LocalSymbols = localSymbols; InUse = inUse;
        }

        public static RapidSymbolSearchProperties CreateDefault() { return new RapidSymbolSearchProperties(SymbolSearchMethod.Block, SymbolTypes.Any, true, true, true, true); }
        public static RapidSymbolSearchProperties CreateDefaultForData(bool inUse)
        {
            return new RapidSymbolSearchProperties(SymbolSearchMethod.Block, SymbolTypes.Data, true, true, true, inUse);
        }

        public SymbolSearchMethod SearchMethod { get; set; }
        public SymbolTypes Types { get; set; }
        public bool Recursive { get; set; }
        public bool GlobalSymbols { get; set; }
        public bool LocalSymbols { get; set; }
        /// <summary>Only symbols that other code of the task names (a whole-word match in its other declarations and routines).</summary>
        public bool InUse { get; set; }

        internal bool Accepts(SymbolTypes type, bool isLocal, string dataType, string name, string wantedType, string wantedName)
        {
            return (Types & type) != 0 && (isLocal ? LocalSymbols : GlobalSymbols)
                && (string.IsNullOrEmpty(wantedType) || string.Equals(dataType, wantedType, StringComparison.OrdinalIgnoreCase))
                && (string.IsNullOrEmpty(wantedName) || Regex.IsMatch(name, "^(?:" + wantedName + ")$", RegexOptions.IgnoreCase));
        }
    }

    public class RapidSymbol : NamedObject
    {
        internal RapidSymbol(string name, SymbolTypes type, params string[] scope)
        {
            Name = name; Type = type; Scope = scope;
        }
        /// <summary>Task, module (and routine for arguments), then the symbol's name.</summary>
        public string[] Scope { get; private set; }
        public SymbolTypes Type { get; private set; }
        public override string ToString() { return "RAPID/" + string.Join("/", Scope); }
    }

    public class Task : NamedObject
    {
        readonly Controller controller;
        internal readonly TaskState State;

        internal Task(Controller controller, TaskState state)
        {
            this.controller = controller;
            State = state;
            Name = state.Name;
        }

        event EventHandler<ProgramPositionEventArgs> pointerChanged;
        public event EventHandler<ProgramPositionEventArgs> ProgramPointerChanged
        {
            add { if (pointerChanged == null) State.PointerChanged += OnPointerChanged; pointerChanged += value; }
            remove { pointerChanged -= value; if (pointerChanged == null) State.PointerChanged -= OnPointerChanged; }
        }

        void OnPointerChanged(object sender, ProgramPositionEventArgs e) { pointerChanged?.Invoke(this, e); }

        public Module[] GetModules()
        {
            lock (State.System.Sync) return State.Modules.Select(m => new Module(controller, m)).ToArray();
        }

        /// <summary>The loaded module of that name, or null.</summary>
        public Module GetModule(string name)
        {
            ModuleState m = State.FindModule(name);
            return m == null ? null : new Module(controller, m);
        }

        /// <summary>Loads a module file into the task; false when the file holds no module or Add meets a loaded module of that name.</summary>
        public bool LoadModuleFromFile(string path, RapidLoadMode mode)
        {
            controller.CheckConnected();
            return State.Load(path, mode == RapidLoadMode.Replace);
        }

        public void SetProgramPointer(string module, string routine)
        {
            ModuleState m = State.FindModule(module);
            if (m == null) throw new RapidModuleNotFoundException("Module " + module + " was not found in task " + Name + ".");
            RoutineDecl r = m.Routines.FirstOrDefault(x => string.Equals(x.Name, routine, StringComparison.OrdinalIgnoreCase));
            if (r == null) throw new RapidSymbolNotFoundException("Routine " + routine + " was not found in module " + module + ".");
            State.SetPointer(m.Name, r.Name);
        }

        /// <summary>Puts the pointer on main: the routine named "main" in whichever module has it.</summary>
        public void ResetProgramPointer()
        {
            ModuleState m;
            lock (State.System.Sync) m = State.Modules.FirstOrDefault(x => x.Routines.Any(r => string.Equals(r.Name, "main", StringComparison.OrdinalIgnoreCase)));
            if (m == null) throw new RapidSymbolNotFoundException("Task " + Name + " has no routine main.");
            State.SetPointer(m.Name, m.Routines.First(r => string.Equals(r.Name, "main", StringComparison.OrdinalIgnoreCase)).Name);
        }

        public RapidSymbol[] SearchRapidSymbol(RapidSymbolSearchProperties properties)
        {
            return SearchRapidSymbol(properties, string.Empty, string.Empty);
        }

        public RapidSymbol[] SearchRapidSymbol(RapidSymbolSearchProperties properties, string dataType, string name)
        {
            return GetModules().SelectMany(m => m.SearchRapidSymbol(properties, dataType, name)).ToArray();
        }
    }

    public class Module : NamedObject, IDisposable
    {
        readonly Controller controller;
        internal readonly ModuleState State;

        internal Module(Controller controller, ModuleState state)
        {
            this.controller = controller;
            State = state;
            Name = state.Name;
        }

        public bool IsSystem { get { return State.IsSystem; } }
        public bool IsReadOnly { get { return State.IsReadOnly; } }
        public bool IsNoView { get { return State.IsNoView; } }
        public bool IsNoStepIn { get { return State.IsNoStepIn; } }
        public bool IsViewOnly { get { return State.IsViewOnly; } }
        public bool IsEncoded { get { return State.IsEncoded; } }

        /// <summary>The module's data of that name (the last element of a path), or null.</summary>
        public RapidData GetRapidData(params string[] names)
        {
            string name = names[names.Length - 1];
            DataDecl d;
            lock (State.Task.System.Sync) d = State.Data.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            return d == null ? null : new RapidData(controller, d);
        }

        public Routine[] GetRoutines()
        {
            lock (State.Task.System.Sync) return State.Routines.Select(r => new Routine(r)).ToArray();
        }

        public RapidSymbol[] SearchRapidSymbol(RapidSymbolSearchProperties properties, string dataType, string name)
        {
            var found = new List<RapidSymbol>();
            lock (State.Task.System.Sync)
            {
                foreach (object item in State.Items)
                {
                    var d = item as DataDecl;
                    var r = item as RoutineDecl;
                    var rec = item as RecordDecl;
                    bool used = !properties.InUse || ModuleState.NameOf(item) != null && State.Task.Modules.SelectMany(x => x.Items)
                        .Any(x => x != item && Regex.IsMatch(ModuleState.TextOf(x), @"\b" + Regex.Escape(ModuleState.NameOf(item)) + @"\b", RegexOptions.IgnoreCase));
                    if (used && d != null && properties.Accepts(d.SymbolType, d.IsLocal, d.TypeName, d.Name, dataType, name))
                        found.Add(new RapidSymbol(d.Name, d.SymbolType, State.Task.Name, State.Name, d.Name));
                    else if (used && r != null && properties.Accepts(r.Kind, false, "", r.Name, dataType, name))
                        found.Add(new RapidSymbol(r.Name, r.Kind, State.Task.Name, State.Name, r.Name));
                    else if (used && rec != null && properties.Accepts(SymbolTypes.RecordDef, false, "", rec.Name, dataType, name))
                        found.Add(new RapidSymbol(rec.Name, SymbolTypes.RecordDef, State.Task.Name, State.Name, rec.Name));
                    if (r != null && properties.Recursive)
                        found.AddRange(new Routine(r).SearchRapidSymbol(properties, dataType, name));
                }
            }
            return found.ToArray();
        }

        /// <summary>Writes the module with its current data values to folder\&lt;name&gt;.mod (.sys for system modules).</summary>
        public void SaveToFile(string folder)
        {
            Directory.CreateDirectory(folder);
            string text;
            lock (State.Task.System.Sync) text = State.ToText();
            File.WriteAllText(Path.Combine(folder, Name + (IsSystem ? ".sys" : ".mod")), text);
        }

        /// <summary>Unloads the module from its task.</summary>
        public void Delete()
        {
            controller.CheckConnected();
            lock (State.Task.System.Sync) State.Task.Modules.Remove(State);
        }

        public void Dispose() { }
    }

    public class Routine : NamedObject
    {
        readonly RoutineDecl decl;
        internal Routine(RoutineDecl decl) { this.decl = decl; Name = decl.Name; }

        /// <summary>The routine's parameters (symbols of type ArgumentDataName).</summary>
        public RapidSymbol[] SearchRapidSymbol(RapidSymbolSearchProperties properties, string dataType, string name)
        {
            return decl.Parameters.Where(p => properties.Accepts(SymbolTypes.ArgumentDataName, false, p.Key, p.Value, dataType, name))
                .Select(p => new RapidSymbol(p.Value, SymbolTypes.ArgumentDataName, decl.Module.Task.Name, decl.Module.Name, decl.Name, p.Value)).ToArray();
        }
    }

    /// <summary>A handle on one data declaration. Values go in and out as IRapidData or as RAPID literal text.</summary>
    public class RapidData : IDisposable
    {
        readonly Controller controller;
        readonly DataDecl decl;
        EventHandler<DataValueChangedEventArgs> valueChanged;

        internal RapidData(Controller controller, DataDecl decl) { this.controller = controller; this.decl = decl; }

        /// <summary>The data a symbol names.</summary>
        public RapidData(Controller controller, RapidSymbol symbol)
            : this(controller, controller.Rapid.GetRapidData(symbol.Scope[0], symbol.Scope[1], symbol.Name).decl) { }

        public string Name { get { return decl.Name; } }
        public bool IsArray { get { return decl.Dims != null; } }
        public bool IsTaskPers { get { return decl.IsTask && decl.Storage == "PERS"; } }

        public IRapidData Value
        {
            get { return decl.GetValue(); }
            set { decl.SetLiteral(value.ToString()); }
        }

        public string StringValue
        {
            get { return decl.GetValue().ToString(); }
            set { decl.SetLiteral(RapidValue.Create(decl.TypeName, decl.Dims, value).ToString()); }
        }

        /// <summary>Element index of an array.</summary>
        public IRapidData ReadItem(params int[] index)
        {
            var array = decl.GetValue() as ArrayData;
            if (array == null) throw new InvalidOperationException(Name + " is no array.");
            return array.Get(index);
        }

        public event EventHandler<DataValueChangedEventArgs> ValueChanged
        {
            add { if (valueChanged == null) decl.Changed += OnChanged; valueChanged += value; }
            remove { valueChanged -= value; if (valueChanged == null) decl.Changed -= OnChanged; }
        }

        void OnChanged(object sender, EventArgs e) { valueChanged?.Invoke(this, new DataValueChangedEventArgs()); }

        public void Dispose()
        {
            if (valueChanged != null) decl.Changed -= OnChanged;
            valueChanged = null;
        }

        public override string ToString() { return Name; }
    }
}
