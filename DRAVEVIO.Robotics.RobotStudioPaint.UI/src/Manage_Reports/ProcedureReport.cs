/*
 * Leaf of the report tree and the only level that turns recorded brush changes into gun-on time,
 * fluid and air totals. The constructor copies one procedure's BrushInfo entries and appends the
 * next later entry from the full list, so the last set has an end time.
 * CalculateConsumptionPerProcedure treats each pair of neighbouring entries as a span during which
 * the earlier brush number is active, and looks that brush up in the selected table.
 * IncludeChanged does no computing: it clears the totals and raises CheckChanged so the parents
 * rebuild their check state and the controller recalculates.
 */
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
    public class ProcedureReport : ViewBase
    {
        private double airConsumption;
        private double airConsumption1;
        private double fluidConsumption;
        private double gunOffTime;
        private double gunOnTime;
        private bool? include;
        public ObservableCollection<BrushInfo> setBrushList;
        private int channels;
        /// <summary>
        /// Holds the table from the latest call to CalculateConsumptionPerProcedure; the parents
        /// set it on every recalculation.
        /// </summary>
        private BusinessLayer.IBrushTable selectedBrushTable;
        System.Windows.Input.ICommand includeChange;

        public delegate void CheckChangeEventHandler();

        public event CheckChangeEventHandler CheckChanged;

        public ProcedureReport(IGrouping<string, BrushInfo> item, ref List<BrushInfo> brushList)
        {
            // Procedures start as included, so the parents count them until the user clears them.
            Include = true;
            SetBrushList = new ObservableCollection<BrushInfo>();
            // Copies the group's entries in the order GroupBy gives them.
            item.ToList().ForEach(x => { SetBrushList.Add(x); });

            // Finds the first entry in the full list whose Time is later than this set's last
            // entry, which closes the last span; for example, a set at 2.0 and 5.0 followed by an
            // entry at 8.0 gives spans of 3.0 and 3.0. Without such an entry, the last set gets no
            // span.
            var lastBrushOfSet = brushList.FirstOrDefault(x => x.Time > setBrushList.LastOrDefault().Time);
            if (lastBrushOfSet != null)
            {
                SetBrushList.Add(lastBrushOfSet);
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

        internal void CalculateConsumptionPerProcedure(BusinessLayer.IBrushTable selectedBrushTable, int channels)
        {
            try
            {
                this.SelectedBrushTable = selectedBrushTable;
                this.Channels = channels;

                // Nothing is computed without a table or with zero or fewer channels.
                if (this.SelectedBrushTable == null || this.Channels <= 0) { return; }

                this.GunOnTime = 0;
                this.FluidConsumption = 0;
                this.AirConsumption = 0;
                this.AirConsumption1 = 0;
                // Calculate Consumption for Set
                for (int i = 0; i < SetBrushList.Count - 1; i++)
                {
                    // Checked on each pass: only a definite false adds nothing; true and null both
                    // count.
                    if (Include.ToString().CompareTo(false.ToString()) == 0) { continue; }

                    int setValue = (int)SetBrushList[i].Value;
                    double setStart = SetBrushList[i].Time;
                    // Each span runs from this entry to the next one; for example, times 2.0 and
                    // 6.5 give a duration of 4.5.
                    double duration = SetBrushList[i + 1].Time - setStart;
                    // Positive brush numbers are 1-based positions in the table, so this check
                    // keeps the index below in range; 901 also passes.
                    if (setValue <= this.SelectedBrushTable.Brushes.Count || setValue == 901)
                    {
                        double gunStatus = 0;
                        double fluidFlow = 0;
                        double fluidAtomisingAirFlow = 0;
                        double ShapingAtomisingCh4 = 0;
                        // Values of 0, negatives and 901 skip the lookup and leave gunStatus at 0,
                        // so such spans add nothing.
                        if (setValue > 0 && setValue != 901)
                        {
                            // Converts the 1-based brush number to a 0-based index; brush 3 reads
                            // Brushes[2].
                            BusinessLayer.IBrush brush = this.SelectedBrushTable.Brushes[setValue - 1];
                            if (brush == null) { continue; }
                            // Absolute values are used, so a negative table value counts the same
                            // as a positive one.
                            gunStatus = System.Math.Abs(brush.Values[0]);
                            fluidAtomisingAirFlow = System.Math.Abs(brush.Values[2]);
                            // Rate times duration divided by 60, rounded to three decimals;
                            // Values[2] = 120 over 4.5 gives 9.
                            AirConsumption += System.Math.Round(fluidAtomisingAirFlow * duration / 60, 3);
                            // The second air value is read only when the table has at least four
                            // channels, because Values[3] is used.
                            if (this.Channels >= 4)
                            {
                                ShapingAtomisingCh4 = System.Math.Abs(brush.Values[3]);
                                AirConsumption1 += System.Math.Round(ShapingAtomisingCh4 * duration / 60, 3);
                            }
                            if (this.Channels >= 5)
                            {
                                var gunReciprocatorSpeed = System.Math.Abs(brush.Values[4]);
                            }

                        }
                        // A span counts as gun-on when Values[0] is non-zero; Values[0] = 300 over
                        // 6 adds 6 to GunOnTime and 30 to FluidConsumption.
                        if (gunStatus != 0)
                        {
                            GunOnTime += System.Math.Round(duration, 3);
                            FluidConsumption += System.Math.Round(gunStatus * duration / 60, 3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, leaving whatever partial totals were reached.
                Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, ex.ToString());
            }
        }


        /// <summary>
        /// Reads no state itself: the new Include value is picked up by the parent's
        /// Report_CheckChanged, which the raised event reaches.
        /// </summary>
        public void IncludeChanged()
        {
            GunOnTime = 0;
            FluidConsumption = 0;
            AirConsumption = 0;
            AirConsumption1 = 0;
            if (this.CheckChanged != null)
            {
                this.CheckChanged(); // if event has been subscribed 
            }
        }


        public double AirConsumption
        {
            // Reads round to whole units, GunOnTime to one decimal; ModuleReport adds these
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

        public BusinessLayer.IBrushTable SelectedBrushTable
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
