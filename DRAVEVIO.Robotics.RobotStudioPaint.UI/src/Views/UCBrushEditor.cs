/*
 * Shows the active brush table of a controller in a grid and writes each edited cell back into the
 * table. SelectActiveControllerAndTable rebuilds the columns and rows from the table. The cell
 * handler copies each change into the matching brush and marks the table dirty. Save writes the
 * table and disables the button again. Grid row and column indices equal the table's brush and
 * channel indices.
 */
using System.Globalization;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Edits the active brush table of a controller in a grid, one row per brush and one column
    /// per channel, and saves it back to the controller's home folder.
    /// </summary>
    public class UCBrushEditor : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
        private readonly Button btnSave = new Button { Dock = DockStyle.Bottom, Text = ResManager.GetString("BTN_SAVE") };

        public UCBrushEditor()
        {
            Controls.Add(grid);
            Controls.Add(btnSave);
            grid.CellValueChanged += Grid_CellValueChanged;
            btnSave.Click += (s, e) => Save();
        }

        internal IBrushTable Table { get; private set; }

        internal void SetSaveButtonState(bool enabled) => btnSave.Enabled = enabled;

        internal void SelectActiveControllerAndTable(PaintController activeController)
        {
            Table = activeController?.IPS?.ActiveBrushDevice?.ActiveBrushTable;
            // Detached while rebuilding, so no change made here reaches the handler; it is
            // reattached once the grid matches the table.
            grid.CellValueChanged -= Grid_CellValueChanged;
            grid.Rows.Clear();
            grid.Columns.Clear();
            if (Table != null)
            {
                // Headers are 1-based: with 3 channels they read 1, 2 and 3, while the column
                // indices stay 0 to 2.
                for (int c = 0; c < Table.Channels; c++)
                    grid.Columns.Add("Channel" + c, (c + 1).ToString(CultureInfo.InvariantCulture));
                foreach (IBrush brush in Table.Brushes)
                    grid.Rows.Add(System.Array.ConvertAll(brush.Values, v => (object)v));
            }
            grid.CellValueChanged += Grid_CellValueChanged;
            SetSaveButtonState(false);
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (Table == null || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            // The array is assigned back after the change so the brush receives it through its
            // setter, whether or not Values hands out a copy.
            double[] values = Table.Brushes[e.RowIndex].Values;
            values[e.ColumnIndex] = System.Convert.ToDouble(grid[e.ColumnIndex, e.RowIndex].Value, CultureInfo.CurrentCulture);
            Table.Brushes[e.RowIndex].Values = values;
            Table.IsDirty = true;
            SetSaveButtonState(true);
        }

        internal bool Save()
        {
            // With no table nothing is saved and false is returned; if saving fails, the button
            // stays enabled.
            bool saved = Table != null && Table.Save(true);
            if (saved)
                SetSaveButtonState(false);
            return saved;
        }
    }
}
