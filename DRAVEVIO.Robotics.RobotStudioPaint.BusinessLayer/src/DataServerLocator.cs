/*
 * ServerLocationData is a read-only record describing one discovered server. It holds the server's
 * type, protocol, name, host machine, data and alarm prog IDs and root, all fixed by the
 * constructor. ServerScanner is the abstract contract for finding such servers: given a node's IP
 * address, Scan returns one record per server found and leaves the discovery method to subclasses.
 */
using System.Data.OleDb;
using System.Net;
using System.Collections.Generic;

using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class ServerLocationData
    {
        private ServerTypes m_ServerType;
        private string m_Protocol;
        private string m_ServerName;
        private string m_HostMachine;
        private string m_DataProgId;
        private string m_AlarmProgId;
        private string m_Root;

        public ServerTypes ServerType { get { return m_ServerType; } }
        public string Protocol { get { return m_Protocol; } }
        public string ServerName { get { return m_ServerName; } }
        public string HostMachine { get { return m_HostMachine; } }
        public string DataProgId { get { return m_DataProgId; } }
        public string AlarmProgId { get { return m_AlarmProgId; } }
        public string Root { get { return m_Root; } }
        public ServerLocationData(ServerTypes serverType, string protocol, string serverName, string hostMachine, string dataProgId, string alarmProgId, string root)
        {
            m_ServerType = serverType;
            m_Protocol = protocol;
            m_ServerName = serverName;
            m_HostMachine = hostMachine;
            m_DataProgId = dataProgId;
            m_AlarmProgId = alarmProgId;
            m_Root = root;
        }

    }

    public abstract class ServerScanner
    {
        public abstract List<ServerLocationData> Scan(IPAddress node);

    }
}
