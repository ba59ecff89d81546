using System.Xml.Serialization;
using System;
using System.Collections.Generic;
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Represents the controller distribution object. Can have multiple virtual controllers
    /// </summary>
    [Serializable]
    public class DistributionData
    {
        //List of virtual controllers
        private List<VirtualControllerData> m_virtualControlleData;        
        /// <summary>
        /// Written as an XML attribute. It is an empty string unless set.
        /// </summary>
        private string m_name = string.Empty;

        /// <summary>
        /// Name of the distribution
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }       

        /// <summary>
        /// List of virtual controllers
        /// </summary>
        public List<VirtualControllerData> VirtualControllerData
        {
            get { return m_virtualControlleData; }
            set { m_virtualControlleData = value; }
        }        

        #region Constructor
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. The list is created here, so
        /// a new instance never has a null VirtualControllerData.
        /// </summary>
        public DistributionData()
        {
            m_virtualControlleData = new List<VirtualControllerData>(); 
        }
        
        #endregion
    }
}
