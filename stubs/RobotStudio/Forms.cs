// Stand-in for the host program's WinForms controls (DRAVEVIO.Robotics.RobotStudio.Stations.Forms): plain controls that hold their values.
using System;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    [Flags]
    public enum SelectionModes { None = 0, Part = 1, Body = 2, Face = 4, Edge = 8, Point = 16, Target = 32, Frame = 64 }

    public partial class GraphicControl : Control
    {
    }

    public partial class NumericTextBoxArray : UserControl
    {
    }
}
