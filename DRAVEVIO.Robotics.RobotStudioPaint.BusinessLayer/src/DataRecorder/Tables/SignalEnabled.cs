using System.Data.Linq.Mapping;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables
{
    /// <summary>
    /// Represents a signal enabled flag table entry in the database
    /// </summary>
    [Table]
    public class SignalEnabled
    {
        /// <summary>
        /// Gets the id of the signal enabled entry in the database
        /// </summary>
        [Column(Name = "SignalEnabledId")]
        public int SignalEnabledId { get; private set; }

        /// <summary>
        /// Gets the id of the signal in the database which this enabled signal belongs to
        /// </summary>
        [Column(Name = "SignalId")]
        public int SignalId { get; private set; }

        /// <summary>
        /// The recorded start time of this value (equivalent to all signal values in sequence). 
        /// It is expresseed as a rounded double in seconds.
        /// </summary>
        [Column(Name = "SignalEnabledStart")]
        public double Start { get; private set; }

        /// <summary>
        /// The recorded end time of this value (equivalent to all signal values in sequence). 
        /// It is expresseed as a rounded double in seconds.
        /// </summary>
        [Column(Name = "SignalEnabledEnd")]
        public double End { get; private set; }
    }
}
