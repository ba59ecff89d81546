// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.RobApi2): a connection to the controller device, found by its web services port.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobApi2.IoSystem;
using DRAVEVIO.Robotics.RobApi2.Mastership;
using DRAVEVIO.Robotics.RobApi2.Paint;

namespace DRAVEVIO.Robotics.RobApi2
{
    public enum RobApi2ConnectionState { Disconnected, Connected }

    public class ConnectionChangedEventArgs : EventArgs
    {
        internal ConnectionChangedEventArgs(RobApi2ConnectionState state) { ConnectionState = state; }
        public RobApi2ConnectionState ConnectionState { get; private set; }
    }

    /// <summary>A connection to the controller system whose web services port is in the address "host:port".</summary>
    public class RobApi2Connection : IDisposable
    {
        ControllerSystem system;

        public RobApi2Connection(string address, string user, string password)
        {
            Address = address;
            User = user;
            int colon = address.LastIndexOf(':'), port;
            if (colon > 0 && int.TryParse(address.Substring(colon + 1), out port)) system = ControllerSystem.ByPort(port);
            if (system != null) system.ConnectionChanged += OnSystemConnectionChanged;
            Controller = new ControllerService(this);
            Rapid = new RapidService(this);
            Mastership = new MastershipService(this);
            Paint = new PaintService(this);
            IoSystem = new IoSystemService(this);
        }

        internal string Address { get; private set; }
        internal string User { get; private set; }
        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;
        public ControllerService Controller { get; private set; }
        public RapidService Rapid { get; private set; }
        public MastershipService Mastership { get; private set; }
        public PaintService Paint { get; private set; }
        public IoSystemService IoSystem { get; private set; }

        internal ControllerSystem System
        {
            get
            {
                if (system == null) throw new InvalidOperationException("No controller answers at " + Address + ".");
                return system;
            }
        }

        void OnSystemConnectionChanged(object sender, Controllers.ConnectionChangedEventArgs e)
        {
            ConnectionChanged?.Invoke(this, new ConnectionChangedEventArgs(e.Connected ? RobApi2ConnectionState.Connected : RobApi2ConnectionState.Disconnected));
        }

        public void Dispose()
        {
            if (system == null) return;
            system.ReleaseAll(this);
            system.ConnectionChanged -= OnSystemConnectionChanged;
            system = null;
            ConnectionChanged?.Invoke(this, new ConnectionChangedEventArgs(RobApi2ConnectionState.Disconnected));
        }
    }

    public class ControllerService
    {
        readonly RobApi2Connection connection;
        internal ControllerService(RobApi2Connection connection) { this.connection = connection; }

        public Task<bool> Restart()
        {
            return Task.Run(() => { connection.System.Restart(); return true; });
        }
    }

    public class RapidService
    {
        internal RapidService(RobApi2Connection connection) { Execution = new ExecutionService(connection); }
        public ExecutionService Execution { get; private set; }
    }

    public class ExecutionService
    {
        readonly RobApi2Connection connection;
        internal ExecutionService(RobApi2Connection connection) { this.connection = connection; }

        /// <summary>Starts RAPID; false unless the controller is in Auto.</summary>
        public Task<bool> Start()
        {
            return Task.Run(() =>
            {
                if (connection.System.Mode != ControllerOperatingMode.Auto) return false;
                connection.System.SetExecution(Controllers.RapidDomain.ExecutionStatus.Running);
                return true;
            });
        }
    }
}

namespace DRAVEVIO.Robotics.RobApi2.Mastership
{
    public class MastershipService
    {
        internal MastershipService(RobApi2Connection connection) { Rapid = new MastershipResource(connection); }
        public MastershipResource Rapid { get; private set; }
    }

    /// <summary>RAPID mastership as this connection sees it.</summary>
    public class MastershipResource
    {
        readonly RobApi2Connection connection;
        readonly List<EventHandler<MastershipResourceEventArgs>> handlers = new List<EventHandler<MastershipResourceEventArgs>>();
        internal MastershipResource(RobApi2Connection connection) { this.connection = connection; }

        public bool Holdmastership { get { return connection.System.RapidMaster == connection; } }
        /// <summary>Where the holder runs: this machine for any holder, empty when nobody holds it.</summary>
        public string Location { get { return connection.System.RapidMaster == null ? "" : Environment.MachineName; } }
        /// <summary>The user of the holding connection.</summary>
        public string Application
        {
            get
            {
                object holder = connection.System.RapidMaster;
                var r = holder as RobApi2Connection;
                var c = holder as Controller;
                return r != null ? r.User : c != null && c.CurrentUser != null ? c.CurrentUser.Name : "";
            }
        }

        public Task AddHandlerToChangedEvent(EventHandler<MastershipResourceEventArgs> handler)
        {
            lock (handlers)
            {
                if (handlers.Count == 0) connection.System.MastershipChanged += OnChanged;
                handlers.Add(handler);
            }
            return Task.FromResult(0);
        }

        public Task RemoveHandlerToChangedEvent(EventHandler<MastershipResourceEventArgs> handler)
        {
            lock (handlers)
            {
                if (handlers.Remove(handler) && handlers.Count == 0) connection.System.MastershipChanged -= OnChanged;
            }
            return Task.FromResult(0);
        }

        /// <summary>The state is read live from the controller, so there is nothing to refresh; it only checks the connection.</summary>
        public Task ForceUpdate()
        {
            return Task.FromResult(connection.System);
        }

        void OnChanged(object sender, EventArgs e)
        {
            EventHandler<MastershipResourceEventArgs>[] list;
            lock (handlers) list = handlers.ToArray();
            foreach (var h in list) h(this, new MastershipResourceEventArgs(this));
        }
    }

    public class MastershipResourceEventArgs : EventArgs
    {
        internal MastershipResourceEventArgs(MastershipResource resource) { MastershipResource = resource; }
        public MastershipResource MastershipResource { get; private set; }
    }
}

namespace DRAVEVIO.Robotics.RobApi2.IoSystem
{
    public class IoSystemService
    {
        readonly RobApi2Connection connection;
        internal IoSystemService(RobApi2Connection connection) { this.connection = connection; }

        public Task<List<IoSignal>> GetSignalsAsync()
        {
            return Task.Run(() => { lock (connection.System.Sync) return connection.System.Signals.Values.Select(s => new IoSignal(s)).ToList(); });
        }

        /// <summary>The signal of that name, or null.</summary>
        public Task<IoSignal> GetIoSignalAsync(string name)
        {
            return Task.Run(() =>
            {
                SignalDevice s;
                lock (connection.System.Sync) connection.System.Signals.TryGetValue(name, out s);
                return s == null ? null : new IoSignal(s);
            });
        }
    }

    /// <summary>A signal; its value travels as text.</summary>
    public class IoSignal
    {
        readonly SignalDevice device;
        EventHandler<IoSignalChangedEventArgs> changed;
        internal IoSignal(SignalDevice device) { this.device = device; }

        public string Name { get { return device.Name; } }
        /// <summary>The type code: DI, DO, AI, AO, GI or GO.</summary>
        public string Type { get { return device.TypeCode; } }
        public string Value
        {
            get { return device.Value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
            set { device.Set(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture)); }
        }

        public event EventHandler<IoSignalChangedEventArgs> Changed
        {
            add { if (changed == null) device.Changed += OnChanged; changed += value; }
            remove { changed -= value; if (changed == null) device.Changed -= OnChanged; }
        }

        void OnChanged(object sender, EventArgs e) { changed?.Invoke(this, new IoSignalChangedEventArgs()); }
    }

    public class IoSignalChangedEventArgs : EventArgs { }
}
