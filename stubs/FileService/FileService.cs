// Stand-in for the paint file service (Dravevio.Robotics.Paint.Io.FileService): a controller's disks (MC and IPS) held in local folders, and the plant structure's distribution rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Dravevio.Robotics.Paint.Io.FileService
{
    public enum SpecialFolderId { Programs, Program, ProgramIndex, RapidModule, Alias, AliasFile, DiskAlias, Index, IndexFile, DiskIndex, BrushTables, BrushTable, Brush, A1Brush, BrushRepository, HomeMod, ProgMod }

    public static class Settings
    {
        /// <summary>Path of the file service process; its folder holds the controller disks.</summary>
        public static string FileServicePath { get; set; }
        internal static string Root => Path.Combine(FileServicePath != null ? Path.GetDirectoryName(FileServicePath) : Path.Combine(Path.GetTempPath(), "FileService"), "Controllers");
        /// <summary>The plant structure's distribution rules, in the folder beside the file service's folder.</summary>
        internal static string DistributionRulesFile => Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Root)), "PlantStructure", "DistributionRules.xml");
    }

    public class FileServiceException : Exception
    {
        public FileServiceException(string message) : base(message) { }
    }

    public class RemoteFileSystemInfo
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public bool IsDirectory { get; set; }
    }

    public enum FileChangedType { Changed, Created, Deleted, Renamed, Unknown, ADDED, CHANGED, REMOVED }

    public class ChangedEventArgs : EventArgs
    {
        public ChangedEventArgs(string fullPath, FileChangedType type) { FullPath = fullPath; FileName = Path.GetFileName(fullPath); FileChangeType = type; }
        public string FullPath { get; }
        public string FileName { get; }
        public FileChangedType FileChangeType { get; }
        public Stream GetFileContent() => File.Exists(FullPath) ? new MemoryStream(File.ReadAllBytes(FullPath)) : null;
    }

    /// <summary>One disk of a controller; paths are relative to its folder.</summary>
    public partial class FileService
    {
        private readonly string _root;
        private FileSystemWatcher _watcher;
        private EventHandler<ChangedEventArgs> _fileChanged;
        public FileService(string root) { _root = root; Directory.CreateDirectory(root); }
        public bool Connected => Directory.Exists(_root);
        public event EventHandler<ChangedEventArgs> FileChanged
        {
            add
            {
                if (_watcher == null)
                {
                    _watcher = new FileSystemWatcher(_root) { IncludeSubdirectories = true };
                    FileSystemEventHandler raise = (s, e) => _fileChanged?.Invoke(this, new ChangedEventArgs(e.FullPath,
                        e.ChangeType == WatcherChangeTypes.Created ? FileChangedType.Created : e.ChangeType == WatcherChangeTypes.Deleted ? FileChangedType.Deleted : FileChangedType.Changed));
                    _watcher.Changed += raise;
                    _watcher.Created += raise;
                    _watcher.Deleted += raise;
                    _watcher.EnableRaisingEvents = true;
                }
                _fileChanged += value;
            }
            remove { _fileChanged -= value; }
        }
        private string Full(string path) => Path.Combine(_root, path.Replace('\\', '/').TrimStart('/'));
        public bool FileExists(string path, bool refresh) => File.Exists(Full(path));
        public RemoteFileSystemInfo[] GetDir(string path, bool recursive)
        {
            string dir = Full(path);
            if (!Directory.Exists(dir)) throw new FileServiceException("No such directory: " + path);
            return Directory.GetFileSystemEntries(dir, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Select(e => new RemoteFileSystemInfo { Name = Path.GetFileName(e), Path = e.Substring(_root.Length).TrimStart('/', '\\'), IsDirectory = Directory.Exists(e) }).ToArray();
        }
        public Stream GetFile(string path, bool refresh)
        {
            string file = Full(path);
            if (!File.Exists(file)) throw new FileServiceException("No such file: " + path);
            return new MemoryStream(File.ReadAllBytes(file));
        }
    }

    /// <summary>A controller reached by the file service: its main computer disk and its IPS disk.</summary>
    public partial class RemoteMachine
    {
        public RemoteMachine(string root) { FileServiceMc = new FileService(Path.Combine(root, "MC")); FileServiceIps = new FileService(Path.Combine(root, "IPS")); }
        public FileService FileServiceMc { get; }
        public FileService FileServiceIps { get; }
        internal static string FolderOf(SpecialFolderId id)
        {
            switch (id)
            {
                case SpecialFolderId.Alias: case SpecialFolderId.AliasFile: case SpecialFolderId.DiskAlias: return "alias";
                case SpecialFolderId.Index: case SpecialFolderId.IndexFile: case SpecialFolderId.DiskIndex: return "index";
                case SpecialFolderId.BrushTables: case SpecialFolderId.BrushTable: case SpecialFolderId.Brush: case SpecialFolderId.A1Brush: return "brush";
                default: return "programs";
            }
        }
        public RemoteFileSystemInfo[] GetDir(SpecialFolderId folder, bool recursive) => FileServiceMc.GetDir(FolderOf(folder), recursive);
        public Stream GetFile(SpecialFolderId folder, string name, bool refresh) => FileServiceMc.GetFile(Path.Combine(FolderOf(folder), name), refresh);
    }

    public static class RemoteMachineFactory
    {
        public static RemoteMachine Create(string address, string name, string user, string password, string options)
        {
            if (string.IsNullOrEmpty(name)) throw new FileServiceException("No controller at " + address);
            return new RemoteMachine(Path.Combine(Settings.Root, name));
        }
    }

    public partial class Distribution
    {
        public Distribution(string machineId, string destination) { MachineId = machineId; Destination = destination; }
        public string MachineId { get; }
        public string Destination { get; }
    }

    public class DistributionSet
    {
        public DistributionSet(string originalFile, List<Distribution> distributionList) { OriginalFile = originalFile; DistributionList = distributionList; }
        public string OriginalFile { get; }
        public List<Distribution> DistributionList { get; }
    }

    public class DistributionFolderSet
    {
        public DistributionFolderSet(string observerId, SpecialFolderId folder, List<Distribution> distributions, List<string> files)
        { ObserverId = observerId; Folder = folder; Distributions = distributions; Files = files; }
        public string ObserverId { get; }
        public SpecialFolderId Folder { get; }
        public List<Distribution> Distributions { get; }
        public List<string> Files { get; }
        /// <summary>The rules of an entry of Files (the folder, ""); any other file has its folder's rules, where a copy rule adds the file to the machine it names.</summary>
        public DistributionSet Get(string file) => new DistributionSet(file, Files.Contains(file) ? Distributions : Distributions.Select(d => d.Action != DistributionAction.Copy ? d
            : new Distribution(d.MachineId, d.Destination) { Action = DistributionAction.Add, DirectConnection = d.DirectConnection }).ToList());
    }

    /// <summary>Distribution rules of the controllers, and program mirroring.</summary>
    public class RemoteDistributionServices
    {
        public static RemoteDistributionServices Current { get; } = new RemoteDistributionServices();
        /// <summary>
        /// The rules of the folder's scope in the distribution rules file: each action that names the observer among its
        /// controllers (&lt;Rule&gt;&lt;Scope&gt;Programs&lt;/Scope&gt;&lt;CopyAction&gt;&lt;PartOf&gt;id&lt;/PartOf&gt;...) gives its other
        /// controllers, for the whole folder (file ""); null when there is none.
        /// </summary>
        public DistributionFolderSet GetDistributionFolderSet(string observerId, SpecialFolderId folder)
        {
            string file = Settings.DistributionRulesFile;
            var distributions = !File.Exists(file) ? new List<Distribution>() : XDocument.Load(file).Descendants("Rule")
                .Where(r => Enum.TryParse((string)r.Element("Scope"), out SpecialFolderId scope) && RemoteMachine.FolderOf(scope) == RemoteMachine.FolderOf(folder))
                .SelectMany(r => r.Elements().Where(a => a.Name.LocalName.EndsWith("Action") && a.Elements("PartOf").Any(p => p.Value == observerId)))
                .SelectMany(a => a.Elements("PartOf").Where(p => p.Value != observerId).Select(p => new Distribution(p.Value, RemoteMachine.FolderOf(folder))
                    { Action = (DistributionAction)Enum.Parse(typeof(DistributionAction), a.Name.LocalName.Replace("Action", string.Empty)), DirectConnection = true }))
                .ToList();
            return distributions.Count == 0 ? null : new DistributionFolderSet(observerId, folder, distributions, new List<string> { string.Empty });
        }

        /// <summary>Mirrors a RAPID program in the XZ plane: y and the quaternion's q2 and q4 of every robtarget change sign.</summary>
        public Stream MirrorProgram(Stream program)
        {
            program.Position = 0;
            string text = new StreamReader(program, Encoding.GetEncoding(1252)).ReadToEnd();
            const string num = @"(-?[\d.eE+-]+)";
            text = Regex.Replace(text, @"\[\[" + num + "," + num + "," + num + @"\],\[" + num + "," + num + "," + num + "," + num + @"\]",
                m => string.Format("[[{0},{1},{2}],[{3},{4},{5},{6}]", m.Groups[1], Negate(m.Groups[2].Value), m.Groups[3], m.Groups[4], Negate(m.Groups[5].Value), m.Groups[6], Negate(m.Groups[7].Value)));
            return new MemoryStream(Encoding.GetEncoding(1252).GetBytes(text));
        }
        private static string Negate(string value) => value.StartsWith("-") ? value.Substring(1) : "-" + value;
    }
}
