// Stand-in for the host program's user interface model (DRAVEVIO.Robotics.RobotStudio.Environment): context menus, status bar panes and option pages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    /// <summary>A menu that opens at the pointer.</summary>
    public partial class CommandBarContextPopup : CommandBarPopup
    {
        public CommandBarContextPopup(string id) : base(id) { }
        public CommandBarContextPopup() : base(null) { }
    }

    /// <summary>A control of the status bar holding a command bar.</summary>
    public abstract partial class ToolBarControl : System.Windows.Forms.Control
    {
        public CommandBar CommandBar { get; } = new CommandBar();
        public int PreferredWidth => 24 * System.Math.Max(1, CommandBar.Controls.Count);
    }

    public partial class StatusBarPane
    {
        public StatusBarPane(System.Windows.Forms.Control control) { Control = control; }
        public System.Windows.Forms.Control Control { get; }
        public bool AutoSize { get; set; }
        public System.Drawing.Point ControlOffset { get; set; }
        public bool DefaultTabVisibility { get; set; } = true;
        public HashSet<string> VisibleWithTabs { get; } = new HashSet<string>();
        public void SetTabVisibility(string id, bool visible) { if (visible) VisibleWithTabs.Add(id); else VisibleWithTabs.Remove(id); }
    }

    public partial class StatusBarPaneCollection : List<StatusBarPane> { }

    public partial class StatusBar
    {
        public StatusBarPaneCollection Panes { get; } = new StatusBarPaneCollection();
    }

    /// <summary>A page of the host's options dialog.</summary>
    public interface IOptionsPage
    {
        string GroupCaption { get; }
    }

    /// <summary>The option pages; a page added by its type is made at once.</summary>
    public partial class OptionsPageCollection : List<IOptionsPage>
    {
        public void Add(Type pageType) => Add((IOptionsPage)Activator.CreateInstance(pageType));
    }

    public partial class ApplicationMenu
    {
        public OptionsPageCollection OptionsPages { get; } = new OptionsPageCollection();
    }

    public static partial class UIEnvironment
    {
        public static StatusBar StatusBar { get; } = new StatusBar();
    }
}
