/*
 * Shows, per paint controller in the station, the brush, index, alias and module files changed in
 * the design environment as a two-level tree, lets the user tick files, and sends the ticked files
 * to the real controller. LoadModifiedFiles rebuilds the whole tree model from each controller's
 * DistributionObject, and RefreshUI wraps it to carry ticks across the rebuild by controller ID
 * and file name. Ticking is allowed only for online controllers whose feature mode is Premium or
 * ShopFloorSpecific, and connection-state events keep icons and checkboxes current. Button_Click
 * runs Distribute per online controller with a 10 second wait, then reloads; Close detaches every
 * handler.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Transfer
{
    #region using declarations

    using global::RobotStudio.API.Internal;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudio.UI;
    using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
    using DRAVEVIO.Robotics.RobotStudioPaint.Common;
    using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
    using DRAVEVIO.Robotics.RobotStudioPaint.UAS;

    #endregion

    /// <summary>
    /// Interaction logic for UCTransfer.xaml
    /// </summary>
    public partial class UCTransfer
    {

        #region Private Members

        /// <summary>
        /// Tree shown in tvModifiedFiles, replaced by a new instance on every LoadModifiedFiles
        /// call. Its root's children are controller TransferElements and their children are file
        /// TransferElements; every traversal in this class relies on exactly these two levels.
        /// </summary>
        private WpfTreeModel model;
        /// <summary>
        /// Fixed at construction to ChangeLog.txt inside the plant structure directory;
        /// btnViewLog_OnClick checks again that it exists before opening it.
        /// </summary>
        private readonly string logFilePath;

        #endregion

        #region Public Properties

        #region DependencyProperty

        /// <summary>
        /// Header text for the included column, filled from resources in SetControlText; because
        /// DataContext is this instance, bindings in the markup resolve against this property and
        /// its two siblings.
        /// </summary>
        public static readonly DependencyProperty IncludedColumnHeaderProperty = DependencyProperty.Register(
        "IncludedColumnHeader", typeof(string), typeof(UCTransfer));
        public string IncludedColumnHeader
        {
            get { return (string)this.GetValue(IncludedColumnHeaderProperty); }
            set { this.SetValue(IncludedColumnHeaderProperty, value); }
        }

        public static readonly DependencyProperty ChangeTypeColumnHeaderProperty = DependencyProperty.Register(
      "ChangeTypeColumnHeader", typeof(string), typeof(UCTransfer));
        public string ChangeTypeColumnHeader
        {
            get { return (string)this.GetValue(ChangeTypeColumnHeaderProperty); }
            set { this.SetValue(ChangeTypeColumnHeaderProperty, value); }
        }

        public static readonly DependencyProperty AnalyzeColumnHeaderProperty = DependencyProperty.Register(
        "AnalyzeColumnHeader", typeof(string), typeof(UCTransfer));

        public string AnalyzeColumnHeader
        {
            get { return (string)this.GetValue(AnalyzeColumnHeaderProperty); }
            set { this.SetValue(AnalyzeColumnHeaderProperty, value); }
        }
        #endregion


        /// <summary>
        /// Check for the shop floor specific licence availability
        /// </summary>
        /// <param name="controller"></param>
        /// <returns>is shop floor specific licence available</returns>
        private static bool IsShopFloorSpecificLicenceAvailable(PaintController controller)
        {
            // Any feature mode other than Premium or ShopFloorSpecific yields false, which keeps
            // checkboxes disabled and, for an online controller, shows a warning in
            // SetControllerConnectionIcon. GetFeatureMode is queried once per comparison.
            return UIManager.Instance.GetFeatureMode(controller).Equals(FeatureMode.Premium)
                   || UIManager.Instance.GetFeatureMode(controller).Equals(FeatureMode.ShopFloorSpecific);
        }

        #endregion

        #region Constructor

        public UCTransfer()
        {
            // InitializeComponent must come first because LoadModifiedFiles and SetControlText use
            // tvModifiedFiles, btnTransfer, gbComments and other named elements it creates.
            InitializeComponent();
            // The tree is built before DataContext and the header texts are set, so the controller
            // and file nodes exist when the bindings first resolve.
            LoadModifiedFiles();
            DataContext = this;
            SetControlText();
            string designEnvironmentDirectory = AppConfiguration.PlantStructureDirectory;
            // Computed once; a log file created later is still found by btnViewLog_OnClick, but
            // the button's enabled state set on the next line is not updated afterwards.
            logFilePath = System.IO.Path.Combine(designEnvironmentDirectory, "ChangeLog.txt");
            btnViewLog.IsEnabled = File.Exists(logFilePath);
            // Kept in step with the theme by VisualStyle_ThemeChanged, which SetControlText
            // subscribes.
            this.Background = UIHelper.GetRSBackGroundColor();
            // Unsubscribing before subscribing avoids adding the same handlers twice on this
            // instance. Close unsubscribes them again.
            UnsubscribeEvents();
            SubscribeEvents();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Free text typed by the user; DistributeFiles copies it to
        /// DistributionManager.Instance.Comment before any transfer, and Button_Click resets it to
        /// empty once the transfer and reload are done.
        /// </summary>
        public string Comments
        {
            get { return (string)this.GetValue(CommentsProperty); }
            set { this.SetValue(CommentsProperty, value); }
        }

        public static readonly DependencyProperty CommentsProperty = DependencyProperty.Register(
          "Comments", typeof(string), typeof(UCTransfer));

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the control text
        /// </summary>
        private void SetControlText()
        {
            txtTransferHeader.Text = ResManager.GetString("TXT_TRANSFER_CONFIGURATION");
            btnRefresh.Content = ResManager.GetString("BTN_REFRESH_TEXT");
            tvModifiedFiles.FirstColumnHeader = ResManager.GetString("COLUMN_HEADER_NAME");
            IncludedColumnHeader = ResManager.GetString("COLUMN_HEADER_INCLUDED");
            ChangeTypeColumnHeader = ResManager.GetString("COLUMN_HEADER_CHANGE_TYPE");
            AnalyzeColumnHeader = ResManager.GetString("COLUMN_HEADER_ANALYZE");
            gbComments.Header = ResManager.GetString("TXT_COMMENTS");
            btnViewLog.Content = ResManager.GetString("BTN_VIEW_LOG");
            btnTransfer.Content = ResManager.GetString("RIBBON_GROUP_TRANSFER");
            btnClose.Content = ResManager.GetString("BTN_CLOSE");
            // Subscribed here rather than in SubscribeEvents; SetControlText runs only from the
            // constructor, and Close is the place that removes it.
            UIEnvironment.VisualStyle.ThemeChanged += this.VisualStyle_ThemeChanged;
        }

        /// <summary>
        /// Change the transfer panel background to updated theme background
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event args</param>
        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            // Reapplies the same background colour lookup used in the constructor so the pane
            // follows the new theme.
            this.Background = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>Gets the checked files count.</summary>
        private int GetCheckedFilesCount()
        {
            // Counts only second-level nodes, so controller nodes never add to the total. A null
            // IsChecked (indeterminate) counts as unchecked. Example: controller A has files with
            // ticks true, false, true and controller B has one file with null, giving a count of
            // 2.
            int checkedFilesCount = 0;
            foreach (WpfTreeNode node in ((WpfTreeNode)model.Root).Children)
            {
                foreach (WpfTreeNode childNode in node.Children)
                {
                    // Children that are not TransferElements are skipped by the as-cast rather
                    // than throwing.
                    TransferElement te = childNode as TransferElement;
                    if (te != null)
                    {
                        if (te.IsChecked != null)
                            if (te.IsChecked.Value)
                            {
                                checkedFilesCount++;
                            }
                    }
                }
            }
            return checkedFilesCount;

        }
        /// <summary>
        /// Subscribe for events.
        /// </summary>
        private void SubscribeEvents()
        {
            // Pairs with UnsubscribeEvents; the constructor calls that first and Close calls it
            // again, so one instance holds at most one copy of each handler.
            UIManager.Instance.ControllerAdded += Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved += Instance_ControllerRemoved;
        }

        /// <summary>
        /// Unsubscribe for events.
        /// </summary>
        private void UnsubscribeEvents()
        {
            UIManager.Instance.ControllerAdded -= Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved -= Instance_ControllerRemoved;
        }

        /// <summary>
        /// Event gets triggered after a controller is removed.
        /// </summary>
        /// <param name="rsIrc5Controller">controller</param>
        private void Instance_ControllerRemoved(RsIrc5Controller rsIrc5Controller)
        {
            // With no controllers left there is nothing to transfer, so the pane closes itself,
            // which also detaches every event handler, instead of rebuilding an empty tree.
            if (PaintStation.Instance.Controllers.Count <= 0)
            {
                this.Close();
                return;
            }

            // Rebuilds the tree so the remaining controllers are shown while ticks already made on
            // them are kept.
            RefreshUI();

        }

        /// <summary>
        /// Event gets triggered after a controller is added.
        /// </summary>
        /// <param name="rsIrc5Controller">controller</param>
        private void Instance_ControllerAdded(RsIrc5Controller rsIrc5Controller)
        {
            // A new controller may bring changed files of its own, so the tree is rebuilt while
            // existing ticks are preserved.
            RefreshUI();
        }


        /// <summary>
        /// Loads the files that are modified in design environment and are required to get transferred to real rc
        /// </summary>
        private void LoadModifiedFiles()
        {
            try
            {
                // A fresh model discards all tick state held in the old nodes; RefreshUI snapshots
                // the ticks before calling this to restore them afterwards.
                model = new WpfTreeModel();
                tvModifiedFiles.TreeModel = model;

                foreach (var virtualController in PaintStation.Instance.Controllers)
                {
                    // The handler is removed for every controller and added back below only for
                    // those with changed files, so repeated loads never stack handlers and
                    // controllers without changes receive no icon updates.
                    virtualController.RcConnectionStateChanged -= controller_RcConnectionStateChanged;
                    bool isAnyFileChanged = false;

                    //Create node with respective controller image.
                    TransferElement controllerNode = new TransferElement
                    {
                        Text = virtualController.Name,
                        Controller = virtualController,
                        IsControllerNode = true,
                        StartExpanded = true,
                        IsChecked = false,
                    };

                    // Brush files are grouped first; the same variable is reused for the index,
                    // alias and module headers below, and each file node keeps a reference to the
                    // header it was created with.
                    WpfTreeHeader header = new WpfTreeHeader(ResManager.GetString("HEADER_BRUSH_FILES"), 0, null);

                    if (virtualController.DistributionObject.BrushFiles != null &&
                        virtualController.DistributionObject.BrushFiles.Count > 0)
                    {
                        // AddNodes compares this header's text with the brush header resource and
                        // gives these nodes the ".bt" extension.
                        AddNodes(virtualController.DistributionObject.BrushFiles, controllerNode, header);
                        isAnyFileChanged = true;
                    }

                    // The index, alias and module groups are only considered when ChangedFiles
                    // exists; AddNodes then skips any of the three dictionaries that is null or
                    // empty, so only non-empty groups get nodes.
                    if (virtualController.DistributionObject.ChangedFiles != null)
                    {
                        if (virtualController.DistributionObject.ChangedFiles.ProgramFiles.Count > 0 ||
                            virtualController.DistributionObject.ChangedFiles.AliasFiles.Count > 0 ||
                            virtualController.DistributionObject.ChangedFiles.IndexFiles.Count > 0)
                        {
                            // Index files are added before alias and module files, which sets
                            // their order under the controller node.
                            header = new WpfTreeHeader(ResManager.GetString("HEADER_INDEX_FILES"), 0, null);
                            AddNodes(virtualController.DistributionObject.ChangedFiles.IndexFiles, controllerNode, header);
                            header = new WpfTreeHeader(ResManager.GetString("HEADER_ALIAS_FILES"), 0, null);
                            AddNodes(virtualController.DistributionObject.ChangedFiles.AliasFiles, controllerNode, header);
                            header = new WpfTreeHeader(ResManager.GetString("HEADER_MODULE_FILES"), 0, null);
                            AddNodes(virtualController.DistributionObject.ChangedFiles.ProgramFiles, controllerNode, header);
                            isAnyFileChanged = true;
                        }
                    }

                    // A controller with no changed brush or program-related files is left out of
                    // the tree entirely, so SetControllerConnectionIcon and the tick-restore in
                    // RefreshUI never see it.
                    if (isAnyFileChanged)
                    {
                        //Subscribe to the ConnectionStateChanged event
                        virtualController.RcConnectionStateChanged += controller_RcConnectionStateChanged;

                        // Same rule that SetControllerConnectionIcon applies later: licensed
                        // feature mode and an online controller are both required.
                        controllerNode.CheckBoxEnabled = IsShopFloorSpecificLicenceAvailable(virtualController) && virtualController.IsOnline;

                        //Add the controller node to the tree model
                        ((WpfTreeNode)model.Root).Children.Add(controllerNode);

                        //Set the controller connection state icons
                        SetControllerConnectionIcon(virtualController);

                    }
                }

                // If there is no changed file in any of the controller then disable transfer and comment button.
                btnTransfer.IsEnabled = this.gbComments.IsEnabled = GetCheckedFilesCount() > 0;
            }
            catch (Exception ex)
            {
                // Any failure during the build is logged and swallowed, leaving the tree with
                // whatever controller nodes were added before the exception.
                Helper.ErrorLog(ex);
            }
        }



        /// <summary>
        /// After virtual controller connection state changes sets the corresponding
        /// icon to the node in the tree model and enable/disable the check box.
        /// </summary>
        /// <param name="sender">The controller</param>
        /// <param name="isConnected">State of the virtual controller</param>
        private void controller_RcConnectionStateChanged(PaintController sender, bool isConnected)
        {
            // Reacts for any controller that had changes at load time; the isConnected flag is not
            // used because the controller's own IsOnline is read instead.
            SetControllerConnectionIcon(sender);
        }

        /// <summary>
        /// Sets the icon to the node in tree model according to the controller
        /// connection and Ip address state and enable/disable the check box.
        /// </summary>
        /// <param name="controller">The controller</param>
        private void SetControllerConnectionIcon(PaintController controller)
        {
            var modelRoot = (WpfTreeNode)model.Root;
            // Matches by controller ID; a controller not in the tree (no changed files) leaves
            // FirstOrDefault with null and the method does nothing.
            TransferElement controllerElement = modelRoot.Children.Cast<TransferElement>().FirstOrDefault(cntrl => cntrl.Controller.ID == controller.ID);
            if (controllerElement == null)
                return;
            // Reset first so a warning from an earlier state does not linger; each branch below
            // decides whether it shows again.
            controllerElement.ShowWarning = false;
            string imageURI = string.Empty;
            IPAddress ipAddress;
            IPAddress.TryParse(controller.LinkControllerIP, out ipAddress);

            //Checks for the controller IP address validity
            if (ipAddress == null)
            {
                controllerElement.ShowWarning = true;
                controllerElement.Text = controller.Name;
                imageURI = @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/paint_controller_on16.png";
                controllerElement.WarningText = string.Format(ResManager.GetString("TOOLTIP_NO_MAPPING_EXISTS"), controller.Name);
            }
            else if (controller.IsOnline)
            {
                // Online case: the name gets a connected suffix and the tooltip text; a warning
                // appears only when the feature mode is not licensed for shop floor use.
                controllerElement.Text = controller.Name + " " + ResManager.GetString("MSG_CONNECTED");
                imageURI = @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/vc_connected_to_rc_8.png";
                controllerElement.ToolTip = string.Format(ResManager.GetString("TOOLTIP_CONTROLLER_ONLINE"), controller.Name);

                if (!IsShopFloorSpecificLicenceAvailable(controller))
                {
                    controllerElement.ShowWarning = true;
                    controllerElement.WarningText = string.Format("{0},{1}", ResManager.GetString("MSG_FEATURE_DISABLE"), ResManager.GetString("MSG_SHOPFLOOR_FULL_FEATURES_NOT_AVAILABLE"));
                }
            }
            else
            {
                // Offline case always shows a warning with the offline tooltip text.
                controllerElement.ShowWarning = true;
                controllerElement.Text = controller.Name + " " + ResManager.GetString("MSG_DISCONNECTED");
                imageURI = @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/paint_controller_disconnected16.png";
                controllerElement.WarningText = string.Format(ResManager.GetString("TOOLTIP_CONTROLLER_OFFLINE"), controller.Name);
            }

            controllerElement.Image = UIHelper.GetImage(imageURI);
            // Checkbox and expansion depend only on licence and online state, not on the address
            // check above, and the same value is pushed to every file node under this controller.
            controllerElement.CheckBoxEnabled = IsShopFloorSpecificLicenceAvailable(controller) && controller.IsOnline;
            controllerElement.StartExpanded = IsShopFloorSpecificLicenceAvailable(controller) && controller.IsOnline;

            foreach (TransferElement childNode in controllerElement.Children.Cast<TransferElement>())
            {
                childNode.CheckBoxEnabled = IsShopFloorSpecificLicenceAvailable(controller) && controller.IsOnline;
            }
        }

        /// <summary>
        /// Adds the nodes a/c to the controller to the tree view
        /// </summary>
        /// <param name="changedFiles">changed files</param>
        /// <param name="controllerNode">controller node</param>
        /// <param name="header">tree view header</param>
        private static void AddNodes(Dictionary<string, ChangeInfo> changedFiles, TransferElement controllerNode, WpfTreeHeader header)
        {
            // Null or empty dictionaries add no nodes. The extension is picked by matching header
            // text against resource strings: module headers give ".mod", brush headers ".bt", and
            // index and alias headers none. Example: key "Main" under the module header gets
            // FileName "Main.mod" and Text "Main".
            if (changedFiles != null && changedFiles.Count > 0)
            {
                string extension = string.Empty;
                string imageURI;

                if (header.Text.Equals(ResManager.GetString("HEADER_MODULE_FILES")))
                {
                    extension = ".mod";
                }
                else if (header.Text.Equals(ResManager.GetString("HEADER_BRUSH_FILES")))
                {
                    extension = ".bt";
                }


                foreach (KeyValuePair<string, ChangeInfo> fileChange in changedFiles)
                {
                    ChangeInfo fileChangeInfo = fileChange.Value;

                    TransferElement fileNode =
                        new TransferElement
                        {
                            FileName =
                                !string.IsNullOrEmpty(extension)
                                    ? fileChange.Key + extension
                                    : fileChange.Key,
                            Text = fileChange.Key,
                            Controller = controllerNode.Controller,
                            ChangeType = fileChangeInfo.Type.ToString(),
                            Header = header,
                            IsChecked = false,
                            CheckBoxEnabled =
                                IsShopFloorSpecificLicenceAvailable(controllerNode.Controller) && controllerNode.Controller.IsOnline
                        };

                    // The lookup uses FileName with the extension appended, so module and brush
                    // comparisons are keyed by the full file name.
                    fileNode.ComparisonResult = FileDifference.GetTransferAction(controllerNode.Controller, fileNode.FileName);

                    // Module files use program-module icons and all other groups use document
                    // icons; each set has a variant for added, deleted and edited files plus a
                    // plain one for any other change type.
                    if (extension == ".mod")
                    {
                        if (fileChangeInfo.Type == ChangeType.Added)
                        {
                            imageURI =
                                @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/RapidModuleProgram_add.png";
                        }
                        else if (fileChangeInfo.Type == ChangeType.Deleted)
                        {
                            imageURI =
                                @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/RapidModuleProgram_delete.png";
                        }
                        else if (fileChangeInfo.Type == ChangeType.Edit)
                        {
                            imageURI =
                                @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/RapidModuleProgram_edit.png";
                        }
                        else
                        {
                            imageURI =
                                @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/RapidModuleProgram.png";
                        }
                    }
                    else
                    {
                        if (fileChangeInfo.Type == ChangeType.Added)
                        {
                            imageURI =
                                @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/DocumentTextNew.png";
                        }
                        else if (fileChangeInfo.Type == ChangeType.Deleted)
                        {
                            imageURI =
                                @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/DocumentTextError.png";
                        }
                        else if (fileChangeInfo.Type == ChangeType.Edit)
                        {
                            imageURI =
                                @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/DocumentTextEdit.png";
                        }
                        else
                        {
                            imageURI =
                                @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/DocumentText.png";
                        }
                    }

                    if (!string.IsNullOrEmpty(imageURI))
                    {
                        fileNode.Image = UIHelper.GetImage(imageURI);
                    }

                    controllerNode.Children.Add(fileNode);
                }
            }
        }

        private void btnCompare_OnClick(object sender, RoutedEventArgs e)
        {
            // Resolves the row's data item from the clicked element; clicks that do not map to a
            // TransferElement do nothing.
            TransferElement fileObject = this.tvModifiedFiles.GetObjectFromElement(sender as DependencyObject) as TransferElement;
            if (fileObject != null)
            {
                string leftFilePath, rightFilePath;
                // The element decides which two paths to compare; both files are then read fully
                // into memory.
                fileObject.GetFilePathsForComparison(out leftFilePath, out rightFilePath);

                string design = File.ReadAllText(leftFilePath);
                string realRC = File.ReadAllText(rightFilePath);

                string leftFileTitle = string.Format(ResManager.GetString("MSG_LEFTDIFFWINDOW_CAPTION"), fileObject.FileName);
                string rightFileTitle = string.Format(ResManager.GetString("MSG_RIGHTDIFFWINDOW_CAPTION"), fileObject.FileName);

                // The left text and caption come from the left path, the right text and caption
                // from the right path, in that order.
                UIHelper.ShowDifferenceWindow(leftFileTitle, design, rightFileTitle, realRC, "PaintingTab");
            }
        }

        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            //As a work around to display the check box correctly this code re-draws the update.
            tvModifiedFiles.TreeModel = null;
            // After the model is reassigned, the transfer button and comments group follow the new
            // checked-file count.
            tvModifiedFiles.TreeModel = model;

            // If there is no changed file selected then disable transfer button.
            btnTransfer.IsEnabled = this.gbComments.IsEnabled = GetCheckedFilesCount() > 0;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshUI();
        }

        /// <summary>
        /// Preserve the checked selection before refreshing the UI
        /// </summary>
        private void RefreshUI()
        {
            // Captured from the old model before it is replaced; only each node's Controller.ID
            // and FileName are used later to find matches.
            List<TransferElement> checkedNodes = GetCheckedNodes();
            // LoadModifiedFiles unsubscribes RcConnectionStateChanged for each controller and
            // subscribes it again for each controller with changes.
            LoadModifiedFiles();
            // A tick is restored only when the same controller ID and file name appear in the new
            // tree. Example: ticked "Main.mod" on controller A before refresh is ticked again if A
            // still lists Main.mod; a file that disappeared simply drops out, and newly listed
            // files stay unticked.
            foreach (WpfTreeNode controller in ((WpfTreeNode)model.Root).Children)
            {
                TransferElement controllerNode = controller as TransferElement;
                foreach (WpfTreeNode checkedFiles in controllerNode.Children)
                {
                    TransferElement fileNode = checkedFiles as TransferElement;
                    if (checkedNodes.Exists(checkedNode => checkedNode.Controller.ID == controllerNode.Controller.ID
                                                          && checkedNode.FileName == fileNode.FileName) && fileNode != null)
                    {
                        fileNode.IsChecked = true;
                        // The comparison result is recomputed for restored nodes so it reflects
                        // the state at refresh time.
                        fileNode.ComparisonResult = FileDifference.GetTransferAction(controllerNode.Controller, fileNode.FileName);
                    }
                }
            }

            // Reevaluated after restoring ticks, since LoadModifiedFiles left both controls
            // disabled.
            btnTransfer.IsEnabled = this.gbComments.IsEnabled = GetCheckedFilesCount() > 0;
        }

        /// <summary>
        /// Get checked nodes
        /// </summary>
        /// <returns></returns>
        private List<TransferElement> GetCheckedNodes()
        {
            // Same two-level walk as GetCheckedFilesCount, but it returns the ticked file nodes
            // themselves and uses direct casts on the controller level.
            List<TransferElement> checkedNodes = new List<TransferElement>();
            foreach (WpfTreeNode node in ((WpfTreeNode)model.Root).Children)
            {
                foreach (WpfTreeNode childNode in ((TransferElement)node).Children)
                {
                    TransferElement te = childNode as TransferElement;
                    if (te.IsChecked != null)
                        if (te.IsChecked.Value)
                        {
                            checkedNodes.Add(te);
                        }
                }
            }

            return checkedNodes;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Transfer first, then rebuild from the controllers' current distribution data; the
            // rebuilt nodes start unticked, so no selection survives a transfer.
            DistributeFiles();
            LoadModifiedFiles();
            this.Comments = string.Empty;
        }

        private void DistributeFiles()
        {
            try
            {
                // The wait cursor covers the whole loop, and the finally block restores it even if
                // an exception escapes.
                Mouse.OverrideCursor = Cursors.Wait;
                DistributionManager.Instance.Comment = Comments;
                // Controllers are handled one after another on the calling thread, each blocking
                // for up to the timeout. Example: three online controllers that all hang keep the
                // UI waiting about 30 seconds.
                foreach (WpfTreeNode node in ((WpfTreeNode)model.Root).Children)
                {
                    TransferElement controllerNode = node as TransferElement;
                    if (controllerNode != null)
                    {
                        PaintController controller = controllerNode.Controller;
                        // Offline controllers are skipped silently even if files under them were
                        // ticked.
                        if (controller != null && controller.IsOnline)
                        {
                            CancellationTokenSource tokenSource = new CancellationTokenSource();
                            CancellationToken token = tokenSource.Token;
                            const int timeOut = 10000; // timeout for file service transfer operation is 10 Seconds.

                            // Distribute runs on a thread-pool task; Wait returns false when the
                            // 10000 ms limit passes first.
                            if (!Task.Factory.StartNew(() =>
                            {
                                this.Distribute(controllerNode);
                            }, token).Wait(timeOut, token))
                            {
                                Helper.OutputLog(LogMessageSeverity.Warning, controller.Name, ResManager.GetString("MSG_FILES_NOT_TRANSFERRED"));
                                Helper.OutputLog(LogMessageSeverity.Warning, controller.Name, string.Format(ResManager.GetString("MSG_DISTRIBUTION_INCOMPLETE")));
                                // Task cancellation is cooperative and Distribute gets no token,
                                // so this does not stop a task already running; the process exit
                                // on the next line is the action taken against it.
                                tokenSource.Cancel();
                                Helper.ExitFileServiceProcess();
                            }
                        }
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                // CommunicationObjectFaultedException derives from CommunicationException, so it
                // must be caught first; both shut down the file service process, while the general
                // catch below only logs.
                Helper.ExitFileServiceProcess();
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_FILES_NOT_TRANSFERRED"));
            }
            catch (CommunicationException)
            {
                Helper.ExitFileServiceProcess();
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_FILES_NOT_TRANSFERRED"));
            }
            catch (Exception)
            {
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_FILES_NOT_TRANSFERRED"));
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

        }

        /// <summary>
        /// Distribute the program and brush files
        /// </summary>
        /// <param name="controllerNode"></param>
        public void Distribute(TransferElement controllerNode)
        {
            // Ticked file nodes of one controller are sorted into buckets by comparing their
            // header text with the header resources, then each non-empty bucket is sent in the
            // order modules, index, alias, brush, with a success or failure message per bucket.
            try
            {
                PaintController controller = controllerNode.Controller;
                List<TransferElement> syncModules = new List<TransferElement>();
                List<TransferElement> brushFiles = new List<TransferElement>();
                List<TransferElement> aliasFiles = new List<TransferElement>();
                List<TransferElement> indexFiles = new List<TransferElement>();

                foreach (WpfTreeNode node in controllerNode.Children)
                {
                    TransferElement fileNode = node as TransferElement;
                    if (fileNode != null)
                    {
                        if (fileNode.IsChecked != null)
                        {
                            if (fileNode.IsChecked.Value)
                            {
                                // The module test is a separate if, while index, alias and brush
                                // form an else-if chain; a node lands in at most one of the latter
                                // three.
                                if (fileNode.Header.Text.Equals(ResManager.GetString("HEADER_MODULE_FILES")))
                                {
                                    syncModules.Add(fileNode);
                                }
                                if (fileNode.Header.Text.Equals(ResManager.GetString("HEADER_INDEX_FILES")))
                                {
                                    indexFiles.Add(fileNode);
                                }
                                else if (fileNode.Header.Text.Equals(ResManager.GetString("HEADER_ALIAS_FILES")))
                                {
                                    aliasFiles.Add(fileNode);
                                }
                                else if (fileNode.Header.Text.Equals(ResManager.GetString("HEADER_BRUSH_FILES")))
                                {
                                    brushFiles.Add(fileNode);
                                }
                            }
                        }
                    }
                }

                // Module, index and alias transfers need ChangedFiles; brush transfer below only
                // needs BrushFiles.
                if (controller.DistributionObject.ChangedFiles != null)
                {
                    if (syncModules.Any())
                    {
                        if (DistributionManager.Instance.DistributeProgramFiles(controller, syncModules))
                        {
                            Helper.OutputLog(LogMessageSeverity.Information, controller.Name, string.Format(ResManager.GetString("MSG_TRANSFER_MODULES_SUCCESS"), controller.Name));
                        }
                        else
                        {
                            Helper.OutputLog(LogMessageSeverity.Error, controller.Name, string.Format(ResManager.GetString("MSG_TRANSFER_MODULES_FAILED"), controller.Name));
                        }
                    }

                    if (indexFiles.Any())
                    {
                        // Unlike the other calls, no list of nodes is passed, so ticking any one
                        // index file triggers this call for the controller as a whole.
                        if (DistributionManager.Instance.DistributeIndexFiles(controller))
                        {
                            Helper.OutputLog(LogMessageSeverity.Information, controller.Name, string.Format(ResManager.GetString("MSG_TRANSFER_INDEX_FILES_SUCCESS"), controller.Name));
                        }
                        else
                        {
                            Helper.OutputLog(LogMessageSeverity.Error, controller.Name, string.Format(ResManager.GetString("MSG_TRANSFER_INDEX_FILES_FAILED"), controller.Name));
                        }
                    }

                    if (aliasFiles.Any())
                    {
                        if (DistributionManager.Instance.DistributeMapFiles(controller, aliasFiles))
                        {
                            Helper.OutputLog(LogMessageSeverity.Information, controller.Name, string.Format(ResManager.GetString("MSG_TRANSFER_MAP_FILES_SUCCESS"), controller.Name));
                        }
                        else
                        {
                            Helper.OutputLog(LogMessageSeverity.Error, controller.Name, string.Format(ResManager.GetString("MSG_TRANSFER_MAP_FILES_FAILED"), controller.Name));
                        }
                    }
                }

                if (controller.DistributionObject.BrushFiles != null && brushFiles.Any())
                {
                    if (DistributionManager.Instance.DistributeBrushFiles(controller, brushFiles))
                    {
                        Helper.OutputLog(LogMessageSeverity.Information, controller.Name, string.Format(ResManager.GetString("MSG_TRANSFER_BRUSH_FILES_SUCCESS"), controller.Name));
                    }
                    else
                    {
                        Helper.OutputLog(LogMessageSeverity.Error, controller.Name, string.Format(ResManager.GetString("MSG_TRANSFER_BRUSH_FILES_FAILED"), controller.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception aborts the remaining buckets for this controller, logs it, and
                // shuts down the file service process.
                Helper.ErrorLog(ex);
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_FILES_NOT_TRANSFERRED"));
                Helper.ExitFileServiceProcess();
            }
        }
        #endregion

        /// <summary>
        /// Transfer Closing part 
        /// </summary>
        /// <param name="sender">Source Control</param>
        /// <param name="e">Routed Event Args</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Shares Close with the controller-removed handler so every exit path detaches the
            // same handlers.
            this.Close();
        }

        /// <summary>
        /// Closes the transfer pane and unsubscribe the theme change event from the Rs Environment.
        /// </summary>
        private void Close()
        {
            // The theme handler and the controller events are detached here.
            UIEnvironment.VisualStyle.ThemeChanged -= this.VisualStyle_ThemeChanged;
            // Removing connection handlers from every controller, including ones never subscribed,
            // is harmless because removing an absent delegate does nothing.
            UnsubscribeEvents();
            foreach (var virtualController in PaintStation.Instance.Controllers)
            {
                virtualController.RcConnectionStateChanged -= controller_RcConnectionStateChanged;
            }
            // The pane is closed only after all handlers are detached, so no further events reach
            // this instance.
            UIManager.Instance.CloseRightTWControl();
        }
        
        private void btnViewLog_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checked again at click time because the file can be removed after the button was
                // enabled; any failure starting the process is logged rather than shown.
                if (File.Exists(logFilePath))
                {
                    Process.Start(new ProcessStartInfo { FileName = logFilePath });
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
    }
}
