/*
 * Turns a comma-separated brush table file into a grid on this panel in three steps.
 * GetBTColumnCount scans the file and settles on 4, 5 or 6 data columns. InitializeDataGridColumn
 * rebuilds TableControl with those columns, preceded by eight extra editing columns when
 * LicenseState is Valid. LoadBrushTableToDataGridViewFromFile then writes each line's split fields
 * into the cells, finding them by column name. The loader depends on the builder's layout: it
 * subtracts the eight licensed columns from ColumnCount to learn how many fields each line holds.
 * SelectBrushTable matches a table file name against the list box entries, and
 * InitializeColumnsOnCalculate re-inserts any of the five numeric columns that are missing, at
 * fixed positions.
 */
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    public partial class BrushTable : UserControl
    {
        /// <summary>
        /// Method to Load the brushtable data from a file to datagrid
        /// </summary>
        /// <param name="control">grid to load</param>
        /// <param name="brushTableDataList">rows of the brushtable file</param>
        /// <returns></returns>
        
        private bool LoadBrushTableToDataGridViewFromFile(System.Windows.Forms.DataGridView control, List<string[]> brushTableDataList)
        {
            // Any exception in the loop, such as a line with fewer fields than the layout reads,
            // is logged in the catch and reported as false. Rows written before the failure keep
            // their new values.
            try
            {
                // Row index into the grid, advanced once per data line so that line n fills row n.
                int i = 0;

                // Grows the grid so every data line has a row, plus one spare: with 2 rows and 5
                // lines, 5 - 2 + 1 = 4 rows are added, giving 6. The grid is never shrunk, so when
                // it already has more rows than lines, the extra rows keep their old contents.
                if (control.Rows.Count < brushTableDataList.Count)
                    control.Rows.Add(brushTableDataList.Count - control.Rows.Count + 1);

                foreach (string[] line in brushTableDataList)
                {
                    // Numbers the row header 1-based (row index 0 shows "1") only when
                    // RowIsNullOrEmpty accepts the current header value, so an existing header
                    // text is left in place.
                    if (control.Rows[i] != null && RowIsNullOrEmpty(control.Rows[i].HeaderCell.Value))
                        control.Rows[i].HeaderCell.Value = (control.Rows[i].Index + 1).ToString(); 

                    // Every field starts as empty text, so the Replace calls below never see null,
                    // whichever layout branch runs.
                    string fluid = "";
                    string atom = "";
                    string shape1 = "";
                    string shape2 = "";
                    string hv = "";
                    string desc = "";
                    int coloumncount = 0;
                    // Licensed layouts hold eight extra columns ahead of the table columns, 12, 13
                    // or 14 in all, so subtracting 8 gives the table width 4, 5 or 6. Unlicensed
                    // layouts already have that width. The first three fields are read in every
                    // layout, so a line with fewer than three fields throws here.
                    if (control.ColumnCount > 11) // if virtual enabled  
                        coloumncount = control.ColumnCount - 8;
                    else
                        coloumncount = control.ColumnCount;
                    if (coloumncount > 0)
                    {
                        fluid = line[0];
                    }
                    if (coloumncount > 1)
                    {
                        atom = line[1];
                    }
                    if (coloumncount > 2)
                    {
                        shape1 = line[2];
                    }
                    // Four-column table: fluid, atom, shape, description. A line of exactly three
                    // fields gets an empty description. Otherwise the fourth field is taken as the
                    // description and any further fields are ignored.
                    if (coloumncount == 4)
                    {
                        if (line.Length == 3)
                        {
                            desc = string.Empty;
                        }
                        else
                        {
                            desc = line[3].Trim();
                        }
                    }
                    // Five-column table: the fourth field is HV and the fifth is the description.
                    // The description is taken only when the line has exactly five fields, so a
                    // four-field or six-field line shows none. A three-field line throws on
                    // line[3].
                    if (coloumncount == 5)
                    {                       
                        // ColumnCount is at least 5 whenever this branch runs, so these
                        // ColumnCount guards always pass, and only the line length decides the
                        // outcome.
                        if (control.ColumnCount > 3)
                            hv = line[3];

                        if (control.ColumnCount > 4 && line.Length != coloumncount)
                        {
                            desc = string.Empty;
                        }
                        else
                        {
                            desc = line[4].Trim();
                        }
                    }
                    else if (coloumncount == 6)
                    {
                        // Six-column table: the fourth and fifth fields are Shape2 and HV. The
                        // description is kept only for a six-field line, so a five-field line
                        // shows HV but no description.
                        if (control.ColumnCount > 3)
                            shape2 = line[3];
                        if (control.ColumnCount > 4)
                            hv = line[4];

                        if (control.ColumnCount > 5 && line.Length != coloumncount)
                        {
                            desc = string.Empty;
                        }
                        else
                        {
                            desc = line[5].Trim();
                        }
                    }

                    // Converts decimal marks to the add-in culture. With "." as separator, "1,5"
                    // becomes "1.5" in every field, including the description. With any other
                    // separator, "1.5" becomes "1,5" in the numeric fields only, and the
                    // description text is left as read. The IsDecimal checks below receive the
                    // converted text.
                    if (PaintAddin.culture.NumberFormat.NumberDecimalSeparator != null && PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                    {
                        fluid = fluid.Replace(',', '.');
                        atom = atom.Replace(',', '.');
                        shape1 = shape1.Replace(',', '.');
                        shape2 = shape2.Replace(',', '.');
                        hv = hv.Replace(',', '.');
                        desc = desc.Replace(',', '.');
                    }
                    else
                    {
                        fluid = fluid.Replace('.', ',');
                        atom = atom.Replace('.', ',');
                        shape1 = shape1.Replace('.', ',');
                        shape2 = shape2.Replace('.', ',');
                        hv = hv.Replace('.', ',');
                    }

                    // Each numeric column is filled only if the current layout has a column with
                    // that Name. A value that Helper.IsDecimal rejects is shown as an empty cell
                    // rather than as the raw file text.
                    if (control.Columns.Contains("Fluid"))
                    {
                        if (Helper.IsDecimal(fluid))
                        {
                            // Only trailing whitespace is removed, so leading spaces from the file
                            // stay in the cell.
                            control.Rows[i].Cells["Fluid"].Value = fluid.TrimEnd();
                        }
                        else
                        {
                            control.Rows[i].Cells["Fluid"].Value = string.Empty;
                        }
                    }

                    if (control.Columns.Contains("Atom"))
                    {
                        if (Helper.IsDecimal(atom))
                        {
                            control.Rows[i].Cells["Atom"].Value = atom.TrimEnd();
                        }
                        else
                        {
                            control.Rows[i].Cells["Atom"].Value = string.Empty;
                        }
                    }

                    if (control.Columns.Contains("Shape1"))
                    {
                        if (Helper.IsDecimal(shape1))
                        {
                            control.Rows[i].Cells["Shape1"].Value = shape1.TrimEnd();
                        }
                        else
                        {
                            control.Rows[i].Cells["Shape1"].Value = string.Empty;
                        }
                    }

                    // Only six-column layouts have a Shape2 column. In narrower layouts shape2 is
                    // never read and this block is skipped.
                    if (control.Columns.Contains("Shape2"))
                    {
                        if (Helper.IsDecimal(shape2))
                        {
                            control.Rows[i].Cells["Shape2"].Value = shape2.TrimEnd();
                        }
                        else
                        {
                            control.Rows[i].Cells["Shape2"].Value = string.Empty;
                        }
                    }

                    if (control.Columns.Contains("HV"))
                    {
                        if (Helper.IsDecimal(hv))
                        {
                            control.Rows[i].Cells["HV"].Value = hv.TrimEnd();
                        }
                        else
                        {
                            control.Rows[i].Cells["HV"].Value = string.Empty;
                        }

                    }

                    // The description is written without any decimal check, with only its trailing
                    // whitespace removed.
                    if (control.Columns.Contains("Description"))
                    {
                       control.Rows[i].Cells["Description"].Value = desc.TrimEnd();
                    }

                    i++;
                }

                // True means every line was written. Rows past the last line are untouched.
                return true;
            }
            catch (Exception ex)
            {
                // The error goes to the add-in log, and the caller only learns of it through the
                // false result.
                PaintAddin.ErrorLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Select the Brush table dropdown value based on the brushtable filename
        /// </summary>
        /// <param name="brushTable">filename</param>
        public void SelectBrushTable(string brushTable)
        {
            // The foreach casts each item to string, so the list must hold strings. The first
            // exact, case-sensitive match is selected. With no match, or an empty list, the
            // current selection is left unchanged.
            foreach (string item in lbBrushTable.Items)
            {
                // Every occurrence of "Table" is removed before comparing, so "MyTable" is matched
                // against an item "My". The key is the same on every pass.
                string searchKey = brushTable.Replace("Table", "");
                if (item == searchKey)
                {
                    // IndexOf returns the first item equal to the match, which is the item found
                    // here because the loop stops at the first match.
                    int index = lbBrushTable.Items.IndexOf(item);
                    lbBrushTable.SetSelected(index, true);
                    // Stopping here means only the first matching entry is selected, even if the
                    // list holds duplicates.
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds TableControl's columns for a brush table with brushTableColumNo data columns
        /// (4, 5 or 6). Licensed layouts place eight editing columns first, with the table columns
        /// from index 8; that is the offset the loader subtracts. Unlicensed layouts hold only the
        /// table columns. Any other column number, or a LicenseState that is neither Valid nor
        /// Invalid, leaves the grid with no columns after the clear.
        /// </summary>
        internal void InitializeDataGridColumn(int brushTableColumNo)
        {
            DataGridViewCellStyle defaultColumnStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle brushTableStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle brushTableEditingControlStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle virtualTableStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle virtualTableEditingControlStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle fluidStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle atomStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle shape1Style = new DataGridViewCellStyle();
            DataGridViewCellStyle shape2Style = new DataGridViewCellStyle();
            DataGridViewCellStyle hvStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle descStyle = new DataGridViewCellStyle();

            //Brushtable and virtual table cell style
            brushTableStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            brushTableEditingControlStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            virtualTableStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            virtualTableEditingControlStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            fluidStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            atomStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            shape1Style.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            shape2Style.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hvStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            descStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // The eight licensed columns stay null unless the license is Valid. They are only
            // added in the Valid branches below, so null never reaches AddRange.
            DataGridViewCheckBoxColumn protection = null;
            DataGridViewComboBoxColumn dgvcmbTCPSpeed = null;
            DataGridViewTextBoxColumn pitch = null;
            DataGridViewTextBoxColumn sprayDist = null;
            DataGridViewTextBoxColumn targetThickness = null;
            DataGridViewComboBoxColumn pitchPriority = null;
            DataGridViewComboBoxColumn tcpPriority = null;
            DataGridViewComboBoxColumn thicknessPriority = null;

            if (LicenseState == VAlicense.Valid)
            {
                #region Virtual License specific

                //Protection
                protection = new DataGridViewCheckBoxColumn();
                // defaultColumnStyle becomes the checkbox column's DefaultCellStyle, so the white
                // selection color set next is written into that same style object.
                defaultColumnStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                defaultColumnStyle.NullValue = null;
                protection.DefaultCellStyle = defaultColumnStyle;
                protection.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
                protection.HeaderText = "Protect";
                protection.MinimumWidth = 50;
                protection.Name = "Protection";
                protection.Resizable = DataGridViewTriState.False;
                protection.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

                //TCP Speed
                dgvcmbTCPSpeed = new DataGridViewComboBoxColumn();
                brushTableEditingControlStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                brushTableEditingControlStyle.NullValue = null;
                dgvcmbTCPSpeed.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
                dgvcmbTCPSpeed.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
                dgvcmbTCPSpeed.HeaderText = "TCP Speed";
                dgvcmbTCPSpeed.MinimumWidth = 80;
                dgvcmbTCPSpeed.Name = "TCPSpeed";
                dgvcmbTCPSpeed.Resizable = DataGridViewTriState.True;
                dgvcmbTCPSpeed.Sorted = false;

                //Pitch
                pitch = new DataGridViewTextBoxColumn();
                brushTableEditingControlStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                brushTableEditingControlStyle.Format = "N0";
                brushTableEditingControlStyle.NullValue = null;
                pitch.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
                pitch.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
                pitch.HeaderText = "Pitch";
                pitch.MinimumWidth = 60;
                pitch.Name = "Pitch";
                pitch.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                pitch.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

                //Spray Distance
                sprayDist = new DataGridViewTextBoxColumn();
                brushTableEditingControlStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                brushTableEditingControlStyle.Format = "N0";
                brushTableEditingControlStyle.NullValue = null;
                sprayDist.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
                sprayDist.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
                sprayDist.HeaderText = "Spray Dist";
                sprayDist.MinimumWidth = 80;
                // The Name is "SparyDist" while the header reads "Spray Dist". Lookups by column
                // name must use the Name spelling.
                sprayDist.Name = "SparyDist";
                sprayDist.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                sprayDist.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

                //Traget Thickness
                targetThickness = new DataGridViewTextBoxColumn();
                brushTableEditingControlStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                brushTableEditingControlStyle.Format = "N0";
                brushTableEditingControlStyle.NullValue = null;
                targetThickness.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
                targetThickness.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
                targetThickness.HeaderText = "Target Thickness";
                targetThickness.Name = "TargetThickness";
                targetThickness.MinimumWidth = 80;
                targetThickness.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                targetThickness.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

                //Pitch Priority
                pitchPriority = new DataGridViewComboBoxColumn();
                brushTableEditingControlStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                brushTableEditingControlStyle.NullValue = null;
                pitchPriority.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
                pitchPriority.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
                pitchPriority.HeaderText = "Pitch Priority";
                pitchPriority.Name = "PitchPriority";
                pitchPriority.MinimumWidth = 80;
                pitchPriority.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                // Each of the three priority combo columns offers the same choices: "1", "2" and
                // "3".
                pitchPriority.Items.AddRange(new object[]{ "1", "2", "3" });

                //TCP speed Priority
                tcpPriority = new DataGridViewComboBoxColumn();
                brushTableEditingControlStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                brushTableEditingControlStyle.NullValue = null;
                tcpPriority.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
                tcpPriority.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
                tcpPriority.HeaderText = "TCP Speed Priority";
                tcpPriority.Name = "TCPPriority";
                tcpPriority.MinimumWidth = 80;
                tcpPriority.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                tcpPriority.Items.AddRange(new object[] { "1", "2", "3" });

                //Thickness Priority
                thicknessPriority = new DataGridViewComboBoxColumn();
                brushTableEditingControlStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                brushTableEditingControlStyle.NullValue = null;
                thicknessPriority.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
                thicknessPriority.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
                thicknessPriority.HeaderText = "Thickness Priority";
                thicknessPriority.Name = "ThicknessPriority";
                thicknessPriority.MinimumWidth = 80;
                thicknessPriority.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                thicknessPriority.Items.AddRange(new object[] { "1", "2", "3" });
                #endregion
            }
            
            // Common for both Trial and valid license

            //Fluid
            DataGridViewTextBoxColumn fluid = new DataGridViewTextBoxColumn();
            // The five numeric columns and the description are built for every license state.
            // Their Names (Fluid, Atom, Shape1, Shape2, HV, Description) are the keys the loader
            // uses to find cells.
            fluidStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            fluidStyle.Format = "N0";
            fluidStyle.NullValue = null;
            fluid.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
            fluid.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            fluid.HeaderText = "Fluid";
            fluid.Name = "Fluid";
            fluid.MinimumWidth = 80;
            fluid.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            fluid.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            //Atom
            DataGridViewTextBoxColumn atom = new DataGridViewTextBoxColumn();
            atomStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            atomStyle.Format = "N0";
            atomStyle.NullValue = null;
            atom.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
            atom.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            atom.HeaderText = "Atom";
            atom.Name = "Atom";
            atom.MinimumWidth = 80;
            atom.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            atom.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            //Shape1
            DataGridViewTextBoxColumn shape1 = new DataGridViewTextBoxColumn();
            shape1Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            shape1Style.Format = "N0";
            shape1Style.NullValue = null;
            shape1.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
            shape1.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            shape1.HeaderText = "Shape1";
            shape1.Name = "Shape1";
            shape1.MinimumWidth = 80;
            shape1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            shape1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            //Shape2
            DataGridViewTextBoxColumn shape2 = new DataGridViewTextBoxColumn();
            shape2Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            shape2Style.Format = "N0";
            shape2Style.NullValue = null;
            shape2.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
            shape2.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            shape2.HeaderText = "Shape2";
            shape2.Name = "Shape2";
            shape2.MinimumWidth = 80;
            shape2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            shape2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            //HV
            DataGridViewTextBoxColumn hv = new DataGridViewTextBoxColumn();
            hvStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            hvStyle.Format = "N0";
            hvStyle.NullValue = null;
            hv.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
            hv.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            hv.HeaderText = "HV";
            hv.Name = "HV";
            hv.MinimumWidth = 80;
            hv.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            hv.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            //Description
            DataGridViewTextBoxColumn desc = new DataGridViewTextBoxColumn();
            descStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            descStyle.Format = "N0";
            descStyle.NullValue = null;
            desc.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DarkBlue;
            desc.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            desc.HeaderText = "Description";
            desc.Name = "Description";            
            desc.MinimumWidth = 80;
            desc.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            desc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            // Existing columns are removed before the new layout is added, so switching from six
            // to four columns drops Shape2 and HV instead of keeping them beside the new set.
            TableControl.Columns.Clear();
            TableControl.ColumnCount = 0;
            if (brushTableColumNo == 4)
            {
                // A four-column table heads its single shape column "Shape". The Name stays
                // "Shape1", so the loader still finds the column.
                shape1.HeaderText = "Shape";
                if (LicenseState == VAlicense.Valid)
                {
                    TableControl.Columns.AddRange(
                                    new DataGridViewColumn[]{
                                    protection, dgvcmbTCPSpeed, pitch,sprayDist,targetThickness,
                                    pitchPriority, tcpPriority, thicknessPriority,
                                    fluid, atom,shape1,desc});
                    // The columns were just added, so this count already holds: 8 licensed + 4
                    // table columns = 12. From this the loader computes 12 - 8 = 4.
                    TableControl.ColumnCount = 12;
                }
                else if (LicenseState == VAlicense.Invalid)
                {
                    TableControl.Columns.AddRange(
                                                    new DataGridViewColumn[]{
                                                                            fluid, atom,shape1,desc});
                    TableControl.ColumnCount = 4;
                }
            }
            else if (brushTableColumNo == 5)
            {
                shape1.HeaderText = "Shape1";
                if (LicenseState == VAlicense.Valid)
                {
                    // The field order fluid, atom, shape1, HV, description matches the five-column
                    // branch of the loader.
                    TableControl.Columns.AddRange(
                                    new DataGridViewColumn[]{
                                    protection, dgvcmbTCPSpeed, pitch,sprayDist,targetThickness,
                                    pitchPriority, tcpPriority, thicknessPriority, 
                                    fluid, atom,shape1,hv,desc});
                    // 8 licensed + 5 table columns = 13, and the loader's 13 - 8 gives 5.
                    TableControl.ColumnCount = 13;
                }
                else if (LicenseState == VAlicense.Invalid)
                {
                    TableControl.Columns.AddRange(
                                                    new DataGridViewColumn[]{
                                                                            fluid, atom,shape1,hv,desc});
                    TableControl.ColumnCount = 5;
                }
            }
            else if (brushTableColumNo == 6)
            {
                shape1.HeaderText = "Shape1";
                if (LicenseState == VAlicense.Valid)
                {
                    // Shape2 and HV sit between Shape1 and Description, matching the six-column
                    // field order the loader reads.
                    TableControl.Columns.AddRange(
                                    new DataGridViewColumn[]{
                                    protection, dgvcmbTCPSpeed, pitch,sprayDist,targetThickness,
                                    pitchPriority, tcpPriority, thicknessPriority,
                                    fluid, atom,shape1,shape2,hv,desc});
                    // 8 licensed + 6 table columns = 14, and the loader's 14 - 8 gives 6.
                    TableControl.ColumnCount = 14;
                }
                else if (LicenseState == VAlicense.Invalid)
                {
                    TableControl.Columns.AddRange(
                                                    new DataGridViewColumn[]{
                                                                            fluid, atom,shape1,shape2,hv,desc});
                    TableControl.ColumnCount = 6;
                }
            }
            
        }

        /// <summary>
        /// Initialize the grid with the column count read from the brushtable file
        /// </summary>
        /// <param name="filename"></param>
        public void InitializeGridUsingBrushTable(string filename)
        {
            // GetBTColumnCount always returns 4, 5 or 6, and that count is passed to
            // InitializeGrid as text.
            int colNo = GetBTColumnCount(filename);
            InitializeGrid(colNo.ToString());
        }
        /// <summary>
        /// Estimates how many data columns a brush table file has. Each line containing a comma
        /// gets a score, the highest score is kept, and the result is clamped to 4..6. A missing
        /// file, or one with no comma lines, scores 0 and yields 4.
        /// </summary>
        private int GetBTColumnCount(string filename)
        {
            int columnCount = 0;
            if (File.Exists(filename))
            {
                string line = null;
                System.IO.StreamReader reader = File.OpenText(filename);
                if (reader != null)
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Lines without a comma, including empty ones, get no score, so plain text
                        // lines do not affect the count. Because a scored line has at least two
                        // fields, the first-field and last-field branches below never apply to the
                        // same field.
                        if (line != "" && line.Contains(","))
                        {
                            int tempcol = 0;
                            string[] dataitem = line.Split(',');
                            for (int count = 0; count < dataitem.Length; count++)
                            {
                                // A blank field becomes "0". This matters for the last field,
                                // which then counts as numeric rather than as text: "1,2," scores
                                // 1 + 1 + 2 = 4.
                                if (dataitem[count].Trim() == "")
                                {
                                    dataitem[count] = "0";
                                }
                                // The first field and each middle field count 1. The last field
                                // counts 1 when it starts with "#" or holds only letters and
                                // spaces, and 2 otherwise, so a line ending in a number still
                                // leaves room for a Description column. For example, "1,2,3"
                                // scores 1+1+2 = 4, "1,2,3,Blue" scores 4, and "1,2,3,4" scores 5.
                                if (count == 0)
                                {
                                    tempcol++;
                                }
                                else if (count == dataitem.Length - 1)
                                {
                                    if (dataitem[count].StartsWith("#"))
                                    {
                                        tempcol++;
                                    }
                                    else if (Regex.IsMatch(dataitem[count].ToString(), "^[a-zA-Z ]+$"))
                                    {
                                        tempcol++;
                                    }
                                    else
                                    {
                                        tempcol += 2;
                                    }
                                }
                                else
                                {
                                    tempcol++;
                                }
                            }
                            // The widest line wins: lines scoring 4 and 5 give 5, and ties keep
                            // the same value.
                            if (columnCount <= tempcol)
                            {
                                columnCount = tempcol;
                            }
                        }
                    }
                    reader.Close();
                }
            }
            // Clamps the score to the layouts InitializeDataGridColumn builds: 0 to 3 become 4,
            // and 7 or more become 6. "1,2,3,4,5,6" scores 7 and so selects the six-column layout.
            if (columnCount >= 4 && columnCount <= 6)
                return columnCount;
            else if (columnCount <= 3)
                return 4;
            else
                return 6;
        }
        /// <summary>
        /// Create or initialize columns on calculate to grid
        /// </summary>
        private void InitializeColumnsOnCalculate()
        {
            // Re-adds whichever of the Fluid, Atom, Shape1, Shape2 and HV columns the grid lacks,
            // each at a fixed index from 4 to 8. Description and the licensed columns are never
            // created here, and columns that are already present keep their positions.
            if (this.TableControl != null)
            {
                // Inserting at index 4 expects the grid to hold at least four columns already.
                if (TableControl.Columns.Contains("Fluid") == false)
                {
                    // Each missing column gets its own new style object as DefaultCellStyle, so a
                    // change to one column's style does not carry over to another.
                    DataGridViewCellStyle defaultColumnStyle = new DataGridViewCellStyle();
                    defaultColumnStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    //Fluid
                    DataGridViewTextBoxColumn fluid = new DataGridViewTextBoxColumn();
                    defaultColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    defaultColumnStyle.Format = "N0";
                    defaultColumnStyle.NullValue = null;
                    fluid.DefaultCellStyle = defaultColumnStyle;
                    fluid.HeaderText = "Fluid";
                    fluid.Name = "Fluid";
                    fluid.MinimumWidth = 80;
                    fluid.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                    fluid.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                    TableControl.Columns.Insert(4, fluid);
                }
                // The checks run in column order, so when all five are missing they land in
                // sequence: Fluid at 4, Atom at 5, Shape1 at 6, Shape2 at 7 and HV at 8. The index
                // is fixed, so a missing Atom still goes to index 5 wherever an existing Fluid
                // sits.
                if (TableControl.Columns.Contains("Atom") == false)
                {
                    DataGridViewCellStyle defaultColumnStyle = new DataGridViewCellStyle();
                    defaultColumnStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    //Atom
                    DataGridViewTextBoxColumn atom = new DataGridViewTextBoxColumn();
                    defaultColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    defaultColumnStyle.Format = "N0";
                    defaultColumnStyle.NullValue = null;
                    atom.DefaultCellStyle = defaultColumnStyle;
                    atom.HeaderText = "Atom";
                    atom.Name = "Atom";
                    atom.MinimumWidth = 80;
                    atom.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                    atom.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                    TableControl.Columns.Insert(5, atom);
                }
                if (TableControl.Columns.Contains("Shape1") == false)
                {
                    DataGridViewCellStyle defaultColumnStyle = new DataGridViewCellStyle();
                    defaultColumnStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    //Shape1
                    DataGridViewTextBoxColumn shape1 = new DataGridViewTextBoxColumn();
                    defaultColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    defaultColumnStyle.Format = "N0";
                    defaultColumnStyle.NullValue = null;
                    shape1.DefaultCellStyle = defaultColumnStyle;
                    // This Shape1 is always headed "Shape1", even when the grid holds a
                    // four-column table whose shape column would otherwise read "Shape".
                    shape1.HeaderText = "Shape1";
                    shape1.Name = "Shape1";
                    shape1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                    shape1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                    shape1.MinimumWidth = 80;
                    TableControl.Columns.Insert(6, shape1);
                }
                if (TableControl.Columns.Contains("Shape2") == false)
                {
                    DataGridViewCellStyle defaultColumnStyle = new DataGridViewCellStyle();
                    defaultColumnStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    //Shape2
                    DataGridViewTextBoxColumn shape2 = new DataGridViewTextBoxColumn();
                    defaultColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    defaultColumnStyle.Format = "N0";
                    defaultColumnStyle.NullValue = null;
                    shape2.DefaultCellStyle = defaultColumnStyle;
                    shape2.HeaderText = "Shape2";
                    shape2.Name = "Shape2";
                    shape2.MinimumWidth = 80;
                    shape2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                    shape2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                    TableControl.Columns.Insert(7, shape2);
                }
                if (TableControl.Columns.Contains("HV") == false)
                {
                    DataGridViewCellStyle defaultColumnStyle = new DataGridViewCellStyle();
                    defaultColumnStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    //HV
                    DataGridViewTextBoxColumn hv = new DataGridViewTextBoxColumn();
                    defaultColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    defaultColumnStyle.Format = "N0";
                    defaultColumnStyle.NullValue = null;
                    hv.DefaultCellStyle = defaultColumnStyle;
                    hv.HeaderText = "HV";
                    hv.Name = "HV";
                    hv.MinimumWidth = 80;
                    hv.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                    hv.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                    TableControl.Columns.Insert(8, hv);
                }
            }
        }
    }
}
