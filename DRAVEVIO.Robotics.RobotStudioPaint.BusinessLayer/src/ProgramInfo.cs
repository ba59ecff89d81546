namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System.Xml.Serialization;

    using DRAVEVIO.Robotics.RobotStudioPaint.Common;

    /// <summary>
    /// Program information
    /// </summary>
    public class ProgramInfo
    {
        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>
        /// The controller.
        /// </value>
        public PaintController Controller { get; set; }

        /// <summary>
        /// Gets or sets the type of the change.
        /// </summary>
        /// <value>
        /// The type of the change.
        /// </value>
        public ChangeType ChangeType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the module path. Use Robot System name. # denotes RAPID Drive Letter
        /// </summary>
        /// <value>
        /// The module path.
        /// </value>
        public string ModulePath { get; set; }
    }
}
