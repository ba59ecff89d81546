using System;
using System.Collections.Generic;
using System.IO;
using Dravevio.Robotics.Paint.Io.FileService;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Watches one directory tree and forwards file changes to the controller's distribution
    /// objects.
    /// </summary>
    public class FileDirectoryWatcher
    {
        private readonly PaintController mController;
        private readonly List<FileSystemWatcher> watchers = new List<FileSystemWatcher>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">Controller to which the file watcher belongs</param>
        /// <param name="directory">directory to be watched</param>
        /// <param name="filters">Filters to be applied</param>
        public FileDirectoryWatcher(PaintController controller, string directory, string[] filters)
        {
            mController = controller;
            SubscribeToWatcher(directory, filters);
        }

        /// <summary>
        /// Subscribes to the file watcher events
        /// </summary>
        private void SubscribeToWatcher(string directory, string[] filters)
        {
            // For a missing directory no watchers are made, so EnableEvents and DisableEvents do
            // nothing.
            if (!Directory.Exists(directory))
                return;

            // Watch for changes in LastAccess and LastWrite times, and the renaming of files or directories.
            foreach (string filter in filters)
            {
                // One watcher is made per filter because FileSystemWatcher.Filter in .NET
                // Framework takes a single pattern. EnableRaisingEvents starts false, so nothing
                // is raised until EnableEvents.
                var watcher = new FileSystemWatcher
                {
                    Filter = filter,
                    Path = directory,
                    NotifyFilter = NotifyFilters.LastAccess | NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName,
                    IncludeSubdirectories = true,
                };

                // Handlers run on thread-pool threads, not the UI thread. Renamed is handled as
                // a delete of the old name and a create of the new name.
                watcher.Changed += OnChanged;
                watcher.Created += OnChanged;
                watcher.Deleted += OnChanged;
                watcher.Renamed += OnRenamed;
                watchers.Add(watcher);
            }
        }

        /// <summary>
        /// Handler for the file watcher rename event.
        /// </summary>
        private void OnRenamed(object sender, RenamedEventArgs e)
        {
            string directory = ((FileSystemWatcher)sender).Path;
            OnChanged(sender, new FileSystemEventArgs(WatcherChangeTypes.Deleted, directory, e.OldName));
            OnChanged(sender, new FileSystemEventArgs(WatcherChangeTypes.Created, directory, e.Name));
        }

        /// <summary>
        /// Enables the file watcher events
        /// </summary>
        public void EnableEvents()
        {
            foreach (var watcher in watchers)
            {
                watcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Disables the file watcher events
        /// </summary>
        public void DisableEvents()
        {
            foreach (var watcher in watchers)
            {
                watcher.EnableRaisingEvents = false;
            }
        }

        /// <summary>
        /// Handler for the file watcher change event. 
        /// </summary>
        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            // Any change type other than Created or Deleted is treated as an edit.
            ScopeRuleInfo scopeRuleInfo = new ScopeRuleInfo();
            if (e.ChangeType == WatcherChangeTypes.Changed)
            {
                scopeRuleInfo.ChangeType = ChangeType.EDIT;
            }
            else if (e.ChangeType == WatcherChangeTypes.Created)
            {
                scopeRuleInfo.ChangeType = ChangeType.NEW;
            }
            else if (e.ChangeType == WatcherChangeTypes.Deleted)
            {
                scopeRuleInfo.ChangeType = ChangeType.DELETE;
            }
            else
            {
                scopeRuleInfo.ChangeType = ChangeType.EDIT;
            }

            // e.Name is relative to the watched folder and can include subfolders. Only the file
            // name is used.
            string fileName = Path.GetFileName(e.Name);
            string extension = Path.GetExtension(fileName);
            if (!string.IsNullOrEmpty(extension))
            {
                if (extension.Equals(".bt", StringComparison.InvariantCultureIgnoreCase))
                {                    
                    // Brush tables are only added here; UpdateDistributionObjects is not called
                    // for them.
                    mController.AddToDistributionObjects(scopeRuleInfo.ChangeType, fileName, SpecialFolderId.BrushTable);
                }
                else if (extension.Equals(".mod", StringComparison.InvariantCultureIgnoreCase))
                {                    
                    // Modules pass their name without extension along with the whole
                    // ScopeRuleInfo. The other types pass the file name with extension and only
                    // the change type.
                    mController.AddToDistributionObjects(scopeRuleInfo, System.IO.Path.GetFileNameWithoutExtension(e.Name));
                    mController.DistributionObject.UpdateDistributionObjects(mController, System.IO.Path.GetFileNameWithoutExtension(e.Name), SpecialFolderId.Program, false);
                }
                else if (extension.Equals(".ndx", StringComparison.InvariantCultureIgnoreCase))
                {
                    mController.AddToDistributionObjects(scopeRuleInfo.ChangeType, fileName, SpecialFolderId.ProgramIndex);
                    mController.DistributionObject.UpdateDistributionObjects(mController, fileName, SpecialFolderId.ProgramIndex, false);
                }
                else if (extension.Equals(".map", StringComparison.InvariantCultureIgnoreCase))
                {
                    mController.AddToDistributionObjects(scopeRuleInfo.ChangeType, fileName, SpecialFolderId.Alias);
                    mController.DistributionObject.UpdateDistributionObjects(mController, fileName, SpecialFolderId.Alias, false);
                }
            }
        }        
    }
}
