/*
 * Pushes painting program data from the simulated station to its virtual controllers and reshapes
 * the station side so both agree. Tool and work-object declarations are synced one at a time. Path
 * targets in a module are renamed between a two-part form such as Target_10 and a three-part form
 * led by the module name, such as m1_Target_10, and the first-argument references in the
 * procedure's instructions are rewritten to match. Main procedures, procedure-call instructions
 * and string metadata declarations are built from the shared PaintAddin association tables, keyed
 * as "module;controller". Non-system modules are then saved into each chosen controller's
 * HOME\programs folder.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using TreeView = System.Windows.Forms.TreeView;
using TreeNode = System.Windows.Forms.TreeNode;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization
{
    /// <summary>
    /// Holds no state of its own; every method works on the active station or the task it is given,
    /// the PaintAddin hashtables and controller list, and the browser window's tree views.
    /// </summary>
    public class Synchronize
    {
        public Synchronize()
        {
        }

        /// <summary>
        /// Returns true only if every eligible declaration synced; the first failure is logged and
        /// returns false, so later declarations in the task are not sent.
        /// </summary>
        public bool SyncDataDeclaration(RsTask task, RsIrc5Controller controller)
        {
            List<SyncLogMessage> lstSyncMessages;

            LgTask lgTask = new LgTask(task);

            PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(lgTask.Task.Parent as RsIrc5Controller);

            foreach (RsDataDeclaration dataDeclaration in task.DataDeclarations)
            {
                // Only tool data and work objects are pushed; other declaration types in the task
                // are left alone.
                if (dataDeclaration is RsToolData || dataDeclaration is RsWorkObject)
                {
                    // The built-in tool0 and wobj0 are skipped, so only user-defined tools and
                    // work objects get Synchronize set and are sent.
                    if (!((dataDeclaration.Name.Equals("tool0")) || (dataDeclaration.Name.Equals("wobj0"))))
                    {
                        try
                        {
                            dataDeclaration.Synchronize = true;
                            lstSyncMessages = new List<SyncLogMessage>();
                            // The declaration is addressed as "Module/Name", e.g. a work object
                            // wobjPart in module m1 is synced as "m1/wobjPart".
                            task.SyncData(dataDeclaration.ModuleName + "/" + dataDeclaration.Name, SyncDirection.StationToController, lstSyncMessages);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            // An access failure is reported as a lost controller connection rather
                            // than with the exception text.
                            PaintAddin.OutputLog(LogMessageSeverity.Error, "", "Not Connected to the Controller");
                            return false;
                        }
                        catch (Exception ex)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Error, task.Name + ": " + dataDeclaration.ModuleName, ex.ToString());
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Turns three-part target names used by the procedure's paint instructions into two-part
        /// names, then points the instructions at the new names. Example: target m1_Target_10
        /// becomes Target_10 when the task accepts Target_10 as a RAPID name in task scope. Any
        /// exception, including one from a duplicate rename, is logged and the remaining work is
        /// dropped.
        /// </summary>
        public void RenameTargetsBeforeSync(RsPathProcedure pathProcedure, RsTask task)
        {
            try
            {
                // Only procedures carrying a PathInfo attribute (as set by
                // CheckAndAddMainProcedure) are treated; others return unchanged.
                if (pathProcedure.Attributes.ContainsAttributeKey("PathInfo"))
                {
                    RsPathProcedure Actprocedure = pathProcedure;

                    Hashtable htAllTargets = new Hashtable();
                    // The target-name list is rebuilt for every target that sits in the
                    // procedure's module, so the scan costs targets times paint instructions.
                    foreach (RsTarget target in task.Targets)
                    {
                        if (Actprocedure.ModuleName == (target.RobTarget as RsDataDeclaration).ModuleName)
                        {
                            ArrayList targetList = GetAllTargetNamesFromMoveInstruction(Actprocedure);
                            foreach (string targetName in targetList)
                            {

                                // A target qualifies only when a paint instruction uses it, its
                                // name has only letters, digits and underscores, and it has at
                                // least one underscore.
                                if (target.RobTarget.Name == targetName && Regex.Match(target.RobTarget.Name, "^[a-zA-Z0-9_]+$").Success && target.RobTarget.Name.Contains("_"))
                                {
                                    string[] targetInfo = target.RobTarget.Name.Split('_');
                                    // Exactly three parts are needed; the first part is dropped
                                    // whatever it holds, and names with two or four parts are left
                                    // as they are.
                                    if (targetInfo.Length == 3)
                                    {
                                        if (task.IsValidRapidNameInTaskScope(targetInfo[1] + "_" + targetInfo[2]))
                                        {
                                            target.RobTarget.Name = targetInfo[1] + "_" + targetInfo[2];
                                            ((ProjectObject)target).Name = target.RobTarget.Name;
                                            // Maps old name to new name; a second Add with the
                                            // same old name throws, and the outer catch logs it.
                                            htAllTargets.Add(targetName, target.RobTarget.Name);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A second pass rewrites each instruction whose first argument still holds an
                    // old name, using the map built above.
                    foreach (DictionaryEntry dictKeyValue in htAllTargets)
                    {
                        foreach (RsInstruction instruction in Actprocedure.Instructions)
                        {
                            RsInstructionArgument[] iArgs = instruction.InstructionArguments.ToArray();
                            // The old name must still count as a valid task-scope name, i.e. no
                            // longer taken once the target was renamed, before the argument is
                            // changed.
                            if (task.IsValidRapidNameInTaskScope(dictKeyValue.Key.ToString()) && iArgs.Length > 0 && iArgs[0].Value.ToString() == dictKeyValue.Key.ToString())
                            {
                                iArgs[0].Value = dictKeyValue.Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }
        /// <summary>
        /// For each module node under the program node that has a program association for the
        /// active controller but no "main"+module child, adds a main procedure node and a matching
        /// path procedure to the active task, and makes it the active path procedure. Example:
        /// module m1 with association value "Brush1;Part1" gets mainm1 with PathInfo
        /// "m1@Brush1@Part1".
        /// </summary>
        public void CheckAndAddMainProcedure(Station stn, TreeNode ProgramNode)
        {
            try
            {
                ArrayList arList;
                NodeProcedure newProcedureNode;
                object value;
                string s;
                string[] pathInfo;
                RsPathProcedure rsPathProcedure;
                arList = GetAllProcedureNodes(ProgramNode);

                // Each module node is checked on its own against its direct children, so a main
                // procedure of the same name in another module does not count.
                foreach (TreeNode pmodule in ProgramNode.Nodes)
                {
                    arList = GetProcedureNodes(pmodule);
                    // The association key is the module text and the active task's parent
                    // controller text, joined by a semicolon.
                    if (!arList.Contains("main" + pmodule.Text) && PaintAddin.htProgramAssociations.ContainsKey(pmodule.Text + ";" + stn.ActiveTask.Parent.ToString()))
                    {
                        newProcedureNode = new NodeProcedure();
                        newProcedureNode.Text = "main" + pmodule.Text;
                        newProcedureNode.Name = "main" + pmodule.Text;
                        newProcedureNode.ImageIndex = 2; //MainProcedure
                        pmodule.Nodes.Add(newProcedureNode);

                        // The stored value must hold at least two semicolon-separated parts; fewer
                        // parts throw on pathInfo[1] and the catch logs the message.
                        value = PaintAddin.htProgramAssociations[pmodule.Text + ";" + stn.ActiveTask.Parent.ToString()];
                        s = (string)value;
                        pathInfo = s.Split(';');
                        rsPathProcedure = new RsPathProcedure(newProcedureNode.Text);
                        rsPathProcedure.ModuleName = pmodule.Text;
                        newProcedureNode.RsProcedure = rsPathProcedure;
                        // PathInfo stores module, first association part and second association
                        // part joined by '@'; the rename methods only act on procedures with this
                        // attribute.
                        rsPathProcedure.Attributes.Add("PathInfo", pmodule.Text + "@" + pathInfo[0].ToString() + "@" + pathInfo[1].ToString());

                        // The tree node is added in any case, but the path procedure is added to
                        // the task only if the module has none of that name yet.
                        if (stn.ActiveTask.FindPathProcedureFromModuleScope(rsPathProcedure.Name, rsPathProcedure.ModuleName) == null)
                        {
                            stn.ActiveTask.PathProcedures.Add(rsPathProcedure);
                        }
                        // HtProgramProcedure is keyed "procedure;module"; an existing key makes
                        // Add throw, which stops the loop for all later modules.
                        PaintAddin.HtProgramProcedure.Add(newProcedureNode.Text + ";" + pmodule.Text, pmodule.Text);
                        stn.ActiveTask.ActivePathProcedure = rsPathProcedure;

                        arList.Add(newProcedureNode.Name);
                        Helper.HightlightActiveProcedure();
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }

        /// <summary>
        /// Returns true when at least one target in the active task is used by more than one
        /// instruction; each such target is made non-local and inline before returning. Errors are
        /// logged and the flag found so far is returned.
        /// </summary>
        public bool CheckForMultipleTargets(Station stn)
        {
            bool IsFrameNum = false;
            try
            {
                foreach (RsTarget t in stn.ActiveTask.Targets)
                {
                    ArrayList RsInstList = new ArrayList();
                    RsInstList = Helper.GetRsInstruction(t);
                    // More than one instruction means the target is shared, which is why its
                    // declaration is turned from local to global and inline.
                    if (RsInstList != null && RsInstList.Count > 1)
                    {
                        (t.RobTarget as RsDataDeclaration).Local = false;
                        t.RobTarget.IsInline = true;
                        IsFrameNum = true;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
            return IsFrameNum;
        }
        /// <summary>
        /// For every virtual controller whose short name is in controllerNames, saves each
        /// non-system module of its first task into BaseDirectory\HOME\programs\, replacing
        /// existing files unless they are read-only. Any exception is passed to ErrorLog and ends
        /// the loop, so later controllers are not processed.
        /// </summary>
        public void CopyPrograms2ProgramsFolder( List<string> controllerNames )
        {
            try
            {
                for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                {

                    PpRsControllerInfo rv = PaintAddin.myVc.RsVirtControllers.List[i];
                    // Controllers without a running virtual controller are skipped even when
                    // named.
                    if (rv.VirtController != null && controllerNames.Contains(rv.ShortName))
                    {
                        // The folder is never created here; if it is missing, only an information
                        // message is written for that controller.
                        if (Directory.Exists(rv.BaseDirectory + "\\HOME\\programs\\"))
                        {
                            // Only the first entry of TaskInfoList is read, so modules of any
                            // further tasks are not copied.
                            Module[] m = rv.VirtController.Rapid.GetTask(rv.TaskInfoList[0].TaskName).GetModules();
                            foreach (Module module in m)
                            {
                                if (!module.IsSystem)
                                {
                                    // The file name is the module name plus ".mod", matching what
                                    // SaveToFile writes into the folder.
                                    if (!File.Exists(rv.BaseDirectory + "\\HOME\\programs\\" + (module).Name + ".mod"))
                                    {
                                        module.SaveToFile(rv.BaseDirectory + "\\HOME\\programs\\");
                                    }
                                    else
                                    {                               
                                        FileInfo file = new FileInfo(rv.BaseDirectory + "\\HOME\\programs\\" + (module).Name + ".mod");
                                        // A writable file is deleted before saving; a read-only
                                        // file is kept unchanged and reported as an error.
                                        if (!file.IsReadOnly)
                                        {
                                            File.Delete(rv.BaseDirectory + "\\HOME\\programs\\" + (module).Name + ".mod");
                                            module.SaveToFile(rv.BaseDirectory + "\\HOME\\programs\\");
                                        }
                                        else
                                        {
                                            PaintAddin.OutputLog(LogMessageSeverity.Error, rv.ShortName, "Check if the mod file " +(module).Name + " is write protected, in such case change the setting inorder to update");
                                        }
                                        
                                    }

                                    // Module names that are a lowercase m followed only by digits,
                                    // such as m12, are also passed to Helper.WriteToFile; M12 or
                                    // m1a are not.
                                    if (Regex.IsMatch((module).Name, "^[m][0-9]+$"))
                                    {
                                        Helper.WriteToFile((module).Name, rv.BaseDirectory);
                                    }
                                }
                            }

                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Information, rv.ShortName, "Path does not exist");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }
        /// <summary>
        /// Writes string declarations into the path's module from the association
        /// "module;controller": Module_WorkPiece holds the second part, Module_WorkPiecePos the
        /// matching component's position, Module_BrushSpecification the first part, and each new
        /// one is synced to the controller. Example: module m1 with value "Brush1;Part1" gives
        /// m1_WorkPiece = "Part1" and m1_BrushSpecification = "Brush1".
        /// </summary>
        public void CreateMetaDataInformation(Station stn, PpRsControllerInfo rsControllerInfo, RsPathProcedure path)
        {
            try
            {
                if (PaintAddin.htProgramAssociations.ContainsKey((path.ModuleName + ";" + rsControllerInfo.ShortName)))
                {
                    object value = PaintAddin.htProgramAssociations[(path.ModuleName + ";" + rsControllerInfo.ShortName)];
                    string s = value.ToString();
                    // pathInfo[0] is used as the brush specification and pathInfo[1] as the
                    // workpiece name below.
                    string[] pathInfo = s.Split(';');
                    RsGenericDataDeclaration dataDeclaration = new RsGenericDataDeclaration((path.ModuleName + "_WorkPiece"), "string");
                    // The workpiece and position declarations are only written when the task
                    // accepts the workpiece name as a RAPID name in task scope.
                    if (stn.ActiveTask.IsValidRapidNameInTaskScope(pathInfo[1].ToString()))
                    {
                        dataDeclaration.InitialExpression = "\"" + pathInfo[1].ToString() + "\"";
                        dataDeclaration.ModuleName = path.ModuleName;
                        dataDeclaration.StorageType = DRAVEVIO.Robotics.RobotStudio.Stations.RapidStorageType.Variable;
                        dataDeclaration.Synchronize = true;
                        // When a workpiece declaration already exists, all three metadata strings
                        // of the module are removed so they are written again with current values.
                        if (stn.ActiveTask.FindDataDeclarationFromModuleScope(path.ModuleName + "_WorkPiece", path.ModuleName) != null)
                        {
                            // FindDataDeclarationsByType returns an array, so removing from
                            // DataDeclarations inside this loop does not disturb the iteration.
                            RsDataDeclaration[] dataDecl = stn.ActiveTask.FindDataDeclarationsByType("string");
                            foreach (RsDataDeclaration d in dataDecl)
                            {
                                if (d.Name == path.ModuleName + "_WorkPiece")
                                {
                                    stn.ActiveTask.DataDeclarations.Remove(d);
                                }

                                if (d.Name == path.ModuleName + "_BrushSpecification")
                                {
                                    stn.ActiveTask.DataDeclarations.Remove(d);
                                }

                                if (d.Name == path.ModuleName + "_WorkPiecePos")
                                {
                                    stn.ActiveTask.DataDeclarations.Remove(d);
                                }
                            }
                        }
                        // Re-checked after the removal, so an existing declaration left by a
                        // failed removal is not added twice.
                        if ((stn.ActiveTask.FindDataDeclarationFromModuleScope(dataDeclaration.Name, path.ModuleName) == null))
                        {
                            stn.ActiveTask.DataDeclarations.Add(dataDeclaration);
                            stn.ActiveTask.SyncData(dataDeclaration.ModuleName + "/" + dataDeclaration.Name, SyncDirection.StationToController, new List<SyncLogMessage>());
                        }

                        string posX, posY, posZ, axisX, axisY, axisZ;
                        // The graphic component is matched by its ToString text against the
                        // workpiece name; only the first match is used.
                        foreach (GraphicComponent o in stn.GraphicComponents)
                        {
                            if (o.ToString() == pathInfo[1].ToString())
                            {
                                // Translation is rounded to 2 decimals and rotation to 6, giving a
                                // string such as "[1200.5,0,300],[0,0,1.570796]".
                                posX = System.Math.Round(o.Transform.X, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                posY = System.Math.Round(o.Transform.Y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                posZ = System.Math.Round(o.Transform.Z, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                axisX = System.Math.Round(o.Transform.RX, 6).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                axisY = System.Math.Round(o.Transform.RY, 6).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                axisZ = System.Math.Round(o.Transform.RZ, 6).ToString(System.Globalization.CultureInfo.InvariantCulture);

                                RsGenericDataDeclaration PosDataDeclaration = new RsGenericDataDeclaration((path.ModuleName + "_WorkPiecePos"), "string");
                                PosDataDeclaration.InitialExpression = "\"[" + posX + "," + posY + "," + posZ + "],[" + axisX + "," + axisY + "," + axisZ + "]\"";
                                PosDataDeclaration.ModuleName = path.ModuleName;
                                PosDataDeclaration.StorageType = DRAVEVIO.Robotics.RobotStudio.Stations.RapidStorageType.Variable;
                                PosDataDeclaration.Synchronize = true;
                                if (stn.ActiveTask.FindDataDeclarationFromModuleScope(PosDataDeclaration.Name, path.ModuleName) == null)
                                {
                                    stn.ActiveTask.DataDeclarations.Add(PosDataDeclaration);
                                    stn.ActiveTask.SyncData(PosDataDeclaration.ModuleName + "/" + PosDataDeclaration.Name, SyncDirection.StationToController, new List<SyncLogMessage>());
                                }
                                break;
                            }
                        }

                    }
                    {
                        // This block runs whether or not the workpiece branch above ran, so the
                        // brush specification is written even when the workpiece name was not
                        // accepted.
                        RsGenericDataDeclaration dataDeclaration1 = new RsGenericDataDeclaration((path.ModuleName + "_BrushSpecification"), "string");
                        {
                            // The brush name must be accepted as a task-scope RAPID name;
                            // otherwise no brush declaration is created.
                            if (stn.ActiveTask.IsValidRapidNameInTaskScope(pathInfo[0].ToString()))
                            {

                                dataDeclaration1.InitialExpression = "\"" + pathInfo[0].ToString() + "\"";
                                dataDeclaration1.ModuleName = path.ModuleName;
                                dataDeclaration1.StorageType = DRAVEVIO.Robotics.RobotStudio.Stations.RapidStorageType.Variable;
                                dataDeclaration1.Synchronize = true;
                                // An existing brush declaration is kept as is; a new one is
                                // created only when none exists in the module, which is why the
                                // removal above clears it first.
                                RsDataDeclaration dataDeclaration2 = stn.ActiveTask.FindDataDeclarationFromModuleScope(dataDeclaration1.Name, dataDeclaration1.ModuleName);
                                if (dataDeclaration2 == null)
                                {
                                    stn.ActiveTask.DataDeclarations.Add(dataDeclaration1);
                                    stn.ActiveTask.SyncData(dataDeclaration1.ModuleName + "/" + dataDeclaration1.Name, SyncDirection.StationToController, new List<SyncLogMessage>());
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
        /// <summary>
        /// Walks task node, module nodes, procedure nodes and their children, and for each
        /// NodeProcAID child appends a call to that child's procedure at the end of the parent
        /// procedure. Errors, including a child procedure that cannot be found, are logged and end
        /// the walk.
        /// </summary>
        public void CreateProcAIDinMainProc(LgTask task, TreeNode tnTaskNode)
        {
            try
            {              
                foreach (TreeNode moduleNode in tnTaskNode.Nodes)
                {
                    foreach (TreeNode procedure in moduleNode.Nodes)
                    {
                        foreach (TreeNode childProcedure in procedure.Nodes)
                        {
                            RsPathProcedure mainProcedureName = null;
                            if (childProcedure is NodeProcAID)
                            {
                                RsPathProcedure procedureName = null;
                                // The parent is looked up by its own text inside the module named
                                // by its parent node.
                                mainProcedureName = task.Task.FindPathProcedureFromModuleScope(procedure.Text, procedure.Parent.Text);
                                // The child is looked up by its own text inside the module that
                                // holds its parent procedure.
                                procedureName = task.Task.FindPathProcedureFromModuleScope(childProcedure.Text, moduleNode.Text);
                                // A null procedureName throws here before the null check on the
                                // result, and the catch logs it.
                                RsActionInstruction rsActionInstruction = task.CreateProcedureCallInstruction(procedureName.Name);
                                if (rsActionInstruction != null && mainProcedureName != null)
                                    mainProcedureName.Instructions.Add(rsActionInstruction);
                            }
                        }
                    }                   
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }
        /// <summary>
        /// Removes every action instruction, not only procedure calls, from each procedure found
        /// under the task's module nodes. Procedures that cannot be found are skipped; errors are
        /// logged and stop the walk.
        /// </summary>
        public void DeleteProcAIDfromMainProc(LgTask task, TreeNode tnTaskNode)
        {
            try
            {
                foreach (TreeNode moduleNode in tnTaskNode.Nodes)
                {
                    foreach (TreeNode procedure in moduleNode.Nodes)
                    {
                        RsPathProcedure rsProc = null;                       
                        rsProc = task.Task.FindPathProcedureFromModuleScope(procedure.Text, procedure.Parent.Text);
                        if (rsProc != null)
                        {
                            // Iterating a ToArray copy allows removing items from Instructions
                            // within the loop.
                            foreach (RsInstruction item in rsProc.Instructions.ToArray())
                            {
                                if (item is RsActionInstruction)
                                {
                                    RsActionInstruction instruction = item as RsActionInstruction;
                                    rsProc.Instructions.Remove(instruction);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }
        /// <summary>
        /// Builds a procedure-call instruction for the given procedure name through LgTask; any
        /// exception is logged instead of thrown.
        /// </summary>
        public void CreateProcAIDWhileSync2Station(string  pathProcedure,LgTask task)
        {
            try 
            { 
                task.CreateProcedureCallInstruction(pathProcedure);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }
        /// <summary>
        /// Removes argument-less action instructions from the procedure, but only while the
        /// procedure is found in the active station task by name and module.
        /// </summary>
        public void DeleteProcAIDWhileSync2Station(RsPathProcedure pathProcedure)
        {
            try
            {
                Station station = Project.ActiveProject as Station;

                // Walking from the last index down keeps indices of unvisited items valid when one
                // is removed.
                for (int i = pathProcedure.Instructions.Count - 1; i >= 0; i--)
                {
                    RsInstruction item = pathProcedure.Instructions[i];
                    // The zero-argument test keeps action instructions that carry arguments.
                    if (item is RsActionInstruction && station.ActiveTask.FindPathProcedureFromModuleScope(pathProcedure.Name, pathProcedure.ModuleName) != null && item.InstructionArguments.Count == 0)
                    {
                        RsActionInstruction instruction = item as RsActionInstruction;
                        pathProcedure.Instructions.Remove(instruction);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }
        /// <summary>
        /// Returns the first argument of every instruction whose name starts with "PaintL", in
        /// program order and with repeats kept. An instruction without arguments throws, which is
        /// logged, and the names gathered so far are returned.
        /// </summary>
        public ArrayList GetAllTargetNamesFromProcedure(RsPathProcedure pathProcedure)
        {
            Station station = Project.ActiveProject as Station;
            ArrayList targetNames = new ArrayList();
            try
            {
                foreach (RsInstruction item in pathProcedure.Instructions)
                {
                    {
                        if (item.Name.StartsWith("PaintL"))
                        {
                            RsInstructionArgument[] inArgum = item.InstructionArguments.ToArray();
                            targetNames.Add(inArgum[0].Value.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
            return targetNames;
        }
        /// <summary>
        /// Moves every active-task target whose name appears in list into moduleName and makes it
        /// inline; an empty list changes nothing.
        /// </summary>
        public void UpdateTargetModuleNames(string moduleName, ArrayList list)
        {
            Station station = Project.ActiveProject as Station;
            Hashtable ht = new Hashtable();
            try
            {
                if (list.Count > 0)
                {

                    foreach (RsTarget t in station.ActiveTask.Targets)
                    {
                        foreach (string key in list)
                        {
                            // Names are compared exactly, so case differences do not match.
                            if (t.RobTarget.Name == key)
                            {
                                t.RobTarget.IsInline = true;
                                (t.RobTarget as RsDataDeclaration).ModuleName = moduleName;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }
        /// <summary>
        /// Collects the distinct texts of all grandchild nodes of the program node, which are the
        /// procedure nodes of every module; a name present in two modules is listed once.
        /// </summary>
        public ArrayList GetAllProcedureNodes(TreeNode ProgramNode)
        {
            ArrayList treeNodes = new ArrayList();
            try
            {
                foreach (TreeNode node in ProgramNode.Nodes)
                {
                    foreach (TreeNode tp in node.Nodes)
                    {
                        if (!treeNodes.Contains(tp.Text))
                        {
                            treeNodes.Add(tp.Text);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
            return treeNodes;
        }
        /// <summary>
        /// Collects the distinct texts of the node's direct children in tree order.
        /// </summary>
        private ArrayList GetProcedureNodes(TreeNode node)
        {
            ArrayList treeNodes = new ArrayList();
            try
            {
                foreach (TreeNode tp in node.Nodes)
                {
                    if (!treeNodes.Contains(tp.Text))
                    {
                        treeNodes.Add(tp.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
            return treeNodes;
        }
        /// <summary>
        /// Reverse of RenameTargetsBeforeSync: two-part target names used by the paint instructions
        /// get the module name put in front, then instruction arguments are repointed. Example: in
        /// module m1, Target_10 becomes m1_Target_10 when that name is valid in the module's scope.
        /// </summary>
        public void RenameTargetsAfterSync(RsPathProcedure pathProcedure, RsTask task)
        {
            try
            {
                if (pathProcedure.Attributes.ContainsAttributeKey("PathInfo"))
                {
                    ArrayList arList = new ArrayList();
                    RsPathProcedure Actprocedure = pathProcedure;
                    arList = GetAllTargetNamesFromMoveInstruction(Actprocedure);

                    Hashtable ht = new Hashtable();
                    foreach (RsTarget target in task.Targets)
                    {
                        // Only targets whose declaration lives in the procedure's own module are
                        // considered.
                        if ((target.RobTarget as RsDataDeclaration).ModuleName == pathProcedure.ModuleName)
                        {
                            foreach (string targetName in arList)
                            {
                                if ((target.RobTarget as RsDataDeclaration).Name == targetName && Regex.Match((target.RobTarget as RsDataDeclaration).Name, "^[a-zA-Z0-9_]+$").Success && (target.RobTarget as RsDataDeclaration).Name.Contains("_"))
                                {
                                    string[] targetInfo = (target.RobTarget as RsDataDeclaration).Name.Split('_');
                                    // Exactly two parts are needed, so names already carrying a
                                    // module prefix (three parts) are not prefixed again.
                                    if (targetInfo.Length == 2)
                                    {
                                        if (task.IsValidRapidNameInModuleScope(pathProcedure.ModuleName, pathProcedure.ModuleName + "_" + targetInfo[0] + "_" + targetInfo[1]))
                                        {
                                            (target.RobTarget as RsDataDeclaration).Name = pathProcedure.ModuleName + "_" + targetInfo[0] + "_" + targetInfo[1];
                                            ((ProjectObject)target).Name = (target.RobTarget as RsDataDeclaration).Name;
                                            // A duplicate old name makes Add throw; the catch logs
                                            // it and later renames are skipped.
                                            ht.Add(targetName, (target.RobTarget as RsDataDeclaration).Name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    foreach (DictionaryEntry d in ht)
                    {
                        foreach (RsInstruction instruction in Actprocedure.Instructions)
                        {
                            RsInstructionArgument[] iArgs = instruction.InstructionArguments.ToArray();
                            // Validity is checked in module scope here, matching the module-scope
                            // check used for the new name.
                            if (task.IsValidRapidNameInModuleScope(Actprocedure.ModuleName, d.Key.ToString()) && iArgs.Length > 0 && iArgs[0].Value.ToString() == d.Key.ToString())
                            {
                                iArgs[0].Value = d.Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }
        /// <summary>
        /// Puts the module name in front of two-part names found in the procedure's paint
        /// instructions, renaming targets of that module and rewriting the instruction arguments.
        /// Unlike RenameTargetsAfterSync, the split is done on the instruction argument text, not
        /// on the target's own name.
        /// </summary>
        public void RenameTargets(RsPathProcedure pathProcedure, RsTask task)
        {
            try
            {
                ArrayList arList = new ArrayList();
                RsPathProcedure Actprocedure = pathProcedure;
                arList = GetAllTargetNamesFromMoveInstruction(Actprocedure);

                Hashtable htAllTargets = new Hashtable();
                // Procedures without a PathInfo attribute are left unchanged, although the target
                // list was already gathered.
                if (pathProcedure.Attributes.ContainsAttributeKey("PathInfo"))
                {
                    foreach (RsTarget target in task.Targets)
                    {
                        if ((target.RobTarget as RsDataDeclaration).ModuleName == pathProcedure.ModuleName)
                        {
                            foreach (string targetName in arList)
                            {
                                if (targetName.Contains("_"))
                                {
                                    string s = targetName;
                                    string[] targetInfo = s.Split('_');
                                    // Example: argument Target_10 in module m1 yields the new name
                                    // m1_Target_10.
                                    if (targetInfo.Length == 2)
                                    {
                                        // When the new name is accepted in task scope and the current
                                        // target carries the argument name, it is renamed.
                                        if (task.IsValidRapidNameInTaskScope(pathProcedure.ModuleName + "_" + targetInfo[0] + "_" + targetInfo[1]) && (target.RobTarget as RsDataDeclaration).Name == s)
                                        {
                                            (target.RobTarget as RsDataDeclaration).Name = pathProcedure.ModuleName + "_" + targetInfo[0] + "_" + targetInfo[1];
                                            ((ProjectObject)target).Name = (target.RobTarget as RsDataDeclaration).Name;
                                            // ContainsKey keeps the first mapping per argument
                                            // name and avoids the exception a second Add would
                                            // raise.
                                            if (!htAllTargets.ContainsKey(s))
                                            {
                                                htAllTargets.Add(s, (target.RobTarget as RsDataDeclaration).Name);
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise only the mapping is
                                            // recorded, so instructions are still rewritten to the
                                            // prefixed name without renaming a target.
                                            string reArr = pathProcedure.ModuleName + "_" + targetInfo[0] + "_" + targetInfo[1];
                                            if (!htAllTargets.ContainsKey(s))
                                            {
                                                htAllTargets.Add(s, reArr);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    foreach (DictionaryEntry d in htAllTargets)
                    {
                        foreach (RsInstruction instruction in Actprocedure.Instructions)
                        {
                            RsInstructionArgument[] iArgs = instruction.InstructionArguments.ToArray();
                            // Any instruction whose first argument equals an old name gets the new
                            // name, whatever the instruction type.
                            if (iArgs.Length > 0 && iArgs[0].Value.ToString() == d.Key.ToString())
                            {
                                iArgs[0].Value = d.Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
        }
        /// <summary>
        /// Same scan as GetAllTargetNamesFromProcedure: first arguments of instructions whose name
        /// starts with "PaintL", in order and with repeats; the rename methods rely on this list.
        /// </summary>
        private ArrayList GetAllTargetNamesFromMoveInstruction(RsPathProcedure procedure)
        {
            Station station = Project.ActiveProject as Station;
            ArrayList targetNames = new ArrayList();
            try
            {
                foreach (RsInstruction item in procedure.Instructions)
                {
                    {
                        if ((item.Name.StartsWith("PaintL")) || (item.Name.StartsWith("PaintLDO")))
                        {
                            RsInstructionArgument[] inArgum = item.InstructionArguments.ToArray();
                            targetNames.Add(inArgum[0].Value.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
            return targetNames;
        }
        /// <summary>
        /// Finds the browser tab named after the controller's short name and returns the first
        /// child of the root of the tree view on that tab; returns null when no running virtual
        /// controller matches.
        /// </summary>
        public TreeNode GetProgramNode(RsIrc5Controller irc5Controller)
        {
            for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
            {
                PpRsControllerInfo rv = PaintAddin.myVc.RsVirtControllers.List[i];
                // The station controller is matched to the list by comparing its ToString text
                // with ShortName.
                if (rv.VirtController != null && (irc5Controller).ToString().Equals(rv.ShortName))
                {
                    PpBrowser pb = PaintAddin.browserWindow;
                    // Nothing is caught here, so a missing tab page or a first control that is not
                    // a TreeView raises an exception to the caller.
                    TreeView tv = pb.TabCtrl.TabPages[rv.ShortName].Controls[0] as TreeView;
                    return tv.Nodes[0].FirstNode;
                }
            }
            return null;
        }
    }
}
