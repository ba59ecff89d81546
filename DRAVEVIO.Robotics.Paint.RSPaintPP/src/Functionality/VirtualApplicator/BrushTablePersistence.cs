/*
 * Holds the brush table store as a tree: a station with its systems, each system with its brush
 * table files, and each file with the specification it was calculated from and its parameter rows.
 * Every class uses public fields and plain list subclasses, which is the shape XmlSerializer reads
 * and writes. Persist turns a whole BrushTableStation into XML text and back. Row values stay
 * strings, so any number parsing happens in the code that reads them.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    /// <summary>The brush tables made with the virtual applicator for each system of a station; kept in a project attribute.</summary>
    public class BrushTableStation
    {
        public string StationName;
        /// <summary>
        /// Each collection field starts as an empty list, so code can add to it on a new object
        /// without a null check.
        /// </summary>
        public BrushTableSystemCollection BrushTableSystemCollection = new BrushTableSystemCollection();
    }

    public class BrushTableSystem
    {
        public string SystemName;
        public BrushTableBTFileCollection BrushTableBTFileCollection = new BrushTableBTFileCollection();
    }

    public class BrushTableSystemCollection : List<BrushTableSystem> { }

    public class BrushTableBTFileCollection : List<BrushTableBTFile> { }

    /// <summary>One brush table file: the specifications it was calculated from and its parameter rows.</summary>
    public class BrushTableBTFile
    {
        public string BTFileName;
        public BrushTableSpecification SpecificationParameters = new BrushTableSpecification();
        public BrushTableParamTable ParamTable = new BrushTableParamTable();
    }

    public class BrushTableSpecification
    {
        public string ApplicatorName;
        public string BrushSpecification;
        public string PaintSpecification;
    }

    public class BrushTableParamTable
    {
        public BrushtableParameterCollection BrushtableParameterCollection = new BrushtableParameterCollection();
    }

    public class BrushtableParameterCollection : List<BrushTableParameter> { }

    /// <summary>
    /// One row per parameter set; the XML keeps whatever text the grid held, including empty
    /// strings.
    /// </summary>
    public class BrushTableParameter
    {
        public string Pitch;
        public string SprayDistance;
        public string TCPSpeed;
        public string Thickness;
        public string Protect;
        public string PitchPriority;
        public string TCPPriority;
        public string ThicknessPriority;
    }

    /// <summary>Turns the brush table store into XML text and back.</summary>
    public static class Persist
    {
        /// <summary>
        /// Built once for the root type and shared by both methods; only BrushTableStation and the
        /// types its fields reach can be written or read.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(BrushTableStation));

        public static string SerializeObject(BrushTableStation station)
        {
            using (StringWriter writer = new StringWriter())
            {
                // StringWriter reports UTF-16 as its encoding, so the XML declaration in the
                // returned text names utf-16.
                Serializer.Serialize(writer, station);
                return writer.ToString();
            }
        }

        public static BrushTableStation DeserializeObject(string xml)
        {
            // Deserialize throws InvalidOperationException when the text is not a
            // BrushTableStation document, and a null string makes StringReader throw; neither is
            // caught here, so the caller must handle them.
            using (StringReader reader = new StringReader(xml))
                return (BrushTableStation)Serializer.Deserialize(reader);
        }
    }
}
