/*
 * Stores and reads typed values in the Attributes collection of a ProjectObject by string key, so
 * that a null object, a missing key or any thrown exception gives a fallback value instead of an
 * error. The typed writers check ContainsAttributeKey first and, for an existing key, compare
 * against the matching reader before calling Add. Readers return empty string, 0, 0.0, false or
 * null, or the caller's Default, when the object is null or the key is absent. Caught exceptions
 * go to Helper.ErrorLog and are not rethrown. PPAttributes builds three string properties on
 * WriteString and ReadString.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    /// <summary>
    /// Stateless: every member is static and touches only the object passed in.
    /// </summary>
    public class ObjAttributes
    {
        public static void WriteString(ProjectObject Obj, string Key, string Value)
        {
            try
            {
                if (Obj == null)
                    return;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {

                    // The key is removed before the comparison, so ReadString below no longer
                    // finds it and returns the empty string. The value is therefore re-added
                    // whenever Value is anything but the empty string, null included, and an empty
                    // Value leaves the key removed.
                    Obj.Attributes.Remove(Key);
                    if (Value != ObjAttributes.ReadString(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, Value);
                    }
                }
                else
                {
                    Obj.Attributes.Add(Key, Value);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
		/// <summary>
		/// Removing an absent key, or calling with a null object, does nothing.
		/// </summary>
		public static void Remove(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj == null)
					return;
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					Obj.Attributes.Remove(Key);
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}
		public static string ReadString(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj == null)
                    return string.Empty;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // The as cast yields null rather than throwing when the stored value is not a
                    // string, so callers can get null here even though a missing key gives the
                    // empty string.
                    return Obj.Attributes[Key] as string;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return string.Empty;
            }
        }
        public static string ReadString(ProjectObject Obj, string Key, string Default)
        {
            try
            {
                if (Obj == null)
                    return Default;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // As in the two-argument overload, a stored non-string value comes back as
                    // null, not Default.
                    return Obj.Attributes[Key] as string;
                }
                return Default;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return Default;
            }
        }

        public static void WriteInt(ProjectObject Obj, string Key, int value)
        {
            try
            {
                if (Obj == null)
                    return;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Add is reached only for an absent key or a differing value. If the stored
                    // object is not a boxed int, ReadInt logs the cast failure and returns 0, so
                    // the comparison is made against 0.
                    if( value != ObjAttributes.ReadInt(Obj, Key) )
                    {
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
                Helper.ErrorLog(ex);
            }
        }
        public static int ReadInt(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj == null)
                    return 0;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Unboxing needs the stored object to be exactly an int. A null, or a boxed
                    // long or double, throws here, and that is logged and turned into 0.
                    return (int)Obj.Attributes[Key];
                }
                return 0;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return 0;
            }
        }
        public static int ReadInt(ProjectObject Obj, string Key, int Default)
        {
            try
            {
                if (Obj == null)
                    return Default;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Same unboxing rule, but on failure the caller's Default is returned instead
                    // of 0.
                    return (int)Obj.Attributes[Key];
                }
                return Default;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return Default;
            }
        }

        public static void WriteDouble(ProjectObject Obj, string Key, double value)
        {
            try
            {
                if (Obj == null)
                    return;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // A stored value that fails to unbox reads as 0.0, so writing 0.0 over a
                    // stored int 0 skips the Add. NaN never equals itself, so writing NaN over an
                    // existing key always reaches Add.
                    if (value != ObjAttributes.ReadDouble(Obj, Key))
                    {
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
                Helper.ErrorLog(ex);
            }
        }
        public static double ReadDouble(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj == null)
                    return 0.0;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Unboxing to double fails for a boxed int or float: a stored int 3 is logged
                    // and read as 0.0.
                    return (double)Obj.Attributes[Key];
                }
                return 0.0;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return 0.0;
            }
        }
        public static double ReadDouble(ProjectObject Obj, string Key, double Default)
        {
            try
            {
                if (Obj == null)
                    return Default;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (double)Obj.Attributes[Key];
                }
                return Default;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return Default;
            }
        }

        public static void WriteBool(ProjectObject Obj, string Key, bool value)
        {
            try
            {
                if (Obj == null)
                    return;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // A stored null or non-bool reads as false, so writing false over it skips the
                    // Add.
                    if (value != ObjAttributes.ReadBool(Obj, Key))
                    {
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
                Helper.ErrorLog(ex);
            }
        }
        public static bool ReadBool(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj == null)
                    return false;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // A null or non-bool stored value is logged and reads as false.
                    return (bool)Obj.Attributes[Key];
                }
                return false;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return false;
            }
        }
        public static bool ReadBool(ProjectObject Obj, string Key, bool Default)
        {
            try
            {
                if (Obj == null)
                    return Default;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (bool)Obj.Attributes[Key];
                }
                return Default;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return Default;
            }
        }

        /// <summary>
        /// Unlike the typed writers, this calls Add without checking for an existing key or
        /// comparing values. Duplicate-key behaviour is left to the Attributes collection.
        /// </summary>
        public static void WriteAttribute(ProjectObject Obj, string Key, object value)
        {
            try
            {
                if (Obj == null)
                    return;

                Obj.Attributes.Add(Key, value);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// The stored object is returned as it is. A stored null cannot be told apart from an
        /// absent key, a null object or a caught exception.
        /// </summary>
        public static object ReadAttribute(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj == null)
                    return null;
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return Obj.Attributes[Key];
                }
                return null;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return null;
            }
        }


    }

    /// <summary>
    /// All three setter and getter pairs pass the same key literal, so they read and write one
    /// shared attribute on the object.
    /// </summary>
    public class PPAttributes
    {
        /// <summary>
        /// Follows WriteString, so an empty str leaves the attribute removed.
        /// </summary>
        public static void SetObjectContent(ProjectObject po, string str)
        {
            ObjAttributes.WriteString(po, "Pass Key here", str);
        }
        public static string ReadObjectContent(ProjectObject po)
        {
            return ObjAttributes.ReadString(po, "Pass Key here");
        }

        public static void SetObjectID(ProjectObject po, string id)
        {
            ObjAttributes.WriteString(po, "Pass Key here", id);
        }
        public static string ReadObjectID(ProjectObject po)
        {
            return ObjAttributes.ReadString(po, "Pass Key here");
        }

        public static void SetObjectParentID(ProjectObject po, string id)
        {
            ObjAttributes.WriteString(po, "Pass Key here", id);
        }
        public static string ReadObjectParentID(ProjectObject po)
        {
            return ObjAttributes.ReadString(po, "Pass Key here");
        }
    }
}
