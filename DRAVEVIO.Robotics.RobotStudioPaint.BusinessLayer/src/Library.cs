namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Library information
    /// </summary>
    /// <seealso cref="BusinessLayer.BaseObject" />
    [Serializable]
    public class Library : BaseObject
    {
        /// <summary>
        /// The image path
        /// </summary>
        private string imagePath;

        /// <summary>
        /// The tool tip
        /// </summary>
        private string toolTipInfo;

        /// <summary>
        /// Gets or sets the image path.
        /// </summary>
        /// <value>
        /// The image path.
        /// </value>
        [XmlIgnore]
        public string ImagePath
        {
            get
            {
                // Excluded from XML, so image path, tool tip and warning state are lost on save
                // and have to be set again after loading.
                return this.imagePath;
            }

            set
            {
                this.imagePath = value;
                // Raising the change event also marks the object changed through BaseObject.
                this.OnPropertyChanged("ImagePath");
            }
        }

        /// <summary>
        /// Gets or sets the tool tip information.
        /// </summary>
        /// <value>
        /// The tool tip information.
        /// </value>
        [XmlIgnore]
        public string ToolTipInfo
        {
            get
            {
                return this.toolTipInfo;
            }

            set
            {
                this.toolTipInfo = value;
                this.OnPropertyChanged("ToolTipInfo");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in warning state.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is in warning state; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool IsInWarningState { get; set; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// A Library.
        /// </returns>
        public Library Clone()
        {
            // Shallow copy: the copy shares the PropertyChanged handlers and the change-tracking
            // lock object with the original.
            return this.MemberwiseClone() as Library;
        }
    }
}
