// Stand-in for the newer robot controller API (DRAVEVIO.Robotics.RobApi2): paint service events of the controller.
namespace DRAVEVIO.Robotics.RobApi2.Paint
{
    public class QueueChangedEventArgs : System.EventArgs { }
    public class CycleLogEventArgs : System.EventArgs { }
}
