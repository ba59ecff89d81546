namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    //Class for data binding to a simple list view
    class FileVm
    {
        private readonly IFile _file;

        public FileVm(IFile file)
        {
            _file = file;
        }

        public IFile File
        {
            get
            {
                return _file;
            }
        }

        /// <summary>
        /// List views show the file name through ToString.
        /// </summary>
        public override string ToString()
        {
            return _file.Name;
        }
    }
}
