/*
 * Gives the add-in static helpers that reach the active station, its controllers and tasks, and
 * act on them. Most lookups start from GetStation or from a task's parent controller, so they
 * return null or empty results when no station is open or a name does not match. Tool attachment
 * mounts a component on the task mechanism's first flange and copies robot tool frames into the
 * task's data declarations. Library loading checks that the file exists, loads it, gives it a
 * unique station name and can add it to the station. Other helpers build and insert action
 * instructions, re-express targets in a new work object, and read speed data, zone data and the
 * media path for a task.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;
using RobotStudio.API.Internal;

#endregion

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
        #region Static Methods

        /// <summary>
        /// The cast yields null when no project is open or the active project is not a station, and
        /// every caller here checks for that before use.
        /// </summary>
        public static Station GetStation()
        {
            Station station = Project.ActiveProject as Station;
            return station;
        }

        /// <summary>
        /// Linear search with an exact, case-sensitive display-name comparison. The first match
        /// wins, so if two controllers share a name the later one is never returned. Returns null
        /// when there is no station or no match.
        /// </summary>
        public static RsIrc5Controller GetIrc5Controller(string controllerName)
        {
            Station stn = GetStation();
            if (stn == null) return null;
            for (int i = 0; i < stn.Irc5Controllers.Count; i++)
                if (stn.Irc5Controllers[i].DisplayName == controllerName)
                    return stn.Irc5Controllers[i];

            return null;
        }

        /// <summary>
        /// Resolves the controller by display name first and then the task by exact name within it.
        /// Returns null if either step finds nothing.
        /// </summary>
        public static RsTask GetRSTaskFromControllerTaskName(string controllerName, string rsTaskName)
        {
            RsIrc5Controller rsRobotController = GetIrc5Controller(controllerName);
            if (rsRobotController != null)
                foreach (RsTask rsTask in rsRobotController.Tasks)
                    if (rsTask.Name == rsTaskName)
                        return rsTask;

            return null;
        }

        /// <summary>
        /// The flag is stored in the static field doNotShowDialog, so one value is shared by all
        /// callers for the life of the process.
        /// </summary>
        internal static bool DoNotShowDialog
        {
            get
            {
                return doNotShowDialog;
            }
            set
            {
                doNotShowDialog = value;
            }
        }

        /// <summary>
        /// Tries "My_Conveyor_" plus the current counter, e.g. count 2 gives "My_Conveyor_2". If
        /// that name is already in fileCollection, the counter is raised and the method calls
        /// itself until a free name is found, which it stores in validMechanismName. The counter
        /// keeps the value it reached, so the next call starts from there. Errors are logged, not
        /// rethrown.
        /// </summary>
        internal static void GetValidMechanismName(List<string> fileCollection)
        {
            try
            {
                string mechanismName = "My_Conveyor_" + Ribbon.TabPaintingPP.count;
                if (!fileCollection.Contains(mechanismName))
                {
                    Ribbon.TabPaintingPP.validMechanismName = mechanismName;
                }
                else
                {
                    Ribbon.TabPaintingPP.count += 1;
                    GetValidMechanismName(fileCollection);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, @"GetValidMechanismName", ex.Message);
            }
        }

        /// <summary>
        /// Attaches the given tool to an RsTask
        /// </summary>
        public static void AttachTool(RsTask task, GraphicComponent scTool)
        {
            // A null task or tool makes this a no-op. Nothing is attached and no tool data is
            // added.
            if ((task == null) || (scTool == null))
                return;

            //Attach the Tool to the Task
            task.Mechanism.GetFlanges()[0].Attach(scTool, true);

            //If the tool has ToolData information
            //convert the ToolData into an RsToolData and add it to the Task.
            Mechanism mech = scTool as Mechanism;
            if (mech == null)
                return;
            // Tool data is copied only when the component's mechanism type is Robot. Other
            // components are attached to the flange without adding any tool data.
            if (mech.MechanismType == MechanismType.Robot)
            {
                // Each tool data entry becomes an RsToolData with the same name and a frame placed
                // at the entry's global tool frame.
                ToolDataInfo[] toolData = mech.GetToolDataInfo();
                foreach (ToolDataInfo tdi in toolData)
                {
                    RsToolData rsTool = new RsToolData();
                    rsTool.Name = tdi.Name;
                    rsTool.Frame.GlobalMatrix = tdi.ToolFrame;

                    // If a declaration with the same name already exists in module scope, the user
                    // is asked. Yes replaces the old declaration with the new one, and No keeps
                    // the old one and drops the new entry. Each clashing entry prompts on its own.
                    RsDataDeclaration dataDecl = task.FindDataDeclarationFromModuleScope(rsTool.Name, rsTool.ModuleName);
                    if (dataDecl != null)
                    {
                        DialogResult dialogRes = MessageBox.Show("There already exists a tooldata named " + rsTool.Name + ". Do you want to replace it?", "Painting PowerPac", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialogRes == DialogResult.Yes)
                        {
                            task.DataDeclarations.Remove(dataDecl);
                            task.DataDeclarations.Add(rsTool);
                        }
                    }
                    else
                        task.DataDeclarations.Add(rsTool);
                }
            }
        }

        /// <summary>
        /// Launches the AutoPaintStroke dialog for various operations
        /// </summary>
        public static void LaunchAutoPaintStroke()
        {
            Station station = (Station)Project.ActiveProject;
            NodePanel _nodePanel = null;
            // Picks the panel to open the editor on by walking the workpieces that have panels.
            // When a tree node is selected, the loop takes the first panel of each such workpiece
            // and keeps going, so the last workpiece with panels wins. With no selection, it takes
            // the first panel of the first such workpiece and stops.
            if (NodeWorkpieces.Instance != null && NodeWorkpieces.Instance.Nodes.Count > 0)
            {
                foreach (NodeBreakedWorkpiece node in NodeWorkpieces.Instance.Nodes)
                {
                    if (node.Nodes.Count > 0)
                    {
                        if (PaintAddin._panelBrower.PanelTreeView.SingleSelectedNode != null && PaintAddin._panelBrower.PanelTreeView.SingleSelectedNode != null)
                        {
                            if (PaintAddin._panelBrower.PanelTreeView.SingleSelectedNode.Nodes.Count > 0)
                            {
                                foreach (NodePanel childNode in node.Nodes)
                                {
                                    _nodePanel = childNode;
                                    break;
                                }
                            }
                            else
                                _nodePanel = node.Nodes[0] as NodePanel;
                        }
                        else
                        {
                            _nodePanel = node.Nodes[0] as NodePanel;
                            break;
                        }
                    }
                }
            }

            // Closes any open settings editor before showing the new one and records in
            // checkGeneratePathWindow that the editor was shown. If no panel was found, only a
            // warning is logged.
            if (_nodePanel != null)
            {
                PaintAddin.generatePathEditor = new AutoPaintStroke(_nodePanel, NodeWorkpieces.Instance);
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(PaintAddin.generatePathEditor, PaintAddin.generatePathEditor.Size);
                PaintAddin.checkGeneratePathWindow = true;
            }
            else
                PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("INVALID_AUTOPAINTSTROKE_OPERATION"));
        }

        /// <summary>
        /// Opens the help document for Painting PowerPac help.
        /// </summary>
        public static void OpenHelp()
        {
            try
            {
                // The manual path is built under AppSettings.cRoboticsITDirectory. A missing file
                // and a failed launch are both only logged, and nothing is thrown to the caller.
                string helpFileLocation = AppSettings.cRoboticsITDirectory + "\\Painting PowerPac 6.02\\Help\\Painting_OM_3HNA019758-en.chm";
                if (File.Exists(helpFileLocation))
                {
                    // Starting a process on a .chm path opens it in the shell's associated viewer.
                    System.Diagnostics.Process.Start(helpFileLocation);
                }
                else
                    PaintAddin.OutputLog(LogMessageSeverity.Error, "Help Manual", "File not present");
            }
            catch
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Help Manual", "Please Check if the file exists");
            }
        }

        /// <summary>
        /// Detaches the tool from the task
        /// </summary>
        public static void DetachTool(RsTask task, GraphicComponent scTool)
        {
            if ((task == null) || (scTool == null))
                return;

            try
            {
                // Any exception from detaching is swallowed, so callers get no signal when the
                // tool was not detached.
                task.Mechanism.GetFlanges()[0].Detach(scTool);
            }
            catch { }
        }

        /// <summary>
        /// Show specific help page with given key words.
        /// </summary>
        public static void ShowSpecifiedHelpPage(Control ctrl, string pageKeyWords)
        {
            try
            {
                // Opens the same help file as OpenHelp through Windows Forms help, jumping to the
                // page matched by the keyword. Failures log only the exception message.
                Help.ShowHelp(ctrl, AppSettings.cRoboticsITDirectory + "\\Painting PowerPac 6.02\\Help\\Painting_OM_3HNA019758-en.chm", pageKeyWords);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
        }

        /// <summary>
        /// Detects existence of a file.
        /// </summary>
        public static bool FileExist(string filePath, out FileInfo destFile)
        {
            // destFile stays null on every path that returns false.
            destFile = null;
            if (!string.IsNullOrEmpty(filePath))
            {
                // Lists the directory and compares names ignoring case, as Windows file names do.
                // For example, "Tool.rslib" matches a file stored as "tool.rslib".
                string destDirName = Path.GetDirectoryName(filePath);
                string destFileName = Path.GetFileName(filePath);
                DirectoryInfo destDir = new DirectoryInfo(destDirName);
                if (!destDir.Exists)
                    return false;

                FileInfo[] fs = destDir.GetFiles();
                foreach (FileInfo f in fs)
                {
                    if (string.Equals(f.Name, destFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        destFile = f;
                        return true;
                    }
                }
            }
            return false;
        }

        public static GraphicComponent LoadLibraryFile(String path, Boolean addToStation)
        {
            FileInfo destFile = null;
            // Reuses FileExist, so a missing directory or a missing file makes this return null
            // without trying to load.
            if (!FileExist(path, out destFile))
                return null;
            GraphicComponent gc = null;
            try
            {
                String ext = Path.GetExtension(path);
                // The extension test is a case-insensitive substring check, so ".rslib" and
                // ".RSLIB" go through the library loader and any other extension through
                // Part.Load. The library's root component is copied with CopyInstance before it is
                // returned. Any load exception is swallowed and leaves gc null.
                if (ext.ToLower().Contains("rslib"))
                {
                    GraphicComponentLibrary gcl = GraphicComponentLibrary.Load(path, true);
                    if (gcl != null)
                        gc = gcl.RootComponent.CopyInstance();
                }
                else
                {
                    gc = Part.Load(path);
                }
            }
            catch (Exception)
            { }
            if (gc != null)
            {

                // Falls back to the file name without its extension when the component has no
                // name, e.g. "Gun.rslib" becomes "Gun". That name is then made unique in the
                // station.
                string name = gc.Name;
                if (String.IsNullOrEmpty(name))
                    name = Path.GetFileNameWithoutExtension(path);
                gc.Name = CreateValidName_GraphicComponent(name);

                // AddGCIntoStn only adds a component that does not already belong to a project.
                if (addToStation)
                    AddGCIntoStn(gc);
            }
            return gc;
        }

        /// <summary>
        /// A name counts as valid only when a station is open, the name is non-empty, and no
        /// station graphic component already uses it. With no station open, every name is rejected.
        /// </summary>
        public static Boolean NameIsValid_GraphicComponent(String name)
        {
            Station station = Project.ActiveProject as Station;
            if (station == null)
                return false;
            if (String.IsNullOrEmpty(name))
                return false;
            if (station.GraphicComponents.Contains(name))
                return false;
            return true;
        }

        public static void AddGCIntoStn(GraphicComponent gc)
        {
            try
            {
                Station station = Project.ActiveProject as Station;
                // The ContainingProject check keeps a component that already belongs to a project
                // from being added a second time. Exceptions from the add are swallowed.
                if (station != null && gc != null && gc.ContainingProject == null)
                    station.GraphicComponents.Add(gc);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// An empty name becomes "gc". A taken name gets the suffix "_1", "_2" and so on, and the
        /// first free one is returned. For example, if "Gun" and "Gun_1" exist, the result is
        /// "Gun_2". With no station open, the name is kept as it is.
        /// </summary>
        public static String CreateValidName_GraphicComponent(String name)
        {
            if (String.IsNullOrEmpty(name))
                name = "gc";
            if (!(Project.ActiveProject is Station) || NameIsValid_GraphicComponent(name))
                return name;
            int i = 1;
            while (true)
            {
                string name2 = name + "_" + i;
                if (NameIsValid_GraphicComponent(name2))
                    return name2;
                i++;
            }
        }

        /// <summary>
        /// Return a list of existing RAPID symbols with a specific type, e.g. wobjdata etc. in the specified controller. 
        /// </summary>
        internal static List<string> GetRapidSymbols(string dataType, RsIrc5Controller irc5Controller)
        {
            // Queries only the controller's first task, passing empty strings for the two filter
            // arguments. Results are sorted in natural order, so "v50" comes before "v100" and
            // "v1000" instead of after them. A null controller gives an empty list.
            List<String> rapidSymbolList = new List<string>();
            if (irc5Controller != null)
            {
                rapidSymbolList.AddRange(ControllerHelper.GetDataNamesByDataType(irc5Controller.Tasks[0], string.Empty, string.Empty, dataType, true));
                rapidSymbolList.Sort(UIServices.NaturalOrderSorter);
            }

            return rapidSymbolList;
        }

        public static List<string> GetSpeedData(LgTask task)
        {
            List<string> speedDataList = new List<string>();
            try
            {
                // The controller is the parent of the wrapped task. On error the exception is
                // logged and an empty list is returned.
                speedDataList = GetRapidSymbols("speeddata", ((ProjectObject)task.Task).Parent as RsIrc5Controller);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return speedDataList;
        }

        /// <summary>
        /// Gets the external axis values for a task if controller is in virtual mode.
        /// </summary>
        public static ExternalAxisValues GetExternalAxisValues(RsTask task)
        {
            // All six axes start at 9E+09. Real joint values replace them only when the parent
            // controller is in the Virtual state and exactly six values come back; otherwise all
            // six keep that starting value.
            ExternalAxisValues externalAxisValues = new ExternalAxisValues();
            externalAxisValues.Eax_a = externalAxisValues.Eax_b = externalAxisValues.Eax_c = externalAxisValues.Eax_d = externalAxisValues.Eax_e = externalAxisValues.Eax_f = 9E+09;

            RsIrc5Controller rsRobotController = ((ProjectObject)task).Parent as RsIrc5Controller;
            if (rsRobotController != null && rsRobotController.SystemState == SystemState.Virtual)
            {
                double[] values = task.GetExternalAxisJointValues();
                if (values.Length == 6)
                {
                    ExternalAxisValues.SetAxisValues(ref externalAxisValues, values);
                }
            }
            return externalAxisValues;
        }

        /// <summary>
        /// Create a new RsActionInstruction
        /// </summary>
        /// <param name="procedure"> RsPathProcedure</param>
        /// <param name="instName"> Action Instruction name</param>
        /// <param name="instructionTemplateName"> Name of instruction template</param>
        /// <returns> Newly created action instruction inside the Rsact.Used for defining and activating system object(like conveyor activation, drop work object etc.) instructions.</returns>
        public static RsActionInstruction CreateActionInstruction(RsPathProcedure procedure, string instName, string instructionTemplateName)
        {
            RsActionInstruction actionInst = null;
            Project prj = Project.ActiveProject;
            // The instruction is created in the procedure's parent task. ActUnit and DeactUnit get
            // the fixed first argument "CNV1", and WaitWObj and DropWObj get the text of the
            // task's active work object. Any other name keeps the template's default arguments.
            actionInst = new RsActionInstruction(((ProjectObject)procedure).Parent as RsTask, instName, instructionTemplateName);
            RsTask task = ((ProjectObject)procedure).Parent as RsTask;
            switch (instName.ToString())
            {
                case "ActUnit":
                    ((RsInstruction)actionInst).InstructionArguments[0].Value = @"CNV1";
                    break;
                case "DeactUnit":
                    ((RsInstruction)actionInst).InstructionArguments[0].Value = @"CNV1";
                    break;
                case "WaitWObj":
                    ((RsInstruction)actionInst).InstructionArguments[0].Value = task.ActiveWorkObject.ToString();
                    break;
                case "DropWObj":
                    ((RsInstruction)actionInst).InstructionArguments[0].Value = task.ActiveWorkObject.ToString();
                    break;
                default:
                    break;
            }
            return actionInst;
        }

        /// <summary>
        /// Find begin instruction
        /// </summary>
        /// <returns>true if begin sequence is present.</returns>
        public static bool FindBeginNode(TreeNode program)
        {
            // Only the children of each top-level node are checked. The top-level nodes themselves
            // and anything nested deeper are not searched.
            foreach (PaintInstructionNode node in program.Nodes)
            {
                foreach (PaintInstructionNode childNode in node.Nodes)
                {
                    if (childNode.Type == InstructionType.BeginSequence)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Find end instruction
        /// </summary>
        /// <returns>true if end sequence is present.</returns>
        public static bool FindEndNode(TreeNode program)
        {
            // Uses the same two-level search as FindBeginNode, but looks for an EndSequence
            // instruction.
            foreach (PaintInstructionNode node in program.Nodes)
            {
                foreach (PaintInstructionNode childNode in node.Nodes)
                {
                    if (childNode.Type == InstructionType.EndSequence)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Insert Action Instruction into the procedure
        /// </summary>
        /// <param name="procedure"> RsPathProcedure</param>
        /// <param name="actionInst"> Action Instruction to be added</param>
        /// <param name="prevInst"> Location where the instructioned is to be added.</param>
        public static void InsertActionInstruction(RsPathProcedure procedure, RsActionInstruction actionInst, RsInstruction prevInst)
        {
            // To put the instruction at the top, the current first instruction is removed, the
            // action instruction is added with a null anchor, and the old first instruction is
            // added back after it. This places the action instruction before all the others.
            if (prevInst == null)
            {
                //Adding at the top.
                RsInstruction realFirstInst = null;
                if (procedure.Instructions.Count > 0)
                {
                    realFirstInst = procedure.Instructions[0];
                    procedure.Instructions.Remove(realFirstInst);
                    procedure.Instructions.Add(actionInst, prevInst);
                    procedure.Instructions.Add(realFirstInst, actionInst);
                }
                else
                    procedure.Instructions.Add(actionInst, prevInst);
            }
            else
            {
                // Otherwise the new instruction is added with prevInst as its anchor.
                procedure.Instructions.Add(actionInst, prevInst);
            }
        }

        /// <summary>
        /// Recalculate the target coordinates if the workobject is changed.
        /// </summary>
        /// <param name="targets"> List of RsTargets</param>
        /// <param name="newWorkObject"> New Workobject to be used.</param>
        public static void TransformTargetBasedOnNewWorkObject(List<RsTarget> targets, RsWorkObject newWorkObject)
        {
            try
            {
                // For each target on a different work object, the new local frame is the inverse
                // of the new work object's global frame times the target's global frame. This
                // keeps the target at the same place in the world. Example: new work object at
                // x=500 with no rotation and a target at global x=700 gives local x=200. Targets
                // already on newWorkObject are left as they are.
                foreach (RsTarget target in targets)
                {
                    if (!target.WorkObject.Equals(newWorkObject))
                    {
                        Matrix4 matNewWorkObject = newWorkObject.ObjectFrame.GlobalMatrix;
                        matNewWorkObject.InvertRigid();
                        Matrix4 matAbsolute = target.RobTarget.Frame.GlobalMatrix;
                        Matrix4 wObjMat = matNewWorkObject * matAbsolute;
                        // The work object is reassigned before the local matrix is written, so the
                        // matrix is read as relative to the new work object. An exception stops
                        // the loop, leaving the remaining targets unchanged, and the message is
                        // logged.
                        target.WorkObject = newWorkObject;
                        target.RobTarget.Frame.Matrix = wObjMat;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage(ex.Message.ToString()));
            }
        }

        /// <summary>
        /// Returns a list of zone data RAPID symbols.
        /// </summary>
        public static List<string> GetZoneData(LgTask task)
        {
            List<string> zoneDataList = new List<string>();
            try
            {
                // Works like GetSpeedData but lists zonedata symbols. On error it logs and returns
                // an empty list.
                zoneDataList = GetRapidSymbols("zonedata", ((ProjectObject)task.Task).Parent as RsIrc5Controller);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return zoneDataList;
        }

        /// <summary>
        /// Returns the current Robware path.
        /// </summary>
        public static string GetRobwarePath(LgTask task)
        {
            // Reads system.xml from the controller's base directory and returns the path attribute
            // of the first Media element that has one. XmlResolver is null, so external resources
            // are not resolved while loading. A missing file logs a warning and returns an empty
            // string.
            PpRsControllerInfo rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(((ProjectObject)task.Task).Parent as RsIrc5Controller);
            string systemxmlPath = rsControllerInfo.BaseDirectory + "\\system.xml";
            if (File.Exists(systemxmlPath))
            {
                System.Xml.XmlDocument systemxml = new System.Xml.XmlDocument();
                systemxml.XmlResolver = null;
                systemxml.Load(systemxmlPath);
                string nodePath = "//Media[@path]";
                System.Xml.XmlNode node = systemxml.SelectSingleNode(nodePath);
                string path = node.Attributes["path"].Value;
                return path;
            }
            else
                PaintAddin.OutputLog(LogMessageSeverity.Warning, rsControllerInfo.ShortName, "Unable to find Base.sys");

            return string.Empty;
        }

        #endregion
        /// <summary>
        /// Backing field for DoNotShowDialog. It is static, so it defaults to false until set.
        /// </summary>
        private static bool doNotShowDialog;
    }
}
