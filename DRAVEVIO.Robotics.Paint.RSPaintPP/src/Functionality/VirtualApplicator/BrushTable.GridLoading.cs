/*
 * Fills a brush-table grid from comma-separated table files and from brush specification files,
 * and keeps it in step with the table list and the applicator, brush and paint selections. Picking
 * a table in the list first offers to save pending edits, and then LoadGridBasedOnBTAndBS rebuilds
 * the grid. Loading a named table file sizes the rows from the table and specification row counts
 * and reads the file's records into the cells. It then looks up the station's stored mapping for
 * that file to restore the combo selections and the per-row parameters. When a specification is
 * chosen, its speed, pitch and spray-distance columns are locked, greyed and filled from it; with
 * none they stay editable. The Save button's enabled state and the focused paint documents' dirty
 * flag are changed together, and without a purchased license only the table file's values are
 * loaded.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using String = System.String;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using Microsoft.Win32;
using System.Data;
using System.Text.RegularExpressions;
using System.Drawing;






using System.Linq;



namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    public partial class BrushTable : UserControl
    {
        /// <summary>
        /// Decides for each key whether the sender text box accepts it, by setting e.Handled;
        /// Handled = true drops the key before it reaches the text.
        /// </summary>
        private void TextboxNumericInteger_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                bool deci = true;
                // Only digits and backspace (char 8) enter this block and clear deci; every other
                // key, separators and letters included, leaves deci true and is dropped.
                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
                {
                    if (PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                    {
                        if (e.KeyChar == '.' || e.KeyChar == ',')
                            e.KeyChar = '.';
                    }
                    else if (e.KeyChar == '.' || e.KeyChar == ',')
                    {
                        e.KeyChar = ',';
                    }
                    deci = false;
                    if (e.KeyChar == '.' || e.KeyChar == ',')
                    {
                        if (((TextBox)sender).Text.Contains(",") || ((TextBox)sender).Text.Contains("."))
                            deci = true;
                    }
                }
                if (deci)
                    e.Handled = true;
                else
                    e.Handled = false;
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the key keeps whatever Handled value it
                // had, which is false by default.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// To save the previous brushtable when pressing the btlabel and change the grid view with the selected bt. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbBrushTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing is done while the list has no selection.
            if (lbBrushTable.SelectedIndex != -1)
            {
                // Selecting the unsaved placeholder at index 0 skips the save prompt entirely; the
                // block at the end then marks it as dirty again.
                if (lbBrushTable.SelectedIndex == 0 && lbBrushTable.SelectedItem == unsavedBT)
                {
                }
                else
                {
                    // An enabled Save button is the marker for unsaved edits in the table that was
                    // shown before this selection change.
                    if (btnSave.Enabled == true)
                    {
                        // prevSelecetedBT is the item that was shown before this change; it is
                        // null until a first selection has been handled, and then no prompt
                        // appears.
                        if (prevSelecetedBT != null)
                        {
                            string message = "Do you want to save the Table ?";
                            if (prevSelecetedBT == unsavedBT)
                            {
                                message = "Do you want to save \"" + prevSelecetedBT.ToString() + "\" ?";
                            }
                            else
                            {
                                message = "Do you want to save the Table" + prevSelecetedBT.ToString() + " ?";
                            }
                            DialogResult messageBoxResult = MessageBox.Show(message, "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (messageBoxResult == DialogResult.Yes)
                            {
                                // A saved table is passed by name to EditFile together with
                                // defaultBrowseFolder; the placeholder has no table number yet and
                                // goes through SaveCalculatedBrushTable instead.
                                if (prevSelecetedBT != unsavedBT)
                                {
                                    EditFile(defaultBrowseFolder, prevSelecetedBT.ToString());
                                }
                                else
                                {
                                    // SaveCalculatedBrushTable gives back the number of the table
                                    // it stored, or -1 when nothing was stored.
                                    int valueToBeSelected = SaveCalculatedBrushTable();
                                    if (valueToBeSelected != -1)
                                    {
                                        // The placeholder is replaced by the new table number,
                                        // which is added only if the list does not already hold
                                        // it, so a reused number does not appear twice.
                                        lbBrushTable.Items.Remove(unsavedBT);
                                        if (!lbBrushTable.Items.Contains(valueToBeSelected.ToString()))
                                        {
                                            lbBrushTable.Items.Add(valueToBeSelected.ToString());
                                        }
                                        btnSave.Enabled = false;

                                        // Clearing the dirty mark on the focused paint documents
                                        // keeps them in step with the Save button that was just
                                        // disabled.
                                        foreach (DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument doc in PaintAddin.service.Documents)
                                        {
                                            if (PaintAddin.service.IsDocumentFocused(doc.Id))
                                            {
                                                ((DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument)doc).DisplayAsDirty = false;
                                            }
                                        }
                                        // Setting SelectedItem raises this handler again for the
                                        // new number; Save is already disabled at that point, so
                                        // the nested call loads the grid without a second prompt.
                                        lbBrushTable.SelectedItem = valueToBeSelected.ToString();
                                    }
                                    else
                                    {
                                        // When storing failed, the placeholder is dropped anyway
                                        // and the first remaining item is selected, which
                                        // re-enters this handler with Save disabled.
                                        lbBrushTable.Items.Remove(unsavedBT);
                                        btnSave.Enabled = false;
                                        foreach (DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument doc in PaintAddin.service.Documents)
                                        {
                                            if (PaintAddin.service.IsDocumentFocused(doc.Id))
                                            {
                                                ((DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument)doc).DisplayAsDirty = false;
                                            }
                                        }
                                        if (lbBrushTable.Items.Count > 0)
                                        {
                                            lbBrushTable.SelectedIndex = 0;
                                        }
                                    }

                                    SortBTList();
                                }
                            }
                            else if (messageBoxResult == DialogResult.No)
                            {
                                // Declining for the placeholder discards it and selects the first
                                // item; declining for a saved table writes nothing, and its edits
                                // are replaced when the grid reloads.
                                if (prevSelecetedBT == unsavedBT)
                                {
                                    lbBrushTable.Items.Remove(unsavedBT);
                                    btnSave.Enabled = false;
                                    foreach (DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument doc in PaintAddin.service.Documents)
                                    {
                                        if (PaintAddin.service.IsDocumentFocused(doc.Id))
                                        {
                                            ((DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument)doc).DisplayAsDirty = false;
                                        }
                                    }
                                    if (lbBrushTable.Items.Count > 0)
                                    {
                                        lbBrushTable.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                        // Whatever the answer, and also when no previous table was recorded, the
                        // pending state is cleared here before the new table is loaded.
                        btnSave.Enabled = false;
                        foreach (DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument doc in PaintAddin.service.Documents)
                        {
                            if (PaintAddin.service.IsDocumentFocused(doc.Id))
                            {
                                ((DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument)doc).DisplayAsDirty = false;
                            }
                        }
                    }
                }
                // The grid is rebuilt only when the selection has really moved to a different
                // saved table; reselecting the same item or landing on the placeholder keeps the
                // current rows.
                if (lbBrushTable.SelectedItem != null && prevSelecetedBT != lbBrushTable.SelectedItem && lbBrushTable.SelectedItem != unsavedBT)
                {
                    LoadGridBasedOnBTAndBS();

                }
                // This is recorded after any nested re-entry above, so the next change compares
                // against what is shown now.
                prevSelecetedBT = lbBrushTable.SelectedItem;

                lbBrushTable.Focus();
                // Being on the placeholder means the grid holds a table with no file, so Save is
                // enabled and the focused documents are marked dirty again after the reset above.
                if (lbBrushTable.SelectedIndex == 0 && lbBrushTable.SelectedItem.ToString() == unsavedBT.ToString())
                {
                    btnSave.Enabled = true;
                    foreach (DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument doc in PaintAddin.service.Documents)
                    {
                        if (PaintAddin.service.IsDocumentFocused(doc.Id))
                        {
                            ((DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument)doc).DisplayAsDirty = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To load the data grid view based on the brush specification. 
        /// </summary>
        /// <param name="gridControl"></param>
        /// <param name="brushSpecification"></param>
        private void LoadDataGridView(DataGridView gridControl, string brushSpecification)
        {
            // Nothing happens for a null or empty specification; the None resource text counts as
            // a real choice and is handled below.
            if (brushSpecification != null && brushSpecification != string.Empty)
            {
                int rowCount = 0;
                int count = 0 ;
                // The current size is read from TableControl even though the rows below are added
                // to and removed from gridControl.
                rowCount = TableControl.RowCount;
            
                // With the None specification, count stays 0 and no specification file is read.
                if (brushSpecification != ResManager.GetString("ITEMNONEVALUE"))
                {
                    count = GetBSFileRowsCount(brushSpecification);
                }
                // Resizing follows the combo box's current selection, which can differ from the
                // brushSpecification argument used for count.
                if (CBBrushSpecification.SelectedItem.ToString() != ResManager.GetString("ITEMNONEVALUE"))
                {
                    // Growing adds count - rowCount + 1 rows; with count 10 and 4 existing rows, 7
                    // are added and the grid grows from 4 to 11 rows.
                    if (count >= rowCount)
                    {
                        gridControl.Rows.Add((count - rowCount + 1));
                    }
                    else
                    {
                        // Shrinking walks from the second-to-last row down to index count, so the
                        // last row is never removed. Going downward keeps RemoveAt from shifting
                        // rows that are not yet visited; with count 3 and 8 rows it checks rows 6,
                        // 5, 4 and 3.
                        int tableCount = gridControl.RowCount; 
                        for (int i = tableCount - 2; i >= count; i--)
                        {
                            DataGridViewRow dgRow = gridControl.Rows[i];
                            bool blnEmpty = true;
                            foreach (DataGridViewCell cell in dgRow.Cells)
                            {
                                // Only cells after the fourth column decide emptiness; a row is
                                // removed when all of them are null, an empty string or the
                                // integer 0, so rows holding user data survive the shrink.
                                if (cell.ColumnIndex > 3)
                                    if ((cell.Value == null || cell.Value.Equals(string.Empty) || cell.Value.Equals(0)) == false)
                                        blnEmpty = false;
                            }
                            if (blnEmpty)
                                gridControl.Rows.RemoveAt(i);

                        }
                    }
                }


                // Column locking and filling run only when the grid has rows.
                if (TableControl.RowCount != 0)
                {
                    if (brushSpecification != ResManager.GetString("ITEMNONEVALUE"))
                    {
                        // With a specification, the speed, pitch and spray-distance columns become
                        // read-only and their selection color equals the gray background, so they
                        // show as fixed values taken from the specification.
                        gridControl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                        gridControl.Columns["TCPSpeed"].ReadOnly = true;
                        gridControl.Columns["Pitch"].ReadOnly = true;
                        gridControl.Columns["SparyDist"].ReadOnly = true;
                        foreach (DataGridViewRow row in gridControl.Rows)
                        {
                            row.Cells["TCPSpeed"].Style.BackColor = Color.LightGray;
                            row.Cells["TCPSpeed"].Style.SelectionBackColor = Color.LightGray;
                            row.Cells["Pitch"].Style.BackColor = Color.LightGray;
                            row.Cells["Pitch"].Style.SelectionBackColor = Color.LightGray;
                            row.Cells["SparyDist"].Style.BackColor = Color.LightGray;
                            row.Cells["SparyDist"].Style.SelectionBackColor = Color.LightGray;
                        }
                        // The three column loaders work on the grid, while LoadThickness takes
                        // only the specification.
                        LoadTCPSpeed(gridControl, brushSpecification);
                        LoadPitch(gridControl, brushSpecification);
                        LoadSprayDistance(gridControl, brushSpecification);
                        LoadThickness(brushSpecification);
                        // EndEdit commits any cell that is still in edit mode after the values
                        // were written.
                        gridControl.EndEdit();
                    }
                    else
                    {

                        // With no specification, the three columns are unlocked and get the normal
                        // white background with a dark blue selection.
                        gridControl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;

                        gridControl.Columns["TCPSpeed"].ReadOnly = false;
                        gridControl.Columns["Pitch"].ReadOnly = false;
                        gridControl.Columns["SparyDist"].ReadOnly = false;

                        foreach (DataGridViewRow row in gridControl.Rows)
                        {
                            row.Cells["TCPSpeed"].Style.BackColor = Color.White;
                            row.Cells["TCPSpeed"].Style.SelectionBackColor = Color.DarkBlue;
                            row.Cells["Pitch"].Style.BackColor = Color.White;
                            row.Cells["Pitch"].Style.SelectionBackColor = Color.DarkBlue;
                            row.Cells["SparyDist"].Style.BackColor = Color.White;
                            row.Cells["SparyDist"].Style.SelectionBackColor = Color.DarkBlue;
                        }
                        if (gridControl.CurrentCell != null)
                        {
                            // BeginEdit(true) puts the current cell into edit mode with its text
                            // selected; it is skipped when no cell is current.
                            gridControl.BeginEdit(true);
                        }
                        
                        // Only the speed column is refilled here; pitch and spray distance keep
                        // their typed values.
                        LoadTCPSpeed(gridControl, brushSpecification);
                        gridControl.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        /// To load the data grid view based on the brush specification and brush table values saved in the applicator. 
        /// </summary>
        /// <param name="gridControl"></param>
        /// <param name="brushSpecification"></param>
        /// <param name="brushTableFileNumber"></param>
        private void LoadDataGridView(DataGridView gridControl, string brushSpecification, string brushTableFileNumber)
        {
            // Each of the three spec-driven columns gets its own style object, which is assigned
            // below as that column's DefaultCellStyle.
            DataGridViewCellStyle colorChange = new DataGridViewCellStyle();
            DataGridViewCellStyle colorChange1 = new DataGridViewCellStyle();
            DataGridViewCellStyle colorChange2 = new DataGridViewCellStyle();

            // Table files are named Table<number>.bt inside defaultBrowseFolder; for example,
            // number 7 gives defaultBrowseFolder\Table7.bt.
            string btFileName = defaultBrowseFolder + "\\Table" + brushTableFileNumber + ".bt";
            int brushTableRowsCount = 0, brushSpecificationRowsCount = 0;

            // An empty number skips the file count and leaves brushTableRowsCount at 0.
            if (brushTableFileNumber != "")
            {
                brushTableRowsCount = GetBTFileRowsCount((btFileName));
            }

            // Specification sizing, spec-driven columns and stored mappings are used only with a
            // purchased license; otherwise only the table file is loaded.
            if (LicenseState == VAlicense.Purchased)
            {
                if (brushSpecification != ResManager.GetString("ITEMNONEVALUE"))
                {
                    brushSpecificationRowsCount = GetBSFileRowsCount(brushSpecification);
                }
                // The grid is initialised from the table file before rows are added below.
                InitializeGridUsingBrushTable(btFileName);
                // Row sizing has four cases, chosen by whether the specification combo is None and
                // whether the list shows the unsaved placeholder. None with the placeholder clears
                // the rows, None with a saved table adds the table's rows, a specification with
                // the placeholder adds the specification's rows, and both together add the larger
                // count.
                if (CBBrushSpecification.SelectedItem.ToString() == ResManager.GetString("ITEMNONEVALUE")
                    && lbBrushTable.SelectedItem.ToString() == unsavedBT.ToString())
                {
                    TableControl.Rows.Clear();
                }
                else if (CBBrushSpecification.SelectedItem.ToString() == ResManager.GetString("ITEMNONEVALUE")
                    && lbBrushTable.SelectedItem.ToString() != unsavedBT.ToString())
                {
                    if (brushTableRowsCount > 0)
                    {
                        gridControl.Rows.Add(brushTableRowsCount);
                    }
                }
                else if (CBBrushSpecification.SelectedItem.ToString() != ResManager.GetString("ITEMNONEVALUE")
                    && lbBrushTable.SelectedItem.ToString() == unsavedBT.ToString())
                {
                    if (brushSpecificationRowsCount > 0)
                    {
                        gridControl.Rows.Add(brushSpecificationRowsCount);
                    }
                }
                else if (CBBrushSpecification.SelectedItem.ToString() != ResManager.GetString("ITEMNONEVALUE")
                    && lbBrushTable.SelectedItem.ToString() != unsavedBT.ToString())
                {
                    // With 12 table rows and 8 specification rows, 12 are added; with equal counts
                    // the specification branch runs and adds the same number.
                    if (brushTableRowsCount > brushSpecificationRowsCount)
                    {
                        if (brushTableRowsCount > 0)
                        {
                            gridControl.Rows.Add(brushTableRowsCount);
                        }
                    }
                    else
                    {
                        if (brushSpecificationRowsCount > 0)
                        {
                            gridControl.Rows.Add(brushSpecificationRowsCount);
                        }
                    }
                }
                // The table file is read only when the number is not the placeholder's text.
                if (brushTableFileNumber != unsavedBT.ToString())
                {
                    LoadDataGridViewFromBTFile(gridControl, btFileName);
                    string[] btpath = btFileName.Split('\\');
                    // A stored mapping is looked up only for a file name of the form
                    // Table<digits>.bt, with case ignored.
                    Match match = Regex.Match(btpath[btFileName.Split('\\').Length - 1], @"^[t|T][a|A][b|B][l|L][e|E][0-9]+[.][b|B][t|T]$", RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        string[] btNumber = btFileName.Split('\\');
                        // TrimEnd strips any trailing '.', 'b' and 't' characters rather than the
                        // suffix as a unit; because the pattern forces digits before .bt,
                        // Table12.bt becomes Table12.
                        string fileName = btNumber[btFileName.Split('\\').Length - 1].TrimEnd(".bt".ToCharArray());
                        LoadBrushTableFileMapping(fileName, ControllerInformation.ShortName);

                    }
                }

                // From here on the specification comes from the combo box, whose selection the
                // mapping lookup above may have changed.
                if (CBBrushSpecification.SelectedItem != null)
                {
                    brushSpecification = CBBrushSpecification.SelectedItem.ToString();
                }

                // This applies the same locking as the two-argument overload, but through the
                // columns' default styles instead of cell by cell.
                if (brushSpecification != ResManager.GetString("ITEMNONEVALUE"))
                {
                    gridControl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                    gridControl.Columns["TCPSpeed"].ReadOnly = true;
                    gridControl.Columns["Pitch"].ReadOnly = true;
                    gridControl.Columns["SparyDist"].ReadOnly = true;
                    colorChange.BackColor = Color.LightGray;
                    colorChange.SelectionBackColor = Color.LightGray;
                    gridControl.Columns["TCPSpeed"].DefaultCellStyle = colorChange;
                    colorChange1.BackColor = Color.LightGray;
                    colorChange1.SelectionBackColor = Color.LightGray;
                    gridControl.Columns["Pitch"].DefaultCellStyle = colorChange1;
                    colorChange2.BackColor = Color.LightGray;
                    colorChange2.SelectionBackColor = Color.LightGray;
                    gridControl.Columns["SparyDist"].DefaultCellStyle = colorChange2;
                    LoadTCPSpeed(gridControl, brushSpecification);
                    LoadPitch(gridControl, brushSpecification);
                    LoadSprayDistance(gridControl, brushSpecification);
                    LoadThickness(brushSpecification);
                }
                else
                {

                    gridControl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;

                    gridControl.Columns["TCPSpeed"].ReadOnly = false;
                    gridControl.Columns["Pitch"].ReadOnly = false;
                    gridControl.Columns["SparyDist"].ReadOnly = false;
                    colorChange.BackColor = Color.White;
                    colorChange.SelectionBackColor = Color.DarkBlue;
                    gridControl.Columns["TCPSpeed"].DefaultCellStyle = colorChange;
                    colorChange1.BackColor = Color.White;
                    colorChange1.SelectionBackColor = Color.DarkBlue;
                    gridControl.Columns["Pitch"].DefaultCellStyle = colorChange1;
                    colorChange2.BackColor = Color.White;
                    colorChange2.SelectionBackColor = Color.DarkBlue;
                    gridControl.Columns["SparyDist"].DefaultCellStyle = colorChange2;
                    // BeginEdit(true) selects the current cell's text for editing; it is skipped
                    // when no cell is current.
                    if (gridControl.CurrentCell != null)
                    {
                        gridControl.BeginEdit(true);
                    }
                    // With no specification, only the speed column is refilled.
                    LoadTCPSpeed(gridControl, brushSpecification);
                }
            }
            else
            {
                // On the unlicensed path, the rows are cleared and resized to the table file's
                // record count, then filled from that file alone.
                InitializeGridUsingBrushTable(btFileName);
                TableControl.Rows.Clear();
                if (brushTableRowsCount > 0)
                {
                    gridControl.Rows.Add(brushTableRowsCount);
                }
                LoadDataGridViewFromBTFile(gridControl, btFileName);
            }
        }

        /// <summary>
        /// To get the count of rows in the brush table file. 
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private int GetBTFileRowsCount(string filename)
        {
            // Counts the lines that LoadDataGridViewFromBTFile treats as records, meaning
            // non-empty lines that contain a comma; a header line without commas plus 12 data
            // lines gives 12.
            try
            {
                int count = 0;
                StreamReader stream = File.OpenText(filename);
                if (stream != null)
                {
                    string head = string.Empty;
                    while ((head = stream.ReadLine()) != null)
                    {
                        if (head != string.Empty && head.Contains(","))
                        {
                            count = count + 1;
                        }
                    }
                    stream.Close();
                    return count;
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file logs a warning and counts as 0 rows; other I/O exceptions are not
                // caught here and reach the caller.
                PaintAddin.OutputLog(LogMessageSeverity.Warning, ctrlName, "File does not exist");
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// To load the brush table values of the selected brush table in the file to grid.
        /// </summary>
        /// <param name="filename"></param>
        public void LoadBT(string filename)
        {
            // Public entry point that loads a table file, given by full path, into TableControl;
            // the grid is initialised from the file before its values are read.
            InitializeGridUsingBrushTable(filename);
            LoadDataGridViewFromBTFile(TableControl, filename);
            // Stored mappings are applied only with a purchased license and only for files named
            // Table<digits>.bt.
            if (LicenseState == VAlicense.Purchased)
            {
                string[] btpath = filename.Split('\\');
                Match match = Regex.Match(btpath[filename.Split('\\').Length - 1], @"^[t|T][a|A][b|B][l|L][e|E][0-9]+[.][b|B][t|T]$", RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    string[] btNumber = filename.Split('\\');
                    // Uses the same suffix trimming as LoadDataGridView, so Table3.bt becomes
                    // Table3, the form compared with each stored BTFileName.
                    string fileName = btNumber[filename.Split('\\').Length - 1].TrimEnd(".bt".ToCharArray());
                    LoadBrushTableFileMapping(fileName, ControllerInformation.ShortName);

                }
            }
        }

        /// <summary>
        /// To load the brush table file mapping of the selected brush table in the file to grid.
        /// </summary>
        /// <param name="brushtablefilename"></param>
        /// <param name="systemname"></param>
        private void LoadBrushTableFileMapping(string brushtablefilename, string systemname)
        {
            // isBsPsNone records whether any stored entry for this file was found on the given
            // system.
            bool isBsPsNone = false;
            // The lookup searches the station-wide collection, first by system name and then by
            // table name without its extension; every matching entry is applied in turn, so a
            // later duplicate wins.
            foreach (BrushTableSystem brushTableSystem in PaintAddin.BTStationObj.BrushTableSystemCollection)
            {
                if (brushTableSystem.SystemName == systemname)
                {
                    foreach (BrushTableBTFile brushTableBTFile in brushTableSystem.BrushTableBTFileCollection)
                    {
                        if (brushTableBTFile.BTFileName == brushtablefilename)
                        {
                            isBsPsNone = true;
                            if ((brushTableBTFile.SpecificationParameters.BrushSpecification != ResManager.GetString("ITEMNONEVALUE")) 
                                && (brushTableBTFile.SpecificationParameters.PaintSpecification != ResManager.GetString("ITEMNONEVALUE")))
                            {
                                // The three combos are set from the stored specification
                                // parameters, and then the stored per-row parameters are copied
                                // into the grid.
                                this.CBApplicator.Text = brushTableBTFile.SpecificationParameters.ApplicatorName;
                                this.CBBrushSpecification.Text = brushTableBTFile.SpecificationParameters.BrushSpecification;
                                this.CBPaint.Text = brushTableBTFile.SpecificationParameters.PaintSpecification;

                                LoadPersistBrushTable(PaintAddin.BTStationObj, brushtablefilename);
                            }
                            else
                            {
                                this.CBApplicator.Text = brushTableBTFile.SpecificationParameters.ApplicatorName;
                                this.CBBrushSpecification.Text = brushTableBTFile.SpecificationParameters.BrushSpecification;
                                this.CBPaint.Text = brushTableBTFile.SpecificationParameters.PaintSpecification;

                                LoadPersistBrushTable(PaintAddin.BTStationObj, brushtablefilename);
                            }
                            // After restoring, the table counts as saved: Save is disabled and the
                            // focused documents are no longer dirty.
                            btnSave.Enabled = false;
                            foreach (DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument doc in PaintAddin.service.Documents)
                            {
                                if (PaintAddin.service.IsDocumentFocused(doc.Id))
                                {
                                    ((DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument)doc).DisplayAsDirty = false;
                                }
                            }
                        }
                    }
                }
            }

            // With no stored entry, the three combos fall back to the None text and Save() is
            // called.
            if (!isBsPsNone)
            {
                this.CBApplicator.Text = ResManager.GetString("ITEMNONEVALUE");
                this.CBBrushSpecification.Text = ResManager.GetString("ITEMNONEVALUE");
                this.CBPaint.Text = ResManager.GetString("ITEMNONEVALUE");

                Save();
            }
        }

        /// <summary>
        /// Finds this file's stored entries for the current controller's system and copies each
        /// entry's parameter list into the grid through LoadParameters; its false result is
        /// ignored, so a size mismatch leaves the grid unchanged.
        /// </summary>
        private void LoadPersistBrushTable(BrushTableStation brushTableStation, string filename)
        {
            string systemname = ControllerInformation.ShortName;
            foreach (BrushTableSystem tempBrushTableSystem in brushTableStation.BrushTableSystemCollection)
            {
                if (tempBrushTableSystem.SystemName == systemname)
                {
                    foreach (BrushTableBTFile brushTableBTFile in tempBrushTableSystem.BrushTableBTFileCollection)
                    {
                        if (brushTableBTFile.BTFileName == filename)
                        {
                            LoadParameters(brushTableBTFile.ParamTable.BrushtableParameterCollection);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To load the brush parameter saved in an file to grid.
        /// </summary>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        private bool LoadParameters(List<BrushTableParameter> Parameters)
        {
            try
            {
                // Parameters are applied only when there is at least one and there are no more
                // than grid rows; parameter i goes to row i, and rows past the last parameter keep
                // their values.
                if (Parameters.Count > 0 && Parameters.Count <= TableControl.Rows.Count)
                {
                    int i = 0;
                    foreach (BrushTableParameter parameter in Parameters)
                    {
                        // Each combo cell's item list is rebuilt before its value is set, because
                        // a DataGridViewComboBoxCell value that is missing from Items raises the
                        // grid's DataError when shown.
                        DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)TableControl.Rows[i].Cells["TCPSpeed"];
                        cell.Items.Clear();        
                        // TCPSpeed choices come from arrSpeeds, and the three priority columns
                        // offer the strings 1, 2 and 3.
                        cell.Items.AddRange(arrSpeeds.ToArray());
                        DataGridViewComboBoxCell cell3 = (DataGridViewComboBoxCell)TableControl.Rows[i].Cells["TCPPriority"];
                        cell3.Items.Clear();
                        cell3.Items.AddRange(new object[] { "1", "2", "3" });
                        DataGridViewComboBoxCell cell5 = (DataGridViewComboBoxCell)TableControl.Rows[i].Cells["PitchPriority"];
                        cell5.Items.Clear();
                        cell5.Items.AddRange(new object[] { "1", "2", "3" });
                        DataGridViewComboBoxCell cell7 = (DataGridViewComboBoxCell)TableControl.Rows[i].Cells["ThicknessPriority"];
                        cell7.Items.Clear();
                        cell7.Items.AddRange(new object[] { "1", "2", "3" });
                        
                        TableControl.Rows[i].Cells["TCPSpeed"].Value = parameter.TCPSpeed;
                        TableControl.Rows[i].Cells["PitchPriority"].Value = parameter.PitchPriority;
                        TableControl.Rows[i].Cells["ThicknessPriority"].Value = parameter.ThicknessPriority;
                        TableControl.Rows[i].Cells["TCPPriority"].Value = parameter.TCPPriority;
                        TableControl.Rows[i].Cells["Pitch"].Value = parameter.Pitch;
                        TableControl.Rows[i].Cells["SparyDist"].Value = parameter.SprayDistance;
                        TableControl.Rows[i].Cells["TargetThickness"].Value = parameter.Thickness;
                        // Protection text that is null, empty or "false" in any letter case leaves
                        // the row editable and white; any other text makes the row read-only and
                        // gray.
                        if (parameter.Protect != null)
                        {

                            if (parameter.Protect == "" || parameter.Protect.ToLower() == "false")
                            {
                                TableControl.Rows[i].Cells["Protection"].Value = false;
                                TableControl.Rows[i].ReadOnly = false;
                                TableControl.Rows[i].Cells["Protection"].ReadOnly = false;
                                ChangeGridColorToWhite(TableControl.Rows[i]);
                            }
                            else
                            {
                                TableControl.Rows[i].Cells["Protection"].Value = true;
                                TableControl.Rows[i].ReadOnly = true;
                                // The Protection cell itself stays editable on a locked row, so
                                // its check box can still be changed.
                                TableControl.Rows[i].Cells["Protection"].ReadOnly = false;
                                ChangeGridColorToGray(TableControl.Rows[i]);
                            }
                        }
                        else
                        {
                            TableControl.Rows[i].Cells["Protection"].Value = false;
                            TableControl.Rows[i].ReadOnly = false;
                            TableControl.Rows[i].Cells["Protection"].ReadOnly = false;
                            ChangeGridColorToWhite(TableControl.Rows[i]);
                        }

                        i++;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing named column or a cell that is not a combo cell,
                // is logged and reported as false; rows written before it keep their new values.
                PaintAddin.ErrorLog(ex);
                return false;
            }
        }

        /// <summary>
        /// To load the brush table values of the selected file to grid
        /// </summary>
        /// <param name="control"></param>
        /// <param name="filename"></param>
        private void LoadDataGridViewFromBTFile(DataGridView control, string filename)
        {
            string head = string.Empty;


            List<string[]> brushTableDataList = new List<string[]>();
            // A missing file loads nothing and leaves the grid as it is.
            if (File.Exists(filename))
            {
                StreamReader stream = File.OpenText(filename);
                while ((head = stream.ReadLine()) != null)
                {
                    // Uses the same record filter as GetBTFileRowsCount, so the counted rows and
                    // the parsed records agree.
                    if (head != string.Empty && head.Contains(","))
                    {
                        List<string> fields = new List<string>();
                        fields.AddRange(head.Split(','));
                        if (fields.Last().Contains('#'))
                        {
                            string turb = fields.Last().Substring(fields.Last().IndexOf('#') + 1);
                            string first = fields.Last().Substring(0, fields.Last().IndexOf('#')); ;
                            fields.RemoveAt(fields.Count - 1);
                            fields.Add(first);
                            fields.Add(turb);
                        }
                        brushTableDataList.Add(fields.ToArray());
                    }
                }
                stream.Close();
                // The parsed records are handed on as string arrays, one array per record line in
                // file order.
                LoadBrushTableToDataGridViewFromFile(control, brushTableDataList);
            }
        }

        /// <summary>
        /// To get the dataset from the brushtable file 
        /// </summary>
        /// <returns></returns>
        private DataSet GetDataSetFromBTFile()
        {
            DataSet myDataSet = new DataSet();
            // The list text New Brush Table yields an empty DataSet; any other text is used as the
            // table number in the file name.
            if (!lbBrushTable.Text.Equals("New Brush Table"))
            {
                string fileName = defaultBrowseFolder + "\\Table" + lbBrushTable.Text + ".bt";
                myDataSet = CreateDataSet(fileName, lbBrushTable.SelectedItem.ToString(), ",");

            }

            return myDataSet;

        }

        /// <summary>
        /// To create dataset.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="tableName"></param>
        /// <param name="delimiter"></param>
        /// <returns></returns>
        private DataSet CreateDataSet(String file, String tableName, String delimiter)
        {

            // Builds one DataTable named tableName from a delimited file; the column layout is
            // fixed by the first line that has 3, 4 or 5 fields, and lines with any other field
            // count are ignored.
            DataSet result = new DataSet();
            StreamReader readText = new StreamReader(file);
            try
            {

            result.Tables.Add(tableName);
            string fileText = readText.ReadToEnd();
            // Splitting on both '\r' and '\n' leaves an empty entry between the two characters of
            // each CRLF, and the empty check below skips those entries.
            string[] lines = fileText.Split("\r\n".ToCharArray());
            DataColumn column0 = new DataColumn("Fluid");
            DataColumn column1 = new DataColumn("Atom");
            DataColumn column2 = new DataColumn("Shape1");
            DataColumn column3 = new DataColumn("Shape2");
            DataColumn column4 = new DataColumn("HV");
            DataColumn column5 = new DataColumn("Description");
            string[] record;

            foreach (String line in lines)
            {
                if (!line.Equals(""))
                {
                    record = line.Split(delimiter.ToCharArray());
                    switch (record.Length)
                    {

                        // Columns are added only when none of them exist yet; since every layout
                        // starts with Fluid, only the first recognised line creates columns, and
                        // later lines are placed into that layout by position.
                        case 3:
                            //Create columns if not exist
                            if (!result.Tables[tableName].Columns.Contains(column0.ToString())
                                && !result.Tables[tableName].Columns.Contains(column1.ToString())
                                && !result.Tables[tableName].Columns.Contains(column2.ToString())
                                && !result.Tables[tableName].Columns.Contains(column5.ToString()))
                            {
                                // In the three-field layout, the values fill Fluid, Atom and
                                // Shape1, and Description, which no value reaches, stays empty.
                                result.Tables[tableName].Columns.Add(column0);
                                result.Tables[tableName].Columns.Add(column1);
                                result.Tables[tableName].Columns.Add(column2);
                                result.Tables[tableName].Columns.Add(column5);
                            }
                            //Add as a row
                            result.Tables[tableName].Rows.Add((Object[])record);

                            break;

                        case 4:

                            //Create columns if not exist
                            if (!result.Tables[tableName].Columns.Contains(column0.ToString())
                                && !result.Tables[tableName].Columns.Contains(column1.ToString())
                                && !result.Tables[tableName].Columns.Contains(column2.ToString())
                                && !result.Tables[tableName].Columns.Contains(column4.ToString())
                                && !result.Tables[tableName].Columns.Contains(column5.ToString()))
                            {
                                // In the four-field layout, the fourth value goes to HV, matching
                                // how LoadBrushTableToDataGridView reads four-field records.
                                result.Tables[tableName].Columns.Add(column0);
                                result.Tables[tableName].Columns.Add(column1);
                                result.Tables[tableName].Columns.Add(column2);
                                result.Tables[tableName].Columns.Add(column4);
                                result.Tables[tableName].Columns.Add(column5);
                            }
                            //Add as a row
                            result.Tables[tableName].Rows.Add((Object[])record);
                            break;

                        case 5: //Another format

                            if (!result.Tables[tableName].Columns.Contains(column0.ToString())
                                && !result.Tables[tableName].Columns.Contains(column1.ToString())
                                && !result.Tables[tableName].Columns.Contains(column2.ToString())
                                && !result.Tables[tableName].Columns.Contains(column3.ToString())
                                && !result.Tables[tableName].Columns.Contains(column4.ToString())
                                && !result.Tables[tableName].Columns.Contains(column5.ToString()))
                            {
                                // In the five-field layout, the fourth value goes to Shape2 and
                                // the fifth to HV.
                                result.Tables[tableName].Columns.Add(column0);
                                result.Tables[tableName].Columns.Add(column1);
                                result.Tables[tableName].Columns.Add(column2);
                                result.Tables[tableName].Columns.Add(column3);
                                result.Tables[tableName].Columns.Add(column4);
                                result.Tables[tableName].Columns.Add(column5);
                            }
                            else if (!result.Tables[tableName].Columns.Contains(column4.ToString()))
                            {
                                result.Tables[tableName].Columns.Add(column3);
                                result.Tables[tableName].Columns.Add(column4);
                                column3.SetOrdinal(3);
                                column4.SetOrdinal(4);
                            }
                            //Add as a row
                            result.Tables[tableName].Rows.Add((Object[])record);


                            break;
                    }




                }
            }
            }
            finally
            {
                readText.Close();
            }
            return result;
        }

        /// <summary>
        /// To Load the brushtable values in the datagridview.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="brushTableDataList"></param>
        /// <returns></returns>
        private bool LoadBrushTableToDataGridView(DataGridView control, List<string[]> brushTableDataList)
        {
            try
            {
                // Keeps the first 99 records and drops the rest, changing the caller's list in
                // place.
                if (brushTableDataList.Count > 98)
                {
                    brushTableDataList.RemoveRange(99, brushTableDataList.Count - 99);
                }
                // Loading goes ahead only with 1 to 97 records; otherwise false is returned and
                // the grid is untouched.
                if (brushTableDataList.Count > 0 && brushTableDataList.Count < 98)
                {
                    if (control.Rows.Count < brushTableDataList.Count)
                    {
                        // Grows the grid to one row more than the record count; with 5 rows and 20
                        // records, 16 rows are added, giving 21.
                        control.Rows.Add((brushTableDataList.Count - control.Rows.Count) + 1);
                    }
                    // The loop bound comes from dgvBrushTable and excludes its last row, while the
                    // rows are addressed on control.
                    for (int i = 0; i < dgvBrushTable.Rows.Count - 1; i++)
                    {
                        List<string[]> removeList = new List<string[]>();
                        if (control.Rows[i] != null)
                        {
                            if (RowIsNullOrEmpty(control.Rows[i].HeaderCell.Value))
                            {
                                // Blank row headers get the 1-based row number, so row index 0
                                // shows 1.
                                control.Rows[i].HeaderCell.Value = (control.Rows[i].Index + 1).ToString();
                            }
                        }
                        if (control.Rows[i].Cells["Protection"].Value == null)
                        {
                            // A missing Protection value is stored as false so that the text test
                            // below can run.
                            control.Rows[i].Cells["Protection"].Value = false;
                        }
                        // Protected rows keep their values and take no record, and every other row
                        // takes the next unused record; with four rows, row 1 protected and
                        // records A, B, C, the result is row 0 = A, row 2 = B and row 3 = C.
                        if (control.Rows[i].Cells["Protection"].Value.ToString().ToLower() != "true")
                        {

                            // The inner loop reads only the first remaining record and then
                            // breaks; once the list is empty, the remaining rows are left as they
                            // are.
                            foreach (string[] brushData in brushTableDataList)
                            {
                                string fluidStr = "";
                                string atomStr = "";
                                string shape1Str = "";
                                string shape2Str = "";
                                string HVStr = "";


                                if (brushData.Length > 0)
                                    fluidStr = brushData[0];
                                if (brushData.Length > 1)
                                    atomStr = brushData[1];
                                if (brushData.Length > 2)
                                    shape1Str = brushData[2];

                                // Three fields fill Fluid, Atom and Shape1; with four fields the
                                // fourth is HV; with five, the fourth is Shape2 and the fifth is
                                // HV. Any other length leaves Shape2 and HV empty.
                                if (brushData.Length == 4)
                                {
									HVStr = brushData[3];
                                }
                                else if (brushData.Length == 5)
                                {
                                    if (brushData.Length > 3)
                                        shape2Str = brushData[3];

                                    if (brushData.Length > 4)
                                        HVStr = brushData[4];
                                }

                                // Separators are rewritten to the add-in culture's decimal
                                // separator: under a comma culture 0.5 becomes 0,5, and under a
                                // dot culture 0,5 becomes 0.5.
                                if (PaintAddin.culture.NumberFormat.NumberDecimalSeparator != null && PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                                {
                                    fluidStr = fluidStr.Replace(',', '.');
                                    atomStr = atomStr.Replace(',', '.');
                                    shape1Str = shape1Str.Replace(',', '.');
                                    shape2Str = shape2Str.Replace(',', '.');
                                    HVStr = HVStr.Replace(',', '.');
                                }
                                else
                                {
                                    fluidStr = fluidStr.Replace('.', ',');
                                    atomStr = atomStr.Replace('.', ',');
                                    shape1Str = shape1Str.Replace('.', ',');
                                    shape2Str = shape2Str.Replace('.', ',');
                                    HVStr = HVStr.Replace('.', ',');
                                }

                                // Each value is written only if the grid has that column, and a
                                // value that fails Helper.IsDecimal is written as an empty string.
                                if (control.Columns.Contains("Fluid"))
                                {
                                    if (Helper.IsDecimal(fluidStr))
                                        control.Rows[i].Cells["Fluid"].Value = fluidStr;
                                    else
                                        control.Rows[i].Cells["Fluid"].Value = string.Empty;
                                }
                                if (control.Columns.Contains("Atom"))
                                {
                                    if (Helper.IsDecimal(atomStr))
                                        control.Rows[i].Cells["Atom"].Value = atomStr;
                                    else
                                        control.Rows[i].Cells["Atom"].Value = string.Empty;
                                }
                                if (control.Columns.Contains("Shape1"))
                                {
                                    if (Helper.IsDecimal(shape1Str))
                                        control.Rows[i].Cells["Shape1"].Value = shape1Str;
                                    else
                                        control.Rows[i].Cells["Shape1"].Value = string.Empty;
                                }
                                if (control.Columns.Contains("Shape2"))
                                {
                                    if (Helper.IsDecimal(shape2Str))
                                        control.Rows[i].Cells["Shape2"].Value = shape2Str;
                                    else
                                        control.Rows[i].Cells["Shape2"].Value = string.Empty;
                                }
                                if (control.Columns.Contains("HV"))
                                {
                                    if (Helper.IsDecimal(HVStr))
                                        control.Rows[i].Cells["HV"].Value = HVStr;
                                    else
                                        control.Rows[i].Cells["HV"].Value = string.Empty;
                                }
                                // The used record is collected in removeList and taken out of
                                // brushTableDataList after the inner loop, so the next row starts
                                // with the following record.
                                removeList.Add(brushData);
                                break;
                            }
                            foreach (string[] remove in removeList)
                            {
                                brushTableDataList.Remove(remove);
                            }

                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing Protection column, is logged and reported as
                // false; rows filled before it keep their values.
                PaintAddin.ErrorLog(ex);
                return false;
            }
        }
    }
}
