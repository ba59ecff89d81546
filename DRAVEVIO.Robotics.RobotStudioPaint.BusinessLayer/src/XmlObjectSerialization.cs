/*
 * Moves paint settings between objects and XML with XmlSerializer: PaintPreferences to and from a
 * UTF-8 string, PaintTemplate to and from a file, and a SetDefaults file into a new PaintTemplate.
 * Each public method catches every exception, logs it through Helper.ErrorLog and returns null or
 * false instead of throwing, so callers must check the result. The class keeps no state, and each
 * call builds its own serializer and stream.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class XmlObjectSerialization
    {
        /// <summary>
        /// Converts a UTF8-encoded byte[] to a string
        /// </summary>
        private string UTF8ByteArrayToString(Byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }

        /// <summary>
        /// Converts a string to a UTF8-encoded byte[]
        /// </summary>
        private byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(pXmlString);
        }

        /// <summary>
        /// Serializes an object
        /// </summary>
        public string SerializeObject(PaintPreferences prefObj)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(PaintPreferences));
                // The UTF-8 encoding given here is the one named in the XML declaration of the
                // output.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xs.Serialize(xmlTextWriter, prefObj);
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                string ret = null;
                // ToArray copies every byte written, whatever the stream's current position.
                ret = UTF8ByteArrayToString(memoryStream.ToArray());
                memoryStream.Close();
                return ret;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                // Any failure gives null, not an empty string.
                return null;
            }
        }

        /// <summary>
        /// Deserializes an object from SetDefaults xml
        /// </summary>
        public PaintTemplate DeSerializeDefaultsObject(string templatePath)
        {
            // The reader is opened inside the try, so a missing file is logged and gives null.
            TextReader reader = null;
            Defaults defaults = null;
            try
            {
                reader = new StreamReader(templatePath);
                // The file name is the part after the last backslash, so "C:\t\Blue.tpl" gives
                // "Blue.tpl" and then the template name "Blue".
                string[] arr = templatePath.Split('\\');
                string fileName = arr[arr.Length - 1];
                // Only names ending in ".tpl", matched case-sensitively, are parsed; any other
                // file gives null.
                if (fileName.EndsWith(".tpl"))
                {
                    fileName = fileName.Replace(".tpl", "");
                    XmlSerializer xSerializer = new XmlSerializer(typeof(Defaults));
                    // The file must have a SetDefaults root; if its Defaults element is missing,
                    // DefaultNode is null, the next statement throws, and the catch logs it and
                    // returns null.
                    defaults = xSerializer.Deserialize(reader) as Defaults;
                    reader.Close();

                    // Fields the Defaults file does not hold keep this constructor's defaults, and
                    // Update's setters still clamp values, so an approaching offset of 0 becomes
                    // 150.
                    PaintTemplate paintTemplate = new PaintTemplate();
                    paintTemplate.Update(fileName, defaults.DefaultNode.PaintTool, defaults.DefaultNode.PaintSpeed,
                        defaults.DefaultNode.PaintZone, defaults.DefaultNode.PainttTransportSpeed, defaults.DefaultNode.PaintTransportZone,
                        defaults.DefaultNode.PaintApproachingOffset, defaults.DefaultNode.PaintStartBrushNumber,
                        defaults.DefaultNode.PaintEndBrushNumber, defaults.DefaultNode.PaintDepartingOffset);

                    return paintTemplate;
                }
                // This path closes the reader and returns null without logging.
                reader.Close();
                return null;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                if (reader != null)
                    reader.Close();
                return null;
            }
        }

        /// <summary>
        /// Serializes a xmlfile from templateObj
        /// </summary>
        public bool SerializeTemplateToFile(PaintTemplate templateObj, string filepath)
        {
            // A bad path is logged and gives false. Any existing file is overwritten.
            TextWriter writer = null;
            try
            {
                // A bad path is logged and gives false; an existing file is overwritten.
                writer = new StreamWriter(filepath);
                XmlSerializer xSerializer = new XmlSerializer(typeof(PaintTemplate));
                xSerializer.Serialize(writer, templateObj);
                writer.Close();
                return true;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                if (writer != null)
                    writer.Close();
                return false;
            }
        }

        /// <summary>
        /// Serializes an object from xmlfile
        /// </summary>
        public PaintTemplate DeSerializeTemplateFromFile(string filepath)
        {
            TextReader reader = null;
            try
            {
                reader = new StreamReader(filepath);
                XmlSerializer xSerializer = new XmlSerializer(typeof(PaintTemplate));
                // The serializer calls the parameterless constructor, then sets each element
                // present through its setter, so missing elements keep defaults and out-of-range
                // ones are replaced, e.g. a Pitch of 5 becomes 0.15.
                PaintTemplate paintTemplate = xSerializer.Deserialize(reader) as PaintTemplate;
                reader.Close();
                return paintTemplate;
            }
            catch (InvalidOperationException ex)
            {
                // The StreamReader constructor does not throw this exception type, so reader is
                // already open when Deserialize throws it.
                Helper.ErrorLog(ex);
                reader.Close();
                return null;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                if (reader != null)
                    reader.Close();
                return null;
            }
        }

        /// <summary>
        /// Deserializes an object from SetDefaults xml and return PaintPreferences instance
        /// </summary>
        public PaintPreferences DeserializeObject(string SerializedString)
        {
            try
            {
                XmlSerializer xSerializer = new XmlSerializer(typeof(PaintPreferences));
                // The string is turned back into UTF-8 bytes so the serializer can read it as a
                // stream.
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(SerializedString));
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                // A root element other than PaintPreferences makes Deserialize throw, which is
                // logged and gives null.
                return xSerializer.Deserialize(memoryStream) as PaintPreferences;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return null;
            }
        }
    }
}
