// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.Controllers): the controller connection, discovery, mastership and panel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DRAVEVIO.Robotics.Controllers.ConfigurationDomain;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics
{
    public class GeneralException : ApplicationException
    {
        public GeneralException(string message) : base(message) { }
    }
}

namespace DRAVEVIO.Robotics.Controllers
{
    public enum ControllerOperatingMode { ModeUnknown, Init, Auto, AutoChange, ManualReducedSpeed, ManualFullSpeed, ChangeMode, Transition, SysFail }
    public enum ControllerStartMode { Warm }
    public enum ControllerState { Unknown, MotorsOff, MotorsOn, GuardStop, EmergencyStop }
    public enum ConnectionType { RobotStudio }
    public enum Level { Unknown, CtrlReady, LevelMechanicalUnitSync }

    public class GenericControllerException : GeneralException
    {
        public GenericControllerException(string message) : base(message) { }
    }

    public class ModeRejectException : GenericControllerException
    {
        public ModeRejectException(string message) : base(message) { }
    }

    public class ConnectionChangedEventArgs : EventArgs
    {
        internal ConnectionChangedEventArgs(bool connected) { Connected = connected; }
        public bool Connected { get; private set; }
    }

    public abstract class NamedObject
    {
        public string Name { get; protected set; }
        public override string ToString() { return Name; }
    }

    public class UserInfo
    {
        public static readonly UserInfo DefaultUser = new UserInfo("Default User", "robotics");
        internal UserInfo(string name, string password) { Name = name; Password = password; }
        public string Name { get; private set; }
        internal string Password { get; private set; }
    }

    public class RobotWareOption
    {
        internal RobotWareOption(string description, IEnumerable<string> subOptions)
        {
            Description = description;
            SubOptions = new RobotWareOptionCollection(subOptions.Select(s => new RobotWareOption(s, new string[0])));
        }
        public string Description { get; private set; }
        public RobotWareOptionCollection SubOptions { get; private set; }
        public override string ToString() { return Description; }
    }

    public class RobotWareOptionCollection : IEnumerable<RobotWareOption>
    {
        readonly List<RobotWareOption> items;
        internal RobotWareOptionCollection(IEnumerable<RobotWareOption> options) { items = options.ToList(); }
        public int Count { get { return items.Count; } }
        public RobotWareOption this[int index] { get { return items[index]; } }
        public IEnumerator<RobotWareOption> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class RobotWare
    {
        internal RobotWare(ControllerSystem system)
        {
            Options = new RobotWareOptionCollection(system.Options.Select(o => new RobotWareOption(o.Key, o.Value)));
        }
        public RobotWareOptionCollection Options { get; private set; }
    }

    /// <summary>What the network scanner finds: one controller system.</summary>
    public class ControllerInfo
    {
        internal ControllerInfo(ControllerSystem system) { System = system; }
        internal ControllerSystem System { get; private set; }
        public Guid SystemId { get { return System.Id; } }
        public string SystemName { get { return System.Name; } }
        public string BaseDirectory { get { return System.BaseDirectory; } }
        /// <summary>
        /// This stub always reports the loopback address, whereas the library reports the network
        /// address at which the controller was found.
        /// </summary>
        public IPAddress IPAddress { get { return IPAddress.Loopback; } }
        public int WebServicesPort { get { return System.WebServicesPort; } }
        public override string ToString() { return SystemName; }
    }

    public static class ControllerFactory
    {
        public static Controller CreateFrom(ControllerInfo info) { return new Controller(info.SystemId); }
    }

    /// <summary>A connection to one controller system.</summary>
    public class Controller : IDisposable
    {
        internal readonly ControllerSystem System;
        bool disposed;

        public Controller(Guid systemId)
        {
            System = ControllerSystem.Get(systemId);
            System.ConnectionChanged += OnConnectionChanged;
            Rapid = new Rapid(this);
            IOSystem = new IOSystem(this);
            Configuration = new ConfigurationDatabase(this);
        }

        public static Controller Connect(Guid systemId, ConnectionType type, bool standalone)
        {
            return new Controller(systemId);
        }

        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;
        public Rapid Rapid { get; private set; }
        public IOSystem IOSystem { get; private set; }
        public ConfigurationDatabase Configuration { get; private set; }
        public bool Connected { get { return !disposed; } }
        public Guid SystemId { get { return System.Id; } }
        public string SystemName { get { return System.Name; } }
        public string Name { get { return System.Name; } }
        /// <summary>
        /// This is always loopback in this stub; the library gives the address of the controller
        /// the connection reaches.
        /// </summary>
        public IPAddress IPAddress { get { return IPAddress.Loopback; } }
        public RobotWare RobotWare { get { return new RobotWare(System); } }
        public Version RobotWareVersion { get { return System.RobotWareVersion; } }
        public ControllerOperatingMode OperatingMode { get { return System.Mode; } }
        public ControllerState State { get { return System.State; } }
        public Level RunLevel { get { return Connected ? Level.LevelMechanicalUnitSync : Level.Unknown; } }
        public UserInfo CurrentUser { get; private set; }
        public bool IsMaster { get { return System.RapidMaster == this && System.ConfigurationMaster == this; } }

