// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.Controllers): RAPID data values, read from and written as RAPID literal text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.Controllers.RapidDomain
{
    public enum ArrayModes { Configuration }

    /// <summary>A RAPID value; ToString gives its RAPID literal, FillFromString reads one.</summary>
    public interface IRapidData
    {
        void FillFromString(string newValue);
    }

    /// <summary>RAPID literal text: [..] lists, "strings" ("" and \\ escaped), numbers, TRUE/FALSE.</summary>
    internal static class RapidLiteral
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        internal static object Parse(string s)
        {
            s = s ?? "";
            int i = 0;
            object r = Read(s, ref i);
            Skip(s, ref i);
            if (i < s.Length) throw new RapidDataFormatException("Unexpected text after the value: " + s);
            return r;
        }

        static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        static object Read(string s, ref int i)
        {
            Skip(s, ref i);
            if (i >= s.Length) throw new RapidDataFormatException("A value is missing.");
            if (s[i] == '[')
            {
                var list = new List<object>();
                i++;
                Skip(s, ref i);
                if (i < s.Length && s[i] == ']') { i++; return list; }
                while (true)
                {
                    list.Add(Read(s, ref i));
                    Skip(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    if (i < s.Length && s[i] == ']') { i++; return list; }
                    throw new RapidDataFormatException("',' or ']' expected in: " + s);
                }
            }
            int start = i;
            if (s[i] == '"')
            {
                for (i++; ; i++)
                {
                    if (i >= s.Length) throw new RapidDataFormatException("Unterminated string: " + s);
                    if (s[i] == '\\') i++;
                    else if (s[i] == '"' && i + 1 < s.Length && s[i + 1] == '"') i++;
                    else if (s[i] == '"') { i++; return s.Substring(start, i - start); }
                }
            }
            while (i < s.Length && s[i] != ',' && s[i] != ']') i++;
            return s.Substring(start, i - start).Trim();
        }

        internal static List<object> AsList(object node, int count)
        {
            var l = node as List<object>;
            if (l == null || l.Count != count) throw new RapidDataFormatException("A list of " + count + " values was expected.");
            return l;
        }

        internal static double AsNumber(object node)
        {
            double d;
            if (!(node is string) || !double.TryParse((string)node, NumberStyles.Float, Invariant, out d)) throw new RapidDataFormatException("Not a number: " + node);
            return d;
        }

        internal static bool AsBool(object node)
        {
            if ("TRUE".Equals(node as string, StringComparison.OrdinalIgnoreCase)) return true;
            if ("FALSE".Equals(node as string, StringComparison.OrdinalIgnoreCase)) return false;
            throw new RapidDataFormatException("Not a bool: " + node);
        }

        internal static string Unquote(object node)
        {
            var t = node as string;
            if (t == null || t.Length < 2 || t[0] != '"' || t[t.Length - 1] != '"') throw new RapidDataFormatException("Not a string: " + node);
            return t.Substring(1, t.Length - 2).Replace("\"\"", "\"").Replace("\\\\", "\\");
        }

        internal static string Format(double d) { return Math.Abs(d) >= 1e9 ? d.ToString("0.########E+00", Invariant) : d.ToString("R", Invariant); }
        internal static string Format(bool b) { return b ? "TRUE" : "FALSE"; }
        internal static string Quote(string v) { return "\"" + (v ?? "").Replace("\\", "\\\\").Replace("\"", "\"\"") + "\""; }
        internal static string Join(params object[] parts) { return "[" + string.Join(",", parts) + "]"; }
        internal static string Text(object node) { var l = node as List<object>; return l == null ? (string)node : "[" + string.Join(",", l.Select(Text)) + "]"; }
    }

    internal static class RapidValue
    {
        /// <summary>A value of the RAPID type (an array when dims is given), filled from literal when it is not null.</summary>
        internal static IRapidData Create(string type, int[] dims, string literal)
        {
            IRapidData v = dims != null ? new ArrayData(type, dims) : Scalar(type);
            if (literal != null) v.FillFromString(literal);
            return v;
        }

        static IRapidData Scalar(string type)
        {
            switch (type.ToLowerInvariant())
            {
                case "num": return new Num();
                case "dnum": return new Dnum();
                case "bool": return new Bool();
                case "string": return new String();
                case "pos": return new Pos();
                case "orient": return new Orient();
                case "confdata": return new ConfData();
                case "robjoint": return new RobJoint();
                case "extjoint": return new ExtJoint();
                case "pose": return new Pose();
                case "loaddata": return new LoadData();
                case "robtarget": return new RobTarget();
                case "jointtarget": return new JointTarget();
                case "tooldata": return new ToolData();
                case "wobjdata": return new WobjData();
                default: return new UserDefined(type);
            }
        }

        /// <summary>A value read from a literal without a declared type: string, bool, num or record.</summary>
        internal static IRapidData Guess(object node)
        {
            var t = node as string;
            IRapidData v = t == null ? new UserDefined("") : t.StartsWith("\"") ? new String() : t.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || t.Equals("FALSE", StringComparison.OrdinalIgnoreCase) ? (IRapidData)new Bool() : new Num();
            v.FillFromString(RapidLiteral.Text(node));
            return v;
        }
    }

    public struct Num : IRapidData
    {
        public double Value;
        public void FillFromString(string newValue) { Value = RapidLiteral.AsNumber(RapidLiteral.Parse(newValue)); }
        public override string ToString() { return RapidLiteral.Format(Value); }
    }

    public struct Dnum : IRapidData
    {
        public double Value;
        public void FillFromString(string newValue) { Value = RapidLiteral.AsNumber(RapidLiteral.Parse(newValue)); }
        public override string ToString() { return RapidLiteral.Format(Value); }
    }

    public struct Bool : IRapidData
    {
        public bool Value;
        public void FillFromString(string newValue) { Value = RapidLiteral.AsBool(RapidLiteral.Parse(newValue)); }
        public override string ToString() { return RapidLiteral.Format(Value); }
    }

    public struct String : IRapidData
    {
        string value;
        public string Value { get { return value ?? ""; } set { this.value = value; } }
        public void FillFromString(string newValue) { value = RapidLiteral.Unquote(RapidLiteral.Parse(newValue)); }
        public override string ToString() { return RapidLiteral.Quote(Value); }
    }

    public struct Pos : IRapidData
    {
        public double X, Y, Z;
        public void FillFromString(string newValue) { var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 3); X = RapidLiteral.AsNumber(l[0]); Y = RapidLiteral.AsNumber(l[1]); Z = RapidLiteral.AsNumber(l[2]); }
        public override string ToString() { return RapidLiteral.Join(RapidLiteral.Format(X), RapidLiteral.Format(Y), RapidLiteral.Format(Z)); }
    }

    public struct Orient : IRapidData
    {
        public double Q1, Q2, Q3, Q4;
        public void FillFromString(string newValue) { var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 4); Q1 = RapidLiteral.AsNumber(l[0]); Q2 = RapidLiteral.AsNumber(l[1]); Q3 = RapidLiteral.AsNumber(l[2]); Q4 = RapidLiteral.AsNumber(l[3]); }
        public override string ToString() { return RapidLiteral.Join(RapidLiteral.Format(Q1), RapidLiteral.Format(Q2), RapidLiteral.Format(Q3), RapidLiteral.Format(Q4)); }

        /// <summary>Euler angles in degrees, rotation order Z, Y, X (as RAPID's EulerZYX).</summary>
        public void ToEulerAngles(out double x, out double y, out double z)
        {
            double n = Math.Sqrt(Q1 * Q1 + Q2 * Q2 + Q3 * Q3 + Q4 * Q4), deg = 180 / Math.PI;
            double w = Q1 / n, a = Q2 / n, b = Q3 / n, c = Q4 / n, sinY = 2 * (w * b - c * a);
            if (Math.Abs(sinY) > 1 - 1e-9)
            {
                // Gimbal lock: X and Z turn about the same axis, so all of it is given to Z.
                x = 0;
                y = Math.Sign(sinY) * 90;
                z = -Math.Sign(sinY) * 2 * Math.Atan2(a, w) * deg;
                return;
            }
            x = Math.Atan2(2 * (w * a + b * c), 1 - 2 * (a * a + b * b)) * deg;
            y = Math.Asin(sinY) * deg;
            z = Math.Atan2(2 * (w * c + a * b), 1 - 2 * (b * b + c * c)) * deg;
        }
    }

    public struct ConfData : IRapidData
    {
        public int Cf1, Cf4, Cf6, Cfx;
        public void FillFromString(string newValue) { var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 4); Cf1 = (int)RapidLiteral.AsNumber(l[0]); Cf4 = (int)RapidLiteral.AsNumber(l[1]); Cf6 = (int)RapidLiteral.AsNumber(l[2]); Cfx = (int)RapidLiteral.AsNumber(l[3]); }
        public override string ToString() { return RapidLiteral.Join(Cf1, Cf4, Cf6, Cfx); }
    }

    public struct RobJoint : IRapidData
    {
        public double Rax_1, Rax_2, Rax_3, Rax_4, Rax_5, Rax_6;
        public void FillFromString(string newValue)
        {
            var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 6);
            Rax_1 = RapidLiteral.AsNumber(l[0]); Rax_2 = RapidLiteral.AsNumber(l[1]); Rax_3 = RapidLiteral.AsNumber(l[2]); Rax_4 = RapidLiteral.AsNumber(l[3]); Rax_5 = RapidLiteral.AsNumber(l[4]); Rax_6 = RapidLiteral.AsNumber(l[5]);
        }
        public override string ToString() { return RapidLiteral.Join(RapidLiteral.Format(Rax_1), RapidLiteral.Format(Rax_2), RapidLiteral.Format(Rax_3), RapidLiteral.Format(Rax_4), RapidLiteral.Format(Rax_5), RapidLiteral.Format(Rax_6)); }
    }

    public struct ExtJoint : IRapidData
    {
        public double Eax_a, Eax_b, Eax_c, Eax_d, Eax_e, Eax_f;
        public void FillFromString(string newValue)
        {
            var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 6);
            Eax_a = RapidLiteral.AsNumber(l[0]); Eax_b = RapidLiteral.AsNumber(l[1]); Eax_c = RapidLiteral.AsNumber(l[2]); Eax_d = RapidLiteral.AsNumber(l[3]); Eax_e = RapidLiteral.AsNumber(l[4]); Eax_f = RapidLiteral.AsNumber(l[5]);
        }
        public override string ToString() { return RapidLiteral.Join(RapidLiteral.Format(Eax_a), RapidLiteral.Format(Eax_b), RapidLiteral.Format(Eax_c), RapidLiteral.Format(Eax_d), RapidLiteral.Format(Eax_e), RapidLiteral.Format(Eax_f)); }
    }

    public struct Pose : IRapidData
    {
        public Pos Trans;
        public Orient Rot;
        public void FillFromString(string newValue) { var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 2); Trans.FillFromString(RapidLiteral.Text(l[0])); Rot.FillFromString(RapidLiteral.Text(l[1])); }
        public override string ToString() { return RapidLiteral.Join(Trans, Rot); }
    }

    public struct LoadData : IRapidData
    {
        public double Mass, Ix, Iy, Iz;
        public Pos Cog;
        public Orient Aom;
        public void FillFromString(string newValue)
        {
            var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 6);
            Mass = RapidLiteral.AsNumber(l[0]); Cog.FillFromString(RapidLiteral.Text(l[1])); Aom.FillFromString(RapidLiteral.Text(l[2])); Ix = RapidLiteral.AsNumber(l[3]); Iy = RapidLiteral.AsNumber(l[4]); Iz = RapidLiteral.AsNumber(l[5]);
        }
        public override string ToString() { return RapidLiteral.Join(RapidLiteral.Format(Mass), Cog, Aom, RapidLiteral.Format(Ix), RapidLiteral.Format(Iy), RapidLiteral.Format(Iz)); }
    }

    public struct RobTarget : IRapidData
    {
        public Pos Trans;
        public Orient Rot;
        public ConfData Robconf;
        public ExtJoint Extax;
        public void FillFromString(string newValue)
        {
            var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 4);
            Trans.FillFromString(RapidLiteral.Text(l[0])); Rot.FillFromString(RapidLiteral.Text(l[1])); Robconf.FillFromString(RapidLiteral.Text(l[2])); Extax.FillFromString(RapidLiteral.Text(l[3]));
        }
        public override string ToString() { return RapidLiteral.Join(Trans, Rot, Robconf, Extax); }
    }

    public struct JointTarget : IRapidData
    {
        public RobJoint RobAx;
        public ExtJoint ExtAx;
        public void FillFromString(string newValue) { var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 2); RobAx.FillFromString(RapidLiteral.Text(l[0])); ExtAx.FillFromString(RapidLiteral.Text(l[1])); }
        public override string ToString() { return RapidLiteral.Join(RobAx, ExtAx); }
    }

    public struct ToolData : IRapidData
    {
        public bool Robhold;
        public Pose Tframe;
        public LoadData Tload;
        public void FillFromString(string newValue)
        {
            var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 3);
            Robhold = RapidLiteral.AsBool(l[0]); Tframe.FillFromString(RapidLiteral.Text(l[1])); Tload.FillFromString(RapidLiteral.Text(l[2]));
        }
        public override string ToString() { return RapidLiteral.Join(RapidLiteral.Format(Robhold), Tframe, Tload); }
    }

    public struct WobjData : IRapidData
    {
        public static readonly WobjData Empty = Read("[FALSE,TRUE,\"\",[[0,0,0],[1,0,0,0]],[[0,0,0],[1,0,0,0]]]");
        public bool Robhold, Ufprog;
        public string Ufmec;
        public Pose Uframe, Oframe;
        public void FillFromString(string newValue)
        {
            var l = RapidLiteral.AsList(RapidLiteral.Parse(newValue), 5);
            Robhold = RapidLiteral.AsBool(l[0]); Ufprog = RapidLiteral.AsBool(l[1]); Ufmec = RapidLiteral.Unquote(l[2]); Uframe.FillFromString(RapidLiteral.Text(l[3])); Oframe.FillFromString(RapidLiteral.Text(l[4]));
        }
        public override string ToString() { return RapidLiteral.Join(RapidLiteral.Format(Robhold), RapidLiteral.Format(Ufprog), RapidLiteral.Quote(Ufmec), Uframe, Oframe); }
        static WobjData Read(string text) { var w = new WobjData(); w.FillFromString(text); return w; }
    }

    /// <summary>A record value; its components are read by form (string, bool, num or record) when no type tells them.</summary>
    public class UserDefined : IRapidData
    {
        internal UserDefined(string typeName) { TypeName = typeName; Components = new IRapidData[0]; }
        public string TypeName { get; private set; }
        public IRapidData[] Components { get; private set; }
        public void FillFromString(string newValue)
        {
            var l = RapidLiteral.Parse(newValue) as List<object>;
            if (l == null) throw new RapidDataFormatException("A record value was expected: " + newValue);
            Components = l.Select(RapidValue.Guess).ToArray();
        }
        public override string ToString() { return RapidLiteral.Join(Components.Cast<object>().ToArray()); }
    }

    /// <summary>An array value, indexed from 0.</summary>
    public class ArrayData : IRapidData
    {
        readonly string typeName;
        readonly int[] dims;
        readonly IRapidData[] items;

        internal ArrayData(string typeName, int[] dims)
        {
            this.typeName = typeName;
            this.dims = dims;
            items = new IRapidData[dims.Aggregate(1, (a, b) => a * b)];
            for (int k = 0; k < items.Length; k++) items[k] = RapidValue.Create(typeName, null, null);
        }

        public ArrayModes Mode { get; set; }
        public int Rank { get { return dims.Length; } }
        public int Length { get { return items.Length; } }
        public int GetLength(int dimension) { return dims[dimension]; }
        public IRapidData this[int i] { get { return Get(i); } }
        public IRapidData this[int i, int j] { get { return Get(i, j); } }

        internal IRapidData Get(params int[] index) { return items[Offset(index)]; }

        int Offset(int[] index)
        {
            if (index.Length != dims.Length) throw new IndexOutOfRangeException("The array has " + dims.Length + " dimensions.");
            int o = 0;
            for (int d = 0; d < dims.Length; d++)
            {
                if (index[d] < 0 || index[d] >= dims[d]) throw new IndexOutOfRangeException();
                o = o * dims[d] + index[d];
            }
            return o;
        }

        public void FillFromString(string newValue)
        {
            int k = 0;
            Fill(RapidLiteral.Parse(newValue), 0, ref k);
        }

        void Fill(object node, int d, ref int k)
        {
            foreach (object x in RapidLiteral.AsList(node, dims[d]))
                if (d == dims.Length - 1) items[k++] = RapidValue.Create(typeName, null, RapidLiteral.Text(x));
                else Fill(x, d + 1, ref k);
        }

        public override string ToString()
        {
            int k = 0;
            return Text(0, ref k);
        }

        string Text(int d, ref int k)
        {
            var parts = new string[dims[d]];
            for (int i = 0; i < parts.Length; i++) parts[i] = d == dims.Length - 1 ? items[k++].ToString() : Text(d + 1, ref k);
            return RapidLiteral.Join(parts);
        }
    }

    /// <summary>A value broken into a tree: a record's components become children.</summary>
    public class DataNode
    {
        internal DataNode(IRapidData value)
        {
            Value = value;
            var record = value as UserDefined;
            Children = record == null ? null : record.Components.Select(c => new DataNode(c)).ToArray();
        }
        public IRapidData Value { get; private set; }
        public DataNode[] Children { get; private set; }
        public override string ToString() { return Value.ToString(); }
    }
}

namespace DRAVEVIO.Robotics.Controllers.ExtensionMethods
{
    public static class RapidDataExtensions
    {
        public static DataNode ToStructure(this IRapidData data) { return new DataNode(data); }
    }
}
