/*
 * One stored panel: its name, SelectedFaces string and painted area as attributes, and its
 * surfaces in a SelectedSurfaces list, all copied back onto the NodePanel on restore.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    [Serializable]
    public class SelectedPanel
    {
        private List<SelectedSurface> _surfacesList;

        [XmlArray("SelectedSurfaces")]
        public List<SelectedSurface> SurfacesList
        {
            get { return _surfacesList; }
            set { _surfacesList = value; }
        }

        private string _name;
        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _selectedFaces;
        [XmlAttribute("SelectedFaces")]
        public string SelectedFaces
        {
            get { return _selectedFaces; }
            set { _selectedFaces = value; }
        }

        /// <summary>
        /// Read from the PaintPanelArea attribute as an XML double, so the stored text must parse
        /// in that format.
        /// </summary>
        private double _panelArea;
        [XmlAttribute("PaintPanelArea")]
        public double PaintPanelArea
        {
            get { return _panelArea; }
            set { _panelArea = value; }
        }

        /// <summary>
        /// Parameterless constructor for XmlSerializer, which leaves SurfacesList null until a
        /// SelectedSurfaces element fills it; the name constructor starts it empty.
        /// </summary>
        public SelectedPanel()
        { }

        public SelectedPanel(string name)
        {
            if (_surfacesList == null)
            {
                _surfacesList = new List<SelectedSurface>();
            }
            _name = name;
        }
    }
}
