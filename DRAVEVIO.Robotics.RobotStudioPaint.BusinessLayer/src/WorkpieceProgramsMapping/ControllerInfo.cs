/*
 * Serializable controller record with a UniqueID written as an XML attribute and a list of module
 * records; the parameterless constructor leaves Modules null, while the named one starts it empty.
 */
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.WorkpieceProgramsMapping
{
    [System.Serializable()]
    public class ControllerInfo : BaseObject
    {
        public List<ModuleInfo> Modules { get; set; }
        [System.Xml.Serialization.XmlAttribute("UniqueID")]
        public string UniqueID { get; set; }

        public ControllerInfo()
        {

        }
        public ControllerInfo(string name, string uniqueID) : base(name)
        {
            Modules = new List<ModuleInfo>();
            UniqueID = uniqueID;
        }
    }
}
