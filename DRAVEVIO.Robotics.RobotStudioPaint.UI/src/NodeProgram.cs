/*
 * Shows a paint program as a node in the paint path browser tree and supplies the commands in its
 * right-click menu. The menu is built from command objects that every program node shares. The
 * static cmdSubscriber map makes sure a click is handled only by the node that built the menu
 * last. Each command runs inside an undo step in cmd_Click and acts on every program selected in
 * the tree, not only on this node. The mirror submenu lists the other controllers. Picking one
 * checks the module for procedure-name clashes, downloads it, copies it to the target controller
 * and then updates that controller's program list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;
using System.ServiceModel;

using System.Windows.Forms;

using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

using RobotStudio.API.Internal;
using Dravevio.Robotics.Paint.Io.FileService;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Tree node bound to a PaintProgram; RefProgram is a typed view over the base class's
    /// RefBaseObject.
    /// </summary>
    public class NodeProgram : PaintInstructionNode
    {

        /// <summary>
        /// RefProgram is assigned before Init runs, so the hash registration and the text and image
        /// refresh inside Init can read the program's ID and name.
        /// </summary>
        public NodeProgram(PaintProgram paintProgram) : base(paintProgram)
        {
            RefProgram = paintProgram;
            Init();
        }

        /// <summary>
        /// The node's identity is the program's ID, so two nodes built for the same program report
        /// the same UID.
        /// </summary>
        internal override string UID
        {
            get { return RefProgram.ID; }
        }

        public PaintProgram RefProgram {

            // The `as` cast gives null when RefBaseObject holds anything other than a
            // PaintProgram, which is why UpdateTreeNodeText checks for null.
            get { return RefBaseObject as PaintProgram;  }
            set { RefBaseObject = value;                 }
        }

        /// <summary>
        /// Order matters: the base setup runs first, then the node is registered, then its text and
        /// icon are refreshed from the program.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            AddNodeInHash();
            UpdateTreeNode();
        }

        internal override void Remove()
        {
            // The base removal runs first and the hash entry is dropped afterwards, the reverse of
            // the order used in Init.
            base.Remove();
            RemoveNodeFromHash();
        }

        private void UpdateImageKey()
        {
            // This always sets the visible-module icon. Any call to UpdateTreeNode therefore
            // replaces the invisible icon that ShowHideProgram may have set.
            Image = new BitmapImage(UIDef.ImageSource("RapidModuleProgram", ".png"));
            UpdateTreeNodeImage();
        }

        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();
            // The base text update still runs when no program is bound; only the name and the
            // tooltip are skipped.
            if (RefProgram == null)
            {
                return;
            }
            Text = RefProgram.Name;
            SetToolTip();
        }
        
        /// <summary>
        /// Searches the parent controller's programs for a module whose name exactly equals this
        /// program's name. The loop overwrites taskName on each match, so the last match wins.
        /// Example: matches in containers A and then B for program "Door" give "(B)/Door". With no
        /// match the tooltip is just "Door".
        /// </summary>
        void SetToolTip()
        {
            PaintController paintController = RefProgram.Task.ParentController;
            string taskName = string.Empty;
            if (paintController.Programs != null)
            {
                foreach (Program moduleContainer in paintController.Programs.Where(pgm => pgm.Modules.Any(module => module.Name.Equals(RefProgram.Name))))
                {
                    taskName = $"({moduleContainer})";
                }
            }
            ToolTip = taskName == string.Empty ? RefProgram.Name : taskName + "/" + RefProgram.Name;
        }

        public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            UpdateImageKey();
        }

        internal override CommandBarContextPopup CreateContextMenuItems(List<object> types)
        {
            CommandBarContextPopup popup = null;

            // Only a single node type gets a menu; any other count returns null and the caller
            // gets no popup.
            if (types.Count == 1)
            {
                popup = UIEnvironment.GetContextMenu(types[0]);
                // Clearing removes whatever controls the popup already holds, so the menu is
                // rebuilt from scratch on every open.
                popup.Controls.Clear();
                CreateCommands(popup);
            }

            return popup;
        }

        internal override CommandBarContextPopup CreateContextMenuItemsMultiNodes(List<object> types)
        {
            // Uses the menu for the first type only, so the list must hold at least one entry.
            CommandBarContextPopup popup = UIEnvironment.GetContextMenu(types[0]);
            popup.Controls.Clear();
            CreateCommands(popup);
            // The full menu is built first and then the commands that only make sense for one node
            // are disabled.
            DisableCommandsForMultiselection(popup);
            return popup;
        }

        /// <summary>
        /// Builds the menu in this order: create path, separator, visibility toggle, mirror
        /// submenu, separator, delete, separator, paste, separator, rename. Each command is a
        /// shared instance looked up by Id in ProgramNodeCommands, so every Id must be present
        /// there with the cast type.
        /// </summary>
        void CreateCommands(CommandBarContextPopup popup)
        {
            CommandBarButton deleteCommand = UIManager.Instance.MenuHandler.ProgramNodeCommands.FirstOrDefault(command => command.Id == "Rbn_CreatePath_ID") as CommandBarButton;
            AddCommandBarButton(deleteCommand, popup);

            popup.Controls.Add(new CommandBarSeparator());
            var showHide = UIManager.Instance.MenuHandler.ProgramNodeCommands.FirstOrDefault(command => command.Id == "Rbn_VisibleModule_ID") as CommandBarButton;
            // Starts checked, which stays the result when there are no child procedures.
            showHide.DefaultChecked = true;
            if (Children.Count > 0)
            {
                // Each hidden procedure sets the check off, and the first visible one sets it on
                // and stops the loop. The toggle therefore ends up checked if any procedure is
                // visible. Example: visibilities [false, true] give false, then true and a break,
                // so the toggle is checked.
                foreach (NodeProcedure nodeProc in Children.Cast<NodeProcedure>().Where(nodeProc => nodeProc != null))
                {
                    if (!nodeProc.RefPath.Path.Visible)
                    {
                        showHide.DefaultChecked = false;
                    }
                    else
                    {
                        showHide.DefaultChecked = true;
                        break;
                    }
                }
            }

            AddCommandBarButton(showHide, popup);

            CommandBarPopup mirror = UIManager.Instance.MenuHandler.ProgramNodeCommands.FirstOrDefault(command => command.Id == "Cmd_MirrorPath_ID") as CommandBarPopup;

            // Without a premium licence the mirror submenu is permanently disabled, and a reason
            // is recorded against its Id.
            if (!UIManager.Instance.IsLicensePremium())
            {
                TabPaintingPP.SetDisableReason(mirror.Id, ResManager.GetString("FeatureNotAvailable"));
                mirror.Enabled = CommandBarPopupEnableMode.AlwaysDisabled;
            }

            // The submenu is refilled on every build with one button per controller other than the
            // active one. Each button is new, so its handler is attached exactly once.
            mirror.Controls.Clear();
            foreach (PaintController controller in PaintStation.Instance.Controllers)
            {
                if (controller.ID != PaintStation.Instance.ActiveController.ID)
                {

                    CommandBarButton btnMirror = new CommandBarButton(controller.ID, controller.Name);
                    btnMirror.ExecuteCommand += btnMirror_ExecuteCommand;

                    // The Tag carries the destination controller to btnMirror_ExecuteCommand.
                    btnMirror.Tag = controller;
                    btnMirror.DefaultEnabled = true;
                    mirror.Controls.Add(btnMirror);
                }
            }
            // With only one controller in the station, a disabled placeholder item stands in for
            // the empty list.
            if (mirror.Controls.Count == 0)
            {
                CommandBarButton emptyItem = new CommandBarButton("MIRROR_EMPTY_TEXT", ResManager.GetString("MSG_MIRROR_MODULE_ROBOT")) { DefaultEnabled = false };
                mirror.Controls.Add(emptyItem);
            }

            // Removing before adding keeps the shared submenu from appearing twice when the popup
            // was not cleared of it.
            if (popup.Controls.Contains(mirror.Id))
            {
                popup.Controls.Remove(mirror.Id);
            }
            popup.Controls.Add(mirror);

            popup.Controls.Add(new CommandBarSeparator());
            CommandBarButton deleteCommand1 = UIManager.Instance.MenuHandler.ProgramNodeCommands.FirstOrDefault(command => command.Id == "Cmd_DeleteModule_ID") as CommandBarButton;
            AddCommandBarButton(deleteCommand1, popup);
            // Must run after AddCommandBarButton, which sets DefaultEnabled back to true; the
            // licence check can then turn the button off again.
            CheckPaintingLicenceValid(deleteCommand1);

            popup.Controls.Add(new CommandBarSeparator());
            CommandBarButton pasteCommand = UIManager.Instance.MenuHandler.ProgramNodeCommands.FirstOrDefault(command => command.Id == "Cmd_Paste_ID") as CommandBarButton;
            AddCommandBarButton(pasteCommand, popup);
            // The clipboard check also runs after AddCommandBarButton, and the licence check after
            // it can still override the result with false.
            pasteCommand.DefaultEnabled = CheckForValidPathProcedure();
            CheckPaintingLicenceValid(pasteCommand);

            popup.Controls.Add(new CommandBarSeparator());
            CommandBarButton renameCommand = UIManager.Instance.MenuHandler.ProgramNodeCommands.FirstOrDefault(command => command.Id == "Rbn_RenameModule_ID") as CommandBarButton;
            AddCommandBarButton(renameCommand, popup);
            CheckPaintingLicenceValid(renameCommand);
        }

        /// <summary>
        /// Disables the button and records a reason when there is no premium licence. It never
        /// re-enables the button; that is left to AddCommandBarButton.
        /// </summary>
        void CheckPaintingLicenceValid(CommandBarButton cmd)
        {
            if (!UIManager.Instance.IsLicensePremium())
            {
                TabPaintingPP.SetDisableReason(cmd.Id, ResManager.GetString("FeatureNotAvailable"));
                cmd.DefaultEnabled = false;
            }
        }

        /// <summary>
        /// Returns true only when the clipboard is set, the station has an active controller and
        /// every clipboard item is an RsPathProcedure. Each item must also be found by name and
        /// module in the task of the first item. If the first item is not a path procedure, task is
        /// null, every lookup gives null and the result is false.
        /// </summary>
        bool CheckForValidPathProcedure()
        {
            if (PasteToClipboard.ObjectToPaste == null)
            {
                return false;
            }
            RsPathProcedure pathProcedure1 = PasteToClipboard.ObjectToPaste[0].ProjectObject as RsPathProcedure;
            RsTask task = pathProcedure1?.GetInternalParentOfType<RsTask>();

            List<RsPathProcedure> pathProcedures = new List<RsPathProcedure>();
            foreach (PaintProjectObject obj in PasteToClipboard.ObjectToPaste)
            {
                pathProcedures.Add(obj.ProjectObject as RsPathProcedure);
            }

            return PaintStation.Instance != null && PaintStation.Instance.ActiveController != null
                    && PasteToClipboard.ObjectToPaste != null &&
                    !pathProcedures.Any(x => x == null || (task?.FindPathProcedureFromModuleScope(x.Name, x.ModuleName) == null));
        }

        // The node whose handler is attached to each shared command.
        static readonly Dictionary<CommandBarButton, NodeProgram> cmdSubscriber = new Dictionary<CommandBarButton, NodeProgram>();

        /// <summary>
        /// The command objects are shared between program nodes. The previous node's handler is
        /// detached before this node's is attached, so one click runs cmd_Click once, on the node
        /// that last built the menu.
        /// </summary>
        void AddCommandBarButton(CommandBarButton cmd, CommandBarContextPopup popup)
        {
            if (cmdSubscriber.TryGetValue(cmd, out NodeProgram previous))
            {
                cmd.ExecuteCommand -= previous.cmd_Click;
            }
            cmdSubscriber[cmd] = this;
            cmd.ExecuteCommand += cmd_Click;
            // Re-enables the command on every build; callers disable it afterwards where licence,
            // clipboard or multiselection rules apply.
            cmd.DefaultEnabled = true;

            // Remove-then-add keeps a single entry per command Id in the popup and places it at
            // the current position.
            if (popup.Controls.Contains(cmd.Id))
            {
                popup.Controls.Remove(cmd.Id);
            }
            popup.Controls.Add(cmd);
        }
        private void DisableCommandsForMultiselection(CommandBarContextPopup popup)
        {
            List<CommandBarControl> commandsContainer = new List<CommandBarControl>();
            for (int i = 0; i < popup.Controls.Count; i++)
            {
                CommandBarControl command = popup.Controls[i];
                // Matches rename, create path and paste by Id; CreateCommands adds all three as
                // CommandBarButton instances, so the cast below holds.
                if (command.Id == "Rbn_RenameModule_ID" || command.Id == "Rbn_CreatePath_ID" || command.Id == "Cmd_Paste_ID")
                {
                    commandsContainer.Add(command);
                }
            }
            foreach (var command in commandsContainer)
            {
                (command as CommandBarButton).DefaultEnabled = false;
            }
        }

        /// <summary>
        /// Wraps every command in one undo step named after the button caption. On an exception the
        /// step is rolled back and the error is logged. The step is ended in every case, after any
        /// rollback.
        /// </summary>
        void cmd_Click(object sender, EventArgs e)
        {
            CommandBarButton cmdBtn = sender as CommandBarButton;
            if (cmdBtn == null)
            {
                return;
            }
            WpfTreeView treeView = UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree._treeView;
            PPUndo.UndoStepStart(cmdBtn.Caption, false);
            try
            {
                switch (cmdBtn.Id)
                {
                    case "Cmd_DeleteModule_ID":

                        // Deletion goes ahead only on a Yes answer and when the tree exists. It
                        // then removes every selected program node, not just this one.
                        if (ShellTaskDialog.ShowMessage(ResManager.GetString("MSG_DELETE_CONFIRMATION"), ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.None) != DialogResult.Yes || treeView == null)
                        {
                            break;
                        }
                        List<WpfTreeNode> selectedNodes = treeView.TreeModel.GetSelectedObjects().Cast<WpfTreeNode>().ToList();
                        var length = selectedNodes.Count;
                        for (int j = 0; j < length; j++)
                        {
                            if (selectedNodes[j] is NodeProgram)
                            {
                                DeleteProgram(selectedNodes[j] as NodeProgram);
                            }
                        }
                        // The cleanup runs once after all programs are removed: unused targets are
                        // deleted, changed objects are filtered, the dirty state is updated, the
                        // browser is refreshed and the selection is cleared.
                        NodeHelper.DeleteUnusedTargets(UIManager.Instance.paintPathBrowser.SelectedPaintObjects);
                        PaintStation.Instance.FilterChangedObjects();
                        PaintStation.Instance.ActiveController.UpdateControllerDirtyState();
                        UIManager.Instance.RefreshProjectBrowser();
                        Selection.SelectedObjects.Clear();
                        break;
                    case "Rbn_RenameModule_ID":
                        treeView.RenameSelectedNode();
                        break;
                    case "Rbn_VisibleModule_ID":
                        // Flips the shared toggle's check and applies the new state to all
                        // selected programs.
                        cmdBtn.DefaultChecked = !cmdBtn.DefaultChecked;
                        ShowHideProgram(cmdBtn.DefaultChecked);
                        break;
                    case "Rbn_CreatePath_ID":
                        CreateEmptyPath();
                        break;
                    case "Cmd_Paste_ID":

                        PasteToClipboard.Paste();
                        PasteToClipboard.Cut();
                        break;
                }
            }
            catch (Exception ex)
            {
                PPUndo.UndoStepRollback();
                Helper.ErrorLog(ex);
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }

        private void CreateEmptyPath()
        {
            // Uses the active controller's first task. The path is named after the text of the
            // first selected tree node, and nothing is created when there is no task or no
            // selection.
            PaintTask pTask = PaintStation.Instance.ActiveController.Tasks.FirstOrDefault();
            List<WpfTreeNode> selectedNodes = UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree._treeView.TreeModel.GetSelectedObjects().Cast<WpfTreeNode>().ToList();

            if (pTask == null)
            {
                return;
            }

            if (selectedNodes.Count == 0)
            {
                return;
            }

            RsPathProcedure path = pTask.CreatePath(selectedNodes[0].Text, false);
            Selection.SelectedObjects.Clear();
            UIManager.Instance.RefreshProjectBrowser();
            // The selection is cleared again after the refresh, so the new path ends up as the
            // only selected object.
            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(path);
        }

        /// <summary>
        /// Reads the destination controller from the clicked button's Tag and asks for confirmation
        /// separately for each selected program. MirrorProgramBasedOnSelection is async void, so
        /// once it awaits, its exceptions are handled inside it and not by this catch.
        /// </summary>
        void btnMirror_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            try
            {
                PaintController originalController = PaintStation.Instance.ActiveController;
                PaintController destinationController = (sender as CommandBarButton).Tag as PaintController;
                if (destinationController == null)
                {
                    return;
                }
                List<WpfTreeNode> selectedNodes = UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree._treeView.TreeModel.GetSelectedObjects().Cast<WpfTreeNode>().ToList();
                foreach (var wpfTreeNode in selectedNodes)
                {
                    if (wpfTreeNode is NodeProgram)
                    {
                        NodeProgram program = wpfTreeNode as NodeProgram;
                        if (ShellTaskDialog.ShowMessage(string.Format(ResManager.GetString("QUESTION_MIRROR"), program.Text, destinationController.Name), ResManager.GetString("CONFIRM_MIRROR"), MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.Yes)
                        {
                            program.MirrorProgramBasedOnSelection(originalController, destinationController);
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }



        public void DeleteProgram(NodeProgram program)
        {
            // Path procedures are removed from the active station's active task, and only when
            // that task contains them.
            foreach (var element in program.RefProgram.PathCollection)
            {
                if (Station.ActiveStation.ActiveTask.PathProcedures.Contains(element.Path))
                {
                    Station.ActiveStation.ActiveTask.PathProcedures.Remove(element.Path);
                }
            }

            NodeTask NodeTask = program.Parent as NodeTask;
            // The program's entry in the parent controller's changed-object program files is keyed
            // by program name, and it is removed only when the node sits under a NodeTask.
            if (NodeTask != null && NodeTask.RefTask.ParentController.ChangedObject.ProgramFiles.ContainsKey(program.RefProgram.Name))
            {
                NodeTask.RefTask.ParentController.ChangedObject.ProgramFiles.Remove(program.RefProgram.Name);
            }
        }

        /// <summary>
        /// Applies visibility to every selected program node. Programs without child procedures are
        /// skipped entirely, including their icon.
        /// </summary>
        public void ShowHideProgram(bool show)
        {
            List<WpfTreeNode> selectedNodes = UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree._treeView.TreeModel.GetSelectedObjects().Cast<WpfTreeNode>().ToList();

            for (int i = 0; i < selectedNodes.Count; i++)
            {
                if (selectedNodes[i] is NodeProgram)
                {
                    NodeProgram program = selectedNodes[i] as NodeProgram;
                    if (program.Children.Count > 0)
                    {
                        foreach (var nodeProc in program.Children)
                        {
                            NodeProcedure nodeProcedure = nodeProc as NodeProcedure;
                            if (nodeProcedure != null)
                            {
                                // Descendant instructions are hidden or shown first, then the
                                // procedure's own path, and then the node is refreshed.
                                ShowHideNodeProcedure(show, nodeProcedure);

                                nodeProcedure.RefPath.Path.Visible = show;
                                nodeProcedure.UpdateTreeNode();
                            }
                        }
                        program.Image = !show
                            ? new BitmapImage(UIDef.ImageSource("RapidModule_Invisible", ".png"))
                            : new BitmapImage(UIDef.ImageSource("RapidModuleProgram", ".png"));
                    }
                }
            }
        }

        /// <summary>
        /// Walks two levels below a procedure. Strokes have their action, paint, brush and move
        /// children set, then the stroke's own path. Support nodes have their sequence instructions
        /// set through UIVisible, but only when the stroke has contents, and then their own path.
        /// Other child types are left unchanged.
        /// </summary>
        private void ShowHideNodeProcedure(bool show, NodeProcedure nodeProc)
        {
            foreach (var node in nodeProc.Children)
            {
                if (node is NodeStroke)
                {
                    NodeStroke nodeStroke = node as NodeStroke;

                    foreach (var nodeEementChild in nodeStroke.Children)
                    {
                        if (nodeEementChild is NodeAction)
                        {
                            (nodeEementChild as NodeAction).RefActionInst.Path.Path.Visible = show;
                        }
                        else if (nodeEementChild is NodePaintL)
                        {
                            (nodeEementChild as NodePaintL).RefMoveInst.Path.Path.Visible = show;
                        }
                        else if (nodeEementChild is NodeSetBrush)
                        {
                            (nodeEementChild as NodeSetBrush).RefActionInst.Path.Path.Visible = show;
                        }
                        else if (nodeEementChild is NodeMove)
                        {
                            (nodeEementChild as NodeMove).RefMoveInst.Path.Path.Visible = show;
                        }
                    }

                    nodeStroke.RefPathElement.Path.Path.Visible = show;
                }
                else if (node is NodeSupportInstructions)
                {
                    NodeSupportInstructions nodeStrokeSupport = node as NodeSupportInstructions;

                    if (nodeStrokeSupport.RefPathElement.PaintStrokeContents.Count > 0)
                    {
                        foreach (var node1 in nodeStrokeSupport.Children)
                        {
                            NodeSequence seqNode = node1 as NodeSequence;
                            if (seqNode != null)
                            {
                                seqNode.RefSequence.SequenceInstruction.UIVisible = show;
                            }
                        }
                    }
                    nodeStrokeSupport.RefPathElement.Path.Path.Visible = show;
                }
            }
        }

        /// <summary>
        /// The module file is the node text plus ".mod", for example "Door" gives "Door.mod",
        /// combined with each controller's ProgramsDirectory. File-watcher events stay off on both
        /// controllers for the whole operation, and finally turns them back on even on an early
        /// return or an error. Being async void, callers cannot await completion.
        /// </summary>
        public async void MirrorProgramBasedOnSelection(PaintController originController, PaintController destinationController)
        {
            try
            {
                var ftpClient = RemoteDistributionServices.Current;

                var moduleName = $"{Text}.mod";
                var originModulePath = Path.Combine(originController.ProgramsDirectory, moduleName);

                // Runs before any null check, so originController must not be null.
                originController.DisableFileWatcherEvents();
                if (destinationController != null)
                {
                    destinationController.DisableFileWatcherEvents();
                    var destinationModulePath = Path.Combine(destinationController.ProgramsDirectory, moduleName);

                    // A true result means a procedure-name clash. The mirror is abandoned after
                    // the user has seen the message.
                    if (ValidateMirrorOperation(originController, destinationController))
                        return;

                    Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_MIRROR_PROGRAM"), moduleName));

                    for (int i = 0; i < originController.Tasks.First().Programs.Count; i++)
                    {
                        PaintProgram Program = originController.Tasks.First().Programs[i];

                        if (Program.Name == Text)
                        {
                            // The origin module is downloaded to its local path before copying, so
                            // the copy reads the controller's current content.
                            var result = await originController.Tasks.First().SyncToHomeAsync(originModulePath, new List<string>(), SyncDirection.DownloadOnly);

                            if (result.Success)
                            {
                                PaintStation.Instance.MirrorProgram(ftpClient, originModulePath, destinationModulePath);
                                ProgramInfo destinationProgram = new ProgramInfo
                                {
                                    Controller = destinationController,
                                    ChangeType = ChangeType.Updated,
                                    ModulePath = destinationModulePath,
                                    Name = Program.Name,
                                };

                                // When the destination is online, the change is marked Added if
                                // the remote "programs" folder lacks the module and Updated
                                // otherwise. When offline it stays Updated.
                                if (destinationController.IsOnline && destinationController.PaintRemoteMachine != null)
                                {
                                    destinationProgram.ChangeType = destinationController.PaintRemoteMachine.FileServiceMc.FileExists(Path.Combine("programs", moduleName), false)
                                        ? ChangeType.Updated
                                        : ChangeType.Added;
                                }

                                var programsToDownload = new List<ProgramInfo> { destinationProgram };
                                await destinationController.UpdatePrograms(programsToDownload);
                                UIManager.Instance.paintPathBrowser.RefreshProjectTreeNodes();
                                Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_MIRROR_PROGRAM_COMPLETE"), moduleName));
                            }
                            else
                            {
                                // The error text is formatted from the second string argument of
                                // the first log message, followed by a generic failure warning.
                                Helper.OutputLog(LogMessageSeverity.Error, string.Format(result?.LogMessages[0].StringArguments[1], moduleName));
                                Helper.OutputLog(LogMessageSeverity.Warning, string.Format(ResManager.GetString("MSG_MIRROR_PROGRAM_FAILED"), moduleName));
                            }
                        }
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                // Both communication failures end the file service process instead of being
                // logged.
                Helper.ExitFileServiceProcess();
            }
            catch (CommunicationException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                if (destinationController != null)
                {
                    destinationController.EnableFileWatcherEvents();
                }
                originController.EnableFileWatcherEvents();
            }
        }

        /// <summary>
        /// Returns true when the mirror must be blocked. It collects the distinct procedure names
        /// in the origin's first task whose module name equals the node text, ignoring case. It
        /// then flags any procedure with the same name, ignoring case, in any module of the
        /// destination's first task. Example: "pathA" in module "Door" clashes with "PATHA" on the
        /// destination.
        /// </summary>
        private bool ValidateMirrorOperation(PaintController originController, PaintController destinationController)
        {
            List<string> moduleProcedures = new List<string>();
            List<string> unsupportedProcedures = new List<string>();
            var originalProcedures = originController.Irc5Controller.Tasks.First().PathProcedures;
            
            if (originalProcedures != null)
            {
                foreach (var path in originalProcedures)
                {
                    if (path.ModuleName.Equals(Text, StringComparison.InvariantCultureIgnoreCase) && !moduleProcedures.Contains(path.Name))
                    {
                        moduleProcedures.Add(path.Name);
                    }
                }
            }
            var destinationProcedures = destinationController.Irc5Controller.Tasks.First().PathProcedures;
            if (destinationProcedures != null)
            {
                foreach (var path in destinationProcedures)
                {
                    foreach (var recipe in moduleProcedures)
                    {
                        if (recipe.Equals(path.Name, StringComparison.InvariantCultureIgnoreCase) && !unsupportedProcedures.Contains(path.Name))
                        {
                            unsupportedProcedures.Add(path.Name);
                        }
                    }
                }
            }

            if (unsupportedProcedures.Count > 0)
            {
                UIHelper.ShowPPPMessageBox(string.Format(ResManager.GetString("MSG_MIRROR_NOT_POSSIBLE"), Text, destinationController.Name), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true, meaning the rename is refused, when the new module file already exists,
        /// when the parent is not a NodeTask, or when an error occurs. Otherwise it records newName
        /// to oldName in RenamedModules and returns false. Example: renaming "A" to "B" with no
        /// "B.mod" stores B→A and returns false.
        /// </summary>
        public bool UpdateModuleOnRename(string oldModuleName, string newModuleName)
        {
            try
            {
                NodeTask NodeTask = Parent as NodeTask;
                if (NodeTask != null)
                {
                    PaintController PaintController = NodeTask.RefTask.ParentController;

                    if (File.Exists(Path.Combine(PaintController.ProgramsDirectory, newModuleName + ".mod")))
                    {
                        return true;
                    }
                    // An earlier entry for the same new name is replaced, so each new name maps to
                    // the latest old name.
                    if (PaintController.RenamedModules.ContainsKey(newModuleName))
                    {
                        PaintController.RenamedModules.Remove(newModuleName);
                    }
                    PaintController.RenamedModules.Add(newModuleName, oldModuleName);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return true;
            }
            return true;
        }
    }
}
