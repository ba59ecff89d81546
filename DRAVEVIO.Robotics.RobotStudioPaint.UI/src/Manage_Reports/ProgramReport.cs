/*
 * Program level of the report tree: it groups one program's entries by module name into
 * ModuleReport children, keeps the program's cycle time, and adds up module totals for the
 * controller. CalculateConsumptionPerProgram resets and re-adds the children that are not
 * excluded. IncludeChanged pushes a definite check state down to the modules, and
 * Report_CheckChanged derives a true, false or null state from the modules before raising
 * CheckChanged to ControllerReport.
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

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Reports
{
    public class ProgramReport : ViewBase
    {
        double airConsumption;
        double fluidConsumption;
        double gunOffTime;
        double gunOnTime;
        public double airConsumption1;
        private bool? include;
        public ObservableCollection<BrushInfo> setBrushList;

        private int channels;
        private BusinessLayer.IBrushTable selectedBrushTable;
        double cycleTime;
        private Dictionary<string, ModuleReport> moduleReportGroup;
        System.Windows.Input.ICommand includeChange;

        public delegate void CheckChangeEventHandler();
        public event CheckChangeEventHandler CheckChanged;


        public ProgramReport(IGrouping<string, BrushInfo> group, ref List<BrushInfo> brushList)
        {
            Include = true;
            // GroupBy never yields an empty group, so this reads the cycle time stored with the
            // program's first entry.
            this.CycleTime = group.ToList().FirstOrDefault().TargetInfo.CycleTime;

            this.ModuleReportGroup = new Dictionary<string, ModuleReport>();
            // Each distinct ModuleName becomes one ModuleReport; that report then splits its
            // entries by procedure table.
            foreach (var module in group.ToList().GroupBy(x => x.TargetInfo.ModuleName).ToList())
            {
                ModuleReport report = new ModuleReport(module, ref brushList);
                // Lets a module's rebuilt check state reach this program, and through
                // CheckChanged, the controller.
                report.CheckChanged += new ModuleReport.CheckChangeEventHandler(Report_CheckChanged);
                if (!ModuleReportGroup.ContainsKey(module.Key))
                {
                    ModuleReportGroup.Add(module.Key, report);
                }
                else
                {
                    ModuleReportGroup[module.Key] = report;
                }
            }
        }

        public void CalculateConsumptionPerProgram(IBrushTable selectedBrushTable, int channels)
        {
            try
            {
                // Cleared before the guard, so a missing table or zero channels leaves zeros.
                GunOnTime = 0;
                FluidConsumption = 0;
                AirConsumption = 0;
                AirConsumption1 = 0;
                // Stored so the bound view can show which table and channel count the totals were
                // computed with.
                this.SelectedBrushTable = selectedBrushTable;
                this.Channels = channels;

                if (this.SelectedBrushTable == null || this.Channels <= 0) { return; }

                foreach (KeyValuePair<string, ModuleReport> keyValuePr in ModuleReportGroup)
                {
                    // The string comparison matches only a definite false; modules in the null
                    // (mixed) state are still added.
                    if (keyValuePr.Value.Include.ToString().CompareTo(false.ToString()) == 0) { continue; }

                    // The module recomputes its procedures first, so the totals added next reflect
                    // the current table.
                    keyValuePr.Value.CalculateConsumptionPerModule(selectedBrushTable, channels);
                    GunOnTime += keyValuePr.Value.GunOnTime;
                    FluidConsumption += keyValuePr.Value.FluidConsumption;
                    AirConsumption += keyValuePr.Value.AirConsumption;
                    AirConsumption1 += keyValuePr.Value.AirConsumption1;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the totals keep what had been added before the
                // failure.
                Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, ex.ToString());
            }
        }

        public void IncludeChanged()
        {
            GunOnTime = 0;
            FluidConsumption = 0;
            AirConsumption = 0;
            AirConsumption1 = 0;
            // A null state gives "" and matches neither branch, so the modules are left as they
            // are.
            if (this.Include.ToString().CompareTo(true.ToString()) == 0)
            {
                this.ModuleReportGroup.ToList().ForEach(x =>
                {
                    // Each module passes the state to its procedures; their CheckChanged events
                    // bubble through the modules back to Report_CheckChanged here.
                    x.Value.Include = true; x.Value.IncludeChanged();
                });
            }
            else if (this.Include.ToString().CompareTo(false.ToString()) == 0)
            {
                this.ModuleReportGroup.ToList().ForEach(x =>
                {
                    x.Value.Include = false; x.Value.IncludeChanged();
                });
            }
        }

        void Report_CheckChanged()
        {
            // True only when every module is true, or when there are no modules.
            if (this.ModuleReportGroup.Values.All(x => x.Include == true))
            {
                Include = true;
            }
            else if (this.ModuleReportGroup.Values.All(x => x.Include == false))
            {
                Include = false;
            }
            else if (this.ModuleReportGroup.Values.Any(x => x.Include == false || x.Include == null))
            {
                // Reached only when some module is not true, so this always sets null.
                Include = null;
            }
            // Passes the notice to ControllerReport, which recalculates all totals.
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
                    includeChange = new RelayCommand(
                       param => this.IncludeChanged(),
                       param => true
                    );
                }
                return includeChange;
            }
        }

        /// <summary>
        /// Unlike the consumption properties, cycle time is returned without rounding.
        /// </summary>
        public double CycleTime
        {
            get { return cycleTime; }
            set { cycleTime = value; NotifyPropertyChanged("CycleTime"); }
        }

        public double AirConsumption
        {
            // Reads round to whole units, GunOnTime to one decimal; ControllerReport adds these
            // rounded reads.
            get { return System.Math.Round(airConsumption, 0); }
            set { airConsumption = value; NotifyPropertyChanged("AirConsumption"); }
        }

        public double AirConsumption1
        {
            get { return System.Math.Round(airConsumption1, 0); }
            set { airConsumption1 = value; NotifyPropertyChanged("AirConsumption1"); }
        }

        public int Channels
        {
            get { return channels; }
            set { channels = value; NotifyPropertyChanged("Channels"); }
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

        public Dictionary<string, ModuleReport> ModuleReportGroup
        {
            get { return moduleReportGroup; }
            set { moduleReportGroup = value; NotifyPropertyChanged("ModuleReportGroup"); }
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
    }
}
