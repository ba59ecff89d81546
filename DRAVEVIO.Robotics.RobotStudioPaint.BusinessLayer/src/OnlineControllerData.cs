/*
 * Holds one online controller inside a VirtualControllerData: its system name, system ID and
 * distribution type, which XmlSerializer writes as the XML attributes SystemName, SystemID and
 * DistributionType.
 */
using System.Xml.Serialization;
using System;
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Represents the online controllers within a virtual controller
    /// </summary>
    [Serializable]
    public class OnlineControllerData
    {
        private DistributionType m_distributionType;
        private string m_systemName = string.Empty;
        private string m_systemID = string.Empty;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the object from XML;
        /// the strings start empty and the distribution type at its enum default until attributes
        /// are read.
        /// </summary>
        public OnlineControllerData()
        {
        }

        public OnlineControllerData(string systemName, string systemID, DistributionType distributionType)
        {
            // Assigns through the properties, so the values land in the same fields that the XML
            // attributes read and write.
            SystemID = systemID;
            SystemName = systemName;
            this.DistributionType = distributionType;
        }

        /// <summary>
        /// Name of the online controllers
        /// </summary>
        [XmlAttribute("SystemName")]
        public string SystemName
        {
            get { return m_systemName; }
            set { m_systemName = value; }
        }

        /// <summary>
        /// ID of the online controllers
        /// </summary>
        [XmlAttribute("SystemID")]
        public string SystemID
        {
            get { return m_systemID; }
            set { m_systemID = value; }
        }       
        
        /// <summary>
        /// Distribution type 
        /// </summary>
        [XmlAttribute("DistributionType")]
        public DistributionType DistributionType
        {
            get { return m_distributionType; }
            set { m_distributionType = value; }
        }
        
    }
}
