/*
 * Forwards flipping, rotating and target deletion from the whole collection to each PaintPath,
 * which passes them on to its own path elements. Lookup by ID relies on the base collection, and
 * the list itself is the only state involved.
 */
using System.ServiceModel;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Holds the paths of a program; the operations below are applied to every path in list order.
    /// </summary>
    public class PaintPathCollection : BaseObjectCollection<PaintPath>
    {
        public PaintPathCollection()
            : base()
        {
        }

        /// <summary>
        /// Uses the lookup inherited from the base collection; unlike the controller collection, no
        /// typed override of it is declared here.
        /// </summary>
        public PaintPath this[string id]
        {
            get
            {
                // Null when no path has that ID.
                return GetBaseObjectByID(id) as PaintPath;
            }
        }

        /// <summary>
        /// Nothing here catches errors, so an exception from one path stops the loop and leaves
        /// later paths unchanged.
        /// </summary>
        public void Flip180()
        {
            foreach (PaintPath path in this)
            {
                path.Flip180();
            }
        }

        public void RotateClockwise()
        {
            foreach (PaintPath path in this)
            {
                path.RotateClockwise();
            }
        }

        public void RotateCounterClockwise()
        {
            foreach (PaintPath path in this)
            {
                path.RotateCounterClockwise();
            }
        }

        /// <summary>
        /// PaintPath.DeleteTargets is internal, so outside the assembly this public method is the
        /// way to reach it.
        /// </summary>
        public void DeleteTargets()
        {
            foreach (PaintPath path in this)
            {
                path.DeleteTargets();
            }
        }
    }
}
