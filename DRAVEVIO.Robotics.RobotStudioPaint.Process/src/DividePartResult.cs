using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Provide result set for division
    /// </summary>
    public class DividePartResult
    {
        /// <summary>
        /// Resultant error code from division operation
        /// </summary>
        private ErrorCodes errorCode;
        /// <summary>
        /// Result part from division operation
        /// </summary>
        private Part part;
        /// <summary>
        /// List of new parts from division operation 
        /// </summary>
        private List<Part> newParts;

        /// <summary>
        /// Gets resultant error code from division operation
        /// </summary>
        public ErrorCodes ErrorCode
        {
            get { return errorCode; }
        }
        /// <summary>
        /// Gets separated part from division operation
        /// </summary>
        public Part Part
        {
            get { return part; }
        }
        /// <summary>
        /// Gets list of new parts created from division operation
        /// </summary>
        public List<Part> NewParts
        {
            get { return newParts; }
        }
        /// <summary>
        /// Initializes new
        /// </summary>
        /// <param name="errorCode">Error codes from division operation</param>
        /// <param name="part">Part separated from division operation</param>
        /// <param name="newParts">List of new parts generated from division</param>
        public DividePartResult(ErrorCodes errorCode, Part part, List<Part> newParts)
        {
            // The fields are set only here and exposed through getters, so a result never changes
            // after it is built.
            this.errorCode = errorCode;
            this.part = part;
            // The list is stored as given, so a caller holding the same list sees any later change
            // to it.
            this.newParts = newParts;
        }
    }
}
