/*
 * Protects passwords with Windows DPAPI for the current user and keeps them as Base64 text. A null
 * or empty input gives an empty string in both directions.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>Controller passwords kept in station attributes, protected for the current user.</summary>
    public static class PasswordHelper
    {
        public static string EncryptPassword(string password)
        {
            if (string.IsNullOrEmpty(password)) return string.Empty;
            // Only the same Windows user can unprotect the result. No extra entropy is passed.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
        }

        public static string DecryptPassword(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted)) return string.Empty;
            // Text that is not valid Base64, or was protected by another user, throws.
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.CurrentUser));
        }
    }
}
