/*
 * Shows and edits a grid of brush spray settings, where the Protection cell decides whether a row
 * is locked (grey) or editable (white), and a brush specification other than "None" always locks
 * the speed, pitch and distance cells. The three colouring methods restyle one row at a time.
 * ChangeGridColorToWhite and ChangeGridColorToGray also set Protection, while
 * ChangeGridColorOnSave only reads it. AssignParameters copies values from a DataSet into the grid
 * by position and skips rows whose Protection is true, so colouring and locking decide which rows
 * a reload may overwrite. The previous button swaps between two DataSets and uses its own caption
 * as the state, while refresh and the paint list reload data from elsewhere in the class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    public partial class BrushTable : UserControl
    {
        /// <summary>
        /// Restyles a row from its current Protection value without changing that value. It whitens
        /// every spray and priority cell, then greys and locks speed, pitch and distance when a
        /// brush specification is chosen, and then greys everything when Protection is true. Later
        /// steps override earlier ones, so the order of the three blocks matters. This method only
        /// ever sets ReadOnly to true; nothing here makes a cell editable again.
        /// </summary>
        private void ChangeGridColorOnSave(DataGridViewRow row)
        {
            // Atom, HV, Fluid, Shape1, Shape2 and Shape are checked with Contains because they may
            // be absent from a given grid, whereas TCPSpeed, Pitch, SparyDist and the three
            // priority columns are indexed directly and so must exist.
            if (row.DataGridView.Columns.Contains("Atom"))
            {
                row.Cells["Atom"].Style.BackColor = Color.White;
                row.Cells["Atom"].Style.SelectionBackColor = Color.DarkBlue;
            }
            if (row.DataGridView.Columns.Contains("HV"))
            {
                row.Cells["HV"].Style.BackColor = Color.White;
                row.Cells["HV"].Style.SelectionBackColor = Color.DarkBlue;
            }

            if (row.DataGridView.Columns.Contains("Fluid"))
            {
                row.Cells["Fluid"].Style.BackColor = Color.White;
                row.Cells["Fluid"].Style.SelectionBackColor = Color.DarkBlue;
            }

            if (row.DataGridView.Columns.Contains("Shape1"))
            {
                row.Cells["Shape1"].Style.BackColor = Color.White;
                row.Cells["Shape1"].Style.SelectionBackColor = Color.DarkBlue;
            }
            if (row.DataGridView.Columns.Contains("Shape2"))
            {
                row.Cells["Shape2"].Style.BackColor = Color.White;
                row.Cells["Shape2"].Style.SelectionBackColor = Color.DarkBlue;
            }

            if (row.DataGridView.Columns.Contains("Shape"))
            {
                row.Cells["Shape"].Style.BackColor = Color.White;
                row.Cells["Shape"].Style.SelectionBackColor = Color.DarkBlue;
            }


            row.Cells["TCPSpeed"].Style.BackColor = Color.White;
            row.Cells["TCPSpeed"].Style.SelectionBackColor = Color.DarkBlue;

            row.Cells["Pitch"].Style.BackColor = Color.White;
            row.Cells["Pitch"].Style.SelectionBackColor = Color.DarkBlue;

            row.Cells["SparyDist"].Style.BackColor = Color.White;
            row.Cells["SparyDist"].Style.SelectionBackColor = Color.DarkBlue;

			row.Cells["TCPPriority"].Style.BackColor = Color.White;
			row.Cells["TCPPriority"].Style.SelectionBackColor = Color.DarkBlue;

			row.Cells["PitchPriority"].Style.BackColor = Color.White;
			row.Cells["PitchPriority"].Style.SelectionBackColor = Color.DarkBlue;

			row.Cells["ThicknessPriority"].Style.BackColor = Color.White;
			row.Cells["ThicknessPriority"].Style.SelectionBackColor = Color.DarkBlue;

            // Any specification name other than the exact text "None" locks these three cells. The
            // selection colour matches the back colour, so a selected locked cell shows no
            // highlight.
            if (!cbBrushSpecification.Text.Equals("None"))
            {
                row.Cells["TCPSpeed"].Style.BackColor = Color.LightGray;
                row.Cells["TCPSpeed"].Style.SelectionBackColor = Color.LightGray;
                row.Cells["TCPSpeed"].ReadOnly = true;
                row.Cells["Pitch"].Style.BackColor = Color.LightGray;
                row.Cells["Pitch"].Style.SelectionBackColor = Color.LightGray;
                row.Cells["Pitch"].ReadOnly = true;
                row.Cells["SparyDist"].Style.BackColor = Color.LightGray;
                row.Cells["SparyDist"].Style.SelectionBackColor = Color.LightGray;
                row.Cells["SparyDist"].ReadOnly = true;
            }

            // The value is compared as lower-case text, so both a bool true and the string "True"
            // match. For example, true becomes "True" and then "true", which equals
            // bool.TrueString lowered. A null value skips the block.
            if (row.DataGridView.Columns.Contains("Protection")
                && row.Cells["Protection"].Value != null
                && row.Cells["Protection"].Value.ToString().ToLower() == bool.TrueString.ToLower()
                )
            {
                row.Cells["TCPSpeed"].Style.BackColor = Color.LightGray;
                row.Cells["TCPSpeed"].Style.SelectionBackColor = Color.LightGray;
                row.Cells["TCPSpeed"].ReadOnly = true;
                row.Cells["Pitch"].Style.BackColor = Color.LightGray;
                row.Cells["Pitch"].Style.SelectionBackColor = Color.LightGray;
                row.Cells["Pitch"].ReadOnly = true;
                row.Cells["SparyDist"].Style.BackColor = Color.LightGray;
                row.Cells["SparyDist"].Style.SelectionBackColor = Color.LightGray;
                row.Cells["SparyDist"].ReadOnly = true;
                // Priority, spray and Protection cells are only greyed here. ReadOnly is set just
                // on TCPSpeed, Pitch and SparyDist.
                row.Cells["TCPPriority"].Style.BackColor = Color.LightGray;
                row.Cells["TCPPriority"].Style.SelectionBackColor = Color.LightGray;
                row.Cells["PitchPriority"].Style.BackColor = Color.LightGray;
                row.Cells["PitchPriority"].Style.SelectionBackColor = Color.LightGray;
                row.Cells["ThicknessPriority"].Style.BackColor = Color.LightGray;
                row.Cells["ThicknessPriority"].Style.SelectionBackColor = Color.LightGray;

                if (row.DataGridView.Columns.Contains("Atom"))
                {
                    row.Cells["Atom"].Style.BackColor = Color.LightGray;
                    row.Cells["Atom"].Style.SelectionBackColor = Color.LightGray;
                }
                if (row.DataGridView.Columns.Contains("HV"))
                {
                    row.Cells["HV"].Style.BackColor = Color.LightGray;
                    row.Cells["HV"].Style.SelectionBackColor = Color.LightGray;
                }

                if (row.DataGridView.Columns.Contains("Fluid"))
                {
                    row.Cells["Fluid"].Style.BackColor = Color.LightGray;
                    row.Cells["Fluid"].Style.SelectionBackColor = Color.LightGray;
                }

                if (row.DataGridView.Columns.Contains("Shape1"))
                {
                    row.Cells["Shape1"].Style.BackColor = Color.LightGray;
                    row.Cells["Shape1"].Style.SelectionBackColor = Color.LightGray;
                }
                if (row.DataGridView.Columns.Contains("Shape2"))
                {
                    row.Cells["Shape2"].Style.BackColor = Color.LightGray;
                    row.Cells["Shape2"].Style.SelectionBackColor = Color.LightGray;
                }

                if (row.DataGridView.Columns.Contains("Shape"))
                {
                    row.Cells["Shape"].Style.BackColor = Color.LightGray;
                    row.Cells["Shape"].Style.SelectionBackColor = Color.LightGray;
                }

                if (row.DataGridView.Columns.Contains("Protection"))
                {
                    row.Cells["Protection"].Style.BackColor = Color.LightGray;
                    row.Cells["Protection"].Style.SelectionBackColor = Color.LightGray;
                }
            }
        }
        /// <summary>
        /// Unlocks a row visually and clears its Protection flag, so a later AssignParameters will
        /// overwrite it. Unlike ChangeGridColorOnSave, it also colours TargetThickness, and the
        /// row's default style covers any column not listed here.
        /// </summary>
        private void ChangeGridColorToWhite(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = Color.White;
            row.DefaultCellStyle.SelectionBackColor = Color.DarkBlue;
            if (row.DataGridView.Columns.Contains("Protection"))
            {
                row.Cells["Protection"].Style.BackColor = Color.White;
                // The Protection cell keeps a white selection colour rather than dark blue, so its
                // checkbox does not turn dark when the row is selected.
                row.Cells["Protection"].Style.SelectionBackColor = Color.White;
                // Setting false here, together with ChangeGridColorToGray setting true, is what
                // AssignParameters and ChangeGridColorOnSave later read to decide whether the row
                // is locked.
                row.Cells["Protection"].Value = false;
            }
            if (row.DataGridView.Columns.Contains("TargetThickness"))
            {
                row.Cells["TargetThickness"].Style.BackColor = Color.White;
                row.Cells["TargetThickness"].Style.SelectionBackColor = Color.DarkBlue;
            }
            if (row.DataGridView.Columns.Contains("Atom"))
            {
                row.Cells["Atom"].Style.BackColor = Color.White;
                row.Cells["Atom"].Style.SelectionBackColor = Color.DarkBlue;
            }
            if (row.DataGridView.Columns.Contains("HV"))
            {
                row.Cells["HV"].Style.BackColor = Color.White;
                row.Cells["HV"].Style.SelectionBackColor = Color.DarkBlue;
            }

            if (row.DataGridView.Columns.Contains("Fluid"))
            {
                row.Cells["Fluid"].Style.BackColor = Color.White;
                row.Cells["Fluid"].Style.SelectionBackColor = Color.DarkBlue;
            }

            if (row.DataGridView.Columns.Contains("Shape1"))
            {
                row.Cells["Shape1"].Style.BackColor = Color.White;
                row.Cells["Shape1"].Style.SelectionBackColor = Color.DarkBlue;
            }
            if (row.DataGridView.Columns.Contains("Shape2"))
            {
                row.Cells["Shape2"].Style.BackColor = Color.White;
                row.Cells["Shape2"].Style.SelectionBackColor = Color.DarkBlue;
            }

            if (row.DataGridView.Columns.Contains("Shape"))
            {
                row.Cells["Shape"].Style.BackColor = Color.White;
                row.Cells["Shape"].Style.SelectionBackColor = Color.DarkBlue;
            }


            row.Cells["TCPSpeed"].Style.BackColor = Color.White;
            row.Cells["TCPSpeed"].Style.SelectionBackColor = Color.DarkBlue;

			row.Cells["TCPPriority"].Style.BackColor = Color.White;
			row.Cells["TCPPriority"].Style.SelectionBackColor = Color.DarkBlue;

			row.Cells["PitchPriority"].Style.BackColor = Color.White;
			row.Cells["PitchPriority"].Style.SelectionBackColor = Color.DarkBlue;

			row.Cells["ThicknessPriority"].Style.BackColor = Color.White;
			row.Cells["ThicknessPriority"].Style.SelectionBackColor = Color.DarkBlue;

			row.Cells["Pitch"].Style.BackColor = Color.White;
            row.Cells["Pitch"].Style.SelectionBackColor = Color.DarkBlue;

            row.Cells["SparyDist"].Style.BackColor = Color.White;
            row.Cells["SparyDist"].Style.SelectionBackColor = Color.DarkBlue;

            row.Cells["TCPSpeed"].ReadOnly = false;
            row.Cells["Pitch"].ReadOnly = false;
            row.Cells["SparyDist"].ReadOnly = false;

            // This applies the same rule as ChangeGridColorOnSave, but with a SlateGray selection
            // colour, so a selected locked cell still stands out from unselected ones.
            if (!cbBrushSpecification.Text.Equals("None"))
            {
                row.Cells["TCPSpeed"].Style.BackColor = Color.LightGray;
                row.Cells["TCPSpeed"].Style.SelectionBackColor = Color.SlateGray;
                row.Cells["TCPSpeed"].ReadOnly = true;
                row.Cells["Pitch"].Style.BackColor = Color.LightGray;
                row.Cells["Pitch"].Style.SelectionBackColor = Color.SlateGray;
                row.Cells["Pitch"].ReadOnly = true;
                row.Cells["SparyDist"].Style.BackColor = Color.LightGray;
                row.Cells["SparyDist"].Style.SelectionBackColor = Color.SlateGray;
                row.Cells["SparyDist"].ReadOnly = true;
            }
        }
        /// <summary>
        /// Locks a row: it marks Protection true, then paints the row default and every known cell
        /// LightGray with a SlateGray selection. It is static because it reads no control state, so
        /// unlike the other two colouring methods it ignores the brush specification. A row marked
        /// this way is skipped by AssignParameters.
        /// </summary>
        private static void ChangeGridColorToGray(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = Color.LightGray;
            row.DefaultCellStyle.SelectionBackColor = Color.LightGray;
            row.Cells["Protection"].Value = true;
            if (row.DataGridView.Columns.Contains("Protection"))
            {
                row.Cells["Protection"].Style.BackColor = Color.LightGray;
                row.Cells["Protection"].Style.SelectionBackColor = Color.SlateGray;
            }
            if (row.DataGridView.Columns.Contains("TargetThickness"))
            {
                row.Cells["TargetThickness"].Style.BackColor = Color.LightGray;
                row.Cells["TargetThickness"].Style.SelectionBackColor = Color.SlateGray;
            }
            if (row.DataGridView.Columns.Contains("Atom"))
            {
                row.Cells["Atom"].Style.BackColor = Color.LightGray;
                row.Cells["Atom"].Style.SelectionBackColor = Color.SlateGray;
            }
            if (row.DataGridView.Columns.Contains("HV"))
            {
                row.Cells["HV"].Style.SelectionBackColor = Color.SlateGray;
                row.Cells["HV"].Style.BackColor = Color.LightGray;
            }

            if (row.DataGridView.Columns.Contains("Fluid"))
            {
                row.Cells["Fluid"].Style.BackColor = Color.LightGray;
                row.Cells["Fluid"].Style.SelectionBackColor = Color.SlateGray;
            }

            if (row.DataGridView.Columns.Contains("Shape1"))
            {
                row.Cells["Shape1"].Style.BackColor = Color.LightGray;
                row.Cells["Shape1"].Style.SelectionBackColor = Color.SlateGray;
            }
            if (row.DataGridView.Columns.Contains("Shape2"))
            {
                row.Cells["Shape2"].Style.BackColor = Color.LightGray;
                row.Cells["Shape2"].Style.SelectionBackColor = Color.SlateGray;
            }

            if (row.DataGridView.Columns.Contains("Shape"))
            {
                row.Cells["Shape"].Style.BackColor = Color.LightGray;
                row.Cells["Shape"].Style.SelectionBackColor = Color.SlateGray;
            }


            row.Cells["TCPSpeed"].Style.BackColor = Color.LightGray;
            row.Cells["TCPSpeed"].Style.SelectionBackColor = Color.SlateGray;

            row.Cells["Pitch"].Style.BackColor = Color.LightGray;
            row.Cells["Pitch"].Style.SelectionBackColor = Color.SlateGray;

            row.Cells["SparyDist"].Style.BackColor = Color.LightGray;
            row.Cells["SparyDist"].Style.SelectionBackColor = Color.SlateGray;

			row.Cells["TCPPriority"].Style.BackColor = Color.LightGray;
			row.Cells["TCPPriority"].Style.SelectionBackColor = Color.SlateGray;

			row.Cells["PitchPriority"].Style.BackColor = Color.LightGray;
			row.Cells["PitchPriority"].Style.SelectionBackColor = Color.SlateGray;

			row.Cells["ThicknessPriority"].Style.BackColor = Color.LightGray;
			row.Cells["ThicknessPriority"].Style.SelectionBackColor = Color.SlateGray;

		}
        /// <summary>
        /// The button caption holds the state. The caption "Last Saved Process Parameters" loads
        /// setBTFile and the caption flips, and any other caption loads newCalculate and flips
        /// back. The comparison is exact, so changing either caption string elsewhere breaks the
        /// toggle.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (btnPrevious.Text == "Last Saved Process Parameters")
            {
                AssignParameters(setBTFile);
                btnPrevious.Text = "Generated Process Parameters";
            }
            else
            {
                AssignParameters(newCalculate);
                btnPrevious.Text = "Last Saved Process Parameters";
            }
        }

        /// <summary>
        /// Writes each data row into the grid row with the same index, choosing target cells by the
        /// row's column count. For example, four items f, a, s, h go to Fluid, Atom, Shape1 and HV.
        /// Rows with 1, 2 or 6+ columns match no case and leave the grid row unchanged.
        /// </summary>
        private void AssignParameters(DataSet set)
        {
            // rowCount indexes both the data row and the grid row, so the grid must have at least
            // as many rows as the data.
            int rowCount = 0;
            foreach (DataTable dt in set.Tables)
            {

                foreach (DataRow dr in dt.Rows)
                {
                    object[] itemArray = dr.ItemArray;

                    // A null or false Protection means the row is editable and gets overwritten. A
                    // true value keeps the user's locked values.
                    if (dgvBrushTable.Rows[rowCount].Cells["Protection"].Value == null
                        || (dgvBrushTable.Rows[rowCount].Cells["Protection"].Value != null && !(bool)dgvBrushTable.Rows[rowCount].Cells["Protection"].Value)
                        )
                    {
                        switch (itemArray.Length)
                        {
                            // The cell names used in these cases (Fluid, Atom, Shape1, Shape2, HV)
                            // are indexed without Contains checks, so any case that is reached
                            // needs those columns to exist.
                            case 3:
                                //only fluid,atomization,shape
                                dgvBrushTable.Rows[rowCount].Cells["Fluid"].Value = itemArray[0];
                                dgvBrushTable.Rows[rowCount].Cells["Atom"].Value = itemArray[1];
                                dgvBrushTable.Rows[rowCount].Cells["Shape1"].Value = itemArray[2];
                                break;
                            case 4:
                                //only fluid,atomization,shape,hv
                                dgvBrushTable.Rows[rowCount].Cells["Fluid"].Value = itemArray[0];
                                dgvBrushTable.Rows[rowCount].Cells["Atom"].Value = itemArray[1];
                                dgvBrushTable.Rows[rowCount].Cells["Shape1"].Value = itemArray[2];
                                dgvBrushTable.Rows[rowCount].Cells["HV"].Value = itemArray[3];
                                break;
                            case 5:
                                //only fluid,atomization,shape, electric shape, hv
                                dgvBrushTable.Rows[rowCount].Cells["Fluid"].Value = itemArray[0];
                                dgvBrushTable.Rows[rowCount].Cells["Atom"].Value = itemArray[1];
                                dgvBrushTable.Rows[rowCount].Cells["Shape1"].Value = itemArray[2];
                                dgvBrushTable.Rows[rowCount].Cells["Shape2"].Value = itemArray[3];
                                dgvBrushTable.Rows[rowCount].Cells["HV"].Value = itemArray[4];
                                break;
                        }
                    }
                    // The counter advances outside the Protection check, so a skipped locked row
                    // still consumes its data row and later rows stay aligned.
                    rowCount++;
                }
            }
        }
        private void DisplaySprayPattern()
        {

        }

        private void dgvBrushTable_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        /// <summary>
        /// Reads the whole file, splits every line on spaces and tabs with empty pieces dropped,
        /// and returns the last line's text only when it holds exactly one token. For example, a
        /// last line of "  0.45\t" gives "0.45", while "1 2" or a blank line gives the empty
        /// string. A missing or empty file also gives the empty string.
        /// </summary>
        private string GetLastLine(string file)
        {
            string[] line;
            string atom = string.Empty;


            List<string[]> volumnFilePerLine = new List<string[]>();

            try
            {
                if (File.Exists(file))
                {
                    StreamReader stReader = new StreamReader(file);
                    System.Globalization.NumberFormatInfo numberInfo = new System.Globalization.NumberFormatInfo();
                    numberInfo.NumberDecimalSeparator = ".";
                    while (!stReader.EndOfStream)
                    {
                        // Splitting with RemoveEmptyEntries means runs of mixed spaces and tabs
                        // count as a single separator.
                        string[] lines = stReader.ReadLine().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        volumnFilePerLine.Add(lines);
                    }
                    stReader.Close();

                    if (volumnFilePerLine.Count > 0)
                    {
                        // Only the final line is inspected, although every line is kept in the
                        // list.
                        line = volumnFilePerLine[volumnFilePerLine.Count - 1];
                        if (line.Length == 1)
                        {
                            atom = line[0].ToString();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Read errors are logged and not rethrown, so the caller gets whatever atom holds
                // at that point, normally the empty string.
                PaintAddin.ErrorLog(ex);

            }
            return atom;
        }

        /// <summary>
        /// Reloads the grid for the selected specification unless it is "none", compared
        /// case-insensitively. Either way, the spray pattern picture is reset to its prompt, so an
        /// old pattern never stays shown beside reloaded data.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (CBBrushSpecification.SelectedItem.ToString().ToLower() == "none")
            {
                PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "None is not a brush specification");
                sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
            }
            else
            {
                LoadDataGridView(dgvBrushTable, CBBrushSpecification.SelectedItem.ToString());
                sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
            }
        }

        private void BrushTable_Load(object sender, EventArgs e)
        {

        }

        private void grbSprayPattern_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The selected name is captured before LoadPaint because reloading the list can replace
        /// the items. It is restored only if that name is still present, and otherwise the
        /// selection is left as LoadPaint sets it.
        /// </summary>
        private void cbPaint_Click(object sender, EventArgs e)
        {
            string selectedPaintFileName = cbPaint.SelectedItem.ToString();
            LoadPaint();
            if (cbPaint.Items.Contains(selectedPaintFileName))
            {
                cbPaint.SelectedItem = selectedPaintFileName;
            }
        }

        private void dgvBrushTable_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer components container only on an explicit dispose, while the base
        /// dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
