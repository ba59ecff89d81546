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
        protected CommandBarControl(string id) { Id = id; }
        public string Id { get; }
        public string Caption { get; set; }
        public string HelpText { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
    }

    public partial class CommandBarButton : CommandBarControl
    {
        private static readonly Dictionary<string, CommandBarButton> registry = new Dictionary<string, CommandBarButton>();
        public CommandBarButton(string id, string caption) : base(id) { Caption = caption; registry[id] = this; }
        public CommandBarButton(string id) : this(id, id) { }
        public static CommandBarButton FromID(string id) => registry.TryGetValue(id, out var b) ? b : null;
        public bool Checked { get; set; }
        public System.Drawing.Image Image { get; set; }
        public event EventHandler<ExecuteCommandEventArgs> ExecuteCommand;
        public event EventHandler<UpdateCommandUIEventArgs> UpdateCommandUI;
        /// <summary>What a click does: asks for the command's state, then raises ExecuteCommand if it is enabled.</summary>
        public void Execute()
        {
            var u = new UpdateCommandUIEventArgs(Id) { Enabled = Enabled };
            UpdateCommandUI?.Invoke(this, u);
            if (UpdateCommandUI == null || u.Enabled) ExecuteCommand?.Invoke(this, new ExecuteCommandEventArgs(Id));
        }
    }

    public partial class CommandBarControlCollection : List<CommandBarControl>
    {
    }

    public partial class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup(string id, string caption) : base(id) { Caption = caption; }
        public CommandBarPopup(string id) : this(id, id) { }
        public CommandBarControlCollection Controls { get; } = new CommandBarControlCollection();
    }

    public partial class CommandBarComboBox : CommandBarControl
    {
        public CommandBarComboBox(string id) : base(id) { }
    }

    public partial class CommandBarCustomControl : CommandBarControl
    {
        public CommandBarCustomControl(string id) : base(id) { }
    }
}
