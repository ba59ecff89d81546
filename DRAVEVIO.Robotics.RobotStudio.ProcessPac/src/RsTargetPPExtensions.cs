using System;
using System.Collections.Generic;
using System.Text;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.Math;
using System.IO;
using System.Xml.Serialization;
using RobotStudio.API.Internal;


namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
  /// <summary>
  /// Extension methods that keep process settings on a target as named attributes. Enum values are
  /// stored as integers and richer settings as XML strings, so renaming a key or renumbering an
  /// enum leaves existing attributes unreadable under the new name or value.
  /// </summary>
  public static class RsTargetPPExtensions
  {
    //Define keys for saving data as attributes 

      /// <summary>
      /// Attribute key to store Instruction Type for Target
      /// </summary>
      private const string cKeyInstructionType = "ppInstructionType";

      /// <summary>
      /// Attribute key to store Search Type for Target
      /// </summary>
      private const string cKeySearchType = "ppSearchType";

      /// <summary>
      /// Attribute key to store Gascup Search for Target
      /// </summary>
      private const string cKeyGasCupSearch = "ppGasCupSearch";

      /// <summary>
      /// Attribute key to store Search Tool properties for Target
      /// </summary>
      private const string cKeySearchToolProperties = "ppSearchToolProperties";

    /// <summary>
    /// Attribute key to store Target Function properties for Target
    /// </summary>
    private const string cKeyTargetFunctionProperties = "ppTargetFunctionProperties";


      /// <summary>
      /// Gets the Instruction Type attribute for Target
      /// </summary>
      public static PpInstructionType GetInstructionType(this RsTarget Target)
      {
        // A target with no stored attribute reads as instruction type value 1, not 0, so the
        // default depends on which member of PpInstructionType has the value 1.
        return (PpInstructionType)Target.ReadIntAttribute(cKeyInstructionType, 1);
      }

      /// <summary>
      /// Sets the Instruction Type attribute for Target
      /// </summary>
      /// <param name="InstructionType"></param>
      public static void SetInstructionType(this RsTarget Target, PpInstructionType InstructionType)
      {
        // The enum is stored as its integer value, so reordering or renumbering PpInstructionType
        // changes the meaning of targets already saved.
        Target.WriteIntAttribute(cKeyInstructionType, (int)InstructionType);
      }

      /// <summary>
      /// Gets the Search Type attribute for Target
      /// </summary>
      public static PpSearchType GetSearchType(this RsTarget Target)
      {
        // A target with no stored attribute reads as search type value 0.
        return (PpSearchType)Target.ReadIntAttribute(cKeySearchType, 0);
      }

      /// <summary>
      /// Sets the Search Type attribute for Target.
      /// </summary>
      /// <param name="SearchType"></param>
      public static void SetSearchType(this RsTarget Target, PpSearchType SearchType)
      {
        Target.WriteIntAttribute(cKeySearchType, (int)SearchType);
      }

      /// <summary>
      /// Gets the Gascup Search attribute for Target.
      /// </summary>
      public static bool IsGasCupSearch(this RsTarget Target, bool GasCupSearch)
      {
        // The GasCupSearch argument is not read; the result comes only from the stored attribute,
        // which defaults to false.
        return Target.ReadBool(cKeyGasCupSearch, false);
      }

      /// <summary>
      /// Sets the Gascup Search attribute for Target.
      /// </summary>
      /// <param name="GasCupSearch"></param>
      public static void SetIsGasCupSearch(this RsTarget Target, bool GasCupSearch)
      {
        Target.WriteBool(cKeyGasCupSearch, GasCupSearch);
      }



      /// <summary>
      /// Sets the attribute containing the target function as an XML string
      /// </summary>
      /// <param name="TargetFunction">Object containing all target function information</param>
      public static void SetRsTargetFunctionProperties(this RsTarget Target, RsTargetFunction TargetFunction)
      {
        // Serialization failures come back as an empty string instead of an exception.
        string TargetAttributeValue = SerializeRsRsTargetFunctionProperties(TargetFunction);


        // When serialization fails, the write is skipped and any value already stored stays in
        // place, so the call can succeed without changing anything.
        if (TargetAttributeValue.Length > 0)
        {
          ObjAttributes.WriteString(Target, cKeyTargetFunctionProperties, TargetAttributeValue);
        }
      }

      public static void RemoveRsTargetFunctionProperties(this RsTarget Target)
      {
        // Removes the XML target function attribute so that HasRsTargetFunctionProperties returns
        // false afterwards.
        ObjAttributes.Remove(Target, cKeyTargetFunctionProperties);
      }

      /// <summary>
      /// Serializes target function properties
      /// </summary>
      /// <param name="TargetFunction"></param>
      /// <returns></returns>
      private static string SerializeRsRsTargetFunctionProperties(RsTargetFunction TargetFunction)
      {
        string ToolDataXml = string.Empty;

        try
        {
          XmlSerializer Serializer = new XmlSerializer(typeof(RsTargetFunction));
          StringBuilder Sb = new StringBuilder();
          // A CleanCopy of the function is serialized, not the instance passed in.
          Serializer.Serialize(new StringWriter(Sb), TargetFunction.CleanCopy());

          ToolDataXml = Sb.ToString();
        }
        catch
        { }

        return ToolDataXml;
      }

      public static bool HasRsTargetFunctionProperties(this RsTarget Target)
      {
        // This checks only that the key exists. GetRsTargetFunctionProperties can still return
        // null for an empty or malformed value.
        return (Target.Attributes.ContainsAttributeKey(cKeyTargetFunctionProperties));
      }

      public static RsTargetFunction GetRsTargetFunctionProperties(this RsTarget Target)
      {
        return ReadRsRsTargetFunctionAttribute(Target, cKeyTargetFunctionProperties);
      }

      /// <summary>
      /// This returns null when the key is missing, when the stored string is empty, or when
      /// deserialization throws, so callers cannot tell these three cases apart.
      /// </summary>
      private static RsTargetFunction ReadRsRsTargetFunctionAttribute(ProjectObject Obj, string Key)
      {
        try
        {
          if ((Obj.Attributes.ContainsAttributeKey(Key)))
          {
            RsTargetFunction Value = null;
            string StringVal = ObjAttributes.ReadString(Obj, Key, String.Empty);

            if ((StringVal.Length > 0))
            {
              XmlSerializer Deserializer = new XmlSerializer(typeof(RsTargetFunction));
              Value = (RsTargetFunction)Deserializer.Deserialize(new StringReader(StringVal));
            }

            return Value;
          }
          else
          {
            return null;
          }
        }
        catch
        {
          return null;
        }
      }




      /// <summary>
      /// Gets the ProcessPacToolGeometryProperties attribute.  If not previously set, it returns a ProcessPacToolGeometryProperties object
      /// with default values
      /// </summary>
      /// <returns></returns>
      public static ProcessPacToolGeometryProperties GetGeometryProperties(this RsTarget Target)
      {
        ProcessPacToolGeometryProperties Default = new ProcessPacToolGeometryProperties();
        // The default is returned only when the key is missing or reading throws. If the key is
        // present but holds an empty string, the result is null instead.
        return ReadGeometryPropertiesAttribute(Target, cKeySearchToolProperties, Default);
      }

      /// <summary>
      /// Sets the ProcessPacToolGeometryProperties attribute.  This methdod serializes the ProcessPacToolGeometryproperties object
      /// as a string and stores it as the attribute
      /// </summary>
      /// <param name="ToolGeometryProperties"></param>
      public static void SetGeometryProperties(this RsTarget Target, ProcessPacToolGeometryProperties ToolGeometryProperties)
      {
        string ToolDataXml = SerializeToolProperties(ToolGeometryProperties);
        // An empty result means serialization failed, and in that case the previous attribute
        // value is left untouched.
        if (ToolDataXml.Length > 0)
        {
          ObjAttributes.WriteString(Target, cKeySearchToolProperties, ToolDataXml);
        }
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
          // Any exception from the serializer is swallowed, and the empty string then tells the
          // caller that serialization failed.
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
          // A present key with an empty value falls through and returns null, not Default.
          if ((Obj.Attributes.ContainsAttributeKey(Key)))
          {
            ProcessPacToolGeometryProperties Value = null;
            string StringVal = ObjAttributes.ReadString(Obj, Key, String.Empty);

            if ((StringVal.Length > 0))
            {
              XmlSerializer Deserializer = new XmlSerializer(typeof(ProcessPacToolGeometryProperties));
              Value = (ProcessPacToolGeometryProperties)Deserializer.Deserialize(new StringReader(StringVal));
            }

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

    /// <summary>
    /// Sets the xy angle and salmon angle with respect to the reference frame
    /// If there is no reference frame set, then the angles are relative to the world frame
    /// </summary>
    /// <param name="Target"></param>
    /// <param name="XYS"></param>
    public static void SetAngleXYS(this RsTarget Target, Vector3 XYS)
    {
      // The target and reference frame matrices are both global, so the XYS angles are measured
      // relative to the reference frame and not relative to the parent object.
      Matrix4 ReferenceFrameGlobalMatrix = Target.ReferenceFrame.GlobalMatrix;
      Matrix4 TargetGlobalMatrix = Target.Transform.GlobalMatrix;

      // Only the orientation implied by XYS is changed on the global matrix; the result is written
      // back as the target's new global transform.
      Target.Transform.GlobalMatrix = TargetGlobalMatrix.SetAngleXYS(ReferenceFrameGlobalMatrix, XYS);
    }

    /// <summary>
    /// Returns the xy angle and salmon angle of the robtarget with respect to the reference frame
    /// If there is no reference frame set, then the angles are relative to the world frame
    /// </summary>
    /// <param name="Target"></param>
    /// <returns></returns>
    public static Vector3 GetAngleXYS(this RsTarget Target)
    {
      Matrix4 ReferenceFrameGlobalMatrix = Target.ReferenceFrame.GlobalMatrix;

      // This is the inverse of SetAngleXYS and uses the same reference frame.
      return Target.Transform.GlobalMatrix.GetAngleXYS(ReferenceFrameGlobalMatrix);
    }


    public static void SetReferenceFrameToInvertOfTarget(this RsTarget Target)
    {
      // The new frame keeps the target's origin and X axis and negates Y and Z. That is a 180
      // degree rotation about X, so the frame stays right-handed.
      Matrix4 WobjGlobalMatrix = new Matrix4(Target.Transform.GlobalMatrix.Translation);
      WobjGlobalMatrix.x = Target.Transform.GlobalMatrix.x;
      WobjGlobalMatrix.y = Reverse(Target.Transform.GlobalMatrix.y);
      WobjGlobalMatrix.z = Reverse(Target.Transform.GlobalMatrix.z);
      // This re-orthonormalizes the matrix before it is used as a frame.
      WobjGlobalMatrix.CleanRigid();

      Target.ReferenceFrame.GlobalMatrix = WobjGlobalMatrix;
    }
    /// <summary>
    /// Negates only the direction part of the vector and leaves the w component as it is.
    /// </summary>
    private static Vector4 Reverse(Vector4 v)
    {
      return new Vector4(-v.x, -v.y, -v.z, v.w);
    }

    /// <summary>
    /// Copies the target's global frame, external axes and configuration into a new robtarget in
    /// the same task and work object, named PreFix plus the original name.
    /// </summary>
    public static RsTarget CreateCopy(this RsTarget Target, string PreFix)
    {
      //Create target
      RsTask Task = Target.GetInternalParentOfType<RsTask>();
      // If the target has no parent task, Task is null and the calls below throw.
      var NewRsRsTarg = new RsRobTarget();
      NewRsRsTarg.Frame.GlobalMatrix = Target.RobTarget.Frame.GlobalMatrix;
      string NewName = PreFix + Target.Name;
      if (!Task.IsValidRapidNameInTaskScope(NewName))
      {
        // Falls back to a name generated by the task when PreFix plus Name collides with another
        // name or is not a valid RAPID name.
        NewName = Task.GetValidRapidName(PreFix, Target.Name, 1);
      }
      NewRsRsTarg.Name = NewName;
      NewRsRsTarg.SetExternalAxes(Target.RobTarget.GetExternalAxes(false), false);
      NewRsRsTarg.ConfigurationData = Target.RobTarget.ConfigurationData;

      // The declaration must be added to the task before the RsTarget that wraps it is created and
      // registered.
      Task.DataDeclarations.Add(NewRsRsTarg);

      RsTarget Retval = new RsTarget(Target.WorkObject, NewRsRsTarg);
      Task.Targets.Add(Retval);

      // Runs after the target is added to the task, and replaces the copy's reference frame with
      // the target-aligned inverted frame.
      Retval.SetReferenceFrameToInvertOfTarget();

      return Retval;
    }
  }
}
