/*
 * Holds one queued job's numbers, program, material, option and quantity as settable properties,
 * substituting a label when no program is set.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.JobQueue {
    public class JobData
    {
        private string _programName;
        public JobData(int id, int jobNum, string program, string material, int option, int quantity)
        {
            ID = id;
            JobNumber = jobNum;
            // Stores the raw name, so a null or empty program is kept as given.
            _programName = program;
            Material = material;
            Option = option;
            Quantity = quantity;
        }

        public int ID { get; set; }
        public int JobNumber { get; set; }
        public string Program
        {
            get 
            {
                // Replaces a null or empty name only when read, e.g. a program of "" reads as "No
                // Program".
                if(string.IsNullOrEmpty(_programName)) 
                    return "No Program";
                return _programName;
            }
            set
            { 
                _programName = value;
            }
        }
        public string Material { get; set; }
        public int Option { get; set; }
        public int Quantity { get; set; }
    }
}
