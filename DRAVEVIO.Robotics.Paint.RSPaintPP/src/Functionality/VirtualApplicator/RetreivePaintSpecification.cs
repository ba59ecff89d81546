/*
 * Converts a PaintSpecifications collection to and from XML, either as a file at a given path or
 * as an in-memory string. All four entry points run XmlSerializer on the PaintSpecifications type.
 * The file pair reports failure as false or null after logging through PaintAddin.ErrorLog. The
 * string pair passes the text through UTF-8 byte arrays held in a MemoryStream.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    class RetreivePaintSpecification
    {
        #region Member Methods
        /// <summary>
        /// The writer is opened before the try block, so a path that cannot be opened throws to the
        /// caller instead of returning false. Once open, the writer is closed on both success and
        /// failure. StreamWriter replaces any existing file at the path.
        /// </summary>
        internal bool SerializeTemplateToFile(PaintSpecifications paintSpecificationObj, string filepath)
        {
            TextWriter txtWriter = new StreamWriter(filepath);
            try
            {
                XmlSerializer objStreamReaderProcess = new XmlSerializer(typeof(PaintSpecifications));
                objStreamReaderProcess.Serialize(txtWriter, paintSpecificationObj);
                txtWriter.Close();
                return true;
            }
            catch (Exception ex)
            {
                txtWriter.Close();
                PaintAddin.ErrorLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns null in two cases the caller cannot tell apart: the file does not exist, or
        /// reading or parsing it failed and was logged. As with writing, an exception from opening
        /// the reader is not caught here.
        /// </summary>
        internal PaintSpecifications DeSerializeTemplateFromFile(string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {
                TextReader tryReader = new StreamReader(filepath);
                PaintSpecifications paintSpecificationObj = null;
                try
                {
                    XmlSerializer obSerializerprocess = new XmlSerializer(typeof(PaintSpecifications));
                    paintSpecificationObj = obSerializerprocess.Deserialize(tryReader) as PaintSpecifications;
                    tryReader.Close();
                    return paintSpecificationObj;
                }
                catch (Exception ex)
                {
                    tryReader.Close();
                    PaintAddin.ErrorLog(ex);
                    return null;
                }
            }
            else
                return null;
        }

        #region Serialization And De-Serialization Of Preferences
        /// <summary>
        /// Encodes the XML text as UTF-8 so that DeserializeObject can read it from a byte stream.
        /// </summary>
        private byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }

        /// <summary>
        /// Converts the XML string to a paint specifications object.
        /// </summary>
        /// <param name="SerializedString">The XML string.</param>
        /// <returns>The paint specifications, or null on failure.</returns>
        internal PaintSpecifications DeserializeObject(String SerializedString)
        {
            try
            {
                XmlSerializer Myserializer = new XmlSerializer(typeof(PaintSpecifications));
                MemoryStream Ms = new MemoryStream(StringToUTF8ByteArray(SerializedString));
                XmlTextWriter textWriter = new XmlTextWriter(Ms, System.Text.Encoding.UTF8);
                return Myserializer.Deserialize(Ms) as PaintSpecifications;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns null after logging if decoding fails, and SerializeObject then hands that null
        /// on as its own result.
        /// </summary>
        private string UTF8ByteArrayToString(Byte[] characters)
        {

            try
            {
                UTF8Encoding encoding = new UTF8Encoding();
                String constructedString = encoding.GetString(characters);
                return (constructedString);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }

        }

        /// <summary>
        /// Serializes into a MemoryStream through a UTF-8 XmlTextWriter, then decodes the collected
        /// bytes back into a string. The result is the text form that DeserializeObject accepts.
        /// Any failure is logged and gives null.
        /// </summary>
        internal String SerializeObject(PaintSpecifications prefObj)
        {
            try
            {
                String Returnstr = null;
                MemoryStream Ms = new MemoryStream();
                XmlSerializer Myserializer = new XmlSerializer(typeof(PaintSpecifications));
                XmlTextWriter textWriter = new XmlTextWriter(Ms, System.Text.Encoding.UTF8);
                Myserializer.Serialize(textWriter, prefObj);
                // The writer's base stream is the same MemoryStream created above, so its bytes
                // are the serialized XML.
                Ms = (MemoryStream)textWriter.BaseStream;
                Returnstr = UTF8ByteArrayToString(Ms.ToArray());
                Ms.Close();
                return Returnstr;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }
        #endregion

        #endregion
    }
}
