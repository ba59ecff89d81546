/*
 * Records which program, alias and index files have changed, each keyed by file name with a
 * ChangeInfo holding its change type and comparison result. DistributionObjects moves pending
 * entries from a controller's ChangedObject into its own ChangedFiles, either every entry of all
 * three categories or one named file of one category. A moved entry is the same ChangeInfo
 * instance, with ComparisonResult set to null, and it replaces any entry already stored under that
 * key. The bulk path empties the source dictionaries and always clears PaintStation's
 * ChangedDictionary; the single-file path removes only that file and clears the dictionary only
 * when asked.
 */
using System.Collections.Generic;
using Dravevio.Robotics.Paint.Io.FileService;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Groups the three change dictionaries. The fields are readonly and exposed only through
    /// getters, so callers can add and remove entries but can never swap a dictionary for another
    /// one or for null.
    /// </summary>
    public class ChangedObjects
    {  
        /// <summary>
        /// Stores Changed the Program Files.
        /// </summary>
        public Dictionary<string, ChangeInfo> ProgramFiles
        {
            get
            {
                return programFiles;  
            }
        }
        /// <summary>
        /// Stores the Changed Alias Files.
        /// </summary>
        public Dictionary<string, ChangeInfo> AliasFiles
        {
            get
            {
                return aliasFiles; 
            }
        }
        /// <summary>
        /// Stores the Changed Index Files.
        /// </summary>
        public Dictionary<string, ChangeInfo> IndexFiles
        {
            get
            {
                return indexFiles; 
            }
        }
        /// <summary>
        /// Created once with the object, so none of the three getters ever returns null.
        /// </summary>
        private readonly Dictionary<string, ChangeInfo> programFiles = new Dictionary<string, ChangeInfo>();
        private readonly Dictionary<string, ChangeInfo> aliasFiles = new Dictionary<string, ChangeInfo>();
        private readonly Dictionary<string, ChangeInfo> indexFiles = new Dictionary<string, ChangeInfo>();
    }
    /// <summary>
    /// Pairs a change type with the comparison result for one file. DistributionObjects sets
    /// ComparisonResult to null on the very instance it moves, so the object the controller held
    /// changes as well.
    /// </summary>
    public class ChangeInfo
    {
        /// <summary>
        /// Gets or sets change type.
        /// </summary>
        public ChangeType Type { get; set; }
        /// <summary>
        /// Gets or sets ComparisonResult.
        /// </summary>
        public FileComparisonResult ComparisonResult { get; set; }
        /// <summary>
        /// Both values are stored as given; a null comparison result is accepted.
        /// </summary>
        public ChangeInfo(ChangeType type, FileComparisonResult fileComparisonResult)
        {
            Type = type;
            ComparisonResult = fileComparisonResult;
        }

    }
    /// <summary>
    /// Plain holder for one scope rule; nothing here sets a default, so DistributionsSelected and
    /// DistributionSet stay null until a caller assigns them.
    /// </summary>
    public class ScopeRuleInfo
    {
        /// <summary>
        /// Gets or sets the Selected Distributions
        /// </summary>
        public List<Distribution> DistributionsSelected { get; set; }
        /// <summary>
        /// Gets or sets the Special Folder ID obtained from the Directory Files.
        /// </summary>
        public SpecialFolderId SpecialFolderID { get; set;  }
        /// <summary>
        /// Gets or sets the Dsitribution Set.
        /// </summary>
        public DistributionSet DistributionSet { get; set; }
        /// <summary>
        /// Gets or sets the change type whether they are New, Delete, Modified or Alias.
        /// </summary>
        public ChangeType ChangeType { get; set; }
        /// <summary>
        /// Gets or sets a bool value stating that the rule is default rule or not.
        /// </summary>
        public bool Default { get; set; }
        /// <summary>
        /// Gets or sets the Controller ID.
        /// </summary>
        public string ControllerID { get; set; }
    }
    /// <summary>
    /// Keeps the changes waiting to be distributed. ChangedFiles is created lazily by either
    /// UpdateDistributionObjects overload, and the brush dictionary is never touched by the update
    /// methods.
    /// </summary>
    public class DistributionObjects
    {
        /// <summary>
        /// Stores the changed Objects.
        /// </summary>
        public ChangedObjects ChangedFiles {get; set; }
        /// <summary>
        /// Stores the Change type along with the changeinfo.
        /// </summary>
        public Dictionary<string, ChangeInfo> BrushFiles
        {
            get
            {
                return m_brushFiles;
            }
        }
        /// <summary>
        /// create a new Distribution object
        /// </summary>
        public void UpdateDistributionObjects(PaintController controller)
        {
            // Lazy creation lets callers read ChangedFiles right after any update call, even when
            // the controller had nothing to move.
            if (ChangedFiles == null)
            {
                ChangedFiles = new ChangedObjects();
            }
            // With a null controller or no ChangedObject nothing is moved, but the station's
            // ChangedDictionary below is still cleared.
            if (controller != null && controller.ChangedObject != null)
            {
                 // Each call copies one category into the matching ChangedFiles dictionary and
                 // then empties the controller's dictionary for that category.
                 UpdateObjects(controller.ChangedObject.ProgramFiles, SpecialFolderId.Programs, controller);
                 UpdateObjects(controller.ChangedObject.AliasFiles, SpecialFolderId.DiskAlias, controller);
                 UpdateObjects(controller.ChangedObject.IndexFiles, SpecialFolderId.DiskIndex, controller);
            }
            // In this overload the station dictionary is always cleared once the move is done.
            if (PaintStation.Instance.ChangedDictionary != null)
            {
                PaintStation.Instance.ChangedDictionary.Clear();
            }
        }
        /// <summary>
        /// create a new Distribution object
        /// </summary>
        public void UpdateDistributionObjects(PaintController controller, string fileName, SpecialFolderId specialFolderId, bool clearDictionary)
        {
            if (ChangedFiles == null)
            {
                ChangedFiles = new ChangedObjects();
            }
            if (controller != null && controller.ChangedObject != null)
            {
                // Only the three folder ids below are handled; any other id moves nothing,
                // although the dictionary may still be cleared further down.
                switch (specialFolderId)
                {
                    case SpecialFolderId.Programs:
                        UpdateObjects(controller.ChangedObject.ProgramFiles, fileName, SpecialFolderId.Programs, controller);
                        break;
                    case SpecialFolderId.DiskAlias:
                        UpdateObjects(controller.ChangedObject.AliasFiles, fileName, SpecialFolderId.DiskAlias, controller);
                        break;
                    case SpecialFolderId.DiskIndex:
                        UpdateObjects(controller.ChangedObject.IndexFiles, fileName, SpecialFolderId.DiskIndex, controller);
                        break;
                }
            }
            // Clearing is optional here, so a caller moving several single files can keep the
            // station dictionary until the last one.
            if (clearDictionary == true && PaintStation.Instance.ChangedDictionary != null)
            {
                PaintStation.Instance.ChangedDictionary.Clear();
            }
        }
        /// <summary>
        /// Update changed objects
        /// </summary>
        private void UpdateObjects(Dictionary<string, ChangeInfo> changedFilesDictionary, SpecialFolderId specialFolderId, PaintController controller)
        {
            // A null source dictionary is skipped without error.
            if (changedFilesDictionary != null)
            {
                foreach (string programKeys in changedFilesDictionary.Keys)
                {
                    if (programKeys != null)
                    {
                        UpdateBasedOnFolderId(changedFilesDictionary, specialFolderId, programKeys, controller);
                    }
                }
                // Emptying happens after the loop because changing a Dictionary while it is being
                // enumerated throws InvalidOperationException.
                changedFilesDictionary.Clear();
            }
        }
        /// <summary>
        /// Copies one entry from the source into the ChangedFiles dictionary for the folder id; the
        /// key must exist in the source, or the indexer throws KeyNotFoundException.
        /// </summary>
        private void UpdateBasedOnFolderId(Dictionary<string, ChangeInfo> changedFilesDictionary, SpecialFolderId specialFolderId, string programName, PaintController controller)
        {
            switch (specialFolderId)
            {
                case SpecialFolderId.Programs:
                    // The source's ChangeInfo instance is reused, not copied, so clearing its
                    // ComparisonResult is visible through the controller's dictionary too.
                    ChangeInfo ProgramChangeInfo = changedFilesDictionary[programName];
                    ProgramChangeInfo.ComparisonResult = null;
                    // Remove-then-Add acts as an overwrite; Add on its own would throw
                    // ArgumentException for a key that is already present. For example, moving
                    // "main.prg" twice leaves one entry holding the latest ChangeInfo.
                    if (ChangedFiles.ProgramFiles.ContainsKey(programName))
                    {
                        ChangedFiles.ProgramFiles.Remove(programName);
                    }
                    ChangedFiles.ProgramFiles.Add(programName, ProgramChangeInfo);
                    break;
                case SpecialFolderId.DiskAlias:
                    ChangeInfo AliasChangeInfo = changedFilesDictionary[programName];
                    AliasChangeInfo.ComparisonResult = null;
                    if (ChangedFiles.AliasFiles.ContainsKey(programName))
                    {
                        ChangedFiles.AliasFiles.Remove(programName);
                    }
                    ChangedFiles.AliasFiles.Add(programName, AliasChangeInfo);
                    break;
                case SpecialFolderId.DiskIndex:
                    ChangeInfo diskIndexChangeInfo = changedFilesDictionary[programName];
                    diskIndexChangeInfo.ComparisonResult = null;
                    if (ChangedFiles.IndexFiles.ContainsKey(programName))
                    {
                        ChangedFiles.IndexFiles.Remove(programName);
                    }
                    ChangedFiles.IndexFiles.Add(programName, diskIndexChangeInfo);
                    break;
            }
        }
        /// <summary>
        /// Update changed objects with specific program name
        /// </summary>
        private void UpdateObjects(Dictionary<string, ChangeInfo> changedFilesDictionary, string fileName, SpecialFolderId specialFolderId, PaintController controller)
        {
            // Single-file version: only the key equal to fileName is moved, and the rest of the
            // source dictionary stays pending.
            if (changedFilesDictionary != null)
            {
                foreach (string programKeys in changedFilesDictionary.Keys)
                {
                    if (programKeys != null)
                    {
                        // Keys are unique, so at most one iteration matches; for a fileName not in
                        // the dictionary the loop moves nothing.
                        if (programKeys == fileName)
                        {
                            UpdateBasedOnFolderId(changedFilesDictionary, specialFolderId, programKeys, controller);
                        }
                    }
                }
                // Removal waits until after the loop so the enumeration is not changed under it. A
                // null fileName makes ContainsKey throw ArgumentNullException.
                if (changedFilesDictionary.ContainsKey(fileName))
                {
                    changedFilesDictionary.Remove(fileName);
                }
            }
        }
        /// <summary>
        /// Dictionary for Stores the Changed Brush Files.
        /// </summary>
        private Dictionary<string, ChangeInfo> m_brushFiles = new Dictionary<string, ChangeInfo>();
    }
}
