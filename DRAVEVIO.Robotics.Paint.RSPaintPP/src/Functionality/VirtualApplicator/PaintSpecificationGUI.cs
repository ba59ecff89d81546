/*
 * Edits the station's paint specification list in a grid and writes it back as one serialized
 * station attribute named "PaintSpecification". The constructor loads that attribute into the
 * shared PaintAddin.paintSpecificationObj and fills one grid row per entry. Per-column key
 * filters, copy, paste and delete then change the grid, and the Save button's Enabled state serves
 * as the unsaved-changes flag. CellEnter recomputes the read-only solid volume from wet density,
 * dry density and solid weight. btnSave_Click checks every filled row, rebuilds the shared list
 * and stores it, and FormClosing offers that save whenever Save is still enabled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    /// <summary>
    /// This is the form which is used to create the paint
    /// data
    /// </summary>
    public class PaintSpecificationGUI : System.Windows.Forms.Form
    {
        #region Private Data Members

        /// <summary>
        /// Outcome of the latest btnSave_Click, read by the closing handler to decide whether the
        /// form may close; FAIL is set when a row has an empty required cell or the save throws,
        /// such as on a cell value that does not parse.
        /// </summary>
        private SaveResult result;
        /// <summary>
        /// Converts between the shared specification object and the string kept in the station
        /// attribute: DeserializeObject on load, SerializeObject on save.
        /// </summary>
        private RetreivePaintSpecification retreiveObj;

        /// <summary>
        /// Indicates that color object copied
        /// </summary>
        private bool ICopy;

        /// <summary>
        /// The rows to be copied
        /// </summary>
        private DataGridViewRow row = new DataGridViewRow();

        /// <summary>
        /// List of all paint groups
        /// </summary>
        private Hashtable htPaintGroup;

        /// <summary>
        /// Paint Station
        /// </summary>
        private Station stn;

        /// <summary>
        /// Last texts read from the entered row's solid weight, dry density and wet density cells
        /// in CellEnter, with commas turned into periods. The volume is computed only when all
        /// three were read in the same call, so text left over from an earlier row is never used
        /// for it.
        /// </summary>
        private string strSolidContentWt = string.Empty;
        private string strDensityWet = string.Empty;
        private string strDensityDry = string.Empty;

        #endregion

        #region Public Data Members

        /// <summary>
        /// Hit test info
        /// </summary>
        internal DataGridView.HitTestInfo hitTestInfo;

        #endregion

        #region Public Functions

        /// <summary>
        /// The order matters: stn and retreiveObj must exist before InitializeEdit reads the
        /// station attribute, and InitializeComponent must create the grid columns that
        /// InitializeEdit addresses by name. Any exception is logged and the form is still
        /// returned, possibly with an empty grid.
        /// </summary>
        public PaintSpecificationGUI()
        {
            try
            {
                // The cast yields null when the active project is not a station; InitializeEdit
                // then fails on stn.Attributes, and its own catch logs the exception.
                stn = Project.ActiveProject as Station; 
                retreiveObj = new RetreivePaintSpecification();
                InitializeComponent();
                InitializeEdit();
                //set back color according to the rs thme
                this.BackColor = UIHelper.GetRSBackGroundColor();
                // The theme event is global, so every way of closing the form below removes this
                // handler again; removing with a new delegate works because delegates to the same
                // target and method compare equal, and removing one that is already gone does
                // nothing.
                UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        //On theme changed
        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            // Reapplies the host's background color so the dialog follows a theme switch while it
            // is open.
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets  Result
        /// </summary>
        public PaintSpecificationGUI.SaveResult Result
        {
            get { return result; }
            // Only this form sets the result; callers can read it after the dialog closes.
            private set { result = value; }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Loads the stored paint specifications into the grid
        /// </summary>
        private void InitializeEdit()
        {
            try
            {
                // The solid volume column is derived in CellEnter, so it is made read-only and
                // gray; this style replaces the designer's style for that column.
                DataGridViewCellStyle dgvCellStyle = new DataGridViewCellStyle();
                dgvCellStyle.NullValue = null;
                dgvCellStyle.BackColor = System.Drawing.Color.LightGray;
                dgvPaintSpecification.Columns["SolidContentVolume"].DefaultCellStyle = dgvCellStyle;
                dgvPaintSpecification.Columns["SolidContentVolume"].ReadOnly = true;

                // A stored attribute replaces the add-in's shared specification object; without
                // one, whatever object the add-in already holds is shown.
                if (stn.Attributes.ContainsAttributeKey("PaintSpecification"))
                {
                    PaintAddin.paintSpecificationObj = retreiveObj.DeserializeObject(stn.Attributes["PaintSpecification"].ToString());

                }

                // ICopy is false on a fresh form, so Paste starts disabled until COPY_Click
                // succeeds.
                if (!ICopy)
                {
                    cmsPaintSpecification.Items["PASTE"].Enabled = false;
                }
                else
                {
                    cmsPaintSpecification.Items["PASTE"].Enabled = true;
                }

                int Count = 0;
                // With no stored specifications the method returns here, before the Save button is
                // disabled at the end.
                if(PaintAddin.paintSpecificationObj.ListPaintSpecification.Count==0)
                {
                    return;
                }
                // Adds all rows in one call and then fills them by index with Count; the grid's
                // new-row placeholder stays below them.
                dgvPaintSpecification.Rows.Add(PaintAddin.paintSpecificationObj.ListPaintSpecification.Count);
                foreach (PaintSpecification obj in PaintAddin.paintSpecificationObj.ListPaintSpecification)
                {
                    // ToString formats with the thread's current culture, which may use a
                    // different decimal separator than PaintAddin.culture, so the separator is
                    // swapped afterwards. For example, a wet density of 1.25 formatted as "1,25"
                    // is shown as "1.25" when PaintAddin.culture uses '.', and "1.25" becomes
                    // "1,25" in the other branch. The two branches differ only in that swap.
                    if (PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                    {
                        dgvPaintSpecification.Rows[Count].Cells["Number"].Value = obj.PaintNumber;
                        dgvPaintSpecification.Rows[Count].Cells["Color"].Value = obj.PaintName;
                        //LoadPaintGroups for Combobox Data Source
                        LoadPaintGroups(dgvPaintSpecification, Count, obj.PaintGroup);
            

                        // Number and nominal thickness are integers, so they need no separator
                        // handling.
                        dgvPaintSpecification.Rows[Count].Cells["NominalThickness"].Value = obj.PaintNominalThickness;
                        dgvPaintSpecification.Rows[Count].Cells["WetDensity"].Value = obj.PaintWetDensity.ToString().Replace(',', '.');
                        dgvPaintSpecification.Rows[Count].Cells["DryDensity"].Value = obj.PaintDryDensity.ToString().Replace(',', '.');
                        dgvPaintSpecification.Rows[Count].Cells["SolidContentWeight"].Value = obj.PaintWeightContents.ToString().Replace(',', '.');
                        dgvPaintSpecification.Rows[Count].Cells["SolidContentVolume"].Value = obj.PaintVolumeContents.ToString().Replace(',', '.');
                        dgvPaintSpecification.Rows[Count].Cells["ViscosityDIN4"].Value = obj.PaintViscosity.ToString().Replace(',', '.');
                    }
                    else
                    {
                        dgvPaintSpecification.Rows[Count].Cells["Number"].Value = obj.PaintNumber;
                        dgvPaintSpecification.Rows[Count].Cells["Color"].Value = obj.PaintName;
                        //LoadPaintGroups for Combobox Data Source
                        LoadPaintGroups(dgvPaintSpecification, Count, obj.PaintGroup);
            

                        dgvPaintSpecification.Rows[Count].Cells["NominalThickness"].Value = obj.PaintNominalThickness;
                        dgvPaintSpecification.Rows[Count].Cells["WetDensity"].Value = obj.PaintWetDensity.ToString().Replace('.', ',');
                        dgvPaintSpecification.Rows[Count].Cells["DryDensity"].Value = obj.PaintDryDensity.ToString().Replace('.', ',');
                        dgvPaintSpecification.Rows[Count].Cells["SolidContentWeight"].Value = obj.PaintWeightContents.ToString().Replace('.', ',');
                        dgvPaintSpecification.Rows[Count].Cells["SolidContentVolume"].Value = obj.PaintVolumeContents.ToString().Replace('.', ',');
                        dgvPaintSpecification.Rows[Count].Cells["ViscosityDIN4"].Value = obj.PaintViscosity.ToString().Replace('.', ',');
                    }

                    Count++;
                }
               // Loaded data counts as unchanged: a disabled Save button tells FormClosing there
               // is nothing to save.
               btnSave.Enabled = false; 
            } 
            catch (Exception err)
            {
                PaintAddin.ErrorLog(err);
            }
        }

        /// <summary>
        /// Load  Paint Group  combo box items
        /// </summary>
        /// <param name="control"></param>
        /// <param name="iRowCount"></param>
        private void LoadPaintGroups(DataGridView control, int iRowCount,string groupName)
        {
            // Paint groups are fetched once from the client and cached for the form's lifetime;
            // CellClick reuses the same table.
            if (htPaintGroup == null)
            {
                VAClientImpl paintClient = new VAClientImpl();
                htPaintGroup = paintClient.GetPaintGroups();
            }
            DataGridViewComboBoxCell comboboxcell = (DataGridViewComboBoxCell)control.Rows[iRowCount].Cells["Group"];
            // The list is rebuilt from scratch: the None text from resources first, then each
            // group key once. Hashtable keys come out in no defined order, so the groups are not
            // sorted.
            comboboxcell.Items.Clear();
            //Adding None to item list
            comboboxcell.Items.Add(ResManager.GetString("ITEMNONEVALUE"));
            foreach (string paintgroup in htPaintGroup.Keys)
            {
                // Skips a key equal to an item already listed, such as one matching the None text.
                if (!comboboxcell.Items.Contains(paintgroup))
                {
                    comboboxcell.Items.Add(paintgroup);
                }
            }
           
            //Set the paint group if there is it in listed item
            if ((comboboxcell.Items.Count > 0))
            {
                // A value is set only when it is among the items, so a stored group that the
                // client no longer returns falls back to the None entry rather than leaving a
                // value outside the cell's item list.
                if (comboboxcell.Items.Contains(groupName))
                {
                    comboboxcell.Value = groupName;
                }
                else
                {
                    if (comboboxcell.Items.Contains(ResManager.GetString("ITEMNONEVALUE")))
                    {
                        comboboxcell.Value = ResManager.GetString("ITEMNONEVALUE");
                    }
                }
            }
        }
        /// <summary>
        /// Wires up the key press events on editing a number column cell
        /// to ensure only numbers can be added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPaintSpecification_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // An empty context menu replaces the editing control's built-in one, so right-clicking
            // while editing offers no cut or paste commands.
            e.Control.ContextMenu = new System.Windows.Forms.ContextMenu();
            try
            {
                // Column indexes follow the designer order: 0 number, 1 name, 2 group, 3 nominal
                // thickness, then 4 to 8 wet density, dry density, solid weight, solid volume and
                // viscosity. Decimal columns get the precision filter, name and group the
                // alphanumeric filter, number and thickness the digits-only filter.
                if (((DataGridView)sender).CurrentCell.ColumnIndex == 4 || ((DataGridView)sender).CurrentCell.ColumnIndex == 5 || ((DataGridView)sender).CurrentCell.ColumnIndex == 6 || ((DataGridView)sender).CurrentCell.ColumnIndex == 7 || ((DataGridView)sender).CurrentCell.ColumnIndex == 8)
                {
                    // The grid reuses its editing control between cells, so each handler is
                    // removed before being added to keep it attached only once.
                    e.Control.KeyPress -= new KeyPressEventHandler(TextboxPrecisionNumeric_KeyPress);
                    e.Control.KeyPress += new KeyPressEventHandler(TextboxPrecisionNumeric_KeyPress);
                }
                else if (((DataGridView)sender).CurrentCell.ColumnIndex == 1 || ((DataGridView)sender).CurrentCell.ColumnIndex == 2)
                {
                    e.Control.KeyPress -= new KeyPressEventHandler(TextboxAlphaNumeric_KeyPress);
                    e.Control.KeyPress += new KeyPressEventHandler(TextboxAlphaNumeric_KeyPress);
                }
                else if (((DataGridView)sender).CurrentCell.ColumnIndex == 0 || ((DataGridView)sender).CurrentCell.ColumnIndex == 3)
                {
                    e.Control.KeyPress -= new KeyPressEventHandler(TextboxNonPrecNumeric_KeyPress);
                    e.Control.KeyPress += new KeyPressEventHandler(TextboxNonPrecNumeric_KeyPress);
                }

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }


        }

        /// <summary>
        /// The key event handler used when creating precision unit values
        /// Allows for numbers and one period to be added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextboxPrecisionNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops the typed character, so IsValid true here means
            // reject. Digits, backspace (code 8), '.' and ',' are let through and mark the data
            // changed; any separator is rewritten to PaintAddin.culture's separator, and a second
            // separator is dropped when the text already holds '.' or ','. For example, with a
            // '.' culture typing ',' after "1" gives "1.", and another ',' in "1.5" is ignored.
            try
            {
                //Is the value inserted a number?
                bool IsValid = true;


                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.' || e.KeyChar == 8 || e.KeyChar == ',')
                {
                    if (PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                    {
                        if (e.KeyChar == '.' || e.KeyChar == ',')
                        {
                            // Rewriting the key keeps cell text in the form that btnSave_Click
                            // expects for PaintAddin.culture.
                            e.KeyChar = '.';
                        }
                    }
                    else
                    {
                        if (e.KeyChar == '.' || e.KeyChar == ',')
                        {
                            e.KeyChar = ',';
                        }
                    }
                    IsValid = false;
                    btnSave.Enabled = true;
                    //Is it a a period or a comma?
                    if (e.KeyChar == '.' || e.KeyChar == ',')
                    {
                        //Are there any other commas or perods?						
                        if ((((System.Windows.Forms.TextBox)(sender)).Text.Contains(",")) || ((TextBox)(sender)).Text.Contains("."))
                        {
                            IsValid = true;
                        }
                    }
                }
                //Allow for figures, one period and enter only
                if (IsValid)
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Non Precision Numeric Keypress event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextboxNonPrecNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts digits and backspace only and marks the data changed; any other character,
            // including '-', '.' or a letter, is dropped. Thickness input is also capped at five
            // characters by the column's MaxInputLength.
            try
            {
                //Is the value inserted a number?
                bool IsValid = true;


                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
                {
                    IsValid = false;
                    btnSave.Enabled = true;
                }
                //Allow for figures and backspace only
                if (IsValid)
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Alphanumeric Keypress event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextboxAlphaNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts ASCII letters, digits, space and backspace, and an accepted key enables
            // Save; punctuation and letters outside A to Z, such as '-' or 'é', are dropped.
            try
            {
                //Is the value inserted a letter, number or space?
                bool IsValid = true;

                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= 'a' && e.KeyChar <= 'z') || e.KeyChar == ' ' || e.KeyChar == 8)
                {
                    IsValid = false;
                    btnSave.Enabled = true;
                }
                //Allow for letters, figures, space and backspace only
                if (IsValid)
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This function dandles the key press event of the data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPaintSpecification_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Receives keys that reach the grid itself rather than an editing control. Escape
                // unsubscribes from the theme event, then Close raises FormClosing, which may ask
                // to save, and the form is disposed.
                if (e.KeyChar == (char)Keys.Escape)
                {
                    //Remove theme changed event handler
                    UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
                    Close();
                    this.Dispose();
                }
                else if (e.KeyChar == (char)Keys.Enter)
                {
                    // Enter runs the same save path as the Save button, passing the key event as
                    // its arguments.
                    this.btnSave_Click(sender, e);
                }
                else if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8
                    || e.KeyChar == ','
                    || (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                    || (e.KeyChar >= 'a' && e.KeyChar <= 'z')
                    || e.KeyChar == 8
                    || e.KeyChar == '.')
                {
                    btnSave.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This function checks for  the null condition
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>bool</returns>
        private bool RowIsNullOrEmpty(object obj)
        {
            try
            {
                // Null and the empty string count as empty; a non-string value such as an int
                // never equals "" and so counts as filled, and whitespace text counts as filled
                // too.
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
                PaintAddin.ErrorLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Handles the button save click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Two passes: the first rejects any row with an empty cell and returns before
                // touching the shared list or the station; the second rebuilds the shared list
                // from the grid and stores it.
                int iPaintNumber = 0;
                string strPaintColour = "";
                string strPaintGroup = "";
                int iNominalThickness = 0;
                double dWetDensity = 0;
                double dDryDensity = 0;
                double dWeightContents = 0;
                double dVolumeCaontents = 0;
                double dViscosity = 0;

                foreach (DataGridViewRow dataGridViewRow in dgvPaintSpecification.Rows)
                {
                    // The last row is the grid's new-row placeholder, which stays empty and is
                    // skipped in both passes.
                    if (dataGridViewRow.Index < dgvPaintSpecification.RowCount - 1)
                    {
                        if (RowIsNullOrEmpty(dataGridViewRow.Cells["Number"].Value) ||
                        RowIsNullOrEmpty(dataGridViewRow.Cells["Color"].Value) ||
                        RowIsNullOrEmpty(dataGridViewRow.Cells["Group"].Value) ||
                        RowIsNullOrEmpty(dataGridViewRow.Cells["NominalThickness"].Value) ||
                        RowIsNullOrEmpty(dataGridViewRow.Cells["WetDensity"].Value) ||
                        RowIsNullOrEmpty(dataGridViewRow.Cells["DryDensity"].Value) ||
                        RowIsNullOrEmpty(dataGridViewRow.Cells["SolidContentWeight"].Value) ||
                        RowIsNullOrEmpty(dataGridViewRow.Cells["SolidContentVolume"].Value) ||
                        RowIsNullOrEmpty(dataGridViewRow.Cells["ViscosityDIN4"].Value))
                        {
                            // The offending row is selected, and FAIL lets FormClosing keep the
                            // form open.
                            MessageBox.Show(ResManager.GetString("MSG_PAINTSPECIFICATION_INVALID_SAVE"), ResManager.GetString("MSG_PAINT_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            dataGridViewRow.Selected = true;
                            Result = SaveResult.FAIL;
                            return;
                        }
                    }

                }

                bool error=false;

                // The rows are parsed into a new list that replaces the shared one only after the
                // loop, so a parse exception part way leaves the shared list as it was; the catch
                // logs it, the station attribute is not written and the save fails.
                PaintSpecifications paintSpecificationsFromGrid = new PaintSpecifications();
                if (dgvPaintSpecification.RowCount > 0)
                {
                    #region GETTING VALUE FROM DATAGREIDVIEW
                    // The first pass already rejected null cells in these rows, so this null scan
                    // acts as a second guard.
                    for (int i = 0; i < dgvPaintSpecification.RowCount - 1; ++i)
                        {
                            for (int j = 0; j < dgvPaintSpecification.ColumnCount; j++)
                            {
                                if (dgvPaintSpecification.Rows[i].Cells[j].Value == null)
                                {
                                    error = true;
                                    break;
                                }
                            }
                            if (!error)
                            {
                                // Number and thickness hold digit-only text or the ints loaded
                                // from the station, which Convert.ToInt32 turns into int.
                                iPaintNumber = Convert.ToInt32(dgvPaintSpecification.Rows[i].Cells[0].Value);
                                strPaintColour = dgvPaintSpecification.Rows[i].Cells[1].Value.ToString();
                                strPaintGroup = dgvPaintSpecification.Rows[i].Cells[2].Value.ToString();
                                iNominalThickness = Convert.ToInt32(dgvPaintSpecification.Rows[i].Cells[3].Value);
                                // The text is normalized to PaintAddin.culture's separator before
                                // parsing with that culture: for a ',' culture "1.25" becomes
                                // "1,25" and parses to 1.25. The styles allow only a decimal point
                                // and group separators, so a sign or exponent such as "-1" throws
                                // FormatException, which the outer catch logs.
                                if (!PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                                {
                                    dWetDensity = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[4].Value.ToString().Replace('.', ','), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                    dDryDensity = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[5].Value.ToString().Replace('.', ','), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                    dWeightContents = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[6].Value.ToString().Replace('.', ','), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                    dVolumeCaontents = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[7].Value.ToString().Replace('.', ','), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                    dViscosity = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[8].Value.ToString().Replace('.', ','), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                }
                                else
                                {
                                    dWetDensity = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[4].Value.ToString().Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                    dDryDensity = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[5].Value.ToString().Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                    dWeightContents = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[6].Value.ToString().Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                    dVolumeCaontents = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[7].Value.ToString().Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                    dViscosity = (Double.Parse(dgvPaintSpecification.Rows[i].Cells[8].Value.ToString().Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands, PaintAddin.culture));
                                }
                                // Arguments follow the grid's column order; the new entry is
                                // appended to the new list.
                                PaintSpecification paintSpecificationObj = new PaintSpecification(iPaintNumber, strPaintColour, strPaintGroup, iNominalThickness, dWetDensity, dDryDensity, dWeightContents, dVolumeCaontents, dViscosity);
                                paintSpecificationsFromGrid.AddPaintSpecification(paintSpecificationObj);
                            }
                            else
                            {
                                // Besides the message, the ErrorProvider puts a blinking icon on
                                // the grid; the negative padding draws it inside the grid's left
                                // edge.
                                MessageBox.Show(ResManager.GetString("MSG_PP_NAME"), ResManager.GetString("MSG_INVALID_PAINT_SPEC"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                dgvPaintSpecification.Rows[i].Selected = true;
                                errpPaintSpecfication.SetError(dgvPaintSpecification, ResManager.GetString("MSG_INVALID_PAINT_SPEC_DATA"));
                                errpPaintSpecfication.SetIconAlignment(dgvPaintSpecification, ErrorIconAlignment.MiddleLeft);
                                errpPaintSpecfication.SetIconPadding(dgvPaintSpecification, -20);
                            }
                        }
                    #endregion
                        PaintAddin.paintSpecificationObj = paintSpecificationsFromGrid;
                        // The whole list is serialized at once and written only when serialization
                        // produced text and no row took the error branch; Save is then disabled so
                        // the form counts as saved.
                        string paintObject = "";
                        paintObject = retreiveObj.SerializeObject(PaintAddin.paintSpecificationObj);

                        if (paintObject != "" && !error)
                        {
                            stn.Attributes.Add("PaintSpecification", paintObject);
                            btnSave.Enabled = false;
                        }
                        Result = SaveResult.SUCCESS;
                }
                else
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_NO_PAINT_SPEC"));
                    Result = SaveResult.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                Result = SaveResult.FAIL;
            }
        }

        /// <summary>
        /// This function validates the cell value
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DataGridViewCellValidatingEventArgs</param>
        private void dgvPaintSpecification_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Runs before an edited value is committed; setting Cancel keeps the user in the cell.
            // Empty input passes here and is caught later by btnSave_Click.
            try
            {
                if (RowIsNullOrEmpty(e.FormattedValue))
                {
                    return;
                }

                // Rejects a number already used in another row. Other rows' values go through
                // Convert.ToInt32, where an empty cell gives 0: with rows numbered 1 and 2, typing
                // 2 in a third row is refused, and typing 0 clashes with any row whose number is
                // blank.
                if (e.ColumnIndex == 0)
                {
                    foreach (DataGridViewRow gridViewRow in ((DataGridView)sender).Rows)
                    {
                        if ((gridViewRow != null) && (gridViewRow.Index != e.RowIndex))
                        {
                            if (Convert.ToInt32(gridViewRow.Cells[e.ColumnIndex].Value).Equals(Convert.ToInt32(e.FormattedValue)))
                            {
                                ((DataGridView)sender).CurrentCell.Selected = true;
                                MessageBox.Show(ResManager.GetString("MSG_PAINTSPECIFICATION_EXIST"), ResManager.GetString("MSG_PAINT_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                            }
                        }
                    }
                }
                else if (e.ColumnIndex == 1)
                {
                    String paintName = e.FormattedValue.ToString();
                    // Rejects the name "none" in any letter case, such as "None" or "NONE", and
                    // keeps the cell in edit mode.
                    if (System.Text.RegularExpressions.Regex.Match(paintName, "^[N|n][O|o][N|n][E|e]$").Success)
                    {
                        //Error log
                        PaintAddin.OutputLog(LogMessageSeverity.Information,"Invalid paint name");
                        
                        // Error Messges
                        MessageBox.Show("Paint group can not None", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                    }
                    else
                    {
                        e.Cancel = false;
                    }


                }

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This function checks for mouse down event for the datagridview.
        /// On right click menu is displayed
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseEventArgs</param>
        private void dgvPaintSpecification_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only right-clicks on a row header open the menu. The hit test is kept in
                // hitTestInfo because DELETE_Click, COPY_Click and PASTE_Click act on the row it
                // names.
                if (e.Button == MouseButtons.Right)
                {
                    hitTestInfo = dgvPaintSpecification.HitTest(e.X, e.Y);
                    if ((hitTestInfo.ColumnIndex == -1) && (hitTestInfo.RowIndex != -1))
                    {
                        cmsPaintSpecification.Show(dgvPaintSpecification, e.Location);
                        // On the placeholder row there is nothing to delete or copy, and Paste is
                        // also disabled when the placeholder is the only row. Otherwise Paste
                        // keeps whatever state COPY_Click or InitializeEdit last set.
                        if (((DataGridView)sender).Rows[hitTestInfo.RowIndex].IsNewRow)
                        {
                            this.cmsPaintSpecification.Items["Delete"].Enabled = false;
                            this.cmsPaintSpecification.Items["Copy"].Enabled = false;
                            //If there is only a new row then paste is disabled
                            if (((DataGridView)sender).Rows.Count == 1)
                            {
                                this.cmsPaintSpecification.Items["Paste"].Enabled = false;
                            }

                        }
                        else
                        {
                            this.cmsPaintSpecification.Items["Delete"].Enabled = true;
                            this.cmsPaintSpecification.Items["Copy"].Enabled = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This funtion removes the selected row
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void DELETE_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView dataGridView = dgvPaintSpecification;
                // hitTestInfo is null until the first right-click on the grid.
                if (hitTestInfo != null)
                {
                    // The placeholder row cannot be removed, so it only gets a message.
                    if (dataGridView.Rows[hitTestInfo.RowIndex].IsNewRow == false)
                    {
                        // Removing the row that was copied detaches it and its Index becomes -1,
                        // which makes a later paste do nothing.
                        dataGridView.Rows.RemoveAt(hitTestInfo.RowIndex);
                        dataGridView.Refresh();
                        btnSave.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show(ResManager.GetString("MSG_PAINTSPECIFICATION_INVALID_SAVE"), ResManager.GetString("MSG_PAINT_SPECIFICATION"), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This function copies the selected data
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void COPY_Click(object sender, EventArgs e)
        {
            try
            {
                // copyrow is a reference to the grid row, not a snapshot: PASTE_Click reads its
                // cells when pasting, so edits made after copying are pasted too.
                DataGridViewRow copyrow = null;
                if (hitTestInfo != null)
                {
                    DataGridView dataGridView = dgvPaintSpecification;
                    copyrow = dataGridView.Rows[hitTestInfo.RowIndex];
                    // Only a row with all nine cells filled can be copied.
                    if (RowIsNullOrEmpty(copyrow.Cells["Number"].Value) ||
                        RowIsNullOrEmpty(copyrow.Cells["Color"].Value) ||
                        RowIsNullOrEmpty(copyrow.Cells["Group"].Value) ||
                        RowIsNullOrEmpty(copyrow.Cells["NominalThickness"].Value) ||
                        RowIsNullOrEmpty(copyrow.Cells["WetDensity"].Value) ||
                        RowIsNullOrEmpty(copyrow.Cells["DryDensity"].Value) ||
                        RowIsNullOrEmpty(copyrow.Cells["SolidContentWeight"].Value) ||
                        RowIsNullOrEmpty(copyrow.Cells["SolidContentVolume"].Value) ||
                        RowIsNullOrEmpty(copyrow.Cells["ViscosityDIN4"].Value))
                    {
                        MessageBox.Show(ResManager.GetString("MSG_PAINTSPECIFICATION_INVALID_COPY"), ResManager.GetString("MSG_PAINT_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        copyrow.Selected = true;
                    }
                    else
                    {
                        // Items[3] is the Paste item, after Delete, the separator and Copy in the
                        // menu's order. A NullReferenceException anywhere in this method is
                        // swallowed without logging.
                        row = copyrow;
                        ICopy = true;
                        this.cmsPaintSpecification.Items[3].Enabled = true;
                    }
                    dataGridView.Refresh();


                }
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This function pastes the selected row
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void PASTE_Click(object sender, EventArgs e)
        {
            try
            {

                // The row field starts as a new row that belongs to no grid, whose Index is -1, so
                // pasting before any copy does nothing even past these checks.
                if ((hitTestInfo != null) && row != null && ICopy)
                {
                    DataGridView dataGridView = dgvPaintSpecification;
                    if (row.Index != -1)
                    {
                        // The source row is checked again because it may have been edited since it
                        // was copied.
                        if (RowIsNullOrEmpty(row.Cells["Number"].Value) ||
                        RowIsNullOrEmpty(row.Cells["Color"].Value) ||
                        RowIsNullOrEmpty(row.Cells["Group"].Value) ||
                        RowIsNullOrEmpty(row.Cells["NominalThickness"].Value) ||
                        RowIsNullOrEmpty(row.Cells["WetDensity"].Value) ||
                        RowIsNullOrEmpty(row.Cells["DryDensity"].Value) ||
                        RowIsNullOrEmpty(row.Cells["SolidContentWeight"].Value) ||
                        RowIsNullOrEmpty(row.Cells["SolidContentVolume"].Value) ||
                        RowIsNullOrEmpty(row.Cells["ViscosityDIN4"].Value))
                        {
                            MessageBox.Show(ResManager.GetString("MSG_PAINTSPECIFICATION_INVALID_SAVE"), ResManager.GetString("MSG_PAINT_SPECIFICATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            row.Selected = true;
                            return;
                        }
                        if (row.Index != -1)
                        {
                            // Inserts a row at the right-clicked position based on the copied row,
                            // then sets each cell of the new row from the source. The source is
                            // held by reference, so if the insert lands above it and shifts its
                            // index, the loop still reads the right cells.
                            dataGridView.Rows.InsertCopy(row.Index, hitTestInfo.RowIndex);
                            foreach (DataGridViewCell objCell in row.Cells)
                            {
                                if (objCell.ColumnIndex == 0)
                                {
                                    // The number must stay unique, so the pasted row gets one more
                                    // than the current maximum instead of the copied number.
                                    dataGridView.Rows[hitTestInfo.RowIndex].Cells[objCell.ColumnIndex].Value = GetValidColorNumber();
                                }
                                else
                                {
                                    dataGridView.Rows[hitTestInfo.RowIndex].Cells[objCell.ColumnIndex].Value = objCell.Value;
                                }
                            }
                        }
                        dataGridView.Refresh();
                        btnSave.Enabled = true;
                    }
                }

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Gets the colour number
        /// </summary>
        /// <returns>int</returns>
        private int GetValidColorNumber()
        {
            // Returns one more than the largest number in the grid. Empty cells convert to 0, so
            // numbers 1, 2 and 5 with a blank placeholder give 6, and a grid with only blank rows
            // gives 1. The loop variable row hides the copied-row field of the same name, leaving
            // the field untouched. If a value fails to convert, the error is logged and the
            // maximum found so far is used.
            int iSelectedIndex = 0;
            try
            {
                foreach (DataGridViewRow row in dgvPaintSpecification.Rows)
                {
                    if (iSelectedIndex < Convert.ToInt32(row.Cells[0].Value))
                    {
                        iSelectedIndex = Convert.ToInt32(row.Cells[0].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return iSelectedIndex + 1;
        }

        /// <summary>
        /// This is the form closing event
        /// If there are any unsaved changes then proptem the user to save or not
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void PaintSpecificationGUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // An enabled Save button means unsaved changes. Yes saves and closes only when
                // validation passed, No closes without saving, and Cancel keeps the form open;
                // with nothing unsaved the form is just disposed.
                if (btnSave.Enabled == true)
                {
                    DialogResult res = MessageBox.Show(ResManager.GetString("MSG_PAINTSPECIFICATION_SAVECHANGES"), ResManager.GetString("MSG_PAINT_SPECIFICATION"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Yes)
                    {
                        // Saves through the normal path; the Result it leaves decides whether
                        // closing goes on.
                        btnSave_Click(sender, e);
                        if (Result == SaveResult.FAIL)
                        {
                            e.Cancel = true;
                        }
                        else if (Result == SaveResult.SUCCESS)
                        {
                            //Remove theme changed event handler
                            UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
                            this.Close();
                        }
                    }
                    //if clicked on NO button of savemessage pop up window then close the dialog window
                    if (res == DialogResult.No)
                    {
                        //Remove theme changed event handler
                        UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
                        this.Dispose();
                        this.Close();
                    }
                    if (res == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }

                }
                else
                {
                    this.Dispose();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This function handles the button close click
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            //Remove theme changed event handler
            UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            // Close raises FormClosing, which asks about unsaved changes before the form goes
            // away.
            this.Close();
        }

        /// <summary>
        /// Paint group is not a string and therefore it must be a combo sbox
        /// this is then populted when someone clicks on the cell
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DataGridViewCellEventArgs</param>
        private void dgvPaintSpecification_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Rows created by typing in the placeholder never went through LoadPaintGroups, so
                // the group list is filled when the cell is clicked. Unlike LoadPaintGroups this
                // only adds missing entries and leaves the cell's value alone; RowIndex -1 is a
                // header click and is ignored.
                if (e.ColumnIndex == ((DataGridView)sender).Columns["Group"].Index && e.RowIndex != -1)
                {
                    DataGridViewComboBoxCell comboboxcell = (DataGridViewComboBoxCell)((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex];
                    if (htPaintGroup == null)
                    {
                        VAClientImpl paintClient = new VAClientImpl();
                        htPaintGroup = paintClient.GetPaintGroups();
                    }

                    //Add none value also in the combo box 
                    if (!comboboxcell.Items.Contains(ResManager.GetString("ITEMNONEVALUE")))
                    {
                        comboboxcell.Items.Add(ResManager.GetString("ITEMNONEVALUE"));
                    }

                    foreach (string paintgroup in htPaintGroup.Keys)
                    {
                        if (!comboboxcell.Items.Contains(paintgroup))
                        {
                            comboboxcell.Items.Add(paintgroup);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }

        /// <summary>
        /// handle the cell leave event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPaintSpecification_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// handle the cell enter event for update "Solid ContentVolume" calculation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPaintSpecification_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                bool iRowSelectedToProcess = false;
                bool iSelectedWetdensity = false;
                bool iSelectedDrydensity = false;

                // Runs for the row of the cell being entered, so a new volume appears once the
                // user moves to another cell of that row or enters the row again. Cells 4, 5 and 6
                // are wet density, dry density and solid weight; empty or null cells leave their
                // flag false.
                if (e.ColumnIndex != -1)
                {
                    for (int i = 4; i <= 6; ++i)
                    {

                        if (dgvPaintSpecification.Rows[e.RowIndex].Cells[i].Value != null)
                        {
                            if (dgvPaintSpecification.Rows[e.RowIndex].Cells[i].Value.ToString() != "")
                            {
                                switch (i.ToString())
                                {
                                    case "4":
                                        strDensityWet = dgvPaintSpecification.Rows[e.RowIndex].Cells[i].Value.ToString().Replace(",", ".");
                                        iSelectedWetdensity = true;
                                        break;
                                    case "5":
                                        strDensityDry = dgvPaintSpecification.Rows[e.RowIndex].Cells[i].Value.ToString().Replace(",", ".");
                                        iSelectedDrydensity = true;
                                        break;
                                    case "6":
                                        strSolidContentWt = dgvPaintSpecification.Rows[e.RowIndex].Cells[i].Value.ToString().Replace(",", ".");
                                        iRowSelectedToProcess = true;
                                        break;
                                }
                            }
                        }
                    }
                }
                // The volume is written only when all three inputs were read: volume = weight ×
                // wet density ÷ dry density, rounded to two decimals. For example weight 60, wet
                // 1.2 and dry 1.5 give 60 × 0.8 = 48.
                if (iSelectedDrydensity == true)
                {
                    if (iSelectedWetdensity == true)
                    {
                        if (iRowSelectedToProcess == true)
                        {
                            if (strSolidContentWt != "" && strDensityDry != "" && strDensityWet != "")
                            {
                                // The texts, with periods as separators, are parsed with the
                                // invariant culture, whatever the thread's current culture.
                                double solidContentWt = double.Parse(strSolidContentWt.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                double densityDry = double.Parse(strDensityDry.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                double densityWet = double.Parse(strDensityWet.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                double resultLtr = (solidContentWt * (densityWet / densityDry));
                                // The result is written as text with PaintAddin.culture's
                                // separator, the form btnSave_Click expects.
                                if (!PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                                {
                                    dgvPaintSpecification.Rows[e.RowIndex].Cells[7].Value = System.Math.Round(resultLtr, 2).ToString().Replace(".", ",");
                                }
                                else
                                {
                                    dgvPaintSpecification.Rows[e.RowIndex].Cells[7].Value = System.Math.Round(resultLtr, 2).ToString().Replace(",", ".");
                                }
                            }
                            else
                            {
                                double solidContentWt = 0;
                                if (!PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                                {
                                    dgvPaintSpecification.Rows[e.RowIndex].Cells[7].Value = solidContentWt.ToString().Replace(".", ",");
                                }
                                else
                                {
                                    dgvPaintSpecification.Rows[e.RowIndex].Cells[7].Value = solidContentWt.ToString().Replace(",", ".");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// method to update the value of "Solid Content ltr" column on the basis of the other column values at time of loading in the grid or load paintObject from station.
        /// </summary>
        private void UpdateSolidContentVolume()
        {
            try
            {
                // Same calculation as CellEnter applied to every row; rows missing any of the
                // three inputs keep their current volume.
                foreach (DataGridViewRow row in dgvPaintSpecification.Rows)
                {
                    if (row.Cells["SolidContentWeight"].Value != null && row.Cells["SolidContentWeight"].Value.ToString() != "" && row.Cells["DryDensity"].Value != null && row.Cells["DryDensity"].Value.ToString() != "" && row.Cells["WetDensity"].Value != null && row.Cells["WetDensity"].Value.ToString() != "")
                    {
                        double solidContentWt = double.Parse(row.Cells["SolidContentWeight"].Value.ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                        double densityDry = double.Parse(row.Cells["DryDensity"].Value.ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                        double densityWet = double.Parse(row.Cells["WetDensity"].Value.ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                        double resultLtr = (solidContentWt * (densityWet / densityDry));
                        if (!PaintAddin.culture.NumberFormat.NumberDecimalSeparator.ToString().Equals("."))
                        {
                            row.Cells[7].Value = System.Math.Round(resultLtr, 2).ToString().Replace(".", ",");
                        }
                        else
                        {
                            row.Cells[7].Value = System.Math.Round(resultLtr, 2).ToString().Replace(",", ".");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }


        #endregion

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider and the context menu, which were created with it,
            // so disposing it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgvPaintSpecification;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ErrorProvider errpPaintSpecfication;
        private System.Windows.Forms.ContextMenuStrip cmsPaintSpecification;
        private System.Windows.Forms.ToolStripMenuItem DELETE;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private System.Windows.Forms.ToolStripMenuItem COPY;
        /// <summary>
        /// Item names are the keys used with cmsPaintSpecification.Items; PASTE is also reached as
        /// Items[3].
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem PASTE;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// AddRange in InitializeComponent adds these columns in this order, which fixes the
        /// indexes 0 to 8 used by number in EditingControlShowing, btnSave_Click, CellEnter and
        /// PASTE_Click.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Number;
        private System.Windows.Forms.DataGridViewTextBoxColumn Color;
        private System.Windows.Forms.DataGridViewComboBoxColumn Group;
        private System.Windows.Forms.DataGridViewTextBoxColumn NominalThickness;
        private System.Windows.Forms.DataGridViewTextBoxColumn WetDensity;
        private System.Windows.Forms.DataGridViewTextBoxColumn DryDensity;
        private System.Windows.Forms.DataGridViewTextBoxColumn SolidContentWeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn SolidContentVolume;
        private System.Windows.Forms.DataGridViewTextBoxColumn ViscosityDIN4;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvPaintSpecification = new System.Windows.Forms.DataGridView();
            this.Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Color = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Group = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.NominalThickness = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WetDensity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DryDensity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SolidContentWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SolidContentVolume = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ViscosityDIN4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.errpPaintSpecfication = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmsPaintSpecification = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.COPY = new System.Windows.Forms.ToolStripMenuItem();
            this.PASTE = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPaintSpecification)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errpPaintSpecfication)).BeginInit();
            this.cmsPaintSpecification.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(888, 300);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.dgvPaintSpecification, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 264F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(888, 300);
            this.tableLayoutPanel1.TabIndex = 5;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // dgvPaintSpecification
            // 
            this.dgvPaintSpecification.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPaintSpecification.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPaintSpecification.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgvPaintSpecification.BackgroundColor = System.Drawing.Color.White;
            this.dgvPaintSpecification.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPaintSpecification.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvPaintSpecification.ColumnHeadersHeight = 45;
            this.dgvPaintSpecification.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvPaintSpecification.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Number,
            this.Color,
            this.Group,
            this.NominalThickness,
            this.WetDensity,
            this.DryDensity,
            this.SolidContentWeight,
            this.SolidContentVolume,
            this.ViscosityDIN4});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPaintSpecification.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvPaintSpecification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPaintSpecification.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvPaintSpecification.Location = new System.Drawing.Point(3, 3);
            this.dgvPaintSpecification.MultiSelect = false;
            this.dgvPaintSpecification.Name = "dgvPaintSpecification";
            this.dgvPaintSpecification.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPaintSpecification.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvPaintSpecification.RowHeadersWidth = 30;
            this.dgvPaintSpecification.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPaintSpecification.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvPaintSpecification.RowTemplate.Height = 21;
            this.dgvPaintSpecification.Size = new System.Drawing.Size(882, 258);
            this.dgvPaintSpecification.TabIndex = 1;
            this.dgvPaintSpecification.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPaintSpecification_CellClick);
            this.dgvPaintSpecification.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPaintSpecification_CellEnter);
            this.dgvPaintSpecification.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPaintSpecification_CellLeave);
            this.dgvPaintSpecification.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvPaintSpecification_CellValidating);
            this.dgvPaintSpecification.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvPaintSpecification_EditingControlShowing);
            this.dgvPaintSpecification.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvPaintSpecification_KeyPress);
            this.dgvPaintSpecification.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvPaintSpecification_MouseDown);
            // 
            // Number
            // 
            this.Number.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "N0";
            dataGridViewCellStyle6.NullValue = null;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Number.DefaultCellStyle = dataGridViewCellStyle6;
            this.Number.HeaderText = "No";
            this.Number.MinimumWidth = 30;
            this.Number.Name = "Number";
            this.Number.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Number.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Number.ToolTipText = "Color number";
            this.Number.Width = 30;
            // 
            // Color
            // 
            this.Color.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Format = "string";
            dataGridViewCellStyle7.NullValue = null;
            this.Color.DefaultCellStyle = dataGridViewCellStyle7;
            this.Color.HeaderText = "Name";
            this.Color.Name = "Color";
            this.Color.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Color.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Color.ToolTipText = "Name of the color";
            // 
            // Group
            // 
            this.Group.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.Format = "string";
            this.Group.DefaultCellStyle = dataGridViewCellStyle8;
            this.Group.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Group.HeaderText = "Group";
            this.Group.MinimumWidth = 120;
            this.Group.Name = "Group";
            this.Group.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Group.Width = 120;
            // 
            // NominalThickness
            // 
            this.NominalThickness.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.Format = "N0";
            dataGridViewCellStyle9.NullValue = null;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.NominalThickness.DefaultCellStyle = dataGridViewCellStyle9;
            this.NominalThickness.HeaderText = "Nominal Thickness [µm]";
            this.NominalThickness.MaxInputLength = 5;
            this.NominalThickness.Name = "NominalThickness";
            this.NominalThickness.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.NominalThickness.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // WetDensity
            // 
            this.WetDensity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.Format = "N2";
            dataGridViewCellStyle10.NullValue = null;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.WetDensity.DefaultCellStyle = dataGridViewCellStyle10;
            this.WetDensity.HeaderText = "Wet Density [g/cm3]";
            this.WetDensity.MaxInputLength = 5;
            this.WetDensity.Name = "WetDensity";
            this.WetDensity.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.WetDensity.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DryDensity
            // 
            this.DryDensity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.Format = "N2";
            dataGridViewCellStyle11.NullValue = null;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DryDensity.DefaultCellStyle = dataGridViewCellStyle11;
            this.DryDensity.HeaderText = "Dry Density [g/cm3]";
            this.DryDensity.MaxInputLength = 5;
            this.DryDensity.Name = "DryDensity";
            this.DryDensity.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DryDensity.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SolidContentWeight
            // 
            this.SolidContentWeight.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.Format = "N2";
            dataGridViewCellStyle12.NullValue = null;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SolidContentWeight.DefaultCellStyle = dataGridViewCellStyle12;
            this.SolidContentWeight.HeaderText = "Solid Content % weight";
            this.SolidContentWeight.MaxInputLength = 5;
            this.SolidContentWeight.Name = "SolidContentWeight";
            this.SolidContentWeight.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SolidContentWeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SolidContentVolume
            // 
            this.SolidContentVolume.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.Format = "N2";
            dataGridViewCellStyle13.NullValue = null;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SolidContentVolume.DefaultCellStyle = dataGridViewCellStyle13;
            this.SolidContentVolume.HeaderText = "Solid Content % volume";
            this.SolidContentVolume.MaxInputLength = 5;
            this.SolidContentVolume.Name = "SolidContentVolume";
            this.SolidContentVolume.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SolidContentVolume.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ViscosityDIN4
            // 
            this.ViscosityDIN4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.Format = "N2";
            dataGridViewCellStyle14.NullValue = null;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ViscosityDIN4.DefaultCellStyle = dataGridViewCellStyle14;
            this.ViscosityDIN4.HeaderText = "Viscosity DIN4 [s]";
            this.ViscosityDIN4.MaxInputLength = 5;
            this.ViscosityDIN4.Name = "ViscosityDIN4";
            this.ViscosityDIN4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ViscosityDIN4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 267);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(882, 30);
            this.panel2.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(802, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSave.Location = new System.Drawing.Point(720, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // errpPaintSpecfication
            // 
            this.errpPaintSpecfication.BlinkRate = 500;
            this.errpPaintSpecfication.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errpPaintSpecfication.ContainerControl = this;
            // 
            // cmsPaintSpecification
            // 
            this.cmsPaintSpecification.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cmsPaintSpecification.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DELETE,
            this.Separator1,
            this.COPY,
            this.PASTE});
            this.cmsPaintSpecification.Name = "cmsPaintSpecification";
            this.cmsPaintSpecification.Size = new System.Drawing.Size(106, 76);
            // 
            // DELETE
            // 
            this.DELETE.Name = "DELETE";
            this.DELETE.Size = new System.Drawing.Size(105, 22);
            this.DELETE.Text = "Delete";
            this.DELETE.Click += new System.EventHandler(this.DELETE_Click);
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new System.Drawing.Size(102, 6);
            // 
            // COPY
            // 
            this.COPY.Name = "COPY";
            this.COPY.Size = new System.Drawing.Size(105, 22);
            this.COPY.Text = "Copy";
            this.COPY.Click += new System.EventHandler(this.COPY_Click);
            // 
            // PASTE
            // 
            this.PASTE.Name = "PASTE";
            this.PASTE.Size = new System.Drawing.Size(105, 22);
            this.PASTE.Text = "Paste";
            this.PASTE.Click += new System.EventHandler(this.PASTE_Click);
            // 
            // PaintSpecificationGUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(888, 300);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PaintSpecificationGUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Paint Specification";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PaintSpecificationGUI_FormClosing);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPaintSpecification)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errpPaintSpecfication)).EndInit();
            this.cmsPaintSpecification.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The different save results
        /// </summary>
        public enum SaveResult
        {
            /// <summary>
            /// SUCCESS is the zero value, so Result reads SUCCESS before any save has run.
            /// </summary>
            SUCCESS,
            FAIL,
        }
    }
}
