using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.CmdService
{

    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "CmdControlServiceResult", Namespace = "http://schemas.datacontract.org/2004/07/DRAVEVIO.Robotics.RobotStudioPaint.CmdService")]
    public class CmdControlServiceResult : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public int Result { get; set; }
    }
}
