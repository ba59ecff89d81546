/*
 * Runs the painting ribbon's contextual Modify tab for SetBrush action instructions and keeps the
 * paint path browser in step with station changes. InitTab builds the painting, panel and
 * contextual tabs and subscribes to environment events, then creates the Modify tab if it is not
 * already registered. When the selection holds only action instructions and the added one is a
 * valid SetBrush, SelectedObjects_ObjectAdded shows the tab, keeps the instruction in
 * selectedSetBrush and lets UpdateControls fill the offset and brush-number spinners. The
 * spinners' handlers write their values back into that instruction's arguments.
 * Project_ProjectObjectChanged routes each change by object type to tree node refreshes, and sends
 * argument edits on the selected SetBrush back to the spinners. Smaller helpers fill the batch
 * combo box and the workpiece gallery.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// TabPainting class
    /// </summary>
    public partial class TabPaintingPP
    {
        private const string STR_ID_NUMUPDOWNOFFSET = "numUpDownOffset";
        /// <summary>
        /// Key of the offset spinner's host control in the Properties group; UpdateControls looks
        /// the control up with the same text written inline, so both must change together.
        /// </summary>
        private const string STR_ID_NUMUPDOWNOFFSETCMD = "numUpDownOffsetCmd";
        private const string STR_ID_NUMUPDOWNBRUSHNUMBER = "numUpDownBrushNumber";
        /// <summary>
        /// Key of the brush-number spinner's host control; UpdateControls also uses this text
        /// inline.
        /// </summary>
        private const string STR_ID_CMDNUMUPDOWNBRUSHNUMBER = "numUpDownBrushNumberCmd";
        /// <summary>
        /// Contextual group created by InitModifyTab and bound to RsActionInstruction selections;
        /// RemoveSetBrushModifyTab hides and unregisters it again.
        /// </summary>
        private RibbonContextTabGroup newContextTab;
        /// <summary>
        /// Wrapper of the SetBrush currently shown on the Modify tab; the spinner handlers and
        /// UpdateControls do nothing while it is null.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintActionInstruction selectedSetBrush;
        public bool checkProgramClicked = false;

        private const string STR_ID_BRUSHFUNCTIONSGROUP = "BrushFunctionsGroup";
        private const string STR_ID_BRUSHTABLEGROUP = "BrushTableGroup";
        private const string STR_ID_CHANGE_BRUSHTABLE = "Change Brush Table";
        private const string STR_ID_EDITOR = "Editor";
        private const string STR_ID_MATERIAL = "Material";
        private const string STR_ID_PROPERTIES = "Properties";
        private const string STR_ID_RAPIDCHECKPROGRAM = "RapidCheckProgram";
        private const string STR_RSLIB_FILE_TYPES = "*.rslib";
        private const string STREMPTYTOOLMENU = "EmptyToolMenu";
        bool backStageVisible = false;
        private RibbonGroup group = null;

        public UCPropertyPaneHost PropertyPane { get; set; }
        private UCBase instanceBase;


        /// <summary>
        /// For contextual tab 
        /// </summary>
        public DRAVEVIO.Robotics.RobotStudio.Environment.RibbonTab RibbonTabModify { get; private set; }

        private BusinessLayer.PaintPanel paintPanel;

        public DRAVEVIO.Robotics.RobotStudio.Environment.RibbonTab RibbonTabBatch { get; private set; }

        public DRAVEVIO.Robotics.RobotStudio.Environment.RibbonTab RibbonTabPainting { get; private set; }



        public DRAVEVIO.Robotics.RobotStudio.Environment.RibbonTab RibbonTabPanel { get; private set; }



        /// <summary>
        /// To clean gallery buttons
        /// </summary>
        /// <param name="gallery"></param>
        public void CleanGalleryButtons(CommandBarGalleryPopup gallery)
        {
            //Clean up controls
            for (int x = gallery.GalleryControls.Count - 1; x >= 0; --x)
            {
                //For cmHeader,if you want delte index by index,you should pay attention to delete the index,
                //otherwiss the Invalid argument will be appear "index"
                if (gallery.GalleryControls[x] is CommandBarHeader)
                {
                    // Both branches remove the control at index x; walking from the last index
                    // down keeps the indexes still to be visited valid after each removal.
                    CommandBarHeader header = gallery.GalleryControls[x] as CommandBarHeader;
                    gallery.GalleryControls.Remove(header);
                }
                else
                {
                    CommandBarControl btnCommandBar = gallery.GalleryControls[x];
                    gallery.GalleryControls.Remove(btnCommandBar);
                }
            }
        }

        /// <summary>
        /// Tab Initialization
        /// </summary>
        public void InitTab()
        {
            // The main tabs, contextual tabs and event subscriptions are set up first, and the
            // Modify tab last, which InitModifyTab reuses if it is already registered.
            InitPaintingTab();
            InitPanelTab();
            InitContextualTabs();
            SubscribeUIEnvironmentEvents();
            InitModifyTab();
        }

        private void InitModifyTab()
        {
            try
            {
                // Get the instance of the existing Ribbon Tab
                RibbonTabModify = UIEnvironment.RibbonTabs["ModifyTab"];
                // The tab and its group are created only once; on later calls the registered
                // ModifyTab is reused and simply made visible again.
                if (RibbonTabModify == null)
                {
                    // Create a new Ribbon Tab and create the custom commands on it
                    RibbonTabModify = new RibbonTab("ModifyTab", ResManager.GetString("BTN_MODIFY"));
                    newContextTab = new RibbonContextTabGroup();
                    newContextTab.RibbonTabs.Add(RibbonTabModify);
                    // Binds the group to RsActionInstruction selections; ShowModifyTab finds it
                    // again by the selected instruction's runtime type.
                    newContextTab.SelectionTypes = new Type[] { typeof(DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction) };
                    UIEnvironment.RibbonContextualTabs.Add(newContextTab);
                    AddModifyTab();
                }
                RibbonTabModify.Visible = true;
            }
            catch (Exception ex)
            {
                // Failures are only logged, which can leave RibbonTabModify null; the handlers
                // below check it before touching the tab.
                Helper.ErrorLog(ex);
            }
        }

        private void BrushDevice_ActiveBrushTablechanged(object sender, EventArgs e)
        {
            // Reloads the brush-table combo box when the active table changes by reusing its
            // drop-down handler, passing this event's arguments through.
            CommandBarComboBox cmdBox = CommandBarComboBox.FromID(CommandList.BrushTables.ToString());
            cmdBox_DropDown(cmdBox, e);
        }

        private void RemoveSetBrushModifyTab()
        {
            // Acts only when the group is registered: it is hidden first, then emptied and
            // unregistered, and RibbonTabModify is cleared so later updates skip the tab.
            if (UIEnvironment.RibbonContextualTabs.Contains(newContextTab))
            {
                if (UIEnvironment.VisibleRibbonContextualTabs.Contains(newContextTab))
                {
                    UIEnvironment.VisibleRibbonContextualTabs.Remove(newContextTab);
                }
                newContextTab.RibbonTabs.Remove(RibbonTabModify);
                UIEnvironment.RibbonContextualTabs.Remove(newContextTab);
                RibbonTabModify = null;
            }
        }

        private void numUpDownBrushNumber_ValueChanged(object sender, EventArgs e)
        {
            if (selectedSetBrush == null)
            {
                return;
            }

            NumericUpDown updown = sender as NumericUpDown;

            if (updown != null)
            {
                // Argument 0 is the one the KeyDown handler edits; the decimal is turned into text
                // with the current culture, unlike the offset handler, which uses the invariant
                // culture.
                selectedSetBrush.ActionInstruction.InstructionArguments[0].Value = updown.Value.ToString();
            }
        }

        private void numUpDownBrushNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (selectedSetBrush == null)
            {
                return;
            }

            // Returns quietly when the instruction has no argument at index 0.
            RsInstructionArgument arg = selectedSetBrush.GetInstructionArgument(0);
            if (arg == null)
            {
                return;
            }

            // Each key press writes its own key name as the argument value, so a digit key sets
            // the brush number to that single key's text; Back, Del and non-numeric key names are skipped.
            var kc = new KeysConverter();
            try
            {
                // KeysConverter gives the key code's name as text; any exception from the
                // conversion is logged and not raised to the control.
                string sDelKey = kc.ConvertToString(e.KeyCode);
                int keyNumber;
                if (sDelKey != "Back" && sDelKey != "Del" && int.TryParse(sDelKey, out keyNumber))
                {
                    arg.Value = sDelKey;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void UpdateControls()
        {
            try
            {
                // Every guard must hold, including a parent on the instruction and a valid
                // SetBrush; otherwise the spinners keep their previous values.
                if (PaintStation.Instance != null && PaintStation.Instance.ActiveController != null && RibbonTabModify != null
                    && selectedSetBrush != null && selectedSetBrush.ActionInstruction.Parent != null
                    && Helper.IsValidSetbrush(selectedSetBrush.ActionInstruction))
                {
                    RibbonGroup transformWorkpieceGroup = RibbonTabModify.Groups[CommandList.Rbn_Properties_ID.ToString()];

                    Axis majorAxis = selectedSetBrush.GetMajorAxis();
                    Vector3[] vecOffsets = Helper.GetOffsetValues(selectedSetBrush.ActionInstruction);
                    // The limits are computed from the major axis and the instruction's offset
                    // vectors, and are then used as the lower (limits[0]) and upper (limits[1])
                    // bound for the millimetre offset below.
                    double[] limits = selectedSetBrush.GetOffsetLimits(majorAxis, vecOffsets);
                    
                    CommandBarCustomControl cmdBox = transformWorkpieceGroup.Controls["numUpDownOffsetCmd"] as CommandBarCustomControl;
                    NumericUpDown numUpDownOffset = cmdBox.Control as NumericUpDown;
                    if (numUpDownOffset != null)
                    {
                        if (majorAxis != Axis.Unknown)
                        {
                            numUpDownOffset.ReadOnly = false;
                            // The major-axis value is converted to millimetres; decimal.Round
                            // rounds halves to even, so an offset of 12.345 is shown as 12.34.
                            double offset = selectedSetBrush.GetMajorAxisValue() * Constants.FROM_METER_TO_MM;
                            // The bounds are widened before Value is set, because NumericUpDown
                            // throws when Value falls outside Minimum..Maximum.
                            numUpDownOffset.Maximum = decimal.MaxValue;
                            numUpDownOffset.Minimum = decimal.MinValue;
                            // An offset outside the limits leaves the spinner's previous value in
                            // place; it is not clamped.
                            if (offset >= limits[0] && offset <= limits[1])
                            {
                                numUpDownOffset.Value = decimal.Round((decimal)offset, 2);
                            }
                        }
                        else
                        {
                            // With no major axis, the spinner is pinned to zero: Value is set
                            // first while the old bounds still admit zero, then the bounds
                            // collapse to 0..0.
                            numUpDownOffset.Value = decimal.Zero;
                            numUpDownOffset.ReadOnly = true;
                            numUpDownOffset.Maximum = decimal.Zero;
                            numUpDownOffset.Minimum = decimal.Zero;
                        }
                    }

                    // The same cmdBox variable now holds the brush-number control, which the
                    // licence check below refers to.
                    cmdBox = transformWorkpieceGroup.Controls["numUpDownBrushNumberCmd"] as CommandBarCustomControl;
                    System.Windows.Forms.NumericUpDown nupBrushNumber = cmdBox.Control as System.Windows.Forms.NumericUpDown;

                    nupBrushNumber.Maximum = decimal.MaxValue;
                    nupBrushNumber.Minimum = decimal.Zero;
                    // decimal.Parse uses the current culture and throws on non-numeric text; the
                    // catch logs this and the remaining updates are skipped.
                    nupBrushNumber.Value = decimal.Parse(selectedSetBrush.GetBrushNumber());

                    // Both spinners are enabled only when exactly one object is selected, because
                    // each edit writes to selectedSetBrush alone.
                    numUpDownOffset.Enabled = nupBrushNumber.Enabled = Selection.SelectedObjects.Count == 1;

                    // Without a premium licence, both spinners are disabled and the brush-number
                    // control is given a disable reason.
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(cmdBox.Id, ResManager.GetString("FeatureNotAvailable"));
                        numUpDownOffset.Enabled = false;
                        cmdBox.Control.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
            try
            {
                // Only targets, instructions and path procedures are handled; other selections
                // leave the Modify tab as it is.
                if ((e.SelectionObject is RsTarget || e.SelectionObject is RsInstruction || e.SelectionObject is RsPathProcedure))
                {
                    ProjectObject projObj = e.SelectionObject as ProjectObject;
                    RsIrc5Controller ctrl = projObj.GetInternalParentOfType<RsIrc5Controller>();
                    // Objects that are not under an IRC5 controller are ignored.
                    if (ctrl == null)
                    {
                        return;
                    }

                    if (PaintStation.Instance.Controllers.Count > 0)
                    {
                        // A selection under a controller other than the active one is ignored.
                        if (PaintStation.Instance.ActiveController.ID != ctrl.UniqueId)
                        {
                            return;
                        }

                        // First throws if no paint controller wraps this IRC5 controller, and the
                        // catch logs it; a match that is not the active controller has its first
                        // task made active.
                        PaintController paintCtrl = PaintStation.Instance.Controllers.Where(cont => cont.Irc5Controller.UniqueId == ctrl.UniqueId).First();
                        if (paintCtrl.ID != PaintStation.Instance.ActiveController.ID)
                        {
                            paintCtrl.Tasks.First().SetActiveTask();
                        }
                    }

                    if (e.SelectionObject is RsInstruction)
                    {
                        // A mixed selection, such as one SetBrush plus one target, hides the tab,
                        // because the number of action instructions must equal the whole selection
                        // count.
                        if (Selection.SelectedObjects.Count != Selection.SelectedObjects.OfType<RsActionInstruction>().Count())
                        {
                            HideModifyTab();
                            return;
                        }

                        if (e.SelectionObject is RsActionInstruction &&
                            Helper.IsValidSetbrush(projObj as RsInstruction))
                        {
                            RsActionInstruction setBrush = projObj as RsActionInstruction;
                            // The tab is shown before selectedSetBrush is replaced, so
                            // UpdateControls finds the RibbonTabModify that ShowModifyTab
                            // assigned.
                            ShowModifyTab(setBrush);

                            selectedSetBrush = new PaintActionInstruction(setBrush);
                            UpdateControls();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void ShowModifyTab(RsActionInstruction setBrush)
        {
            // Looks up the group registered for the instruction's runtime type and adds it to the
            // visible groups once, with the SetBrush tools caption.
            RibbonContextTabGroup cTab = RibbonContextTabGroup.FromSelectionType(setBrush.GetType());
            if (!UIEnvironment.VisibleRibbonContextualTabs.Contains(cTab))
            {
                if (UIEnvironment.RibbonContextualTabs.Contains(cTab))
                {
                    cTab.Caption = ResManager.GetString("HEADER_SETBRUSHTOOLS");
                    UIEnvironment.VisibleRibbonContextualTabs.Add(cTab);
                }
            }
            // RibbonTabModify is reassigned even when the group was already visible, so later
            // control lookups go through this group's first tab.
            RibbonTabModify = cTab.RibbonTabs.First();
        }

        private void Project_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            try
            {
                if (e.ChangedObject == null)
                {
                    return;
                }

                // An argument edit refreshes the owning instruction's tree node and then, for
                // SetBrush action instructions only, updates the Modify tab spinners.
                if (e.ChangedObject is DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument)
                {
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument arg = e.ChangedObject as DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument;
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction instr = e.ChangedObject.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction;
                    if (instr == null)
                    {
                        return;
                    }

                    PaintInstructionNode node = NodeHelper.GetNodeFromUniqueId(instr.UniqueId);
                    if (node == null)
                    {
                        return;
                    }

                    // Node property-change handling in the tree is suspended while the node and
                    // its text are rebuilt, and resumed afterwards.
                    UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.UnsubscribeNodePropertyChanged();
                    node.UpdateTreeNode();
                    node.UpdateTreeNodeText();
                    UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.SubscribeNodePropertyChanged();
                    // The name test ignores case, so an instruction whose name starts with
                    // setbrush also qualifies.
                    if (!(instr is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction) || !instr.Name.StartsWith("SetBrush", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return;
                    }

                    UpdateSetBrushArgsOnContextualTab(arg);
                }
                else if (e.ChangedObject is RsPathProcedure)
                {

                    // A procedure is refreshed only on applied-data or property-value updates;
                    // other change types are ignored.
                    if (e.ChangeType == ProjectObjectChangeType.AppliedDataChanged ||
                        e.ChangeType == ProjectObjectChangeType.PropertyValueUpdated)
                    {
                        NodeProcedure node = NodeHelper.GetNodeFromUniqueId(e.ChangedObject.UniqueId) as NodeProcedure;
                        if (node != null)
                        {
                            UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.UnsubscribeNodePropertyChanged();
                            node.UpdateTreeNode();
                            node.UpdateTreeNodeText();
                            UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.SubscribeNodePropertyChanged();
                        }
                    }
                }
                else if (e.ChangedObject is RsPathCallInstruction)
                {
                    // An added or updated path call triggers a full refresh of the project tree
                    // nodes, not a single node update.
                    if (e.ChangeType == ProjectObjectChangeType.Added ||
                        e.ChangeType == ProjectObjectChangeType.PropertyValueUpdated)
                    {
                        UIManager.Instance.paintPathBrowser.RefreshProjectTreeNodes();
                    }
                }
                else if (e.ChangedObject is RsTarget)
                {
                    RsTarget trgt = e.ChangedObject as RsTarget;
                    if (e.ChangeType == ProjectObjectChangeType.AppliedDataChanged ||
                        e.ChangeType == ProjectObjectChangeType.PropertyValueUpdated)
                    {
                        // A target without a parent is skipped; otherwise each instruction that
                        // references its robtarget gets its browser node updated, taken from a
                        // snapshot list.
                        if (trgt.Parent == null)
                        {
                            return;
                        }

                        foreach (RsInstruction instr in trgt.RobTarget.GetReferencingInstructions().ToList())
                        {
                            UIManager.Instance.paintPathBrowser.UpdateBrowserNode(instr.UniqueId);
                        }
                    }
                }
                else if (e.ChangedObject is RsInstruction)
                {
                    RsInstruction instr = e.ChangedObject as RsInstruction;
                    if (e.ChangeType == ProjectObjectChangeType.AppliedDataChanged ||
                        e.ChangeType == ProjectObjectChangeType.PropertyValueUpdated)
                    {
                        UIManager.Instance.paintPathBrowser.UpdateBrowserNode(instr.UniqueId);
                    }
                }
                else if (e.ChangedObject is RsTask)
                {
                    // The tree selection is read before the change-type test; the whole project
                    // browser is refreshed only when something was selected.
                    List<Object> selectedObjects =
                        UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree._treeView.TreeModel.GetSelectedObjects()
                            .ToList();
                    if (e.ChangeType == ProjectObjectChangeType.AppliedDataChanged ||
                        e.ChangeType == ProjectObjectChangeType.PropertyValueUpdated)
                    {
                        NodeTask taskNode = NodeHelper.GetNodeFromUniqueId(e.ChangedObject.UniqueId) as NodeTask;
                        if (taskNode != null)
                        {
                            taskNode.UpdateTreeNode();
                            taskNode.UpdateTreeNodeText();
                        }

                        if (selectedObjects.Count > 0)
                        {
                            UIManager.Instance.RefreshProjectBrowser();
                        }
                    }
                }
                else if (e.ChangedObject is ProjectDocument)
                {
                    // Document changes matter only while the painting tab is active; a changed
                    // .csv document, compared case-insensitively, reloads the spray fans and
                    // clears the station's spray-fan update flag.
                    if (UIEnvironment.ActiveRibbonTab.Id != RibbonTabPainting.Id)
                        return;
                    string fileExtension = Path.GetExtension(e.ChangedObject.Name);
                    if (fileExtension != null && fileExtension.ToUpper().Equals(".CSV"))
                    {
                        WorkPieceManager.Instance.LoadSprayFans();
                        PaintStation.Instance.IsSprayFanDocumentsUpdated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void UpdateSetBrushArgsOnContextualTab(RsInstructionArgument arg)
        {
            // Each guard returns silently: no argument, no Modify tab, an argument not on an
            // action instruction, a missing SetBrush node, or a missing offset control.
            if (arg == null)
            {
                return;
            }
            if (RibbonTabModify == null)
            {
                return;
            }

            RsActionInstruction ins = arg.Parent as RsActionInstruction;
            if (ins == null)
            {
                return;
            }
            NodeSetBrush setbrushNode = NodeHelper.GetNodeFromUniqueId(ins.UniqueId) as NodeSetBrush;
            if (setbrushNode == null)
            {
                return;
            }

            RibbonGroup transformWorkpieceGroup = RibbonTabModify.Groups[CommandList.Rbn_Properties_ID.ToString()];
            CommandBarCustomControl customControl = transformWorkpieceGroup.Controls[STR_ID_NUMUPDOWNOFFSETCMD] as CommandBarCustomControl;
            if (customControl == null)
            {
                return;
            }

            System.Windows.Forms.NumericUpDown nupOffset = customControl.Control as System.Windows.Forms.NumericUpDown;
            // The spinners change only when the edited instruction is the one selected on the tab;
            // edits to other SetBrush instructions only update their tree nodes.
            if (selectedSetBrush != null && ins.UniqueId == selectedSetBrush.ActionInstruction.UniqueId)
            {
                if (nupOffset != null)
                {
                    // Works like UpdateControls: an unknown axis pins the offset spinner to zero,
                    // and any other axis reopens its full range before a value is set.
                    if (selectedSetBrush.GetMajorAxis() == Axis.Unknown)
                    {
                        nupOffset.Value = decimal.Zero;
                        nupOffset.ReadOnly = true;
                        nupOffset.Maximum = decimal.Zero;
                        nupOffset.Minimum = decimal.Zero;
                    }
                    else
                    {
                        nupOffset.ReadOnly = false;
                        nupOffset.Maximum = decimal.MaxValue;
                        nupOffset.Minimum = decimal.MinValue;
                    }
                }

                // The argument's display name chooses which spinner to update; other arguments
                // only trigger the bound reset above.
                switch (arg.DisplayName)
                {
                    case ("X"):
                    case ("Y"):
                    case ("Z"):
                        {
                            string axis = setbrushNode.MajorAxis.ToString();
                            // Only the argument that matches the node's major axis drives the
                            // offset; for example, with major axis Y, an edit to X changes nothing
                            // here.
                            if (axis == arg.DisplayName)
                            {
                                decimal val;
                                if (arg.Enabled && decimal.TryParse(arg.Value, out val) && nupOffset != null)
                                {
                                    // TryParse checks the text in the current culture, while Parse
                                    // reads it with the invariant culture that
                                    // numUpDownOffset_ValueChanged uses when writing.
                                    nupOffset.Value = decimal.Parse(arg.Value, CultureInfo.InvariantCulture);
                                }
                            }
                            break;
                        }

                    case ("BrushNumber"):
                        {
                            CommandBarCustomControl cmdControl = transformWorkpieceGroup.Controls[STR_ID_CMDNUMUPDOWNBRUSHNUMBER] as CommandBarCustomControl;
                            if (cmdControl != null)
                            {
                                NumericUpDown nupBrushNumber = cmdControl.Control as NumericUpDown;

                                decimal val;
                                // Text that does not parse as a decimal leaves the brush-number
                                // spinner unchanged.
                                if (decimal.TryParse(arg.Value, out val))
                                {
                                    if (nupBrushNumber != null)
                                    {
                                        nupBrushNumber.Value = val;
                                    }
                                }
                            }

                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }
        }

        private void numUpDownOffset_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown updown = sender as NumericUpDown;
            try
            {
                if (selectedSetBrush == null)
                {
                    return;
                }

                Axis axis = selectedSetBrush.GetMajorAxis();
                // The major axis's enum value is used as the argument index, so argument positions
                // must follow the Axis order; any axis other than X, Y or Z falls to the default
                // case and writes nothing.
                RsInstructionArgument arg = selectedSetBrush.GetInstructionArgument((int)axis);
                if (arg == null)
                {
                    return;
                }

                switch (axis)
                {
                    case (Axis.X):
                        {
                            // The invariant culture keeps a dot as the decimal separator, so 12.5
                            // is stored as "12.5" even under a comma locale.
                            arg.Value = updown.Value.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case (Axis.Y):
                        {
                            arg.Value = updown.Value.ToString(CultureInfo.InvariantCulture);
                            break;
                        }

                    case (Axis.Z):
                        {
                            arg.Value = updown.Value.ToString(CultureInfo.InvariantCulture);

                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private List<BusinessLayer.PaintActionInstruction> GetSelectedSetBrushList()
        {
            // Each selected action instruction that passes the SetBrush check is wrapped; an empty
            // selection gives an empty list.
            List<RsActionInstruction> setBrushList = Selection.SelectedObjects.OfType<RsActionInstruction>().ToList();
            List<BusinessLayer.PaintActionInstruction> setBrushCollection = new List<BusinessLayer.PaintActionInstruction>();
            foreach (RsActionInstruction rsSetBrush in setBrushList)
            {
                if (Helper.IsValidSetbrush(rsSetBrush))
                {
                    setBrushCollection.Add(new BusinessLayer.PaintActionInstruction(rsSetBrush));
                }
            }

            return setBrushCollection;
        }

        internal void DisposeSelectedSetbrushReference()
        {
            // After this, the spinner handlers and UpdateControls do nothing until a SetBrush is
            // selected again.
            selectedSetBrush = null;
        }

        public void CreatePathFromCSV()
        {
            // Uses the active controller's first task and the first selected path procedure; if
            // either is missing, nothing is created and the browser is not refreshed.
            PaintTask paintTask = PaintStation.Instance.ActiveController.Tasks.FirstOrDefault();
            RsPathProcedure proc = Selection.SelectedObjects.OfType<RsPathProcedure>().FirstOrDefault();
            if (paintTask == null) return;
            if (proc == null) return;
            paintTask.CreatePathFromCSV(proc);
            UIManager.Instance.RefreshProjectBrowser();
        }

        public void PopulateBatches(DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox cmdBox)
        {
            cmdBox.Items.Clear();
            int index = 0;
            // With no batches, the combo box shows a single <Empty> placeholder and no selected
            // index is set.
            if (!PaintStation.Instance.BatchInfo.Batches.Any())
            {
                cmdBox.Items.Add(new CommandBarComboBoxItem("<Empty>"));
                return;
            }

            foreach (Batch batch in PaintStation.Instance.BatchInfo.Batches)
            {
                CommandBarComboBoxItem item = new CommandBarComboBoxItem(batch.Name);
                item.Tag = batch;
                cmdBox.Items.Add(item);
                // Records the index of the active batch; with no active batch or no match, index
                // 0, the first batch, stays selected.
                if (BatchManager.Instance.ActiveBatch != null && BatchManager.Instance.ActiveBatch.ID.Equals(batch.ID))
                {
                    index = cmdBox.Items.IndexOf(item);
                }
            }
            cmdBox.SelectedIndex = index;
        }

        public void PopulateWorkpieces(CommandBarGalleryPopup gallery)
        {
            string[] fileNames = null;
            try
            {
                //to check if there are any libs avialiable to add to the gallery menu
                if (Directory.Exists(AppConfiguration.WorkpieceDirectory))
                {
                    // Also searches subfolders; a missing folder or a failed search leaves
                    // fileNames null, so no buttons are added.
                    fileNames = Directory.GetFiles(AppConfiguration.WorkpieceDirectory, STR_RSLIB_FILE_TYPES, SearchOption.AllDirectories);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            // An existing but empty folder gives an empty array, which is still passed on to
            // AddCommandBarButtons.
            if (fileNames != null)
            {
                AddCommandBarButtons(gallery, fileNames);
            }
        }
    }
}
