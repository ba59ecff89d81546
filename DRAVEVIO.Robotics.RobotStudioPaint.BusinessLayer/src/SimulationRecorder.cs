/*
 * Records the conveyor's c1Position value at each target during a simulation and stores it per
 * station. SubscribeForRecording registers a fresh sink with the simulator's data recorder and
 * attaches one motion-pointer signal per usable controller, and UnsubscribeRecording removes that
 * sink. The sink's static record list outlives the sink, so SaveRecordSet can run after recording
 * stops. It merges the records into the station's XML file under a program entry, adding each
 * controller's conveyor offset.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class SimulationRecorder
    {
        /// <summary>
        /// The sink is registered and looked up by this id, so only one recorder sink exists at a
        /// time.
        /// </summary>
        private static string sinkID = "ConveyorPositionRecorder";

        public SimulationRecorder()
        {
        }

        public static void SubscribeForRecording()
        {
            // Removing any earlier sink keeps the id unique, and creating the new sink then
            // empties the static record list.
            UnsubscribeRecording();
            var sink = new DataRecorderTextSink(sinkID);
            Simulator.DataRecorder.Sinks.Add(sink);
            var controllerSignals = Station.ActiveStation.BuiltInDataRecorderSignals.ControllerSignals;
            foreach (var controller in PaintStation.Instance.Controllers)
            {
                if (controller.Tasks.First().Programs.Count == 0)
                    continue;
                var mechanicalUnits = controller.Irc5Controller.FindMechanicalUnitsByMechanism(controller.Irc5Controller.Tasks[0].Mechanism);
                // A controller with no mechanical unit is skipped, and controllers after it still
                // get their signal.
                if (mechanicalUnits == null || !mechanicalUnits.Any())
                    continue;
                // Only the first mechanical unit of the first task's mechanism gets a
                // MotionPointer signal, and a signal already in the sink is not added twice.
                string unitName = mechanicalUnits[0].Name;
                var motionSignal = controllerSignals.GetMotionSignal(controller.Irc5Controller.SystemId, unitName, BuiltInDataRecorderMotionSignal.MotionPointer);
                if (motionSignal != null && !sink.Signals.Contains(motionSignal))
                {
                    sink.Signals.Add(motionSignal);
                }
            }
        }

        public static void UnsubscribeRecording()
        {
            // Does nothing when no sink with this id is registered. The recorded data is left in
            // place for saving.
            if (!Simulator.DataRecorder.Sinks.Contains(sinkID))
                return;
            var sink = (DataRecorderTextSink)Simulator.DataRecorder.Sinks[sinkID];
            sink.Signals.Clear();
            if (Simulator.DataRecorder.Sinks.Contains(sink))
            {
                Simulator.DataRecorder.Sinks.Remove(sink);
            }
        }

        public static bool SaveRecordSet(string program)
        {
            bool saved = false;
            try
            {
                // program is expected as "number,name", the form ProgramInfoCnv.ToString gives.
                // With any other number of parts the number is 0 and the name empty, and a
                // non-numeric number also becomes 0.
                var programParts = program.Split(',');
                int programNumber = 0;
                string programName = string.Empty;
                if (programParts.Count() == 2)
                {
                    int number;
                    int.TryParse(programParts[0], out number);
                    programNumber = number;
                    programName = programParts[1];
                }
                // Without recorded data nothing is written and the method returns false.
                if (DataRecorderTextSink.ConveyorPosData != null && DataRecorderTextSink.ConveyorPosData.Count > 0)
                {
                    var recordSet = GetConveyorRecordSet();
                    // Programs match on number and on name ignoring case; a program with no match
                    // is added to the loaded set.
                    var programInfo = recordSet.ProgramInfo.FirstOrDefault(pgm => pgm.ProgramName.Equals(programName, StringComparison.InvariantCultureIgnoreCase) && pgm.ProgramNumber == programNumber);
                    if (programInfo == null)
                    {
                        programInfo = new ProgramInfoCnv { ProgramName = programName, ProgramNumber = programNumber };
                        recordSet.ProgramInfo.Add(programInfo);
                    }
                    // The conveyor is the first graphic component whose runtime type name is
                    // Conveyor; without one every offset stays 0.
                    var conveyors = PaintStation.Instance.Station.GraphicComponents.Where(mu => mu.GetType().Name.Equals("Conveyor")).ToList();
                    Conveyor conveyor = null;
                    if (conveyors.Any())
                    {
                        conveyor = conveyors.FirstOrDefault() as Conveyor;
                    }
                    foreach (var cnvData in DataRecorderTextSink.ConveyorPosData)
                    {
                        float offset = 0f;
                        if (conveyor != null)
                        {
                            var connection = conveyor.Layout.ConveyorConnections.FirstOrDefault(p => p.Irc5Controller.UniqueId == cnvData.ControllerUniqueID);
                            if (connection != null)
                            {
                                double switchOffset = connection.SynchronizationSwitchOffset ?? 0d;
                                offset = (float)(connection.TravelOffset + switchOffset);
                            }
                        }
                        // Example: a C1 position of 120.5, a travel offset of 300 and no switch
                        // offset give an absolute value of 420.5.
                        cnvData.CnvAbsValue = cnvData.C1PositionValue + offset;
                        // Records are keyed by controller, module and target. A match gets only
                        // the new position values and keeps its joint values; otherwise the
                        // recorded object itself is added.
                        var existingRecord = programInfo.ConveyorPosRecords.FirstOrDefault(record => record.ControllerUniqueID == cnvData.ControllerUniqueID && record.ModuleName == cnvData.ModuleName && record.TargetName == cnvData.TargetName);
                        if (existingRecord != null)
                        {
                            existingRecord.C1PositionValue = cnvData.C1PositionValue;
                            existingRecord.CnvAbsValue = cnvData.CnvAbsValue;
                        }
                        else
                        {
                            programInfo.ConveyorPosRecords.Add(cnvData);
                        }
                    }
                    SaveRecordSetToFile(recordSet);
                    saved = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including reading or writing the file, is logged and reported as
                // false.
                saved = false;
                Helper.ErrorLog(ex);
            }
            return saved;
        }

        private static void SaveRecordSetToFile(CnvPosRecordSet recordSet)
        {
            // Overwrites the whole file; the path must match the one GetConveyorRecordSet reads.
            string fileName = Path.Combine(AppConfiguration.SimulationRecordingsDirectory, $"{Station.ActiveStation.Name}_Cnv_Record.xml");
            var serializer = new XmlSerializer(typeof(CnvPosRecordSet));
            using (var writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, recordSet);
            }
        }

        /// <summary>
        /// Loads the station's record file, or an empty set if the file does not exist, so each
        /// save adds to earlier recordings.
        /// </summary>
        public static CnvPosRecordSet GetConveyorRecordSet()
        {
            CnvPosRecordSet recordSet;
            string fileName = Path.Combine(AppConfiguration.SimulationRecordingsDirectory, $"{Station.ActiveStation.Name}_Cnv_Record.xml");
            if (File.Exists(fileName))
            {
                var serializer = new XmlSerializer(typeof(CnvPosRecordSet));
                using (var reader = new StreamReader(fileName))
                {
                    recordSet = (CnvPosRecordSet)serializer.Deserialize(reader);
                }
            }
            else
            {
                recordSet = new CnvPosRecordSet();
            }
            return recordSet;
        }
    }
}
