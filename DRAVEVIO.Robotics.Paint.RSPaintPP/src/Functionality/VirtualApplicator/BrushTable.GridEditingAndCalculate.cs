/*
 * Implements the brush table editor, a grid of brush rows whose columns are built for 4, 5 or 6
 * process values. Input is checked per key, with handlers chosen by column, and again per cell
 * when an edit is committed; a Protection checkbox locks a row. Calculate reads the paint
 * specification and applicator from the combo box Tags, turns every unlocked row into a
 * VAInputParameter and sends the list to vaClient. The returned values are loaded into the grid,
 * compared by position against the dataset read from the saved brush table file, and the changed
 * cells are colored. hitTestInfo is shared state: mouse down sets it and the delete menu reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Controllers;
using SprayPatternControl;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{    
    /// <summary>
    /// BrushTable is a usercontrol hosting the Brush Table UI.
    /// </summary>
    public partial class BrushTable : System.Windows.Forms.UserControl
    {       
        #region Methods

        /// <summary>
        /// InitializeGrid set the Brush table GridView property.
        /// </summary>
        /// <param name="columnNumbers">A string specifying the number of columns in Brush table</param>
        internal void InitializeGrid(string columnNumbers)
        {
            // Any other count, including null, leaves the grid exactly as it was, with no column
            // rebuild and no style change.
            if (columnNumbers == "4" || columnNumbers == "5" || columnNumbers == "6")
            {
                DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();

                // Existing columns are removed first so that InitializeDataGridColumn rebuilds the
                // layout from scratch when the count changes, for example from 6 to 4.
                TableControl.Columns.Clear();
                TableControl.AllowUserToResizeColumns = false;
                TableControl.AllowUserToResizeRows = false;
                dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
                TableControl.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
                // Fill mode shares the control width among the columns, which is why user resizing
                // is switched off above.
                TableControl.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                // Copying cells puts only the values on the clipboard, without header text.
                TableControl.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridViewCellStyle2.BackColor = SystemColors.Control;
                // Each style gets its own Font object, so the column headers, cells and row
                // headers do not share a font instance.
                dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
                                                       GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
                dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
                dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
                dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
                TableControl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
                TableControl.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                // Removing the handler before adding it keeps exactly one subscription, however
                // often InitializeGrid is called; without it, each call would add another handler
                // and the invalid-value message would appear several times.
                TableControl.CellValidating -= new DataGridViewCellValidatingEventHandler(TableControl_CellValidating);
                TableControl.CellValidating += new DataGridViewCellValidatingEventHandler(TableControl_CellValidating);

                // The string is only converted after it has matched "4", "5" or "6", so
                // Convert.ToInt32 cannot fail here.
                InitializeDataGridColumn(Convert.ToInt32(columnNumbers));

                dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridViewCellStyle3.BackColor = SystemColors.Window;
                dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
                                                       GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
                dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
                dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
                dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
                // The cell style uses window colors and no wrapping, while both header styles
                // above use control colors and wrap their text.
                TableControl.DefaultCellStyle = dataGridViewCellStyle3;
                TableControl.MultiSelect = false;
                dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridViewCellStyle4.BackColor = SystemColors.Control;
                dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
                                                       GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
                dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
                dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
                dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
                TableControl.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
                dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
                TableControl.RowsDefaultCellStyle = dataGridViewCellStyle5;
                dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
                TableControl.RowsDefaultCellStyle = dataGridViewCellStyle7;
            }
        }

        /// <summary>
        /// Restricts the Brush Table grid cell values to integers (signed and unsigned)
        /// </summary>
        /// <param name="sender">The object that fired the event.</param> 
        /// <param name="e">An object that contains the event data</param>
        private void TableControl_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Checks for a valid column
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex == TableControl.Columns.Count - 1)
                return;

            // Convert cell value to string value
            string cellValue = e.FormattedValue == null ? null : e.FormattedValue.ToString();
            // An empty cell is accepted, so clearing a value is always allowed.
            if (cellValue == string.Empty)
            {
                return;
            }

            int intValue = 0;

            // Check whether the input value is integer or not
            bool valid = int.TryParse(cellValue, out intValue);

            if (!valid)
            {
                // BeginEdit(true) puts the cell back in edit mode with its text selected, so after
                // the message the user can type over the rejected value; e.Cancel then keeps the
                // current cell from changing.
                TableControl.BeginEdit(true);
                MessageBox.Show("Invalid value. Specify only numeric value.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Fix for allowing only certain characters like numbers and few special character '-'
        /// Based on the column value, a unique event handler is attached
        /// as we are using single event for multiple column editing it will come into picture
        /// </summary>
        /// <param name="sender">The object that fired the event.</param> 
        /// <param name="e">An object that contains the event data</param>
        private void dgvBrushTable_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Checks the column
            e.Control.ContextMenu = new System.Windows.Forms.ContextMenu();
            try
            {
                // The editing control is reused for every cell, so the filter is chosen from the
                // column of the cell now being edited.
                DataGridView dggSender = (DataGridView)sender;
                e.Control.KeyPress -= new KeyPressEventHandler(TextboxNumeric_KeyPress);
                e.Control.KeyPress -= new KeyPressEventHandler(TextboxNumericInteger_KeyPress);

                if (dggSender.CurrentCell.OwningColumn.Name == "Fluid" ||
                    dggSender.CurrentCell.OwningColumn.Name == "Atom" ||
                    dggSender.CurrentCell.OwningColumn.Name == "Shape1" ||
                    dggSender.CurrentCell.OwningColumn.Name == "Shape2" ||
                    dggSender.CurrentCell.OwningColumn.Name == "HV")
                {
                    // Removing the handler before adding it stops the same filter from stacking up
                    // each time a cell of this column group enters edit mode.
                    e.Control.KeyPress -= new KeyPressEventHandler(TextboxNumeric_KeyPress);
                    e.Control.KeyPress += new KeyPressEventHandler(TextboxNumeric_KeyPress);

                }
                else if (dggSender.CurrentCell.OwningColumn.Name == "TCPSpeed" ||
                    dggSender.CurrentCell.OwningColumn.Name == "Pitch" ||
                    dggSender.CurrentCell.OwningColumn.Name == "SprayDist" ||
                    dggSender.CurrentCell.OwningColumn.Name == "TargetThickness")
                {
                    e.Control.KeyPress -= new KeyPressEventHandler(TextboxNumericInteger_KeyPress);
                    e.Control.KeyPress += new KeyPressEventHandler(TextboxNumericInteger_KeyPress);
                }  
            }
            catch(Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            // Save is enabled as soon as any cell enters edit mode, even when no value is changed
            // afterwards.
            btnSave.Enabled = true;

        }

        /// <summary>
        /// CheckNumberValidity validates the formatted value entered by the user .
        /// </summary>
        /// <param name="cellValue">A string specifying the value user has entered </param>
        private bool CheckNumberValidity(string cellValue)
        {

            // Non-numeric text makes Convert.ToInt32 throw, and the catch below turns that into
            // false. A null value reaches StartsWith and throws as well, so it also ends as false.
            bool valid = false;

            try
            {
                if (cellValue != string.Empty)
                {
                    int value = 0;

                    // Positive values must lie between 0 and 9999: "9999" is valid and "10000" is
                    // not.
                    if (!cellValue.StartsWith("-"))
                    {
                        value = Convert.ToInt32(cellValue);
                        if (value >= 0 && value <= 9999)
                        {
                            valid = true;
                        }
                    }
                    else
                        if (cellValue == "-")
                    {
                        valid = true;
                    }
                    else
                    {
                        value = Convert.ToInt32(cellValue);
                        // The only negative values allowed are -9, -99 and -999. For example,
                        // "-99" is valid, while "-5" and "-100" are not.
                        if (value == -9 || value == -99 || value == -999)
                        {
                            valid = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// BrushTable_KeyPress gets triggered when the user presses a key; ENTER saves the Brush Table.
        /// </summary>       
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">A KeyPressEventArgs object containing details of the key that has been pressed.</param>
        private void BrushTable_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter only saves when btnSave is enabled, meaning something has changed since the
            // last save; otherwise the key is ignored.
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (btnSave.Enabled == true)
                {
                    // The KeyPressEventArgs is passed where btnSave_Click expects its event
                    // arguments, which works because it derives from EventArgs.
                    btnSave_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// dgvBrushTable_RowEnter sets the Brush Table grid rows Header cell value.
        /// </summary>       
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">A DataGridViewCellEventArgs containing details of the cell and the row that are about to get entered.</param>
        private void dgvBrushTable_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView gridSender = (DataGridView)sender;
            int currentRow = e.RowIndex;

            // Only an empty header is filled in, so a row that already has a number keeps it.
            // Entering index 4, for example, gives header "5".
            if (gridSender.Rows[currentRow] != null && RowIsNullOrEmpty(gridSender.Rows[currentRow].HeaderCell.Value))
            {
                gridSender.Rows[currentRow].HeaderCell.Value = (gridSender.Rows[currentRow].Index + 1).ToString();
            }
        }

        /// <summary>
        /// deleteMenu_Click delete a Brush row from BrushTable
        /// </summary>       
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">An EventArgs containing the event data.</param>
        private void deleteMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // hitTestInfo comes from the last mouse down on the grid. The uncommitted new row
                // is never deleted. A hit outside any row (index -1) makes the indexer throw, and
                // the catch below logs it.
                if (hitTestInfo != null && (TableControl.Rows[hitTestInfo.RowIndex].IsNewRow == false))
                {
                    TableControl.Rows.RemoveAt(hitTestInfo.RowIndex);
                    TableControl.Refresh();

                    // After the removal the later rows move up one place, so every row except the
                    // last (the new row) is renumbered 1-based. Deleting row 2 of rows 1..4, for
                    // example, leaves headers 1, 2, 3.
                    foreach (DataGridViewRow gdRow in TableControl.Rows)
                    {
                        if (gdRow.Index < TableControl.Rows.Count - 1 && gdRow != null)
                            gdRow.HeaderCell.Value = (gdRow.Index + 1).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// A checkbox change is normally only committed when the cell leaves edit mode. This
        /// handler commits it at once, so a row is locked or unlocked on the click itself.
        /// </summary>
        private void dgvBrushTable_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvBrushTable.Columns.Contains("Protection"))
            {
                // Only changes in the Protection column are handled; grids without that column
                // ignore this event completely.
                if (dgvBrushTable.CurrentCell.ColumnIndex == dgvBrushTable.Columns["Protection"].Index)
                {
                    dgvBrushTable.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    DataGridViewCheckBoxCell cs = dgvBrushTable.Rows[dgvBrushTable.CurrentCell.RowIndex].Cells["Protection"] as DataGridViewCheckBoxCell;
                    DataGridViewRow rowc = dgvBrushTable.Rows[dgvBrushTable.CurrentCell.RowIndex];
                    // The committed value is compared as text, so both a bool true and the string
                    // "True" lock the row.
                    if (cs.Value != null && cs.Value.ToString().ToLower() == "true")
                    {
                        //To avoid updation of the row
                        rowc.ReadOnly = true;
                        //Change the color of rows which are not selectable
                        ChangeGridColorToGray(rowc);
                        // After the whole row is made read-only, the Protection cell alone is made
                        // editable again, so the user can still uncheck it and unlock the row.
                        rowc.Cells["Protection"].ReadOnly = false;
                    }
                    else
                    {
                        rowc.ReadOnly = false;
                        ChangeGridColorToWhite(rowc);
                    }
                    btnSave.Enabled = true;
                    // Only the first focused document is marked dirty; the loop stops there.
                    foreach (IPaintDocument doc in PaintAddin.service.Documents)
                    {
                        if (PaintAddin.service.IsDocumentFocused(doc.Id))
                        {
                            doc.DisplayAsDirty = true;
                            break;
                        }
                    }
                    //Code for inhibit BrushTable Not Saved dialog
                    if (chBoxProtect.Checked)
                    {
                        isProtectEnabled = true;
                        chBoxProtect.Checked = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets triggered when the user clicks on the DataGrid
        /// Sets the hitTestInfo to the grid information at point of e.X and e.Y 
        /// and checks if the mouse button is right mouse button.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">A MouseEventArgs containing the event data.</param>
        private void dgvBrushTable_MouseDown(object sender, MouseEventArgs e)
        {
            hitTestInfo = ((DataGridView)sender).HitTest(e.X, e.Y);

            
            if (e.Button == MouseButtons.Right)
            {
                hitTestInfo = ((DataGridView)sender).HitTest(e.X, e.Y);
            }

            // Index 99 is the hundredth row. Clicking it or any row after it clears that row's
            // header number, warns about the limit and, after OK, selects the row above instead.
            if (hitTestInfo.RowIndex > 98)
            {
                ((DataGridView)sender).Rows[hitTestInfo.RowIndex].HeaderCell.Value = "";
                DialogResult dlgRes =MessageBox.Show("Brush table can have maximum of 100 brushs", "Warning",
                                                          MessageBoxButtons.OK,
                                                          MessageBoxIcon.Exclamation);

                if (dlgRes == DialogResult.OK)
                {
                    ((DataGridView)sender).ClearSelection();
                    ((DataGridView)sender).Rows[hitTestInfo.RowIndex-1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Gets triggered when the user click 'Calculate' button. 
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">A EventArgs containing the event data.</param>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            try
            {
                List<VAInputParameter> inputParamaterList = new List<VAInputParameter>();
                // The selected paint entry may be shown as the plain paint name or as name_number,
                // so both forms are tried. The matching specification is kept in cbPaint.Tag for
                // the rest of this method. If nothing matches, the Tag keeps its earlier value.
                foreach (PaintSpecification paintSpecsObj in PaintAddin.paintSpecificationObj.ListPaintSpecification)
                {
                    if (paintSpecsObj.PaintName == cbPaint.SelectedItem.ToString())
                    {
                        cbPaint.Tag = paintSpecsObj;
                        break;
                    }
                    else if (paintSpecsObj.PaintName + "_" + paintSpecsObj.PaintNumber == cbPaint.SelectedItem.ToString())
                    {
                        cbPaint.Tag = paintSpecsObj;
                        break;
                    }
                }

                // The last grid row is the new row used for adding brushes, so it is never sent.
                // If no other rows exist, the loop body never runs, no warning is logged and
                // nothing is calculated.
                for (int i = 0; i < TableControl.Rows.Count - 1; i++)
                {
                    // Both a paint specification and an applicator must be selected. If either is
                    // missing, the else branch logs which one and leaves the method on the first
                    // row, so no row at all is sent.
                    if (cbPaint.Tag != null && cbApplicator.Tag != null)
                    {
                        string atomValue = string.Empty;
                        string hvValue = string.Empty;
                        string strProtection = string.Empty;

                        // Atom and HV are read only when those columns exist in the current
                        // layout; otherwise they are sent as empty strings.
                        if (TableControl.Columns.Contains("Atom") && TableControl.Rows[i].Cells["Atom"].Value != null)
                        {
                            atomValue = TableControl.Rows[i].Cells["Atom"].Value.ToString();
                        }
                        else
                            atomValue = string.Empty;
                        if (TableControl.Columns.Contains("HV") && TableControl.Rows[i].Cells["HV"].Value != null)
                        {
                            hvValue = TableControl.Rows[i].Cells["HV"].Value.ToString();
                        }
                        else
                            hvValue = string.Empty;

                        // The applicator is sent by the id from the ApplicatorInfo stored in
                        // cbApplicator.Tag, not by its display name.
                        string applicatorName = ((VAClientImpl.ApplicatorInfo)(cbApplicator.Tag)).id.ToString();
                        string sprayDist = "";
                        if (!RowIsNullOrEmpty(TableControl.Rows[i].Cells["SparyDist"].Value))
                            sprayDist = TableControl.Rows[i].Cells["SparyDist"].Value.ToString();
                        string pitch = "";
                        if (!RowIsNullOrEmpty(TableControl.Rows[i].Cells["Pitch"].Value))
                            pitch = TableControl.Rows[i].Cells["Pitch"].Value.ToString();
                        string tcpSpeed = "";
                        if (!RowIsNullOrEmpty(TableControl.Rows[i].Cells["TCPSpeed"].Value))
                            tcpSpeed = TableControl.Rows[i].Cells["TCPSpeed"].Value.ToString();
                        if (!RowIsNullOrEmpty(TableControl.Rows[i].Cells["Protection"].Value))
                            strProtection = TableControl.Rows[i].Cells["Protection"].Value.ToString();
                        string pitchPriority = "";
                        if (!RowIsNullOrEmpty(TableControl.Rows[i].Cells["PitchPriority"].Value))
                            pitchPriority = TableControl.Rows[i].Cells["PitchPriority"].Value.ToString();
                        string tcpPriority = "";
                        if (!RowIsNullOrEmpty(TableControl.Rows[i].Cells["TCPPriority"].Value))
                            tcpPriority = TableControl.Rows[i].Cells["TCPPriority"].Value.ToString();
                        string thicknessPriority = "";
                        if (!RowIsNullOrEmpty(TableControl.Rows[i].Cells["ThicknessPriority"].Value))
                            thicknessPriority = TableControl.Rows[i].Cells["ThicknessPriority"].Value.ToString();

                        String paintGroupName;
                        //code to assign paintgroup name
                        if (cbPaint.SelectedItem != null && (cbPaint.SelectedItem.ToString().ToLower() != "none" && htPaintGroup.Count != 0))
                        {
                            paintGroupName = ((PaintSpecification)(cbPaint.Tag)).PaintGroup;
                            // A specification whose PaintGroup is "none" stops the whole
                            // calculation with an error message, and rows collected so far are not
                            // sent.
                            if (paintGroupName.ToLower() != "none")
                            {
                                // htPaintGroup maps a group name to its PaintGroupInfo, and the
                                // service receives that entry's id as text.
                                paintGroupName = ((VAClientImpl.PaintGroupInfo)htPaintGroup[paintGroupName]).id.ToString();
                            }
                            else
                            {
                                paintGroupName = null;
                                if (DialogResult.OK == MessageBox.Show("Selected PaintGroup for \"" + cbPaint.SelectedItem.ToString() + " \"Paint is 'None'.\n" +
                                    "Cannot Calculate Process Parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error))
                                {
                                    PaintAddin.OutputLog(LogMessageSeverity.Information, ctrlName, "Select PaintGroup for current Paint Specification");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            paintGroupName = "1";
                        }

                        string paintNominalThickness = ((PaintSpecification)(cbPaint.Tag)).PaintNominalThickness.ToString();
                        string paintVolumeContents = ((PaintSpecification)(cbPaint.Tag)).PaintVolumeContents.ToString();
                        string paintViscosity = ((PaintSpecification)(cbPaint.Tag)).PaintViscosity.ToString();
                        string targetThickness = "";
                        if (!RowIsNullOrEmpty(TableControl.Rows[i].Cells["TargetThickness"].Value))
                            targetThickness = TableControl.Rows[i].Cells["TargetThickness"].Value.ToString();
                        if (applicatorName != null && sprayDist != null && tcpSpeed != null && pitch != null && paintGroupName != null && paintNominalThickness != null && paintVolumeContents != null && paintViscosity != null && targetThickness != null && atomValue != null && hvValue != null && pitchPriority != null && tcpPriority != null && thicknessPriority != null)
                        {
                            try
                            {
                                // Protected (locked) rows are left out of the request, so their
                                // grid values stay as they are.
                                if (strProtection.ToLower() != "true")
                                {
                                    //Replace commas with dots for all decimal values
                                    applicatorName = applicatorName.Replace(',', '.');
                                    sprayDist = sprayDist.Replace(',', '.');
                                    tcpSpeed = tcpSpeed.Replace(',', '.');
                                    pitch = pitch.Replace(',', '.');
                                    paintNominalThickness = paintNominalThickness.Replace(',', '.');
                                    paintVolumeContents = paintVolumeContents.Replace(',', '.');
                                    paintViscosity = paintViscosity.Replace(',', '.');
                                    targetThickness = targetThickness.Replace(',', '.');
                                    atomValue = atomValue.Replace(',', '.');
                                    hvValue = hvValue.Replace(',', '.');
                                    pitchPriority = pitchPriority.Replace(',', '.');
                                    thicknessPriority = thicknessPriority.Replace(',', '.');
                                    tcpPriority = tcpPriority.Replace(',', '.');

                                    VAInputParameter inputObj = new VAInputParameter("VA_LICENSE_KEY_PLACEHOLDER", applicatorName, sprayDist, pitch, tcpSpeed, paintGroupName,
                                   paintNominalThickness, paintVolumeContents, paintViscosity, targetThickness, atomValue, hvValue, pitchPriority, tcpPriority, thicknessPriority);

                                    // Requests are added in grid order with locked rows skipped,
                                    // so the position of a request in the list can differ from its
                                    // grid row index.
                                    inputParamaterList.Add(inputObj);

                                }
                            }
                            catch (Exception ex)
                            {
                                PaintAddin.ErrorLog(ex);
                            }
                        }
                    }
                    else
                    {
                        if (cbPaint.Tag == null && cbApplicator.Tag == null)
                            PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Warning, ctrlName, "Paint and Applicator can not be None");
                        else if (cbPaint.Tag == null)
                            PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Warning, ctrlName, "Paint can not be None");
                        else if (cbApplicator.Tag == null)
                            PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Warning, ctrlName, "Applicator can not be None");
                        return;
                    }

                }

                // A saved table is selected and there are unsaved edits. Yes overwrites that
                // table's grid with the results. No offers to save the edits into the selected
                // table file first and then moves the selection to the unsaved entry, so the
                // results do not replace the saved table.
                if (lbBrushTable.SelectedItem != null && (lbBrushTable.SelectedItem.ToString() != unsavedBT.ToString() && btnSave.Enabled == true))
                {
                    DialogResult result1 = MessageBox.Show("Do you want to overwrite Table" + lbBrushTable.SelectedItem + " data?",
                        "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result1 != DialogResult.Yes)
                    {
                        if (result1 == DialogResult.No)
                        {
                            DialogResult lastSaveResult = MessageBox.Show("Table" + lbBrushTable.SelectedItem + " is not saved" +
                                "\nDo you want to save the Table" + lbBrushTable.SelectedItem + "?", "Save",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            if (lastSaveResult == DialogResult.Yes)
                            {
                                EditFile(defaultBrowseFolder, lbBrushTable.SelectedItem.ToString());
                                btnSave.Enabled = false;
                            }
                            else if (lastSaveResult == DialogResult.No)
                            {
                                btnSave.Enabled = false;
                            }

                            if (!lbBrushTable.Items.Contains(unsavedBT))
                                lbBrushTable.Items.Insert(0, unsavedBT);
                            lbBrushTable.SelectedItem = unsavedBT;
                        }
                    }
                }
                else
                    if (lbBrushTable.SelectedItem != null && (lbBrushTable.SelectedItem.ToString() != unsavedBT.ToString() && btnSave.Enabled == false))
                    {
                        DialogResult result1 = MessageBox.Show("Do you want to overwrite Table" + lbBrushTable.SelectedItem.ToString() + " data?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result1 != DialogResult.Yes)
                        {
                            if (result1 == DialogResult.No)
                            {
                                btnSave.Enabled = false;

                                if (!lbBrushTable.Items.Contains(unsavedBT))
                                    lbBrushTable.Items.Insert(0, unsavedBT);

                                lbBrushTable.SelectedItem = unsavedBT;
                            }
                        }
                    }

                // With no tables listed yet, the unsaved entry is created and selected so the
                // calculated values belong to an entry. Save is turned off before the selection
                // changes and turned back on afterwards.
                if (lbBrushTable.Items.Count == 0)
                {
                    if (inputParamaterList.Count > 0)
                    {
                        btnSave.Enabled = false;
                        if (!lbBrushTable.Items.Contains(unsavedBT))
                            lbBrushTable.Items.Insert(0, unsavedBT);

                        lbBrushTable.SelectedIndex = 0;

                        btnSave.Enabled = true;
                    }
                }

                if (inputParamaterList.Count > 0)
                {
                    // Calculate stays disabled while the service call runs, and the wait cursor is
                    // shown.
                    btnCalculate.Enabled = false;
                    Cursor.Current = Cursors.WaitCursor;
                    List<string[]> brushtablevalues = vaClient.GenerateProcessParameters(inputParamaterList);

                    if (brushtablevalues != null)
                    {
                        #region Update DataGridView
                        //setBTFile dataset holds the values of BrushtableFile ds
                        DataSet ds = GetDataSetFromBTFile();
                        setBTFile = ds;
                        LoadBrushTableToDataGridView(TableControl, brushtablevalues);
                        DataSet dsCalc = CreateDataSetAfterCalculate();
                        newCalculate = dsCalc;
                        // rowNumber -1 with oneRow false compares every row.
                        Hashtable table = CompareDataSets(ds, dsCalc, -1, false);
                        ColorRows(table);
                        #endregion
                    }
                    btnCalculate.Enabled = true;

                    #region Mark the document as modified
                    foreach (IPaintDocument document in PaintAddin.service.Documents)
                    {
                        // The last two characters of the document id are dropped before it is
                        // compared with the controller short name. An id "ABC_1", for example, is
                        // compared as "ABC".
                        string Id = document.Id.ToString().Substring(0, (document.Id.ToString().Length - 2));
                        if (Id == controllerInfo.ShortName)
                        {
                            document.DisplayAsDirty = true;
                            break;
                        }
                    }

                    btnSave.Enabled = true;
                    #endregion

                    Cursor.Current = Cursors.Default;

                    this.Update();
                    // After a calculation the previous-values button becomes available, labeled
                    // for the last saved parameters.
                    btnPrevious.Text = "Last Saved Process Parameters";
                    btnPrevious.Enabled = true;

                    // The spray pattern view is reset, because the values it showed may have
                    // changed.
                    sprayPatternVisualization1.ReInitializePictureBox("Select Brush Number to Visualize Spray Pattern");
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                btnCalculate.Enabled = true;
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Method to color the rows which differs from the earlier data set
        /// </summary>
        /// <param name="table">A Hashtable dataset with rows being key and column number being value </param>
        private void ColorRows(Hashtable table)
        {
            // The keys of table are row positions and its values are lists of changed column
            // indexes such as "0+2+". Splitting on '+' leaves a trailing empty string, which falls
            // to the default case.
            for (int i = 0; i < dgvBrushTable.RowCount; i++)
            {
                if (table != null && table.Count > 0 && table.ContainsKey(i))
                {
                    string consColNo = table[i].ToString();
                    string[] rowList = consColNo.Split('+');
                    // Only rows with a non-null Protection value that is not "true" are colored,
                    // so locked rows keep their gray look. Rows with no Protection value are not
                    // colored either.
                    if (dgvBrushTable.Rows[i].Cells["Protection"].Value != null && dgvBrushTable.Rows[i].Cells["Protection"].Value.ToString().ToLower() != "true")
                    {
                        foreach (string col in rowList)
                        {
                            // The numbers are dataset column positions, not grid columns. 0 is
                            // Fluid and 1 is Atom. 2 is Shape1, or Shape in the 4-column layout. 3
                            // is Shape2, or HV when there is no Shape2. 4 is HV.
                            switch (col)
                            {
                                case "0":
                                    // SelectionBackColor is set as well, so the highlight stays
                                    // visible while the cell is selected.
                                    dgvBrushTable.Rows[i].Cells["Fluid"].Style.BackColor = Color.CornflowerBlue;
                                    dgvBrushTable.Rows[i].Cells["Fluid"].Style.SelectionBackColor = Color.CornflowerBlue;
                                    break;
                                case "1":
                                    dgvBrushTable.Rows[i].Cells["Atom"].Style.BackColor = Color.CornflowerBlue;
                                    dgvBrushTable.Rows[i].Cells["Atom"].Style.SelectionBackColor = Color.CornflowerBlue;
                                    break;
                                case "2":
                                    if (dgvBrushTable.Columns.Contains("Shape1"))
                                    {
                                        dgvBrushTable.Rows[i].Cells["Shape1"].Style.BackColor = Color.CornflowerBlue;
                                        dgvBrushTable.Rows[i].Cells["Shape1"].Style.SelectionBackColor = Color.CornflowerBlue;
                                    }
                                    else
                                        if (dgvBrushTable.Columns.Contains("Shape"))
                                        {
                                            dgvBrushTable.Rows[i].Cells["Shape"].Style.BackColor = Color.CornflowerBlue;
                                            dgvBrushTable.Rows[i].Cells["Shape"].Style.SelectionBackColor = Color.CornflowerBlue;
                                        }
                                    break;
                                // In the 4-column layout (Fluid, Atom, Shape, HV) index 3 is the
                                // HV column, while in the wider layouts it is Shape2.
                                case "3":
                                    if (dgvBrushTable.Columns.Contains("Shape2"))
                                    {
                                        dgvBrushTable.Rows[i].Cells["Shape2"].Style.BackColor = Color.CornflowerBlue;
                                        dgvBrushTable.Rows[i].Cells["Shape2"].Style.SelectionBackColor = Color.CornflowerBlue;
                                    }
                                    else
                                        if (dgvBrushTable.Columns.Contains("HV"))
                                        {
                                            dgvBrushTable.Rows[i].Cells["HV"].Style.BackColor = Color.CornflowerBlue;
                                            dgvBrushTable.Rows[i].Cells["HV"].Style.SelectionBackColor = Color.CornflowerBlue;
                                        }
                                    break;
                                case "4":
                                    dgvBrushTable.Rows[i].Cells["HV"].Style.BackColor = Color.CornflowerBlue;
                                    dgvBrushTable.Rows[i].Cells["HV"].Style.SelectionBackColor = Color.CornflowerBlue;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to compare two data sets
        /// </summary>
        /// <param name="oldDs">A data set column to be compared with the new data set column</param>
        /// <param name="newDs">A data set column to be compared with the old data set column</param>
        /// <param name="rowNumber">A integer value specifying number of row </param>
        /// <param name="oneRow">A bool value specifying if we need to compare only one row</param>
        private Hashtable CompareDataSets(DataSet oldDs, DataSet newDs,int rowNumber,bool oneRow)
        {
            List<DataRow> oldRows = new List<DataRow>();
            List<DataRow> newRows = new List<DataRow>();
            Hashtable htRows = new Hashtable();
            int i=0;
            
            // Rows from all tables of each dataset are put into one list, so rows are matched by
            // overall position and not by table or key.
            foreach (DataTable dt in oldDs.Tables)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // With oneRow set, reaching row rowNumber resets oldRows to that single row
                    // and stops reading the current table. For example, rowNumber 2 gives oldRows
                    // = [row 2], which is then compared with newRows[0]. With rowNumber -1, no row
                    // matches and every row is kept.
                    if (rowNumber.Equals(i))
                    {
                        if (oneRow)
                        {
                            oldRows.Clear();
                            oldRows.Add(dr);
                            break;
                        }
                    }
                    oldRows.Add(dr);
                    i++;
                }
            }

            
            foreach (DataTable dt in newDs.Tables)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    newRows.Add(dr);
                }

            }

            // Rows are compared by index. Old rows with no new counterpart, and new rows beyond
            // the old count, produce no entries.
            for (int j = 0; j < oldRows.Count; j++)
            {
                object[] rowVal1 = oldRows[j].ItemArray;
                if (j < newRows.Count)
                {
                    object[] rowVal2 = newRows[j].ItemArray;

                    StringBuilder builder = new StringBuilder();

                    // Rows whose column counts differ are skipped completely, so a change of
                    // column layout reports no differences.
                    if (rowVal1.Length.Equals(rowVal2.Length))
                    {
                        for (int k = 0; k <= rowVal1.Length - 1; k++)
                        {
                            // Object.Equals compares both value and type, so the string "5" and
                            // the integer 5 count as different, while two DBNull values count as
                            // equal.
                            if (!rowVal1[k].Equals(rowVal2[k]))
                                builder.Append(k.ToString() + "+");
                        }

                        // Only rows with at least one difference are stored. Old [10, 20, 30]
                        // against new [10, 25, 31], for example, stores key j with "1+2+".
                        if (builder.Length > 0)
                            htRows.Add(j, builder.ToString());
                    }

                }
            }
            return htRows;
        }



        #endregion
    }
}
