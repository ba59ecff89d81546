using System;
using System.Text;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;

using System.IO;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
  /// <summary>
  /// Extension methods that keep process tool settings on tool data as attributes. Geometry is
  /// stored as XML and the process-tool flag as a boolean.
  /// </summary>
  public static class RsToolDataPPExtensions
  {
    /// <summary>
    /// Attribute key to store ToolProperties for ToolData
    /// </summary>
    private const string cKeyToolProperties = "ppToolProperties";

      /// <summary>
      /// Attribute key to store IsProcessTool for ToolData
      /// </summary>
      private const string cKeyIsProcessTool = "ppIsProcessTool";


      /// <summary>
      /// Returns a new default ProcessPacToolGeometryProperties when the attribute is missing or
      /// unreadable, but null when the stored value is an empty string.
      /// </summary>
      public static ProcessPacToolGeometryProperties GetGeometryProperties(this RsToolData ToolData)
      {
        ProcessPacToolGeometryProperties Default = new ProcessPacToolGeometryProperties();
        return ReadGeometryPropertiesAttribute(ToolData, cKeyToolProperties, Default);
      }

      /// <summary>
      /// Sets the ProcessPacToolGeometryProperties attribute.  This methdod serializes the ProcessPacToolGeometryproperties object
      /// as a string and stores it as the attribute
      /// </summary>
      /// <param name="ToolGeometryProperties"></param>
      public static void SetGeometryProperties(this RsToolData ToolData, ProcessPacToolGeometryProperties ToolGeometryProperties)
      {
        string ToolDataXml = SerializeToolProperties(ToolGeometryProperties);
        // An empty result means serialization failed. The write is skipped, and the existing
        // attribute stays unchanged.
        if (ToolDataXml.Length > 0)
        {
          ObjAttributes.WriteString(ToolData, cKeyToolProperties, ToolDataXml);
        }
      }

      /// <summary>
      /// Gets the IsProcessTool attribute
      /// </summary>
      public static bool IsProcessTool(this RsToolData ToolData)
      {
        // Tools that have no stored flag count as not being process tools.
        return ToolData.ReadBool(cKeyIsProcessTool, false);
      }

      /// <summary>
      /// Sets the IsProcessTool attribute
      /// </summary>
      public static void SetIsProcessTool(this RsToolData ToolData, bool Value)
      {
        ToolData.WriteBool(cKeyIsProcessTool, Value);
      }


      /// <summary>
      /// Serializes the process tool geometry properties to an xml string
      /// </summary>
      /// <param name="ToolGeometryProperties"></param>
      /// <returns></returns>
      private static string SerializeToolProperties(ProcessPacToolGeometryProperties ToolGeometryProperties)
      {
        string ToolDataXml = string.Empty;

        try
        {
          XmlSerializer Serializer = new XmlSerializer(typeof(ProcessPacToolGeometryProperties));
          StringBuilder Sb = new StringBuilder();
          // Any exception during serialization is swallowed, and the empty string then tells the
          // caller that it failed.
          Serializer.Serialize(new StringWriter(Sb), ToolGeometryProperties);

          ToolDataXml = Sb.ToString();
        }
        catch
        { }

        return ToolDataXml;
      }

      /// <summary>
      /// Reads the attribute specified.  The attribute is expected to be an XML document (in string format) corresponding to
      /// serilization of the ProcessPacToolGeometryProperties object.  If the attribute does not exists, or it cannot be deseiralized
      /// correctly, the default value is returned.
      /// </summary>
      /// <returns></returns>
      private static ProcessPacToolGeometryProperties ReadGeometryPropertiesAttribute(ProjectObject Obj,
                                                                                string Key,
                                                                                ProcessPacToolGeometryProperties Default)
      {
        try
        {
          if (Obj.Attributes.ContainsAttributeKey(Key))
          {
            ProcessPacToolGeometryProperties Value = null;
            string StringVal = ObjAttributes.ReadString(Obj, Key, String.Empty);

            if (StringVal.Length > 0)
            {
              XmlSerializer Deserializer = new XmlSerializer(typeof(ProcessPacToolGeometryProperties));
              Value = (ProcessPacToolGeometryProperties)Deserializer.Deserialize(new StringReader(StringVal));
            }

            // Null is returned when the key exists but its value is empty, because the default is
            // used only for a missing key or an exception.
            return Value;
          }
          else
          {
            return Default;
          }
        }
        catch
        {
          return Default;
        }
      }

  }
}
