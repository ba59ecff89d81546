/*
 * Keeps the list of station controller entries and manages the live connections attached to them.
 * ActivateVirtControllerEvents subscribes ConnectionChanged on every attached controller.
 * DeactivateVirtControllerEvents unsubscribes, logs off and disposes the connected ones, then
 * always clears the list. A disconnect notice disposes the sending controller and raises
 * ControllerDisconnected. The lookup methods match entries by base directory, ShortName or
 * ControllerIndex and return the first match or null.
 */
using System;
using System.Collections.Generic;

using RS = DRAVEVIO.Robotics.RobotStudio.Stations;
using RW = DRAVEVIO.Robotics.Controllers.RapidDomain;
using RBC = DRAVEVIO.Robotics.Controllers;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI
{
	public class PpRsVirtControllers
	{
        #region Callback Events

		public delegate void VCEventHandler( object r, EventArgs e );

		#endregion Callback Events

        #region Member Variables

        /// <summary>
        /// Holds the handlers added through ControllerDisconnected. They are always invoked with a
        /// null sender.
        /// </summary>
        private VCEventHandler cl;
		public event VCEventHandler ControllerDisconnected
		{
			add { cl += value; }
			remove { cl -= value; }
		}

		/// <summary>
		/// Each control gets its handle in the constructor, on the constructing thread.
		/// VirtController_ConnectionChanged tests invoke.InvokeRequired to tell whether it runs on
		/// that thread.
		/// </summary>
		private System.Windows.Forms.Control invoke;
		private System.Windows.Forms.Control invoke2;
		private System.Windows.Forms.Control invoke3;

		public PpRsControllerInfoList List;

        #endregion Member Variables

		#region CS Implementation

		/// <summary>
		/// The constructor of the class.
		/// <b>Do not call IRC/API functions in the constructor!</b>
		/// </summary>
		public PpRsVirtControllers()
		{
            List = new PpRsControllerInfoList();

            invoke = new System.Windows.Forms.Control();
			// CreateControl forces the window handle to exist now. Without a handle,
			// InvokeRequired returns false on every thread.
			invoke.CreateControl();

			invoke2 = new System.Windows.Forms.Control();
			invoke2.CreateControl();

			invoke3 = new System.Windows.Forms.Control();
			invoke3.CreateControl();
		}

        /// <summary>
        /// Suscribe ConnectionChanged event from list of virtual controllers
        /// </summary>
		public void ActivateVirtControllerEvents()
		{
			// Does not unsubscribe first, so every call adds one more subscription per attached
			// controller. Pair each call with DeactivateVirtControllerEvents.
			for( int i = 0; i < List.Count; i++ )
			{
				if ( List[i].VirtController != null )
				{
					List[i].VirtController.ConnectionChanged += new EventHandler<RBC.ConnectionChangedEventArgs>( VirtController_ConnectionChanged );
				}
			}
		}

        /// <summary>
        /// Deactivate Controller events
        /// </summary>
        public void DeactivateVirtControllerEvents()
		{
            if (List != null)
            {
                try
                {
                    for (int numberVControl = 0; numberVControl < List.Count; numberVControl++)
                    {
                        try
                        {
                            if (List[numberVControl].VirtController != null)
                            {
                                // Only connected controllers are logged off. Disconnected ones are
                                // unsubscribed and disposed without a log off.
                                List[numberVControl].VirtController.ConnectionChanged -= new EventHandler<RBC.ConnectionChangedEventArgs>(VirtController_ConnectionChanged);
                                try
                                {
                                    if (List[numberVControl].VirtController.Connected)
                                        List[numberVControl].ControllerLogOff();
                                }
                                finally
                                {
                                    List[numberVControl].VirtController.Dispose();
                                    List[numberVControl].VirtController = null;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, "DeactivateVirtControllerEvents", ex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, "DeactivateVirtControllerEvents", ex.Message);
                }
                finally
                {
                    // Runs in finally, so the list is empty afterwards even when an exception
                    // escapes the loop.
                    List.Clear();
                }
            }
		}

        /// <summary>
        /// Checks if a controller is operating in Controller Ready State, but not necessarily in Motor ON State
        /// </summary>
        /// <returns>True if the specified controller is in the Control Ready state.</returns>
        public bool IsControllerOK(RBC.Controller Cont)
        {
            // Returns true only for a non-null, connected controller whose run level is CtrlReady.
            // Any exception is logged and gives false.
            bool retVal = false;
            try
            {
                if (Cont == null) { return false; }
                if (!Cont.Connected) { return false; }
                if (Cont.RunLevel != RBC.Level.CtrlReady) { return false; }
                retVal = true;
            }
            catch (GeneralException ex)
            {
                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, " IsControllerOK Failed: ", ex.Message);
            }
            catch
            {
                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, " IsControllerOff Failed: ", "");
            }
            return retVal;
        }

        /// <summary>
        /// notification of controller's state change
        /// </summary>
        private void VirtController_ConnectionChanged(object sender, RBC.ConnectionChangedEventArgs e)
		{
			try
			{
				// The event is handled only on the thread that created invoke. On any other thread
				// it is ignored and not marshalled.
				if ( invoke.InvokeRequired == false )
				{
					if ( e.Connected == false )
					{
						if ( sender is RBC.Controller )
						{
							try
							{
								RBC.Controller c = ( RBC.Controller ) sender;
								// Only the controller that sent the event is disposed. Its list
								// entry is detached from it.
								c.ConnectionChanged -= new EventHandler<RBC.ConnectionChangedEventArgs>( VirtController_ConnectionChanged );
								for ( int i = 0; i < List.Count; i++ )
								{
									if ( List[i].VirtController == c ) List[i].VirtController = null;
								}
								c.Dispose();
								c = null;
							}
							catch (Exception ex )
							{
								string message = ex.Message;
							}
						}

						// Send event to all instances that are using this object
						System.EventArgs ee = new System.EventArgs();
						// Listeners such as VC receive a null sender, so they cannot tell which
						// controller was lost.
						if ( this.cl != null ) this.cl(null, ee);
					}
				}
			}
			catch
			{
			}
		}

        /// <summary>
        /// Free objects, if things are current using then dispose the object will give exceptions
        /// </summary>
        public void Dispose()
		{
			// Disposes only the three helper controls. The connections and the list are released
			// by DeactivateVirtControllerEvents, which VC.Dispose calls first.
			invoke.Dispose();
			invoke2.Dispose();
			invoke3.Dispose();
		}

        /// <summary>
        /// Check if the controller exist
        /// </summary>
        /// <returns>True if the controller is in the list.</returns>
        public bool ContainsRsController(string BaseDirectory)
		{
			// Base directories are compared as exact strings. A null argument matches an entry
			// whose BaseDirectory is null.
			for(int i=0; i<List.Count; i++)
			{
				if( List[i].BaseDirectory == BaseDirectory)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Finds the specified controller from the list.
		/// </summary>
		/// <returns>ControllerInfo object if found, otherwise null.</returns>
		public PpRsControllerInfo FindRsControllerInfo(RS.RsIrc5Controller RsController)
		{
            try
            {
                // The base directory comes from LgController and is compared exactly. Any failure
                // in this step is logged and gives null.
                ObjectLogic.LgController LCont = new ObjectLogic.LgController(RsController);
                string BaseDirectory = LCont.BaseDirectory;
                for (int i = 0; i < List.Count; i++)
                {
                    if (List[i].BaseDirectory == BaseDirectory)
                    {
                        return List[i];
                    }
                }
            }
            catch
            {
                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, "FindRsControllerInfo", "Not able to find Controller Info");
            }
            return null;
		}

        public PpRsControllerInfo FindRsControllerInfo(string controllerName)
        {
            // The name must equal ShortName exactly, including case, and the first match is
            // returned.
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].ShortName == controllerName)
                {
                    return List[i];
                }
            }
            return null;
        }
        public PpRsControllerInfo FindRsControllerInfo(int ControllerIndex)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].ControllerIndex == ControllerIndex)
                {
                    return List[i];
                }
            }
            return null;
        }
        /// <summary>
		/// Gets the virtual controller object from the specified controller name.
		/// </summary>
        public RBC.Controller GetVirtController(string controllerName)
        {
            for (int i = 0; i < List.Count; i++)
            {
                // An entry that matches by name but has no attached controller also gives null,
                // the same result as no match.
                if (List[i].ShortName == controllerName)
                {
                    return List[i].VirtController;
                }
            }
            return null;
        }
        public RBC.Controller GetVirtController(int ControllerIndex)
		{
			for( int i = 0; i < List.Count; i++ )
			{
                // Returns the attached controller, which is null for entries that were never
                // connected or were torn down.
                if (List[i].ControllerIndex == ControllerIndex)
				{
					return List[i].VirtController;
				}
			}
			return null;
		}
		#endregion
	}
}
