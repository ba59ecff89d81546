/*
 * Builds and totals a report tree of gun-on time, fluid use and two air-use figures for one paint
 * controller from recorded BrushInfo entries. The constructor groups the entries by program into
 * ProgramReport children, which group them by module and then by procedure; only ProcedureReport
 * reads brush values, and each level above clears its totals and adds the totals of the children
 * it does not treat as excluded. Include check states flow down through IncludeChanged and come
 * back up through CheckChanged events, ending in a recalculation here. Selecting a brush table
 * sets Channels and recalculates; until a table is selected, the consumption totals stay zero.
 */
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Reports
{
    public class ControllerReport : ViewBase
    {
        private double airConsumption;
        private double airConsumption1;
        private ObservableCollection<IBrushTable> brushTables;
        private int channels;
        private PaintController controller;
        private double cycleTime;
        private double fluidConsumption;
        private double gunOffTime;
        private double gunOnTime;
        /// <summary>
        /// Tri-state check state for the whole controller: true or false when all programs agree,
        /// null when they differ (see Report_CheckChanged).
        /// </summary>
        private bool? include;
        public ObservableCollection<BrushInfo> setBrushList;
        /// <summary>
        /// Keyed by program name; GroupBy yields each key once, so the replace branch in the
        /// constructor only acts as a guard.
        /// </summary>
        private Dictionary<string, ProgramReport> programReportGroup;
        private IBrushTable selectedBrushTable;
        System.Windows.Input.ICommand includeChange;
        System.Windows.Input.ICommand selectedBrushTableChanged;
        System.Windows.Input.ICommand loadBrushTablesCommand;

        public ControllerReport(PaintController controller, List<BrushInfo> brushList)
        {
            this.controller = controller;
            this.Include = true;
            // Must exist before LoadBrushTables runs, because that method clears and refills this
            // collection.
            this.BrushTables = new ObservableCollection<IBrushTable>();

            LoadBrushTables();
            ProgramReportGroup = new Dictionary<string, ProgramReport>();

            // With a null or empty list no programs are created, so the totals stay at zero.
            if (brushList != null && brushList.Count > 0)
            {
                foreach (var program in brushList.GroupBy(x => x.TargetInfo.Program))
                {
                    // brushList is passed down by ref through every level; ProcedureReport reads
                    // it to find the entry that ends each set.
                    ProgramReport report = new ProgramReport(program, ref brushList);
                    // This subscription lets a check change anywhere below this program reach
                    // Report_CheckChanged here and trigger a recalculation.
                    report.CheckChanged += new ProgramReport.CheckChangeEventHandler(Report_CheckChanged);
                    if (!ProgramReportGroup.ContainsKey(program.Key))
                    {
                        ProgramReportGroup.Add(program.Key, report);
                    }
                    else
                    {
                        ProgramReportGroup[program.Key] = report;
                    }
					// Cycle times of all programs are added; for example, programs of 30 and 45
					// give a CycleTime of 75.
					this.CycleTime += report.CycleTime;

				}
				// SelectedBrushTable is still null here, so this call returns at once; totals are
				// first computed when a table is chosen through SelectedBrushTableChanged.
				BrushTableChanged();
			}
        }

        public double AirConsumption
        {
            // Reads round to whole units (GunOnTime to one decimal), and parents add these rounded
            // reads rather than the raw fields.
            get { return System.Math.Round(airConsumption, 0); }
            set { airConsumption = value; NotifyPropertyChanged("AirConsumption"); }
        }

        public double AirConsumption1
        {
            get { return System.Math.Round(airConsumption1, 0); }
            set { airConsumption1 = value; NotifyPropertyChanged("AirConsumption1"); }
        }

        public ObservableCollection<IBrushTable> BrushTables
        {
            get { return brushTables; }
            set { brushTables = value; NotifyPropertyChanged("BrushTables"); }
        }

        public int Channels
        {
            get { return channels; }
            set { channels = value; NotifyPropertyChanged("Channels"); }
        }

        public double CycleTime
        {
            get { return cycleTime; }
            set { cycleTime = value; NotifyPropertyChanged("CycleTime"); }
        }

        public double FluidConsumption
        {
            get { return System.Math.Round(fluidConsumption, 0); }
            set { fluidConsumption = value; NotifyPropertyChanged("FluidConsumption"); }
        }

        public double GunOffTime
        {
            get { return gunOffTime; }
            set { gunOffTime = value; NotifyPropertyChanged("GunOffTime"); }
        }

        public double GunOnTime
        {
            get { return System.Math.Round(gunOnTime, 1); }
            set { gunOnTime = value; NotifyPropertyChanged("GunOnTime"); }
        }

        public bool? Include
        {
            get { return include; }
            set { include = value; NotifyPropertyChanged("Include"); }
        }

        public Visibility IsBrushTableAvailable
        {
            // Always Visible; nothing in this class changes it.
            get { return System.Windows.Visibility.Visible; }
        }

        public Dictionary<string, ProgramReport> ProgramReportGroup
        {
            get { return programReportGroup; }
            set { programReportGroup = value; NotifyPropertyChanged("ProgramReportGroup"); }
        }

        public IBrushTable SelectedBrushTable
        {
            get { return selectedBrushTable; }
            set { selectedBrushTable = value; NotifyPropertyChanged("SelectedBrushTable"); }
        }

        public ObservableCollection<BrushInfo> SetBrushList
        {
            get { return setBrushList; }
            set { setBrushList = value; NotifyPropertyChanged("SetBrushList"); }
        }

        public System.Windows.Input.ICommand IncludeChange
        {
            get
            {
                // Created on first access and then cached; its can-execute test always returns
                // true.
                if (includeChange == null)
                {
                    includeChange = new RelayCommand(
                       param => this.IncludeChanged(),
                       param => true
                    );
                }
                return includeChange;
            }
        }

        public System.Windows.Input.ICommand SelectedBrushTableChanged
        {
            get
            {
                if (selectedBrushTableChanged == null)
                {
                    selectedBrushTableChanged = new RelayCommand(
                       param => this.BrushTableChanged(),
                       param => true
                    );
                }
                return selectedBrushTableChanged;
            }
        }

        public System.Windows.Input.ICommand LoadBrushTablesCommand
        {
            get
            {
                if (loadBrushTablesCommand == null)
                {
                    loadBrushTablesCommand = new RelayCommand(
                       param => this.LoadBrushTables(),
                       param => true
                    );
                }
                return loadBrushTablesCommand;
            }
        }


        private void BrushTableChanged()
        {
            // No selection means there is no channel count or brush data to compute with, so
            // nothing changes.
            if (this.SelectedBrushTable == null) { return; }

            // The channel count comes from the selected table and decides, further down in
            // ProcedureReport, which brush values are read.
            this.Channels = this.SelectedBrushTable.Channels;
            CalculateConsumptionPerController();
        }

        private void CalculateConsumptionPerController()
        {
            try{
                // Totals are cleared before the guard so that a missing table or zero channels
                // shows zeros instead of old sums.
                this.GunOnTime = 0;
                this.FluidConsumption = 0;
                this.AirConsumption = 0;
                this.AirConsumption1 = 0;

                if (this.SelectedBrushTable == null || this.Channels <= 0) { return; }

                foreach (KeyValuePair<string, ProgramReport> keyValuePr in ProgramReportGroup)
                {
                    // Include.ToString() gives "True", "False", or "" for null, so programs in the
                    // mixed (null) state still count; only a definite false skips a program.
                    if (!keyValuePr.Value.Include.ToString().Equals("False"))
                    {
                        // Each program first recomputes its modules and procedures with this table
                        // and channel count, and only then are its totals added.
                        keyValuePr.Value.CalculateConsumptionPerProgram(this.SelectedBrushTable, this.Channels);
                        GunOnTime += keyValuePr.Value.GunOnTime;
                        FluidConsumption += keyValuePr.Value.FluidConsumption;
                        AirConsumption += keyValuePr.Value.AirConsumption;
                        AirConsumption1 += keyValuePr.Value.AirConsumption1;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the totals keep whatever had been added before
                // the failure.
                Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, ex.ToString());
            }
        }

		private void IncludeChanged()
        {
            GunOnTime = 0;
            FluidConsumption = 0;
            AirConsumption = 0;
            AirConsumption1 = 0;
            // The comparison is by string, so only a definite true or false is pushed down; null
            // turns into "" and leaves the programs as they are.
            if (this.Include.ToString().CompareTo(true.ToString()) == 0)
            {
                this.ProgramReportGroup.ToList().ForEach(x => {
                    // Each program passes the state on to its modules and procedures; every
                    // procedure raises CheckChanged along the way, which bubbles back to
                    // Report_CheckChanged here, so one click can recalculate once per procedure.
                    x.Value.Include = true; x.Value.IncludeChanged();
                });
            }
            else if (this.Include.ToString().CompareTo(false.ToString()) == 0)
            {
                this.ProgramReportGroup.ToList().ForEach(x => {
                    x.Value.Include = false; x.Value.IncludeChanged();
                });
            }
            // This final recalculation still runs when nothing bubbled up, such as with no
            // programs or a null state.
            this.CalculateConsumptionPerController();
        }

        private void LoadBrushTables()
        {
            // Cleared first so that reloading through LoadBrushTablesCommand does not add
            // duplicate entries.
            this.BrushTables.Clear();
            if (this.controller.IsPaintWare607)
            {
                // The subfolder list is refreshed only when it is empty.
                if (this.controller.IPS.ActiveBrushDevice.SubFolders.Count <= 0)
                { this.controller.IPS.ActiveBrushDevice.UpdateSubFolderList(); }

                this.controller.IPS.ActiveBrushDevice.SubFolders.ToList().ForEach(x =>
                {
                    // Each subfolder is made the active directory before its BrushTables are read;
                    // afterwards the active directory stays on the last subfolder.
                    this.controller.IPS.ActiveBrushDevice.ActiveBrushDirectory = x;
                    this.controller.IPS.ActiveBrushDevice.BrushTables.ToList().ForEach(y =>
                    {
                        this.BrushTables.Add(y);
                    });
                });
            }
            else
            {
                this.controller.IPS.ActiveBrushDevice.BrushTables.ToList().ForEach(x =>
                {
                    this.BrushTables.Add(x);
                });
            }
        }

		private void Report_CheckChanged()
        {
            // All on an empty dictionary is true, so with no programs the state becomes true.
            if (this.ProgramReportGroup.Values.All(x => x.Include == true))
            {
                Include = true;
            }
            else if (this.ProgramReportGroup.Values.All(x => x.Include == false))
            {
                Include = false;
            }
            else if (this.ProgramReportGroup.Values.Any(x => x.Include == false || x.Include == null))
            {
                Include = null;
            }
            // Recalculates after every check change bubbled up from below, using the current table
            // and channel count.
            this.CalculateConsumptionPerController();
        }
    }
}
