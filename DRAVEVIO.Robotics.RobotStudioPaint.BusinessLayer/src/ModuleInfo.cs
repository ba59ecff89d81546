namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Module Information
    /// </summary>
    /// <seealso cref="DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.BaseObject" />
    [Serializable]
    public class ModuleInfo : BaseObject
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
        /// Gets or sets the procedures.
        /// </summary>
        /// <value>
        /// The procedures.
        /// </value>
        public List<ProcedureInfo> Procedures { get; set; }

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
                return this.imagePath;
            }

            set
            {
                this.imagePath = value;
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
        /// Initializes a new instance of the <see cref="ModuleInfo"/> class.
        /// </summary>
        public ModuleInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleInfo"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ModuleInfo(string name) : base(name)
        {
            // Only the named constructor creates the list; the parameterless one used for XML
            // leaves it null.
            this.Procedures = new List<ProcedureInfo>();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// ModuleInfo object.
        /// </returns>
        public ModuleInfo Clone()
        {
            var mod = this.MemberwiseClone() as ModuleInfo;
            // The clone gets an empty procedure list rather than sharing the original's list; its
            // procedures are not copied.
            mod.Procedures = new List<ProcedureInfo>();
            return mod;
        }
    }
}
