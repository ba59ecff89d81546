using System.Collections.Generic;
using System.Xml.Serialization;
using System;
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Represents the Virtual controller distribution object.
    /// </summary>
    [Serializable]
    public class VirtualControllerData
    {        
        private List<OnlineControllerData> m_onlineControllerData;
        /// <summary>
        /// Instances built by XmlSerializer keep PROGRAMBRUSHSYSTEM when the attribute is absent.
        /// </summary>
        private FileMapType m_fileMapType = FileMapType.PROGRAMBRUSHSYSTEM;
        private string m_uniqueID = string.Empty;

        /// <summary>
        /// Used by XmlSerializer. It creates every list, so none is null after default
        /// construction.
        /// </summary>
        public VirtualControllerData()
        {
            m_onlineControllerData = new List<OnlineControllerData>();            
            SelectedPrograms = new List<string>();            
            SeletedBrushes = new List<string>();         
            SelectedSystemFiles = new List<string>();   
        }

        public VirtualControllerData(string uniqueID, FileMapType mapType)
        {
            UniqueID = uniqueID;
            FileMapType = mapType;
            OnlineControllerData = new List<OnlineControllerData>();
            SelectedPrograms = new List<string>();
            SeletedBrushes = new List<string>();
            SelectedSystemFiles = new List<string>();
        }

        /// <summary>
        /// Has no XmlAttribute, so this list is written as child elements.
        /// </summary>
        public List<OnlineControllerData> OnlineControllerData
        {
            get { return m_onlineControllerData; }
            set { m_onlineControllerData = value; }
        }
                
        /// <summary>
        /// Unique ID for the virtual controller
        /// </summary>
        [XmlAttribute("UniqueID")]
        public string UniqueID
        {
            get { return m_uniqueID; }
            set { m_uniqueID = value; }
        }
        
        /// <summary>
        /// FileMapType of the virtual controller
        /// </summary>
        [XmlAttribute("FileMapType")]
        public FileMapType FileMapType
        {
            get { return m_fileMapType; }
            set { m_fileMapType = value; }
        }
        

        #region "SelectedOptions"

        /// <summary>
        /// List of programs selected for the virtual controller
        /// </summary>
        public List<string> SelectedPrograms
        {
            get;
            set;
        }

        /// <summary>
        /// List of brushes selected for the virtual controller
        /// </summary>
        public List<string> SeletedBrushes
        {
            // The XML element name follows the property name as spelt. Renaming it changes the
            // XML, and older files would no longer fill this list.
            get;
            set;
        }

        /// <summary>
        /// List of System files selected for the virtual controller
        /// </summary>
        public List<string> SelectedSystemFiles
        {
            get;
            set;
        }        
        #endregion
    }
    
}
