/*
 * User control that edits one brush device: its unit, the paint mapping's brush map type, and a
 * grid of three, four or five channels with a name, max and min each. UpdateDataToControls fills
 * the labels and values from BrushDevice and PaintController, then checks the radio button that
 * matches the device's channel count; that button's handler builds the channel list and the grid.
 * Each grid row keeps its channel object in Tag, and each numeric cell keeps a bool error flag in
 * Tag. CellValidating sets that flag and ValidateRow reports overall validity through
 * SendDataChanged. UpdateDataFromControls copies the grid back into the same channel objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio.UI;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class UCConfigureChannel : UCBase
    {
        private IBrushDevice mBrushDevice;
        /// <summary>
        /// Must be set before UpdateDataToControls or any radio handler runs, because UpdateUI and
        /// PopulateChannels read its members directly.
        /// </summary>
        public IBrushDevice BrushDevice
        {
            get { return mBrushDevice; }
            set { mBrushDevice = value; }
        }

        /// <summary>
        /// Either the device's own channel list (when its count matches the chosen radio button) or
        /// a fresh list of defaults built by PopulateChannels.
        /// </summary>
        private IList<IBrushChannel> mChannels = new List<IBrushChannel>();
        public IList<IBrushChannel> Channels
        {
            get { return mChannels; }
            set { mChannels = value; }
        }

        /// <summary>
        /// Result of the latest cell check in dgvChannels_CellValidating; it is copied into the
        /// edited cell's Tag, where ValidateRow reads it.
        /// </summary>
        bool mError = false;

        PaintController controller;
        /// <summary>
        /// Needed by both UpdateUI and UpdateDataFromControls, which read and write
        /// PaintMappings.BrushMapType through it.
        /// </summary>
        public PaintController PaintController
        {
            get { return controller; }
            set { controller = value; }
        }


        public UCConfigureChannel()
        {
            InitializeComponent();
            this.BackColor = UIHelper.GetBackGroundColor();
        }

        /// <summary>
        /// Writes the control state back: the map type, the unit, then every channel object carried
        /// in a row Tag, with the grid's name, max and min copied into it.
        /// </summary>
        public override void UpdateDataFromControls()
        {
            // Enum.Parse needs the selected text to be a BrushMapType name; UpdateUI selects the
            // item by the current mapping's enum name, so an unchanged value round-trips.
            BrushMapType brushMapType = (BrushMapType)Enum.Parse(typeof(BrushMapType), comboBox1.SelectedItem.ToString());
            PaintController.PaintMappings.BrushMapType = brushMapType;

            mBrushDevice.Unit = cbDeviceUnit.SelectedItem.ToString();

            // Channels can be the device's own list, so clearing it also empties that list; the
            // row Tags still reference the same channel objects, which are re-added below in grid
            // order.
            Channels.Clear();
            foreach (DataGridViewRow row in dgvChannels.Rows)
            {
                if (row.Tag != null)
                {
                    BrushChannel item = row.Tag as BrushChannel;
                    if (item != null)
                    {
                        item.Name = row.Cells["dgvName"].Value.ToString();

                        object maxValue = row.Cells["dgvMaxValue"].Value;
                        if (maxValue != null)
                        {
                            int iMaxValue;
                            // When the cell text is not an int, TryParse yields 0, so the
                            // channel's Max becomes 0; the same holds for Min below.
                            int.TryParse(maxValue.ToString(), out iMaxValue);
                            item.Max = iMaxValue;
                        }

                        if (row.Cells["dgvMinValue"].Value != null)
                        {
                            int iMinValue;
                            int.TryParse(row.Cells["dgvMinValue"].Value.ToString(), out iMinValue);
                            item.Min = iMinValue;
                        }

                        Channels.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Walks every row and sends false on the first bad row, or true only when all rows pass.
        /// EditedFormattedValue is read so that text still being edited counts.
        /// </summary>
        public void ValidateRow()
        {
            foreach (DataGridViewRow row in dgvChannels.Rows)
            {
                // The Tag casts rely on PopulateGrid having set both numeric cell Tags to false
                // for every row, and on CellValidating keeping them as bools.
                if ((bool)row.Cells["dgvMaxValue"].Tag || (bool)row.Cells["dgvMinValue"].Tag
                    || row.Cells["dgvMaxValue"].EditedFormattedValue == null || row.Cells["dgvMinValue"].EditedFormattedValue == null
                    || string.IsNullOrEmpty(row.Cells["dgvMaxValue"].EditedFormattedValue.ToString()) || string.IsNullOrEmpty(row.Cells["dgvMinValue"].EditedFormattedValue.ToString()))
                {
                    this.SendDataChanged(false);
                    return;
                }

                // Rejects a row whose min exceeds its max, for example min "500" with max "300";
                // equal values pass.
                if (Convert.ToDouble(row.Cells["dgvMinValue"].EditedFormattedValue.ToString()) > Convert.ToDouble(row.Cells["dgvMaxValue"].EditedFormattedValue.ToString()))
                {
                    this.SendDataChanged(false);
                    return;
                }
            }
            this.SendDataChanged(true);
        }

        /// <summary>
        /// Order matters: labels and headers are localized first, then the values are shown, and
        /// finally a radio button is checked, which rebuilds Channels and the grid through its
        /// CheckedChanged handler.
        /// </summary>
        private void UpdateUI()
        {
            lblBrushDevice.Text = ResManager.GetString("MSG_BRUSHDEVICE");
            lblUnit.Text = ResManager.GetString("MSG_DEVICEUNIT");
            lblBrushMapType.Text = ResManager.GetString("MSG_BRUSHMAPTYPE");
            lbChannelType.Text = ResManager.GetString("MSG_CHANNELSTYPE");

            gbChannels.Text = ResManager.GetString("MSG_CHANNELS");

            DataGridViewColumn col = dgvChannels.Columns["dgvName"];
            if (col != null)
            {
                col.HeaderText = ResManager.GetString("MSG_NAME");
            }

            col = dgvChannels.Columns["dgvMaxValue"];
            if (col != null)
            {
                col.HeaderText = ResManager.GetString("MSG_MAXVALUE");
            }

            col = dgvChannels.Columns["dgvMinValue"];
            if (col != null)
            {
                col.HeaderText = ResManager.GetString("MSG_MINVALUE");
            }

            txtBrushDevice.Text = mBrushDevice.Name;
            txtBrushDevice.ReadOnly = true;

            cbDeviceUnit.SelectedItem = mBrushDevice.Unit;
            comboBox1.SelectedItem = PaintController.PaintMappings.BrushMapType.ToString();

            // With a count of 3, 4 or 5 the matching PopulateChannels case reuses this same list,
            // so the grid shows the device's stored channels rather than defaults.
            Channels = mBrushDevice.Channels;

            // Find out if imported EDS has 3,4 or 5 channels.
            if (Channels.Count == 3)
            {
                rbThree.Checked = true;
            }
            else if (Channels.Count == 4)
            {
                rbFour.Checked = true;
            }
            else if (Channels.Count == 5)
            {
                rbFive.Checked = true;
            }
        }

        public override void UpdateDataToControls()
        {
            UpdateUI();
        }

        /// <summary>
        /// Checks only Max and Min cells; header rows and the name column return at once.
        /// </summary>
        private void dgvChannels_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0 || dgvChannels.Rows.Count < e.RowIndex || ((DataGridView)sender).Columns["dgvName"].Index == e.ColumnIndex)
            {
                return;
            }

            string newInteger = Convert.ToString(e.FormattedValue);

            // The flag and error text go to the current cell, which is the cell being validated
            // while the user leaves it.
            DataGridViewCell cell = ((DataGridView)sender).CurrentCell;

            cell.ErrorText = "";
            mError = false;

            // Validate integer
            if (newInteger.Length > 0)
            {
                // Only digits with an optional leading '-' pass, so a value like "-5" is accepted
                // here. An empty entry skips this check and leaves the error flag false, but
                // ValidateRow still rejects it as empty.
                if (!Regex.IsMatch(newInteger, @"^-?[0-9]+$"))
                {
                    cell.ErrorText = ResManager.GetString("MSG_ERROR_INFO");

                    mError = true;
                }
            }

            // Stores the flag for ValidateRow; UpdateCellErrorText makes the grid repaint the
            // error icon at once.
            cell.Tag = mError;
            ((DataGridView)sender).UpdateCellErrorText(e.ColumnIndex, e.RowIndex);
            ValidateRow();
        }

        /// <summary>
        /// CheckedChanged fires on both the button being cleared and the one being set, so only the
        /// newly checked button rebuilds the list and grid.
        /// </summary>
        private void rbThree_CheckedChanged(object sender, EventArgs e)
        {
            if (rbThree.Checked)
            {
                PopulateChannels("three");
                PopulateGrid();
            }
        }

        private void rbFour_CheckedChanged(object sender, EventArgs e)
        {
            if (rbFour.Checked)
            {
                PopulateChannels("four");
                PopulateGrid();
            }
        }

        private void rbFive_CheckedChanged(object sender, EventArgs e)
        {
            if (rbFive.Checked)
            {
                PopulateChannels("five");
                PopulateGrid();
            }
        }

        /// <summary>
        /// Populate Channels to default
        /// </summary>
        /// <param name="channelType">3,4 or 5 channel</param>
        private void PopulateChannels(string channelType)
        {
            IList<IBrushChannel> channels = new List<IBrushChannel>();
            switch (channelType)
            {
                case "three":
                    if (mBrushDevice.Channels.Count == 3)
                    {
                        channels = mBrushDevice.Channels;
                    }
                    else
                    {
                        BrushChannel fluidPressure = new BrushChannel(ResManager.GetString("Fluid"), "", 300, 0);
                        BrushChannel atomPressure = new BrushChannel(ResManager.GetString("Atom"), "", 400, 0);
                        BrushChannel shapeAir = new BrushChannel(ResManager.GetString("Shape"), "", 500, 0);

                        channels.Add(fluidPressure);
                        channels.Add(atomPressure);
                        channels.Add(shapeAir);
                    }
                    Channels = channels;
                    break;
                case "four":
                    if (mBrushDevice.Channels.Count == 4)
                    {
                        channels = mBrushDevice.Channels;
                    }
                    else
                    {
                        BrushChannel fluidPressure = new BrushChannel(ResManager.GetString("Fluid"), "", 300, 0);
                        BrushChannel atomPressure = new BrushChannel(ResManager.GetString("Atom"), "", 400, 0);
                        BrushChannel shapeAir = new BrushChannel(ResManager.GetString("Shape"), "", 500, 0);
                        BrushChannel shapeAir2 = new BrushChannel(ResManager.GetString("Shape2"), "", 500, 0);

                        channels.Add(fluidPressure);
                        channels.Add(atomPressure);
                        channels.Add(shapeAir);
                        channels.Add(shapeAir2);
                    }
                    Channels = channels;
                    break;
                case "five":
                    if (mBrushDevice.Channels.Count == 5)
                    {
                        channels = mBrushDevice.Channels;
                    }
                    else
                    {
                        BrushChannel fluidPressure = new BrushChannel(ResManager.GetString("Fluid"), "", 300, 0);
                        BrushChannel atomPressure = new BrushChannel(ResManager.GetString("Atom"), "", 400, 0);
                        BrushChannel shapeAir = new BrushChannel(ResManager.GetString("Shape"), "", 500, 0);
                        BrushChannel shapeAir2 = new BrushChannel(ResManager.GetString("Shape2"), "", 500, 0);
                        BrushChannel highVoltage = new BrushChannel(ResManager.GetString("HighVolt"), "", 400, 0);

                        channels.Add(fluidPressure);
                        channels.Add(atomPressure);
                        channels.Add(shapeAir);
                        channels.Add(shapeAir2);
                        channels.Add(highVoltage);
                    }
                    Channels = channels;
                    break;
            }
        }

        /// <summary>
        /// Populates Grid
        /// </summary>
        private void PopulateGrid()
        {
            dgvChannels.Rows.Clear();
            int i = 0;

            foreach (var channel in Channels)
            {
                dgvChannels.Rows.Add();
                dgvChannels.Rows[i].Cells["dgvName"].Value = channel.Name;
                dgvChannels.Rows[i].Cells["dgvMaxValue"].Value = channel.Max;
                dgvChannels.Rows[i].Cells["dgvMinValue"].Value = channel.Min;
                // Both error flags start false so ValidateRow's bool casts succeed before any cell
                // has been validated.
                dgvChannels.Rows[i].Cells["dgvMaxValue"].Tag = false;
                dgvChannels.Rows[i].Cells["dgvMinValue"].Tag = false;
                // UpdateDataFromControls finds the channel to update through this Tag.
                dgvChannels.Rows[i].Tag = channel;
                i++;
            }
        }

        private void dgvChannels_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // The grid can reuse one editing control across cells, so the handler is removed
                // before it is added; this keeps exactly one subscription however often editing
                // starts.
                if (((DataGridView)sender).CurrentCell.OwningColumn.Name != "dgvName")
                {
                    e.Control.KeyPress -= new KeyPressEventHandler(this.TextboxNumeric_KeyPress);
                    e.Control.KeyPress += new KeyPressEventHandler(this.TextboxNumeric_KeyPress);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Validate the key pressed
        /// </summary>
        /// <param name="sender"> object which casted the event</param>
        /// <param name="e">eventArgs</param>
        private void TextboxNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The handler can stay attached while the editing control serves the name column,
                // so the column is checked again on every key.
                if (this.dgvChannels.Columns[this.dgvChannels.CurrentCell.ColumnIndex].Name != "dgvName")
                {
                    bool isErrorInput = true;

                    // Check if input is number or '.' or backspace
                    if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == 46)
                    { // Backspace is not disabled
                        isErrorInput = false; // Accepted input by rule
                    }

                    if (isErrorInput)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                        string strTemportary = string.Empty;

                        if (e.KeyChar != 8)
                        { // if not backSpace
                            // Predicts the text after the key by appending it, for example "30"
                            // plus '5' gives "305". If that value is above
                            // Constants.MaxFluidPressureValue or below
                            // Constants.MinBrushChannelValue, the box is emptied.
                            strTemportary = ((TextBox)sender).Text + e.KeyChar.ToString();
                            if ((Double.Parse(strTemportary)) > Constants.MaxFluidPressureValue || (Double.Parse(strTemportary)) < Constants.MinBrushChannelValue)
                            {
                                ((TextBox)sender).Text = "";
                            }
                        }
                        else
                        {
                            strTemportary = ((TextBox)sender).Text;
                        }

                        // Helper.CheckNumberValidity gets the predicted text by ref and can still
                        // block the key; backspace skips this check.
                        if (e.KeyChar != 8 && !Helper.CheckNumberValidity(ref strTemportary))
                        {
                            e.Handled = true;
                        }

                    }
                }
                else if (this.dgvChannels.Columns[this.dgvChannels.CurrentCell.ColumnIndex].Name == "dgvName")
                {
                    if (e.KeyChar == 60 || e.KeyChar == 62 || e.KeyChar == 39)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }


    }
}
