using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// A delegate that describes a data change callback functions
    /// </summary>
    /// <param name="tag">The signal from which the Value has been changed</param>
    public delegate void DataChangeCallback(IDataServerTag tag);

    /// <summary>
    /// A delegate that describes a data change callback functions for a list of data changes 
    /// generated from same signal
    /// </summary>
    /// <param name="tag">The signal from which the changes has been changed</param>
    /// <param name="changes">The list that contains all the changes from the tag given as a paramter</param>
    public delegate void DataChangeBulkCallback(IDataServerTag tag, IList<DataChange> changes);
}
