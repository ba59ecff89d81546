using System;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Carries which file changed and how; both properties are settable, so handlers can replace
    /// them after construction.
    /// </summary>
    public class FileChangedEventArgs: EventArgs
    {
        private FileChangedType m_fileChangeType;
        private IFileServiceInfo m_fileServiceInfo;

        /// <summary>
        /// FileServiceInfo of the file that has been changed
        /// </summary>
        public IFileServiceInfo FileServiceInfo
        {
            get { return m_fileServiceInfo; }
            set { m_fileServiceInfo = value; }
        }

        /// <summary>
        /// Describes in what way the file has been changed
        /// </summary>
        public FileChangedType FileChangeType
        {
            get { return m_fileChangeType; }
            set { m_fileChangeType = value; }
        }


        /// <summary>
        /// Construction of the eventargs
        /// </summary>
        /// <param name="fileChangedType"></param>
        /// <param name="fileServiceInfo"></param>
        public FileChangedEventArgs(FileChangedType fileChangedType, IFileServiceInfo fileServiceInfo)
        {
            // Both values are stored as given; a null service info is not rejected here.
            m_fileChangeType = fileChangedType;
            m_fileServiceInfo = fileServiceInfo;
        }
    }
}
