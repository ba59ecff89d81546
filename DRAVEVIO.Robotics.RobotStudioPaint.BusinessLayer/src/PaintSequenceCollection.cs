/*
 * Holds paint sequences and looks them up by ID, which for a sequence is its instruction's unique
 * ID.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// collection of paint sequence
    /// </summary>
    public class PaintSequenceCollection : BaseObjectCollection<PaintSequence>
    {
        #region constructor
        public PaintSequenceCollection()
        {
        }
        public PaintSequence this[string id]
        {
            get { return GetBaseObjectByID(id) as PaintSequence; }
        }
        #endregion
    }
}
