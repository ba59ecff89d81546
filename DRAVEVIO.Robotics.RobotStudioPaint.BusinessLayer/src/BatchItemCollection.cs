namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Typed collection of batch items.
    /// </summary>
    public class BatchItemCollection : BaseObjectCollection<BatchItem>
    {
        public BatchItemCollection()
        {
        }
    }
}
