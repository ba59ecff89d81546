/*
 * Lets the user pick one conveyor connection of the station's conveyor and edit its
 * synchronization switch offset, which the numeric box shows in millimetres. The connection list
 * is rebuilt on every activation. Choosing an entry loads that connection's stored offset,
 * multiplied by 1000, into the box. Any value change or edit keystroke enables Apply, which writes
 * the box value divided by 1000 back to the connection and then disables Apply again. Whenever the
 * code itself sets the box value, it first detaches the ValueChanged handler so the refresh is not
 * taken as a user edit.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Globalization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class UCSynchronizationOffset : UCBase
    {
        public UCSynchronizationOffset()
        {
            InitializeComponent();           
        }

        public override void ActivateControl()
        {
            UpdateDataToControls();
        }

        public override void DeactivateControl()
        {
            UIManager.Instance.SetTabVisibilty(false);
        }

        public override void UpdateDataToControls()
        {
            // Set control strings via resource manager for multi-language
            this.ControlHeaderText = ResManager.GetString("TITLE_SYNSWITCHOFFSET");
            this.lblConnections.Text = ResManager.GetString("MSG_CONVEYORCONNECTIONS");
            this.lblSynchornizationOffset.Text = ResManager.GetString("MSG_SWITCHOFFSET");
            this.btnOK.Text = ResManager.GetString("BTN_APPLY");
            this.btnCancel.Text = ResManager.GetString("BTN_CLOSE");            

            this.cbSelectConnection.Items.Clear();
            Conveyor cov = StationHelper.GetConveyor();
            if (cov != null)
            {
                foreach (ConveyorConnection conveyor in cov.Layout.ConveyorConnections)
                {
                    this.cbSelectConnection.Items.Add(conveyor);
                }

                // With no connections, a placeholder entry is listed, the offset box is disabled
                // and the method returns before Apply is disabled.
                if (cov.Layout.ConveyorConnections.Count == 0)
                {
                    this.cbSelectConnection.Items.Add("MSG_CONVEYOR_CONNECTIONS");
                    this.numOffset.Enabled = false;
                    return;
                }
               
                // The list is sorted, so index 0 is the first entry by text. Selecting it raises
                // the selection handler, which loads that connection's offset before Apply is
                // disabled below.
                this.cbSelectConnection.SelectedIndex = 0;  
            }
            this.btnOK.Enabled = false;
        }       

        private void btnOK_Click(object sender, EventArgs e)
        {
            ConveyorConnection conveyorConnection = this.cbSelectConnection.SelectedItem as ConveyorConnection;
            if (conveyorConnection != null)
            {
                // For example, 250.00 in the box is stored as 0.25. The stored value is then read
                // back and multiplied by 1000, so the box shows what the connection actually kept.
                conveyorConnection.SynchronizationSwitchOffset = Convert.ToDouble(this.numOffset.Value / 1000, CultureInfo.InvariantCulture);                
                this.btnOK.Enabled = false;

                this.numOffset.ValueChanged -= new EventHandler(this.numOffset_ValueChanged);
                this.numOffset.Value = Convert.ToDecimal(conveyorConnection.SynchronizationSwitchOffset * 1000);
                this.numOffset.ValueChanged += new EventHandler(this.numOffset_ValueChanged);
            }
        }

        private void cbSelectConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.numOffset.ValueChanged -= new EventHandler(this.numOffset_ValueChanged);
            ConveyorConnection conveyorConnection = this.cbSelectConnection.SelectedItem as ConveyorConnection;
            if (conveyorConnection != null)
            {
                this.numOffset.Value = Convert.ToDecimal(conveyorConnection.SynchronizationSwitchOffset * 1000);
            }
            this.numOffset.ValueChanged += new EventHandler(this.numOffset_ValueChanged);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            SendClosePressed();
        }

        private void numOffset_ValueChanged(object sender, EventArgs e)
        {
            this.btnOK.Enabled = true;
        }

        private void numOffset_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed text does not change Value until it is committed, so digits, backspace, comma
            // and minus enable Apply directly.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8 || e.KeyChar == ',' || e.KeyChar == '-')
            {
                this.btnOK.Enabled = true;
            }
        }
    }
}
