/*
 * Typed collection of Batch objects with no members of its own.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class BatchCollection : BaseObjectCollection<Batch>
    {
        public BatchCollection()
        {
        }
    }
}
