/*
 * Runs a paint command written as text to a controller variable and publishes its outcome through
 * a second result variable. The Value setter hands the text to a pool thread, where
 * WriteSocketCommand parses it, clears the result, refreshes RAPID mastership, applies the
 * mastership rules and then calls the RobApi2 paint command. The result variable is looked up
 * once, on first use, and cached in a field that every result write shares.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    /// <summary>
    /// A text variable where writing "&lt;command number&gt; &lt;args...&gt;" runs a paint command,
    /// with the outcome written to the SocketCommandResult variable.
    /// </summary>
    class RobAPI2SocketCommand : SystemVariable
    {
        /// <summary>
        /// Stays null until the first result write, which resolves it through the server.
        /// </summary>
        SystemVariable m_SocketCommandResultVariable = null;

        internal RobAPI2SocketCommand(RABServer server)
            : base(server, "System.Controller.SocketCommand")
        {

        }

        /// <summary>
        /// The tag returned by the server is cast to SystemVariable, so a tag of another type
        /// throws here; SetResultVariable catches that.
        /// </summary>
        private void FindResultVariable()
        {
            if (m_SocketCommandResultVariable == null)
                m_SocketCommandResultVariable = (SystemVariable)_server.FindOrCreateTag("System.Controller.SocketCommandResult");
        }

        /// <summary>
        /// Errors are logged, not rethrown, so a failed result write never stops command handling.
        /// </summary>
        private void SetResultVariable(string value)
        {
            try
            {
                if (m_SocketCommandResultVariable == null)
                    FindResultVariable();
                m_SocketCommandResultVariable.Value = value;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        void WriteSocketCommand(object command)
        {
            try
            {
                string commandString = command as string;
                // Text of only whitespace passes this test but splits to an empty array, so
                // nothing is written to the result variable.
                if (!string.IsNullOrEmpty(commandString))
                {
                    // Splits on any whitespace; empty entries from repeated spaces are dropped.
                    string[] commands = commandString.Split((char[])null, StringSplitOptions.RemoveEmptyEntries); // Splitted at whitespace
                    if (commands.Length > 0)
                    {
                        int scmd = 0; // Main command
                        // For example, "210 a b" gives command 210 and arguments "a" and "b"; "abc
                        // 1" fails here and reports "No command number".
                        if (int.TryParse(commands[0], out scmd))
                        {
                            // Arguments stay strings; the controller receives the text as typed.
                            var args = commands.Skip(1).ToList<object>(); // cast to List<Object>

                            // Cleared first so a reader does not take the previous result for this
                            // command's.
                            SetResultVariable("");

                            string scres = "";

                            // Blocks until the mastership state is refreshed so that
                            // Holdmastership below reflects the controller now.
                            _server.paintController.RobApi2Connection.Mastership.Rapid.ForceUpdate().Wait();

                            if (_server.paintController.RobApi2Connection.Mastership.Rapid.Holdmastership)
                            {
                                // Mirrors the mastership rules in PaintCommands: 103 is turned
                                // into a local Continue start, and 104 and 107 are refused.
                                if (scmd == 103)
                                {
                                    // With arguments, 103 is only logged here and then falls
                                    // through to the normal command execution below.
                                    if (args.Count > 0)
                                        DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Information, "Start continue can be sent only when there is RAPID mastership");
                                    else
                                    {
                                        // On success the result reads like "103 0"; on failure it
                                        // holds the name of the Failed result code.
                                        SetResultVariable(_server.paintController.JobQueue.Commands.Start(StartupMode.Continue) ? scmd + " 0" : DRAVEVIO.Robotics.RobApi2.Paint.CommandResultCode.Failed.ToString());
                                        return;
                                    }
                                }
                                if (scmd == 104 || scmd == 107 )
                                {
                                    DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Information, "Paint Commands", string.Format("Painting Powerpac can not hold master when sending paint command {0}", scmd));
                                    SetResultVariable(DRAVEVIO.Robotics.RobApi2.Paint.CommandResultCode.Failed.ToString());
                                    return;
                                }

                            }
                            // Blocking on Result wraps a failure in an AggregateException, so the
                            // text at the catch below is that wrapper's message.
                            var scresult = _server.paintController.RobApi2Connection.Paint.Command.ExecuteCommandAsync(scmd, args).Result;
                            // Clears the text that the getter returns once a command has run.
                            _value = "";
                            // A null result leaves scres empty, so the result variable stays
                            // cleared.
                            if (scresult != null)
                            {
                                if (scresult.Success)
                                {
                                    if (scresult.HaveData)
                                        scres = scresult.Data;
                                    else
                                        scres = scmd + " 0";
                                }
                                else
                                {
                                    // A failed command reports the name of its result code instead
                                    // of data.
                                    scres = scresult.Result.ToString();
                                }
                            }

                            SetResultVariable(scres);
                        }
                        else
                        {
                            SetResultVariable("No command number");
                        }
                    }
                }
                else
                {
                    SetResultVariable("command object was empty");
                }
            }
            catch (Exception ex)
            {
                SetResultVariable("error: " + ex.Message);
            }
        }

        /// <summary>
        /// Reading returns _value, which is not the text written; it is emptied after each command
        /// runs.
        /// </summary>
        public override object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Runs on a pool thread, so the setter returns before the command finishes;
                // readers must poll the result variable.
                Task.Run(() =>
                {
                    // Non-string values become their ToString text; null reaches
                    // WriteSocketCommand as null and reports "command object was empty".
                    WriteSocketCommand(value == null ? null : value.ToString());
                });
            }
        }

        public override string Unit
        {
            get
            {
                return "string";
            }
        }
    }
}
