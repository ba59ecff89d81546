/*
 * Defines controller system-variable tags whose values are held in memory for a RABServer.
 * SystemVariable splits a dotted tag name into domain and variable, e.g.
 * System.Controller.SocketCommand gives Controller and SocketCommand. It reports Good quality only
 * after RefreshTag and while the virtual controller is connected. Writing the socket-command tag
 * queues a thread-pool job that empties the result tag and runs the command through the
 * controller's command client. The job then clears the command value and writes the reply, or
 * "error: " plus the exception message, into the socket-command-result tag.
 */
using System;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Threading;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	internal class SocketCommandVariable : SystemVariable
	{
		private SystemVariable m_SocketCommandResultVariable;

		internal SocketCommandVariable(RABServer server)
			: base(server, "System.Controller.SocketCommand")
		{

		}

		private void FindResultVariable()
		{
			if (m_SocketCommandResultVariable == null)
			{
				// The result tag is looked up or created on first use and then cached.
				m_SocketCommandResultVariable = (SystemVariable)_server.FindOrCreateTag("System.Controller.SocketCommandResult");
			}
		}

		private void SetResultVariable(string value)
		{
			try
			{
				if (m_SocketCommandResultVariable == null)
				{
					FindResultVariable();
				}
				m_SocketCommandResultVariable.Value = value;

			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);

			}
		}

		private void WriteSocketCommand(Object command)
		{
			string SocketCommand = command as string;

			if (!string.IsNullOrEmpty(SocketCommand))
			{
				// The result is emptied before the command runs, so a reader sees an empty result
				// until this command's reply is written.
				SetResultVariable("");

				string strResult = "";

				if (_server.paintController.CommandClient == null) return;

				try
				{
					_server.paintController.CommandClient.Connect();
					_server.paintController.CommandClient.ExecuteCommand(SocketCommand, out strResult);
				}
				catch (Exception e)
				{
					Helper.ErrorLog(e);
					strResult = "error: " + e.Message;
				}

				_value = "";

				SetResultVariable(strResult);
			}
		}

		public override object Value
		{
			get { return _value; }
			set
			{
				// The setter returns at once; value.ToString() is evaluated here, so a null value
				// throws in the setter.
				ThreadPool.QueueUserWorkItem(WriteSocketCommand, value.ToString());

			}
		}

		public override string Unit
		{
			get { return "string"; }
		}
	}

	internal class SocketCommandResultVariable : SystemVariable
	{
		internal SocketCommandResultVariable(RABServer server)
			: base(server, "System.Controller.SocketCommandResult")
		{
		}

		public override string Unit
		{
			get { return "string"; }
		}
	}

	internal class SystemVariable : RABServerTag
	{
		string m_strDomainName;
		string m_strVariableName;

		#region Constructors

		internal SystemVariable(RABServer server, string tagName) : base(tagName, server)
		{
			string[] toks = tagName.Split('.');
			// Names with fewer than three dot-separated parts leave both fields null.
			if (toks.Length >= 3)
			{
				m_strDomainName = toks[1];
				m_strVariableName = toks[2];
			}
			_value = string.Empty;
		}
		#endregion

		#region BaseTag properties
		public override object Value
		{
			get
			{
				return _value;
			}

			set
			{
				_value = value;
			}
		}

		public override void SetValueNoChangeLogEntry(object value)
		{
			Value = value;
		}

		public override string Unit
		{
			get { return "N/A"; }
		}

		public override TagQuality Quality
		{
			get
			{
				if (_tagValueUpdated == true && _server.paintController.VirtualController != null && _server.paintController.VirtualController.Connected)
					return TagQuality.Good;

				return TagQuality.Unavailable;
			}
		}
		protected bool _tagValueUpdated;
		#endregion

		internal virtual void RefreshTag()
		{
			// Marks the value as received, which Quality needs before it reports Good.
			_tagValueUpdated = true;
			FireDataChanged();
		}

		protected override void OnCreateTag()
		{

		}
	}
}
