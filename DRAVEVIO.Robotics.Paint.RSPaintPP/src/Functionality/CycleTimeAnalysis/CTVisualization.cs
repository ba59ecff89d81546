/*
 * Shows stored cycle-time reports as a list beside a horizontal range-bar timeline, with one
 * series per controller and one row per distinct task. Selecting a list entry clones that report
 * from PaintAddin._cycleTimeReportCollection into CycleTimeStationReport._unsavedReport and
 * redraws the chart from the clone. Task edits, task deletions and renames change that clone, or a
 * second clone held in editedReport, and mark the document dirty. SaveData copies the changed
 * report back into the collection and serializes the whole collection into the station's
 * "CycleTime" attribute. The static DirtyDocument property, the static Save button and its
 * EnabledChanged handler keep the dirty marker, the button state and saving in step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Drawing.Printing;
using Microsoft.Win32;
using System.IO;
using System.Collections.Generic;
using System.Linq;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    internal class CTVisualization : UserControl
    {
      
        /// <summary>
        /// Overlay label shown on the chart when the list holds no reports. It is placed by
        /// cycleTimeGraph_Resize and hidden once any report is listed.
        /// </summary>
        Label lblInfo = new Label();
        /// <summary>
        /// Static so that the static DirtyDocument setter can enable it. Each new panel's
        /// InitializeComponent replaces it with that panel's button.
        /// </summary>
        static internal Button _btnSave;
        internal static int instCount = 0;
        internal static Hashtable materialMapTable = new Hashtable();
        internal static Hashtable programMapTable = new Hashtable();
        internal static Hashtable segmentMapTable = new Hashtable();
        Point _mouseUpLocation = new Point();
        /// <summary>
        /// Captured once when the panel is constructed; SaveData writes the serialized reports into
        /// this station's attributes.
        /// </summary>
        Station stn = Project.ActiveProject as Station;
        Size lblSize = new Size();

        /// <summary>
        /// Static list of "controller^tag" keys. A key's index is the X value (row) of its bars, so
        /// each key gets one row across all controllers; ChartRedraw recreates the list on every
        /// redraw.
        /// </summary>
        private static List<string> executedModuleList;
        private ContextMenuStrip CycleTimeContextMenu;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripSeparator Separator3;
        private ToolStripMenuItem UpdateToolStripMenuItem;
        private IContainer components;
        private ContextMenuStrip TaskContextMenu;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private TableLayoutPanel cycleTimeTableLayout;
        private TableLayoutPanel _tlpButton2;
        private TableLayoutPanel _tlpButton1;
        private Button _btnImport;
        private ContextMenuStrip ListBoxContextMenu;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private Button _btnUpdate;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ReportsCollectionListBox reportsCollectionListBox1;
        private Chart cycleTimeGraph;
        private TableLayoutPanel _tlpButton;
        private CheckBox _cbShowTasksName;
        private string strInfo;
        private Button _btnAddTask;
        private int printingPageIndex;
        private double previousScaleValue;
        private double previousScalePosition;
        private bool printViewCaptured;
        private Label _lblDisplayInfo;
        private GroupBox gpImpExp;
        private GroupBox gbButton;
        private ToolStripMenuItem renameChartHeadingToolStripMenuItem;
        private ToolStripSeparator Separator4;
        private CheckBox _cbShowSegments;
        private Button _btnExport;
        private TableLayoutPanel tableLayoutPanel1;
        private SplitButton sbPrint;
        /// <summary>
        /// Second clone of the drawn report, made the first time a task is deleted. SaveData
        /// prefers it over _unsavedReport until a Save or the drawing of a newly selected report
        /// clears it.
        /// </summary>
        private CycleTimeStationReport editedReport;

        /// <summary>
        /// Builds the controls first, then the overlay label, then hooks list events in InitEdit
        /// before anything is selected, so that selecting a report in RefreshCycleTime draws it.
        /// </summary>
        internal CTVisualization(CycleTimeStationReport cycleReport)
        {
            InitializeComponent();
            lblInfo.Font = new Font("Microsoft San Serif", 13, FontStyle.Regular, GraphicsUnit.Pixel);
            lblInfo.BackColor = Color.Transparent;
            lblInfo.AutoSize = true;
            this.cycleTimeGraph.Resize+=new EventHandler( cycleTimeGraph_Resize);
            lblInfo.Text = ResManager.GetString("MFCVisualization_NO_REPORT_MESSAGE", "No reports available" + Environment.NewLine + "Cycle time reports are generated for Robots after production is executed using Job Queue ");
            this.cycleTimeGraph.Controls.Add(lblInfo);
            // A null collection skips all setup, and the list event handlers are then never
            // attached.
            if (PaintAddin._cycleTimeReportCollection != null)
            {
                this.InitEdit();
                if (PaintAddin._cycleTimeReportCollection.Count != 0)
                {
                    // Selecting an entry in RefreshCycleTime fires SelectedIndexChanged, which
                    // draws the chart. SaveData then writes any pending _unsavedReport back into
                    // the collection and the station.
                    this.RefreshCycleTime();
                    this.ValidateButtonsStatus(true);
                    this.SaveData(PaintAddin._cycleTimeReportCollection);
                }
                else
                {
                    // An empty collection clears the chart and turns off its axes so that only the
                    // overlay message shows.
                    this.ChartRedraw(null, false);
                    this.ValidateButtonsStatus(false);
                }
            }
            reportsCollectionListBox1.Select();
           
            // Items 0 and 1 of the split button's drop-down map to Print and Print Preview.
            // Reordering those items changes which action runs.
            this.sbPrint.contextMenuStrip.Items[0].Click += new EventHandler(Print);
            this.sbPrint.contextMenuStrip.Items[1].Click += new EventHandler(PrintPreview);
            // Count is never negative, so one of these two branches always runs and the overlay
            // shows exactly when the list is empty.
            if (this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count == 0)
            {
                this.lblInfo.Visible = true;
            }
            else if (this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count > 0)
            {
                this.lblInfo.Visible = false;
            }
            this._cbShowTasksName.Checked = true;
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Keeps the "no reports" message readable. Below 595 px of width it sits 20 px from the
        /// left and is capped at 500x300 so it wraps; wider charts move it to about the centre (x =
        /// width/2 - 280) and remove the cap, since a zero size means no maximum.
        /// </summary>
        void cycleTimeGraph_Resize(object sender, EventArgs e)
        {
            if (cycleTimeGraph.Width < 595)
            {
                lblInfo.Location = new Point(20, (cycleTimeGraph.Height / 2) - 30);
                if (lblInfo.MaximumSize.Width != 500 || lblInfo.MaximumSize.Height != 300)
                   lblSize = lblInfo.Size;
                lblInfo.MaximumSize =new Size(500,300);
                
            }
            else
            {
                lblInfo.Location = new Point((cycleTimeGraph.Width / 2) - 280, (cycleTimeGraph.Height / 2) - 30);
                lblInfo.MaximumSize = new Size(0, 0);
            }
        }

        const string name = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5" ;

        /// <summary>
        /// Reads the Install and SP values of the registry key in name under HKLM. Returns true
        /// only when Install is 1 and SP is 1; a missing key, a missing value or any exception
        /// gives false.
        /// </summary>
        internal static bool IsValidFramworkAvailable()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(name))
                if (key != null)
                {
                    int installed = Convert.ToInt32(key.GetValue("Install"), System.Globalization.CultureInfo.InvariantCulture);

                    if (installed == 1)
                    {
                        int sp = Convert.ToInt32(key.GetValue("SP"), System.Globalization.CultureInfo.InvariantCulture);
                        // Convert.ToInt32 of a missing value yields 0, so an absent SP entry
                        // counts as not installed.
                        return sp == 1;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Enables the export, display, add-task and print controls only when a report is shown,
        /// and clears the status label every time it is called.
        /// </summary>
        private void ValidateButtonsStatus(bool isReportExist)
        {
            this._btnExport.Enabled = isReportExist;
            this._btnImport.Enabled = !isReportExist ? !isReportExist : isReportExist;
            _cbShowTasksName.Enabled = isReportExist;
            _cbShowSegments.Enabled = isReportExist;
            _btnAddTask.Enabled = isReportExist;
            sbPrint.Enabled = isReportExist;
            this._lblDisplayInfo.Text = "";
        }
        /// <summary>
        ///     Initialize Edit window option
        /// </summary>
        private void InitEdit()
        {
            //Find out the open reportForm
            GetDocument();
         
            // The chart and its border skin take the host's docking theme colour, which overrides
            // the designer colours.
            this.cycleTimeGraph.BackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.DockingHotTab);
            this.cycleTimeGraph.BorderSkin.BackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.DockingHotTab);
            // These handlers are attached here rather than in InitializeComponent. SortReports and
            // Delete detach and reattach the SelectedIndexChanged handler by the same method, so
            // it must be attached exactly once.
            this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndexChanged+=new EventHandler(_lBoxReportCollections_SelectedIndexChanged);
            this.reportsCollectionListBox1.ReportsListBoxControl.MouseDown+=new MouseEventHandler(_lBoxReportCollections_MouseDown);
            this.reportsCollectionListBox1.ReportsListBoxControl.MouseClick+=new MouseEventHandler(ReportsListBoxControl_MouseClick);
            ValidateButtonsStatus(false);
            // Nothing is unsaved when the panel opens; enabling Save is what later marks the
            // document dirty.
            _btnSave.Enabled = false;
        }

        private void ReportsListBoxControl_MouseClick(object sender, MouseEventArgs e)
        {
            ListBox theLB = sender as ListBox;
            int index = theLB.IndexFromPoint(e.Location);
        }


        /// <summary>
        /// Static link between the open "CycleTimeReport" document's dirty marker and the Save
        /// button. Reading gives false when no such document is open. Writing changes nothing when
        /// no document is open; otherwise it sets the marker and the Save button's Enabled state.
        /// </summary>
        internal static bool DirtyDocument
        {
            get
            {
                IPaintDocument activeDock = CTVisualization.GetDocument();
                return activeDock != null ? activeDock.DisplayAsDirty : false;
            }
            set
            {
                IPaintDocument activeDock = CTVisualization.GetDocument();
                if(activeDock != null)
                {
                    // Changing _btnSave.Enabled raises _btnSave_EnabledChanged. Setting false on
                    // an enabled button therefore also runs SaveData.
                    activeDock.DisplayAsDirty = value;
                    if(CTVisualization._btnSave != null)
                        CTVisualization._btnSave.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Resets the series, custom labels, titles, strInfo and the row list before drawing, so no
        /// rows or totals carry over from the previous report. With a report it pins the plot area
        /// to fixed percentages and draws; with null it hides both axes and lets the area size
        /// itself.
        /// </summary>
        private void ChartRedraw(CycleTimeStationReport report, bool setDirtyDoc)
        {
           
            this.cycleTimeGraph.Series.Clear();
            this.cycleTimeGraph.ChartAreas["Default"].AxisX.CustomLabels.Clear();
            this.cycleTimeGraph.ChartAreas["Default"].AxisY.CustomLabels.Clear();
            this.cycleTimeGraph.Titles["Information"].Text = string.Empty;
            this.cycleTimeGraph.Titles["Date"].Text = string.Empty;
            strInfo = "";
            // Rows are renumbered from 0 on each redraw, so a task's row can change when segments
            // are toggled or records are deleted.
            executedModuleList = new List<string>();
            if(report!=null)
            {
                cycleTimeGraph.ChartAreas[0].AxisX.Enabled = AxisEnabled.True;
                cycleTimeGraph.ChartAreas[0].AxisY.Enabled = AxisEnabled.True;
                cycleTimeGraph.ChartAreas[0].Position.Auto = false;
                cycleTimeGraph.ChartAreas[0].Position.Height = 84F;
                cycleTimeGraph.ChartAreas[0].Position.Width = 98F;
                cycleTimeGraph.ChartAreas[0].Position.Y = 4F;
                InitializeEdit(report);
            }
            else
            {
                cycleTimeGraph.ChartAreas[0].AxisX.Enabled = AxisEnabled.False;
                cycleTimeGraph.ChartAreas[0].AxisY.Enabled = AxisEnabled.False;
                cycleTimeGraph.ChartAreas[0].Position.Auto = true;
                cycleTimeGraph.Titles["Title"].Text = string.Empty;
            }
            // Sorting runs after every drawn report because InitializeEdit may have appended this
            // report's name to the list.
            if(report!=null)
            {
                this.SortReports();
            }
        }

        /// <summary>
        /// Turns each controller's records into range-bar points. The X value is the task's row
        /// from executedModuleList; the two Y values are the record's start and end as OLE dates.
        /// Along the way it tracks each controller's earliest start and latest end for that
        /// controller's total, and the report-wide earliest start and latest end for the axis and
        /// the cycle time.
        /// </summary>
        private  void InitializeEdit(CycleTimeStationReport cycleTimeReport)
        {
            try
            {
                string reportName = cycleTimeReport.Name;
                // Adds a report that is drawn but not yet listed, for example one just imported.
                if (!this.reportsCollectionListBox1.ReportsListBoxControl.Items.Contains(reportName))
                {
                    this.reportsCollectionListBox1.ReportsListBoxControl.Items.Add(reportName);
                }
                this.cycleTimeGraph.Titles["Title"].Text = cycleTimeReport.Name + " - " + cycleTimeReport.Heading;
                this.cycleTimeGraph.Titles["Title"].Alignment = ContentAlignment.MiddleCenter;
                this.cycleTimeGraph.Titles["Title"].Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);

              
                strInfo = string.Empty;
                int startTimeScale = 0;
                int endTimeScale = 0;

                // default(DateTime) marks a time as not yet set. The first real start replaces it
                // instead of being compared with it.
                DateTime controllerStartTime = default(DateTime),controllerEndTime=default(DateTime), scaleEndTime = default(DateTime), scaleStartTime = default(DateTime);

                if(cycleTimeReport!=null)
                {
                    foreach(CycleTimeSystemReport systemReport in cycleTimeReport.Reports)
                    {
                        DateTime defaulTime = default(DateTime);
                        DateTime dtNewStartTime = default(DateTime);
                        DateTime dtNewEndTime = default(DateTime);

                        // Per-controller bounds restart for each system report; scaleStartTime and
                        // scaleEndTime carry across all controllers.
                        controllerStartTime = default(DateTime); controllerEndTime = default(DateTime);

                        // Returns the existing series when one already has this controller's name,
                        // so two system reports for the same controller share one series.
                        Series ctSeries = AddSeries(this.cycleTimeGraph, systemReport.ControllerName);

                        // Controller info is only used for alias lookups; a null value leaves task
                        // names unchanged.
                        PpRsControllerInfo controllerInfo =JobQueueData.GetControllerInfo(systemReport.ControllerName);

                        foreach(Report componentReport in systemReport.LastReport)
                        {
                            foreach(Record record in componentReport.RecordCollection)
                            {
                                // Null records and records with zero duration are skipped.
                                // Deleting a task zeroes its duration, so deleted tasks vanish
                                // here.
                                if (record == null || record.Duration == 0 )
                                    continue;
                                GetNewTimeBasedonRefTime(record, out dtNewStartTime, out dtNewEndTime);

                                string  tag = string.Empty;
                                string taskName = string.Empty;
                                GetRecordInfo(record, out tag, out taskName);

                                // The bounds are updated before the segment check below, so a
                                // skipped segment record still counts toward the totals and the
                                // axis range.
                                GetControllerMinMaxTime(ref defaulTime, ref controllerStartTime, ref controllerEndTime, ref dtNewStartTime, ref dtNewEndTime);

                                if (DateTime.Compare(dtNewEndTime, scaleEndTime) > 0)
                                {
                                    scaleEndTime = dtNewEndTime;
                                }
                                // The first record seen sets the report-wide start; later records
                                // can only move it earlier.
                                if (scaleStartTime.Equals(defaulTime))
                                {
                                    scaleStartTime = dtNewStartTime;
                                }
                                else
                                {
                                    if (DateTime.Compare(dtNewStartTime, scaleStartTime) < 0)
                                    {
                                        scaleStartTime = dtNewStartTime;
                                    }
                                }

                                // -1 means this controller/tag pair has no row yet.
                                int taskvalue = this.GetTaskValueBasedOnChart(executedModuleList, systemReport.ControllerName, tag);
                                // GetRecordInfo has already changed every segment tag to
                                // "Segment", so all segments of a controller share one row. When
                                // the Segments box is unchecked, segment records are skipped and
                                // the loop goes on with the next record.
                                if (tag.StartsWith("Segment", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if(_cbShowSegments.Checked==false)
                                        continue;
                                }

                                // A new pair is appended, so its row is the next free index. For
                                // example, A's Program and Material Change rows get 0 and 1, and
                                // B's Program row then gets 2.
                                if (taskvalue == -1)
                                {
                                    AddTaskInChart(ref executedModuleList, systemReport.ControllerName, tag);
                                    taskvalue = this.GetTaskValueBasedOnChart(executedModuleList, systemReport.ControllerName, tag);
                                }
                                if (taskvalue != -1)
                                {
                                    // Holds absolute OLE dates for now. SetChartAreaBasedonTime
                                    // later shifts every point so the earliest start sits at 0.
                                    DataPoint point = new DataPoint(taskvalue, new double[] { dtNewStartTime.ToOADate(), dtNewEndTime.ToOADate() });
                                    point.AxisLabel = tag;
                                    string displayLabel = GetAliaseName(controllerInfo, tag, taskName);
                                    // AxisLabel keeps the raw tag for the axis, while the bar text
                                    // is the alias-based name, shown only when "Show Task name" is
                                    // checked.
                                    point.Label = _cbShowTasksName.Checked? displayLabel: "";
                                    // The tooltip and task deletion read the source record back
                                    // from this Tag.
                                    point.Tag = record;
                                    this.cycleTimeGraph.Series[ctSeries.Name].Points.Add(point);
                                    this.cycleTimeGraph.Series[ctSeries.Name].SmartLabelStyle.Enabled = true;
                                }
                            }
                        }
                        // Formats the span as a time of day by adding it to midnight. For example,
                        // 10:00:05.00 to 10:01:35.50 gives 01:30.5 and shows "00:01:30.50". A
                        // controller with no drawn records keeps both default times and shows
                        // "00:00:00.00".
                        TimeSpan measureTime = controllerEndTime.Subtract( controllerStartTime  );
                        DateTime controllerDateTime = controllerEndTime.Date.Add( measureTime );
                        string ctString = controllerDateTime.ToString("HH:mm:ss.ff");
                        
                        strInfo = strInfo + "\n" + systemReport.ControllerName + " Total Time (hh:mm:ss.ms) - " + ctString;
                        
                        // The group label spans this controller's first and last rows. No label is
                        // added when either index is -1.
                        this.GetControllerFirstAndLastTaskValue(executedModuleList, ctSeries.Name, out startTimeScale, out endTimeScale);
                        if(startTimeScale!=-1 && endTimeScale!=-1)
                        {
                            this.cycleTimeGraph.ChartAreas["Default"].AxisX.CustomLabels.Add(startTimeScale, endTimeScale, ctSeries.Name, 1, LabelMarkStyle.LineSideMark);
                        }
                        this.cycleTimeGraph.Series[ctSeries.Name].LegendToolTip = "Execution Time(hh:mm:ss.ms) - " + ctString.ToString();
                    }
                    // Runs once after all controllers, because the offset depends on the earliest
                    // start across the whole report.
                    SetChartAreaBasedonTime(ref scaleEndTime, ref scaleStartTime);
                }

                
                
                this.cycleTimeGraph.Titles["Date"].Text = "Report generated on " + cycleTimeReport.ReportDate;

                // Handlers for edit, add task, export and the display check boxes redraw from or
                // save the report held here, and the print code reads it through the chart Tag as
                // well.
                ChartInformation dt = new ChartInformation();
                dt.cycleReport = cycleTimeReport;
                dt.startTime = scaleStartTime;
                this.cycleTimeGraph.Tag = dt;
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Rebases every point's Y values by subtracting the earliest start's OLE value, so the
        /// axis starts at 0 and ends 2 s after the latest end. Because an OLE date counts days, a
        /// value near 0 formats under "mm:ss" as elapsed time. With a start at 10:00:00, a task
        /// from 10:00:30 to 10:00:45 becomes about 0.000347 to 0.000521 and shows as 00:30 to
        /// 00:45.
        /// </summary>
        private void SetChartAreaBasedonTime(ref DateTime endTime, ref DateTime startTime)
        {
            // SetValueY replaces both values of each range point in place, so calling this twice
            // on the same points would shift them twice.
            double startTimeValue = startTime.ToOADate(); foreach (Series series in this.cycleTimeGraph.Series)
            {
                foreach (DataPoint item in series.Points)
                    item.SetValueY(item.YValues[0] - startTimeValue, item.YValues[1] - startTimeValue);
            }
            this.cycleTimeGraph.ChartAreas["Default"].AxisY.Minimum = startTime.ToOADate() - startTimeValue;
            // Two extra seconds keep the last bar from touching the right edge of the plot.
            this.cycleTimeGraph.ChartAreas["Default"].AxisY.Maximum = endTime.AddSeconds(2).ToOADate() - startTimeValue;
            // Minutes and seconds only, so an axis position past one hour shows its minutes
            // counted from the start of that hour.
            this.cycleTimeGraph.ChartAreas["Default"].AxisY.LabelStyle.Format = "mm:ss";

            // Same midnight formatting as the per-controller totals, now for the earliest start to
            // the latest end of the report. The title tooltip collects every controller line plus
            // this one.
            TimeSpan measureTime = endTime.Subtract(startTime);
            DateTime controllerDateTime = endTime.Date.Add(measureTime);
            string ctString = controllerDateTime.ToString("HH:mm:ss.ff");
            
            strInfo = strInfo + "\nCycle Time (hh:mm:ss.ms) - " + ctString;
            this.cycleTimeGraph.Titles["Information"].Text = "Cycle Time (hh:mm:ss.ms) - " + ctString;
            this.cycleTimeGraph.Titles["Information"].Font = new Font("Microsoft Sans Serif", 8.75f, FontStyle.Bold);
            this.cycleTimeGraph.Titles["Title"].ToolTip = strInfo;
            
        }

        /// <summary>
        /// For "Material Change" and "Program" records, the number after the first colon of
        /// taskName is looked up through JobQueueData.GetProgramIndex and prefixed. For example, a
        /// task name "Program:3" becomes "3 " followed by the looked-up alias. Other tags, a null
        /// controller info, or any failure while parsing or looking up return the name as it
        /// stands.
        /// </summary>
        private static string GetAliaseName(PpRsControllerInfo controllerInfo, string tag, string taskName)
        {
            string aliasName = taskName;
            try
            {
                if (controllerInfo == null)
                {
                    return aliasName;
                }

                if (tag.Equals("Material Change", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Split(':')[1] throws when there is no colon, and Convert.ToInt32 throws when
                    // the part is not a number; both land in the catch.
                    int index = Convert.ToInt32(taskName.Split(':')[1]);
                    aliasName = JobQueueData.GetProgramIndex(controllerInfo, "material", index.ToString(), "aliasName");
                    aliasName = index + " " + aliasName;
                }
                if (tag.Equals("Program", StringComparison.InvariantCultureIgnoreCase))
                {
                    int index = Convert.ToInt32(taskName.Split(':')[1]);
                    aliasName = JobQueueData.GetProgramIndex(controllerInfo, "program", index.ToString(), "aliasName");
                    aliasName = index + " " + aliasName;
                }
            }
            catch
            {
                return aliasName;
            }

            return aliasName;
            
        }

        /// <summary>
        /// Splits a record into the row key (tag) and bar text (taskName). A non-segment record
        /// uses its Tag and the text before the first comma of Info; a segment record uses the text
        /// after the first colon of Info and the fixed tag "Segment".
        /// </summary>
        private static void GetRecordInfo(Record record, out string tag, out string taskName)
        {
            string info = record.Info;
            tag = record.Tag;
            taskName = string.Empty;
            if (!tag.StartsWith("Segment", StringComparison.InvariantCultureIgnoreCase))
            {
                // Split always returns at least one element, so taskName is at least the whole
                // Info when Info has no comma.
                string[] recordInfoTemp = info.Split(',');
                if (recordInfoTemp.Length >= 1)
                {
                    taskName = recordInfoTemp[0];
                }
            }
            
            else
            {
                // For Info such as "a:b" the name is "b". Without a colon it stays empty.
                string[] infoArray = info.Split(':');
                if(infoArray.Length > 1)
                {
                    taskName = infoArray[1];                
                }
                // Collapses every segment tag to one value so all segments of a controller share a
                // single row and are found by the StartsWith test in InitializeEdit.
                tag = "Segment";
            }
       }

        private static int GetModuleNum(string moduleName)
        {
            char[] modNameTemp = moduleName.ToCharArray();
            int modNum = 0;
            int result;
            bool greaterThan = false;
            foreach (char ch in modNameTemp)
            {
                try
                {
                    result = Convert.ToInt32(ch.ToString());
                    modNum = int.Parse(modNum.ToString() + result.ToString());
                    greaterThan = true;
                }
                catch (FormatException)
                {
                    if (greaterThan)
                        break;
                    continue;
                }
            }
            return modNum;
        }

        private static string GetSegmentAliase(PpRsControllerInfo controllerInfo, int moduleIndex, int segmentIndex)
        {
            string segFilePath = Path.Combine(controllerInfo.BaseDirectory + "\\HOME\\programs", "segments.ndx");
            return ReadSegmentFile(segFilePath, moduleIndex, segmentIndex);
        }

        private static string ReadSegmentFile(string filePath, int moduleIndex, int segmentIndex)
        {
            string segmentName = string.Empty;
            try
            {
                if (File.Exists(filePath))
                {
                    string[] rowDatas = File.ReadAllLines(filePath);
                    foreach (string rowData in rowDatas)
                    {
                        if (!rowData.Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase))
                        {
                            string[] columnDatas = rowData.Split(',');
                            if (columnDatas.Length >= 1)
                            {
                                if (columnDatas[0].Equals(moduleIndex.ToString(), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if (columnDatas.Length >= segmentIndex)
                                    {
                                        segmentName = columnDatas[segmentIndex];
                                        break;
                                    }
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
            
            return segmentName;
        }

        /// <summary>
        /// Widens a controller's [start, end] window to cover one record. defaulTime is only
        /// compared here, never changed, and marks a start that has not been set yet.
        /// </summary>
        private static void GetControllerMinMaxTime(ref DateTime defaulTime, ref DateTime controllerStartTime, ref DateTime controllerEndTime, ref DateTime dtNewStartTime, ref DateTime dtNewEndTime)
        {
            if (DateTime.Compare(dtNewEndTime, controllerEndTime) > 0)
            {
                controllerEndTime = dtNewEndTime;
            }
            // Without this check the first comparison would be against default(DateTime), year 1,
            // and no real start would ever be earlier.
            if (controllerStartTime.Equals(defaulTime))
            {
                controllerStartTime = dtNewStartTime;
            }
            else
            {
                if (DateTime.Compare(dtNewStartTime, controllerStartTime) < 0)
                {
                    controllerStartTime = dtNewStartTime;
                }
            }
        }

        /// <summary>
        /// Parses the record's start string with Convert.ToDateTime under the current culture and
        /// adds Duration seconds to get the end. A string that does not parse throws to the caller.
        /// </summary>
        private static void GetNewTimeBasedonRefTime(Record record, out DateTime dtNewStartTime, out DateTime dtNewEndTime)
        {
            DateTime dtStartTime = Convert.ToDateTime(record.StartTime);
            dtNewStartTime = dtStartTime;            
            DateTime dtEndTime = dtStartTime.AddSeconds(record.Duration);
            dtNewEndTime = dtNewStartTime.AddSeconds(record.Duration);
        }

        /// <summary>
        /// Appends the controller^tag key only when it is absent, so each pair keeps the row it got
        /// first. addAtStart is always false here, so the Insert branch never runs.
        /// </summary>
        private void AddTaskInChart(ref List<string> chartModuleList, string controllerName, string taskName)
        {
            bool addAtStart = false;            
            int refIndex = 0;
            string addString = controllerName + "^" + taskName + "";
            if (!chartModuleList.Contains(addString))
            {
                if (!addAtStart)
                {
                    chartModuleList.Add(addString);
                }
                else
                {
                    chartModuleList.Insert(refIndex, addString);
                }
            }
        }

        /// <summary>
        /// The row for a pair is its index in the list, or -1 when the pair has not been added.
        /// </summary>
        private int GetTaskValueBasedOnChart(List<string> chartModuleList, string controllerName, string taskName)
        {
            int index = -1;
            string taskString = controllerName + "^" + taskName + "";
            if (!chartModuleList.Contains(taskString))
            {
                return index;
            }
            else
            {
                index = chartModuleList.IndexOf(taskString);
                return index;
            }
        }

        /// <summary>
        /// Finds the first and last rows belonging to one controller. The scan stops at the first
        /// other controller's key once an end has been found, so only a leading contiguous run
        /// counts. For [A^P, A^M, B^P], A gives 0 and 1; B gives 2 and -1, because a single-row
        /// controller never sets an end.
        /// </summary>
        private void GetControllerFirstAndLastTaskValue(List<string> tasksList, string controllerName, out int startValue, out int endValue)
        {
            startValue = endValue = -1;
            bool start = false;
            bool end = false;

            foreach (string taskString in tasksList)
            {
                string[] tasks = taskString.Split('^');
                if (tasks.Length > 1)
                {
                    if (tasks[0] == controllerName)
                    {
                        if (!start)
                        {
                            startValue = tasksList.IndexOf(taskString);
                            start = true;
                        }
                        else
                        {
                            endValue = tasksList.IndexOf(taskString);
                        }
                    }
                    else if (start && !end)
                    {
                        // A foreign key met before a second match of this controller does not stop
                        // the scan, so later rows of the same controller can still set the end.
                        if (endValue != -1)
                        {
                            end = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the series already named after the controller, or creates a range-bar series for
        /// it on the "Default" area and legend. Series names are controller names, and
        /// InitializeEdit uses them as lookup keys and group labels.
        /// </summary>
        private Series AddSeries(Chart chart, string controllerName)
        {
            foreach (Series series in chart.Series)
            {
                if (series.Name == controllerName)
                {
                    return series;
                }
            }

            //Create a range series for a controller.
            Series newSeries = new Series();

            //The series will display on the default chart area.
            newSeries.ChartArea = "Default";

            // X values are row indices from executedModuleList. IsXValueIndexed is false, so bars
            // sit at those values rather than at their position in the series.
            newSeries.XValueType = ChartValueType.Int32; //Current task position should be considered as the point number

            newSeries.YValuesPerPoint = 1;

            //Set value type of Y axis.
           newSeries.YValueType = ChartValueType.DateTime;

            newSeries.Name = controllerName;

            newSeries.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.None;

            // Draws the label at the bar centre and makes bars 0.4 of a row tall. Different
            // controllers never share a row, so side-by-side drawing is turned off.
            newSeries.CustomProperties = "BarLabelStyle=Center, DrawingStyle=Default, DrawSideBySide=False, PointWidth=0.4";

            //Set border color and width.
            newSeries.BorderColor = Color.Black;
            newSeries.BorderWidth = 1;
            newSeries.ChartType = SeriesChartType.RangeBar;
            newSeries.ShadowColor = Color.Transparent;
            newSeries.ShadowOffset = 0;

            newSeries.IsValueShownAsLabel = false;
            newSeries.Legend = "Default";
            newSeries.LabelAngle = 0;
            newSeries.Font = new System.Drawing.Font("Arial", 7, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            //Add new series in chart
            chart.Series.Add(newSeries);

            newSeries.IsXValueIndexed = false;
            return newSeries;
        }

        /// <summary>
        /// Disposes the designer container, which owns the three context menus, then the base
        /// control and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the control tree. The chart area "Default", the legend "Default" and the titles
        /// "Title", "Information" and "Date" are looked up by name throughout the code. AxisX is
        /// reversed so row 0 appears at the top, and AxisY carries time. The chart's MouseUp and
        /// GetToolTipText handlers and all button and menu click handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Title title = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.Title title3 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.Title title4 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTVisualization));
            this.CycleTimeContextMenu = new ContextMenuStrip(this.components);
            this.renameChartHeadingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.UpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TaskContextMenu = new ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cycleTimeTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.reportsCollectionListBox1 = new ReportsCollectionListBox();
            this.cycleTimeGraph = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ListBoxContextMenu = new ContextMenuStrip(this.components);
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._tlpButton1 = new System.Windows.Forms.TableLayoutPanel();
            this._btnExport = new System.Windows.Forms.Button();
            this._btnImport = new System.Windows.Forms.Button();
            this._btnUpdate = new System.Windows.Forms.Button();
            this._tlpButton2 = new System.Windows.Forms.TableLayoutPanel();
            this.sbPrint = new DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis.SplitButton();
            this._btnAddTask = new System.Windows.Forms.Button();
            _btnSave = new System.Windows.Forms.Button();
            this._tlpButton = new System.Windows.Forms.TableLayoutPanel();
            this.gbButton = new System.Windows.Forms.GroupBox();
            this.gpImpExp = new System.Windows.Forms.GroupBox();
            this._cbShowTasksName = new System.Windows.Forms.CheckBox();
            this._lblDisplayInfo = new System.Windows.Forms.Label();
            this._cbShowSegments = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.CycleTimeContextMenu.SuspendLayout();
            this.TaskContextMenu.SuspendLayout();
            this.cycleTimeTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cycleTimeGraph)).BeginInit();
            this.ListBoxContextMenu.SuspendLayout();
            this._tlpButton1.SuspendLayout();
            this._tlpButton2.SuspendLayout();
            this._tlpButton.SuspendLayout();
            this.gbButton.SuspendLayout();
            this.gpImpExp.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CycleTimeContextMenu
            // 
            this.CycleTimeContextMenu.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F, System.Drawing.FontStyle.Regular,  System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.CycleTimeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameChartHeadingToolStripMenuItem,
            this.Separator4,
            this.printPreviewToolStripMenuItem,
            this.printToolStripMenuItem,
            this.Separator3,
            this.UpdateToolStripMenuItem});
            this.CycleTimeContextMenu.Name = "contextMenuStrip1";
            this.CycleTimeContextMenu.Size = new System.Drawing.Size(137, 104);
            this.CycleTimeContextMenu.Opening+=new System.ComponentModel.CancelEventHandler(this.CycleTimeContextMenu_Opening);
            // 
            // renameChartHeadingToolStripMenuItem
            // 
            this.renameChartHeadingToolStripMenuItem.Name = "renameChartHeadingToolStripMenuItem";
            this.renameChartHeadingToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.renameChartHeadingToolStripMenuItem.Text = "Change Title";
            this.renameChartHeadingToolStripMenuItem.Click += new EventHandler(this.renameChartHeadingToolStripMenuItem_Click);
            // 
            // Separator4
            // 
            this.Separator4.Name = "Separator4";
            this.Separator4.Size = new System.Drawing.Size(133, 6);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Preview";
            this.printPreviewToolStripMenuItem.Click += new EventHandler(this.MenuItemPrintPreview_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys =((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new EventHandler(this.MenuItemPrint_Click);
            // 
            // Separator3
            // 
            this.Separator3.Name = "Separator3";
            this.Separator3.Size = new System.Drawing.Size(133, 6);
            // 
            // UpdateToolStripMenuItem
            // 
            this.UpdateToolStripMenuItem.Enabled = false;
            this.UpdateToolStripMenuItem.Name = "UpdateToolStripMenuItem";
            this.UpdateToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.UpdateToolStripMenuItem.Text = "Update";
            this.UpdateToolStripMenuItem.Click += new EventHandler(this.UpdateToolStripMenuItem_Click);
            // 
            // TaskContextMenu
            // 
            this.TaskContextMenu.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F, System.Drawing.FontStyle.Regular,  System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.TaskContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.TaskContextMenu.Name = "TaskContextMenu";
            this.TaskContextMenu.Size = new System.Drawing.Size(106, 48);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // cycleTimeTableLayout
            // 
            this.cycleTimeTableLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cycleTimeTableLayout.AutoScroll = true;
            this.cycleTimeTableLayout.BackColor = System.Drawing.Color.Transparent;
            this.cycleTimeTableLayout.ColumnCount = 2;
            this.cycleTimeTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.cycleTimeTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,  200F));
            this.cycleTimeTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,  20F));
            this.cycleTimeTableLayout.Controls.Add(this.reportsCollectionListBox1,  0,  0);
            this.cycleTimeTableLayout.Controls.Add(this.cycleTimeGraph,  1,  0);
            this.cycleTimeTableLayout.Location = new System.Drawing.Point(0,  0);
            this.cycleTimeTableLayout.MinimumSize = new System.Drawing.Size(725,  428);
            this.cycleTimeTableLayout.Name = "cycleTimeTableLayout";
            this.cycleTimeTableLayout.RowCount = 1;
            this.cycleTimeTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.cycleTimeTableLayout.Size = new System.Drawing.Size(725,  428);
            this.cycleTimeTableLayout.TabIndex = 2;
            // 
            // reportsCollectionListBox1
            // 
            this.reportsCollectionListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.reportsCollectionListBox1.BackColor = System.Drawing.Color.DarkGray;
            this.reportsCollectionListBox1.Location = new System.Drawing.Point(3,  3);
            this.reportsCollectionListBox1.Name = "reportsCollectionListBox1";
            this.reportsCollectionListBox1.Size = new System.Drawing.Size(153,  422);
            this.reportsCollectionListBox1.TabIndex = 0;
            this.reportsCollectionListBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.reportsCollectionListBox1_KeyPress);
            // 
            // cycleTimeGraph
            // 
            this.cycleTimeGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cycleTimeGraph.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.DiagonalLeft;
            this.cycleTimeGraph.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.cycleTimeGraph.BackImageAlignment = System.Windows.Forms.DataVisualization.Charting.ChartImageAlignmentStyle.Center;
            this.cycleTimeGraph.BackSecondaryColor = System.Drawing.Color.WhiteSmoke;
            this.cycleTimeGraph.BorderlineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))),  ((int)(((byte)(64)))),  ((int)(((byte)(64)))));
            this.cycleTimeGraph.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.cycleTimeGraph.BorderSkin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))),  ((int)(((byte)(192)))),  ((int)(((byte)(255)))));
            this.cycleTimeGraph.BorderSkin.BackSecondaryColor = System.Drawing.Color.Silver;
            this.cycleTimeGraph.BorderSkin.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.cycleTimeGraph.BorderSkin.BorderWidth = 2;
            this.cycleTimeGraph.BorderSkin.PageColor = System.Drawing.Color.Transparent;
            chartArea.AlignmentOrientation = System.Windows.Forms.DataVisualization.Charting.AreaAlignmentOrientations.All;
            chartArea.Area3DStyle.Inclination = 1;
            chartArea.Area3DStyle.LightStyle = System.Windows.Forms.DataVisualization.Charting.LightStyle.Realistic;
            chartArea.Area3DStyle.Rotation = 0;
            chartArea.Area3DStyle.WallWidth = 0;
            chartArea.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea.AxisX.InterlacedColor = System.Drawing.Color.Transparent;
            chartArea.AxisX.IsReversed = true;
            chartArea.AxisX.IsStartedFromZero = false;
            chartArea.AxisX.LabelAutoFitMaxFontSize = 8;
            chartArea.AxisX.LabelAutoFitMinFontSize = 5;
            chartArea.AxisX.LabelStyle.Font = new System.Drawing.Font("Arial",  8F);
            chartArea.AxisX.LabelStyle.Format = "#LABEL";
            chartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisX.MajorTickMark.Enabled = false;
            chartArea.AxisX.MinorTickMark.Interval = double.NaN;
            chartArea.AxisX.MinorTickMark.IntervalOffset = double.NaN;
            chartArea.AxisX.MinorTickMark.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.NotSet;
            chartArea.AxisX.MinorTickMark.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.NotSet;
            chartArea.AxisX.ScaleBreakStyle.BreakLineStyle = System.Windows.Forms.DataVisualization.Charting.BreakLineStyle.None;
            chartArea.AxisX.ScaleBreakStyle.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea.AxisX.ScaleBreakStyle.Spacing = 1;
            chartArea.AxisX.ScaleBreakStyle.StartFromZero = System.Windows.Forms.DataVisualization.Charting.StartFromZero.Yes;
            chartArea.AxisX.ScaleView.MinSize = 3;
            chartArea.AxisX.ScaleView.SmallScrollSize = 1;
            chartArea.AxisX.ScrollBar.BackColor = System.Drawing.Color.White;
            chartArea.AxisX.ScrollBar.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))),  ((int)(((byte)(224)))),  ((int)(((byte)(224)))));
            chartArea.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea.AxisX.ScrollBar.Size = 15;
            chartArea.AxisX.Title = "Activity";
            chartArea.AxisX.TitleAlignment = System.Drawing.StringAlignment.Near;
            chartArea.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea.AxisX2.IsReversed = true;
            chartArea.AxisX2.LabelStyle.IsEndLabelVisible = false;
            chartArea.AxisX2.MajorGrid.Enabled = false;
            chartArea.AxisX2.MajorTickMark.Enabled = false;
            chartArea.AxisX2.ScaleView.MinSize = 3;
            chartArea.AxisX2.ScaleView.SmallScrollSize = 1;
            chartArea.AxisY.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea.AxisY.InterlacedColor = System.Drawing.Color.Transparent;
            chartArea.AxisY.LabelAutoFitMaxFontSize = 8;
            chartArea.AxisY.LabelAutoFitMinFontSize = 5;
            chartArea.AxisY.LabelStyle.Font = new System.Drawing.Font("Arial",  9.75F);
            chartArea.AxisY.LabelStyle.Interval = 0;
            chartArea.AxisY.LabelStyle.IntervalOffset = 0;
            chartArea.AxisY.LabelStyle.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY.LabelStyle.IsStaggered = true;
            chartArea.AxisY.LabelStyle.TruncatedLabels = true;
            chartArea.AxisY.MajorGrid.Interval = 0;
            chartArea.AxisY.MajorGrid.IntervalOffset = 0;
            chartArea.AxisY.MajorGrid.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY.MajorTickMark.Interval = 5;
            chartArea.AxisY.MajorTickMark.IntervalOffset = 0;
            chartArea.AxisY.MajorTickMark.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY.MajorTickMark.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.AcrossAxis;
            chartArea.AxisY.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea.AxisY.MinorTickMark.Enabled = true;
            chartArea.AxisY.MinorTickMark.Interval = 1;
            chartArea.AxisY.MinorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea.AxisY.ScaleBreakStyle.BreakLineStyle = System.Windows.Forms.DataVisualization.Charting.BreakLineStyle.Straight;
            chartArea.AxisY.ScaleBreakStyle.LineColor = System.Drawing.Color.Navy;
            chartArea.AxisY.ScaleBreakStyle.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.DashDotDot;
            chartArea.AxisY.ScaleBreakStyle.Spacing = 0;
            chartArea.AxisY.ScaleView.MinSize = 5;
            chartArea.AxisY.ScaleView.MinSizeType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.AxisY.ScaleView.SizeType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.AxisY.ScaleView.SmallScrollMinSizeType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.AxisY.ScaleView.SmallScrollSize = 1;
            chartArea.AxisY.ScaleView.SmallScrollSizeType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.AxisY.ScrollBar.BackColor = System.Drawing.Color.White;
            chartArea.AxisY.ScrollBar.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))),  ((int)(((byte)(224)))),  ((int)(((byte)(224)))));
            chartArea.AxisY.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea.AxisY.ScrollBar.Size = 15;
            chartArea.AxisY.Title = "Time (mm:ss)";
            chartArea.AxisY.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea.AxisY2.InterlacedColor = System.Drawing.Color.Transparent;
            chartArea.AxisY2.IsLabelAutoFit = false;
            chartArea.AxisY2.LabelStyle.Enabled = false;
            chartArea.AxisY2.LabelStyle.Format = "mm:ss";
            chartArea.AxisY2.LabelStyle.Interval = 0;
            chartArea.AxisY2.LabelStyle.IntervalOffset = 0;
            chartArea.AxisY2.LabelStyle.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY2.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY2.LabelStyle.IsEndLabelVisible = false;
            chartArea.AxisY2.LabelStyle.IsStaggered = true;
            chartArea.AxisY2.LabelStyle.TruncatedLabels = true;
            chartArea.AxisY2.MajorGrid.Interval = 0;
            chartArea.AxisY2.MajorGrid.IntervalOffset = 0;
            chartArea.AxisY2.MajorGrid.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY2.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY2.ScaleView.MinSize = 5;
            chartArea.AxisY2.ScaleView.MinSizeType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.AxisY2.ScaleView.SizeType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.AxisY2.ScaleView.SmallScrollMinSizeType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.AxisY2.ScaleView.SmallScrollSize = 5;
            chartArea.AxisY2.ScaleView.SmallScrollSizeType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.AxisY2.ScrollBar.BackColor = System.Drawing.Color.White;
            chartArea.AxisY2.ScrollBar.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))),  ((int)(((byte)(224)))),  ((int)(((byte)(224)))));
            chartArea.AxisY2.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea.AxisY2.ScrollBar.Size = 15;
            chartArea.BackColor = System.Drawing.Color.WhiteSmoke;
            chartArea.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.DiagonalRight;
            chartArea.BackImageTransparentColor = System.Drawing.Color.White;
            chartArea.BackSecondaryColor = System.Drawing.Color.White;
            chartArea.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea.CursorX.Interval = 3;
            chartArea.CursorX.IsUserEnabled = true;
            chartArea.CursorX.IsUserSelectionEnabled = true;
            chartArea.CursorX.LineColor = System.Drawing.Color.Transparent;
            chartArea.CursorX.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea.CursorX.SelectionColor = System.Drawing.Color.Gainsboro;
            chartArea.CursorY.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.CursorY.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea.CursorY.IsUserEnabled = true;
            chartArea.CursorY.IsUserSelectionEnabled = true;
            chartArea.CursorY.LineColor = System.Drawing.Color.Transparent;
            chartArea.CursorY.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea.CursorY.SelectionColor = System.Drawing.Color.Gainsboro;
            chartArea.Name = "Default";
            chartArea.Position.Auto = false;
            chartArea.Position.Height = 84F;
            chartArea.Position.Width = 98F;
            chartArea.Position.Y = 5F;
            chartArea.ShadowColor = System.Drawing.Color.Transparent;
            this.cycleTimeGraph.ChartAreas.Add(chartArea);
            this.cycleTimeGraph.ImeMode = System.Windows.Forms.ImeMode.Off;
            legend.AutoFitMinFontSize = 5;
            legend.BackColor = System.Drawing.Color.Transparent;
            legend.BorderColor = System.Drawing.Color.Transparent;
            legend.BorderWidth = 2;
            legend.DockedToChartArea = "Default";
            legend.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend.Font = new System.Drawing.Font("Trebuchet MS",  8F);
            legend.InterlacedRowsColor = System.Drawing.Color.Transparent;
            legend.IsEquallySpacedItems = true;
            legend.IsTextAutoFit = false;
            legend.ItemColumnSpacing = 25;
            legend.LegendItemOrder = System.Windows.Forms.DataVisualization.Charting.LegendItemOrder.ReversedSeriesOrder;
            legend.Name = "Default";
            legend.Position.Auto = false;
            legend.Position.Height = 9.054053F;
            legend.Position.Width = 36.26765F;
            legend.Position.X = 2F;
            legend.Position.Y = 86F;
            this.cycleTimeGraph.Legends.Add(legend);
            this.cycleTimeGraph.Location = new System.Drawing.Point(162,  3);
            this.cycleTimeGraph.Name = "cycleTimeGraph";
            this.cycleTimeGraph.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            this.cycleTimeGraph.PaletteCustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.LightGray,
        System.Drawing.Color.LightSkyBlue,
        System.Drawing.Color.CornflowerBlue,
        System.Drawing.Color.DarkKhaki,
        System.Drawing.Color.Olive,
        System.Drawing.Color.Honeydew,
        System.Drawing.Color.MediumTurquoise,
        System.Drawing.Color.MediumSeaGreen,
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))),  ((int)(((byte)(192)))),  ((int)(((byte)(128))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))),  ((int)(((byte)(128)))),  ((int)(((byte)(0))))),
        System.Drawing.Color.Peru,
        System.Drawing.Color.Gold};
            this.cycleTimeGraph.Size = new System.Drawing.Size(560,  422);
            this.cycleTimeGraph.SuppressExceptions = true;
            this.cycleTimeGraph.TabIndex = 1;
            title.BackSecondaryColor = System.Drawing.Color.Silver;
            title.DockedToChartArea = "Default";
            title.Font = new System.Drawing.Font("Arial",  12F, System.Drawing.FontStyle.Bold);
            title.Name = "Title";
            title.Position.Auto = false;
            title.Position.Height = 4.861111F;
            title.Position.Width = 91.38806F;
            title.Position.X = 4.30597F;
            title.Position.Y = 0.3F;
            title.Text = "Cycle Time Report";
            title3.Alignment = System.Drawing.ContentAlignment.BottomRight;
            title3.BackColor = System.Drawing.Color.Transparent;
            title3.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            title3.Font = new System.Drawing.Font("Microsoft Sans Serif",  11.25F);
            title3.IsDockedInsideChartArea = false;
            title3.Name = "Information";
            title3.Position.Auto = false;
            title3.Position.Height = 9.054053F;
            title3.Position.Width = 36.26765F;
            title3.Position.X = 60F;
            title3.Position.Y = 84F;
            title3.Text = "Information";
            title4.Alignment =System.Drawing.ContentAlignment.BottomRight;
            title4.BackColor = System.Drawing.Color.Transparent;
            title4.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            title4.Font = new System.Drawing.Font("Microsoft Sans Serif",  8F,  System.Drawing.FontStyle.Italic);
            title4.IsDockedInsideChartArea = false;
            title4.Name = "Date";
            title4.Position.Auto = false;
            title4.Position.Height = 4.699997F;
            title4.Position.Width = 91.38806F;
            title4.Position.X = 4.30597F;
            title4.Position.Y = 95.3F;
            title4.Text = "ReportDate";

            this.cycleTimeGraph.Titles.Add(title);
            this.cycleTimeGraph.Titles.Add(title3);
            this.cycleTimeGraph.Titles.Add(title4);
            cycleTimeGraph.GetToolTipText+=new EventHandler<ToolTipEventArgs>(cycleTimeGraph_GetToolTipText);
            this.cycleTimeGraph.MouseUp+=new System.Windows.Forms.MouseEventHandler(this.cycleTimeGraph_MouseUp);
            // 
            // ListBoxContextMenu
            // 
            this.ListBoxContextMenu.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            this.ListBoxContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameToolStripMenuItem,
            this.deleteToolStripMenuItem1});
            this.ListBoxContextMenu.Name = "ListBoxContextMenu";
            this.ListBoxContextMenu.Size = new System.Drawing.Size(135,  48);
            this.ListBoxContextMenu.Opening+=new System.ComponentModel.CancelEventHandler(this.ListBoxContextMenu_Opening);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(134,  22);
            this.renameToolStripMenuItem.Text = "Change Title";
            this.renameToolStripMenuItem.Click +=new EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(134,  22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click +=new EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // _tlpButton1
            // 
            this._tlpButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._tlpButton1.ColumnCount = 3;
            this._tlpButton1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpButton1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpButton1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpButton1.Controls.Add(this._btnExport,  1,  0);
            this._tlpButton1.Controls.Add(this._btnImport,  0,  0);
            this._tlpButton1.Controls.Add(this._btnUpdate,  2,  0);
            this._tlpButton1.Location = new System.Drawing.Point(6,  13);
            this._tlpButton1.Name = "_tlpButton1";
            this._tlpButton1.RowCount = 1;
            this._tlpButton1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpButton1.Size = new System.Drawing.Size(245,  36);
            this._tlpButton1.TabIndex = 2;
            // 
            // _btnExport
            // 
            this._btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._btnExport.BackColor = System.Drawing.SystemColors.Control;
            this._btnExport.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            this._btnExport.Location = new System.Drawing.Point(84,  6);
            this._btnExport.MaximumSize = new System.Drawing.Size(75,  23);
            this._btnExport.MinimumSize = new System.Drawing.Size(75,  23);
            this._btnExport.Name = "_btnExport";
            this._btnExport.Size = new System.Drawing.Size(75,  23);
            this._btnExport.TabIndex = 4;
            this._btnExport.Text = "Export";
            this._btnExport.UseVisualStyleBackColor = true;
            this._btnExport.Click+=new EventHandler(this._btnExport_Click);
            // 
            // _btnImport
            // 
            this._btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._btnImport.BackColor = System.Drawing.SystemColors.Control;
            this._btnImport.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            this._btnImport.Location = new System.Drawing.Point(3,  6);
            this._btnImport.MaximumSize = new System.Drawing.Size(75,  23);
            this._btnImport.MinimumSize = new System.Drawing.Size(75,  23);
            this._btnImport.Name = "_btnImport";
            this._btnImport.Size = new System.Drawing.Size(75,  23);
            this._btnImport.TabIndex = 3;
            this._btnImport.Text = "Import";
            this._btnImport.UseVisualStyleBackColor = true;
            this._btnImport.Click+=new EventHandler(this._btnImport_Click);
            // 
            // _btnUpdate
            // 
            this._btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._btnUpdate.BackColor = System.Drawing.SystemColors.Control;
            this._btnUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            this._btnUpdate.Location = new System.Drawing.Point(165,  6);
            this._btnUpdate.MaximumSize = new System.Drawing.Size(75,  23);
            this._btnUpdate.MinimumSize = new System.Drawing.Size(75,  23);
            this._btnUpdate.Name = "_btnUpdate";
            this._btnUpdate.Size = new System.Drawing.Size(75,  23);
            this._btnUpdate.TabIndex = 8;
            this._btnUpdate.Text = "Update";
            this._btnUpdate.UseVisualStyleBackColor = true;
            this._btnUpdate.Click+=new EventHandler(this._btnUpdate_Click);
            // 
            // _tlpButton2
            // 
            this._tlpButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpButton2.ColumnCount = 3;
            this._tlpButton2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpButton2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpButton2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpButton2.Controls.Add(this.sbPrint,  1,  0);
            this._tlpButton2.Controls.Add(this._btnAddTask,  0,  0);
            this._tlpButton2.Controls.Add(_btnSave,  1,  0);
            this._tlpButton2.Location = new System.Drawing.Point(218,  11);
            this._tlpButton2.Name = "_tlpButton2";
            this._tlpButton2.RowCount = 1;
            this._tlpButton2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpButton2.Size = new System.Drawing.Size(245,  38);
            this._tlpButton2.TabIndex = 1;
            this._tlpButton2.Paint+=new PaintEventHandler(this._tlpButton2_Paint);
            // 
            // sbPrint
            // 
            this.sbPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.sbPrint.BackColor = System.Drawing.SystemColors.Control;
            this.sbPrint.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            this.sbPrint.Image = ((System.Drawing.Image)(resources.GetObject("sbPrint.Image")));
            this.sbPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sbPrint.Location = new System.Drawing.Point(165,  7);
            this.sbPrint.Name = "sbPrint";
            this.sbPrint.Size = new System.Drawing.Size(75,  23);
            this.sbPrint.TabIndex = 10;
            this.sbPrint.Text = "Print";
            this.sbPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.sbPrint.UseVisualStyleBackColor = true;
            this.sbPrint.Click+=new EventHandler(this.sbPrint_Click);
            // 
            // _btnAddTask
            // 
            this._btnAddTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._btnAddTask.BackColor = System.Drawing.SystemColors.Control;
            this._btnAddTask.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            this._btnAddTask.Location = new System.Drawing.Point(3,  7);
            this._btnAddTask.MaximumSize = new System.Drawing.Size(75,  23);
            this._btnAddTask.MinimumSize = new System.Drawing.Size(75,  23);
            this._btnAddTask.Name = "_btnAddTask";
            this._btnAddTask.Size = new System.Drawing.Size(75,  23);
            this._btnAddTask.TabIndex = 5;
            this._btnAddTask.Text = "Add Task";
            this._btnAddTask.UseVisualStyleBackColor = true;
            this._btnAddTask.Click+=new EventHandler(this._btnAddTask_Click);
            // 
            // _btnSave
            // 
            _btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            _btnSave.BackColor = System.Drawing.SystemColors.Control;
            _btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            _btnSave.Location = new System.Drawing.Point(84,  7);
            _btnSave.MaximumSize = new System.Drawing.Size(75,  23);
            _btnSave.MinimumSize = new System.Drawing.Size(75,  23);
            _btnSave.Name = "_btnSave";
            _btnSave.Size = new System.Drawing.Size(75,  23);
            _btnSave.TabIndex = 9;
            _btnSave.Text = "Save";
            _btnSave.UseVisualStyleBackColor = true;
            _btnSave.EnabledChanged+=new EventHandler(this._btnSave_EnabledChanged);
            _btnSave.Click+=new EventHandler(this._btnSave_Click);
            // 
            // _tlpButton
            // 
            this._tlpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpButton.ColumnCount = 2;
            this._tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpButton.Controls.Add(this.gbButton,  1,  1);
            this._tlpButton.Controls.Add(this.gpImpExp,  0,  1);
            this._tlpButton.Location = new System.Drawing.Point(0,  457);
            this._tlpButton.Name = "_tlpButton";
            this._tlpButton.RowCount = 2;
            this._tlpButton.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpButton.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpButton.Size = new System.Drawing.Size(725,  75);
            this._tlpButton.TabIndex = 4;
            // 
            // gbButton
            // 
            this.gbButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbButton.Controls.Add(this._tlpButton2);
            this.gbButton.Location = new System.Drawing.Point(262,  3);
            this.gbButton.Name = "gbButton";
            this.gbButton.Size = new System.Drawing.Size(460,  55);
            this.gbButton.TabIndex = 10;
            this.gbButton.TabStop = false;
            // 
            // gpImpExp
            // 
            this.gpImpExp.Controls.Add(this._tlpButton1);
            this.gpImpExp.Location = new System.Drawing.Point(3,  3);
            this.gpImpExp.Name = "gpImpExp";
            this.gpImpExp.Size = new System.Drawing.Size(253,  55);
            this.gpImpExp.TabIndex = 10;
            this.gpImpExp.TabStop = false;
            // 
            // _cbShowTasksName
            // 
            this._cbShowTasksName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._cbShowTasksName.AutoSize = true;
            this._cbShowTasksName.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            this._cbShowTasksName.Location = new System.Drawing.Point(82,  3);
            this._cbShowTasksName.Name = "_cbShowTasksName";
            this._cbShowTasksName.Size = new System.Drawing.Size(109,  17);
            this._cbShowTasksName.TabIndex = 2;
            this._cbShowTasksName.Text = "Show Task name";
            this._cbShowTasksName.UseVisualStyleBackColor = true;
            this._cbShowTasksName.CheckedChanged+=new EventHandler(this._cbDisplayLabel_CheckedChanged);
            // 
            // _lblDisplayInfo
            // 
            this._lblDisplayInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lblDisplayInfo.AutoEllipsis = true;
            this._lblDisplayInfo.Font = new System.Drawing.Font("Verdana",  12F,  System.Drawing.FontStyle.Bold);
            this._lblDisplayInfo.Location = new System.Drawing.Point(3,  1);
            this._lblDisplayInfo.Name = "_lblDisplayInfo";
            this._lblDisplayInfo.Size = new System.Drawing.Size(722,  451);
            this._lblDisplayInfo.TabIndex = 9;
            this._lblDisplayInfo.Text = "DisplayInfo";
            this._lblDisplayInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _cbShowSegments
            // 
            this._cbShowSegments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._cbShowSegments.AutoSize = true;
            this._cbShowSegments.Font = new System.Drawing.Font("Microsoft Sans Serif",  8.25F);
            this._cbShowSegments.Location = new System.Drawing.Point(3,  3);
            this._cbShowSegments.Name = "_cbShowSegments";
            this._cbShowSegments.Size = new System.Drawing.Size(73,  17);
            this._cbShowSegments.TabIndex = 10;
            this._cbShowSegments.Text = "Segments";
            this._cbShowSegments.UseVisualStyleBackColor = true;
            this._cbShowSegments.CheckedChanged+=new EventHandler(this._cbShowSegments_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._cbShowSegments,  0,  0);
            this.tableLayoutPanel1.Controls.Add(this._cbShowTasksName,  1,  0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(537,  431);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(188,  23);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // CTVisualization
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(728,  535);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.cycleTimeTableLayout);
            this.Controls.Add(this._tlpButton);
            this.Controls.Add(this._lblDisplayInfo);
            this.Font = new System.Drawing.Font("Verdana",  9F);
            this.Name = "CTVisualization";
            this.Size = new System.Drawing.Size(728,  535);
            this.CycleTimeContextMenu.ResumeLayout(false);
            this.TaskContextMenu.ResumeLayout(false);
            this.cycleTimeTableLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cycleTimeGraph)).EndInit();
            this.ListBoxContextMenu.ResumeLayout(false);
            this._tlpButton1.ResumeLayout(false);
            this._tlpButton2.ResumeLayout(false);
            this._tlpButton.ResumeLayout(false);
            this.gbButton.ResumeLayout(false);
            this.gpImpExp.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Print(true) shows the printer dialog before printing. A Win32Exception from the printing
        /// system is written to the output log instead of propagating.
        /// </summary>
        private void PrintCommand()
        {
            try 
            {
                this.cycleTimeGraph.Printing.Print(true);
            }
            catch (Win32Exception exception)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, exception.Message);
            }
        }

        /// <summary>
        /// Returns at once when no report has been drawn. Otherwise it replaces the stored report
        /// with the same name as _unsavedReport, at the same index, with editedReport when one
        /// exists or _unsavedReport itself. It then serializes the whole collection into the
        /// station's "CycleTime" attribute and clears the dirty state. When the name is not in the
        /// collection, nothing is replaced but the collection is still written.
        /// </summary>
        private void SaveData(CycleTimeStationReportCollection reports)
        {
            
            if (CycleTimeStationReport._unsavedReport == null)
                return;

            String selectedReport = CycleTimeStationReport._unsavedReport.Name;
            CycleTimeStationReport reportObj = reports.GetCycleReportByName(selectedReport);
            
            CycleTimeStationReport newOrEditedReport = CycleTimeStationReport._unsavedReport;
            // editedReport comes from task deletion and takes priority, so deletions replace other
            // edits made to _unsavedReport.
            if(editedReport != null)
              newOrEditedReport = editedReport;

            // Removing and inserting at the same index keeps the list order and the collection
            // order aligned.
            int index = reports.IndexOf(reportObj);
            if(index != -1)
            {
                reports.RemoveAt(index);
                reports.Insert(index, newOrEditedReport);
            }
               
            String s = CycleTimePersistence.SerializeCycleTimeReportsCollection(reports);
            if(stn != null)
                stn.Attributes.Add("CycleTime", s);
            // When Save was enabled, clearing the dirty state raises _btnSave_EnabledChanged,
            // which calls SaveData once more; that second call finds Save already disabled and
            // stops.
            DirtyDocument = false;
        }

        private void MenuItemPrint_Click(object sender, EventArgs e)
        {
            this.PrintCommand();
        }

        private void MenuItemPrintPreview_Click(object sender, EventArgs e)
        {
            this.cycleTimeGraph.Printing.PrintPreview();
        }

        private void MenuItemPrintPageSetup_Click(object sender, EventArgs e)
        {
            this.cycleTimeGraph.Printing.PageSetup();
        }

        /// <summary>
        /// Only the Update item is acted on: it is enabled exactly when the Update button is.
        /// Lookups by name return null for items the menu does not hold.
        /// </summary>
        private void CycleTimeContextMenu_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip contextMenu = sender as ContextMenuStrip;
            ToolStripMenuItem loadDataMenuItem = contextMenu.Items["LoadDataToolStripMenuItem"] as ToolStripMenuItem;
            if(loadDataMenuItem != null)
                loadDataMenuItem.Enabled = stn.Attributes.ContainsAttributeKey("CycleTime");
            ToolStripMenuItem printPreviewMenuItem = contextMenu.Items["printPreviewToolStripMenuItem"] as ToolStripMenuItem;
            ToolStripMenuItem printMenuItem = contextMenu.Items["printToolStripMenuItem"] as ToolStripMenuItem;
            ToolStripMenuItem updateMenuItem = contextMenu.Items["UpdateToolStripMenuItem"] as ToolStripMenuItem;
            ToolStripMenuItem chartHeadingMenuItem = contextMenu.Items["ChartHeadingStripMenuItem"] as ToolStripMenuItem;
            updateMenuItem.Enabled = this._btnUpdate.Enabled;
        }

        private void UpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
           this.RefreshCycleTime();
        }

        private void SaveDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveData(PaintAddin._cycleTimeReportCollection);
        }
        /// <summary>
        /// Finds the open document whose Id text is "CycleTimeReport". Returns null when there is
        /// none or when listing the documents throws; the exception is logged.
        /// </summary>
        private static IPaintDocument GetDocument()
        {
            try
            {
                foreach(IPaintDocument doc in PaintAddin.service.Documents)
                {
                    if(doc.Id.ToString() == "CycleTimeReport" && PaintAddin.service.IsDocumentOpen(doc.Id))
                        return doc;
                }
            }
            catch(Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return null;
        }

        /// <summary>
        /// Creates the user's report folder if needed, lets the user pick a .ctr file, loads it and
        /// adds it to the collection. Cancelling leaves report null, which AddReportInCollection
        /// ignores. The finally block refreshes the overlay label on every path, including the
        /// early return.
        /// </summary>
        private void Import(CycleTimeStationReportCollection reports)
        {
            CycleTimeStationReport report = null;
            try
            {
                ExtendedFileDialog dlg = null;
                string initialDir = GetCycleTimeDirectory();
                if(!Directory.Exists(initialDir))
                    Directory.CreateDirectory(initialDir);
                dlg = new ExtendedOpenFileDialog();
                dlg.InitialDirectory = initialDir;
                dlg.Title = "Load Cycletime Report";

                dlg.Places = new FileDialogPlace[]
                {
                    new FileDialogPlace(initialDir),
                    new FileDialogPlace(AppConfiguration.UserProjectDirectory),
                    new FileDialogPlace(Environment.SpecialFolder.Desktop),
                    new FileDialogPlace(Environment.SpecialFolder.Personal),
                    new FileDialogPlace(Environment.SpecialFolder.MyComputer)
                };

                dlg.DefaultExt = ".ctr"; // Default file extension
                dlg.Filter = "Cycletime Report(*.ctr)|*.ctr"; // Filter files by extension
                if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string fileName = dlg.FileName;
                    if(File.Exists(fileName))
                    {
                        report = CycleTimePersistence.LoadCycleTimeReportFromFile(fileName);
                        // A loaded report with no system reports is dropped without notice.
                        if (report != null && report.Reports.Count == 0)
                            return;
                    }
                    else
                    {
                        MessageBox.Show("File does not exist", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // Also runs after a missing-file warning; report is still null there, so nothing
                // is added.
                this.AddReportInCollection(reports, report);
            }
            catch(Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (reportsCollectionListBox1.ReportsListBoxControl.Items.Count == 0)
                {
                    this.lblInfo.Visible = true;
                }
                else if (reportsCollectionListBox1.ReportsListBoxControl.Items.Count > 0)
                {
                    this.lblInfo.Visible = false;
                }
            }
        }

        private void Export(string fileName)
        {
            try
            {

                // fileName is the selected list entry and serves only as the suggested name; an
                // empty name skips the dialog.
                if(!fileName.Equals(string.Empty, StringComparison.InvariantCulture))
                {
                    ExtendedFileDialog dlg = null;
                    string initialDir = GetCycleTimeDirectory();
                    if(!Directory.Exists(initialDir))
                        Directory.CreateDirectory(initialDir);
                    dlg = new ExtendedSaveFileDialog();
                    ((ExtendedSaveFileDialog)dlg).AcceptDirectory = false;
                    dlg.InitialDirectory = initialDir;
                    dlg.Title = "Export Cycletime Report";
                    dlg.Places = new FileDialogPlace[]
                    {
                        new FileDialogPlace(initialDir),
                        new FileDialogPlace(AppConfiguration.UserProjectDirectory),
                        new FileDialogPlace(Environment.SpecialFolder.Desktop),
                        new FileDialogPlace(Environment.SpecialFolder.Personal),
                        new FileDialogPlace(Environment.SpecialFolder.MyComputer)
                    };
                    dlg.FileName = fileName;
                    dlg.DefaultExt = ".ctr"; // Default file extension
                    dlg.Filter = "Cycletime Report(*.ctr)|*.ctr"; // Filter files by extension
                    if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The report written is the one in the chart Tag, that is the drawn report,
                        // not a fresh copy from the collection.
                        ChartInformation chartInfo = (ChartInformation)this.cycleTimeGraph.Tag;
                        // Only file names ending in ".ctr" are written.
                        if(dlg.FileName.EndsWith(".ctr") && chartInfo.cycleReport != null )
                        {
                            if(System.IO.File.Exists(dlg.FileName))
                            {
                                DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("File Already Exists.\nDo you want to replace the file?",
                                                                                                  ResManager.GetString("MSG_PP_NAME"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                                // Yes overwrites. No reopens the dialog with the same suggested
                                // name through recursion. Cancel ends the export without saving.
                                if(dialogResult == DialogResult.Yes)
                                {
                                    CycleTimePersistence.SaveCycleTimeReportToFile(chartInfo.cycleReport, dlg.FileName);
                                }
                                else if(dialogResult == DialogResult.No)
                                {
                                    this.Export(fileName);
                                }
                            }
                            else
                            {
                                CycleTimePersistence.SaveCycleTimeReportToFile(chartInfo.cycleReport, dlg.FileName);                 
                            }
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Adds an imported report under a unique name, then refreshes the list, which selects and
        /// draws the new entry, and saves. A name that is new but contains no "report" followed by
        /// digits, in any letter case, is replaced with GetNewReportName; for example "Report12" is
        /// kept and "Paint run" is renamed. A duplicate name is always replaced.
        /// </summary>
        private void AddReportInCollection(CycleTimeStationReportCollection reports, CycleTimeStationReport report)
        {
            if(report != null)
            {
                if(report.Name != null)
                {
                    if(!reports.Contains(report.Name))
                    {
                        // The match is not anchored, so a name such as "myreport5x" is also kept.
                        if(!Regex.Match(report.Name, "[R|r][E|e][P|p][O|o][R|r][T|t][0-9]+").Success)
                        {
                            String newName = reports.GetNewReportName();
                            report.Name = newName;
                        }
                        reports.Add(report);
                    }
                    else
                    {
                        string message = report.Name + " " + "with same name already exists.";
                        String newName = reports.GetNewReportName();
                        report.Name = newName;
                        reports.Add(report);
                    }
                    this.ValidateButtonsStatus(true);
                }
                // Refresh and save run whenever report is not null, even when its Name is null and
                // nothing was added.
                this.RefreshCycleTime();
                SaveData(PaintAddin._cycleTimeReportCollection);
            }
        }

        /// <summary>
        /// Reports folder under the user's project directory; Import and Export create it when
        /// missing.
        /// </summary>
        private static string GetCycleTimeDirectory()
        {
            String cycleTimeDir = AppConfiguration.UserProjectDirectory + @"\Paint\Reports";
            return cycleTimeDir;
        }

        /// <summary>
        /// The selection handler is detached while items move, so reordering neither asks to save
        /// nor redraws. Any exception is logged and leaves the list as it stands.
        /// </summary>
        internal void SortReports()
        {
            try
            {
                ListBox lbCtReports = this.reportsCollectionListBox1.ReportsListBoxControl;
                lbCtReports.SelectedIndexChanged -= new EventHandler(this._lBoxReportCollections_SelectedIndexChanged);
                lbCtReports.Sorted = false;
                Sort(lbCtReports);
                lbCtReports.SelectedIndexChanged += new EventHandler(this._lBoxReportCollections_SelectedIndexChanged);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// AlphanumericComparator decides the order, and ReportsCollectionListBox.SortItems
        /// reorders the items.
        /// </summary>
        private void Sort(ListBox listBoxObject)
        {
            System.Collections.IComparer sorter = new AlphanumericComparator();
            ReportsCollectionListBox.SortItems(listBoxObject, sorter);
        }

        /// <summary>
        ///     Refresh reportForm collection item
        /// </summary>
        private void RefreshCycleTime()
        {
            // Lists every report name in the collection that is not listed yet and selects one,
            // which fires SelectedIndexChanged and draws it.
            bool modifiedFlag = false;
            int itemIndex = this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndex;
            // Clearing the selection first makes the later assignment a real change even when the
            // index is the same. When a selection existed, this also raises the handler with
            // nothing selected, which blanks the chart.
            this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndex = -1;
            CycleTimeStationReportCollection reports = PaintAddin._cycleTimeReportCollection;
            foreach(CycleTimeStationReport report in reports)
            {
                if (!this.reportsCollectionListBox1.ReportsListBoxControl.Items.Contains(report.Name))
                {
                    this.reportsCollectionListBox1.ReportsListBoxControl.Items.Add(report.Name);
                    // itemIndex ends as the index of the last name added. For example, with
                    // [Report1] selected, adding Report2 appends it at 1 and selects Report2.
                    itemIndex = this.reportsCollectionListBox1.ReportsListBoxControl.Items.IndexOf(report.Name);
                    modifiedFlag = true;
                }
            }

            // When nothing was added, the earlier selection is restored, or the first item is
            // selected when there was none.
            if(itemIndex != -1)
            {
                this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndex = itemIndex;
            }
            else if (this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count > 0)
            {
                this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndex = 0;
            }
            // Buttons change only when new names appeared; otherwise the redraw fired by the
            // selection has already set them.
            if (modifiedFlag)
            {
                this.ValidateButtonsStatus(true);
            }
        }

        /// <summary>
        /// Asks once, then deletes the selected report or reports from both the collection and the
        /// list. With no selection, the plural question is still shown and nothing is deleted.
        /// </summary>
        private void DeleteReport()
        {


            // A single selection uses the list's Text as the report name and confirms before
            // deleting.
            if (this.reportsCollectionListBox1.ReportsListBoxControl.SelectedItems.Count == 1)
            {
                string selectedReport = this.reportsCollectionListBox1.ReportsListBoxControl.Text;
                if (selectedReport != string.Empty && PaintAddin._cycleTimeReportCollection.Contains(selectedReport))
                {
                    DialogResult result = MessageBox.Show("Are you sure you want to delete the selected report?",
                    ResManager.GetString("MSG_PP_NAME"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        this.Delete(selectedReport, ListSelectionMode.Single);
                        PaintAddin.OutputLog(LogMessageSeverity.Information, selectedReport + " " + ResManager.GetString("MSG_REPORT_DELETED"));
                    }
                }
            }
            else
            {
                DialogResult result = MessageBox.Show("Are you sure you want to delete the selected reports?",
                ResManager.GetString("MSG_PP_NAME"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Count is read before the loop because each Delete removes an item and
                    // shrinks SelectedItems. That is also why index 0 is taken on every pass.
                    int selectedItemCount = this.reportsCollectionListBox1.ReportsListBoxControl.SelectedItems.Count;
                    for (int i = 0; i < selectedItemCount; i++)
                    {
                        object itemObject = this.reportsCollectionListBox1.ReportsListBoxControl.SelectedItems[0];
                        string selectedReport = itemObject.ToString();

                        if (selectedReport != string.Empty && PaintAddin._cycleTimeReportCollection.Contains(selectedReport))
                        {
                            this.Delete(selectedReport, ListSelectionMode.Multiple);
                        }
                    }
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "Reports deleted");
                }
            }

            if (this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count == 0)
            {
                this.lblInfo.Visible = true;
             
            }
            else if (this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count > 0)
            {
                this.lblInfo.Visible = false;
            }
        }

        /// <summary>
        /// Removes one report from the collection and from the list, moves the selection to a
        /// neighbour, and persists. The neighbour is chosen by the report's collection index, which
        /// is applied to the list.
        /// </summary>
        private void Delete(string reportName, ListSelectionMode mode)
        {
            // The indexer and IndexOf are read before the removal because the index is no longer
            // available afterwards.
            CycleTimeStationReport report = PaintAddin._cycleTimeReportCollection[reportName];
            int reportIndex = PaintAddin._cycleTimeReportCollection.IndexOf(report);
            if(PaintAddin._cycleTimeReportCollection.Remove(report))
            {
                // Removing the item would otherwise fire the selection handler in the middle of
                // the deletion.
                this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndexChanged -= new EventHandler(this._lBoxReportCollections_SelectedIndexChanged);
                this.reportsCollectionListBox1.ReportsListBoxControl.Items.Remove(reportName);
                this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndexChanged += new EventHandler(this._lBoxReportCollections_SelectedIndexChanged);
                // When the last report is gone, the chart is blanked and report-dependent controls
                // are disabled.
                if(this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count == 0)
                {
                    this.ChartRedraw(null, false);
                    this.ValidateButtonsStatus(false);
                }
                else if(this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count - 1 >= reportIndex)
                {
                    // In multiple mode the selection moves only after the last selected item is
                    // gone, so earlier passes do not disturb SelectedItems[0].
                    if(mode == ListSelectionMode.Single ||
                   (mode == ListSelectionMode.Multiple && this.reportsCollectionListBox1.ReportsListBoxControl.SelectedItems.Count == 0))
                    {
                        // Setting -1 first guarantees a change event when the item that slid into
                        // this index needs to be drawn.
                        this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndex = -1;
                        this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndex = reportIndex;
                    }
                }
                else if(this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count - 1 < reportIndex )
                {
                    if (mode == ListSelectionMode.Single ||
                        (mode == ListSelectionMode.Multiple && this.reportsCollectionListBox1.ReportsListBoxControl.SelectedItems.Count == 0))
                    {
                        // The deleted report was past the new end, so the last remaining item is
                        // selected.
                        this.reportsCollectionListBox1.ReportsListBoxControl.SelectedIndex = this.reportsCollectionListBox1.ReportsListBoxControl.Items.Count - 1;
                    }
                }
                // Setting dirty enables Save, and SaveData then clears it again, so the deletion
                // is written straight into the station attribute.
                DirtyDocument = true;
            }
            SaveData(PaintAddin._cycleTimeReportCollection);
        }
        private void ResetTimeScale()
        {
            this.ResetModuleScale();
        }

        /// <summary>
        /// With range bars the Y axis is the horizontal time axis; ZoomReset(0) undoes every stored
        /// zoom level on it.
        /// </summary>
        private void ResetModuleScale()
        {
            this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.ZoomReset(0);
        }

        /// <summary>
        /// Item texts are crossed on purpose: ResetXScale resets the Y (time) axis and ResetYScale
        /// the X (activity) axis, so each item is named after the axis it actually resets.
        /// </summary>
        private void ResetToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            string timeAxis = this.cycleTimeGraph.ChartAreas["Default"].AxisX.Title;
            string modAxis = this.cycleTimeGraph.ChartAreas["Default"].AxisY.Title;
            ToolStripDropDownItem resetMenuDropDownItem = sender as ToolStripDropDownItem;
            resetMenuDropDownItem.DropDownItems["ResetXScale"].Text = modAxis + " Scale";
            resetMenuDropDownItem.DropDownItems["ResetYScale"].Text = timeAxis + " Scale";
        }

        private void ResetXScale_Click(object sender, EventArgs e)
        {
            this.ResetTimeScale();
        }

        private void ResetYScale_Click(object sender, EventArgs e)
        {
            this.cycleTimeGraph.ChartAreas["Default"].AxisX.ScaleView.ZoomReset(0);
        }

        /// <summary>
        /// For a bar, shows the record's Info with start, end and duration; for axis labels, shows
        /// the label text.
        /// </summary>
        private void cycleTimeGraph_GetToolTipText(object sender,ToolTipEventArgs e)
        {
            HitTestResult result = e.HitTestResult;
            DataPoint point = result.Object as DataPoint;
            if(point != null && point.YValues.Length == 2)
            {
                Record record = point.Tag as Record;
                // The Y values are offsets in days from the report's earliest start, so FromOADate
                // yields 30 Dec 1899 plus the offset and HH:mm:ss.ff shows time elapsed since that
                // start. For example, [0.000347, 0.000521] shows 00:00:30.00 to 00:00:45.00, a
                // duration of 15 sec.
                DateTime measureTime = DateTime.FromOADate(point.YValues[1]);
                TimeSpan dtSpan = measureTime.Subtract(DateTime.FromOADate(point.YValues[0]));
                DateTime dtStartTime = DateTime.FromOADate(point.YValues[0]);
                DateTime dtEndTime = dtStartTime.AddSeconds(dtSpan.TotalSeconds);
                string timeString = dtStartTime.ToString("HH:mm:ss.ff");
                string EndtimeString = dtEndTime.ToString("HH:mm:ss.ff");
                // Every point built in InitializeEdit carries its Record in Tag, which supplies
                // Info here.
                e.Text = record.Info + "\n" + "\n"+ "Start Time (hh:mm:ss.ms) - "+ timeString + "\n" + "End Time (hh:mm:ss.ms)   - "+
                         EndtimeString+ "\n"+ "Duration"+"                            "+"- "+ System.Math.Round(dtSpan.TotalSeconds,2) + " sec" +"\n" ;
                
            }
            // Custom labels on the X axis carry controller names.
            if(result.ChartElementType == ChartElementType.AxisLabels)
            {
                CustomLabel cl = result.Object as CustomLabel;
                if (cl.Axis.Name == "Secondary X axis" && cl.Text!=" ")
                    e.Text = "Controller Total Time - " + cl.Text ;
                if(cl.Axis.Name == "X axis")
                    e.Text = cl.Text;

            }
        }

        /// <summary>
        /// Handles the MouseUp event of the cycle time chart
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">A MouseEventArgs that contains the event data</param>
        private void cycleTimeGraph_MouseUp(object sender, MouseEventArgs e)
        {
            // Stores a screen-ish position for the edit dialog. It is offset by the grandparent's
            // location plus 170 px down, and only when both ancestors exist.
            Chart chart = sender as Chart;
            _mouseUpLocation = e.Location;
            if (this.Parent != null && this.Parent.Parent != null)
            {
                _mouseUpLocation.X += this.Parent.Parent.Location.X;
                _mouseUpLocation.Y += this.Parent.Parent.Location.Y + 170;
            }
            HitTestResult result = chart.HitTest(e.X, e.Y);
            DataPoint point = result.Object as DataPoint;

            // A right click on a bar opens the task menu; a right click elsewhere opens the chart
            // menu.
            if(e.Button == MouseButtons.Right)
            {

                if(point != null)
                {
                    this.TaskContextMenu.Show(chart, e.Location);
                    // The hit result is stored on the menu so that the Edit and Delete handlers
                    // can find the clicked bar; it is set before any menu item can be clicked.
                    this.TaskContextMenu.Tag = result;
                }
                else
                {
                    this.CycleTimeContextMenu.Show(chart, e.Location);
                }
            }
        }
        /// <summary>
        /// Opens AddEditCycleTime in edit mode on the clicked bar and the chart. On OK the chart is
        /// redrawn from the report held in the chart Tag, so the dialog's changes must already be
        /// in that report.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem editCtMenuItem = sender as ToolStripMenuItem;
            ToolStrip ctMenuStrip = editCtMenuItem.GetCurrentParent();
            HitTestResult result = ctMenuStrip.Tag as HitTestResult;

            AddEditCycleTime editCycleTime = new AddEditCycleTime(true, result, this.cycleTimeGraph);
            
            // When either coordinate is 0 the dialog keeps its default position.
            if(_mouseUpLocation.X != 0 && _mouseUpLocation.Y != 0)
                editCycleTime.Location = _mouseUpLocation;
            DialogResult editCtResult = editCycleTime.ShowDialog(this);
            if(editCtResult == System.Windows.Forms.DialogResult.OK && this.cycleTimeGraph.Tag!=null)
            {
                ChartInformation dt = (ChartInformation)this.cycleTimeGraph.Tag;
                this.ChartRedraw(dt.cycleReport, true);
            }
        }

        /// <summary>
        /// After confirmation, deletes a task by blanking every record in editedReport that equals
        /// the clicked record on Info, Tag, StartTime and Duration. Zero duration makes
        /// InitializeEdit skip those records. Identical records are all removed together.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete the selected task?",
                   ResManager.GetString("MSG_PP_NAME"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if(result == DialogResult.Yes)
            {
                ToolStripMenuItem deleteCtMenuItem = sender as ToolStripMenuItem;
                ToolStrip ctMenuStrip = deleteCtMenuItem.GetCurrentParent();
                HitTestResult testResult = ctMenuStrip.Tag as HitTestResult;
                DataPoint point = testResult.Object as DataPoint;
                if(this.cycleTimeGraph.Tag != null)
                {
                    ChartInformation dt = (ChartInformation)this.cycleTimeGraph.Tag;
                    Record record = point.Tag as Record;
                    // The clone is made once and reused, so several deletions accumulate until
                    // Save clears editedReport.
                    if(editedReport == null)
                        editedReport = dt.cycleReport.Clone();
                    foreach(CycleTimeSystemReport systemReport in editedReport.Reports)
                    {
                        foreach(Report compReport in systemReport.LastReport)
                        {
                            foreach(Record newRecord in compReport.RecordCollection)
                            {
                                // Empty or zero fields never match, so records already blanked are
                                // left alone.
                                if (newRecord.Info != "" && newRecord.Info == record.Info && newRecord.Tag != "" &&
                                  newRecord.Tag == record.Tag && newRecord.StartTime != "" && newRecord.StartTime == record.StartTime &&
                                  newRecord.Duration != 0 && newRecord.Duration == record.Duration )
                                {
                                    newRecord.Duration = 0;
                                    newRecord.StartTime = "";
                                    newRecord.Tag = "";
                                    newRecord.Info = "";
                                }
                                
                            }
                        }
                    }
                    // Redraws from the edited clone and marks dirty. The stored collection changes
                    // only when SaveData runs.
                    this.ChartRedraw(editedReport ,true);
                    DirtyDocument = true;
                }
            }
        }

        /// <summary>
        /// The selected list text becomes the suggested file name; nothing happens without a
        /// selection.
        /// </summary>
        private void _btnExport_Click(object sender, EventArgs e)
        {
            string selectedReport = this.reportsCollectionListBox1.ReportsListBoxControl.Text;
            if(selectedReport != string.Empty)
            {
                this.Export(selectedReport);
            }
        }

        private void _btnPrint_Click(object sender, EventArgs e)
        {
            this.PrintCommand();
        }

        /// <summary>
        /// Lists any new reports, persists, and hides the overlay. Clearing its text means the "no
        /// reports" message stays blank from now on.
        /// </summary>
        private void _btnUpdate_Click(object sender, EventArgs e)
        {
            this.RefreshCycleTime();
            SaveData(PaintAddin._cycleTimeReportCollection);
            lblInfo.Text = string.Empty;
            lblInfo.Visible = false;
        }

        /// <summary>
        /// editedReport is dropped after saving, so the next task deletion starts from a fresh
        /// clone of the drawn report.
        /// </summary>
        private void _btnSave_Click(object sender, EventArgs e)
        {
            this.SaveData(PaintAddin._cycleTimeReportCollection);
          
            editedReport = null;
            PaintAddin.OutputLog(LogMessageSeverity.Information, "Cycle time saved");
        }

        private void _btnImport_Click(object sender, EventArgs e)
        {
            this.Import(PaintAddin._cycleTimeReportCollection);
        }

        private void _btnResetTimeScale_Click(object sender, EventArgs e)
        {
            this.ResetTimeScale();
        }

        private void _btnResetModuleScale_Click(object sender, EventArgs e)
        {
            this.ResetModuleScale();
        }

        /// <summary>
        /// The save prompt must run before RedrawChart, which replaces _unsavedReport with a clone
        /// of the new selection; otherwise SaveData would store that new clone instead of the
        /// pending edits.
        /// </summary>
        private void _lBoxReportCollections_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox lbControl = sender as ListBox;
            OnModifyAskSave(sender, e);
            RedrawChart(lbControl);
        }
        /// <summary>
        /// Draws only when exactly one known report is selected; any other selection blanks the
        /// chart and disables its controls.
        /// </summary>
        private void RedrawChart(ListBox lbControl)
        {
            if(lbControl.SelectedItems.Count == 1)
            {
                string selectedReport = lbControl.Text;
                CycleTimeStationReportCollection ctReports = PaintAddin._cycleTimeReportCollection;
                if(lbControl != null && ctReports.Contains(selectedReport))
                {
                    // Works on a clone so that edits do not reach the stored collection until
                    // SaveData copies them back.
                    CycleTimeStationReport._unsavedReport = ctReports[selectedReport].Clone();
                    editedReport = null;
                    CycleTimeStationReport report = CycleTimeStationReport._unsavedReport;

                    this.ChartRedraw(report, true);
                    this.ValidateButtonsStatus(true);
                    this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.ZoomReset(0);
                }
            }
            else
            {
                this.ChartRedraw(null, false);
                this.ValidateButtonsStatus(false);
            }
        }

        /// <summary>
        /// An enabled Save button stands for unsaved changes. Yes saves them; No leaves them, and
        /// the next redraw replaces them.
        /// </summary>
        internal void OnModifyAskSave(object sender, EventArgs e)
        {
            if(_btnSave != null && _btnSave.Enabled == true)
            {
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to save the changes?",
                                                                                          ResManager.GetString("MSG_PP_NAME"),
                                                                                          System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                                          System.Windows.Forms.MessageBoxIcon.Question);

                if(result == System.Windows.Forms.DialogResult.Yes)
                {
                    this._btnSave_Click(sender, e);
                }
            }
        }

        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DeleteReport();
        }

        /// <summary>
        /// Yes saves and closes, No closes without saving, and Cancel keeps the document open.
        /// GetDocument returning null would make the final Close throw.
        /// </summary>
        private void _btnClose_Click(object sender, EventArgs e)
        {
            if(CTVisualization.DirtyDocument == true)
            {
                   DialogResult result = MessageBox.Show("Do you want to save the changes?",
                                                    ResManager.GetString("MSG_PP_NAME"),
                                                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                
                if(result != System.Windows.Forms.DialogResult.No)
                {
                    if(result == System.Windows.Forms.DialogResult.Yes)
                    {
                        SaveData(PaintAddin._cycleTimeReportCollection);
                    }
                    else if(result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }

            CTVisualization.GetDocument().Close();
        }

        /// <summary>
        /// A right click first selects the item under the pointer so that the context menu acts on
        /// it. Clicks below the last item show no menu.
        /// </summary>
        private void _lBoxReportCollections_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ListBox theLB = sender as ListBox;
                int index = theLB.IndexFromPoint(e.Location);
                if(index != -1)
                {
                    theLB.SelectedIndex = index;
                    this.ListBoxContextMenu.Show(theLB, e.Location);
                }
            }
        }

        /// <summary>
        /// Redraws with or without bar labels and then writes back the dirty state read before, so
        /// toggling the option is not treated as an edit.
        /// </summary>
        private void _cbDisplayLabel_CheckedChanged(object sender, EventArgs e)
        {
            bool modifiedStatus = CTVisualization.DirtyDocument;
            if(!modifiedStatus)
                modifiedStatus = false;
            if(this.cycleTimeGraph.Tag != null)
            {
                ChartInformation dt = (ChartInformation)this.cycleTimeGraph.Tag;
                this.ChartRedraw(dt.cycleReport, true);
            }
            CTVisualization.DirtyDocument = modifiedStatus;
        }

        /// <summary>
        /// Prints through a fresh PrintDocument whose PrintPage handler splits the time axis into
        /// pages. The first resolution reported as Medium is chosen; when none is, the printer
        /// default stays. A Win32Exception is logged as a prompt to set a default printer.
        /// </summary>
        private void _btnPPreview_Click(object sender, EventArgs e)
        {
            try
            {
                if(this.cycleTimeGraph != null)
                {
                    this.cycleTimeGraph.Printing.PrintDocument = new PrintDocument();
                    this.cycleTimeGraph.Printing.PrintDocument.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
                    foreach(System.Drawing.Printing.PrinterResolution pkSize in this.cycleTimeGraph.Printing.PrintDocument.PrinterSettings.PrinterResolutions)
                    {
                        if(pkSize.Kind == PrinterResolutionKind.Medium)
                        {
                            this.cycleTimeGraph.Printing.PrintDocument.DefaultPageSettings.PrinterResolution = pkSize;
                            break;
                        }
                    }
                    this.cycleTimeGraph.Printing.PrintPreview();
                }
            }
            catch (Win32Exception)
            { 
                PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_SETDEFAULT_PRINTER")); 
            }
        }

        /// <summary>
        /// Can be used to handle the PrintPageEventArgs event
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The PrintPageEventArgs that contains the event data</param>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                // To dipslay the chart in correct order when multiple pages
                if (!printViewCaptured)
                {
                    printViewCaptured = true;
                    previousScalePosition = this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Position;
                    previousScaleValue = this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Size;
                }

                // Indicate whether the print job is complete. Default value is False.
                e.HasMorePages = true;
                    // Draws the chart scaled to fit the margins while keeping its proportions,
                    // plus 100 px each way, starting 50 px above and left of the margin. For
                    // example, 700x1000 margins and a 560x422 chart give ratios 1.25 and 2.37, so
                    // the rectangle is 800x627.
                    System.Drawing.Rectangle position = new Rectangle(e.MarginBounds.X - 50,
                                                                                    e.MarginBounds.Y - 50, this.cycleTimeGraph.Size.Width, this.cycleTimeGraph.Size.Height);
                // increasing the size of cycleTimeGraph in case of paper size is too small
                const float XFactor = 50f;
                const float YFactor = 50f;
                float maxWScale = (float)e.MarginBounds.Width / (float)position.Width;
                float maxHScale = (float)e.MarginBounds.Height / (float)position.Height;
                position.Width = (int)(position.Width * System.Math.Min(maxWScale, maxHScale)) + (int)(XFactor * 2);//100
                position.Height = (int)(position.Height * System.Math.Min(maxWScale, maxHScale)) + (int)(YFactor * 2);//100


                // An unzoomed axis has a NaN view size. The view is then anchored at the axis
                // minimum with a size in seconds spanning the current view, and page counting
                // restarts.
                if (Double.IsNaN(this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Size))
                {
                    printingPageIndex = 0;
                    this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Position = this.cycleTimeGraph.ChartAreas["Default"].AxisY.Minimum;
                    this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Size = DateTime.FromOADate(this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.ViewMaximum).Subtract(DateTime.FromOADate(this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.ViewMinimum)).TotalSeconds;
                    this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.SizeType = DateTimeIntervalType.Seconds;
                }
                // The counter lives in a field because each page arrives in a separate PrintPage
                // call.
                printingPageIndex++;

                this.cycleTimeGraph.Text = "Chart Page Number " + printingPageIndex.ToString();

                this.cycleTimeGraph.Printing.PrintPaint(e.Graphics, position);

                // Each page scrolls the time view one large step. When the position fails to
                // advance, this was the last page: paging stops, the view captured on the first
                // page is restored, and the page text is cleared.
                double previousPosition = this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Position;
                this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Scroll(ScrollType.LargeIncrement);
                if (previousPosition >= this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Position)
                {
                    e.HasMorePages = false;
                    printViewCaptured = false;
                    this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Position = previousScalePosition;
                    this.cycleTimeGraph.ChartAreas["Default"].AxisY.ScaleView.Size = previousScaleValue;
                    this.cycleTimeGraph.Text = "";
                }
            }
            catch (Exception ex)
            {
                printViewCaptured = false;
                PaintAddin.ErrorLog(ex);
            }
        }

        
        /// <summary>
        /// Opens AddEditCycleTime in add mode on the chart. On OK it redraws from the chart Tag
        /// report and logs the addition; a blank chart has no Tag, so nothing is redrawn.
        /// </summary>
        private void _btnAddTask_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.DataVisualization.Charting.SeriesCollection sc = this.cycleTimeGraph.Series;
            AddEditCycleTime addCycleTime = new AddEditCycleTime(false, null, this.cycleTimeGraph);
            DialogResult addCtResult = addCycleTime.ShowDialog(this);
            if(addCtResult == System.Windows.Forms.DialogResult.OK && this.cycleTimeGraph.Tag != null)
            {
                ChartInformation dt = (ChartInformation)this.cycleTimeGraph.Tag;
                this.ChartRedraw(dt.cycleReport ,true);
                PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_CTTASK_ADDED"));
            }
        }

        /// <summary>
        /// Every change of the Save button's Enabled state is copied to the document's dirty
        /// marker. Becoming disabled also persists the collection, so every path that clears
        /// dirtiness writes to the station.
        /// </summary>
        private void _btnSave_EnabledChanged(object sender, EventArgs e) 
        {
            Button btnCaller = sender as Button;
            IPaintDocument thedoc = CTVisualization.GetDocument();
            if(thedoc != null)
            {
                thedoc.DisplayAsDirty = btnCaller.Enabled;
            }

            if (!_btnSave.Enabled)
            {
                SaveData(PaintAddin._cycleTimeReportCollection);
            }
        }

        /// <summary>
        /// Renames only when the selected entry is the report currently drawn, and works on
        /// _unsavedReport directly through ReportRename. On OK it redraws, enables Save (which
        /// marks the document dirty) and clears the add-in's undo steps. Exceptions after the
        /// dialog closes are ignored.
        /// </summary>
        private void renameChartHeadingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string selectedReport = reportsCollectionListBox1.ReportsListBoxControl.Text;
            if (selectedReport != string.Empty )
            {
                if (CycleTimeStationReport._unsavedReport.Name == selectedReport)
                {


                        CycleTimeStationReport newOrEditedReport = CycleTimeStationReport._unsavedReport;
                        ReportRename renameLabel = new ReportRename(newOrEditedReport);
                        DialogResult renameCtResult = renameLabel.ShowDialog(this);
                    try
                    {
                        
                            if (renameCtResult == System.Windows.Forms.DialogResult.OK )
                            {
                                ChartRedraw(newOrEditedReport, true);
                                ValidateButtonsStatus(true);
                                _btnSave.Enabled = true;
                                PaintAddin.UndoStepCLear();
                            }
                        }
                    catch
                    {
                    }
                    

                }
            }
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.renameChartHeadingToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// A Backspace key press that reaches the list opens the delete confirmation for the
        /// current selection.
        /// </summary>
        private void reportsCollectionListBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Back)
                DeleteReport();
        }

        /// <summary>
        /// Same as the task-name toggle: redraws with or without segment rows and keeps the prior
        /// dirty state.
        /// </summary>
        private void _cbShowSegments_CheckedChanged(object sender, EventArgs e)
        {
            bool modifiedStatus = CTVisualization.DirtyDocument;
            if(!modifiedStatus)
                modifiedStatus = false;

            if(this.cycleTimeGraph.Tag != null)
            {
                ChartInformation dt = (ChartInformation)this.cycleTimeGraph.Tag;
                this.ChartRedraw(dt.cycleReport, true);
            }
            CTVisualization.DirtyDocument = modifiedStatus;

        }
        /// <summary>
        /// Rename acts on one report, so it is disabled whenever more than one entry is selected.
        /// </summary>
        private void ListBoxContextMenu_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip contextMenu = sender as ContextMenuStrip;
            ToolStripMenuItem renameReportMenuItem = contextMenu.Items["renameToolStripMenuItem"] as ToolStripMenuItem;
            if(renameReportMenuItem != null)
                renameReportMenuItem.Enabled = this.reportsCollectionListBox1.ReportsListBoxControl.SelectedItems.Count <= 1;
        }

        private void _tlpButton2_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// First drop-down item of the split print button; prints directly.
        /// </summary>
        private void Print(object sender, EventArgs e)
        {

            this.PrintCommand();
        }
        /// <summary>
        /// Second drop-down item of the split print button; goes through the paged preview path.
        /// </summary>
        private void PrintPreview(object sender, EventArgs e)
        {
            this._btnPPreview_Click(sender,e);
        }

        /// <summary>
        /// When sbPrint.Position() returns true the drop-down opens just below the button;
        /// otherwise a click prints at once.
        /// </summary>
        private void sbPrint_Click(object sender, EventArgs e)
        {
            if (sbPrint.Position())
            {
                sbPrint.contextMenuStrip.Show(sbPrint, 0, sbPrint.Height);
            }
            else
            {
                this.PrintCommand();
            } 

        }
        private void sbPrint_Click_1(object sender, EventArgs e)
        {
        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {

        }  
    }
}
