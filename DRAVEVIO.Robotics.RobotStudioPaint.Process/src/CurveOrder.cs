using System.Windows.Forms;
using System.Diagnostics;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Curve Order enumeration
    /// </summary>
    public enum CurveOrder
    {
        /// <summary>
        /// First curve for edge
        /// </summary>
        First,
        /// <summary>
        /// Middle curve for edge
        /// </summary>
        Middle,
        /// <summary>
        /// Last curve for edge
        /// </summary>
        Last,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
        FirstCurve,
        MiddleCurve,
        LastCurve
    }
}
