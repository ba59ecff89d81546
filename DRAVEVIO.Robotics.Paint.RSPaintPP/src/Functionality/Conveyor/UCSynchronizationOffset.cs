/*
 * Shows the conveyor's connections in a sorted drop-down and lets the user edit the selected
 * connection's synchronization switch offset in millimetres. Apply writes the offset back in
 * metres. The constructor builds the controls, then fills the list. Selecting a connection loads
 * its offset into the numeric box. Any edit enables Apply, while every write made by the code
 * detaches ValueChanged first, so only user edits enable Apply. Close unsubscribes from theme
 * changes and asks the property browser to close the editor.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Conveyor
{
    public partial class UCSynchronizationOffset : SettingEditor
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public UCSynchronizationOffset()
            : base()
        {
            InitializeComponent();
            UpdateDataToControls();
        }
        #endregion

        public override string Title
        {
            get
            {
                return ResManager.GetString("TITLE_SYNSWITCHOFFSET");
            }
        }

        #region private function

        /// <summary>
        /// Sets localized captions, fills the list and selects the first entry. With no
        /// connections, a placeholder item is added, the offset box is disabled and the method
        /// returns before any of the steps that follow the check.
        /// </summary>
        private void UpdateDataToControls()
        {
            lblConnections.Text = ResManager.GetString("MSG_CONVEYORCONNECTIONS");
            lblSynchornizationOffset.Text = ResManager.GetString("MSG_SWITCHOFFSET");
            btnOK.Text = ResManager.GetString("BTN_APPLY");
            btnCancel.Text = ResManager.GetString("BTN_CLOSE");
            DRAVEVIO.Robotics.RobotStudio.Stations.Conveyor cnv = ConveyorFunctions.GetConveyor();
            if (cnv != null)
            {
                foreach (ConveyorConnection mConnection in cnv.Layout.ConveyorConnections)
                {
                    cbSelectConnection.Items.Add(mConnection);
                }
                if (cnv.Layout.ConveyorConnections.Count == 0)
                {
                    cbSelectConnection.Items.Add("MSG_CONVEYOR_CONNECTIONS");
                    numOffset.Enabled = false;
                    return;
                }
                // Setting index 0 raises SelectedIndexChanged, which loads that connection's
                // offset. Because the list is sorted, index 0 is the first connection in text
                // order.
                cbSelectConnection.SelectedIndex = 0;
            }
            btnOK.Enabled = false;
            this.BackColor = UIHelper.GetRSBackGroundColor();
            UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);

        }

        void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

      
        #region control handler function

        private void btnOK_Click(object sender, EventArgs e)
        {
            ConveyorConnection mConnection = cbSelectConnection.SelectedItem as ConveyorConnection;
            if (mConnection != null)
                {
                    // The box holds millimetres and the property holds metres: 250.00 in the box
                    // is stored as 0.25.
                    mConnection.SynchronizationSwitchOffset = Convert.ToDouble(numOffset.Value / 1000, System.Globalization.CultureInfo.InvariantCulture);
                    btnOK.Enabled = false;
                    // The box is refreshed from the stored property with the handler detached, so
                    // it shows what was stored without enabling Apply again.
                    numOffset.ValueChanged -= numOffset_ValueChanged;
                    numOffset.Value = Convert.ToDecimal(mConnection.SynchronizationSwitchOffset * 1000);
                    numOffset.ValueChanged += numOffset_ValueChanged;
                }
        }

        private void cbSelectConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            numOffset.ValueChanged -= numOffset_ValueChanged;
            ConveyorConnection mConnection = cbSelectConnection.SelectedItem as ConveyorConnection;
            if (mConnection != null)
            {
                // Converts metres back to millimetres for display. NumericUpDown throws if the
                // result falls outside the box's ±10,000,000 range.
                numOffset.Value = Convert.ToDecimal(mConnection.SynchronizationSwitchOffset * 1000);
            }
            numOffset.ValueChanged += numOffset_ValueChanged;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A new delegate still removes the earlier subscription, because delegates to the same
            // method on the same instance compare equal.
            UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            PaintAddin.browserWindow.CloseAdvancePropertiesSettingEditor();
        }

        private void numOffset_ValueChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
        }

        private void numOffset_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enables Apply for a digit, backspace, comma or minus. Other keys leave Apply as it
            // is, and no key is blocked, since Handled is never set.
            if (!((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '\b' && e.KeyChar != ',') && e.KeyChar != '-'))
            {
                btnOK.Enabled = true;
            }
        }
        #endregion
        #endregion 


    }
}
