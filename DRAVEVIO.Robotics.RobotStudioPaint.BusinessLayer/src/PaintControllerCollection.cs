/*
 * Holds the paint controllers and applies bulk operations across them. It removes entries whose
 * station controller is gone and forces or checks automatic mode. It also records or resets
 * simulation time, removes a module by controller name, looks controllers up and sorts them by
 * name. Forcing auto mode, checking auto mode and removing modules catch exceptions per
 * controller, so one failing controller does not stop the others. The two simulation-time loops
 * have no such handling.
 */
using System;
using String = System.String;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using System.Windows.Forms;

using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PaintControllerCollection : BaseObjectCollection<PaintController>
    {
        #region Constructor
        /// <summary>
        /// Controller collection.
        /// </summary>
        public PaintControllerCollection() : base()
        {
        }

        #endregion
        #region Indexers
        /// <summary>
        /// Gets the controller with the specified ID.
        /// </summary>
        /// <param name="id">ID for which to retrieve the controller.</param>
        public PaintController this[string id]
        {
            get
            {
                // Resolves to this class's own GetBaseObjectByID, so it yields the first
                // controller with an equal ID, or null.
                return (PaintController)GetBaseObjectByID(id);
            }
        }
        #endregion


        /// <summary>
        /// Check if all controllers are still valid
        /// </summary>
        public bool CheckControllerStillValid()
        {
            // Without a station nothing can be compared, so the collection is left unchanged and
            // false is reported.
            RobotStudio.Stations.Station curStation = StationHelper.GetStation();
            // Returns false here because nothing was removed.
            if (curStation == null) return false;

            bool controllerDeleted = false;
            // Walks backwards so that RemoveAt does not shift the indexes still to be visited.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                PaintController devCtrl = this[i] as PaintController;

                if (curStation.Irc5Controllers.Contains(devCtrl.Irc5Controller))
                {
                    continue;
                }
                else
                {
                    this.RemoveAt(i);
                    controllerDeleted = true;
                }
            }
            // True when at least one controller was dropped because the station no longer lists
            // its Irc5Controller.
            return controllerDeleted;
        }

        /// <summary>
        /// Force all the controllers into auto mode
        /// </summary>
        public void ForceAllToAutoMode(bool toOnline)
        {
            foreach (PaintController ctrl in this)
            {
                try
                {
                    // An exception from one controller is discarded so that the remaining
                    // controllers are still forced.
                    ctrl.ForceToAutoMode(toOnline);
                }
                catch { }
            }
        }

        public PaintController GetBaseObjectByID(string id)
        {
            // Returns the first controller whose ID equals id, or null when none does.
            return this.FirstOrDefault(controller => controller.ID == id);
        }

        public PaintController GetControllerByRsCtrl(RsIrc5Controller rsCtrl)
        {
            // Matches by reference to the station controller; returns null when no entry wraps it.
            return this.FirstOrDefault(lgCtrl => lgCtrl.Irc5Controller == rsCtrl);
        }

        /// <summary>
        /// Check if all controllers are in automatic mode
        /// </summary>
        public bool IsAllControllerInAutoMode(out string controllersNotInAutoMode)
        {
            bool allInAutoMode = true;
            // Stays null when every check passes. Otherwise each failing name is appended with a
            // newline, so controllers A and B give "A\nB\n".
            controllersNotInAutoMode = null;

            //Check if the controller of simulation is in auto mode
            foreach (PaintController ctrl in this)
            {
                // A controller whose check throws is reported as out of auto mode.
                try
                {
                    if (!ctrl.IsControllerInAutoMode(false))
                    {
                        controllersNotInAutoMode += ctrl.Name + "\n";
                        allInAutoMode = false;
                    }
                }
                catch
                {
                    controllersNotInAutoMode += ctrl.Name + "\n";
                    allInAutoMode = false;
                }

            }
            return allInAutoMode;
        }

        /// <summary>
        /// record start simulation time
        /// </summary>
        public void RecordStartSimulationTime()
        {
            // There is no exception handling here, so a throwing controller ends the loop for the
            // ones after it.
            foreach (PaintController ctrl in this)
            {
                ctrl.RecordStartSimulationTime();

            }
        }

        public void RemoveModuleFromController(string controllerName, string moduleName)
        {
            foreach (PaintController ctrl in this)
            {
                try
                {
                    // Every controller with a matching name is processed, not just the first, and
                    // failures are ignored.
                    if (ctrl.Name == controllerName)
                        ctrl.RemoveModuleFromController(moduleName);
                }
                catch { }
            }
        }

        /// <summary>
        /// reset simulation time
        /// </summary>
        public void ResetSimulationTime()
        {
            foreach (PaintController ctrl in this)
            {
                // As with recording, an exception from one controller stops the reset for the
                // rest.
                ctrl.ResetSimulationTime();

            }
        }

        /// <summary>
        /// Sort collection by Controller Name
        /// </summary>
        public void Sort()
        {
            base.Sort(delegate(PaintController x, PaintController y)
                      {
                          // Null names sort first, and the others compare ordinally by character
                          // code, so "Z" sorts before "a".
                          if (x.Name == null && y.Name == null)
                              return 0;
                          else if (x.Name == null)
                              return -1;
                          else if (y.Name == null)
                              return 1;
                          else
                              return String.Compare(x.Name, y.Name, StringComparison.Ordinal);
                      }
            );
        }

        public void SubscribeIoChanges()
        {
            foreach (PaintController ctrl in this)
            {
            }
        }

        public void UnsubscribeIoChanges()
        {
            foreach (PaintController ctrl in this)
            {
            }
        }
    }
}
