/*
 * Turns the brush table grid into a .bt file and into persisted objects, and keeps the grid and
 * buttons in step with the paint, applicator and brush specification choices. CreateBTFile picks a
 * row layout from the license state and column count, collects each row's strings and hands them
 * to CreateFile, which writes comma separated lines with a "#"-prefixed trailing description.
 * CreateBrushTablePersistenceMapping copies the combo selections, and
 * CreateParameterTablePersistenceMapping copies each row's pitch, spray distance, speed, thickness
 * and priority cells, into a BrushTableBTFile added to controllerInfo. The combo handlers set
 * btnSave enabled before calling EnableDisableBasedOnPaintAndApplicator, which enables
 * btnCalculate and marks the focused document dirty. LoadPitch, LoadSprayDistance and LoadTCPSpeed
 * read the selected .bs file and fill only rows whose Protection cell is null or "false".
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;

    /// <summary>
    /// This class contains the UI for for Brush Table  in  Paint Modeller
    /// </summary>
    public partial class BrushTable : System.Windows.Forms.UserControl
    {
        #region Creating BTFile

        /// <summary>
        /// Creates the BT file.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <returns> True when file is created successfully False when load no file is  created.</returns>
        private bool CreateBTFile(string folderPath, string validFileName)
        {
            // Any exception is logged through PaintAddin.ErrorLog and becomes a false result, so
            // callers see a failed write rather than an exception.
            try
            {
                // These start empty so that a column absent from the current layout contributes an
                // empty string to the row arrays below.
                string fluid = string.Empty, atom = string.Empty, shape = string.Empty;
                string shape2 = string.Empty, hv = string.Empty, description = string.Empty;
                // bTable stays null only when the grid is empty, licensed, and has a column count
                // other than 4, 5 or 6; CreateFile then creates the file but writes no lines.
                List<string[]> bTable = null;
                // The grid's last row is treated as the blank entry row and is skipped, except
                // when the grid has exactly one row, which is then written. Example: RowCount 5
                // gives rows 4, so indices 0 to 3 are written; RowCount 1 gives rows 1.
                if (TableControl.RowCount >= 1)
                {
                    int rows = TableControl.RowCount - 1;
                    bTable = new List<string[]>();

                    if (TableControl.RowCount == 1)
                       rows = TableControl.RowCount;

                    for (int iCount = 0; iCount < rows; iCount++)
                    {
                        ///
                        /// Retreiving Values From the Grid
                        ///
                        if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["Fluid"].EditedFormattedValue))
                            fluid = string.Empty;
                        else
                            fluid = TableControl.Rows[iCount].Cells["Fluid"].EditedFormattedValue.ToString();


                        if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["Atom"].EditedFormattedValue))
                            atom = string.Empty;
                        else
                            atom = TableControl.Rows[iCount].Cells["Atom"].EditedFormattedValue.ToString();


                        if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["Shape1"].EditedFormattedValue))
                            shape = string.Empty;
                        else
                            shape = TableControl.Rows[iCount].Cells["Shape1"].EditedFormattedValue.ToString();


                        // Both branches handle the same three optional columns: Description, HV
                        // and Shape2. With no license they appear at 12, 13 and 14 columns, and
                        // with a license at 4, 5 and 6. The extra columns of the unlicensed grid
                        // are not written to the file.
                        if (LicenseState == VAlicense.NoLicense)
                        {

                            if (TableControl.ColumnCount == 12 || TableControl.ColumnCount == 13 || TableControl.ColumnCount == 14)
                            {
                                // A description made up only of "#" is treated as empty, so
                                // CreateFile writes no trailing comment for that row.
                                if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["Description"].EditedFormattedValue))
                                    description = string.Empty;
                                else
                                    description = TableControl.Rows[iCount].Cells["Description"].EditedFormattedValue.ToString().Trim() == "#" ? string.Empty :
                                        TableControl.Rows[iCount].Cells["Description"].EditedFormattedValue.ToString().Trim();
                            }
                            if (TableControl.ColumnCount == 13 || TableControl.ColumnCount == 14)
                            {
                                if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["HV"].EditedFormattedValue))
                                    hv = string.Empty;
                                else
                                    hv = TableControl.Rows[iCount].Cells["HV"].EditedFormattedValue.ToString();
                            }
                            if (TableControl.ColumnCount == 14)
                            {
                                if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["Shape2"].EditedFormattedValue))
                                    shape2 = string.Empty;
                                else
                                    shape2 = TableControl.Rows[iCount].Cells["Shape2"].EditedFormattedValue.ToString();
                            }

                            // Field order is fluid, atom, shape, then Shape2 and HV when present,
                            // and description last. CreateFile treats the final element as the
                            // comment, so description must stay last. Example with 13 columns:
                            // {fluid, atom, shape, hv, description}.
                            if (TableControl.ColumnCount == 12)
                            {
                                // TrimEnd removes only trailing blanks; leading blanks stay in the
                                // written fields.
                                string[] tempRow = { fluid.TrimEnd(), atom.TrimEnd(), shape.TrimEnd(), description.TrimEnd() };
                                bTable.Add(tempRow);
                            }   
                            else if (TableControl.ColumnCount == 13)
                            {
                                string[] tempRow = { fluid.TrimEnd(), atom.TrimEnd(), shape.TrimEnd(), hv.TrimEnd(), description.TrimEnd() };
                                bTable.Add(tempRow);
                            }
                            else if (TableControl.ColumnCount == 14)
                            {
                                string[] tempRow = { fluid.TrimEnd(), atom.TrimEnd(), shape.TrimEnd(), shape2.TrimEnd(), hv.TrimEnd(), description.TrimEnd() };
                                bTable.Add(tempRow);
                            }

                        }
                        else
                        {
                            // The licensed path uses the same reading and ordering as the
                            // unlicensed one, only with the smaller column counts.
                            if (TableControl.ColumnCount == 4 || TableControl.ColumnCount == 5 || TableControl.ColumnCount == 6)
                            {
                                if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["Description"].EditedFormattedValue))
                                    description = string.Empty;
                                else
                                    description = TableControl.Rows[iCount].Cells["Description"].EditedFormattedValue.ToString().Trim() == "#" ? string.Empty :
                                        TableControl.Rows[iCount].Cells["Description"].EditedFormattedValue.ToString().Trim();
                            }
                            if (TableControl.ColumnCount == 5 || TableControl.ColumnCount == 6)
                            {
                                if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["HV"].EditedFormattedValue))
                                    hv = string.Empty;
                                else
                                    hv = TableControl.Rows[iCount].Cells["HV"].EditedFormattedValue.ToString();
                            }
                            if (TableControl.ColumnCount == 6)
                            {
                                if (this.RowIsNullOrEmpty(TableControl.Rows[iCount].Cells["Shape2"].EditedFormattedValue))
                                    shape2 = string.Empty;
                                else
                                    shape2 = TableControl.Rows[iCount].Cells["Shape2"].EditedFormattedValue.ToString();
                            }
                            // Example with 6 columns: {fluid, atom, shape, shape2, hv,
                            // description}, which gives CreateFile six fields with the description
                            // last.
                            if (TableControl.ColumnCount == 4)
                            {
                                string[] tempRow = { fluid.TrimEnd(), atom.TrimEnd(), shape.TrimEnd(), description.TrimEnd() };
                                bTable.Add(tempRow);
                            }
                            else if (TableControl.ColumnCount == 5)
                            {
                                string[] tempRow = { fluid.TrimEnd(), atom.TrimEnd(), shape.TrimEnd(), hv.TrimEnd(), description.TrimEnd() };
                                bTable.Add(tempRow);
                            }
                            else if (TableControl.ColumnCount == 6)
                            {
                                string[] tempRow = { fluid.TrimEnd(), atom.TrimEnd(), shape.TrimEnd(), shape2.TrimEnd(), hv.TrimEnd(), description.TrimEnd() };
                                bTable.Add(tempRow);
                            }

                        }
                    }
                }
                else
                {
                    // For an empty grid with no license, one blank row is written per line of the
                    // selected .bs file, blank lines included, or a single row when the
                    // specification reads "none" in any letter case. GetBSFileRowsCount returns 0
                    // when the file cannot be read, which produces a file with no lines.
                    if (LicenseState == VAlicense.NoLicense)
                    {
                        int rows;
                        // SelectedItem must be set here, otherwise calling ToString on a null
                        // reference throws, and the catch returns false.
                        if (this.cbBrushSpecification.SelectedItem.ToString().ToLower() != "none")
                            rows = this.GetBSFileRowsCount(this.cbBrushSpecification.SelectedItem.ToString());
                        else
                            rows = 1;
                        bTable = new List<string[]>();
                        for (int Count = 0; Count < rows; Count++)
                        {
                            // These rows have no description element, so the last field is the one
                            // CreateFile leaves empty. Example with 12 columns: {"", "", "", ""}
                            // is written as "0,0,0". The first three empty fields become "0", and
                            // the empty last field adds nothing.
                            if (TableControl.ColumnCount == 11)
                            {
                                fluid = string.Empty; atom = string.Empty; shape = string.Empty;
                                string[] tempRow = { fluid, atom, shape };
                                bTable.Add(tempRow);
                            }
                            if (TableControl.ColumnCount == 12)
                            {
                                fluid = string.Empty; atom = string.Empty; shape = string.Empty;
                                hv = string.Empty;
                                string[] tempRow = { fluid, atom, shape, hv };
                                bTable.Add(tempRow);
                            }
                            if (TableControl.ColumnCount == 13)
                            {
                                fluid = string.Empty; atom = string.Empty; shape = string.Empty;
                                shape2 = string.Empty; hv = string.Empty;
                                string[] tempRow = { fluid, atom, shape, shape2, hv };
                                bTable.Add(tempRow);
                            }
                        }
                    }
                    else
                    {
                        // A licensed empty grid yields a single blank row. Example with 5 columns:
                        // {"", "", "", "", ""} is written as "0,0,0,0".
                        if (TableControl.ColumnCount == 4)
                        {
                            fluid = string.Empty; atom = string.Empty; shape = string.Empty;
                            description = string.Empty;
                            bTable = new List<string[]>();
                            string[] tempRow = { fluid, atom, shape, description };
                            bTable.Add(tempRow);
                        }
                        if (TableControl.ColumnCount == 5)
                        {
                            fluid = string.Empty; atom = string.Empty; shape = string.Empty;
                            hv = string.Empty; description = string.Empty;
                            bTable = new List<string[]>();
                            string[] tempRow = { fluid, atom, shape, hv, description };
                            bTable.Add(tempRow);
                        }
                        if (TableControl.ColumnCount == 6)
                        {
                            fluid = string.Empty; atom = string.Empty; shape = string.Empty;
                            shape2 = string.Empty; hv = string.Empty; description = string.Empty;
                            bTable = new List<string[]>();
                            string[] tempRow = { fluid, atom, shape, shape2, hv, description };
                            bTable.Add(tempRow);
                        }
                    }
                }
                // The file is written only after all rows are collected, so any exception while
                // reading the grid leaves the file on disk untouched.
                if (!this.CreateFile(folderPath, validFileName, bTable))
                    return false;
                return true;
            }
            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is null or empty] [the specified obj].
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// 	<c>true</c> if [is null or empty] [the specified obj]; otherwise, <c>false</c>.
        /// </returns>
        private bool RowIsNullOrEmpty(object obj)
        {
            // Only null or a value equal to string.Empty counts as empty. A whitespace-only string
            // or a DBNull value counts as present and is later turned into text by ToString.
            try
            {
                if (obj == null)
                    return true;
                if (obj.Equals(string.Empty))
                    return true;
                return false;
            }
            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
                return false;
            }

        }

        /// <summary>
        /// Creates the file.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="filename">The filename.</param>
        /// <param name="bTable">The b table.</param>
        /// <returns>
        /// 	<c>true</c> if [is saved] [the specified folder path]; otherwise, <c>false</c>.
        /// </returns>
        private bool CreateFile(string folderPath, string filename, List<string[]> bTable)
        {
            // Declared outside the try block so that the catch can close a writer that was opened
            // before a failure.
            StreamWriter writer = null;
            bool result;
            try
            {

                FileInfo finfo;
                string path = folderPath;
                // The path is built by joining folderPath and filename with a backslash and adding
                // ".bt". filename is used exactly as passed.
                string filepath = path + "\\" + filename + ".bt";
                // An existing file is deleted first, so the file is always rewritten from scratch.
                // The false branch below is reached only if the file still exists after the
                // delete.
                if (File.Exists(filepath))
                    File.Delete(filepath);
                if (!File.Exists(filepath))
                {
                    finfo = new FileInfo(filepath);
                    // create the file
                    writer = finfo.CreateText();
                    // A null bTable still produces an empty file and a true result.
                    if (bTable != null)
                    {
                        foreach (string[] rowData in bTable)
                        {
                            // single string with all the text in to be written to the file later
                            string lineContent = string.Empty;
                            for (int count = 0; count < rowData.Length; count++)
                            {
                                // Commas are turned into dots so that a value typed with a decimal
                                // comma does not add an extra field, for example "1,5" becomes
                                // "1.5". The description's commas are changed too. The caller's
                                // arrays are modified in place.
                                rowData[count] = rowData[count].Replace(',', '.');
                                // An empty or whitespace-only field other than the last becomes
                                // "0". The last field is left empty, so an empty description adds
                                // no comment.
                                if (rowData[count].Trim() == string.Empty && count != rowData.Length - 1)
                                    rowData[count] = "0";
                                // Example: {"200", "1,5", "", "300", "", "Top coat"} is written as
                                // "200,1.5,0,300,0 #Top coat".
                                if (count == 0)
                                {
                                    lineContent = rowData[count]; // if first element then it should not be comma sep
                                }
                                else if (count == rowData.Length - 1)
                                {
                                    if (!string.IsNullOrEmpty(rowData[count]))
                                        lineContent += " #" + rowData[count];
                                }
                                else
                                {
                                    lineContent += "," + rowData[count];
                                }
                            }
                            // Each bTable entry becomes exactly one line, in list order.
                            writer.WriteLine(lineContent);
                        }

                    }
                    // Closing the writer flushes the buffered text. Until this point the file may
                    // be incomplete.
                    writer.Close();
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                // Any exception closes the writer, if it was opened, and returns false. The
                // exception is not logged here.
                if (writer != null)
                    writer.Close();
                result = false;
            }

            return result;
        }

        /// <summary>
        /// This Method is Used to Persistent the B.Table Data.
        /// </summary>
        private void CreateBrushTablePersistenceMapping(string validName)
        {
            /// Create the brush table obj and assign the brushTable table file  obj to BrushTable 
            BrushTableBTFile btTableObj = new BrushTableBTFile();

            // validName is stored as passed. The combo texts below record which applicator, brush
            // specification and paint were selected.
            btTableObj.BTFileName = validName;
            // All three combos must have a selection, otherwise calling ToString on a null
            // SelectedItem throws.
            btTableObj.SpecificationParameters.ApplicatorName = this.cbApplicator.SelectedItem.ToString();
            btTableObj.SpecificationParameters.BrushSpecification = this.cbBrushSpecification.SelectedItem.ToString();
            btTableObj.SpecificationParameters.PaintSpecification = this.cbPaint.SelectedItem.ToString();

            // The parameter rows are filled before the object is added to the collection, so it is
            // already complete when it is added.
            CreateParameterTablePersistenceMapping(btTableObj);

            // This addition to controllerInfo.SystemBrushTable is what places the table in the
            // persisted controller data.
            controllerInfo.SystemBrushTable.BrushTableBTFileCollection.Add(btTableObj);

        }

        /// <summary>
        /// Creates the Persistence Mapping for Parameter Table Elements and List.
        /// </summary>
        /// <param name="btFileObj">The bt file obj.</param>
        private void CreateParameterTablePersistenceMapping(BrushTableBTFile btFileObj)
        {
            // With an empty grid the BTFile object is kept but gets no parameters.
            if (TableControl.RowCount > 0)
            {

                /// Create the paramtable Object and assign it to the btObj bjective
                foreach (DataGridViewRow row in TableControl.Rows)
                {
                    // The last row is skipped as the blank entry row. Unlike CreateBTFile, a grid
                    // with a single row therefore yields no parameters here.
                    if (row.Index != (TableControl.Rows.Count - 1))
                    {
                        // Every property is stored as the cell's formatted text, with null or
                        // empty cells stored as empty strings. No numeric conversion is done.
                        BrushTableParameter paramObj = new BrushTableParameter();

                        if (this.RowIsNullOrEmpty(row.Cells["Pitch"].EditedFormattedValue))
                            paramObj.Pitch = string.Empty;
                        else
                            paramObj.Pitch = row.Cells["Pitch"].EditedFormattedValue.ToString();

                        // "SparyDist" is the grid column Name used throughout this class. Any
                        // lookup must match it exactly, or the Cells indexer throws.
                        if (this.RowIsNullOrEmpty(row.Cells["SparyDist"].EditedFormattedValue))
                            paramObj.SprayDistance = string.Empty;
                        else
                            paramObj.SprayDistance = row.Cells["SparyDist"].EditedFormattedValue.ToString();

                        if (this.RowIsNullOrEmpty(row.Cells["TCPSpeed"].EditedFormattedValue))
                            paramObj.TCPSpeed = string.Empty;
                        else
                            paramObj.TCPSpeed = row.Cells["TCPSpeed"].EditedFormattedValue.ToString();

                        if (this.RowIsNullOrEmpty(row.Cells["TargetThickness"].EditedFormattedValue))
                            paramObj.Thickness = string.Empty;
                        else
                            paramObj.Thickness = row.Cells["TargetThickness"].EditedFormattedValue.ToString();

                        // Protection is kept as text. Other methods compare it, lower-cased,
                        // against "false" and "true".
                        if (this.RowIsNullOrEmpty(row.Cells["Protection"].EditedFormattedValue))
                            paramObj.Protect = string.Empty;
                        else
                            paramObj.Protect = row.Cells["Protection"].EditedFormattedValue.ToString();

                        if (this.RowIsNullOrEmpty(row.Cells["PitchPriority"].EditedFormattedValue))
                            paramObj.PitchPriority = string.Empty;
                        else
                            paramObj.PitchPriority = row.Cells["PitchPriority"].EditedFormattedValue.ToString();

                        if (this.RowIsNullOrEmpty(row.Cells["TCPPriority"].EditedFormattedValue))
                            paramObj.TCPPriority = string.Empty;
                        else
                            paramObj.TCPPriority = row.Cells["TCPPriority"].EditedFormattedValue.ToString();

                        if (this.RowIsNullOrEmpty(row.Cells["ThicknessPriority"].EditedFormattedValue))
                            paramObj.ThicknessPriority = string.Empty;
                        else
                            paramObj.ThicknessPriority = row.Cells["ThicknessPriority"].EditedFormattedValue.ToString();

                        // One parameter object is added per grid row, in row order, so parameter n
                        // matches line n of the .bt file written from the same grid.
                        btFileObj.ParamTable.BrushtableParameterCollection.Add(paramObj);

                    }

                }
            }
        }
        #endregion

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Removing a new delegate for the same target and method detaches the earlier
            // subscription, so VisualStyle_ThemeChanged is no longer called after the control
            // closes.
            DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            // The visualization is unsubscribed before BrushTable_FormClosing runs.
            this.sprayPatternVisualization1.UnSubscribe();
            this.BrushTable_FormClosing();
        }
        /// <summary>
        /// Handles the <cref code="SelectedIndexChanged"/> event of the cbPaint control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbPaint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A paint matches either by PaintName alone or by PaintName + "_" + PaintNumber. For
            // example, name "Base" with number "12" matches the item "Base_12". The first match
            // wins, and if nothing matches, Tag keeps its previous value.
            foreach (PaintSpecification paintSpecObj in PaintAddin.paintSpecificationObj.ListPaintSpecification)
            {
                /// Compatibility
                if (paintSpecObj.PaintName == this.cbPaint.SelectedItem.ToString())
                {
                    this.cbPaint.Tag = paintSpecObj;
                    break;
                }
                else if (paintSpecObj.PaintName + "_" + paintSpecObj.PaintNumber == this.cbPaint.SelectedItem.ToString())
                {
                    this.cbPaint.Tag = paintSpecObj;
                    break;
                }
            }
            // btnSave must be enabled before EnableDisableBasedOnPaintAndApplicator runs, because
            // that method marks the focused document dirty only when btnSave is enabled.
            btnSave.Enabled = true;
            this.EnableDisableBasedOnPaintAndApplicator();

            // A new selection invalidates the current spray pattern image, so the picture box is
            // reset to the prompt text.
            this.sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
        }

        /// <summary>
        /// Handles the <cref code="SelectedIndexChanged"/> event of the cbBrushSpecification control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbBrushSpecification_SelectedIndexChanged(object sender, EventArgs e)
        {
            ///First Load the Grid 
            ///             
            this.LoadDataGridView(TableControl, this.CBBrushSpecification.SelectedItem.ToString());
            // The grid is reloaded for the new specification first, so the loop below styles the
            // fresh rows.
            btnSave.Enabled = true;
            /// There after it will load the Values.
            /// 

            foreach (DataGridViewRow dr in dgvBrushTable.Rows)
            {
                // With a real specification, rows whose Protection is null get TCPSpeed, Pitch and
                // SparyDist locked in gray, because the Load methods fill those cells from the .bs
                // file. With "none" they become white and editable. The third branch reads
                // Protection only when it is non-null, because null is covered by the first two
                // branches.
                if (this.CBBrushSpecification.SelectedItem.ToString().ToLower() != "none" &&
                     dr.Cells["Protection"].Value == null)
                {
                    dr.Cells["TCPSpeed"].Style.BackColor = Color.LightGray;
                    dr.Cells["TCPSpeed"].Style.SelectionBackColor = Color.SlateGray;
                    dr.Cells["TCPSpeed"].ReadOnly = true;

                    dr.Cells["Pitch"].Style.BackColor = Color.LightGray;
                    dr.Cells["Pitch"].Style.SelectionBackColor = Color.SlateGray;
                    dr.Cells["Pitch"].ReadOnly = true;

                    dr.Cells["SparyDist"].Style.BackColor = Color.LightGray;
                    dr.Cells["SparyDist"].Style.SelectionBackColor = Color.SlateGray;
                    dr.Cells["SparyDist"].ReadOnly = true;

                }
                else if (this.CBBrushSpecification.SelectedItem.ToString().ToLower() == "none" &&
                    dr.Cells["Protection"].Value == null)
                {
                    /////SpecialHandling for Applicator Type None
                    dr.Cells["TCPSpeed"].Style.BackColor = Color.White;
                    // SelectionBackColor is set together with BackColor, so a selected cell still
                    // shows whether it is editable.
                    dr.Cells["TCPSpeed"].Style.SelectionBackColor = Color.DarkBlue;
                    dr.Cells["TCPSpeed"].ReadOnly = false;

                    dr.Cells["Pitch"].Style.BackColor = Color.White;
                    dr.Cells["Pitch"].Style.SelectionBackColor = Color.DarkBlue;
                    dr.Cells["Pitch"].ReadOnly = false;

                    dr.Cells["SparyDist"].Style.BackColor = Color.White;
                    dr.Cells["SparyDist"].Style.SelectionBackColor = Color.DarkBlue;
                    dr.Cells["SparyDist"].ReadOnly = false;


                    dr.Cells["TargetThickness"].Style.BackColor = Color.White;
                    dr.Cells["TargetThickness"].Style.SelectionBackColor = Color.DarkBlue;
                    this.ChangeGridColorToWhite(dr);

                }
                else if ((this.CBBrushSpecification.SelectedItem.ToString().ToLower() != "none" &&
                    dr.Cells["Protection"].Value.ToString().ToLower().Equals("false")) || (this.CBBrushSpecification.SelectedItem.ToString().ToLower() == "none" &&
                     dr.Cells["Protection"].Value.ToString().ToLower().Equals("true")))
                {
                    dr.Cells["TCPSpeed"].Style.BackColor = Color.LightGray;
                    dr.Cells["TCPSpeed"].Style.SelectionBackColor = Color.SlateGray;
                    dr.Cells["TCPSpeed"].ReadOnly = true;

                    dr.Cells["Pitch"].Style.BackColor = Color.LightGray;
                    dr.Cells["Pitch"].Style.SelectionBackColor = Color.SlateGray;
                    dr.Cells["Pitch"].ReadOnly = true;

                    dr.Cells["SparyDist"].Style.BackColor = Color.LightGray;
                    dr.Cells["SparyDist"].Style.SelectionBackColor = Color.SlateGray;
                    dr.Cells["SparyDist"].ReadOnly = true;

                }


            }
            // Runs after the restyling, so btnCalculate and the document's dirty state reflect the
            // new selection.
            this.EnableDisableBasedOnPaintAndApplicator();

            this.sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
        }

        /// <summary>
        /// Loads the state of the grid BTA nd BS.
        /// </summary>
        private void LoadGridBasedOnBTAndBS()
        {
            /// Only on Compatibility Versions of Paint Modeller or Spray Modeller 
            if (this.LicenseState == VAlicense.NoLicense)
            {
                // With no license, the grid is reloaded only when both a brush table and a
                // specification are selected. Otherwise the grid is left as it is.
                if (this.lbBrushTable != null && this.lbBrushTable.SelectedItem != null &&
                    this.CBBrushSpecification != null && this.CBBrushSpecification.SelectedItem != null)
                {
                    LoadDataGridView(TableControl, this.CBBrushSpecification.SelectedItem.ToString(),
                       this.lbBrushTable.SelectedItem.ToString());
                }
            }
            else
            {
                // With a license the specification is always "None". lbBrushTable must have a
                // selection here, or ToString on a null SelectedItem throws.
                LoadDataGridView(TableControl, "None", this.lbBrushTable.SelectedItem.ToString());
            }

            // Delete is allowed only for a selected table whose text differs from unsavedBT, so
            // the unsaved entry cannot be deleted.
            if (this.lbBrushTable.SelectedItem != null && this.lbBrushTable.SelectedItem.ToString() != unsavedBT.ToString())
                btnDelete.Enabled = true;
            else
                btnDelete.Enabled = false;
            this.EnableDisableBasedOnPaintAndApplicator();
        }


        /// <summary>
        /// Handles the <cref code="SelectedIndexChanged"/> event of the cbApplicator control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbApplicator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // htApplicator is keyed by the applicator's display text. An unknown key clears Tag to
            // null instead of keeping the previous applicator.
            if (htApplicator.ContainsKey(this.cbApplicator.SelectedItem.ToString()))
            {
                VAClientImpl.ApplicatorInfo ai = (VAClientImpl.ApplicatorInfo)htApplicator[this.cbApplicator.SelectedItem.ToString()];
                this.cbApplicator.Tag = ai;
            }
            else
                this.cbApplicator.Tag = null;
            btnSave.Enabled = true;
            this.EnableDisableBasedOnPaintAndApplicator();

            this.sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
        }
        /// <summary>
        /// Enables or Disables Certain Controls Based on the Selections of Combos
        /// </summary>
        private void EnableDisableBasedOnPaintAndApplicator()
        {
            // Calculate needs both an applicator and a paint, and neither may equal the
            // ITEMNONEVALUE resource string.
            if (cbApplicator.SelectedItem != null && cbApplicator.SelectedItem.ToString() != ResManager.GetString("ITEMNONEVALUE")
                && cbPaint.SelectedItem != null && cbPaint.SelectedItem.ToString() != ResManager.GetString("ITEMNONEVALUE"))
            {
                btnCalculate.Enabled = true;
            }
            else
            {
                btnCalculate.Enabled = false;
            }

            // Every document that the service reports as focused gets DisplayAsDirty set. The loop
            // does not stop at the first match.
            if (this.btnSave.Enabled)
            {
                foreach (IPaintDocument doc in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(doc.Id))
                    {
                        doc.DisplayAsDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the BS rows count.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Gets the Rows Count from the BS File.</returns>
        private int GetBSFileRowsCount(string fileName)
        {
            // Every line is counted, blank ones included, unlike the Load methods, which skip
            // blank lines. Example: three entries separated by one blank line give 4. The result
            // is 0 for the ITEMNONEVALUE item or when the file cannot be opened, and that error is
            // logged.
            int rows = 0;
            try
            {
                string path = this.controllerInfo.BaseDirectory;

                if (fileName != ResManager.GetString("ITEMNONEVALUE"))
                {
                    // Brush specification files are read from
                    // BaseDirectory\BrushSpecification\<name>.bs. The same path is rebuilt by each
                    // Load method.
                    FileStream bsFile = new FileStream(path + "\\BrushSpecification\\" + fileName + ".bs", FileMode.Open, FileAccess.Read);
                    if (bsFile != null)
                    {
                        StreamReader streamReader = new StreamReader(bsFile);
                        string strLine = streamReader.ReadLine();
                        while (strLine != null)
                        {
                            rows++;
                            strLine = streamReader.ReadLine();
                        }
                        streamReader.Close();
                        bsFile.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
            }
            return rows;

        }

        /// <summary>
        /// Loads the Pitch columns with the BS File Values
        /// </summary>
        /// <param name="Grid">The Grid to be loaded</param>
        /// <param name="brushSpecificationName">Name of the brushSpecification file</param>
        private void LoadPitch(DataGridView Control, string brushSpecificationName)
        {

            try
            {
                if (brushSpecificationName != ResManager.GetString("ITEMNONEVALUE"))
                {
                    // The fifth comma separated field is the pitch, and 100 is used when a line
                    // has fewer fields. Example: "a,b,c,v200,50,150" gives pitch 50.
                    // LoadSprayDistance takes 150 and LoadTCPSpeed takes "v200" from the same
                    // line.
                    int pitch = 100;
                    string[] bsRow = null;
                    string path = controllerInfo.BaseDirectory;
                    FileStream bsFile = new FileStream(path + "\\BrushSpecification\\" + brushSpecificationName +
                        ".bs", FileMode.Open, FileAccess.Read);
                    if (bsFile != null)
                    {
                        StreamReader streamReader = new StreamReader(bsFile);
                        String strLine = streamReader.ReadLine();
                        List<int> pitchDetails = new List<int>();
                        try
                        {
                            while (strLine != null)
                            {
                                if (strLine != "")
                                {
                                    bsRow = strLine.Split(new char[] { ',' });
                                    if (bsRow.Length > 4)
                                        pitchDetails.Add(Convert.ToInt32(bsRow[4]));
                                    else
                                        pitchDetails.Add(pitch);
                                }
                                strLine = streamReader.ReadLine();
                            }
                        }
                        finally
                        {
                            streamReader.Close();
                            bsFile.Close();
                        }

                        // Grid rows are matched to non-blank lines by position, so the nth
                        // non-blank line fills row n. The last grid row and any extra lines are
                        // ignored. Rows with a Protection value other than "false" keep their
                        // pitch.
                        for (int count = 0; count < Control.RowCount - 1; count++)
                        {
                            if (count < pitchDetails.Count)
                            {
                                if (Control.Rows[count].Cells["Protection"].Value == null)
                                {
                                    Control.Rows[count].Cells["Pitch"].Value = pitchDetails[count];
                                }
                                else if (Control.Rows[count].Cells["Protection"].Value.ToString().ToLower().Equals("false"))
                                {
                                    Control.Rows[count].Cells["Pitch"].Value = pitchDetails[count];
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
            }
        }


        /// <summary>
        /// Loads the spray distance.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="brushSpecificationName">Name of the brush specification.</param>
        private void LoadSprayDistance(DataGridView control, string brushSpecificationName)
        {
            try
            {
                if (brushSpecificationName != ResManager.GetString("ITEMNONEVALUE"))
                {
                    // The sixth field is the spray distance, with "100" used when a line has fewer
                    // fields. Unlike pitch, the value is copied as text without parsing, so
                    // non-numeric text passes through.
                    string sprayDistance = "100";

                    string[] bsRow = null;
                    string path = this.controllerInfo.BaseDirectory;
                    FileStream bsFile = new FileStream(path + "\\BrushSpecification\\" + brushSpecificationName +
                        ".bs", FileMode.Open, FileAccess.Read);
                    if (bsFile != null)
                    {
                        StreamReader streamReader = new StreamReader(bsFile);
                        string strLine = streamReader.ReadLine();
                        List<string> sprayDetails = new List<string>();
                        while (strLine != null)
                        {
                            if (strLine != "")
                            {
                                bsRow = strLine.Split(new char[] { ',' });
                                if (bsRow.Length > 5)
                                    sprayDetails.Add(bsRow[5].ToString());
                                else
                                    sprayDetails.Add(sprayDistance);

                            }
                            strLine = streamReader.ReadLine();
                        }

                        streamReader.Close();
                        bsFile.Close();

                        // Uses the same positional mapping as LoadPitch, skipping the last row and
                        // rows whose Protection is neither null nor "false".
                        for (int count = 0; count < this.dgvBrushTable.RowCount - 1; count++)
                        {
                            if (count < sprayDetails.Count)
                            {
                                if (this.dgvBrushTable.Rows[count].Cells["Protection"].Value == null)
                                {
                                    this.dgvBrushTable.Rows[count].Cells["SparyDist"].Value = sprayDetails[count];
                                }
                                else if (this.dgvBrushTable.Rows[count].Cells["Protection"].Value.ToString().ToLower().Equals("false"))
                                {
                                    this.dgvBrushTable.Rows[count].Cells["SparyDist"].Value = sprayDetails[count];
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
            }
        }

        /// <summary>
        /// Loads the TCP speed.
        /// </summary>
        /// <param name="Grid">The Grid.</param>
        /// <param name="brushSpecificationName">Name of the brush specification.</param>
        private void LoadTCPSpeed(DataGridView control, string brushSpecificationName)
        {
            try
            {
                // Declared outside the branch so the "none" path sees an empty list. There the
                // merge adds nothing, and each combo is offered only what arrSpeeds already holds.
                List<string> tcpSpeedDetails = new List<string>();
                if (brushSpecificationName != ResManager.GetString("ITEMNONEVALUE"))
                {
                    string[] bsRow = null;
                    string path = this.controllerInfo.BaseDirectory;
                    FileStream bsFile = new FileStream(path + "\\BrushSpecification\\" + brushSpecificationName +
                        ".bs", FileMode.Open, FileAccess.Read);
                    StreamReader streamReader = new StreamReader(bsFile);
                    string strLine = streamReader.ReadLine();

                    while (strLine != null)
                    {
                        if (strLine != "")
                        {
                            bsRow = strLine.Split(new char[] { ',' });
                            // The fourth field is the speed text, and "v100" is used when a line
                            // has fewer fields.
                            if (bsRow.Length > 3)
                            {
                                tcpSpeedDetails.Add(bsRow[3].ToString());
                            }
                            else
                            {
                                tcpSpeedDetails.Add("v100");
                            }
                        }
                        strLine = streamReader.ReadLine();
                    }
                    int count = 0;
                    // This loop visits every grid row, including the last. count advances for
                    // protected rows too, so row n still receives line n.
                    foreach (DataGridViewRow dr in dgvBrushTable.Rows)
                    {
                        if (dr.Cells["Protection"].Value == null)
                        {
                            /// Initialize the cell
                            DataGridViewComboBoxCell dgvComboBoxCell = ((DataGridViewComboBoxCell)dr.Cells["TCPSpeed"]);

                            if (arrSpeeds != null)
                            {
                                // New speeds are merged into arrSpeeds without duplicates, sorted
                                // with iCompSpeed, and then any missing ones are added to the
                                // cell's items. arrSpeeds is not local, so speeds from previously
                                // loaded specifications stay in the list.
                                foreach (String strSpeed in tcpSpeedDetails)
                                {
                                    if (!arrSpeeds.Contains(strSpeed))
                                        arrSpeeds.Add(strSpeed);
                                }

                                arrSpeeds.Sort(this.iCompSpeed);

                                foreach (string val in arrSpeeds)
                                {
                                    if (!dgvComboBoxCell.Items.Contains(val))
                                        dgvComboBoxCell.Items.Add(val);
                                }

                                // A combo cell's value must be one of its items, otherwise the
                                // grid raises DataError when it displays the cell. The speed is
                                // added to the items above before it is assigned here.
                                if (dgvComboBoxCell.Items.Count > 0 && count < tcpSpeedDetails.Count)
                                {
                                    dgvComboBoxCell.Value = tcpSpeedDetails[count];
                                }
                            }
                        }
                        else if (dr.Cells["Protection"].Value.ToString().ToLower().Equals("false"))
                        {


                            /// Initialize the cell
                            DataGridViewComboBoxCell dgvComboBoxCell = ((DataGridViewComboBoxCell)dr.Cells["TCPSpeed"]);

                            if (arrSpeeds != null)
                            {
                                foreach (String strSpeed in tcpSpeedDetails)
                                {
                                    if (!arrSpeeds.Contains(strSpeed))
                                        arrSpeeds.Add(strSpeed);
                                }

                                arrSpeeds.Sort(this.iCompSpeed);

                                foreach (string val in arrSpeeds)
                                {
                                    if (!dgvComboBoxCell.Items.Contains(val))
                                        dgvComboBoxCell.Items.Add(val);
                                }

                                if (dgvComboBoxCell.Items.Count > 0 && count < tcpSpeedDetails.Count)
                                {
                                    dgvComboBoxCell.Value = tcpSpeedDetails[count];
                                }
                            }
                        }
                        count++;
                    }
                    // The file stays open during the whole grid update and is closed only after
                    // every row is filled.
                    streamReader.Close();
                    bsFile.Close();
                }
                else
                {
                    // Without a specification, no cell value is set. The combos only receive the
                    // accumulated speed list, so existing selections stay as they are.
                    foreach (DataGridViewRow dr in dgvBrushTable.Rows)
                    {

                        if (dr.Cells["Protection"].Value == null)
                        {
                            /// Initialize the cell
                            DataGridViewComboBoxCell dgvComboBoxCell = ((DataGridViewComboBoxCell)dr.Cells["TCPSpeed"]);

                            if (arrSpeeds != null)
                            {
                                foreach (String strSpeed in tcpSpeedDetails)
                                {
                                    if (!arrSpeeds.Contains(strSpeed))
                                        arrSpeeds.Add(strSpeed);
                                }

                                arrSpeeds.Sort(this.iCompSpeed);

                                foreach (string val in arrSpeeds)
                                {
                                    if (!dgvComboBoxCell.Items.Contains(val))
                                        dgvComboBoxCell.Items.Add(val);
                                }

                            }
                        }
                        else if (dr.Cells["Protection"].Value.ToString().ToLower().Equals("false"))
                        {


                            /// Initialize the cell
                            DataGridViewComboBoxCell dgvComboBoxCell = ((DataGridViewComboBoxCell)dr.Cells["TCPSpeed"]);

                            if (arrSpeeds != null)
                            {
                                foreach (String strSpeed in tcpSpeedDetails)
                                {
                                    if (!arrSpeeds.Contains(strSpeed))
                                        arrSpeeds.Add(strSpeed);
                                }

                                arrSpeeds.Sort(this.iCompSpeed);

                                foreach (string val in arrSpeeds)
                                {
                                    if (!dgvComboBoxCell.Items.Contains(val))
                                        dgvComboBoxCell.Items.Add(val);
                                }

                            }
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
            }
        }


        /// <summary>
        /// Loads the thickness.
        /// </summary>
        /// <param name="brushSpecificationName">Name of the brush specification.</param>
        private void LoadThickness(string brushSpecificationName)
        {
            try
            {
                // Only non-protected rows, excluding the last, get a target thickness. The default
                // "10" is written only into null or empty cells, so existing thickness values are
                // kept.
                foreach (DataGridViewRow dr in dgvBrushTable.Rows)
                {
                    if (dr.Index < (dgvBrushTable.RowCount - 1))
                    {
                        if (dr.Cells["Protection"].Value == null)
                        {
                            if (dr.Cells["TargetThickness"].Value == null)
                                dr.Cells["TargetThickness"].Value = "10";
                            else if (dr.Cells["TargetThickness"].Value.ToString().Equals(string.Empty))
                                dr.Cells["TargetThickness"].Value = "10";
                        }
                        else if (dr.Cells["Protection"].Value.ToString().ToLower().Equals("false"))
                        {
                            if (dr.Cells["TargetThickness"].Value == null)
                                dr.Cells["TargetThickness"].Value = "10";
                            else if (dr.Cells["TargetThickness"].Value.ToString().Equals(string.Empty))
                                dr.Cells["TargetThickness"].Value = "10";
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
            }
        }

        /// <summary>
        /// Event raised for validation
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TextboxNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The handler casts sender to TextBox, so it expects to be attached to the grid's
                // text cell editor, and CurrentCell must be set. Outside Description, only digits,
                // '.', ',', '-' and backspace (character 8) are accepted.
                if (dgvBrushTable.Columns[dgvBrushTable.CurrentCell.ColumnIndex].Name != "Description")
                {
                    bool isNonNumberEntered = true;
                    //// checking keypress is a not digit 
                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.' || e.KeyChar == Convert.ToChar(8) || e.KeyChar == ','
                        || e.KeyChar == '-')
                    {
                        // Either separator key is converted to the decimal separator of
                        // PaintAddin.culture. Example: under a culture that uses ',', typing '.'
                        // inserts ','.
                        if (PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                        {
                            if (e.KeyChar == '.' || e.KeyChar == ',')
                                e.KeyChar = '.';
                        }
                        else
                            if (e.KeyChar == '.' || e.KeyChar == ',')
                                e.KeyChar = ',';
                        isNonNumberEntered = false;

                        // A separator is rejected when the text already contains either '.' or
                        // ',', which allows at most one per value.
                        if (e.KeyChar == '.' || e.KeyChar == ',')
                        {
                            if (((System.Windows.Forms.TextBox)sender).Text.Contains(",") ||
                                ((System.Windows.Forms.TextBox)sender).Text.Contains("."))
                            {
                                isNonNumberEntered = true;
                            }
                        }
                    }

                    ///if not a digit or letter of alphabet or decimal point 

                    if (isNonNumberEntered)
                    {
                        // disable the KeyPress

                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                        string strChar = string.Empty;
                        // The candidate text is the current text with the key appended at the end.
                        // Backspace uses the current text unchanged and bypasses the validity
                        // check below.
                        if (e.KeyChar != '\b')
                        {
                            strChar = ((System.Windows.Forms.TextBox)sender).Text + e.KeyChar;
                        }
                        else
                        {
                            strChar = ((System.Windows.Forms.TextBox)sender).Text;

                        }
                        // Example: the text "12." plus the key '5' gives "12.5", which
                        // CheckNumberValidity must accept, otherwise the key is suppressed.
                        if (e.KeyChar != 8 && !this.CheckNumberValidity(strChar))
                        {
                            e.Handled = true;
                        }
                    }
                }

                else if (dgvBrushTable.Columns[dgvBrushTable.CurrentCell.ColumnIndex].Name == "Description" && e.KeyChar == '#')
                    e.Handled = true;

            }
            catch (Exception excep)
            {
                // If an exception occurs before Handled is set, the key is not suppressed and
                // reaches the editor.
                PaintAddin.ErrorLog(excep);
            }


        }
    }
}
