using System.Text;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
  /// <summary>
	/// NodeController class
	/// </summary>
  public class NodeController : PaintInstructionNode
  {
    #region private members
    string uid;
    #endregion

    #region public properties
    /// <summary>
    /// reference to PaintController in business layer
    /// </summary>
    private PaintController _controller;
    public PaintController RefController
    {
      get
      {
        return _controller;
      }
      set
      {
        _controller = value;
      }
    }

    /// <summary>
    /// Unique Id, unique to every node
    /// Used internally to mark and search
    /// </summary>
    internal override string UID
    {
      get { return this.uid; }
    }
    #endregion

    #region constructor
    /// <summary>
    /// NodeController parameterized constructor
    /// </summary>
    /// <param name="controller">PaintController in Business layer</param>
    public NodeController(PaintController controller)
      : base(controller)
    {
      _controller = controller;
      // The node key is the business controller ID, so two nodes built for the same controller
      // share a UID; the controller must be non-null here or this line throws.
      this.uid = _controller.ID; ;
      // Init runs after uid is set because it registers the node in the hash by UID.
      Init();
    }
    #endregion

    #region public methods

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
    /// Updates the tool tip with the system path of the controller
    /// </summary>
    public override void UpdateToolTipText()
    {
      try
      {
        // Both checks test the same reference, so this only guards against a missing controller
        // object; a null _controller throws and is logged below.
        if ((_controller.Irc5Controller != null) && (_controller.Irc5Controller != null))
        {
          this.ToolTip = string.Format(ResManager.GetString("TOOLTIP_SYSTEM_PATH"), _controller.Irc5Controller.SystemPath);
        }
      }
      catch (Exception ex)
      {
        // A failure to build the tooltip is logged and leaves the previous tooltip in place rather
        // than breaking the tree refresh.
        RobotStudioPaint.Common.Helper.ErrorLog(ex);
      }
    }

    /// <summary>
    /// Update Tree Node Text
    /// </summary>
    public override void UpdateTreeNodeText()
    {
      base.UpdateTreeNodeText();
      if (_controller == null)
      {
        return;
      }
      // The tooltip is refreshed together with the text so the system path stays in step with the
      // displayed name.
      this.Text = _controller.Name;
      this.UpdateToolTipText();
    }

    /// <summary>
    /// Update tree node appearance
    /// </summary>
    public override void UpdateTreeNode()
    {
      base.UpdateTreeNode();
      this.UpdateImageKey();
    }

    /// <summary>
    /// Updates the Image visual
    /// </summary>
    private void UpdateImageKey()
    {
      // A controller always shows the same icon; it does not depend on state.
      this.Image = new BitmapImage(UIDef.ImageSource("RapidTaskActive", ".png"));
    }
    #endregion
  }
}
