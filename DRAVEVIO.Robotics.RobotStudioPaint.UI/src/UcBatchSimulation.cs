/*
 * Edits a single entry of a batch. The parameter-type radio buttons fill the object list, the
 * chosen object fills the item list, and CheckInput decides whether the apply button is enabled.
 * Batch and GroupId must be set before InitUi runs, because InitUi reads both of them straight
 * away. When the user applies, btnAdd_Click builds a BatchData through CreateBrushData and adds
 * the item, modifies it, or moves it to another group. It then serializes the station's batch info
 * into the "BATCHLIST" station attribute. Close detaches the project and group handlers that
 * InitUi and btnAdd_Click attached.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches;
using Station = DRAVEVIO.Robotics.RobotStudio.Stations.Station;
using Task = DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class UcBatchSimulation : UCBase
    {
        /// <summary>
        /// Set by InitUi. When true, applying changes modifies the item identified by uniqueId
        /// instead of adding a new one, and it can close the control.
        /// </summary>
        private bool editMode;
        /// <summary>
        /// Identifies the batch item being edited. It is used to restore, modify, move and match
        /// timeout items. When it is null, SelectBatchItemValues restores nothing.
        /// </summary>
        private string uniqueId;
        public delegate void BatchModifiedEventHandler();
        /// <summary>
        /// Raised only from BatchItemGroup_BatchItemChanged, which relays the BatchItemChanged
        /// events of groups subscribed in btnAdd_Click.
        /// </summary>
        public event BatchModifiedEventHandler BatchModified;

        /// <summary>
        /// Gets or sets the batch.
        /// </summary>
        public Batch Batch { get; set; }

        /// <summary>
        /// Gets or sets the batch group id.
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// Initialises a new instance of the <see cref="UcBatchSimulation"/> class.
        /// </summary>
        public UcBatchSimulation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Init dialog
        /// </summary>
        /// <param name="editingMode">If in editing mode</param>
        /// <param name="batchUniqueId">Batch ID</param>
        public void InitUi(bool editingMode, string batchUniqueId)
        {
            // Batch and GroupId must already be assigned, because Batch.Name is read here and
            // PopulateBatchGroupIds selects GroupId.
            lblBatchGroupId.Text = ResManager.GetString("TXT_BATCH_ID");
            lblBatchName.Text = Batch.Name;
            editMode = editingMode;
            uniqueId = batchUniqueId;
            PopulateBatchGroupIds();

            if (editingMode)
            {
                // Each Select* helper checks a radio button first. That raises
                // RadioButtonParamType_CheckedChanged, which fills comboBoxObject before the
                // helper assigns SelectedItem, so the stored object can be found in the list.
                SelectBatchItemValues();
            }

            // Restoring the selections fires CheckInput, which may enable the button. Disabling it
            // afterwards means the user must change something before applying.
            btnApply.Enabled = false;
            groupBox1.Text = ResManager.GetString("TXT_PARAMETER_TYPE");
            rbProgram.Text = ResManager.GetString("TXT_PROGRAM_NAME1");
            radioButtonSCSignal.Text = ResManager.GetString("TXT_SC_SIGNAL");
            radioButtonSCProp.Text = ResManager.GetString("TXT_SC_PROPERTY");
            radioButtonCnv.Text = ResManager.GetString("TXT_CONVEYOR_PARAM");
            radioButtonRapidVar.Text = ResManager.GetString("TXT_RAPID_VAR");
            radioButtonCtrlIO.Text = ResManager.GetString("TXT_IO_SIGNAL");
            rbStopExecutionAfter.Text = ResManager.GetString("TXT_TIMEOUT");
            lblBatchTimeout.Text = ResManager.GetString("VALUE_TEXT");
            lblSeconds.Text = ResManager.GetString("TXT_TIMEOUT_UNIT");
            _btnClose.Text = ResManager.GetString("BTN_CLOSE");
            btnApply.Text = ResManager.GetString("BTN_APPLY");

            // Removed again in Close. A project change closes the control through
            // Project_ActiveProjectChanged.
            Project.ActiveProjectChanged += Project_ActiveProjectChanged;

            BackColor = UIHelper.GetBackGroundColor();
        }

        /// <summary>
        /// Lists every existing group id and then one further id from GetUniqueGroupId, so the user
        /// can also pick a group that does not exist yet. btnAdd_Click creates that group when it
        /// cannot find it. GroupId should be one of the listed ids, because btnAdd_Click reads the
        /// selected item.
        /// </summary>
        private void PopulateBatchGroupIds()
        {
            foreach (var item in Batch.BatchItemGroups)
            {
                cbBatchGroupIds.Items.Add(item.GroupID);
            }
            cbBatchGroupIds.Items.Add(Batch.GetUniqueGroupId().ToString());
            cbBatchGroupIds.SelectedItem = GroupId;
        }

        private void SelectBatchItemValues()
        {
            // Looks up the group the item currently belongs to by GroupId, not by the group combo,
            // which the user may change later.
            var batchItemGroup = Batch.GetBatchItemGroup(GroupId);

            if (uniqueId != null)
            {
                var batchItemToEdit = batchItemGroup.GetBatchItem(uniqueId);
                // The item type is stored as an int, so each case casts the BatchType value to
                // compare.
                switch (batchItemToEdit.Type)
                {
                    case ((int)(BatchType.ScPropertyValue)):
                        SelectScProperty(batchItemToEdit);
                        break;
                    case ((int)(BatchType.ScSignalValue)):
                        SelectScSignal(batchItemToEdit);
                        break;
                    case ((int)(BatchType.RapidVariableValue)):
                        SelectRapidData(batchItemToEdit);
                        break;
                    case ((int)(BatchType.IOSignalValue)):
                        SelectIoSignalData(batchItemToEdit);
                        break;
                    case ((int)(BatchType.ConveyorHandling)):
                        SelectConveyor(batchItemToEdit);
                        break;
                    case (int)(BatchType.ExecuteProgram):
                        SelectProgram(batchItemToEdit);
                        break;
                    case (int)(BatchType.Timeout):
                        rbStopExecutionAfter.Checked = true;
                        // The timeout is restored from the group, not from the item. Example: the
                        // double 12.5 is formatted invariantly as "12.5" and parsed back as 12.5m,
                        // whatever the UI culture. A value above numTimeout.Maximum (10000000) or
                        // below 0 makes NumericUpDown throw.
                        numTimeout.Value = decimal.Parse(batchItemGroup.Timeout.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        private void SelectProgram(BatchItem batchItem)
        {
            rbProgram.Checked = true;
            Program programToBeSelected;
            // A null ObjectId marks an item saved for all controllers, because
            // SetBatchObjectProgram writes a null id in that case.
            if (batchItem.ObjectId == null)
            {
                // Setting the object runs comboBoxObject_SelectedIndexChanged, which fills
                // comboBoxItem with programs. The loop below searches that freshly filled list.
                comboBoxObject.SelectedItem = ResManager.GetString("TXT_ALL_CONTROLLERS");
                programToBeSelected = PaintStation.Instance.GetProgram(batchItem.Variable);
            }
            else
            {
                var controller = PaintStation.Instance.GetPaintController(batchItem.ObjectId);
                if (controller == null)
                {
                    return;
                }
                comboBoxObject.SelectedItem = controller;
                programToBeSelected = PaintStation.Instance.GetProgram(batchItem.ObjectId, batchItem.Variable);
            }

            // If the program no longer exists, the object stays selected but no item or value is
            // restored.
            if (programToBeSelected == null)
            {
                return;
            }

            // The listed entries are matched by both Name and Number rather than by reference.
            // Only the first entry whose name and number both equal the stored program's is
            // selected.
            foreach (var item in comboBoxItem.Items)
            {
                if (item is Program program && programToBeSelected.Name.Equals(program.Name))
                {
                    if (programToBeSelected.Number.Equals(program.Number))
                    {
                        comboBoxItem.SelectedItem = item;
                        break;
                    }
                }
            }

            // Restores the stored value even though the value box is disabled for programs.
            // SetBatchObjectProgram always saves an empty value.
            textBoxValues.Text = batchItem.Value;
        }

        private void SelectConveyor(BatchItem batchItem)
        {
            radioButtonCnv.Checked = true;
            // Finds the conveyor by its stored id. If it is missing, only the radio button stays
            // checked and the combos stay empty.
            var conveyorWithId = StationHelper.GetConveyor(batchItem.ObjectId);

            if (conveyorWithId == null)
            {
                return;
            }

            comboBoxObject.SelectedItem = conveyorWithId;
            // The only item offered for conveyors is the SPEED_ARGUMENT_TEXT string, so the stored
            // variable is matched against it by string equality.
            comboBoxItem.SelectedItem = batchItem.Variable;
            textBoxValues.Text = batchItem.Value;
        }

        private void SelectIoSignalData(BatchItem batchItem)
        {
            radioButtonCtrlIO.Checked = true;
            var controller = PaintStation.Instance.GetPaintController(batchItem.ObjectId);

            if (controller == null)
            {
                return;
            }

            comboBoxObject.SelectedItem = controller;
            // The signal list is filled only when the controller is in the Motoron state (see
            // comboBoxObject_SelectedIndexChanged). Otherwise no entry matches and no item is
            // selected.
            comboBoxItem.SelectedItem = batchItem.Variable;
            textBoxValues.Text = batchItem.Value;
        }

        private void SelectRapidData(BatchItem batchItem)
        {
            radioButtonRapidVar.Checked = true;
            var controller = PaintStation.Instance.GetPaintController(batchItem.ObjectId);

            if (controller == null)
            {
                return;
            }

            comboBoxObject.SelectedItem = controller;
            // Stored RAPID variables use the same "/"-joined scope format that
            // comboBoxObject_SelectedIndexChanged lists. The list also depends on the Motoron
            // state.
            comboBoxItem.SelectedItem = batchItem.Variable;
            textBoxValues.Text = batchItem.Value;
        }

        private void SelectScSignal(BatchItem batchItem)
        {
            radioButtonSCSignal.Checked = true;
            // The smart component is matched by its UniqueId among the active station's graphic
            // components.
            var smartComponentWithId = StationHelper.GetScFromStationBasedOnId(batchItem.ObjectId, PaintStation.Instance.Station.GraphicComponents.ToList());

            if (smartComponentWithId == null)
            {
                return;
            }

            comboBoxObject.SelectedItem = smartComponentWithId;
            comboBoxItem.SelectedItem = batchItem.Variable;
            textBoxValues.Text = batchItem.Value;
        }

        private void SelectScProperty(BatchItem batchItem)
        {
            radioButtonSCProp.Checked = true;
            // Same restore pattern as for signals. Here the item list holds the component's
            // property names.
            var smartComponentWithId = StationHelper.GetScFromStationBasedOnId(batchItem.ObjectId, PaintStation.Instance.Station.GraphicComponents.ToList());

            if (smartComponentWithId == null)
            {
                return;
            }

            comboBoxObject.SelectedItem = smartComponentWithId;
            comboBoxItem.SelectedItem = batchItem.Variable;
            textBoxValues.Text = batchItem.Value;
        }

        /// <summary>
        /// Used when the item stays in its group or has no previous group. In add mode it appends a
        /// new item and clears the inputs so another entry can be built. In edit mode it modifies
        /// the item with uniqueId and closes the control unless doNotClose is true.
        /// </summary>
        private void ApplyChanges(BatchItemGroup batchItemGroup, BatchData data, bool doNotClose)
        {
            btnApply.Enabled = false;

            if (!editMode)
            {
                batchItemGroup.AddBatchItem(data.BatchObject, data.BatchObjectId, data.BatchVariable, data.BatchValue, (int)data.BatchType);
                comboBoxObject.SelectedItem = null;
                comboBoxItem.SelectedItem = null;
                textBoxValues.Text = string.Empty;
            }
            else
            {
                batchItemGroup.ModifyBatchItem(uniqueId, data.BatchObject, data.BatchObjectId, data.BatchVariable, data.BatchValue, (int)data.BatchType);

                if (!doNotClose)
                {
                    // Close runs before the button is re-enabled.
                    Close();
                    btnApply.Enabled = true;
                }
            }
        }

        /// <summary>
        /// A null controller means the "all controllers" text entry was chosen, because that entry
        /// is a string and the cast yields null. For that case the resource key itself and a null
        /// id are stored, which SelectProgram recognises. The value is always empty.
        /// </summary>
        private BatchData SetBatchObjectProgram(PaintController controller, BatchData data)
        {
            if (controller == null)
            {
                data.BatchObject = "TXT_ALL_CONTROLLERS";
                data.BatchObjectId = null;
            }
            else
            {
                data.BatchObject = controller.Name;
                data.BatchObjectId = controller.ID;
            }

            // If no Program is selected, BatchVariable keeps whatever the BatchData already held.
            if (comboBoxItem.SelectedItem is Program selectedProgram)
            {
                data.BatchVariable = selectedProgram.ToString();
            }

            data.BatchValue = string.Empty;

            return data;
        }

        /// <summary>
        /// Builds data for RAPID variables and I/O signals. A null controller leaves the object
        /// fields unchanged. comboBoxItem must have a selection, which CheckInput requires before
        /// enabling apply outside timeout mode.
        /// </summary>
        private BatchData SetBatchObject(PaintController controller, BatchData data)
        {
            if (controller != null)
            {
                data.BatchObject = controller.Name;
                data.BatchObjectId = controller.ID;
            }

            data.BatchVariable = comboBoxItem.SelectedItem.ToString();
            data.BatchValue = textBoxValues.Text;

            return data;
        }

        /// <summary>
        /// sc must not be null. In both smart-component modes the object list holds only
        /// SmartComponent instances.
        /// </summary>
        private BatchData SetBatchObject(BatchData data, SmartComponent sc)
        {
            data.BatchObject = sc.Name;
            data.BatchObjectId = sc.UniqueId;
            data.BatchVariable = comboBoxItem.SelectedItem.ToString();
            data.BatchValue = textBoxValues.Text;

            return data;
        }

        /// <summary>
        /// Timeout mode calls this with false to hide the object, item and value inputs; the other
        /// modes pass true.
        /// </summary>
        private void SetControlState(bool enable)
        {
            labelObject.Visible = enable;
            labelItem.Visible = enable;
            label3.Visible = enable;
            comboBoxItem.Visible = enable;
            comboBoxObject.Visible = enable;
            textBoxValues.Visible = enable;
        }

        /// <summary>
        /// Used when an item moves to another group. Batch.AddBatchItemToGroup has already inserted
        /// it, so unlike ApplyChanges nothing is added here. Add mode only clears the inputs; edit
        /// mode modifies the moved item and closes the control unless doNotClose is true.
        /// </summary>
        private void UpdateBatchUi(BatchItemGroup batchItemGroup, BatchData data, bool doNotClose)
        {
            btnApply.Enabled = false;

            if (!editMode)
            {
                comboBoxObject.SelectedItem = null;
                comboBoxItem.SelectedItem = null;
                textBoxValues.Text = string.Empty;
            }
            else
            {
                batchItemGroup.ModifyBatchItem(uniqueId, data.BatchObject, data.BatchObjectId, data.BatchVariable, data.BatchValue, (int)data.BatchType);

                if (!doNotClose)
                {
                    Close();
                    btnApply.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Allows one timeout item per group. If the group already holds a timeout item whose
        /// UniqueId differs from uniqueId (compared case-insensitively), a warning naming the first
        /// one is shown. numTimeout is then reset to the group's stored value and the method
        /// returns true so the apply is dropped. Example: adding a second timeout returns true;
        /// editing the existing one matches and returns false.
        /// </summary>
        private bool SetTimeoutObject(BatchItemGroup batchItemGroup)
        {
            var closeDialog = false;
            var batchItems = batchItemGroup.GetBatchItems(BatchType.Timeout);
            BatchItem timeoutWithoutBatchItemId = null;
            foreach (var batchItem in batchItems)
            {
                if (batchItem.UniqueId.Equals(uniqueId, StringComparison.InvariantCultureIgnoreCase))
                {
                    timeoutWithoutBatchItemId = batchItem;
                }
            }

            if (timeoutWithoutBatchItemId == null && batchItems.Count > 0)
            {
                if (UIHelper.ShowPPPMessageBox(string.Format(ResManager.GetString("MSG_TIMEOUT_ALREADY_EXISTS"),
                        batchItems[0].ID), MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    numTimeout.Value = decimal.Parse(batchItemGroup.Timeout.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                    closeDialog = true;
                }
            }

            return closeDialog;
        }

        /// <summary>
        /// Maps the checked radio button to a BatchType and fills the object, id, variable and
        /// value. doNotClose is written only in the timeout branch. If no button is checked, data
        /// comes back unchanged.
        /// </summary>
        private BatchData CreateBrushData(BatchData data, BatchItemGroup batchItemGroup, ref bool doNotClose)
        {
            if (radioButtonSCProp.Checked)
            {
                data.BatchType = BatchType.ScPropertyValue;
                var scProp = comboBoxObject.SelectedItem as SmartComponent;
                data = SetBatchObject(data, scProp);
            }
            else if (radioButtonSCSignal.Checked)
            {
                data.BatchType = BatchType.ScSignalValue;
                var scSignal = comboBoxObject.SelectedItem as SmartComponent;
                data = SetBatchObject(data, scSignal);
            }
            else if (radioButtonRapidVar.Checked)
            {
                data.BatchType = BatchType.RapidVariableValue;
                var rapidData = comboBoxObject.SelectedItem as PaintController;
                data = SetBatchObject(rapidData, data);
            }
            else if (radioButtonCtrlIO.Checked)
            {
                data.BatchType = BatchType.IOSignalValue;
                var ioSignal = comboBoxObject.SelectedItem as PaintController;
                data = SetBatchObject(ioSignal, data);
            }
            else if (radioButtonCnv.Checked)
            {
                data.BatchType = BatchType.ConveyorHandling;

                // If the selection is not a Conveyor, the object fields keep their previous
                // values.
                if (comboBoxObject.SelectedItem is Conveyor cnv)
                {
                    data.BatchObject = cnv.Name;
                    data.BatchObjectId = cnv.UniqueId;
                }

                data.BatchVariable = comboBoxItem.SelectedItem.ToString();
                data.BatchValue = textBoxValues.Text;
            }
            else if (rbProgram.Checked)
            {
                data.BatchType = BatchType.ExecuteProgram;
                var controller = comboBoxObject.SelectedItem as PaintController;
                data = SetBatchObjectProgram(controller, data);
            }
            else if (rbStopExecutionAfter.Checked)
            {
                // When the timeout is rejected, SetTimeoutObject has already reset numTimeout to
                // the group's value. The assignment below then writes that same value back,
                // leaving the group's timeout unchanged.
                doNotClose = SetTimeoutObject(batchItemGroup);
                data.BatchType = BatchType.Timeout;
                if (batchItemGroup != null)
                {
                    // Converts decimal to double through invariant text, for example 30m to "30"
                    // to 30.0. The same text is also kept as the item's value.
                    batchItemGroup.Timeout = double.Parse(numTimeout.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                    data.BatchValue = batchItemGroup.Timeout.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                // Stores the resource key rather than translated text, with an empty id and
                // variable.
                data.BatchObject = "TXT_TIMEOUT";
                data.BatchObjectId = string.Empty;
                data.BatchVariable = string.Empty;
            }

            return data;
        }
 
        private void btnAdd_Click(object sender, EventArgs e)
        {
            var doNotClose = false;
            // Reads the group chosen in the combo, so a selection is required. When the fresh id
            // from PopulateBatchGroupIds is chosen, no group exists yet and AddBatchItemGroup
            // creates one.
            var batchItemGroup = Batch.GetBatchItemGroup(cbBatchGroupIds.SelectedItem.ToString());
            if (batchItemGroup == null)
            {
                batchItemGroup = Batch.AddBatchItemGroup();
            }
            // The group the item belonged to when the control opened, used below to detect a move
            // between groups.
            var oldBatchItemGroup = Batch.GetBatchItemGroup(GroupId);
            var data = new BatchData();
            data = CreateBrushData(data, batchItemGroup, ref doNotClose);
            
            // The handler is detached before being attached on every apply, so the same group holds
            // at most one subscription to this control.
            batchItemGroup.BatchItemChanged -= BatchItemGroup_BatchItemChanged;
            batchItemGroup.BatchItemChanged += BatchItemGroup_BatchItemChanged;

            // A rejected timeout skips saving and persisting entirely.
            if (!doNotClose)
            {
                if (oldBatchItemGroup != null)
                {
                    if (oldBatchItemGroup.GroupID != batchItemGroup.GroupID)
                    {
                        // The existing item is fetched before it is removed from the old group, so
                        // it can be re-added to the new group with the new data.
                        var previousBatchItem = oldBatchItemGroup.GetBatchItem(uniqueId);

                        Batch.RemovePreviousBatchItem(uniqueId, oldBatchItemGroup);

                        var groupId = cbBatchGroupIds.SelectedItem.ToString();

                        Batch.AddBatchItemToGroup(previousBatchItem, groupId, batchItemGroup, data);

                        UpdateBatchUi(batchItemGroup, data, doNotClose);
                    }
                    else
                    {
                        // The same group is kept, so the item is added or modified in place.
                        ApplyChanges(batchItemGroup, data, doNotClose);
                    }
                }
                else
                {
                    ApplyChanges(batchItemGroup, data, doNotClose);
                }

                // Every accepted apply copies the batch into the station's BatchInfo, serializes
                // all of it and stores the result under the "BATCHLIST" station attribute.
                PaintStation.Instance.BatchInfo.ModifyBatch(Batch);
                var serializedBatch = BatchManager.Instance.Serialize(PaintStation.Instance.BatchInfo);
                PaintStation.Instance.Station.Attributes.Add("BATCHLIST", serializedBatch);
            }
        }

        private void BatchItemGroup_BatchItemChanged()
        {
            BatchModified?.Invoke();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Calls SendClosePressed, then removes the project handler and the BatchItemChanged
        /// handler from every group of the batch. Removing a handler that was never attached has no
        /// effect.
        /// </summary>
        private void Close()
        {
            SendClosePressed();
            Project.ActiveProjectChanged -= Project_ActiveProjectChanged;
            foreach (var group in Batch.BatchItemGroups)
            {
                group.BatchItemChanged -= BatchItemGroup_BatchItemChanged;
            }
        }

        private void Project_ActiveProjectChanged(object sender, EventArgs e)
        {
            // A change of active project ends editing through the same path as the Close button.
            btnClose_Click(sender, e);
        }

        private void RadioButtonParamType_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking a button also raises CheckedChanged. Returning early makes the refresh
            // run once per switch, for the newly checked button.
            if (!((RadioButton)sender).Checked)
                return;

            // Both lists are emptied so selections from the previous type cannot be applied under
            // the new one.
            comboBoxObject.Items.Clear();
            comboBoxItem.Items.Clear();
            var station = Station.ActiveStation;
            label3.Text = ResManager.GetString("VALUE_TEXT");
            textBoxValues.Enabled = true;

            SetControlState(true);
            lblSeconds.Visible = false;
            lblBatchTimeout.Visible = false;
            numTimeout.Visible = false;

            // Smart-component modes list SmartComponent objects from the active station. The
            // property or signal names are loaded later, when an object is selected.
            if ((radioButtonSCProp.Checked) || (radioButtonSCSignal.Checked))
            {
                labelObject.Text = ResManager.GetString("TXT_SC");
                labelItem.Text = radioButtonSCProp.Checked
                    ? ResManager.GetString("TXT_PROPERTY")
                    : ResManager.GetString("TXT_SIGNAL");
                comboBoxObject.Items.AddRange(station.GraphicComponents.OfType<SmartComponent>().ToArray());
            }
            else if ((radioButtonRapidVar.Checked) || (radioButtonCtrlIO.Checked))
            {
                labelObject.Text = ResManager.GetString("TXT_CONTROLLER");
                labelItem.Text = radioButtonRapidVar.Checked
                    ? ResManager.GetString("TXT_VARIABLE")
                    : ResManager.GetString("TXT_SIGNAL");
                comboBoxObject.Items.AddRange(PaintStation.Instance.Controllers.ToArray());
            }
            else if (radioButtonCnv.Checked)
            {
                labelObject.Text = ResManager.GetString("TXT_CONVEYOR");
                labelItem.Text = ResManager.GetString("TXT_PARAMETER");
                comboBoxObject.Items.AddRange(station.GraphicComponents.OfType<Conveyor>().ToArray());
            }
            else if (rbProgram.Checked)
            {
                labelObject.Text = ResManager.GetString("TXT_CONTROLLER");
                labelItem.Text = ResManager.GetString("TXT_PROGRAM_NAME1");
                textBoxValues.Enabled = false;
                // This text entry comes first. comboBoxObject_SelectedIndexChanged detects it by
                // comparing strings and passes the all-controllers case to PopulatePrograms.
                comboBoxObject.Items.Add(ResManager.GetString("TXT_ALL_CONTROLLERS"));
                comboBoxObject.Items.AddRange(PaintStation.Instance.Controllers.ToArray());
            }
            else if (rbStopExecutionAfter.Checked)
            {
                // Timeout mode hides the object, item and value inputs and shows the numeric box.
                // The object list is still filled but stays hidden.
                SetControlState(false);
                lblSeconds.Visible = true;
                lblBatchTimeout.Visible = true;
                numTimeout.Visible = true;
                comboBoxObject.Items.Add(ResManager.GetString("TXT_ALL_CONTROLLERS"));
                comboBoxObject.Items.AddRange(PaintStation.Instance.Controllers.ToArray());
            }

            // Changing the text fires textBoxValues_TextChanged, which re-runs CheckInput.
            textBoxValues.Text = "";
        }

        private void comboBoxObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item list is always rebuilt from scratch. A cleared selection stops here without
            // calling CheckInput.
            comboBoxItem.Items.Clear();
            if (comboBoxObject.SelectedItem == null)
            {
                return;
            }

            var scProperty = comboBoxObject.SelectedItem as SmartComponent;
            var paintController = comboBoxObject.SelectedItem as PaintController;
            var conveyor = comboBoxObject.SelectedItem as Conveyor;

            // Any selection that is not the all-controllers text, a smart component, a controller
            // or a conveyor returns without filling items.
            if (!comboBoxObject.SelectedItem.ToString().Equals(ResManager.GetString("TXT_ALL_CONTROLLERS")) &&
                scProperty == null && paintController == null && conveyor == null)
            {
                return;
            }

            if (radioButtonSCProp.Checked)
            {
                if (scProperty?.Properties != null)
                {
                    comboBoxItem.Items.AddRange(scProperty.Properties.Select(p => p.Name).ToArray());
                }
            }
            else if (radioButtonSCSignal.Checked)
            {
                if (scProperty?.IOSignals != null)
                {
                    comboBoxItem.Items.AddRange(scProperty.IOSignals.Select(s => s.Name).ToArray());
                }
            }
            else if (radioButtonCnv.Checked)
            {
                // A conveyor offers a single parameter, the speed argument text.
                comboBoxItem.Items.Add(ResManager.GetString("SPEED_ARGUMENT_TEXT"));
            }
            else if (comboBoxObject.SelectedItem.ToString().Equals(ResManager.GetString("TXT_ALL_CONTROLLERS")) || paintController.Irc5Controller.SystemState == SystemState.Motoron)
            {
                // This branch runs only for the all-controllers entry or a controller in the
                // Motoron state. The check short-circuits, so paintController is not read for the
                // text entry. For a controller in any other state the item list stays empty and
                // apply stays disabled.
                if (radioButtonCtrlIO.Checked)
                {
                    // paintController is null only for the all-controllers entry, in which case ?.
                    // yields null and no signals are listed.
                    var ioSignals = paintController?.VirtualController.IOSystem.GetSignals(Controllers.IOSystemDomain.IOFilterTypes.All);
                    if (ioSignals != null)
                    {
                        comboBoxItem.Items.AddRange(ioSignals.Select(s => s.Name).ToArray());
                    }
                }
                else if (radioButtonRapidVar.Checked)
                {
                    if (paintController != null)
                    {
                        foreach (var rapidTask in paintController.VirtualController.Rapid.GetTasks())
                        {
                            // For each task, the default data-symbol search runs and each symbol
                            // is listed as its scope parts joined by "/". For example, scope
                            // {"a","b","c"} becomes "a/b/c", the form SelectRapidData matches
                            // against.
                            var query = Controllers.RapidDomain.RapidSymbolSearchProperties.CreateDefaultForData(true);
                            var variables = rapidTask.SearchRapidSymbol(query);
                            comboBoxItem.Items.AddRange(variables.Select(s => string.Join("/", s.Scope)).ToArray());
                        }
                    }
                }
                else if (rbProgram.Checked)
                {
                    // The all-controllers entry uses the parameterless PopulatePrograms; otherwise
                    // programs of the chosen controller are listed. SelectProgram and
                    // SetBatchObjectProgram look for Program entries in this list.
                    comboBoxItem.Items.AddRange(
                        comboBoxObject.SelectedItem.ToString().Equals(ResManager.GetString("TXT_ALL_CONTROLLERS"))
                            ? PaintStation.Instance.PopulatePrograms().ToArray()
                            : PaintStation.Instance.PopulatePrograms(paintController).ToArray());
                }
            }

            // The rebuilt item list has no selection, so apply becomes disabled except in timeout
            // mode.
            CheckInput();
        }

        private void comboBoxItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckInput();
        }

        private void textBoxValues_TextChanged(object sender, EventArgs e)
        {
            CheckInput();
        }

        /// <summary>
        /// Apply needs both an object and an item. Every type except programs also needs a
        /// non-empty value, and timeout mode always enables it. Example: a RAPID variable with an
        /// object and item but an empty value is disabled; a program with both chosen and no value
        /// is enabled.
        /// </summary>
        private void CheckInput()
        {
            var enableApplyButton = (comboBoxObject.SelectedItem != null) && (comboBoxItem.SelectedItem != null);
            if (!rbProgram.Checked && textBoxValues.Text == string.Empty)
            {
                enableApplyButton = false;
            }

            if (rbStopExecutionAfter.Checked)
            {
                enableApplyButton = true;
            }

            btnApply.Enabled = enableApplyButton;
        }

        private void numTimeout_ValueChanged(object sender, EventArgs e)
        {
            CheckInput();
        }

        private void numTimeout_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress fires before the typed character reaches the value. That does not matter
            // here, because timeout mode enables apply regardless of the number.
            CheckInput();
        }

        private void cbBatchGroupIds_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Only re-evaluates the button. The chosen group is read when btnAdd_Click runs.
            CheckInput();
        }
    }
}
