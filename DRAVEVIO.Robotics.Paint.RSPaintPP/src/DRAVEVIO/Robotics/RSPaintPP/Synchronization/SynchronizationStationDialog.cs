/*
 * Builds a checkable tree of one or more virtual-controller tasks and copies the ticked tool data,
 * work objects and routines into the RobotStudio station. On Load, the exclusion lists are filled
 * first. The tree is then built in one of two ways: per task of every connected controller, or
 * only for the station's active task. The tree is always controller root, then task, then the
 * ToolData, WorkObject and "Paths & Targets" category nodes, then the items. On OK, the checked
 * nodes are collected by their NodeType tag and, inside one undo step, synchronized task by task;
 * a module or main procedure is created first when it is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram.OpenProgram;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using NodeDetails = System.Windows.Forms.TreeListView.Tree.NodeDetails;

namespace DRAVEVIO.Robotics.RSPaintPP.Synchronization
{
    /// <summary>
    /// Summary description for SynchronizationStationDialog.
    /// </summary>
    public class SynchronizationStationDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Chooses the tree-building mode in AddItems: true lists every task of every connected
        /// controller in the station, false lists only the station's active task.
        /// </summary>
        private bool multipleControllers;
        private DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization.TreeListView treeListView;
        /// <summary>
        /// Module names skipped by FilterRoutines; filled on Load before AddItems reads it.
        /// </summary>
        List<string> doNotIncludeModuleList = new List<string>();
        /// <summary>
        /// Routine names that FilterRoutines never offers; filled on Load together with the module
        /// list.
        /// </summary>
        List<string> doNotIncludeRoutineList = new List<string>();
        /// <summary>
        /// Keyed by task name, each value a SequenceDataStructure; SymbolSearch fills it and
        /// SyncRsPathProcedure walks every entry to recreate procedure data for the names it lists.
        /// </summary>
        Hashtable sequenceTable = new Hashtable();
        /// <summary>
        /// Program names that CreateNewModule refuses to create; filled in the constructor.
        /// </summary>
        ArrayList internalPrograms = new ArrayList();
        /// <summary>
        /// Controller info and task name of the task whose tree is being built; AddToolData and
        /// AddWorkObject search that task.
        /// </summary>
        private PpRsControllerInfo treeControllerInfo;
        private string treeTaskName;
        /// <summary>
        /// String tags written into each node's NodeType; Sync2Station picks checked items by
        /// comparing against RsPathProcedure, RsToolData and RsWorkObject, so those three values
        /// must stay in step with the tags used when nodes are created.
        /// </summary>
        private enum NodeType
        {
            Station,
            RsIrc5Controller,
            RsTask,
            RsToolData,
            RsWorkObject,
            RsPathProcedure,
            RsMoveInstruction,
            RsTarget
        };

        public SynchronizationStationDialog()
        {
            InitializeComponent();
            this.BackColor = DRAVEVIO.Robotics.Paint.RSPaintPP.UIHelper.GetRSBackGroundColor();
            // Replaces the list created by the field initializer, so the four names below are the
            // whole set.
            this.internalPrograms = new ArrayList();
            this.internalPrograms.Add("m1");
            this.internalPrograms.Add("m2");
            this.internalPrograms.Add("m3");
            this.internalPrograms.Add("m10001");
        }

        public bool MultipleControllers
        {
            get
            {
                return multipleControllers;
            }
            set
            {
                multipleControllers = value;
            }
        }

        /// <summary>
        /// Disposes the designer container, and with it the image list, only on an explicit
        /// dispose, then lets the base Form release the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizationStationDialog));
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.treeListView = new DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization.TreeListView();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "system.PNG");
            this.imageList1.Images.SetKeyName(1, "task.png");
            this.imageList1.Images.SetKeyName(2, "program.png");
            this.imageList1.Images.SetKeyName(3, "systemProgram.png");
            this.imageList1.Images.SetKeyName(4, "pw_instr.png");
            imageList1.Images.SetKeyName(5, "RobotStudioOnline.CommandBitmaps.ProgramEditor.png");

            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnCancel.Location = new System.Drawing.Point(512, 461);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnOK.Location = new System.Drawing.Point(419, 461);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Virtual Controller Path(s)";
            this.columnHeader1.Width = 353;
            // 
            // treeListView
            // 
            this.treeListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.treeListView.Location = new System.Drawing.Point(12, 12);
            this.treeListView.ModuleList = ((System.Collections.Generic.List<string>)(resources.GetObject("treeListView.ModuleList")));
            this.treeListView.Name = "treeListView";
            this.treeListView.SelectedNode = null;
            this.treeListView.Size = new System.Drawing.Size(587, 441);
            this.treeListView.TabIndex = 5;
            this.treeListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SynchronizationStationDialog_KeyPress);
            // 
            // SynchronizationStationDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(611, 497);
            this.ControlBox = false;
            this.Controls.Add(this.treeListView);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(485, 200);
            this.Name = "SynchronizationStationDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Synchronize to Station";
            this.Load += new System.EventHandler(this.SynchronizationStationDialog_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SynchronizationStationDialog_KeyPress);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs a Windows Forms message loop with a SynchronizationVCDialog as the main form;
        /// Windows Forms needs the single-threaded apartment this attribute sets.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new SynchronizationVCDialog());
        }

        /// <summary>
        /// Order matters: both exclusion lists must be filled before AddItems, because
        /// FilterRoutines reads them while the tree is being built.
        /// </summary>
        private void SynchronizationStationDialog_Load(object sender, EventArgs e)
        {
            AddItemsIntoList_Module();
            AddItemsIntoList_Routine();
            AddItems();
        }

        private void AddItemsIntoList_Module()
        {
            doNotIncludeModuleList.Add("BASE");
            doNotIncludeModuleList.Add("constant");
            doNotIncludeModuleList.Add("global");
            doNotIncludeModuleList.Add("LINKEDM");
            doNotIncludeModuleList.Add("qextra");
            doNotIncludeModuleList.Add("sysdata");
            doNotIncludeModuleList.Add("user");
            doNotIncludeModuleList.Add("pw_instr");
        }

        private void AddItemsIntoList_Routine()
        {
            doNotIncludeRoutineList.Add("CycReportUpdate");
            doNotIncludeRoutineList.Add("CnvSync");
            doNotIncludeRoutineList.Add("PaintL");
            doNotIncludeRoutineList.Add("PaintLDO");
            doNotIncludeRoutineList.Add("PaintC");
            doNotIncludeRoutineList.Add("SetBrush");
        }

        /// <summary>
        /// Builds the tree. An exception from the whole pass is logged to the output window and
        /// leaves whatever nodes were already created.
        /// </summary>
        private void AddItems()
        {
            try
            {
                Station stn = Project.ActiveProject as Station;

                // In multi-controller mode each task of each controller gets its own root node, so
                // a controller with two tasks appears as two roots. Tasks whose virtual controller
                // is missing or not connected are skipped entirely.
                if (this.MultipleControllers)
                {
                    foreach (RsIrc5Controller controller in stn.Irc5Controllers)
                    {
                        PpRsControllerInfo rsControllerInformation = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(controller);

                        foreach (RsTask task in controller.Tasks)
                        {
                            ArrayList arrProcedure = new ArrayList();

                            if (rsControllerInformation.VirtController != null && rsControllerInformation.VirtController.Connected)
                            {
                                Module[] moduleList = rsControllerInformation.VirtController.Rapid.GetTask(task.Name).GetModules();
                                this.CreateTreeByController(controller, task);

                                // This check tests the loop's rsControllerInformation. A failure
                                // while filtering one task is logged, and the loop goes on to the
                                // next task.
                                if (rsControllerInformation.VirtController != null)
                                {
                                    try
                                    {
                                        this.FilterRoutines(rsControllerInformation, task, arrProcedure, moduleList);
                                    }
                                    catch (Exception ee)
                                    {
                                        PaintAddin.OutputLog(LogMessageSeverity.Error, "", ee.Message);
                                    }
                                }
                                treeListView.SelectParentNode();
                            }
                        }
                    }
                }
                else
                {
                    this.AddItems(stn);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }        

        /// <summary>
        /// Adds one unchecked RsPathProcedure node per candidate routine. A routine is offered only
        /// when all of these hold: its module is not encoded and not in doNotIncludeModuleList; its
        /// name is absent from the task-wide routine symbol search and from
        /// doNotIncludeRoutineList; it has no argument-data symbols; and its name is not already in
        /// arrProcedure.
        /// </summary>
        private void FilterRoutines(PpRsControllerInfo rsControllerInfo, RsTask task, ArrayList arrProcedure, Module[] moduleList)
        {
            RapidSymbolSearchProperties symbolSearchProperties = new RapidSymbolSearchProperties(SymbolSearchMethod.FromTask, SymbolTypes.Routine, true, true, true,
              true);
            RapidSymbol[] rapidSymbolArray = rsControllerInfo.VirtController.Rapid.GetTask(((ProjectObject)task).Name).SearchRapidSymbol(symbolSearchProperties, string.Empty, string.Empty);
            List<string> programList = new List<string>();
            // Collects the names of routine symbols found from the task level; any routine whose
            // name appears here is left out of the tree below.
            foreach (RapidSymbol rapidSymbol2 in rapidSymbolArray)
            {
                programList.Add(((NamedObject)rapidSymbol2).Name);
            }

            foreach (Module module in moduleList)
            {
                if (!module.IsEncoded && !this.doNotIncludeModuleList.Contains(((NamedObject)module).Name))
                {
                    Routine[] routineList = module.GetRoutines();

                    foreach (Routine routine in routineList)
                    {
                        if (!programList.Contains(((NamedObject)routine).Name) && !this.doNotIncludeRoutineList.Contains(((NamedObject)routine).Name))
                        {
                            RapidSymbolSearchProperties searchProperties = new RapidSymbolSearchProperties(SymbolSearchMethod.FromTask, SymbolTypes.ArgumentDataName);
                            RapidSymbol[] rapidSymbolList = routine.SearchRapidSymbol(searchProperties, string.Empty, string.Empty);
                            // Any argument-data symbol found inside the routine marks it as one
                            // that takes parameters, and such routines are not listed.
                            bool isVPointEvalMotion = rapidSymbolList != null && rapidSymbolList.Length > 0;

                            // arrProcedure deduplicates by name only. If Routine1 exists in
                            // modules A and B, only the one met first in moduleList order gets a
                            // node, carrying that module's name.
                            if (!isVPointEvalMotion && !arrProcedure.Contains(((NamedObject)routine).Name))
                            {
                                // The Module column stores the owning module name; Sync2Station
                                // later matches on it together with the node text to find the
                                // routine again.
                                NodeDetails nodeDetails = GetNodeObject(((NamedObject)routine).Name, ((NamedObject)module).Name, "FALSE", "", "FALSE", CheckState.Unchecked, false, Resources.PathProcedure, false, NodeType.RsPathProcedure.ToString());
                                treeListView.CreateChildNode(nodeDetails);
                                arrProcedure.Add(((NamedObject)routine).Name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single-controller mode: resolves the controller from the active task's parent name. It
        /// builds the tree only when that controller has a virtual controller object; otherwise the
        /// dialog stays empty.
        /// </summary>
        private void AddItems(Station stn)
        {
            try
            {
                RsIrc5Controller controller = null;
                stn.Irc5Controllers.TryGetIrc5Controller(stn.ActiveTask.Parent.ToString(), out controller);

                if (controller != null)
                {
                    PpRsControllerInfo controllerInformation = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(controller);

                    if (controllerInformation.VirtController != null)
                    {
                        ArrayList arrProcedure = new ArrayList();
                        Module[] moduleList = controllerInformation.VirtController.Rapid.GetTask(stn.ActiveTask.Name).GetModules();
                        this.CreateTreeStartingFromStation(stn.ActiveTask);
                        this.FilterRoutines(controllerInformation, stn.ActiveTask, arrProcedure, moduleList);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }      

        /// <summary>
        /// Root text is the task's parent's ToString. Sync2Station compares the root's text with
        /// controller.Name, so checked items only sync when the two strings agree.
        /// </summary>
        private void CreateTreeStartingFromStation(RsTask task)
        {
            NodeDetails nodeDetails = GetNodeObject((task.Parent).ToString(), "", "", "", "", CheckState.Unchecked, false, Resources.Controller, false, NodeType.Station.ToString());
            treeListView.CreateRootNode(nodeDetails);
            treeListView.ExpandAll();
            this.CreateTreeByTask(task);
        }      

        /// <summary>
        /// Same root node as CreateTreeStartingFromStation, but labelled from the controller object
        /// directly and without expanding before the task is added.
        /// </summary>
        private void CreateTreeByController(RsIrc5Controller controller, RsTask task)
        {
            NodeDetails nodeDetails = GetNodeObject((controller).ToString(), "", "", "", "", CheckState.Unchecked, false, Resources.Controller, false, NodeType.Station.ToString());
            treeListView.CreateRootNode(nodeDetails);
            this.CreateTreeByTask(task);
        }
      
        /// <summary>
        /// Adds the task node under the root, tagged RsIrc5Controller. Sync2Station requires its
        /// text to equal task.Name, because it walks each item's Parent.Parent.
        /// </summary>
        private void CreateTreeByTask(RsTask task)
        {
            NodeDetails nodeDetails = GetNodeObject(((ProjectObject)task).Name, "", "", "", "", CheckState.Unchecked, true, Resources.Station, false, NodeType.RsIrc5Controller.ToString());
            treeListView.CreateChildNode(nodeDetails);
            treeListView.ExpandAll();
            this.CreateChildNodesOfTask(task);
        }        

        /// <summary>
        /// Creates the three category nodes in a fixed order. Tool data and work objects are filled
        /// in here, but "Paths &amp; Targets" stays empty until FilterRoutines runs after the
        /// tree-building call returns.
        /// </summary>
        private void CreateChildNodesOfTask(RsTask task)
        {
            treeControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(task.Parent as RsIrc5Controller);
            treeTaskName = task.Name;
            NodeDetails nodeDetails = GetNodeObject("ToolData", "", "", "", "", CheckState.Unchecked, true, Resources.ToolData, false, NodeType.RsTask.ToString());
            treeListView.CreateChildNode(nodeDetails);
            this.AddToolData(task.ActiveTool);
            treeListView.ExpandAll();

            nodeDetails = GetNodeObject("WorkObject", "", "", "", "", CheckState.Unchecked, true, Resources.WorkObject, false, NodeType.RsTask.ToString());
            treeListView.CreateChildNode(nodeDetails);
            this.AddWorkObject(task.ActiveWorkObject);
            treeListView.ExpandAll();

            nodeDetails = GetNodeObject("Paths & Targets", "", "", "", "", CheckState.Unchecked, true, Resources.PathTarget, false, NodeType.RsTask.ToString());
            treeListView.CreateChildNode(nodeDetails);
            treeListView.ExpandAll();
        }
        
        /// <summary>
        /// Lists tooldata declarations as unchecked RsToolData nodes. The search runs on the task
        /// whose tree is being built, and nothing is listed when its controller has no virtual
        /// controller.
        /// </summary>
        private void AddToolData(DRAVEVIO.Robotics.RobotStudio.Stations.RsToolData toolDataItem)
        {
            System.Collections.ArrayList addedItemList = new ArrayList();
            RapidSymbol[] rapidsymbols;
            RapidSymbolSearchProperties rapidSymbolSearchProperties = RapidSymbolSearchProperties.CreateDefault();
            rapidSymbolSearchProperties.SearchMethod = SymbolSearchMethod.FromTask;
            rapidSymbolSearchProperties.Types = SymbolTypes.ConstantData | SymbolTypes.VariableData;

            rapidSymbolSearchProperties.Recursive = true;
            // InUse false with Recursive true widens the search to declarations whether or not
            // anything references them.
            rapidSymbolSearchProperties.InUse = false;

            if (treeControllerInfo.VirtController != null)
            {
                rapidsymbols = treeControllerInfo.VirtController.Rapid.GetTask(treeTaskName).SearchRapidSymbol(rapidSymbolSearchProperties, "tooldata", string.Empty);


                foreach (RapidSymbol rapidsymbol in rapidsymbols)
                {
                    RapidData rd = new RapidData(treeControllerInfo.VirtController, rapidsymbol);
                    // Skips duplicates by the symbol's ToString and never lists tool0. The same
                    // symbol reached twice through the recursive search therefore yields one node.
                    if (!addedItemList.Contains(rapidsymbol.ToString()) && rapidsymbol.Name != "tool0")
                    {
                        NodeDetails nodeDetails = null;

                        // Task-persistent data shows the Task storage type in the Storage column;
                        // everything else shows the symbol's own Type. The second scope element
                        // fills the Module column that Sync2Station uses to build the Module/Name
                        // sync path.
                        if (!rd.IsTaskPers)
                        {
                            nodeDetails = GetNodeObject(rapidsymbol.Name, rapidsymbol.Scope[1], "FALSE", treeListView.ShowStorageType(rapidsymbol.Type.ToString()), "FALSE", CheckState.Unchecked, false, Resources.ToolDataItem, false, NodeType.RsToolData.ToString());
                        }
                        else
                        {
                            nodeDetails = GetNodeObject(rapidsymbol.Name, rapidsymbol.Scope[1], "FALSE", treeListView.ShowStorageType(RapidStorageType.Task.ToString()), "FALSE", CheckState.Unchecked, false, Resources.ToolDataItem, false, NodeType.RsToolData.ToString());
                        }

                        treeListView.CreateChildNode(nodeDetails);
                        addedItemList.Add(rapidsymbol.ToString());
                    }
                }
            }

            treeListView.SelectParentNode();
        }

        /// <summary>
        /// Same procedure as AddToolData, applied to wobjdata symbols of the same task. It produces
        /// RsWorkObject nodes and excludes wobj0.
        /// </summary>
        private void AddWorkObject(DRAVEVIO.Robotics.RobotStudio.Stations.RsWorkObject workObjectItem)
        {
            System.Collections.ArrayList addedItemList = new ArrayList();
            RapidSymbol[] rapidsymbols;
            RapidSymbolSearchProperties rapidSymbolSearchProperties = RapidSymbolSearchProperties.CreateDefault();
            rapidSymbolSearchProperties.SearchMethod = SymbolSearchMethod.FromTask;
            rapidSymbolSearchProperties.Types = SymbolTypes.ConstantData | SymbolTypes.VariableData ;

            rapidSymbolSearchProperties.Recursive = true;
            rapidSymbolSearchProperties.InUse = false;

            if (treeControllerInfo.VirtController != null)
            {
                rapidsymbols = treeControllerInfo.VirtController.Rapid.GetTask(treeTaskName).SearchRapidSymbol(rapidSymbolSearchProperties, "wobjdata", string.Empty);

                foreach (RapidSymbol rapidsymbol in rapidsymbols)
                {
                        RapidData rd = new RapidData(treeControllerInfo.VirtController, rapidsymbol);
                        // Deduplicates by symbol ToString so a declaration reached twice by the
                        // recursive search is listed once.
                        if (!addedItemList.Contains(rapidsymbol.ToString()) && rapidsymbol.Name != "wobj0")
                        {
                        NodeDetails nodeDetails = null;

                        if (!rd.IsTaskPers)
                        {
                            nodeDetails = GetNodeObject(rapidsymbol.Name, rapidsymbol.Scope[1], "FALSE", treeListView.ShowStorageType(rapidsymbol.Type.ToString()), "FALSE", CheckState.Unchecked, false, Resources.WorkObjectItem, false, NodeType.RsWorkObject.ToString());
                        }
                        else
                        {
                            nodeDetails = GetNodeObject(rapidsymbol.Name, rapidsymbol.Scope[1], "FALSE", treeListView.ShowStorageType(RapidStorageType.Task.ToString()), "FALSE", CheckState.Unchecked, false, Resources.WorkObjectItem, false, NodeType.RsWorkObject.ToString());
                        }

                        treeListView.CreateChildNode(nodeDetails);
                            addedItemList.Add(rapidsymbol.ToString());
                        }
                }
            }

            treeListView.SelectParentNode();
        }

        /// <summary>
        /// Adds one node per station path procedure. A procedure with instructions also gets a
        /// child target node for every move instruction whose target resolves; a target node is
        /// pre-checked when its RobTarget has Synchronize set. Any exception stops the pass and is
        /// logged.
        /// </summary>
        private void AddProcedures(DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedureCollection rsPathProcedureCollection)
        {
            try
            {
                foreach (RsPathProcedure item in rsPathProcedureCollection)
                {
                    CheckState isChecked = CheckState.Unchecked;
                    if (item.Instructions.Count > 0)
                    {
                        NodeDetails nodeDetails = GetNodeObject(item.Name, item.ModuleName, item.Local.ToString().ToUpper(), "", "", isChecked, true, Resources.PathProcedure, true, NodeType.RsMoveInstruction.ToString());
                        treeListView.CreateChildNode(nodeDetails);

                        foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction instr in item.Instructions)
                        {
                            // Compares the exact runtime type name, so only instructions whose
                            // concrete class is named RsMoveInstruction contribute targets.
                            if (instr.GetType().Name == "RsMoveInstruction")
                            {
                                DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget target = GetTargetFormInstruction(instr);

                                if (target != null)
                                {
                                    if (target.RobTarget.Synchronize == true)
                                    {
                                        isChecked = CheckState.Checked;
                                    }
                                    else
                                    {
                                        isChecked = CheckState.Unchecked;
                                    }

                                    // Local and Inline flags are stored as upper-cased
                                    // "TRUE"/"FALSE" strings, matching the literal "FALSE" used
                                    // for tool data and routines.
                                    nodeDetails = GetNodeObject(target.DisplayName, item.ModuleName, target.RobTarget.Local.ToString().ToUpper(), treeListView.ShowStorageType(target.RobTarget.StorageType.ToString()), target.RobTarget.IsInline.ToString().ToUpper(), isChecked, false, Resources.Target, true, NodeType.RsTarget.ToString());
                                    treeListView.CreateChildNode(nodeDetails);
                                }
                            }
                        }

                        treeListView.SelectParentNode();
                    }
                    else
                    {
                        NodeDetails nodeDetails = GetNodeObject(item.Name, item.ModuleName, item.Local.ToString().ToUpper(), "", "", isChecked, true, Resources.PathProcedure, true, NodeType.RsMoveInstruction.ToString());
                        treeListView.CreateChildNode(nodeDetails);
                        treeListView.SelectParentNode();
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }

        /// <summary>
        /// Get Target from instruction
        /// </summary>
        public DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget GetTargetFormInstruction(DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction instruction)
        {
            // Resolves instruction to procedure to task. It picks the robtarget declared in the
            // procedure's own module whose name equals the ToPoint argument text, then returns the
            // first station target built on it. It returns null when any link is missing or no
            // match exists; exceptions are logged and also give null.
            try
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure proc = instruction.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure;
                if (proc == null) return null;

                DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task = proc.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsTask;
                if (task == null) return null;

                System.Collections.Generic.IEnumerable<DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget> robTargetsInModule = task.FindDataDeclarationsByType(typeof(DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget)).Cast<DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget>().Where(robtarget => robtarget.ModuleName == proc.ModuleName);
                // Looking up InstructionArguments by "ToPoint" throws for instructions without
                // that argument; the catch below turns that into a null result.
                DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget retTarget = robTargetsInModule.Where(robtarget => robtarget.Name == instruction.InstructionArguments["ToPoint"].Value.ToString()).FirstOrDefault();

                if (object.ReferenceEquals(retTarget, null)) return null;

                DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget target = task.FindTargetsByRobTarget(retTarget).FirstOrDefault();
                return target;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return null;
        }
      
        // returns the NodeDetails object        
        private NodeDetails GetNodeObject(string nodeName,
          string module,string local, 
          string storage,
          string inline,
          CheckState checkState, 
          bool keepAsSelected, 
          Image icon, 
          bool allowEdit,
          string nodeType)
        {
            NodeDetails nodeDetails = new NodeDetails();
            nodeDetails.NodeName = nodeName;
            nodeDetails.Module = module;            
            nodeDetails.Local = local;
            nodeDetails.Storage = storage;
            nodeDetails.Inline = inline;
            nodeDetails.CheckState = checkState;
            nodeDetails.KeepAsSelected = keepAsSelected;
            nodeDetails.Icon = icon;
            nodeDetails.AllowEdit = allowEdit;
            nodeDetails.NodeType = nodeType;

            return nodeDetails;
        }

        /// <summary>
        /// Disables OK before the long synchronization so a second click or Enter press cannot
        /// start it again while it runs.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            this.UseWaitCursor = true;
            btnOK.Enabled = false;
            this.Sync2Station();
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Performs the whole synchronization as one undo step. The finally block always stops the
        /// progress bar, ends the undo step and calls UndoStepCLear, even when an exception is
        /// logged part-way.
        /// </summary>
        private void Sync2Station()
        {
            string fn = "Synchronize To Station";
            Project.UndoContext.BeginUndoStep(fn);

            try
            {
                ThreadedProgressPane.StartProgressBar();

                DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization.Synchronize syncStationUtil = new DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization.Synchronize();
                // Every node is reached from the root of the current selection; SelectRootNode
                // returns null when nothing is selected.
                System.Windows.Forms.TreeListView.Tree.Node rootNode = SelectRootNode();

                List<System.Windows.Forms.TreeListView.Tree.Node> nodesWithChildren = new List<System.Windows.Forms.TreeListView.Tree.Node>();
                AddParentNodes(nodesWithChildren, rootNode);

                // Flattens the tree, then splits out checked routine nodes and checked
                // tool/work-object nodes by their NodeType tag. Category, task and root nodes
                // never match either filter.
                List<System.Windows.Forms.TreeListView.Tree.Node> checkedProcedureItems = nodesWithChildren.FindAll(t => t.NodeType == NodeType.RsPathProcedure.ToString() && t.IsChecked == true);
                List<System.Windows.Forms.TreeListView.Tree.Node> checkedToolWorkData = nodesWithChildren.FindAll(t => (t.NodeType == NodeType.RsToolData.ToString() || t.NodeType == NodeType.RsWorkObject.ToString()) && t.IsChecked == true);

                // The checked nodes are already held in these lists, so the dialog closes before
                // the slow per-controller work starts.
                Close();

                Station stn = Project.ActiveProject as Station;

                foreach (RsIrc5Controller controller in stn.Irc5Controllers)
                {
                    PpRsControllerInfo rsControllerInformation = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(controller);
                    // Opens a PC SDK controller object from the station controller's SystemId;
                    // module lists come from it only when it reports Connected.
                    Controller controller1 = new Controller(new Guid((controller).SystemId));
                    Module[] moduleList = null;

                    foreach (RsTask task in controller.Tasks)
                    {
                        stn = Project.ActiveProject as Station;
                        // Setting the active task here matters: CreateNewModule and the procedure
                        // sync read stn.ActiveTask, so it must be the task currently processed.
                        stn.ActiveTask = task;
                        LgTask selectedTask = new LgTask(task);

                        if (controller1 != null && controller1.Connected)
                        {
                            moduleList = controller1.Rapid.GetTask(((ProjectObject)task).Name).GetModules();
                        }

                        TreeNode programNode = syncStationUtil.GetProgramNode(controller);

                        if (programNode != null)
                        {
                            // Makes sure the controller's program has its main procedure before
                            // any data or routine is synced into it; skipped when the browser has
                            // no program node.
                            syncStationUtil.CheckAndAddMainProcedure(stn, programNode);
                        }

                        // Add module first to the task in Station
                        foreach (System.Windows.Forms.TreeListView.Tree.Node checkedTargetItem in checkedToolWorkData.FindAll(t => t.Parent.Parent.Parent.Text == controller.Name && t.Parent.Parent.Text == task.Name))
                        {
                            // Creates the owning module first when no task of the controller has
                            // it, so that SyncData has a module to place the declaration in.
                            this.ValidateForModule(controller, task, checkedTargetItem);
                            List<DRAVEVIO.Robotics.RobotStudio.Stations.SyncLogMessage> messages = new List<DRAVEVIO.Robotics.RobotStudio.Stations.SyncLogMessage>();

                            // The sync path is Module/Name, e.g. "MyModule/tool1", copied from the
                            // virtual controller into the station task. Sync log messages are
                            // collected here but not read.
                            task.SyncData(checkedTargetItem.Module + "/" + checkedTargetItem.Text, SyncDirection.FromVirtualController, messages);
                        }

                        if (moduleList != null)
                        {
                            foreach (Module module in moduleList)
                            {
                                DRAVEVIO.Robotics.Controllers.RapidDomain.Routine[] routineList = module.GetRoutines();
                                foreach (Routine routine in routineList)
                                {
                                    // A routine is synced when a checked node of this controller
                                    // and task carries the same module name and routine name. With
                                    // two checked nodes for the same pair, it is synced twice.
                                    foreach (System.Windows.Forms.TreeListView.Tree.Node checkedProcedureItem in checkedProcedureItems.FindAll(t => t.Parent.Parent.Parent.Text == controller.Name && t.Parent.Parent.Text == task.Name))
                                    {
                                        if (checkedProcedureItem.Module == module.Name && checkedProcedureItem.Text == routine.Name)
                                        {
                                            this.SyncRsPathProcedure(module, routine, task, syncStationUtil);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    controller1.Dispose();
                    PaintAddin.OutputLog(LogMessageSeverity.Information, controller.Name, DRAVEVIO.Robotics.Paint.RSPaintPP.ResManager.GetString("MSG_SYCTOSTATION_COMPLETED"));
                }

                Helper.HightlightActiveProcedure();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                ThreadedProgressPane.StopProgressBar();

                if (fn != null)
                {
                    Project.UndoContext.EndUndoStep();
                    fn = null;
                }

                PaintAddin.UndoStepCLear();
            }
        }



        /// <summary>
        /// Gathers the modules of every task on the controller. The checked item's module counts as
        /// present if any task has it, and CreateNewModule runs only when none does.
        /// </summary>
        private void ValidateForModule(RsIrc5Controller controller, RsTask task, System.Windows.Forms.TreeListView.Tree.Node checkedTargetItem)
        {
            List<Module> moduleList = new List<Module>();

            Controller controller1 = new Controller(new Guid((controller).SystemId));

            foreach (RsTask tasktemp in controller.Tasks)
            {
                foreach (Module moduleTemp in controller1.Rapid.GetTask(((ProjectObject)tasktemp).Name).GetModules())
                {
                    moduleList.Add(moduleTemp);
                }
            }

            Module findModule = moduleList.Find(t => t.Name == checkedTargetItem.Module);
            controller1.Dispose();

            if (findModule == null)
            {
                this.CreateNewModule(controller, task, checkedTargetItem.Module);
            }
        }


        /// <summary>
        /// Creates, in the station's active task, a path procedure named "main" + programName with
        /// the module set to programName, and adds program and procedure nodes to the add-in
        /// browser under the controller's task node. Invalid names and names in internalPrograms
        /// are refused. Failures roll back and end the add-in undo step.
        /// </summary>
        private void CreateNewModule(RsIrc5Controller strController, RsTask task, string programName)
        {
            if (this.ValidateCreatePaintProgram(task, programName))
            {
                Guid modGUID = System.Guid.NewGuid();
                string strNewProgID = modGUID.ToString();
                try
                {
                    if (!internalPrograms.Contains(programName))
                    {
                        string undoStepName = "Create main" + programName;
                        PaintAddin.UndoStepStart(undoStepName, false);

                        LgTask selectedTask = new LgTask(task);
                        Helper.SyncValidActiveTask(selectedTask);

                        PpRsControllerInfo controllerInformation = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(task.Parent as RsIrc5Controller);

                        string procedureName = "main" + programName;

                        Station stn = Project.ActiveProject as Station;

                        RsPathProcedure t_procedure = stn.ActiveTask.FindPathProcedureFromModuleScope(procedureName, programName);

                        if (t_procedure == null)
                        {
                            // Registers the program once per controller using the key programName
                            // + ";" + controller name, e.g. "Paint1;C1". The procedure key is
                            // "mainPaint1;Paint1" and maps to "Paint1".
                            if (!PaintAddin.htProgramAssociations.Contains(programName + ";" + strController.Name))
                            {
                                PaintAddin.programName = programName;
                                string moduleName = "main" + programName;
                                PaintAddin.htProgramAssociations.Add(programName + ";" + strController.Name, ";");
                                if (!PaintAddin.HtProgramProcedure.Contains(moduleName + ";" + programName))
                                {
                                    PaintAddin.HtProgramProcedure.Add(moduleName + ";" + programName, programName);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Program with the same name already exists", "Create Paint Program", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            Station stn1 = Project.ActiveProject as Station;

                            RsTask rsTask = stn1.ActiveTask;
                            RsPathProcedure pathProcedure = new RsPathProcedure(procedureName);
                            // Adds the new procedure only when the task still lacks one of that
                            // name in that module, then makes it the active procedure.
                            if (stn1.ActiveTask.FindPathProcedureFromModuleScope(procedureName, programName) == null)
                            {
                                stn1.ActiveTask.PathProcedures.Add(pathProcedure);
                                pathProcedure.ModuleName = programName;
                                stn1.ActiveTask.ActivePathProcedure = pathProcedure;
                            }
                            pathProcedure.ShowName = true;
                            pathProcedure.Synchronize = true;
                            pathProcedure.Visible = true;



                            // Browser node for the program, given a fresh UID; the procedure node
                            // below gets the GUID created at the top of the method.
                            NodeProgram programTag = new NodeProgram();
                            Guid progGUID = System.Guid.NewGuid();
                            programTag.UID = progGUID.ToString();
                            programTag.Text = programName;
                            programTag.ImageIndex = 9;

                            TreeView browserWindow = PaintAddin.BrowserToolWindow.Control.Controls[0] as TreeView;

                            TreeNode taskNode = Helper.GetTaskNode(((ProjectObject)((RsIrc5Controller)selectedTask.Task.Parent)).Name);
                            NodeProcedure procedureTag = new NodeProcedure();
                            procedureTag.RsProcedure = pathProcedure;
                            procedureTag.UID = strNewProgID;
                            procedureTag.Text = procedureName;
                            PaintAddin.procedureName = procedureTag.Text;

                            programTag.Nodes.Add(procedureTag);
                            // The procedure node sits under the program node, which sits under the
                            // task node; CheckIfProcedureNodeExists later searches this two-level
                            // layout.
                            taskNode.Nodes.Add(programTag);
                            procedureTag.ImageIndex = 2;

                            PaintAddin.pPBrowserRootProgramNode = taskNode;

                            string strBaseLoc = controllerInformation.BaseDirectory;

                            Helper.HightlightActiveProcedure();
                            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                            PaintAddin.OutputLog(LogMessageSeverity.Information, strController.Name, programName + " " + DRAVEVIO.Robotics.Paint.RSPaintPP.ResManager.GetString("MSG_PROGRAM_CREATED"));
                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Information, strController.Name, "Procedure already exists");
                        }

                        if(undoStepName != null)
                             PaintAddin.UndoStepEnd();
                    }
                    else
                    {
                        MessageBox.Show("Internal Program : " + programName + " cannot be created", "Create Paint Program", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (System.Exception exCreation)
                {
                    PaintAddin.UndoStepRollback();
                    PaintAddin.UndoStepEnd();
                    PaintAddin.OutputLog(LogMessageSeverity.Information, strController.Name, exCreation.Message);
                }
            }
        }

        /// <summary>
        /// Accepts any non-empty name whose first character is not a digit. "Paint1" passes;
        /// "1Paint" is logged as invalid and rejected; "" is rejected without a log entry.
        /// </summary>
        private bool ValidateCreatePaintProgram(RsTask task, string tbProgramName)
        {
            // Check for any invalid inputs
            if (tbProgramName != "")
            {
                if (tbProgramName[0] >= '0' && tbProgramName[0] <= '9')
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, task.Name + ": Module -" + tbProgramName + " : is Invalid");
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }        

        /// <summary>
        /// Depth-first pre-order flatten: each node is added before its children, so the list
        /// starts with the root and holds every node in the tree.
        /// </summary>
        private static void AddParentNodes(IList<System.Windows.Forms.TreeListView.Tree.Node> nodesWithChildren,
      System.Windows.Forms.TreeListView.Tree.Node parentNode)
        {
            nodesWithChildren.Add(parentNode);
            foreach (System.Windows.Forms.TreeListView.Tree.Node node in parentNode.Nodes)
            {
                AddParentNodes(nodesWithChildren, node);
            }
        }

        /// <summary>
        /// Walks up from the selected node until a node without a parent is reached. A selected
        /// target climbs procedure, category, task to the root. It returns null when the tree or
        /// the selection is null.
        /// </summary>
        private System.Windows.Forms.TreeListView.Tree.Node SelectRootNode()
        {
            if (treeListView != null && treeListView.SelectedNode != null)
            {
                System.Windows.Forms.TreeListView.Tree.Node currentSelectedNode = treeListView.SelectedNode;
                do
                {
                    if (currentSelectedNode.Parent != null)
                    {
                        currentSelectedNode = currentSelectedNode.Parent;
                    }
                }
                while (currentSelectedNode.Parent != null);

                return currentSelectedNode;
            }
            return null;
        }

        /// <summary>
        /// Finds or creates the station procedure for the routine, binds it to the module and makes
        /// it active. It then rebuilds the procedure's AID data and pulls its contents from the
        /// virtual controller. The result is the value SyncPathProcedure returned, or false when an
        /// exception was logged.
        /// </summary>
        private bool SyncRsPathProcedure(Module module, Routine routine, RsTask task, DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization.Synchronize sync)
        {
            bool status = false;
            LoadPaintLogic pVFUnit = new LoadPaintLogic();
            pVFUnit.loadProgramOnly = true;

            RsIrc5Controller controller = (RsIrc5Controller)task.Parent;
          
            Station stn = Project.ActiveProject as Station;
            LgTask selectedTask = new LgTask(task);

            PpRsControllerInfo rsControllerInformation = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(((ProjectObject)selectedTask.Task).Parent as RsIrc5Controller);

            try
            {
                ArrayList changingSymbolList = new ArrayList(); ;
                RsPathProcedure procedure = null;
                RsPathProcedure tempProcedure = task.FindPathProcedureFromModuleScope(routine.Name, module.Name);
                if (tempProcedure == null)
                {
                    procedure = new RsPathProcedure(routine.Name);
                    task.PathProcedures.Add(procedure);
                }
                else
                {
                    procedure = tempProcedure;
                }
                procedure.ModuleName = module.Name;
                task.ActivePathProcedure = procedure;
                procedure.Synchronize = true;

                // The procedure's AID data is deleted before being recreated for every procedure
                // name recorded in sequenceTable for this task.
                sequenceTable.Clear();
                this.SymbolSearch(controller, task, sync);
                sync.DeleteProcAIDWhileSync2Station(procedure);

                foreach (DictionaryEntry var in sequenceTable)
                {
                    SequenceDataStructure secStructure = sequenceTable[var.Key] as SequenceDataStructure;

                    foreach (string procedureTemp in secStructure.AllProcedures)
                    {
                        sync.CreateProcAIDWhileSync2Station(procedureTemp, selectedTask);
                    }
                }

                // Procedures carrying a PathInfo attribute also have their browser node replaced
                // after syncing. When a node with that name exists, the old node is removed by
                // UniqueId and a new one is created under the program found by module name.
                if (procedure.Attributes.ContainsAttributeKey("PathInfo"))
                {
                    RsIrc5Controller irc5Controller = task.Parent as RsIrc5Controller;
                    PpRsControllerInfo controllerInformation = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(irc5Controller);

                    //Synchronizing from virtual controller
                    status = task.SyncPathProcedure(procedure.ModuleName + "/" + procedure.Name, SyncDirection.FromVirtualController, changingSymbolList);
                    TreeNode programNode = sync.GetProgramNode(controller);
                    if (programNode != null && CheckIfProcedureNodeExists(programNode, procedure.Name))
                    {
                        DeleteProcedureNode(programNode, procedure);
                        TreeNode prognode = pVFUnit.FindProgram(procedure.ModuleName, programNode);
                        if (prognode != null)
                        {
                            pVFUnit.CreateProcedureNode(prognode, procedure.UniqueId, procedure.Name, procedure, controllerInformation);
                        }
                    }
                }
                else
                {
                    //Synchronizing from virtual controller
                    status = task.SyncPathProcedure(procedure.ModuleName + "/" + procedure.Name, SyncDirection.FromVirtualController, changingSymbolList);
                }
            }
            catch (Exception exception)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, task.Name + ": Module -" + module.Name + " : Synchronization to Station along with procedure - " + routine.Name + " Failed", exception.Message);
            }
            return status;
        }

        /// <summary>
        /// Removes every target of the active task that no instruction references, together with
        /// its robtarget declaration. The targets are first copied to an array, because removing
        /// from Targets while enumerating it would break the enumeration.
        /// </summary>
        private void DeleteUnusedTargets(DRAVEVIO.Robotics.RobotStudio.Stations.Station stn)
        {
            try
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget[] allTargets = stn.ActiveTask.Targets.ToArray();
                DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction[] createdInstructions;
                foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget trg in allTargets)
                {
                    createdInstructions = trg.RobTarget.GetReferencingInstructions();
                    if (createdInstructions.Length == 0)
                    {
                        stn.ActiveTask.DataDeclarations.Remove(trg.RobTarget);
                        stn.ActiveTask.Targets.Remove(trg);
                    }
                }
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.Paint.RSPaintPP.PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "AutoPaintStroke : DeleteUnusedTargets", ex.Message);
            }
        }

        /// <summary>
        /// Finds the browser node by the procedure's UniqueId and removes it if found; nothing
        /// happens when no node has that id.
        /// </summary>
        private void DeleteProcedureNode(TreeNode programNode, RsPathProcedure procedure)
        {
            PaintInstructionNode procedureNode = Helper.GetNodeFromUniqueId(procedure.UniqueId);
            if (procedureNode != null) procedureNode.Remove();
        }

        /// <summary>
        /// Looks two levels below the program node, at the procedures under each program, for a
        /// node whose text equals procedureName. The break ends only the inner loop, but the result
        /// is the same: true if any match.
        /// </summary>
        private bool CheckIfProcedureNodeExists(TreeNode programNode, string procedureName)
        {
            bool toReturn = false;
            foreach (TreeNode childNode in programNode.Nodes)
            {
                foreach (TreeNode grandNode in childNode.Nodes)
                {
                    if (procedureName == grandNode.Text)
                    {
                        toReturn = true;
                        break;
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Records, under the task name, the names of RecordDef symbols in the task that also
        /// appear among the browser's procedure nodes. Hashtable.Add throws if the same task name
        /// is recorded twice.
        /// </summary>
        private void SymbolSearch(RsIrc5Controller irc5Controller, RsTask task, DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization.Synchronize sync)
        {
            ArrayList allPathProcedures = new ArrayList();
            SequenceDataStructure secStructure = new SequenceDataStructure();
            Controller controller = new Controller(new Guid((irc5Controller).SystemId));
            RapidSymbolSearchProperties symbolSearchProperties = new RapidSymbolSearchProperties(
              SymbolSearchMethod.FromTask, SymbolTypes.RecordDef, true, true, true, false);
            RapidSymbol[] symbols = controller.Rapid.GetTask(((ProjectObject)task).Name).SearchRapidSymbol(symbolSearchProperties);
            controller.Dispose();


            TreeNode pNode = sync.GetProgramNode(irc5Controller);
            if (pNode != null)
            {
                allPathProcedures = sync.GetAllProcedureNodes(pNode);
            }

            foreach (RapidSymbol s in symbols)
            {
                if (allPathProcedures.Contains(s.Name))
                {
                    secStructure.AllProcedures.Add(s.Name);
                }
            }
            sequenceTable.Add(task.Name, secStructure);
        }

        /// <summary>
        /// Closing is all Cancel does; nothing in the station or the controller has been changed by
        /// this point.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.UseWaitCursor = true;
            Close();
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Enter (13) acts as OK and Escape (27) as Cancel. The handler is wired to both the form
        /// and the tree, so either key works while the tree has focus.
        /// </summary>
        private void SynchronizationStationDialog_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                btnOK_Click(sender, e);
            }
            if (e.KeyChar == (char)27)
            {
                btnCancel_Click(sender, e);
            }
        }
    }
}
