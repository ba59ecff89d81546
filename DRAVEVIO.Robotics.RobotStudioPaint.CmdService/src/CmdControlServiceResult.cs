/*
 * Reply returned by SendOperation: an integer status code and the newline-separated message text
 * built for the caller.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.CmdService
{
    public class CmdControlServiceResult
    {
        public CmdControlServiceResult()
        {

        }

        public CmdControlServiceResult(int result, string message)
        {
            Result = result;
            Message = message;
        }

        public int Result { get; set; }
        public string Message { get; set; }
    }
}
