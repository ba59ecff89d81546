/*
 * Hosts a report control whose constructor makes a view model its data context and sets localized
 * menu and tab headers. DoWork reports a progress message, runs the view model's analysis on a
 * thread-pool task, and records a cancellation or failure in IsCancelled rather than rethrowing.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Controls;
using Forms = System.Windows.Forms;
using Microsoft.Win32;
using System.Windows;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using DRAVEVIO.Robotics.RobotStudio;
using System.Windows.Documents;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using System.Threading;
using SystemFile = System.IO.File;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	/// <summary>
	/// Interaction logic for UCReport.xaml
	/// </summary>
	public partial class UCReport : UserControl
	{
		private UCReportViewModel uCReportViewModel;
		/// <summary>
		/// Reset to false at the start of each DoWork call and set to true when that run is
		/// cancelled or throws, so callers read it after awaiting.
		/// </summary>
		public bool IsCancelled;

		public UCReport(DataStore dbContent, Session seasion)
		{
			InitializeComponent();
			uCReportViewModel = new UCReportViewModel(dbContent, seasion, this.Dispatcher);
			this.DataContext = uCReportViewModel;
			MenuViewRobotAtLogEvent.Header = ResManager.GetString("VIEW_ROBOT_AT_LOGEVENT");
			MenuViewConveyorAtLogEvent.Header = ResManager.GetString("VIEW_CONVEYOR_AT_LOGEVENT");
			TabOutputlog.Header = ResManager.GetString("LBL_OUTPUTLOG");
			TabConsumption.Header = ResManager.GetString("LBL_CONSUMPTION");
		}

		public async Task DoWork(IProgress<string> progressIndicator, CancellationTokenSource cts)
		{
			try
			{
				IsCancelled = false;
				progressIndicator.Report(ResManager.GetString("ANALYZING"));

				// Awaiting the Task.Run task rethrows its exception here, so the catch blocks
				// below handle it.
				var task1 = Task.Run(() => uCReportViewModel.DoWork(cts));

				await Task.WhenAll(task1);
			}
			catch (OperationCanceledException ex)
			{
				// Caught before the general handler, so cancellation is logged as a warning, not
				// an error.
				Helper.OutputLog(LogMessageSeverity.Warning, ex.Message);
				IsCancelled = true;
			}
			catch (Exception ex)
			{
				Helper.OutputLog(LogMessageSeverity.Error, ex.ToString());
				IsCancelled = true;
			}
		}
	}
}
