namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Paint Target Collection
    /// </summary>
    public class PaintTargetCollection : BaseObjectCollection<PaintTarget>
    {
         #region constructor
        public PaintTargetCollection()
        {
        }
        /// <summary>
        /// gets a paint target from collection 
        /// </summary>
        /// <param name="id">target idendity</param>
        /// <returns></returns>
        public PaintTarget this[string id]
        {
            // Returns null when no target has this id or the object is not a PaintTarget.
            get { return GetBaseObjectByID(id) as PaintTarget; }
        }
        #endregion
    }
}
