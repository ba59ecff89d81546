/*
 * Holds the elements of a paint path and passes stroke alignment, flips, rotations and target
 * deletion on to each element in turn.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PathElementsCollection: BaseObjectCollection<PaintPathElement>
    {
        public PathElementsCollection()
        {

        }
        public PaintPathElement this[string id]
        {
            get{return GetBaseObjectByID(id) as PaintPathElement;}
        }

        /// <summary>
        /// Each element aligns its own contents independently, taking its orientation from its own
        /// first and last targets; an element without move instructions is left unchanged.
        /// </summary>
        public void AlignPaintStroke()
        {
            foreach (PaintPathElement element in this)
            {
                element.AlignPaintStroke();
            }
        }

        public void Flip180()
        {
            foreach (PaintPathElement element in this)
            {
                element.Flip180();
            }
        }
        /// <summary>
        /// Rotates clockwise
        /// </summary>
        public void RotateClockwise()
        {
            foreach (PaintPathElement element in this)
            {
                element.RotateClockwise();
            }
        }
        /// <summary>
        /// Rotates Counter Clockwise
        /// </summary>
        public void RotateCounterClockwise()
        {
            foreach (PaintPathElement element in this)
            {
                element.RotateCounterClockwise();
            }
        }
        /// <summary>
        /// Deletes target associated with PaintPathElement
        /// </summary>
        public void DeleteTargets()
        {
            // Deletes the targets behind each element's move instructions; the elements themselves
            // stay in the collection.
            foreach (PaintPathElement element in this)
            {
                element.DeleteTargets();
            }
        }
    }
}
