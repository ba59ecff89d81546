/*
 * Records data-recorder samples while a recording runs, then turns them into a Record and passes
 * it to the api object when recording stops. OnStart resets the sample list, and OnData appends
 * each sample as three consecutive entries. For a signal whose id ends in "9875", OnData also
 * reads a program name and raises ProgramChanged with the matching controller's display name.
 * CreateRecord replays the list in order and keeps per-controller state in parallel lists indexed
 * by each controller's position in the station. Whenever a controller has received enough joint
 * samples, CreateRecord computes a tool pose and appends a Target. Exceptions in OnData or
 * CreateRecord clear IsRecordingSuccess and show a message box.
 */
using DRAVEVIO.Robotics.RobotStudio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    public class DataRecorderTextSink : DataRecorderSinkBase
    {
        /// <summary>
        /// The first argument is the display name of the controller whose SystemId equals the
        /// second backslash-separated segment of the signal id, or empty when none matches; the
        /// second is the program name parsed from the sample value.
        /// </summary>
        public delegate void ProgramChangedEventHandler(string controllerName, string programName);

        public event ProgramChangedEventHandler ProgramChanged;

        /// <summary>
        /// Flat, untyped sample store: each sample takes three slots in order (signal id string,
        /// time double, raw value), and CreateRecord reads it back in steps of three.
        /// </summary>
        private ArrayList _signals;

        /// <summary>
        /// PTSAPI Object is contructor parameter
        /// </summary>
        private PTSAPI _api;
        /// <summary>
        /// Set true when a signal ending in "9875" arrives, and false when OnData or CreateRecord
        /// catches an exception; Reset does not touch it.
        /// </summary>
        private bool isRecordingSuccess;
        public bool IsRecordingSuccess
        {
            get { return isRecordingSuccess; }
            set { isRecordingSuccess = value; }
        }

        private List<string> val = new List<string>();
        /// <summary>
        /// The api object is kept only so OnStop can hand it the finished record.
        /// </summary>
        public DataRecorderTextSink(string sinkId, PTSAPI api)
            : base(sinkId)
        {
            //set api
            _api = api;
        }

        protected override void OnData(double time, DataRecorderSignal signal, object value)
        {
            try
            {
                // Creates the list if data arrives before OnStart has run.
                if (_signals == null)
                {
                    Reset();
                }

                // The value is split on '|'; when there are at least two fields, the program name
                // is the second '/'-separated part of the first field, e.g. "a/Main|x" gives
                // "Main".
                if (signal.Id.EndsWith("9875"))
                {
                    string temp = value.ToString();
                    string[] args = temp.Split('|');
                    if (args.Length > 1)
                    {
                        string strProgramName = args[0].Split('/')[1];
                        if (ProgramChanged != null)
                        {
                            // The second backslash-separated segment of the signal id is matched
                            // against each controller's SystemId in the active station; the first
                            // match wins.
                            string[] ss = signal.Id.Split('\\');
                            var system = ss[1];
                            string strControllerName = string.Empty;
                            var station = Project.ActiveProject as Station;
                            foreach (RsIrc5Controller controller in station.Irc5Controllers)
                            {
                                if (controller.SystemId == system)
                                {
                                    strControllerName = controller.DisplayName;
                                    break;
                                }
                            }
                            this.ProgramChanged(strControllerName, strProgramName);
                        }
                    }
                    // Set for every signal ending in "9875", even when its value has no '|' and no
                    // event is raised.
                    IsRecordingSuccess = true;
                }

                // These samples are stored as well, so CreateRecord parses the program name again
                // from the same data.
                _signals.Add(signal.Id);
                _signals.Add(time);
                _signals.Add(value);
            }
            catch (Exception ex)
            {
                IsRecordingSuccess = false;
                MessageBox.Show(ex.Message.ToString(), "OnData");
            }
        }

        /// <summary>
        /// Called when a signal is deactivated during recording
        /// </summary>
        /// <param name="time">The current time</param>
        /// <param name="signal">The signal deactivated</param>
        protected override void OnSignalDisabled(double time, DataRecorderSignal signal)
        {
        }

        /// <summary>
        /// Called when a signal is activated during recording
        /// </summary>
        /// <param name="time">The current time</param>
        /// <param name="signal">The signal activated</param>
        protected override void OnSignalEnabled(double time, DataRecorderSignal signal)
        {
        }

        /// <summary>
        /// Called when recording start
        /// </summary>
        protected override void OnStart()
        {
            // Starts each recording with an empty list, dropping samples from any earlier run.
            Reset();
        }

        /// <summary>
        /// Reset all variables at start
        /// </summary>
        private void Reset()
        {
            _signals = new ArrayList();
        }

        /// <summary>
        /// Called when recording stops
        /// </summary>
        /// <param name="duration">The total duration of the capture</param>
        protected override void OnStop(double duration)
        {
            // create record from recorded data
            Record record = CreateRecord();
            // The record is passed on even when CreateRecord caught an exception, so it may hold
            // only the targets built before the failure.
            _api.AddRecord(record);
        }


        /// <summary>
        /// Create record from recorded data.
        /// Add brush, joint value and tool data to TargetList.
        /// </summary>
        /// <returns></returns>
        private Record CreateRecord()
        {
            // Returned in every case: without an active station it is empty, with no TargetList
            // set.
            var record = new Record();
            try
            {
                var station = Project.ActiveProject as Station;
                if (station == null)
                {
                    return record;
                }
                // Parallel per-controller lists, indexed by position in station.Irc5Controllers.
                // The loop below seeds them with these defaults: empty brush and program, both c1
                // flags true, speed 0, no tool, seven zeroed joints and a joint count of 0.
                IList<Mechanism> cMechanisms = new List<Mechanism>();
                IList<string> cProgramName = new List<string>();
                IList<string> cBrushValue = new List<string>();
                IList<float> cBrushFloatValue = new List<float>();
                IList<bool> cC1Connected = new List<bool>();
                IList<bool> cC1WaitWObj = new List<bool>();
                IList<float> cC1Speed = new List<float>();
                IList<RsToolData> cActiveToolData = new List<RsToolData>();
                IList<double[]> cJointsValue = new List<double[]>();
                IList<int> cJointIndex = new List<int>();
                record.EmitterPositions = new List<List<OpenTK.Vector3>>();
                Mechanism currMechanism = null;
                IList<Mechanism> trackOffsets = new List<Mechanism>();
                Mechanism currTrackOffset = null;
                // Each GetTrackAndOffset call overwrites this frame; it is refreshed for the
                // controller being processed before any target is built.
                Matrix4 trackOffsetFrame = new Matrix4();
                record.TotalSystems = station.Irc5Controllers.Count;
                int controllerCount = station.Irc5Controllers.Count;
                bool boolDefaultValue = true;
                float floatDefaultValue = 0.0f;
                List<RsIrc5Controller> controllerList = new List<RsIrc5Controller>();
                for (int i = 0; i < controllerCount; i++)
                {
                    controllerList.Add(station.Irc5Controllers[i]);
                    // Only the first task's mechanism of each controller is used as its arm.
                    cMechanisms.Add(station.Irc5Controllers[i].Tasks[0].Mechanism);
                    trackOffsets.Add(station.Irc5Controllers[i].Tasks[0].Mechanism.GetTrackAndOffset(out trackOffsetFrame));
                    cProgramName.Add("");
                    cBrushValue.Add("");
                    cBrushFloatValue.Add(0);
                    cC1Connected.Add(boolDefaultValue);
                    cC1WaitWObj.Add(boolDefaultValue);
                    cC1Speed.Add(floatDefaultValue);
                    cActiveToolData.Add(null);
                    cJointsValue.Add(new double[7]);
                    cJointIndex.Add(0);
                    record.EmitterPositions.Add(new List<OpenTK.Vector3>());
                }
                // Slots 0-5 hold the arm axes and slot 6 holds the track axis. Each controller has
                // its own array, which is only overwritten, never cleared.
                double[] jointsValue = new double[7];
                record.TargetList = new List<Target>();
                int jointIndex = 0;
                Matrix4 workObjMatrix4 = new Matrix4();
                // Arm and track unit names persist between samples and change only when a lookup
                // finds a unit, so an empty lookup leaves the previous sample's name in place.
                var current = "";
                var trackName = "";
                // Steps three slots per sample; the bound keeps i + 2 inside the list, e.g. Count
                // 9 visits i = 0, 3, 6.
                for (int i = 0; i < _signals.Count - 2; i += 3)
                {
                    var strSignalID = _signals[i] as string;
                    var strTime = _signals[i + 1].ToString();
                    var strSignalValue = _signals[i + 2].ToString();

                    // The id is split on backslashes: segment 1 selects the controller, the
                    // second-to-last segment is the signal kind and the last is the signal name.
                    var controllerID = strSignalID.Split('\\');
                    int controllerIndex = -1;
                    RsIrc5Controller controllerFind = controllerList.FirstOrDefault(x => x.SystemId == controllerID[1]);
                    controllerIndex = controllerList.IndexOf(controllerFind);

                    // get trackName
                    var track = controllerFind.FindMechanicalUnitsByMechanism(trackOffsets[controllerIndex]);
                    if (track != null && track.Length > 0)
                    {
                        trackName = track[0].Name;
                    }

                    // get armName
                    var detcted = controllerFind.FindMechanicalUnitsByMechanism(cMechanisms[controllerIndex]);
                    if (detcted != null && detcted.Length > 0)
                    {
                        current = detcted[0].Name;
                    }

                    // sample data from string
                    string strMechanicalUnit = controllerID[controllerID.Length - 2];
                    string strSignalName = controllerID[controllerID.Length - 1];
                    // J2–J6 map to slots 1–5. J1 maps to slot 0 only when the id contains the arm
                    // unit's name, and to slot 6 when the id contains the track unit's name; the
                    // track check runs last and wins. Any other name leaves slot 0.
                    if (strMechanicalUnit == "JointSignal")
                    {
                        int axisIndex = 0;
                        if (strSignalName == "J1" && !string.IsNullOrEmpty(current) && strSignalID.Contains(current))
                        {
                            axisIndex = 0;
                        }
                        else if (strSignalName == "J2")
                        {
                            axisIndex = 1;
                        }
                        else if (strSignalName == "J3")
                        {
                            axisIndex = 2;
                        }
                        else if (strSignalName == "J4")
                        {
                            axisIndex = 3;
                        }
                        else if (strSignalName == "J5")
                        {
                            axisIndex = 4;
                        }
                        else if (strSignalName == "J6")
                        {
                            axisIndex = 5;
                        }
                        if (strSignalName == "J1" && !string.IsNullOrEmpty(trackName) && strSignalID.Contains(trackName))
                        {
                            axisIndex = 6;
                        }
                        // This is the controller's own array, so the write below persists across
                        // samples.
                        jointsValue = cJointsValue[controllerIndex];
                        // The counter counts joint samples rather than distinct axes, so a
                        // repeated axis still advances it.
                        jointIndex = cJointIndex[controllerIndex] + 1;
                        cJointIndex[controllerIndex] = jointIndex;
                        //Track has no joints thus we need to get known this
                        jointsValue[axisIndex] = float.Parse(strSignalValue);
                        // A target is built after six joint samples for a controller without a
                        // track unit, or seven with one.
                        if (((jointIndex == 6 && track.Length == 0) || (jointIndex == 7 && track.Length > 0)) && controllerIndex < station.Irc5Controllers.Count)
                        {
                            currMechanism = controllerFind.Tasks[0].Mechanism;
                            currTrackOffset = currMechanism.GetTrackAndOffset(out trackOffsetFrame);
                            if (currMechanism != null)
                            {
                                // Only the six arm axes feed the arm's forward kinematics; slot 6
                                // goes to the track below.
                                var jointVal = new double[6];
                                for(int i1 = 0; i1 <= 5; i1++)
                                {
                                    jointVal[i1] = jointsValue[i1];
                                }
                                var fkResult = new ForwardKinematicsResult();
                                workObjMatrix4 = currMechanism.CalculateForwardKinematics(jointVal, out fkResult);
                                // Initialize global matrix
                                if (currTrackOffset != null)
                                {
                                    // The world pose is built as track global matrix × track pose
                                    // × trackOffsetFrame × arm pose. The track pose and
                                    // trackOffsetFrame are applied only when the track's forward
                                    // kinematics reports NoError.
                                    var lsJointVals = currTrackOffset.GetJointValues();
                                    var lsJointVal = new double[1];
                                    lsJointVal[0] = jointsValue[6];
                                    var trackFkResult = new ForwardKinematicsResult();
                                    var trackOffsetMatrix = currTrackOffset.CalculateForwardKinematics(lsJointVal, out trackFkResult);
                                    if (trackFkResult == ForwardKinematicsResult.NoError)
                                    {
                                        workObjMatrix4 = trackOffsetMatrix * trackOffsetFrame * workObjMatrix4;
                                    }
                                    workObjMatrix4 = ((GraphicComponent)currTrackOffset).Transform.GlobalMatrix * workObjMatrix4;
                                }
                                else
                                {
                                    // Without a track, the arm's own global matrix places the
                                    // flange pose in world coordinates.
                                    workObjMatrix4 = ((GraphicComponent)currMechanism).Transform.GlobalMatrix.Multiply(workObjMatrix4);
                                }
                                // The target takes the controller's brush, program, c1 and tool
                                // state as they stand when its joint set completes.
                                var newTarget = new Target();
                                newTarget.BrushValue = cBrushValue[controllerIndex];
                                newTarget.System = controllerFind.SystemId;
                                newTarget.ProgramName = cProgramName[controllerIndex];
                                newTarget.C1Speed = cC1Speed[controllerIndex];
                                newTarget.C1Connected = cC1Connected[controllerIndex];
                                newTarget.C1WaitWObj = cC1WaitWObj[controllerIndex];
                                newTarget.Time = float.Parse(strTime);
                                newTarget.Index = controllerIndex;
                                newTarget.DirPointIntoSurface = true;

                                // An empty brush means off; otherwise values from 2 to 99
                                // inclusive mean on, e.g. "1" and "100" are off and "50" is on.
                                if (cBrushValue[controllerIndex] == "")
                                {
                                    newTarget.BrushOff = true;
                                }
                                else
                                {
                                    float nIntOfBrushValue = float.Parse(cBrushValue[controllerIndex]);
                                    if (nIntOfBrushValue >= 2 && nIntOfBrushValue <= 99)
                                        newTarget.BrushOff = false;
                                    else
                                        newTarget.BrushOff = true;
                                }
                                if (cActiveToolData[controllerIndex] != null)
                                {
                                    newTarget.ToolName = cActiveToolData[controllerIndex].Name;
                                }

                                // The TCP is the world flange pose multiplied by the active tool
                                // frame; with no tool it stays the flange pose.
                                var toolObj = cActiveToolData[controllerIndex];
                                var tempWorkobjMatrix4 = workObjMatrix4;
                                if (toolObj != null)
                                {
                                    tempWorkobjMatrix4 = tempWorkobjMatrix4.Multiply(toolObj.Frame.Matrix);
                                    Axis toolOrientation = Axis.Z;
                                    // The angle between the tool frame's z axis and the flange z
                                    // axis is acos(z) in degrees: for example, z = -0.5 gives 120°
                                    // and clears DirPointIntoSurface, and z = 0 gives exactly 90°
                                    // and keeps it true.
                                    Vector3 toolOrientation_z = toolObj.Frame.Matrix.GetAxisVector(toolOrientation);
                                    double theta = System.Math.Acos(toolOrientation_z.z);
                                    double toolAngle = theta * 180 / System.Math.PI;

                                    if (toolAngle > 90)
                                    {
                                        newTarget.DirPointIntoSurface = false;
                                    }
                                }
                                newTarget.Tcp = tempWorkobjMatrix4;
                                record.TargetList.Add(newTarget);
                                // Only the counter is reset; the joint array keeps its values, so
                                // axes not sent again reuse their last reading.
                                cJointIndex[controllerIndex] = 0;
                            }
                        }

                    }
                    else if (strMechanicalUnit == "IOSignal" && (strSignalName == "A1Brush"))
                    {
                        cBrushValue[controllerIndex] = strSignalValue;
                        // This list holds the time of the last brush sample, not a brush value.
                        cBrushFloatValue[controllerIndex] = float.Parse(strTime);
                        // Walks targets newest first and stops at the first target of any
                        // controller whose time is at or before the brush time. For example, with
                        // a brush at 2.0 and targets at 1.5, 2.1 and 2.4, the 2.4 and 2.1 targets
                        // of this controller take the new value.
                        for (int ii = record.TargetList.Count - 1; ii >= 0; ii--)
                        {
                            var target = record.TargetList[ii];
                            if (target.Time <= cBrushFloatValue[controllerIndex])
                                break;
                            if (target.Index == controllerIndex)
                            {
                                float nIntOfBrushValue = float.Parse(cBrushValue[controllerIndex]);
                                target.BrushValue = cBrushValue[controllerIndex];
                                if (nIntOfBrushValue >= 2 && nIntOfBrushValue <= 99)
                                    target.BrushOff = false;
                                else
                                    target.BrushOff = true;
                            }
                        }
                    }
                    else if (strMechanicalUnit == "MotionSignal" && (strSignalName == "9873"))
                    {
                        // For this signal, the whole value is used as the tool name.
                        GetToolData(strSignalValue, controllerIndex, cActiveToolData);
                    }
                    else if (strMechanicalUnit == "MotionSignal" && (strSignalName == "9875"))
                    {
                        // An empty value is skipped entirely, so program and tool stay as they
                        // were.
                        if (strSignalValue == "")
                        {
                            continue;
                        }
                        // Same program-name rule as in OnData.
                        string[] args = strSignalValue.ToString().Split('|');
                        if (args.Length > 1)
                        {
                            var programParts = args[0].Split('/');
                            cProgramName[controllerIndex] = programParts[1];
                        }
                        // The tool name is the fourth comma-separated field up to its first
                        // backslash, e.g. "a,b,c,t1\x" gives "t1"; without a backslash the tool is
                        // left unchanged.
                        var tokens = strSignalValue.Split(',');
                        if (tokens.Length >= 4)
                        {
                            var backslashIndex = tokens[3].IndexOf("\\");
                            if (backslashIndex >= 0)
                            {
                                string toolName = tokens[3].Substring(0, backslashIndex);
                                GetToolData(toolName, controllerIndex, cActiveToolData);
                            }
                        }
                    }
                    else if (strMechanicalUnit == "IOSignal" && (strSignalName == "c1Speed"))
                    {
                        cC1Speed[controllerIndex] = float.Parse(strSignalValue);
                    }
                    else if (strMechanicalUnit == "IOSignal" && (strSignalName == "c1Connected"))
                    {
                        // "TRUE"/"FALSE" are matched case-insensitively; other text is parsed as a
                        // number, with 0 false and anything else true. Non-numeric text throws,
                        // which ends the loop through the catch below.
                        bool boolValue = false;
                        strSignalValue = strSignalValue.ToUpper();
                        if (strSignalValue == "TRUE")
                        {
                            boolValue = true;
                        }
                        else if (strSignalValue == "FALSE")
                        {
                            boolValue = false;
                        }
                        else if (float.Parse(strSignalValue) == 0) // 0 -> FALSE
                        {
                            boolValue = false;
                        }
                        else
                        {
                            boolValue = true;
                        }
                        // Removing and reinserting at the same index replaces that controller's
                        // flag.
                        cC1Connected.RemoveAt(controllerIndex);
                        cC1Connected.Insert(controllerIndex, boolValue);
                    }
                    else if (strMechanicalUnit == "IOSignal" && (strSignalName == "c1WaitWObj"))
                    {
                        bool boolValue = false;
                        strSignalValue = strSignalValue.ToUpper();
                        if (strSignalValue == "TRUE")
                        {
                            boolValue = true;
                        }
                        else if (strSignalValue == "FALSE")
                        {
                            boolValue = false;
                        }
                        else if (float.Parse(strSignalValue) == 0) // 0 -> FALSE
                        {
                            boolValue = false;
                        }
                        else
                        {
                            boolValue = true;
                        }
                        cC1WaitWObj.RemoveAt(controllerIndex);
                        cC1WaitWObj.Insert(controllerIndex, boolValue);
                    }
                }
            }
            catch (Exception ex)
            {
                // The targets built before the exception stay in the returned record.
                IsRecordingSuccess = false;
                MessageBox.Show(ex.Message.ToString(), "CreateRecord");
            }
            return record;
        }
        /// <summary>
        /// Looks up toolName in the data declarations of the first task of the controller at
        /// position id. The active tool changes only when the name is non-empty, differs from the
        /// current tool and a declaration is found; otherwise the previous tool is kept.
        /// </summary>
        private void GetToolData(string toolName, int id, IList<RsToolData> cActiveToolData)
        {
            var station = Project.ActiveProject as Station;
            if (station == null)
                return;

            RsToolData cToolData = null;
            if (toolName != "")
            {
                if (cActiveToolData[id] == null || toolName != cActiveToolData[id].Name)
                {
                    RsDataDeclaration dataDeclaration = null;
                    // Looks in the first task of the controller at position id in the station.
                    station.Irc5Controllers[id].Tasks[0].DataDeclarations.TryGetDataDeclaration(toolName, out dataDeclaration);
                    if (dataDeclaration != null)
                    {
                        cToolData = (RsToolData)dataDeclaration;
                        cActiveToolData.RemoveAt(id);
                        cActiveToolData.Insert(id, cToolData);
                    }
                }
            }
        }
    }
}
