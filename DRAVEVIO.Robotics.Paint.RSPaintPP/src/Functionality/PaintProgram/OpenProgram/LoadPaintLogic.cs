/*
 * Builds the browser tree for one robot program procedure at a time. ReadProgramFromMod loads a
 * module file into the virtual controller, syncs each routine to the station, renames targets and
 * calls CreateBrowserStructure. That method records the program association, tags the path
 * procedure and adds module and procedure nodes. CreateProcedureNode numbers the procedure's
 * instructions in a dictionary and reads the no-flow brushes from the .bs file; UpdatePaintStroke
 * then gives the dictionary to the recursive CreateNextPaintStroke, which cuts it into
 * PaintStroke_N nodes and sends moves, actions and calls outside a stroke to Support Instructions
 * groups. The same dictionary is shrunk in place as keys are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Web.Services.Description;
using System.Text;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using String = System.String;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram.OpenProgram
{
    /// <summary>
    /// Instances carry state from one call to the next: the task, its controller info, the brush
    /// specification used to find no-flow brushes, the program-created flag, the previous-target
    /// coordinates and the stroke dictionary. The order of calls on one instance therefore matters,
    /// and one instance can serve several routines of a module in sequence.
    /// </summary>
    class LoadPaintLogic
    {
        public Boolean loadProgramOnly = false;
        /// <summary>
        /// When true, CreateBrowserStructure records the module's brush and work piece association
        /// in PaintAddin's tables instead of calling Helper.CreateProgram. In both modes it then
        /// goes on to build the path procedure and tree nodes.
        /// </summary>
        public Boolean sync2Station = false;
        /// <summary>
        /// Name, without the .bs extension, of the file GetAllBrushes opens in the controller's
        /// BrushSpecification folder. CreateProcedureNode overwrites it with the brush part of the
        /// procedure's PathInfo attribute, so the procedure built last decides which file
        /// CheckPaintFlow reads.
        /// </summary>
        String brushSpecificationName = String.Empty;
        int beginCTImageIndex;
        int endCTImageIndex;
        /// <summary>
        /// Once set, it stays true for the life of the instance, so later calls on the same
        /// instance never run Helper.CreateProgram again.
        /// </summary>
        bool isProgramCreated = false;
        /// <summary>
        /// Translation of the target found by CalculatePrevPaintInstruction, which
        /// UpdateIndicatorandPosition reads right after the call. When no target matches, the
        /// values from the previous call remain; before any match they are 0.
        /// </summary>
        double prevTargetX;
        double prevTargetY;
        double prevTargetZ;
        /// <summary>
        /// Supplies ShortName for the association keys and BaseDirectory for the brush file. It is
        /// set by the five-argument CreateBrowserStructure, ReadProgramFromMod and
        /// CreateProcedureNode, and must be set before CheckPaintFlow runs.
        /// </summary>
        PpRsControllerInfo rsControllerInfo;
        /// <summary>
        /// Detached scratch node that collects clones of every support group made by
        /// AddSupportInstuctions and CheckAndInsertRootNode. CheckAndInsertRootNode uses its child
        /// count as a fallback insertion index, and UpdatePaintStroke replaces it with an empty
        /// node before each procedure.
        /// </summary>
        TreeNode currentConveyorNode = new TreeNode();
        /// <summary>
        /// Index of the SUPPORTINST image, refreshed in CreateProcedureNode. Support group nodes
        /// set both this index and the matching key.
        /// </summary>
        int supportImageIndex;
        /// <summary>
        /// The task whose parent controller names the browser task node. The four-argument
        /// CreateBrowserStructure dereferences it, so the five-argument overload or
        /// ReadProgramFromMod must have set it first.
        /// </summary>
        LgTask _lgTask;

        Hashtable hProgramNames = new Hashtable();
        Helper math = new Helper();
        /// <summary>
        /// Receives the very dictionary that UpdatePaintStroke passes to CreateNextPaintStroke, so
        /// entries the stroke builder removes disappear here too. InsertSupportNodes reads key 1
        /// and key Count from it.
        /// </summary>
        Dictionary<int, PaintInstructionNode> paintStrokeInstructionAssociation = new Dictionary<int, PaintInstructionNode>();
        Dictionary<int, RsInstruction> listSupport = new Dictionary<int, RsInstruction>();

        /// <summary>
        /// Create Bowser structure based on syncing files in the controller to the station
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="procedureName"></param>
        /// <param name="brushSpecification"></param>
        /// <param name="workPieceName"></param>
        /// <param name="task"></param>
        public void CreateBrowserStructure(String moduleName, String procedureName, String brushSpecification, String workPieceName, LgTask task)
        {
            // The task and its controller info are stored before delegating because the overload
            // below reads both. The brush name is also kept, although CreateProcedureNode later
            // replaces it with the value taken from PathInfo.
            _lgTask = task;
            rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(_lgTask.Task.Parent as RsIrc5Controller);
            brushSpecificationName = brushSpecification;
            CreateBrowserStructure(moduleName, procedureName, brushSpecification, workPieceName);
        }

        /// <summary>
        /// Create Bowser structure when synchronizing controller to station 
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="moduleName"></param>
        /// <param name="brushSpecification"></param>
        /// <param name="workPieceName"></param>
        public void CreateBrowserStructure(String moduleName, String procedureName, String brushSpecification, String workPieceName)
        {
            try
            {
                PpBrowser paintBrowser = PaintAddin.BrowserToolWindow.Control.Controls[0] as PpBrowser;
                // The browser root is recomputed from the task's controller name on every call;
                // CreateProcedureNode later moves the same global to the module node's parent.
                PaintAddin.pPBrowserRootProgramNode = Helper.GetTaskNode((_lgTask.Task.Parent as RsIrc5Controller).Name);
                TreeNode rootTaskNode = PaintAddin.pPBrowserRootProgramNode;
                NodeProgram moduleNode = null;
                // A fresh GUID per call becomes the procedure node's UID, so the same procedure
                // loaded twice gets two distinct identifiers.
                Guid g = Guid.NewGuid();
                String procedureIdentifier = g.ToString();
                // Helper.CreateProgram runs at most once per instance: later calls find
                // isProgramCreated set. Loading several routines of one module therefore creates
                // the program only on the first call, and sync mode never calls it at all.
                if (!(isProgramCreated) && !(sync2Station))
                {
                    Helper.CreateProgram(moduleName, brushSpecification, workPieceName, rsControllerInfo.ShortName);
                    isProgramCreated = true;
                }
                // In sync mode the key is "module;controllerShortName" and the value is
                // "brush;workpiece". For example, module Door on controller VC1 with brush BS1 and
                // work piece Hood gives Door;VC1 -> BS1;Hood. A new key also sets PaintAddin's
                // current program globals and adds the "mainDoor;Door" procedure entry if it is
                // not there yet.
                if (sync2Station)
                {
              
                    if (!PaintAddin.htProgramAssociations.Contains(moduleName + ";" + rsControllerInfo.ShortName))
                    {

                        PaintAddin.programName = moduleName;
                        PaintAddin.brushDefn = brushSpecification;
                        PaintAddin.workPiece = workPieceName;
                        String programModuleName = "main" + moduleName;
                        PaintAddin.htProgramAssociations.Add(moduleName + ";" + rsControllerInfo.ShortName, brushSpecification + ";" + workPieceName);
                        if (!PaintAddin.HtProgramProcedure.Contains(programModuleName + ";" + moduleName))
                        {
                            PaintAddin.HtProgramProcedure.Add(programModuleName + ";" + moduleName, moduleName);

                        }
                    }
                    else
                    {
                        // An existing key is replaced by removing it and adding it again, because
                        // Hashtable.Add throws on a duplicate key. The PaintAddin current-program
                        // globals are left untouched in this case.
                        String programAssociation = brushSpecification + ";" + workPieceName;
                        PaintAddin.htProgramAssociations.Remove(moduleName + ";" + rsControllerInfo.ShortName);
                        PaintAddin.htProgramAssociations.Add(moduleName + ";" + rsControllerInfo.ShortName, programAssociation);
                    }
                    // Also set in sync mode, so both modes reach the tree-building block below.
                    isProgramCreated = true;
                }
                if (isProgramCreated)
                {
                    //synchronize program and create tree structure
                    Station currentStation = Project.ActiveProject as Station;
                    // The path procedure is looked up by name within the module scope. If none
                    // exists, path is null, the next dereference throws, and the catch at the end
                    // logs the message.
                    RsPathProcedure path = _lgTask.Task.FindPathProcedureFromModuleScope(procedureName, moduleName);
                    currentStation.ActiveTask = _lgTask.Task;
                    // PathInfo holds module@brush@workpiece. CreateProcedureNode splits it on '@'
                    // and takes element 1, so Door, BS1 and Hood give "Door@BS1@Hood" and the
                    // brush specification BS1.
                    if (path.Attributes.ContainsAttributeKey("PathInfo"))
                        path.Attributes.Remove("PathInfo");
                    path.Attributes.Add("PathInfo", moduleName + "@" + brushSpecification + "@" + workPieceName);
                    { 
                        currentStation.ActiveTask.ActivePathProcedure = path; 
                    };
                    path.ShowName = true;
                    path.Synchronize = true;
                    path.Visible = true;
                    rootTaskNode.Parent.Expand();
                    rootTaskNode.Expand();
                    // An existing module node with the same text under the task node is reused.
                    // Otherwise a new NodeProgram is added, so every procedure of a module hangs
                    // under a single module node.
                    TreeNode programNode = FindProgram(moduleName, PaintAddin.pPBrowserRootProgramNode);
                    if (programNode == null)
                    {
                        //creates module node
                        moduleNode = new NodeProgram();
                        g = Guid.NewGuid();
                        moduleNode.UID = g.ToString();
                        moduleNode.Text = moduleName;
                        moduleNode.ImageIndex = 9;
                        rootTaskNode.Nodes.Add(moduleNode);
                        moduleNode.Expand();
                        CreateProcedureNode(moduleNode, procedureIdentifier, procedureName, path, rsControllerInfo);
                    }
                    else
                    {
                        programNode.Expand();
                        CreateProcedureNode(programNode, procedureIdentifier, procedureName, path, rsControllerInfo);
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("Open Existing Program"), "CreateBrowserStructure : " + e.Message);
            }
        }

        /// <summary>
        /// Create ProcedureNode File with unique Identifier 
        /// </summary>
        /// <param name="checkProgramNodesExistance"></param> is a TreeNode which indicates the module where procedure needs to be saved
        /// <param name="procedureIdentifier"></param> uniqueID to be added for the procedure
        /// <param name="procName"></param> is a string variable which specifies the procrdure name
        /// <param name="pathProcedure"></param> is a RsPathProcedure instance which refers to the procedure in the Controller
        public void CreateProcedureNode(TreeNode checkProgramNodesExistance, String procedureIdentifier, String procName, RsPathProcedure pathProcedure, PpRsControllerInfo controllerInfo, int insertAt = -1)
        {
            try
            {
                // Element 1 of the '@'-separated PathInfo attribute set by CreateBrowserStructure
                // is the brush specification. Storing it here makes CheckPaintFlow read this
                // procedure's brush file; a procedure without PathInfo makes this lookup throw,
                // and the catch logs it.
                string brushnum = pathProcedure.Attributes["PathInfo"].ToString().Split('@')[1];
                brushSpecificationName = brushnum;
                rsControllerInfo = controllerInfo;
                // The parent must be a NodeProgram, or the cast throws. The global root is moved
                // to the module's parent because CreatePaintStrokeNodes searches for procedures
                // under that root.
                NodeProgram moduleNode = (NodeProgram)checkProgramNodesExistance;
                PaintAddin.pPBrowserRootProgramNode = moduleNode.Parent;
                NodeProcedure procedureNode = new NodeProcedure();
                procedureNode.RsProcedure = pathProcedure;
                procedureNode.Text = procName;
                procedureNode.UID = procedureIdentifier;
                // The global current procedure name follows the last procedure node built.
                PaintAddin.procedureName = procedureNode.Text;
                // An insertAt of -1, or any index at or past the end, appends. With three
                // procedures, insertAt 1 puts this one second and insertAt 5 appends. The node
                // must be in the tree before CreatePaintStrokeNodes runs, because that method
                // finds it by its text under the root.
                if (insertAt == -1 || insertAt >= moduleNode.Nodes.Count)
                    moduleNode.Nodes.Add(procedureNode);
                else
                    moduleNode.Nodes.Insert(insertAt, procedureNode);
                procedureNode.ImageIndex = 2;
                procedureNode.Expand();
                // Stroke numbering starts one past Helper.GetLastPaintLcount for this procedure
                // node.
                int paintStrokeCount = Helper.GetLastPaintLcount(procedureNode) + 1;
                PpBrowser paintBrowser = PaintAddin.BrowserToolWindow.Control.Controls[0] as PpBrowser;
                // IndexOfKey yields -1 when a key is missing from the browser's image list, and
                // that -1 is stored as is.
                beginCTImageIndex = paintBrowser.tv.ImageList.Images.IndexOfKey("BeginCT");
                endCTImageIndex = paintBrowser.tv.ImageList.Images.IndexOfKey("EndCT");
                supportImageIndex = paintBrowser.tv.ImageList.Images.IndexOfKey("SUPPORTINST");
                // BeginUpdate and EndUpdate bracket the whole build, so the tree view repaints
                // once instead of once for every node added.
                paintBrowser.tv.BeginUpdate();
                try
                {
                //This is done to create Instruction Nodes
                Dictionary<int, PaintInstructionNode> paintStrkHash = CreatePaintStrokeNodes(paintStrokeCount, procedureIdentifier, pathProcedure);
                List<String> paintFlow = CheckPaintFlow();

                // CheckPaintFlow always seeds the list with "0". A list holding only that entry
                // means no brush line had "0" in both of its first two fields, so a stroke can
                // only close on brush number 0.
                if ((paintFlow.Count == 1) && (paintFlow[0].Equals("0")))
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, "Brush specification does not contain a entry for no paint flow.");
                UpdatePaintStroke(checkProgramNodesExistance, pathProcedure, paintStrkHash);
                }
                finally
                {
                    paintBrowser.tv.EndUpdate();
                }
            }
            catch (Exception e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("Open Existing Program"), "CreateProcedureNode : " + e.Message);
            }
        }

        /// <summary>
        /// Calls the methods to create PaintStroke Nodes
        /// </summary>
        /// <param name="procedureNode"></param>
        /// <param name="paintStrokeInstructionAssociation"></param> contains the hashtable of all instructions which belong to a particular event
        /// <param name="tableCountNumber"></param> Index of current instruction in the paintStrokeInstructionAssociation table
        /// <param name="paintStrokeInformationCount"></param> total number of instructions in the paintStrokeTable
        void CreateNextPaintStroke(TreeNode procedureNode, Dictionary<int, PaintInstructionNode> paintStrokeInstructionAssociation, int tableCountNumber, int paintStrokeInformationCount)
        {
            {
                // Walks the keys from tableCountNumber to paintStrokeInformationCount, builds at
                // most one stroke per call, and recurses on what is left. start makes the first
                // present key create the stroke node. paintEvent turns true after the first paint
                // move, and from then on moves, actions and calls join the stroke instead of going
                // to Support Instructions. tempNode remembers a paint move already taken in
                // through GetAllInstructionCollection, and nodeCT is local, so each recursion
                // level makes at most one support group of its own.
                Boolean start = false;
                Boolean checkEnd;
                List<String> paintFlow = CheckPaintFlow();
                Hashtable instWisePairing = new Hashtable();
                // The stroke number is one past Helper.GetLastPaintLcount for this procedure node.
                // It is used in the node text PaintStroke_N and as the key by which
                // CreateInstructionNodesUnderPaintStroke finds the stroke again from that text.
                int paintStrokeCount = Helper.GetLastPaintLcount(procedureNode);
                paintStrokeCount++;
                int tempcount = tableCountNumber - 1;
                TreeNode tempNode = new TreeNode();
                PaintStrokeInformation paintStrokeInformationInstance = new PaintStrokeInformation();
                bool paintEvent = false;
                NodeSupportInstructions nodeCT = null;
                if (paintStrokeInstructionAssociation.Count > 0)
                {
                    // checkEnd is false when the remaining entries contain a no-flow SetBrush, or
                    // no SetBrush or paint move at all. That case takes the first branch below,
                    // where a stroke closes at the no-flow brush. When checkEnd is true,
                    // everything up to the last key becomes one stroke and a warning is logged.
                    checkEnd = CheckIfTheHashTableHasEndBrush(paintStrokeInstructionAssociation, tableCountNumber, paintStrokeInformationCount, paintFlow);
                    NodeStroke paintStroke = null;
                    // Example with no-flow brushes {0,2} and keys 1 MoveJ, 2 SetBrush 1, 3 PaintL
                    // a, 4 PaintL b, 5 SetBrush 2, 6 MoveL, 7 PaintL c, 8 MoveL. Key 1 goes to
                    // Support Instructions because paintEvent is still false, and keys 2 to 4 are
                    // paired. At key 5 the brush is no-flow, so 6 and 7 are added, the stroke is
                    // attached with keys 2 to 7, those keys are removed, and the call recurses on
                    // "8;8", where the trailing MoveL also goes to Support Instructions.
                    for (int keyCount = tableCountNumber; keyCount <= paintStrokeInformationCount; keyCount++)
                    {

                        // Keys already removed, either as support instructions or by a deeper
                        // recursion, are skipped, so the range can contain gaps.
                        if (paintStrokeInstructionAssociation.Count > 0 && paintStrokeInstructionAssociation.ContainsKey(keyCount))
                        {
                            Object a = paintStrokeInstructionAssociation[keyCount];

                            // The stroke node is created at the first present key but attached to
                            // the procedure only when it is registered below. A call that meets
                            // only support instructions creates a node that is never attached.
                            if (!start)
                            {
                                //Create PaintStroke Node
                                paintStroke = new NodeStroke();
                                Guid g = Guid.NewGuid();
                                paintStroke.UID = g.ToString();
                                paintStroke.Text = "PaintStroke_" + paintStrokeCount;
                                paintStroke.ImageIndex = 8;
                                start = true;
                            }
                            if (!checkEnd)
                            {//if the paintstroke has end brush

                                if (a is NodePaintL)
                                {
                                    //instruction type is paintLDO and paint C
                                    if (tempNode != (TreeNode)a)
                                    {
                                        NodePaintL instruction = (NodePaintL)a;
                                        tempcount++;
                                        instWisePairing.Add(keyCount, instruction);
                                        if (paintStroke != null &&  instruction.RsInstruction != null)
                                        {
                                            // SetPaintStrokeState runs for every paired paint move
                                            // and SetBrush in this branch, so a single hidden
                                            // instruction is enough to hide the whole stroke.
                                            SetPaintStrokeState(paintStroke, instruction.RsInstruction);
                                        }
                                        paintEvent = true;
                                    }
                                }
                                else
                                {

                                    if (a is NodeSetBrush)
                                    {
                                        //instruction type is setbrush
                                        tempcount++;
                                        NodeSetBrush instruction = (NodeSetBrush)a;
                                        instWisePairing.Add(keyCount, instruction);
                                        if (paintStroke != null && instruction.RsInstruction != null)
                                        {
                                            SetPaintStrokeState(paintStroke, instruction.RsInstruction);
                                        }
                                        // GetAllInstructionCollection reads the entry after the
                                        // matched SetBrush without a ContainsKey check, and this
                                        // guard keeps that read in range. A SetBrush at the last
                                        // key has nothing after it to take in, so the else branch
                                        // closes the stroke as it stands.
                                        if (keyCount + 1 <= paintStrokeInformationCount)
                                        {
                                            //if it is a brush with no paint flow
                                            if (paintFlow.Contains(instruction.BrushNumber.ToString()))
                                            {
                                                Dictionary<int, PaintInstructionNode> newPaintStrokeAssociation = GetAllInstructionCollection(keyCount, paintStrokeInformationCount, paintStrokeInstructionAssociation, instruction);
                                                foreach (int keyValues in newPaintStrokeAssociation.Keys)
                                                {
                                                    Object value = newPaintStrokeAssociation[keyValues];
                                                    if (value is NodePaintL)
                                                    {
                                                        tempcount++;
                                                        instWisePairing.Add(keyValues, (NodePaintL)value);
                                                        tempNode = (NodePaintL)value;
                                                    }
                                                    else
                                                        if (value is NodeSetBrush)
                                                        {
                                                            tempcount++;
                                                            instWisePairing.Add(keyValues, (NodeSetBrush)value);
                                                        }
                                                        else
                                                            if (value is NodeMove || value is NodeAction || value is NodeProcAID)
                                                            {
                                                                tempcount++;
                                                                instWisePairing.Add(keyValues, (PaintInstructionNode)value);
                                                            }
                                                }
                                                // The stroke is registered under its number and
                                                // attached before
                                                // CreateInstructionNodesUnderPaintStroke runs,
                                                // because that method finds the stroke among
                                                // procedureNode's children by the number in its
                                                // text. Only after that are the paired keys removed,
                                                // so the recursive call starts after this stroke.
                                                if (instWisePairing.Count > 0)
                                                {
                                                    paintStrokeInformationInstance.PaintStrokeNodes.Add(paintStrokeCount, instWisePairing);
                                                    if(paintStroke!=null)
                                                        procedureNode.Nodes.Add(paintStroke);
                                                    CreateInstructionNodesUnderPaintStroke(paintStrokeInformationInstance, procedureNode, tableCountNumber, paintStrokeInformationCount);
                                                    Dictionary<int, PaintInstructionNode> newAssociationTable = UpdatePaintStrokeHashTable(paintStrokeInstructionAssociation, instWisePairing);
                                                    paintEvent = false;//to handle the paint event which does not have an end brush
                                                    // GetFirstKeyEntryInHashtable returns "first;last"
                                                    // for the remaining keys, for example "8;8", or an
                                                    // empty string when every key has been used, which
                                                    // ends the recursion.
                                                    string getNextSequence = GetFirstKeyEntryInHashtable(paintStrokeInstructionAssociation);
                                                    if (getNextSequence != "")
                                                    {
                                                        string[] getTableCountNumber = getNextSequence.Split(';');
                                                        int newTableCountNumber = Convert.ToInt32(getTableCountNumber[0]);
                                                        int newPaintStrokeInformationCount = Convert.ToInt32(getTableCountNumber[1]);
                                                        CreateNextPaintStroke(procedureNode, newAssociationTable, newTableCountNumber, newPaintStrokeInformationCount);
                                                    }
                                                }
                                            }
                                        }
                                        //if the setbrush is the last instruction
                                        else
                                        {
                                            // Closes the stroke at a final SetBrush unless this
                                            // call has already registered the stroke number.
                                            if (paintStrokeInstructionAssociation != null && !paintStrokeInformationInstance.PaintStrokeNodes.ContainsKey(paintStrokeCount))
                                            {
                                                paintStrokeInformationInstance.PaintStrokeNodes.Add(paintStrokeCount, instWisePairing);
                                                if(paintStroke!=null)
                                                    procedureNode.Nodes.Add(paintStroke);
                                                CreateInstructionNodesUnderPaintStroke(paintStrokeInformationInstance, procedureNode, tableCountNumber, paintStrokeInformationCount);
                                            }
                                        }
                                    }
                                    else
                                        if (a is NodeAction)
                                        {
                                            //Load as a Action
                                            NodeAction actionInstruction = a as NodeAction;
                                            // Before the stroke's first paint move, an action
                                            // belongs to Support Instructions, and its key is
                                            // removed so later passes and recursions don't see it
                                            // again. After the first paint move, the action
                                            // becomes part of the stroke.
                                            if (paintEvent)
                                            {
                                                tempcount++;
                                                instWisePairing.Add(keyCount, actionInstruction);
                                            }
                                            else
                                            {
                                                nodeCT = CreateActionSupportInstruction(procedureNode, nodeCT, actionInstruction);
                                                paintStrokeInstructionAssociation.Remove(keyCount);
                                            }
                                        }
                                        else
                                            if (a is NodeMove)
                                            {
                                                //Load as a Move instruction
                                                NodeMove moveInstruction = a as NodeMove;
                                                // Moves follow the same rule as actions.
                                                // CreateMoveSupportInstruction also picks the joint,
                                                // circular or linear image from the move's text.
                                                if (paintEvent)
                                                {
                                                    tempcount++;
                                                    instWisePairing.Add(keyCount, moveInstruction);
                                                }
                                                else
                                                {
                                                    nodeCT = CreateMoveSupportInstruction(procedureNode, nodeCT, moveInstruction);
                                                    paintStrokeInstructionAssociation.Remove(keyCount);
                                                }
                                            }
                                            else
                                                if (a is NodeProcAID)
                                                {
                                                    //Subroutine call 
                                                    NodeProcAID subroutineInstruction = a as NodeProcAID;
                                                    if (paintEvent)
                                                    {
                                                        tempcount++;
                                                        instWisePairing.Add(keyCount, subroutineInstruction);
                                                    }
                                                    else
                                                    {
                                                        // A procedure call outside a stroke is added to the
                                                        // support group directly. Its image is set only
                                                        // after the Add, because its TreeView, whose image
                                                        // list supplies the index, is null until the node is
                                                        // attached.
                                                        RsInstruction rsInstruct = subroutineInstruction.RsInstruction;
                                                        if (nodeCT == null)
                                                        {
                                                            nodeCT = CreateSupportInstructionRootNode(procedureNode);
                                                        }
                                                        nodeCT.Nodes.Add(subroutineInstruction);
                                                        subroutineInstruction.ImageIndex = subroutineInstruction.TreeView.ImageList.Images.IndexOfKey("ProcExecutionSequence");
                                                        paintStrokeInstructionAssociation.Remove(keyCount);
                                                    }
                                                }
                                }
                            }
                            else
                            {

                                //if the paintstroke is not on the last,i.e.,if paintStroke does not have an endBrush

                                if (checkEnd && keyCount <= paintStrokeInformationCount)
                                {
                                    if (a is NodePaintL)
                                    {
                                        //Load as a paintL
                                        NodePaintL instruction = (NodePaintL)a;
                                        tempcount++;
                                        instWisePairing.Add(keyCount, instruction);
                                        paintEvent = true;
                                    }
                                    else
                                    {
                                        if (a is NodeSetBrush)
                                        {
                                            tempcount++;
                                            NodeSetBrush instruction = (NodeSetBrush)a;
                                            instWisePairing.Add(keyCount, instruction);
                                        }
                                        else
                                            if (a is NodeMove)
                                            {
                                                //Load as a Move instruction
                                                NodeMove instruction = a as NodeMove;
                                                if (paintEvent)
                                                {
                                                    tempcount++;
                                                    instWisePairing.Add(keyCount, instruction);
                                                }
                                                else
                                                {
                                                    nodeCT = CreateMoveSupportInstruction(procedureNode, nodeCT, instruction);
                                                    paintStrokeInstructionAssociation.Remove(keyCount);
                                                }
                                            }
                                            else
                                                if (a is NodeAction)
                                                {
                                                    //Load as a Action
                                                    NodeAction instruction = a as NodeAction;
                                                    if (paintEvent)
                                                    {
                                                        tempcount++;
                                                        instWisePairing.Add(keyCount, instruction);
                                                    }
                                                    else
                                                    {
                                                        nodeCT = CreateActionSupportInstruction(procedureNode, nodeCT, instruction);
                                                        paintStrokeInstructionAssociation.Remove(keyCount);
                                                    }
                                                }
                                                else
                                                    if (a is NodeProcAID)
                                                    {
                                                        //Subroutine call 
                                                        NodeProcAID subroutineInstruction = a as NodeProcAID;
                                                        if (paintEvent)
                                                        {
                                                            tempcount++;
                                                            instWisePairing.Add(keyCount, subroutineInstruction);
                                                        }
                                                        else
                                                        {
                                                            RsInstruction rsInstruct = subroutineInstruction.RsInstruction;
                                                            if (nodeCT == null)
                                                            {
                                                                nodeCT = CreateSupportInstructionRootNode(procedureNode);
                                                            }
                                                            nodeCT.Nodes.Add(subroutineInstruction);
                                                            subroutineInstruction.ImageIndex = subroutineInstruction.TreeView.ImageList.Images.IndexOfKey("ProcExecutionSequence");
                                                            paintStrokeInstructionAssociation.Remove(keyCount);
                                                        }
                                                    }
                                    }
                                    //if it is the last insruction in the paintStrokeHashtable, 
                                    if (keyCount == paintStrokeInformationCount)
                                    {
                                        paintStrokeInformationInstance.PaintStrokeNodes.Add(paintStrokeCount, instWisePairing);
                                        if (paintStroke != null)
                                            procedureNode.Nodes.Add(paintStroke);
                                        CreateInstructionNodesUnderPaintStroke(paintStrokeInformationInstance, procedureNode, tableCountNumber, paintStrokeInformationCount);
                                        PaintAddin.OutputLog(LogMessageSeverity.Warning, "", "PaintStroke_" + paintStrokeCount + " does not have an end brushNumber with no paint flow");
                                        // Support keys were removed as they were met, and the
                                        // paired keys are removed here, so no key in the range is
                                        // left and the empty result from
                                        // GetFirstKeyEntryInHashtable ends the recursion.
                                        Dictionary<int, PaintInstructionNode> newAssociationTable = UpdatePaintStrokeHashTable(paintStrokeInstructionAssociation, instWisePairing);
                                        paintEvent = false;
                                        string getNextSequence = GetFirstKeyEntryInHashtable(paintStrokeInstructionAssociation);
                                        if (getNextSequence != "")
                                        {
                                            string[] getTableCountNumber = getNextSequence.Split(';');
                                            int newTableCountNumber = Convert.ToInt32(getTableCountNumber[0]);
                                            int newPaintStrokeInformationCount = Convert.ToInt32(getTableCountNumber[1]);
                                            CreateNextPaintStroke(procedureNode, newAssociationTable, newTableCountNumber, newPaintStrokeInformationCount);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the "Support Instructions" group and adds it under the node that
        /// Helper.GetNodeFromUniqueId returns for the procedure's RsProcedure id. procedureNode
        /// must be a NodeProcedure because the as-cast result is dereferenced. Callers create the
        /// group lazily and keep the returned node, so later support instructions at the same level
        /// share it.
        /// </summary>
        private NodeSupportInstructions CreateSupportInstructionRootNode(TreeNode procedureNode)
        {
            NodeSupportInstructions nodeCT = null;
            PaintInstructionNode rsPathNode = Helper.GetNodeFromUniqueId((procedureNode as NodeProcedure).RsProcedure.UniqueId);
            nodeCT = new NodeSupportInstructions();
            nodeCT.ImageIndex = supportImageIndex;
            nodeCT.ImageKey = "SUPPORTINST";
            nodeCT.SelectedImageIndex = supportImageIndex;
            nodeCT.SelectedImageKey = "SUPPORTINST";
            nodeCT.Name = "SUPPORTINST";
            nodeCT.Text = "Support Instructions";
            nodeCT.UID = Guid.NewGuid().ToString();
            rsPathNode.Nodes.Add(nodeCT);
            return nodeCT;
        }

        /// <summary>
        /// Adds a move that lies outside any stroke to the support group, creating the group on
        /// first use, and returns the group for the caller to reuse. The image follows the text
        /// prefix: MoveJ or MoveAbsJ get the joint image, MoveC or PaintC the circular one, and
        /// anything else the linear targets image, so "MoveL p20" gets TARGETS.
        /// </summary>
        private NodeSupportInstructions CreateMoveSupportInstruction(TreeNode procedureNode, NodeSupportInstructions nodeCT, NodeMove moveInstruction)
        {
            PaintInstructionNode rsPathNode = Helper.GetNodeFromUniqueId((procedureNode as NodeProcedure).RsProcedure.UniqueId);
            RsInstruction rsInstruct = moveInstruction.RsInstruction;
            if (nodeCT == null)
            {
                nodeCT = new NodeSupportInstructions();
                nodeCT.ImageIndex = supportImageIndex;
                nodeCT.ImageKey = "SUPPORTINST";
                nodeCT.SelectedImageIndex = supportImageIndex;
                nodeCT.SelectedImageKey = "SUPPORTINST";
                nodeCT.Name = "SUPPORTINST";
                nodeCT.Text = "Support Instructions";
                nodeCT.UID = Guid.NewGuid().ToString();
                rsPathNode.Nodes.Add(nodeCT);
            }
            if ((moveInstruction.Text.StartsWith("MoveJ")) || (moveInstruction.Text.StartsWith("MoveAbsJ")))
            {
                //Load the movej or moveabsJ as a joint move
                moveInstruction.ImageKey = "JOINTTARGETS";
                moveInstruction.SelectedImageKey = "JOINTTARGETS";
            }
            else
            {
                //Load as a circular or a linear movement
                if (moveInstruction.Text.StartsWith("MoveC"))
                {
                    //load the movec as a circular movement
                    moveInstruction.ImageKey = "CIRCULARTARGETS";
                    moveInstruction.SelectedImageKey = "CIRCULARTARGETS";
                }
                else
                {
                    if (moveInstruction.Text.StartsWith("PaintC"))
                    {
                        //load the paintc as a circular movement
                        moveInstruction.ImageKey = "CIRCULARTARGETS";
                        moveInstruction.SelectedImageKey = "CIRCULARTARGETS";
                    }
                    else
                    {
                        moveInstruction.ImageKey = "TARGETS";
                        moveInstruction.SelectedImageKey = "TARGETS";
                    }
                }
            }
            nodeCT.Nodes.Add(moveInstruction);
            return nodeCT;
        }

        /// <summary>
        /// Uses the same lazy group handling as the move variant. Every action outside a stroke
        /// shows the SETBRUSH image key.
        /// </summary>
        private NodeSupportInstructions CreateActionSupportInstruction(TreeNode procedureNode, NodeSupportInstructions nodeCT, NodeAction actionInstruction)
        {
            RsInstruction rsInstruct = actionInstruction.RsInstruction;
            PaintInstructionNode rsPathNode = Helper.GetNodeFromUniqueId((procedureNode as NodeProcedure).RsProcedure.UniqueId);

            if (nodeCT == null)
            {
                nodeCT = new NodeSupportInstructions();
                nodeCT.ImageIndex = supportImageIndex;
                nodeCT.ImageKey = "SUPPORTINST";
                nodeCT.SelectedImageIndex = supportImageIndex;
                nodeCT.SelectedImageKey = "SUPPORTINST";
                nodeCT.Name = "SUPPORTINST";
                nodeCT.Text = "Support Instructions";
                nodeCT.UID = Guid.NewGuid().ToString();
                rsPathNode.Nodes.Add(nodeCT);
            }
            actionInstruction.ImageKey = "SETBRUSH";
            actionInstruction.SelectedImageKey = "SETBRUSH";
            nodeCT.Nodes.Add(actionInstruction);

            return nodeCT;

        }

        /// <summary>
        /// Create associations of paint strokes based on setbrush, paintL/Do and PaintC instructions and sporting instructions for the passed procedure
        /// </summary>
        private Dictionary<int, PaintInstructionNode> CreatePaintStrokeNodes(int paintStrokeCount, String procedureIdentifier, RsPathProcedure path)
        {
            // Numbers each instruction of the matching procedure from key 1 upward in program
            // order and wraps it in a node type by kind. PaintL, PaintLDO and PaintC become paint
            // nodes and other moves become move nodes. Actions without arguments and path calls
            // become procedure-call nodes. Valid SetBrush lines become SetBrush nodes, while
            // invalid SetBrush lines and other actions become action nodes. Instructions of any
            // other type get no key.
            Dictionary<int, PaintInstructionNode> PaintStrokeInstructionAssociation = new Dictionary<int, PaintInstructionNode>();
            listSupport.Clear();
            try
            {
                Station currentStation = Project.ActiveProject as Station;
                TreeNode rootTaskNode = PaintAddin.pPBrowserRootProgramNode;
                // keyValue is incremented just before each Add, so keys are consecutive from 1
                // with no gaps; for example, MoveJ, SetBrush and PaintL get keys 1, 2 and 3.
                int keyValue = 0;
                foreach (TreeNode programNode in rootTaskNode.Nodes)
                {
                    foreach (TreeNode node in programNode.Nodes)
                    {
                        // The procedure is found by its text under each module node of the browser
                        // root. This is why CreateProcedureNode attaches the node and resets the
                        // root before calling here.
                        if (node.Text == path.Name)
                        {
                            if (path.Instructions.Count > 0)
                            {
                                foreach (RsInstruction inst in path.Instructions)
                                {
                                    if (inst is RsMoveInstruction)
                                    {
                                        if ((inst.Name.Equals("PaintL")) || (inst.Name.Equals("PaintLDO")) || (inst.Name.Equals("PaintC")))
                                        {
                                            NodePaintL paintNode = CreatePaintNode(inst);
                                            keyValue++;
                                            PaintStrokeInstructionAssociation.Add(keyValue, paintNode);
                                        }
                                        else
                                        {
                                            NodeMove moveNode = CreateMoveLNode(inst);
                                            keyValue++;
                                            PaintStrokeInstructionAssociation.Add(keyValue, moveNode);
                                        }
                                    }
                                    else
                                    {
                                        if (inst is RsActionInstruction)
                                        {
                                            // An action instruction with no arguments is handled
                                            // like a procedure call, not like an action.
                                            if (inst.InstructionArguments.Count == 0)
                                            {
                                                TreeNode parentNode = Helper.GetNodeFromUniqueId(path.UniqueId);
                                                NodeProcAID pnode = new NodeProcAID(inst, parentNode as NodeProcedure);
                                                pnode.RsInstruction = inst as RsActionInstruction;
                                                keyValue++;
                                                PaintStrokeInstructionAssociation.Add(keyValue, pnode);
                                            }
                                            else
                                            {

                                                if (inst.Name.Equals("SetBrush"))
                                                {
                                                    // A SetBrush that passes Helper.IsValidSetbrush but
                                                    // whose instruction description cannot be found is
                                                    // skipped without a key. A SetBrush that fails the
                                                    // check is kept as a plain action, so it never opens
                                                    // or closes a stroke.
                                                    if (Helper.IsValidSetbrush(inst))
                                                    {
                                                        RsInstructionDescription instrDesc;
                                                        if (currentStation.ActiveTask.InstructionDescriptions.TryGetInstructionDescription("SetBrush", out instrDesc))
                                                        {
                                                            NodeSetBrush setBrushInstruction = CreateSetBrushNode(instrDesc, inst);
                                                            keyValue++;
                                                            PaintStrokeInstructionAssociation.Add(keyValue, setBrushInstruction);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        NodeAction actionNode = CreateActionNode(inst);
                                                        keyValue++;
                                                        PaintStrokeInstructionAssociation.Add(keyValue, actionNode);
                                                    }
                                                }
                                                else
                                                {
                                                    NodeAction actionInstruction = CreateActionNode(inst);
                                                    keyValue++;
                                                    PaintStrokeInstructionAssociation.Add(keyValue, actionInstruction);
                                                }
                                            }

                                        }
                                        else
                                        {
                                            if (inst is RsPathCallInstruction)
                                            {
                                                TreeNode parentNode = Helper.GetNodeFromUniqueId(path.UniqueId);
                                                NodeProcAID pnode = new NodeProcAID(inst, parentNode as NodeProcedure);
                                                pnode.RsInstruction = inst as RsActionInstruction;
                                                keyValue++;
                                                PaintStrokeInstructionAssociation.Add(keyValue, pnode);
                                            }
                                        }

                                    }
                                }
                            }
                            // The search ends at the first matching procedure node, so the
                            // instructions are numbered only once.
                            return PaintStrokeInstructionAssociation;
                        }
                    }
                }
                return PaintStrokeInstructionAssociation;
            }
            catch (Exception e)
            {
                // On failure, the entries numbered so far are discarded, so no strokes are built
                // from part of the procedure.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "LoadPaintLogic:CreatePaintStroke", e.Message);
                PaintStrokeInstructionAssociation.Clear();
                return PaintStrokeInstructionAssociation;
            }
        }

        /// <summary>
        /// Builds a detached move node with image index 3. Unlike the three-argument
        /// CreateMoveLNode, it neither registers the node with AddNodeInHash nor attaches it, and
        /// leaves placement to the stroke builder.
        /// </summary>
        private static NodeMove CreateMoveLNode(RsInstruction inst)
        {
            return new NodeMove {
                Text = inst.DisplayName,
                ImageIndex = 3,
                RsInstruction = inst as RsMoveInstruction
            };
        }

        /// <summary>
        /// Builds a detached action node. Unlike the three-argument CreateActionNode, it does not
        /// call AddNodeInHash and does not attach the node.
        /// </summary>
        private static NodeAction CreateActionNode(RsInstruction inst)
        {
            return new NodeAction {
                Text = inst.DisplayName,
                ImageIndex = 3,
                RsInstruction = (inst as RsActionInstruction)
            };
        }

        /// <summary>
        /// Argument 0 must be a whole number, since Convert.ToInt32 throws otherwise, and the
        /// instruction needs at least five arguments. Argument 4 is forced enabled. When it is
        /// empty or not an integer, ApplicatorNumber becomes -99, and a non-integer value is also
        /// cleared from the instruction itself. For example, arguments "3", …, "abc" give
        /// BrushNumber 3, ApplicatorNumber -99 and an emptied argument 4.
        /// </summary>
        private static NodeSetBrush CreateSetBrushNode(RsInstructionDescription instrDesc, RsInstruction inst)
        {
            RsActionInstructionDescription description = (RsActionInstructionDescription)instrDesc;
            RsInstructionArgument[] argumentCollection = inst.InstructionArguments.ToArray();
            NodeSetBrush nodeSetBrush = new NodeSetBrush();

            nodeSetBrush.BrushNumber = Convert.ToInt32(argumentCollection[0].Value);
            nodeSetBrush.Text = inst.DisplayName;
            if (argumentCollection[4].Value != "")
            {
                argumentCollection[4].Enabled = true;
                int applicatorNumber;
                if (int.TryParse(argumentCollection[4].Value, out applicatorNumber))
                {
                    nodeSetBrush.ApplicatorNumber = applicatorNumber;
                }
                else
                {
                    argumentCollection[4].Value = "";
                    nodeSetBrush.ApplicatorNumber = -99;
                }
            }
            else
            {
                argumentCollection[4].Enabled = true;
                nodeSetBrush.ApplicatorNumber = -99;
            }
            nodeSetBrush.RsInstruction = inst as RsActionInstruction;
            nodeSetBrush.ImageIndex = 7;
            // Enabled X, Y and Z arguments are read as decimals, with an empty value counting as
            // 0; disabled ones leave the property unchanged. An empty Cond becomes "Disabled".
            foreach (RsInstructionArgument argument in ((RsInstruction)nodeSetBrush.RsInstruction).InstructionArguments)
            {
                switch (argument.Name)
                {
                    case "X":
                        if(argument.Enabled)
                            nodeSetBrush.XMajorAxis = string.IsNullOrEmpty(argument.Value) ? 0 : Convert.ToDecimal(argument.Value);
                        break;
                    case "Y":
                        if(argument.Enabled)
                            nodeSetBrush.YMajorAxis = string.IsNullOrEmpty(argument.Value) ? 0 : Convert.ToDecimal(argument.Value);
                        break;
                    case "Z":
                        if(argument.Enabled)
                            nodeSetBrush.ZMajorAxis = string.IsNullOrEmpty(argument.Value) ? 0 : Convert.ToDecimal(argument.Value);
                        break;
                    case "Cond":
                        nodeSetBrush.ConditionalParamter = string.IsNullOrEmpty(argument.Value) ? "Disabled" : argument.Value.ToString();
                        break;
                }
            }
            return nodeSetBrush;
        }

        /// <summary>
        /// The attribute is parsed as a visibility flag: false sets image 21 and Hidden, true sets
        /// image 8 and clears Hidden. Once the stroke shows image 21 it is left alone, so hiding
        /// sticks; flags true, false and true on three instructions leave the stroke hidden.
        /// Boolean.Parse throws on any text other than true or false.
        /// </summary>
        private static void SetPaintStrokeState(NodeStroke nodeStroke, RsInstruction inst)
        {
            bool isPaintStrokeVisible = true;
            //Set paintstroke to visible/hide as per paintstroke attribute
            if (inst.Attributes.ContainsAttributeKey("PaintStroke_Hidden_State"))
            {
                isPaintStrokeVisible = Boolean.Parse(inst.Attributes["PaintStroke_Hidden_State"].ToString());
                if (nodeStroke.ImageIndex != 21)
                {
                    if (isPaintStrokeVisible == false)
                    {
                        nodeStroke.ImageIndex = 21;
                        nodeStroke.Hidden = true;
                    }
                    else
                    {
                        nodeStroke.ImageIndex = 8;
                        nodeStroke.Hidden = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only PaintC gets the circular image; PaintL and PaintLDO show linear targets. Only image
        /// keys are set here, not an image index.
        /// </summary>
        private static NodePaintL CreatePaintNode(RsInstruction inst)
        {
            NodePaintL paintNode = new NodePaintL();
            paintNode.Text = inst.DisplayName;
            paintNode.RsInstruction = inst as RsMoveInstruction;
            if (inst.DisplayName.StartsWith("PaintC"))
            {
                paintNode.ImageKey = "CIRCULARTARGETS";
                paintNode.SelectedImageKey = "CIRCULARTARGETS";
            }
            else
            {
                paintNode.ImageKey = "TARGETS";
                paintNode.SelectedImageKey = "TARGETS";
            }
            return paintNode;
        }


        /// <summary>
        /// Scans all the instruction nodes after the inst parameter is passed
        /// </summary>
        /// <param name="inst">Instruction is referenced from this instruction </param>
        /// <returns> the list of all instructions following the inst provided in the argument</returns>
        List<RsInstruction> FindNodesAfter(RsInstruction inst)
        {
            // Follows Helper.GetNextRsInstruction until it returns null and returns every later
            // instruction in program order, without inst itself. For the second of five
            // instructions it returns the third to the fifth.
            List<RsInstruction> afterCTInstruction = new List<RsInstruction>();
            while (true)
            {
                RsInstruction nextInstruction = Helper.GetNextRsInstruction(inst);
                if (nextInstruction == null)
                {
                    break;
                }

                afterCTInstruction.Add(nextInstruction);
                inst = nextInstruction;
            }
            return afterCTInstruction;
        }



        /// <summary>
        /// Scans all the instruction nodes prior to the inst parameter is passed
        /// </summary>
        /// <param name="inst">Instruction is referenced from this instruction </param>
        /// <returns> the list of instructions between the prev setBrush or paint instruction and the inst provided in the argument</returns>
        List<RsInstruction> FindNodesPrior(RsInstruction inst)
        {
            // Walks backwards from inst and stops at the start of the procedure or at the first
            // earlier instruction whose name starts with PaintL (which includes PaintLDO) or
            // SetBrush, without adding that boundary. The list comes out nearest first, so callers
            // reverse it for program order; SetBrush, MoveL a, WaitWObj, inst gives [WaitWObj,
            // MoveL a].
            List<RsInstruction> beforeCTInstruction = new List<RsInstruction>();
            while (true)
            {
                RsInstruction prevInstruction = Helper.GetPrevRsInstruction(inst);
                if (prevInstruction == null)
                {
                    break;
                }
                if (prevInstruction.Name.StartsWith("PaintL") || prevInstruction.Name.StartsWith("SetBrush"))
                {
                    break;
                }
                beforeCTInstruction.Add(prevInstruction);
                inst = prevInstruction;
            }
            return beforeCTInstruction;
        }

        /// <summary>
        /// Adds unique id to each instruction 
        /// </summary>
        /// <param name="pathProcedure"></param>
        static void AddUniqueIds(RsPathProcedure pathProcedure)
        {
            // Copies each instruction's UniqueId into a UniqueId attribute. Instructions that
            // already carry the attribute are left as they are, so repeated calls add nothing new.
            foreach (RsInstruction inst in pathProcedure.Instructions)
            {
                if (!inst.Attributes.ContainsAttributeKey("UniqueId"))
                    inst.Attributes.Add("UniqueId", inst.UniqueId);
            }
        }

        /// <summary>
        /// Creates the subroutine call nodes relative to their neighbouring instructions
        /// </summary>
        /// <param name="procedure"></param>
        /// <param name="procAID"></param>
        void AddSequenceNodes(NodeProcedure procedure, Hashtable procAID)
        {
            // procAID must be keyed by the integers 0 to Count-1, because it is read by index.
            // Each call is anchored to the tree index of its previous instruction's node with
            // "prev". When it is the first instruction, it is anchored to the index of its next
            // instruction node's parent with "next". Without a node to anchor to, the two-argument
            // constructor is used. The created nodes are not stored here, so any placement comes
            // from the NodeProcAID constructor.
            for (int index = 0; index < procAID.Count; index++)
            {
                NodeProcAID procNode = procAID[index] as NodeProcAID;
                string uid = procNode.UID;
                RsInstruction procInstruction = procNode.RsInstruction;
                RsInstruction prevInstruction = Helper.GetPrevRsInstruction(procInstruction);
                if (prevInstruction != null)
                {
                    PaintInstructionNode prevNode = Helper.GetNodeFromUniqueId(prevInstruction.UniqueId);
                    if (prevNode != null)
                    {
                        int prevIndex = prevNode.Index;
                        new NodeProcAID(procInstruction, procedure, uid, prevIndex, "prev");
                    }
                    else
                    {
                        new NodeProcAID(procInstruction, procedure);
                    }
                }
                else
                {
                    RsInstruction nextInstruction = Helper.GetNextRsInstruction(procInstruction);
                    if (nextInstruction != null)
                    {
                        PaintInstructionNode nextNode = Helper.GetNodeFromUniqueId(nextInstruction.UniqueId);
                        if (nextNode != null)
                        {
                            int nextIndex = nextNode.Parent.Index;
                            new NodeProcAID(procInstruction, procedure, uid, nextIndex, "next");
                        }
                        else
                        {
                            new NodeProcAID(procInstruction, procedure);
                        }
                    }
                    else
                    {
                        new NodeProcAID(procInstruction, procedure);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the instructions in a paintStrokes into a hashtable in Sequence
        /// </summary>
        /// <param name="procedure"></param>
        /// <param name="programNode"></param>
        void AddSupportInstuctions(RsPathProcedure pathProcedure, NodeProcedure procedure, TreeNode paintStroke,
            RsInstruction instruction, List<RsInstruction> instList, Boolean lastNode)
        {
            try
            {
                // An empty list does nothing. Otherwise a new support group is inserted at the
                // stroke's index, which puts it just before that stroke, or appended after all
                // nodes when lastNode is true. A clone also goes into currentConveyorNode, whose
                // child count CheckAndInsertRootNode uses.
                if (instList.Count > 0)
                {
                    NodeSupportInstructions parentCT = new NodeSupportInstructions();
                    parentCT.ImageIndex = supportImageIndex;
                    parentCT.ImageKey = "SUPPORTINST";
                    parentCT.SelectedImageIndex = supportImageIndex;
                    parentCT.SelectedImageKey = "SUPPORTINST";
                    parentCT.Name = "SUPPORTINST";
                    parentCT.Text = "Support Instructions";
                    parentCT.UID = Guid.NewGuid().ToString();
                    if ((parentCT.UID != null) && (parentCT.Text != null))
                    {
                        if (!lastNode)
                        {
                            int index = paintStroke.Index;
                            procedure.Nodes.Insert(index, parentCT);
                        }
                        else
                        {
                            procedure.Nodes.Add(parentCT);
                        }

                        TreeNode node = (TreeNode)parentCT.Clone();
                        currentConveyorNode.Nodes.Insert(currentConveyorNode.Nodes.Count, node);
                    }
                    // Only the listed names get child nodes: WaitWObj, ActUnit, DeactUnit,
                    // DropWObj and SetDO as actions, and MoveL, MoveAbsJ and MoveJ as moves.
                    // PaintL, SetBrush and every other name, MoveC included, are left out of the
                    // group.
                    foreach (RsInstruction inst in instList)
                    {
                        switch (inst.Name)
                        {
                            case "WaitWObj":
                            case "ActUnit":
                            case "DeactUnit":
                            case "DropWObj":
                            case "SetDO":
                                CreateActionNode(parentCT.Index, inst, parentCT);
                                break;
                            case "MoveL":
                            case "MoveAbsJ":
                            case "MoveJ":
                                CreateMoveLNode(parentCT.Index, inst, parentCT);
                                break;
                            case "PaintL":
                            case "SetBrush":
                                default:
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("Open Existing Program"), "ShowInstructionInsideEvent : " + e.Message);
            }
        }

        /// <summary>
        /// Creates associations between the setbrush/paint instructions
        /// </summary>
        /// <param name="procedure"></param>
        /// <param name="programNode"></param>
        Hashtable AllEventsAndAssociations(TreeNode checkProgramNodesExistance, RsPathProcedure path)
        {
            // The nodes iterated as moduleNode are matched against path.Name, so they are
            // procedure nodes. For every node in a stroke whose previous sibling is a SetBrush,
            // the code walks back until the current node's previous sibling is a paint or move
            // node. Each visited non-action node is added as a key, with the starting node as its
            // value. Children PaintL p1, SetBrush s1, PaintL p2 give {s1: p2}. Hashtable.Add
            // throws if one event node is reached twice.
            Hashtable listOfPaintEvents = new Hashtable();
            foreach (TreeNode moduleNode in checkProgramNodesExistance.Nodes)
            {
                if (moduleNode.Text == path.Name)
                {
                    foreach (TreeNode paintStrkNode in moduleNode.Nodes)
                    {
                        foreach (TreeNode node in paintStrkNode.Nodes)
                        {
                            if (node.PrevNode != null && node.PrevNode is NodeSetBrush)
                            {
                                TreeNode pictureStationEvent = node;
                                while ((pictureStationEvent != null) && !(pictureStationEvent.PrevNode is NodePaintL) && !(pictureStationEvent.PrevNode is NodeMove))
                                {
                                    pictureStationEvent = pictureStationEvent.PrevNode;
                                    // When the starting node is itself a SetBrush, as with two
                                    // SetBrush lines in a row, the walk adds nothing.
                                    if (!(node is NodeSetBrush))
                                    {
                                        if (pictureStationEvent == null)
                                        {
                                            break;
                                        }
                                        if (!(pictureStationEvent is NodeAction))
                                        {
                                            listOfPaintEvents.Add(pictureStationEvent, node);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return listOfPaintEvents;
        }

        //Gets the first instruction along a tree node at the same inner level of the tree
        public TreeNode FindPrevpaintL(TreeNode node)
        {
            // Returns null when node is null or first among its siblings. Otherwise it walks back
            // and returns the first node whose previous sibling is a NodePaintL: the node just
            // after that paint move, which may be node itself. Siblings p1, s1, p2 called with p2
            // return s1; with no earlier paint move the walk runs off the start and returns null.
            TreeNode parent = node;
            if (parent != null)
            {
                if (parent.PrevNode != null)
                {
                    while ((parent != null) && !(parent.PrevNode is NodePaintL))
                    {
                        parent = parent.PrevNode;
                    }
                    return parent;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Finds whether the Program Already exists in the browser tree
        /// </summary>
        /// <param name="checkProgramNodesExistance"></param>
        /// <param name="moduleName"></param>
        public TreeNode FindProgram(String moduleName, TreeNode taskNode)
        {
            // Matches the text exactly and case-sensitively, on direct children only. The first
            // match wins, and null means the module has no node yet.
            TreeNode pNode = taskNode;
            TreeNode result = null;
            foreach (TreeNode node in pNode.Nodes)
            {
                if (node.Text == moduleName)
                {
                    result = node;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the target names of the paint instructions in the active procedure and
        /// sets the default work object on move instructions without one
        /// </summary>
        /// <returns></returns>
        public ArrayList GetAllTargetNamesFromMoveInstruction()
        {
            // Only names starting with PaintL, PaintLDO included, contribute their first argument,
            // and names may repeat. PaintC and other moves fall to the else branch, which only
            // fills an empty work object with "wobj0". The list feeds UpdateTargetNames.
            Station currentStation = Project.ActiveProject as Station;
            ArrayList targetNames = new ArrayList();
            foreach (RsInstruction inst in currentStation.ActiveTask.ActivePathProcedure.Instructions)
            {
                if (inst.Name.StartsWith("PaintL"))
                {
                    RsInstructionArgument[] arguments = inst.InstructionArguments.ToArray();
                    targetNames.Add(arguments[0].Value.ToString());
                    RsMoveInstruction paintInstruction = inst as RsMoveInstruction;
                    if (paintInstruction.GetWObjArgument().Value.ToString() == string.Empty)
                    {
                        RsInstructionArgument wobjArgument = paintInstruction.GetWObjArgument();
                        wobjArgument.Value = "wobj0";
                    }
                }
                else if (inst is RsMoveInstruction)
                {
                    RsMoveInstruction moveInstruction = inst as RsMoveInstruction;
                    if (moveInstruction.GetWObjArgument().Value.ToString() == string.Empty)
                    {
                        RsInstructionArgument wobjArgument = moveInstruction.GetWObjArgument();
                        wobjArgument.Value = "wobj0";
                    }
                }
            }
            return targetNames;
        }

        /// <summary>
        /// Loads a module file into the controller and synchronizes its procedures to the station
        /// </summary>
        /// <param name="pFileName"></param>
        /// <param name="brushSpec"></param>
        /// <param name="workPieceInfo"></param>
        /// <param name="moduleName"></param>
        /// <param name="currentTask"></param>
        public void ReadProgramFromMod(string pFileName, string brushSpec, string workPieceInfo, string moduleName, LgTask currentTask)
        {
            // The undo step opened here is closed in finally on every exit path, and the progress
            // bar started below is stopped there as well, so a failing load leaves neither of them
            // open.
            string undoStepName = "Load Program";
            PaintAddin.UndoStepStart(undoStepName, false);
            try
            {
                Station currentStation = Project.ActiveProject as Station;
                RsTask activeTask = currentStation.ActiveTask;
                _lgTask = currentTask;
                bool moduleFound = false;
                // _lgTask and rsControllerInfo are set first because CreateBrowserStructure,
                // called below for each routine, reads both.
                rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(_lgTask.Task.Parent as RsIrc5Controller);
                LgVcTask vcTask = new LgVcTask(rsControllerInfo.VirtController, activeTask.Name);
                ThreadedProgressPane.StartProgressBar();
                // The file must be loaded into the virtual controller task before GetModules,
                // where the loaded module is looked up by the name the caller passes. A
                // TimeoutException from the controller is reported as an information message
                // rather than an error.
                vcTask.LoadModuleFromFile(pFileName, activeTask);
                string loadedModuleName = string.Empty;
                PaintAddin.OutputLog(LogMessageSeverity.Information, rsControllerInfo.ShortName, "Program " + pFileName + " Loaded");
                DRAVEVIO.Robotics.Controllers.RapidDomain.Module[] modules = vcTask.VcTask.GetModules();
                DRAVEVIO.Robotics.Controllers.RapidDomain.Routine[] routines = null;
                foreach (DRAVEVIO.Robotics.Controllers.RapidDomain.Module module in modules)
                {
                    // The module name must match exactly. When no module matches, nothing is
                    // synchronized and nothing is logged beyond the load message.
                    if (module.Name.ToString() == moduleName)
                    {
                        loadedModuleName = module.Name;
                        routines = module.GetRoutines();
                        moduleFound = true;
                    }
                }
                if (moduleFound)
                {
                    foreach (DRAVEVIO.Robotics.Controllers.RapidDomain.Routine routine in routines)
                    {
                        // A routine with no station procedure in that module gets a new, empty
                        // procedure added to the task for the sync to fill. When one exists, the
                        // loop replaces it with the last procedure of that module in the task that
                        // has the routine's name.
                        RsPathProcedure pathProcedure = currentStation.ActiveTask.FindPathProcedureFromModuleScope(routine.Name, loadedModuleName);
                        if (pathProcedure == null)
                        {
                            pathProcedure = new RsPathProcedure(routine.Name);
                            activeTask.PathProcedures.Add(pathProcedure);
                        }
                        else
                        {
                            foreach (RsPathProcedure procedure in currentStation.ActiveTask.PathProcedures)
                            {
                                if (routine.Name == procedure.Name && procedure.ModuleName == loadedModuleName)
                                {
                                    pathProcedure = procedure;
                                }
                            }
                        }
                        pathProcedure.ModuleName = loadedModuleName;
                        currentStation.ActiveTask.ActivePathProcedure = pathProcedure;
                        pathProcedure.Synchronize = true;
                        ProgressPane.SetText(activeTask.Name);
                        // Each routine is synced to the station through its "module/routine" path,
                        // with progress reported over 0.0 to 1.0 per routine. Only a successful
                        // sync leads to target renaming and tree building; a failure is logged and
                        // the loop moves on to the next routine.
                        bool isSynchronized = activeTask.SyncPathProcedure(pathProcedure.ModuleName.ToString() + "/" + routine.Name, SyncDirection.ToStation, new ArrayList(), new ProgressNotification(ProgressPane.OnProgress), 0.0, 1.0);
                        if (isSynchronized)
                        {
                            brushSpecificationName = brushSpec;
                            // The active procedure was set to this routine just above, so the
                            // collected names are this routine's paint targets.
                            ArrayList targetNames = GetAllTargetNamesFromMoveInstruction();
                            UpdateTargetNames(pathProcedure.ModuleName, targetNames);
                            // With sync2Station false, the first routine triggers
                            // Helper.CreateProgram and later routines only add their procedure
                            // nodes under the same module node.
                            CreateBrowserStructure(pathProcedure.ModuleName, routine.Name, brushSpec, workPieceInfo);
                            Helper.GetTaskNode((_lgTask.Task.Parent as RsIrc5Controller).Name);
                            currentStation.ActiveTask.ActivePathProcedure = pathProcedure;
                            Helper.HightlightActiveProcedure();
                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Error, "", "Station could not be Synchronized");
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Information, "", "Change the controller status before loading the module");
            }
            catch (Exception e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Load Module : ", e.Message);
            }
            finally
            {
                if (undoStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoStepName = null;
                }
                ThreadedProgressPane.StopProgressBar();
            }
        }

        /// <summary>
        /// Renames the station targets after their robtargets and updates the instruction arguments
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="list"></param>
        public void UpdateTargetNames(string moduleName, ArrayList list)
        {
            try
            {
                Station currentStation = Project.ActiveProject as Station;
                Hashtable renamedTargets = new Hashtable();
                // An empty list changes nothing. Targets whose name starts with "il" are handled
                // only by the first loop, because continue skips the second. A match on robtarget
                // name and module there also marks the robtarget inline. In both loops a matched
                // target takes its robtarget's name, so a station target il_3 whose robtarget is
                // p10 becomes p10.
                if (list.Count > 0)
                {
                    foreach (RsTarget target in currentStation.ActiveTask.Targets)
                    {
                        if (target.Name.StartsWith("il"))
                        {
                            foreach (string targetName in list)
                            {
                                if (target.RobTarget.Name == targetName && target.RobTarget.ModuleName == moduleName)
                                {
                                    target.RobTarget.IsInline = true;
                                    target.Name = target.RobTarget.Name;
                                    if (!renamedTargets.ContainsKey(targetName))
                                    {
                                        renamedTargets.Add(targetName, target.RobTarget.Name);
                                    }
                                }
                            }
                            continue;
                        }
                        foreach (string targetName in list)
                        {
                            if (target.RobTarget.Name == targetName && target.RobTarget.ModuleName == moduleName)
                            {
                                if (target.RobTarget.Local)
                                {
                                    target.RobTarget.Local = true;
                                }
                                target.Name = target.RobTarget.Name;
                                if (!renamedTargets.ContainsKey(targetName))
                                {
                                    renamedTargets.Add(targetName, target.RobTarget.Name);
                                }
                            }
                        }
                    }
                    // Every instruction of the active procedure whose first argument equals a
                    // recorded name has that argument set to the recorded value. Only the first
                    // argument is compared.
                    foreach (DictionaryEntry entry in renamedTargets)
                    {
                        foreach (RsInstruction inst in currentStation.ActiveTask.ActivePathProcedure.Instructions)
                        {
                            RsInstructionArgument[] arguments = inst.InstructionArguments.ToArray();
                            if (arguments.Length > 0 && arguments[0].Value.ToString() == entry.Key.ToString())
                            {
                                arguments[0].Value = entry.Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("Open Existing Program"), "Graphical Event Shifting : " + e.Message);
            }
        }

        /// <summary>
        /// Collects the pointPositions with respective to the tabs
        /// </summary>
        private void CalculatePrevPaintInstruction(TreeNode paintTargetName)
        {
            // Looks up the node returned by FindPrevpaintL and copies the translation of the first
            // station target whose name equals the first argument of the paint move just before
            // that node into prevTargetX, prevTargetY and
            // prevTargetZ. If FindPrevpaintL returns null or no target matches, the fields keep
            // their earlier values, and UpdateIndicatorandPosition works with the last coordinates
            // found.
            Station currentStation = Project.ActiveProject as Station;
            TreeNode prevPaintTargetName = FindPrevpaintL(paintTargetName);
            string prevTargetName = null;
            NodePaintL prevPaintNode = (prevPaintTargetName != null) ? prevPaintTargetName.PrevNode as NodePaintL : null;
            if (prevPaintNode != null && prevPaintNode.RsInstruction != null)
            {
                RsInstructionArgument[] arguments = ((RsInstruction)prevPaintNode.RsInstruction).InstructionArguments.ToArray();
                if (arguments.Length > 0)
                    prevTargetName = arguments[0].Value.ToString();
            }
            foreach (RsTarget target in currentStation.ActiveTask.Targets)
            {
                if (prevTargetName != null)
                {
                    if (target.Name == prevTargetName)
                    {
                        prevTargetX = target.RobTarget.Frame.Matrix.Translation.x;
                        prevTargetY = target.RobTarget.Frame.Matrix.Translation.y;
                        prevTargetZ = target.RobTarget.Frame.Matrix.Translation.z;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the station target with the name of the passed node
        /// </summary>
        /// <param name="currentTargetNode"></param>
        /// <returns></returns>
        private RsTarget CalculateWorkObjectMatrixForCurrentTarget(TreeNode currentTargetNode)
        {
            // Returns the first station target whose name equals the node text, or null when none
            // does. No matrix is computed here; callers get the target itself.
            Station currentStation = Project.ActiveProject as Station;
            RsTarget currentTarget = null;
            foreach (RsTarget target in currentStation.ActiveTask.Targets)
            {
                if (target.Name == currentTargetNode.Text)
                {
                    currentTarget = target;
                    break;
                }
            }
            return currentTarget;
        }

        /// <summary>
        /// Checks whether the node contains a begin sequence instruction
        /// </summary>
        /// <param name="childNode"></param>
        /// <returns></returns>
        private bool CheckBeginNodes(TreeNode childNode)
        {
            // Checks direct children only. It returns true at the first child of type
            // BeginSequence and false when there is none or no child at all. Every child is
            // assumed to be a PaintInstructionNode.
            foreach (TreeNode node in childNode.Nodes)
            {
                PaintInstructionNode instructionNode = node as PaintInstructionNode;
                if (instructionNode.Type == InstructionType.BeginSequence)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Finds whether a paintStroke has an end brush instruction
        /// </summary>
        /// <param name="paintStrokeInstructionAssociation"></param>
        /// <param name="paintStrokeInformationCount"></param>
        /// <param name="brushPaint"></param>
        /// <returns></returns>
        bool CheckIfTheHashTableHasEndBrush(Dictionary<int, PaintInstructionNode> paintStrokeInstructionAssociation, int tableCountNumber, int paintStrokeInformationCount, List<string> brushPaint)
        {
            // Scans every entry. A no-flow SetBrush in a table of more than one entry returns
            // false at once. Otherwise any SetBrush or paint move makes the result true, and a
            // table with neither stays false. The only early exit returns false, so enumeration
            // order doesn't change the result. With no-flow brushes {0,3}, entries SetBrush 2,
            // PaintL, SetBrush 3, PaintL give false, while a lone no-flow SetBrush gives true.
            bool checkEnd = false;
            foreach (int keyCount in paintStrokeInstructionAssociation.Keys)
            {
                Object obj = paintStrokeInstructionAssociation[keyCount];
                if (obj is NodeSetBrush)
                {
                    NodeSetBrush instruction = (NodeSetBrush)obj;
                    if (brushPaint.Contains(instruction.BrushNumber.ToString()) && paintStrokeInstructionAssociation.Keys.Count > 1)
                    {
                        checkEnd = false;
                        break;
                    }
                    checkEnd = true;
                }
                else
                {
                    if (obj is NodePaintL)
                    {
                        checkEnd = true;
                    }
                }
            }
            return checkEnd;
        }

        /// <summary>
        /// Checks for the End brushes in an event which are as : 0,0,0,0
        /// </summary>
        /// <returns></returns>
        List<String> CheckPaintFlow()
        {
            // The result always starts with "0". It then gets the number of each brush whose line
            // has "0" in both its first and second comma fields. Nonblank lines "10,5,0", "0,0,2"
            // and "0,0,0" yield ["0", "2", "3"]. A line without a comma makes the index into the
            // split fail; the catch logs it and the list gathered so far is returned.
            List<String> noPaintFlowValues = new List<String>();
            try
            {
                noPaintFlowValues.Add("0");
                Hashtable listOfBrushes = GetAllBrushes(brushSpecificationName);
                foreach (DictionaryEntry entry in listOfBrushes)
                {
                    String[] valuesFound = entry.Value.ToString().Split(',');
                    if ((valuesFound[0] == "0") && (valuesFound[1] == "0"))
                    {
                        noPaintFlowValues.Add(entry.Key.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Load Paint Program: Please Specify Brush Specification", e.Message);
            }
            return noPaintFlowValues;
        }

        /// <summary>
        /// Creates instruction nodes under PaintStroke Node
        /// </summary>
        /// <param name="paintStroke"></param>
        /// <param name="procedureNode"></param>
        /// <param name="tableCount"></param>
        /// <param name="paintStrokeCount"></param>
        void CreateInstructionNodesUnderPaintStroke(PaintStrokeInformation paintStroke, TreeNode procedureNode, int tableCount, int paintStrokeCount)
        {
            // Uses the last entry enumerated from PaintStrokeNodes, a stroke number with its
            // key-to-node table. It finds the stroke among procedureNode's children by the number
            // after '_' in the text, so "PaintStroke_4" matches key 4. Nodes are then added in key
            // order from tableCount to the last key, so the children follow program order.
            String identifier = String.Empty;
            Station currentStation = Project.ActiveProject as Station;
            Hashtable paintStrokeTableContents = new Hashtable();
            foreach (DictionaryEntry de in paintStroke.PaintStrokeNodes)
            {
                identifier = de.Key.ToString();
                paintStrokeTableContents = (Hashtable)de.Value;
            }
            if (paintStroke.PaintStrokeNodes.Count > 0)
            {
                foreach (TreeNode childNode in procedureNode.Nodes)
                {
                    if (childNode is NodeStroke)
                    {
                        String[] tokens = childNode.Text.Split('_');
                        if ((identifier == tokens[1].ToString()) && (paintStrokeTableContents.Count > 0))
                        {
                            for (int i = tableCount; i <= paintStrokeCount; i++)
                            {
                                // Keys are looked up in the stroke's own Hashtable. A key that is
                                // not in it reads as null, matches none of the branches and is
                                // skipped, and the Contains checks keep a node from being added
                                // twice.
                                Object obj = paintStrokeTableContents[i];
                                if (obj is NodePaintL)
                                {
                                    if (!childNode.Nodes.Contains((NodePaintL)obj))
                                        childNode.Nodes.Add((NodePaintL)obj);
                                }
                                else
                                {
                                    if (obj is NodeSetBrush)
                                    {
                                        if (!childNode.Nodes.Contains((NodeSetBrush)obj))
                                            childNode.Nodes.Add((NodeSetBrush)obj);
                                    }
                                    else
                                    {
                                        if (obj is NodeAction)
                                        {
                                            if (!childNode.Nodes.Contains((NodeAction)obj))
                                            {
                                                // Action and move nodes get their text refreshed
                                                // from the instruction that Helper.GetRsInstruction
                                                // finds and are registered with AddNodeInHash before
                                                // being attached. Paint and SetBrush nodes are
                                                // attached as they were created.
                                                NodeAction actionTreeNode = (NodeAction)obj;
                                                RsInstruction actionFromTree = Helper.GetRsInstruction(actionTreeNode);
                                                actionTreeNode.ImageKey = "SETBRUSH";
                                                actionTreeNode.SelectedImageKey = "SETBRUSH";
                                                actionTreeNode.Text = actionFromTree.DisplayName;
                                                actionTreeNode.AddNodeInHash();
                                                childNode.Nodes.Add(actionTreeNode);
                                            }
                                        }
                                        else
                                        {
                                            if (obj is NodeMove)
                                            {
                                                if (!childNode.Nodes.Contains((NodeMove)obj))
                                                {
                                                    NodeMove moveTreeNode = (NodeMove)obj;
                                                    RsInstruction moveFromTree = Helper.GetRsInstruction(moveTreeNode);
                                                    moveTreeNode.Text = moveFromTree.DisplayName;
                                                    if ((moveFromTree.DisplayName.StartsWith("MoveJ")) || (moveFromTree.DisplayName.StartsWith("MoveAbsJ")))
                                                    {
                                                        moveTreeNode.ImageKey = "JOINTTARGETS";
                                                        moveTreeNode.SelectedImageKey = "JOINTTARGETS";
                                                    }
                                                    else
                                                    {
                                                        if (moveFromTree.DisplayName.StartsWith("MoveC"))
                                                        {
                                                            moveTreeNode.ImageKey = "CIRCULARTARGETS";
                                                            moveTreeNode.SelectedImageKey = "CIRCULARTARGETS";
                                                        }
                                                        else
                                                        {
                                                            moveTreeNode.ImageKey = "TARGETS";
                                                            moveTreeNode.SelectedImageKey = "TARGETS";

                                                        }
                                                    }
                                                    moveTreeNode.AddNodeInHash();
                                                    childNode.Nodes.Add(moveTreeNode);
                                                }
                                            }
                                            else
                                            {
                                                if (obj is NodeProcAID)
                                                {
                                                    if (!childNode.Nodes.Contains((NodeProcAID)obj))
                                                    {
                                                        NodeProcAID saidTreeNode = obj as NodeProcAID;
                                                        childNode.Nodes.Add(saidTreeNode);
                                                        // ImageIndex is set after the Add because the node's
                                                        // TreeView, whose image list supplies the index, is
                                                        // only reachable once the node is attached.
                                                        saidTreeNode.ImageIndex = saidTreeNode.TreeView.ImageList.Images.IndexOfKey("ProcExecutionSequence");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets all the brushes as a hastable with the key of <BrushNumber> and value of like
        /// <Paint Flow, Run Down, Offset, Job 1, Job 2> 
        /// </summary>
        /// <param name="brushSpecificationName"></param>
        /// <returns></returns>
        Hashtable GetAllBrushes(String brushSpecificationName)
        {
            // Brush numbers are the 1-based positions of the nonblank lines, not values read from
            // the file: lines "a", "" and "b" give {1: a, 2: b}. A line of only spaces is not
            // blank here and takes a number. A missing BrushSpecification folder shows a modal
            // message box and returns an empty table. An empty name returns an empty table
            // silently, and a missing file is logged.
            Hashtable getListOfBrushes = new Hashtable();
            string dirPath = rsControllerInfo.BaseDirectory;
            int brushNumber = 0;
            if (Directory.Exists(dirPath + "\\BrushSpecification"))
            {
                if (brushSpecificationName != "")
                {
                    if (System.IO.File.Exists(dirPath + "\\BrushSpecification" + "\\" + brushSpecificationName + ".bs") == true)
                    {
                        using (StreamReader sr = System.IO.File.OpenText(dirPath + "\\BrushSpecification\\" + brushSpecificationName + ".bs"))
                        {
                            String line = sr.ReadLine();
                            while (line != null)
                            {
                                if (line != "")
                                {
                                    brushNumber++;
                                    getListOfBrushes.Add(brushNumber, line);
                                }
                                line = sr.ReadLine();
                            }
                        }
                    }
                    else
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Information, "BrushSpecification File does not exist");
                    }
                }
            }
            else
            { 
                MessageBox.Show("Please Define a Brush Specification", "Load Paint Program", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return getListOfBrushes;
        }


        /// <summary>
        /// Based on the brushNumber it checks for the next brushNumber and then adds as a new node
        /// </summary>
        /// <param name="tableCountNumber"></param>
        /// <param name="paintStrokeInformationCount"></param>
        /// <param name="paintStrokeInstructionAssociation"></param>
        /// <returns></returns>
        Dictionary<int, PaintInstructionNode> GetAllInstructionCollection(int tableCountNumber, int paintStrokeInformationCount, Dictionary<int, PaintInstructionNode> paintStrokeInstructionAssociation, NodeSetBrush setBrush)
        {
            // Finds the first SetBrush in the range whose text equals setBrush's text, so
            // identical SetBrush lines match the earliest one. It collects the entries after it,
            // up to and including the next paint move, and keeps their keys: 5 SetBrush 2, 6
            // MoveL, 7 SetDO, 8 PaintL with setBrush at 5 give {6, 7, 8}. If the keys run out
            // before a paint move, the partial result is cleared.
            Dictionary<int, PaintInstructionNode> newEventAssociation = new Dictionary<int, PaintInstructionNode>();
            PaintInstructionNode paintStroke = null;
            int eventNumbering = 0;
            for (int key = tableCountNumber; key <= paintStrokeInformationCount; key++)
            {
                PaintInstructionNode obj = paintStrokeInstructionAssociation[key];
                if (obj is NodeSetBrush)
                {
                    NodeSetBrush brushInstruction = (NodeSetBrush)obj;

                    if (brushInstruction.Text == setBrush.Text)
                    {
                        // The entry right after the SetBrush is read without a ContainsKey check,
                        // which is why the caller only calls here when the SetBrush is not at the
                        // last key.
                        key++;
                        paintStroke = paintStrokeInstructionAssociation[key];
                        while (!(paintStroke is NodePaintL))
                        {
                            eventNumbering++;
                            newEventAssociation.Add(key, paintStroke);
                            key++;
                            if (!paintStrokeInstructionAssociation.ContainsKey(key))
                                break;

                            paintStroke = paintStrokeInstructionAssociation[key];

                        }
                        if (paintStroke is NodePaintL)
                        {
                            NodePaintL instructionPaintL = (NodePaintL)paintStroke;
                            eventNumbering++;
                            newEventAssociation.Add(key, paintStroke);
                            return newEventAssociation;
                        }
                        else
                        {
                            newEventAssociation.Clear();
                        }
                    }
                }
            }
            return newEventAssociation;
        }

        /// <summary>
        /// Seperates instructions in each PaintStroke Event 
        /// </summary>
        /// <param name="paintStroke"></param>
        Hashtable GetAllInstructionsFromPaintStroke(TreeNode paintStroke)
        {
            // Numbers the direct children from 1 in tree order, so three children give keys 1, 2
            // and 3.
            Hashtable findAllNodes = new Hashtable();
            int index = 0;
            foreach (TreeNode node in paintStroke.Nodes)
            {
                index++;
                findAllNodes.Add(index, node);
            }
            return findAllNodes;
        }

        private Vector3 GetEventPosition(Vector3 currentVector,Vector3 nextVector,double axisPosition,double slope,string axis)
        {
            // Keeps the chosen axis at axisPosition and interpolates the other two coordinates
            // between currentVector and nextVector by slope, as current + slope × (next −
            // current). Current (0,0,0), next (10,20,30), slope 0.5, axis "X" and axisPosition 5
            // give (5,10,15). An axis other than "X", "Y" or "Z" returns the default vector.
            Vector3 eventPoint = new Vector3();
            if (axis == "X")
            {
                double yPosition = currentVector.y + slope * (nextVector.y - currentVector.y);
                double zPosition = currentVector.z + slope * (nextVector.z - currentVector.z);
                Vector3 eventPosition = new Vector3(axisPosition, yPosition, zPosition);
                eventPoint = eventPosition;
            }
            else if (axis == "Y")
            {
                double xPosition = currentVector.x + slope * (nextVector.x - currentVector.x);
                double zPosition = currentVector.z + slope * (nextVector.z - currentVector.z);
                Vector3 eventPosition = new Vector3(xPosition, axisPosition, zPosition);
                eventPoint = eventPosition;
            }
            else if (axis == "Z")
            {
                double xPosition = currentVector.x + slope * (nextVector.x - currentVector.x);
                double yPosition = currentVector.y + slope * (nextVector.y - currentVector.y);
                Vector3 eventPosition = new Vector3(xPosition, yPosition, axisPosition);
                eventPoint = eventPosition;
            }
            return eventPoint;
        }

        /// <summary>
        /// Picks up the key entries in a hahstable(paintStrokeInstructionAssociation) and 
        /// retrieves it as a string which has the FirstEntryInHashtable;LastEntryInHashtable  
        /// </summary>
        /// <param name="paintStrokeInstructionAssociation"></param>
        /// <returns></returns>
        string GetFirstKeyEntryInHashtable(Dictionary<int, PaintInstructionNode> paintStrokeInstructionAssociation)
        {
            // Sorts a copy of the keys and returns "smallest;largest", so keys 7, 3 and 9 give
            // "3;9"; gaps between them are not reported. Callers split the result on ';' and treat
            // the empty string, returned for an empty table, as nothing left.
            string getString = string.Empty;
            ArrayList keepCount = new ArrayList();
            keepCount.AddRange(paintStrokeInstructionAssociation.Keys);
            if (keepCount.Count > 0)
            {
                keepCount.Sort();
                getString = keepCount[0] + ";" + keepCount[keepCount.Count - 1];
            }
            return getString;
        }

        void InsertSupportNodes(NodeProgram program, RsPathProcedure pathProcedure)
        {
            // Works on the procedure whose UID equals the path procedure's id. Each stroke not yet
            // in existPaintStroke gets a support group before it, holding in program order the
            // instructions between the previous PaintL or SetBrush and the instruction of key 1.
            // Inserting changes procedure.Nodes while it is being enumerated, so the loops break
            // and restart. Once every stroke is recorded, a final pass appends a group for
            // everything after the last key's instruction.
            List<String> existPaintStroke = new List<String>();
            bool restart = true;
            while (restart)
            {
                restart = false;
                // The foreach casts every child of program to NodeProcedure.
                foreach (NodeProcedure procedure in program.Nodes)
                {
                    NodeProcedure procedureNode = procedure;
                    if (procedureNode.UID == pathProcedure.UniqueId)
                    {
                        foreach (TreeNode paintStroke in procedure.Nodes)
                        {
                            if (paintStroke is NodeStroke && paintStrokeInstructionAssociation.Count > 0)
                            {
                                // Key 1 and key Count of the shared dictionary must both still
                                // exist here, because CreateNextPaintStroke removes keys from this
                                // same dictionary.
                                TreeNode childNode = paintStrokeInstructionAssociation[1];
                                PaintInstructionNode rsPathNode = childNode as PaintInstructionNode;
                                AddUniqueIds(pathProcedure);
                                RsInstruction rsInstr = Helper.GetRsInstruction(rsPathNode);
                                List<RsInstruction> AfterPaintStroke = new List<RsInstruction>();
                                if (!existPaintStroke.Contains(paintStroke.Text) && rsInstr!=null)
                                {
                                    AfterPaintStroke = FindNodesPrior(rsInstr);
                                    if (AfterPaintStroke.Count > 0)
                                        AfterPaintStroke.Reverse();

                                    AddSupportInstuctions(pathProcedure, procedureNode, paintStroke, rsInstr, AfterPaintStroke, false);
                                    existPaintStroke.Add(paintStroke.Text);
                                    restart = true;
                                    break;
                                }
                                if (procedure.LastNode.Text == paintStroke.Text)
                                {
                                    TreeNode childNodeTable = paintStrokeInstructionAssociation[paintStrokeInstructionAssociation.Count];
                                    PaintInstructionNode rsPathNodeTable = childNodeTable as PaintInstructionNode;
                                    RsInstruction rsInstrTable = Helper.GetRsInstruction(rsPathNodeTable);
                                    AfterPaintStroke = FindNodesAfter(rsInstrTable);
                                    AddSupportInstuctions(pathProcedure, procedureNode, paintStroke, rsInstr, AfterPaintStroke, true);
                                }
                            }
                        }
                    }
                    if (restart)
                        break;
                }
            }
        }
        /// <summary>
        /// Updates/Creates associations for the graphical events created
        /// </summary>
        /// <param name="listOfevents"></param>
        void UpdateIndicatorandPosition(Hashtable listOfevents)
        {
            try
            {
                // Only entries keyed by a NodeSetBrush are used, and their value must be a
                // NodePaintL. CalculatePrevPaintInstruction is called first because the
                // interpolation below reads the prevTarget fields it sets. Target translations are
                // scaled by 1000 into XPosition, YPosition and ZPosition, so 0.25 becomes 250,
                // while the major-axis values are scaled by 0.001.
                foreach (DictionaryEntry entry in listOfevents)
                {
                    if (entry.Key is NodeSetBrush)
                    {
                        NodeSetBrush setBrushNode = (NodeSetBrush)entry.Key;
                        NodePaintL paintLNode = (NodePaintL)entry.Value;
                        CalculatePrevPaintInstruction(paintLNode);
                        RsTarget currentTarget = Helper.GetTargetFromInstruction(paintLNode.RsInstruction);
                        paintLNode.XPosition = Convert.ToDecimal(currentTarget.Transform.X * 1000);
                        paintLNode.YPosition = Convert.ToDecimal(currentTarget.Transform.Y * 1000);
                        paintLNode.ZPosition = Convert.ToDecimal(currentTarget.Transform.Z * 1000);
                        // The axis defaults to X. When the SetBrush text has more than three
                        // space-separated tokens, the part before ':' in the fourth token names
                        // it, so a fourth token "Y:=120" selects Y. A letter other than X, Y or Z
                        // leaves the SetBrush unchanged.
                        string axis = "X";

                        string[] stringName = setBrushNode.Text.Split(' ');
                        
                        if (stringName.Length > 3)
                        {
                            string checkForAxis = stringName[3].ToString();
                            string[] axisToPickUp = checkForAxis.Split(':');
                            axis = axisToPickUp[0].ToString();

                        }
                        string axisPosition = stringName[1].ToString();
                        if (axis == "X")
                        {
                            // The event point lies on the line from the PaintL target towards the
                            // previous target, at the fraction Helper.CalculateSlope returns for
                            // the major-axis value and the two coordinates on that axis. It is
                            // turned into a matrix and premultiplied by the work object's global
                            // frame, so EventPosition is in global coordinates.
                            double xValue = Convert.ToDouble(setBrushNode.XMajorAxis) * 0.001;
                            Vector3 currentPoint = new Vector3(Convert.ToDouble(paintLNode.XPosition) * 0.001, Convert.ToDouble(paintLNode.YPosition) * 0.001, Convert.ToDouble(paintLNode.ZPosition) * 0.001);
                            Vector3 prevPoint = new Vector3(prevTargetX, prevTargetY, prevTargetZ);
                            double slope = Helper.CalculateSlope(Convert.ToDouble(setBrushNode.XMajorAxis) * 0.001, Convert.ToDouble(paintLNode.XPosition) * 0.001, prevTargetX);
                            Vector3 eventPoint = GetEventPosition(currentPoint, prevPoint, xValue, slope, axis);
                            eventPoint.x = Convert.ToDouble(setBrushNode.XMajorAxis) * 0.001;
                            Matrix4 driftMatrix = currentTarget.WorkObject.ObjectFrame.GlobalMatrix;
                            Matrix4 indicatorMatrix = new Matrix4(eventPoint);
                            indicatorMatrix = driftMatrix * indicatorMatrix;
                            setBrushNode.AssociatedPaintLInstruction = paintLNode;
                            setBrushNode.EventPosition = indicatorMatrix;
                        }
                        else
                            if (axis == "Y")
                            {
                                // Same construction along Y: YMajorAxis and the Y coordinates feed
                                // the slope, and Y is held fixed.
                                double yValue = Convert.ToDouble(setBrushNode.YMajorAxis) * 0.001;
                                Vector3 currentPoint = new Vector3(Convert.ToDouble(paintLNode.XPosition) * 0.001, Convert.ToDouble(paintLNode.YPosition) * 0.001, Convert.ToDouble(paintLNode.ZPosition) * 0.001);
                                Vector3 prevPoint = new Vector3(prevTargetX, prevTargetY, prevTargetZ);
                                double slope = Helper.CalculateSlope(Convert.ToDouble(setBrushNode.YMajorAxis) * 0.001, Convert.ToDouble(paintLNode.YPosition) * 0.001, prevTargetY);
                                Vector3 eventPoint = GetEventPosition(currentPoint, prevPoint, yValue, slope, axis);
                                eventPoint.y = Convert.ToDouble(setBrushNode.YMajorAxis) * 0.001;
                                Matrix4 driftMatrix = currentTarget.WorkObject.ObjectFrame.GlobalMatrix;
                                Matrix4 indicatorMatrix = new Matrix4(eventPoint);
                                indicatorMatrix = driftMatrix * indicatorMatrix;
                                setBrushNode.AssociatedPaintLInstruction = paintLNode;
                                setBrushNode.EventPosition = indicatorMatrix;
                            }
                            else
                                if (axis == "Z")
                                {
                                    // Same construction along Z: ZMajorAxis and the Z coordinates
                                    // feed the slope, and Z is held fixed.
                                    double zValue = Convert.ToDouble(setBrushNode.ZMajorAxis) * 0.001;
                                    Vector3 currentPoint = new Vector3(Convert.ToDouble(paintLNode.XPosition) * 0.001, Convert.ToDouble(paintLNode.YPosition) * 0.001, Convert.ToDouble(paintLNode.ZPosition) * 0.001);
                                    Vector3 prevPoint = new Vector3(prevTargetX, prevTargetY, prevTargetZ);
                                    double slope = Helper.CalculateSlope(Convert.ToDouble(setBrushNode.ZMajorAxis) * 0.001, Convert.ToDouble(paintLNode.ZPosition) * 0.001, prevTargetZ);
                                    Vector3 eventPoint = GetEventPosition(currentPoint, prevPoint, zValue, slope, axis);
                                    eventPoint.z = Convert.ToDouble(setBrushNode.ZMajorAxis) * 0.001;
                                    Matrix4 driftMatrix = currentTarget.WorkObject.ObjectFrame.GlobalMatrix;
                                    Matrix4 indicatorMatrix = new Matrix4(eventPoint);
                                    indicatorMatrix = driftMatrix * indicatorMatrix;
                                    setBrushNode.AssociatedPaintLInstruction = paintLNode;
                                    setBrushNode.EventPosition = indicatorMatrix;
                                }
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("Open Existing Program"), "UpdateIndicatorAndPosition : " + e.Message);
            }
        }

        /// <summary>
        /// Updates the program node in the browser tree
        /// </summary>
        /// <param name="program"></param>
        /// <param name="pathProcedure"></param>
        void UpdatePaintStroke(TreeNode programNode, RsPathProcedure pathProcedure, Dictionary<int, PaintInstructionNode> nodes)
        {
            // Every child of programNode is cast to NodeProcedure, and only the one whose UID
            // equals pathProcedure.UniqueId is filled. The dictionary is stored in the field
            // first, so InsertSupportNodes sees the same shrinking object. currentConveyorNode is
            // reset so support-group counting starts at zero for this procedure, and an empty
            // procedure builds nothing.
            foreach (TreeNode node in programNode.Nodes)
            {
                int count = 0;
                Hashtable instWisePairing = new Hashtable();
                NodeProcedure nodeProcedure = (NodeProcedure)node;
                if (nodeProcedure.UID == pathProcedure.UniqueId)
                {
                    foreach (TreeNode paintStroke in node.Nodes)
                    {
                        if (paintStroke is NodeProcAID)
                        {
                            instWisePairing.Add(count, paintStroke);
                            count++;
                        }
                    }
                    paintStrokeInstructionAssociation = nodes;
                    if (pathProcedure.Instructions.Count > 0)
                    {
                        currentConveyorNode = new TreeNode();
                        // Starting at 1 and ending at Count relies on CreatePaintStrokeNodes
                        // numbering its keys from 1 to N without gaps.
                        CreateNextPaintStroke(node, paintStrokeInstructionAssociation, 1, paintStrokeInstructionAssociation.Count);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the hashtable by removing instructions which were added to the paintStroke
        /// </summary>
        /// <param name="paintStrokeInstructionAssociation"></param>
        /// <param name="paintStrokeContents"></param>
        /// <returns></returns>
        Dictionary<int, PaintInstructionNode> UpdatePaintStrokeHashTable(Dictionary<int, PaintInstructionNode> paintStrokeInstructionAssociation, Hashtable paintStrokeContents)
        {
            // Removes keys in place and returns the same dictionary, so the caller's table and the
            // field that shares it lose the keys as well; keys that are not present are ignored.
            // Removing {2,3} from {1,2,3,4} leaves {1,4}.
            foreach (int key in paintStrokeContents.Keys)
            {
                if (paintStrokeInstructionAssociation.ContainsKey(key))
                {
                    paintStrokeInstructionAssociation.Remove(key);
                }
            }
            return paintStrokeInstructionAssociation;
        }


        /// <summary>
        /// Updates the PaintL for all the GraphicalEvents added
        /// </summary>
        /// <param name="listOfevents"></param>
        /// <param name="path"></param>
        void UpdateStrokeEventInformation(Hashtable listOfevents, RsPathProcedure path)
        {
            foreach (DictionaryEntry entry in listOfevents)
            {
                foreach (RsInstruction inst in path.Instructions)
                {
                    if (entry.Key is NodeSetBrush)
                    {
                        NodeSetBrush setBrush = (NodeSetBrush)entry.Key;
                        if (setBrush.UID.ToString() == inst.UniqueId)
                        {
                            if (setBrush.XMajorAxis.ToString() != "0")
                            {
                                IndicatorObject.EventObjectAxis axisNamexAxis = IndicatorObject.EventObjectAxis.xAxis;
                                String moduleName = setBrush.Parent.Text;
                                NodePaintL paintLTreeNode = (NodePaintL)entry.Value;

                                string strokeEventInfo = Convert.ToDouble(setBrush.EventPosition.Translation.x).ToString() +
                                    "@" + Convert.ToDouble(setBrush.EventPosition.Translation.y).ToString() + "@" +
                                    Convert.ToDouble(setBrush.EventPosition.Translation.z).ToString() + "@" +
                                    System.Drawing.Color.CornflowerBlue.ToArgb().ToString() + "@" +
                                    axisNamexAxis.ToString() + "@" + paintLTreeNode.Text;

                                inst.Attributes.Add("StrokeEventInfo", strokeEventInfo);
                            }
                            else
                            {
                                if (setBrush.YMajorAxis.ToString() != "0")
                                {
                                    IndicatorObject.EventObjectAxis axisNameyAxis = IndicatorObject.EventObjectAxis.yAxis;
                                    String moduleName = setBrush.Parent.Text;
                                    NodePaintL paintLTreeNode = (NodePaintL)entry.Value;

                                    string strokeEventInfo = Convert.ToDouble(setBrush.EventPosition.Translation.x).ToString() +
                                        "@" + Convert.ToDouble(setBrush.EventPosition.Translation.y).ToString() + "@" +
                                    Convert.ToDouble(setBrush.EventPosition.Translation.z).ToString() + "@" +
                                    System.Drawing.Color.CornflowerBlue.ToArgb().ToString() + "@" + axisNameyAxis.ToString() + "@" + paintLTreeNode.Text;
                                    inst.Attributes.Add("StrokeEventInfo", strokeEventInfo);
                                }
                                else
                                {
                                    if (setBrush.ZMajorAxis.ToString() != "0")
                                    {
                                        IndicatorObject.EventObjectAxis axisNamezAxis = IndicatorObject.EventObjectAxis.zAxis;
                                        String moduleName = setBrush.Parent.Text;
                                        NodePaintL paintLTreeNode = (NodePaintL)entry.Value;


                                        string strokeEventInfo = Convert.ToDouble(setBrush.EventPosition.Translation.x).ToString() +
                                    "@" + Convert.ToDouble(setBrush.EventPosition.Translation.y).ToString() + "@" +
                                    Convert.ToDouble(setBrush.EventPosition.Translation.z).ToString() + "@" +
                                    System.Drawing.Color.CornflowerBlue.ToArgb().ToString() + "@" + axisNamezAxis.ToString() + "@" + paintLTreeNode.Text;
                                        inst.Attributes.Add("StrokeEventInfo", strokeEventInfo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region NodeActions - NodeMove




        /// <summary>
        /// Builds a registered action node under nodeCT. The instruction must be an
        /// RsActionInstruction, because the direct cast throws otherwise. Unlike the one-argument
        /// static overload, it calls AddNodeInHash and attaches the node.
        /// </summary>
        public void CreateActionNode(int nodeIndex, RsInstruction instAction, PaintInstructionNode nodeCT)
        {
            NodeAction paintTreeNode = new NodeAction();
            RsActionInstruction actionFromTree = null;
            paintTreeNode.ImageKey = "SETBRUSH";
            paintTreeNode.SelectedImageKey = "SETBRUSH";
            paintTreeNode.Text = instAction.DisplayName;
            actionFromTree = (RsActionInstruction)instAction;
            paintTreeNode.RsInstruction = actionFromTree;
            paintTreeNode.AddNodeInHash();
            nodeCT.Nodes.Add(paintTreeNode);
        }

        /// <summary>
        /// Creates a MoveNode under CTInstruction
        /// </summary>
        /// <param name="nodeIndex"></param>
        /// <param name="instMove"></param>
        public void CreateMoveLNode(int nodeIndex, RsInstruction instAction, PaintInstructionNode nodeCT)
        {
            // Builds a registered move node under nodeCT, with an image chosen from the
            // display-name prefix: joint for MoveJ and MoveAbsJ, circular for MoveC and PaintC,
            // linear otherwise. A non-move instruction leaves RsInstruction null because of the
            // as-cast.
            NodeMove moveTreeNode = new NodeMove();
            moveTreeNode.Text = instAction.DisplayName;
            if ((instAction.DisplayName.StartsWith("MoveJ")) || (instAction.DisplayName.StartsWith("MoveAbsJ")))
            {
                moveTreeNode.ImageKey = "JOINTTARGETS";
                moveTreeNode.SelectedImageKey = "JOINTTARGETS";
            }
            else
            {
                if (instAction.DisplayName.StartsWith("MoveC"))
                {
                    moveTreeNode.ImageKey = "CIRCULARTARGETS";
                    moveTreeNode.SelectedImageKey = "CIRCULARTARGETS";
                }
                else
                {
                    if (instAction.DisplayName.StartsWith("PaintC"))
                    {
                        moveTreeNode.ImageKey = "CIRCULARTARGETS";
                        moveTreeNode.SelectedImageKey = "CIRCULARTARGETS";
                    }
                    else
                    {
                        moveTreeNode.ImageKey = "TARGETS";
                        moveTreeNode.SelectedImageKey = "TARGETS";
                    }
                }
            }
            moveTreeNode.RsInstruction = instAction as RsMoveInstruction;
            moveTreeNode.AddNodeInHash();
            nodeCT.Nodes.Add(moveTreeNode);
        }

        /// <summary>
        /// Checks and inserts the root node for support instructions 
        /// </summary>
        /// <param name="childNode"></param>
        /// <param name="nodeCT"></param>
        /// <param name="inst"></param>
        void CheckAndInsertRootNode(TreeNode childNode, out PaintInstructionNode nodeCT, RsInstruction inst)
        {
            // Finds or creates, under childNode, the support group named by the instruction's
            // CTInstructions attribute; when that value is null, nodeCT is null. An existing
            // NodeSupportInstructions child with that text is reused, and the last one wins if
            // several match. A new group takes its UID from the ParentUID attribute and is
            // inserted just before the stroke holding the next paint instruction. Without such a
            // stroke it goes at the number of clones in currentConveyorNode, so two earlier groups
            // put it at index 2.
            bool isSupportNodeExist = false;
            string conveyorTracking = "";
            inst.Attributes.TryGetValue<string>("CTInstructions", out conveyorTracking);
            RsInstruction nextInstruction = Helper.GetNextPaintInstruction(inst);
            PaintInstructionNode nextParaentStrokeNode = null;
            if (nextInstruction != null)
            {
                // Helper.GetNodeFromUniqueId must find a node for the next paint instruction,
                // because its PaintStrokeNode is read without a null check.
                PaintInstructionNode nextPaintInstructionNode = Helper.GetNodeFromUniqueId(nextInstruction.UniqueId);
                nextParaentStrokeNode = nextPaintInstructionNode.PaintStrokeNode;
            }
            if (conveyorTracking != null)
            {
                nodeCT = new NodeSupportInstructions();
                for (int index = 0; index < childNode.Nodes.Count; index++)
                {
                    if ((childNode.Nodes[index] is NodeSupportInstructions) && (childNode.Nodes[index].Text == conveyorTracking))
                    {
                        nodeCT = (NodeSupportInstructions)childNode.Nodes[index];
                        isSupportNodeExist = true;
                    }
                }
                if (!isSupportNodeExist)
                {
                    int insertCountSequence = 0;
                    if (currentConveyorNode != null)
                    {
                        foreach (TreeNode child in currentConveyorNode.Nodes)
                            insertCountSequence++;
                    }
                    String getText = "";
                    inst.Attributes.TryGetValue<string>("CTInstructions", out getText);
                    nodeCT.Text = getText;
                    String getUID = "";
                    inst.Attributes.TryGetValue<string>("ParentUID", out getUID);
                    nodeCT.UID = getUID;
                    nodeCT.ImageIndex = supportImageIndex;
                    nodeCT.ImageKey = "SUPPORTINST";
                    nodeCT.SelectedImageIndex = supportImageIndex;
                    nodeCT.SelectedImageKey = "SUPPORTINST";
                    nodeCT.Name = "SUPPORTINST";
                    if ((nodeCT.UID != null) && (nodeCT.Text != null))
                    {
                        if (nextParaentStrokeNode != null)
                        {
                            childNode.Nodes.Insert(nextParaentStrokeNode.Index, nodeCT);
                        }
                        else
                        {
                            childNode.Nodes.Insert(insertCountSequence, nodeCT);
                        }

                        // The clone keeps currentConveyorNode's child count in step with the
                        // groups created, which the fallback insertion index above depends on.
                        TreeNode node = (TreeNode)nodeCT.Clone();
                        currentConveyorNode.Nodes.Insert(currentConveyorNode.Nodes.Count, node);
                    }
                }
            }
            else
            {
                nodeCT = null;
            }
        }


        #endregion
    }
}
