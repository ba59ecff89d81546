using System.Data.Linq.Mapping;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables
{
    /// <summary>
    /// Represents a log item containing Number signal values
    /// </summary>
    [Table]
    public class LogItemNumber : ILogItem
    {
        /// <summary>
        /// Gets the value of the signal
        /// </summary>
        [Column(Name = "Value")]
        public float Value { get; internal set; }

        /// <summary>
        /// Gets the id of the signal that this log item belongs to
        /// </summary>
        [Column(Name = "SignalId")]
        public int SignalId { get; internal set; }

        /// <summary>
        /// Gets the recorded time instance expressed as an integer with millisecond resolution (i.e. 1.254 seconds from start is equivalent to 1254).
        /// </summary>
        [Column(Name = "Time")]
        public int InternalTime { get; internal set; }

        /// <summary>
        /// Recorded Value
        /// </summary>
        [Column(Name = "RecordValue")]
        public string RecordValue { get; internal set; }

        /// <summary>
        /// Get the boxed value object
        /// </summary>
        public object ValueObject => Value;

        /// <summary>
        /// Gets the recorded time instance expressed as a double in seconds (i.e. 1.254 seconds from start is equivalent to 1.254).
        /// </summary>
        public double Time
        {
            // Converts stored milliseconds to seconds, so 1254 becomes 1.254.
            get { return InternalTime * 1E-3; }
            // The cast truncates toward zero instead of rounding, so 1.2549 s is stored as 1254.
            // Values beyond about 24.8 days overflow int.
            internal set { InternalTime = (int)(value * 1000); }
        }
    }

    /// <summary>
    /// Represents a log item containing Bit signal values
    /// </summary>
    [Table]
    public class LogItemBit : ILogItem
    {
        /// <summary>
        /// Gets the value of the signal
        /// </summary>
        [Column(Name = "Value")]
        public bool Value { get; internal set; }

        /// <summary>
        /// Gets the id of the signal that this log item belongs to
        /// </summary>
        [Column(Name = "SignalId")]
        public int SignalId { get; internal set; }

        /// <summary>
        /// Gets the recorded time instance expressed as an integer with millisecond resolution (i.e. 1.254 seconds from start is equivalent to 1254).
        /// </summary>
        [Column(Name = "Time")]
        public int InternalTime { get; internal set; }

        /// <summary>
        /// Recorded Value
        /// </summary>
        [Column(Name = "RecordValue")]
        public string RecordValue { get; internal set; }
        /// <summary>
        /// Get the boxed value object
        /// </summary>
        public object ValueObject => Value;

        /// <summary>
        /// Gets the recorded time instance expressed as a double in seconds (i.e. 1.254 seconds from start is equivalent to 1.254).
        /// </summary>
        public double Time
        {
            // Same millisecond scale as the number log item: 1254 becomes 1.254 seconds.
            get { return InternalTime * 1E-3; }
            internal set { InternalTime = (int)(value * 1000); }
        }
    }

    /// <summary>
    /// Log Item String Value
    /// </summary>
    [Table]
    public class LogItemString : ILogItem
    {
        /// <summary>
        /// Value of this item.
        /// </summary>
        [Column(Name = "Value")]
        public string Value { get; internal set; }

        /// <summary>
        /// Id of the signal which this item beongs to.
        /// </summary>
        [Column(Name = "SignalId")]
        public int SignalId { get; internal set; }

        /// <summary>
        /// Recorded time.
        /// </summary>
        [Column(Name = "Time")]
        public int InternalTime { get; internal set; }
        /// <summary>
        /// Recorded Value
        /// </summary>
        [Column(Name = "RecordValue")]
        public string RecordValue { get; internal set; }
        /// <summary>
        /// Get the boxed value object
        /// </summary>
        public object ValueObject => Value;

        /// <summary>
        /// Recorded time.
        /// </summary>
        public double Time
        {
            // Same scale: InternalTime is in milliseconds, so 1254 reads back as 1.254 seconds.
            get { return InternalTime * 1E-3; }
            // Truncates to whole milliseconds, so 0.0019 s is stored as 1.
            internal set { InternalTime = (int)(value * 1000); }
        }
    }
}
