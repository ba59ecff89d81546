namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue
{
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.Controllers;
    using DRAVEVIO.Robotics.Controllers.RapidDomain;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
    using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
    using System.Windows.Forms.DataVisualization.Charting;
}
