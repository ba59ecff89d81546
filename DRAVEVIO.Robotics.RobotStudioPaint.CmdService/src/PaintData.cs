/*
 * Request sent to SendOperation: the operation code, optional sign-in credentials, and the remote
 * user name used by login and ChangeRemoteUser.
 */
using System.Runtime.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.CmdService
{
    public class PaintData
    {
        [DataMember]
        public int Operation { get; set; }
        [DataMember]
        public string User { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string RemoteUser { get; set; }

        public PaintData()
        { }
    }
}
