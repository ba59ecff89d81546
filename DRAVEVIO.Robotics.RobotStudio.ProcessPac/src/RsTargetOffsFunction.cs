/*
 * An offset function whose Text holds a target name followed by three comma-separated offsets in
 * RAPID millimetres. The constructor parses the offsets from an existing RsTargetFunction, and
 * GetOffset returns them as a vector, optionally scaled to metres. UpdateOffset recomputes the
 * offsets from two targets and rewrites Text in the form the constructor reads.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Globalization;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    /// <summary>
    /// Function Offset(MyTargetName,12.3,-34.2,9.9)
    /// </summary>
    public class RsTargetOffsFunction : RsTargetFunction
    {
        public double XOffset = 0d, YOffset = 0d, ZOffset = 0d;

        public RsTargetOffsFunction() { }
        public RsTargetOffsFunction(RsTargetFunction TargetFunction)
        {
            Name = TargetFunction.Name;
            Text = TargetFunction.Text;
            TargetUniqueId = TargetFunction.TargetUniqueId;
            string[] Args = this.Text.Split(',');
            // Exactly four comma fields are required, otherwise every offset stays 0. The first
            // field, the target name, is not parsed.
            if (Args.Length == 4)
            {
                XOffset = GetOffsetValue(Args[1]);
                YOffset = GetOffsetValue(Args[2]);
                ZOffset = GetOffsetValue(Args[3]);
            }
        }

        /// <summary>
        /// get offset, in m when ConvertRapidToSI is set
        /// </summary>
        public Vector3 GetOffset(bool ConvertRapidToSI)
        {
            Vector3 V3 = new Vector3();
            // With ConvertRapidToSI, an offset of 12.3 mm becomes 0.0123 m.
            double unit = ConvertRapidToSI ? 0.001d : 1;
            V3.x = XOffset * unit;
            V3.y = YOffset * unit;
            V3.z = ZOffset * unit;
            return V3;
        }
        private static double GetOffsetValue(string ValueString)
        {
            double val = 0d, p = 0d;
            // Uses invariant culture, so the decimal separator must be a dot. Unparseable text
            // gives 0.
            if (double.TryParse(ValueString, NumberStyles.Float, CultureInfo.InvariantCulture, out p))
            {
                val = p;
            }
            return val;
        }

        public void UpdateOffset(RsRobTarget Reference, RsRobTarget ToPoint)
        {
            Vector3 Delta = new Vector3();
            Matrix4 CopyVector = ToPoint.Frame.Matrix;
            // Only translations are compared, so the rotation of either frame has no effect. The
            // difference is converted to millimetres and rounded to 2 decimals, so 0.0123456 m
            // becomes 12.35.
            Delta = CopyVector.Translation.Subtract(Reference.Frame.Matrix.Translation);
            XOffset = System.Math.Round(Delta.x * 1000d, 2);
            YOffset = System.Math.Round(Delta.y * 1000d, 2);
            ZOffset = System.Math.Round(Delta.z * 1000d, 2);
            this.Text = $"{Reference.Name},{XOffset.ToString(CultureInfo.InvariantCulture)},{YOffset.ToString(CultureInfo.InvariantCulture)},{ZOffset.ToString(CultureInfo.InvariantCulture)}";
        }

    }
}
