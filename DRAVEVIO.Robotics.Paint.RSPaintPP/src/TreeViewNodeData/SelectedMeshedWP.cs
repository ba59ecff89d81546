/*
 * One stored workpiece with its name, optional UniqueId and panels, filled by XmlSerializer from a
 * SelectedMeshedWP element; an empty or missing id makes restore fall back to matching by name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    [Serializable]
    public class SelectedMeshedWP
    {
        private List<SelectedPanel> _panelList;
        [XmlArray("SelectedPanels")]
        public List<SelectedPanel> PanelList
        {
            get { return _panelList; }
            set { _panelList = value; }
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

        /// <summary>
        /// Used by the serializer; PanelList stays null here until the serializer fills it from a
        /// SelectedPanels element.
        /// </summary>
        public SelectedMeshedWP()
        { }
        /// <summary>
        /// Starts PanelList as an empty list rather than null.
        /// </summary>
        public SelectedMeshedWP(string name)
        {
            if (_panelList == null)
            {
                _panelList = new List<SelectedPanel>();
            }
            _name = name;
        }
    }
}
