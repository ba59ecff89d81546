// Stand-in for the host program's user interface model (DRAVEVIO.Robotics.RobotStudio.Environment): context menus, status bar panes and option pages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    /// <summary>A menu that opens at the pointer.</summary>
    public partial class CommandBarContextPopup : CommandBarPopup
    {
        public CommandBarContextPopup() : base(null) { }
    }

    public enum CommandBarPopupEnableMode { Enabled, Disabled, NoChildren, AlwaysEnabled, AlwaysDisabled, OnEnabled, OnDisabled, TrueAtRuntime, FalseAtRuntime }
    public enum GalleryTextPosition { Bottom, Right, None }
    public enum CloseButtonBehavior { Default, ShowOnSelectedTab, Hide }

    public abstract partial class CommandBarControl
    {
        public string HelpId { get; set; }
        public System.Drawing.Image Image { get; set; }
        public static CommandBarControl FromID(string id) => id != null && Registry.TryGetValue(id, out var c) ? c : null;
    }

    public partial class CommandBarButton
    {
        public bool DefaultChecked { get => Checked; set => Checked = value; }
        public bool IsChecked => Checked;
        public bool DisplayAsCheckBox { get; set; }
    }

    public partial class CommandBarPopup
    {
        public new CommandBarPopupEnableMode Enabled { get; set; }
        public event EventHandler UpdateContent;
        /// <summary>The pointer location where the menu was last opened; its content is made first.</summary>
        public System.Drawing.Point? ShownAt { get; private set; }
        /// <summary>
        /// This stub raises UpdateContent and records the point but shows nothing, whereas the host
        /// opens the menu at that point.
        /// </summary>
        public void Show(int x, int y) { UpdateContent?.Invoke(this, EventArgs.Empty); ShownAt = new System.Drawing.Point(x, y); }
    }

    public partial class CommandBarGalleryPopup
    {
        public System.Drawing.Size GalleryItemSize { get; set; }
        public GalleryTextPosition GalleryTextPosition { get; set; }
        public int NumberOfColumns { get; set; }
        public event EventHandler UpdateContent;
        public void Open() => UpdateContent?.Invoke(this, EventArgs.Empty);
    }

    public partial class CommandBarComboBoxItem
    {
        public CommandBarComboBoxItem(string text, object tag = null) { Text = text; Tag = tag; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public override string ToString() => Text;
    }

    public partial class CommandBarComboBox
    {
        private int selectedIndex = -1;
        public List<CommandBarComboBoxItem> Items { get; } = new List<CommandBarComboBoxItem>();
        public event EventHandler DropDown, SelectionChanged;
        public int SelectedIndex { get => selectedIndex; set { selectedIndex = value; SelectionChanged?.Invoke(this, EventArgs.Empty); } }
        public CommandBarComboBoxItem SelectedItem { get => selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null; set => SelectedIndex = Items.IndexOf(value); }
        public void OpenDropDown() => DropDown?.Invoke(this, EventArgs.Empty);
    }

    public partial class UpdateCommandUIEventArgs
    {
        public string Caption { get; set; }
    }

    public abstract partial class Window
    {
        public static Window ActiveWindow { get; set; }
        public string HelpId { get; set; }
        public bool ActiveTab { get; set; }
        public bool DefaultTabVisibility { get; set; } = true;
        public event System.ComponentModel.CancelEventHandler Closing;
    }

    public partial class ToolWindow
    {
        public CloseButtonBehavior CloseButtonBehavior { get; set; }
    }

    /// <summary>The tabs a context tab group shows for objects of the selection types.</summary>
    public partial class WindowCollection
    {
        public Window this[object id] => this[id as string];
        /// <summary>Adds a window given through an interface that a window class implements.</summary>
        public void Add(object window) => Add((Window)window);
    }

    public partial class DocumentWindow
    {
        public DocumentWindow(object id, System.Windows.Forms.Control control, string caption) : this(id as string, control, caption) { }
    }

    public static partial class ShellTaskDialog
    {
        public static System.Windows.Forms.DialogResult ShowMessage(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon) => System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
    }

    public partial class CommandBarControlCollection
    {
        public int IndexOf(string id) => FindIndex(c => c.Id == id);
    }

    public partial class SelectionTypeList : List<Type>, IEnumerable<string>
    {
        IEnumerator<string> IEnumerable<string>.GetEnumerator() => ConvertAll(t => t.Name).GetEnumerator();
        public bool Contains(string typeName) => Exists(t => t.Name == typeName);
        public static implicit operator SelectionTypeList(Type[] types) { var l = new SelectionTypeList(); l.AddRange(types); return l; }
    }

    public partial class RibbonContextTabGroup
    {
        public SelectionTypeList SelectionTypes { get; set; } = new SelectionTypeList();
        public static RibbonContextTabGroup FromSelectionType(Type type) => UIEnvironment.RibbonContextualTabs.FirstOrDefault(g => ((List<Type>)g.SelectionTypes).Any(t => t.IsAssignableFrom(type)));
        public RibbonContextTabGroup() : this(null, null) { }
    }

    public partial class ApplicationMenu
    {
        /// <summary>The options page last asked to open, by its id.</summary>
        public string LaunchedOptionsPage { get; private set; }
        /// <summary>
        /// This stub only records the id; the host opens its options dialog at the page with that
        /// id.
        /// </summary>
        public void LaunchOptionsPage(string id) => LaunchedOptionsPage = id;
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
        public static bool BackstageVisible { get; set; }
        private static readonly Dictionary<string, CommandBarContextPopup> namedContextMenus = new Dictionary<string, CommandBarContextPopup>();
        /// <summary>The context menu of a kind of object, given by its type or by a name; made empty on first use.</summary>
        public static CommandBarContextPopup GetContextMenu(object key) => key is Type type ? GetContextMenu(type)
            : namedContextMenus.TryGetValue(key.ToString(), out var m) ? m : namedContextMenus[key.ToString()] = new CommandBarContextPopup(key.ToString());
        public static void ShowContextMenu(object[] types, int x, int y) { foreach (var t in types) GetContextMenu(t).Show(x, y); }
        /// <summary>
        /// This stub only keeps the text in NotificationText and ignores the image, the link text,
        /// the link id and the context, whereas the host shows a notice with its image and a link
        /// in its notification area.
        /// </summary>
        public static void ShowNotificationArea(System.Drawing.Image image, string text, string linkText, string linkId, object context = null) => NotificationText = text;
        public static void SaveWindowConfiguration(System.IO.TextWriter text)
        {
            var writer = System.Xml.XmlWriter.Create(text);
            writer.WriteStartElement("Windows");
            foreach (var w in Windows) { writer.WriteStartElement("Window"); writer.WriteAttributeString("Id", w.Id); writer.WriteAttributeString("Visible", w.Visible.ToString()); writer.WriteEndElement(); }
            writer.WriteEndElement();
            writer.Flush();
        }
        public static void LoadWindowConfiguration(System.IO.TextReader text)
        {
            var reader = System.Xml.XmlReader.Create(text);
            while (reader.Read())
                if (reader.IsStartElement("Window") && Windows[reader.GetAttribute("Id")] is Window w) w.Visible = bool.Parse(reader.GetAttribute("Visible"));
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    /// <summary>The host's folder picker.</summary>
    public partial class ShellFolderBrowser
    {
        public string SelectedPath { get; set; }
        public System.Windows.Forms.DialogResult ShowDialog()
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = SelectedPath })
            {
                var result = dialog.ShowDialog();
                SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}

namespace DRAVEVIO.Robotics.Diagnostics
{
    public static class ApplicationLogger
    {
        private static readonly HashSet<string> logged = new HashSet<string>();
        /// <summary>Writes an exception to the log the first time its message is seen.</summary>
        public static void LogExceptionOnce(Exception ex)
        {
            if (logged.Add(ex.Message)) RobotStudio.Logger.AddMessage(new RobotStudio.LogMessage(ex.ToString(), RobotStudio.LogMessageSeverity.Error));
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio
{
    public static partial class Options
    {
        /// <summary>Reads option defaults from an XML file of Option elements (name, type, value).</summary>
        public static void LoadDefaults(string path)
        {
            var root = System.Xml.Linq.XDocument.Load(path).Root;
            foreach (var o in root.Elements("Option"))
            {
                string type = (string)o.Attribute("type"), value = (string)o.Attribute("value");
                object v = type == "bool" ? bool.Parse(value) : type == "int" ? int.Parse(value, System.Globalization.CultureInfo.InvariantCulture)
                    : type == "double" ? double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : (object)value;
                SetDefaultValue((string)root.Attribute("category"), (string)o.Attribute("name"), v);
            }
        }
    }
}
