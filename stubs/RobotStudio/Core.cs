// Stand-in for the host program's core API (DRAVEVIO RobotStudio): projects, objects, undo, selection, the logger and add-ins. No CAD, no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio
{
    /// <summary>
    /// Keeps project objects in a tree of named nodes, groups changes into undoable steps and holds
    /// process-wide state: the log, options, the selection, the active project and unit quantities.
    /// A ProjectObjectCollection adds itself to its owner's ChildLists when it is built, sets
    /// Parent on add, insert or set, and clears it on remove; Children, Descendants,
    /// ContainingStation, ContainingProject and Delete walk those lists and Parent links. Setting
    /// Name raises the instance's Changed event and then the static ProjectObjectChanged. In
    /// UndoContext, AddUndoAction adds to the innermost open step; EndUndoStep merges a nested step
    /// into the step around it and keeps an outermost step only if it has actions; Undo runs the
    /// last kept step's actions in reverse. NaturalOrderSorter compares runs of digits by their
    /// decimal value and other characters case-insensitively, so "a2" sorts before "a10" because 2
    /// is less than 10.
    /// </summary>
    public enum LogMessageSeverity { Information, Warning, Error }

    public partial class LogMessage
    {
        public LogMessage(string text) : this(text, LogMessageSeverity.Information) { }
        public LogMessage(string text, LogMessageSeverity severity) { Text = text; Severity = severity; }
        public LogMessage(string text, string category, LogMessageSeverity severity) : this(text, severity) { Category = category; }
        public string Text { get; set; }
        public string Category { get; set; }
        public LogMessageSeverity Severity { get; set; }
        public DateTime Time { get; } = DateTime.Now;
        public override string ToString() => $"{Severity}: {Text}";
    }

    /// <summary>The host's output log; the host example shows it.</summary>
    public static partial class Logger
    {
        public static readonly List<LogMessage> Messages = new List<LogMessage>();
        public static readonly Dictionary<string, string> CategoryCaptions = new Dictionary<string, string>();
        public static event EventHandler<LogMessage> MessageAdded;
        public static void AddMessage(LogMessage message)
        {
            lock (Messages) Messages.Add(message);
            MessageAdded?.Invoke(null, message);
        }
        public static void AddMessage(string text) => AddMessage(new LogMessage(text));
        public static void AddMessage(string text, LogMessageSeverity severity) => AddMessage(new LogMessage(text, severity));
        public static void ActivateMessage(LogMessage message) { }
    }

    public delegate void ProjectObjectChangedEventHandler(ProjectObject sender, ProjectObjectChangedEventArgs e);

    public partial class ProjectObjectChangedEventArgs : EventArgs
    {
        public ProjectObjectChangedEventArgs(ProjectObject obj, string propertyName) { ChangedObject = obj; PropertyName = propertyName; }
        public ProjectObject ChangedObject { get; }
        public string PropertyName { get; }
    }

    public partial class AttributeCollection : Hashtable
    {
        public bool ContainsAttributeKey(string key) => ContainsKey(key);
    }

    /// <summary>Base of every object of a project: a named node with a parent, attributes and children.</summary>
    public abstract partial class ProjectObject
    {
        private string name;
        protected ProjectObject() { }
        public virtual string Name { get => name; set { name = value; OnChanged("Name"); } }
        public virtual string DisplayName => Name;
        public ProjectObject Parent { get; internal set; }
        public string UniqueId { get; } = Guid.NewGuid().ToString();
        public AttributeCollection Attributes { get; } = new AttributeCollection();
        public static event ProjectObjectChangedEventHandler ProjectObjectChanged;
        public event ProjectObjectChangedEventHandler Changed;
        protected void OnChanged(string property)
        {
            var e = new ProjectObjectChangedEventArgs(this, property);
            Changed?.Invoke(this, e);
            ProjectObjectChanged?.Invoke(this, e);
        }
        /// <summary>The objects this one holds; collections register themselves here.</summary>
        internal readonly List<IList> ChildLists = new List<IList>();
        public IEnumerable<ProjectObject> Children => ChildLists.SelectMany(l => l.Cast<ProjectObject>());
        public IEnumerable<ProjectObject> Descendants => Children.SelectMany(c => new[] { c }.Concat(c.Descendants));
        public Station ContainingStation
        {
            get { for (var p = this; p != null; p = p.Parent) if (p is Station s) return s; return null; }
        }
        public Project ContainingProject
        {
            get { for (var p = this; p != null; p = p.Parent) if (p is Project pr) return pr; return null; }
        }
        public T FindParent<T>() where T : ProjectObject { for (var p = Parent; p != null; p = p.Parent) if (p is T t) return t; return null; }
        public virtual void Delete()
        {
            if (Parent != null) foreach (var l in Parent.ChildLists) if (l.Contains(this)) { l.Remove(this); break; }
        }
        public override string ToString() => Name;
    }

    /// <summary>A list of project objects owned by a parent object.</summary>
    public partial class ProjectObjectCollection<T> : IList<T>, IList where T : ProjectObject
    {
        private readonly List<T> items = new List<T>();
        private readonly ProjectObject owner;
        public ProjectObjectCollection(ProjectObject owner) { this.owner = owner; owner?.ChildLists.Add(this); }
        public T this[int index] { get => items[index]; set { items[index] = value; Adopt(value); } }
        public T this[string name] => items.FirstOrDefault(i => i.Name == name);
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public event EventHandler Changed;
        private void Adopt(T item) { if (item != null) item.Parent = owner; Changed?.Invoke(this, EventArgs.Empty); }
        public void Add(T item) { items.Add(item); Adopt(item); }
        public void Insert(int index, T item) { items.Insert(index, item); Adopt(item); }
        public bool Remove(T item) { bool r = items.Remove(item); if (r && item.Parent == owner) item.Parent = null; Changed?.Invoke(this, EventArgs.Empty); return r; }
        public void RemoveAt(int index) => Remove(items[index]);
        public void Clear() { foreach (var i in items.ToList()) Remove(i); }
        public bool Contains(T item) => items.Contains(item);
        public bool Contains(string name) => items.Any(i => i.Name == name);
        public int IndexOf(T item) => items.IndexOf(item);
        public void CopyTo(T[] array, int index) => items.CopyTo(array, index);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
        public bool TryGetObjectFromName(string name, out T obj) { obj = this[name]; return obj != null; }
        public bool TryGetInstructionArgument(string name, out T obj) => TryGetObjectFromName(name, out obj);
        object IList.this[int index] { get => items[index]; set => this[index] = (T)value; }
        bool IList.IsFixedSize => false;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => items;
        int IList.Add(object value) { Add((T)value); return items.Count - 1; }
        bool IList.Contains(object value) => value is T t && Contains(t);
        int IList.IndexOf(object value) => value is T t ? IndexOf(t) : -1;
        void IList.Insert(int index, object value) => Insert(index, (T)value);
        void IList.Remove(object value) { if (value is T t) Remove(t); }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
    }

    /// <summary>Groups changes into one undo step; Undo rolls back the registered actions in reverse order.</summary>
    public partial class UndoContext
    {
        private readonly Stack<List<Action>> open = new Stack<List<Action>>();
        private readonly Stack<(string Name, List<Action> Undo)> done = new Stack<(string, List<Action>)>();
        public void BeginUndoStep() => BeginUndoStep(string.Empty);
        public void BeginUndoStep(string name) { open.Push(new List<Action>()); stepNames.Push(name); }
        private readonly Stack<string> stepNames = new Stack<string>();
        public void EndUndoStep()
        {
            if (open.Count == 0) return;
            var actions = open.Pop(); var name = stepNames.Pop();
            if (open.Count > 0) open.Peek().AddRange(actions);
            else if (actions.Count > 0) done.Push((name, actions));
        }
        public void CancelUndoStep(CancelUndoStepType type)
        {
            if (open.Count == 0) return;
            var actions = open.Pop(); stepNames.Pop();
            if (type == CancelUndoStepType.Rollback || type == CancelUndoStepType.DiscardChanges) for (int i = actions.Count - 1; i >= 0; i--) actions[i]();
            else if (open.Count > 0) open.Peek().AddRange(actions);
        }
        /// <summary>Registers how to undo a change made inside the open step.</summary>
        public void AddUndoAction(Action undo) { if (open.Count > 0) open.Peek().Add(undo); }
        public bool InUndoStep => open.Count > 0;
        public bool CanUndo => done.Count > 0;
        public int UndoStepCount => done.Count;
        public string NextUndoStepName => done.Count > 0 ? done.Peek().Name : null;
        public void Undo()
        {
            if (done.Count == 0) return;
            var actions = done.Pop().Undo;
            for (int i = actions.Count - 1; i >= 0; i--) actions[i]();
            OnUndone();
        }
    }

    public enum CancelUndoStepType { Rollback, Keep, Commit, DoNotExecute, DiscardChanges, Active, DiscardLastStep }

    /// <summary>The open project; a station is the project the host works on.</summary>
    public partial class Project : ProjectObject
    {
        private static Project active;
        public static Project ActiveProject
        {
            get => active;
            set { active = value; ActiveProjectChanged?.Invoke(null, EventArgs.Empty); }
        }
        public static event EventHandler ActiveProjectChanged;
        public static UndoContext UndoContext { get; } = new UndoContext();
        public List<ProjectDocument> Documents { get; } = new List<ProjectDocument>();
        public System.IO.FileInfo FileInfo { get; set; }
    }

    /// <summary>The objects that the user has selected.</summary>
    public partial class Selection
    {
        public static SelectionContainer SelectedObjects { get; } = new SelectionContainer();
    }

    public partial class SelectionContainer : IEnumerable<object>
    {
        private readonly List<object> items = new List<object>();
        public event EventHandler SelectionChanged;
        public int Count => items.Count;
        public object this[int i] => items[i];
        public object SingleSelectedObject => items.Count == 1 ? items[0] : null;
        public object LastSelectedObject => items.LastOrDefault();
        public void Add(object o) { if (!items.Contains(o)) items.Add(o); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public void Remove(object o) { items.Remove(o); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public void Clear() { items.Clear(); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public bool Contains(object o) => items.Contains(o);
        public IEnumerable<T> GetItems<T>() => items.OfType<T>();
        public IEnumerator<object> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>Base of an add-in that the host loads: the host calls OnLoad, CanActivate and OnActivate.</summary>
    public abstract partial class HostedAddInBase
    {
        public virtual void OnLoad() { }
        public virtual bool CanActivate(out string reason) { reason = null; return true; }
        public virtual bool OnActivate() => true;
        public virtual bool CanDeactivate(out string reason) { reason = null; return true; }
        public virtual bool OnDeactivate() => true;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio
{
    public enum BuiltinQuantity { None, Length, Angle, Time, Speed, Distance }

    /// <summary>Converts between SI values and the unit the user displays; the stand-in shows mm and degrees.</summary>
    public partial class MeasuringUnit
    {
        public MeasuringUnit(double factor, int decimals) { Factor = factor; EditDecimals = decimals; }
        public double Factor { get; }
        public int EditDecimals { get; set; }
        public double ConvertFromSI(double value) => value * Factor;
        public double ConvertToSI(double value) => value / Factor;
        public string ConvertFromSIToDisplayString(double value, int decimals) => System.Math.Round(ConvertFromSI(value), decimals).ToString(System.Globalization.CultureInfo.InvariantCulture);
        public string ConvertFromSIToDisplayString(double value) => System.Math.Round(ConvertFromSI(value), EditDecimals).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public partial class Quantity
    {
        private Quantity(BuiltinQuantity kind, MeasuringUnit unit) { Kind = kind; ActiveMeasuringUnit = unit; }
        public BuiltinQuantity Kind { get; }
        public MeasuringUnit ActiveMeasuringUnit { get; set; }
        public static Quantity None { get; } = new Quantity(BuiltinQuantity.None, new MeasuringUnit(1, 2));
        public static Quantity Length { get; } = new Quantity(BuiltinQuantity.Length, new MeasuringUnit(1000, 2));
        public static Quantity Angle { get; } = new Quantity(BuiltinQuantity.Angle, new MeasuringUnit(180 / System.Math.PI, 2));
        public static Quantity Time { get; } = new Quantity(BuiltinQuantity.Time, new MeasuringUnit(1, 3));
        public static Quantity Speed { get; } = new Quantity(BuiltinQuantity.Speed, new MeasuringUnit(1000, 2));
        public event EventHandler ActiveMeasuringUnitChanged;
        public static Quantity GetBuiltinQuantity(BuiltinQuantity q) => q == BuiltinQuantity.Length ? Length : q == BuiltinQuantity.Angle ? Angle : q == BuiltinQuantity.Time ? Time : q == BuiltinQuantity.Speed ? Speed : None;
    }

    /// <summary>The host's option store, by category and name.</summary>
    public static partial class Options
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
        public static object GetValue(string category, string name) => values.TryGetValue(category + "/" + name, out var v) ? v : GetDefaultValue(category, name);
        public static object GetDefaultValue(string category, string name) => defaults.TryGetValue(category + "/" + name, out var v) ? v : null;
        public static void SetValue(string category, string name, object value) => values[category + "/" + name] = value;
        public static void SetDefaultValue(string category, string name, object value) => defaults[category + "/" + name] = value;
        public static string Language { get; set; } = "en-US";
        public static void Save() { }
    }

    /// <summary>Where the host program is installed.</summary>
    public static partial class ApiConfiguration
    {
        public static string BinDirectory => AppDomain.CurrentDomain.BaseDirectory;
        public static string BuildTag => "stand-in";
        /// <summary>The file in the language of the host's options (baseDir/lang/file) if it exists, else baseDir/file.</summary>
        public static string FindLocalizedFile(string baseDir, string fileName)
        {
            var localized = System.IO.Path.Combine(baseDir, Options.Language, fileName);
            return System.IO.File.Exists(localized) ? localized : System.IO.Path.Combine(baseDir, fileName);
        }
    }

    public partial class ExceptionLogMessage : LogMessage
    {
        public ExceptionLogMessage(string text, string category, Exception exception) : base(text + ": " + exception?.Message, category, LogMessageSeverity.Error) { Exception = exception; }
        public Exception Exception { get; }
    }

    public enum ProjectDocumentType { Data, Library, Geometry, Other, File, Csv, GenericCSharpDocument, PaintComponent }

    /// <summary>A file stored in the station.</summary>
    public partial class ProjectDocument
    {
        private byte[] data;
        public ProjectDocument(string name, ProjectDocumentType type, byte[] data) { Name = name; Type = type; this.data = data; }
        public string Name { get; set; }
        public ProjectDocumentType Type { get; set; }
        public byte[] GetData() => data;
        public void SetData(byte[] value) => data = value;
    }

}

namespace DRAVEVIO.Robotics.RobotStudio.UI
{
    /// <summary>Sorts strings with embedded numbers by their numeric value (a2 before a10).</summary>
    public static partial class UIServices
    {
        public static readonly Comparison<string> NaturalOrderSorter = (a, b) =>
        {
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    int c = decimal.Parse(a.Substring(si, i - si)).CompareTo(decimal.Parse(b.Substring(sj, j - sj)));
                    if (c != 0) return c;
                }
                else
                {
                    int c = char.ToLowerInvariant(a[i]).CompareTo(char.ToLowerInvariant(b[j]));
                    if (c != 0) return c;
                    i++; j++;
                }
            }
            return (a.Length - i).CompareTo(b.Length - j);
        };
    }
}
namespace RobotStudio.API.Internal
{
    public enum GfxRenderStateUsage { Selected, Highlighted }

    /// <summary>The render state of an object: colours added for a usage, by index.</summary>
    public partial class GfxObjectState
    {
        public readonly Dictionary<(GfxRenderStateUsage, int), System.Drawing.Color> RenderStates = new Dictionary<(GfxRenderStateUsage, int), System.Drawing.Color>();
        public void AddRenderState(GfxRenderStateUsage usage, System.Drawing.Color color, int index) => RenderStates[(usage, index)] = color;
        public void RemoveRenderState(GfxRenderStateUsage usage, int index) => RenderStates.Remove((usage, index));
    }

    public interface IGfxObject
    {
        GfxObjectState GetGfx();
    }
}
