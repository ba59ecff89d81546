using System;
using System.Data.Linq.Mapping;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables
{
    /// <summary>
    /// Represents a session table entry in the database
    /// </summary>
    [Table]
    public class Session
    {
        /// <summary>
        /// Gets the id of the session
        /// </summary>
        [Column(Name = "SessionId")]
        public int SessionId { get; private set; }

        /// <summary>
        /// Gets the name of the session
        /// </summary>
        [Column(Name = "SessionName")]
        public string Name { get; private set; }

        /// <summary>
        /// Gets the start time of the session
        /// </summary>
        [Column(Name = "SessionStart")]
        public DateTime Start { get; private set; }

        /// <summary>
        /// Gets the end time of the session
        /// </summary>
        [Column(Name = "SessionEnd")]
        public DateTime? End { get; private set; }

        /// <summary>
        /// Number of log items in this session.
        /// </summary>
        [Column(Name = "NumberLogItems")]
        public int NumberLogItems { get; private set; }

        /// <summary>
        /// Gets the length of the session in seconds
        /// </summary>
        [Column(Name = "Duration")]
        public double? Duration { get; private set; }
    }
}
