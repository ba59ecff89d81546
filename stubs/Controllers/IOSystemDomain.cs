// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.Controllers): I/O system - signals that hold values and raise Changed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.Controllers.IOSystemDomain
{
    public enum SignalType { Unknown, DigitalInput, DigitalOutput, AnalogInput, AnalogOutput, GroupInput, GroupOutput }
    public enum SignalQuality { Good, Bad }

    [Flags]
    public enum IOFilterTypes { None = 0, Digital = 1, Analog = 2, Group = 4, Input = 8, Output = 16, All = 31 }

    public class SignalState
    {
        internal SignalState(float value) { Value = value; }
        public float Value { get; private set; }
        public SignalQuality Quality { get { return SignalQuality.Good; } }
    }

    public class SignalChangedEventArgs : EventArgs
    {
        internal SignalChangedEventArgs(SignalState state) { NewSignalState = state; }
        public SignalState NewSignalState { get; private set; }
    }

    /// <summary>The I/O domain of one controller connection.</summary>
    public class IOSystem
    {
        readonly Controller controller;
        internal IOSystem(Controller controller) { this.controller = controller; }

        /// <summary>The signal of that name, or null.</summary>
        public Signal GetSignal(string name)
        {
            controller.CheckConnected();
            SignalDevice s;
            lock (controller.System.Sync) controller.System.Signals.TryGetValue(name, out s);
            return s == null ? null : Signal.For(s);
        }

        /// <summary>The signals that match the filter: by kind (digital, analog, group) and by direction (input, output).</summary>
        public SignalCollection GetSignals(IOFilterTypes filter)
        {
            controller.CheckConnected();
            lock (controller.System.Sync)
                return new SignalCollection(controller.System.Signals.Values.Where(s => (Filter(s.Type) & filter) != 0).Select(Signal.For));
        }

        static IOFilterTypes Filter(SignalType type)
        {
            string t = type.ToString();
            return (t.StartsWith("Digital") ? IOFilterTypes.Digital : t.StartsWith("Analog") ? IOFilterTypes.Analog : t.StartsWith("Group") ? IOFilterTypes.Group : IOFilterTypes.None)
                | (t.EndsWith("Input") ? IOFilterTypes.Input : t.EndsWith("Output") ? IOFilterTypes.Output : IOFilterTypes.None);
        }
    }

    public class SignalCollection : IEnumerable<Signal>
    {
        readonly List<Signal> items;
        internal SignalCollection(IEnumerable<Signal> signals) { items = signals.ToList(); }
        public IEnumerator<Signal> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A handle on one signal of the device.</summary>
    public class Signal : IDisposable
    {
        internal readonly SignalDevice Device;
        EventHandler<SignalChangedEventArgs> changed;

        internal Signal(SignalDevice device) { Device = device; }

        internal static Signal For(SignalDevice device)
        {
            return device.Type == SignalType.DigitalInput || device.Type == SignalType.DigitalOutput ? new DigitalSignal(device) : new Signal(device);
        }

        public string Name { get { return Device.Name; } }
        public SignalType Type { get { return Device.Type; } }
        public SignalState State { get { return new SignalState(Device.Value); } }
        public float Value { get { return Device.Value; } set { Device.Set(value); } }

        public event EventHandler<SignalChangedEventArgs> Changed
        {
            add { if (changed == null) Device.Changed += OnChanged; changed += value; }
            remove { changed -= value; if (changed == null) Device.Changed -= OnChanged; }
        }

        void OnChanged(object sender, EventArgs e) { changed?.Invoke(this, new SignalChangedEventArgs(State)); }

        public void Dispose()
        {
            if (changed != null) Device.Changed -= OnChanged;
            changed = null;
        }

        public override string ToString() { return Name; }
    }

    public class DigitalSignal : Signal
    {
        internal DigitalSignal(SignalDevice device) : base(device) { }
        public int Get() { return (int)Device.Value; }
    }
}
