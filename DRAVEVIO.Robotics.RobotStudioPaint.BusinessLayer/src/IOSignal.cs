/*
 * A tag bound to one controller I/O signal. The tag name is split on dots: the second part is the
 * signal type and the third is the signal name, so "X.Digital.doValve" gives "Digital" and
 * "doValve"; with fewer than three parts both stay null. The constructor calls CreateTag, and the
 * OnCreateTag override looks up the signal on the server, caches its value and subscribes to its
 * Changed event. Each change then updates the cached value and fires a data change. Writes go
 * straight to the signal, and reads return the cached value. Dispose unsubscribes and asks the
 * server to remove the signal.
 */
using System;
using String = System.String;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.RobotStudio;

using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	internal class IOSignal : RABServerTag
	{
		private bool disposed = false;
		private DRAVEVIO.Robotics.Controllers.IOSystemDomain.Signal _ioSignal;
		private string _signalName;
		private string _signalType;
        /// <summary>
        /// Shared by the creation and change handlers to limit logging: only the first failure and
        /// every 1000th after it (count 0, 1000, 2000, ...) are logged.
        /// </summary>
        int m_exceptionCount = 0;

		internal IOSignal(RABServer server, string tagName):
			base(tagName, server)
		{
			string[] names = tagName.Split(new char[]{'.'});
			if(names.Length >= 3)
			{
				_signalType = names[1];
				_signalName = names[2];
			}

			CreateTag();
		}

		protected override void OnCreateTag()
		{
			CreateIOSignal();
		}

		private bool IsDigital()
		{
			return String.Compare(_signalType, "Digital", true) == 0;
		}

		public override object Value
		{
			get
			{
				return _value;
			}
			set
			{
				try
				{
					if(_ioSignal != null)
					{
						// The value is converted through double to float, so true becomes 1.0. The
						// cached _value is not changed here; it updates when the signal's Changed
						// event arrives.
						_ioSignal.Value = (float)Convert.ToDouble(value);
					}
					else
					{
						Helper.OutputLog(LogMessageSeverity.Error, _server.Name, String.Format("Unable to set IOSignal '{0}' since it is null", this.Name));
					}
				}
				catch(ModeRejectException e)
				{
					Helper.ErrorLog(e);
				}
				catch(Exception e)
				{
					Helper.ErrorLog(e);
				}
			}
		}

        /// <summary>
        /// Performs the same write and error handling as the Value setter.
        /// </summary>
        public override void SetValueNoChangeLogEntry(object value)
        {
            try
            {
                if (_ioSignal != null)
                {
                    _ioSignal.Value = (float)Convert.ToDouble(value);
                }
                else
                {
                    Helper.OutputLog(LogMessageSeverity.Error, _server.Name, String.Format("Unable to set IOSignal '{0}' since it is null", this.Name));
                }
            }
            catch (ModeRejectException e)
            {
                Helper.ErrorLog(e);
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }

		public override string Unit
		{
			get
			{
				    return "N/A";
			}
		}

		public override TagQuality Quality
		{
			get
			{
				if(_ioSignal != null)
				{
					SignalState state = _ioSignal.State;
					// Good and Bad map directly; any other signal quality becomes Unknown.
					// Unavailable means no signal was found.
					if(state.Quality == SignalQuality.Good)
						return TagQuality.Good;
					else if(state.Quality == SignalQuality.Bad)
						return TagQuality.Bad;
					else
						return TagQuality.Unknown;
				}
				else
					return TagQuality.Unavailable;
			}
		}

		public override TagType Type
		{
			get
			{
				// Reports Unknown when the signal was never found, because GetSignalType reads
				// signal.Type without a null check.
				if(_ioSignal == null)
					return TagType.Unknown;
				return GetSignalType(_ioSignal);
			}
		}

		public static TagType GetSignalType(Signal signal)
		{
			switch (signal.Type)
			{
				case SignalType.AnalogInput:
				case SignalType.AnalogOutput:
					return TagType.Analog;

				case SignalType.DigitalInput:
				case SignalType.DigitalOutput:
					return TagType.Digital;

				case SignalType.GroupInput:
				case SignalType.GroupOutput:
					return TagType.Group;

				default:
					return TagType.Unknown;
			}
		}

		#region event handler

		private void CreateIOSignal()
		{
			try
			{
				// This guard means repeated creation calls never subscribe to Changed twice.
				if (_ioSignal == null)
				{
					_ioSignal = _server.GetIoSignal(_signalName);
					if (_ioSignal != null)
					{
						_value = _ioSignal.Value;
						_ioSignal.Changed += new EventHandler<SignalChangedEventArgs>(m_IOSignal_Changed);
					}
				}
			}
			catch (Exception e)
			{
				// The increment is postfix, so the first exception is logged (count 0).
				if(m_exceptionCount++%1000 == 0)
					Helper.ErrorLog(e);
			}
		}

		private void m_IOSignal_Changed(object sender, SignalChangedEventArgs e)
		{
			try
			{
				// The cached value is set before FireDataChanged, so listeners that read Value see
				// the new state.
				_value = e.NewSignalState.Value;
				FireDataChanged();
			}
			catch(Exception exception)
			{
				if(m_exceptionCount++%1000 == 0)
					Helper.ErrorLog(exception);
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// Later calls return here, so base.Dispose runs only once.
			if(disposed)
			{
				return;
			}

			if(disposing && _ioSignal != null)
			{
				// A new delegate instance still removes the handler, because delegates compare
				// equal when their target and method match.
				_ioSignal.Changed -= new EventHandler<SignalChangedEventArgs>(m_IOSignal_Changed);
				_server.RemoveSignal(_signalName);
				_ioSignal = null;
			}
			disposed = true;
			base.Dispose (disposing);
		}	
	}
	
}
