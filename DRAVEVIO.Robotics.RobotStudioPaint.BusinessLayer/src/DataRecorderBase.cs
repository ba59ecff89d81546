/*
 * Event argument types carry a session id, a removed session, an old name or a log item for the
 * recorder's session and data events. DataExporter writes recorded sessions either to delimited
 * text or to an Excel workbook built from a template. Both formats share GetSignalList, which
 * fixes the columns, and LoadData, which turns log items into time-keyed rows where each value is
 * held until a new sample arrives. GetSignalName supplies the column headers in both formats. For
 * Excel, the exporter copies a template "Data" sheet for each session, fills it, drops the
 * template sheets and saves.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public sealed class SessionAddedEventArgs : EventArgs
    {
        public SessionAddedEventArgs(int sessionId)
        {
            this.SessionId = sessionId;
        }

        public int SessionId { get; private set; }
    }

    public sealed class SessionRemovedEventArgs : EventArgs
    {
        public SessionRemovedEventArgs(Session session)
        {
            this.Session = session;
        }

        public Session Session { get; private set; }
    }

    public sealed class SessionStartedEventArgs : EventArgs
    {
        public SessionStartedEventArgs(int sessionId)
        {
            this.SessionId = sessionId;
        }

        public int SessionId { get; private set; }
    }

    public sealed class SessionEndedEventArgs : EventArgs
    {
        public SessionEndedEventArgs(int sessionId)
        {
            this.SessionId = sessionId;
        }

        public int SessionId { get; private set; }
    }

    public sealed class SessionNameChangedEventArgs : EventArgs
    {
        public SessionNameChangedEventArgs(string oldName)
        {
            this.OldName = oldName;
        }

        public string OldName { get; private set; }
    }

    public sealed class DataAddedEventArgs : EventArgs
    {
        public DataAddedEventArgs(ILogItem logItem)
        {
            this.LogItem = logItem;
        }

        public ILogItem LogItem { get; }
    }

    internal class DataExporter
    {
        /// <summary>
        /// Source of sessions, signals and log items for every export. It is handed in by the
        /// caller and is not disposed here.
        /// </summary>
        private readonly DataStore _ctx;

        public DataExporter(DataStore ctx)
        {
            _ctx = ctx;
        }

        /// <summary>
        /// Writes each session as a block: a title line with the id and local start and end times,
        /// or a note that the session is not complete, then a blank line, a header row, one line
        /// per time row and two blank lines. Values use the invariant culture, so decimals always
        /// use '.' whatever the delimiter is.
        /// </summary>
        public void ExportText(IEnumerable<int> sessionIds, string fileName, bool useSI, string delimiter)
        {
            // Sessions are looked up lazily as the loop reaches them, in the order the ids are
            // given, so a repeated id is exported twice.
            var sessions = sessionIds.Select(id => _ctx.GetSession(id));
            // Creates or overwrites the file, and the using block closes it even if a lookup
            // throws midway.
            using (var sw = new StreamWriter(fileName))
            {
                foreach (var session in sessions)
                {
                    var signals = GetSignalList(session);
                    sw.WriteLine("Format {0} {1} {2}", session.SessionId, session.Start.ToLocalTime().ToString("HH:mm:ss"), session.End.HasValue ? session.End.Value.ToLocalTime().ToString("HH:mm:ss") : "Session not complete");
                    sw.WriteLine();

                    sw.Write("ExporterHeaderTime");
                    foreach (var signal in signals)
                        sw.Write(delimiter + GetSignalName(signal));
                    sw.WriteLine();

                    foreach (var row in LoadData(session, useSI))
                    {
                        sw.Write(Convert.ToString(row[0], CultureInfo.InvariantCulture));
                        // The column count comes from the same GetSignalList call that LoadData
                        // makes, so row[i + 1] lines up with the header written above.
                        for (int i = 0; i < signals.Count; i++)
                        {
                            var v = row[i + 1];
                            // A null cell still gets its delimiter so later columns keep their
                            // position. A cell is null when there is no value yet, a string was
                            // already shown, or the type is unhandled.
                            if (v != null)
                                sw.Write(delimiter + Convert.ToString(v, CultureInfo.InvariantCulture));
                            else
                                sw.Write(delimiter);
                        }

                        sw.WriteLine();
                    }

                    sw.WriteLine();
                    sw.WriteLine();
                }
            }
        }

        /// <summary>
        /// Each session becomes a copy of the template's "Data" sheet, named after the session.
        /// Once every session is copied, the template sheets are removed so only session sheets
        /// remain, and the workbook is saved to fileName.
        /// </summary>
        public void ExportExcel(IEnumerable<int> sessionIds, string fileName, bool useSI)
        {
            var sessions = sessionIds.Select(id => _ctx.GetSession(id));

            string templatefile = Path.Combine(AppConfiguration.DataDirectory, "DocumentTemplates\\SignalDataTemplate.xlsx");
            using (var excelDocument = new ExcelDocument(fileName, templatefile))
            {
                foreach (var session in sessions)
                {
                    var sheet = excelDocument.CopySheet(MakeValidSheetName(session.Name), "Data");
                    SaveSession(session, sheet, useSI);
                }

                excelDocument.RemoveTemplateSheets();

                excelDocument.Save();
            }
        }

        /// <summary>
        /// Truncates to one fewer than the sheet column limit, leaving room for the time column,
        /// and only then sorts by data type. Which signals survive therefore depends on the store's
        /// order, not on their type. OrderBy is stable, so signals of equal type keep their store
        /// order.
        /// </summary>
        private List<Signal> GetSignalList(Session session)
        {
            return _ctx
                .GetSignals(session.SessionId)
                .Take(ExcelDocument.MaxColumnCount - 1)
                .OrderBy(s => s.DataType)
                .ToList();
        }

        /// <summary>
        /// Returns one row per distinct rounded time, in ascending order: element 0 is the time and
        /// element i + 1 is the value of signal i from GetSignalList.
        /// </summary>
        private List<List<object>> LoadData(Session session, bool useSI)
        {
            var data = new List<List<object>>();
            var signals = GetSignalList(session);
            // Keeps each signal's latest value across rows, so a numeric or boolean value repeats
            // in every later row until a new sample replaces it.
            var lastRecordedData = new Dictionary<int, object>();

            // Items whose times round to the same three decimals share a row, e.g. 1.2341 and
            // 1.2344 both land in row 1.234. Math.Round on decimal rounds midpoints to even.
            var rows = _ctx
                .GetAllLogItems(session.SessionId)
                .GroupBy(item => System.Math.Round((decimal)item.Time, 3))
                .OrderBy(item => item.Key);

            uint y = 2;
            foreach (var row in rows)
            {
                var rowValues = new List<object>();
                data.Add(rowValues);

                rowValues.Add(row.Key);
                foreach (var item in row)
                {
                    // Within one group a later item overwrites an earlier one for the same signal,
                    // so the row shows the last value in the group's order.
                    lastRecordedData[item.SignalId] = item.ValueObject;
                }

                for (int i = 0; i < signals.Count; i++)
                {
                    object valueObject = null;
                    lastRecordedData.TryGetValue(signals[i].SignalId, out valueObject);
                    if (valueObject != null)
                    {
                        // Floats become doubles and, unless SI was requested, are converted from
                        // SI into the active unit of the signal's built-in quantity.
                        if (valueObject is float)
                        {
                            var value = Convert.ToDouble(valueObject);
                            if (!useSI)
                                value = global::DRAVEVIO.Robotics.RobotStudio.Quantity.GetBuiltinQuantity(signals[i].Quantity).ActiveMeasuringUnit.ConvertFromSI(value);
                            rowValues.Add(value);
                        }
                        else if (valueObject is bool)
                            rowValues.Add((bool)valueObject ? 1 : 0);
                        else if (valueObject is string)
                        {
                            rowValues.Add(ConvertStringData(signals[i], (string)valueObject));
                            // String values are dropped after use, so a text appears only in the
                            // row where it was recorded instead of repeating.
                            lastRecordedData.Remove(signals[i].SignalId);
                        }
                        else
                            rowValues.Add(null);
                    }
                    else
                        rowValues.Add(null);
                }

                y++;
            }

            return data;
        }

        /// <summary>
        /// Event log strings are '|'-separated, and their first two fields are joined with a space,
        /// e.g. "a|b|c" becomes "a b". Such strings must therefore hold at least one '|'. For the
        /// other matched id only the text before the first '|' is kept, and any other string passes
        /// through unchanged.
        /// </summary>
        private string ConvertStringData(Signal signal, string str)
        {
            if (signal.Id.Contains("\\EventLog"))
            {
                string[] arr = str.Split(new char[] { '|' });
                return arr[0] + " " + arr[1];
            }
            else if (signal.Id.Contains("\\MotionSignal\\9875"))
            {
                return str.Split(new char[] { '|' })[0];
            }
            return str;
        }

        /// <summary>
        /// Removes every run of characters that is invalid in a path or file name, e.g. "Run:1"
        /// becomes "Run1" on Windows. A name made only of such characters becomes empty.
        /// </summary>
        private static string MakeValidSheetName(string name)
        {
            string invalidChars = Regex.Escape(new string(Path.GetInvalidPathChars()) + new string(Path.GetInvalidFileNameChars()));
            string invalidRegStr = string.Format(@"[{0}]+", invalidChars);

            return Regex.Replace(name, invalidRegStr, "");
        }

        /// <summary>
        /// Rows 1 and 2, columns A to D, of the copied template carry only styles. Their format ids
        /// are read first, then those cells are blanked while keeping the formats, and data rows
        /// later overwrite row 2 onward using the same formats.
        /// </summary>
        private void SaveSession(Session session, ExcelSheet sheet, bool useSI)
        {
            uint? defautl = sheet.GetCellFormat(1, "A");
            uint? date = sheet.GetCellFormat(2, "A");
            uint? integer = sheet.GetCellFormat(2, "B");
            uint? common = sheet.GetCellFormat(2, "C");
            uint? custom = sheet.GetCellFormat(2, "D");

            sheet.SetCellValue(1, "A", null, DocumentFormat.OpenXml.Spreadsheet.CellValues.String, defautl);
            sheet.SetCellValue(1, "B", null, DocumentFormat.OpenXml.Spreadsheet.CellValues.String, defautl);
            sheet.SetCellValue(1, "C", null, DocumentFormat.OpenXml.Spreadsheet.CellValues.String, defautl);
            sheet.SetCellValue(1, "D", null, DocumentFormat.OpenXml.Spreadsheet.CellValues.String, defautl);

            sheet.SetCellValue(2, "A", null, DocumentFormat.OpenXml.Spreadsheet.CellValues.Number, date);
            sheet.SetCellValue(2, "B", null, DocumentFormat.OpenXml.Spreadsheet.CellValues.Number, integer);
            sheet.SetCellValue(2, "C", null, DocumentFormat.OpenXml.Spreadsheet.CellValues.Number, common);
            sheet.SetCellValue(2, "D", null, DocumentFormat.OpenXml.Spreadsheet.CellValues.String, custom);

            var signals = GetSignalList(session);

            // Column A holds the time header. Signal i goes to numeric column index i + 1, the
            // same offset that LoadData uses in its rows.
            sheet.SetCellValue(1, "A", "Time", DocumentFormat.OpenXml.Spreadsheet.CellValues.String, defautl);
            for (int i = 0; i < signals.Count; i++)
            {
                var signalName = GetSignalName(signals[i]);
                sheet.SetCellValue(1, i + 1, signalName, DocumentFormat.OpenXml.Spreadsheet.CellValues.String, defautl);
            }

            uint y = 2;
            foreach (var row in LoadData(session, useSI))
            {
                sheet.SetCellValue(y, "A", row[0], DocumentFormat.OpenXml.Spreadsheet.CellValues.Number, date);

                for (int i = 0; i < signals.Count; i++)
                {
                    var v = row[i + 1];
                    // The cell format follows the signal type: digital values (0 or 1) use the
                    // integer style, analog values the common style, and variable signals are
                    // written as strings. A signal of any other type leaves its cell unwritten.
                    if (signals[i].DataType == SignalDataType.DigitalSignal)
                        sheet.SetCellValue(y, i + 1, v, DocumentFormat.OpenXml.Spreadsheet.CellValues.Number, integer);
                    else if (signals[i].DataType == SignalDataType.AnalogSignal)
                        sheet.SetCellValue(y, i + 1, v, DocumentFormat.OpenXml.Spreadsheet.CellValues.Number, common);
                    else if (signals[i].DataType == SignalDataType.VariableSignal)
                        sheet.SetCellValue(y, i + 1, v, DocumentFormat.OpenXml.Spreadsheet.CellValues.String, custom);
                }
                y++;
            }
        }

        /// <summary>
        /// Builds a header from DisplayPath, whose second backslash segment, minus leading '#',
        /// names a controller. For example "\#Ctrl1\IO\DO1" gives "Ctrl1"; if a controller matches
        /// by name or system id, the header is that controller's name + "/DO1", otherwise just
        /// "DO1". The path needs at least two segments.
        /// </summary>
        private string GetSignalName(Signal signal)
        {
            string path = signal.DisplayPath;
            string controllerPart = path.Split(new char[] { '\\' })[1].TrimStart(new char[] { '#' });

            // An empty controller segment yields just the last path segment with no prefix.
            if (string.IsNullOrEmpty(controllerPart))
            {
                path = path.Substring(path.LastIndexOf('\\') + 1);
            }
            else //When recorded on T-Pro system, no controller named using the controllerPart exist.
            {
                // Falls back to matching the segment against a controller's system ID; a controller
                // found either way is prefixed to the last path segment.
                PaintController pController = PaintStation.Instance.GetPaintController(controllerPart);
                if (pController == null)
                {
                    foreach (PaintController pc in PaintStation.Instance.Controllers)
                    {
                        RsIrc5Controller rsController = pc.ProjectObject as RsIrc5Controller;
                        if (rsController != null && rsController.SystemId == controllerPart)
                        {
                            pController = pc;
                            break;
                        }
                    }
                    path = path.Substring(path.LastIndexOf('\\') + 1);
                    if (pController != null)
                        path = pController.Name + "/" + path;
                }
                else
                {
                    path = path.Substring(path.LastIndexOf('\\') + 1);
                    path = pController.Name + "/" + path;
                }
            }

            return path;
        }
    }
}
