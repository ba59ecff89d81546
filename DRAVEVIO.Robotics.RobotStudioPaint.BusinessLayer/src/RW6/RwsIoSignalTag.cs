/*
 * Exposes one controller I/O signal as a server tag. The tag name supplies the signal name, the
 * signal is looked up asynchronously, and its Changed event keeps a cached value current and
 * raises data-changed notifications. Writes go straight to the signal, and reads return the cache.
 */
using DRAVEVIO.Robotics.RobApi2.IoSystem;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    class RwsIoSignalTag : RwsServerTag
    {
        private IoSignal _ioSignal;

        string _signalName;
        string _signalType;
        int m_exceptionCount = 0;
        private bool disposed;

        internal RwsIoSignalTag(RwsServer server, string tagName) : base(tagName, server)
        {
            // A name such as "X.DO.Sig1" gives type "DO" and signal "Sig1". With fewer than three
            // parts, both fields stay null.
            string[] parts = tagName.Split('.');
            if (parts.Length >= 3)
            {
                _signalType = parts[1];
                _signalName = parts[2];
            }
            CreateTag(null);
        }

        protected override void OnCreateTag()
        {
            // The returned task is not awaited, so _ioSignal may still be null right after
            // construction until the lookup completes.
            CreateIOSignal();
        }

        public override object Value
        {
            get
            {
                // Returns the cached value from the last lookup or Changed event. A write through
                // the setter shows up here only once the signal's Changed event fires.
                return _value;
            }
            set
            {
                try
                {
                    if (_ioSignal != null)
                    {
                        // A non-string value throws InvalidCastException, which is caught and
                        // logged instead of propagating.
                        _ioSignal.Value = (string)value;
                    }
                    else
                    {
                        Helper.OutputLog(RobotStudio.LogMessageSeverity.Information, string.Format("Unable to set IOSignal '{0}' since it is null", this.Name));
                    }
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }
            }
        }


        public override void SetValueNoChangeLogEntry(object value)
        {
            try
            {
                if (_ioSignal != null)
                {
                    _ioSignal.Value = (string)value;
                }
                else
                {
                    Helper.OutputLog(RobotStudio.LogMessageSeverity.Information, string.Format("Unable to set IOSignal '{0}' since it is null", this.Name));
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public override string Unit
        {
            get { return "N/A"; }
        }

        public override TagQuality Quality
        {
            get
            {
                if (_ioSignal != null)
                {
                    // A resolved signal reports Unknown; until the lookup succeeds the tag reports
                    // Unavailable.
                    return TagQuality.Unknown;
                }
                return TagQuality.Unavailable;
            }
        }

        public override TagType Type => GetSignalType(_ioSignal);

        public static TagType GetSignalType(IoSignal signal)
        {
            // The comparison is case-sensitive: a type of "DO" yields Digital, while "do", "AI" or
            // null yields Unknown.
            if (signal != null && signal.Type != null && signal.Type.StartsWith("D")) return TagType.Digital;

            return TagType.Unknown;
        }

        private async Task CreateIOSignal()
        {
            try
            {
                // Keeps a repeated call from looking up the signal again or subscribing to Changed
                // a second time.
                if (_ioSignal == null)
                {
                    _ioSignal = await _server.Connection.IoSystem.GetIoSignalAsync(_signalName);
                    if (this._ioSignal != null)
                    {
                        this._value = _ioSignal.Value;
                        this._ioSignal.Changed += _ioSignal_Changed;
                    }
                }
            }
            catch (Exception ex)
            {
                // The counter is shared with the change handler. Only counts 0, 1000, 2000 and so
                // on are logged, so a recurring failure logs once per thousand occurrences.
                if (m_exceptionCount++ % 1000 == 0)
                    Helper.ErrorLog(ex);
            }
        }

        private void _ioSignal_Changed(object sender, IoSignalChangedEventArgs e)
        {
            try
            {
                _value = _ioSignal.Value;
                this.FireDataChanged();
            }
            catch (Exception ex)
            {
                if (m_exceptionCount++ % 1000 == 0)
                    Helper.ErrorLog(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Later calls return at once, so the unsubscription and base.Dispose run only on the
            // first call.
            if (disposed) return;
            if (disposing)
            {
                if (_ioSignal != null)
                {
                    // Unsubscribing stops the signal from calling back into a disposed tag.
                    _ioSignal.Changed -= _ioSignal_Changed;
                    _ioSignal = null;
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }
    }
}
