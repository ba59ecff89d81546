/*
 * Holds paint material records and a collection of them shaped for XmlSerializer. Each record
 * carries a number, name, group and physical values. The collection root is written as
 * PaintSpecifications, with one PaintSpecification element per record. The collection keeps
 * PaintNumber unique on insertion by scanning the existing records before adding, and errors
 * during insertion are logged through PaintAddin.OutputLog instead of thrown. Records are built
 * empty, from all nine values, or from a fixed sample set, and Update rewrites every field in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    #region PaintSpecifications
    /// <summary>
    /// The root element name is fixed here, so files written and read by XmlSerializer use
    /// PaintSpecifications as their top element.
    /// </summary>
    [XmlRoot("PaintSpecifications")]
    public class PaintSpecifications
    {
        /// <summary>
        /// Created in the constructor and never replaced, so every caller and the deserializer work
        /// on this one list.
        /// </summary>
        private List<PaintSpecification> _listPaintSpecification;
        /// <summary>
        /// The property has only a getter, so XmlSerializer fills it by adding items to the
        /// existing list, which is why the constructor must create the list first. Items appear as
        /// PaintSpecification elements inside a ListPaintSpecification wrapper element.
        /// </summary>
        [XmlArrayItem("PaintSpecification")]
        public List<PaintSpecification> ListPaintSpecification
        {
            get { return _listPaintSpecification; }
        }

        public PaintSpecifications()
        {
            if (_listPaintSpecification == null)
                _listPaintSpecification = new List<PaintSpecification>();
        }

        /// <summary>
        /// Passes straight to the list, so an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public PaintSpecification this[int index]
        {
            get { return ListPaintSpecification[index]; }
        }

        public int Count
        {
            get { return ListPaintSpecification.Count; }
        }

        /// <summary>
        /// Adds the record only if no existing one has the same PaintNumber, and a duplicate is
        /// dropped without notice. For example, with record 50 already present, adding another 50
        /// leaves Count unchanged and keeps the first record's values.
        /// </summary>
        public void AddPaintSpecification(PaintSpecification newPaintSpecification)
        {
            try
            {
                if (!ContainsPaintSpecification(newPaintSpecification))
                    ListPaintSpecification.Add(newPaintSpecification);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "PaintSpecification:AddPaintSpecification", ex.Message);
            }
        }

        /// <summary>
        /// Linear scan that compares PaintNumber only; names and the other values play no part. If
        /// the scan fails it returns false after logging.
        /// </summary>
        private bool ContainsPaintSpecification(PaintSpecification newPaintSpecification)
        {
            bool found = false;
            try
            {
                foreach (PaintSpecification obj in ListPaintSpecification)
                {
                    if (obj.PaintNumber == newPaintSpecification.PaintNumber)
                    {
                        found = true;
                        break;
                    }
                }
                return found;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "PaintSpecification:ContainsPaintSpecification", ex.Message);
                return found;
            }
        }

        /// <summary>
        /// PaintSpecification does not override Equals, so this matches by reference: a different
        /// object with the same PaintNumber is not removed.
        /// </summary>
        public void Remove(PaintSpecification oldPaintSpecification)
        {
            if (ListPaintSpecification.Contains(oldPaintSpecification))
                ListPaintSpecification.Remove(oldPaintSpecification);
        }
    }
    #endregion

    #region PaintSpecification
    /// <summary>
    /// The XmlAttribute and XmlElement marks below decide the XML form: PaintNumber is written as
    /// an attribute of each record and every other property as a child element.
    /// </summary>
    [Serializable]
    public class PaintSpecification
    {
        private int _PaintNumber;
        private string _PaintName = null;
        private string _PaintGroup = null;
        private int _PaintNominalThickness;
        private double _PaintWetDensity;
        private double _PaintDryDensity;
        private double _PaintWeightContents;
        private double _PaintVolumeContents;
        private double _PaintViscosity;

        #region Properties
        [XmlAttribute("PaintNumber")]
        public int PaintNumber
        {
            get { return _PaintNumber; }
            set { _PaintNumber = value; }
        }

        [XmlElement("PaintName")]
        public string PaintName
        {
            get { return _PaintName; }
            set { _PaintName = value; }
        }

        [XmlElement("PaintGroup")]
        public string PaintGroup
        {
            get { return _PaintGroup; }
            set { _PaintGroup = value; }
        }

        [XmlElement("PaintNominalThickness")]
        public int PaintNominalThickness
        {
            get { return _PaintNominalThickness; }
            set { _PaintNominalThickness = value; }
        }

        [XmlElement("PaintWetDensity")]
        public double PaintWetDensity
        {
            get { return _PaintWetDensity; }
            set { _PaintWetDensity = value; }
        }

        [XmlElement("PaintDryDensity")]
        public double PaintDryDensity
        {
            get { return _PaintDryDensity; }
            set { _PaintDryDensity = value; }
        }

        [XmlElement("PaintWeightContents")]
        public double PaintWeightContents
        {
            get { return _PaintWeightContents; }
            set { _PaintWeightContents = value; }
        }

        [XmlElement("PaintVolumeContents")]
        public double PaintVolumeContents
        {
            get { return _PaintVolumeContents; }
            set { _PaintVolumeContents = value; }
        }

        [XmlElement("PaintViscosity")]
        public double PaintViscosity
        {
            get { return _PaintViscosity; }
            set { _PaintViscosity = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Used by XmlSerializer, which creates each record through this constructor and then sets
        /// the public properties.
        /// </summary>
        public PaintSpecification() { }

        public PaintSpecification(int paintNumber,
                                  string paintName,
                                  string paintGroup,
                                  int paintThickness,
                                  double paintWetDensity,
                                  double paintDryDensity,
                                  double paintWeightContents,
                                  double paintVolumeContents,
                                  double paintViscosity)
        {
            this.PaintNumber = paintNumber;
            this.PaintName = paintName;
            this.PaintGroup = paintGroup;
            this.PaintNominalThickness = paintThickness;
            this.PaintWetDensity = paintWetDensity;
            this.PaintDryDensity = paintDryDensity;
            this.PaintWeightContents = paintWeightContents;
            this.PaintVolumeContents = paintVolumeContents;
            this.PaintViscosity = paintViscosity;
        }

        /// <summary>
        /// With true, fills a fixed sample record, taking the group text from the resources under
        /// ITEMNONEVALUE. With false, every field keeps its default of zero or null.
        /// </summary>
        public PaintSpecification(bool defaultVal)
        {
            if (defaultVal == true)
            {
                PaintNumber = 50;
                PaintName = "RED";
                PaintGroup = ResManager.GetString("ITEMNONEVALUE");
                PaintNominalThickness = 25;
                PaintWetDensity = 1.24;
                PaintDryDensity = 1.65;
                PaintWeightContents = 46.57;
                PaintVolumeContents = 35;
                PaintViscosity = 46;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Overwrites every field, PaintNumber included. The collection checks uniqueness only in
        /// AddPaintSpecification, so renumbering a record it already holds can leave two records
        /// with the same number.
        /// </summary>
        public void Update(int paintNumber,
                            string paintName,
                            string paintGroup,
                            int paintThickness,
                            double paintWetDensity,
                            double paintDryDensity,
                            double paintWeightContents,
                            double paintVolumeContents,
                            double paintViscosity)
        {
            this.PaintNumber = paintNumber;
            this.PaintName =paintName;
            this.PaintGroup = paintGroup;
            this.PaintNominalThickness = paintThickness;
            this.PaintWetDensity = paintWetDensity;
            this.PaintDryDensity = paintDryDensity;
            this.PaintWeightContents = paintWeightContents;
            this.PaintVolumeContents = paintVolumeContents;
            this.PaintViscosity = paintViscosity;
        }
        #endregion

    }
    #endregion
}
