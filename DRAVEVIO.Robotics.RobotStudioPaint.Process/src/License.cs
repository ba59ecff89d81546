using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Represents the license for RobotStudio PowerPac Panel
    /// </summary>
    internal static class License
    {
        #region member variables
        /// <summary>
        /// indicates whether the License Validator has returned the information 
        /// of the license
        /// </summary>
        private static bool _LicenseInfoDisplayed = false;

        /// <summary>
        ///  Indicates whether the license check has been performed
        /// </summary>
        internal enum LicenseCheck
        {
            /// <summary>
            /// License is valid
            /// </summary>
            VALID,
            /// <summary>
            /// License is invalid
            /// </summary>
            INVALID
        }

        /// <summary>
        /// Variable to hold the LicenseCheck
        /// </summary>
        internal static readonly License.LicenseCheck _check;
        #endregion

        #region Properties
        /// <summary>
        /// Gets license check value
        /// </summary>
        internal static LicenseCheck Check
        {
            get
            {
                // Each read of Check runs a fresh validation, unlike _check, which holds the
                // result taken once when the class loads.
                return GetLicense() ? LicenseCheck.VALID : LicenseCheck.INVALID;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Gets License information
        /// </summary>
        /// <returns>returns true if valid license found</returns>
        private static bool GetLicense()
        {
            // The second argument is never read by pvLicenseValid.
            return pvLicenseValid("Painting_PowerPac",
                                true) ? true : false;
        }

        /// <summary>
        /// Static Constructor
        /// </summary>
        static License()
        {
            // The message is assigned before _check so that both readonly fields are set together
            // in the static constructor.
            message = Properties.Resource_en.ValidLicense;
            // The licence is checked once per process; later calls through _check will not notice
            // a licence that appears or expires afterwards.
            _check = Check;

        }

        /// <summary>
        /// Validates the license key
        /// </summary>
        /// <param name="Feature">License key</param>
        /// <param name="Keep">Indicates if need to print license information </param>
        /// <returns></returns>
        static bool pvLicenseValid(string Feature, bool Keep)
        {
            bool lic = false;
            LicenseInformation li = new LicenseInformation();

            try
            {
                // Any exception from the validator is caught below and treated as an invalid
                // licence rather than passed up.
                lic = LicenseValidator.IsValidLicenseAvailable(Feature);

                if (lic && !_LicenseInfoDisplayed)
                {
                    LicenseValidator.GetLicenseInformation(Feature, ref li);
                }
                // The flag is set even when the licence is invalid, so licence information is
                // fetched at most once per process.
                _LicenseInfoDisplayed = true;
                return lic;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Warning message is displayed if license is not found.
        /// </summary>
        internal static readonly string message;
    }
}
