/*
 * Describes one program module: its name, whether it is a system module, whether it is open as the
 * current program, and one PpProcedureInfo that pairs a procedure name with its own list of
 * procedure-call strings.
 */
using System;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI
{
    public class PpModuleInfo : IComparable
    {
        public PpModuleInfo(string Name, bool IsSystem, bool IsOpen)
        {
            this.Name = Name;
            this.IsSystem = IsSystem;
            this.IsOpen = IsOpen;
            this.ProcedureInfo = new PpProcedureInfo();
        }
        public string FileExtension { get { if (IsSystem) return ".sys"; else return ".mod"; } }
        /// <summary>
        /// The " (SYSMODULE)" suffix appears only when ShowModuleType is set and the module is a
        /// system module.
        /// </summary>
        public override string ToString()
        {
            if (!ShowModuleType)
                return Name;
            else if (IsSystem)
                return Name + " (SYSMODULE)";
            else
                return Name;
        }
        /// <summary>
        /// Orders by Name with the culture-sensitive string.CompareTo; any argument that is not a
        /// PpModuleInfo, null included, throws ArgumentException, so sorting a list holding other
        /// objects fails.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is PpModuleInfo)
            {
                PpModuleInfo compare = obj as PpModuleInfo;
                return this.Name.CompareTo(compare.Name);
            } 
            throw new ArgumentException("Object is not a ppModuleInfo");
        }

        public string Name;
        public string Comment = string.Empty;
        public bool IsSystem;
        public bool IsOpen; // module is open as current program
        public bool IsResourceFile;
        public PpProcedureInfo ProcedureInfo;
        public bool ShowModuleType;
    }

    public class PpProcedureInfo
    {
        /// <summary>
        /// Each constructor gives the procedure its own empty call list.
        /// </summary>
        public PpProcedureInfo() 
        {
            ProcedureName = string.Empty;
            List = new PpProcedureCallList();
        }
        public PpProcedureInfo(string ProcedureName) 
        {
            this.ProcedureName = ProcedureName;
            List = new PpProcedureCallList();
        }
        public string ProcedureName;
        public PpProcedureCallList List;
    }
}
