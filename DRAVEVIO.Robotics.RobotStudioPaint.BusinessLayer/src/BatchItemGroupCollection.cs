namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Typed collection of batch item groups.
    /// </summary>
    public class BatchItemGroupCollection : BaseObjectCollection<BatchItemGroup>
    {
        public BatchItemGroupCollection()
        {
        }
    }
}
