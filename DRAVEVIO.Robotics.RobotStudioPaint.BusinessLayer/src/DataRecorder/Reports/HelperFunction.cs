/*
 * Checks whether a recorded data recorder signal is the station's built-in signal for a given
 * controller, so reports pick only that controller's signals. Each Is...Available method asks a
 * private Find method for the built-in signal, keyed by the controller's system id plus a
 * mechanism name, IO signal name, joint index or event category. It then compares display paths
 * and ids. The Find methods return null for a null controller or an empty name, and the comparison
 * then fails. GetMechanicalunit returns the controller's first mechanical unit of the requested
 * type, or null.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using RS = DRAVEVIO.Robotics.RobotStudio;
using ST = DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports
{
    public class HelperFunction
    {
        internal static bool IsTargetChangeSignalAvailableForController(Signal signal, PaintController controller, string mechName)
        {
            var targetChanged = FindTargetChangedSignal(controller, mechName);
            // A display path match is enough; otherwise the ids decide. When no built-in signal
            // was found, both comparisons are made against null and the result is false.
            if (!signal.DisplayPath.Equals(targetChanged?.DisplayPath))
            {
                return signal.Id.Equals(targetChanged?.Id);
            }
            return true;
        }

        internal static bool IsJointSignalAvailableForController(Signal signal, PaintController controller, string mechName, int jointindex)
        {
            RS.DataRecorderSignal jiontSignal;
            jiontSignal = FindJointSignal(controller, mechName, jointindex);

            if (!signal.DisplayPath.Equals(jiontSignal?.DisplayPath))
            {
                return signal.Id.Equals(jiontSignal?.Id);
            }
            return true;
        }

        internal static bool IsIoSignalAvailableForController(Signal signal, PaintController controller, string signalName)
        {
            RS.DataRecorderSignal iosignal;
            iosignal = FindIOSignal(controller, signalName);
            if (!signal.DisplayPath.Equals(iosignal?.DisplayPath))
            {
                return signal.Id.Equals(iosignal?.Id);
            }
            return true;
        }
        internal static bool IsEventLogSignalAvailableForController(Signal eventLog, PaintController controller, int index)
        {
            RS.DataRecorderSignal eventlogsignal;
            // The index is passed on unchanged as the event category id of the built-in event log
            // signal.
            eventlogsignal = FindIOSignalID(controller, index);
            // Here the id is compared first and the display path is the fallback, the reverse of
            // the order the other checks use.
            if (!eventLog.Id.Equals(eventlogsignal?.Id))
            {
                return eventLog.DisplayPath.Equals(eventlogsignal?.DisplayPath);
            }
            return true;
        }
        internal static ST.RsMechanicalUnit GetMechanicalunit(PaintController controller, ST.MechanicalUnitType mechType)
          => System.Linq.Enumerable.FirstOrDefault<ST.RsMechanicalUnit>(controller.Irc5Controller.MechanicalUnits, x => x.MechanicalUnitType == mechType);

        private static RS.DataRecorderSignal FindIOSignalID(PaintController controller, int eventCategoryId)
        {
            if (controller == null) return null;

            return PaintStation.Instance.Station.BuiltInDataRecorderSignals.ControllerSignals.GetEventLogSignal(controller.Irc5Controller.SystemId, eventCategoryId);
        }
        private static RS.DataRecorderSignal FindIOSignal(PaintController controller, string signalName)
        {
            if (controller == null || string.IsNullOrEmpty(signalName)) return null;

            return PaintStation.Instance.Station.BuiltInDataRecorderSignals.ControllerSignals.GetIOSignal(controller?.Irc5Controller.SystemId, signalName);
        }


        private static RS.DataRecorderSignal FindTargetChangedSignal(PaintController controller, string mechName)
        {
            if (controller == null || string.IsNullOrEmpty(mechName)) return null;

            return PaintStation.Instance.Station.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(controller.Irc5Controller.SystemId, mechName,
                ST.BuiltInDataRecorderMotionSignal.TargetInstructionNumber);
        }
        private static RS.DataRecorderSignal FindJointSignal(PaintController controller, string mechName, int jointIndex)
        {
            if (controller == null || string.IsNullOrEmpty(mechName)) return null;

            // jointIndex goes unchanged to the station lookup, with no range check here.
            return PaintStation.Instance.Station.BuiltInDataRecorderSignals.ControllerSignals.GetJointSignalByMechanicalUnit(controller.Irc5Controller.SystemId, mechName, jointIndex);
        }

    }
}
