namespace DRAVEVIO.Robotics.Controllers {
public class Controller {} public class ControllerFactory {} public class ControllerInfo {} public enum ControllerOperatingMode {} public enum ControllerStartMode {}
public enum ControllerState {} public class ConnectionChangedEventArgs : System.EventArgs {} public class GenericControllerException : System.Exception {}
public class ModeRejectException : System.Exception {} public class UserInfo {} public class RobotWareOption {} public class RobotWareOptionCollection {}
public class Mastership {} public enum ConnectionType {} public class VirtualPanel {} public class NamedObject {}
}
namespace DRAVEVIO.Robotics.Controllers.RapidDomain {
public class Task {} public class Module {} public class Routine {} public class RapidData {} public class RapidSymbol {} public class RapidSymbolSearchProperties {}
public enum SymbolSearchMethod {} public enum SymbolTypes {} public class DataValueChangedEventArgs : System.EventArgs {} public class ProgramPositionEventArgs : System.EventArgs {}
public enum ExecutionStatus {} public class RapidSymbolNotFoundException : System.Exception {} public class RapidTaskNotFoundException : System.Exception {}
public class RapidModuleNotFoundException : System.Exception {} public class RapidDataFormatException : System.Exception {} public enum RapidLoadMode {}
public class ArrayData {} public enum ArrayModes {} public interface IRapidData {} public class UserDefined {} public struct Num {} public struct Bool {} public struct String {}
public struct RobTarget {} public struct JointTarget {} public struct WobjData {} public struct Orient {} public struct Pos {} public struct ToolData {}
}
namespace DRAVEVIO.Robotics.Controllers.IOSystemDomain {
public class Signal {} public class DigitalSignal : Signal {} public class SignalCollection {} public enum IOFilterTypes {} public class SignalChangedEventArgs : System.EventArgs {}
public class SignalState {} public enum SignalQuality {} public enum SignalType {}
}
namespace DRAVEVIO.Robotics.Controllers.Discovery { public class NetworkScanner {} public enum NetworkScannerSearchCriterias {} }
namespace DRAVEVIO.Robotics.Controllers.PC { public class _X{} }
namespace DRAVEVIO.Robotics.Controllers.PCInterface { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.PanelDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.MotionDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.EventLogDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.ConfigurationDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.ProcessDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.PaintDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.ParameterDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.ProgramEditorDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.UserDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.FileSystemDomain { class _X{} }
namespace DRAVEVIO.Robotics.Controllers.ExtensionMethods { class _X{} }
