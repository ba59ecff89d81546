/*
 * Keeps controller connection settings as plain data: one class holds the password, IP address,
 * system name, user name and a default-credential flag, and a second pairs a virtual controller's
 * ID and name with one settings object. Neither class checks or changes what it stores.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using Drawing = System.Drawing;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Connection settings for a controller. IsDefaultCredentialChecked starts as true.
    /// </summary>
    public class ControllerMappingValues
    {
        /// <summary>
        /// All four strings start null, and the setters store values unchanged, with no trimming or
        /// checks.
        /// </summary>
        string password;
        string systemIP;
        string systemName;
        string userName;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string SystemIP
        {
            get { return systemIP; }
            set { systemIP = value; }
        }
        public string SystemName
        {
            get { return systemName; }
            set { systemName = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// The flag is stored apart from the credentials; setting it does not clear or alter
        /// UserName or Password.
        /// </summary>
        private bool isDefaultCredentialChecked = true;

        public bool IsDefaultCredentialChecked
        {
            get { return isDefaultCredentialChecked; }
            set { isDefaultCredentialChecked = value; }
        }
    }
    /// <summary>
    /// Links a virtual controller's ID and name to its connection settings. The settings object is
    /// never null unless a caller assigns null to it.
    /// </summary>
    public class ControllerMappingInfo
    {
        /// <summary>
        /// Assigning ControllerMappingValue stores the given reference, so later edits through
        /// either reference show in both.
        /// </summary>
        private ControllerMappingValues controllerMappingValue = new ControllerMappingValues();

        public ControllerMappingValues ControllerMappingValue
        {
            get { return controllerMappingValue; }
            set { controllerMappingValue = value; }
        }
        /// <summary>
        /// Both identifiers start null and are set independently; nothing here checks that they
        /// match.
        /// </summary>
        private string vcUniqueID;

        public string VcUniqueID
        {
            get { return vcUniqueID; }
            set { vcUniqueID = value; }
        }
        private string vcName;

        public string VcName
        {
            get { return vcName; }
            set { vcName = value; }
        }
    }
}
