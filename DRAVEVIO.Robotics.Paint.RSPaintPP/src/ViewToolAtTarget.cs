/*
 * Draws temporary copies of a chosen robot tool at each selected target, joint target or move
 * instruction, and deletes them when the selection or the tool changes. Register hooks the tool
 * list command group and re-hooks selection events on every project change. Picking a tool stores
 * it in m_ToolAtTarget, draws it at the current selection through AddTool, and subscribes to
 * object changes. Later selection events add or remove single entries in m_TempTools, which maps
 * each selected object to the graphics drawn for it. ClearTool deletes every drawing, resets the
 * tool and unsubscribes.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    class ViewToolAtTarget
    {
        private static Station m_Station = null;
        /// <summary>
        /// Null means no tool is active, so newly selected objects draw nothing.
        /// </summary>
        private static ToolInfo m_ToolAtTarget = null;
        /// <summary>
        /// Keyed by the selected object itself rather than the target it resolves to, so
        /// ObjectRemoved can find the entry from the object the selection reports.
        /// </summary>
        private static Dictionary<object, List<TemporaryGraphic>> m_TempTools = new Dictionary<object, List<TemporaryGraphic>>();

        public static void Register()
        {
            CommandBarButtonGroup toolList = CommandBarButtonGroup.FromID("ViewToolAtTargetList");
            toolList.DisplayCommandGroup += toolList_DisplayCommandGroup;
            toolList.ExecuteCommand += toolList_ExecuteCommand;

            // Calling the handler once here sets up the selection subscriptions for the project
            // already open at registration time.
            Project_ActiveProjectChanged(null, EventArgs.Empty);
            Project.ActiveProjectChanged += Project_ActiveProjectChanged;
        }

        private static void Project_ActiveProjectChanged(object sender, EventArgs e)
        {
            // Removing before adding leaves exactly one subscription per handler however many
            // project changes occur, because -= on a handler that is not subscribed does nothing.
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded -= Selection_ObjectAdded;
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectRemoved -= Selection_ObjectRemoved;
            ClearTool();
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded += Selection_ObjectAdded;
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectRemoved += Selection_ObjectRemoved;
        }

        private static void Selection_ObjectAdded(object sender, SelectionEventArgs e)
        {
            if (m_ToolAtTarget != null)
            {
                if (e.SelectionObject is RsTarget || e.SelectionObject is RsMoveInstruction || e.SelectionObject is RsJointTarget)
                {
                    AddTool((ProjectObject)e.SelectionObject);
                }
            }
        }
        private static void Selection_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            if (m_TempTools.ContainsKey(e.SelectionObject))
            {
                RemoveTool(e.SelectionObject);
                m_TempTools.Remove(e.SelectionObject);
            }
        }

        /// <summary>
        /// Resolves the key to something to attach to. A target or joint target is used as is. For
        /// a move instruction, the ToPoint robtarget is paired with its work object to find the
        /// station target, or else the ToJointPos joint target is found by name. If nothing
        /// resolves, nothing is drawn and no dictionary entry is made.
        /// </summary>
        private static void AddTool(ProjectObject key)
        {
            ProjectObject target = null;
            if (key is RsTarget || key is RsJointTarget)
            {
                target = key;
            }
            else if (key is RsMoveInstruction)
            {
                RsPathProcedure pathProcedure = (key as RsMoveInstruction).Parent as RsPathProcedure;
                RsTask task = pathProcedure.Parent as RsTask;
                if (task == null) return;

                // Get wobj
                RsWorkObject wobj = GetWobj(key as RsMoveInstruction);

                // Find target
                RsInstructionArgument move2Pos = (key as RsMoveInstruction).GetToPointArgument();
                RsInstructionArgument joint2Pos = (key as RsMoveInstruction).GetToJointPosArgument();

                // The ToPoint route needs both a work object and a ToPoint argument; only without
                // them is a ToJointPos argument tried.
                if (wobj != null && move2Pos != null)
                {
                    RsRobTarget rt = task.FindDataDeclarationFromModuleScope(move2Pos.Value, pathProcedure.ModuleName) as RsRobTarget;
                    RsTarget[] targs = task.FindTargets(wobj, rt);
                    // When several station targets match, the first one is used.
                    if (targs.Length > 0)
                        target = targs[0];
                }
                else if (joint2Pos != null) // (move instruction is a ToJoint type)
                {
                    // Find joint target
                    RsDataDeclaration decl = task.FindDataDeclarationFromModuleScope(joint2Pos.Value, pathProcedure.ModuleName);
                    if (decl != null)
                    {
                        target = decl as RsJointTarget;
                    }
                }
            }

            if (target == null) return;
            ToolDataInfo tdi = m_ToolAtTarget.Mechanism.GetToolDataInfo()[m_ToolAtTarget.Tool];
            // Starting from the tool frame, each parent transform up to the mechanism is
            // multiplied on the left, giving the tool centre point in mechanism coordinates.
            Matrix4 mat = tdi.ToolFrame;
            GraphicComponent gc = tdi.ToolComponent;
            while (gc != null && gc != m_ToolAtTarget.Mechanism)
            {
                //Graphic part
                mat = gc.Transform.Matrix * mat;
                gc = gc.Parent as GraphicComponent;
            }
            // Inverting moves that point to the origin. With pure translations, a tool component
            // at z=100 and a tool frame at z=200 put the TCP at z=300, and the inverse shifts
            // every part by -300. Attaching to the target then puts the TCP on the target frame.
            mat.InvertRigid();
            List<TemporaryGraphic> list = new List<TemporaryGraphic>();
            DrawTempToolsAtTargetRec(target, m_ToolAtTarget.Mechanism.GraphicComponents, mat, list);
            m_TempTools.Add(key, list);
        }

        /// <summary>
        /// Walks the component tree, carrying the product of group transforms in mat. Each Part is
        /// drawn at mat times its own transform, attached to the target so it follows it, and
        /// recorded in list so RemoveTool can delete it later.
        /// </summary>
        private static void DrawTempToolsAtTargetRec(ProjectObject target, GraphicComponentCollection coll, Matrix4 mat, List<TemporaryGraphic> list)
        {
            try
            {
                m_Station = Project.ActiveProject as Station;
                foreach (GraphicComponent gc in coll)
                {
                    Matrix4 posmat = mat * gc.Transform.Matrix;
                    if (gc is GraphicComponentGroup)
                    {
                        DrawTempToolsAtTargetRec(target, ((GraphicComponentGroup)gc).GraphicComponents, posmat, list);
                    }
                    if (gc is DRAVEVIO.Robotics.RobotStudio.Stations.Part)
                    {
                        TemporaryGraphic tg = m_Station.TemporaryGraphics.DrawPart(posmat, (DRAVEVIO.Robotics.RobotStudio.Stations.Part)gc);
                        tg.Attach(target);
                        list.Add(tg);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes the graphics but leaves the dictionary entry, so every caller must remove or
        /// clear the entry itself.
        /// </summary>
        private static void RemoveTool(object key)
        {
            foreach (TemporaryGraphic tg in m_TempTools[key])
            {
                tg.Delete();
            }
        }
        private static void ClearTool()
        {
            // Entries are cleared only after the loop, because changing the dictionary while
            // enumerating Keys would throw.
            foreach (ProjectObject key in m_TempTools.Keys)
            {
                RemoveTool(key);
            }
            m_TempTools.Clear();
            m_ToolAtTarget = null;

            // Pairs with the += in Execute and toolList_ExecuteCommand, so each activation leaves
            // a single subscription.
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
        }

        /// <summary>
        /// Builds one list item per tool data of each robot arm directly under the station, tagged
        /// with a ToolInfo. With one tool the label is the mechanism name; with two or more, each
        /// label adds the tool name in parentheses. The item for the active tool is shown checked.
        /// </summary>
        static void toolList_DisplayCommandGroup(object sender, DisplayCommandGroupEventArgs e)
        {
            Station station = Project.ActiveProject as Station;
            if (station == null) return;

            foreach (GraphicComponent gc in station.GraphicComponents)
            {
                Mechanism mech = gc as Mechanism;
                if (mech != null && mech.MechanismType == MechanismType.RobotArm)
                {
                    int count = mech.GetToolDataInfo().Length;
                    for (int i = 0; i<count; i++)
                    {
                        ToolInfo ti = new ToolInfo(mech, i);
                        string label = mech.Name;
                        if (count > 1)
                        {
                            label += " (" + mech.GetToolDataInfo()[i].Name + ")";
                        }
                        e.AddItem(label, ti, ti.Equals(m_ToolAtTarget));
                    }
                }
            }
        }
        #region MyRegion
        /// <summary>
        /// Works as a toggle. isSelected is read before ClearTool because ClearTool sets
        /// m_ToolAtTarget to null. Picking the active tool only clears it; picking another tool
        /// replaces the old drawings with new ones at the current selection.
        /// </summary>
        static void toolList_ExecuteCommand(object sender, CommandGroupExecuteCommandEventArgs e)
        {
            ToolInfo ti = (ToolInfo)e.Tag;
            bool isSelected = ti.Equals(m_ToolAtTarget);
            ClearTool();
            if (isSelected) return;

            m_ToolAtTarget = ti;
            foreach (object so in DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects)
            {
                if (so is RsTarget || so is RsMoveInstruction || so is RsJointTarget)
                {
                    AddTool((DRAVEVIO.Robotics.RobotStudio.ProjectObject)so);
                }
            }
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
        }
        #endregion MyRegion
        /// <summary>
        /// Same flow as the list command, with the requested state passed in. Clearing always
        /// happens; it returns afterwards when the tool was already active or isSelected is false.
        /// So passing the active tool with true switches it off.
        /// </summary>
        public static void Execute(ToolInfo ti, bool isSelected)
        {
            bool selected = ti.Equals(m_ToolAtTarget);
            ClearTool();
            if (selected || !isSelected) return;

            m_ToolAtTarget = ti;
            foreach (object so in DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects)
            {
                if (so is RsTarget || so is RsMoveInstruction || so is RsJointTarget)
                {
                    AddTool((DRAVEVIO.Robotics.RobotStudio.ProjectObject)so);
                }
            }
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
        }

        /// <summary>
        /// Clears all drawings when the active tool's top-level robot arm changes. Arms that have a
        /// parent, and other mechanisms, are ignored.
        /// </summary>
        private static void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            Mechanism mech = e.ChangedObject as Mechanism;
            if (mech == null || mech.MechanismType != MechanismType.RobotArm || mech.Parent != null)
            {
                return;
            }
            if (m_ToolAtTarget.Mechanism != mech)
            {
                return;
            }
            ClearTool();
        }
        //To find the work object of a move instruction
        private static RsWorkObject GetWobj(RsMoveInstruction moveinstr)
        {
            if (moveinstr == null)
                return null;

            RsPathProcedure procedure = moveinstr.Parent as RsPathProcedure;
            RsTask task = procedure.Parent as RsTask;
            if (task == null)
                return null;

            RsInstructionArgument moveusedWObjData = moveinstr.GetWObjArgument();
            // A missing, disabled or empty WObj argument means "wobj0", which is looked up in the
            // procedure's module scope like any other name.
            string usedWobj = (moveusedWObjData == null || !moveusedWObjData.Enabled || string.IsNullOrEmpty(moveusedWObjData.Value)) ? "wobj0" : moveusedWObjData.Value;
            RsDataDeclaration decl = task.FindDataDeclarationFromModuleScope(usedWobj, procedure.ModuleName);

            return decl as RsWorkObject;
        }
    }
    // This class is used to store information about tools (a mechanism and the index of one of its tools)
    class ToolInfo
    {
        /// <summary>
        /// Index into the mechanism's GetToolDataInfo array.
        /// </summary>
        private int m_tool;
        private Mechanism m_mech;

        public ToolInfo(Mechanism mech, int tool)
        {
            m_mech = mech;
            m_tool = tool;
        }
        /// <summary>
        /// Compares mechanism by reference plus tool index. A null argument gives false, so while
        /// no tool is active no list item is checked.
        /// </summary>
        public bool Equals(ToolInfo obj)
        {
            return (obj != null && m_mech == obj.m_mech && m_tool == obj.m_tool);
        }
        public Mechanism Mechanism
        {
            get { return m_mech; }
        }

        public int Tool
        {
            get { return m_tool; }
        }
    }
}
