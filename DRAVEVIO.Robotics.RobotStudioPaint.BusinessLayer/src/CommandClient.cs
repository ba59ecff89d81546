/*
 * Sends ASCII text commands over a TCP socket to one host and port and turns each reply into a
 * CmdResult. Connect must succeed before commands are sent; until then every command returns
 * Offline without touching the network. ExecuteCommandX holds the lock while it sends and calls
 * ReadResult, which collects the reply up to a trailing newline; AnalyseResult then sorts the
 * reply by its prefix. The receive buffer is also the lock, so Connect, Disconnect, Connected and
 * commands never act on the socket at the same time. The three public command methods differ only
 * in what they hand back.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	public class CommandClient
	{
		private IPAddress m_Host = null;
		private Socket m_Socket = null;
		private int m_Port = 8888;
		/// <summary>
		/// 4096-byte buffer reused for every receive; it is also the lock object that guards
		/// m_Socket.
		/// </summary>
		private byte[] m_ReceiveBuffer = new byte[4096];
		/// <summary>
		/// Receive timeout in milliseconds (30000 = 30 s). It is applied on connect and again
		/// before each read, so a value set through ReceiveTimeOut takes effect on the next
		/// command.
		/// </summary>
		private int m_ReceiveTimeOut = 30000;

		/// <summary>
		/// AnalyseResult does not test this prefix, so a reply that starts with it is classified as
		/// Error, like any reply without a DONE or EXEC prefix.
		/// </summary>
		private const string CMD_FAILURE = "FAIL: ";
		private const string CMD_EXECUTING = "EXEC: ";
		private const string CMD_DONE = "DONE: ";

		public CommandClient(IPAddress host, int port)
		{
			m_Host = host;
			m_Port = port;
		}

		public int ReceiveTimeOut{get{return m_ReceiveTimeOut;}set{m_ReceiveTimeOut = value;}}
		/// <summary>
		/// The lock is reentrant, so ExecuteCommandX can read this property while it already holds
		/// the same lock.
		/// </summary>
		public bool Connected
		{
			get
			{
				lock(m_ReceiveBuffer)
				{
					return m_Socket != null && m_Socket.Connected;
				}
			}
		}

		public IPAddress Address{get{return m_Host;}}
		public void Connect()
		{
			lock(m_ReceiveBuffer)
			{
				// A fresh socket replaces any previous one, which is closed first; a failed connect is
				// only logged, leaving Connected false.
				if(m_Socket != null)
					m_Socket.Close();
				m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
				m_Socket.ReceiveTimeout = m_ReceiveTimeOut;
				if(!m_Socket.Connected)
				{
					try
					{
						m_Socket.Connect(m_Host, m_Port);
					}
					catch(Exception e)
					{
						Helper.ErrorLog(e);
					}
				}
			}
		}

		/// <summary>
		/// Must run with the lock held. SocketException, including a receive timeout, is rethrown
		/// so that ExecuteCommandX can report Offline. If the peer closes before sending anything,
		/// Receive returns 0 at once and the text "(null)" is returned; it has no known prefix, so
		/// it counts as Error.
		/// </summary>
		private string ReadResult()
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				int cnt = 0;
				m_Socket.ReceiveTimeout = m_ReceiveTimeOut;
				// Reads until the reply's closing newline, so a reply split across packets is
				// joined whole.
				while((cnt = m_Socket.Receive(m_ReceiveBuffer)) > 0)
				{
					sb.Append(Encoding.ASCII.GetChars(m_ReceiveBuffer, 0,  cnt));
					// Only the last byte of each chunk is checked, so a newline in the middle of a
					// chunk does not end the read.
					if(m_ReceiveBuffer[cnt - 1] == '\n')
						break;
				}

				if(sb.Length > 0)
					return sb.ToString();
				else
					return "(null)";
			}
			catch(SocketException)
			{
				throw;
			}
			catch
			{
				// Any other receive failure becomes an empty string and is
				// classified as Error.
				return String.Empty;
			}
		}

		/// <summary>
		/// Send and receive happen under one lock, so concurrent callers cannot interleave commands
		/// or read each other's replies. The reply is classified after the lock is released.
		/// </summary>
		private CmdResult ExecuteCommandX(string command, out string result)
		{
			lock(m_ReceiveBuffer)
			{
				if(!Connected)
				{
					result = CmdResult.Offline.ToString();
					return CmdResult.Offline;
				}
				try
				{
					m_Socket.Send(Encoding.ASCII.GetBytes(command));
					result = ReadResult();
				}
				catch(SocketException e)
				{
					// A timeout is logged as information with the command and the timeout, not as
					// an error.
					if(e.SocketErrorCode == SocketError.TimedOut)
						Helper.OutputLog(LogMessageSeverity.Information, Address.ToString(), String.Format("Socket command timed out. Command = {0}, TimeOut = {1}",command, m_Socket.ReceiveTimeout));
					else
						Helper.ErrorLog(e);
					result = e.Message;
					// Any failure during send or receive is reported as Offline, with the
					// exception message as the result text.
					return CmdResult.Offline;
				}
				catch(Exception e)
				{
					Helper.ErrorLog(e);
					result = e.Message;
					return CmdResult.Offline;
				}
			}
			return AnalyseResult(result);
		}

		private CmdResult AnalyseResult(string result)
		{
			// Example: "DONE: 3\n" and "EXEC: run\n" both give Success, while "(null)" and "" give
			// Error.
			if(String.IsNullOrEmpty(result))
				return CmdResult.Error;
			if(result.StartsWith(CMD_DONE))
				return CmdResult.Success;
			if(result.StartsWith(CMD_EXECUTING))
				return CmdResult.Success;
			return CmdResult.Error;
		}

		public void Disconnect()
		{
			lock(m_ReceiveBuffer)
			{
				if(m_Socket != null)
				{
					// Shutdown is skipped if the socket never connected, because Connect keeps a
					// socket even after a failed connect.
					if(m_Socket.Connected)
						m_Socket.Shutdown(SocketShutdown.Both);
					m_Socket.Close();
					m_Socket= null;
				}
			}
		}

		/// <summary>
		/// Returns the raw reply, including its prefix and trailing newline, only on Success. On
		/// both Error and Offline it returns null, so the caller cannot tell the two apart.
		/// </summary>
		public string ExecuteCommand(string command)
		{
			string s;
			if(ExecuteCommandX(command, out s) != CmdResult.Success)
				s = null;
			return s;
		}

		/// <summary>
		/// Returns only the classification; the reply text is discarded.
		/// </summary>
		public CmdResult SendCommand(string command)
		{
			string s = null;
			return ExecuteCommandX(command, out s);
		}

		public CmdResult ExecuteCommand(string command, out string reply)
		{
			return ExecuteCommandX(command, out reply);
		}

		public enum CmdResult
		{
			Success,
			Error,
			Offline,
		}
	}
}
