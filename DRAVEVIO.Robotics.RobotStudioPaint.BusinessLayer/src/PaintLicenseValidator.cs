/*
 * Asks LicenseValidator whether a license for a feature exists and keeps its expiration date as a
 * short date string in a static field shared by all callers. GetLicenseValidDate checks one fixed
 * feature and returns either that date or the text "No License found", and LicenseRelease clears
 * the stored date.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PaintLicenseValidator
    {
        /// <summary>
        /// Written by IsLicenseValid and GetLicenseValidDate, and reset to empty by LicenseRelease.
        /// </summary>
        private static string _expirationDate = string.Empty;
        private static string cLicenseVersionNumber = "2008";

        public static string GetLicenseValidDate()
        {
            string[] strFeatures = new string[] {
                                      "Painting_PowerPac"
                                      };
            if (!IsLicenseValid(strFeatures[0], cLicenseVersionNumber))
            {
                _expirationDate = "No License found";
            }
            // On success this is the date IsLicenseValid has just stored.
            return _expirationDate;
        }

        /// <summary>
        /// The Version argument appears only in the warning text. Any exception, including one
        /// while reading the license information, turns the result into false.
        /// </summary>
        public static bool IsLicenseValid(string feature, string Version)
        {
            LicenseInformation licenseInfo = new LicenseInformation();
            try
            {
                bool licenseFound = LicenseValidator.IsValidLicenseAvailable(feature);
                if (licenseFound)
                {
                    LicenseValidator.GetLicenseInformation(feature, ref licenseInfo);
                    _expirationDate = licenseInfo.ExpirationDate.ToShortDateString();
                }
                else
                {
                        Common.Helper.OutputLog(
                        DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Warning,
                        "Did Not find license: " + feature + " : " + Version);
                }
                return licenseFound;
            }
            catch{}
            return false;
        }

        /// <summary>
        /// The feature argument is not used; the call only resets the shared date.
        /// </summary>
        public static void LicenseRelease(string feature)
        {
            try
            {
                _expirationDate = string.Empty;
            }
            catch (Exception ex)
            {
                Common.Helper.ErrorLog(ex);
            }
        }

    }
}
