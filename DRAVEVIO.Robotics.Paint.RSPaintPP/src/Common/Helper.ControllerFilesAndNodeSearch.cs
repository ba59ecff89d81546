/*
 * Static helpers that read controller state, controller data files and the browser tree for the
 * add-in. Speed and zone names come either from a symbol search on the live virtual controller's
 * task T_ROB1, or from splitting lines of system files on spaces, and are handed back through out
 * ArrayList parameters. Program and material aliases are resolved through two-column map files
 * under the controller's base directory. The tree helpers first flatten the browser into an
 * ordered list with GetBrowserNodes. The FindPrevious and FindNext methods then scan that list by
 * UID, type and parent. Most methods log failures through PaintAddin and return an empty or null
 * result instead of throwing.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;

using System.Globalization;
using System.IO;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain; 
using String = System.String;

using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using System.Linq;

#endregion

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
        public static string GetSystemFolderPath(LgTask task)
        {
            // Resolves the task's owning controller, then looks up the add-in's record for it;
            // that record's BaseDirectory is the same folder GetProgramIndex builds its map-file
            // paths from.
            PpRsControllerInfo ppControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(((RsTask)task.Task).Parent as RsIrc5Controller);
            return ppControllerInfo.BaseDirectory;
        }

        public static bool FindConveyorOption(RsIrc5Controller rsController)
        {
            // Returns true only when the controller is registered with the add-in, has a virtual
            // controller attached and has ConveyorEnable set; every other case, including an
            // unknown controller, yields false.
            PpRsControllerInfo ppControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(rsController);
            if (ppControllerInfo != null)
            {
                if (ppControllerInfo.VirtController != null)
                {
                    if (ppControllerInfo.ConveyorEnable)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public static void GetSpeedFromRapid(out ArrayList arrSpeed)
        {
            // The out list is always replaced, so callers get an empty list rather than null when
            // nothing is found.
            arrSpeed = new ArrayList();

            RapidSymbol[] symbols;
            RapidSymbolSearchProperties props = RapidSymbolSearchProperties.CreateDefault();

            props.SearchMethod = SymbolSearchMethod.Block;

            props.Types = SymbolTypes.Variable;
            props.Recursive = true;
            // The search runs block-wise and recursively, and InUse is set to false so it is not
            // limited to symbols that are in use.
            props.InUse = false;
            
            // Without a virtual controller nothing is searched and the list stays empty.
            if (PaintAddin.RsControllerInformation.VirtController != null)
            {
                // Only task T_ROB1 is searched, so speed data declared only in other tasks is not
                // listed.
                symbols = PaintAddin.RsControllerInformation.VirtController.Rapid.GetTask("T_ROB1").SearchRapidSymbol(props, "speeddata", string.Empty);
                foreach (RapidSymbol symbol in symbols)
                {
                    // Symbols are compared by their string form, so a name found twice is kept
                    // once.
                    if (!arrSpeed.Contains(symbol.ToString())) arrSpeed.Add(symbol.ToString());
                }

                // A second pass with the same settings finds persistent declarations; the same
                // duplicate check merges them with the variables from the first pass.
                props.Types = SymbolTypes.Persistent;
                symbols = PaintAddin.RsControllerInformation.VirtController.Rapid.GetTask("T_ROB1").SearchRapidSymbol(props, "speeddata", string.Empty);
                foreach (RapidSymbol symbol in symbols)
                {
                    if (!arrSpeed.Contains(symbol.ToString())) arrSpeed.Add(symbol.ToString());
                }
            }

            if (arrSpeed.Count > 0)
            {
                // Names are put in the order AlphanumericComparator defines; the sort runs only
                // when something was found.
                IComparer alpa = new AlphanumericComparator();
                arrSpeed.Sort(alpa);
            }
        }//GetSpeedFromRapid


        public static string ReadMapFile(string filePath, string value, string toFind)
        {
            string toReturn = string.Empty;
            try
            {
                FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(file);

                string line = sr.ReadLine();
                int i = 0;
                bool foundIndex = false;
                while (line != null)
                {
                    if (line != "")
                    {
                        string[] programDetails = line.Split(',');
                        if (programDetails.GetLength(0) == 2)
                        {
                            if (toFind == "index")
                            {
                                if (programDetails[1].ToLower().ToString() == value.ToLower().ToString())
                                {
                                    toReturn = programDetails[0].ToString();
                                    foundIndex = true;
                                }
                            }
                            else if (toFind == "aliasName")
                            {
                                if (programDetails[0].ToLower().ToString() == value.ToLower().ToString())
                                {
                                    toReturn = programDetails[1].ToString();
                                    foundIndex = true;
                                }
                            }
                        }
                        // Setting line to null after a match ends the loop without reading further
                        // lines.
                        if (foundIndex == false)
                        {
                            line = sr.ReadLine();
                            i++;
                        }
                        else
                        {
                            line = null;
                        }
                    }
                    else
                    {
                        line = sr.ReadLine();
                    }
                }
                sr.Close();
                file.Close();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return toReturn;
        }

        public static string GetProgramIndex(PpRsControllerInfo controllerInfo, string type, string value, string toFind)
        {
            // type selects program.map or material.map under BaseDirectory\HOME\alias, and toFind
            // is passed on to ReadMapFile. Any other type or toFind, or a null controllerInfo,
            // leaves the empty string.
            string toReturn = string.Empty;
            try
            {
                if (controllerInfo != null)
                {
                    switch (type)
                    {
                        case "program":
                            // Path.Combine only adds the file name; the alias folder is joined to
                            // BaseDirectory by string concatenation with a backslash.
                            string programFile = Path.Combine(controllerInfo.BaseDirectory + "\\HOME\\alias", "program.map");
                            // A missing program map returns the empty string, unlike the material
                            // case below.
                            if (File.Exists(programFile))
                            {
                                if (toFind == "index")
                                {
                                    string toProgramIndex = ReadMapFile(programFile, value, "index");

                                    toReturn = toProgramIndex;
                                }
                                else if (toFind == "aliasName")
                                {
                                    string toAliasName = ReadMapFile(programFile, value, "aliasName");

                                    toReturn = toAliasName;
                                }
                            }
                            break;

                        case "material":
                            string materialFile = Path.Combine(controllerInfo.BaseDirectory + "\\HOME\\alias", "material.map");
                            if (File.Exists(materialFile))
                            {
                                if (toFind == "index")
                                {
                                    string toMaterialIndex = ReadMapFile(materialFile, value, "index");

                                    toReturn = toMaterialIndex;
                                }
                                else if (toFind == "aliasName")
                                {
                                    string toAliasName = ReadMapFile(materialFile, value, "aliasName");

                                    toReturn = toAliasName;
                                }
                            }
                            else
                            {
                                // Without material.map, fixed defaults are returned: "0" for an
                                // index lookup and "No MC" for an alias lookup.
                                if (toFind == "index")
                                {
                                    string toMaterialIndex = "0";

                                    toReturn = toMaterialIndex;
                                }
                                else if (toFind == "aliasName")
                                {
                                    string toMaterialAliasName = "No MC";

                                    toReturn = toMaterialAliasName;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);

            }
            return toReturn;
        }

        public static void GetSpeedFromFile(string SystemPath, string RobowarePath, out ArrayList arrSpeed)
        {
            // Either path may be empty to skip that source. Names from base_shared.sys come first,
            // then new names from robdata.sys, in file order and without sorting.
            arrSpeed = new ArrayList();
            string RWPath = RobowarePath;

            string s;
            if (!RWPath.Equals(String.Empty))
            {
                try
                {
                    // Lines mentioning speeddata are split on single spaces, so leading
                    // indentation becomes empty tokens and the token positions depend on the
                    // file's layout. For example, " CONST speeddata v100 := ..." splits into "",
                    // "CONST", "speeddata", "v100", so token 3 is v100.
                    string baseSys = RWPath + @"\system\base_shared.sys";
                    if (File.Exists(baseSys))
                    {
                        using (StreamReader parse = File.OpenText(baseSys))
                        {
                        while ((s = parse.ReadLine()) != null)
                        {
                            if (s.Contains("speeddata"))
                            {
                                string[] subStrings = s.Split(Convert.ToChar(32));
                                if (subStrings[3].StartsWith("v"))
                                {
                                    if (!arrSpeed.Contains(subStrings[3])) arrSpeed.Add(subStrings[3]); ;
                                }
                                // For a VAR declaration, token 5 is added when it contains vmax;
                                // this branch adds without the duplicate check used for token 3.
                                if (subStrings[1].Equals("VAR") && subStrings[5].Contains("vmax"))
                                {
                                    arrSpeed.Add(subStrings[5]);
                                }
                            }
                        }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including a line with fewer tokens than are indexed, stops
                    // reading this file and is logged; names collected so far are kept.
                    PaintAddin.ErrorLog(ex);
                }
            }

            if (!SystemPath.Equals(String.Empty))
            {
                try
                {
                    // robdata.sys lines are read at token 5 instead; only names starting with v
                    // are kept, and names already taken from base_shared.sys are skipped.
                    string robdataSys = SystemPath + @"\HOME\robdata\robdata.sys";
                    if (File.Exists(robdataSys))
                    {
                        using (StreamReader parse = File.OpenText(robdataSys))
                        {
                        while ((s = parse.ReadLine()) != null)
                        {
                            if (s.Contains("speeddata"))
                            {
                                string[] substring = s.Split(Convert.ToChar(32, System.Globalization.CultureInfo.InvariantCulture));
                                if (substring[5].StartsWith("v"))
                                {
                                    if (!arrSpeed.Contains(substring[5])) arrSpeed.Add(substring[5]);
                                }
                            }
                        }
                        }
                    }
                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                }
            }
        }//GetSpeedFromFile

        public static void GetZoneFromRapid(out ArrayList arrZone)
        {
            arrZone = new ArrayList();

            RapidSymbol[] symbols;
            RapidSymbolSearchProperties props = RapidSymbolSearchProperties.CreateDefault();

            // Same block-wise recursive search as GetSpeedFromRapid but for zonedata, and only
            // over variable declarations; InUse keeps its value from CreateDefault.
            props.SearchMethod = SymbolSearchMethod.Block;

            props.Types = SymbolTypes.Variable;
            props.Recursive = true;

            symbols = PaintAddin.RsControllerInformation.VirtController.Rapid.GetTask("T_ROB1").SearchRapidSymbol(props, "zonedata", string.Empty);
            foreach (RapidSymbol symbol in symbols)
            {
                if (!arrZone.Contains(symbol.ToString())) arrZone.Add(symbol.ToString());
            }

            // Sorted unconditionally; an empty list simply stays empty.
            IComparer alpa = new AlphanumericComparator();
            arrZone.Sort(alpa);
        }//GetZoneFromRapid

        public static void GetZoneFromFile(string SystemPath, string RobowarePath, out ArrayList arrZone)
        {
            // Reads the same two files as GetSpeedFromFile: base_shared.sys under RobowarePath
            // first, then robdata.sys under SystemPath.
            arrZone = new ArrayList();

            string RWPath = RobowarePath;
            string s;
            if (!RWPath.Equals(String.Empty))
            {
                try
                {
                    string baseSys = RWPath + @"\system\base_shared.sys";
                    if (File.Exists(baseSys))
                    {
                        using (StreamReader parse = File.OpenText(baseSys))
                        {
                        while ((s = parse.ReadLine()) != null)
                        {
                            if (s.Contains("zonedata"))
                            {
                                string[] subStrings = s.Split(Convert.ToChar(32));
                                // Because && binds tighter than ||, a token starting with z is
                                // added only if it is new, while one starting with fine skips the
                                // duplicate check. Fine entries are inserted at index 0 so they
                                // lead the list.
                                if (subStrings[3].StartsWith("z") && !arrZone.Contains(subStrings[3]) || subStrings[3].StartsWith("fine"))
                                {
                                    if (subStrings[3].StartsWith("fine")) arrZone.Insert(0, subStrings[3]);
                                    else arrZone.Add(subStrings[3]);
                                }
                            }
                        }
                        }
                    }
                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                }
            }

            if (!SystemPath.Equals(String.Empty))
            {
                try
                {
                    string robdataSys = SystemPath + @"\HOME\robdata\robdata.sys";
                    if (File.Exists(robdataSys))
                    {
                        using (StreamReader parse = File.OpenText(robdataSys))
                        {
                        while ((s = parse.ReadLine()) != null)
                        {
                            if (s.Contains("zonedata"))
                            {
                                string[] substring = s.Split(Convert.ToChar(32));
                                // robdata.sys names come from token 5, must start with z, and are
                                // appended after the base_shared names when not already present;
                                // fine is not taken from this file.
                                if (substring[5].StartsWith("z")) { 
                                    if (!arrZone.Contains(substring[5])) arrZone.Add(substring[5]); 
                                }
                            }
                        }
                        }
                    }
                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                }

            }
            else
            {
                // The warning is written only when SystemPath is empty; an empty RobowarePath
                // skips its block without a message.
                PaintAddin.OutputLog(LogMessageSeverity.Warning, "Unable to find Roboware");
            }
        }//GetZoneFromFile
        internal static PaintInstructionNode FindPreviousNode(List<PaintInstructionNode> paintingNodeSequenceList, PaintInstructionNode tnNode)
        {
            try
            {
                // Returns the entry directly before the first one equal to tnNode, but only when
                // that entry is neither a NodeStroke nor a NodeSupportInstructions. Otherwise the
                // scan goes on and ends with null if no later entry qualifies.
                for (int i = 0; i < paintingNodeSequenceList.Count; i++)
                {
                    if (paintingNodeSequenceList[i].Equals(tnNode) && paintingNodeSequenceList[i - 1] != null
                       && (!(paintingNodeSequenceList[i - 1] is NodeStroke) && !(paintingNodeSequenceList[i - 1] is NodeSupportInstructions)))
                    {
                        return paintingNodeSequenceList[i - 1];
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPRefresh:FindPreviousNode", ex.Message);
            }

            return null;
        }
        internal static PaintInstructionNode FindPreviousPaintNode(List<PaintInstructionNode> paintingNodeSequenceList, PaintInstructionNode paintlNode)
        {
            try
            {
                // previous tracks the last NodePaintL or NodeSetBrush seen before the entry whose
                // UID equals paintlNode's, so a set-brush node can be returned as the predecessor
                // of a paint node. It is returned only when both share the same non-null Parent. A
                // paintlNode that is not a NodePaintL never matches and yields null.
                PaintInstructionNode previous = null;
                for (int i = 0; i < paintingNodeSequenceList.Count; i++)
                {
                    if (paintingNodeSequenceList[i] is NodePaintL || paintingNodeSequenceList[i] is NodeSetBrush)
                    {
                        if (paintlNode is NodePaintL)
                        {
                            string UID = paintingNodeSequenceList[i].UID;
                            if (UID == paintlNode.UID)
                            {
                                if (previous != null && previous.Parent != null && paintlNode.Parent != null && previous.Parent.Equals(paintlNode.Parent))
                                {
                                    return previous;
                                }
                                return null;
                            }
                            previous = paintingNodeSequenceList[i];
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPRefresh:FindPreviousPaintL", ex.Message);
                return null;
            }
        }

        internal static PaintInstructionNode FindPreviousPaintStroke(List<PaintInstructionNode> paintingNodeSequenceList, PaintInstructionNode strokeNode)
        {
            try
            {
                // Treats NodeProcAID, NodeStroke and NodeSupportInstructions as one family. The
                // result is the nearest earlier family member before the entry with strokeNode's
                // UID, returned only if it has the same Parent. Example: for the order stroke A,
                // support B, stroke C under one procedure, asking for C returns B; their paint
                // children in between are ignored.
                PaintInstructionNode previous = null;
                for (int i = 0; i < paintingNodeSequenceList.Count; i++)
                {
                    if (paintingNodeSequenceList[i] is NodeProcAID || paintingNodeSequenceList[i] is NodeStroke
                        || paintingNodeSequenceList[i] is NodeSupportInstructions)
                    {
                        if (strokeNode is NodeProcAID || strokeNode is NodeStroke || strokeNode is NodeSupportInstructions)
                        {
                            string UID = paintingNodeSequenceList[i].UID;
                            if (UID == strokeNode.UID)
                            {
                                if (previous != null && previous.Parent != null && previous.Parent.Equals(strokeNode.Parent))
                                {
                                    return previous;
                                }
                                return null;
                            }
                            previous = paintingNodeSequenceList[i];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPRefresh:FindPreviousPaintStroke", ex.Message);
            }
            return null;
        }

        internal static PaintInstructionNode FindPreviousSequenceNode(List<PaintInstructionNode> paintingNodeSequenceList, PaintInstructionNode strokeNode)
        {
            try
            {
                // Unlike FindPreviousPaintStroke, only entries of the same kind as strokeNode are
                // considered. For stroke A, support B, stroke C under one procedure, asking for C
                // returns A. A predecessor under a different Parent, or none at all, gives null.
                PaintInstructionNode previous = null;
                for (int i = 0; i < paintingNodeSequenceList.Count; i++)
                {
                    if (paintingNodeSequenceList[i] is NodeProcAID && strokeNode is NodeProcAID
                        || paintingNodeSequenceList[i] is NodeStroke && strokeNode is NodeStroke 
                        || paintingNodeSequenceList[i] is NodeSupportInstructions && strokeNode is NodeSupportInstructions)
                    {
                        string UID = paintingNodeSequenceList[i].UID;
                        if (UID == strokeNode.UID)
                        {
                            if (previous != null && previous.Parent != null && previous.Parent.Equals(strokeNode.Parent))
                            {
                                return previous;
                            }
                            return null;
                        }
                        previous = paintingNodeSequenceList[i];
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPRefresh:FindPreviousPaintStroke", ex.Message);
            }
            return null;
        }

        internal static PaintInstructionNode FindPreviousProcedure(List<PaintInstructionNode> paintingNodeSequenceList, PaintInstructionNode procedureNode)
        {
            try
            {
                // Returns the nearest earlier NodeProcedure before the one with procedureNode's
                // UID, only when both hang under the same program node. The first procedure of a
                // program therefore yields null even if another program's procedure precedes it.
                PaintInstructionNode previous = null;
                for (int i = 0; i < paintingNodeSequenceList.Count; i++)
                {
                    if (paintingNodeSequenceList[i] is NodeProcedure && procedureNode is NodeProcedure)
                    {
                        string UID = paintingNodeSequenceList[i].UID;
                        if (UID == procedureNode.UID)
                        {
                            if (previous != null && previous.Parent != null && previous.Parent.Equals(procedureNode.Parent))
                            {
                                return previous;
                            }
                            return null;
                        }
                        previous = paintingNodeSequenceList[i];
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPRefresh:FindPreviousProcedure", ex.Message);
            }
            return null;
        }

        internal static PaintInstructionNode FindPreviousProgram(List<PaintInstructionNode> paintingNodeSequenceList, PaintInstructionNode programNode)
        {
            try
            {
                // Same scan over NodeProgram entries. Programs are parented by their controller's
                // task node, so only an earlier program under the same task node is returned.
                PaintInstructionNode previous = null;
                for (int i = 0; i < paintingNodeSequenceList.Count; i++)
                {
                    if (paintingNodeSequenceList[i] is NodeProgram && programNode is NodeProgram)
                    {
                        string UID = paintingNodeSequenceList[i].UID;
                        if (UID == programNode.UID)
                        {
                            if (previous != null && previous.Parent.Equals(programNode.Parent))
                            {
                                return previous;
                            }
                            return null;
                        }
                        previous = paintingNodeSequenceList[i];
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPRefresh:FindPreviousProgram", ex.Message);
            }
            return null;
        }


        internal static PaintInstructionNode FindNextPaintInstructionNode(List<PaintInstructionNode> paintingNodeSequenceList, PaintInstructionNode tnNode)
        {
            try
            {
                // Returns the entry directly after the first one equal to tnNode, whatever its
                // type or parent; unlike the FindPrevious methods there is no parent check.
                for (int i = 0; i < paintingNodeSequenceList.Count; i++)
                {
                    if (paintingNodeSequenceList[i].Equals(tnNode) && i + 1 < paintingNodeSequenceList.Count && paintingNodeSequenceList[i + 1] != null)
                    {
                        return paintingNodeSequenceList[i + 1];
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPRefresh:FindNextNode", ex.Message);
            }
            return null;
        }

        internal static List<PaintInstructionNode> GetBrowserNodes()
        {
            // Builds the flat, depth-first sequence that the FindPrevious and FindNext helpers
            // scan. For each controller with a virtual controller it adds the program nodes under
            // its task node, then each program's procedures, then stroke, ProcAID and
            // support-instruction nodes, each followed by their children. Other node types at the
            // third level are left out together with their children.
            List<PaintInstructionNode> paintingNodeSequenceList = new List<PaintInstructionNode>();
            try
            {
                PpRsControllerInfoList rcList = PaintAddin.myVc.RsVirtControllers.List;
                foreach (PpRsControllerInfo rsControllerInfo in rcList)
                {
                    if (rsControllerInfo.VirtController != null)
                    {
                        TreeNode tnTaskT_ROB1 = GetTaskNode(rsControllerInfo.ShortName);
                        foreach (PaintInstructionNode programNode in tnTaskT_ROB1.Nodes)
                        {
                            // Only NodeProgram entries are added at the top level, but the
                            // children of every top-level node are still walked.
                            if (programNode is NodeProgram)
                            {
                                paintingNodeSequenceList.Add(programNode);
                            }

                            foreach (PaintInstructionNode procedureNode in programNode.Nodes)
                            {
                                paintingNodeSequenceList.Add(procedureNode);
                                foreach (PaintInstructionNode nodeSequence in procedureNode.Nodes)
                                {
                                    if (nodeSequence is NodeStroke)
                                    {
                                        paintingNodeSequenceList.Add(nodeSequence);
                                        foreach (PaintInstructionNode childNode in nodeSequence.Nodes)
                                        {
                                            paintingNodeSequenceList.Add(childNode);
                                        }
                                    }
                                    else if (nodeSequence is NodeProcAID || nodeSequence is NodeSupportInstructions)
                                    {
                                        paintingNodeSequenceList.Add(nodeSequence);
                                        foreach (PaintInstructionNode childNode in nodeSequence.Nodes)
                                        {
                                            paintingNodeSequenceList.Add(childNode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the partly built list is returned rather than an empty one.
                PaintAddin.ErrorLog(ex);
            }
            return paintingNodeSequenceList;
        }


        /// <summary>
        ///  Checking the state of the RobotStudio's simulator.
        /// </summary>
        /// <returns>return true if simulator is running</returns>
        public static bool IsRobotStudioSimulationRunning()
        {
            // Only the Running state counts; any other state returns false.
            if (Simulator.State == SimulationState.Running)
            {
                return true;
            }
            return false;
        }//IsRobotStudioSimulationRunning

        /// <summary>
        ///  Getting reference to the paint node with the given unique id
        /// </summary>
        /// <returns>return treeNode</returns>
        internal static PaintInstructionNode GetNodeFromUniqueId(string UniqueId)
        {
            try
            {
                // Exceptions from the lookup are logged and turned into null, so a failure looks
                // the same to callers as a missing node.
                return PaintInstructionNode.FindPaintNode(UniqueId);
            }

            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

            return null;
        }//GetNodeFromUniqueId

        public static bool FindProceduresReferencingSameTarget(RsTarget rstarget)
        {
            // Returns true when every instruction referencing the target's robtarget declaration
            // sits in a procedure of one name. The first parent name seen becomes the reference,
            // and any different name returns false at once. With no referencing instructions the
            // result is true.
            string parentProcedure = string.Empty;
            foreach (RsInstruction rsinstruct in ((RsDataDeclaration)rstarget.RobTarget).GetReferencingInstructions())
            {
                if (parentProcedure == string.Empty) parentProcedure = rsinstruct.Parent.Name;
                if (parentProcedure != rsinstruct.Parent.Name) return false;
            }
            return true;
        }//FindProceduresReferencingSameTarget

        public static RsWorkObject GetWorkObjectFromActiveTask(string workobjectName)
        {
            try
            {
                // If the active project is not a Station or has no active task, the resulting
                // exception is logged and null is returned.
                Station station = Project.ActiveProject as Station;

                RsDataDeclarationCollection workobjectCollection = station.ActiveTask.DataDeclarations;

                // Picks the first data declaration that is an RsWorkObject with exactly this name.
                // The comparison is case-sensitive, and no match gives null through
                // FirstOrDefault.
                RsWorkObject currWorkobject = (from RsWorkObject wo in workobjectCollection.Where(wo => wo is RsWorkObject && wo.Name == workobjectName) select wo).FirstOrDefault();

                return currWorkobject;
            }

            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

            return null;

        }//GetWorkObjectFromActiveTask

        /// <summary>
        /// Checks whether an active procedure is present in the browser
        /// </summary>
        internal static bool ActiveNodePresent()
        {
            // Any exception is swallowed, so the method returns whatever result was reached by
            // then; with no active Station it returns false.
            bool result = false;
            try
            {
                Station station = Project.ActiveProject as Station;

                if (station != null)
                {
                    // Walks two levels under the browser root, programs and then their procedure
                    // nodes. The result is set when a node has Type Procedure and IsActive, and
                    // the loop keeps running after a hit.
                    foreach (TreeNode tnProgram in PaintAddin.pPBrowserRootProgramNode.Nodes)
                    {
                        foreach (TreeNode tnRapidProc in tnProgram.Nodes)
                        {
                            NodeProcedure procedure = tnRapidProc as NodeProcedure;
                            if (procedure.Type == InstructionType.Procedure && procedure.IsActive)
                                result = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return result;
        }// ActiveNodePresent

        internal static RsPathProcedure GetActivePathProcedure()
        {
            try
            {
                Station station = Project.ActiveProject as Station;

                // Returns the active task's active path procedure, or null when there is none; any
                // exception, such as having no active Station, also yields null.
                RsPathProcedure activePathProcedure = station.ActiveTask.ActivePathProcedure;
                if (activePathProcedure != null)
                {
                    return activePathProcedure;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }//GetActivePathProcedure

        public static CommandBarPopup GetCmdBarViewExamine()
        {
            // Looks up an existing command-bar popup by its fixed control identifier and returns
            // what the lookup gives.
            return CommandBarPopup.FromID("MenuToolAtTarget");
        }
    }
}
