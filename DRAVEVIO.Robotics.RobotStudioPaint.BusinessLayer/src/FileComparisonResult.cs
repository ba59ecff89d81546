/*
 * Holds the outcome of comparing one file's home, cache and baseline copies: the file name and
 * kind, the action chosen for it and the changed-line count behind that action.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class FileComparisonResult
    {
        private int changedLines;
        public int ChangedLines
        {
            get
            {
                return changedLines;
            }
            set
            {
                if (value == changedLines)
                {
                    return;
                }
                changedLines = value;
            }
        }
        public FileType FileType
        {
            get;
            set;
        }
        /// <summary>
        /// Each FileDifference method fills only one of TransferAction and LoadAction; the other
        /// keeps its default value.
        /// </summary>
        public TransferAction TransferAction
        {
            get;
            set;
        }
        public LoadAction LoadAction
        {
            get;
            set;
        }
        public string FileName
        {
            get;
            set;
        }
    }
}
