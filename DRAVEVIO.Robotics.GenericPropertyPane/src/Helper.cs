using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using RobotStudio.Services.RobApi;
using DRAVEVIO.Robotics.RobotStudio.UI;

namespace DRAVEVIO.Robotics.GenericPropertyPane
{
    /// <summary>
    /// Static helpers that look up RAPID data names for an instruction argument, with built-in
    /// speed and zone names as the fallback.
    /// </summary>
    class Helper
    {
        /// <summary>
        /// Gets all RAPID symbols that matches the argument type
        /// </summary>
        /// <param name="dataType">Data type of argument</param>
        /// <param name="instruction">RsInstruction (For use with SimulationController<para/>
        /// </param>
        /// <returns>List of Rapid symbols</returns>
        internal static List<string> GetRapidSymbols(string dataType, RsInstruction instruction)
        {
            var symbols = new List<string>();
            // get the controller
            RsIrc5Controller controller = instruction.Parent.Parent.Parent as RsIrc5Controller;
            if (controller != null)
            {
                // Only the first task of the controller is searched, and empty module and
                // procedure names mean the whole task.
                symbols.AddRange(GetDataNamesByDataType(controller.Tasks[0], string.Empty, string.Empty, dataType, true));
                symbols.Sort(UIServices.NaturalOrderSorter);
            }
            return symbols;
        }

        /// <summary>
        /// Returns only the built-in names unless the task belongs to a controller in virtual mode,
        /// because the symbol search needs a live virtual controller.
        /// </summary>
        public static string[] GetDataNamesByDataType(RsTask task, string moduleName, string procedureName, string dataType, bool bUseBuiltInDataTypes)
        {
            RsIrc5Controller controller = task.Parent as RsIrc5Controller;
            // return builtin only if controller is not found or is not in virtual mode.
            if ((null == controller) || (controller.SystemState != SystemState.Virtual))
            {
                return GetBuiltInDataNamesByDataType(dataType);
            }
            else
            {
                return GetDataNamesByDataType(controller, task, moduleName, procedureName, dataType, bUseBuiltInDataTypes);
            }
        }

        public static string[] GetBuiltInDataNamesByDataType(string dataType)
        {
            List<string> names = new List<string>();

            // The type compare ignores case, so "SpeedData" and "speeddata" both give the built-in
            // list; any other type gives an empty array.
            if (string.Compare("speeddata", dataType, true) == 0)
            {
                string[] speedDataNames = new string[] {"v5", "v10", "v20", "v30", "v40", "v50",
                    "v60", "v80", "v100", "v150", "v200", "v300", "v400", "v500", "v600", "v800",
                    "v1000", "v1500", "v2000", "v2500", "v3000", "v4000", "v5000", "vmax", "v6000", "v7000"};
                names.AddRange(speedDataNames);
            }
            else if (string.Compare("zonedata", dataType, true) == 0)
            {
                string[] zoneDataNames = new string[] { "fine", "z1", "z5", "z10", "z15", "z20",
                    "z30", "z40", "z50", "z60", "z80", "z100", "z150", "z200" };
                names.AddRange(zoneDataNames);
            }
            return names.ToArray();
        }

