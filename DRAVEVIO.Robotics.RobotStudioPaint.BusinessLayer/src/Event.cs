/*
 * MasterChangedEventArgs carries a Master value. ControllerMastership manages RAPID mastership on
 * a PaintController's virtual controller. On the first RequestMaster it creates the Mastership
 * object through Mastership.Request. Later calls reuse that object and call Request again only
 * when not already master. The same object is kept after ReleaseMaster, so a later request goes
 * through it again. Every failure is logged and absorbed: IsMaster gives false, RequestMaster
 * gives Rejected, and ReleaseMaster does nothing.
 */
using System;

using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;


namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	#region IMastership

	public class MasterChangedEventArgs : EventArgs
	{
		public MasterChangedEventArgs(Master master)
		{
			Master = master;
		}
		public Master Master { get; set; }
	}

	#endregion

	#region IMastership
	public class ControllerMastership : IMastership
	{
		private PaintController m_Controller;
		private Mastership m_Mastership;

		internal ControllerMastership(PaintController controller)
		{
			m_Controller = controller;
		}

		public bool IsMaster
		{
			get 
			{ 
				if(m_Controller.VirtualController == null || m_Mastership == null)
					return false;

				try
				{
					return m_Mastership.IsMaster; 
				}
				catch(Exception e)
				{
					Helper.ErrorLog(e);
					return false;
				}
			}
		}

		public string CurrentMaster 
		{
			get
			{
				// Unless this client is master, a fixed message is returned; otherwise the name
				// reported is the controller's RAPID name.
				if(m_Controller.VirtualController == null || m_Mastership == null || !IsMaster)
					return  "I'm not master";

				return m_Controller.VirtualController.Rapid.Name;
			}
		}

		public MasterResult RequestMaster()
		{
			try
			{
				if(m_Mastership == null)
				{
					Helper.OutputLogDebug(m_Controller.Name, "RAPID Mastership (new) was requested");
					m_Mastership = Mastership.Request(m_Controller.VirtualController);
				}
				else if(!m_Mastership.IsMaster)
				{
					Helper.OutputLogDebug(m_Controller.Name, "RAPID Mastership was requested");
					m_Mastership.Request();
				}

				// Granted is reported only if IsMaster is true after the request; any other
				// outcome falls through to Rejected.
				if(m_Mastership != null && m_Mastership.IsMaster)
				{
					Helper.OutputLogDebug(m_Controller.Name, "RAPID Mastership was granted");
					return MasterResult.Granted;
				}
			}
			catch(Exception e)
			{
				Helper.ErrorLog(e);
			}
			Helper.OutputLogDebug(m_Controller.Name, "RAPID Mastership was rejected");
			return MasterResult.Rejected;
		}

		public void ReleaseMaster()
		{
			if(m_Controller.VirtualController != null && m_Mastership != null)
			{
				try
				{
					m_Mastership.Release();
					// IsMaster is read after Release, so the log shows the state after release.
					Helper.OutputLogDebug(m_Controller.Name, String.Format("RAPID Mastership was released(IsMaster =={0})", IsMaster));
				}
				catch(Exception e)
				{
					Helper.ErrorLog(e);
				}
			}
		}

	}
	#endregion

}
