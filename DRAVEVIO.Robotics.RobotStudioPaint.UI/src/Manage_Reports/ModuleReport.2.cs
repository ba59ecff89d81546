/*
 * Middle level of the report tree: it groups one module's BrushInfo entries by procedure table
 * into ProcedureReport children and totals their consumption for the program level above.
 * ProgramReport calls CalculateConsumptionPerModule with the controller's selected table and
 * channel count. IncludeChanged pushes this module's check state down to its procedures, and
 * Report_CheckChanged rebuilds that state from the procedures and passes the notice upward through
 * CheckChanged.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Reports
{
    public class ModuleReport : ViewBase
    {
        private double airConsumption;
        private double fluidConsumption;
        private double gunOffTime;
        private double gunOnTime;
        private bool? include;
        public double airConsumption1;
        public ObservableCollection<BrushInfo> setBrushList;

        /// <summary>
        /// Text brush for the module row; it is set only when the module's first entry has a Mode
        /// above zero.
        /// </summary>
        private SolidColorBrush foreGroundMode;
        private Dictionary<string, ProcedureReport> procedureReportGroup;

        System.Windows.Input.ICommand includeChange;
        public delegate void CheckChangeEventHandler();
        public event CheckChangeEventHandler CheckChanged;

        public ModuleReport(IGrouping<string, BrushInfo> group, ref List<BrushInfo> brushList)
        {
            // Only the first entry of the group is checked; when its Mode is 0 or less,
            // ForegroundMode stays null.
            if (group.ToList().FirstOrDefault().TargetInfo.Mode > 0)
            {
                ForegroundMode = Helper.MediaGreenBrush;
            }

            // Starts as false; ProgramReport skips modules whose Include is false, so this module
            // adds nothing until Report_CheckChanged or ProgramReport.IncludeChanged changes it.
            Include = false;
            ProcedureReportGroup = new Dictionary<string, ProcedureReport>();
            // Each distinct ProcedureTable value becomes one ProcedureReport, whose entries keep
            // their order from the group.
            foreach (var procedure in group.ToList().GroupBy(x => x.TargetInfo.ProcedureTable).ToList())
            {
                ProcedureReport report = new ProcedureReport(procedure, ref brushList);
                // Lets a procedure's check change update this module's state and then travel up to
                // the program.
                report.CheckChanged += new ProcedureReport.CheckChangeEventHandler(Report_CheckChanged);
                if (!ProcedureReportGroup.ContainsKey(procedure.Key))
                {
                    ProcedureReportGroup.Add(procedure.Key, report);
                }
                else
                {
                    ProcedureReportGroup[procedure.Key] = report;
                }
            }
        }

        public void CalculateConsumptionPerModule(IBrushTable selectedBrushTable, int channels)
        {
            // Cleared before summing so that repeated calls do not add up across recalculations.
            GunOnTime = 0;
            FluidConsumption = 0;
            AirConsumption = 0;
            AirConsumption1 = 0;
            foreach (KeyValuePair<string, ProcedureReport> keyValuePr in ProcedureReportGroup)
            {
                // Null (mixed) children count as included; only a definite false is skipped,
                // because its string form is "False".
                if (!keyValuePr.Value.Include.ToString().Equals("False"))
                {
                    // The procedure recomputes from the brush table first, so the totals added
                    // next are current.
                    keyValuePr.Value.CalculateConsumptionPerProcedure(selectedBrushTable, channels);
                    GunOnTime += keyValuePr.Value.GunOnTime;
                    FluidConsumption += keyValuePr.Value.FluidConsumption;
                    AirConsumption += keyValuePr.Value.AirConsumption;
                    AirConsumption1 += keyValuePr.Value.AirConsumption1;
                }
            }
        }

        public void IncludeChanged()
        {
            GunOnTime = 0;
            FluidConsumption = 0;
            AirConsumption = 0;
            AirConsumption1 = 0;
            // A null state becomes "" and matches neither branch, so the procedures are left
            // unchanged.
            if (this.Include.ToString().CompareTo(true.ToString()) == 0)
            {
                this.ProcedureReportGroup.ToList().ForEach(x => {
                    // Each procedure's IncludeChanged raises CheckChanged back into
                    // Report_CheckChanged here, so this module's state is rebuilt once per
                    // procedure.
                    x.Value.Include = true; x.Value.IncludeChanged();
                });
            }
            else if (this.Include.ToString().CompareTo(false.ToString()) == 0)
            {
                this.ProcedureReportGroup.ToList().ForEach(x => {
                    x.Value.Include = false; x.Value.IncludeChanged();
                });
            }
        }

        void Report_CheckChanged()
        {
            // True only when every procedure is true, or when there are none.
            if (this.ProcedureReportGroup.Values.All(x => x.Include == true))
            {
                Include = true;
            }
            else if (this.ProcedureReportGroup.Values.All(x => x.Include == false))
            {
                Include = false;
            }
            else if (this.ProcedureReportGroup.Values.Any(x => x.Include == false || x.Include == null))
            {
                // Reached only when some procedure is not true, so when control gets here the
                // state is always null.
                Include = null;
            }
            // Forwards the notice to the subscribed ProgramReport, which rebuilds its own state
            // and passes it on to the controller.
            if (this.CheckChanged != null)
            {
                this.CheckChanged(); // if event has been subscribed 
            }
        }
        public System.Windows.Input.ICommand IncludeChange
        {
            get
            {
                if (includeChange == null)
                {
                    // Created on first access and cached, so later calls return the same command.
                    includeChange = new RelayCommand(
                       param => this.IncludeChanged(),
                       param => true
                    );
                }
                return includeChange;
            }
        }



        public double AirConsumption
        {
            // Reads round to whole units, GunOnTime to one decimal; ProgramReport adds these
            // rounded reads.
            get { return Math.Round(airConsumption, 0); }
            set { airConsumption = value; NotifyPropertyChanged("AirConsumption"); }
        }

        public double AirConsumption1
        {
            get { return Math.Round(airConsumption1, 0); }
            set { airConsumption1 = value; NotifyPropertyChanged("AirConsumption1"); }
        }

        public SolidColorBrush ForegroundMode
        {
            get { return foreGroundMode; }
            set { foreGroundMode = value; NotifyPropertyChanged("ForegroundMode"); }
        }

        public double FluidConsumption
        {
            get { return Math.Round(fluidConsumption, 0); }
            set { fluidConsumption = value; NotifyPropertyChanged("FluidConsumption"); }
        }

        public double GunOffTime
        {
            get { return gunOffTime; }
            set { gunOffTime = value; NotifyPropertyChanged("GunOffTime"); }
        }

        public double GunOnTime
        {
            get { return Math.Round(gunOnTime, 1); }
            set { gunOnTime = value; NotifyPropertyChanged("GunOnTime"); }
        }

        public bool? Include
        {
            get { return include; }
            set { include = value; NotifyPropertyChanged("Include"); }
        }

        public Dictionary<string, ProcedureReport> ProcedureReportGroup
        {
            get { return procedureReportGroup; }
            set { procedureReportGroup = value; NotifyPropertyChanged("ProcedureReportGroup"); }
        }

        public ObservableCollection<BrushInfo> SetBrushList
        {
            get { return setBrushList; }
            set { setBrushList = value; NotifyPropertyChanged("SetBrushList"); }
        }
    }
}
