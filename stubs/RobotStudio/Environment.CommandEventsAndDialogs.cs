// Stand-in for the host program's user interface model (DRAVEVIO.Robotics.RobotStudio.Environment): command events of the whole window, galleries, button groups and file dialogs.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public delegate void ExecuteCommandEventHandler(object sender, ExecuteCommandEventArgs e);
    public delegate void UpdateCommandUIEventHandler(object sender, UpdateCommandUIEventArgs e);
    public delegate void ExecutingCommandEventHandler(object sender, ExecutingCommandEventArgs e);
    public delegate void ExecutedCommandEventHandler(object sender, ExecutedCommandEventArgs e);
    public delegate void TrackCommandBarControlEventHandler(object sender, TrackCommandBarControlEventArgs e);

    public partial class ExecutingCommandEventArgs : EventArgs
    {
        public ExecutingCommandEventArgs(CommandBarControl control) { Control = control; }
        public CommandBarControl Control { get; }
        public bool Cancel { get; set; }
    }

    public partial class ExecutedCommandEventArgs : EventArgs
    {
        public ExecutedCommandEventArgs(CommandBarControl control) { Control = control; }
        public CommandBarControl Control { get; }
    }

    /// <summary>Asked for a control the pointer is on: a handler may tell why it is disabled.</summary>
    public partial class TrackCommandBarControlEventArgs : EventArgs
    {
        public TrackCommandBarControlEventArgs(string id, bool enabled) { Id = id; Enabled = enabled; }
        public string Id { get; }
        public bool Enabled { get; }
        public string DisabledReason { get; set; }
    }

    public static partial class UIEnvironment
    {
        public static event UpdateCommandUIEventHandler UpdateCommandUI;
        public static event ExecutingCommandEventHandler ExecutingCommand;
        public static event ExecutedCommandEventHandler ExecutedCommand;
        public static event TrackCommandBarControlEventHandler TrackCommandBarControl;

        internal static void OnUpdateCommandUI(CommandBarControl c, UpdateCommandUIEventArgs e) => UpdateCommandUI?.Invoke(c, e);

        /// <summary>False when a handler cancels the command.</summary>
        internal static bool OnExecuting(CommandBarControl c)
        {
            var e = new ExecutingCommandEventArgs(c);
            ExecutingCommand?.Invoke(c, e);
            return !e.Cancel;
        }

        internal static void OnExecuted(CommandBarControl c) => ExecutedCommand?.Invoke(c, new ExecutedCommandEventArgs(c));
    }

    public partial class CommandBarHeader : CommandBarControl
    {
        public CommandBarHeader(string caption) : base(null) { Caption = caption; }
    }

    /// <summary>A drop-down gallery of buttons.</summary>
    public partial class CommandBarGalleryPopup : CommandBarControl
    {
        public CommandBarGalleryPopup(string id) : base(id) { Caption = id; }
        public static CommandBarGalleryPopup FromID(string id) => Registry.TryGetValue(id, out var b) ? b as CommandBarGalleryPopup : null;
        public CommandBarControlCollection GalleryControls { get; } = new CommandBarControlCollection();
    }

    public delegate void DisplayCommandGroupEventHandler(object sender, DisplayCommandGroupEventArgs e);
    public delegate void CommandGroupExecuteCommandEventHandler(object sender, CommandGroupExecuteCommandEventArgs e);

    /// <summary>Asks the handlers for the items of a button group when it opens.</summary>
    public partial class DisplayCommandGroupEventArgs : EventArgs
    {
        internal readonly List<(string Caption, object Tag, bool Checked)> Items = new List<(string, object, bool)>();
        public void AddItem(string caption, object tag, bool isChecked) => Items.Add((caption, tag, isChecked));
    }

    public partial class CommandGroupExecuteCommandEventArgs : EventArgs
    {
        public CommandGroupExecuteCommandEventArgs(object tag) { Tag = tag; }
        public object Tag { get; }
    }

    /// <summary>A button whose items are made by its handlers each time it opens.</summary>
    public partial class CommandBarButtonGroup : CommandBarControl
    {
        public CommandBarButtonGroup(string id) : base(id) { Caption = id; }
        public static CommandBarButtonGroup FromID(string id) => Registry.TryGetValue(id, out var b) ? b as CommandBarButtonGroup : new CommandBarButtonGroup(id);
        public event DisplayCommandGroupEventHandler DisplayCommandGroup;
        public event CommandGroupExecuteCommandEventHandler ExecuteCommand;
    }

    /// <summary>What the host's open and save dialogs share; they are shown with WinForms dialogs.</summary>
    public abstract partial class ShellFileDialog
    {
        private string _filter = string.Empty;
        private readonly List<string> _places = new List<string>();
        public string InitialDirectory { get; set; }
        public string DefaultExt { get; set; }
        public string FileName { get; set; }
        public void SetFilter(string filter) => _filter = filter;
        public void SetPlaces(params string[] places) => _places.AddRange(places);

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FileDialog dialog = this is ShellSaveFileDialog ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.InitialDirectory = InitialDirectory; dialog.DefaultExt = DefaultExt; dialog.Filter = _filter;
                foreach (string place in _places) dialog.CustomPlaces.Add(place);
                DialogResult result = dialog.ShowDialog(owner);
                FileName = dialog.FileName;
                return result;
            }
        }
    }

    public partial class ShellSaveFileDialog : ShellFileDialog { }
    public partial class ShellOpenFileDialog : ShellFileDialog { }
}