        /// <summary>
        /// Gets list of symbols that matches the data types.
        /// </summary>
        /// <remarks>
        /// Gets all symbol information for the symboltype1 1 and 2 (Item2). The return array will be unique.
        /// </remarks>
        /// <example>
        /// To for example return all data declarations in all Tasks, in all procedures in all modules, do the following:
        /// iface.GetDataNamesByDataType(ctrl, task, "", "", "tooldata");
        /// Notice that wild cards doesn't work. Both search values must be set to "" if the value should not be
        /// used as a search parameter to get a general search.
        /// </example>
        /// <param name="ctrl"> Controller</param>
        /// <param name="task"> Task</param>
        /// <param name="moduleName"> Module</param>
        /// <param name="procedureName"> Procedure</param>
        /// <param name="dataType"> DataType</param>
        /// <returns> Array that contains symbol names found that match search parameters.</returns>
        /// <remarks> The strings can be empty if no specific symbols are searched.</remarks>
        public static string[] GetDataNamesByDataType(RsIrc5Controller ctrl, RsTask task, string moduleName, string procedureName, string dataType, bool bUseBuiltInDataTypes)
        {
            // Get controller connection and make sure that the controller is connected.
            RobControllerConnection connection = ControllerManager.ControllerReferences[ctrl.SystemId].RobControllerConnection;
            if (null == connection || !connection.IsConnected)
                return new string[0];

            string builtInTypeName = dataType;
            try
            {
                // get names from the controller
                string taskName = task.Name;

                // Search scopes are nested URLs, e.g. task "T_ROB1", module "M", procedure "P"
                // give "RAPID/T_ROB1", "RAPID/T_ROB1/M" and "RAPID/T_ROB1/M/P". A procedure scope
                // needs a module scope first.
                string taskUrl = string.Format("RAPID/{0}", taskName);
                string modUrl = string.IsNullOrEmpty(moduleName) ? string.Empty : string.Format("{0}/{1}", taskUrl, moduleName);
                string procUrl = string.IsNullOrEmpty(modUrl) || string.IsNullOrEmpty(procedureName) ? string.Empty : string.Format("{0}/{1}", modUrl, procedureName);
                // Since procUrl is only set when modUrl is set, this stays false, and the
                // local-symbol filter below never runs.
                bool bLocal = (string.IsNullOrEmpty(modUrl) && !string.IsNullOrEmpty(procUrl));

                RobSymbolSearchProperties szp = new RobSymbolSearchProperties();
                szp.Recursive = true;
                szp.BlockUrl = taskUrl;
                // The first search looks for a type declaration whose name matches the data type,
                // to get its full URL.
                szp.SymbolTypes = RobSymbolType.Type;
                szp.RegEx = dataType;

                //  Search first reccursively along the RAPID/{taskName } branch.

                Task<RobSymbol[]> tsk = connection.Rapid.SearchSymbols(szp);
                // Each search waits at most three seconds; a search that does not end in time, or
                // a faulted search, throws into the catch below.
                if (!tsk.Wait(3000))
                    throw new TimeoutException();
                RobSymbol[] rsarray = tsk.Result;
                bool bSearchForData = false;
                if (rsarray.Length > 0)
                {
                    // When the type is declared in RAPID, its URL replaces the plain name, so the
                    // data search below matches that declaration.
                    dataType = rsarray[0].Url;
                    bSearchForData = true;
                }

                szp = new RobSymbolSearchProperties();
                szp.Recursive = true;
                szp.BlockUrl = taskUrl;
                szp.DataType = dataType;
                szp.SymbolTypes = (RobSymbolType.Module | RobSymbolType.Procedure | RobSymbolType.Data);

                tsk = connection.Rapid.SearchSymbols(szp);
                if (!tsk.Wait(3000))
                    throw new TimeoutException();
                rsarray = tsk.Result;
                RobSymbol[] rapidSymbols = new RobSymbol[0];

                // if data type is not a type of a data then search for that type as such
                if (!bSearchForData)
                {
                    szp = new RobSymbolSearchProperties();
                    szp.BlockUrl = "RAPID";
                    szp.Recursive = true;
                    szp.SymbolTypes = (RobSymbolType.Module | RobSymbolType.Procedure | RobSymbolType.Data);
                    szp.DataType = dataType;

                    tsk = connection.Rapid.SearchSymbols(szp);
                    if (!tsk.Wait(3000))
                        throw new TimeoutException();
                    rapidSymbols = tsk.Result;
                }

                RobSymbol[] symbolArray = new RobSymbol[rsarray.Length + rapidSymbols.Length];
                List<string> lstNames = new List<string>();
                rsarray.CopyTo(symbolArray, 0);
                rapidSymbols.CopyTo(symbolArray, rsarray.Length);

                //When searching RAPID/Task1/... for data types, symbols residing on RAPID/SIS_CFG_TASK... are also returned why it looks for those from RAPID/Task ...
                int length = symbolArray.Length;

                for (int i = 0; i < length; i++)
                {
                    // This is a hard cast, so a symbol of another kind throws and the whole call
                    // falls back to the built-in names.
                    RobSymbolDataDeclaration dd = (RobSymbolDataDeclaration)symbolArray[i];
                    // Array data is skipped; only scalar declarations are offered as choices.
                    if ((null == dd.Dimensions) || (0 == dd.Dimensions.Length))
                    {
                        bool bRemove = false;
                        // Symbols under a system URL are dropped unless the URL also contains this
                        // task's name, because searching one task also returns symbols from other
                        // tasks.
                        if ((dd.Url.IndexOf("#SYS") != -1) && (dd.Url.IndexOf(taskName) == -1))
                            bRemove = true;
                        if (bLocal && !bRemove && dd.Local)
                        {
                            bRemove = true;
                            if (string.Equals(dd.Url, string.Format("RAPID/{0}", dd.Name)))
                            {
                                bRemove = false;
                            }
                            else if (!string.IsNullOrEmpty(modUrl) && (dd.Url.IndexOf(string.Format("{0}/{1}", modUrl, dd.Name)) != -1))
                            {
                                bRemove = false;
                            }
                            else if (!string.IsNullOrEmpty(procUrl) && (dd.Url.IndexOf(string.Format("{0}/{1}", procUrl, dd.Name)) != -1))
                            {
                                bRemove = false;
                            }
                        }

                        if (!bRemove)
                        {
                            // Names from both searches are merged with no duplicates, keeping
                            // first-seen order.
                            if (!lstNames.Contains(dd.Name))
                                lstNames.Add(dd.Name);
                        }
                    }
                }
                return lstNames.ToArray();
            }
            catch (Exception)
            {
                // Any failure, such as a timeout or a bad cast, gives the built-in names for the
                // type name as passed in.
                return GetBuiltInDataNamesByDataType(builtInTypeName);
            }
        }

        internal static void ErrorLog(Exception exception)
        {
            Logger.AddMessage(new ExceptionLogMessage("Error in property pane : DoubleClick to find more details", exception));
        }

		// Converts a data type string to the predefined enum values.
		internal static DataType ConvertStringToEnum(string dataType)
		{
			DataType convertedenumdataType = DataType.None;
			// If the string does not parse, TryParse leaves the out value at the enum default, not
			// at the None set before it.
			Enum.TryParse(dataType, out convertedenumdataType);

			return convertedenumdataType;
		}
	}
}
