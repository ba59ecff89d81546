/*
 * Process-wide static store for the latest job queue snapshot. JobQueueData.GetUpdatedJobs writes
 * it, and any code can read it. The current program and material are kept as alias names from the
 * map files, not as numbers. JCollectionTable maps queue positions to JobCollection entries. Being
 * static, it holds the data of only one controller at a time.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue
{
    using System.Collections;

    /// <summary>
    /// Holds the appended queue collection
    /// </summary>
	class AppendedJobsCollection
    {
        //
        // Holds the currentProgram, Material & JobOption
        // 
        private static string currentProgramIndex = string.Empty;
        private static string currentMaterialIndex = string.Empty;
        private static string currentJobOption = string.Empty;
        /// <summary>
        /// The table starts empty, so readers get an empty table rather than null before the first
        /// update.
        /// </summary>
        private static Hashtable jCollectionTable = new Hashtable();

        public static string CProgramIndex
        {
            get { return AppendedJobsCollection.currentProgramIndex; }
            set { AppendedJobsCollection.currentProgramIndex = value; }
        }

        public static string CMaterialIndex
        {
            get { return AppendedJobsCollection.currentMaterialIndex; }
            set { AppendedJobsCollection.currentMaterialIndex = value; }
        }

        public static string CJobOption
        {
            get { return AppendedJobsCollection.currentJobOption; }
            set { AppendedJobsCollection.currentJobOption = value; }
        }

        public static Hashtable JCollectionTable
        {
            get { return AppendedJobsCollection.jCollectionTable; }
            // The whole table is replaced by reference; a reader that kept the old table keeps
            // seeing the old jobs.
            set { AppendedJobsCollection.jCollectionTable = value; }
        }
    }

    /// <summary>
    /// Holds the appended Job(s)
    /// </summary>
    class JobCollection
    {
        //
        // holds the Job attributes
        //
        string programIndex = string.Empty;
        string materialIndex = string.Empty;
        string jobOption = string.Empty;
        /// <summary>
        /// Job option and quantity are stored as the raw text from the queue item, with no number
        /// conversion.
        /// </summary>
        string jobQuantity = string.Empty;
        string jobID = string.Empty;

        /// <summary>
        /// Holds the program alias, or "No Program" when no alias was found.
        /// </summary>
        public string CProgramIndex
        {
            get { return programIndex; }
            set { programIndex = value; }
        }

        /// <summary>
        /// Holds the material alias, which is empty when material.map has no match and "No MC" when
        /// the file is missing.
        /// </summary>
        public string CMaterialIndex
        {
            get { return materialIndex; }
            set { materialIndex = value; }
        }

        public string CJobOption
        {
            get { return jobOption; }
            set { jobOption = value; }
        }

        public string CJobQuantity
        {
            get { return jobQuantity; }
            set { jobQuantity = value; }
        }

        public string CJobID
        {
            get { return jobID; }
            set { jobID = value; }
        }
    }
}
