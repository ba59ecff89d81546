// Stand-in for the host program (DRAVEVIO RobotStudio): its main window shows the ribbon tabs, groups and buttons, the tool and
// document windows (among them the station's graphics window, which draws nothing), and the output log; a click on a button raises
// the command's events.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace HostExample
{
    public class HostWindow : Form
    {
        private readonly TabControl ribbon = new TabControl { Dock = DockStyle.Top, Height = 180 };
        private readonly TabControl toolWindows = new TabControl { Dock = DockStyle.Left, Width = 260 };
        private readonly TabControl documents = new TabControl { Dock = DockStyle.Fill };
        private readonly ListBox log = new ListBox { Dock = DockStyle.Bottom, Height = 120 };

        public HostWindow()
        {
            Text = "RobotStudio - " + Project.ActiveProject?.Name;
            Size = new Size(1100, 700);
            var station = new TreeView { Dock = DockStyle.Fill };
            foreach (var gc in Station.ActiveStation.GraphicComponents) station.Nodes.Add(gc.Name);
            foreach (var c in Station.ActiveStation.Irc5Controllers) station.Nodes.Add(c.Name).Nodes.AddRange(c.Tasks.Select(t => new TreeNode(t.Name)).ToArray());
            var stationPage = new TabPage("Station");
            stationPage.Controls.Add(station);
            toolWindows.TabPages.Add(stationPage);
            Controls.Add(documents);
            Controls.Add(toolWindows);
            Controls.Add(log);
            Controls.Add(ribbon);
            foreach (var m in Logger.Messages.ToList()) log.Items.Add(m.ToString());
            Logger.MessageAdded += (s, m) => BeginInvokeIfReady(() => log.Items.Add(m.ToString()));
            UIEnvironment.Windows.Changed += (s, e) => BeginInvokeIfReady(ShowWindows);
            ribbon.SelectedIndexChanged += (s, e) => { if (ribbon.SelectedTab?.Tag is RibbonTab t) UIEnvironment.ActiveRibbonTab = t; };
            ShowWindows();
        }

        private void BeginInvokeIfReady(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }

        /// <summary>Draws each ribbon tab with its groups; each button raises its command when clicked.</summary>
        public void ShowRibbon()
        {
            ribbon.TabPages.Clear();
            foreach (var tab in UIEnvironment.RibbonTabs.Where(t => t.Visible))
            {
                var page = new TabPage(tab.Caption) { Tag = tab, Name = tab.Id };
                var groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                foreach (var group in tab.Groups.Where(g => g.Visible))
                {
                    var box = new GroupBox { Text = group.Caption, AutoSize = true };
                    var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.TopDown, MaximumSize = new Size(0, 120) };
                    foreach (var control in group.Controls.Where(c => c.Visible)) buttons.Controls.Add(CreateControl(control));
                    box.Controls.Add(buttons);
                    groups.Controls.Add(box);
                }
                page.Controls.Add(groups);
                ribbon.TabPages.Add(page);
            }
        }

        /// <summary>Runs an add-in's command handler; an exception it throws is logged, as the host does, and counts as false.</summary>
        private static bool Run(Func<bool> handler)
        {
            try { return handler(); }
            catch (Exception e) { Logger.AddMessage(e.GetBaseException().Message, LogMessageSeverity.Error); return false; }
        }

        private static Control CreateControl(CommandBarControl control)
        {
            var b = new Button { Text = control.Caption, Name = control.Id ?? string.Empty, AutoSize = true, Enabled = control.Enabled, Tag = control };
            if (control is CommandBarButton button)
            {
                b.Enabled = Run(() => button.IsEnabled);
                b.Click += (s, e) => Run(() => { button.Execute(); return true; });
            }
            else if (control is CommandBarPopup popup)
            {
                // The menu is made anew on each opening, after the popup has updated its content.
                b.Click += (s, e) =>
                {
                    Run(() => { popup.Show(0, 0); return true; });
                    var menu = new ContextMenuStrip();
                    foreach (var item in popup.Controls.OfType<CommandBarButton>()) menu.Items.Add(item.Caption, null, (o, a) => Run(() => { item.Execute(); return true; })).Enabled = Run(() => item.IsEnabled);
                    menu.Show(b, new Point(0, b.Height));
                };
            }
            else if (control is CommandBarComboBox combo)
            {
                var box = new ComboBox { Name = control.Id, DropDownStyle = ComboBoxStyle.DropDownList, Width = 140, Enabled = control.Enabled };
                void Fill() { box.Items.Clear(); box.Items.AddRange(combo.Items.ToArray()); if (combo.SelectedIndex < box.Items.Count) box.SelectedIndex = combo.SelectedIndex; }
                Fill();
                box.DropDown += (s, e) => { Run(() => { combo.OpenDropDown(); return true; }); Fill(); };
                box.SelectionChangeCommitted += (s, e) => Run(() => { combo.SelectedIndex = box.SelectedIndex; return true; });
                return box;
            }
            else if (control is CommandBarSeparator) b = new Button { Width = 2, Enabled = false };
            return b;
        }

        private void ShowWindows()
        {
            foreach (var w in UIEnvironment.Windows)
            {
                var pages = w is DocumentWindow ? documents.TabPages : toolWindows.TabPages;
                var page = pages[w.Id ?? w.Caption];
                if (page == null) pages.Add(page = new TabPage(w.Caption) { Name = w.Id ?? w.Caption, Tag = w });
                if (w.Control == null || page.Controls.Contains(w.Control)) continue;
                page.Controls.Clear();
                w.Control.Dock = DockStyle.Fill;
                page.Controls.Add(w.Control);
            }
            foreach (var pages in new[] { documents.TabPages, toolWindows.TabPages })
                foreach (var page in pages.Cast<TabPage>().Where(p => p.Tag is Window w && !UIEnvironment.Windows.Contains(w)).ToList()) pages.Remove(page);
        }
    }

    /// <summary>The host's graphics window: a document window holding the station's graphics view.</summary>
    public class GraphicWindow : DocumentWindow
    {
        public GraphicWindow() : base("GraphicWindow", new GraphicControl(), "Station") { }
    }
}
