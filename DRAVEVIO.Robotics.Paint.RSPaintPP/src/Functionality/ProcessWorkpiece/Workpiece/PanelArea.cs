/*
 * A settings editor that shows the panels of the selected workpiece, with one row per panel giving
 * its name and paint area. The combo box is rebuilt from NodeWorkpieces.Instance, and the grid is
 * rebuilt from the chosen workpiece's NodePanel children. Tree changes and renames refresh the
 * editor, and SavePanelArea writes the edited areas back to the nodes. Rows are matched to panels
 * by their text, so the name column is the key.
 */
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece
{
    /// <summary>
    /// Lists the panels of one workpiece with the paint area of each; edited areas are written back
    /// to the panel nodes, which the panel file keeps.
    /// </summary>
    public class PanelArea : SettingEditor
    {
        private readonly ComboBox _workpieces = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DataGridView _panels = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };

        public PanelArea()
        {
            _panels.Columns.Add("Panel", "Panel");
            _panels.Columns.Add("Area", "Paint area");
            // The name column is read-only because saving finds each panel by that text.
            _panels.Columns[0].ReadOnly = true;
            Controls.Add(_panels);
            Controls.Add(_workpieces);
            _workpieces.SelectedIndexChanged += (s, e) => ShowPanels();
            FillWorkpieces(null);
        }

        public override string Title
        {
            get { return "Panel Area"; }
        }

        public string GetCurrentWorkpiece
        {
            get { return _workpieces.SelectedItem as string; }
        }

        /// <summary>Writes the areas shown into the panels of the workpiece.</summary>
        public void SavePanelArea(string workpiece)
        {
            NodeWorkpiece node = FindWorkpiece(workpiece);
            // The save runs only for the workpiece now shown, because the grid rows belong to that
            // workpiece alone.
            if (node == null || workpiece != GetCurrentWorkpiece)
                return;
            foreach (DataGridViewRow row in _panels.Rows)
            {
                // If two panels share a name, the first one gets the value.
                NodePanel panel = node.Nodes.OfType<NodePanel>().FirstOrDefault(p => p.Text == (string)row.Cells[0].Value);
                double area;
                // The text is parsed in the current culture. A value that does not parse is
                // skipped, and the panel keeps its old area.
                if (panel != null && double.TryParse(System.Convert.ToString(row.Cells[1].Value), out area))
                    panel.PaintPanelArea = area;
            }
        }

        /// <summary>The panel tree changed (a workpiece or panel added, moved, merged or deleted).</summary>
        public void updateTreeview(PPPCustomTreeView treeView, string name, string action)
        {
            // The action "newworkpiece" selects the new workpiece. Any other action keeps the
            // current one if it still exists, or else falls back to the first.
            FillWorkpieces(action == "newworkpiece" ? name : GetCurrentWorkpiece);
        }

        public void WorkpieceRename(string oldName, string newName)
        {
            FillWorkpieces(GetCurrentWorkpiece == oldName ? newName : GetCurrentWorkpiece);
        }

        public void PanelRename(string oldName, string newName)
        {
            // Renaming the cell keeps the rows matched to the panel nodes for a later save.
            foreach (DataGridViewRow row in _panels.Rows)
                if ((string)row.Cells[0].Value == oldName)
                    row.Cells[0].Value = newName;
        }

        private void FillWorkpieces(string select)
        {
            _workpieces.Items.Clear();
            foreach (NodeWorkpiece node in NodeWorkpieces.Instance.Nodes.OfType<NodeWorkpiece>())
                _workpieces.Items.Add(node.Text);
            // Clearing the items drops the selection, so setting it here raises
            // SelectedIndexChanged, which calls ShowPanels.
            if (select != null && _workpieces.Items.Contains(select))
                _workpieces.SelectedItem = select;
            else if (_workpieces.Items.Count > 0)
                _workpieces.SelectedIndex = 0;
            // This call also covers an empty list, where no selection event fires, so the rows of
            // a removed workpiece are cleared.
            ShowPanels();
        }

        private void ShowPanels()
        {
            _panels.Rows.Clear();
            NodeWorkpiece node = FindWorkpiece(GetCurrentWorkpiece);
            if (node != null)
                foreach (NodePanel panel in node.Nodes.OfType<NodePanel>())
                    _panels.Rows.Add(panel.Text, panel.PaintPanelArea);
        }

        private static NodeWorkpiece FindWorkpiece(string name)
        {
            // Returns null for a null or unknown name, and callers then show or save nothing.
            return NodeWorkpieces.Instance.Nodes.OfType<NodeWorkpiece>().FirstOrDefault(n => n.Text == name);
        }
    }
}
