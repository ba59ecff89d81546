/*
 * Represents a spray fan as a node in the paint panel browser tree and supplies its context menu
 * of edit, delete and rename commands. The menus use command buttons shared through the menu
 * handler, so each time a menu is built, the buttons' click and UI-update handlers are moved to
 * the node that built it; a static map tracks which node that is. Clicks go to EditSprayFan,
 * DeleteSprayFan or RenameSprayFan, which act on the spray fan nodes in the browser's
 * PaintPanelObjects rather than only on this instance. A rename finishes later in a one-shot
 * PropertyChanged handler that checks the new name and renames the matching station project
 * document.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media.Imaging;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{ 
    /// <summary>
    /// Tree node for one spray fan that cannot be dragged, accepts no drops and is not a leaf.
    /// </summary>
    public class NodeSprayFan : PanelBrowserNode
    {
        
        /// <summary>
        /// Calls Init at construction so the drag/drop flags and the icon are set before the node
        /// is shown.
        /// </summary>
        public NodeSprayFan() : base()
        {
            Init();
        }
        /// <summary>
        /// Name recorded when a rename starts; it is restored when the new name is empty or
        /// rejected, and compared against to detect an unchanged name.
        /// </summary>
        public string PreviousText { get; set; }
        /// <summary>
        /// The node's identity is its DocumentID, whose file-name part is matched against project
        /// document UniqueIds when deleting or renaming.
        /// </summary>
        internal override string UID
        {
            get
            {
                return DocumentID;
            }
        }

        public string DocumentID { get; set; }

        #region Overrides
        /// <summary>
        /// Identifies the node to the panel browser as a spray fan.
        /// </summary>
        public override PanelNodeType Type
        {
            get
            {
                return PanelNodeType.SprayFan;
            }
        }

        protected override void Init()
        {
            base.Init();
            InitDragDropProperties();
            UpdateTreeNodeImage();
        }

        /// <summary>
        /// Spray fan nodes cannot be dragged, accept no drops and are not treated as leaf nodes.
        /// </summary>
        protected override void InitDragDropProperties()
        {
            Droppable = false;
            Draggable = false;
            LeafNode = false;
        }
        #endregion

        #region UpdateTree
        public override void UpdateTreeNodeImage()
        {
            // Uses the brush specification image as the spray fan icon.
            Image = new BitmapImage(UIDef.ImageSource("BrushSpecification", ".png"));
        }
        /// <summary>
        /// Accepts only a non-null NodeSprayFan that is not already a child; on success it raises
        /// OnChanged and returns true, otherwise it returns false and changes nothing.
        /// </summary>
        public bool Add(PanelBrowserNode node)
        {
            if (node != null && !Children.Contains(node) && node is NodeSprayFan)
            {
                NodeSprayFan sprayPattern = node as NodeSprayFan;
                if (!Children.Contains(sprayPattern))
                {
                    Children.Add(sprayPattern);
                }
                this.OnChanged(EventArgs.Empty);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Detaches the node, then raises OnChanged so listeners see the removal.
        /// </summary>
        public void RemoveNode()
        {
            Remove();
            OnChanged(EventArgs.Empty);
        }
        internal bool IsNodeExpanded()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return false;
            }
        }
        /// <summary>
        /// Builds a menu only when exactly one object type is selected, otherwise returns null. The
        /// existing menu for that type is cleared first so commands are not duplicated.
        /// </summary>
        internal override CommandBarContextPopup CreateContextMenuItems(List<object> types)
        {
            CommandBarContextPopup menu = null;
            if (types.Count == 1)
            {
                menu = UIEnvironment.GetContextMenu(types[0]);
                menu.Controls.Clear();
                CreateCommands(menu, false);
            }
            return menu;
        }
        /// <summary>
        /// Same as CreateContextMenuItems, but builds the commands in multi-selection mode, which
        /// leaves only Delete enabled by default.
        /// </summary>
        internal override CommandBarContextPopup CreateContextMenuItemsMultiNodes(List<object> types)
        {
            CommandBarContextPopup menu = null;
            if (types.Count == 1)
            {
                menu = UIEnvironment.GetContextMenu(types[0]);
                menu.Controls.Clear();
                CreateCommands(menu, true);
            }
            return menu;
        }

        /// <summary>
        /// Adds Edit, a separator, Delete and Rename in that order. Edit and Rename are enabled by
        /// default only for a single selection; Delete stays enabled for any selection.
        /// </summary>
        private void CreateCommands(CommandBarContextPopup popup, bool isMultipleNodeSelected)
        {
            var cmd = UIManager.Instance.MenuHandler.SprayFanCommands.FirstOrDefault(command => command.Id == "EDITSPRAYFAN_ID") as CommandBarButton;
            cmd.DefaultEnabled = !isMultipleNodeSelected;
            AddCommandBarButton(cmd, popup);
            popup.Controls.Add(new CommandBarSeparator());

            cmd = UIManager.Instance.MenuHandler.SprayFanCommands.FirstOrDefault(command => command.Id == "DELETESPRAYFAN_ID") as CommandBarButton;
            cmd.DefaultEnabled = true;
            AddCommandBarButton(cmd, popup);

            cmd = UIManager.Instance.MenuHandler.SprayFanCommands.FirstOrDefault(command => command.Id == "RENAMESPRAYFAN_ID") as CommandBarButton;
            cmd.DefaultEnabled = !isMultipleNodeSelected;
            AddCommandBarButton(cmd, popup);
        }
        /// <summary>
        /// The command buttons are shared across nodes, so the previous subscriber's handlers are
        /// removed before this node's are attached. For example, if node A opened a menu and then
        /// node B opens one, a click runs only B's handler. The button is added to the popup only
        /// if no control with its Id is already there.
        /// </summary>
        private void AddCommandBarButton(CommandBarButton cmd, CommandBarContextPopup popup)
        {
            NodeSprayFan previous;
            if (CmdSubscriber.TryGetValue(cmd, out previous))
            {
                cmd.ExecuteCommand -= new ExecuteCommandEventHandler(previous.cmd_Click);
                cmd.UpdateCommandUI -= new UpdateCommandUIEventHandler(previous.Cmd_UpdateCommandUI);
            }
            CmdSubscriber[cmd] = this;
            cmd.ExecuteCommand += new ExecuteCommandEventHandler(cmd_Click);
            cmd.UpdateCommandUI += new UpdateCommandUIEventHandler(Cmd_UpdateCommandUI);
            if (!popup.Controls.Contains(cmd.Id))
            {
                popup.Controls.Add(cmd);
            }
        }

        /// <summary>
        /// Latest disable reason for each command Id, written by SetDisableReason whenever a
        /// command is greyed out.
        /// </summary>
        static readonly Dictionary<string, string> CmdId2DisableReason = new Dictionary<string, string>();

        // The node whose handlers are currently attached to each shared command.
        private static readonly Dictionary<CommandBarButton, NodeSprayFan> CmdSubscriber = new Dictionary<CommandBarButton, NodeSprayFan>();

        /// <summary>
        /// Decides enablement each time the command UI refreshes. All three commands need a premium
        /// license, and Rename also needs a paint station with an active controller. When a command
        /// is disabled, the reason is recorded under the event's Id.
        /// </summary>
        private void Cmd_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            CommandBarButton button = sender as CommandBarButton;
            if (button != null)
            {
                switch (button.Id)
                {
                    case "EDITSPRAYFAN_ID":
                        if (!UIManager.Instance.IsLicensePremium())
                        {
                            SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                            e.Enabled = false;
                            return;
                        }
                        break;
                    case "DELETESPRAYFAN_ID":
                        if (!UIManager.Instance.IsLicensePremium())
                        {
                            SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                            e.Enabled = false;
                            return;
                        }
                        break;
                    case "RENAMESPRAYFAN_ID":
                        if (!UIManager.Instance.IsLicensePremium())
                        {
                            SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                            e.Enabled = false;
                            return;
                        }
                        if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                        {
                            SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                            e.Enabled = false;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sends a click to the matching action by button Id; unknown Ids are ignored.
        /// </summary>
        private void cmd_Click(object sender, ExecuteCommandEventArgs e)
        {
            CommandBarButton button = sender as CommandBarButton;
            if (button != null)
            {
                switch (button.Id)
                {
                    case "EDITSPRAYFAN_ID":
                        this.EditSprayFan();
                        break;
                    case "DELETESPRAYFAN_ID":
                        this.DeleteSprayFan();
                        break;
                    case "RENAMESPRAYFAN_ID":
                        this.RenameSprayFan();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Remembers the first selected spray fan's current name and starts in-place editing of the
        /// tree's selected node. The PropertyChanged subscription lets BrowserNode_PropertyChanged
        /// check and apply the name once editing commits.
        /// </summary>
        public void RenameSprayFan()
        {
            var selectedSprayFanNode = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeSprayFan>().FirstOrDefault();
            this.PreviousText = selectedSprayFanNode.Text;
            {
                if (selectedSprayFanNode != null)
                {
                    UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree._treeView.RenameSelectedNode();
                }
            }
            selectedSprayFanNode.PropertyChanged += BrowserNode_PropertyChanged;
        }

        /// <summary>
        /// Deletes every spray fan in PaintPanelObjects after a single confirmation. The whole
        /// operation is one PPUndo step whose end always runs in finally, and any exception is
        /// logged rather than rethrown.
        /// </summary>
        public void DeleteSprayFan()
        {
            try
            {
                PPUndo.UndoStepStart("Delete Spray Fan", false);
                DialogResult result;
                // With exactly one spray fan, the prompt names it; with several, a generic
                // confirmation is shown.
                if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeSprayFan>().Count() == 1)
                {
                    result = UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_BRUSHSPEC_DELETE_BS_CONFORMATION") + UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeSprayFan>().FirstOrDefault().Text + "?", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                }
                else
                {
                    result = UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_DELETE_CONFIRMATION"), MessageBoxButtons.YesNo, MessageBoxIcon.Information); 
                }
                if (result == DialogResult.Yes)
                { 
                    {
                        foreach (var nodeSprayFanSelected in UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeSprayFan>())
                        {
                            // Each spray fan has a CSV named after its text in the station's spray
                            // pattern directory; the file is deleted only if it exists.
                            FileInfo filename = new FileInfo(Path.Combine(AppConfiguration.SprayPatternsStationNameDirectory, nodeSprayFanSelected.Text + ".csv"));
                            if (filename.Exists)
                            {
                                filename.Delete();
                            }

                            // If several children share the text, the last match is the one
                            // removed.
                            WpfTreeNode nodeToDelete = null;
                            foreach (WpfTreeNode node in NodeSprayFans.Instance.Children)
                            {
                                if (node.Text == nodeSprayFanSelected.Text)
                                {
                                    nodeToDelete = node;
                                }
                            }
                            NodeSprayFans.Instance.Children.Remove(nodeToDelete);

                            // Closes the right tool window when it is showing the spray fan being
                            // deleted.
                            if (UIManager.Instance.RightTW.ActiveTab && UIManager.Instance.RightTW.Caption == ResManager.GetString("MSG_SPRAY_FANS") && (UIManager.Instance.RightTW.Control as UcSprayFanHost).SelectedSprayFan == nodeToDelete.Text)
                            {
                                UIManager.Instance.CloseRightTWControl();
                            }

                            // The project document is found by comparing the file name of its
                            // UniqueId with the node's UID. Its removal runs in a separate undo
                            // step that is ended even if the removal throws.
                            Project.UndoContext.BeginUndoStep("Update ProjectDocument");
                            try
                            {
                                var doc = Station.ActiveStation.Documents.FirstOrDefault(projectDoc => Path.GetFileName(projectDoc.UniqueId)?.Equals(Path.GetFileName(nodeSprayFanSelected.UID)) == true);
                                if (doc != null) Station.ActiveStation.Documents.Remove(doc);
                            }
                            finally
                            {
                                Project.UndoContext.EndUndoStep();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }
        /// <summary>
        /// Details control opened by EditSprayFan, kept so its close event can be unsubscribed
        /// later.
        /// </summary>
        UCSprayFanDetails control;
        /// <summary>
        /// Runs only with an active controller. Opens a details view for the first selected spray
        /// fan in the right tool window and bolds that node until the view closes.
        /// </summary>
        private void EditSprayFan()
        {
            if (PaintStation.Instance != null && PaintStation.Instance.ActiveController != null)
            {
                this.control = new UCSprayFanDetails(UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeSprayFan>().FirstOrDefault());
                this.control.OnControlClose += Control_OnControlClose;
                UcSprayFanHost uc = new UcSprayFanHost(control, ResManager.GetString("MSG_SPRAY_FANS"), new Size(control.Width, control.Height));

                UIManager.Instance.ShowUCIntoRightTW(uc);
                HighlightNode(true, UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeSprayFan>().FirstOrDefault().UID);
            }
        }
        /// <summary>
        /// Unsubscribes from the close event so repeated edits do not stack handlers, then resets
        /// every spray fan node's font weight.
        /// </summary>
        private void Control_OnControlClose()
        {
            this.control.OnControlClose -= Control_OnControlClose;
            HighlightNode(false);
        }
        /// <summary>
        /// Visits only expanded tree nodes. With IsOpen true, it bolds the spray fan whose UID
        /// equals uid and leaves the others unchanged; with false, it sets every spray fan node
        /// back to normal weight.
        /// </summary>
        public void HighlightNode(bool IsOpen, string uid = null)
        {
            foreach (TreeNodeEx node in UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel.ExpandedNodes)
            {
                if (node.Object is NodeSprayFan)
                {
                    if (IsOpen)
                    {
                        if ((node.Object as NodeSprayFan).UID == uid)
                        {
                            node.FontWeight = System.Windows.FontWeights.Bold;
                        }
                    }
                    else
                    {
                        node.FontWeight = System.Windows.FontWeights.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the commit of a rename. It unsubscribes first so it runs once per RenameSprayFan
        /// call, and every path closes the undo step it opens.
        /// </summary>
        private void BrowserNode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var selectedSprayFanNode = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeSprayFan>().FirstOrDefault();
            PPUndo.UndoStepStart("Rename Spray Fan", false);
            PanelBrowserNode node = sender as PanelBrowserNode;
            node.PropertyChanged -= BrowserNode_PropertyChanged;
            var newFileName = node.Text + ".csv";

            // A name equal to the previous one ends the undo step with no update.
            if (node.Text.Equals(Path.GetFileNameWithoutExtension(this.PreviousText)))
            {
                PPUndo.UndoStepEnd();
                return;
            }

            // An empty or whitespace-only name is reverted to the previous name.
            if (node.Text.Trim() == string.Empty)
            {
                node.Text = this.PreviousText;
                UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_SPRAYFANNAME_EMPTY"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (IsValidSprayFanName(node.Text) || node.Text.ToUpper().Equals(Path.GetFileNameWithoutExtension(this.PreviousText).ToUpper()))
            {
                // Reached when the name is alphanumeric and not used by another CSV document, or
                // differs from the old name only in case. For example, renaming fan1 to FAN1 fails
                // the uniqueness check against its own document but passes the case-insensitive
                // comparison. If the open details view shows the old name, it is switched to the
                // new one.
                if (UIManager.Instance.RightTW.ActiveTab && UIManager.Instance.RightTW.Caption == ResManager.GetString("MSG_SPRAY_FANS") && (UIManager.Instance.RightTW.Control as UcSprayFanHost).SelectedSprayFan == this.PreviousText)
                {
                    (UIManager.Instance.RightTW.Control as UcSprayFanHost).SelectedSprayFan = node.Text;
                    ((((UIManager.Instance.RightTW.Control as UcSprayFanHost).Controls[0] as ElementHost).Child as UCSprayFanDetails)).SelectedSprayFanName = node.Text;
                }

                // Renames the project document matched by the UID's file name to the new text plus
                // .csv.
                var doc = Station.ActiveStation.Documents.FirstOrDefault(projectDoc => Path.GetFileName(projectDoc.UniqueId)?.Equals(Path.GetFileName(selectedSprayFanNode.UID)) == true);
                if (doc != null) doc.Name = newFileName;
            }
            else
            {
                // Any other name, such as one with spaces or punctuation or one already in use, is
                // reverted and an error is shown.
                node.Text = this.PreviousText;
                UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_INVALID_SPRAYFAN_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            PPUndo.UndoStepEnd();
        }

        #endregion Overrides
        #region Helper

        /// <summary>
        /// Set Common disable reason
        /// </summary>
        internal static void SetDisableReason(string id, string reason)
        {
            // Adds or overwrites, so the latest reason for an Id wins.
            if (!CmdId2DisableReason.ContainsKey(id))
            {
                CmdId2DisableReason.Add(id, reason);
            }
            else
            {
                CmdId2DisableReason[id] = reason;
            }
        }
        /// <summary>
        /// Check whether the sprayfan name is valid
        /// </summary>
        private bool IsValidSprayFanName(string name)
        {
            // isValidFile is false for an empty name or one containing characters not allowed in
            // file names.
            bool isValidFile = !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
            // Only ASCII letters and digits pass; for example, Fan_2 fails on the underscore.
            Regex regEx = new Regex(@"^[a-zA-Z0-9]*$");
            if (!regEx.IsMatch(name))
            {
                return false;
            }
            else
            {
                // Rejects the name if any PaintComponent document with a .csv extension already
                // has it as its base name, compared case-insensitively; for example, Fan2 is
                // rejected when fan2.csv exists.
                foreach (DRAVEVIO.Robotics.RobotStudio.ProjectDocument projDoc in Station.ActiveStation.Documents)
                {
                    if (projDoc.Type == ProjectDocumentType.PaintComponent)
                    {
                        string fileExtension = Path.GetExtension(projDoc.Name);
                        if (fileExtension != null && fileExtension.ToUpper().Equals(".CSV"))
                        {
                            if ((name.ToUpper().Equals(Path.GetFileNameWithoutExtension(projDoc.Name).ToUpper())) || !isValidFile)
                            {
                                return false;
                            }
                        }
                    }

                }
                return true;
            }
        }

        #endregion
    }
}
