using DRAVEVIO.Robotics.RobotStudio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.ProcessPac
{
        /// <summary>
        /// Static helpers that read and write typed values in a ProjectObject's Attributes. No
        /// method lets an exception escape: failures are logged as warnings, and reads then return
        /// the fallback value.
        /// </summary>
        public class ObjAttributes
        {
            /// <summary>
            /// WriteString allows the user to write a string value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <param name="value">The string value to assign in the dictionary</param>
            public static void WriteString(ProjectObject Obj, string Key, string value)
            {
                // A write is skipped when the stored value already equals the new one, so an
                // unchanged value does not touch the attributes.
                try
                {
                    if (Obj.Attributes.ContainsAttributeKey(Key))
                    {
                        // A stored value that is not a string reads back as null here. Any
                        // non-null value then counts as different and is written over it.
                        if (value != ReadString(Obj, Key))
                        {
                            // Add is called on a key that already exists. The code relies on Add
                            // replacing the old value rather than throwing.
                            Obj.Attributes.Add(Key, value);
                        }
                    }
                    else
                        Obj.Attributes.Add(Key, value);

                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "WriteString Attribute Key: " + Key, e.Message);
                }

            }

            /// <summary>
            /// Remove is designed to remove a string attribute item
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            public static void Remove(ProjectObject Obj, string Key)
            {
                // A missing key is a no-op, so Remove can be called on an object that never had
                // the attribute.
                try
                {
                    if (Obj.Attributes.ContainsAttributeKey(Key))
                        Obj.Attributes.Remove(Key);
                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "Remove Attribute Key: " + Key, e.Message);
                }
            }
            /// <summary>
            /// ReadString allows the user to read a string value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <returns>A string value from the lookup item</returns>
            public static string ReadString(ProjectObject Obj, string Key)
            {
                // A missing key gives an empty string, so callers cannot tell "absent" from a
                // stored empty value.
                try
                {
                    if (Obj.Attributes.ContainsAttributeKey(Key))
                    {
                        // The "as" cast returns null, not the fallback, when the key holds a
                        // non-string value.
                        return Obj.Attributes[Key] as string;
                    }
                    return string.Empty;

                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, e.Message);
                    return string.Empty;
                }
            }
            /// <summary>
            /// ReadString allows the user to read a string value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <returns>A string value from the lookup item</returns>
            public static string ReadString(ProjectObject Obj, string Key, string Default)
            {
                try
                {
                    if (Obj.Attributes.ContainsAttributeKey(Key))
                    {
                        // A key holding a non-string value returns null here, not Default.
                        return Obj.Attributes[Key] as string;
                    }
                    return Default;
                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, e.Message);
                    return Default;
                }
            }

            /// <summary>
            /// WriteInt allows the user to write an integer value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <param name="value">The int value to assign in the dictionary</param>
            public static void WriteInt(ProjectObject Obj, string Key, int value)
            {
                try
                {

                    // The type test reads the value stored under Key. If that value is not an
                    // int, the else branch writes the value without comparing it first.
                    if (Obj.Attributes.ContainsAttributeKey(Key) && Obj.Attributes[Key] is int) // the type check reads the same key as the lookup.
                    {
                        // ReadInt returns 0 for a value that is not an int, so such a value is
                        // overwritten by any non-zero value.
                        if (value != (int)ReadInt(Obj, Key))
                        {
                            Obj.Attributes.Add(Key, value);
                        }
                    }
                    else
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "WriteInt Attribute Key: " + Key, e.Message);
                }
            }
            /// <summary>
            /// ReadInt allows the user to read a int value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <returns>An int value from the lookup item</returns>
            public static int ReadInt(ProjectObject Obj, string Key)
            {
                try
                {
                    // The "is int" test makes a value of another type read as 0 instead of
                    // throwing on the cast.
                    if (Obj.Attributes.ContainsAttributeKey(Key) && Obj.Attributes[Key] is int)
                    {
                        return (int)Obj.Attributes[Key];
                    }
                    return 0;
                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "ReadInt Attribute Key: " + Key, e.Message);
                    return 0;
                }
            }

            /// <summary>
            /// ReadInt allows the user to read a int value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <returns>An int value from the lookup item</returns>
            public static int ReadInt(ProjectObject Obj, string Key, int Default)
            {
                try
                {
                    // A key holding a value of another type falls through to Default, the same as
                    // a missing key.
                    if (Obj.Attributes.ContainsAttributeKey(Key) && Obj.Attributes[Key] is int)
                    {
                        return (int)Obj.Attributes[Key];
                    }
                    return Default;
                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "ReadInt Attribute Key: " + Key, e.Message);
                    return Default;
                }
            }

            /// <summary>
            /// WriteDouble allows the user to write a double value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <param name="value">The double value to assign in the dictionary</param>
            public static void WriteDouble(ProjectObject Obj, string Key, double value)
            {
                try
                {
                    double testValue = 0;
                    // TryGetValue finds the key and reads it as a double in one step. A key
                    // holding a value of another type goes to the else branch.
                    if (Obj.Attributes.TryGetValue <double>(Key,out testValue))
                    {
                        // This is an exact floating-point comparison, so any tiny difference
                        // causes a rewrite.
                        if (value != testValue)
                        {
                            // Here the old entry is removed before Add, unlike the other writers,
                            // which call Add directly on an existing key.
                            Obj.Attributes.Remove(Key);
                            Obj.Attributes.Add(Key, value);
                        }
                    }
                    else
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                catch (Exception ex)
                {
                    OutputLog(LogMessageSeverity.Warning, "WriteDouble Attribute Key: " + Key, ex.Message);
                }
            }

            /// <summary>
            /// ReadDouble allows the user to read a double value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <returns>A double value from the lookup item</returns>
            public static double ReadDouble(ProjectObject Obj, string Key)
            {
                try
                {
                    double retval = 0;
                    // A missing key and a stored 0 both return 0.
                    if (Obj.Attributes.TryGetValue <double>(Key, out retval))
                    {
                        return retval;
                    }

                    return 0;
                }
                catch (Exception ex)
                {
                    OutputLog(LogMessageSeverity.Warning, "ReadDouble Attribute Key: " + Key, ex.Message);
                    return 0;
                }
            }
            /// <summary>
            /// ReadDouble allows the user to read a double value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <returns>A double value from the lookup item</returns>
            public static double ReadDouble(ProjectObject Obj, string Key, double Default)
            {
                try
                {
                    double retval = 0;
                    if (Obj.Attributes.TryGetValue<double>(Key, out retval))
                    {
                        return retval;
                    }
                    return Default;
                }
                catch (Exception ex)
                {
                    OutputLog(LogMessageSeverity.Warning, "ReadDouble Attribute Key: " + Key, ex.Message);
                    return Default;
                }
            }

            /// <summary>
            /// WriteBool allows the user to write a bool value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <param name="value">The bool value to assign in the dictionary</param>
            public static void WriteBool(ProjectObject Obj, string Key, bool value)
            {
                try
                {
                    if (Obj.Attributes.ContainsAttributeKey(Key))
                    {
                        // ReadBool logs and returns false if the stored value is not a bool, so
                        // such an entry is overwritten only when value is true.
                        if (value != (bool)ReadBool(Obj, Key))
                        {
                            Obj.Attributes.Add(Key, value);
                        }
                    }
                    else
                    {
                        Obj.Attributes.Add(Key, value);
                    }

                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "WriteBool Attribute Key: " + Key, e.Message);
                }
            }
            /// <summary>
            /// ReadBool allows the user to read a Bool value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <returns>A Bool value from the lookup item</returns>
            public static bool ReadBool(ProjectObject Obj, string Key)
            {
                try
                {
                    if (Obj.Attributes.ContainsAttributeKey(Key))
                    {
                        // The unboxing cast throws for a non-bool value. The catch then logs it
                        // and returns false.
                        return (bool)Obj.Attributes[Key];
                    }
                    return false;
                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "ReadBool Attribute Key: " + Key, e.Message);
                    return false;
                }
            }

            /// <summary>
            /// ReadBool allows the user to read a Bool value to an ObjAttributes class.
            /// </summary>
            /// <param name="Obj">A ProjectObject that we are attributing</param>
            /// <param name="Key">The lookup key in the Attributes dictionary</param>
            /// <returns>A Bool value from the lookup item</returns>
            public static bool ReadBool(ProjectObject Obj, string Key, bool Default)
            {
                try
                {
                    if (Obj.Attributes.ContainsAttributeKey(Key))
                    {
                        // A non-bool value throws here, and the catch returns Default.
                        return (bool)Obj.Attributes[Key];
                    }
                    return Default;
                }
                catch (Exception e)
                {
                    OutputLog(LogMessageSeverity.Warning, "ReadBool Attribute Key: " + Key, e.Message);
                    return Default;
                }
            }

            /// <summary>
            /// Every message is logged under the source "ObjAttributes", with the header and text
            /// joined by one space.
            /// </summary>
            private static void OutputLog(LogMessageSeverity Severity, string Header, string Text)
            {
                Logger.AddMessage(new LogMessage(Header + " " + Text, "ObjAttributes", Severity));
            }
        }
    }
