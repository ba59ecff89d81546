namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Specifies what type a batch (a group of commands in the send queue of the SmartComponent.DataExchange) 
    /// </summary>
    public enum BatchType
    {
        /// <summary>
        /// Not specified.
        /// </summary>
        None,
        
        /// <summary>
        /// Indicates a group of properties.
        /// </summary>
        SCProperty,

        /// <summary>
        /// Indicates a group of SC signals.
        /// </summary>
        SCSignal,

        /// <summary>
        /// Indicates a group of RAPID variables.
        /// </summary>
        Rapid,

        /// <summary>
        /// Indicates a group of IO signals.
        /// </summary>
        IOSignal,
        
        /// <summary>
        /// Indicates that program execution should start, which program and begining of program execution etc should 
        /// be prepared before setting this indicator.
        /// </summary>
        Program,

        /// <summary>
        /// Indicates start or abort conveyor commands groups.
        /// </summary>
        Conveyor,

        /// <summary>
        /// Indicates a timeout in sending of commands. All commands earlies in the same batch should be canceled.
        /// </summary>
        Timeout,
        ConveyorHandling, DeviceIO, DeviceValue, ExecuteProgram, IOSignalValue, RapidVariableValue, ScPropertyValue, ScSignalValue, StationIO, StationRapidSetting
    }
}
