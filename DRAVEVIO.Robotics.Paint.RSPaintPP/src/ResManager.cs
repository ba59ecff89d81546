/*
 * Serves localized text, images, streams and text files from one embedded message resource set,
 * read with a culture picked once from the host's language option. The static constructor runs
 * before any getter and sets the shared manager and culture fields, which every getter then reads.
 * Every failure is caught and printed to the console, so callers get a default value, null or an
 * empty string instead of an exception.
 */
using System;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    /// <summary>
    /// Provides interface to resource bundles by encapsulating the ResourceManager class. Obviates calls to the
    /// ResourceManager class from multiple locations in the code
    /// </summary>
    public class ResManager
    {
        /// <summary>
        /// Stays null if the constructor fails; every getter checks it and falls back.
        /// </summary>
        private static ResourceManager _rm;
        private static CultureInfo     _ci;
        /// <summary>
        /// Used only as the lowercased host option; the switch compares against lowercase labels.
        /// </summary>
        private static string          language =  "en-US";

        /// <summary>
        /// Runs once per AppDomain, before the first member of this class is used.
        /// </summary>
        static ResManager()
        {
            try 
            {
                language  = RobotStudio.Options.Language.ToString().ToLower();

                switch (language.ToLower())
                {
                    case "de-de":
                        _ci = new System.Globalization.CultureInfo("de-de");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.MessageText_de", Assembly.GetExecutingAssembly());
                        break;

                    case "en-us":
                    default:
                        _ci = new System.Globalization.CultureInfo("en-US");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.MessageText", Assembly.GetExecutingAssembly());
                        break;

                    case "es-es_tradnl":
                        _ci = new System.Globalization.CultureInfo("es-es_tradnl");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.MessageText_es", Assembly.GetExecutingAssembly());
                        break;

                    case "fr-fr":
                        _ci = new System.Globalization.CultureInfo("fr-fr");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.MessageText_fr", Assembly.GetExecutingAssembly());
                        break;

                    case "it-it":
                        _ci = new System.Globalization.CultureInfo("it-it");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.MessageText_it", Assembly.GetExecutingAssembly());
                        break;

                    case "ja-jp":
                        // The Japanese culture is paired here with the zh-chs resource base name.
                        _ci = new System.Globalization.CultureInfo("ja-jp");
                        _rm = new ResourceManager("DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.MessageText_zh-chs", Assembly.GetExecutingAssembly());
                        break;
                }

                // Records the installed Windows UI culture, which does not depend on the host
                // language chosen above.
                PaintAddin.culture = System.Globalization.CultureInfo.InstalledUICulture;
                // we need to use invariant culture in any case so that
                // we use the argument separator "," instead of ";"
                _ci.NumberFormat = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
                // If the language matched no case, the default branch above picked en-US and
                // the MessageText base name.
                System.Threading.Thread.CurrentThread.CurrentCulture = _ci;
                System.Threading.Thread.CurrentThread.CurrentUICulture = _ci;
                // Set after the switch, so every lookup goes through the MessageText base name,
                // with _ci choosing the culture.
                _rm = new ResourceManager("DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.MessageText", Assembly.GetExecutingAssembly());

            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

        /// <summary>
        /// Returns DefaultString when the manager is missing, the key is absent (null) or the
        /// lookup throws.
        /// </summary>
        public static String GetString(String keyName,String DefaultString)
        {
            try 
            {
                if (_rm != null)
                {
                   String st = _rm.GetString(keyName,_ci);
                   if (st != null)
                       return st;
                   else
                       return DefaultString;
                }
                return DefaultString;
            }
            catch (Exception e) { Console.WriteLine(e.Message); return DefaultString; }
        }
        
        /// <summary>
        /// Uses the key itself as the fallback, so a missing "Save" entry shows as "Save".
        /// </summary>
        public static String GetString(String keyName)
        { 
            return GetString(keyName,keyName); 
        }

        /// <summary>
        /// Returns null for a missing key, for a resource that is not an Image, and on any
        /// exception.
        /// </summary>
        public static Image GetImage(String keyName)
        {
            try
            {
                Object temp = null;
                if (_rm != null)
                {
                    temp = _rm.GetObject(keyName,_ci);
                    if (temp is Image)
                        return (Image)temp;
                    else
                        return null;
                }
                return null;
            }
            catch (Exception e) { Console.WriteLine(e.Message); return null; }
        }
        
        /// <summary>
        /// Returns null when the manager is missing or the key is absent; any exception from the
        /// lookup is caught and also gives null.
        /// </summary>
        public static Stream GetStream(String keyName)
        {
            try
            {
                if (_rm != null)
                {
                    return _rm.GetStream(keyName, _ci);
                }
                return null;
            }
            catch (Exception e) { Console.WriteLine(e.Message); return null; }
        }

        /// <summary>
        /// Reads a byte-array resource as UTF-8 text; a missing or non-byte resource leaves barr
        /// null, so the decoding throws and the catch returns "".
        /// </summary>
        public static String GetTextFile(String keyName)
        {
            try
            {
                if (_rm != null)
                {
                    byte[] barr = _rm.GetObject(keyName,_ci) as byte[];
                    return Encoding.UTF8.GetString(barr);
                }
                return "";
            }
            catch (Exception e) { Console.WriteLine(e.Message); return ""; }
        }
    }
}
