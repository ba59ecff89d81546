/*
 * Chooses a culture and a resource set once, from the host's language option, and serves localized
 * strings, images, streams and UTF-8 text files from them. The static constructor runs before the
 * first use of any member. It lowercases the language name, maps it to a culture and a
 * ResourceManager, and sets the current thread's culture and UI culture. Every getter then reads
 * the shared _rm with the shared CultureInfo. It returns a fallback, the default string or null,
 * when the manager is missing, the key is absent or the lookup throws.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Drawing;

namespace DRAVEVIO.Robotics.GenericPropertyPane
{
    public class ResManager
    {
        const string STR_EN_US = "en-US";
        const string STR_EN_US1 = "en-us";
        const string STR_DE_DE = "de-de";
        const string STR_ES_ES_TRADNL = "es-es_tradnl";
        const string STR_FR_FR = "fr-fr";
        const string STR_IT_IT = "it-it";
        const string STR_JA_JP = "ja-jp";
        /// <summary>
        /// Public and settable, so code that changes it changes the culture used by every later
        /// lookup.
        /// </summary>
        public static CultureInfo CultureInfo;
        private static string language = STR_EN_US;
        private static ResourceManager _rm;
        static ResManager()
        {
            try
            {
                // Lowercased so it can match the lowercase case labels; any name not listed,
                // English included, falls to the default branch.
                language = DRAVEVIO.Robotics.RobotStudio.Options.Language.ToString().ToLower();
                switch (language.ToLower())
                {
                    case STR_DE_DE:
                        CultureInfo = new CultureInfo(ResManager.STR_DE_DE);
                        // German gets its own ResourceManager. Spanish, French, Italian and
                        // Japanese use the default resource set, looked up with their culture.
                        _rm = new ResourceManager("DRAVEVIO.Robotics.GenericPropertyPane.Properties.Resources_de", Assembly.GetExecutingAssembly());
                        break;
                    case STR_ES_ES_TRADNL:
                        CultureInfo = new CultureInfo(ResManager.STR_ES_ES_TRADNL);
                        break;
                    case STR_FR_FR:
                        CultureInfo = new CultureInfo(ResManager.STR_FR_FR);
                        break;
                    case STR_IT_IT:
                        CultureInfo = new CultureInfo(ResManager.STR_IT_IT);
                        break;
                    case STR_JA_JP:
                        CultureInfo = new CultureInfo(ResManager.STR_JA_JP);
                        break;
                    default:
                        CultureInfo = new CultureInfo(ResManager.STR_EN_US);
                        _rm = new ResourceManager("DRAVEVIO.Robotics.GenericPropertyPane.Properties.Resources", Assembly.GetExecutingAssembly());
                        break;

                }
                if (_rm == null)
                {
                    _rm = new ResourceManager("DRAVEVIO.Robotics.GenericPropertyPane.Properties.Resources", Assembly.GetExecutingAssembly());
                }
                // Only the thread that first touches ResManager gets this culture; other threads
                // keep their own.
                Thread.CurrentThread.CurrentCulture = CultureInfo;
                Thread.CurrentThread.CurrentUICulture = CultureInfo;
            }
            catch (Exception ex)
            {
                // An exception only reaches the console; fields already set keep their values, and
                // if _rm was not set every getter returns its fallback.
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Returns the localized text for keyName, or DefaultString when there is no manager, no
        /// such key or an error; for example GetString("Missing", "Default") gives "Default".
        /// </summary>
        public static string GetString(string keyName, string DefaultString)
        {
            try
            {
                if (_rm != null)
                {
                    string value = _rm.GetString(keyName, CultureInfo);
                    if (value != null)
                    {
                        return value;
                    }
                    else
                    {
                        return DefaultString;
                    }
                }
                else
                {
                    return DefaultString;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return DefaultString;
            }
        }
        public static string GetString(string keyName)
        {
            // The key doubles as the fallback, so a key with no entry is shown as the key text
            // itself.
            return GetString(keyName, keyName);
        }
        public static Image GetImage(string keyName)
        {
            try
            {
                object resource = null;
                if (_rm != null)
                {
                    resource = _rm.GetObject(keyName, CultureInfo);
                    // A resource of any other type, or none at all, gives null rather than a cast
                    // error.
                    if (resource is Image)
                    {
                        return (Image)resource;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
        public static Stream GetStream(string keyName)
        {
            try
            {
                if (_rm != null)
                {
                    // ResourceManager.GetStream returns null for a missing key and throws for a
                    // resource that is not a stream, which the catch turns into null.
                    return _rm.GetStream(keyName, CultureInfo);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
            return null;

        }
        public static string GetTextFile(string keyName)
        {
            try
            {
                if (_rm != null)
                {
                    // A missing or non-byte resource gives null here, and the decoding then throws
                    // into the catch, which returns null.
                    byte[] bytes = (_rm.GetObject(keyName, CultureInfo) as byte[]);
                    return Encoding.UTF8.GetString(bytes);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
            return null;

        }
    }
}
