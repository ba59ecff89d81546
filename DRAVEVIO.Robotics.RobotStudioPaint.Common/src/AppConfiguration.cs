using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    /// <summary>
    /// Provides application-wide configuration and environment information.
    /// </summary>
    public static class AppConfiguration
    {
        /// <summary>
        /// Relative product folder appended to the local, common and program-files roots; the
        /// trailing backslash is part of the value.
        /// </summary>
        private const string m_relativeLocation = @"DRAVEVIO\RobotStudio\";
        private const string m_paintRelativeLocation = @"DRAVEVIO\Painting\";
        private const string m_registryHive = @"SOFTWARE\DRAVEVIO\Robotics IT\Applications\RobotStudio 6.0";
        private static readonly string m_productLocalAppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), m_relativeLocation);
        private static readonly string m_productCommonAppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), m_relativeLocation);
        private static readonly string m_productPaintCommonAppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), m_paintRelativeLocation);
        private static string m_dravevioLibraryDir;
        /// <summary>
        /// Read once at type load from the option's default value, so a later change to the user
        /// documents option is not reflected here.
        /// </summary>
        private static readonly string m_userRobotStudioDir = Options.GetDefaultValue("RobotStudio", "Directories.UserDocuments").ToString();
        private static readonly string m_dataDirectory;
        private static string m_simulationRecordingsDirectory;
        private static FeatureLevel m_featureLevel = FeatureLevel.Free;
        private static bool m_internalUse = false;
        private static DateTime m_buildDate = DateTime.MinValue;
        private static bool m_InitProjectFolder = true;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        public static char cBackSlash = '\\';

        /// <summary>
        /// DataDirectory is the parent of the binary folder, for example "C:\App\Bin" gives
        /// "C:\App"; the library and recordings folders are derived from it.
        /// </summary>
        static AppConfiguration()
        {
            m_dataDirectory = Path.GetFullPath(Path.Combine(BinDirectory, ".."));
            m_dravevioLibraryDir = Path.Combine(m_dataDirectory, "DRAVEVIO Library");
            // Reading CommonPaintAppDataDirectory here already creates the shared paint folder
            // during type initialisation.
            m_simulationRecordingsDirectory = Path.Combine(CommonPaintAppDataDirectory, @"Recordings");
        }

        /// <summary>
        /// Falls back first to the caller's default and then to the user documents folder when no
        /// path was stored for this file type.
        /// </summary>
        public static string GetLastUsedPath(string fileType, string defaultDir = null)
        {
            return (Options.GetValue("RobotStudio", "LastUsedPath." + fileType) as string) ?? defaultDir ?? UserRobotStudioDirectory;
        }

        public static void SetLastUsedPath(string fileType, string path)
        {
            Options.SetValue("RobotStudio", "LastUsedPath." + fileType, path);
        }

        /// <summary>
        /// Checks if German is the primaray language for the UI and returns a German
        /// version of the file if present.
        /// <para>Use this check only at the point where you create an extended
        /// folder browser dialog.</para>
        /// </summary>
        /// <param name="basePath">The full path of the file i.e. "HelloWorld.rspakx".</param>
        /// <returns>Returns the German version of the file if present, else the original file.</returns>
        public static string FindLocalizedFile(string basePath)
        {
            return FindLocalizedFile(Path.GetDirectoryName(basePath), Path.GetFileName(basePath));
        }

        /// <summary>
        /// Checks if German is the primaray language for the UI and returns a German
        /// version of the file if present.
        /// <para>Use this check only at the point where you create an extended
        /// folder browser dialog.</para>
        /// </summary>
        /// <param name="baseDir">The folder where the file is searched for.</param>
        /// <param name="fileName">The name of the file i.e. "HelloWorld.rspakx".</param>
        /// <returns>Returns the German version of the file if present, else the original file.</returns>
        public static string FindLocalizedFile(string baseDir, string fileName)
        {
            return ApiConfiguration.FindLocalizedFile(baseDir, fileName);
        }

        /// <summary>
        /// The list option holds one character per entry in most-recent-first order; each character
        /// selects a stored value, for example list "ca" reads LastUsedFiles.{tag}c and then
        /// LastUsedFiles.{tag}a.
        /// </summary>
        public static IEnumerable<string> GetMRUList(string tag)
        {
            var list = Options.GetValue("RobotStudio", string.Format("LastUsedFiles.{0}List", tag)) as string;
            var n = list != null ? list.Length : 0;
            for (var i = 0; i < n; i++)
            {
                var key = string.Format("LastUsedFiles.{0}{1}", tag, list[i]);
                var item = Options.GetValue("RobotStudio", key) as string;
                // Slots whose value is missing are skipped instead of ending the sequence.
                if (item != null)
                    yield return item;
            }
        }

        /// <summary>
        /// Matching is case-insensitive; an existing entry is moved to the front of the list
        /// without writing a new slot.
        /// </summary>
        public static void AddMRUItem(string tag, string item, int maxItems)
        {
            var substring = string.Format("LastUsedFiles.{0}List", tag);
            var list = Options.GetValue("RobotStudio", substring) as string;
            if (list == null)
                list = "";

            for (var k = 0; k < list.Length; k++)
            {
                var mru = string.Format("LastUsedFiles.{0}{1}", tag, list[k]);
                if (string.Compare((string)Options.GetValue("RobotStudio", mru), item, true) == 0)
                {
                    // Moves the matching slot character to the front, for example "abc" with a
                    // match at "c" becomes "cab".
                    list = string.Concat(list[k].ToString(), list.Remove(k, 1));
                    // This early return does not call Options.Save, unlike the insert path below.
                    Options.SetValue("RobotStudio", substring, list);
                    return;
                }
            }

            // While below the limit, the first letter from 'a' that is not in use becomes the new
            // slot.
            var c = 'a';
            if (list.Length < maxItems)
                while (list.IndexOf(c) != -1)
                    c++;
            else
            {
                // When full, the oldest slot, at index maxItems-1, is reused and dropped from the
                // tail, for example "cba" with maxItems 3 reuses 'a' and gives "acb".
                c = list[maxItems - 1];
                list = list.Substring(0, maxItems - 1);
            }
            
            Options.SetValue("RobotStudio", string.Format("LastUsedFiles.{0}{1}", tag, c), item);
            // The new slot character is placed first so that it is read as the most recent item.
            Options.SetValue("RobotStudio", substring, string.Concat(c.ToString(), list));
            Options.Save();
        }

        /// <summary>
        /// Removes every case-insensitive match, but leaves the slot values stored; only the order
        /// string changes.
        /// </summary>
        public static void RemoveMRUItem(string tag, string item)
        {
            var substring = string.Format("LastUsedFiles.{0}List", tag);
            var list = (string)Options.GetValue("RobotStudio", substring);
            if (list == null)
                list = "";

            for (var j = 0; j < list.Length; j++)
            {
                var mru = string.Format("LastUsedFiles.{0}{1}", tag, list[j]);
                if (string.Compare((string)Options.GetValue("RobotStudio", mru), item, true) == 0)
                {
                    list = list.Remove(j, 1);
                    // Stepping back rechecks the character that has shifted into this index.
                    j--; // Don't skip next item
                }
            }

            Options.SetValue("RobotStudio", substring, list);
        }

        /// <summary>
        /// Slots are reassigned from 'a' upward in the order given, so earlier slot letters are
        /// overwritten and the order string is rebuilt from scratch.
        /// </summary>
        public static void SetMRUList(string tag, IEnumerable<string> items)
        {
            var ch = 'a';
            var str = "";
            foreach (var item in items)
            {
                Options.SetValue("RobotStudio", string.Format("LastUsedFiles.{0}{1}", tag, ch), item);
                str += ch.ToString();
                ch++;
            }
            Options.SetValue("RobotStudio", string.Format("LastUsedFiles.{0}List", tag), str);
        }

        /// <summary>
        /// Gets the application name.
        /// </summary>
        public static string ApplicationName { get { return "DRAVEVIO RobotStudio"; } }

        /// <summary>
        /// Gets the friendly version.
        /// </summary>
        public static string FriendlyVersion { get { return "5.15.01"; } }

        /// <summary>
        /// Gets the Service Pack.
        /// </summary>
        public static string ServicePack { get { return ""; } }

        /// <summary>
        /// Gets the full version.
        /// </summary>
        public static string FullVersion { get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }


        /// <summary>
        /// Gets the feature level under which the current application is running.
        /// </summary>
        public static FeatureLevel FeatureLevel { get { return m_featureLevel; } }

        /// <summary>
        /// Gets a value indicating whether the application is being used for in-house development.
        /// </summary>
        public static bool InternalUse { get { return m_internalUse; } }

        /// <summary>
        /// Gets the application's binary directory.
        /// </summary>
        public static string BinDirectory { get { return ApiConfiguration.BinDirectory; } }

        /// <summary>
        /// Gets the application's data directory.
        /// </summary>
        public static string DataDirectory { get { return m_dataDirectory; } }

        /// <summary>
        /// Gets the list of add-in directories.
        /// </summary>
        public static IEnumerable<string> AddinDirectories
        {
            get
            {
                // In a 64-bit process the 32-bit binary folder's add-ins are searched as well.
                yield return Path.Combine(BinDirectory, "Addins");
                if (Environment.Is64BitProcess)
                    yield return Path.Combine(ApiConfiguration.Bin32Directory, "Addins");
                // The x86 common program files folder is preferred and the native one is used when
                // it is empty, as happens on a 32-bit OS.
                var s = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
                if (string.IsNullOrEmpty(s))
                    s = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                yield return Path.Combine(s, m_relativeLocation, "Addins");
                // Developer builds also search a release output folder four levels above the
                // binary folder.
                if (ApiConfiguration.BuildTag == "Developer")
                    yield return Path.GetFullPath(Path.Combine(BinDirectory, @"..\..\..\..\Addins\Bin\Release"));
            }
        }

        /// <summary>
        /// Gets the addin SDK directory.
        /// </summary>
        public static string SdkDirectory
        {
            get
            {
                var s = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
                if (string.IsNullOrEmpty(s))
                    s = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                return Path.Combine(s, @"DRAVEVIO\RobotStudio\5.15");
            }
        }

        /// <summary>
        /// Gets the relative location to various product directories. Appended to
        /// 
        /// <para>LocalAppData</para>
        /// <para>CommonApplicationData</para>
        /// <para>MyDocuments</para>
        /// </summary>
        public static string RelativeLocation { get { return m_relativeLocation; } }

        /// <summary>
        /// Gets the local application data directory.
        /// </summary>
        public static string LocalAppDataDirectory
        {
            get
            {
                // Created for the current user only; the common-data folders below also grant
                // access to all users.
                EnsureDirectory(m_productLocalAppData, false);
                return m_productLocalAppData;
            }
        }

        /// <summary>
        /// Gets the common application data directory.
        /// </summary>
        public static string CommonAppDataDirectory
        {
            get
            {
                EnsureDirectory(m_productCommonAppData, true);
                return m_productCommonAppData;
            }
        }

        /// <summary>
        /// Gets the simulation recordings directory.
        /// </summary>
        public static string SimulationRecordingsDirectory
        {
            get
            {
                EnsureDirectory(m_simulationRecordingsDirectory, true);
                return m_simulationRecordingsDirectory;
            }
        }

        public static string CommonPaintAppDataDirectory
        {
            get
            {
                EnsureDirectory(m_productPaintCommonAppData, true);
                return m_productPaintCommonAppData;
            }
        }

        public static string DRAVEVIOLibraryDirectory { get { return m_dravevioLibraryDir; } }

        /// <summary>
        /// Gets the user documents directory.
        /// </summary>
        public static string UserRobotStudioDirectory
        {
            get
            {
                EnsureDirectory(m_userRobotStudioDir, false);
                return m_userRobotStudioDir;
            }
        }

        /// <summary>
        /// Gets the PaintStudio workpiece library directory.
        /// </summary>
        public static string WorkpieceDirectory
        {
            get
            {
                var workpiecepath = (string)Options.GetValue("RobotStudio", "Painting.Settings.WorkpieceLocation");
                // No null or empty check is made on the option value; EnsureDirectory swallows any
                // failure and the value is returned unchanged.
                EnsureDirectory(workpiecepath, true);
                return workpiecepath;
            }
        }


        /// <summary>
        /// Gets the directory for caching interim ManagePrograms operations.
        /// </summary>
        public static string ManageProgramsCacheDirectory
        {
            get
            {
                var cacheDirectory = Path.Combine(CommonPaintAppDataDirectory, @"FileOperationsCache\");
                EnsureDirectory(cacheDirectory, true);
                return cacheDirectory;
            }
        }

        /// <summary>
        /// Gets the directory for temporary Brush Tables.
        /// </summary>
        public static string BrushTableTempDirectory
        {
            get
            {
                var tempBrushTableDirectory = Path.Combine(CommonPaintAppDataDirectory, @"BrushTableCache\");
                EnsureDirectory(tempBrushTableDirectory, true);
                return tempBrushTableDirectory;
            }
        }

        /// <summary>
        /// Gets the directory for pending distribution and simulation recording files.
        /// </summary>
        public static string DistributionDirectory
        {
            // Unlike the neighbouring getters, this one does not create the folder.
            get
            {
                var distributionDirectory = Path.Combine(CommonPaintAppDataDirectory, @"Distribution\");
                return distributionDirectory;
            }
        }

        /// <summary>
        /// Gets the directory for temporary files.
        /// </summary>
        public static string TempDirectory
        {
            get
            {
                var tempDirectory = Path.Combine(CommonPaintAppDataDirectory, @"Temp\");
                return tempDirectory;
            }
        }

        /// <summary>
        /// Gets the directory for RAPID file modifications.
        /// </summary>
        public static string ModificationsDirectory
        {
            get
            {
                var sprayPatternPreviewsDirectory = Path.Combine(TempDirectory, @"Modifications\");
                return sprayPatternPreviewsDirectory;
            }
        }

        /// <summary>
        /// Gets the directory for Spray Pattern Xpc files.
        /// </summary>
        public static string SprayPatternsStationNameDirectory
        {
            get
            {
                // With no open station there is no name to build the path from, so an empty string
                // is returned.
                if (StationHelper.GetStation() == null)
                    return string.Empty;

                var sprayPatternsDirectory = Path.Combine(CommonPaintAppDataDirectory, @"SprayPatterns", StationHelper.GetStation().Name);
                return sprayPatternsDirectory;
            }
        }

        public static string SprayPatternsDirectory
        {
            get
            {
                var sprayPatternsDirectory = Path.Combine(CommonPaintAppDataDirectory, @"SprayPatterns");
                return sprayPatternsDirectory;
            }
        }

        /// <summary>
        /// Gets the file service directory.
        /// </summary>
        public static string FileServiceDirectory
        {
            get
            {
                var fileServiceDirectory = Path.Combine(CommonPaintAppDataDirectory, @"FileService\");
                return fileServiceDirectory;
            }
        }

        /// <summary>
        /// Gets the plant structure directory.
        /// </summary>
        public static string PlantStructureDirectory
        {
            get
            {
                var plantStructureDirectory = Path.Combine(CommonPaintAppDataDirectory, @"PlantStructure\");
                if (!Directory.Exists(plantStructureDirectory))
                    Directory.CreateDirectory(plantStructureDirectory);

                return plantStructureDirectory;
            }
        }

        /// <summary>
        /// Gets the directory for Signal Io Connections.
        /// </summary>
        public static string IoConnectionsDirectory
        {
            get
            {
                var ioConnectionsDirectory = Path.Combine(CommonPaintAppDataDirectory, @"IOConnections\");
                EnsureDirectory(ioConnectionsDirectory, true);
                return ioConnectionsDirectory;
            }
        }

        /// <summary>
        /// Gets the user project directory.
        /// </summary>
        public static string UserProjectDirectory
        {
            get
            {
                var path = (string)Options.GetValue("RobotStudio", "Directories.UserProjects");
                var dr = Directory.GetDirectoryRoot(path);
                // Only tries to create the folder when its drive root exists, so an unreachable
                // network drive is not forced.
                if (Directory.Exists(dr))   // do not create new director if drive does not exist (network drives)
                {
                    EnsureDirectory(path, false);
                }
                // Falls back to the user documents folder when the configured project folder is
                // still missing.
                if (!Directory.Exists(path))
                {
                    path = UserRobotStudioDirectory;
                }
                else if (m_InitProjectFolder)
                {
                    // This marking is attempted once per process, on the first call where the
                    // folder exists.
                    m_InitProjectFolder = false;
                    var fnIni = Path.Combine(path, "desktop.ini");
                    var fnIco = Path.Combine(BinDirectory, "RSFolder.ico");
                    // Marking the folder as System makes the shell read desktop.ini, which gives
                    // it the custom folder icon.
                    if (AutoCreateProjectFolders && File.Exists(fnIco))
                    {
                        try
                        {
                            if (File.Exists(fnIni))
                                File.SetAttributes(fnIni, File.GetAttributes(fnIni) & ~(FileAttributes.Hidden | FileAttributes.System));
                            WritePrivateProfileString(".ShellClassInfo", "IconFile", fnIco, fnIni);
                            WritePrivateProfileString(".ShellClassInfo", "IconIndex", "0", fnIni);
                            File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.System);
                        }
                        catch
                        {
                        }
                    }
                }
                return path;
            }
        }

        public static bool AutoCreateProjectFolders { get { return (bool)DRAVEVIO.Robotics.RobotStudio.Options.GetValue("RobotStudio", "Directories.CreateFolders"); } }

        /// <summary>
        /// Gets the station directory.
        /// </summary>
        public static string UserStationsDirectory
        {
            get
            {
                // The project subfolders are created only when the CreateFolders option is on;
                // otherwise the path may not exist.
                var path = Path.Combine(UserProjectDirectory, "Stations");
                if (AutoCreateProjectFolders)
                    EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the library directory.
        /// </summary>
        public static string UserLibraryDirectory
        {
            get
            {
                var path = Path.Combine(UserProjectDirectory, "Libraries");
                if (AutoCreateProjectFolders)
                    EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the robot system directory.
        /// </summary>
        public static string UserSystemsDirectory
        {
            get
            {
                var path = Path.Combine(UserProjectDirectory, "Systems");
                if (AutoCreateProjectFolders)
                    EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the robot system backup directory.
        /// </summary>
        public static string UserBackupsDirectory
        {
            get
            {
                // Backups sits under the Systems folder, not directly under the project folder.
                var path = Path.Combine(UserSystemsDirectory, "Backups");
                if (AutoCreateProjectFolders)
                    EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the geometry directory.
        /// </summary>
        public static string UserGeometryDirectory
        {
            get
            {
                var path = Path.Combine(UserProjectDirectory, "Geometry");
                if (AutoCreateProjectFolders)
                    EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the RAPID module directory.
        /// </summary>
        public static string UserRAPIDDirectory
        {
            get
            {
                var path = Path.Combine(UserProjectDirectory, "RAPID Programs");
                if (AutoCreateProjectFolders)
                    EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the user VSTA directory.
        /// </summary>
        public static string UserVSTADirectory
        {
            get
            {
                // User documents subfolders are always created, whatever the CreateFolders
                // setting.
                var path = Path.Combine(UserRobotStudioDirectory, "VSTA");
                EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the user code snippet directory.
        /// </summary>
        public static string UserCodeSnippetDirectory
        {
            get
            {
                var path = Path.Combine(UserRobotStudioDirectory, "Code Snippets");
                EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the user instruction templates directory.
        /// </summary>
        public static string UserInstructionTemplatesDirectory
        {
            get
            {
                var path = Path.Combine(UserRobotStudioDirectory, "Instruction Templates");
                EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the user online directory.
        /// </summary>
        public static string UserOnlineDirectory
        {
            get
            {
                var path = Path.Combine(UserProjectDirectory, "Online");
                if (AutoCreateProjectFolders)
                    EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the user RapidModule templates directory.
        /// </summary>
        public static string UserRapidModuleTemplatesDirectory
        {
            get
            {
                var path = Path.Combine(UserRobotStudioDirectory, "RapidModule Templates");
                EnsureDirectory(path, false);
                return path;
            }
        }

        /// <summary>
        /// Gets the build date for the application.
        /// </summary>
        public static DateTime BuildDate { get { return m_buildDate; } }

        /// <summary>
        /// Ensures that the specified directory exists.
        /// </summary>
        /// <param name="path">the name of the directory to create</param>
        /// <param name="allowAllUserAccess">true to allow access for all users</param>
        private static void EnsureDirectory(string path, bool allowAllUserAccess)
        {
            // Any failure, such as an invalid path or denied access, is ignored, so callers may
            // receive a path that does not exist.
            try
            {
                if (Directory.Exists(path))
                    return;

                Directory.CreateDirectory(path);
                // The rules are inherit-only, so they apply to files and subfolders created inside
                // and not to the folder itself.
                if (allowAllUserAccess)
                {
                    var ds = Directory.GetAccessControl(path);
                    ds.AddAccessRule(new FileSystemAccessRule("users", FileSystemRights.FullControl, InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
                    ds.AddAccessRule(new FileSystemAccessRule("users", FileSystemRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
                    Directory.SetAccessControl(path, ds);
                }
            }
            catch { } // ignore errors
        }

        public static string RoboticsITDirectory
        {
            get
            {
                IDictionary s = Environment.GetEnvironmentVariables();
                string st = string.Empty;
                // Uses the 32-bit program files folder when the variable is defined, as it is on
                // 64-bit Windows.
                if (s.Contains("ProgramFiles(x86)"))
                    st = s["ProgramFiles(x86)"].ToString();
                else
                    st = s["ProgramFiles"].ToString();

                return Path.Combine(st, "DRAVEVIO");
            }
        }
    }
}
