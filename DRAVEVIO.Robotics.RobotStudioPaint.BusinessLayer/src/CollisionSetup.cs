namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Stations;

    /// <summary>
    /// Class ChildSC.
    /// </summary>
    public class ChildSC
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the links.
        /// </summary>
        /// <value>The links.</value>
        public Links Links { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildSC"/> class.
        /// </summary>
        public ChildSC()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildSC"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ChildSC(string name)
        {
            // The parameterless constructor is kept for XmlSerializer, which needs it to rebuild
            // the object.
            this.Name = name;
        }
    }

    /// <summary>
    /// Class CObject.
    /// </summary>
    public class CObject
    {
        /// <summary>
        /// Gets or sets the graphic object.
        /// </summary>
        /// <value>The graphic object.</value>
        [XmlIgnore]
        public ProjectObject GraphicObject { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CObject"/> class.
        /// </summary>
        public CObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CObject"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public CObject(string name)
        {
            // Only the name is stored in XML; the graphic object has to be found again by this
            // name.
            this.Name = name;
        }

        /// <summary>
        /// Gets the graphic object.
        /// </summary>
        /// <returns>ProjectObject.</returns>
        public ProjectObject GetGraphicObject()
        {
            return this.GraphicObject;
        }
    }

    /// <summary>
    /// Class CollisionObjects.
    /// </summary>
    public class CollisionObjects
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the CObject.
        /// </summary>
        /// <value>The CObject.</value>
        [XmlElement]
        public List<CObject> CObject { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollisionObjects"/> class.
        /// </summary>
        public CollisionObjects()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollisionObjects"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public CollisionObjects(string name)
        {
            this.Name = name;
            // Only this constructor creates the list; the parameterless one used by XmlSerializer
            // leaves it null until items are read.
            this.CObject = new List<CObject>();
        }
    }

    /// <summary>
    /// Class Properties.
    /// </summary>
    public class Properties
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Properties"/> is active.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets the near miss.
        /// </summary>
        /// <value>The near miss.</value>
        [XmlAttribute]
        public double NearMiss { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show markup].
        /// </summary>
        /// <value><c>true</c> if [show markup]; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        public bool ShowMarkup { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [invisible objects].
        /// </summary>
        /// <value><c>true</c> if [invisible objects]; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        public bool InvisibleObjects { get; set; }
    }

    /// <summary>
    /// Class CollisionSetup.
    /// </summary>
    public class CollisionSetup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CollisionSetup"/> class.
        /// </summary>
        public CollisionSetup()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollisionSetup"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public CollisionSetup(string name)
        {
            // Only this constructor creates the list; after loading XML with no CollisionObjects
            // elements it stays null.
            this.CollisionObjects = new List<CollisionObjects>();
            this.Name = name;
        }

        /// <summary>
        /// Gets or sets the collision objects.
        /// </summary>
        /// <value>The collision objects.</value>
        [XmlElement]
        public List<CollisionObjects> CollisionObjects { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public Properties Properties { get; set; }

        /// <summary>
        /// Gets or sets the collision object.
        /// </summary>
        /// <value>The collision object.</value>
        [XmlIgnore]
        public CollisionSet CollSetObject { get; set; }

        /// <summary>
        /// Gets or sets the coll unique object id.
        /// </summary>
        /// <value>The coll unique object id.</value>
        [XmlAttribute]
        public string CollisionUniqueId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets the collision object.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>CollisionObjects.</returns>
        public CollisionObjects GetCollisionObject(string name)
        {
            // Exact, case-sensitive match on name; gives null when nothing matches and throws when
            // the list is null.
            return this.CollisionObjects.FirstOrDefault(cs => cs.Name == name);
        }
    }

    /// <summary>
    /// Class CData.
    /// </summary>
    public class CData
    {
        /// <summary>
        /// Gets or sets the name of the controller.
        /// </summary>
        /// <value>The name of the controller.</value>
        [XmlAttribute("Name")]
        public string ControllerName { get; set; }

        /// <summary>
        /// Gets or sets the controller unique identifier.
        /// </summary>
        /// <value>The controller unique identifier.</value>
        [XmlAttribute("UniqueId")]
        public string ControllerUID { get; set; }

        /// <summary>
        /// Gets the controller data.
        /// </summary>
        /// <returns>PaintController.</returns>
        public PaintController GetControllerData()
        {
            // Looks up the live controller by the saved unique id, so a renamed controller is
            // still found.
            return PaintStation.Instance.Controllers.GetBaseObjectByID(this.ControllerUID);
        }
    }

    /// <summary>
    /// Class ParentSC.
    /// </summary>
    public class ParentSC
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the child sc.
        /// </summary>
        /// <value>The child sc.</value>
        [XmlElement]
        public List<ChildSC> ChildSC { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParentSC"/> class.
        /// </summary>
        public ParentSC()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParentSC"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ParentSC(string name)
        {
            this.Name = name;
            // Only this constructor creates the list; XmlSerializer fills it through the
            // parameterless one.
            this.ChildSC = new List<ChildSC>();
        }
    }

    /// <summary>
    /// Class Links.
    /// </summary>
    public class Links
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlAttribute]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [XmlAttribute]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        /// <value>The property.</value>
        [XmlAttribute]
        public string Property { get; set; }
    }
}
