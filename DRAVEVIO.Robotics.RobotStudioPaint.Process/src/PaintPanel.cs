using DRAVEVIO.Robotics.RobotStudio;
using System.Collections.ObjectModel;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
	/// <summary>
	/// Paint Panel containing the parts to be painted
	/// </summary>
	[System.CLSCompliant(false)]
    public class PaintPanel : Collection<Part>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PaintPanel()
            : base() 
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="partList">a bunch of part that need to be added to this paint panel.</param>
        public PaintPanel(Collection<ProjectObject> partList)
            : base()
        {
            // A null list gives an empty panel rather than an exception.
            if (partList == null) return;
            foreach (ProjectObject pj in partList)
            {
                // Only items that are Part are kept; any other project object is skipped silently.
                Part part = pj as Part;
                if (part != null) base.Add(part);
            }
        }
    }

    /// <summary>
    /// Collection of Paint Panels
    /// </summary>
    [System.CLSCompliant(false)]
    public sealed class PaintPanelCollection : Collection<PaintPanel>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PaintPanelCollection() : base() { }
    }


}
