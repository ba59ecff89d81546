using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.CmdService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PaintData", Namespace = "http://schemas.datacontract.org/2004/07/DRAVEVIO.Robotics.RobotStudioPaint.CmdService")]
    public class PaintData : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember]
        public int Operation { get; set; }
        [DataMember]
        public string User { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string RemoteUser { get; set; }
    }
}
