using System;
using DRAVEVIO.Robotics.Controllers;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    /// <summary>What the cycle time chart shows, kept in the chart's Tag for saving and printing.</summary>
    internal class ChartInformation
    {
        public CycleTimeStationReport cycleReport;
        public DateTime startTime;
    }

    /// <summary>Reads a controller's cycle time data on the thread of the cycle time window.</summary>
    public delegate void TimeAnalyseHandler(Controller virtualController);
}
