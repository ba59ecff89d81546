namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Specifice the changetype for report generation
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// The kind of change made to an item, used when generating reports.
        /// </summary>
        EDIT,
        NEW,
        DELETE,
        MIX,
        Added, Append, Created, Delete, Deleted, Edit, Edited, Modified, New, Save, Unchanged, Update, Updated
    }
}
