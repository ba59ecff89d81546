// Stand-in for the host program's licence service (DRAVEVIO RobotStudio): the validator refuses every feature.
using System;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class RobotStudioLicenseException : Exception
    {
        public RobotStudioLicenseException(string message) : base(message) { }
    }

    public partial class LicenseInformation
    {
        public string Feature { get; set; }
    }

    /// <summary>The host's licence check; no licence is ever available.</summary>
    public static partial class LicenseValidator
    {
        public static bool IsValidLicenseAvailable(string feature) => false;
        public static void GetLicenseInformation(string feature, ref LicenseInformation info) => throw new RobotStudioLicenseException("No licence for " + feature);
    }
}
