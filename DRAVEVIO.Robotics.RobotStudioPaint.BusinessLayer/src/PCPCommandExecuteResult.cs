/*
 * Carries the outcome of sending one protocol command: a success flag and, when one was given, the
 * parsed reply.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PCPCommandExecuteResult
    {
        private bool m_success;
        private PCPResponse m_pcpResponse;

        internal PCPCommandExecuteResult(bool result)
        {
            m_success = result;
        }

        /// <summary>
        /// The one-argument constructor leaves PcpResponse null.
        /// </summary>
        internal PCPCommandExecuteResult(bool result, PCPResponse pcpResponse)
        {
            m_success = result;
            m_pcpResponse = pcpResponse;
        }

        public bool Success
        {
            get { return m_success; }
        }

        public PCPResponse PcpResponse
        {
            get { return m_pcpResponse; }
        }
    }
}
