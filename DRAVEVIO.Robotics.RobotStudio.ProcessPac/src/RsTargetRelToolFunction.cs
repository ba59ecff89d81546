/*
 * A tool-relative offset function whose Text holds a target name, three comma-separated
 * translations in millimetres, and optional backslash-separated Rx, Ry and Rz rotations in
 * degrees. The constructor parses that text, and GetOffset turns the values into a Matrix4.
 * UpdateOffset derives the values from two targets and writes Text back in the same form the
 * constructor reads.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Globalization;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public class RsTargetRelToolFunction : RsTargetFunction
    {
        public double Dx = 0d;
        public double Dy = 0d;
        public double Dz = 0d;
        public double Rx = 0d;
        public double Ry = 0d;
        public double Rz = 0d;

        public RsTargetRelToolFunction() { }
        public RsTargetRelToolFunction(RsTargetFunction TargetFunction)
        {
            char DegreeSep = '\\';

            Name = TargetFunction.Name;
            Text = TargetFunction.Text;
            TargetUniqueId = TargetFunction.TargetUniqueId;
            
            string[] Args = this.Text.Split(',');
            // Example: "p10,0,0,50\Rx:=30" splits into four comma fields. The last field splits on
            // the backslash into "50", which is read as Dz, and "Rx:=30". That piece splits on '='
            // into "Rx:" and "30", so Rx becomes 30. Pieces whose key does not begin with Rx:, Ry:
            // or Rz: are ignored.
            if (Args.Length == 4)
            {
                Dx = GetOffsetValue(Args[1]);
                Dy = GetOffsetValue(Args[2]);

                string[] zAndRxSection = Args[3].Split(DegreeSep);
                Dz = GetOffsetValue(zAndRxSection[0]);

                if (zAndRxSection.Length > 1)
                {
                    for (int ii = 1; ii < zAndRxSection.Length; ii++)
                    {
                        string[] Values = zAndRxSection[ii].Trim().Split('=');

                        if (Values.Length == 2 && Values[0].IndexOf("Rx:") == 0)
                            Rx = GetOffsetValue(Values[1]);

                        if (Values.Length == 2 && Values[0].IndexOf("Ry:") == 0)
                            Ry = GetOffsetValue(Values[1]);

                        if (Values.Length == 2 && Values[0].IndexOf("Rz:") == 0)
                            Rz = GetOffsetValue(Values[1]);
                    }
                }
                
            }


        }

        public Matrix4 GetOffset(bool ConvertRapidToSI)
        {

            // Translation is scaled to metres when ConvertRapidToSI is set. Rotations are always
            // converted from degrees to radians and set as Euler XYZ angles on the translation
            // matrix.
            double unit = ConvertRapidToSI ? 0.001d : 1;
            Vector3 V3 = new Vector3();
            V3.x = Dx * unit;
            V3.y = Dy * unit;
            V3.z = Dz * unit;

            Vector3 EulerV3 = new Vector3();
            EulerV3.x = DRAVEVIO.Robotics.Math.Globals.DegToRad(Rx);
            EulerV3.y = DRAVEVIO.Robotics.Math.Globals.DegToRad(Ry);
            EulerV3.z = DRAVEVIO.Robotics.Math.Globals.DegToRad(Rz);
            Matrix4 toolM4 = new Matrix4(V3);
            toolM4.EulerXYZ = EulerV3;
            return toolM4;
        }
        private static double GetOffsetValue(string ValueString)
        {
            double val = 0d, p = 0d;
            // Surrounding whitespace is trimmed before parsing, so " 30" still reads as 30.
            if (double.TryParse(ValueString.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out p))
            {
                val = p;
            }
            return val;
        }

        public void UpdateOffset(RsRobTarget Reference, RsRobTarget ToPoint)
        {
            char DegreeSep = '\\';

            Matrix4 TransformInv = Reference.Frame.Matrix.Inverse();
            // The product of the inverse reference frame and ToPoint's frame expresses ToPoint
            // relative to Reference. Its translation is converted to millimetres and rounded to 2
            // decimals.
            Matrix4 DeltaM = TransformInv.Multiply(ToPoint.Frame.Matrix);
            Dx = System.Math.Round(DeltaM.Translation.x * 1000d, 2);
            Dy = System.Math.Round(DeltaM.Translation.y * 1000d, 2);
            Dz = System.Math.Round(DeltaM.Translation.z * 1000d, 2);
            
            this.Text = $"{Reference.Name},{Dx.ToString(CultureInfo.InvariantCulture)},{Dy.ToString(CultureInfo.InvariantCulture)},{Dz.ToString(CultureInfo.InvariantCulture)}";
            
            Vector3 Rot = DeltaM.EulerXYZ;
            this.Rx = System.Math.Round(DRAVEVIO.Robotics.Math.Globals.RadToDeg(Rot.x), 1);
            this.Ry = System.Math.Round(DRAVEVIO.Robotics.Math.Globals.RadToDeg(Rot.y), 1);
            this.Rz = System.Math.Round(DRAVEVIO.Robotics.Math.Globals.RadToDeg(Rot.z), 1);
            // Each rotation is appended only when its value, rounded to 0.1 degree, is non-zero,
            // so 0.04 degrees is left out. Example: Reference p10 with Dx 0, Dy 0, Dz 50 and Rx 30
            // gives "p10,0,0,50\Rx:=30".
            if (Rx != 0)
                this.Text += $"{DegreeSep}{"Rx:="}{Rx.ToString(CultureInfo.InvariantCulture)}";
            if (Ry != 0)
                this.Text += $"{DegreeSep}{"Ry:="}{Ry.ToString(CultureInfo.InvariantCulture)}";
            if (Rz != 0)
                this.Text += $"{DegreeSep}{"Rz:="}{Rz.ToString(CultureInfo.InvariantCulture)}";
        }


    }
}
