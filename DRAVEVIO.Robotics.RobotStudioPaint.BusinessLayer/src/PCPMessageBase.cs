/*
 * Holds the fields shared by commands and replies: a numeric command id, a client id and a
 * positional parameter array.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public abstract class PCPMessageBase
    {
        protected int m_commandId;
        protected int m_clientId;
        /// <summary>
        /// Commands fill this from caller arguments; replies fill it from the extra fields of the
        /// reply.
        /// </summary>
        protected object[] m_parameters;
        protected bool m_pcpMasterRequiered;

        public bool PCPMasterRequiered
        {
            get { return m_pcpMasterRequiered; }
            set { m_pcpMasterRequiered = value; }
        }

        public virtual object[] Parameters
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }
    }
}
