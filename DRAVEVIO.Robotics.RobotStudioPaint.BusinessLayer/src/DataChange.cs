/*
 * Read-only pair of a timestamp and an arbitrary value, both fixed by the constructor.
 */
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	public class DataChange
	{
		public DataChange(DateTime timestamp, object value)
		{
			_timestamp = timestamp;
			_value = value;
		}

		public DateTime Timestamp
		{
			get{return _timestamp;}
		}

		public object Value
		{
			get{return _value;}
		}

		private DateTime _timestamp;
		private object _value;
	}
}
