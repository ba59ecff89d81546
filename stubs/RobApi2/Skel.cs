namespace DRAVEVIO.Robotics.RobApi2 { public class RobApi2Connection {} public class ConnectionChangedEventArgs : System.EventArgs {} public enum RobApi2ConnectionState {} }
namespace DRAVEVIO.Robotics.RobApi2.Paint { public class CommandResult {} public enum CommandResultCode {} public enum CommandId {} public enum ControllerState {} public class CycleLogEntry {} }
namespace DRAVEVIO.Robotics.RobApi2.IoSystem { public class IoSignal {} public class IoSignalChangedEventArgs : System.EventArgs {} }
namespace DRAVEVIO.Robotics.RobApi2.Mastership { public class MastershipResourceEventArgs : System.EventArgs {} }
