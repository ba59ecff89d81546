/*
 * Reads and writes paint path templates and their defaults as XML through XmlSerializer. Older
 * defaults files, shaped as SetDefaults holding Defaults, are read into Default and copied into a
 * PaintTemplate named after the file. Single templates are saved to and loaded from their own
 * files, while PaintPreferences wraps the named PaintTemplates list and round-trips through an
 * in-memory UTF-8 string. Every XmlObjectSerialization method catches failures, logs them through
 * PaintAddin, and returns null or false instead of throwing, so callers must check the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.PaintPreference
{
    /// <summary>
    /// Root of the older defaults files: a SetDefaults element holding one Defaults child whose
    /// children are the Default fields; only DeSerializeDefaultsObject reads it.
    /// </summary>
    [XmlRootAttribute("SetDefaults")]
    public class Defaults
    {
        /// <summary>
        /// Stays null when the file has no Defaults element, in which case
        /// DeSerializeDefaultsObject throws while reading DefaultNode and its catch returns null.
        /// </summary>
        private Default _defaults;
        [XmlElementAttribute("Defaults")]
        public Default DefaultNode
        {
            get { return _defaults; } 
            set { _defaults = value; }
        }
       
    }

    /// <summary>
    /// One set of path defaults; each property maps to the child element named in its attribute, so
    /// those element names, not the property names, fix the file format. Offsets are read as double
    /// and brush numbers as int, so element text that does not parse as a number makes
    /// deserialization throw.
    /// </summary>
    [Serializable]
    public class Default
    {
        private string _tool;
        private string _paintSpeed;
        private string _paintZone;
        private string _transportSpeed;
        private string _transportZone;
        private double _approachingOffset;
        private int _startBrushNumber;
        private int _endBrushNumber;
        private double _departingOffset;

        [XmlElementAttribute("Tool")]
        public string PaintTool
        {
            get { return _tool; }
            set { _tool = value; }
        }
        [XmlElementAttribute("PaintSpeed")]
        public string PaintSpeed
        {
            get { return _paintSpeed; }
            set { _paintSpeed = value; }
        }
        [XmlElementAttribute("PaintZone")]
        public string PaintZone
        {
            get { return _paintZone; }
            set { _paintZone = value; }
        }
        [XmlElementAttribute("TransportSpeed")]
        public string PainttTransportSpeed
        {
            get { return _transportSpeed; }
            set { _transportSpeed = value; }
        }
        [XmlElementAttribute("TransportZone")]
        public string PaintTransportZone
        {
            get { return _transportZone; }
            set { _transportZone = value; }
        }
        [XmlElementAttribute("ApproachingOffset")]
        public double PaintApproachingOffset
        {
            get { return _approachingOffset; }
            set { _approachingOffset = value; }
        }
        [XmlElementAttribute("StartBrushNumber")]
        public int PaintStartBrushNumber
        {
            get { return _startBrushNumber; }
            set { _startBrushNumber = value; }
        }
        [XmlElementAttribute("EndBrushNumber")]
        public int PaintEndBrushNumber
        {
            get { return _endBrushNumber; }
            set { _endBrushNumber = value; }
        }
        [XmlElementAttribute("DepartingOffset")]
        public double PaintDepartingOffset
        {
            get { return _departingOffset; }
            set { _departingOffset = value; }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before
        /// filling its properties; without it the serializer for Defaults cannot be built.
        /// </summary>
        public Default()
        {
        }

        /// <summary>
        /// Parameters follow the element order of the file, so positional callers must pass
        /// approachingOffset before the two brush numbers and departingOffset last.
        /// </summary>
        public Default(string tool, string paintSpeed, string paintZone,string transportSpeed,string transportZone,double approachingOffset, int startBrushNumber, int endBrushNumber,double departingOffset)
        {
            this.PaintTool = tool;
            this.PaintSpeed = paintSpeed;
            this.PaintZone = paintZone;
            this.PainttTransportSpeed = transportSpeed;
            this.PaintTransportZone = transportZone;
            this.PaintStartBrushNumber = startBrushNumber;
            this.PaintEndBrushNumber = endBrushNumber;
            this.PaintApproachingOffset = approachingOffset;
            this.PaintDepartingOffset = departingOffset;
        }
    }
    /// <summary>
    /// Named list of templates, written as a PaintTemplates element with one PaintTemplate child
    /// per entry.
    /// </summary>
    [Serializable]
    public class PaintTemplates
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so the indexer, Count, Clear and the
        /// serializer all share this one list.
        /// </summary>
        private List<PaintTemplate> _templateList; 

        /// <summary>
        /// The property has no setter; XmlSerializer gets the existing list through the getter and
        /// adds deserialized items to it, which is why the constructor must create the list.
        /// </summary>
        [XmlArrayItem("PaintTemplate")]
        [XmlArray("PaintTemplates")]
        public List<PaintTemplate> PaintTemplatesList
        {
            get { return _templateList; }
        }

        public PaintTemplates()
        {
            _templateList = new List<PaintTemplate>();
        }
        /// <summary>
        /// A accessor for the member templatesList.
        /// </summary>
        /// <param name="index">The index to the member, templatesList.</param>
        /// <returns>An element at the specified index.</returns>
        public PaintTemplate this[int index]
        {
            get
            {
                // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the
                // list.
                return _templateList[index];
            }
        }

        /// <summary>
        /// The total count of the list.
        /// </summary>
        public int Count
        {
            get
            {
                return _templateList.Count;
            }
        }


        /// <summary>
        /// Add a template.
        /// </summary>
        /// <param name="newTemplate"></param>
        public void AddTemplate(PaintTemplate newTemplate)
        {
            // Names act as keys: a template whose PaintTemplateName matches an existing one is
            // dropped without notice, so adding two templates named "Blue" keeps only the first.
            bool found = ContainsTemplate(newTemplate);
            if (!found) _templateList.Add(newTemplate);
        }

        /// <summary>
        /// Returns whether the list contains the specified paint template.
        /// </summary>
        /// <param name="newTemplate"></param>
        /// <returns></returns>
        private bool ContainsTemplate(PaintTemplate newTemplate)
        {
            bool found = false;
            // Scans the whole list even after a match; string == is ordinal and case-sensitive, so
            // "Blue" and "blue" count as different templates.
            foreach (PaintTemplate template in _templateList)
            {
                if (template.PaintTemplateName == newTemplate.PaintTemplateName)
                {
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Remove a paint template.
        /// </summary>
        /// <param name="oldTemplate"></param>
        public void Remove(PaintTemplate oldTemplate)
        {
            // Unlike AddTemplate, this relies on the list's own equality rather than the name, so
            // the argument must be an entry the list regards as equal to a stored one; otherwise
            // nothing changes.
            if (_templateList.Contains(oldTemplate))
            {
                _templateList.Remove(oldTemplate);
            }
        }

        /// <summary>
        /// Edit a paint template.
        /// </summary>
        /// <param name="oldTemplate"></param>
        /// <param name="newTemplate"></param>
        public void Edit(PaintTemplate oldTemplate, PaintTemplate newTemplate)
        {
            if (_templateList.Contains(oldTemplate))
            {
                if (oldTemplate.PaintTemplateName == newTemplate.PaintTemplateName)
                {
                    _templateList[_templateList.IndexOf(oldTemplate)] = newTemplate;
                    return;
                }
            }
            _templateList.Add(newTemplate);
        }

        /// <summary>
        /// A operation clears all the paint preferences from the list.
        /// </summary>
        public void Clear()
        {
            // Empties the shared list in place, so anyone holding PaintTemplatesList sees it empty
            // too.
            _templateList.Clear();
        }
    }
    /// <summary>
    /// Root of the preferences XML, nested as PaintPreferences, then Templates, then
    /// PaintTemplates, then one PaintTemplate per entry.
    /// </summary>
    [XmlRootAttribute("PaintPreferences")]
    public class PaintPreferences
    {
        private PaintTemplates _templates;

        [XmlElementAttribute]
        public PaintTemplates Templates
        {
            get { return _templates; }
            set { _templates = value; }
        }

        public PaintPreferences()
        {
            // Keeps Templates non-null for a new object; when the XML has a Templates element, the
            // serializer replaces this instance through the setter.
            _templates = new PaintTemplates();
        }
    }
    /// <summary>
    /// Stateless helpers; each call builds its own XmlSerializer, stream and reader or writer.
    /// </summary>
    class XmlObjectSerialization
    {
        /// <summary>
        /// Converts byte array to string.
        /// </summary>
        /// <param name="characters">The byte array need to be converted.</param>
        /// <returns>The string that stores UTF8 characters.</returns>
        private string UTF8ByteArrayToString(byte[] characters)
        {
            // A default UTF8Encoding replaces invalid byte sequences with a replacement character
            // instead of throwing.
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return constructedString;
        }
        /// <summary>
        /// Converts the string to byte array.
        /// </summary>
        /// <param name="pXmlString">The XML string.</param>
        /// <returns>The byte array.</returns>
        private byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray;
            byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }
        /// <summary>
        /// The method serialize the object to an XML string.
        /// </summary>
        /// <param name="prefObj">The object that is to be serialized.</param>
        /// <returns>The XML string.</returns>
        public String SerializeObject(PaintPreferences prefObj)
        {
            try
            {
                string XmlString = null;
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(PaintPreferences));
                // The writer encodes as UTF-8 so the bytes match what UTF8ByteArrayToString
                // decodes; XmlSerializer flushes the writer at the end of Serialize, so the stream
                // holds the whole document before ToArray.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xs.Serialize(xmlTextWriter, prefObj);
                // BaseStream is the same memory stream passed to the writer, so this only re-reads
                // the reference.
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                XmlString = UTF8ByteArrayToString(memoryStream.ToArray());
                memoryStream.Close();
                return XmlString;
            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned, so the caller must test for null
                // before storing the string.
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        public PaintTemplate DeSerializeDefaultsObject(string templatePath)
        {
            TextReader read = null;
            try
            {
                read = new StreamReader(templatePath);
                // Only backslashes are split: "Cells\Blue.tpl" gives "Blue.tpl", which becomes the
                // template name "Blue"; a file without the .tpl ending is not parsed.
                string[] arr = templatePath.Split('\\');
                string fileName = arr[arr.Length - 1];
                if (fileName.EndsWith(".tpl"))
                {
                    fileName = fileName.Replace(".tpl", "");
                    XmlSerializer xs = new XmlSerializer(typeof(Defaults));
                    // A root other than SetDefaults makes Deserialize throw
                    // InvalidOperationException, which the catch below logs before returning null.
                    Defaults defaults = xs.Deserialize(read) as Defaults;
                    read.Close();
                    PaintTemplate template = new PaintTemplate();
                    // Copies all nine defaults and the file-derived name into a fresh template
                    // through Update.
                    template.Update(fileName, defaults.DefaultNode.PaintTool, defaults.DefaultNode.PaintSpeed, defaults.DefaultNode.PaintZone, defaults.DefaultNode.PainttTransportSpeed, defaults.DefaultNode.PaintTransportZone, defaults.DefaultNode.PaintApproachingOffset, defaults.DefaultNode.PaintStartBrushNumber,defaults.DefaultNode.PaintEndBrushNumber, defaults.DefaultNode.PaintDepartingOffset);
                    return template;
                }
                else
                {
                    read.Close();
                    return null;
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
                if (read != null) read.Close();
                return null;
            }
        }

        /// <summary>
        /// The method serialize the object to XML to the specified path.
        /// </summary>
        /// <param name="templateObj">The PaintTemplate object that is to be serialized.</param>
        /// <param name="filepath">The file path where to serialize</param>
        /// <returns>Whether the serialization succeeded.</returns>
        public Boolean SerializeTemplateToFile(PaintTemplate templateObj, string filepath)
        {
            TextWriter write = null;
            try
            {
                write = new StreamWriter(filepath);
                // The file's root is PaintTemplate's own XML form, so DeSerializeTemplateFromFile
                // reads it back, not DeSerializeDefaultsObject.
                XmlSerializer xs = new XmlSerializer(typeof(PaintTemplate));
                xs.Serialize(write, templateObj);
                write.Close();
                return true;
            }
            catch (Exception e)
            {
                // Logs the failure, closes the writer and reports false; the file may already
                // exist, partly written.
                PaintAddin.ErrorLog(e);
                if (write != null) write.Close();
                return false;
            }
        }

        /// <summary>
        /// The method deserializes the PaintTemplate to a template object, 
        /// which is used to load the templates serialized earlier and show in the UI .
        /// </summary>
        /// <param name="filepath">The Paint template file path</param>
        /// <returns>The PaintTemplate object after deserializing.</returns>
        public PaintTemplate DeSerializeTemplateFromFile(string filepath)
        {
            TextReader read = null;
            PaintTemplate template = null;
            try
            {
                // Opening the file inside the try sends a missing or locked file to the general
                // catch, which checks read for null before closing it.
                read = new StreamReader(filepath);
                XmlSerializer xs = new XmlSerializer(typeof(PaintTemplate));
                template = xs.Deserialize(read) as PaintTemplate;
                read.Close();
                return template;
            }
            catch (System.InvalidOperationException)
            {
                // Deserialize throws InvalidOperationException for a wrong root or element text
                // that fails to parse; that case gets a short import message instead of a full
                // error log.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Import failed : Template contains invalid data", "");
                read.Close();
                return null;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                if (read != null) read.Close();
                return null;
            }
        }

        /// <summary>
        /// The method deserialize the paint preferences XML string.
        /// </summary>
        /// <param name="SerializedString">The XML string to deserialize.</param>
        /// <returns>An object representing the paintPreferences in the XML string.</returns>
        public PaintPreferences DeserializeObject(string SerializedString)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(PaintPreferences));
                // The string is encoded back to UTF-8 bytes, so a string produced by
                // SerializeObject round-trips to an equal preferences object.
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(SerializedString));
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                // Failure to parse is logged and returns null, so an empty or malformed string
                // never yields a partial object.
                return xmlSerializer.Deserialize(memoryStream) as PaintPreferences;
            }
            catch(Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }
    }
}
