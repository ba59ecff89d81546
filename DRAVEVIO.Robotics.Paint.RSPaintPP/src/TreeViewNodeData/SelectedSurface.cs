/*
 * One stored surface, identified by name and an optional UniqueId; restore looks it up by id when
 * one is present and by name otherwise.
 */
using System;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    [Serializable]
    public class SelectedSurface
    {
        private string surfaceName;
        /// <summary>
        /// Maps a child element named SelectedSurface; SaveInXml writes surfaces with no children,
        /// so this stays null for its output.
        /// </summary>
        [XmlElement("SelectedSurface")]
        public string SurfaceName
        {
            get { return surfaceName; }
            set { surfaceName = value; }
        }

        private string _name;
        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _uniqueId;
        [XmlAttribute("UniqueId")]
        public string UniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        public SelectedSurface()
        { }

        public SelectedSurface(string name)
        {
            _name = name;
        }
    }

}
