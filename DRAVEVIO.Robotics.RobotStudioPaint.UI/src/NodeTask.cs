using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
  /// <summary>
  /// NodeTask class
  /// </summary>
  public class NodeTask : PaintInstructionNode
  {
    #region private members
    string uid;
    bool isActive = false;
    #endregion

    #region public properties

    /// <summary>
    /// reference to PaintTask object in the business layer
    /// </summary>
    private PaintTask _task;
    public PaintTask RefTask
    {
      get
      {
        return _task;
      }
      set
      {
        _task = value;
      }
    }


    /// <summary>
    /// Unique ID, unique to every node
    /// Used internally to mark and search
    /// </summary>
    internal override string UID
    {
      get { return this.uid; }
    }
    #endregion

    #region constructor
    /// <summary>
    /// NodeTask parameterized constructor
    /// </summary>
    /// <param name="task">PaintTask object from business layer</param>
    public NodeTask(PaintTask task) : base(task)
    {
      _task = task;
      // The key comes from the business task ID; it is set before Init so registration in the hash
      // uses it.
      this.uid = _task.ID;
      Init();
    }
    #endregion

    #region private methods
    /// <summary>
    /// Initialize instruction node, register it in the node hash
    /// and update the tree node
    /// </summary>
    protected override void Init()
    {
      base.Init();
      AddNodeInHash();
      this.UpdateTreeNode();
    }

    /// <summary>
    /// Update Tree Node Text
    /// </summary>
    public override void UpdateTreeNodeText()
    {
      base.UpdateTreeNodeText();
      if (_task == null)
      {
        return;
      }
      this.Text = _task.Name;
      this.UpdateToolTipText();
    }

    /// <summary>
    /// Update the ToolTipText
    /// </summary>
    public override void UpdateToolTipText()
    {
      try
      {
        RsTask rsTask = this._task.Task;
        RobotStudio.Stations.Mechanism mechanism = rsTask.Mechanism;
        if (mechanism != null)
        {
          string extAxisName = GetExternalAxisNames(rsTask);
          if (mechanism.MechanismType == RobotStudio.Stations.MechanismType.Robot)
          {
            // For a robot the mechanism name comes first and external axes follow, e.g. "T_ROB1
            // <R1, Pos1>".
            if (extAxisName == string.Empty) this.ToolTip = string.Format("{0} <{1}>", rsTask.Name, mechanism.Name);
            else this.ToolTip = string.Format("{0} <{1}, {2}>", rsTask.Name, mechanism.Name, extAxisName);
          }
          else
          {
            // For a non-robot mechanism with external axes only those axis names are shown, e.g.
            // "T_ROB1 <Pos1>".
            if (extAxisName == string.Empty) this.ToolTip = string.Format("{0} <{1}>", rsTask.Name, mechanism.Name);
            else this.ToolTip = string.Format("{0} <{1}>", rsTask.Name, extAxisName);
          }
        }
        else this.ToolTip = rsTask.Name;
      }
      catch (Exception ex)
      {
        RobotStudioPaint.Common.Helper.ErrorLog(ex);
      }
    }

    /// <summary>
    /// Gets the positioner <for robot with ext axis> mechanism name
    /// </summary>
    /// <param name="task">the RAPID task</param>
    /// <returns>comma separated names of the external axis mechanisms</returns>
    private string GetExternalAxisNames(RsTask task)
    {
      string extAxisName = string.Empty;
      try
      {
        if (task == null) return extAxisName;

        // Only external-axis robot and manipulator units are named; the robot itself and external
        // tools are left out.
        RobotStudio.Stations.RsMechanicalUnit[] mechanicalUnits = RobotStudio.Stations.RsIrc5Controller.FindMechanicalUnitsByTask(task);
        if (mechanicalUnits.Length == 0) return extAxisName;

        System.Collections.ArrayList addedMechanisms = new System.Collections.ArrayList(mechanicalUnits.Length);
        foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit mu in mechanicalUnits)
        {
          // exclude Robot and External Tool.
          if (mu.MechanicalUnitType == MechanicalUnitType.ExternalAxisRobot || mu.MechanicalUnitType == MechanicalUnitType.ExternalAxisManipulator)
          {
            RobotStudio.Stations.Mechanism mechanism = mu.Mechanism;
            // Several units can belong to one mechanism, so each mechanism is listed once, e.g.
            // two units on Pos1 give just "Pos1".
            if (mechanism != null && !addedMechanisms.Contains(mechanism))
            {
              addedMechanisms.Add(mechanism);
              if (extAxisName == string.Empty) extAxisName += string.Format("{0}", mechanism.Name);
              else extAxisName += string.Format(", {0}", mechanism.Name);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // On failure the names gathered so far are returned, which may be a partial list or empty.
        RobotStudioPaint.Common.Helper.ErrorLog(ex);
      }
      return extAxisName;
    }


    /// <summary>
    /// Update tree node appearance
    /// </summary>
    public override void UpdateTreeNode()
    {
      base.UpdateTreeNode();
      this.UpdateImageKey();
    }

    private void UpdateImageKey()
    {
      // The icon shows whether the RAPID task is visible in the station; RefTask and its Task must
      // be set.
      if (this.RefTask.Task.Visible)
      {
        this.Image = new BitmapImage(UIDef.ImageSource("RsTask", ".png"));
      }
      else
      {
        this.Image = new BitmapImage(UIDef.ImageSource("RsTask_Invisible", ".png"));
      }
    }
    #endregion

    /// <summary>
    /// IsActive property of NodeTask class
    /// </summary>
    internal bool IsActive
    {
      get
      {
        return isActive;
      }
    }

    /// <summary>
    /// Highlight RAPID Task Asset in Graphic Window
    /// </summary>
    internal bool Highlight()
    {
      RsTask task = this._task.Task;
      DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(task.Mechanism);
      return true;
    }

    /// <summary>
    /// make sure RAPID Task is the active task of the station
    /// </summary>
    internal bool SetAsActive()
    {
      // The station is fetched outside the try, so a failure there is not caught and is not
      // reported as false.
      RobotStudio.Stations.Station station = RobotStudioPaint.Common.StationHelper.GetStation();
      try
      {
        RsTask task = this._task.Task;
        station.ActiveTask = task;
        // isActive is only set by this node; another node becoming active elsewhere does not clear
        // it here.
        isActive = true;
        this.UpdateImageKey();
        return true;
      }
      catch
      {
        // Any failure to switch the station's active task is turned into false and the flag is
        // cleared.
        isActive = false;
        return false;
      }
    }
  }
}
