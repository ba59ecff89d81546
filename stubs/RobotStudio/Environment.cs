// Stand-in for the host program's user interface model (DRAVEVIO.Robotics.RobotStudio.Environment): ribbon tabs, groups, command bar controls, tool and document windows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public partial class ExecuteCommandEventArgs : EventArgs
    {
        public ExecuteCommandEventArgs(string commandId) { CommandId = commandId; }
        public string CommandId { get; }
    }

    public partial class UpdateCommandUIEventArgs : EventArgs
    {
        public UpdateCommandUIEventArgs(string commandId) { CommandId = commandId; }
        public string CommandId { get; }
        public bool Enabled { get; set; }
        public bool Checked { get; set; }
    }

    /// <summary>A control of a ribbon group or menu, found by its id.</summary>
    public abstract partial class CommandBarControl
    {
        internal static readonly Dictionary<string, CommandBarControl> Registry = new Dictionary<string, CommandBarControl>();
        protected CommandBarControl(string id) { Id = id; if (id != null) Registry[id] = this; }
        public string Id { get; }
        public string Caption { get; set; }
        public string HelpText { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
    }

    public partial class CommandBarButton : CommandBarControl
    {
        public CommandBarButton(string id, string caption) : base(id) { Caption = caption; }
        public CommandBarButton(string id) : this(id, id) { }
        public static CommandBarButton FromID(string id) => Registry.TryGetValue(id, out var b) ? b as CommandBarButton : null;
        /// <summary>The enabled state that the command's UpdateCommandUI handlers give; a control that is off by default starts disabled.</summary>
        public bool IsEnabled { get { var u = new UpdateCommandUIEventArgs(Id) { Enabled = Enabled && DefaultEnabled }; UpdateCommandUI?.Invoke(this, u); UIEnvironment.OnUpdateCommandUI(this, u); return u.Enabled; } }
        public bool Checked { get; set; }
        public System.Drawing.Image Image { get; set; }
        public event ExecuteCommandEventHandler ExecuteCommand;
        public event UpdateCommandUIEventHandler UpdateCommandUI;
        /// <summary>What a click does: asks for the command's state, then raises ExecuteCommand if it is enabled; a control that is off by default does nothing.</summary>
        public void Execute()
        {
            if (!DefaultEnabled) return;
            var u = new UpdateCommandUIEventArgs(Id) { Enabled = Enabled };
            UpdateCommandUI?.Invoke(this, u);
            UIEnvironment.OnUpdateCommandUI(this, u);
            if ((UpdateCommandUI == null || u.Enabled) && UIEnvironment.OnExecuting(this)) { ExecuteCommand?.Invoke(this, new ExecuteCommandEventArgs(Id)); UIEnvironment.OnExecuted(this); }
        }
    }

    public partial class CommandBarControlCollection : List<CommandBarControl>
    {
        public CommandBarControl this[string id] => this.FirstOrDefault(c => c.Id == id);
        public bool Contains(string id) => this[id] != null;
        public bool Remove(string id) { var c = this[id]; return c != null && Remove(c); }
    }

    public partial class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup(string id, string caption) : base(id) { Caption = caption; }
        public CommandBarPopup(string id) : this(id, id) { }
        public static CommandBarPopup FromID(string id) => Registry.TryGetValue(id, out var b) ? b as CommandBarPopup : null;
        public CommandBarControlCollection Controls { get; } = new CommandBarControlCollection();
    }

    public partial class CommandBarComboBox : CommandBarControl
    {
        public CommandBarComboBox(string id) : base(id) { }
        public static CommandBarComboBox FromID(string id) => Registry.TryGetValue(id, out var b) ? b as CommandBarComboBox : null;
    }

    public partial class CommandBarCustomControl : CommandBarControl
    {
        public CommandBarCustomControl(string id) : base(id) { }
        public CommandBarCustomControl(string id, string caption, System.Windows.Forms.Control control) : base(id) { Caption = caption; Control = control; }
        public System.Windows.Forms.Control Control { get; set; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    /// <summary>A window of the host: a tool window docked at a side, or a document window in the middle.</summary>
    public abstract partial class Window
    {
        protected Window(string id, System.Windows.Forms.Control control, string caption) { Id = id; Control = control; Caption = caption; }
        public string Id { get; }
        private System.Windows.Forms.Control control;
        /// <summary>The control shown in the window; a new one is shown at once.</summary>
        public System.Windows.Forms.Control Control { get => control; set { control = value; if (UIEnvironment.Windows.Contains(this)) UIEnvironment.Windows.OnChanged(); } }
        public string Caption { get; set; }
        public bool Visible { get => visible; set { visible = value; OnVisibleChanged(); } }
        public object Tag { get; set; }
        public event EventHandler Closed;
        /// <summary>The ribbon tabs (by id) with which this window is shown.</summary>
        public HashSet<string> VisibleWithTabs { get; } = new HashSet<string>();
        /// <summary>Shows the window with a ribbon tab, or a tab page of its tab control, whose id is given.</summary>
        public void SetTabVisibility(string id, bool visible)
        {
            if (visible) VisibleWithTabs.Add(id); else VisibleWithTabs.Remove(id);
            if (Control is System.Windows.Forms.TabControl tabs && tabs.TabPages[id] is System.Windows.Forms.TabPage page && !visible) tabs.TabPages.Remove(page);
        }
        public void SetTabVisibility(RibbonTab tab, bool visible) => SetTabVisibility(tab?.Id, visible);
        public void Close() { UIEnvironment.Windows.Remove(this); }
        internal void OnClosed() => Closed?.Invoke(this, EventArgs.Empty);
    }

    public partial class ToolWindow : Window
    {
        public ToolWindow(string id, System.Windows.Forms.Control control, string caption) : base(id, control, caption) { }
        public ToolWindow(string id) : this(id, null, id) { }
    }

    public partial class DocumentWindow : Window
    {
        public bool ActiveTab { get; set; }
        public DocumentWindow(string id, System.Windows.Forms.Control control, string caption) : base(id, control, caption) { }
        public DocumentWindow(string id) : this(id, null, id) { }
    }

    public partial class WindowCollection : IList<Window>
    {
        private readonly List<Window> items = new List<Window>();
        public event EventHandler Changed;
        public int Count => items.Count;
        public Window this[string id] => items.FirstOrDefault(w => w.Id == id);
        public void Add(Window w) { if (!items.Contains(w)) items.Add(w); OnChanged(); }
        /// <summary>
        /// This stub ignores the dock side and only adds the window, whereas the host docks it at
        /// the given side.
        /// </summary>
        public void AddDocked(Window w, System.Windows.Forms.DockStyle dock) => Add(w);
        /// <summary>
        /// This stub ignores both the dock side and the window to dock against, and only adds the
        /// window.
        /// </summary>
        public void AddDocked(Window w, System.Windows.Forms.DockStyle dock, Window relativeTo) => Add(w);
        /// <summary>
        /// This stub ignores relativeTo and only adds the window, whereas the host shows it as a
        /// tab beside that window.
        /// </summary>
        public void AddTabbed(Window w, Window relativeTo) => Add(w);
        public bool Remove(Window w) { bool r = items.Remove(w); if (r) { w.OnClosed(); OnChanged(); } return r; }
        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public bool Contains(Window w) => items.Contains(w);
        public bool Contains(string id) => items.Any(w => w.Id == id);
        public Window[] FindWindows(string id) => items.Where(w => w.Id == id).ToArray();
        public Window this[int i] { get => items[i]; set => items[i] = value; }
        public int IndexOf(Window w) => items.IndexOf(w);
        public void Insert(int i, Window w) => items.Insert(i, w);
        public void RemoveAt(int i) => Remove(items[i]);
        public void Clear() { foreach (var w in items.ToList()) Remove(w); }
        public void CopyTo(Window[] a, int i) => items.CopyTo(a, i);
        public bool IsReadOnly => false;
        public IEnumerator<Window> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The host's main window model: windows, ribbon tabs and command events. The host example draws it.</summary>
    public static partial class UIEnvironment
    {
        public static WindowCollection Windows { get; } = new WindowCollection();
        public static RibbonTabCollection RibbonTabs { get; } = new RibbonTabCollection();
        public static List<RibbonContextTabGroup> RibbonContextualTabs { get; } = new List<RibbonContextTabGroup>();
        public static List<RibbonContextTabGroup> VisibleRibbonContextualTabs { get; } = new List<RibbonContextTabGroup>();
        private static RibbonTab activeTab;
        /// <summary>The tab shown; setting it raises ActiveRibbonTabChanging and ActiveRibbonTabChanged.</summary>
        public static RibbonTab ActiveRibbonTab
        {
            get => activeTab ?? RibbonTabs.FirstOrDefault();
            set { ActiveRibbonTabChanging?.Invoke(null, EventArgs.Empty); activeTab = value; ActiveRibbonTabChanged?.Invoke(null, EventArgs.Empty); }
        }
        public static RibbonTab ActiveNonContextualRibbonTab => RibbonTabs.Contains(ActiveRibbonTab) ? ActiveRibbonTab : RibbonTabs.FirstOrDefault();
        public static event EventHandler ActiveRibbonTabChanging;
        public static event EventHandler ActiveRibbonTabChanged;
        public static System.Windows.Forms.Form MainWindow { get; set; }
        public static CommandBar QuickAccessToolBar { get; } = new CommandBar();
        public static ApplicationMenu ApplicationMenu { get; } = new ApplicationMenu();
        public static VisualStyle VisualStyle { get; } = new VisualStyle();
        public static event System.ComponentModel.CancelEventHandler Exiting;
        /// <summary>Closes the host: raises Exiting and closes the main window.</summary>
        public static void Exit(bool force = false)
        {
            Exiting?.Invoke(null, new System.ComponentModel.CancelEventArgs());
            if (MainWindow == null) return;
            if (MainWindow.InvokeRequired) MainWindow.BeginInvoke(new Action(MainWindow.Close)); else MainWindow.Close();
        }
    }

    public partial class CommandBar
    {
        public CommandBarControlCollection Controls { get; } = new CommandBarControlCollection();
    }

    public partial class ApplicationMenu : CommandBar
    {
        public CommandBarControl ActiveBackstageControl { get; set; }
    }

    public enum Theme { Default, Light, Dark, Black, Blue }
    public enum ThemeColor { PortalBackground, ControlBackground, Text, DockingHotTab, DockPanelSplitter, ColorBackground, ColorModelessDialogBackground, DockedFormBackColor, ToolWindowBackground, ToolbarBorderBackground, Window, WindowBackColor }

    public partial class VisualStyle
    {
        public Theme Theme { get; set; } = Theme.Default;
        public event EventHandler ThemeChanged;
        public System.Drawing.Color GetThemeColor(ThemeColor c) =>
            c == ThemeColor.Text ? (Theme == Theme.Dark || Theme == Theme.Black ? System.Drawing.Color.White : System.Drawing.Color.Black)
            : Theme == Theme.Dark || Theme == Theme.Black ? System.Drawing.Color.FromArgb(45, 45, 48) : System.Drawing.SystemColors.Control;
    }

    /// <summary>Opens the host's text comparison window.</summary>
    public static partial class RobotStudioWindows
    {
        public static DocumentWindow ShowDiffWindow(string leftCaption, string leftText, string rightCaption, string rightText)
        {
            var tabs = new System.Windows.Forms.TabControl { Dock = System.Windows.Forms.DockStyle.Fill };
            foreach (var (cap, text) in new[] { (leftCaption, leftText), (rightCaption, rightText) })
            {
                var page = new System.Windows.Forms.TabPage(cap) { Name = cap };
                page.Controls.Add(new System.Windows.Forms.TextBox { Multiline = true, ReadOnly = true, Dock = System.Windows.Forms.DockStyle.Fill, Text = text });
                tabs.TabPages.Add(page);
            }
            var w = new DocumentWindow("DiffWindow", tabs, leftCaption + " / " + rightCaption);
            UIEnvironment.Windows.Add(w);
            return w;
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public enum RibbonControlLayout { Small, Medium, Large, Menu }

    /// <summary>A group of controls on a ribbon tab.</summary>
    public partial class RibbonGroup
    {
        public RibbonGroup(string id, string caption) { Id = id; Caption = caption; }
        public RibbonGroup(string id) : this(id, id) { }
        public string Id { get; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public CommandBarControlCollection Controls { get; } = new CommandBarControlCollection();
        public Dictionary<CommandBarControl, RibbonControlLayout[]> Layouts { get; } = new Dictionary<CommandBarControl, RibbonControlLayout[]>();
        public void SetControlLayout(CommandBarControl control, RibbonControlLayout layout) => Layouts[control] = new[] { layout };
        public void SetControlLayout(CommandBarControl control, RibbonControlLayout[] layouts) => Layouts[control] = layouts;
    }

    public partial class RibbonGroupCollection : List<RibbonGroup>
    {
        public RibbonGroup this[string id] => this.FirstOrDefault(g => g.Id == id);
        public bool Contains(string id) => this[id] != null;
    }

    /// <summary>A tab of the host's ribbon.</summary>
    public partial class RibbonTab
    {
        public RibbonTab(string id, string caption) { Id = id; Caption = caption; }
        public string Id { get; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public RibbonGroupCollection Groups { get; } = new RibbonGroupCollection();
        public override string ToString() => Caption;
    }

    public partial class RibbonTabCollection : List<RibbonTab>
    {
        public RibbonTab this[string id] => this.FirstOrDefault(t => t.Id == id);
        public bool Contains(string id) => this[id] != null;
    }

    /// <summary>Tabs that the host shows for a kind of selected object.</summary>
    public partial class RibbonContextTabGroup
    {
        public RibbonContextTabGroup(string id, string caption) { Id = id; Caption = caption; }
        public string Id { get; }
        public string Caption { get; set; }
        public RibbonTabCollection RibbonTabs { get; } = new RibbonTabCollection();
    }

    public partial class CommandBarSeparator : CommandBarControl
    {
        public CommandBarSeparator() : base(null) { }
    }
}
