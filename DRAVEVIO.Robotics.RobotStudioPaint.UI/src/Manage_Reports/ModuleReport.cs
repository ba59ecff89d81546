/*
 * Builds the report for one module by grouping its brush entries by procedure into
 * ProcedureReports, adding up their consumption, and keeping a three-state Include check in step
 * with the procedures. The constructor builds ProcedureReportGroup, keyed by procedure name, and
 * subscribes to each report's CheckChanged. Report_CheckChanged derives Include from the children
 * and passes CheckChanged upward, while IncludeChanged pushes the module's choice down.
 * CalculateConsumptionPerModule recomputes the totals from the included procedures.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Reports
{
	public class ModuleReport : ViewBase
	{
		/// <summary>
		/// Public backing fields: writing to them directly skips the property-changed notification.
		/// </summary>
		public double airConsumption;
		public ObservableCollection<BrushInfo> setBrushList;
		private double fluidConsumption;
		private double gunOffTime;
		private double gunOnTime;
		private bool? include;
		private int channels;
		private IBrushTable selectedBrushTable;

		private Dictionary<string, ProcedureReport> procedureReportGroup;

		private ICommand includeChange;
		public double airConsumption1;

		public ModuleReport(IGrouping<string, BrushInfo> item1, ref List<BrushInfo> brushList)
		{
			Include = true;
			ProcedureReportGroup = new Dictionary<string, ProcedureReport>();
			// Groups by TargetInfo.Procedure. A later report for the same key replaces the earlier
			// one.
			foreach (IGrouping<string, BrushInfo> po in (from x in item1 group x by x.TargetInfo.Procedure).ToList())
			{
				ProcedureReport report = new(po, ref brushList);
				report.CheckChanged += new ProcedureReport.CheckChangeEventHandler(Report_CheckChanged);

				if (!ProcedureReportGroup.ContainsKey(po.Key))
				{
					ProcedureReportGroup.Add(po.Key, report);
				}
				else
				{
					ProcedureReportGroup[po.Key] = report;
				}
			}
		}

		public ICommand IncludeChange
		{
			get
			{
				includeChange ??= new RelayCommand(
						param =>
						{
							IncludeChanged();
						},
						param => true
					);
				return includeChange;
			}
		}

		public double AirConsumption
		{
			// Rounds to a whole number using Math.Round's default banker's rounding, e.g. 12.5
			// shows as 12 and 13.5 as 14.
			get => System.Math.Round(airConsumption, 0);

			set
			{
				airConsumption = value;
				NotifyPropertyChanged("AirConsumption");
			}
		}
		public double AirConsumption1
		{
			get => System.Math.Round(airConsumption1, 0);

			set
			{
				airConsumption1 = value;
				NotifyPropertyChanged("AirConsumption1");
			}
		}
		public int Channels
		{
			get => channels;
			set
			{
				channels = value;
				NotifyPropertyChanged("Channels");
			}
		}
		public double FluidConsumption
		{
			get => System.Math.Round(fluidConsumption, 0);

			set
			{
				fluidConsumption = value;
				NotifyPropertyChanged("FluidConsumption");
			}
		}

		public double GunOffTime
		{
			// Unlike the other values, not rounded.
			get => gunOffTime;

			set
			{
				gunOffTime = value;
				NotifyPropertyChanged("GunOffTime");
			}
		}

		public double GunOnTime
		{
			// Rounded to one decimal place.
			get => System.Math.Round(gunOnTime, 1);

			set
			{
				gunOnTime = value;
				NotifyPropertyChanged("GunOnTime");
			}
		}

		public bool? Include
		{
			get => include;

			set
			{
				include = value;
				NotifyPropertyChanged("Include");
			}
		}

		public Dictionary<string, ProcedureReport> ProcedureReportGroup
		{
			get => procedureReportGroup;

			set
			{
				procedureReportGroup = value;
				NotifyPropertyChanged("ProcedureReportGroup");
			}
		}

		public IBrushTable SelectedBrushTable
		{
			get => selectedBrushTable;

			set
			{
				selectedBrushTable = value;
				NotifyPropertyChanged("SelectedBrushTable");
			}
		}

		public ObservableCollection<BrushInfo> SetBrushList
		{
			get => setBrushList;

			set
			{
				setBrushList = value;
				NotifyPropertyChanged("SetBrushList");
			}
		}

		internal void CalculateConsumptionPerModule(IBrushTable selectedBrushTable, int channels)
		{
			try
			{
				GunOnTime = 0;
				FluidConsumption = 0;
				AirConsumption = 0;
				AirConsumption1 = 0;

				SelectedBrushTable = selectedBrushTable;
				Channels = channels;

				// The totals are zeroed first, so a missing brush table or a non-positive channel
				// count leaves them all at zero.
				if (SelectedBrushTable == null || Channels <= 0)
				{
					return;
				}

				foreach (KeyValuePair<string, ProcedureReport> procedureReport in ProcedureReportGroup)
				{
					// Compares the strings: only "False" is excluded. A null Include gives "", so
					// undecided procedures are still counted.
					if (procedureReport.Value.Include.ToString().CompareTo(false.ToString()) != 0)
					{
						procedureReport.Value.CalculateConsumptionPerProcedure(selectedBrushTable, channels);
						// `+=` reads through the rounding getter, so the running sum is rounded at
						// each step. For example, two procedures of 0.04 give 0.04 internally (0.0
						// + 0.04), not 0.08.
						GunOnTime += procedureReport.Value.GunOnTime;
						FluidConsumption += procedureReport.Value.FluidConsumption;
						AirConsumption += procedureReport.Value.AirConsumption;
						AirConsumption1 += procedureReport.Value.AirConsumption1;

					}

				}

			}
			catch (Exception exception)
			{
				Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, exception.ToString());
			}
		}

		public void IncludeChanged()
		{
			// Zeroes the totals without recomputing them. A null (mixed) Include leaves the
			// procedures untouched.
			GunOnTime = 0.0;
			FluidConsumption = 0.0;
			AirConsumption = 0.0;
			AirConsumption1 = 0.0;
			if (Include.ToString().CompareTo(true.ToString()) == 0)
			{
				ProcedureReportGroup.ToList().ForEach(x =>
				{
					x.Value.Include = true;
					x.Value.IncludeChanged();
				});
			}
			else if (Include.ToString().CompareTo(false.ToString()) == 0)
			{
				ProcedureReportGroup.ToList().ForEach(x =>
				{
					x.Value.Include = false;
					x.Value.IncludeChanged();
				});
			}
		}
		private void Report_CheckChanged()
		{
			// All true gives true, all false gives false, and anything mixed gives null. An empty
			// group counts as all true.
			if (ProcedureReportGroup.Values.All(x => x.Include == true))
			{
				Include = true;
			}
			else if (ProcedureReportGroup.Values.All(x => x.Include == false))
			{
				Include = false;
			}
			else if (ProcedureReportGroup.Values.Any(x => x.Include == false || x.Include == null))
			{
				Include = null;
			}

			CheckChanged?.Invoke();
		}

		/// <summary>
		/// Raised after Include is recomputed, so a parent can update its own check state.
		/// </summary>
		public event CheckChangeEventHandler CheckChanged;

		public delegate void CheckChangeEventHandler();
	}
}
