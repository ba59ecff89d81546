using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Threading;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using DRAVEVIO.Robotics.Math;
namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Internal processing method
    /// </summary>
    public class ProcessInternal
    {

        /// <summary>
        /// Create curve by specified parameter
        /// </summary>
        /// <param name="xAxis"></param>
        /// <param name="yAxis"></param>
        /// <param name="zAxis"></param>
        /// <param name="offset"></param>
        /// <param name="pitch"></param>
        /// <param name="xRotationAngle"></param>
        /// <param name="yRotationAngle"></param>
        /// <param name="zRotationAngle"></param>
        /// <param name="token"></param>
        static void CreateCurve(bool xAxis, bool yAxis, bool zAxis, double offset, double pitch,
            int xRotationAngle, int yRotationAngle, int zRotationAngle, CancellationToken token = default)
        {
            // Forwards every argument unchanged; the token defaults to none, so the call cannot be
            // cancelled unless one is passed.
            Path.Grid.CreateCurve(xAxis, yAxis, zAxis, offset, pitch, xRotationAngle, yRotationAngle, zRotationAngle, token);
        }
    }
}
