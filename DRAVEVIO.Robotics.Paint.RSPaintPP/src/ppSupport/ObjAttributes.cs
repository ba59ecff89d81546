/*
 * Reads and writes typed values in a ProjectObject's attribute collection under string keys, and
 * decides from one such value whether a process definition is private. Each type has one writer
 * and two readers. A writer reads the current value back through the matching reader and calls
 * Attributes.Add only when the key is absent or the value differs. When the key is missing or
 * reading fails, a reader returns either a fixed fallback (empty string, 0, 0.0, false, zero
 * vector) or a caller-supplied default. Vectors are stored as XML text and the other types as the
 * values themselves. Every exception, except those in RsProcessDefinitionIsPrivate, is logged as a
 * warning and swallowed.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport
{
	public class ObjAttributes
	{
		public static void WriteString(ProjectObject Obj, string Key, string value)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// ReadString turns a stored non-string value into null, so any non-null value
					// replaces it.
					if (value != ReadString(Obj, Key))
					{
						// Replace
						Obj.Attributes.Add(Key, value);
					}

					// No need to update if value is the same;
				}
				else
				{
					// Add
					Obj.Attributes.Add(Key, value);
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "WriteString Attribute Key: " + Key, e.Message);
			}
		}

		public static void Remove(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					Obj.Attributes.Remove(Key);
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "Remove Attribute Key: " + Key, e.Message);
			}
		}

		public static string ReadString(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// A stored value that is not a string gives null here, not string.Empty.
					return Obj.Attributes[Key] as string;
				}
				else
				{
					return string.Empty;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, e.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// Like the two-argument ReadString, except that a missing key or an exception yields
		/// Default; a stored non-string still yields null.
		/// </summary>
		public static string ReadString(ProjectObject Obj, string Key, string Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return Obj.Attributes[Key] as string;
				}
				else
				{
					return Default;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, e.Message);
				return Default;
			}
		}

		public static void WriteInt(ProjectObject Obj, string Key, int value)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					if (value != ReadInt(Obj, Key))
					{
						// Replace
						Obj.Attributes.Add(Key, value);
					}

					// No need to update if value is the same;
				}
				else
				{
					// Add
					Obj.Attributes.Add(Key, value);
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "WriteInt Attribute Key: " + Key, e.Message);
			}
		}

		public static int ReadInt(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// Unboxing needs exactly a boxed int. A stored long, double or string throws
					// InvalidCastException, which is logged and turned into 0.
					return ((int)Obj.Attributes[Key]);
				}
				else
				{
					return 0;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadInt Attribute Key: " + Key, e.Message);
				return 0;
			}
		}

		public static int ReadInt(ProjectObject Obj, string Key, int Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return ((int)Obj.Attributes[Key]);
				}
				else
				{
					return Default;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadInt Attribute Key: " + Key, e.Message);
				return Default;
			}
		}

		public static void WriteDouble(ProjectObject Obj, string Key, double value)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					if (value != ReadDouble(Obj, Key))
					{
						// Replace
						Obj.Attributes.Add(Key, value);
					}

					// No need to update if value is the same;
				}
				else
				{
					// Add
					Obj.Attributes.Add(Key, value);
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "WriteDouble Attribute Key: " + Key, e.Message);
			}
		}

		public static double ReadDouble(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// A value written by WriteInt is a boxed int and cannot be unboxed as double,
					// so it reads back as 0.0, or as Default in the overload, with a warning.
					return ((double)Obj.Attributes[Key]);
				}
				else
				{
					return 0.0;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadDouble Attribute Key: " + Key, e.Message);
				return 0.0;
			}
		}

		public static double ReadDouble(ProjectObject Obj, string Key, double Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return ((double)Obj.Attributes[Key]);
				}
				else
				{
					return Default;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadDouble Attribute Key: " + Key, e.Message);
				return Default;
			}
		}

		public static void WriteBool(ProjectObject Obj, string Key, bool value)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					if (value != ReadBool(Obj, Key))
					{
						// Replace
						Obj.Attributes.Add(Key, value);
					}

					// No need to update if value is the same;
				}
				else
				{
					// Add
					Obj.Attributes.Add(Key, value);
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "WriteBool Attribute Key: " + Key, e.Message);
			}
		}

		public static bool ReadBool(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// Only a stored bool unboxes here; a stored string such as "true" gives false
					// with a warning.
					return ((bool)Obj.Attributes[Key]);
				}
				else
				{
					return false;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadBool Attribute Key: " + Key, e.Message);
				return false;
			}
		}

		public static bool ReadBool(ProjectObject Obj, string Key, bool Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return ((bool)Obj.Attributes[Key]);
				}
				else
				{
					return Default;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadBool Attribute Key: " + Key, e.Message);
				return Default;
			}
		}

		public static void WriteVector3(ProjectObject Obj, string Key, Vector3 value)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// The comparison is against the vector decoded by ReadVector3, which is the
					// zero vector when the stored text cannot be parsed.
					if (value != ReadVector3(Obj, Key))
					{
						// Replace
						XmlSerializer xml = new XmlSerializer(typeof(Vector3));
						// The vector is stored as the XmlSerializer text of a Vector3, which
						// ReadVector3 parses back; any other writer of this key must use the same
						// format.
						StringBuilder sb = new StringBuilder();
						xml.Serialize(new StringWriter(sb), value);
						Obj.Attributes.Add(Key, sb.ToString());
					}
					// No need to update if value is the same;
				}
				else
				{
					// Add
					XmlSerializer xml = new XmlSerializer(typeof(Vector3));
					StringBuilder sb = new StringBuilder();
					xml.Serialize(new StringWriter(sb), value);
					Obj.Attributes.Add(Key, sb.ToString());
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "WriteVector3 Attribute Key: " + Key, e.Message);
			}
		}

		public static Vector3 ReadVector3(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// A non-string value gives null here, and StringReader then throws, so the
					// zero vector is returned with a warning.
					String sData = Obj.Attributes[Key] as string;
					XmlSerializer xml = new XmlSerializer(typeof(Vector3));
					Vector3 value = (Vector3)xml.Deserialize(new StringReader(sData));
					return value;
				}
				else
				{
					return new Vector3(0.0, 0.0, 0.0);
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadVector3 Attribute Key: " + Key, e.Message);
				return new Vector3(0.0, 0.0, 0.0);;
			}
		}

		public static Vector3 ReadVector3(ProjectObject Obj, string Key, Vector3 Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					String sData = Obj.Attributes[Key] as string;
					XmlSerializer xml = new XmlSerializer(typeof(Vector3));
					Vector3 value = (Vector3)xml.Deserialize(new StringReader(sData));
					return value;
				}
				else
				{
					return Default;
				}
			}
			catch(Exception e)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Warning, "ReadVector3 Attribute Key: " + Key, e.Message);
				return Default;
			}
		}

		/// <summary>
		/// Unlike the accessors above, this check is not inside a try, so an exception from
		/// Obj.Attributes, for example with a null Obj, reaches the caller.
		/// </summary>
		public static bool RsProcessDefinitionIsPrivate(ProjectObject Obj)
		{
			if (Obj.Attributes.ContainsAttributeKey("Private"))
			{
				// Private process definition are flagged with "Private"="1"
				if (1 == (int)ObjAttributes.ReadInt(Obj, "Private", 0))
				{
					// Only an int value of 1 gives true. A value of 0, a value of 2, or a value
					// that is not a boxed int (which ReadInt logs and returns as 0) all give
					// false.
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
	}
}
