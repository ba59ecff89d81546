/*
 * Reads and writes typed values in a ProjectObject's attribute collection by key. Every exception
 * is caught, so a failed access logs a warning and the caller gets a fallback value instead of an
 * exception. Readers fall back to a default (empty string, 0, 0.0, false, null or the caller's
 * Default) when the key is missing or an error is caught. Each writer adds the key when it is
 * missing; when a value already exists, it is compared first and written only on a change.
 * WriteInt compares only against an existing int. All warnings go through OutputLog with a header
 * that includes the key.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public static class ObjAttributes
    {
        /// <summary>
        /// An existing key is rewritten only when ReadString returns a different string. A stored
        /// non-string reads back as null, so it differs from any non-null value and gets
        /// overwritten.
        /// </summary>
        public static void WriteString(ProjectObject Obj, string Key, string value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Update.
                    if (value != ReadString(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    // Create.
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception Except)
            {
                OutputLog( LogMessageSeverity.Warning, "WriteString Attribute Key: " + Key, Except.Message);
            }
        }

        /// <summary>
        /// Removes the key only when it exists, so a missing key is a no-op. Errors are logged, not
        /// thrown.
        /// </summary>
        public static void Remove(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Remove.
                    Obj.Attributes.Remove(Key);
                } 
            }
            catch (Exception Except)
            {
                OutputLog( LogMessageSeverity.Warning, "Remove Attribute Key: " + Key, Except.Message);
            }
        }

        /// <summary>
        /// Returns false both for a missing key and when the check throws; in the second case the
        /// exception is logged first.
        /// </summary>
        public static bool AttributePresent(ProjectObject Obj, string Key)
        {
            bool bResult = false;
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    bResult = true;
                }
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "AttributeDefined Attribute Key: " + Key, Except.Message);
            }
            return bResult;
        }

        /// <summary>
        /// A missing key gives an empty string. A stored value that is not a string gives null
        /// through the as cast, not an empty string.
        /// </summary>
        public static string ReadString(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return Obj.Attributes[Key] as string;
                }

                return string.Empty;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, Except.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns Default for a missing key or a caught error. A stored non-string value still
        /// gives null rather than Default.
        /// </summary>
        public static string ReadString(ProjectObject Obj, string Key, string Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return Obj.Attributes[Key] as string;
                }

                return Default;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, Except.Message);
                return Default;
            }
        }

        /// <summary>
        /// An existing key that holds something other than an int falls through to the create
        /// branch and is written without any comparison.
        /// </summary>
        public static void WriteInt(ProjectObject Obj, string Key, int value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key) && Obj.Attributes[Key] is int)
                {
                    // Update.
                    if (value != ReadInt(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    // Create.
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "WriteInt Attribute Key: " + Key, Except.Message);
            }
        }

        /// <summary>
        /// Returns 0 for a missing key, a non-int value or a caught error. The overload below
        /// returns the caller's Default in those same cases.
        /// </summary>
        public static int ReadInt(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key) && Obj.Attributes[Key] is int)
                {
                    return (int)Obj.Attributes[Key];
                }

                return 0;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadInt Attribute Key: " + Key, Except.Message);
                return 0;
            }
        }

        public static int ReadInt(ProjectObject Obj, string Key, int Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key) && Obj.Attributes[Key] is int)
                {
                    return (int)Obj.Attributes[Key];
                }

                return Default;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadInt Attribute Key: " + Key, Except.Message);
                return Default;
            }
        }

        /// <summary>
        /// Reads the current value through TryGetValue. An equal value is left alone; a different
        /// value is removed before the new one is added; a missing key is simply added.
        /// </summary>
        public static void WriteDouble(ProjectObject Obj, string Key, double value)
        {
            try
            {
                // Remove the old one if it exists. 2019-09-23
                double temp = 0;
                if (Obj.Attributes.TryGetValue(Key, out temp))
                {
                    if (value != temp)
                    {
                        Obj.Attributes.Remove(Key);
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    // Create.
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "WriteDouble Attribute Key: " + Key, Except.Message);
            }
        }

        /// <summary>
        /// Returns 0.0 when TryGetValue finds nothing or an error is caught. The overload below
        /// returns Default instead.
        /// </summary>
        public static double ReadDouble(ProjectObject Obj, string Key)
        {
            try
            {
                double value;
                if (Obj.Attributes.TryGetValue(Key, out value))
                {
                    return value;
                }

                return 0.0;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadDouble Attribute Key: " + Key, Except.Message);
                return 0.0;
            }
        }

        public static double ReadDouble(ProjectObject Obj, string Key, double Default)
        {
            try
            {
                double value;
                if (Obj.Attributes.TryGetValue(Key, out value))
                {
                    return value;
                }

                return Default;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadDouble Attribute Key: " + Key, Except.Message);
                return Default;
            }
        }

       /// <summary>
       /// Callable as an extension method on ProjectObject. The change check relies on ReadBool,
       /// which returns false for a non-bool value. Writing false over an existing non-bool value
       /// is therefore treated as no change and skipped.
       /// </summary>
       public static void WriteBool(this ProjectObject Obj, string Key, bool value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Update.
                    if (value != ReadBool(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    // Create.
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "WriteBool Attribute Key: " + Key, Except.Message);
            }
        }

        /// <summary>
        /// The direct cast throws for a non-bool value; the catch logs the error and returns false.
        /// </summary>
        public static bool ReadBool(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (bool)Obj.Attributes[Key];
                }

                return false;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadBool Attribute Key: " + Key, Except.Message);
                return false;
            }
        }

        /// <summary>
        /// Also an extension method. Returns Default for a missing key, a non-bool value (through
        /// the caught cast) or any other caught error.
        /// </summary>
        public static bool ReadBool(this ProjectObject Obj, string Key, bool Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (bool)Obj.Attributes[Key];
                }

                return Default;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadBool Attribute Key: " + Key, Except.Message);
                return Default;
            }
        }

        /// <summary>
        /// The object casts make this a reference comparison, so any different group instance is
        /// written, even one with equal contents.
        /// </summary>
        public static void WriteGCG(ProjectObject Obj, string Key, GraphicComponentGroup value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Update.
                    if ((object)value != (object)ReadGCG(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    // Create.
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "WriteString Attribute Key: " + Key, Except.Message);
            }
        }

        /// <summary>
        /// Returns null for a missing key, a value of another type (through the as cast) or a
        /// caught error.
        /// </summary>
        public static GraphicComponentGroup ReadGCG(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return Obj.Attributes[Key] as GraphicComponentGroup;
                }

                return null;
            }
            catch (Exception Except)
            {
                OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, Except.Message);
                return null;
            }
        }
        /// <summary>
        /// Joins the header and text with a space and logs the message under the source name
        /// ObjAttributes with the given severity.
        /// </summary>
        private static void OutputLog(LogMessageSeverity Severity, string Header, string Text)
        {
            Logger.AddMessage(new LogMessage(Header +" "+Text, "ObjAttributes", Severity));
        }
    }
}
