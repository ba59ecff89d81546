/*
 * Holds one module's name and its routines, each routine with an untyped list of events. Callers
 * fill the list through the read-only RoutineEvents property, because the list itself can still be
 * changed.
 */
using System.Collections.Generic;
using System.Collections;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualFluidDevice
{
    public class RoutineInformation
    {
        internal RoutineInformation()  {}

        /// <summary>
        /// The given list replaces the default empty one, so passing null leaves RoutineEvents
        /// null.
        /// </summary>
        internal RoutineInformation(string modName, List<RoutineEvents> rEvents)
        {
            moduleName = modName;
            routineEvents = rEvents;
        }

        private string moduleName;
        public string ModuleName
        {
            get { return moduleName; }
            set {moduleName = value; }
        }

        private List<RoutineEvents> routineEvents = new List<RoutineEvents>();
        public List<RoutineEvents> RoutineEvents { get { return routineEvents; } }
  
    }

    public class RoutineEvents
    {
        internal RoutineEvents()    { }
        public string RoutineName { get; set; }
        public ArrayList EventList { get; set; }
    }

  
}
