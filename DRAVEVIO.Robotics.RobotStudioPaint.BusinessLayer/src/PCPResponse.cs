/*
 * Parses a paint command protocol reply line into a return code, a result enum and string
 * parameters. BuildResult splits the line on single spaces and takes the fourth field as the
 * return code. Every field after the fourth becomes a parameter. The first three fields are not
 * read here.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PCPResponse : PCPMessageBase, IPcpResponse
    {
        int returnCode;

        // STATUS PROPERTIES
        private PaintCommandResult m_PCPResult;
        // RESULT STRING
        private string m_resultString;
        /// <summary>
        /// Builds a response without parsing. Result is set, but ReturnCode stays 0 and
        /// ResultString stays null.
        /// </summary>
        internal PCPResponse(PaintCommandResult result)
        {
            m_PCPResult = result;
        }

        internal PCPResponse()
        {
            // Conctructor
        }

        internal PCPResponse(string resultString)
            : this()
        {
            BuildResult(resultString);
        }

        public PaintCommandResult Result
        {
            get { return (PaintCommandResult)m_PCPResult; }
        }

        public int ReturnCode
        {
            get { return returnCode; }
            protected set { returnCode = value; }
        }

        public string[] ReturnParameters
        {
            // Null when the reply had only four fields.
            get { return (string[])base.Parameters; }
        }

        public string ResultString
        {
            get { return m_resultString; }
            protected set { m_resultString = value; }
        }

        public void BuildResult(string resultString)
        {

            // The raw line is stored before parsing, so it is kept even when parsing fails.
            m_resultString = resultString;    
            try
            {
                // split response result string on space
                string[] resultArray = resultString.Split(new char[] { ' ' });

                // test if split string array contain the minimum number of elements
                // that should be present in a pcp response message
                if ( resultArray.Length < 4)
                {
                    // With fewer than four fields the method logs and returns, leaving ReturnCode
                    // and Result unchanged.
                    Helper.OutputLog(LogMessageSeverity.Error, "Response from Paint Command Protocol not valid - {0}",resultString);
                    return;
                }

                returnCode = int.Parse(resultArray[3]);
                // The result enum is the return code cast directly, so enum values match the
                // codes.
                m_PCPResult = (PaintCommandResult)returnCode;

                if (resultArray.Length > 4)
                {
                    // create return parameters
                    this.m_parameters = new string[resultArray.Length - 4];

                    // For example, "A B C 0 2.5 1.0" gives ReturnCode 0 and parameters ["2.5",
                    // "1.0"].
                    for (int i = 4; i < resultArray.Length; i++)
                    {
                        m_parameters[i - 4] = resultArray[i];
                    }
                }
            }
            catch (Exception exc)
            {
                // A non-numeric return code, or a null line, throws inside the try and is only
                // logged.
                Helper.ErrorLog(exc);
            }
        }
    }
}
