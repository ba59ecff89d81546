/*
 * Shows a paint panel as a node in the panel browser tree. The node keeps the PaintPanel in Tag
 * and its UniqueId as the node's UID, and its icon switches to an erase image when the panel has
 * parts and all of them are hidden. The context menu is built from command objects shared through
 * the menu handler. Each button is wired once, via a static set, to cmd_Click for execution and
 * Btn_UpdateCommandUI for enable state. The menu builder and both handlers read the panel nodes
 * from the browser's PaintPanelObjects, not from this node, and gate most commands on a premium
 * license and on there being exactly one panel node. Edit replaces the panel's part references
 * with a given set of parts.
 */
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Workpiece;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public sealed class NodePanel : PanelBrowserNode
    {
        /// <summary>
        /// Captured once in the constructor and returned by UID, so it does not follow later
        /// changes to the panel's UniqueId.
        /// </summary>
        private string uid;
        /// <summary>
        /// Static, so it is shared by every NodePanel: a button gets its handlers from the first
        /// node that adds it, and those delegates stay bound to that node instance.
        /// </summary>
        private static readonly HashSet<CommandBarButton> wiredButtons = new HashSet<CommandBarButton>();

        /// <summary>
        /// Expects a non-null panel. Tag must be set before Init runs, because UpdateTreeNodeImage
        /// reads the part list from Tag.
        /// </summary>
        public NodePanel(PaintPanel panel)
        {
            this.Tag = panel;
            this.Text = panel.Name;
            this.uid = panel.UniqueId;
            this.Tag = panel;
            Init();
        }

        internal override string UID
        {
            get { return uid; }
        }

        public override PanelNodeType Type
        {
            get { return PanelNodeType.Panel; }
        }

        protected override void Init()
        {
            // Base setup runs first, then drag-drop flags, then the icon, which depends on Tag
            // already holding the panel.
            base.Init();
            InitDragDropProperties();
            UpdateTreeNodeImage();
        }

        /// <summary>
        /// Updates the tree node image according to the visibility of the panel's parts
        /// </summary>
        public override void UpdateTreeNodeImage()
        {
            var PanelParts = (this.Tag as PaintPanel).PartRefs;

            // All is true for an empty list, so the Any check keeps a panel with no parts on the
            // normal icon. Example: parts [hidden, hidden] give the erase icon; [hidden, visible]
            // or [] give the normal one.
            if (PanelParts.All(x => x.Visible == false) && PanelParts.Any())
            {
                base.Image = new BitmapImage(UIDef.ImageSource("Erase_Panel_16x16px", ".png"));
            }
            else
            {
                base.Image = new BitmapImage(UIDef.ImageSource("Panel_16x16px", ".png"));
            }
        }
        protected override void InitDragDropProperties()
        {
            // The node can neither be dragged nor accept drops, and is marked as a non-leaf node.
            this.Droppable = false;
            this.Draggable = false;
            this.LeafNode = false;
        }

        public void Remove(bool removeRsPart)
        {
            // Only detaches the panel reference from a parent workpiece; when the parent's Tag is
            // anything else, nothing happens.
            if (Parent.Tag is PaintWorkpiece)
            {
                (Parent.Tag as PaintWorkpiece).RemovePanelRef(this.Tag as PaintPanel);
            }
        }

        public void Edit(List<GraphicComponent> partsCollection, string editedName)
        {
            // A null or empty parts list, or a null or empty name, leaves the panel untouched.
            if (partsCollection == null || partsCollection.Count == 0 || editedName == null || editedName == string.Empty) return;
            var currentPanel = this.Tag as PaintPanel;

            if (currentPanel == null) return;

            // Removes every existing part reference first. ToList takes a snapshot, so removing
            // refs does not alter the sequence being walked.
            currentPanel.PartRefs.ToList().ForEach(x => currentPanel.RemovePartRef(x as Part));

            // Parts are then added in list order: a Part directly, and a group only through its
            // direct Part members. Nested groups and other component types are skipped, and the
            // Contains check stops a part being added twice. Example: [A, group{B, A}] yields A,
            // B.
            foreach (var item in partsCollection)
            {
                if (item is Part)
                {
                    Part part = item as Part;

                    if (!currentPanel.PartRefs.Contains(part))
                    {
                        currentPanel.AddPartRef(part);
                    }
                }
                else if (item is GraphicComponentGroup)
                {
                    foreach (var graphicComponent in ((GraphicComponentGroup)item).GraphicComponents)
                    {
                        if (graphicComponent is Part)
                        {
                            Part part = graphicComponent as Part;

                            if (!currentPanel.PartRefs.Contains(part))
                            {
                                currentPanel.AddPartRef(part);
                            }
                        }
                    }
                }
            }
        }

        internal override CommandBarContextPopup CreateContextMenuItems(List<object> types)
        {
            CommandBarContextPopup commandBarContextPopup = null;
            // Builds a menu only when exactly one type is given; for any other count the result is
            // null.
            if (types.Count == 1)
            {
                commandBarContextPopup = UIEnvironment.GetContextMenu(types[0]);
                // Clearing first drops any items left in the returned popup, so only the commands
                // added by CreateCommands remain.
                commandBarContextPopup.Controls.Clear();
                CreateCommands(commandBarContextPopup);
            }
            return commandBarContextPopup;
        }

        internal override CommandBarContextPopup CreateContextMenuItemsMultiNodes(List<object> types)
        {
            // Unlike the single-type version, this takes the menu for the first type whatever the
            // count, so types must hold at least one entry.
            CommandBarContextPopup commandBarContextPopup = UIEnvironment.GetContextMenu(types[0]);
            commandBarContextPopup.Controls.Clear();
            CreateCommands(commandBarContextPopup);
            return commandBarContextPopup;
        }

        private void CreateCommands(CommandBarContextPopup popup)
        {

            // Panel nodes currently held by the browser; this count drives the multi-panel checks
            // below.
            List<NodePanel> panels = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().ToList();

            // Commands are looked up by Id in the menu handler's list, so the same button objects
            // are added again on every build.
            CommandBarButton cmdEditPanel = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "MENUITEM_EDIT_PANEL") as CommandBarButton;
            AddCommandBarButton(cmdEditPanel, popup);
            popup.Controls.Add(new CommandBarSeparator());

            CommandBarButton cmdAutoPaintStroke = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "Rbn_Programming_AutoPaintStroke_ID") as CommandBarButton;
            AddCommandBarButton(cmdAutoPaintStroke, popup);


            popup.Controls.Add(new CommandBarSeparator());

            CommandBarButton cmdVisiblePanel = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "MENUITEM_VISIBLE_PANEL") as CommandBarButton;
            AddCommandBarButton(cmdVisiblePanel, popup);
            //its checked by default, unchecked only if no part in the panel is visible
            cmdVisiblePanel.DefaultChecked = true;

            // The check state is read from the first panel node in the browser, not from this
            // node. The loop sets false for each hidden part and stops at the first visible one,
            // so the box ends unchecked only when every part is hidden. An empty panel stays
            // checked. Example: [hidden, visible, hidden] gives false, then true, and stops,
            // leaving it checked.
            var cmdVisible = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().FirstOrDefault();

            if (cmdVisible != null)
            {
                foreach (var part in (cmdVisible.Tag as PaintPanel).PartRefs)
                {
                    if (!(part as Part).Visible)
                    {
                        cmdVisiblePanel.DefaultChecked = false;
                    }
                    else
                    {
                        cmdVisiblePanel.DefaultChecked = true;
                        break;
                    }
                }
            }

            popup.Controls.Add(new CommandBarSeparator());

            CommandBarButton cmdCopyPanel = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "MENUITEM_COPY_PANEL") as CommandBarButton;
            AddCommandBarButton(cmdCopyPanel, popup);

            popup.Controls.Add(new CommandBarSeparator());

            // The split submenu is emptied and refilled on each build with the two shape-panel
            // buttons. It starts disabled when more than one panel node exists.
            CommandBarPopup cmdSplit = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "MENUITEM_SPLIT") as CommandBarPopup;
            if (cmdSplit != null)
            {
                cmdSplit.Controls.Clear();
                if (panels.Count > 1)
                {
                    cmdSplit.Enabled = CommandBarPopupEnableMode.Disabled;
                }
                else
                {
                    cmdSplit.Enabled = CommandBarPopupEnableMode.Enabled;
                }

                AddItemsToShapePanels(cmdSplit);
                // Added only when no control with this Id is already in the popup, which avoids a
                // duplicate entry.
                if (!popup.Controls.Contains((cmdSplit).Id))
                {
                    popup.Controls.Add(cmdSplit);
                }

                // The license check comes after the count-based state and overrides it. The reason
                // text is set only on the paths that disable the item.
                if (!UIManager.Instance.IsLicensePremium())
                {
                    TabPaintingPP.SetDisableReason(cmdSplit.Id, ResManager.GetString("FeatureNotAvailable"));
                    cmdSplit.Enabled = CommandBarPopupEnableMode.Disabled;
                }
                else if (panels.Count > 1)
                {
                    TabPaintingPP.SetDisableReason(cmdSplit.Id, ResManager.GetString("INVALID_PANEL_SELECTIONS"));
                    cmdSplit.Enabled = CommandBarPopupEnableMode.Disabled;
                }
            }

            CommandBarPopup cmdMoveToWorkpiece = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "Rbn_Organize_MoveToWorkpiece_ID") as CommandBarPopup;
            if (cmdMoveToWorkpiece != null)
            {
                if (!popup.Controls.Contains((cmdMoveToWorkpiece).Id))
                {
                    popup.Controls.Add(cmdMoveToWorkpiece);
                }

                // Enabled only for exactly one panel node, so zero nodes also disable it, but
                // without a reason. The checks below supply the reason for the license and
                // multi-panel cases.
                cmdMoveToWorkpiece.Enabled = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().Count() == 1 ? CommandBarPopupEnableMode.Enabled : CommandBarPopupEnableMode.Disabled;
                if (!UIManager.Instance.IsLicensePremium())
                {
                    TabPaintingPP.SetDisableReason(cmdMoveToWorkpiece.Id, ResManager.GetString("FeatureNotAvailable"));
                    cmdMoveToWorkpiece.Enabled = CommandBarPopupEnableMode.Disabled;
                }
                else if (panels.Count > 1)
                {
                    TabPaintingPP.SetDisableReason(cmdMoveToWorkpiece.Id, ResManager.GetString("INVALID_PANEL_SELECTIONS"));
                    cmdMoveToWorkpiece.Enabled = CommandBarPopupEnableMode.Disabled;
                }

            }

            CommandBarPopup cmdMerge = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "Rbn_Organize_MergeWithPanel_ID") as CommandBarPopup;
            if (cmdMerge != null)
            {
                if (!popup.Controls.Contains((cmdMerge).Id))
                {
                    popup.Controls.Add(cmdMerge);
                }
                // Same rule as the move-to-workpiece item: exactly one panel node, then the
                // license and multi-panel reasons.
                cmdMerge.Enabled = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().Count() == 1 ? CommandBarPopupEnableMode.Enabled : CommandBarPopupEnableMode.Disabled;
                if (!UIManager.Instance.IsLicensePremium())
                {
                    TabPaintingPP.SetDisableReason(cmdMerge.Id, ResManager.GetString("FeatureNotAvailable"));
                    cmdMerge.Enabled = CommandBarPopupEnableMode.Disabled;
                }
                else if (panels.Count > 1)
                {
                    TabPaintingPP.SetDisableReason(cmdMerge.Id, ResManager.GetString("INVALID_PANEL_SELECTIONS"));
                    cmdMerge.Enabled = CommandBarPopupEnableMode.Disabled;
                }
            }

            popup.Controls.Add(new CommandBarSeparator());

            CommandBarButton cmdDeletePanel = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "MENUITEM_DELETE_PANEL") as CommandBarButton;
            AddCommandBarButton(cmdDeletePanel, popup);

            CommandBarButton cmdRenamePanel = UIManager.Instance.MenuHandler.PanelNodeCommands.FirstOrDefault(command => command.Id == "MENUITEM_RENAME_PANEL") as CommandBarButton;
            AddCommandBarButton(cmdRenamePanel, popup);
        }

        /// <summary>
        /// Handlers are attached only the first time a button is added, so a button reused across
        /// opens raises cmd_Click and Btn_UpdateCommandUI once.
        /// </summary>
        private void AddCommandBarButton(CommandBarButton cmd, CommandBarContextPopup popup)
        {
            if (wiredButtons.Add(cmd))
            {
                cmd.ExecuteCommand += new ExecuteCommandEventHandler(cmd_Click);
                cmd.UpdateCommandUI += new UpdateCommandUIEventHandler(Btn_UpdateCommandUI);
            }
            // DefaultEnabled is reset to true on every call, so a disabled state from an earlier
            // build does not stick. A non-premium license then turns it off again with a reason.
            cmd.DefaultEnabled = true;
            if (!popup.Controls.Contains((cmd).Id))
            {
                popup.Controls.Add(cmd);
            }
            if (!UIManager.Instance.IsLicensePremium())
            {
                TabPaintingPP.SetDisableReason(cmd.Id, ResManager.GetString("FeatureNotAvailable"));
                cmd.DefaultEnabled = false;
            }
        }
        private void AddItemsToShapePanels(CommandBarPopup cmdShapePanels)
        {
            // Buttons come from the global command registry by Id. The submenu was cleared just
            // before, so they are not duplicated.
            CommandBarButton cmdCuttingPlanes = CommandBarButton.FromID("Rbn_ShapePanel_CuttingPlanes_ID");
            cmdShapePanels.Controls.Add(cmdCuttingPlanes);

            CommandBarButton cmdExtractBody = CommandBarButton.FromID("Rbn_ShapePanel_ExtractBody_ID");
            cmdShapePanels.Controls.Add(cmdExtractBody);
        }

        /// <summary>
        /// Runs per command when its UI state is refreshed. Each branch only sets Enabled to false
        /// with a reason; when no rule applies, e.Enabled is left as it came in. Copy and delete
        /// have no branch here and are never disabled by this handler.
        /// </summary>
        private void Btn_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            CommandBarButton cmd = sender as CommandBarButton;
            // Lazy query: each Count() below walks PaintPanelObjects again.
            var panels = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>();
            if (cmd != null)
            {
                if (cmd.Id == "MENUITEM_RENAME_PANEL" || cmd.Id == "MENUITEM_EDIT_PANEL")
                {
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    if (panels.Count() > 1)
                    {
                        TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("INVALID_PANEL_SELECTIONS"));
                        e.Enabled = false;
                        return;
                    }
                }
                else if (cmd.Id == "MENUITEM_VISIBLE_PANEL")
                {
                    // Visibility has no license check here, only the multi-panel rule.
                    if (panels.Count() > 1)
                    {
                        TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("INVALID_PANEL_SELECTIONS"));
                        e.Enabled = false;
                        return;
                    }
                }
                else if (cmd.Id == "Rbn_Programming_AutoPaintStroke_ID")
                {
                    // Checks run in order and stop at the first failure: license, station present,
                    // active controller, single panel without parts, then more than one panel.
                    // With zero panel nodes, none of the panel checks fire.
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    if (PaintStation.Instance == null)
                    {
                        TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    //if there is no active controller
                    if (PaintStation.Instance.ActiveController == null)
                    {
                        TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    //if panel has no parts then disable
                    if (panels.Count() == 1)
                    {
                        PaintPanel panel = panels.FirstOrDefault().Tag as PaintPanel;
                        if (panel != null && panel.PartRefs.ToList().Count == 0)
                        {
                            TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("EXP_PANEL_WITHOUT_PART"));
                            e.Enabled = false;
                            return;
                        }
                    }
                    else if (panels.Count() > 1)
                    {
                        TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("INVALID_PANEL_SELECTIONS"));
                        e.Enabled = false;
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Dispatches on the button Id. The handler stays bound to whichever node first wired the
        /// button, and it takes its target panel from PaintPanelObjects rather than from this node.
        /// </summary>
        private void cmd_Click(object sender, ExecuteCommandEventArgs e)
        {
            CommandBarButton cmd = sender as CommandBarButton;
            if (cmd != null)
            {
                if (cmd.Id == "MENUITEM_EDIT_PANEL")
                {
                    UCNewPanel ucNewPanel = null;
                    // Editing needs exactly one panel node; otherwise the click does nothing.
                    if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().Count() != 1)
                    {
                        return;
                    }
                    var panel = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().FirstOrDefault();
                    if (panel == null)
                    {
                        return;
                    }
                    // The editor is shown in the right tool window, and the edited node is
                    // highlighted by its UID.
                    ucNewPanel = new UCNewPanel(panel as NodePanel, false);
                    UIManager.Instance.ShowUCIntoRightTW(ucNewPanel);
                    HighlightNode(panel.UID);
                    UIManager.Instance.SetTabVisibilty(true);
                }
                else if (cmd.Id == "MENUITEM_COPY_PANEL")
                {
                    // Copy and delete are handed to the browser, which acts on its own panel
                    // state.
                    UIManager.Instance.paintPanelBrowser.CopyPanel();
                }
                else if (cmd.Id == "MENUITEM_DELETE_PANEL")
                {
                    UIManager.Instance.paintPanelBrowser.DeletePanel();
                }
                else if (cmd.Id == "MENUITEM_RENAME_PANEL")
                {
                    // Renaming needs at least one panel node and renames the tree's selected node,
                    // which need not be this one.
                    if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().FirstOrDefault() == null)
                    {
                        return;
                    }
                    UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree._treeView.RenameSelectedNode();
                }
                else if (cmd.Id == "MENUITEM_VISIBLE_PANEL")
                {
                    // Toggle 
                    cmd.DefaultChecked = !cmd.DefaultChecked;

                    // The toggled check state is applied through PanelHelper, then the workpiece
                    // tree is refreshed and the current selection is cleared.
                    PanelHelper.ShowHidePanel(cmd.DefaultChecked);
                    NodeWorkpieces.Instance.RefreshTreeNode();
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                }
                else if (cmd.Id == "Rbn_Programming_AutoPaintStroke_ID")
                {
                    var panels = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>();
                    // Auto path works on the first panel node only; Btn_UpdateCommandUI disables
                    // this button when more than one panel node exists. The host window takes the
                    // control's own width and height.
                    var autopathCtrl = new UCAutoPath(panels.FirstOrDefault(), NodeWorkpieces.Instance);
                    string uiTitle = ResManager.GetString("AUTOPATH");
                    UCHost ucHost = new UCHost(autopathCtrl, uiTitle, new System.Windows.Size(autopathCtrl.Width, autopathCtrl.Height), false);
                    UIManager.Instance.ShowUCIntoRightTW(ucHost);
                }
            }
        }

        public override string ToString()
        {
            // Returns the node text, which the constructor set to the panel name.
            return base.Text;
        }
    }
}
