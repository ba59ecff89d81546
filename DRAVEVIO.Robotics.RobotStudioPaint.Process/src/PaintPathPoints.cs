using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// The three-dimensional of paint path points.
    /// </summary>
    /// <remarks>
    /// PaintPathPoints[StripeIndex][MovingDirectionIndex][PointsIndex]
    /// </remarks>
    public class PaintPathPoints : Collection<Collection<Collection<TargetPoint>>>
    {
    }
}
