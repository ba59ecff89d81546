using System;
using System.Windows.Forms;
using System.Drawing;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
  /// <summary>
  /// Base control class for all controls in robot paint user interface.
  /// </summary>
  public class UCBase : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Event to mark that a change to the uc has been done.
    /// </summary>
    public event UCBaseDataChangedEvent DataChanged;

    /// <summary>
    /// Proxy class for opening Undo record.
    /// </summary>
    public EventArgs UndoEventData;

    /// <summary>
    /// Flag to determine if ucs were active so far. If true, then a change to one off the ucs have taken place.
    /// </summary>
    protected bool _ucActivated;
    /// <summary>
    /// Flag that decides if a change in a field should record any change.
    /// </summary>
    protected bool _blockEventFlag;
    /// <summary>
    /// Holds a single saved value, so backup and restore calls must not be nested.
    /// </summary>
    private bool _tempBlockEventFlag;

    private const string STRUCBASE = "UCBase";

    /// <summary>
    /// Flag that decides if a copy is used for editing.
    /// </summary>
    public bool UseCopyForEditing = true;

    #region protected methods
    /// <summary>
    /// Used to save the state of blockEventFlag state before the blocking.
    /// </summary>
    protected void BlockEventFlagBackup()
    {
      // Call before temporarily changing _blockEventFlag and pair with BlockEventFlagRestore.
      _tempBlockEventFlag = _blockEventFlag;
    }

    /// <summary>
    /// Used to restore the state of the _blockEventFlag to its original state when calling BlockEventFlagBackup.
    /// </summary>
    protected void BlockEventFlagRestore()
    {
      _blockEventFlag = _tempBlockEventFlag;
    }

    #endregion

    #region public methods
    /// <summary>
    /// Called when the controller data is changed.
    /// </summary>
    public virtual void ControllerChanged()
    {
      return;
    }

    #endregion
    bool m_ucDataChanged;
    #region properties
    /// <summary>
    /// Property that shows if a change to the uc notebook has been done. Useful for checking when to save.
    /// </summary>
    public bool UcDataChanged
    {
      get
      { return m_ucDataChanged; }
      set
      { m_ucDataChanged = value; }
    }

    /// <summary>
    /// UC header text changed event.
    /// </summary>
    public event System.EventHandler ControlHeaderTextChanged;
    String _controlHeaderText;
    /// <summary>
    /// Property that holds the tabpage header text of the user control.
    /// </summary>
    public String ControlHeaderText
    {
      get
      {
        return _controlHeaderText;
      }
      set
      {
        _controlHeaderText = value;
        // Raised on every set, even when the text is unchanged; sender is this control and the
        // args are null.
        if (ControlHeaderTextChanged != null)
        {
          ControlHeaderTextChanged(this, null);
        }
      }
    }

    /// <summary>
    /// Boolean tag representing true if the tabpage can be visible, false if not,
    /// Control is visible as default.
    /// </summary>
    private bool _controlVisibleFlag = true;
    public bool ControlVisibleFlag
    {
      get
      {
        return _controlVisibleFlag;
      }
      set
      {
        this._controlVisibleFlag = value;
      }
    }

    /// <summary>
    /// Propert that return the size the control should have when opening the notebook for the first time.
    /// </summary>
    public virtual Size LastWindowSize
    {
      // The base returns an empty size and ignores sets, so RememberLastWindowSize has no effect
      // unless a subclass overrides this.
      get
      {
        Size size = new Size(0, 0);
        return size;
      }
      set
      {
      }
    }

    /// <summary>
    /// Property that returns the position the control should have when opening the notebook for the first time.
    /// </summary>
    public virtual Point LastWindowPosition
    {
      get
      {
        Point p = new Point();
        return p;
      }
      set { }
    }

    /// <summary>
    /// Boolean flag for determining if the tab page size can be changed. Normally it is true.
    /// Is true as default.
    /// </summary>
    private bool m_ucSizable = true;
    public bool UcSizable
    {
      get { return m_ucSizable; }
      set { m_ucSizable = value; }
    }

    /// <summary>
    /// Property to set/get help on line search string.
    /// </summary>
    private string m_helpTopic;
    public string HelpTopic
    {
      get { return m_helpTopic; }
      set { m_helpTopic = value; }
    }

    /// <summary>
    /// Property that returns the undo step name recorded.
    /// </summary>
    protected string m_undoStepName;
    public virtual string UndoStepName
    {
      get
      {
        return m_undoStepName;
      }
      set
      {
        m_undoStepName = value;
      }
    }

    private object m_parentObject;
    /// <summary>
    /// Property that returns the reference to the host parent
    /// </summary>
    public object ParentObject
    {
      get
      {
        return m_parentObject;
      }
      set
      {
        m_parentObject = value;
      }
    }

    #endregion

    #region class events

    /// <summary>
    /// OK button pressed event
    /// </summary>
    public virtual event System.EventHandler OKPressed;

    /// <summary>
    /// Apply button pressed event
    /// </summary>
    public virtual event System.EventHandler ApplyPressed;

    /// <summary>
    /// Close button pressed event
    /// </summary>
    public virtual event System.EventHandler ClosePressed;

    /// <summary>
    /// Cancel button pressed event
    /// </summary>
    public virtual event System.EventHandler CancelPressed;

    /// <summary>
    /// Undo even handler
    /// </summary>
    public virtual event CommonUCEventUndo UndoHandler;
    #endregion

    #region constructor

    /// <summary>
    /// Constructor setting the culture and listening to theme changes.
    /// </summary>
    public UCBase()
    {
      // Setting the culture changes formatting for the whole calling thread, not just this
      // control.
      System.Threading.Thread.CurrentThread.CurrentCulture = ResManager.CultureInfo;
      // The handler is never removed here, so the theme service keeps a reference to this control.
      UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
    }

    void VisualStyle_ThemeChanged(object sender, EventArgs e)
    {
      this.BackColor = UIHelper.GetBackGroundColor();
    }

    #endregion
    #region public methods

    /// <summary>
    /// Updates the control data from the graphical panel controls.
    /// </summary>
    public virtual void UpdateDataFromControls()
    {
    }

    /// <summary>
    /// Apply the changes in the user control.
    /// </summary>
    public virtual void Apply()
    {
      // Apply only copies the control values into the data; subclasses add any saving.
      UpdateDataFromControls();
    }

    /// <summary>
    /// Update the graphical contols with data.
    /// </summary>
    public virtual void UpdateDataToControls()
    {
      // Each refresh clears event blocking, so a subclass that sets the flag before filling the
      // controls must set it again after calling this.
      _blockEventFlag = false;
    }

    /// <summary>
    /// Validate the action the user have entered in the notebook.
    /// </summary>
    /// <returns>A boolean value if the contents were correct or false if not.</returns>
    public virtual bool ValidateCurrentUC(out string errorInfo)
    {
      bool returnflag = true;
      errorInfo = String.Empty;
      return returnflag;
    }

    /// <summary>
    /// Remember the last sizes of the control.
    /// </summary>
    public virtual void RememberLastWindowSize()
    {
      LastWindowSize = this.Size;
    }

    /// <summary>
    /// Activate controls.
    /// </summary>
    public virtual void ActivateControl()
    {
      this.Text = ControlHeaderText;
      _ucActivated = true;
    }

    /// <summary>
    /// Deactivate controls.
    /// </summary>
    public virtual void DeactivateControl()
    {
      _ucActivated = false;
      // Deactivation always drops the pick subscription, so a hidden panel does not react to
      // clicks in the graphics view.
      DisableGraphicPick();
    }

    /// <summary>
    /// If enabled, the user can pick graphically in the view.
    /// </summary>
    public virtual void EnableGraphicPick()
    {
      // The flag stops double subscription, which would call the pick handler twice for one click.
      if (!_GraphicPickModeActive)
      {
        GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
        _GraphicPickModeActive = true;
      }
    }

    /// <summary>
    /// If disabled, the user can't pick graphically in the view.
    /// </summary>
    public virtual void DisableGraphicPick()
    {
      if (_GraphicPickModeActive)
      {
        // Removing a new delegate works because delegates match on target and method.
        GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
        _GraphicPickModeActive = false;
      }
    }

    #endregion
    #region protected methods
    /// <summary>
    /// Called from the class that implments this class. If the user clicks graphically, then get the return Value from the Value object.
    /// </summary>
    /// <param name="sender">Object that is backing up the mouse coordinates. Ex: Value class.</param>
    /// <param name="e">Event data from GraphicPicker_GraphicPick.</param>
    protected virtual void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
    {
    }


    /// <summary>
    /// Called when the referenced object is removed. Deactivates the control
    /// and resets the data changed flag.
    /// </summary>
    protected virtual void m_refObject_ObjectRemoved(object sender, EventArgs e)
    {
      DeactivateControl();
      // A removed object leaves nothing to save, so the change flag is cleared and listeners are
      // told.
      SendDataChanged(false);
    }
    /// <summary>
    /// Function that sends the data changed Event.
    /// </summary>
    /// <param name="enable">Boolean flag for determining wheter the data have changed (true) or not (false).</param>
    public void SendDataChanged(bool enable)
    {
      // The flag is stored before the event so handlers read the new value.
      UcDataChanged = enable;
      if (DataChanged != null)
      {
        DataChanged(this, enable);
      }
    }

    /// <summary>
    /// Virtual method for sending the OK event.
    /// </summary>
    public virtual void SendOKPressed()
    {
      if (OKPressed != null)
      {
        OKPressed(this, new EventArgs());
      }
    }

    /// <summary>
    /// Virtual method for sending the Apply event.
    /// </summary>
    public virtual void SendApplyPressed()
    {
      if (ApplyPressed != null)
      {
        ApplyPressed(this, new EventArgs());
      }
    }



    /// <summary>
    /// Virtual method for sending the Close event.
    /// </summary>
    public virtual void SendClosePressed()
    {
      if (ClosePressed != null)
      {
        ClosePressed(this, new EventArgs());
      }
    }

    /// <summary>
    /// Virtual method for sending the Cancel event.
    /// </summary>
    protected virtual void SendCancelPressed()
    {
      if (CancelPressed != null)
      {
        CancelPressed(this, new EventArgs());
      }
    }

    /// <summary>
    /// Virtual method to send the Undo event.
    /// </summary>
    protected virtual void SendUndoHandler()
    {
      if (UndoHandler != null)
      {
        UndoHandler(this, UndoEventData);
      }
    }
    #endregion


    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == Keys.Escape)
      {
        // Escape raises Cancel but is still passed to the base, so the key is not consumed here.
        SendCancelPressed();
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }


    protected bool _GraphicPickModeActive = false;

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // UCBase
      // 
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = STRUCBASE;
      this.ResumeLayout(false);

    }
    /// <summary>
    /// Function that sends the close event.
    /// </summary>
    public virtual bool CloseWindow()
    {
      // Always returns true; subclasses can override to refuse the close.
      SendClosePressed();
      return true;
    }

    #region public delegate for UC events
    /// <summary>
    /// Delegate used in the event of Enabling certain feature in the toolbar
    /// </summary>
    public delegate void CommonUCEventEnabled(object sender, bool enable);
    /// <summary>
    /// Delegate used in the event of Undo.
    /// </summary>
    public delegate void CommonUCEventUndo(object sender, EventArgs e);
    #endregion

    public delegate void UCBaseDataChangedEvent(object sender, bool enable);
  }
}
