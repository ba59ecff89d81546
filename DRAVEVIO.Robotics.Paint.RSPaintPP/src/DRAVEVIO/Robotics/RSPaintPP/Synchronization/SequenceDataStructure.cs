/*
 * Holds a list of procedure names for synchronization. The single list is created with the object
 * and is never replaced, so every caller of AllProcedures reads and edits the same collection.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;

using System.Collections.Generic;
using System.Web.Services;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using DRAVEVIO.Robotics.Controllers.RapidDomain;

using DRAVEVIO.Robotics.RobotStudio.Controllers;

using DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization;

namespace DRAVEVIO.Robotics.RSPaintPP.Synchronization
{
    public class SequenceDataStructure
    {
        private List<string> allProcedures = new List<string>();

        public SequenceDataStructure()
        {
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers add or remove names directly.
        /// Changes are visible to every other holder of this object.
        /// </summary>
        public List<string> AllProcedures
        {
            get { return allProcedures; }
        }
    }
}
