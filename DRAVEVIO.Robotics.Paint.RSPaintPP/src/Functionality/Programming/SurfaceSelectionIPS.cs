/*
 * Defines an exception for surface selection errors that carries only a message string.
 */
using System;
using System.Windows.Forms;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;

using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming
{
    /// <summary>
    /// Derives from ApplicationException and passes its message unchanged to the base constructor.
    /// </summary>
    class SurfaceSelectionIPS : ApplicationException //custom exceptions for whatever IPS can throw
    {
        public SurfaceSelectionIPS(String s) : base(s)
        {
        }
    }
}
