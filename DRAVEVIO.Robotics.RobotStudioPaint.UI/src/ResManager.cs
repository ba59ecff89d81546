using System;
using System.Data;
using System.Windows;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Threading;

using System.Windows.Ink;




namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    #region ResourceManager


    /// <summary>
    /// Use to get the string based on the language which is defined in the option 
    /// </summary>
    public class ResManager
    {
        /// <summary>
        /// Lower-case culture name picked at start-up; the switch below compares against lower-case
        /// literals, so the ToLower calls are required for a match.
        /// </summary>
        static string language;
        private static ResourceManager _rm;

        /// <summary>
        /// Shared culture for every lookup below; stays null if the start-up block throws before a
        /// case runs, and lookups then pass a null culture.
        /// </summary>
        public static CultureInfo CultureInfo;
        static ResManager()
        {
            // Fallback value kept if reading the language option throws.
            language = "en-US";//by default
            try
            {
                language = DRAVEVIO.Robotics.RobotStudio.Options.Language.ToString().ToLower();

                switch (language.ToLower())
                {
                    case "de-de":
                        CultureInfo = new CultureInfo("de-de");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.MessageText_de", Assembly.GetExecutingAssembly());
                        break;
                    // Spanish, French, Italian and Japanese all use the neutral MessageText base
                    // name; only German has its own base name.
                    case "es-es_tradnl":
                        CultureInfo = new CultureInfo("es-es_tradnl");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.MessageText", Assembly.GetExecutingAssembly());
                        break;
                    case "fr-fr":
                        CultureInfo = new CultureInfo("fr-fr");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.MessageText", Assembly.GetExecutingAssembly());
                        break;
                    case "it-it":
                        CultureInfo = new CultureInfo("it-it");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.MessageText", Assembly.GetExecutingAssembly());
                        break;

                    case "ja-jp":
                        CultureInfo = new CultureInfo("ja-jp");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.MessageText", Assembly.GetExecutingAssembly());
                        break;
                    case "en-us":
                    // Any unlisted language falls back to en-US, so a new language needs its own
                    // case to get its culture.
                    default:
                        CultureInfo = new CultureInfo("en-US");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.MessageText", Assembly.GetExecutingAssembly());
                        break;
                }
                // Forces a dot decimal separator even for cultures such as de-DE, so numbers
                // format and parse the same in every language.
                CultureInfo.NumberFormat.NumberDecimalSeparator = ".";
                // Sets culture on the calling thread only; other threads keep their own culture.
                Thread.CurrentThread.CurrentCulture = CultureInfo;
                Thread.CurrentThread.CurrentUICulture = CultureInfo;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Searches for the specified resource and returns the defult text if not found.
        /// </summary>
        /// <param name="keyName">Name of the resource</param>
        /// <param name="DefaultString">if the resource is not found, this parameter will be returned</param>
        /// <returns>A string containing the resource</returns>
        public static string GetString(string keyName, string DefaultString)
        {
            // Never throws: a missing manager, missing key or lookup error all yield
            // DefaultString.
            try
            {
                if (_rm != null)
                {
                    string str = _rm.GetString(keyName, CultureInfo);
                    if (str != null)
                        return str;
                    else
                        return DefaultString;
                }
                else
                {
                    return DefaultString;
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                return DefaultString;
            }
        }
        /// <summary>
        /// Searches for the specified resource 
        /// </summary>
        /// <param name="keyName">The key to lookup in the assembly's resources.</param>
        /// <returns>A string containing the resource</returns>
        public static string GetString(string keyName)
        {
            // Uses the key itself as the fallback, so a missing text shows its key instead of an
            // empty string.
            return GetString(keyName, keyName);
        }

        /// <summary>
        /// Searches for the resource object that is named by name using the current culture information.
        /// </summary>
        /// <param name="keyName">The key to lookup in the assembly's resources.</param>
        /// <returns>An image containing the resource</returns>
        public static Image GetImage(string keyName)
        {
            try
            {
                object obj = null;
                if (_rm != null)
                {
                    obj = _rm.GetObject(keyName, CultureInfo);
                    // A resource that exists but is not an Image also yields null.
                    if (obj is Image)
                    {
                        return (Image)obj;
                    }
                    else
                        return null;
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns null when the manager is missing, the key is unknown or the lookup throws.
        /// </summary>
        public static Stream GetStream(string keyName)
        {
            try
            {
                if (_rm != null)
                    return _rm.GetStream(keyName, CultureInfo);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
            return null;
        }

        /// <summary>
        /// The bytes are read as UTF-8 text. A missing key makes rawChars null, throws, and returns
        /// "".
        /// </summary>
        public static string GetTextFile(string keyName)
        {
            try
            {
                if (_rm != null)
                {
                    byte[] rawChars = _rm.GetObject(keyName, CultureInfo) as byte[];
                    return System.Text.Encoding.UTF8.GetString(rawChars);
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "";
            }
            return "";
        }

    }
    #endregion
}
