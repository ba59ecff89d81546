// Stand-in for the controller's file service (Dravevio.Robotics.Paint.Io.FileService): writing and deleting files, folders, distribution rule actions.
using System.IO;

namespace Dravevio.Robotics.Paint.Io.FileService
{
    public enum DistributionAction { Copy, Mirror, Add, Remove, Always, Never }

    public partial class Distribution
    {
        public DistributionAction Action { get; set; }
        /// <summary>True when the destination is reached directly rather than through the cache.</summary>
        public bool DirectConnection { get; set; }
    }

    public partial class FileService
    {
        public bool DirectoryExists(string path) => Directory.Exists(Full(path));
        public void CreateDirectory(string path, string user, string comment) => Directory.CreateDirectory(Full(path));
        /// <summary>Writes a file; the user and comment go with the change for the controller's log.</summary>
        public void Put(string path, Stream content, string user, string comment)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            using (var file = File.Create(Full(path))) content.CopyTo(file);
        }
        public void DeleteFile(string path, string user, string comment) => File.Delete(Full(path));
    }

    public partial class RemoteMachine
    {
        public void PutFile(SpecialFolderId folder, string name, Stream content, string user, string comment) => FileServiceMc.Put(Path.Combine(FolderOf(folder), name), content, user, comment);
        public void Delete(SpecialFolderId folder, string name, string user, string comment) => FileServiceMc.DeleteFile(Path.Combine(FolderOf(folder), name), user, comment);
    }
}
