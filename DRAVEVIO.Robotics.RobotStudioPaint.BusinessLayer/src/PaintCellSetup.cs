namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Class PaintCellSetup.
    /// </summary>
    public class PaintCellSetup
    {
        /// <summary>
        /// Gets or sets the collisions.
        /// </summary>
        /// <value>The collisions.</value>
        public List<CollisionSetup> CollisionSetups { get; set; }
        /// <summary>
        /// Gets or sets the controller information.
        /// </summary>
        /// <value>The controller information.</value>
        public List<WorkpieceProgramsMapping.ControllerInfo> ControllerInfo { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        [XmlAttribute]
        public string UniqueId { get; set; }

        /// <summary>
        /// Gets or sets the station signal.
        /// </summary>
        /// <value>The station signal.</value>
        public StationSignal StationSignal { get; set; }

        /// <summary>
        /// Gets or sets the aux libs.
        /// </summary>
        /// <value>The aux libs.</value>
        public List<ParentSC> AdditionalLibraries { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="PaintCellSetup"/> class.
        /// </summary>
        public PaintCellSetup()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaintCellSetup"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="uniqueId">The unique identifier.</param>
        public PaintCellSetup(string name, string uniqueId)
        {
            this.Name = name;
            this.UniqueId = uniqueId;
            // All three lists are created only here; after deserialization any list missing in the
            // XML stays null.
            this.CollisionSetups = new List<CollisionSetup>();
            this.AdditionalLibraries = new List<ParentSC>();
            this.ControllerInfo = new List<WorkpieceProgramsMapping.ControllerInfo>();
        }
    }

    /// <summary>
    /// Class StationSignal.
    /// </summary>
    public class StationSignal
    {
        /// <summary>
        /// Gets or sets the station name.
        /// </summary>
        /// <value>The station name.</value>
        [XmlAttribute]
        public string Name { get; set; }
    }
}
