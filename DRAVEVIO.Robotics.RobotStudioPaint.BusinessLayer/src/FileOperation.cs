using System.IO;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public static class FileOperation
    {
        /// <summary>Writes the stream from its start to the file, replacing it, and closes the stream.</summary>
        public static void WriteStreamToFile(string fileName, Stream stream)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (stream)
            using (var file = File.Create(fileName))
            {
                if (stream.CanSeek) stream.Position = 0;
                stream.CopyTo(file);
            }
        }
    }
}
