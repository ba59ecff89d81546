using System.Data.Linq.Mapping;
using RS = DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables
{
    /// <summary>
    /// Table class representing a signal
    /// </summary>
    [Table]
    public class Signal
    {
        /// <summary>
        /// The id of the signal in the database
        /// </summary>
        [Column(Name = "SignalId")]
        public int SignalId { get; private set; }

        /// <summary>
        /// The id of the session this signal belongs to in the database
        /// </summary>
        [Column(Name = "SessionId")]
        public int SessionId { get; private set; }

        /// <summary>
        /// The unique id of the signal (within its workcell)
        /// </summary>
        [Column(Name = "Id")]
        public string Id { get; private set; }

        /// <summary>
        /// The data type of the signal
        /// </summary>
        [Column(Name = "SignalDataType", DbType = "INT NOT NULL", CanBeNull = false)]
        public RS.SignalDataType DataType { get; private set; }

        /// <summary>
        /// The expected interpolation type for this signal
        /// </summary>
        [Column(Name = "SignalInterpolationType", DbType = "INT NOT NULL", CanBeNull = false)]
        public RS.SignalInterpolationType InterpolationType { get; private set; }

        /// <summary>
        /// The quantity of this signal
        /// </summary>
        [Column(Name = "Quantity", DbType = "INT NOT NULL", CanBeNull = false)]
        public RS.BuiltinQuantity Quantity { get; private set; }

        /// <summary>
        /// The display path of this signal
        /// </summary>
        [Column(Name = "SignalDisplayPath")]
        public string DisplayPath { get; private set; }

        /// <summary>
        /// Gets the user given tag for this signal
        /// </summary>
        [Column(Name = "Tag")]
        public string Tag { get; private set; }
    }
}
