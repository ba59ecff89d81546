using System.Windows;
using System.Windows.Controls;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// As the name suggests the routines herein are related to the notion of
    /// modifying the instruction in Path Properties. I.e. Ufr, Speed, New Ufr, Zone etc.
    /// </summary>
    public partial class UCModifyInstruction : System.Windows.Controls.UserControl
    {
    }
}
