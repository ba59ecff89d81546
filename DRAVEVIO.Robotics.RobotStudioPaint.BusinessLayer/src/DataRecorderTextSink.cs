/*
 * Collects conveyor positions during a simulation. For each recorded motion value it finds the
 * controller named in the signal's display path and reads that controller's c1Position signal and
 * its first task's joint values. It then adds a record with the module and target parsed from the
 * value. Records go to a static list that each new sink replaces, and SimulationRecorder later
 * reads that list to save them.
 */
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class DataRecorderTextSink : DataRecorderSinkBase
    {
        public static List<ConveyorPosRecord> ConveyorPosData { get; private set; }
        public DataRecorderTextSink(string sinkId) : base(sinkId)
        {
            // Replacing the static list here discards data from any earlier recording.
            ConveyorPosData = new List<ConveyorPosRecord>();
        }

        protected override void OnData(double time, DataRecorderSignal signal, object value)
        {
            var sigs = Station.ActiveStation.BuiltInDataRecorderSignals.ControllerSignals;
            var path = signal.DisplayPath.Split('\\').ToList();
            if (path.Count > 1)
            {
                // The second path segment names the controller; after '#' is trimmed it is matched
                // first to the controller ID, then to the system id.
                string controllerId = path[1];
                controllerId = controllerId.TrimStart('#');
                var controller = PaintStation.Instance.Controllers.FirstOrDefault(cntrl => cntrl.ID == controllerId);
                if (controller == null)
                {
                    foreach (var cntrl in PaintStation.Instance.Controllers)
                    {
                        var actualController = cntrl.ProjectObject as RsIrc5Controller;
                        if (actualController != null && actualController.SystemId == controllerId)
                        {
                            controller = cntrl;
                            break;
                        }
                    }
                }
                if (controller != null)
                {
                    Signal c1Position = ControllerOperation.GetSignalFromController(controller.VirtualController, "c1Position");
                    if (c1Position != null)
                    {
                        // Needs at least three '|' parts. For "T/Mod1|x|Tgt10,a/b" the module is
                        // "Mod1" and the target "Tgt10"; without a '/' in the first part the
                        // module stays empty.
                        var recordedValue = value.ToString().Split('|');
                        if (recordedValue.Length > 2)
                        {
                            string moduleName = string.Empty;
                            var mi = recordedValue[0].Split('/');
                            if (mi.Length > 1)
                            {
                                moduleName = mi[1];
                            }
                            var nextMs = recordedValue[2].Split('/')[0];
                            var targetName = nextMs.Split(',')[0];
                            double[] location = controller.Tasks[0].Task.Mechanism.GetJointValues();
                            location = Array.ConvertAll(location, x => x = System.Math.Round(x, 5));
                            ConveyorPosData.Add(new ConveyorPosRecord(controller.ID, moduleName, targetName, c1Position.Value, location));
                        }
                    }
                }
            }
        }
    }
}
