/*
 * Compares doubles within a fixed tolerance, checks whether a station work object agrees with a
 * controller wobjdata, and converts lengths and angles between SI and the display unit the user
 * has chosen. CompareWorkObject tests the flags and mechanical unit first, then calls EqualFrame
 * for both the user frame and the object frame.
 */
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    /// <summary>
    /// Value comparison and conversion between SI and the units the user has chosen for display.
    /// </summary>
    public static partial class MathHelper
    {
        /// <summary>
        /// Absolute tolerance shared by EqualValues and the orientation test in EqualFrame.
        /// </summary>
        private const double cTolerance = 1e-5;

        public static bool EqualValues(double Value1, double Value2)
        {
            // Strict test: 1.0 and 1.000009 are equal, but values exactly 1e-5 apart are not.
            return System.Math.Abs(Value1 - Value2) < cTolerance;
        }

        /// <summary>
        /// True when the station work object matches the controller's wobjdata (positions in mm).
        /// </summary>
        public static bool CompareWorkObject(RsWorkObject WorkObject, WobjData Data)
        {
            // A null mechanical unit name counts as empty, so null on one side and "" on the other
            // still match.
            return WorkObject.RobotHold == Data.Robhold && WorkObject.UserFrameProgrammed == Data.Ufprog
                && (WorkObject.UserFrameMechanicalUnit ?? string.Empty) == (Data.Ufmec ?? string.Empty)
                && EqualFrame(WorkObject.UserFrame.Matrix, Data.Uframe) && EqualFrame(WorkObject.ObjectFrame.Matrix, Data.Oframe);
        }

        private static bool EqualFrame(Matrix4 Frame, Pose Pose)
        {
            // Station frames are in metres and wobjdata in mm, so 0.25 m becomes 250 before the
            // 0.01 mm distance test.
            Vector3 t = Frame.Translation * 1000;
            Quaternion q = Frame.Quaternion;
            // A quaternion and its negation describe the same rotation, so |dot| near 1 means
            // equal orientation whatever the sign.
            double dot = q.q1 * Pose.Rot.Q1 + q.q2 * Pose.Rot.Q2 + q.q3 * Pose.Rot.Q3 + q.q4 * Pose.Rot.Q4;
            return t.Distance(new Vector3(Pose.Trans.X, Pose.Trans.Y, Pose.Trans.Z)) < 0.01 && System.Math.Abs(System.Math.Abs(dot) - 1) < cTolerance;
        }

        /// <summary>
        /// The active unit is read on every call, so results follow the user's current unit choice.
        /// </summary>
        public static double ConvertLengthToSI(double Value) => Quantity.Length.ActiveMeasuringUnit.ConvertToSI(Value);
        public static double ConvertLengthFromSI(double Value) => Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Value);
        /// <summary>
        /// Vector overloads convert each component separately with the scalar conversion.
        /// </summary>
        public static Vector3 ConvertLengthToSI(Vector3 Value) => new Vector3(ConvertLengthToSI(Value.x), ConvertLengthToSI(Value.y), ConvertLengthToSI(Value.z));
        public static Vector2 ConvertLengthToSI(Vector2 Value) => new Vector2(ConvertLengthToSI(Value.u), ConvertLengthToSI(Value.v));
        public static double ConvertAngleToSI(double Value) => Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(Value);
        public static double ConvertAngleFromSI(double Value) => Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(Value);
        public static Vector3 ConvertAngleToSI(Vector3 Value) => new Vector3(ConvertAngleToSI(Value.x), ConvertAngleToSI(Value.y), ConvertAngleToSI(Value.z));
    }
}
