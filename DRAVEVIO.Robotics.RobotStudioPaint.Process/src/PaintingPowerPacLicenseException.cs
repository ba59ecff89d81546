using DRAVEVIO.Robotics.RobotStudio;
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Exception raised when no valid painting license is available
    /// </summary>
    [CLSCompliant(false)]
    public class PaintingPowerPacLicenseException : RobotStudioLicenseException
    {
        /// <summary>
        /// Initializes a new license exception
        /// </summary>
        /// <param name="message">Message describing the license problem</param>
        public PaintingPowerPacLicenseException(string message) : base(message)
        {
        }
    }
}
