/*
 * Root of the deserialized selection: XmlSerializer reads the SelectedWorkPieces element into this
 * class and adds each SelectedMeshedWP to MeshedWPList.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    [XmlRoot("SelectedWorkPieces")]
    public class SelectedWorkPieces
    {
        private List<SelectedMeshedWP> _mesheWPList;

        [XmlArray("SelectedMeshedWPs")]
        public List<SelectedMeshedWP> MeshedWPList
        {
            get { return _mesheWPList; }
        }

        private string _name;
        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Creating the list here keeps the getter-only MeshedWPList non-null, so the serializer
        /// can add to it; the resource default for Name is replaced by the name attribute when
        /// present.
        /// </summary>
        public SelectedWorkPieces()
        {
            if (_mesheWPList == null)
            {
                _mesheWPList = new List<SelectedMeshedWP>();
            }
            Name = ResManager.GetString("TXT_SEPARATED_WORKPIECE");
        }
    }
}
