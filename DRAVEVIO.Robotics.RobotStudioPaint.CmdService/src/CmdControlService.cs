/*
 * Hosts a WCF command service over HTTP on localhost port 9001 that lets an outside program log a
 * user in or out, change the remote user, switch the window's topmost state or close the
 * application. A caller sends PaintData to SendOperation. It first marks the application as
 * remotely started, then signs in through UASManager if credentials are given, then runs the one
 * requested operation. It returns a status code plus newline-separated message text.
 * CmdControlServiceProcess owns the single static ServiceHost: StartService must run before
 * clients can connect, and StopService closes it.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.CmdService
{
    using DRAVEVIO.Robotics.RobotStudioPaint.Common;
    using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System;
    using System.Text;

    /// <summary>
    /// Contract exposed on the endpoint; ReadyForCommand lets a client check that the UAS manager
    /// exists before sending, and GetMessage only echoes the given name back in a greeting.
    /// </summary>
    [ServiceContract]
    public interface IControlService
    {
        [OperationContract]
        CmdControlServiceResult SendOperation(PaintData data);

        [OperationContract]
        bool ReadyForCommand();

        [OperationContract]
        string GetMessage(string name);
    }

    public class CmdControlService : IControlService
    {

        /// <summary>
        /// Operation codes accepted without error; a code outside this list that reaches the final
        /// check in SendOperation is rejected as unsupported. WCF creates service instances itself,
        /// so each instance builds its own copy.
        /// </summary>
        private readonly List<int> _supportedCommands = new List<int>();

        public CmdControlService()
        {
            // LoginUser and EnableUAS have no branch of their own in SendOperation, so they
            // succeed with only the login text, if any.
            _supportedCommands.Add((int)PaintOperationEnum.LoginUser);
            _supportedCommands.Add((int)PaintOperationEnum.TopmostSetTrue);
            _supportedCommands.Add((int)PaintOperationEnum.TopmostSetFalse);
            _supportedCommands.Add((int)PaintOperationEnum.LogoutUser);
            _supportedCommands.Add((int)PaintOperationEnum.ChangeRemoteUser);
            _supportedCommands.Add((int)PaintOperationEnum.EnableUAS);
            _supportedCommands.Add((int)PaintOperationEnum.CloseRobotStudio);
        }

        public string GetMessage(string name)
        {
            // With a null name the concatenation yields "Hello from !".
            return "Hello from " + name + "!";
        }

        public CmdControlServiceResult SendOperation(PaintData data)
        {
            // Set on every call, including ones that fail later, so
            // WasRobotStudioStartedFromRemote reports true after any request.
            CmdControlServiceProcess.SetRobotStudioStartedFromRemote();
            StringBuilder builder = new StringBuilder();
            // Starts as success; only the ChangeRemoteUser and unsupported-command branches change
            // it, and the early returns build their own failing result.
            int returnValue = (int)PaintResult.RequestedActionPerformed;
            // When no UAS model exists nothing below runs, and the call returns success with an
            // empty message, even for unsupported operations.
            if (UASManager.Instance.Model != null)
            {
                // Sign-in happens only when both User and Password are non-null; otherwise the
                // current session, if any, is kept.
                if (data.User != null && data.Password != null)
                {
                    string message = "";
                    // The name match uses case-sensitive ordinal comparison; a matching user is
                    // not logged in again, and the message built here is not returned.
                    if (UASManager.Instance.Model.CurrentUser != null && UASManager.Instance.Model.CurrentUser.Name.Equals(data.User))
                    {
                        message = string.Format("User: {0} is allready logged in", data.User);
                    }
                    else if (!UASManager.Instance.Model.Login(data.User, data.Password, data.RemoteUser, ref message))
                    {
                        builder.AppendLine(string.Format("Could not login user: {0}", data.User));
                        builder.AppendLine(message);
                        // A login failure stops the call before the requested operation runs; the
                        // reply holds the failure line plus the explanation from Login.
                        return new CmdControlServiceResult((int)PaintResult.RequestedActionFailedOperationFailed, builder.ToString());
                    }

                    // On success, or when already logged in, the reply starts with the user name.
                    builder.AppendLine(data.User);
                }

                // With UAS enabled, every operation needs a logged-in user, whether from this
                // call's credentials or an earlier session.
                if (UASManager.Instance.Model.UASEnabled && UASManager.Instance.Model.CurrentUser == null)
                {
                    // No user is logged in
                    builder.AppendLine("No user is loged in");
                    return new CmdControlServiceResult((int)PaintResult.RequestedActionFailedOperationFailed, builder.ToString());
                }

                if (data.Operation == (int)PaintOperationEnum.TopmostSetTrue)
                {
                    WindowHandling.SetWindowTopMost();
                    builder.AppendLine("Top most set to TRUE");
                }
                else if (data.Operation == (int)PaintOperationEnum.TopmostSetFalse)
                {
                    WindowHandling.SetWindowNonTopMost();
                    builder.AppendLine("Top most set to FALSE");
                }
                else if (data.Operation == (int)PaintOperationEnum.LogoutUser)
                {
                    // The name is read before Logout so the message can include it; with no
                    // current user the message reads " has been logged out".
                    string user = "";
                    if (UASManager.Instance.Model.CurrentUser != null)
                    {
                        user = UASManager.Instance.Model.CurrentUser.Name;
                    }

                    UASManager.Instance.Model.Logout();
                    builder.AppendLine(string.Format("{0} has been logged out", user));
                }
                else if (data.Operation == (int)PaintOperationEnum.ChangeRemoteUser)
                {
                    // Example: a null RemoteUser gives Result -2 and the NULL message even when a
                    // user is logged in, because this check comes first.
                    if (data.RemoteUser == null)
                    {
                        returnValue = -2;
                        builder.AppendLine("Could not change remote user to NULL");
                    }
                    else if (UASManager.Instance.Model.CurrentUser == null)
                    {
                        returnValue = -2;
                        if (!UASManager.Instance.Model.UASEnabled)
                        {
                            builder.AppendLine("UAS is not enabled, not possible to set remote user");
                        }
                        else
                        {
                            builder.AppendLine("No user is logged in");
                        }
                    }
                    else
                    {
                        UASManager.Instance.Model.ChangeRemoteUser(data.RemoteUser);
                        builder.AppendLine(string.Format("Remote user has been changed to {0}", data.RemoteUser));
                    }
                }
                else if (data.Operation == (int)PaintOperationEnum.CloseRobotStudio)
                {
                    // No message line is added, so the reply carries only the login text, if any,
                    // with success.
                    WindowHandling.CloseRobotStudio();
                }
                else if (!_supportedCommands.Contains(data.Operation))
                {
                    // Reached only for operations without a branch above; for example, Operation
                    // 999 is not in the list and yields a failure with "Command: 999 is not
                    // supported".
                    returnValue = (int)PaintResult.RequestedActionFailedOperationFailed;
                    builder.AppendLine(string.Format("Command: {0} is not supported", data.Operation));
                }
            }

            return new CmdControlServiceResult(returnValue, builder.ToString());
        }

        public bool ReadyForCommand()
        {
            // Checks only that the manager instance exists, not that its Model is set, so true
            // here does not mean SendOperation will act.
            return UASManager.Instance != null;
        }
    }

    public static class CmdControlServiceProcess
    {
        /// <summary>
        /// Single host shared by all callers of this class; StartService replaces it when it is
        /// closed or faulted.
        /// </summary>
        static ServiceHost _service;
        /// <summary>
        /// Set by SendOperation and never cleared in this class.
        /// </summary>
        static bool _robotStudioStartedRemote;

        public static void StartService()
        {
            try
            {
                // A closed or faulted WCF host cannot be opened again, so the old one is aborted
                // to release it and a fresh host is made.
                if (_service == null || _service.State == CommunicationState.Closed || _service.State == CommunicationState.Faulted)
                {
                    if (_service != null)
                    {
                        _service.Abort();
                    }

                    _service = new ServiceHost(typeof(CmdControlService));
                }

                // Calling StartService while the host is opening or open does nothing, so repeated
                // calls do not add duplicate endpoints.
                if (_service.State == CommunicationState.Opened || _service.State == CommunicationState.Opening)
                {
                    return;
                }

                WSHttpBinding binding = ConfigBinding();
                _service.AddServiceEndpoint(typeof(IControlService), binding, ConfigURI());

                var smb = new ServiceMetadataBehavior();
                smb.HttpGetEnabled = true;
                // Metadata is served at the same address as the endpoint that ConfigURI builds.
                smb.HttpGetUrl = new System.Uri("http://localhost:9001/CmdControlService");
                _service.Description.Behaviors.Add(smb);
                // Open fails, for example, when port 9001 is already taken; the exception passes
                // on to the caller.
                _service.Open();
            }
            catch (System.ServiceModel.AddressAlreadyInUseException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// If RobotStudio were started by remote program using CMD
        /// </summary>
        /// <returns>True if RobotStudio were started by remote connection</returns>
        public static bool WasRobotStudioStartedFromRemote()
        {
            return _robotStudioStartedRemote;
        }

        internal static void SetRobotStudioStartedFromRemote()
        {
            _robotStudioStartedRemote = true;
        }

        public static void StopService()
        {
            if (_service != null)
            {
                // The field is kept after closing; the next StartService sees the Closed state and
                // builds a new host.
                _service.Close();
            }
        }

        public static Uri ConfigURI()
        {
            string hostName = "localhost";
            string port = "9001";
            string serviceName = "CmdControlService";
            // Joins the parts into the endpoint address that StartService registers.
            Uri uri = new Uri("http://" + hostName + ":" + port + "/" + serviceName);
            return uri;
        }

        private static WSHttpBinding ConfigBinding()
        {
            WSHttpBinding wsb = new WSHttpBinding();
            wsb.Name = "BasicHttpBinding_IControlService";
            wsb.CloseTimeout = TimeSpan.FromMinutes(1.0d);
            wsb.OpenTimeout = TimeSpan.FromMinutes(1.0d);
            wsb.ReceiveTimeout = TimeSpan.FromMinutes(10.0d);
            wsb.SendTimeout = TimeSpan.FromMinutes(1.0d);
            wsb.BypassProxyOnLocal = false;
            wsb.TransactionFlow = false;
            // With Exact, a request must name the host exactly as the endpoint address does,
            // localhost.
            wsb.HostNameComparisonMode = HostNameComparisonMode.Exact;
            wsb.MaxBufferPoolSize = 524288L;
            // Messages over 65536 bytes are rejected, and the reader quotas cap string content at
            // 8192 characters, which bounds User, Password and RemoteUser.
            wsb.MaxReceivedMessageSize = 65536L;
            wsb.MessageEncoding = WSMessageEncoding.Text;
            wsb.TextEncoding = Encoding.UTF8;
            wsb.UseDefaultWebProxy = true;
            wsb.AllowCookies = false;
            wsb.ReaderQuotas.MaxDepth = 32;
            wsb.ReaderQuotas.MaxArrayLength = 16384;
            wsb.ReaderQuotas.MaxStringContentLength = 8192;
            wsb.ReaderQuotas.MaxBytesPerRead = 4096;
            wsb.ReaderQuotas.MaxNameTableCharCount = 16384;
            wsb.ReliableSession.Ordered = true;
            wsb.ReliableSession.InactivityTimeout = TimeSpan.FromMinutes(10.0d);
            // Reliable sessions are off, so the Ordered and InactivityTimeout settings above have
            // no effect.
            wsb.ReliableSession.Enabled = false;
            // No transport or message security and no client credentials are configured, matching
            // the plain http address.
            wsb.Security.Mode = SecurityMode.None;
            wsb.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            wsb.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            wsb.Security.Transport.Realm = "";
            wsb.Security.Message.ClientCredentialType = MessageCredentialType.None;

            return wsb;
        }
    }
}
