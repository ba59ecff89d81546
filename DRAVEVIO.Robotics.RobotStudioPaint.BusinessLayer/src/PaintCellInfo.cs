namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DRAVEVIO.Robotics.RobotStudioPaint.Common;
    /// <summary>
    /// Paintcell information
    /// </summary>
    /// <seealso cref="DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.BaseObject" />
    [Serializable]
    public class PaintCellInfo : BaseObject
    {
        /// <summary>
        /// PaintCell Program
        /// </summary>
        public List<WorkpieceProgramsMapping.ControllerInfo> Controllers { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaintCellInfo"/> class.
        /// </summary>
        public PaintCellInfo()
        {
        }

        /// <summary>
        /// Gets the <see cref="WorkpieceProgramsMapping.ControllerInfo"/> with the specified name.
        /// </summary>
        /// <value>
        /// The <see cref="WorkpieceProgramsMapping.ControllerInfo"/> object.
        /// </value>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public WorkpieceProgramsMapping.ControllerInfo this[string name]
        {
            // Gives the first controller with that exact name, or null if there is none.
            get { return this.Controllers.Where(wp => wp.Name == name).FirstOrDefault(); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaintCellInfo" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public PaintCellInfo(string name)
            : base(name)
        {
            this.Controllers = new List<WorkpieceProgramsMapping.ControllerInfo>();
        }

        /// <summary>
        /// Gets all modules.
        /// </summary>
        /// <returns>
        /// List of ModuleInfo.
        /// </returns>
        public List<ModuleInfo> GetAllModules()
        {
            List<ModuleInfo> modulesForWorkpiece = new List<ModuleInfo>();

            // Throws when Controllers is null, which is the case after the parameterless
            // constructor until the list is set.
            this.Controllers.ForEach((controller) =>
            {
                modulesForWorkpiece.AddRange(controller.Modules);
            });

            return modulesForWorkpiece;
        }
    }
}
