/*
 * Decides what to do with a controller file by comparing three copies of it: home, cache and
 * baseline. Each pair of copies is read into DiffListString objects and diffed by DiffEngine, and
 * the pair's change count is the number of lines in its differing spans; a missing copy gives 0
 * and an IOException while reading gives -1. GetLoadAction and GetBrushLoadAction map the three
 * counts to a LoadAction for a module or a brush table. GetTransferAction first fetches an absent
 * cache copy from the controller, then maps the counts to a TransferAction; each method returns a
 * FileComparisonResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class FileDifference
    {
        /// <summary>
        /// Validates the existence of the file
        /// </summary>
        /// <param name="fileName">abs path of the file</param>
        /// <returns>true if file exists</returns>
        private static bool ValidFile(string fileName)
        {
            // Only an existing file passes; the empty paths that GetTransferAction keeps for an
            // unlisted extension fail here.
            if (fileName != string.Empty && System.IO.File.Exists(fileName))
            {
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the difference between two files
        /// </summary>
        /// <param name="sourceFile">First File which needs to be comapred</param>
        /// <param name="destinationFile">Second File which needs to be comapred along with the source file</param>
        /// <returns></returns>
        private static List<DiffResultSpan> FindFileDifference(string sourceFile, string destinationFile)
        {
            DiffListString srcList = null;
            DiffListString destList = null;
            List<DiffResultSpan> diffResult = new List<DiffResultSpan>();

            // A missing copy gives an empty span list, which GetChangedLines sums to 0, so a
            // missing file looks like an unchanged one rather than a difference.
            if (!ValidFile(sourceFile)) return diffResult;
            if (!ValidFile(destinationFile)) return diffResult;
            // An IOException while reading is logged and gives null, so the pair is not taken for
            // a match. Any other exception is logged, and a null list makes the method return an
            // empty result.
            try
            {
                // The file constructor throws InvalidOperationException for a line longer than
                // 1024 characters; that lands in the general catch, so such a file ends as an
                // empty result and 0 changed lines.
                srcList = new DiffListString(sourceFile);
                destList = new DiffListString(destinationFile);
            }
            catch (IOException e)
            {
                Helper.ErrorLog(e);
                return null;
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
            // If ProcessDiff or DiffReport throws, diffResult stays the empty list created above;
            // an IOException at this stage is dropped without logging, unlike in the reading step.
            try
            {
                // Also covers the case where the source list was built and the destination
                // constructor threw.
                if (srcList == null || destList == null) return diffResult;
                DiffEngine diff = new DiffEngine();
                diff.ProcessDiff(srcList, destList, DiffEngineLevel.SlowPerfect);
                diffResult = diff.DiffReport();
            }
            catch (IOException)
            {
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }

            return diffResult;
        }

        /// <summary>
        /// Returns the line based on the index
        /// </summary>
        /// <param name="list">DiffListString</param>
        /// <param name="index">Index value</param>
        /// <returns></returns>
        private string GetLine(DiffListString list, int index)
        {
            // Returns the text as read from the file, with tabs kept, whereas the TextLine entries
            // used for comparison have tabs replaced by spaces.
            return list.GetRawLine(index);
        }

        /// <summary>
        /// Gets the changed lines between two files
        /// </summary>
        /// <param name="sourceFile">Source file as string</param>
        /// <param name="destinationFile">Destination file as string</param>
        /// <param name="includeWhiteSpace">true or false</param>
        /// <returns>Total count of line changes</returns>
        public static int GetChangedLines(string sourceFile, string destinationFile, bool includeWhiteSpace)
        {
            // Sums Length over every span whose status is not Equal. For example, a span of 2
            // replaced lines and a span of 1 inserted line give 3. A copy that cannot be read
            // gives -1.
            List<DiffResultSpan> diffResult = FindFileDifference(sourceFile, destinationFile);
            // A count of -1 passes none of the == 0 or > 0 tests in the callers below, so one
            // unreadable copy leaves the result's action at its default value.
            return diffResult == null ? -1 : diffResult
                .Cast<DiffResultSpan>()
                .Where(s => s.Status != RangeStatus.Equal)
                .Sum(s => s.Length);
        }

        public static FileComparisonResult GetLoadAction(PaintController controller, string moduleName)
        {
            // The three copies share the module name and differ only by directory.
            string cacheProgramPath = Path.Combine(controller.CacheProgramsDirectory, moduleName);
            string baselineProgramsPath = Path.Combine(controller.BaselineProgramsDirectory, moduleName);
            string homeProgramPath = Path.Combine(controller.ProgramsDirectory, moduleName);

            // cacheBaseCount compares cache with baseline, homeCacheCount home with cache, and
            // baseHomeCount home with baseline; each is 0 when the pair has no differing lines or
            // when either copy is missing.
            int cacheBaseCount = GetChangedLines(cacheProgramPath, baselineProgramsPath, true);
            int homeCacheCount = GetChangedLines(homeProgramPath, cacheProgramPath, true);
            int baseHomeCount = GetChangedLines(homeProgramPath, baselineProgramsPath, true);
            FileComparisonResult result = new FileComparisonResult();
            result.FileName = moduleName;
            result.FileType = FileType.MODULE;
            if (cacheBaseCount == 0 && baseHomeCount == 0 && homeCacheCount == 0)
            {
                result.LoadAction = LoadAction.LOAD;
                result.ChangedLines = 0;
            }
            else if (homeCacheCount == 0 && baseHomeCount > 0 && cacheBaseCount > 0)
            {
                // Home and cache match but both differ from baseline, so the home-to-baseline
                // count is reported. Example: identical home and cache that each differ from
                // baseline in 4 lines give cacheBaseCount 4, homeCacheCount 0, baseHomeCount 4,
                // hence LOADUPDATEBASELINE with 4.
                result.LoadAction = LoadAction.LOADUPDATEBASELINE;
                result.ChangedLines = baseHomeCount;
            }
            else if (homeCacheCount > 0 && baseHomeCount > 0 && cacheBaseCount == 0)
            {
                // Cache still matches baseline while home has changed; the home-to-cache count is
                // reported.
                result.LoadAction = LoadAction.DISCARDMERGE;
                result.ChangedLines = homeCacheCount;
            }
            else if (homeCacheCount > 0 && baseHomeCount == 0 && cacheBaseCount > 0)
            {
                // Home still matches baseline while cache has changed.
                result.LoadAction = LoadAction.UPDATEHOMEFROMCACHE;
                result.ChangedLines = homeCacheCount;
            }
            else if (homeCacheCount > 0 && baseHomeCount > 0 && cacheBaseCount > 0)
            {
                // Home, cache and baseline all differ from one another.
                result.LoadAction = LoadAction.DISCARDMERGECONTINUE;
                result.ChangedLines = homeCacheCount;
            }
            else if (homeCacheCount == 0 && baseHomeCount == 0 && cacheBaseCount > 0 || (homeCacheCount == 0 && baseHomeCount > 0 && cacheBaseCount == 0 || (homeCacheCount > 0 && baseHomeCount == 0 && cacheBaseCount == 0)))
            {
                // Exactly one pair differs. This arises, for example, when the baseline is
                // missing, so both baseline counts are 0, and home differs from cache in 5 lines.
                result.LoadAction = LoadAction.NOTAPPLICABLE;
                result.ChangedLines = 0;
            }
            return result;
        }

        /// <summary>
        /// Applies the same decision table as GetLoadAction, with the three copies taken from the
        /// active brush device's cache, baseline and home paths and the result marked as a brush
        /// table.
        /// </summary>
        public static FileComparisonResult GetBrushLoadAction(PaintController controller,string brushTableName)
        {
           
            string cacheProgramPath = Path.Combine(controller.IPS.ActiveBrushDevice.CachePath, brushTableName);
            string baselineProgramsPath = Path.Combine(controller.IPS.ActiveBrushDevice.BaselinePath, brushTableName);
            string homeProgramPath = Path.Combine(controller.IPS.ActiveBrushDevice.HomePath, brushTableName);

            int cacheBaseCount = GetChangedLines(cacheProgramPath, baselineProgramsPath, true);
            int homeCacheCount = GetChangedLines(homeProgramPath, cacheProgramPath, true);
            int baseHomeCount = GetChangedLines(homeProgramPath, baselineProgramsPath, true);
            FileComparisonResult result = new FileComparisonResult();
            result.FileName = brushTableName;
            result.FileType = FileType.BRUSH;
            if (cacheBaseCount == 0 && baseHomeCount == 0  && homeCacheCount == 0)
            {
                result.LoadAction = LoadAction.LOAD;
                result.ChangedLines = 0;
            }
            else if (homeCacheCount == 0 && baseHomeCount > 0  && cacheBaseCount > 0)
            {
                result.LoadAction = LoadAction.LOADUPDATEBASELINE;
                result.ChangedLines = baseHomeCount;
            }
            else if (homeCacheCount > 0 && baseHomeCount > 0  && cacheBaseCount == 0)
            {
                result.LoadAction = LoadAction.DISCARDMERGE;
                result.ChangedLines = homeCacheCount;
            }
            else if ( homeCacheCount > 0 && baseHomeCount == 0 && cacheBaseCount > 0)
            {
                result.LoadAction = LoadAction.UPDATEHOMEFROMCACHE;
                result.ChangedLines = homeCacheCount;
            }
            else if ( homeCacheCount > 0 && baseHomeCount > 0  && cacheBaseCount > 0)
            {
                result.LoadAction = LoadAction.DISCARDMERGECONTINUE;
                result.ChangedLines = homeCacheCount;
            }
            else if ((homeCacheCount == 0 && baseHomeCount == 0 && cacheBaseCount > 0 )
                || (homeCacheCount == 0 && baseHomeCount > 0 && cacheBaseCount == 0)
                || (homeCacheCount > 0 && baseHomeCount == 0 && cacheBaseCount == 0))
            {
                result.LoadAction = LoadAction.NOTAPPLICABLE;
                result.ChangedLines = 0;
            }
            return result;
        }

        public static FileComparisonResult GetTransferAction(PaintController controller, string fileName)
        {
            FileComparisonResult result = new FileComparisonResult();
            try
            {
                // File-watcher events stay off while cache copies may be fetched and the copies
                // compared; the finally block switches them back on even when a step throws.
                controller.DisableFileWatcherEvents();
            string cacheFile = string.Empty, homeFile = string.Empty, baselineFile = string.Empty;
            result.FileName = fileName;
            // GetExtension keeps the leading dot. A name with no extension or an unlisted one
            // leaves all three paths empty, so every count is 0 and the cache check below picks
            // TRANSFER with 0 lines, with FileType left at its default.
            string extension = Path.GetExtension(fileName);
            if (!String.IsNullOrEmpty(extension))
            {
                if (extension.Equals(".bt", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.FileType = FileType.BRUSH;
                    if (controller.IsPaintWare607)
                    {
                        // Set before the three brush paths below are read, so any of them that
                        // depends on the active directory uses the one for this file.
                        controller.IPS.ActiveBrushDevice.ActiveBrushDirectory = Helper.ComputeFolderName(fileName, 0);
                    }
                    cacheFile = Path.Combine(controller.IPS.ActiveBrushDevice.CachePath, fileName);
                    homeFile = Path.Combine(controller.IPS.ActiveBrushDevice.HomePath, fileName);
                    baselineFile = Path.Combine(controller.IPS.ActiveBrushDevice.BaselinePath, fileName);
                    if (!File.Exists(cacheFile))
                    {
                        // A null stream writes nothing, so the cache check further down still
                        // finds no file and picks TRANSFER.
                        Stream stream = controller.IPS.ActiveBrushDevice.GetBrushTable(fileName);
                        if (stream != null)
                        {
                            FileOperation.WriteStreamToFile(cacheFile, stream);
                        }
                    }
                }
                else if (extension.Equals(".mod", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.FileType = FileType.MODULE;
                    cacheFile = Path.Combine(controller.CacheProgramsDirectory, fileName);
                    homeFile = Path.Combine(controller.ProgramsDirectory, fileName);
                    baselineFile = Path.Combine(controller.BaselineProgramsDirectory, fileName);
                    if (!File.Exists(cacheFile))
                    {
                        // Fetched only when no cache copy exists; an existing cached module is
                        // compared as it stands without being refreshed.
                        controller.GetModuleFromRC(fileName);
                    }
                }
                else if (extension.Equals(".map", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.FileType = FileType.ALIAS;
                    cacheFile = Path.Combine(controller.PaintMappings.CachePath, fileName);
                    homeFile = Path.Combine(controller.PaintMappings.HomePath, fileName);
                    baselineFile = Path.Combine(controller.PaintMappings.BaselinePath, fileName);
                    if (!File.Exists(cacheFile))
                    {
                        // Called without the file name, unlike the brush and module fetches.
                        controller.PaintMappings.GetAliasFilesFromRC();
                    }
                }
                else if (extension.Equals(".ndx", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.FileType = FileType.INDEX;

                    // Index files share the program directories with modules but are fetched
                    // through PaintMappings.
                    cacheFile = Path.Combine(controller.CacheProgramsDirectory, fileName);
                    homeFile = Path.Combine(controller.ProgramsDirectory, fileName);
                    baselineFile = Path.Combine(controller.BaselineProgramsDirectory, fileName);
                    if (!File.Exists(cacheFile))
                    {
                        controller.PaintMappings.GetSegmentFileFromRC();
                    }
                }
            }

            // All three counts are computed before the cache check, even when a still-missing
            // cache makes them unused.
            int cacheBaseCount = GetChangedLines(cacheFile, baselineFile, true);
            int homeCacheCount = GetChangedLines(homeFile, cacheFile, true);
            int baseHomeCount = GetChangedLines(homeFile, baselineFile, true);
            // Checked first because a missing cache gives 0 for both cache counts, which would
            // otherwise read as home or baseline matching the cache.
            if (!File.Exists(cacheFile))
            {
                result.TransferAction = TransferAction.TRANSFER;
                result.ChangedLines = 0;
            }
            else if ((cacheBaseCount == 0 && baseHomeCount == 0 && homeCacheCount == 0)
                || (homeCacheCount == 0 && baseHomeCount > 0 && cacheBaseCount > 0))
            {
                // Home matches cache, whether or not baseline matches too, so nothing is
                // transferred.
                result.TransferAction = TransferAction.NOUPDATE;
                result.ChangedLines = 0;
            }
            else if (homeCacheCount > 0 && baseHomeCount > 0 && cacheBaseCount == 0)
            {
                // Cache still matches baseline but home has changed, so the home-to-cache count is
                // reported with TRANSFER.
                result.TransferAction = TransferAction.TRANSFER;
                result.ChangedLines = homeCacheCount;
            }
            else if (homeCacheCount > 0 && baseHomeCount > 0 && cacheBaseCount > 0)
            {
                // All three copies differ from one another.
                result.TransferAction = TransferAction.DISCARDMERGE;
                result.ChangedLines = homeCacheCount;
            }
            else if ((homeCacheCount == 0 && baseHomeCount == 0 && cacheBaseCount > 0)
                || (homeCacheCount == 0 && baseHomeCount > 0 && cacheBaseCount == 0)
                || (homeCacheCount > 0 && baseHomeCount == 0 && cacheBaseCount == 0))
            {
                // Exactly one pair differs. Home matching baseline while cache differs, or any -1
                // count, reaches no branch, so TransferAction keeps its default value.
                result.TransferAction = TransferAction.NOTAPPLICABLE;
                result.ChangedLines = 0;
            }
            }
            finally
            {
                // Runs on every path out of the try, including exceptions from the fetches or
                // comparisons.
                controller.EnableFileWatcherEvents();
            }
            return result;
        }
    }
}
