/*
 * Serves as the base for data-server tags: it stores a name and values, raises change
 * notifications, hands jobs to an optional ICallback server and compares values of mixed types.
 * Subscribing to OnDataChanged runs FireDataChanged at once, so a new subscriber is told of a
 * value that differs from the last notified one. Bulk-change subscription calls SubscribeBulk when
 * the first handler is added and UnSubscribeBulk after the last is removed, which lets derived
 * tags start and stop a bulk feed. Comparisons treat strings such as true, 1 and 0.0 as booleans,
 * so tags of different value types can be checked for equality.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	using DRAVEVIO.Robotics.RobotStudio;
	using DRAVEVIO.Robotics.RobotStudioPaint.Common;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Server Tag Base 
	/// </summary>
	public abstract class ServerTagBase : IDataServerTag
	{
		private string _name;
		protected object _value;
		/// <summary>
		/// Holds the value as of the last FireDataChanged that saw a change; it is used to suppress
		/// repeat notifications.
		/// </summary>
		protected object _lastValue;
		private bool _disposed = false;

		#region ServerTagBase Constructor

		public ServerTagBase(string name, ICallback callback)
			: this(name)
		{
			_server = callback;
		}

		public ServerTagBase(string name)
		{
			_name = name;
		}

		#endregion ServerTagBase Constructor

		public abstract object Value
		{
			get;
			set;
		}

		#region OnDataChanged

		public virtual event DataChangeCallback OnDataChanged
		{
			add
			{
				_onDataChanged += value;
				// Notifies at once; when Value is the same reference as _lastValue, nothing is
				// raised.
				FireDataChanged();
			}
			remove
			{
				_onDataChanged -= value;
			}
		}

		private event DataChangeCallback _onDataChanged;
		private event DataChangeBulkCallback _onDataBulkChanged;

		public event DataChangeBulkCallback OnDataBulkChanged
		{
			add
			{
				// Checked before adding, so SubscribeBulk runs only for the first handler.
				if (_onDataBulkChanged == null || _onDataBulkChanged.GetInvocationList().Length < 1)
					SubscribeBulk();
				_onDataBulkChanged += value;
			}
			remove
			{
				_onDataBulkChanged -= value;
				// Checked after removing, so UnSubscribeBulk runs once no handler is left.
				if (_onDataBulkChanged == null || _onDataBulkChanged.GetInvocationList().Length < 1)
					UnSubscribeBulk();
			}
		}

		#endregion OnDataChanged

		public string Name
		{
			get { return _name; }
		}
		/// <summary>
		/// Value unit
		/// </summary>
		public abstract string Unit
		{
			get;
		}
		/// <summary>
		/// Value Quality
		/// </summary>
		public abstract TagQuality Quality
		{
			get;
		}
		/// <summary>
		/// From Server
		/// </summary>
		public virtual string ConnectionName
		{
			get { return null; }
		}

		#region Server Update functions

		ICallback _server;

		protected virtual void AddCallback(Action job)
		{
			// Jobs passed in after disposal are dropped silently.
			if (_disposed == true)
				return;

			// Tags built without an ICallback throw here instead of passing the job on.
			if (_server != null)
			{
				_server.CallbackIn(job);
			}
			else
				throw new Exception("ICallback is null not possible to do AddCallback. Add ICallback on constructor");
		}

		#endregion Server Update functions

		public virtual DateTime? TimeStamp
		{
			get { return null; }
		}

		public virtual TimeSpan? Age
		{
			get { return null; }
		}

		public virtual TagType Type
		{
			get { return TagType.Unknown; }
		}

		public int CompareTo(object oldValue, object newValue)
		{
			// Stays -1 when either value is null, so a null never compares equal, not even to
			// another null.
			int retVal = -1;
			try
			{
				if ((newValue != null) && (oldValue != null))
				{
					#region Value.Type == int
					// The branch is chosen by the runtime type of oldValue first, and newValue is
					// converted to that type, e.g. old int 5 and new string "5" give
					// 5.CompareTo(5) = 0.
					if (oldValue is int)
					{
						retVal = ((int)oldValue).CompareTo(Convert.ToInt32(newValue));
					}
					#endregion Value.Type == int
					#region Value.Type == uint
					else if (oldValue is uint)
					{
						retVal = ((uint)oldValue).CompareTo(Convert.ToUInt32(newValue));
					}
					#endregion Value.Type == uint
					#region Value.Type == double
					else if (oldValue is double)
					{
						retVal = ((double)oldValue).CompareTo(Convert.ToDouble(newValue));
					}
					#endregion Value.Type == double
					#region Value.Type == float
					else if (oldValue is float)
					{
						if (newValue is string)
						{
							// A float compared to a non-numeric string falls back to booleans: old
							// 1f prints as 1 and new "true" both become true, giving 0.
							if (!float.TryParse(newValue.ToString(), out float result))
							{
								bool o = ToBool(oldValue.ToString());
								bool p = ToBool(newValue as string);
								retVal = o.CompareTo(p);
							}
							else
								retVal = ((float)oldValue).CompareTo((float)Convert.ToDouble(newValue));
						}
						else
							retVal = ((float)oldValue).CompareTo((float)Convert.ToDouble(newValue));
					}
					#endregion Value.Type == float
					#region Value.Type == string
					else if (oldValue is string)
					{
						// Boolean-like strings compare as booleans, e.g. "True" against "1" gives
						// 0; other strings compare case-insensitively, so "ABC" equals "abc".
						if (newValue is bool)
						{
							retVal = ToBool(oldValue as string).CompareTo((bool)newValue);
						}
						else if (IsBool(oldValue as string))
						{
							if (newValue is string)
								retVal = ToBool(oldValue as string).CompareTo(ToBool(newValue as string));
							else
								retVal = ToBool(oldValue as string).CompareTo(Convert.ToBoolean(newValue));
						}
						else
							retVal = oldValue.ToString().ToLower().CompareTo(newValue.ToString().ToLower());
					}
					#endregion Value.Type == string
					#region Value.Type == bool
					else if (oldValue is bool)
					{
						if (newValue is string)
						{
							retVal = ((bool)oldValue).CompareTo(ToBool(newValue as string));
						}
						else
							retVal = ((bool)oldValue).CompareTo(Convert.ToBoolean(newValue));
					}
					#endregion Value.Type == bool
					#region newValue.Type == bool
					else if (newValue is bool)
					{
						// Reached only when oldValue is none of the types handled above, e.g. a
						// long compared with a bool.
						if (oldValue is string)
						{
							retVal = ToBool(oldValue as string).CompareTo((bool)newValue);
						}
						else
						{
							retVal = Convert.ToBoolean(oldValue).CompareTo((bool)newValue);
						}
					}
					#endregion newValue.Type == bool
					#region newValue.Type == string
					else if (newValue is string)
					{
						// An old value whose text is true or false compares as a boolean against
						// the new string; any other old value compares as lower-case text.
						if ((oldValue.ToString().ToLower() == "false") || (oldValue.ToString().ToLower() == "true"))
						{
							bool boolNew = ToBool((string)newValue);
							bool boolOld = ToBool(oldValue.ToString().ToLower());
							// The operands follow the same order as the other branches.
							retVal = boolOld.CompareTo(boolNew);
						}
						else
							retVal = oldValue.ToString().ToLower().CompareTo(newValue.ToString().ToLower());
					}
					#endregion newValue.Type == string
					#region Default
					else
						retVal = oldValue.ToString().ToLower().CompareTo(newValue.ToString().ToLower());
					#endregion Default
				}
			}
			#region Exception
			catch (Exception e)
			{
				Helper.ErrorLog(e);
				Helper.OutputLog(LogMessageSeverity.Error, this.Name, String.Format("CompareValue between ServerTag type {0} and type {1} failed", oldValue.GetType().ToString(), newValue.GetType()));

				// Any conversion failure, such as a FormatException from ToBool or Convert, is
				// logged and rethrown to the caller.
				throw;
			}
			#endregion Exception
			return retVal;
		}

		public int CompareTo(object value)
		{
			return CompareTo(this.Value, value);
		}

		public bool CompareValue(object value)
		{
			// Equality means CompareTo returns 0, so a null on either side makes this false.
			return (CompareTo(value) == 0);
		}

		private bool TryToBool(string value, ref bool boolValue)
		{
			value = value.Trim().ToLower();

			switch (value)
			{
				case "false":
				case "0":
				case "0.0":
					boolValue = false;
					return true;

				case "true":
				case "1":
				case "1.0":
					boolValue = true;
					return true;

				default:
					return false;
			}
		}

		protected bool IsBool(string value)
		{
			value = value.ToLower();
			return (value == "true" || value == "false" || value == "0" || value == "0.0" || value == "1" || value == "1.0");
		}

		protected bool ToBool(string value)
		{
			bool retVal = false;
			// Input is trimmed and lower-cased, and an empty string counts as false; anything
			// outside the listed forms throws a FormatException naming the tag.
			value = value.Trim().ToLower();

			switch (value)
			{
				case "0":
				case "0.0":
				case "false":
				case "":
					retVal = false;
					break;

				case "1":
				case "1.0":
				case "true":
					retVal = true;
					break;

				default:
					throw new FormatException(String.Format("{0}: ToBool({1}), '{1}' is not a valid boolean", this.Name, value));
			}

			return retVal;
		}

		public void FireDataChanged()
		{
			// The object != operator compares references, so equal values that were boxed
			// separately still count as a change.
			if (_lastValue != Value)
			{
				if (_onDataChanged != null)
					_onDataChanged.Invoke(this);
				_lastValue = Value;
			}
		}

		public void FireDataBulkChanged(IList<DataChange> changes)
		{
			// Null change lists are ignored.
			if (_onDataBulkChanged != null && changes != null)
				_onDataBulkChanged.Invoke(this, changes);
		}

		public virtual void SubscribeBulk() { }

		public virtual void UnSubscribeBulk() { }

		public abstract void SetValueNoChangeLogEntry(object value);

		public string ValueToString()
		{
			return Value.ToString();
		}

		public string ValueToString(string format)
		{
			// The format applies only to float and double values; other types ignore it and use
			// ToString().
			if (Value is float)
			{
				return ((float)Value).ToString(format);
			}

			if (Value is double)
			{
				return ((double)Value).ToString(format);
			}

			return ValueToString();
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
				return;

			_disposed = true;

			if (disposing)
			{
				// Drops the callback server on explicit disposal; AddCallback already returns
				// early once _disposed is set.
				_server = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
