/*
 * Loads a program or material alias map into the main grid, adds one hidden column per index table
 * that belongs to that choice, lets the user edit cells, and writes each non-index column back to
 * its own file on Save. The constructor runs Initialize, which loads the program view; a combo
 * change goes through cbProgMtrlItemsChanged and SelectionChanged to ImportProgramData or
 * ImportMaterialData, and both rebuild the grid with ClearAllColumns, CreateDGVColumns, AddNewRow
 * and ImportFilesContent. Which index columns are visible is kept per view in two ArrayLists and
 * persisted as comma-joined names in the station attributes pStatusKey and mStatusKey. Each view's
 * state is stored before the list rows are cleared and restored after new rows are added.
 * btnApply.Enabled doubles as the unsaved-changes flag and drives the document's dirty marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DataGridView = System.Windows.Forms.DataGridView;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.MapFileEditor
{
    /// <summary>
    /// User control holding two grids: dgvMapEditor has the alias map plus one column per index
    /// table, and dgvIndexFilesList has one row per table with a View checkbox that shows or hides
    /// the matching column.
    /// </summary>
    public class IndexAndMapFileEditor : UserControl
    {
        #region MEMBER FIELDS

        /// <summary>
        /// Assigned in Initialize; its BaseDirectory is the root of every map and index file path
        /// built in this class, and when it is null Initialize loads nothing.
        /// </summary>
        private PpRsControllerInfo _controllerInfo;
        /// <summary>
        /// Names of index columns ticked as visible in the material view. StoreCheckedStatus
        /// appends to it and writes it to mStatusKey, so callers clear it first to avoid stale
        /// names.
        /// </summary>
        private ArrayList _arrListCbStateMtrl = new ArrayList();
        /// <summary>
        /// Same as the material list but for the program view, persisted in pStatusKey.
        /// </summary>
        private ArrayList _arrListCbStatePrgm = new ArrayList();
        /// <summary>
        /// Hit-test result of the last mouse press on dgvMapEditor; cmsDelete_Click uses its
        /// RowIndex to know which row to remove.
        /// </summary>
        internal DataGridView.HitTestInfo _mouseLocation;
        /// <summary>
        /// Set in CellBeginEdit and reset to null in CellEndEdit's finally block, so every edit
        /// compares against the value it started from.
        /// </summary>
        private object _prev; //string to save edited cell value
        /// <summary>
        /// The value after an edit, compared with _prev to decide whether the Save button is
        /// enabled.
        /// </summary>
        private object _newVal;
        /// <summary>
        /// Name of the view currently loaded. SelectionChanged returns early when the combo
        /// selection equals it, so re-picking the same item does not reload. Initialize sets it to
        /// "Program" only when program.map exists.
        /// </summary>
        private string _prevSelectedItem = "";
        /// <summary>
        /// Taken from the active project when the control is built. The constructor subscribes to
        /// its Saving event and the checkbox state is kept in its attributes, so it must be a
        /// Station when this control is created.
        /// </summary>
        private Station station = Project.ActiveProject as Station;
        /// <summary>
        /// True until Initialize has tried the first program import. While it is true,
        /// ImportProgramData does not store material checkbox state, because no material view has
        /// been shown yet.
        /// </summary>
        private bool _isLoaded = true;

        /// <summary>
        /// Lines of cbsaddr.ndx whose first field is not an integer. They cannot go into an indexed
        /// row, so they are kept here and written back ahead of the grid rows by ExportDataToFiles.
        /// The program import clears them.
        /// </summary>
        private ArrayList cbsaddr = new ArrayList();
        /// <summary>
        /// Non-indexed lines of cbscart.ndx, kept and written back in the same way as cbsaddr.
        /// </summary>
        private ArrayList cbscart = new ArrayList();
        /// <summary>
        /// Non-indexed lines of cbsmtrl.ndx, kept and written back in the same way as cbsaddr.
        /// </summary>
        private ArrayList cbsmtrl = new ArrayList();

        /// <summary>
        /// The segments dialog that is open now. ShowEditSegmentsForm creates a new one each time,
        /// and btnOk_Click and btnCancel_Click read its lists and close it.
        /// </summary>
        private EditSegmentsForm editSegmentsForm;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        public IndexAndMapFileEditor()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it selects a combo item and fills grids that
            // must already exist.
            Initialize();
            // Replaces text ordering with numeric ordering whenever both cells parse as integers.
            dgvMapEditor.SortCompare += new DataGridViewSortCompareEventHandler(customSortCompare);

            // Lets a station save also write the tables when the focused editor has unsaved edits.
            station.Saving += new SavingProjectEventHandler(station_Saving);

        }
        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Save opened alias files prior saving Station
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void station_Saving(object sender, SavingProjectEventArgs e)
        {
            // Only the focused document is handled. When Save is enabled, the tables are exported
            // first and the dirty marker is cleared once they are written, so the station save and
            // the controller files agree.
            foreach (var doc in PaintAddin.service.Documents)
            {
                if (PaintAddin.service.IsDocumentFocused(doc.Id) && btnApply.Enabled)
                {
                    btnApplyChanges(sender, e);
                    doc.DisplayAsDirty = btnApply.Enabled;
                }
            }
        }

        #endregion

        #region INITIALIZE
        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
            // The tag is a literal, so the undo step is always opened; UndoStepEnd in the finally
            // block closes it even when loading throws.
            string tag = "Index and mapping file editor";
            try
            {
                if (null != tag)
                {
                    PaintAddin.UndoStepStart(tag, false);
                }

                _controllerInfo = PaintAddin.RsControllerInformation;

                if (null != _controllerInfo)
                {
                    #region DEFAULT List
                    // Selects "Program" before RegisterEvents attaches the change handler, so this
                    // first selection does not trigger a reload or a save prompt.
                    cbProgMatrlItems.SelectedIndex = 0;
                    // Both attributes are created empty here because StoreCheckedStatus writes
                    // only to keys that already exist.
                    if (!station.Attributes.ContainsAttributeKey("pStatusKey"))
                        station.Attributes.Add("pStatusKey", "");
                    if (!station.Attributes.ContainsAttributeKey("mStatusKey"))
                        station.Attributes.Add("mStatusKey", "");
                    #endregion

                    #region IMPORT PROGRAM DATA
                    // Without program.map the "Program" choice is removed and no program data is
                    // loaded; otherwise the program view is loaded and recorded as current.
                    if (!File.Exists(_controllerInfo.BaseDirectory + "\\home\\alias\\program.map"))
                    {
                        cbProgMatrlItems.Items.Remove("Program");
                    }
                    else
                    {
                        ImportProgramData();
                        _prevSelectedItem = "Program";
                    }
                    // From now on, program imports first store the material view's checkbox state.
                    _isLoaded = false;
                    #endregion

                    #region IMPORT MATERIAL DATA
                    // The material choice is offered only when CCEnable is set. If it is set but
                    // material.map is missing, the choice is kept and only warnings are logged.
                    if (!_controllerInfo.CCEnable)
                    {
                        cbProgMatrlItems.Items.Remove("Material");
                    }
                    if (_controllerInfo.CCEnable && !File.Exists(_controllerInfo.BaseDirectory + "\\home\\alias\\material.map"))
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, "Mapping Tables", "The Material map file not found");
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, "Mapping Tables", "Check the system details");
                    }
                    #endregion

                    //Register events
                    RegisterEvents();
                    // Loading filled cells but is not an edit, so Save starts disabled and the
                    // document starts clean.
                    btnApply.Enabled = false;
                    this.dgvMapEditor.DoubleBuffered(true);
                }

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Initialize", ex.Message);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
        }

        /// <summary>
        /// Register UI events to their hookup events
        /// </summary>
        private void RegisterEvents()
        {
            try
            {
                // Attached after Initialize has set the initial selection, so that programmatic
                // change is not handled as a user choice.
                cbProgMatrlItems.SelectedIndexChanged += new EventHandler(cbProgMtrlItemsChanged);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "RegisterEvents", ex.Message);
            }

        }
        #endregion

        #region GENERAL CONTROL OVERRIDES
        /// <summary>
        /// Method to create DGV columns
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="columnHeaderText"></param>
        private void CreateDGVColumns(string columnName, string columnHeaderText)
        {
            try
            {
                // Every column is built as a text box column with automatic sorting; the name is
                // the key the rest of the class uses, and the header is only what is shown.
                DataGridViewTextBoxColumn rscAliasColumn = new DataGridViewTextBoxColumn();
                rscAliasColumn.Name = columnName;
                rscAliasColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                rscAliasColumn.HeaderText = columnHeaderText;

                dgvMapEditor.Columns.Add(rscAliasColumn);
                // Null cells display as empty text rather than a null marker.
                dgvMapEditor.DefaultCellStyle.NullValue = "";

                // Only the index and alias-name columns start visible. Every index-table column
                // starts hidden and is shown through its View checkbox in dgvIndexFilesList.
                dgvMapEditor.Columns[columnName].Visible = columnHeaderText == "Index" || columnHeaderText == "Material Name" || columnHeaderText == "Program Name";
                // Segments are read-only in the grid and are changed only through the dialog
                // opened by a double-click, which writes the comma-joined list back into the cell.
                if (columnName == "segments")
                {
                    dgvMapEditor.Columns[columnName].ReadOnly = true;
                    dgvMapEditor.Columns[columnName].ToolTipText = "Map program index to program file(s). \nDouble click on any of the cell to\nadd or edit segments";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else if (columnName == "a1btab")
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Map material index to brush table number";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvMapEditor.Columns[columnName].Width = 75;
                }
                else if (columnName.Contains("clean"))
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Map material index to cleaning sequence number";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvMapEditor.Columns[columnName].Width = 75;
                }
                else if (columnName.Contains("fill"))
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Map material index to filling sequence number";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvMapEditor.Columns[columnName].Width = 75;
                }
                else if (columnName.Contains("valve"))
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Map material index to a color valve number";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvMapEditor.Columns[columnName].Width = 75;
                }
                else if (columnName == "program")
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Map program index to program alias";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else if (columnName == "material")
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Map material index to material alias";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else if (columnName == "ProgramIndex")
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "The number received from a PLC or external \nprogram selection device used to identify \nthe program";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                else if (columnName == "MaterialIndex")
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "The number received from a PLC or external \ndevice used to identify the material (color)";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                else if (columnName.Contains("cbsaddr"))
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Configure baseplate layout";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvMapEditor.Columns[columnName].Width = 75;
                }
                else if (columnName.Contains("cbscart"))
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Configure cartridges";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvMapEditor.Columns[columnName].Width = 75;
                }
                else if (columnName.Contains("cbsmtrl"))
                {
                    dgvMapEditor.Columns[columnName].ToolTipText = "Configure available materials";
                    dgvMapEditor.Columns[columnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvMapEditor.Columns[columnName].Width = 75;
                }

                // Every column fills the grid width in proportion, so the fixed widths set above
                // act as starting sizes under Fill mode.
                dgvMapEditor.AllowUserToResizeColumns = true;
                dgvMapEditor.Columns[columnName].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "CreateDGVColumns", ex.Message);
            }
        }

        /// <summary>
        /// Method to set DGV column header text 
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        private static string ColumnHeaderText(string itemName)
        {
            // Returns an empty header if the conversion throws, after logging it.
            string columnHeaderText = "";
            try
            {

                // Clean and fill tables get their title-cased name plus " Grade". The CBS and
                // valve tables get fixed labels, and any other name is only title-cased, so
                // "segments" becomes "Segments".
                if (itemName.Contains("clean") || itemName.Contains("fill"))
                {
                    columnHeaderText = ToUpperFirstLetter(itemName) + " Grade";
                }
                else if (itemName.Contains("valve"))
                {
                    columnHeaderText = "Valve Number";
                }
                else if (itemName.Contains("cbsaddr"))
                {
                    columnHeaderText = "CBS Address";
                }
                else if (itemName.Contains("cbscart"))
                {
                    columnHeaderText = "CBS Cart";
                }
                else if (itemName.Contains("cbsmtrl"))
                {
                    columnHeaderText = "CBS Material";
                }
                else
                {
                    columnHeaderText = ToUpperFirstLetter(itemName);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ColumnHeaderText", ex.Message);
            }
            return columnHeaderText;
        }
        #endregion

        #region IMPORT FROM FILES AND FILL SPREADSHEET DATA
        /// <summary>
        /// To Import data from Program.map file
        /// </summary>
        private void ImportProgramData()
        {
            try
            {
                // Removes the previous view's rows and columns so the program columns start at
                // positions 0 and 1.
                ClearAllColumns();

                #region IMPORT DATA FROM Program Alias
                if (File.Exists(_controllerInfo.BaseDirectory + "\\home\\alias\\program.map"))
                {
                    using (StreamReader sr = new StreamReader(_controllerInfo.BaseDirectory + "\\home\\alias\\program.map"))
                    {
                        // The loop breaks on its first pass, so it acts as an if: the index and
                        // name columns are created only when the file has at least one character.
                        // With an empty file no columns exist, the later Columns[0] access throws,
                        // the catch logs it, and the index list is not rebuilt.
                        while (sr.Peek() != -1)
                        {
                            CreateDGVColumns("ProgramIndex", "Index");
                            CreateDGVColumns("program", "Program Name");
                            break;
                        }

                        // Each line is split on commas and its fields fill the columns left to
                        // right; for example "5,Door" gives index 5 and program name Door.
                        while (sr.Peek() != -1)
                        {
                            string strLine = sr.ReadLine();
                            string[] dgvRow = strLine.Split(',');
                            dgvMapEditor.Rows.Add(dgvRow);
                            // Column 0 is typed as int so its cells hold numbers. Setting it on
                            // every pass has the same effect as setting it once.
                            dgvMapEditor.Columns[0].ValueType = typeof(int);
                            dgvMapEditor.Columns[0].CellTemplate.ValueType = typeof(int);
                        }
                    }
                    // Saves the material view's ticked columns into mStatusKey before the list
                    // rows are cleared. This is skipped on the very first load because no material
                    // view exists yet.
                    if (!_isLoaded)
                    {
                        _arrListCbStateMtrl.Clear();
                        StoreCheckedStatus("Material");
                    }
                    // The program view has one index table, segments. AddNewRow adds its list row,
                    // creates its hidden column and fills it from segments.ndx.
                    dgvIndexFilesList.Rows.Clear();
                    AddNewRow("segments", dgvIndexFilesList.Rows.Count, "Segments");
                    // Restores the ticks from pStatusKey. The list is then emptied because the
                    // attribute, not the list, holds the state between views.
                    RestoreCheckedStatus("Program");
                    _arrListCbStatePrgm.Clear();
                    dgvMapEditor.Columns[0].SortMode = DataGridViewColumnSortMode.Automatic;
                    // The program view has no CBS tables, so leftover non-indexed CBS lines from a
                    // material view are dropped.
                    cbsaddr.Clear();
                    cbscart.Clear();
                    cbsmtrl.Clear();
                    // A width of exactly 100 becomes 37 and any other width becomes 60.
                    dgvMapEditor.Columns["ProgramIndex"].Width = (dgvMapEditor.Columns["ProgramIndex"].Width == 100) ? 37 : 60;
                }
                #endregion

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ImportProgramData", ex.Message);
            }
        }

        /// <summary>
        /// Method to add new row
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="index"></param>
        /// <param name="headerText"></param>
        private void AddNewRow(string fileName, int index, string headerText)
        {
            try
            {
                // The new row briefly holds a DataRow object in its first cell; the next line
                // overwrites it with the file name. index must equal the list's row count before
                // the add, which is true because the list does not allow user-added rows.
                DataTable dt = new DataTable();
                DataRow newITEM = dt.NewRow();
                dgvIndexFilesList.Rows.Add(new object[] { newITEM });
                dgvIndexFilesList.Rows[index].Cells[0].Value = fileName;
                // A missing segments.ndx is created empty and closed at once by the using block,
                // so the column and a later export always find the file.
                if (fileName == "segments")
                {
                    if (!File.Exists(_controllerInfo.BaseDirectory + "\\home\\programs\\segments.ndx"))
                    {
                        using (File.Create(_controllerInfo.BaseDirectory + "\\home\\programs\\segments.ndx"))
                        {
                        }
                        if (File.Exists(_controllerInfo.BaseDirectory + "\\home\\programs\\segments.ndx"))
                        {
                            CreateDGVColumns(fileName, "Segments");
                            ImportFilesContent(_controllerInfo.BaseDirectory + "\\home\\programs\\segments.ndx", fileName);
                        }
                    }
                    else
                    {
                        CreateDGVColumns(fileName, "Segments");
                        ImportFilesContent(_controllerInfo.BaseDirectory + "\\home\\programs\\segments.ndx", fileName);
                    }
                }
                else if (fileName == "a1btab")
                {
                    // The brush table lives under IPS rather than home. A missing file is created
                    // empty before its column is built and read.
                    if (!File.Exists(_controllerInfo.BaseDirectory + "\\IPS\\a1btab.ndx"))
                    {
                        using (File.Create(_controllerInfo.BaseDirectory + "\\IPS\\a1btab.ndx"))
                        {
                        }
                        if (File.Exists(_controllerInfo.BaseDirectory + "\\IPS\\a1btab.ndx"))
                        {
                            CreateDGVColumns(fileName, "Brush Table Number");
                            ImportFilesContent(_controllerInfo.BaseDirectory + "\\IPS\\a1btab.ndx", fileName);
                        }
                    }
                    else
                    {
                        CreateDGVColumns(fileName, "Brush Table Number");
                        // Windows paths are case-insensitive, so this reads the same file that was
                        // tested above.
                        ImportFilesContent(_controllerInfo.BaseDirectory + "\\IPS\\A1bTab.ndx", fileName);
                    }
                }
                else
                {
                    // Every other table name maps to HOME\mcdata\<name>.ndx, which is created
                    // empty when missing; for example "cbscart" reads HOME\mcdata\cbscart.ndx.
                    if (!File.Exists(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + fileName + ".ndx"))
                    {
                        using (File.Create(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + fileName + ".ndx"))
                        {
                        }
                        CreateDGVColumns(fileName, ColumnHeaderText(fileName));
                        ImportFilesContent(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + fileName + ".ndx", fileName);
                    }
                    else
                    {
                        CreateDGVColumns(fileName, ColumnHeaderText(fileName));
                        ImportFilesContent(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + fileName + ".ndx", fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AddNewRow", ex.Message);
            }
        }


        /// <summary>
        /// Method to retrieve checked status
        /// </summary>
        /// <param name="fileName"></param>
        private void RestoreCheckedStatus(string fileName)
        {
            try
            {
                string pStatus = null;
                string mStatus = null;
                // The attribute string is split on commas and appended to the view's list; a
                // stored "segments,a1btab" yields two names.
                if (fileName == "Program" && station.Attributes.ContainsAttributeKey("pStatusKey"))
                {
                    station.Attributes.TryGetValue("pStatusKey", out pStatus);
                    if (pStatus != null)
                        _arrListCbStatePrgm.AddRange(pStatus.Split(','));
                }
                else if (fileName == "Material" && station.Attributes.ContainsAttributeKey("mStatusKey"))
                {
                    station.Attributes.TryGetValue("mStatusKey", out mStatus);
                    if (mStatus != null)
                        _arrListCbStateMtrl.AddRange(mStatus.Split(','));
                }
                // Names are compared in lower case with exact matching. Each match ticks the row's
                // View box and shows the column of the same name, so a saved name without a column
                // in this view only shows up as a logged lookup error.
                foreach (DataGridViewRow row in dgvIndexFilesList.Rows)
                {
                    if (fileName == "Program")
                    {
                        if (_arrListCbStatePrgm.Contains(row.Cells[0].Value.ToString().ToLower()))
                        {
                            row.Cells[1].Value = true;
                            CheckStatusChanged(true, row.Cells[0].Value.ToString().ToLower());
                        }
                    }
                    else
                    {
                        if (_arrListCbStateMtrl.Contains(row.Cells[0].Value.ToString().ToLower()))
                        {
                            row.Cells[1].Value = true;
                            CheckStatusChanged(true, row.Cells[0].Value.ToString().ToLower());
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "RestoreCheckedStatus", ex.Message);
            }
        }

        /// <summary>
        /// Method to store checked status
        /// </summary>
        /// <param name="fileName"></param>
        public void StoreCheckedStatus(string fileName)
        {
            try
            {
                // Checkbox cells format as "True" or "False"; an unset cell formats as false and
                // is not stored.
                foreach (DataGridViewRow row in dgvIndexFilesList.Rows)
                {
                    if (row.Cells[1].FormattedValue.ToString().ToLower() == "true")
                    {
                        if (fileName == "Material")
                        {
                            // Names are taken as written in the list, which are the lower-case
                            // file names set by AddNewRow, so RestoreCheckedStatus can match them
                            // after ToLower.
                            _arrListCbStateMtrl.Add(row.Cells[0].Value.ToString());
                        }
                        else { _arrListCbStatePrgm.Add(row.Cells[0].Value.ToString()); }
                    }
                }
                // The old attribute is removed and re-added with the comma-joined list, for
                // example "segments" when only segments is ticked. Nothing is written if the key
                // is absent.
                if (fileName == "Program" && station.Attributes.ContainsAttributeKey("pStatusKey"))
                {
                    station.Attributes.Remove("pStatusKey");
                    station.Attributes.Add("pStatusKey", string.Join(",", _arrListCbStatePrgm.ToArray(typeof(string)) as string[]));
                }
                else if (fileName == "Material" && station.Attributes.ContainsAttributeKey("mStatusKey"))
                {
                    station.Attributes.Remove("mStatusKey");
                    station.Attributes.Add("mStatusKey", string.Join(",", _arrListCbStateMtrl.ToArray(typeof(string)) as string[]));
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "StoreCheckedStatus", ex.Message);
            }
        }

        /// <summary>
        /// Method to clear all columns from DataGridView or Spreadsheet
        /// </summary>
        private void ClearAllColumns()
        {
            try
            {
                // Rows are cleared before columns. Columns are removed from the end so the
                // remaining indexes stay valid during the loop.
                dgvMapEditor.Rows.Clear();
                if (dgvMapEditor.Columns.Count > 0)
                {
                    for (int i = dgvMapEditor.Columns.Count - 1; i >= 0; i--)
                    {
                        dgvMapEditor.Columns.RemoveAt(i);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ClearAllColumns", ex.Message);
            }
        }

        /// <summary>
        /// To Import data from Material.map file
        /// </summary>
        private void ImportMaterialData()
        {
            try
            {
                // Removes the program view's columns so MaterialIndex and material take positions
                // 0 and 1.
                ClearAllColumns();
                #region IMPORT DATA FROM Material Alias
                // Windows paths are case-insensitive, so HOME and home here name the same folder
                // that Initialize checked.
                if (File.Exists(_controllerInfo.BaseDirectory + "\\HOME\\alias\\material.map"))
                {
                    using (StreamReader sr = new StreamReader(_controllerInfo.BaseDirectory + "\\HOME\\alias\\material.map"))
                    {
                        // Breaks on its first pass like the program import: columns exist only if
                        // the file has any character.
                        while (sr.Peek() != -1)
                        {
                            CreateDGVColumns("MaterialIndex", "Index");
                            CreateDGVColumns("material", "Material Name");
                            break;
                        }

                        while (sr.Peek() != -1)
                        {
                            string strLine = sr.ReadLine();
                            // Unlike the program import, blank lines are skipped so they do not
                            // become empty rows.
                            if (strLine != null && strLine != "")
                            {
                                string[] dgvRow = strLine.Split(',');
                                dgvMapEditor.Rows.Add(dgvRow);
                            }
                        }
                    }

                    // Saves the program view's ticks into pStatusKey before its list rows are
                    // cleared.
                    _arrListCbStatePrgm.Clear();
                    StoreCheckedStatus("Program");
                    dgvIndexFilesList.Rows.Clear();
                    // The brush table is always the first material table. CheckFileName then adds
                    // the tables it finds and restores the material ticks after all rows exist.
                    AddNewRow("a1btab", dgvIndexFilesList.Rows.Count, "Brush Table Number");
                    CheckFileName();
                    dgvMapEditor.Columns["MaterialIndex"].Width = 60;
                }
                #endregion

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ImportMaterialData", ex.Message);
            }
        }

        /// <summary>
        /// To check the file name from Index Tables folder
        /// </summary>
        private void CheckFileName()
        {
            try
            {
                // Scans every file in HOME\mcdata. Its names decide which cleaning, filling, valve
                // and CBS tables are listed.
                string[] lstofFiles = Directory.GetFiles(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\");
                ArrayList strName = new ArrayList();
                foreach (var item in lstofFiles)
                {
                    var fileName = System.IO.Path.GetFileName(item.ToString());
                    strName.Add(fileName);
                }

                foreach (string str in strName)
                {
                    // For each file, i runs from 1 to the file count minus one, trying names c1,
                    // c2 and so on. For example, a file whose name contains "c2", "fill" and
                    // ".mod" adds a table named c2fill, which AddNewRow reads from c2fill.ndx.
                    for (int i = 1; i < lstofFiles.Length; i++)
                    {

                        string fileName = "c" + i.ToString();
                        // Cleaning modules are recognised by "cln" in their name, but the table is
                        // named with "clean", which is the name its column and index file use.
                        if (ContainsModule(str, fileName) && str.Contains("cln") && str.Contains(".mod"))
                        {
                            AddNewRow(fileName + "clean", dgvIndexFilesList.Rows.Count, fileName + "cleangrade");
                        }
                        else if (ContainsModule(str, fileName) && str.Contains("fill") && str.Contains(".mod"))
                        {
                            AddNewRow(fileName + "fill", dgvIndexFilesList.Rows.Count, fileName + "fillgrade");
                        }
                        else if (ContainsModule(str, fileName) && str.Contains("valve") && str.Contains(".mod"))
                        {
                            AddNewRow(fileName + "valve", dgvIndexFilesList.Rows.Count, "Valve Number");
                        }
                        else if (str.Contains("cbscart") && _controllerInfo.VCBSEnable)
                        {
                            AddNewRow("cbscart", dgvIndexFilesList.Rows.Count, "CBS Cart");
                            break;
                        }
                        else if (str.Contains("cbsaddr") && _controllerInfo.VCBSEnable)
                        {
                            AddNewRow("cbsaddr", dgvIndexFilesList.Rows.Count, "CBS Address");
                            break;
                        }
                        else if (str.Contains("cbsmtrl") && _controllerInfo.VCBSEnable)
                        {
                            AddNewRow("cbsmtrl", dgvIndexFilesList.Rows.Count, "CBS Material");
                            break;
                        }
                    }
                }
                // Ticks are restored only after every row exists, so each saved name can find its
                // column.
                RestoreCheckedStatus("Material");
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "CheckFileName", ex.Message);
            }
        }

        /// <summary>
        /// method to import file contents
        /// </summary>
        /// <param name="path"></param>
        /// <param name="columnName"></param>
        private void ImportFilesContent(string path, string columnName)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (StreamReader sr = new StreamReader(path))
                    {
                        while (sr.Peek() != -1)
                        {
                            string strLine = sr.ReadLine();
                            // Only lines whose first field is an integer index are placed in the
                            // grid. A blank line is skipped, and lines starting with text are kept
                            // only for the three CBS tables.
                            string[] filedetail = strLine.Split(',');
                            int i = 0;
                            string[] cellContent = null;
                            if (filedetail[0] != "") //exclude empty line
                            {
                                int index;
                                if (int.TryParse(filedetail[0], out index))
                                {
                                    // Finds the row for this index, or appends one, so index table
                                    // rows line up with the alias map by index rather than by line
                                    // order.
                                    int rowIndex = ValidateIndex(index);
                                    // The first element always equals itself, so foundIndex is 0
                                    // and the loop copies every field after the index.
                                    int foundIndex = Array.IndexOf(filedetail, filedetail[0]);
                                    cellContent = new string[filedetail.Length - 1];
                                    for (int j = foundIndex; j < cellContent.Length; j++)
                                    {
                                        cellContent[j] = filedetail[j + 1];
                                    }
                                    // The remaining fields are rejoined with commas. "3,7" stores
                                    // 7 in row 3's cell, and "3,segA,segB" stores "segA,segB".
                                    string value = string.Join(",", cellContent);

                                    // The index must be below Rows.Count-1, so the trailing new
                                    // row is never written.
                                    if (dgvMapEditor.Rows[rowIndex] != null && rowIndex < dgvMapEditor.Rows.Count - 1)
                                    {
                                        dgvMapEditor.Rows[rowIndex].Cells[columnName].Value = value;
                                        i++;
                                    }

                                }
                                else if (columnName == "cbsaddr")
                                    cbsaddr.Add(strLine);
                                else if (columnName == "cbscart")
                                    cbscart.Add(strLine);
                                else if (columnName == "cbsmtrl")
                                    cbsmtrl.Add(strLine);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ImportFilesContent", ex.Message);
            }
        }
        #endregion

        #region GENERAL METHODS

        /// <summary>
        /// Called when selection changed in combobox
        /// </summary>
        private void SelectionChanged()
        {
            try
            {
                // The combo keeps its selection name, so comparing against the last loaded view
                // stops the same view from being imported twice.
                if (_prevSelectedItem == cbProgMatrlItems.SelectedItem.ToString())
                {
                    return; // avoid reloading the same selection
                }

                _prevSelectedItem = cbProgMatrlItems.SelectedItem.ToString();

                if (cbProgMatrlItems.SelectedItem.ToString().Equals("Program"))
                {
                    // The target view's list is emptied before import so its ticks come only from
                    // the station attribute.
                    _arrListCbStatePrgm.Clear();
                    ImportProgramData();
                }
                else
                {
                    _arrListCbStateMtrl.Clear();
                    ImportMaterialData();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "SelectionChanged", ex.Message);
            }
        }

        /// <summary>
        /// Method to verify the existence of index number
        /// </summary>
        /// <param name="enteredValue"></param>
        /// <param name="ndx"></param>
        /// <returns></returns>
        private bool CheckDuplicate(object enteredValue, int ndx)
        {
            // Returns false when the comparison throws, for example on a null entered value, after
            // logging it.
            var isExisting = false;
            try
            {
                //check in index column.
                for (int i = 0; i <= dgvMapEditor.Rows.Count - 2; i++)
                {
                    // A row counts as a duplicate when its cell equals the entered value while the
                    // current cell's old value differs. With indexes 1, 2 and 3, changing 3 to 2
                    // is flagged; leaving 3 as 3 is not, although row 3 matches itself.
                    isExisting = (dgvMapEditor.Rows[i].Cells[ndx].FormattedValue.ToString().Equals(enteredValue.ToString()) && dgvMapEditor.CurrentCell.FormattedValue.ToString() != enteredValue.ToString());
                    if (isExisting)
                        return isExisting;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "CheckDuplicate", ex.Message);
            }
            return isExisting;
        }

        /// <summary>
        /// Method to verify status of checkbox item
        /// </summary>
        /// <param name="checkedState"></param>
        /// <param name="fileName"></param>
        private void CheckStatusChanged(bool checkedState, string fileName)
        {
            try
            {
                // Shows or hides the grid column whose name equals the list entry. A name with no
                // such column makes the indexer return null, and the resulting exception is
                // logged.
                if (checkedState)
                {
                    if (fileName == "segments")
                    {
                        dgvMapEditor.Columns["segments"].Visible = true;
                    }
                    else if (fileName == "a1btab")
                    {
                        dgvMapEditor.Columns["a1btab"].Visible = true;
                    }
                    else
                        dgvMapEditor.Columns[fileName].Visible = true;
                }
                else if (!checkedState) //item unchecked
                {
                    string colnameN = fileName;
                    dgvMapEditor.Columns[colnameN].Visible = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "lvIndexFilesList_ItemChecked", ex.Message);
            }
        }
        #endregion

        #region EDITOR METHODS

        /// <summary>
        /// Export DGV content to file location
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="lines"></param>
        private void ExportDataToFiles(string columnName, string[] lines)
        {
            try
            {
                // Names containing program or material go to home\alias\<name>.map; the brush
                // table goes to IPS; segments goes to home\programs. Every branch writes only if
                // the file already exists, so nothing is created here.
                if (columnName.Contains("program") || columnName.Contains("material"))
                {
                    if (File.Exists(_controllerInfo.BaseDirectory + "\\home\\alias\\" + columnName + ".map"))
                    {
                        File.WriteAllLines(_controllerInfo.BaseDirectory + "\\home\\alias\\" + columnName + ".map", lines);
                    }
                }
                else if (columnName.Contains("a1btab"))
                {
                    if (File.Exists(_controllerInfo.BaseDirectory + "\\IPS\\a1btab.ndx"))
                    {
                        File.WriteAllLines(_controllerInfo.BaseDirectory + "\\IPS\\a1btab.ndx", lines);
                    }
                }
                else if (columnName.Contains("segments"))
                {
                    if (File.Exists(_controllerInfo.BaseDirectory + "\\home\\programs\\segments.ndx"))
                    {
                        File.WriteAllLines(_controllerInfo.BaseDirectory + "\\home\\programs\\segments.ndx", lines);
                    }
                }
                else if (File.Exists(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + columnName + ".ndx"))
                {
                    // For the three CBS tables, the stored non-indexed lines are written first and
                    // the "index,value" lines follow, so the file keeps those lines on every save.
                    if (columnName == "cbsaddr")
                    {
                        ArrayList strline = new ArrayList();
                        strline.AddRange(cbsaddr);
                        strline.AddRange(lines);
                        string[] combinedLine = strline.ToArray(typeof(string)) as string[];
                        File.WriteAllLines(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + columnName + ".ndx", combinedLine);
                    }
                    else if (columnName == "cbscart")
                    {
                        ArrayList strline = new ArrayList();
                        strline.AddRange(cbscart);
                        strline.AddRange(lines);
                        string[] combinedLine = strline.ToArray(typeof(string)) as string[];
                        File.WriteAllLines(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + columnName + ".ndx", combinedLine);
                    }
                    else if (columnName == "cbsmtrl")
                    {
                        ArrayList strline = new ArrayList();
                        strline.AddRange(cbsmtrl);
                        strline.AddRange(lines);
                        string[] combinedLine = strline.ToArray(typeof(string)) as string[];
                        File.WriteAllLines(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + columnName + ".ndx", combinedLine);
                    }
                    else
                        File.WriteAllLines(_controllerInfo.BaseDirectory + "\\HOME\\mcdata\\" + columnName + ".ndx", lines);
                }

                // Save is disabled after every export call that does not fail, even when no file was written.
                btnApply.Enabled = false;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ExportDataToFiles", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// To show Edit Segments Form
        /// </summary>
        private void ShowEditSegmentsForm()
        {
            bool hasExcutedAlready = false;
            try
            {
                // New rows have no index yet, so the dialog is never built for them.
                if (!dgvMapEditor.CurrentRow.IsNewRow)
                {
                    editSegmentsForm = new EditSegmentsForm();
                    editSegmentsForm.btnOk.Click += new EventHandler(btnOk_Click);
                    editSegmentsForm.btnCancel.Click += new EventHandler(btnCancel_Click);

                    if (!dgvMapEditor.CurrentRow.IsNewRow)
                    {
                        // Convert.ToInt32 gives 0 for a null cell. Indexes of 200 and above get a
                        // message and no dialog, because hasExcutedAlready stays false.
                        if (Convert.ToInt32(dgvMapEditor.CurrentRow.Cells[0].Value) < 200)
                        {
                            #region import all avalibale .mod files and name for combox
                            // Every file name containing ".mod" in HOME\programs is offered
                            // without its extension as a segment choice.
                            string[] lstofFiles = Directory.GetFiles(_controllerInfo.BaseDirectory + "\\HOME\\programs\\");
                            ArrayList strName = new ArrayList();
                            foreach (var item in lstofFiles)
                            {
                                var fileName = System.IO.Path.GetFileName(item.ToString());
                                strName.Add(fileName);
                            }
                            foreach (string str in strName)
                            {
                                if (str.Contains(".mod"))
                                {
                                    string ext = System.IO.Path.GetExtension(str);
                                    editSegmentsForm.lvAliasList.Items.Add(str.Substring(0, str.Length - ext.Length));
                                }
                            }
                            hasExcutedAlready = true;
                            #endregion

                        }
                        else
                        {
                            MessageBox.Show("Segments is not allowed on program index larger than 200", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                    if (dgvMapEditor.CurrentCell.Value != null && dgvMapEditor.CurrentCell.Value.ToString() != "")
                    {
                        #region import segments
                        // Splits the current cell's comma list into dialog items and skips empty
                        // parts, so "segA,,segB" gives two items.
                        string[] mapWords = dgvMapEditor.CurrentCell.Value.ToString().Split(',');
                        foreach (string str1 in mapWords)
                        {
                            ListViewItem segmentItem = new ListViewItem();
                            if (!string.IsNullOrEmpty(str1))
                            {
                                segmentItem.Text = str1;
                                editSegmentsForm.lvSegmentsList.Items.Add(segmentItem);
                            }
                        }
                        #endregion
                    }

                    // An empty placeholder item is added when the cell holds no segments, so the
                    // list always has at least one entry.
                    if (editSegmentsForm.lvSegmentsList.Items.Count == 0)
                    {
                        var lvItem = new ListViewItem();
                        lvItem.Text = "";
                        editSegmentsForm.lvSegmentsList.Items.Add(lvItem);
                    }
                    // The dialog is modal; its OK and Cancel handlers write back the cell and
                    // close it.
                    if (hasExcutedAlready)
                        editSegmentsForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ShowAddRemoveWindow", ex.Message);
            }
        }

        /// <summary>
        /// To get the next available index number
        /// </summary>
        /// <returns></returns>
        private int GetAvailableNumber()
        {
            var availableNo = 1;
            try
            {
                //Get all index numbers
                var lstNo = new List<int>();
                // Collects every integer index in column 0; a non-numeric index throws, and the
                // method then returns 1 after logging.
                foreach (DataGridViewRow row in dgvMapEditor.Rows)
                {
                    if (row.Cells[0].Value != null && !string.IsNullOrEmpty(row.Cells[0].Value.ToString()) && (!dgvMapEditor.CurrentRow.IsNewRow))
                    {
                        lstNo.Add(int.Parse(row.Cells[0].Value.ToString()));
                    }
                }

                //Get the first unused number above 1
                if (lstNo.Count > 0)
                {
                    lstNo.Reverse();
                    lstNo.Sort();
                    do
                    {
                        availableNo = availableNo + 1;
                    } while (lstNo.Contains(availableNo));
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "GetAvailableNumber", ex.Message);
            }
            return availableNo;
        }

        /// <summary>
        /// To mark document dirty state, able to check for changes 
        /// </summary>
        /// <param name="isDirty"></param>
        private void SetWindowDirty(bool isDirty)
        {
            try
            {
                // Only the focused document is marked, which is the one showing this editor.
                foreach (var doc in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(doc.Id))
                        doc.DisplayAsDirty = isDirty;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "SetWindowDirty", ex.Message);
            }
        }


        /// <summary>
        /// Applies all changes made to the map file(s) in the controller.
        /// This method should be called before running the station
        /// </summary>
        internal void btnApplyChanges(object sender, EventArgs e)
        {
            try
            {
                //Collect all data from DGV before exporting to respective files
                if (dgvMapEditor.Columns.Count > 0)
                {
                    // Holds one name per exported column. Column 0 is the index and is skipped, so
                    // column j is stored at slot j-1.
                    string[] appliedAliasFile = new string[dgvMapEditor.Columns.Count - 1];
                    ArrayList tempCol = null;
                    // Columns are taken in collection order, and hidden columns are exported too,
                    // so every table loaded in this view is written.
                    for (int j = 0; j < dgvMapEditor.Columns.Count; j++)
                    {
                        tempCol = new ArrayList();
                        if (dgvMapEditor.Rows.Count > 0)
                        {
                            string colname = dgvMapEditor.Columns[j].Name;

                            if (!(colname == "ProgramIndex" || colname == "MaterialIndex"))
                            {
                                foreach (DataGridViewRow row in dgvMapEditor.Rows)
                                {
                                    if (j + 1 <= dgvMapEditor.Columns.Count)
                                    {
                                        // Null cells in real rows become empty text before the
                                        // check below, so a cleared cell drops its line from the
                                        // file.
                                        if (row.Cells[j].Value == null && !row.IsNewRow)
                                        {
                                            row.Cells[j].Value = "";
                                        }

                                        // Each row with an index and a non-empty value becomes one
                                        // "index,value" line; for example index 4 with program
                                        // name Door writes "4,Door", and segments "segA,segB"
                                        // write "4,segA,segB".
                                        if (row.Cells[0].Value != null && row.Cells[j].Value != null && row.Cells[j].Value.ToString() != "")
                                        {
                                            tempCol.Add(row.Cells[0].Value + "," + row.Cells[j].Value.ToString());
                                        }
                                    }
                                }

                                //Collect the data from editor(s) and export to its file
                                var controllerCalUpdated = tempCol.ToArray(typeof(string)) as string[];
                                // Each column is written to the file named after it.
                                // ExportDataToFiles disables Save, so the dirty marker set below
                                // is normally cleared.
                                ExportDataToFiles(colname, controllerCalUpdated);
                                appliedAliasFile[j - 1] = colname; //all applied aliases 
                            }
                        }
                    }
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "Save changes", "Applied changes in " + string.Join(",", appliedAliasFile) + " file(s).");
                    SetWindowDirty(btnApply.Enabled);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "btnApplyChanges", ex.Message);
                btnApply.Enabled = true;
                SetWindowDirty(true);
            }
        }

        /// <summary>
        /// Method to verify index number from file
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int ValidateIndex(int index)
        {
            int lineInd = 0;
            var isExisting = false;
            try
            {
                // The first real row whose column 0 parses to the same integer is used, and the
                // new row is skipped.
                foreach (DataGridViewRow dr in dgvMapEditor.Rows)
                {
                    if (!dr.IsNewRow)
                    {
                        int outIndex;
                        var numCheck = int.TryParse(dr.Cells[0].Value.ToString(), out outIndex);
                        if (numCheck && int.Parse(dr.Cells[0].Value.ToString()) == index)
                        {
                            lineInd = dr.Index;
                            isExisting = true;
                            break;
                        }
                    }
                }
                // No row has this index, so a row is appended. Rows.Add inserts above the trailing
                // new row, so the added row sits at Count-2: with three rows plus the new row, it
                // lands at index 3.
                if (!isExisting)
                {
                    DataTable dt = new DataTable();
                    DataRow newITEM = dt.NewRow();
                    dgvMapEditor.Rows.Add(new object[] { newITEM });
                    dgvMapEditor.Rows[dgvMapEditor.Rows.Count - 2].Cells[0].Value = index;
                    lineInd = dgvMapEditor.Rows.Count - 2;
                }

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ValidateIndex", ex.Message);
            }
            // Returns 0 if the search throws, after logging it.
            return lineInd;
        }

        /// <summary>
        /// To close the instance
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCloseWindow(object sender, EventArgs e)
        {
            try
            {
                foreach (var doc in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(doc.Id))
                    {
                        // With unsaved edits the user chooses: Yes exports then closes once the export succeeds, No clears
                        // the dirty marker then closes, and Cancel leaves the document open.
                        if (btnApply.Enabled)
                        {
                            DialogResult result = MessageBox.Show("Do you want to save the changes to file(s)?", "Saving", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                            if (result == DialogResult.Yes)
                            {
                                btnApplyChanges(sender, e);
                                if (!btnApply.Enabled)
                                    doc.Close();
                            }
                            else if (result == DialogResult.No)
                            {
                                doc.DisplayAsDirty = false;
                                doc.Close();
                            }
                        }
                        else
                            doc.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "btnCloseWindow", ex.Message);
            }
        }
        #endregion

        #region DGV EVENTS
        private void cbProgMtrlItemsChanged(object sender, EventArgs e)
        {
            try
            {
                // Switching views rebuilds the grid, so unsaved edits are offered for saving
                // first. No disables Save and the edits are dropped on reload; Cancel loads
                // nothing and leaves the current tables as they are.
                if (btnApply.Enabled)
                {
                    DialogResult result = MessageBox.Show("Do you want to save the changes to file(s)?", "Saving", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                    if (result == DialogResult.Yes)
                    {
                        btnApplyChanges(sender, e);
                        SelectionChanged();
                    }
                    else if (result == DialogResult.No)
                    {

                        btnApply.Enabled = false;
                        SelectionChanged();
                    }
                    else
                    {
                        cbProgMatrlItems.SelectedIndexChanged -= new EventHandler(cbProgMtrlItemsChanged);
                        cbProgMatrlItems.SelectedItem = _prevSelectedItem;
                        cbProgMatrlItems.SelectedIndexChanged += new EventHandler(cbProgMtrlItemsChanged);
                    }
                }
                else
                    SelectionChanged();

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "cbProgMtrlItemsChanged", ex.Message);
            }
        }

        #region DATAGRIDVIEW EVENTS
        private void dgvMapEditor_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // Captures the value before editing; CellEndEdit compares against it.
                _prev = dgvMapEditor.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "dgvMapEditor_CellBeginEdit", ex.Message);
            }
        }
        private void dgvMapEditor_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {


                _newVal = dgvMapEditor.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                // A value appearing where there was none, or removed from a real row, always
                // enables Save.
                if (_prev == null && _newVal != null)
                {
                    btnApply.Enabled = true;
                }
                else if (_prev != null && _newVal == null && !dgvMapEditor.Rows[e.RowIndex].IsNewRow)
                {
                    btnApply.Enabled = true;
                }
                else if (_prev == null && _newVal == null && (!btnApply.Enabled))
                {
                    btnApply.Enabled = false;
                }
                else if (!btnApply.Enabled)
                {
                    btnApply.Enabled = _prev.ToString() != _newVal.ToString();
                }
                SetWindowDirty(btnApply.Enabled);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "dgvMapEditor_CellEndEdit", ex.Message);
            }
            finally
            {
                // Reset so the next edit never compares against a stale value.
                _prev = null;
            }
        }

        private void cmsDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a real row under the last mouse press is removed. The assignment inside the
                // call enables Save and passes true, marking the document dirty.
                if (_mouseLocation != null && !dgvMapEditor.Rows[_mouseLocation.RowIndex].IsNewRow)
                {
                    dgvMapEditor.Rows.RemoveAt(_mouseLocation.RowIndex);
                    dgvMapEditor.Refresh();
                    SetWindowDirty(btnApply.Enabled = true);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "cmsDelete_Click", ex.Message);
            }
        }

        private void dgvMapEditor_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                _mouseLocation = (sender as DataGridView).HitTest(e.X, e.Y);
                if (e.Button == MouseButtons.Right)
                {
                    _mouseLocation = (sender as DataGridView).HitTest(e.X, e.Y);

                    // Only a right-click on a row header (column -1, row not -1) selects that row
                    // and opens the menu. Delete is disabled for the trailing new row.
                    if (_mouseLocation.ColumnIndex == -1 && _mouseLocation.RowIndex != -1)
                    {
                        (sender as DataGridView).ClearSelection();
                        (sender as DataGridView).Rows[_mouseLocation.RowIndex].Selected = true;
                        cmsAliasFiles.Show((sender as DataGridView), e.Location);

                        if ((sender as DataGridView).Rows[_mouseLocation.RowIndex].IsNewRow)
                            cmsAliasFiles.Items["deleteMenu"].Enabled = false;
                        else
                            cmsAliasFiles.Items["deleteMenu"].Enabled = true;

                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "dgvMapEditor_MouseDown", ex.Message);
            }
        }

        private void dgvMapEditor_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                // The duplicate message and cancel apply only to a non-empty value in the index
                // column; cancelling keeps the user in the cell.
                if (CheckDuplicate(e.FormattedValue, 0) && !string.IsNullOrEmpty(e.FormattedValue.ToString()) && dgvMapEditor.CurrentCell.ColumnIndex == 0)
                {
                    MessageBox.Show("Index number already exists", "Duplicate numbers", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
                else if (!dgvMapEditor.CurrentRow.IsNewRow)
                {
                    // When a real row is validated with an empty index, it gets the next free
                    // number, so typing a name in a row without an index fills its index
                    // automatically.
                    if (dgvMapEditor.Rows[e.RowIndex].Cells[0].Value == null || dgvMapEditor.Rows[e.RowIndex].Cells[0].Value.ToString() == "")
                        dgvMapEditor.Rows[e.RowIndex].Cells[0].Value = GetAvailableNumber();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "dgvMapEditor_CellValidating", ex.Message);
            }
        }

        private void dgvIndexFilesList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The list grid is read-only, so the View checkbox does not toggle on its own; this
            // flips it and shows or hides the column named by the row's lower-cased name. The row
            // comes from CurrentRow rather than e.RowIndex.
            if (e.ColumnIndex == 1)//view
            {
                DataGridViewCheckBoxCell chkRow = new DataGridViewCheckBoxCell();
                chkRow = (DataGridViewCheckBoxCell)dgvIndexFilesList.Rows[dgvIndexFilesList.CurrentRow.Index].Cells[1];

                switch (chkRow.FormattedValue.ToString())
                {
                    case "True":
                        chkRow.Value = false;
                        CheckStatusChanged(false, dgvIndexFilesList.Rows[dgvIndexFilesList.CurrentRow.Index].Cells[0].FormattedValue.ToString().ToLower());
                        break;
                    case "False":
                        chkRow.Value = true;
                        CheckStatusChanged(true, dgvIndexFilesList.Rows[dgvIndexFilesList.CurrentRow.Index].Cells[0].FormattedValue.ToString().ToLower());
                        break;
                }
                dgvMapEditor.Columns[0].Width = 60;
            }
        }

        private void dgvMapEditor_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // The grid reuses its editing control, so the handler is removed before it is
                // added to keep exactly one subscription.
                dgvMapEditor.EditingControl.KeyPress -= new KeyPressEventHandler(EditingControl_KeyPress);
                dgvMapEditor.EditingControl.KeyPress += new KeyPressEventHandler(EditingControl_KeyPress);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "dgvMapEditor_EditingControlShowing", ex.Message);
            }
        }

        private void EditingControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Rules depend on column position: column 0 and a material view's brush table take
                // digits only; the program view's segments column also allows letters and commas;
                // column 1 names allow digits, letters and spaces; all other columns allow digits
                // and commas. Backspace is always allowed.
                if (dgvMapEditor.CurrentCell.ColumnIndex == 0 || dgvMapEditor.CurrentCell.ColumnIndex == 2)
                {
                    // In the material view, column 2 is the brush table, and in the program view
                    // it is segments, so the name lookup decides which rule applies.
                    if (dgvMapEditor.Columns["A1bTab"] != null && dgvMapEditor.CurrentCell.ColumnIndex == 2)
                    {
                        if (((e.KeyChar >= '0'
                              && e.KeyChar <= '9') || e.KeyChar == (char)8))
                        {
                            // Every accepted key enables Save, so Save stays enabled even when the
                            // finished text equals the old value.
                            e.Handled = false;
                            btnApply.Enabled = true;
                        }
                        else
                        {
                            MessageBox.Show("Invalid character '" + e.KeyChar + "', Only keys 0-9 are valid for this field", "Key stroke validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Handled set to true drops the character from the cell after the
                            // message is shown.
                            e.Handled = true;
                        }
                    }
                    else if (dgvMapEditor.CurrentCell.ColumnIndex == 0)
                    {
                        if (((e.KeyChar >= '0'
                              && e.KeyChar <= '9') || e.KeyChar == (char)8))
                        {
                            e.Handled = false;
                            btnApply.Enabled = true;
                        }
                        else
                        {
                            MessageBox.Show("Invalid character '" + e.KeyChar + "', Only keys 0-9 are valid for this field", "Key stroke validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Handled = true;
                        }
                    }
                    else if (dgvMapEditor.Columns["segments"] != null && dgvMapEditor.CurrentCell.ColumnIndex == 2)
                    {
                        if (((e.KeyChar >= '0'
                              && e.KeyChar <= '9') || e.KeyChar == (char)8
                              || e.KeyChar == ',' ||
                              (e.KeyChar >= 'A' && e.KeyChar <= 'Z' ||
                               e.KeyChar >= 'a' && e.KeyChar <= 'z' || e.KeyChar == (char)8)))
                        {
                            e.Handled = false;
                            btnApply.Enabled = true;
                        }
                        else
                        {
                            MessageBox.Show("Invalid character '" + e.KeyChar + "', Only keys comma and alpabets are valid for this field", "Key stroke validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Handled = true;
                        }
                    }
                }
                else if (dgvMapEditor.CurrentCell.ColumnIndex == 1 && cbProgMatrlItems.SelectedItem.ToString() == "Program")
                {
                    if (((e.KeyChar >= '0'
                          && e.KeyChar <= '9') || e.KeyChar == (char)8 || (e.KeyChar >= 'A' && e.KeyChar <= 'Z' ||
                                                                           e.KeyChar >= 'a' && e.KeyChar <= 'z' || e.KeyChar == (char)8) || e.KeyChar == (char)' '))
                    {
                        e.Handled = false;
                        btnApply.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("Invalid character '" + e.KeyChar + "', Only keys 0-9 and alpabets are valid for this field", "Key stroke validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Handled = true;
                    }
                }
                else if (dgvMapEditor.CurrentCell.ColumnIndex == 1 && cbProgMatrlItems.SelectedItem.ToString() == "Material")
                {
                    if (((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8 ||
                         (e.KeyChar >= 'A' && e.KeyChar <= 'Z' || e.KeyChar >= 'a' && e.KeyChar <= 'z' ||
                          e.KeyChar == (char)' ' || e.KeyChar == (char)8)))
                    {
                        e.Handled = false;
                        btnApply.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("Invalid character '" + e.KeyChar + "', Only keys 0-9, space and alpabets are valid for this field", "Key stroke validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Handled = true;
                    }
                }
                else if (((e.KeyChar >= '0'
                           && e.KeyChar <= '9') || e.KeyChar == (char)8
                          || e.KeyChar == ',' || e.KeyChar == (char)8)
                    )
                {
                    e.Handled = false;
                    btnApply.Enabled = true;
                }
                else
                {
                    MessageBox.Show("Invalid character '" + e.KeyChar + "', Only keys 0-9 and ',' are valid for this field", "Key stroke validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "EditingControl_KeyPress", ex.Message);
            }
        }

        private void dgvMapEditor_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Opens the segments dialog only for a data cell in column 2 named segments;
                // header double-clicks have row -1.
                if (dgvMapEditor.CurrentCell.ColumnIndex == 2 && dgvMapEditor.Columns[e.ColumnIndex].Name == "segments" && e.RowIndex != -1)
                {
                    ShowEditSegmentsForm();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "dgvMapEditor_CellDoubleClick", ex.Message);
            }
        }
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes the dialog without touching the cell.
                if (editSegmentsForm != null)
                    editSegmentsForm.Close();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "dgvMapEditor_CellDoubleClick", ex.Message);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string segmentStr = "";
                // Joins item texts with commas and no trailing comma, so items segA and segB give
                // "segA,segB", and the single placeholder gives an empty string.
                for (int i = 0; i < editSegmentsForm.lvSegmentsList.Items.Count; i++)
                {
                    // Deal with when there is only one item in the list
                    if (editSegmentsForm.lvSegmentsList.Items.Count == 1 || i == editSegmentsForm.lvSegmentsList.Items.Count - 1)
                        segmentStr = segmentStr + editSegmentsForm.lvSegmentsList.Items[i].Text;
                    else
                        segmentStr = segmentStr + editSegmentsForm.lvSegmentsList.Items[i].Text + ",";
                }
                // The cell's text is compared with the joined string; when it differs the cell is
                // replaced, Save is enabled and the document is marked dirty.
                if (Convert.ToString(dgvMapEditor.CurrentCell.Value) != segmentStr)
                {
                    dgvMapEditor.CurrentCell.Value = segmentStr;
                    editSegmentsForm.Close();
                    btnApply.Enabled = true;
                    SetWindowDirty(btnApply.Enabled);
                }
                else
                {
                    editSegmentsForm.Close();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "dgvMapEditor_CellDoubleClick", ex.Message);
            }
        }

        private void customSortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            int val1, val2;
            // Numeric order is used only when both cells parse as integers, so "9" sorts before
            // "10". Otherwise e.Handled stays false and the grid's own comparison applies.
            if (e.CellValue1 != null && e.CellValue2 != null && int.TryParse(e.CellValue1.ToString(), out val1) && int.TryParse(e.CellValue2.ToString(), out val2))
            {
                e.SortResult = val1.CompareTo(val2);
                e.Handled = true;
            }
            //Mark document dirty
            SetWindowDirty(btnApply.Enabled = true);
        }
        #endregion


        #region DISPOSE AND HELPERS
        protected override void Dispose(bool disposing)
        {
            // Stores the current view's ticked columns into its station attribute before
            // disposing, so they are restored next time. The list is cleared first because
            // StoreCheckedStatus appends.
            if (cbProgMatrlItems.SelectedItem != null)
            {
                if (cbProgMatrlItems.SelectedItem.ToString() == "Program")
                {
                    _arrListCbStatePrgm.Clear();
                    StoreCheckedStatus("Program");
                }
                else
                {
                    _arrListCbStateMtrl.Clear();
                    StoreCheckedStatus("Material");
                }
            }
            // Standard designer disposal of the container components, followed by the base
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                station.Saving -= new SavingProjectEventHandler(station_Saving);
            base.Dispose(disposing);
        }


        /// <summary>
        /// Title-cases the text using the current thread culture
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        private static string ToUpperFirstLetter(string inputString)
        {
            var resultString = "";
            try
            {
                var info = Thread.CurrentThread.CurrentCulture;
                TextInfo textInfo = info.TextInfo;
                // The input is lower-cased first because ToTitleCase leaves all-capital words
                // unchanged; for example "program" becomes "Program".
                resultString = textInfo.ToTitleCase(inputString.ToLower());
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ToUpperFirstLetter", ex.Message);
            }
            return resultString;
        }

        /// <summary>
        /// True when the name holds the module prefix and no further digit follows it
        /// </summary>
        private static bool ContainsModule(string name, string module)
        {
            int pos = name.IndexOf(module, StringComparison.Ordinal);
            while (pos != -1)
            {
                int end = pos + module.Length;
                if (end >= name.Length || !char.IsDigit(name[end]))
                    return true;
                pos = name.IndexOf(module, pos + 1, StringComparison.Ordinal);
            }
            return false;
        }

        #endregion


        #region Component Designer generated code

        /// <summary>
        /// Container that owns the context menu, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Main grid; it keeps the default trailing new row, which is why several methods stop at
        /// Rows.Count-2 or test IsNewRow.
        /// </summary>
        private DataGridView dgvMapEditor;
        private Button btnClose;
        private TableLayoutPanel tloButtons;
        private Label lblFileType;
        private GroupBox gbFileSelection;
        private GroupBox gbCreateFilesSection;
        private ContextMenuStrip cmsAliasFiles;
        private ToolStripMenuItem deleteMenu;
        private Button btnApply;
        private GroupBox gbListView;
        private GroupBox gbButtons;
        /// <summary>
        /// Index table list with columns for name and View checkbox. It allows no user-added rows,
        /// so its row count always equals the number of tables.
        /// </summary>
        private DataGridView dgvIndexFilesList;
        private DataGridViewTextBoxColumn IndexColumn;
        private DataGridViewCheckBoxColumn ShowHideColumn;
        /// <summary>
        /// Public so the host can read or set the current view. Its items, Program and Material,
        /// are added in InitializeComponent and may be removed by Initialize.
        /// </summary>
        public ComboBox cbProgMatrlItems;

        /// <summary>
        /// Creates and lays out the controls, sets the combo items and attaches the grid, button
        /// and menu handlers. The map grid keeps its trailing new row and the list grid is
        /// read-only, and the rest of the class depends on both.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvMapEditor = new System.Windows.Forms.DataGridView();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.cbProgMatrlItems = new System.Windows.Forms.ComboBox();
            this.tloButtons = new System.Windows.Forms.TableLayoutPanel();
            this.lblFileType = new System.Windows.Forms.Label();
            this.gbFileSelection = new System.Windows.Forms.GroupBox();
            this.gbCreateFilesSection = new System.Windows.Forms.GroupBox();
            this.cmsAliasFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.gbListView = new System.Windows.Forms.GroupBox();
            this.dgvIndexFilesList = new System.Windows.Forms.DataGridView();
            this.IndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShowHideColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.gbButtons = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMapEditor)).BeginInit();
            this.tloButtons.SuspendLayout();
            this.gbFileSelection.SuspendLayout();
            this.gbCreateFilesSection.SuspendLayout();
            this.cmsAliasFiles.SuspendLayout();
            this.gbListView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexFilesList)).BeginInit();
            this.gbButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvMapEditor
            // 
            this.dgvMapEditor.AllowUserToResizeRows = false;
            this.dgvMapEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvMapEditor.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMapEditor.BackgroundColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMapEditor.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvMapEditor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMapEditor.Cursor = System.Windows.Forms.Cursors.Default;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMapEditor.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvMapEditor.GridColor = System.Drawing.Color.SlateGray;
            this.dgvMapEditor.Location = new System.Drawing.Point(9, 17);
            this.dgvMapEditor.Name = "dgvMapEditor";
            this.dgvMapEditor.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMapEditor.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.DodgerBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            this.dgvMapEditor.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvMapEditor.Size = new System.Drawing.Size(503, 326);
            this.dgvMapEditor.TabIndex = 6;
            this.dgvMapEditor.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvMapEditor_CellBeginEdit);
            this.dgvMapEditor.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMapEditor_CellDoubleClick);
            this.dgvMapEditor.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMapEditor_CellEndEdit);
            this.dgvMapEditor.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvMapEditor_CellValidating);
            this.dgvMapEditor.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvMapEditor_EditingControlShowing);
            this.dgvMapEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvMapEditor_MouseDown);
            // 
            // btnApply
            // 
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnApply.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.Location = new System.Drawing.Point(3, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(79, 24);
            this.btnApply.TabIndex = 7;
            this.btnApply.Text = "Save";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.btnApplyChanges);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(88, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(78, 24);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnCloseWindow);
            // 
            // cbProgMatrlItems
            // 
            this.cbProgMatrlItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProgMatrlItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbProgMatrlItems.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbProgMatrlItems.FormattingEnabled = true;
            this.cbProgMatrlItems.Items.AddRange(new object[] {
            "Program",
            "Material"});
            this.cbProgMatrlItems.Location = new System.Drawing.Point(7, 38);
            this.cbProgMatrlItems.Name = "cbProgMatrlItems";
            this.cbProgMatrlItems.Size = new System.Drawing.Size(191, 23);
            this.cbProgMatrlItems.TabIndex = 2;
            // 
            // tloButtons
            // 
            this.tloButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tloButtons.ColumnCount = 2;
            this.tloButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.88757F));
            this.tloButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.11243F));
            this.tloButtons.Controls.Add(this.btnApply, 0, 0);
            this.tloButtons.Controls.Add(this.btnClose, 1, 0);
            this.tloButtons.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tloButtons.Location = new System.Drawing.Point(6, 9);
            this.tloButtons.Name = "tloButtons";
            this.tloButtons.RowCount = 1;
            this.tloButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tloButtons.Size = new System.Drawing.Size(169, 30);
            this.tloButtons.TabIndex = 8;
            // 
            // lblFileType
            // 
            this.lblFileType.AutoSize = true;
            this.lblFileType.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileType.Location = new System.Drawing.Point(6, 22);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new System.Drawing.Size(52, 15);
            this.lblFileType.TabIndex = 1;
            this.lblFileType.Text = "Alias For";
            // 
            // gbFileSelection
            // 
            this.gbFileSelection.Controls.Add(this.cbProgMatrlItems);
            this.gbFileSelection.Controls.Add(this.lblFileType);
            this.gbFileSelection.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbFileSelection.Location = new System.Drawing.Point(7, 2);
            this.gbFileSelection.Name = "gbFileSelection";
            this.gbFileSelection.Size = new System.Drawing.Size(204, 68);
            this.gbFileSelection.TabIndex = 10;
            this.gbFileSelection.TabStop = false;
            this.gbFileSelection.Text = "Alias Data";
            // 
            // gbCreateFilesSection
            // 
            this.gbCreateFilesSection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCreateFilesSection.Controls.Add(this.dgvMapEditor);
            this.gbCreateFilesSection.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbCreateFilesSection.Location = new System.Drawing.Point(217, 3);
            this.gbCreateFilesSection.Name = "gbCreateFilesSection";
            this.gbCreateFilesSection.Size = new System.Drawing.Size(523, 353);
            this.gbCreateFilesSection.TabIndex = 11;
            this.gbCreateFilesSection.TabStop = false;
            this.gbCreateFilesSection.Text = "Mapping Tables Editor";
            // 
            // cmsAliasFiles
            // 
            this.cmsAliasFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteMenu});
            this.cmsAliasFiles.Name = "cmsBrushTable";
            this.cmsAliasFiles.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmsAliasFiles.ShowImageMargin = false;
            this.cmsAliasFiles.Size = new System.Drawing.Size(83, 26);
            // 
            // deleteMenu
            // 
            this.deleteMenu.Name = "deleteMenu";
            this.deleteMenu.Size = new System.Drawing.Size(82, 22);
            this.deleteMenu.Text = "Delete";
            this.deleteMenu.Click += new System.EventHandler(this.cmsDelete_Click);
            // 
            // gbListView
            // 
            this.gbListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbListView.Controls.Add(this.dgvIndexFilesList);
            this.gbListView.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbListView.Location = new System.Drawing.Point(7, 75);
            this.gbListView.Name = "gbListView";
            this.gbListView.Size = new System.Drawing.Size(204, 281);
            this.gbListView.TabIndex = 13;
            this.gbListView.TabStop = false;
            this.gbListView.Text = "Index Data";
            // 
            // dgvIndexFilesList
            // 
            this.dgvIndexFilesList.AllowUserToAddRows = false;
            this.dgvIndexFilesList.AllowUserToDeleteRows = false;
            this.dgvIndexFilesList.AllowUserToOrderColumns = true;
            this.dgvIndexFilesList.AllowUserToResizeRows = false;
            this.dgvIndexFilesList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dgvIndexFilesList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvIndexFilesList.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvIndexFilesList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvIndexFilesList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvIndexFilesList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IndexColumn,
            this.ShowHideColumn});
            this.dgvIndexFilesList.Cursor = System.Windows.Forms.Cursors.Default;
            this.dgvIndexFilesList.GridColor = System.Drawing.Color.SlateGray;
            this.dgvIndexFilesList.Location = new System.Drawing.Point(9, 17);
            this.dgvIndexFilesList.Name = "dgvIndexFilesList";
            this.dgvIndexFilesList.ReadOnly = true;
            this.dgvIndexFilesList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvIndexFilesList.RowHeadersVisible = false;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvIndexFilesList.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvIndexFilesList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvIndexFilesList.Size = new System.Drawing.Size(189, 256);
            this.dgvIndexFilesList.TabIndex = 7;
            this.dgvIndexFilesList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvIndexFilesList_CellContentClick);
            // 
            // IndexColumn
            // 
            this.IndexColumn.FillWeight = 47.92921F;
            this.IndexColumn.HeaderText = "Index";
            this.IndexColumn.Name = "IndexColumn";
            this.IndexColumn.ReadOnly = true;
            this.IndexColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ShowHideColumn
            // 
            this.ShowHideColumn.FillWeight = 41.14677F;
            this.ShowHideColumn.HeaderText = "View";
            this.ShowHideColumn.Name = "ShowHideColumn";
            this.ShowHideColumn.ReadOnly = true;
            this.ShowHideColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // gbButtons
            // 
            this.gbButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gbButtons.Controls.Add(this.tloButtons);
            this.gbButtons.Location = new System.Drawing.Point(560, 356);
            this.gbButtons.Name = "gbButtons";
            this.gbButtons.Size = new System.Drawing.Size(180, 42);
            this.gbButtons.TabIndex = 14;
            this.gbButtons.TabStop = false;
            // 
            // IndexAndMapFileEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.gbListView);
            this.Controls.Add(this.gbButtons);
            this.Controls.Add(this.gbCreateFilesSection);
            this.Controls.Add(this.gbFileSelection);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(688, 301);
            this.Name = "IndexAndMapFileEditor";
            this.Size = new System.Drawing.Size(749, 405);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMapEditor)).EndInit();
            this.tloButtons.ResumeLayout(false);
            this.gbFileSelection.ResumeLayout(false);
            this.gbFileSelection.PerformLayout();
            this.gbCreateFilesSection.ResumeLayout(false);
            this.cmsAliasFiles.ResumeLayout(false);
            this.gbListView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexFilesList)).EndInit();
            this.gbButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
