using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.ComponentModel;

using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    /// <summary>
    /// AddOrEditDialogBox
    /// </summary>
    public class AddEditCycleTime : System.Windows.Forms.Form
    {
        /// <summary>
        /// Mark point being edited.
        /// </summary>
        private HitTestResult hitPoint;

        /// <summary>
        /// whether the AddOrEditDialogBox is to be opened for Add or Edit
        /// </summary>
        private bool isEditing;

        private List<string> controllersNameCollection;

        ChartInformation chartInfo;

        DateTime oldStartTime;


        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox _gbAddEdit;
        private TableLayoutPanel _tlpAddEdit;
        private Label _lblController;
        private Label _lblStartTime;
        private ComboBox _cbController;
        private DateTimePicker _numStartTime;
        private Label _lblDuration;
        private NumericTextBox _numDuration;
        private TextBox _txtTaskName;
        private Label _lblTaskName;
        private TableLayoutPanel tableLayoutPanel2;
        private Button _btnOk;
        private Button _btnCancel;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _lblActivity;
        private ComboBox _cbTaskCatagory;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel3;
        private NumericUpDown _numMSec;
        private Label label1;

        /// <summary>
        /// Collection of controller name to be shown in the combo box.
        /// </summary>
        List<string> ControllerCollection
        {
            set
            {
                if ((value != null) && (value.Count > 0))
                {
                    foreach (string controllerName in value)
                    {
                        if (!_cbController.Items.Contains(controllerName))
                        {
                            _cbController.Items.Add(controllerName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the start time of the task
        /// </summary>
        DateTime StartTime
        {
            get
            {
                return chartInfo.startTime.Add(TimeSpan.Parse(String.Format("{0}.{1}", _numStartTime.Text, _numMSec.Value.ToString("00"))));
            }
            set
            {
                _numStartTime.Text = value.ToString("HH:mm:ss");
                string ms = value.ToString("ff");
                if (ms.Length <= 3)
                {
                    decimal milSecs = decimal.Parse(ms);
                    _numMSec.Value = milSecs;
                }

                this.oldStartTime = value;
            }
        }

        /// <summary>
        /// Gets/Sets the duration (in sec) of the task 
        /// </summary>
        double Duration
        {
            get
            {
                if (_numDuration.Value == 0)
                    return 0;

                return System.Math.Round(_numDuration.Value, 2);
            }
            set
            {
                _numDuration.Value = System.Math.Round(value, 2);
            }
        }

        /// <summary>
        /// Gets/Sets the name of the task being added or edited.
        /// </summary>
        string TaskName
        {
            get
            {
               
                return _txtTaskName.Text;
               
            }
            set
            {
                if (value != string.Empty)
                {
                    _txtTaskName.Text = value.ToString();
                }
            }

        }


        /// <summary>
        /// The constructor of AddOrEditDialogBox.
        /// </summary>
        /// <param name="isOpenForEdit">whether the dialog box opens for edit or not.</param>
        /// <param name="hitDataPoint">HitTestResult passed as reference to get details of data point.</param>
        /// <param name="cycleTimeChart">Chart whose series give the controller names shown in the combo box.</param>
        public AddEditCycleTime(bool isOpenForEdit, HitTestResult hitDataPoint, Chart cycleTimeChart)
        {
            if (cycleTimeChart.Tag != null)
            {
                this.chartInfo = (ChartInformation)cycleTimeChart.Tag;
            }

            this.isEditing = isOpenForEdit;
            InitializeComponent();

            // Set the title of the dialog box
            this.StartPosition = (this.isEditing) ? FormStartPosition.Manual : FormStartPosition.CenterParent;
            this.Text = (this.isEditing) ? "Edit Task" : "Add Task";

            // Disable these on edit else they default to 0 resulting in ok being enabled
            _cbController.Enabled = !this.isEditing;
            _cbTaskCatagory.Enabled = !this.isEditing;

            SeriesCollection newSeriesCollection = cycleTimeChart.Series;

            foreach (Series series in newSeriesCollection)
            {
                if (this.controllersNameCollection == null)
                {
                    this.controllersNameCollection = new List<string>();
                }
                if (!this.controllersNameCollection.Contains(series.Name))
                {
                    this.controllersNameCollection.Add(series.Name);
                } 
            }

            this.ControllerCollection = this.controllersNameCollection;

            if (hitDataPoint != null)
            {
                // Populate the data controls to show the hit point data
                Series seriesClicked = hitDataPoint.Series;
                if (seriesClicked != null && newSeriesCollection.Contains(seriesClicked))
                {
                    _cbController.SelectedItem = seriesClicked.Name;
                }
                DataPoint point = hitDataPoint.Object as DataPoint;
                if (point != null)
                {
                    if (_cbTaskCatagory.Items.Contains(point.AxisLabel))
                    {
                        _cbTaskCatagory.SelectedItem = point.AxisLabel;
                    }
                    this.StartTime = DateTime.FromOADate(point.YValues[0]);
                    TimeSpan duration = DateTime.FromOADate(point.YValues[1]).Subtract(DateTime.FromOADate(point.YValues[0]));
                    this.Duration = duration.TotalSeconds;
                    Record rec = point.Tag as Record;
                    if (!rec.Tag.StartsWith("Segment"))
                    {
                        string[] ipInfo = rec.Info.Split(new char[] { ',' });
                        if (ipInfo.Length >= 1)
                        {
                            this.TaskName = (CTVisualization.programMapTable.ContainsKey(ipInfo[0])) ? CTVisualization.programMapTable[ipInfo[0]] as string : ipInfo[0];
                        }
                    }
                    else
                    {
                        string[] ipInfo = rec.Info.Split(new char[] { ':' });
                        if (ipInfo.Length > 1)
                        {
                            this.TaskName = ipInfo[1];
                        }
                    }
                }
            }
            else if (_cbController.Items.Count > 0)
            {
                _cbController.SelectedIndex = 0;
                if (_cbTaskCatagory.Items.Count > 1)
                {
                    _cbTaskCatagory.SelectedIndex = 0;
                }
                this.Duration = 0.0;
                this.StartTime = DateTime.Today;
                this.TaskName = "Task";
            }

            this.hitPoint = hitDataPoint;

            this._btnOk.Enabled = true;

            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// CancelButton Click fucntion
        /// </summary>
        /// <param name="sender">Object Sending</param>
        /// <param name="e">Click Event</param>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// OkButton Click Function
        /// </summary>
        /// <param name="sender">Object Sending</param>
        /// <param name="e">Click Event</param>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.hitPoint != null)
                {
                    DataPoint point = this.hitPoint.Object as DataPoint;
                    if (point.Tag != null)
                    {
                        Record rec = point.Tag as Record;

                        rec.Duration = this.Duration;

                        double oldStartTimeSeconds = oldStartTime.TimeOfDay.TotalSeconds;

                        TimeSpan timeSpan;
                        if (TimeSpan.TryParse(String.Format("{0}.{1}", _numStartTime.Text, _numMSec.Value.ToString("00")), out timeSpan))
                        {
                            double newStartTimeSeconds = timeSpan.TotalSeconds;
                            double difference = newStartTimeSeconds - oldStartTimeSeconds;

                            if(difference != 0.0 || !rec.Tag.StartsWith("Segment"))
                            {
                                DateTime d1 = Convert.ToDateTime(rec.StartTime);
                                d1 = d1.AddSeconds(difference);
                                rec.StartTime = d1.ToString(ResManager.GetString("CycleTimeFormat"));

                                if (!rec.Tag.StartsWith("Segment"))
                                {
                                    string ipContent = String.Empty;
                                    string[] ipInfo = rec.Info.Split(new char[] { ',' });
                                    if (ipInfo.Length >= 1)
                                    {
                                        ipInfo[0] = this._txtTaskName.Text;

                                        for (Int32 i = 0; i < ipInfo.Length; i++)
                                        {
                                            if (ipContent == string.Empty)
                                                ipContent = ipInfo[0];

                                            if (i < ipInfo.Length - 1)
                                                ipContent = ipContent + "," + ipInfo[i + 1];
                                        }
                                        rec.Info = ipContent;
                                    }
                                }
                            }
                            if (rec.Tag.StartsWith("Segment"))
                            {

                                string ipContent = String.Empty;
                                string[] ipInfo = rec.Info.Split(new char[] { ':' });
                                if (ipInfo.Length >= 2)
                                {
                                    ipInfo[1] = this._txtTaskName.Text;

                                    for (Int32 i = 0; i < ipInfo.Length; i++)
                                    {
                                        if (ipContent == string.Empty)
                                            ipContent = ipInfo[1];

                                        if (i < ipInfo.Length - 1)
                                            ipContent = "Module:" + ipInfo[i + 1];
                                    }
                                    rec.Info = ipContent;
                                }

                            }

                            
                            this.Close();

                            CTVisualization.DirtyDocument = true;
                        }
                        else
                        {
                            this.Close();
                        }
                    }
                }
                else if (this._cbTaskCatagory.Text != ResManager.GetString("VAL_ADDTASK_DEFAULTSELECTED") && this._cbTaskCatagory.Text != String.Empty)
                {
                    string selectedTag = this._cbTaskCatagory.Text;
                    Record recordToAdd;

                    if (selectedTag == "Segment")
                    {
                        recordToAdd = new Record(selectedTag, "Module : " + this.TaskName, this.StartTime.ToString(ResManager.GetString("CycleTimeFormat")), this.Duration);
                    }
                    else
                    {
                        recordToAdd = new Record(selectedTag, this.TaskName, this.StartTime.ToString(ResManager.GetString("CycleTimeFormat")), this.Duration);
                    }

                    Report repToAdd = new Report();
                    repToAdd.RecordCollection[0] = recordToAdd;
                    CycleTimeSystemReport cycleTimeSystemCollection = this.chartInfo.cycleReport.GetReportsCollection(this._cbController.Text);

                    if (cycleTimeSystemCollection == null)
                    {
                        cycleTimeSystemCollection = new CycleTimeSystemReport(this._cbController.Text);
                        cycleTimeSystemCollection.LastReport.Add(repToAdd);
                        this.chartInfo.cycleReport.Reports.Add(cycleTimeSystemCollection);
                    }
                    else
                    {
                        cycleTimeSystemCollection.LastReport.Add(repToAdd);
                    }

         
                    this.Close();
                    CTVisualization.DirtyDocument = true;
                }
            }
            catch (Exception ex)
            {
                 PaintAddin.ErrorLog(ex);
            }

            this.Close();
        }

        /// <summary>
        /// Event generated on Validation of TimeBox.
        /// Validation is performed in this event.
        /// </summary>
        /// <param name="sender">Sender object for the event.</param>
        /// <param name="e">Arguements passed for the event.</param>
        private void _txtStartTime_Validated(object sender, EventArgs e)
        {
            ValidateButtons();
        }

        /// <summary>
        /// Event generated on Validation of Duration
        /// Validation is performed in this event.
        /// </summary>
        /// <param name="sender">Sender object for the event.</param>
        /// <param name="e">Arguements passed for the event.</param>
        private void _txtDuration_Validated(object sender, EventArgs e)
        {
            ValidateButtons();
        }

        /// <summary>
        /// Validate ok button for txtbox
        /// Validation is performed in this event.
        /// </summary>
        /// <param name="sender">Sender object for the event.</param>
        /// <param name="e">Arguements passed for the event.</param>
        private void _txtTaskName_Validated(object sender, EventArgs e)
        {
            if (this._txtTaskName.Text == string.Empty )
            {
                string errorString = "Invalid task name";
                DialogResult result = MessageBox.Show(errorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (result == DialogResult.OK)
                {
                    this._txtTaskName.Undo();
                }
            }


            this.ValidateButtons();
        }

        /// <summary>
        /// Event generated on Selected index change of Controller Combo box.
        /// </summary>
        /// <param name="sender">Sender object for the event.</param>
        /// <param name="e">Arguements passed for the event.</param>
        private void _cbController_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox controllerCombo = sender as ComboBox;
            CycleTimeSystemReport cycleTimeSystemCollection = null;
            string controllerName = controllerCombo.Text;

            if (this.chartInfo.cycleReport.ContainReportsCollection(controllerName))
            {
                this._cbTaskCatagory.Items.Clear();
                this._cbTaskCatagory.Text = ResManager.GetString("VAL_ADDTASK_DEFAULTSELECTED");

                cycleTimeSystemCollection = this.chartInfo.cycleReport.GetReportsCollection(controllerName);

                foreach (Report rpt in cycleTimeSystemCollection.LastReport)
                {
                    foreach (Record rec in rpt.RecordCollection)
                    {
                        if (rec.Duration != 0)
                        {
                            string segmentString = "Segment";
                            if (rec.Tag.StartsWith(segmentString, StringComparison.InvariantCultureIgnoreCase) && !this._cbTaskCatagory.Items.Contains(segmentString))
                            {
                                this._cbTaskCatagory.Items.Add(segmentString);
                            }
                            else if (!rec.Tag.StartsWith(segmentString, StringComparison.InvariantCultureIgnoreCase) && !this._cbTaskCatagory.Items.Contains(rec.Tag))
                            {
                                this._cbTaskCatagory.Items.Add(rec.Tag);
                            }
                        }
                    }
                }
            }
            else
            {
                this._cbTaskCatagory.Items.Clear();
                this._cbTaskCatagory.Text = ResManager.GetString("VAL_ADDTASK_DEFAULTSELECTED");
            }
        }

        private void _cbTaskCatagory_TextChanged(object sender, EventArgs e)
        {
            this.ValidateButtons();
        }

        private void _cbController_TextChanged(object sender, EventArgs e)
        {
            this.ValidateButtons();
        }

        /// <summary>
        /// Validation on ok button.
        /// </summary>
        private void ValidateButtons()
        {
            Int32 duration = 0;
            Int32.TryParse(this._numDuration.Text, out duration);

            if (this._txtTaskName.Text == null || this._txtTaskName.Text == String.Empty ||
                this._cbTaskCatagory.Text == String.Empty || this._cbTaskCatagory.Text.Equals(ResManager.GetString("VAL_ADDTASK_DEFAULTSELECTED"), 
                StringComparison.InvariantCultureIgnoreCase) ||
                this._cbController.Text == String.Empty || this._cbTaskCatagory.Text.Equals(ResManager.GetString("VAL_ADDTASK_DEFAULTSELECTED"),
                StringComparison.InvariantCultureIgnoreCase) ||
                this._numDuration.Value == 0)
            {
                this._btnOk.Enabled = false;
                return;
            }
            this._btnOk.Enabled = true;
        }

        private void AddEditCycleTime_MouseClick(object sender, MouseEventArgs e)
        {
            this.ValidateButtons();
        }

        private void _txtDuration_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        #region VISUALSTUDIO
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._gbAddEdit = new GroupBox();
            this._tlpAddEdit = new TableLayoutPanel();
            this._lblController = new Label();
            this._cbController = new ComboBox();
            this._lblActivity = new Label();
            this._cbTaskCatagory = new ComboBox();
            this._lblDuration = new Label();
            this._numStartTime = new DateTimePicker();
            this._lblStartTime = new Label();
            this._lblTaskName = new Label();
            this._numDuration = new NumericTextBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this._btnOk = new Button();
            this._btnCancel = new Button();
            this._txtTaskName = new TextBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._numMSec = new NumericUpDown();
            this.label1 = new Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._gbAddEdit.SuspendLayout();
            this._tlpAddEdit.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numMSec)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbAddEdit
            // 
            this._gbAddEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this._gbAddEdit, 2);
            this._gbAddEdit.Controls.Add(this._tlpAddEdit);
            this._gbAddEdit.Location = new System.Drawing.Point(3, 121);
            this._gbAddEdit.Name = "_gbAddEdit";
            this._gbAddEdit.Size = new System.Drawing.Size(307, 71);
            this._gbAddEdit.TabIndex = 0;
            this._gbAddEdit.TabStop = false;
            // 
            // _tlpAddEdit
            // 
            this._tlpAddEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpAddEdit.ColumnCount = 2;
            this._tlpAddEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this._tlpAddEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpAddEdit.Controls.Add(this._lblController, 0, 0);
            this._tlpAddEdit.Controls.Add(this._cbController, 1, 0);
            this._tlpAddEdit.Controls.Add(this._lblActivity, 0, 1);
            this._tlpAddEdit.Controls.Add(this._cbTaskCatagory, 1, 1);
            this._tlpAddEdit.Location = new System.Drawing.Point(8, 12);
            this._tlpAddEdit.Name = "_tlpAddEdit";
            this._tlpAddEdit.RowCount = 2;
            this._tlpAddEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.00002F));
            this._tlpAddEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 49.99998F));
            this._tlpAddEdit.Size = new System.Drawing.Size(295, 53);
            this._tlpAddEdit.TabIndex = 0;
            // 
            // _lblController
            // 
            this._lblController.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblController.AutoSize = true;
            this._lblController.Location = new System.Drawing.Point(3, 6);
            this._lblController.Name = "_lblController";
            this._lblController.Size = new System.Drawing.Size(41, 13);
            this._lblController.TabIndex = 0;
            this._lblController.Text = "Source";
            // 
            // _cbController
            // 
            this._cbController.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbController.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbController.FormattingEnabled = true;
            this._cbController.Location = new System.Drawing.Point(123, 3);
            this._cbController.MaxLength = 50;
            this._cbController.Name = "_cbController";
            this._cbController.Size = new System.Drawing.Size(169, 21);
            this._cbController.TabIndex = 4;
            this._cbController.SelectedIndexChanged += new EventHandler(this._cbController_SelectedIndexChanged);
            this._cbController.TextChanged += new EventHandler(this._cbController_TextChanged);
            this._cbController.MouseClick += new MouseEventHandler(this.AddEditCycleTime_MouseClick);
            // 
            // _lblActivity
            // 
            this._lblActivity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblActivity.AutoSize = true;
            this._lblActivity.Location = new System.Drawing.Point(3, 33);
            this._lblActivity.Name = "_lblActivity";
            this._lblActivity.Size = new System.Drawing.Size(41, 13);
            this._lblActivity.TabIndex = 7;
            this._lblActivity.Text = "Activity";
            // 
            // _cbTaskCatagory
            // 
            this._cbTaskCatagory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbTaskCatagory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbTaskCatagory.FormattingEnabled = true;
            this._cbTaskCatagory.Location = new System.Drawing.Point(123, 29);
            this._cbTaskCatagory.MaxLength = 50;
            this._cbTaskCatagory.Name = "_cbTaskCatagory";
            this._cbTaskCatagory.Size = new System.Drawing.Size(169, 21);
            this._cbTaskCatagory.TabIndex = 5;
            this._cbTaskCatagory.TextChanged += new EventHandler(this._cbTaskCatagory_TextChanged);
            this._cbTaskCatagory.MouseClick += new MouseEventHandler(this.AddEditCycleTime_MouseClick);
            // 
            // _lblDuration
            // 
            this._lblDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDuration.AutoSize = true;
            this._lblDuration.Location = new System.Drawing.Point(3, 66);
            this._lblDuration.Name = "_lblDuration";
            this._lblDuration.Size = new System.Drawing.Size(73, 13);
            this._lblDuration.TabIndex = 4;
            this._lblDuration.Text = "Duration (sec)";
            // 
            // _numStartTime
            // 
            this._numStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._numStartTime.CustomFormat = "HH:mm:ss";
            this._numStartTime.Format = DateTimePickerFormat.Custom;
            this._numStartTime.Location = new System.Drawing.Point(148, 29);
            this._numStartTime.MinimumSize = new System.Drawing.Size(81, 20);
            this._numStartTime.Name = "_numStartTime";
            this._numStartTime.ShowUpDown = true;
            this._numStartTime.Size = new System.Drawing.Size(81, 20);
            this._numStartTime.TabIndex = 1;
            this._numStartTime.MouseUp += new MouseEventHandler(this.AddEditCycleTime_MouseClick);
            this._numStartTime.Validated += new EventHandler(this._txtStartTime_Validated);
            // 
            // _lblStartTime
            // 
            this._lblStartTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStartTime.AutoSize = true;
            this._lblStartTime.Location = new System.Drawing.Point(3, 32);
            this._lblStartTime.Name = "_lblStartTime";
            this._lblStartTime.Size = new System.Drawing.Size(121, 13);
            this._lblStartTime.TabIndex = 1;
            this._lblStartTime.Text = "StartTime (hh:mm:ss.ms)";
            // 
            // _lblTaskName
            // 
            this._lblTaskName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTaskName.AutoSize = true;
            this._lblTaskName.Location = new System.Drawing.Point(3, 6);
            this._lblTaskName.Name = "_lblTaskName";
            this._lblTaskName.Size = new System.Drawing.Size(62, 13);
            this._lblTaskName.TabIndex = 5;
            this._lblTaskName.Text = "Task Name";
            // 
            // _numDuration
            // 
            this._numDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this._numDuration, 3);
            this._numDuration.ErrorProviderControl = null;
            this._numDuration.ExpressionErrorString = "Bad Expression";
            this._numDuration.LabelText = null;
            this._numDuration.Location = new System.Drawing.Point(148, 62);
            this._numDuration.MaxValue = 86400D;
            this._numDuration.MaxValueErrorString = "Value exceeds maximum";
            this._numDuration.MinValue = 0D;
            this._numDuration.MinValueErrorString = "Value is below minimum";
            this._numDuration.Name = "_numDuration";
            this._numDuration.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
            this._numDuration.ReadOnly = false;
            this._numDuration.ShowLabel = false;
            this._numDuration.Size = new System.Drawing.Size(214, 20);
            this._numDuration.StepSize = 1D;
            this._numDuration.TabIndex = 3;
            this._numDuration.UserEdited = false;
            this._numDuration.Value = 0D;
            this._numDuration.KeyPress += new KeyPressEventHandler(this._txtDuration_KeyPress);
            this._numDuration.MouseClick += new MouseEventHandler(this.AddEditCycleTime_MouseClick);
            this._numDuration.Validated += new EventHandler(this._txtDuration_Validated);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel3.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel2.Controls.Add(this._btnOk, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._btnCancel, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(146, 198);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(164, 27);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOk.BackColor = System.Drawing.SystemColors.Control;
            this._btnOk.Location = new System.Drawing.Point(3, 3);
            this._btnOk.MaximumSize = new System.Drawing.Size(75, 23);
            this._btnOk.MinimumSize = new System.Drawing.Size(75, 23);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 6;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new EventHandler(this._btnOk_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(85, 3);
            this._btnCancel.MaximumSize = new System.Drawing.Size(75, 23);
            this._btnCancel.MinimumSize = new System.Drawing.Size(75, 23);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseMnemonic = false;
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new EventHandler(this._btnCancel_Click);
            // 
            // _txtTaskName
            // 
            this._txtTaskName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._txtTaskName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
            this.tableLayoutPanel1.SetColumnSpan(this._txtTaskName, 3);
            this._txtTaskName.Location = new System.Drawing.Point(148, 3);
            this._txtTaskName.MaxLength = 32;
            this._txtTaskName.Name = "_txtTaskName";
            this._txtTaskName.ShortcutsEnabled = false;
            this._txtTaskName.Size = new System.Drawing.Size(214, 20);
            this._txtTaskName.TabIndex = 0;
            this._txtTaskName.MouseClick += new MouseEventHandler(this.AddEditCycleTime_MouseClick);
            this._txtTaskName.Validated += new EventHandler(this._txtTaskName_Validated);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 145F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._lblTaskName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._numDuration, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._numStartTime, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._lblDuration, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._lblStartTime, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._txtTaskName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._numMSec, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 3, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 13);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(297, 93);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // _numMSec
            // 
            this._numMSec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._numMSec.Location = new System.Drawing.Point(235, 29);
            this._numMSec.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this._numMSec.MinimumSize = new System.Drawing.Size(42, 0);
            this._numMSec.Name = "_numMSec";
            this._numMSec.Size = new System.Drawing.Size(42, 20);
            this._numMSec.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(283, 32);
            this.label1.MinimumSize = new System.Drawing.Size(20, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "ms";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(307, 112);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.78652F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.21348F));
            this.tableLayoutPanel3.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this._gbAddEdit, 0, 1);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(1, -4);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(313, 236);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // AddEditCycleTime
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(344, 258);
            this.AutoSize = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(385, 252);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditCycleTime";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "AddOrEdit";
            this.TopMost = true;
            this.MouseClick += new MouseEventHandler(this.AddEditCycleTime_MouseClick);
            this._gbAddEdit.ResumeLayout(false);
            this._tlpAddEdit.ResumeLayout(false);
            this._tlpAddEdit.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numMSec)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
