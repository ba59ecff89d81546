/*
 * Shows temporary copies of a chosen robot tool at selected targets, joint targets and move
 * instructions in the active station. Register hooks a ribbon tool list and project changes.
 * Picking a tool from that list or through Execute clears earlier graphics, stores the choice in
 * m_ToolAtTarget, draws the tool for the current selection and starts watching project object
 * changes. Selection handlers then add or delete graphics per selected object, tracked in
 * m_TempTools. A project or active task change calls ClearTool, which deletes all graphics and
 * drops the chosen tool.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudio.UI;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
  class ViewToolAtTarget
  {
    private static Station m_Station = null;
    private static Station m_TaskStation = null; //station whose ActiveTaskChanged is currently handled
    private static ToolInfo m_ToolAtTarget = null; //null means not hight light any tool  
    /// <summary>
    /// Maps each selected object to the temporary graphics drawn for it. AddTool skips keys already
    /// present so one object is not drawn twice, and deselection deletes and drops only that
    /// object's entry.
    /// </summary>
    private static Dictionary<object, List<TemporaryGraphic>> m_TempTools = new Dictionary<object, List<TemporaryGraphic>>();
    static public void Register()
    {
      CommandBarButtonGroup commandBarButtonGroup = CommandBarButtonGroup.FromID("ViewToolAtTargetList");
      commandBarButtonGroup.DisplayCommandGroup += new DisplayCommandGroupEventHandler(toolList_DisplayCommandGroup);
      commandBarButtonGroup.ExecuteCommand += new  CommandGroupExecuteCommandEventHandler(toolList_ExecuteCommand);
      // Runs the handler once up front so the selection handlers and the current station's task
      // handler are attached before any project switch happens.
      Project_ActiveProjectChanged(null, EventArgs.Empty);
      Project.ActiveProjectChanged += new EventHandler(Project_ActiveProjectChanged);
      // The active task handler is attached to the current station by Project_ActiveProjectChanged.
    }
    static public void UnRegister()
    {
      Project.ActiveProjectChanged -= new EventHandler(Project_ActiveProjectChanged);
      if (m_TaskStation != null)
      {
        m_TaskStation.ActiveTaskChanged -= new ProjectObjectPropertyChangedEventHandler(ActiveStation_ActiveTaskChanged);
        m_TaskStation = null;
      }
    }
    static private void ActiveStation_ActiveTaskChanged(object sender, ProjectObjectPropertyChangedEventArgs e)
    {
      //de register event handler so that ClearTool will not be called when unselect all objects
      Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(Selection_ObjectAdded);
      Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(Selection_ObjectRemoved);
      ClearTool();

      // Unchecks every button in the ribbon popup so no tool appears selected after the reset.
      CommandBarPopup commandBarPopup = CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
      if (commandBarPopup != null)
      {
        //uncheck
        foreach (CommandBarButton button in commandBarPopup.Controls)
        {
          button.DefaultChecked = false;
        }
      }
      // Handlers are removed before being added again, so repeated task or project changes leave a
      // single subscription of each.
      Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(Selection_ObjectAdded);
      Selection.SelectedObjects.ObjectRemoved += new SelectionEventHandler(Selection_ObjectRemoved);
    }
    static private void Project_ActiveProjectChanged(object sender, EventArgs e)
    {
      //de register event handler so that ClearTool will not be called when unselect all objects
      Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(Selection_ObjectAdded);
      Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(Selection_ObjectRemoved);
      //set to default
      ClearTool();
      Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(Selection_ObjectAdded);
      Selection.SelectedObjects.ObjectRemoved += new SelectionEventHandler(Selection_ObjectRemoved);
      if (m_TaskStation != null)
        m_TaskStation.ActiveTaskChanged -= new ProjectObjectPropertyChangedEventHandler(ActiveStation_ActiveTaskChanged);
      // Remembers which station holds the task handler, so the next project change or UnRegister
      // detaches it from that same station.
      m_TaskStation = Station.ActiveStation;
      if (m_TaskStation != null)
        m_TaskStation.ActiveTaskChanged += new ProjectObjectPropertyChangedEventHandler(ActiveStation_ActiveTaskChanged);
    }
    static private void Selection_ObjectAdded(object sender, SelectionEventArgs e)
    {
      // Draws only while a tool is chosen. With none chosen, selecting objects has no visual
      // effect.
      if (m_ToolAtTarget != null) //if highlight tool at target
      {
        if (e.SelectionObject is RsTarget || e.SelectionObject is RsMoveInstruction || e.SelectionObject is RsJointTarget)
        {
          AddTool(e.SelectionObject as ProjectObject);
        }
      }
    }
    static private void Selection_ObjectRemoved(object sender, SelectionEventArgs e)
    {
      if (m_TempTools.ContainsKey(e.SelectionObject))
      {
        RemoveTool(e.SelectionObject);
        m_TempTools.Remove(e.SelectionObject);
      }
    }
    static private void AddTool(ProjectObject key)
    {
      if (m_TempTools.ContainsKey(key))
        return;

      ProjectObject target = null; ;
      if (key is RsTarget || key is RsJointTarget)
      {
        target = key;
      }
      else if (key is RsMoveInstruction) //if selected move instruction, we need find the target pointed by RsMoveInstruction
      {
        // A move instruction is resolved through its task. With a work object and a ToPoint
        // argument, it looks up the robtarget by name in the module's scope and takes the first
        // matching target in that work object. Otherwise a joint position argument is looked up as
        // a joint target. If nothing resolves, target stays null and nothing is drawn.
        RsPathProcedure instrParent = key.Parent as RsPathProcedure;
        RsTask task = instrParent.Parent as RsTask;
        if (task == null) return;

        RsWorkObject wobj = GetWobj(key as RsMoveInstruction);
        RsInstructionArgument toPointArgument = (key as RsMoveInstruction).GetToPointArgument();
        RsInstructionArgument toJointPositionArgument = (key as RsMoveInstruction).GetToJointPosArgument();
        if (wobj != null && toPointArgument != null) //linear move
        {
          RsRobTarget rt = task.FindDataDeclarationFromModuleScope(toPointArgument.Value, instrParent.ModuleName) as RsRobTarget;
          RsTarget[] tts = task.FindTargets(wobj, rt);
          if (tts.Length != 0)
          {
            target = tts[0];
          }
        }
        else if (toJointPositionArgument != null) //joint move
        {
          RsDataDeclaration jt = task.FindDataDeclarationFromModuleScope(toJointPositionArgument.Value, instrParent.ModuleName);
          if (jt != null)
          {
            target = jt as RsJointTarget;
          }
        }
      }
      // Unresolved keys are not added to m_TempTools, so selecting the same object later tries
      // again.
      if (target == null) return;

      //Gets the info for the selected tool
      ToolDataInfo tool = m_ToolAtTarget.Mechanism.GetToolDataInfo()[m_ToolAtTarget.Tool];
      //the transformation of the tool in the mechanism's frame
      Matrix4 M = tool.ToolFrame;
      //Get the coordinates of the tool in the workobject coordinates
      for (GraphicComponent part = tool.ToolComponent; part != null && part != m_ToolAtTarget.Mechanism; part = part.Parent as GraphicComponent)
        M = part.Transform.Matrix * M;
      //this returns the position of the tool in relation to the flange.
      M.InvertRigid();      

      // Tool indexes the mechanism's tool data array. M is that tool's frame pre-multiplied by
      // each transform from the tool component up to, but not including, the mechanism, and then
      // inverted. It therefore maps mechanism coordinates into the tool frame, and the recursive
      // draw composes it with every part's transform so the attached copy sits with its tool frame
      // at the target.
      List<TemporaryGraphic> templist = new List<TemporaryGraphic>();
      DrawTempToolsAtTargetRec(target, m_ToolAtTarget.Mechanism.GraphicComponents, M, templist);
      // Recorded even if drawing failed part way, since the recursion logs its exceptions. The
      // same key is then not drawn again until it is deselected.
      m_TempTools.Add(key, templist);
    }

    static private void DrawTempToolsAtTargetRec(ProjectObject target, GraphicComponentCollection coll, Matrix4 mat, List<TemporaryGraphic> list)
    {
      try
      {
        // Reread on every call, including recursive ones, so parts go into whichever station is
        // active now.
        m_Station = Project.ActiveProject as Station;

        //And add temporary graphics to the robottarget position without
        //changing the location of the tool shape.
        foreach (GraphicComponent s in coll)
        {
          // Y accumulates transforms down nested groups: a part inside a group gets mat times the
          // group's transform times its own.
          Matrix4 Y = mat * s.Transform.Matrix;

          if (s is GraphicComponentGroup)
            DrawTempToolsAtTargetRec(target, (s as GraphicComponentGroup).GraphicComponents, Y, list);

          if (s is Part)
          {
            //Draws a tool shape and associates the shape with an object
            //so that when the object is updated the shape is updated
            TemporaryGraphic temp = m_Station.TemporaryGraphics.DrawPart(Y, s as Part);
            temp.Attach(target);
            list.Add(temp);
          }
        }
      }
      catch (Exception e)
      {
        // Errors are logged and swallowed. Graphics added to list before the failure stay in it
        // and are still deleted later.
        RobotStudioPaint.Common.Helper.ErrorLog(e);
      }
    }
    static private void RemoveTool(object key)
    {
      // The key must be present; callers check for it first or iterate existing keys.
      foreach (TemporaryGraphic temp in m_TempTools[key])
      {
        temp.Delete();
      }
    }
    static private void ClearTool()
    {
      foreach (object obj in m_TempTools.Keys)
      {
        RemoveTool(obj);
      }
      // Cleared after the loop because changing a dictionary while enumerating its keys throws.
      m_TempTools.Clear();
      m_ToolAtTarget = null;
      // Stops watching mechanism changes now that no tool is chosen. Removing a handler that is
      // not attached does nothing.
      ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
    }
    /// <summary>
    /// Fills the ribbon list with one entry per tool data of each TCP robot placed directly in the
    /// station. For example, mechanism R1 with tool tool0 becomes "R1 (tool0)"; it is tagged with a
    /// ToolInfo and checked when it equals the chosen tool. Nested mechanisms are not listed.
    /// </summary>
    static private void toolList_DisplayCommandGroup(object sender, DisplayCommandGroupEventArgs e)
    {
      Station s = (Project.ActiveProject as Station);
      if (s == null)
        return;

      foreach (GraphicComponent comp in s.GraphicComponents)
      {
        Mechanism mech = comp as Mechanism;
        if (mech != null) //list mech directly mounted to base frame
        {
          if (mech.MechanismType == MechanismType.TCPRobot)
          {
            int nToolData = mech.GetToolDataInfo().Length;
            for (int i = 0; i < nToolData; i++)
            {
              ToolInfo toolInfo = new ToolInfo(mech, i, mech.GetToolDataInfo()[i].Name);
              string s2 = mech.Name;
              s2 = s2 + " (" + mech.GetToolDataInfo()[i].Name + ")";
              e.AddItem(s2, toolInfo, toolInfo.Equals(m_ToolAtTarget));
            }
          }
        }
      }
    }
    static private void toolList_ExecuteCommand(object sender, CommandGroupExecuteCommandEventArgs e)
    {
      ToolInfo toolAtTarget = e.Tag as ToolInfo;

      // Picking the tool that is already chosen acts as a toggle: everything is cleared and
      // nothing is redrawn.
      bool clicked = toolAtTarget.Equals(m_ToolAtTarget);
      ClearTool();

      if (clicked)
        return;

      m_ToolAtTarget = toolAtTarget;
      foreach (object selobj in Selection.SelectedObjects)
      {
        if (selobj is RsTarget || selobj is RsJointTarget || selobj is RsMoveInstruction)
        {
          AddTool(selobj as ProjectObject);
        }
      }
      ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
    }  

    /// <summary>
    /// Entry point for other UI. false only clears. true also tells the painting tab which tool is
    /// shown, then draws as a ribbon pick does, without the toggle.
    /// </summary>
    public static void Execute(ToolInfo ti, bool isSelected)
    {
      ClearTool();
      if (isSelected == false) return;
      UIManager.Instance.TabPaintingPP.SetViewToolAtTarget(ti, isSelected);

      m_ToolAtTarget = ti;
      foreach (object selobj in Selection.SelectedObjects)
      {
        if (selobj is RsTarget || selobj is RsJointTarget || selobj is RsMoveInstruction)
        {
          AddTool(selobj as ProjectObject);
        }
      }
      ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
    }

    static private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
    {
      // Clears only for a top-level TCP robot that is the chosen tool's mechanism; other changes
      // are ignored.
      Mechanism mech = e.ChangedObject as Mechanism;
      if (mech == null) return;
      if (mech.MechanismType != MechanismType.TCPRobot) return;
      if (mech.Parent != null) return;
      if (m_ToolAtTarget.Mechanism != mech) return;      

      //Handle deleted mech unit
      ClearTool();     
    }

    private static RsWorkObject GetWobj(RsMoveInstruction moveinstr)
    {
      if (moveinstr == null) return null;

      RsPathProcedure instrParent = moveinstr.Parent as RsPathProcedure;
      RsTask task = instrParent.Parent as RsTask;
      if (task == null) return null;

      RsInstructionArgument wobjarg = moveinstr.GetWObjArgument();
      // With no work object argument, a disabled one or an empty value, the lookup falls back to
      // wobj0.
      string wobjname = wobjarg != null && wobjarg.Enabled && !string.IsNullOrEmpty(wobjarg.Value) ? wobjarg.Value : "wobj0";
      return task.FindDataDeclarationFromModuleScope(wobjname, instrParent.ModuleName) as RsWorkObject;
    }

  }
  /// <summary>
  /// Identifies one tool of a mechanism by mechanism reference, tool data index and name.
  /// </summary>
  class ToolInfo
  {
    int m_tool; 
    String m_name;
    Mechanism m_mech;
   
    public ToolInfo(Mechanism mech, int tool, String name)
    {
      m_mech = mech;
      m_tool = tool;
      m_name = name;
    }
    /// <summary>
    /// Compared field by field and used to mark the checked list entry and to detect a repeated
    /// pick. A null argument gives false.
    /// </summary>
    public bool Equals(ToolInfo obj) //not the same as object.Equals
    {
      return (obj != null && m_mech == obj.m_mech && m_tool == obj.m_tool && m_name == obj.m_name);
    }
    public Mechanism Mechanism { get { return m_mech; } }
    public string Name { get { return m_name; } }
    public int Tool { get { return m_tool; } }
  }
}
