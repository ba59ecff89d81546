/*
 * Turns the brush table grid into DataSets, styles and locks its rows and columns, and handles
 * deleting tables and closing the editor. The three DataSet builders each choose a layout of 6, 5
 * or 4 columns by testing which named columns the grid dgvBrushTable has. They then copy either
 * grid rows or caller-supplied string arrays into a single table named "defaultTable". Grid events
 * keep the row header numbers and the zero-filled numeric cells in step whenever rows are added or
 * removed. Any edit, protection change or deletion updates the focused document's dirty flag
 * together with btnSave.Enabled. Deleting a table removes its list entry and its spray pattern
 * folder, and for Premium licenses also its entry in the controller's stored table collection,
 * which is then saved into the station attributes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
	/// <summary>
	/// Class to create and Edit BrushTable Document
	/// </summary>
	public partial class BrushTable : UserControl
	{
        /// <summary>
        /// Create Empty DataSet to Populate Spray Pattern
        /// </summary>
        /// <returns></returns>
        private DataSet CreateDataSetAfterCalculate()
        {
            // Builds one "defaultTable" from every grid row except the last, with columns matching
            // the grid's layout. The layout tests run from most to fewest columns because the
            // 6-column set also contains the 5- and 4-column sets. For example, a grid with Fluid,
            // Atom, Shape1, HV and Description but no Shape2 fails the first test and gets type 5.
            // If no layout matches, type stays 0 and the table comes back with no columns and no
            // rows.
            DataSet dataSet = new DataSet();
            DataColumn fluid = new DataColumn("Fluid");
            DataColumn atom = new DataColumn("Atom");
            DataColumn shape1 = new DataColumn("Shape1");
            DataColumn shape2 = new DataColumn("Shape2");
            DataColumn hv = new DataColumn("HV");
            DataColumn description = new DataColumn("Description");
            dataSet.Tables.Add("defaultTable");
            int type = 0;
            if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("Shape2") && dgvBrushTable.Columns.Contains("HV") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 6;
            }
            else if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("HV") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 5;
            }
            else if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 4;
            }
            // The loop stops one short of Rows.Count, so with 4 grid rows only rows 0 to 2 are
            // copied. In a DataGridView that allows adding rows, the last row is the empty new-row
            // entry.
            for (int i = 0; i < dgvBrushTable.Rows.Count - 1; i++)
            {
                // A new DataRow is created on each pass even when type is 0, but in that case it
                // is never added, so the table stays empty.
                DataRow dataRow = dataSet.Tables["defaultTable"].NewRow();
                switch (type)
                {
                    case 6:
                        // Columns are added only on the first pass, while the table has none of
                        // them. A DataColumn instance can belong to only one table, so adding the
                        // same objects again would throw.
                        if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(shape2.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(hv.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                        {
                            dataSet.Tables["defaultTable"].Columns.Add(fluid);
                            dataSet.Tables["defaultTable"].Columns.Add(atom);
                            dataSet.Tables["defaultTable"].Columns.Add(shape1);
                            dataSet.Tables["defaultTable"].Columns.Add(shape2);
                            dataSet.Tables["defaultTable"].Columns.Add(hv);
                            dataSet.Tables["defaultTable"].Columns.Add(description);
                        }
                        // Cells are read by column name, so the grid's column order does not
                        // matter here; the DataSet columns follow the order in which they were
                        // added above.
                        dataRow[fluid] = dgvBrushTable.Rows[i].Cells["Fluid"].Value;
                        dataRow[atom] = dgvBrushTable.Rows[i].Cells["Atom"].Value;
                        dataRow[shape1] = dgvBrushTable.Rows[i].Cells["Shape1"].Value;
                        dataRow[shape2] = dgvBrushTable.Rows[i].Cells["Shape2"].Value;
                        dataRow[hv] = dgvBrushTable.Rows[i].Cells["HV"].Value;
                        dataRow[description] = dgvBrushTable.Rows[i].Cells["Description"].Value;
                        dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                        break;
                    // The 5-column layout is the 6-column case without Shape2.
                    case 5:
                        if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(hv.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                        {
                            dataSet.Tables["defaultTable"].Columns.Add(fluid);
                            dataSet.Tables["defaultTable"].Columns.Add(atom);
                            dataSet.Tables["defaultTable"].Columns.Add(shape1);
                            dataSet.Tables["defaultTable"].Columns.Add(hv);
                            dataSet.Tables["defaultTable"].Columns.Add(description);
                        }
                        dataRow[fluid] = dgvBrushTable.Rows[i].Cells["Fluid"].Value;
                        dataRow[atom] = dgvBrushTable.Rows[i].Cells["Atom"].Value;
                        dataRow[shape1] = dgvBrushTable.Rows[i].Cells["Shape1"].Value;
                        dataRow[hv] = dgvBrushTable.Rows[i].Cells["HV"].Value;
                        dataRow[description] = dgvBrushTable.Rows[i].Cells["Description"].Value;
                        dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                        break;
                    // The 4-column layout has neither Shape2 nor HV.
                    case 4:
                        if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                        {
                            dataSet.Tables["defaultTable"].Columns.Add(fluid);
                            dataSet.Tables["defaultTable"].Columns.Add(atom);
                            dataSet.Tables["defaultTable"].Columns.Add(shape1);
                            dataSet.Tables["defaultTable"].Columns.Add(description);
                        }
                        dataRow[fluid] = dgvBrushTable.Rows[i].Cells["Fluid"].Value;
                        dataRow[atom] = dgvBrushTable.Rows[i].Cells["Atom"].Value;
                        dataRow[shape1] = dgvBrushTable.Rows[i].Cells["Shape1"].Value;
                        dataRow[description] = dgvBrushTable.Rows[i].Cells["Description"].Value;
                        dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                        break;
                    default:
                        break;
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Create Empty DataSet for only Currently Selected Row
        /// </summary>
        /// <param name="rowNumber"></param>
        /// <returns></returns>
        private DataSet CreateDataSetofSelectedRow(int rowNumber)
        {
            // Builds the same single-table DataSet as the grid-wide builder, but for the one grid
            // row given by rowNumber. rowNumber must be a valid index into dgvBrushTable.Rows,
            // otherwise the indexer throws. When no layout matches, the table has no columns and
            // no row.
            DataSet dataSet = new DataSet();
            DataColumn fluid = new DataColumn("Fluid");
            DataColumn atom = new DataColumn("Atom");
            DataColumn shape1 = new DataColumn("Shape1");
            DataColumn shape2 = new DataColumn("Shape2");
            DataColumn hv = new DataColumn("HV");
            DataColumn description = new DataColumn("Description");
            dataSet.Tables.Add("defaultTable");
            int type = 0;
            if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("Shape2") && dgvBrushTable.Columns.Contains("HV") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 6;
            }
            else if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("HV") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 5;
            }
            else if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 4;
            }
            // Only one row is created, so the column check below always finds an empty table and
            // adds the columns. The cases are listed in the order 4, 5, 6 here, but each is
            // selected the same way as in the grid-wide builder.
            DataRow dataRow = dataSet.Tables["defaultTable"].NewRow();
            switch (type)
            {
                case 4:
                    if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                    {
                        dataSet.Tables["defaultTable"].Columns.Add(fluid);
                        dataSet.Tables["defaultTable"].Columns.Add(atom);
                        dataSet.Tables["defaultTable"].Columns.Add(shape1);
                        dataSet.Tables["defaultTable"].Columns.Add(description);
                    }
                    dataRow[fluid] = dgvBrushTable.Rows[rowNumber].Cells["Fluid"].Value;
                    dataRow[atom] = dgvBrushTable.Rows[rowNumber].Cells["Atom"].Value;
                    dataRow[shape1] = dgvBrushTable.Rows[rowNumber].Cells["Shape1"].Value;
                    dataRow[description] = dgvBrushTable.Rows[rowNumber].Cells["Description"].Value;
                    dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                    break;
                case 5:
                    if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(hv.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                    {
                        dataSet.Tables["defaultTable"].Columns.Add(fluid);
                        dataSet.Tables["defaultTable"].Columns.Add(atom);
                        dataSet.Tables["defaultTable"].Columns.Add(shape1);
                        dataSet.Tables["defaultTable"].Columns.Add(hv);
                        dataSet.Tables["defaultTable"].Columns.Add(description);
                    }
                    dataRow[fluid] = dgvBrushTable.Rows[rowNumber].Cells["Fluid"].Value;
                    dataRow[atom] = dgvBrushTable.Rows[rowNumber].Cells["Atom"].Value;
                    dataRow[shape1] = dgvBrushTable.Rows[rowNumber].Cells["Shape1"].Value;
                    dataRow[hv] = dgvBrushTable.Rows[rowNumber].Cells["HV"].Value;
                    dataRow[description] = dgvBrushTable.Rows[rowNumber].Cells["Description"].Value;
                    dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                    break;
                case 6:
                    if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                         !dataSet.Tables["defaultTable"].Columns.Contains(shape2.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(hv.ToString()) &&
                        !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                    {
                        dataSet.Tables["defaultTable"].Columns.Add(fluid);
                        dataSet.Tables["defaultTable"].Columns.Add(atom);
                        dataSet.Tables["defaultTable"].Columns.Add(shape1);
                        dataSet.Tables["defaultTable"].Columns.Add(shape2);
                        dataSet.Tables["defaultTable"].Columns.Add(hv);
                        dataSet.Tables["defaultTable"].Columns.Add(description);
                    }
                    dataRow[fluid] = dgvBrushTable.Rows[rowNumber].Cells["Fluid"].Value;
                    dataRow[atom] = dgvBrushTable.Rows[rowNumber].Cells["Atom"].Value;
                    dataRow[shape1] = dgvBrushTable.Rows[rowNumber].Cells["Shape1"].Value;
                    dataRow[shape2] = dgvBrushTable.Rows[rowNumber].Cells["Shape2"].Value;
                    dataRow[hv] = dgvBrushTable.Rows[rowNumber].Cells["HV"].Value;
                    dataRow[description] = dgvBrushTable.Rows[rowNumber].Cells["Description"].Value;
                    dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                    break;
                default:
                    break;
            }

            return dataSet;
        }

        /// <summary>
        /// Create DataSet from edited ListAckParameters after Calculate
        /// </summary>
        /// <param name="processParameters"></param>
        /// <returns>DataSet class object</returns>
        private DataSet CreateDataSetAfterCalculate(List<string[]> processParameters)
        {
            // Builds the table from processParameters instead of the grid, one DataRow per array,
            // while the layout is still chosen from the grid's column names. Array positions map
            // to columns in order, so each array needs at least as many elements as the layout has
            // columns. For type 5, the array {"10","20","30","40","Top"} gives Fluid "10", Atom
            // "20", Shape1 "30", HV "40" and Description "Top". An empty list returns a table with
            // no columns.
            DataSet dataSet = new DataSet();
            DataColumn fluid = new DataColumn("Fluid");
            DataColumn atom = new DataColumn("Atom");
            DataColumn shape1 = new DataColumn("Shape1");
            DataColumn shape2 = new DataColumn("Shape2");
            DataColumn hv = new DataColumn("HV");
            DataColumn description = new DataColumn("Description");
            dataSet.Tables.Add("defaultTable");
            int type = 0;
            if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("Shape2") && dgvBrushTable.Columns.Contains("HV") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 6;
            }
            else if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("HV") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 5;
            }
            else if (dgvBrushTable.Columns.Contains("Fluid") && dgvBrushTable.Columns.Contains("Atom") && dgvBrushTable.Columns.Contains("Shape1") && dgvBrushTable.Columns.Contains("Description"))
            {
                type = 4;
            }
            // Runs over every entry in the list, including the last, so the grid's row count plays
            // no part here.
            for (int i = 0; i < processParameters.Count; i++)
            {
                DataRow dataRow = dataSet.Tables["defaultTable"].NewRow();
                switch (type)
                {
                    case 4:
                        if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                        {
                            dataSet.Tables["defaultTable"].Columns.Add(fluid);
                            dataSet.Tables["defaultTable"].Columns.Add(atom);
                            dataSet.Tables["defaultTable"].Columns.Add(shape1);
                            dataSet.Tables["defaultTable"].Columns.Add(description);
                        }
                        // In the 4-column layout the description sits at index 3. In layouts 5 and
                        // 6 it moves to index 4 and 5 as HV and then Shape2 take earlier
                        // positions.
                        dataRow[fluid] = processParameters[i][0];
                        dataRow[atom] = processParameters[i][1];
                        dataRow[shape1] = processParameters[i][2];
                        dataRow[description] = processParameters[i][3];
                        dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                        break;
                    case 5:
                        if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(hv.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                        {
                            dataSet.Tables["defaultTable"].Columns.Add(fluid);
                            dataSet.Tables["defaultTable"].Columns.Add(atom);
                            dataSet.Tables["defaultTable"].Columns.Add(shape1);
                            dataSet.Tables["defaultTable"].Columns.Add(hv);
                            dataSet.Tables["defaultTable"].Columns.Add(description);
                        }
                        dataRow[fluid] = processParameters[i][0];
                        dataRow[atom] = processParameters[i][1];
                        dataRow[shape1] = processParameters[i][2];
                        dataRow[hv] = processParameters[i][3];
                        dataRow[description] = processParameters[i][4];
                        dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                        break;
                    case 6:
                        if (!dataSet.Tables["defaultTable"].Columns.Contains(fluid.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(atom.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(shape1.ToString()) &&
                             !dataSet.Tables["defaultTable"].Columns.Contains(shape2.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(hv.ToString()) &&
                            !dataSet.Tables["defaultTable"].Columns.Contains(description.ToString()))
                        {
                            dataSet.Tables["defaultTable"].Columns.Add(fluid);
                            dataSet.Tables["defaultTable"].Columns.Add(atom);
                            dataSet.Tables["defaultTable"].Columns.Add(shape1);
                            dataSet.Tables["defaultTable"].Columns.Add(shape2);
                            dataSet.Tables["defaultTable"].Columns.Add(hv);
                            dataSet.Tables["defaultTable"].Columns.Add(description);
                        }
                        // For type 6 the array order is Fluid, Atom, Shape1, Shape2, HV,
                        // Description, which matches the order the columns were added.
                        dataRow[fluid] = processParameters[i][0];
                        dataRow[atom] = processParameters[i][1];
                        dataRow[shape1] = processParameters[i][2];
                        dataRow[shape2] = processParameters[i][3];
                        dataRow[hv] = processParameters[i][4];
                        dataRow[description] = processParameters[i][5];
                        dataSet.Tables["defaultTable"].Rows.Add(dataRow);
                        break;
                    default:
                        break;
                }

            }
            return dataSet;
        }

        /// <summary>
        /// Show ProgressBar
        /// </summary>
        private void ShowCircularProgressBar()
        {  
            // Centres the progress form over the control and then shifts it by fixed offsets. For
            // example, Location (0,0), a control of 800 by 600 and a bar of 200 by 100 give X = 0
            // - 100 + 400 + 250 = 550 and Y = 0 - 50 + 300 + 160 = 410. Location is the control's
            // position within its parent.
            VAProgressBar vAProgressBar = new VAProgressBar();
            Point location = Location;
            vAProgressBar.StartPosition = FormStartPosition.Manual;
            Point labelsize = new Point(this.Size.Width, this.Size.Height);
            var centerpoint = new Point(location.X - vAProgressBar.Size.Width / 2 + labelsize.X / 2 + 250, location.Y - vAProgressBar.Size.Height / 2 + labelsize.Y / 2 + 160);
            vAProgressBar.Location = centerpoint;
            // ShowDialog does not return until the progress form is closed, so this method blocks
            // until then.
            vAProgressBar.ShowDialog();            
        }

        /// <summary>
        /// Event Handler on Closing the BrushTable Form
        /// </summary>
        private void BrushTable_FormClosing()
        { 
            // Acts only on documents that IsDocumentFocused reports as focused; the loop has no
            // break, so every focused document found is handled. A save prompt appears only when
            // the document is marked dirty and btnSave is enabled; otherwise the document is
            // closed at once.
            try
            {
                foreach (IPaintDocument doc in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(doc.Id) == true)
                    {
                        if (doc.DisplayAsDirty == true && this.btnSave.Enabled == true)
                        {
                            DialogResult dialogResult = MessageBox.Show("Do you want to save the brush table?", "Close", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                            // Yes closes the document only if SaveBrushTable reports success, No
                            // discards the changes and closes, and Cancel leaves the document
                            // open.
                            if (dialogResult == DialogResult.Yes)
                            {
                                bool isSavedSuccess = SaveBrushTable();
                                if (isSavedSuccess == true)
                                {
                                    // The dirty flag is cleared before Close so the document
                                    // closes as having no unsaved changes.
                                    doc.DisplayAsDirty = false;
                                    doc.Close();
                                }
                            }
                            else if (dialogResult == DialogResult.No)
                            {
                                doc.DisplayAsDirty = false;
                                doc.Close();
                            }
                        }
                        else
                        {
                            doc.Close();
                        }
                    } 
                }
            }
            catch (Exception err)
            {
                // Any exception from the prompt, the save or the close is logged and not rethrown.
                PaintAddin.ErrorLog(err);
            }
        }

        /// <summary>
        /// The SelectedIndexChanged handler is detached while LoadBrushSpecification refills the
        /// combo box, so the refill does not fire it. It is attached again afterward so later
        /// choices by the user still reach it.
        /// </summary>
        private void cbBrushSpecification_Click(object sender, EventArgs e)
        {
            cbBrushSpecification.SelectedIndexChanged -= new System.EventHandler(this.cbBrushSpecification_SelectedIndexChanged);
            LoadBrushSpecification();
            cbBrushSpecification.SelectedIndexChanged += new System.EventHandler(this.cbBrushSpecification_SelectedIndexChanged);
        }

        /// <summary>
        /// Event Handler to LockAtomizationColumn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbLock_CheckedChanged(object sender, EventArgs e)
        {
            DataGridViewCellStyle rightalign = new DataGridViewCellStyle();
            rightalign.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rightalign.Format = "N0";
            rightalign.NullValue = null;

            DataGridViewCellStyle centeralign = new DataGridViewCellStyle();
            centeralign.Alignment = DataGridViewContentAlignment.MiddleCenter;
            centeralign.Format = "N0";
            centeralign.NullValue = null;
            // The sender's Text, "Atom" or "HV", decides which column is locked, so one handler
            // serves a check box for each of those columns. Checking grays that column in every
            // row.
            var cb = (CheckBox)sender;
            if (cb.Checked == true)
            {
                if (cb.Text == "Atom")
                {
                    foreach (DataGridViewRow row in this.TableControl.Rows)
                    {
                        // SelectionBackColor is changed too, so a locked cell still looks locked
                        // while selected.
                        row.Cells["Atom"].Style.BackColor = Color.LightGray;
                        row.Cells["Atom"].Style.SelectionBackColor = Color.SlateGray;
                    }
                }
                if (cb.Text == "HV")
                {
                    foreach (DataGridViewRow row in this.TableControl.Rows)
                    {
                        row.Cells["HV"].Style.BackColor = Color.LightGray;
                        row.Cells["HV"].Style.SelectionBackColor = Color.SlateGray;
                    }
                }
            }
            else
            {
                // Unlocking restores white only on rows whose Protection cell is null or reads
                // "false" in any letter case. A row with Protection true gives "true" after
                // ToLower and keeps its gray look, so protected rows stay marked.
                if (cb.Text == "Atom")
                {
                    foreach (DataGridViewRow row in this.TableControl.Rows)
                    {
                        if (row.Cells["Protection"].Value == null || row.Cells["Protection"].Value.ToString().ToLower() == "false")
                        {
                            row.Cells["Atom"].Style.BackColor = Color.White;
                            row.Cells["Atom"].Style.SelectionBackColor = Color.DarkBlue;
                        }

                    }

                }
                if (cb.Text == "HV")
                {
                    foreach (DataGridViewRow row in this.TableControl.Rows)
                    {
                        if (row.Cells["Protection"].Value == null || row.Cells["Protection"].Value.ToString().ToLower() == "false")
                        {
                            row.Cells["HV"].Style.BackColor = Color.White;
                            row.Cells["HV"].Style.SelectionBackColor = Color.DarkBlue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event Handler to Delete BT
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens without a selection. The entry equal to unsavedBT is never
                // deleted here, and the user must answer Yes before anything is removed.
                if (this.lbBrushTable.SelectedIndex != -1 && this.lbBrushTable.SelectedItem != null)
                {
                    string btnumberString = this.lbBrushTable.SelectedItem.ToString();
                    if (btnumberString != unsavedBT.ToString())
                    {
                        DialogResult dr = MessageBox.Show("Are you sure you want to delete the Table" + btnumberString, "Delete Brush Table", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                        if (dr == DialogResult.Yes)
                        {
                            // DeleteBT reads lbBrushTable.SelectedIndex itself, so it has to run
                            // while the entry is still selected. The spray pattern folder is
                            // removed afterward, and the previous-parameters button is then reset
                            // and disabled.
                            DeleteBT(btnumberString);
                            DeleteSprayPatternFiles(btnumberString);
                            btnPrevious.Text = "Last Saved Process Parameters";
                            btnPrevious.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                PaintAddin.ErrorLog(err);
            }
        }

        /// <summary>
        /// Delete SPrayPatternFiles
        /// </summary>
        /// <param name="fileNumberToBeDelete"></param>
        private void DeleteSprayPatternFiles(string fileNumberToBeDelete)
        {
            try
            {
                // For number "3" the folder is BaseDirectory + "\IPS\Spray Pattern\Brush3". It is
                // deleted with all its contents, and a missing folder is skipped. Errors such as a
                // file in use are logged and not rethrown.
                string sDir2 = PaintAddin.RsControllerInformation.BaseDirectory + "\\IPS\\Spray Pattern\\Brush" + fileNumberToBeDelete;
                if (Directory.Exists(sDir2))
                {
                    Directory.Delete(sDir2, true);
                }
            }
            catch (Exception err)
            {
                PaintAddin.ErrorLog(err);
            }
        }

        /// <summary>
        /// Delete BT Image from where its created
        /// </summary>
        /// <param name="fileNumberToBeDelete"></param>
        private void DeleteBT(string fileNumberToBeDelete)
        {
            try
            {
                // fileName is "Table" plus the number and is compared with the BTFileName entries
                // below.
                string fileName = "Table" + fileNumberToBeDelete;
                Delete(defaultBrowseFolder, fileNumberToBeDelete);

                // The next selection is worked out before RemoveAt, while the count still includes
                // the deleted entry. With 5 entries and index 4 selected, the new index is 3. With
                // index 2 selected it stays 2, which after removal is the entry that followed.
                // Deleting the only entry gives -1, and the grid is then reset through
                // ResetBrushTableonCalculate(true).
                int selectedIndex = this.lbBrushTable.SelectedIndex;
                int selectedIndex1 = 0;
                if (selectedIndex == lbBrushTable.Items.Count - 1)
                {
                    selectedIndex1 = selectedIndex - 1;
                }
                else
                {
                    selectedIndex1 = selectedIndex;
                }

                // Save is disabled. Only the first focused document has its dirty flag cleared and
                // its spray pattern view reset to the prompt text.
                this.btnSave.Enabled = false;

                foreach (IPaintDocument documents in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(documents.Id) == true)
                    {
                        documents.DisplayAsDirty = false;
                        sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
                        break;
                    }
                }
                // RemoveAt uses the current SelectedIndex, which at this point is still the
                // deleted entry's index; a new index of -1 leaves nothing selected.
                this.lbBrushTable.Items.RemoveAt(this.lbBrushTable.SelectedIndex);
                this.lbBrushTable.SelectedIndex = selectedIndex1;
                if (selectedIndex1 == -1)
                {
                    ResetBrushTableonCalculate(true);
                }
                // Only Premium licenses whose file exists in the active controller update the
                // stored collection. The loop breaks right after a removal on both the success and
                // the failure path, so enumeration never goes on after the collection changes.
                if (LicenseState == VAlicense.Premium && IsFileExistInActiveController(fileName))
                {
                    foreach (var item in ControllerInformation.SystemBrushTable.BrushTableBTFileCollection)
                    {
                        if (item.BTFileName == fileName)
                        {
                            PaintAddin.RsControllerInformation.SystemBrushTable.BrushTableBTFileCollection.Remove(item);

                            try
                            {
                                // The serialized BTStationObj is stored as the
                                // "BrushTablePersistance" station attribute inside one undo step.
                                // UndoStepEnd is also called in the catch, so the step is closed
                                // even when serializing or adding the attribute throws.
                                PaintAddin.UndoStepStart("Brush Table", false);
                                string BrushTableobject = Persist.SerializeObject(PaintAddin.BTStationObj);
                                stn.Attributes.Add("BrushTablePersistance", BrushTableobject);
                                PaintAddin.UndoStepEnd();
                                break;
                            }
                            catch (Exception)
                            { PaintAddin.UndoStepEnd(); break; }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                PaintAddin.ErrorLog(err);
            }
        }

        /// <summary>
        /// RowAdded Event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvBrushTable_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // For Premium licenses, a newly added row is colored white when the brush
            // specification reads "none" in any letter case, and TCP speed is loaded with "None".
            // cbBrushSpecification must have a selected item, or the ToString call throws.
            if (LicenseState == VAlicense.Premium)
            {
                if (cbBrushSpecification.SelectedItem.ToString().ToLower() == "none" && e.RowIndex != -1)
                {
                    ChangeGridColorToWhite(dgvBrushTable.Rows[e.RowIndex]);
                }
                LoadTCPSpeed((DataGridView)sender, "None");
            }
            // Renumbering runs after every add so the headers stay 1 to n, and zero filling then
            // covers the new cells.
            AddBrushNumbers();
            FillDataGridWithZeros();
        }

        /// <summary>
        /// Writes each row's 1-based position into its header, so row 0 shows "1" and row 4 shows
        /// "5". Every row is numbered, including the last one that FillDataGridWithZeros leaves
        /// out.
        /// </summary>
        private void AddBrushNumbers()
        {
            try
            {
                for (int i = 0; i < this.TableControl.RowCount; i++)
                {
                    this.TableControl.Rows[i].HeaderCell.Value = (i + 1).ToString();
                }
            }
            catch (Exception err)
            {
                PaintAddin.ErrorLog(err);
            }
        }

        /// <summary>
        /// Replace Null/Empty to "0"
        /// </summary>
        private void FillDataGridWithZeros()
        {
            try
            {
                // The last grid row is skipped, as in the grid-wide DataSet builder. Only Fluid,
                // Atom, Shape1, Shape2 and HV, matched by name in any letter case, are filled;
                // Description and any other columns are left as they are.
                for (int i = 0; i < TableControl.Rows.Count - 1; i++)
                {
                    DataGridViewRow dataGridViewRow = TableControl.Rows[i];
                    foreach (DataGridViewCell cell in dataGridViewRow.Cells)
                    {
                        if (cell.OwningColumn.Name.ToLower() == "fluid" || cell.OwningColumn.Name.ToLower() == "atom" ||
                            cell.OwningColumn.Name.ToLower() == "shape1" || cell.OwningColumn.Name.ToLower() == "shape2" ||
                            cell.OwningColumn.Name.ToLower() == "hv")
                        {
                            // A null or empty-string cell becomes the integer 0, while a value
                            // such as " " or "0.5" is kept.
                            if (cell.Value == null || cell.Value.Equals(""))
                            {
                                cell.Value = 0; 
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                PaintAddin.ErrorLog(err);
            }
        }

        /// <summary>
        /// Renumbers the headers after a removal so they stay consecutive: deleting row 2 of 4
        /// turns the former rows 3 and 4 into 2 and 3.
        /// </summary>
        private void dgvBrushTable_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            AddBrushNumbers();
        }

        /// <summary>
        /// Every data error the grid raises is cancelled here, with no message and no log entry.
        /// </summary>
        private void dgvBrushTable_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Marks the focused document dirty as soon as a cell edit begins, before any value
        /// changes. For Premium licenses, editing column 0 marks nothing, and negative column
        /// indexes are ignored. Only the first focused document is updated, and its spray pattern
        /// view is reset to the prompt text.
        /// </summary>
        private void dgvBrushTable_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                if (LicenseState == VAlicense.Premium && e.ColumnIndex == 0)
                    return;
                if (e.ColumnIndex >= 0)
                {
                    foreach (IPaintDocument documents in PaintAddin.service.Documents)
                    {
                        if (PaintAddin.service.IsDocumentFocused(documents.Id) == true)
                        {
                            documents.DisplayAsDirty = true;
                            btnSave.Enabled = true;
                            sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
                            break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                PaintAddin.ErrorLog(err);
            }
        }

        /// <summary>
        /// Protection CheckBox Changed Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chBoxProtect_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvBrushTable.Rows)
            {
                // Checking makes every row read-only and gray while leaving its Protection cell
                // editable, so protection can still be changed row by row. isProtectEnabled is set
                // to false on every pass.
                if (this.chBoxProtect.Checked == true)
                {
                    isProtectEnabled = false;
                    row.ReadOnly = true;
                    ChangeGridColorToGray(row);
                    row.Cells["Protection"].ReadOnly = false;
                }
                else
                {
                    // Unchecking unlocks a row only while isProtectEnabled is not true. It makes
                    // the row editable and white, sets Protection to false and selects that cell.
                    // With an empty grid neither branch runs.
                    if (isProtectEnabled != true)
                    {
                        row.ReadOnly = false;
                        ChangeGridColorToWhite(row);

                        row.Cells["Protection"].Value = false;
                        row.Cells["Protection"].Selected = true;
                    }
                }
            }
            // Afterward the first row is selected when one exists. In both the checked and the
            // unchecked case, the focused document is marked dirty, Save is enabled and the spray
            // pattern view is reset.
            if (dgvBrushTable.Rows.Count > 0)
            {
                dgvBrushTable.Rows[0].Selected = true;
            }
            foreach (IPaintDocument documents in PaintAddin.service.Documents)
            {
                if (PaintAddin.service.IsDocumentFocused(documents.Id) == true)
                {
                    documents.DisplayAsDirty = true;
                    btnSave.Enabled = true;
                    sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
                    break;
                }
            }
        }

        /// <summary>
        /// Applies ChangeGridColorOnSave to every grid row, including the last.
        /// </summary>
        private void UnColorRows()
        {
            foreach (DataGridViewRow row in dgvBrushTable.Rows)
            {
                ChangeGridColorOnSave(row);
            }
        }

    }
}
