/*
 * Builds one report row, either for a recorded target sample or for a controller event, from a
 * session start time plus an offset in seconds. Both full constructors copy the joint, conveyor
 * and location values; the target constructor also keeps the program and cycle time. The event
 * constructor also keeps the event type, severity and collision set, and parses an error code and
 * message out of the value. Setvalue runs first in every constructor, so the name properties are
 * never empty.
 */
using System;
using RS = DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports
{
    public class ReportTargetInfo : ITarget
    {
        public ReportTargetInfo(string controllerID, double time, DateTime startTime, float joint1, float joint2, float joint3, float joint4,
         float joint5, float joint6, float externalJointJ1, float c1_pos, string program, double cycleTime, string module, string procedure, string target, string value)
        {
            // Fills the placeholders "<Program>", "<Module>" and "<Procedure>" for any empty name
            // before the other fields are set.
            Setvalue(program, module, procedure);
            ControllerID = controllerID;
            // Uses the current culture's default format, which drops fractions of a second: with a
            // start of 10:00:00 and a time of 2.5, the row shows 10:00:02.
            StartTime = startTime.AddSeconds(time).ToString(); ;
            Time = time;
            Value = value;
            Target = target;
            Joint1 = joint1;
            Joint2 = joint2;
            Joint3 = joint3;
            Joint4 = joint4;
            Joint5 = joint5;
            Joint6 = joint6;
            ExternalJoint1 = externalJointJ1;
            ConveyorPosition = c1_pos;
            CycleTime = cycleTime;
        }

        /// <summary>
        /// Only the name placeholders are set here; numeric properties stay 0, and the other
        /// strings stay null until they are assigned through their public setters.
        /// </summary>
        public ReportTargetInfo()
        {
            Setvalue();
        }
        public ReportTargetInfo(string controllerID, double time, DateTime sessionStartTime, float joint1, float joint2, float joint3, float joint4, float joint5,
            float joint6, float externalJointJ1, float c1_pos, string module, string procedure, string target, string value, EventType type, string collisionSet,
            RS.LogMessageSeverity warning)
        {
            // Event rows always show "<Program>" as their program, and their CycleTime stays 0.
            Setvalue(string.Empty, module, procedure);
            ControllerID = controllerID;
            StartTime = sessionStartTime.AddSeconds(time).ToString();
            Time = time;
            Target = target;
            Joint1 = joint1;
            Joint2 = joint2;
            Joint3 = joint3;
            Joint4 = joint4;
            Joint5 = joint5;
            Joint6 = joint6;
            ExternalJoint1 = externalJointJ1;
            ConveyorPosition = c1_pos;
            Value = value;
            Type = type;
            Warning = warning;
            CollisionSet = collisionSet;


            // Controller messages come as "code|text", for example "50024|Corner path failure"
            // giving ErrorCode 50024. A non-numeric code throws FormatException, and a value
            // without '|' leaves ErrorCode at 0 and Message null.
            if (!string.IsNullOrEmpty(value))
            {
                string[] messageSplit = value.ToString().Split('|');
                // Only the first two parts are used: "50024|Stop|extra" gives ErrorCode 50024 and
                // Message "Stop", and the text after the second '|' is dropped.
                if (messageSplit.Length > 1)
                {
                    ErrorCode = int.Parse(messageSplit[0]);
                    Message = messageSplit[1];
                }
            }
        }
        /// <summary>
        /// Only the event constructor sets this; every other row keeps 0.
        /// </summary>
        public int ErrorCode { get; private set; }
        public string ControllerID { get; private set; }
        public float ConveyorPosition { get; private set; }
        public double CycleTime { get; set; }
        public float Joint1 { get; set; }
        public float Joint2 { get; set; }
        public float Joint3 { get; set; }
        public float Joint4 { get; set; }
        public float Joint5 { get; set; }
        public float Joint6 { get; set; }
        public float ExternalJoint1 { get; set; }
        public string Message { get; set; }
        public string CollisionSet { get; private set; }
        public string ModuleName { get; private set; }
        public string Procedure { get; private set; }
        public string Program { get; private set; }
        public string StartTime { get; set; }
        public string Target { get; private set; }
        public double Time { get; set; }
        public EventType Type { get; private set; }
        public string Value { get; set; }
        public RS.LogMessageSeverity Warning { get; set; }

        /// <summary>
        /// Every empty or null argument turns into its angle-bracket placeholder, so the name
        /// properties are never empty.
        /// </summary>
        private void Setvalue(string program = "", string module = "", string procedure = "")
        {
            if (string.IsNullOrEmpty(program))
                this.Program = "<Program>";
            else
                Program = program;

            if (string.IsNullOrEmpty(module))
                ModuleName = "<Module>";
            else
                ModuleName = module;

            if (string.IsNullOrEmpty(procedure))
                Procedure = "<Procedure>";
            else
                Procedure = procedure;

        }
    }
}