        /// <summary>
        /// This stub accepts any user without checking the password, while the library refuses a
        /// logon whose credentials the controller does not accept.
        /// </summary>
        public void Logon(UserInfo user)
        {
            CheckConnected();
            CurrentUser = user;
        }

        public void Logoff() { CurrentUser = null; }

        public void Restart(ControllerStartMode mode)
        {
            CheckConnected();
            System.Restart();
        }

        internal void CheckConnected()
        {
            if (disposed) throw new GenericControllerException("The controller connection is closed.");
        }

        void OnConnectionChanged(object sender, ConnectionChangedEventArgs e)
        {
            ConnectionChanged?.Invoke(this, e);
        }

        public void Dispose()
        {
            if (disposed) return;
            System.ReleaseAll(this);
            System.ConnectionChanged -= OnConnectionChanged;
            disposed = true;
            ConnectionChanged?.Invoke(this, new ConnectionChangedEventArgs(false));
        }

        public override string ToString() { return Name; }
    }

    /// <summary>Write access to RAPID and/or configuration, held by one controller connection until released.</summary>
    public class Mastership : IDisposable
    {
        readonly Controller controller;
        readonly bool rapid, configuration;
        bool held;

        Mastership(Controller controller, bool rapid, bool configuration)
        {
            this.controller = controller;
            this.rapid = rapid;
            this.configuration = configuration;
            held = true;
        }

        public static Mastership Request(Controller controller) { return Take(controller, true, true); }
        public static Mastership Request(Rapid rapid) { return Take(rapid.Controller, true, false); }

        /// <summary>Requests are counted per connection, so this is Request: held until its dispose, kept while an outer request holds it.</summary>
        public static Mastership Ensure(Controller controller) { return Request(controller); }
        public static Mastership Ensure(Rapid rapid) { return Request(rapid); }

        static Mastership Take(Controller controller, bool rapid, bool configuration)
        {
            controller.CheckConnected();
            controller.System.RequestMaster(controller, rapid, configuration);
            return new Mastership(controller, rapid, configuration);
        }

        public bool IsMaster
        {
            get { return (!rapid || controller.System.RapidMaster == controller) && (!configuration || controller.System.ConfigurationMaster == controller); }
        }

        public void Request()
        {
            if (held && IsMaster) return;
            controller.System.RequestMaster(controller, rapid, configuration);
            held = true;
        }

        public void Release()
        {
            if (!held) return;
            held = false;
            controller.System.ReleaseMaster(controller, rapid, configuration);
        }

        public void Dispose() { Release(); }
    }

    /// <summary>The virtual FlexPendant's mode key.</summary>
    public class VirtualPanel : IDisposable
    {
        readonly Controller controller;
        VirtualPanel(Controller controller) { this.controller = controller; }
        public static VirtualPanel Attach(Controller controller)
        {
            controller.CheckConnected();
            return new VirtualPanel(controller);
        }

        public bool AcknowledgeModeChanges { get; set; }

        public void ChangeMode(ControllerOperatingMode mode)
        {
            if (mode != ControllerOperatingMode.Auto && mode != ControllerOperatingMode.ManualReducedSpeed && mode != ControllerOperatingMode.ManualFullSpeed)
                throw new ModeRejectException("The mode " + mode + " cannot be selected on the panel.");
            controller.System.Mode = mode;
        }

        public IAsyncResult BeginChangeOperatingMode(ControllerOperatingMode mode, AsyncCallback callback, object state)
        {
            Action change = () => ChangeMode(mode);
            return change.BeginInvoke(callback, state);
        }

        public void Dispose() { }
    }
}

namespace DRAVEVIO.Robotics.Controllers.ConfigurationDomain
{
    public class ConfigurationDatabase
    {
        readonly Controller controller;
        internal ConfigurationDatabase(Controller controller) { this.controller = controller; }
        public bool IsMaster { get { return controller.System.ConfigurationMaster == controller; } }
    }
}

namespace DRAVEVIO.Robotics.Controllers.Discovery
{
    public enum NetworkScannerSearchCriterias { Virtual }

    /// <summary>Finds the controller systems under the device root folder (all virtual).</summary>
    public class NetworkScanner
    {
        static readonly List<string> remoteControllers = new List<string>();
        List<ControllerInfo> found = new List<ControllerInfo>();

        /// <summary>Remembers an address to look at in later scans; a stand-in system answers only on the loopback address.</summary>
        public static void AddRemoteController(string address)
        {
            lock (remoteControllers) if (!remoteControllers.Contains(address)) remoteControllers.Add(address);
        }

        public void Scan()
        {
            found = ControllerSystem.Scan().Select(s => new ControllerInfo(s)).ToList();
        }

        public ControllerInfo[] GetControllers(NetworkScannerSearchCriterias criteria)
        {
            // The criteria argument is ignored and every scanned system is returned; the library
            // returns only the controllers that match the given criteria.
            return found.ToArray();
        }
    }
}
