/*
 * Carries the values for a new batch item; Batch casts its BatchType to int when passing it on.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class BatchData
    {
        public string BatchObject { get; set; }
        public string BatchObjectId { get; set; }
        public string BatchVariable { get; set; }
        public string BatchValue { get; set; }
        public BatchType BatchType { get; set; }
    }
}
