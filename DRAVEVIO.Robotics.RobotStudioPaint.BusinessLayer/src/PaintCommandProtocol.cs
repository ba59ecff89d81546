/*
 * Sends paint command protocol requests to a controller by writing a command string into a command
 * tag and reading the reply from a response tag. Both tags are created in a data server group
 * during background initialization. The change callbacks of the two tags drive two auto-reset
 * events: the command event is set when the command tag becomes empty, and the response event when
 * the response tag becomes non-empty. Each execution waits for the command tag to clear, empties
 * the response tag, writes the command and, when a reply is expected, waits for it and clears it
 * again. Commands that need master access request it first and release it after a successful run.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	using System;
	using System.Threading;

	/// <summary>
	/// Paint Command Protocol
	/// </summary>
	public class PaintCommandProtocol
	{
		private const string PCP_PREFIX = "Rapid.pnttask.cmddisp.";
		private const string PCP_COMMAND = PCP_PREFIX + "PCP_Command";
		private const string PCP_RESPONSE = PCP_PREFIX + "PCP_Response";
		/// <summary>
		/// Number of waits, each of pcpCommand.Timeout, that ReadPCPResponse makes for the response
		/// event before giving up.
		/// </summary>
		private const Int32 MAXTRY = 2;

		/// <summary>
		/// Signalled once background initialization ends, whether it succeeded or threw, so waiters
		/// are never held longer than their own timeout.
		/// </summary>
		private ManualResetEvent _initializationFinished = new ManualResetEvent(false);

		protected ClientID _clientId;
		private IDataServerGroup _PCPServerGroup;
		protected IDataServerTag _PCPCommandTag;
		protected IDataServerTag _PCPResponseTag;
		protected AutoResetEvent _eventCommandFinished;
		protected AutoResetEvent _eventResponseFinished;
		private int _serialNumber = 0;
		/// <summary>
		/// True between a successful GetMaster command and the next ReleaseMaster attempt; it lets
		/// RequestPCPMasterInternal skip a repeat request.
		/// </summary>
		private bool _holdsPCPMaster = false;
		private bool _holdsPCPMasterExternal = false;
		private bool _initialized = false;
		private PaintController _controller;

		internal PaintCommandProtocol(PaintController controller)
		{
			this._controller = controller;
			// The client id, events and tags are set up on a thread-pool thread so the constructor
			// returns at once; callers go through WaitInitializationFinished before using them.
			_ = ThreadPool.QueueUserWorkItem((obj) =>
			{
				try
				{
					CheckPlatformAndSetClientId();
					_eventCommandFinished = new AutoResetEvent(false);
					_eventResponseFinished = new AutoResetEvent(false);
					GetProtocolVariables();
				}
				catch (Exception e)
				{
					// A failure here can leave the tags null; ExecutePCPCommand then returns an
					// unsuccessful result because of its null tag check.
					Common.Helper.ErrorLog(e);
				}

				// The event is set before the flag, so a caller that sees the flag true never
				// needs to wait, and one that sees it false waits on the event.
				_initializationFinished.Set();
				_initialized = true;
			});
		}

		/// <summary>
		/// Client ID
		/// </summary>
		public ClientID ClientId
		{
			get
			{
				// On a three-second timeout the error is logged and the current value is still
				// returned, which is the enum default if initialization has not set it yet.
				if (!WaitInitializationFinished())
				{
					Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, _controller.Name, "Background Initialization did not finish");
				}
				return _clientId;
			}
		}

		/// <summary>
		/// Serial number
		/// </summary>
		public int SerialNumber
		{
			get
			{
				// Post-increment then modulo keeps numbers in 1 to 10000: counter 0 gives 1,
				// counter 9999 gives 10000 and counter 10000 wraps back to 1.
				return _serialNumber++ % 10000 + 1;
			}
		}

		/// <summary>
		/// Execute PCP Command
		/// </summary>
		/// <param name="pcpCommand"></param>
		/// <returns></returns>
		public PCPCommandExecuteResult ExecutePCPCommand(PCPCommand pcpCommand)
		{
			if (!WaitInitializationFinished())
			{
				Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, _controller.Name, "Background Initialization did not finish");
				return new PCPCommandExecuteResult(false);
			}
			if (_PCPCommandTag == null || _PCPResponseTag == null)
			{
				return new PCPCommandExecuteResult(false);
			}
			// Requesting master costs nothing when it is already held, because
			// RequestPCPMasterInternal returns true at once.
			if (pcpCommand.PCPMasterRequiered && !RequestPCPMasterInternal())
			{
				return new PCPCommandExecuteResult(false);
			}
			PCPCommandExecuteResult result = ExecutePCPCommandInternal(pcpCommand);
			// Master is released only after a successful run; after a failed run the flag stays
			// set and later commands reuse the held master.
			if (_holdsPCPMaster && !_holdsPCPMasterExternal && result.Success)
			{
				ReleasePCPMasterInternal();
			}
			return result;
		}

		private PCPCommandExecuteResult ExecutePCPCommandInternal(PCPCommand pcpCommand)
		{
			// Clears any response signal left from an earlier reply, so the wait in
			// ReadPCPResponse only ends on a reply that arrives after this point.
			_eventResponseFinished.Reset();

			if (!CheckPCPCommandClear(pcpCommand))
			{
				return new PCPCommandExecuteResult(false);
			}
			// Empties a leftover reply so that the next non-empty change of the response tag can
			// belong to this command; its result is not checked.
			CheckPCPResponseClear();
			if (!WritePCPCommand(pcpCommand))
			{
				return new PCPCommandExecuteResult(false);
			}

			// Commands that expect no reply count as successful as soon as the write succeeds.
			if (!pcpCommand.Response)
			{
				return new PCPCommandExecuteResult(true);
			}
			return ReadResultFromCommand(pcpCommand);
		}

		private bool WritePCPCommand(PCPCommand pcpCommand)
		{
			// Each write uses a fresh serial number and the client id chosen for the platform.
			string commandString = pcpCommand.BuildCommand(this.SerialNumber, this.ClientId);

			Common.Helper.OutputLogDebug("Sending PCP command {0}", commandString);

			try
			{
				_PCPCommandTag.Value = commandString;

			}
			catch (Exception e)
			{
				Common.Helper.ErrorLog(e);
				return false;
			}
			return true;
		}

		private bool IsNullOrEmpty(string s)
		{
			if (s == null)
			{
				return true;
			}
			// Tag values may arrive wrapped in double quotes, so a string of just two quote
			// characters also counts as empty.
			if (s.CompareTo("") == 0 || s.CompareTo("\"\"") == 0)
			{
				return true;
			}
			return false;
		}

		private bool CheckPCPCommandClear(PCPCommand pcpCommand)
		{
			try
			{
				// If the command tag still holds a previous command, waits up to the command's
				// timeout for the event set when it becomes empty, then re-reads the tag so a
				// clear that happened without the event still passes.
				if ((!IsNullOrEmpty(_PCPCommandTag.Value.ToString())))
				{
					if (_eventCommandFinished.WaitOne(pcpCommand.Timeout, false) == false && (!IsNullOrEmpty(_PCPCommandTag.Value.ToString())))
					{
						Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Warning, _controller.Name, "PCPExecuteCommand failed: Timeout waiting for m_pcpCommand to be empty. value=" + _PCPCommandTag.Value);
						return false;
					}
					// Needed after a timed-out wait that still found the tag empty, so that a late
					// signal does not end the next wait early.
					_eventCommandFinished.Reset();
				}

				return true;
			}
			catch (Exception e)
			{
				Common.Helper.ErrorLog(e);
				return false;
			}
		}

		private PCPCommandExecuteResult ReadResultFromCommand(PCPCommand pcpCommand)
		{
			string commandResult = ReadPCPResponse(pcpCommand);
			if (!IsNullOrEmpty(commandResult))
			{
				// The response is parsed before clearing, so a failed clear still returns the
				// parsed reply, with Success false.
				PCPResponse pcpResponse = new PCPResponse(commandResult);
				if (ClearPCPResponse())
				{
					_eventCommandFinished.Reset();
					Common.Helper.OutputLogDebug(_controller.Name, string.Format("PCP result from command {0} = {1}", pcpCommand, commandResult));
					return new PCPCommandExecuteResult(true, pcpResponse);
				}
				return new PCPCommandExecuteResult(false, pcpResponse);
			}
			return new PCPCommandExecuteResult(false);
		}

		private string ReadPCPResponse(PCPCommand pcpCommand)
		{
			string s = null;
			for (int i = 0; i < MAXTRY; i++)
			{
				// With MAXTRY at 2 the total wait can reach twice the command timeout; the first
				// signal ends the loop.
				if (_eventResponseFinished.WaitOne(pcpCommand.Timeout, false))
				{
					s = TrimRABString(_PCPResponseTag.Value.ToString());

					break;
				}
			}

			// The reply must begin with the decimal command id, e.g. id 12 needs a trimmed reply
			// starting with 12; otherwise the error is logged and null is returned.
			if (s != null && s.StartsWith(Convert.ToInt32(pcpCommand.CommandId).ToString()))
			{
				return s;
			}

			Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, _controller.Name, string.Format("Error in getting PCP response from command {0}", pcpCommand));
			return null;
		}

		private bool CheckPCPResponseClear()
		{
			string val = TrimRABString(_PCPResponseTag.Value.ToString());
			if (IsNullOrEmpty(val))
			{
				return true;
			}
			return ClearPCPResponse();
		}

		private bool ClearPCPResponse()
		{
			try
			{
				_PCPResponseTag.Value = "";
			}
			catch (Exception e)
			{
				Common.Helper.ErrorLog(e);
				return false;
			}
			return true;
		}

		private bool RequestPCPMasterInternal()
		{
			if (_holdsPCPMaster)
				return true;

			try
			{
				Common.Helper.OutputLogDebug(_controller.Name, "RequestPCPMaster()");

				PCPCommand cmd = new PCPCommand(PaintCommandIds.GetMaster, true, new object[] { 1 })
				{
					PCPMasterRequiered = false
				};
				// Sent through ExecutePCPCommandInternal directly, so no master check or release
				// runs around it.
				PCPCommandExecuteResult result = this.ExecutePCPCommandInternal(cmd);
				if (!result.Success)
				{
					Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, _controller.Name, "RequestPCPMaster() failed: PCPExecuteCommand");
					return false;
				}

				// The grant is accepted only when the reply has at least five return parameters
				// and the fifth parses to 0; a non-numeric fifth value throws, is caught below and
				// gives false.
				if (result.PcpResponse.ReturnParameters == null || result.PcpResponse.ReturnParameters.Length < 5 ||
					Int32.Parse(result.PcpResponse.ReturnParameters[4]) != 0)
				{
					Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, _controller.Name, "RequestPCPMaster() failed: (result[4]) != 0)");
					return false;
				}

				Common.Helper.OutputLogDebug(_controller.Name, "RequestPCPMaster(): Finished successfully");
				_holdsPCPMaster = true;

				return true;
			}
			catch (Exception e)
			{
				Common.Helper.ErrorLog(e);
				return false;
			}
		}

		private void ReleasePCPMasterInternal()
		{
			try
			{
				PCPCommand cmd = new PCPCommand(PaintCommandIds.ReleaseMaster, true, new object[] { 1 })
				{
					PCPMasterRequiered = false
				};
				PCPCommandExecuteResult commandResult = this.ExecutePCPCommandInternal(cmd);
				// The flag is cleared whether or not the release command succeeded.
				this._holdsPCPMaster = false;
				if (commandResult.Success)
				{
					Common.Helper.OutputLogDebug(_controller.Name, "ReleasePCPMaster() success");
				}
				else
				{
					Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, _controller.Name, "ReleasePCPMaster() failed: PCPExecuteCommand");
				}
			}
			catch (Exception e)
			{
				Common.Helper.ErrorLog(e);
			}
		}

		private void CheckPlatformAndSetClientId()
		{
			// Running on Windows CE selects ClientID.TPU; any other platform selects ExternalGUI.
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				_clientId = ClientID.TPU;
				return;
			}
			_clientId = ClientID.ExternalGUI;
		}

		private void GetProtocolVariables()
		{
			_PCPServerGroup = _controller.DataServer.AddServerGroup("PCPTags");
			_PCPServerGroup.UpdateRate = 200u;
			_PCPServerGroup.Active = true;
			_PCPCommandTag = _PCPServerGroup.AddTag("System.Controller.SocketCommand");

			if (this._PCPCommandTag == null)
			{
				Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, _controller.Name, "DRAVEVIO.Robotics.Paint.Controller.Paint.PaintCommmandProtocol::PaintCommandProtocol(...): Failed to initialize m_pcpCommand variable");
			}
			else
			{
				// Links changes of the command tag to the command-finished event that
				// CheckPCPCommandClear waits on.
				_PCPCommandTag.OnDataChanged += new DataChangeCallback(m_PCPCommandTag_OnDataUpdate);
			}
			_PCPResponseTag = _PCPServerGroup.AddTag("System.Controller.SocketCommandResult");

			if (_PCPResponseTag == null)
			{
				Common.Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, _controller.Name, "DRAVEVIO.Robotics.Paint.Controller.Paint.PaintCommmandProtocol::PaintCommandProtocol(...): Failed to initialize m_pcpResponse variable");
				return;
			}
			_PCPResponseTag.OnDataChanged += new DataChangeCallback(m_PCPResponseTag_OnDataUpdate);
		}

		private void m_PCPResponseTag_OnDataUpdate(IDataServerTag tag)
		{
			// Only a non-empty response signals completion, so the protocol's own clearing of the
			// response tag does not wake a waiter.
			if (!IsNullOrEmpty(tag.ToString()))
			{
				Common.Helper.OutputLogDebug("m_PCPResponseTag_OnDataUpdate", tag.ToString());
				_eventResponseFinished.Set();
			}
		}

		private void m_PCPCommandTag_OnDataUpdate(IDataServerTag tag)
		{

			// This is the opposite test to the response handler: the command counts as finished
			// once its tag has been emptied.
			if (IsNullOrEmpty(tag.ToString()))
			{
				Common.Helper.OutputLogDebug("m_PCPCommandTag_OnDataUpdate", tag.ToString());
				_eventCommandFinished.Set();
			}
		}

		private string TrimRABString(string s)
		{
			// Removes double quotes at both ends only, e.g. "abc" with its quotes becomes abc;
			// inner quotes stay.
			return s.Trim(new char[]
			{
				'"'
			});
		}

		private bool WaitInitializationFinished()
		{
			// Takes the fast path once initialization has finished; otherwise it waits at most
			// 3000 ms and returns false on timeout.
			if (_initialized)
				return true;

			return _initializationFinished.WaitOne(3000, false);
		}



	}

}
