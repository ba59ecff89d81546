/*
 * Holds the static entry points for data recording. It keeps a snapshot list of the signals
 * offered by the recorder's sources, looks signals up by URL and strips '#'-prefixed parameters
 * from signal URLs. It also runs the save dialog that hands session ids to DataExporter with the
 * chosen format and unit option.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public static class DataRecording
    {
        /// <summary>
        /// GetFilteredUrl drops any URL parameter that starts with this character.
        /// </summary>
        internal const string UniqueChar = "#";

        private static readonly string FileExtensionExcel = "xlsx";
        private static readonly string FileExtensionText = "txt";
        private static readonly string FileFilterExcel = string.Format("Excel Workbook (*.{0})|*.{0}", FileExtensionExcel);
        private static readonly string FileFilterTextDelimited = string.Format("Text (Tab delimited) (*.{0})|*.{0}", FileExtensionText);

        /// <summary>
        /// Stays null until UpdateAvailableSignals runs, so FindSignal needs that call first. Each
        /// update swaps in a new list instead of changing the old one.
        /// </summary>
        internal static List<DataRecorderSignal> AvailableSignals
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the first signal whose Equals accepts the URL string, or null when none does.
        /// </summary>
        internal static DataRecorderSignal FindSignal(string signalUrl)
        {
            return AvailableSignals.FirstOrDefault(s => s.Equals(signalUrl));
        }

        internal static string GetFilteredUrl(string url)
        {
            // Splits the URL into parameters, drops those starting with '#', and joins the rest
            // back into a path.
            return DataRecorderSignal.GetPathFromParameters(DataRecorderSignal.GetParametersFromPath(url).Where(p => !p.StartsWith(UniqueChar)).ToArray());
        }

        public static void LaunchSignalAnalyzerWindow(DataRecorderSinkBase sink, Session session)
        {
        }

        /// <summary>
        /// Tries to export session/s to Excel or text (delimited) file. Method opens dialog and asks user to input filename rather than the method invocation parameter.
        /// </summary>
        /// <param name="sessionIds">Array of session ID numbers that should be exported.</param>
        public static void TryExportSession(RecorderDbSink dbSink, int[] sessionIds)
        {
            ShellSaveFileDialog fileDialog = new ShellSaveFileDialog();
            // Excel is the default extension and comes first in the filter, so it is what the
            // dialog offers first.
            fileDialog.DefaultExt = FileExtensionExcel;
            fileDialog.SetFilter(FileFilterExcel + "|" + FileFilterTextDelimited);
            fileDialog.DefaultFileName = "RecordedData";

            DialogCheckBox boolOpenCreatedFile = new DialogCheckBox("Open created file", true);
            DialogCheckBox boolUseSI = new DialogCheckBox("Use SI Units", false);
            fileDialog.AddControls(new DialogControl[] { boolOpenCreatedFile, boolUseSI });

            if (fileDialog.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    DataExporter exporter = new DataExporter(dbSink.DbContent);
                    // The chosen file's extension picks the format. Only "xlsx" gives Excel, and
                    // the compare is case-sensitive, so ".XLSX" falls through; anything else is
                    // written as tab-delimited text.
                    if (Path.GetExtension(fileDialog.FileName).Replace(".", string.Empty) == FileExtensionExcel)
                    {
                        exporter.ExportExcel(sessionIds, fileDialog.FileName, boolUseSI.Checked);
                    }
                    else
                    {
                        exporter.ExportText(sessionIds, fileDialog.FileName, boolUseSI.Checked, "\t");
                    }
                }
                catch
                {
                    // Any export failure shows one generic message and returns, which skips the
                    // open-file step, while finally still restores the cursor.
                    ShellTaskDialog.ShowErrorMessage("File not created");
                    return;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }


                try
                {
                    // A failure to open the written file with its associated program is ignored.
                    if (boolOpenCreatedFile.Checked)
                        Process.Start(fileDialog.FileName);
                }
                catch
                {
                }
            }
        }

        internal static void UpdateAvailableSignals(DataRecorderBase recorder)
        {
            var availableSignals = new List<DataRecorderSignal>();
            // Concatenates the signals of each source in source order, keeping duplicates across
            // sources.
            foreach (var signals in recorder.Sources.Select(s => s.GetSignals()))
            {
                availableSignals.AddRange(signals);
            }

            AvailableSignals = availableSignals;
        }
    }
}
