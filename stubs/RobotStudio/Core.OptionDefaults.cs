// Stand-in for the host program's API (DRAVEVIO RobotStudio): the host's own option defaults.
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public static partial class Options
    {
        /// <summary>The user's RobotStudio documents folder, which the host fills in as the option's default.</summary>
        static Options()
        {
            SetDefaultValue("RobotStudio", "Directories.UserDocuments", Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "RobotStudio"));
        }
    }
}
