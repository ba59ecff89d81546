namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Defines a class that contains basic attributes about a work object.
    /// </summary>
    public class WorkObject : BaseObject
    {
        #region Fields
        private string modName;
        /// <summary>
        /// Kept as a string, not a bool, so the XML holds whatever text was set.
        /// </summary>
        private string isReferencePosition;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the module where the work object is defined
        /// </summary>
        /// <value>The name of the module where the work object is defined.</value>
        [XmlAttribute("Module")]
        public string ModuleName
        {
            get
            {
                return this.modName;
            }

            set
            {
                this.modName = value;
                // Each setter marks the work object changed through BaseObject.
                this.OnPropertyChanged("ModuleName");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is reference position.
        /// </summary>
        /// <value><c>true</c> if this instance is reference position; otherwise, <c>false</c>.</value>
        [XmlAttribute("IsReferencePosition")]
        public string IsReferencePosition
        {
            get
            {
                return this.isReferencePosition;
            }

            set
            {
                this.isReferencePosition = value;
                this.OnPropertyChanged("IsReferencePosition");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The clone object</returns>
        public WorkObject Clone()
        {
            // Shallow copy; handlers subscribed to the original's PropertyChanged fire for the
            // copy too.
            return this.MemberwiseClone() as WorkObject;
        }
        #endregion
    }
}
