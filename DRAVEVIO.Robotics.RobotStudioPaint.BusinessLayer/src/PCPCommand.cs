/*
 * Builds the text line for one paint command protocol request. The line holds the command id, the
 * client id, a serial number and any parameters, with single spaces between them. BuildCommand
 * stores the line it builds, and ToString returns that stored line, so ToString gives null until
 * BuildCommand has run.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using DRAVEVIO.Robotics.RobotStudioPaint.Common;
    using System;
    using System.Text;

    public class PCPCommand : PCPMessageBase
    {
        /// <summary>
        /// Whether the command expects a reply. It is set only in the constructor and read through
        /// Response.
        /// </summary>
        protected bool m_response;
        private string _command;
        /// <summary>
        /// Default timeout is 30000. Callers can change it through Timeout, as Start does with
        /// 15000.
        /// </summary>
        protected int timeout = 30000;

        public PCPCommand(PaintCommandIds commandId, bool response, object[] parameters)
        {
            this.CommandId = commandId;
            this.m_response = response;
            this.m_parameters = parameters;
        }

        /// <summary>
        /// Writes the line as "id client serial params…". For example, id 12, client 1, serial 7
        /// and parameters {3, 0} give "12 1 7 3 0".
        /// </summary>
        internal string BuildCommand(int serNo, ClientID clientId)
        {
            try
            {
                StringBuilder output = new StringBuilder();

                // m_commandId is an int, so the numeric id is written, not the enum name.
                output.AppendFormat("{0} {1} {2}", this.m_commandId.ToString(), ((int)clientId).ToString(), serNo.ToString());

                if ((base.Parameters != null) && (base.Parameters.Length > 0))
                {
                    foreach (object parameter in base.Parameters)
                    {
                        output.Append(" ");
                        // Each parameter is written with its own ToString().
                        output.Append(parameter.ToString());
                    }
                }

                _command = output.ToString();
            }
            catch (Exception exc)
            {
                Helper.ErrorLog(exc);
                // If anything throws, the error is logged and an empty string is stored and
                // returned.
                _command = string.Empty;
            }
            return _command;
        }

        public override string ToString()
        {
            return _command;
        }

        public int Timeout
        {
            get
            {
                return this.timeout;
            }
            set
            {
                this.timeout = value;
            }
        }

        public bool Response
        {
            get
            {
                return this.m_response;
            }
        }

        public PaintCommandIds CommandId
        {
            get
            {
                return (PaintCommandIds)this.m_commandId;
            }
            set
            {
                this.m_commandId = (int)value;
            }
        }
    }
}
