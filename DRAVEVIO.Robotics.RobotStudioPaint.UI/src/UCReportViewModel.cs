/*
 * Builds the post-run report for a recorded paint session and filters its event log for display.
 * Initialize works off the UI thread: for each station controller it loads that controller's
 * recorded signals, turns target-changed records into targets with joint values and program data,
 * attaches each brush signal to the nearest target, and pairs each output-log event with the joint
 * and target values at that moment. The results are built in local collections and copied into the
 * bound collections in a single Dispatcher.Invoke. FilterOuputLog then narrows the combined event
 * list by the selected controller and category. The view commands pose the robot or jog the
 * conveyor to the selected event.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS.BusinessLogic;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Reports;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Tables = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// View model behind the report view; DoWork is the entry point that fills it, and the commands
    /// act on what it produced.
    /// </summary>
    public class UCReportViewModel : ViewBase
    {
        #region Properties 
        /// <summary>
        /// Brush records per controller ID, each tied to the target that was active when the brush
        /// signal was recorded.
        /// </summary>
        private Dictionary<string, List<BrushInfo>> brushInfoBasedOnTarget;
        private ObservableCollection<string> controllers;
        /// <summary>
        /// Source of the recorded signal lists for SessionId.
        /// </summary>
        private DataStore DbContent;
        /// <summary>
        /// Dispatcher used to marshal every change of the bound collections, because Initialize
        /// runs off the UI thread.
        /// </summary>
        private Dispatcher Dispatcher;
        /// <summary>
        /// Subset of OutputLogWithTargetInfo that the view shows; FilterOuputLog rebuilds it in
        /// place.
        /// </summary>
        private ObservableCollection<ReportTargetInfo> filterOutputLogs;
        private Dictionary<string, OutputLog> outputLogDict;
        /// <summary>
        /// Output-log events of every controller combined, each carrying joint and target data for
        /// its time.
        /// </summary>
        private ObservableCollection<ReportTargetInfo> outputLogWithTargetInfo;
        private Dictionary<string, ControllerReport> reportPerControllerDict;
        /// <summary>
        /// Stays CancellationToken.None until Initialize stores the caller's token, so helpers that
        /// check it can be cancelled along with the load.
        /// </summary>
        private CancellationToken Ct = CancellationToken.None;

        private EventType selectedCategory;
        private KeyValuePair<string, List<ReportTargetInfo>> selectedControllerOutputLog;
        private ReportTargetInfo selectedOuputLog;
        private string selectedRobot;
        private int SessionId;
        /// <summary>
        /// Session start passed into every ReportTargetInfo and BrushInfo built here.
        /// </summary>
        private DateTime SessionStartTime;
        private Dictionary<string, SignalInfo> signalInfoDict;
        /// <summary>
        /// Targets per controller ID, in the order of that controller's target-changed signals.
        /// </summary>
        private Dictionary<string, List<ReportTargetInfo>> targetInfoDict;


        public Dictionary<string, List<BrushInfo>> BrushInfoBasedOnTarget
        {
            get { return brushInfoBasedOnTarget; }
            set
            {
                brushInfoBasedOnTarget = value;
                NotifyPropertyChanged();
            }
        }

        public ObservableCollection<string> Controllers
        {
            get { return controllers; }
            set
            {
                controllers = value;
                NotifyPropertyChanged();
            }
        }

        public ObservableCollection<ReportTargetInfo> FilterOutputLogs
        {
            get { return filterOutputLogs; }
            set { filterOutputLogs = value; NotifyPropertyChanged(); }
        }


        public Dictionary<string, OutputLog> OutputLogDict
        {
            get { return outputLogDict; }
            set
            {
                outputLogDict = value;
                NotifyPropertyChanged();
            }
        }

        public ObservableCollection<ReportTargetInfo> OutputLogWithTargetInfo
        {
            get { return outputLogWithTargetInfo; }
            set
            {
                outputLogWithTargetInfo = value;
                NotifyPropertyChanged();
            }
        }

        public Dictionary<string, ControllerReport> ReportPerControllerDict
        {
            get { return reportPerControllerDict; }
            set
            {
                reportPerControllerDict = value;
                NotifyPropertyChanged();
            }
        }

        public EventType SelectedCategory
        {
            get { return selectedCategory; }
            set { selectedCategory = value; NotifyPropertyChanged(); }
        }


        public KeyValuePair<string, List<ReportTargetInfo>> SelectedControllerOutputLog
        {
            get { return selectedControllerOutputLog; }
            set
            {
                selectedControllerOutputLog = value;
                NotifyPropertyChanged();
            }
        }

        public ReportTargetInfo SelectedOuputLog
        {
            get { return selectedOuputLog; }
            set { selectedOuputLog = value; NotifyPropertyChanged(); }
        }

        public string SelectedRobot
        {
            get { return selectedRobot; }
            set
            {
                selectedRobot = value;
                NotifyPropertyChanged();
            }
        }

        public Dictionary<string, SignalInfo> SignalInfoDict
        {
            get { return signalInfoDict; }
            set
            {
                signalInfoDict = value;
                NotifyPropertyChanged();
            }
        }

        public Dictionary<string, List<ReportTargetInfo>> TargetInfoDict
        {
            get { return targetInfoDict; }
            set
            {
                targetInfoDict = value;
                NotifyPropertyChanged();
            }
        }
        #endregion

        #region Constructors 
        /// <summary>
        /// Creates every collection up front so bindings and ClearAll never meet a null before
        /// DoWork has run; the session only supplies its id and start time.
        /// </summary>
        public UCReportViewModel(DataStore dbContent, Tables.Session session, Dispatcher dispatcher)
        {
            Dispatcher = dispatcher;

            DbContent = dbContent;
            SessionId = session.SessionId;
            SessionStartTime = session.Start;

            SignalInfoDict = new Dictionary<string, SignalInfo>();

            TargetInfoDict = new Dictionary<string, List<ReportTargetInfo>>();
            BrushInfoBasedOnTarget = new Dictionary<string, List<BrushInfo>>();
            OutputLogDict = new Dictionary<string, OutputLog>();
            OutputLogWithTargetInfo = new ObservableCollection<ReportTargetInfo>();
            ReportPerControllerDict = new Dictionary<string, ControllerReport>();

            FilterOutputLogs = new ObservableCollection<ReportTargetInfo>();
            Controllers = new ObservableCollection<string>();
            // The category filter starts at EventType.All, so the first filter pass keeps every
            // category.
            SelectedCategory = EventType.All;
        }

        #endregion

        #region Methods 
        /// <summary>
        /// Runs the whole load synchronously with the token from cts; callers invoke it off the UI
        /// thread, since Initialize marshals its own updates.
        /// </summary>
        public void DoWork(CancellationTokenSource cts)
        {
            try
            {
                Initialize(cts.Token);
            }
            catch (Exception)
            {
                // On any failure, including cancellation, the bound collections are emptied on the
                // UI thread so the view is left empty rather than partly filled, and the exception
                // still reaches the caller.
                Dispatcher.Invoke(() => 
                {
                    ClearAll();
                });
                throw;
            }
        }

        /// <summary>
        /// Empties the existing collection instances rather than replacing them, so bound views
        /// receive change notifications; it must run on the dispatcher thread.
        /// </summary>
        private void ClearAll()
        {
            SignalInfoDict.Clear();

            TargetInfoDict.Clear();
            BrushInfoBasedOnTarget.Clear();
            OutputLogDict.Clear();
            OutputLogWithTargetInfo.Clear();
            ReportPerControllerDict.Clear();
            FilterOutputLogs.Clear();
            Controllers.Clear();
        }

        /// <summary>
        /// Rebuilds FilterOutputLogs from OutputLogWithTargetInfo, where "ALL" means any controller
        /// and EventType.All means any category. Example: with SelectedRobot "ALL" and
        /// SelectedCategory Collision, only collision events of every controller are kept; with a
        /// controller ID and All, every event of that controller is kept.
        /// </summary>
        private void FilterOuputLog()
        {
            // The same collection instance is cleared and refilled, so the bound list keeps its
            // binding.
            FilterOutputLogs.Clear();
            if (SelectedRobot == "ALL" && SelectedCategory == EventType.All)
            {
                OutputLogWithTargetInfo.ToList().ForEach(x => FilterOutputLogs.Add(x));
            }
            else if (SelectedRobot == "ALL" && SelectedCategory != EventType.All)
            {
                OutputLogWithTargetInfo.ToList().Where(x => x.Type == SelectedCategory).ToList().ForEach(y => FilterOutputLogs.Add(y));
            }
            else if (SelectedRobot != "ALL" && SelectedCategory == EventType.All)
            {
                OutputLogWithTargetInfo.ToList().Where(x => x.ControllerID == SelectedRobot).ToList().ForEach(y => FilterOutputLogs.Add(y));
            }
            else
            {
                OutputLogWithTargetInfo.ToList().Where(x => x.ControllerID == SelectedRobot && x.Type == SelectedCategory).ToList().ForEach(y => FilterOutputLogs.Add(y));
            }
        }

        /// <summary>
        /// Pairs each brush signal with a target: the last target whose Time is at or before the
        /// signal, otherwise the first target at or after it, and as a last resort the final
        /// target. Example: with targets at 1.0 and 5.0, a signal at 3.0 gets the 1.0 target and
        /// one at 0.5 gets the 5.0 target.
        /// </summary>
        private List<BrushInfo> GetBrushesFromTargetInfo(List<LogItemNumber> a1BrushSignals, List<ReportTargetInfo> targetInfo)
        {
            List<BrushInfo> brushInfo = new List<BrushInfo>();
            foreach (LogItemNumber item in a1BrushSignals)
            {
                ReportTargetInfo target = null;
                if (targetInfo.Count > 0)
                {
                    target = targetInfo.LastOrDefault(x => x.Time <= item.Time);
                    if (target == null)
                    {
                        target = targetInfo.FirstOrDefault(x => x.Time >= item.Time);
                    }
                    if (target == null)
                    {
                        // Fallback kept so a non-empty target list always yields some target.
                        target = targetInfo.LastOrDefault();
                    }
                }
                else
                {
                    // With no targets recorded, each brush still gets an entry, but with an empty
                    // target.
                    target = new ReportTargetInfo();
                }
                brushInfo.Add(new BrushInfo(item.Time, SessionStartTime, item.Value, target));
            }
            return brushInfo;
        }

        /// <summary>
        /// Splits an encoded target value on '|' and '\\'. In the first part, split on '/', the
        /// second token becomes module and the third procedure; in the third part, split on ',',
        /// the first token becomes target. Example: "a/b/c|d|e,f" gives module "b", procedure "c",
        /// target "e". Missing or empty pieces leave string.Empty.
        /// </summary>
        private void GetDetailedInfo(string value, out string module, out string procedure, out string target)
        {
            procedure = string.Empty;
            module = string.Empty;
            target = string.Empty;
            string[] tempValue = value.Split('|', '\\');
            if (tempValue.Length > 0)
            {
                string[] tokens = tempValue[0].Split('/');
                if (tokens.Length > 1)
                {
                    if (!string.IsNullOrEmpty(tokens[1]))
                    {
                        module = tokens[1];
                    }
                }
                if (tokens.Length > 2)
                {
                    if (!string.IsNullOrEmpty(tokens[2]))
                    {
                        procedure = tokens[2];
                    }
                }
            }
            // A value with fewer than three '|' or '\\' separated parts has no target part, so
            // target stays empty.
            if (tempValue.Length > 2)
            {
                string[] tokens = tempValue[2].Split(',');
                if (!string.IsNullOrEmpty(tokens[0]))
                {
                    target = tokens[0];
                }

            }
        }

        /// <summary>
        /// Time-based lookup. TakeWhile stops at the first item whose Time is not below the given
        /// time, so this relies on items ordered by Time. Example: items at 1.0, 2.0, 3.0 and time
        /// 2.5 give the 2.0 value; time 2.0 gives the 1.0 value because the comparison is strict;
        /// time 0.5 gives the first value. Null or empty lists give 0.
        /// </summary>
        private float GetLogItemNumberValue(List<LogItemNumber> item, double Time)
        {
            if (item != null && item.Count > 0)
            {
                LogItemNumber logItem;
                if ((logItem = item.TakeWhile(x => x.Time < Time).LastOrDefault()) != null)
                {
                    return logItem.Value;
                }
                return item.FirstOrDefault().Value;
            }
            return 0;
        }

        /// <summary>
        /// Counter-based lookup: the first item whose InternalTime is at or after the given value,
        /// otherwise the last item. Example: internal times 10, 20, 30 and a query of 15 give the
        /// 20 value; a query of 40 gives the 30 value. Null or empty lists give 0.
        /// </summary>
        private float GetLogItemNumberValue(List<LogItemNumber> item, int internalTime)
        {
            if (item != null && item.Count > 0)
            {
                LogItemNumber logItem;
                if ((logItem = item.FirstOrDefault(x => x.InternalTime >= internalTime)) != null)
                {
                    return logItem.Value;
                }
                return item.LastOrDefault().Value;
            }
            return 0;
        }

        /// <summary>
        /// Returns the last string whose Time is at or before the given time, otherwise the first
        /// entry, and string.Empty for null or empty lists.
        /// </summary>
        private string GetLogItemStringValue(List<LogItemString> item, double time)
        {
            if (item != null && item.Count > 0)
            {
                LogItemString logItem;
                if ((logItem = item.LastOrDefault(x => x.Time <= time)) != null)
                {
                    return logItem.Value;
                }
                return item.FirstOrDefault().Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the record text of the first job-complete bit at or after internalTime;
        /// string.Empty when none follows or the list is null or empty.
        /// </summary>
        private string GetNextProgram(List<LogItemBit> item, int internalTime)
        {
            if (item != null && item.Count > 0)
            {
                LogItemBit logItem;
                if ((logItem = item.FirstOrDefault(x => x.InternalTime >= internalTime)) != null)
                {
                    return logItem.RecordValue;
                }
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds one ReportTargetInfo per output-log event. Joint, external joint and conveyor
        /// values come from the time-based lookups, and the target string active at the event time
        /// is split into its path and target parts.
        /// </summary>
        private List<ReportTargetInfo> GetOutputLogWithTargetInfo(string controllerID, SignalInfo controllerInfo, OutputLog outputLogs)
        {
            List<ReportTargetInfo> events = new List<ReportTargetInfo>();
            foreach (EventLogInfo item in outputLogs.EventInfoList)
            {
                // Checked once per event so a long log can be cancelled midway.
                Ct.ThrowIfCancellationRequested();
                float j1 = GetLogItemNumberValue(controllerInfo.Joint_J1_Signals, item.Time);
                float j2 = GetLogItemNumberValue(controllerInfo.Joint_J2_Signals, item.Time);
                float j3 = GetLogItemNumberValue(controllerInfo.Joint_J3_Signals, item.Time);
                float j4 = GetLogItemNumberValue(controllerInfo.Joint_J4_Signals, item.Time);
                float j5 = GetLogItemNumberValue(controllerInfo.Joint_J5_Signals, item.Time);
                float j6 = GetLogItemNumberValue(controllerInfo.Joint_J6_Signals, item.Time);
                float eJ1 = GetLogItemNumberValue(controllerInfo.ExternalJoint_J1_Signals, item.Time);
                float cP = GetLogItemNumberValue(controllerInfo.c1PositionSignals, item.Time);
                string targetValue = GetLogItemStringValue(controllerInfo.TargetChangedSignals, item.Time);
                string module = string.Empty;
                string procedure = string.Empty;
                string target = string.Empty;
                if (!string.IsNullOrEmpty(targetValue))
                {
                    GetDetailedInfo(targetValue, out procedure, out module, out target);
                }
                ReportTargetInfo eventInfo = new ReportTargetInfo(
                    controllerID,
                    item.Time,
                    SessionStartTime,
                    j1,
                    j2,
                    j3,
                    j4,
                    j5,
                    j6,
                    eJ1,
                    cP,
                    procedure,
                    module,
                    target, item.Value.ToString(), item.Event, item.CollisionSet, item.LogType
                    );

                # region Add collision / near miss messages for event info
                
                // Only events with a collision set get a message; the localized format receives
                // the collision set name.
                if (!string.IsNullOrEmpty(eventInfo.CollisionSet))
                {
                    if (eventInfo.Type == EventType.Collision)
                    {
                        eventInfo.Message = string.Format(ResManager.GetString("COLLISIONOCCURED"), eventInfo.CollisionSet);
                    }
                    else if (eventInfo.Type == EventType.NearMiss)
                    {
                        eventInfo.Message = string.Format(ResManager.GetString("NEARMISSOCCURED"), eventInfo.CollisionSet);
                    }
                }
                #endregion

                events.Add(eventInfo);
            }
            return events;
        }
        /// <summary>
        /// Extracts the text between "Program Index:" and ", Job Option: " and trims it; other
        /// strings come back unchanged. Example: "Program Index: 12, Job Option: 3" gives "12".
        /// </summary>
        private string GetProgramIndex(string _program)
        {
            if (_program.Contains("Program Index:") && _program.Contains(", Job Option: "))
            {
                int startIndex = _program.IndexOf("Program Index:", 0) + "Program Index:".Length; var endIndex = _program.IndexOf(", Job Option: ", startIndex);
                _program = _program.Substring(startIndex, endIndex - startIndex);
                _program = _program.Trim();
            }
            return _program;
        }

        /// <summary>
        /// Creates one ControllerReport per controller ID in the brush dictionary; IDs with no
        /// matching controller in the station are left out.
        /// </summary>
        private Dictionary<string, ControllerReport> GetReportPerController(Dictionary<string, List<BrushInfo>> brushInfoBasedOnTarget)
        {
            Dictionary<string, ControllerReport> temp = new Dictionary<string, ControllerReport>();
            foreach (KeyValuePair<string, List<BrushInfo>> item in brushInfoBasedOnTarget)
            {
                PaintController controller = PaintStation.Instance.Controllers.FirstOrDefault(x => x.ID == item.Key);
                if (controller != null)
                {
                    temp.Add(item.Key, new ControllerReport(controller, item.Value));
                }
            }
            return temp;
        }

        /// <summary>
        /// Turns each target-changed record into a ReportTargetInfo. Joints are sampled by
        /// InternalTime, and the program point is taken from the next job-complete record and
        /// enriched with its atomizer value and program description.
        /// </summary>
        private List<ReportTargetInfo> GetTargetsFromTargetChangedSignal(PaintController controller, SignalInfo controllerInfo)
        {
            List<ReportTargetInfo> events = new List<ReportTargetInfo>();

            foreach (LogItemString item in controllerInfo.TargetChangedSignals)
            {
                float j1 = GetLogItemNumberValue(controllerInfo.Joint_J1_Signals, item.InternalTime);
                float j2 = GetLogItemNumberValue(controllerInfo.Joint_J2_Signals, item.InternalTime);
                float j3 = GetLogItemNumberValue(controllerInfo.Joint_J3_Signals, item.InternalTime);
                float j4 = GetLogItemNumberValue(controllerInfo.Joint_J4_Signals, item.InternalTime);
                float j5 = GetLogItemNumberValue(controllerInfo.Joint_J5_Signals, item.InternalTime);
                float j6 = GetLogItemNumberValue(controllerInfo.Joint_J6_Signals, item.InternalTime);
                float eJ1 = GetLogItemNumberValue(controllerInfo.ExternalJoint_J1_Signals, item.InternalTime);
                float cP = GetLogItemNumberValue(controllerInfo.c1PositionSignals, item.InternalTime);
                string programPoint = GetNextProgram(controllerInfo.JobCompleteSignals, item.InternalTime);

                string module = string.Empty;
                string proc = string.Empty;
                string target = string.Empty;
                if (string.IsNullOrEmpty(item.Value) == false)
                {
                    // A value of "-" after trimming produces no target entry at all.
                    if (item.Value.Trim().Equals("-"))
                    {
                        continue;
                    }
                    GetDetailedInfo(item.Value, out proc, out module, out target);
                }
                // Stays 0 when no program point is found, when the record has fewer than five '#'
                // fields, or when the field does not parse.
                double atmVal = 0;
                if (!string.IsNullOrEmpty(programPoint))
                {
                    programPoint = GetProgramIndex(programPoint);

                    // Scans for the first job-complete record with the same program index, which
                    // need not be the record GetNextProgram found.
                    foreach (LogItemBit programData in controllerInfo.JobCompleteSignals)
                    {
                        string programDataExpression = GetProgramIndex(programData.RecordValue);
                        if (programPoint.CompareTo(programDataExpression) == 0)
                        {
                            int prIndex;

                            string[] shotData = programData.RecordValue.Split('#');
                            if (shotData.Length > 4)
                            {
                                double.TryParse(shotData[4], out atmVal);
                            }
                            // A non-numeric program index leaves prIndex at 0, and that 0 is then
                            // looked up in the program map.
                            int.TryParse(programPoint, out prIndex);
                            string prDesc = controller.PaintMappings.ReadProgramMap().FirstOrDefault(x => x.Key == prIndex).Value;
                            if (prDesc != null)
                            {
                                // With a description the program point becomes "index,
                                // description", e.g. "12, Primer"; without one it stays the bare
                                // index.
                                programPoint = string.Format("{0}, {1}", prIndex, prDesc);
                            }
                            break;
                        }
                    }
                }
                events.Add(new ReportTargetInfo(controller.ID, item.Time, SessionStartTime, j1, j2, j3, j4, j5, j6, eJ1, cP, programPoint, atmVal, proc, module, target, item.Value));
            }
            return events;
        }

        /// <summary>
        /// Does all the heavy work into local collections so the UI never sees partial data, then
        /// publishes everything in one dispatcher call. The token is stored in Ct first so the
        /// helper methods can observe it.
        /// </summary>
        private void Initialize(CancellationToken ct)
        {
            Ct = ct;
            Dictionary<string, SignalInfo> tempSignalInfoDict = new Dictionary<string, SignalInfo>();
            Dictionary<string, List<ReportTargetInfo>> tempTargetInfoDict = new Dictionary<string, List<ReportTargetInfo>>();
            Dictionary<string, List<BrushInfo>> tempBrushInfoBasedOnTarget = new Dictionary<string, List<BrushInfo>>();
            Dictionary<string, OutputLog> tempOutputLogDict = new Dictionary<string, OutputLog>();
            ObservableCollection<ReportTargetInfo> tempOutputLogWithTargetInfo = new ObservableCollection<ReportTargetInfo>();
            Dictionary<string, ControllerReport> tempReportPerController = new Dictionary<string, ControllerReport>();
            ObservableCollection<string> tempControllers = new ObservableCollection<string>();
            // "ALL" is always the first entry; FilterOuputLog treats it as no controller filter.
            tempControllers.Add("ALL");
            foreach (PaintController controller in PaintStation.Instance.Controllers)
            {
                List<Tables.Signal> s = null;
                if (tempControllers.Contains(controller.ID) == false)
                {
                    tempControllers.Add(controller.ID);
                }
                // Signal info and the output log for an ID are created together on its first
                // encounter, so whenever the output-log branch below runs, s was just loaded; a
                // repeated controller ID reuses the first entry.
                if (tempSignalInfoDict.ContainsKey(controller.ID) == false)
                {
                    // Matches signals by the controller ID in their display path or by the
                    // controller's unique id; if nothing matches, the lookup is repeated using the
                    // system id in place of the controller ID.
                    s = DbContent.GetSignalList(SessionId).Where(x => x.DisplayPath.Contains(controller.ID) || x.Id.Contains(controller.Irc5Controller.UniqueId)).ToList();
                    if (s.Count == 0)
                    {
                        RobotStudio.Stations.RsIrc5Controller irc5controller = controller.ProjectObject as RobotStudio.Stations.RsIrc5Controller;

                        s = DbContent.GetSignalList(SessionId).Where(x => x.DisplayPath.Contains(irc5controller.SystemId) || x.Id.Contains(controller.Irc5Controller.UniqueId)).ToList();
                    }
                    Ct.ThrowIfCancellationRequested();
                    tempSignalInfoDict.Add(controller.ID, new SignalInfo(s, SessionStartTime.ToString(), DbContent, controller, Ct));
                }
                SignalInfo controllerInfo = tempSignalInfoDict[controller.ID];

                Ct.ThrowIfCancellationRequested();
                List<ReportTargetInfo> targetInfo = GetTargetsFromTargetChangedSignal(controller, controllerInfo);
                // For a repeated controller ID, the later target list replaces the earlier one.
                if (tempTargetInfoDict.ContainsKey(controller.ID) == false)
                {
                    tempTargetInfoDict.Add(controller.ID, targetInfo);
                }
                else
                {
                    tempTargetInfoDict[controller.ID] = targetInfo;
                }

                Ct.ThrowIfCancellationRequested();
                // Brushes are matched against this controller's own targets only.
                List<BrushInfo> brushInfo = GetBrushesFromTargetInfo(controllerInfo.A1BrushSignals, targetInfo);

                if (tempBrushInfoBasedOnTarget.ContainsKey(controller.ID) == false)
                {
                    tempBrushInfoBasedOnTarget.Add(controller.ID, brushInfo);
                }
                else
                {
                    tempBrushInfoBasedOnTarget[controller.ID] = brushInfo;
                }

                if (tempOutputLogDict.ContainsKey(controller.ID) == false)
                {
                    Ct.ThrowIfCancellationRequested();
                    // The collision-source signals are selected by id, without any controller
                    // filter, and passed to every controller's OutputLog.
                    List<Tables.Signal> s1 = DbContent.GetSignalList(SessionId).Where(x => x.Id.Contains("RobotStudio.CollisionSource")).ToList();
                    tempOutputLogDict.Add(controller.ID, new OutputLog(controller, s, s1, DbContent, SessionStartTime, Ct));
                }

                if (Ct.IsCancellationRequested)
                {
                    Ct.ThrowIfCancellationRequested();
                }

                // Make a List of events, with target info
                // which is the recorded output, on events such as arc on, arc off, collision / near miss occured and others.
                // The list is a combination of recorded output, with 
                // its time to what the target time nearest to it and also the Joint 
                // at that time, the module and the procedures of that respective time.
                GetOutputLogWithTargetInfo(controller.ID, controllerInfo, tempOutputLogDict[controller.ID]).ForEach(x => tempOutputLogWithTargetInfo.Add(x));

            }

            // Built from the brush dictionary, so only controllers present in the station get a
            // report.
            tempReportPerController = GetReportPerController(tempBrushInfoBasedOnTarget);

            //Here starts the actual job of populating data
            Dispatcher.Invoke(() =>
            {
                // Appended to the existing instances, so bindings made in the constructor see the
                // data; the dictionary Add calls throw if a key is already present.
                tempOutputLogWithTargetInfo.ToList().ForEach(x => OutputLogWithTargetInfo.Add(x));
                tempControllers.ToList().ForEach(x => Controllers.Add(x));
                tempSignalInfoDict.ToList().ForEach(x => SignalInfoDict.Add(x.Key, x.Value));
                tempOutputLogDict.ToList().ForEach(x => OutputLogDict.Add(x.Key, x.Value));
                tempTargetInfoDict.ToList().ForEach(x => TargetInfoDict.Add(x.Key, x.Value));
                tempBrushInfoBasedOnTarget.ToList().ForEach(x => BrushInfoBasedOnTarget.Add(x.Key, x.Value));
                tempReportPerController.ToList().ForEach(x => ReportPerControllerDict.Add(x.Key, x.Value));
                
               
                // Selects "ALL", the first controller entry, so the first filter pass shows every
                // controller's events.
                SelectedRobot = Controllers.FirstOrDefault();
                FilterOuputLog();
            });

        }


        
        /// <summary>
        /// Poses the robot of the selected event's controller using the six joint values recorded
        /// with that event. ViewRobotAtTarget is disabled before the checks, so it is reset even
        /// when nothing is selected or found.
        /// </summary>
        private void ViewRobotAtLogEvent()
        {
            ViewRobotAtTarget.Enabled = false;
            if (SelectedOuputLog == null)
            {
                return;
            }
            double[] jointValues = new double[] {SelectedOuputLog.Joint1, SelectedOuputLog.Joint2, SelectedOuputLog.Joint3,
            SelectedOuputLog.Joint4, SelectedOuputLog.Joint5, SelectedOuputLog.Joint6};
            PaintController controller = PaintStation.Instance.GetPaintController(SelectedOuputLog.ControllerID);
            if (controller == null )
            {
                return;
            }
            // Only the controller's first task is posed.
            PaintTask task = controller.Tasks.FirstOrDefault();
            if (task == null)
            {
                return;
            }
            task.SetRobotJointValues(task.Task, jointValues);
            // The external axis is set from ExternalJoint1 only when the controller has an
            // external-axis mechanical unit; the null-conditional chain skips it otherwise.
            controller.Irc5Controller.MechanicalUnits.FirstOrDefault(x => x.MechanicalUnitType == RobotStudio.Stations.MechanicalUnitType.ExternalAxis)?.Mechanism?.Task.SetExternalAxisJointValues(new double[] { SelectedOuputLog.ExternalJoint1 });
        }

        /// <summary>
        /// Moves the station conveyor to where it was at the selected event. The recorded position
        /// is converted to an absolute conveyor position by the controller, and the RAPID target of
        /// the same name is looked up in the first task.
        /// </summary>
        private void ViewConveyorAtLogEvent()
        {
            ViewConveyorAtTarget.Enabled = false;
            // The selection is cleared before any check, so it is emptied even when the method
            // returns early.
            RobotStudio.Selection.SelectedObjects.Clear();
            if (selectedOuputLog == null)
            {
                return;
            }
            PaintController controller = PaintStation.Instance.GetPaintController(SelectedOuputLog.ControllerID);
            if (controller == null)
            {
                return;
            }
            PaintTask task = controller.Tasks.FirstOrDefault();
            if (task == null)
            {
                return;
            }

            RobotStudio.Stations.RsTask rsTask = task.Task;

            if (rsTask == null)
            {
                return;
            }
            RobotStudio.Stations.Conveyor controllerCnvr = RobotStudioPaint.Common.StationHelper.GetConveyor();
            if (controllerCnvr == null)
            {
                return;
            }

            double newCnvrPosn = controller.GetConveyorAbsPosition(controllerCnvr, SelectedOuputLog.ControllerID, SelectedOuputLog.ConveyorPosition);
            RobotStudio.Stations.RsTarget rsTgt = null;
            // The data declaration is matched by name to the event's target and must be a
            // robtarget; otherwise rsTgt stays null.
            RobotStudio.Stations.RsRobTarget rsRobTgt = rsTask.DataDeclarations.FirstOrDefault(x => x.Name.CompareTo(selectedOuputLog.Target) == 0) as RobotStudio.Stations.RsRobTarget;
            if (rsRobTgt != null)
            {
                rsTgt = rsTask.FindTargetsByRobTarget(rsRobTgt).FirstOrDefault(x => x.Name == SelectedOuputLog.Target);
            }
            // Still called when no matching target was found, with rsTgt null.
            ViewConveyorAtTarget.JogConveyor(controllerCnvr, rsTgt, newCnvrPosn );         
        }
       
        #endregion

        #region Command Properties 
        private ICommand filterOuputLogCommand;
        /// <summary>
        /// Created on first access and cached; it can always execute and re-applies the current
        /// robot and category selection.
        /// </summary>
        public ICommand FilterOuputLogCommand
        {
            get
            {
                if (filterOuputLogCommand == null)
                {
                    filterOuputLogCommand = new RelayCommand((param) =>
                    {
                        FilterOuputLog();
                    }, (param) => { return true; });
                }
                return filterOuputLogCommand;
            }
        }


        private ICommand viewRobotAtLogEventCommand;

        /// <summary>
        /// Created on first access and cached; it can always execute, and ViewRobotAtLogEvent
        /// handles a missing selection itself.
        /// </summary>
        public ICommand ViewRobotAtLogEventCommand
        {
            get
            {
                if (viewRobotAtLogEventCommand == null)
                {
                    viewRobotAtLogEventCommand = new RelayCommand((param) =>
                {
                    ViewRobotAtLogEvent();
                }, (param) => { return true; });
                }
                return viewRobotAtLogEventCommand;
            }
        }

        public ICommand viewConveyorAtLogEventCommand;

        /// <summary>
        /// Created on first access and cached; it can always execute, and ViewConveyorAtLogEvent
        /// returns early when there is no selection, controller, task or conveyor.
        /// </summary>
        public ICommand ViewConveyorAtLogEventCommand
        {
            get
            {
                if (viewConveyorAtLogEventCommand == null)
                {
                    viewConveyorAtLogEventCommand = new RelayCommand((param) =>
                {
                    ViewConveyorAtLogEvent();
                }, (param) => { return true; });
                }
                return viewConveyorAtLogEventCommand;
            }
        }


        #endregion

    }
}
