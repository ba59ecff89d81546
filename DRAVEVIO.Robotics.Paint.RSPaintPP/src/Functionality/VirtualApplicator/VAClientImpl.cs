/*
 * Talks to the virtual applicator web service through the VAService proxy. GetApplicators and
 * GetPaintGroups take the XML the service returns, turn each child element into an id and name
 * object and key it by name. GenerateProcessParameters makes one service call for each input row
 * and flattens each reply's public properties into an array of strings. VAInputParameter carries a
 * row's values as text, and Int turns the numeric ones into integers just before a call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using DRAVEVIO.Robotics.Paint.RSPaintPP.com.dravevio.www101;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    /// <summary>One brush table row sent to the virtual applicator service.</summary>
    public class VAInputParameter
    {
        /// <summary>
        /// Values are kept as text as the grid holds them; they are parsed only when a call needs
        /// them.
        /// </summary>
        public string LicenseId, Applicator, SprayDistance, Pitch, TcpSpeed, PaintGroup, NominalThickness, VolumeContents, Viscosity,
            TargetThickness, Atom, HV, PitchPriority, TcpPriority, ThicknessPriority;

        public VAInputParameter(string licenseId, string applicator, string sprayDistance, string pitch, string tcpSpeed, string paintGroup,
            string nominalThickness, string volumeContents, string viscosity, string targetThickness, string atom, string hv,
            string pitchPriority, string tcpPriority, string thicknessPriority)
        {
            LicenseId = licenseId; Applicator = applicator; SprayDistance = sprayDistance; Pitch = pitch; TcpSpeed = tcpSpeed;
            PaintGroup = paintGroup; NominalThickness = nominalThickness; VolumeContents = volumeContents; Viscosity = viscosity;
            TargetThickness = targetThickness; Atom = atom; HV = hv; PitchPriority = pitchPriority; TcpPriority = tcpPriority;
            ThicknessPriority = thicknessPriority;
        }
    }

    /// <summary>Client of the virtual applicator web service (VAService).</summary>
    public class VAClientImpl
    {
        public class ApplicatorInfo
        {
            public int id;
            public string name;
            /// <summary>
            /// Returning the name lets a list or combo box that holds these objects show it
            /// directly.
            /// </summary>
            public override string ToString() { return name; }
        }

        public class PaintGroupInfo
        {
            public int id;
            public string name;
            public override string ToString() { return name; }
        }

        /// <summary>
        /// One proxy for each client, used by every call.
        /// </summary>
        private readonly VAService _service = new VAService();

        /// <summary>The service's applicators by name.</summary>
        public Hashtable GetApplicators()
        {
            Hashtable table = new Hashtable();
            foreach (XmlElement e in Items(_service.GetApplicators()))
                table[Value(e, "name")] = new ApplicatorInfo { id = int.Parse(Value(e, "id"), CultureInfo.InvariantCulture), name = Value(e, "name") };
            return table;
        }

        /// <summary>The service's paint groups by name.</summary>
        public Hashtable GetPaintGroups()
        {
            Hashtable table = new Hashtable();
            foreach (XmlElement e in Items(_service.GetPaintGroups()))
                table[Value(e, "name")] = new PaintGroupInfo { id = int.Parse(Value(e, "id"), CultureInfo.InvariantCulture), name = Value(e, "name") };
            return table;
        }

        /// <summary>Asks the service for the process parameters of each row; one array of values per row.</summary>
        public List<string[]> GenerateProcessParameters(List<VAInputParameter> inputs)
        {
            List<string[]> rows = new List<string[]>();
            foreach (VAInputParameter input in inputs)
            {
                // Applicator, SprayDistance, Atom and HV go through Int, so each must be
                // invariant-culture numeric text; "12.7" is sent as 12.
                ProcessParameters result = _service.GenerateProcessParameters(input.LicenseId, Int(input.Applicator), Int(input.SprayDistance),
                    new PitchType(), new TCPSpeedType(), new ThicknessType(), new PaintType(), Int(input.Atom), Int(input.HV));
                // The array order is the order GetProperties returns, and a null property value
                // becomes an empty string through Convert.ToString.
                rows.Add(result.GetType().GetProperties().Select(p => Convert.ToString(p.GetValue(result, null), CultureInfo.InvariantCulture)).ToArray());
            }
            return rows;
        }

        private static IEnumerable<XmlElement> Items(XmlNode node)
        {
            // A null reply gives no items rather than an exception; only element children count,
            // so text or comment nodes between items are skipped.
            return node == null ? Enumerable.Empty<XmlElement>() : node.ChildNodes.OfType<XmlElement>();
        }

        private static string Value(XmlElement e, string name)
        {
            // Looks for an attribute first, then a child element of that name, then the element's
            // own text. For <a id="3"><name>Bell</name></a>, id gives "3" and name gives "Bell";
            // for <a>x</a>, both give "x".
            return e.HasAttribute(name) ? e.GetAttribute(name) : (e[name] != null ? e[name].InnerText : e.InnerText);
        }

        private static int Int(string value)
        {
            // Parsing as double and casting truncates toward zero: "12.7" gives 12 and "-0.5"
            // gives 0. Empty or non-numeric text throws FormatException.
            return (int)double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
