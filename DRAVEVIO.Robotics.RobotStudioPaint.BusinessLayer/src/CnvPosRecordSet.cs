/*
 * Defines the data written to the conveyor recording file: a set of programs, each holding
 * conveyor positions recorded per controller, module and target. Parameterless constructors let
 * XmlSerializer rebuild the file, and the set and program constructors create their lists so they
 * start empty.
 */
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    [Serializable]
    public class CnvPosRecordSet
    {
        public CnvPosRecordSet()
        {
            ProgramInfo = new List<ProgramInfoCnv>();
        }
        public List<ProgramInfoCnv> ProgramInfo { get; set; }
  
    }
    public class ConveyorPosRecord
    {

        public ConveyorPosRecord(string controllerUniqueID, string moduleName, string targetName, float c1PositionValue, double[] jointValues)
        {
            ControllerUniqueID = controllerUniqueID;
            ModuleName = moduleName;
            TargetName = targetName;
            C1PositionValue = c1PositionValue;
            JointValues = jointValues;
        }
        public ConveyorPosRecord()
        {

        }
        public string ControllerUniqueID { get; set; }
        public string ModuleName { get; set; }
        public string TargetName { get; set; }
        public float C1PositionValue { get; set; }
        /// <summary>
        /// Not set by the constructor; computed on save as C1PositionValue plus the conveyor
        /// connection's offsets.
        /// </summary>
        public float CnvAbsValue { get; set; }
        public double[] JointValues { get; set; }
        

    }
    public class ProgramInfoCnv
    {
        public ProgramInfoCnv()
        {
            ConveyorPosRecords = new List<ConveyorPosRecord>();
        }

        public int ProgramNumber { get; set; }

        public string ProgramName { get; set; }

        public List<ConveyorPosRecord> ConveyorPosRecords { get; set; }

        /// <summary>
        /// Gives "number,name", the same form SimulationRecorder.SaveRecordSet splits on a comma.
        /// </summary>
        public override string ToString()
        {
            return $"{ProgramNumber},{ProgramName}";
        }
    }
}
