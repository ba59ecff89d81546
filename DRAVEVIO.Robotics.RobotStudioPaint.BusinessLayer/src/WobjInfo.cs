/*
 * Pairs a work-object value with a module name; both are set once in the constructor and exposed
 * through read-only properties.
 */
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class WobjInfo
    {
        public string ModuleName { get { return m_moduleName; } }
        public WobjData WobjData { get { return m_wobjData; } }

        public WobjInfo(string moduleName, WobjData wobjData)
        {
            m_moduleName = moduleName;
            m_wobjData = wobjData;
        }

        private string m_moduleName;
        private WobjData m_wobjData;
    }
}
