/*
 * Provides the editor for brush tables, each kept as one .bs text file in a BrushSpecification
 * folder under the controller's base directory. The list box names those files and the grid shows
 * the rows of the selected one; every nonblank file line holds width, length, colour ARGB, speed
 * name, pitch and spray distance, separated by commas. Selecting a specification saves the file
 * currently open, clears the grid, then rebuilds it through ReadFile, AddBrushNumbers,
 * LoadTCPSpeed, LoadPitch and LoadSprayDistance, each of which rereads the file and fills its
 * columns by row position. The fileName field ties these steps together, and the Save button's
 * enabled state doubles as the dirty flag mirrored onto the focused paint document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification
{
    public partial class BrushSpecification : UserControl
    {
        /// <summary>
        /// Holds the fields of the most recently split file line; every loader overwrites it, so it
        /// carries nothing from one call to the next.
        /// </summary>
        private string[] splitBrushTableValues;
        /// <summary>
        /// Speed names offered in every TCP speed drop-down. It starts from Helper.GetSpeedData and
        /// grows with any speed found in a loaded file, so it accumulates across specifications
        /// while the editor is open.
        /// </summary>
        private List<string> arrSpeeds;
        /// <summary>
        /// Row of the last mouse click in the colour column.
        /// </summary>
        private int rowIndex;
        /// <summary>
        /// Looked up once in the constructor; its BaseDirectory gives the storage folder and its
        /// ShortName is matched against program association keys.
        /// </summary>
        private PpRsControllerInfo rsControllerInfo;
        /// <summary>
        /// Every brush file path is built as this folder plus "\BrushSpecification\" plus fileName.
        /// </summary>
        private string PIBFolder;
        /// <summary>
        /// Set at the end of construction so that the first RowEnter afterwards resets the Save
        /// button and dirty mark, after which it is cleared again.
        /// </summary>
        private bool onOpen;
        /// <summary>
        /// Fixed palette keyed 0 to 14. Rows take colorColl[rowIndex % 15], so row 15 wraps back to
        /// Maroon and row 16 gets Red.
        /// </summary>
        private Dictionary<int, Color> colorColl;
        /// <summary>
        /// File name, with its .bs extension, of the specification shown in the grid. An empty
        /// value means none is open, and the file readers, Save and both delete paths check for
        /// that before touching the disk.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// Maps each brush number to the header text AddBrushNumbers wrote. It is cleared and
        /// refilled on each call, and RowEnter only checks whether it holds anything.
        /// </summary>
        private Hashtable table = new Hashtable();
        /// <summary>
        /// Name of the list item selected when the list was filled or first selected.
        /// </summary>
        private string previouslySelectedItem = "";
        /// <summary>
        /// Names of brush specifications that this controller's program associations refer to;
        /// deleting any of these is refused.
        /// </summary>
        private ArrayList newArrayList = new ArrayList();

        /// <summary>
        /// Builds the editor for the controller that owns the given task. All steps sit in one try
        /// block, so a failure part-way is only logged and leaves the control with whatever state
        /// had been set up to that point.
        /// </summary>
        public BrushSpecification(LgTask lgTask)
        {
            try
            {
                InitializeComponent();
                // The palette order also fixes the colours of the three starter rows written by
                // btn_New_Click: Maroon, Red and Orange.
                colorColl = new Dictionary<int, Color>();
                colorColl.Add(0, Color.Maroon);
                colorColl.Add(1, Color.Red);
                colorColl.Add(2, Color.Orange);
                colorColl.Add(3, Color.Yellow);
                colorColl.Add(4, Color.Green);
                colorColl.Add(5, Color.Blue);
                colorColl.Add(6, Color.Purple);
                colorColl.Add(7, Color.Gray);
                colorColl.Add(8, Color.Silver);
                colorColl.Add(9, Color.Gold);
                colorColl.Add(10, Color.Goldenrod);
                colorColl.Add(11, Color.IndianRed);
                colorColl.Add(12, Color.Cyan);
                colorColl.Add(13, Color.Tan);
                colorColl.Add(14, Color.Teal);
                dgvBrushSpec.EditMode = DataGridViewEditMode.EditOnEnter;
                Station station = Project.ActiveProject as Station;
                // Hooking Saving lets a station save also write pending brush table edits, through
                // stn_Saving.
                station.Saving += new SavingProjectEventHandler(stn_Saving);
                // Speed names come from the station's active task as it is when the editor opens,
                // before the active task is switched to lgTask further down.
                arrSpeeds = Helper.GetSpeedData(new LgTask(station.ActiveTask));
                RsIrc5Controller controller = lgTask.Task.Parent as RsIrc5Controller;
                rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(controller);
                UIHelper.DefineButton(btn_Save, 6);
                PIBFolder = rsControllerInfo.BaseDirectory;
                // The subfolder is created up front so that listing, reading and writing brush
                // files can assume it exists.
                if (!Directory.Exists(PIBFolder + "\\BrushSpecification"))
                {
                    Directory.CreateDirectory(PIBFolder + "\\BrushSpecification");
                }
                this.Text = "Brush Specification - " + rsControllerInfo.ShortName;
                InitializeBrushSpecificationList();
                if (fileName != string.Empty)
                {
                    ReadFile();
                    this.AddBrushNumbers();
                }
                Helper.GetTaskNode(controller.Name);
                // Making lgTask's task active means FindActiveProgram and the tool data scan in
                // LoadSprayDistance work on this controller's task.
                station.ActiveTask = lgTask.Task;
                string activeProgram = FindActiveProgram();
                // Association keys have the form "program;controller short name" and values the
                // form "brush specification;work piece". For example, a key "Main;R1" holding
                // "BS1;Door" sets brushDefn to "BS1" and workPiece to "Door".
                string associationKey = activeProgram + ";" + rsControllerInfo.ShortName;
                if (activeProgram != "" && PaintAddin.htProgramAssociations.Contains(associationKey))
                {
                    object association = PaintAddin.htProgramAssociations[associationKey];
                    string[] associationParts = association.ToString().Split(new char[] { ';' });
                    PaintAddin.programName = activeProgram;
                    PaintAddin.workPiece = associationParts[1].ToString();
                    PaintAddin.brushDefn = associationParts[0].ToString();
                }
                // Every association whose controller part matches this controller adds its
                // specification name to newArrayList; btnDelete_Click and the Delete key check
                // that list before allowing a delete.
                foreach (DictionaryEntry entry in PaintAddin.htProgramAssociations)
                {
                    string[] keyParts = entry.Key.ToString().Split(new char[] { ';' });
                    if (rsControllerInfo.ShortName == keyParts[1].ToString())
                    {
                        string[] valueParts = entry.Value.ToString().Split(new char[] { ';' });
                        newArrayList.Add(valueParts[0].ToString());
                    }
                }
                if (brushSpecificationList.Items != null && brushSpecificationList.Items.Count > 0)
                {
                    btnColor.Enabled = true;
                    btnDelete.Enabled = true;
                    // Setting SelectedIndex raises SelectedIndexChanged, which loads the first
                    // specification into the grid.
                    brushSpecificationList.SelectedIndex = 0;
                    previouslySelectedItem = brushSpecificationList.SelectedItem.ToString();
                }
                else
                {
                    btnColor.Enabled = false;
                    btnDelete.Enabled = false;
                }
                brushSpecificationList.Focus();
                btn_New.Enabled = true;
                // The editor opens in a clean state: Save is disabled and the focused document is
                // not shown as dirty.
                btn_Save.Enabled = false;
                SetWindowDirty(btn_Save.Enabled);
                // The first RowEnter fires once the grid gets a current row; onOpen makes it
                // repeat this reset.
                onOpen = true;
                Helper.HightlightActiveProcedure();
                ChangeStateofDatagridView();
                dgvBrushSpec.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                // Add Brush Numbers is offered only when at least one specification exists.
                if (brushSpecificationList.Items.Count > 0)
                {
                    btnMoreBrushNum.Enabled = true;
                }
                else
                {
                    btnMoreBrushNum.Enabled = false;
                }
                this.AdjustFormScrollbars(true);
                this.BackColor = UIHelper.GetRSBackGroundColor();
            }
            catch (Exception ex)
            {
                // A failure anywhere in construction is only logged under the brush specification
                // label; the control is still created.
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "CreateBrushEditor : " + ex.Message);
            }
        }

        /// <summary>
        /// Selects the list entry whose text equals brush exactly. Selecting it raises
        /// SelectedIndexChanged, which saves the open specification and loads this one. With no
        /// match the selection is left unchanged.
        /// </summary>
        public void SelectBS(string brush)
        {
            foreach (string item in brushSpecificationList.Items)
            {
                if (item == brush)
                {
                    int index = brushSpecificationList.Items.IndexOf(item);
                    brushSpecificationList.SetSelected(index, true);
                    break;
                }
            }
        }

        /// <summary>
        /// Runs when the station is saved. For each focused paint document, when there are unsaved
        /// edits (Save enabled), the brush table is written through btn_Save_Click and that
        /// document's dirty mark is cleared.
        /// </summary>
        private void stn_Saving(object sender, SavingProjectEventArgs e)
        {
            foreach (IPaintDocument document in PaintAddin.service.Documents)
            {
                if (PaintAddin.service.IsDocumentFocused(document.Id) && btn_Save.Enabled)
                {
                    btn_Save_Click(sender, e);
                    document.DisplayAsDirty = false;
                }
            }
        }

        /// <summary>
        /// Disables the grid while the list has no specifications, so no rows can be edited without
        /// a file to save them to; otherwise enables it.
        /// </summary>
        private void ChangeStateofDatagridView()
        {
            if (brushSpecificationList.Items != null && brushSpecificationList.Items.Count == 0)
            {
                dgvBrushSpec.Enabled = false;
                return;
            }
            dgvBrushSpec.Enabled = true;
        }

        /// <summary>
        /// Fills the TCP speed column from field 3 of each nonblank file line. All speeds are
        /// collected first. Then, for every row, they are merged into arrSpeeds, the list is sorted
        /// with the RobotStudio natural order sorter, and any missing names are added to that row's
        /// combo items, because a combo cell only accepts values from its items. Speeds are
        /// assigned by position: the i-th nonblank line goes to the i-th row, and rows beyond the
        /// speed count, such as the placeholder, get none.
        /// </summary>
        private void LoadTCPSpeed(DataGridView dgvObj)
        {
            if (fileName != "")
            {
                FileStream fileStream = new FileStream(PIBFolder + "\\BrushSpecification\\" + fileName, FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fileStream);
                string line = reader.ReadLine();
                List<string> speeds = new List<string>();
                while (line != null)
                {
                    if (line != "")
                    {
                        splitBrushTableValues = line.Split(new char[] { ',' });
                        // Example: "150,150,0,v500,150,150" splits into six fields and adds
                        // "v500", while a line "150,150" falls back to "v300".
                        if (splitBrushTableValues.Length > 3)
                        {
                            speeds.Add(splitBrushTableValues[3].ToString());
                        }
                        else
                        {
                            speeds.Add("v300");
                        }
                    }
                    line = reader.ReadLine();
                }
                int speedIndex = 0;
                for (int rowIndex = 0; rowIndex < dgvObj.Rows.Count; rowIndex++)
                {
                    DataGridViewComboBoxCell speedCell = (DataGridViewComboBoxCell)dgvObj.Rows[rowIndex].Cells["TCPSpeed"];
                    // When arrSpeeds is null no row gets a speed at all, because both filling and
                    // assignment sit inside this check.
                    if (arrSpeeds != null)
                    {
                        foreach (string speed in speeds)
                        {
                            if (!arrSpeeds.Contains(speed))
                            {
                                arrSpeeds.Add(speed);
                            }
                        }
                        arrSpeeds.Sort(DRAVEVIO.Robotics.RobotStudio.UI.UIServices.NaturalOrderSorter);
                        foreach (string speed in arrSpeeds)
                        {
                            if (!speedCell.Items.Contains(speed))
                            {
                                speedCell.Items.Add(speed);
                            }
                        }
                        if (speedCell.Items.Count > 0 && speedIndex < speeds.Count)
                        {
                            speedCell.Value = speeds[speedIndex];
                            speedIndex++;
                        }
                    }
                }
                reader.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Returns the module name of the active task's active path procedure, found by comparing
        /// references over the task's procedures. It returns an empty string when none matches or
        /// when an error is logged.
        /// </summary>
        private string FindActiveProgram()
        {
            string moduleName = string.Empty;
            try
            {
                Station station = Project.ActiveProject as Station;
                foreach (RsPathProcedure procedure in station.ActiveTask.PathProcedures)
                {
                    if ((object)procedure == (object)station.ActiveTask.ActivePathProcedure)
                    {
                        moduleName = procedure.ModuleName;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "FindActiveProgram : " + ex.Message);
            }
            return moduleName;
        }

        /// <summary>
        /// Adds one list entry per file in the BrushSpecification folder, with ".bs" removed from
        /// names that end with it; files with any other extension appear under their full name.
        /// Items are appended without clearing the list, so each call adds the whole folder again.
        /// </summary>
        private void InitializeBrushSpecificationList()
        {
            try
            {
                string[] files = Directory.GetFiles(PIBFolder + "\\BrushSpecification");
                foreach (string file in files)
                {
                    // The file name is taken as the text after the last backslash of the full path
                    // returned by Directory.GetFiles.
                    string[] pathParts = file.Split(new char[] { '\\', '/' });
                    string name = pathParts[pathParts.Length - 1];
                    if (name.EndsWith(".bs"))
                    {
                        name = name.Replace(".bs", "");
                    }
                    brushSpecificationList.Items.Add(name);
                }
                if (brushSpecificationList.SelectedItem != null)
                {
                    previouslySelectedItem = brushSpecificationList.SelectedItem.ToString();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "InitializeTree : " + ex.Message);
            }
        }

        /// <summary>
        /// Writes 1-based brush numbers into the row headers of every row except the last, which is
        /// the grid's placeholder for new rows, and records each number in table. Example: three
        /// data rows make four grid rows, so headers 1, 2 and 3 are set and the placeholder stays
        /// blank.
        /// </summary>
        public void AddBrushNumbers()
        {
            try
            {
                table.Clear();
                int brushNumber = 1;
                foreach (DataGridViewRow row in dgvBrushSpec.Rows)
                {
                    if (brushNumber < dgvBrushSpec.Rows.Count)
                    {
                        row.HeaderCell.Value = brushNumber.ToString();
                        table.Add(brushNumber, row.HeaderCell.Value);
                        brushNumber++;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "AddBrushNumbers : " + ex.Message);
            }
        }

        /// <summary>
        /// Appends one grid row per nonblank line of the current file, filling only width and
        /// length. The colour cell gets an empty value and a palette background chosen by row
        /// index, so the ARGB stored in field 2 is not read back. The grid must be cleared first:
        /// rowNumber starts at 0 and is used as the index of the row just added, and the Load
        /// methods that follow rely on the row order created here.
        /// </summary>
        public void ReadFile()
        {
            try
            {
                if (fileName != "")
                {
                    FileStream fileStream = new FileStream(PIBFolder + "\\BrushSpecification\\" + fileName, FileMode.Open, FileAccess.Read);
                    StreamReader reader = new StreamReader(fileStream);
                    string line = reader.ReadLine();
                    int rowNumber = 0;
                    while (line != null)
                    {
                        if (line != "")
                        {
                            splitBrushTableValues = line.Split(new char[] { ',' });
                            // Example: the 999th nonblank line has rowNumber 998 and is added; the
                            // 1000th has rowNumber 999 and is skipped, though later lines are
                            // still counted.
                            if (rowNumber + 1 <= 999)
                            {
                                // Fields 0 and 1 must exist. A line with fewer than two fields
                                // throws, and the error is logged with the rows added so far left
                                // in the grid.
                                dgvBrushSpec.Rows.Add(new object[] { splitBrushTableValues[0].ToString(), splitBrushTableValues[1].ToString(), "" });
                                // The new colour cell holds an empty string, not "No Color", so
                                // this branch colours it; row 4, for example, gets colorColl[4],
                                // Green.
                                if (dgvBrushSpec.Rows[rowNumber].Cells["ColorName"].Value.ToString() != "No Color")
                                {
                                    dgvBrushSpec.Rows[rowNumber].Cells["ColorName"].Style.BackColor = colorColl[dgvBrushSpec.Rows[rowNumber].Index % 15];
                                }
                                else if (dgvBrushSpec.Rows[rowNumber].IsNewRow)
                                {
                                    dgvBrushSpec.Rows[rowNumber].Cells["ColorName"].Value = "No Color";
                                    dgvBrushSpec.Rows[rowNumber].Cells["ColorName"].Style.BackColor = Color.White;
                                }
                            }
                            rowNumber++;
                        }
                        line = reader.ReadLine();
                    }
                    reader.Close();
                    fileStream.Close();
                    // Clearing the selection leaves no row highlighted after loading.
                    if (dgvBrushSpec.Rows.Count > 0)
                    {
                        foreach (DataGridViewRow row in dgvBrushSpec.Rows)
                        {
                            row.Selected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "ReadFile : " + ex.Message);
            }
        }

        /// <summary>
        /// Handles two cases on a cell click: filling a speed drop-down, and extending the table
        /// when the user clicks into the placeholder row.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column 3 is the TCP speed combo. Its items are filled here on click, so rows the
                // user adds also offer every known speed.
                if (e.ColumnIndex == 3 && e.RowIndex != -1)
                {
                    DataGridViewComboBoxCell speedCell = (DataGridViewComboBoxCell)((DataGridView)sender).Rows[e.RowIndex].Cells[3];
                    SetTCPSpeed(speedCell);
                }
                // Clicking the placeholder inserts a real row at its position, pushing the
                // placeholder down, and copies every column from the row above. This happens only
                // while the grid has fewer than 999 rows, placeholder included, before the add.
                if (dgvBrushSpec.CurrentRow.IsNewRow && dgvBrushSpec.Rows.Count < 999)
                {
                    dgvBrushSpec.CurrentCell.DataGridView.Rows.Add();
                    // Parses the header of the row above as an unsigned number; if that header is
                    // missing or not numeric, the exception skips the copy and is logged.
                    uint.Parse(dgvBrushSpec.Rows[e.RowIndex - 1].HeaderCell.Value.ToString());
                    for (int column = 0; column < dgvBrushSpec.Rows[e.RowIndex - 1].Cells.Count; column++)
                    {
                        if (column == 0)
                        {
                            if (dgvBrushSpec.Rows[e.RowIndex - 1].Cells[column].Value != null)
                            {
                                // Width is copied as an int parsed from the previous row's text.
                                // Length, colour, speed, pitch and spray distance are copied as
                                // the same cell values.
                                dgvBrushSpec.Rows[e.RowIndex].Cells[column].Value = int.Parse(dgvBrushSpec.Rows[e.RowIndex - 1].Cells[column].Value.ToString());
                            }
                        }
                        else
                        {
                            if (column == 2)
                            {
                                // Example: a row added at index 3 gets colorColl[3], Yellow,
                                // whatever the colour of the row above.
                                dgvBrushSpec.Rows[e.RowIndex].Cells["ColorName"].Style.BackColor = colorColl[e.RowIndex % 15];
                            }
                            dgvBrushSpec.Rows[e.RowIndex].Cells[column].Value = dgvBrushSpec.Rows[e.RowIndex - 1].Cells[column].Value;
                            if (column == 3)
                            {
                                DataGridViewComboBoxCell speedCell = (DataGridViewComboBoxCell)dgvBrushSpec.Rows[e.RowIndex].Cells[column];
                                SetTCPSpeed(speedCell);
                            }
                        }
                    }
                    // Scrolls so that the placeholder is the first displayed row, and marks the
                    // table dirty because a row was added.
                    dgvBrushSpec.FirstDisplayedScrollingRowIndex = dgvBrushSpec.NewRowIndex;
                    SetWindowDirty(btn_Save.Enabled = true);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "CellClick : " + ex.Message);
            }
        }

        /// <summary>
        /// Adds every name in arrSpeeds that the combo cell does not already list; existing items
        /// are kept and nothing is removed or reordered.
        /// </summary>
        private void SetTCPSpeed(DataGridViewComboBoxCell comboBoxCell)
        {
            if (arrSpeeds != null)
            {
                foreach (string speed in arrSpeeds)
                {
                    if (!comboBoxCell.Items.Contains(speed))
                    {
                        comboBoxCell.Items.Add(speed);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a name, saves the currently selected specification, then creates a new .bs file
        /// seeded with three rows and loads it the same way a selection does. An empty name changes
        /// nothing except returning focus to the list.
        /// </summary>
        private void btn_New_Click(object sender, EventArgs e)
        {
            try
            {
                NewBrushSpecification newDialog = new NewBrushSpecification();
                newDialog.ShowDialog();
                if (newDialog.BrushSpecificationName != "")
                {
                    if (brushSpecificationList.SelectedIndex != -1)
                    {
                        Save();
                    }
                    fileName = newDialog.BrushSpecificationName + ".bs";
                    if (!File.Exists(PIBFolder + "\\BrushSpecification\\" + fileName))
                    {
                        dgvBrushSpec.Rows.Clear();
                        string specificationName = newDialog.BrushSpecificationName;
                        FileInfo fileInfo = new FileInfo(PIBFolder + "\\BrushSpecification\\" + fileName);
                        StreamWriter writer = fileInfo.CreateText();
                        // Seed rows in file order: a 0 by 0 brush in Maroon, then 150 by 150 in
                        // Red and 200 by 200 in Orange, all at v300 with pitch and spray distance
                        // 150.
                        writer.WriteLine("0,0," + colorColl[0].ToArgb().ToString() + ",v300,150,150");
                        writer.WriteLine("150,150," + colorColl[1].ToArgb().ToString() + ",v300,150,150");
                        writer.WriteLine("200,200," + colorColl[2].ToArgb().ToString() + ",v300,150,150");
                        writer.Close();
                        // The grid was cleared above, so ReadFile builds rows 0 to 2 from the seed
                        // lines and the Load methods fill the remaining columns.
                        ReadFile();
                        this.AddBrushNumbers();
                        LoadTCPSpeed(dgvBrushSpec);
                        LoadPitch(dgvBrushSpec);
                        LoadSprayDistance(dgvBrushSpec);
                        brushSpecificationList.Items.Add(specificationName);
                        // Selecting the new item raises SelectedIndexChanged, which saves the
                        // just-loaded rows back to the new file and reloads them.
                        brushSpecificationList.SelectedIndex = brushSpecificationList.Items.Count - 1;
                        btn_Save.Enabled = false;
                        SetWindowDirty(btn_Save.Enabled);
                        if (brushSpecificationList.Items != null && brushSpecificationList.Items.Count > 0)
                        {
                            btnDelete.Enabled = true;
                            btnColor.Enabled = true;
                        }
                        else
                        {
                            btnDelete.Enabled = false;
                            btnColor.Enabled = false;
                        }
                        ChangeStateofDatagridView();
                        // Tells linked paint tools that the set of specifications changed.
                        NotifyPTS();
                    }
                    else
                    {
                        // A file with that name already exists, so nothing is created.
                        MessageBox.Show(ResManager.GetString("MSG_BRUSHSPEC_SAMENAME_NOTALLOWED"), ResManager.GetString("MSG_BRUSH_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                brushSpecificationList.Focus();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "NewClick : " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the dirty flag onto every paint document that currently has focus. Callers pass
        /// btn_Save.Enabled, often as SetWindowDirty(btn_Save.Enabled = true), which enables Save
        /// and passes true in one expression, so an enabled Save button and a dirty-marked document
        /// stay in step.
        /// </summary>
        private void SetWindowDirty(bool isDirty)
        {
            try
            {
                foreach (IPaintDocument document in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(document.Id))
                    {
                        document.DisplayAsDirty = isDirty;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "SetWindowDirty", ex.Message);
            }
        }

        /// <summary>
        /// Writes the grid to the current file. Only when Save reports success does it disable
        /// Save, clear the dirty mark, log the information message and notify linked paint tools; a
        /// failed or empty save leaves the editor dirty.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                if (Save())
                {
                    btn_Save.Enabled = false;
                    SetWindowDirty(btn_Save.Enabled);
                    PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("DEBUG_MSG_BRUSHSPECIFICATION_3"), "");
                    NotifyPTS();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "SaveClick : " + ex.Message);
            }
        }

        /// <summary>
        /// Calls OnBrushSpecificationChanged on PaintAddin.ptsHandler when one is set; when none is
        /// set, nothing happens.
        /// </summary>
        private void NotifyPTS()
        {
            if (PaintAddin.ptsHandler != null)
            {
                PaintAddin.ptsHandler.OnBrushSpecificationChanged();
            }
        }

        /// <summary>
        /// Treats null and the empty string as empty. Any other value, including a numeric 0 or a
        /// string of spaces, counts as present.
        /// </summary>
        private bool ObjectIsNullOrEmpty(object obj)
        {
            try
            {
                if (obj == null)
                {
                    return true;
                }
                if (obj.Equals(""))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "BrushSpecification:ObjcetIsNullOrEmpty", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Validates every data row, then rewrites the current file from the grid. It returns true
        /// only after at least one row has been written, so an empty grid, an empty fileName or a
        /// failed check all give false; exceptions are logged, not thrown.
        /// </summary>
        private bool Save()
        {
            bool saved = false;
            StreamWriter writer = null;
            try
            {
                if (dgvBrushSpec.Rows.Count > 0)
                {
                    foreach (DataGridViewRow row in dgvBrushSpec.Rows)
                    {
                        // The last row is the placeholder and is excluded. Colour is not checked
                        // because it is read from the cell style, not from the cell value.
                        if (row.Index < dgvBrushSpec.RowCount - 1)
                        {
                            // Any blank required cell stops the save before the file is opened, so
                            // the file on disk is left as it was.
                            if (ObjectIsNullOrEmpty(row.Cells["WidthName"].Value) || ObjectIsNullOrEmpty(row.Cells["LenghtName"].Value) || ObjectIsNullOrEmpty(row.Cells["TCPSpeed"].Value) || ObjectIsNullOrEmpty(row.Cells["Pitch"].Value) || ObjectIsNullOrEmpty(row.Cells["SparyDist"].Value))
                            {
                                MessageBox.Show(ResManager.GetString("MSG_PAINTSPECIFICATION_INVALID_SAVE"), ResManager.GetString("MSG_BRUSH_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return false;
                            }
                        }
                    }
                    if (fileName != "")
                    {
                        FileInfo fileInfo = new FileInfo(PIBFolder + "\\BrushSpecification\\" + fileName);
                        // CreateText truncates the existing file, so from here the file holds only
                        // the rows written below.
                        writer = fileInfo.CreateText();
                        foreach (DataGridViewRow row in dgvBrushSpec.Rows)
                        {
                            // Only rows with all five value cells set are written. The placeholder
                            // is skipped silently, while any other incomplete row stops the save
                            // with a message.
                            if (row.Cells["WidthName"].Value != null && row.Cells["LenghtName"].Value != null && row.Cells["TCPSpeed"].Value != null && row.Cells["Pitch"].Value != null && row.Cells["SparyDist"].Value != null)
                            {
                                string width = row.Cells["WidthName"].Value.ToString();
                                string length = row.Cells["LenghtName"].Value.ToString();
                                // Colour is stored as the ARGB of the cell background, which
                                // ReadFile and the row-adding code set from the palette.
                                int color = row.Cells["ColorName"].Style.BackColor.ToArgb();
                                string speed = row.Cells["TCPSpeed"].Value.ToString();
                                // Example: width "150", length "150", Red, "v300", pitch 150 and
                                // distance 150 produce the line "150,150," followed by Red's ARGB
                                // value and ",v300,150,150".
                                double pitch = Convert.ToDouble(row.Cells["Pitch"].Value);
                                int sprayDistance = Convert.ToInt32(row.Cells["SparyDist"].Value);
                                writer.WriteLine(width + "," + length + "," + color + "," + speed + "," + pitch + "," + sprayDistance);
                                saved = true;
                            }
                            else if (!row.IsNewRow)
                            {
                                MessageBox.Show(ResManager.GetString("MSG_PAINTSPECIFICATION_INVALID_SAVE"), ResManager.GetString("MSG_BRUSH_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return false;
                            }
                        }
                        writer.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "Save : " + ex.Message);
            }
            return saved;
        }

        /// <summary>
        /// Switches the grid to the newly selected specification. The open file is saved first
        /// under the old fileName, so edits go to the specification being left. The result of Save
        /// is ignored: an incomplete table is not written, but the switch still happens after the
        /// message.
        /// </summary>
        private void brushSpecificationList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (brushSpecificationList.SelectedItem != null)
                {
                    if (fileName != "")
                    {
                        Save();
                    }
                    fileName = brushSpecificationList.SelectedItem.ToString() + ".bs";
                    // Rows must be cleared before ReadFile, and the Load methods must follow it,
                    // because all of them map file lines to rows by position.
                    dgvBrushSpec.Rows.Clear();
                    ReadFile();
                    this.AddBrushNumbers();
                    LoadTCPSpeed(dgvBrushSpec);
                    LoadPitch(dgvBrushSpec);
                    LoadSprayDistance(dgvBrushSpec);
                    btnDelete.Enabled = true;
                    // The freshly loaded table matches its file, so Save starts disabled.
                    btn_Save.Enabled = false;
                    SetWindowDirty(btn_Save.Enabled);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "TreeViewAfterSelect : " + ex.Message);
            }
            finally
            {
                // Runs even after an error, so Add Brush Numbers is enabled exactly when the list
                // holds at least one specification.
                if (brushSpecificationList.Items.Count > 0)
                {
                    btnMoreBrushNum.Enabled = true;
                }
                else
                {
                    btnMoreBrushNum.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Fills the Spray Dist column from field 5 of each nonblank line. Lines with fewer than
        /// six fields use a default that starts at 100 and may be replaced by GetSparyDist from the
        /// active task's tool data. File values are then assigned by position, overwriting whatever
        /// GetSparyDist wrote into those rows.
        /// </summary>
        private void LoadSprayDistance(DataGridView dgvObj)
        {
            Station station = Project.ActiveProject as Station;
            RsTask activeTask = station.ActiveTask;
            int sprayDistance = 100;
            bool isANum = false;
            List<int> distances = new List<int>();
            if (fileName != "")
            {
                FileStream fileStream = new FileStream(PIBFolder + "\\BrushSpecification\\" + fileName, FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fileStream);
                GetSparyDist(dgvObj, activeTask, ref sprayDistance, ref isANum);
                string line = reader.ReadLine();
                while (line != null)
                {
                    if (line != "")
                    {
                        splitBrushTableValues = line.Split(new char[] { ',' });
                        if (splitBrushTableValues.Length > 5)
                        {
                            // Field 5 must be an integer string; otherwise Convert.ToInt32 throws
                            // and the caller logs the error.
                            distances.Add(Convert.ToInt32(splitBrushTableValues[5]));
                        }
                        else
                        {
                            distances.Add(sprayDistance);
                        }
                    }
                    line = reader.ReadLine();
                }
                int rowNumber = 0;
                foreach (DataGridViewRow row in dgvObj.Rows)
                {
                    if (rowNumber < distances.Count)
                    {
                        row.Cells["SparyDist"].Value = distances[rowNumber];
                        rowNumber++;
                    }
                }
                reader.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Derives a default spray distance from the names of the task's tool data, visited in
        /// declaration order. For a tool other than tool0, a name whose last underscore-separated
        /// part is all digits supplies that number and clears isANum; for example, gun_250 gives
        /// 250. A name without an underscore, and tool0 itself, set 100 and set isANum. Names with
        /// an underscore but a non-numeric last part change nothing, and the last declaration that
        /// matches one of these rules decides the result.
        /// </summary>
        private static void GetSparyDist(DataGridView dgvObj, RsTask rsTask, ref int strSprayDistance, ref bool isANum)
        {
            foreach (RsDataDeclaration declaration in rsTask.DataDeclarations)
            {
                if (declaration is RsToolData && declaration.Name.ToLower() != "tool0")
                {
                    RsToolData toolData = declaration as RsToolData;
                    if (toolData.Name.Contains("_"))
                    {
                        string[] nameParts = toolData.Name.Split(new char[] { '_' });
                        if (Regex.Match(nameParts[nameParts.Length - 1], "^[0-9]+$").Success)
                        {
                            strSprayDistance = Convert.ToInt32(nameParts[nameParts.Length - 1]);
                            isANum = false;
                        }
                    }
                    else
                    {
                        strSprayDistance = 100;
                        isANum = true;
                    }
                }
                else if (declaration is RsToolData && declaration.Name.ToLower() == "tool0")
                {
                    strSprayDistance = 100;
                    isANum = true;
                }
            }
            // When isANum ends true, every row except the placeholder gets the distance at once:
            // with three data rows, rowNumber runs 1 to 3 and rows 0 to 2 are set.
            if (isANum)
            {
                int rowNumber = 1;
                foreach (DataGridViewRow row in dgvObj.Rows)
                {
                    if (rowNumber < dgvObj.Rows.Count)
                    {
                        row.Cells["SparyDist"].Value = strSprayDistance;
                        rowNumber++;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the Pitch column from field 4 of each nonblank line, using the default paint
        /// template's pitch for lines with fewer than five fields. The file is read only inside the
        /// template named "PaintDefaultTemplate"; if the preferences hold no such template, no
        /// pitch is set.
        /// </summary>
        private void LoadPitch(DataGridView dgvObj)
        {
            if (fileName != "")
            {
                FileStream fileStream = new FileStream(PIBFolder + "\\BrushSpecification\\" + fileName, FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fileStream);
                string line = reader.ReadLine();
                foreach (PaintTemplate template in PaintAddin.PpPreferences.Templates.PaintTemplatesList)
                {
                    if (template.PaintTemplateName == "PaintDefaultTemplate")
                    {
                        List<int> pitches = new List<int>();
                        // The reader is used up by the first matching template, so a second
                        // template with the same name would find no lines left.
                        while (line != null)
                        {
                            if (line != "")
                            {
                                splitBrushTableValues = line.Split(new char[] { ',' });
                                if (splitBrushTableValues.Length > 4)
                                {
                                    pitches.Add(Convert.ToInt32(splitBrushTableValues[4]));
                                }
                                else
                                {
                                    // The template pitch is multiplied by 1000 and rounded to an
                                    // integer, so a pitch of 0.15 gives 150.
                                    pitches.Add(Convert.ToInt32(template.Pitch * 1000d));
                                }
                            }
                            line = reader.ReadLine();
                        }
                        int rowNumber = 0;
                        foreach (DataGridViewRow row in dgvObj.Rows)
                        {
                            if (rowNumber < pitches.Count)
                            {
                                row.Cells["Pitch"].Value = pitches[rowNumber];
                                rowNumber++;
                            }
                        }
                    }
                }
                reader.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Renumbers all row headers whenever a row becomes current, so headers stay 1 to n after
        /// rows are added. If the entered row still has no header after that, as with the
        /// placeholder, it is given its zero-based index.
        /// </summary>
        private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                this.AddBrushNumbers();
                int brushNumber = e.RowIndex;
                brushNumber++;
                if (table.Count > 0)
                {
                    if (dgvBrushSpec.Rows[brushNumber - 1].HeaderCell.Value == null)
                    {
                        dgvBrushSpec.Rows[brushNumber - 1].HeaderCell.Value = brushNumber - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "RowEnter : " + ex.Message);
            }
            finally
            {
                // The first RowEnter after construction clears the Save button and dirty mark, and
                // onOpen is then reset so that later row changes leave them alone.
                if (onOpen)
                {
                    btn_Save.Enabled = false;
                    SetWindowDirty(btn_Save.Enabled);
                    onOpen = false;
                }
            }
        }

        /// <summary>
        /// Attaches key filters, chosen by column, to the editing control the grid is about to
        /// show, and replaces that control's default context menu with an empty one. Handlers are
        /// removed before being added because the grid reuses its editing controls; adding them
        /// twice would run each handler twice per key.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.ContextMenu = new System.Windows.Forms.ContextMenu();
            int columnIndex = ((DataGridView)sender).CurrentCell.ColumnIndex;
            // Column 3 is the speed combo: the keys allowed are digits, backspace and a decimal
            // point, and committing a drop-down choice marks the table dirty.
            if (columnIndex == 3)
            {
                e.Control.KeyPress -= new KeyPressEventHandler(TextboxNumeric_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(TextboxNumeric_KeyPress);
                ComboBox comboBox = e.Control as ComboBox;
                if (comboBox != null)
                {
                    comboBox.SelectionChangeCommitted -= new EventHandler(cb_SelectionChangeCommitted);
                    comboBox.SelectionChangeCommitted += new EventHandler(cb_SelectionChangeCommitted);
                }
            }
            else if (columnIndex == 0 || columnIndex == 1 || columnIndex == 5 || columnIndex == 4)
            {
                // Width, length, pitch and spray distance accept only digits and backspace.
                e.Control.KeyPress -= new KeyPressEventHandler(TextboxNonPrecNumeric_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(TextboxNonPrecNumeric_KeyPress);
            }
        }

        /// <summary>
        /// Picking a speed from the list changes the value without a key press, so this handler
        /// marks the table dirty instead.
        /// </summary>
        private void cb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetWindowDirty(btn_Save.Enabled = true);
        }

        /// <summary>
        /// Rejects a key by setting Handled, which keeps it from reaching the editing control.
        /// Accepted keys (digits, backspace and '.') also enable Save and mark the document dirty.
        /// </summary>
        private void TextboxNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool reject = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == '.')
            {
                reject = false;
            }
            if (reject)
            {
                e.Handled = true;
                return;
            }
            e.Handled = false;
            btn_Save.Enabled = true;
            SetWindowDirty(btn_Save.Enabled);
        }

        /// <summary>
        /// Works like TextboxNumeric_KeyPress but without the decimal point, so these columns take
        /// typed whole numbers only; a '-' sign is also rejected, which keeps typed values
        /// non-negative.
        /// </summary>
        private void TextboxNonPrecNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool reject = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b')
            {
                reject = false;
            }
            if (reject)
            {
                e.Handled = true;
                return;
            }
            e.Handled = false;
            btn_Save.Enabled = true;
            SetWindowDirty(btn_Save.Enabled);
        }

        /// <summary>
        /// Deletes the selected specification's file after confirmation, unless one of this
        /// controller's program associations refers to it.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (brushSpecificationList.SelectedIndex != -1)
                {
                    if (!newArrayList.Contains(brushSpecificationList.SelectedItem.ToString()))
                    {
                        DialogResult result = MessageBox.Show(ResManager.GetString("MSG_BRUSHSPEC_DELETE_BS_CONFORMATION"), ResManager.GetString("MSG_BRUSH_SPECIFICATION"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                        if (result == DialogResult.Yes)
                        {
                            if (fileName != "")
                            {
                                FileInfo fileInfo = new FileInfo(PIBFolder + "\\BrushSpecification\\" + fileName);
                                fileInfo.Delete();
                                // fileName is cleared before the selection moves, so the
                                // SelectedIndexChanged raised below does not save the grid and
                                // recreate the deleted file.
                                fileName = "";
                                int selectedIndex = brushSpecificationList.SelectedIndex;
                                int nextIndex = 0;
                                // The next selection is the item that slides into the removed
                                // slot, or the one before it when the last item is removed.
                                // Example: with three items, deleting index 2 selects index 1, and
                                // deleting index 0 selects index 0, formerly the second item;
                                // deleting the only item gives -1.
                                if (selectedIndex == brushSpecificationList.Items.Count - 1)
                                {
                                    nextIndex = selectedIndex - 1;
                                }
                                else
                                {
                                    nextIndex = selectedIndex;
                                }
                                brushSpecificationList.Items.RemoveAt(brushSpecificationList.SelectedIndex);
                                // A valid index raises SelectedIndexChanged and loads that
                                // specification; -1 selects nothing, so the grid is cleared by
                                // hand below.
                                brushSpecificationList.SelectedIndex = nextIndex;
                                if (nextIndex == -1)
                                {
                                    dgvBrushSpec.Rows.Clear();
                                    btn_Save.Enabled = false;
                                    SetWindowDirty(btn_Save.Enabled);
                                    btnDelete.Enabled = false;
                                    btnColor.Enabled = false;
                                }
                                btn_Save.Enabled = false;
                                SetWindowDirty(btn_Save.Enabled);
                                if (brushSpecificationList.Items.Count > 0)
                                {
                                    btnColor.Enabled = true;
                                }
                                else
                                {
                                    btnColor.Enabled = false;
                                }
                            }
                            // The list may now be empty, so the grid's enabled state is updated
                            // before linked tools are notified.
                            ChangeStateofDatagridView();
                            NotifyPTS();
                        }
                    }
                    else
                    {
                        MessageBox.Show(ResManager.GetString("MSG_BRUSHSPEC_DELETE_BS_NOTALLOWED"), ResManager.GetString("MSG_BRUSH_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "DeleteClick : " + ex.Message);
            }
        }

        /// <summary>
        /// Removes the row's error text once a cell in columns 1, 3, 4 or 5 has been validated;
        /// width (column 0) and colour (column 2) do not clear it.
        /// </summary>
        private void dataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex > 0 && e.ColumnIndex != 2)
                {
                    dgvBrushSpec.Rows[e.RowIndex].ErrorText = null;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "CellValidated : " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the row error text and disables Save when a non-empty value outside the colour
        /// column does not parse as an int. e.Cancel is always false, so focus can still leave the
        /// cell with that value in place.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex >= 0)
                {
                    int value;
                    if (e.ColumnIndex != 2 && e.ColumnIndex != 3 && e.FormattedValue.ToString().Length != 0 && !int.TryParse(e.FormattedValue.ToString(), out value))
                    {
                        dgvBrushSpec.Rows[e.RowIndex].ErrorText = "Error: Invalid entry only integers allowed";
                        btn_Save.Enabled = false;
                        SetWindowDirty(btn_Save.Enabled);
                    }
                    e.Cancel = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "CellValidating : " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected specification when Delete is pressed in the list, following the
        /// same steps as btnDelete_Click: refuse if it is associated, confirm, delete the file,
        /// clear fileName, then move the selection.
        /// </summary>
        private void brushSpecificationList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete && brushSpecificationList.SelectedIndex != -1)
                {
                    if (!newArrayList.Contains(brushSpecificationList.SelectedItem.ToString()))
                    {
                        DialogResult result = MessageBox.Show(ResManager.GetString("MSG_BRUSHSPEC_DELETE_BS_CONFORMATION"), ResManager.GetString("MSG_BRUSH_SPECIFICATION"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                        if (result == DialogResult.Yes)
                        {
                            if (fileName != "")
                            {
                                FileInfo fileInfo = new FileInfo(PIBFolder + "\\BrushSpecification\\" + fileName);
                                fileInfo.Delete();
                                fileName = "";
                                int selectedIndex = brushSpecificationList.SelectedIndex;
                                int nextIndex = 0;
                                if (selectedIndex == brushSpecificationList.Items.Count - 1)
                                {
                                    nextIndex = selectedIndex - 1;
                                }
                                else
                                {
                                    nextIndex = selectedIndex;
                                }
                                brushSpecificationList.Items.RemoveAt(brushSpecificationList.SelectedIndex);
                                brushSpecificationList.SelectedIndex = nextIndex;
                                if (nextIndex == -1)
                                {
                                    dgvBrushSpec.Rows.Clear();
                                    btn_Save.Enabled = false;
                                    SetWindowDirty(btn_Save.Enabled);
                                    btnDelete.Enabled = false;
                                    btnColor.Enabled = false;
                                }
                                btn_Save.Enabled = false;
                                SetWindowDirty(btn_Save.Enabled);
                                if (brushSpecificationList.Items.Count > 0)
                                {
                                    btnColor.Enabled = true;
                                }
                                else
                                {
                                    btnColor.Enabled = false;
                                }
                            }
                            ChangeStateofDatagridView();
                            NotifyPTS();
                        }
                    }
                    else
                    {
                        MessageBox.Show(ResManager.GetString("MSG_BRUSHSPEC_DELETE_BS_NOTALLOWED"), ResManager.GetString("MSG_BRUSH_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "TreeViewKeyDown : " + ex.Message);
            }
        }

        /// <summary>
        /// Records the row of a click in the colour column while the grid is enabled.
        /// </summary>
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (dgvBrushSpec.Enabled && e.ColumnIndex == 2)
                {
                    rowIndex = e.RowIndex;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "CellMouseClick : " + ex.Message);
            }
        }

        /// <summary>
        /// Any key other than Enter or Escape (character 27) typed on the grid or on this control
        /// enables Save and marks the document dirty.
        /// </summary>
        private void CreateBrushEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r' && e.KeyChar != (char)27)
            {
                SetWindowDirty(btn_Save.Enabled = true);
            }
        }

        /// <summary>
        /// Deselecting and reselecting the current item raises SelectedIndexChanged twice; the
        /// first time SelectedItem is null and is ignored, and the second time the grid is saved
        /// and reloaded from its file.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            if (brushSpecificationList.SelectedIndex != -1)
            {
                int selectedIndex = brushSpecificationList.SelectedIndex;
                brushSpecificationList.SetSelected(selectedIndex, false);
                brushSpecificationList.SetSelected(selectedIndex, true);
            }
            PaintAddin.OutputLog(LogMessageSeverity.Information, "", "Color has been changed and applied successfully");
            Station station = Project.ActiveProject as Station;
            if (station.ActiveTask.PathProcedures.Count > 0)
            {
                RsPathProcedure[] procedures = station.ActiveTask.PathProcedures.ToArray();
                for (int i = procedures.Length - 1; i >= 0; i--)
                {
                    RsPathProcedure procedure = procedures[i];
                    RsRobTarget robTarget = new RsRobTarget();
                    robTarget.Name = station.ActiveTask.GetValidRapidName("abc", "_", 10);
                    RsTarget target = new RsTarget(station.ActiveTask.ActiveWorkObject, robTarget);
                    target.Name = robTarget.Name;
                    station.ActiveTask.DataDeclarations.Add(robTarget);
                    RsMoveInstruction moveInstruction = new RsMoveInstruction(station.ActiveTask, "ProcessDefinitions_Paint_0", "Paint", MotionType.Linear, "wobj0", target.Name, "tool0");
                    procedure.Instructions.Add(moveInstruction);
                    procedure.Instructions.Remove(moveInstruction);
                    station.ActiveTask.DataDeclarations.Remove(robTarget);
                }
            }
        }

        /// <summary>
        /// Handling DataError keeps the grid from showing its default error dialog, for example
        /// when a speed cell holds a value that is missing from its drop-down items.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Closes the focused paint document. With unsaved edits the user is asked first: Yes saves
        /// and closes, No clears the dirty mark and closes, and Cancel keeps the document open.
        /// With no unsaved edits it closes directly.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (IPaintDocument document in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(document.Id))
                    {
                        if (btn_Save.Enabled)
                        {
                            DialogResult result = MessageBox.Show("Do you want to save the brush table?", "Close", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                            if (result == DialogResult.Yes)
                            {
                                btn_Save_Click(sender, e);
                                if (!btn_Save.Enabled)
                                {
                                    document.Close();
                                }
                            }
                            else if (result == DialogResult.No)
                            {
                                document.DisplayAsDirty = false;
                                document.Close();
                            }
                        }
                        else
                        {
                            document.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "btnCloseWindow", ex.Message);
            }
        }

        /// <summary>
        /// Extends the table so that its highest brush number equals the number chosen in the
        /// dialog, copying the last data row into each added row.
        /// </summary>
        private void btnMoreBrushNum_Click(object sender, EventArgs e)
        {
            AddBrushNumbers addDialog = new AddBrushNumbers();
            if (addDialog.ShowDialog() == DialogResult.OK)
            {
                string brushCount = addDialog.nudControl.Value.ToString();
                // Rows.Count includes the placeholder, so Rows.Count - 1 is the number of data
                // rows; asking for that many or fewer is refused.
                if (int.Parse(brushCount) <= dgvBrushSpec.Rows.Count - 1)
                {
                    MessageBox.Show(ResManager.GetString("BRUSHSPECIFICATION_EXISTS", "Specified brush number already exists."), "Brush Specification", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Rows are added only when the grid has a current cell; without one the dialog is
                // closed and nothing changes.
                if (dgvBrushSpec.CurrentCell != null)
                {
                    // Example: with three data rows (Rows.Count 4) and a request for 6, a row is
                    // added while 6 >= Rows.Count, at counts 4, 5 and 6, leaving six data rows
                    // plus the placeholder.
                    while (Convert.ToInt16(brushCount) >= dgvBrushSpec.Rows.Count)
                    {
                        // Rows.Add inserts above the placeholder and returns the new row's index,
                        // so newIndex - 1 is the previous last data row, the one being copied.
                        int newIndex = dgvBrushSpec.CurrentCell.DataGridView.Rows.Add();
                        for (int column = 0; newIndex > 0 && column < dgvBrushSpec.Rows[newIndex - 1].Cells.Count; column++)
                        {
                            if (column == 0)
                            {
                                if (dgvBrushSpec.Rows[newIndex - 1].Cells[column].Value != null)
                                {
                                    dgvBrushSpec.Rows[newIndex].Cells[column].Value = int.Parse(dgvBrushSpec.Rows[newIndex - 1].Cells[column].Value.ToString());
                                }
                            }
                            else
                            {
                                if (column == 2)
                                {
                                    // The colour comes from the palette by the new row's index, as
                                    // in dataGridView1_CellClick.
                                    dgvBrushSpec.Rows[newIndex].Cells["ColorName"].Style.BackColor = colorColl[newIndex % 15];
                                }
                                dgvBrushSpec.Rows[newIndex].Cells[column].Value = dgvBrushSpec.Rows[newIndex - 1].Cells[column].Value;
                                if (column == 3)
                                {
                                    DataGridViewComboBoxCell speedCell = (DataGridViewComboBoxCell)dgvBrushSpec.Rows[newIndex].Cells[column];
                                    SetTCPSpeed(speedCell);
                                }
                            }
                        }
                        dgvBrushSpec.FirstDisplayedScrollingRowIndex = dgvBrushSpec.NewRowIndex;
                        SetWindowDirty(btn_Save.Enabled = true);
                    }
                    addDialog.Close();
                    // Headers are renumbered once, after all rows are added, so the new rows show
                    // brush numbers up to the requested count.
                    this.AddBrushNumbers();
                    return;
                }
                addDialog.Close();
            }
        }
    }
}
