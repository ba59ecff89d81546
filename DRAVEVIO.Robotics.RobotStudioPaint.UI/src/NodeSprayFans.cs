/*
 * Provides a single root tree node that groups spray fan table nodes in the paint panel browser
 * and offers a context menu command to create a new table. Creating a table takes a free default
 * name, asks the paint station to create the CSV, adds a child node, stores the file as a station
 * project document and opens a details control. The node keeps the most recently created child,
 * the open details control and the tree model whose expanded-node changes it follows. Those event
 * subscriptions are removed when the details control closes or before another control is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Windows;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using RobotStudio.API;
using RobotStudio.API.Internal;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// This is a node to display the spray fan tree
    /// </summary>
    public sealed class NodeSprayFans : PanelBrowserNode
    {
        /// <summary>
        /// Shared by every instance and keyed by command id, so a later reason for the same id
        /// overwrites the earlier one.
        /// </summary>
        private static readonly Dictionary<string, string> CmdId2DisableReason = new Dictionary<string, string>();
        /// <summary>
        /// Set to a new GUID on each construction, so a node rebuilt after ClearInstance reports a
        /// different UID.
        /// </summary>
        private string uid;
        private static volatile NodeSprayFans instance;
        private static readonly object SyncRoot = new Object();
        /// <summary>
        /// The spray fan node most recently created through the context menu; the close and tree
        /// expansion handlers act on this node.
        /// </summary>
        private NodeSprayFan nodeSprayFan;

        /// <summary>
        /// Only assigned once a details control has been shown, and used to detach the expansion
        /// handler later.
        /// </summary>
        private WpfTreeModel panelTreeModel = null;
        private UCSprayFanDetails control = null;

        private NodeSprayFans()
        {
            // Runs before Text and Header are set, so the drag-drop flags and folder image are in
            // place first.
            Init();

            Text = ResManager.GetString("MSG_SPRAY_FANS");
            WpfTreeHeader header = new WpfTreeHeader(ResManager.GetString("MSG_SPRAY_FAN_HEADER"), 0, null);
            Header = header;

            uid = Guid.NewGuid().ToString();
        }


        private string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Null or empty values are ignored and the previous text is kept, for example when
                // a resource string is missing.
                if (!String.IsNullOrEmpty(value))
                    base.Text = value;
            }
        }

        internal override string UID { get { return uid; } }

        public override PanelNodeType Type { get { return PanelNodeType.SprayFans; } }

        public static NodeSprayFans Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the node exists, and
                // the inner check stops two threads that both saw null from each building a node.
                if (instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (instance == null)
                            instance = new NodeSprayFans();
                    }
                }
                return instance;
            }
        }

        protected override void Init()
        {
            base.Init();
            InitDragDropProperties();
            UpdateTreeNodeImage();
        }

        protected override void InitDragDropProperties()
        {
            // The root folder can neither be dragged nor receive drops, and it is never a leaf
            // because spray fan nodes hang under it.
            Droppable = false;
            Draggable = false;
            LeafNode = false;
        }

        public override void UpdateTreeNodeImage()
        {
            Image = new BitmapImage(UIDef.ImageSource("Folder", ".png"));
        }

        public bool Add(PanelBrowserNode node)
        {
            // Returns false for null, for a node already present and for any node that is not a
            // NodeSprayFan; a true result always raises OnChanged.
            if (node != null && !this.Children.Contains(node) && (node is NodeSprayFan))
            {
                NodeSprayFan child = node as NodeSprayFan;
                if (!this.Children.Contains(child))
                {
                    Children.Add(child);
                }
                this.OnChanged(EventArgs.Empty);
                return true;
            }
            return false;
        }
        public void RemoveAll()
        {
            // Reading Instance builds the singleton if needed, then the singleton, not necessarily
            // this object, is detached from its parent when it has one.
            if (NodeSprayFans.Instance != null)
            {
                if (instance.Parent != null)
                    instance.Remove();
                this.OnChanged(EventArgs.Empty);
            }
        }
        public void RemoveNode()
        {
            this.Remove();
            this.OnChanged(EventArgs.Empty);
        }
        internal bool IsNodeExpanded()
        {
            try
            {
                // When expanded, returns false as soon as one child that has children of its own
                // is collapsed, otherwise true.
                if (this != null && this.IsExpanded)
                {
                    foreach (PanelBrowserNode child in this.Children)
                    {
                        if (child.Children.Count > 0 && !child.IsExpanded)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // When collapsed, the result is true only if the node has no children; any
                    // exception is logged and reported as false.
                    if (this.Children.Count > 0 && !this.IsExpanded)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return false;
            }
        }

        internal override CommandBarContextPopup CreateContextMenuItems(List<object> types)
        {
            CommandBarContextPopup popup = null;
            // A menu is built only when exactly one type is given; otherwise null is returned and
            // no popup is changed.
            if (types.Count == 1)
            {
                popup = UIEnvironment.GetContextMenu(types[0]);
                // Clears the shared popup first so items left by another node type do not remain.
                popup.Controls.Clear();
                CreateCommands(popup);
            }
            return popup;
        }
        private void CreateCommands(CommandBarContextPopup popup)
        {
            // The button comes from the shared spray fan root command list and is looked up by id.
            CommandBarButton cmd = UIManager.Instance.MenuHandler.SprayFanRootCommands.FirstOrDefault(command => (command.Id == "NEWSPRAYFAN_ID")) as CommandBarButton;
            AddCommandBarButton(cmd, popup);
        }

        /// <summary>
        /// Adding the buttons to the context menu with edvent handler cmd_Click.
        /// </summary>
        /// <param name="cmd">Ribbon button.</param>
        /// <param name="popup">Context menu.</param>
        private void AddCommandBarButton(CommandBarButton cmd, CommandBarContextPopup popup)
        {
            // The button is shared between menu openings, so each handler is removed before it is
            // added again; this keeps one subscription and avoids creating a table several times
            // per click.
            cmd.ExecuteCommand -= new ExecuteCommandEventHandler(cmd_Click);
            cmd.ExecuteCommand += new ExecuteCommandEventHandler(cmd_Click);
            cmd.DefaultEnabled = true;
            cmd.UpdateCommandUI -= new UpdateCommandUIEventHandler(Cmd_UpdateCommandUI);
            cmd.UpdateCommandUI += new UpdateCommandUIEventHandler(Cmd_UpdateCommandUI);
            // The id check keeps the button from appearing twice in the popup.
            if (!popup.Controls.Contains(cmd.Id))
            {
                popup.Controls.Add(cmd);
            }
        }

        private void Cmd_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            var cmd = sender as CommandBarButton;
            if (cmd != null)
            {
                var uiCommand = cmd.Id;
                switch (uiCommand)
                {
                    case "NEWSPRAYFAN_ID":
                        // The license test comes first, so without a premium license that reason
                        // is stored even when no controller is active; if both tests pass,
                        // e.Enabled is left as it is.
                        if (!UIManager.Instance.IsLicensePremium())
                        {
                            SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                            e.Enabled = false;
                        }
                        else if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                        {
                            SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                            e.Enabled = false;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Eventhandler called when a context menu command of the node is executed.
        /// </summary>
        /// <param name="sender">The button that was triggered.</param>
        /// <param name="e">Event parameters.</param>
        private void cmd_Click(object sender, ExecuteCommandEventArgs e)
        {
            var cmd = sender as CommandBarButton;
            if (cmd != null)
            {
                switch (cmd.Id)
                {
                    case "NEWSPRAYFAN_ID":
                        this.CreateNewSrayFan();
                        break;
                }
            }
        }
        private void CreateNewSrayFan()
        {
            try
            {

                // Example: with prefix Fan and documents Fan1.csv and Fan2.csv in the station, the
                // name is Fan3 and the file is Fan3.csv.
                string name = this.GetDefaultSprayFanTableName();
                // The row count is read from the options as an object and converted, so a value
                // that is not numeric throws and lands in the catch below.
                decimal numberRows = Convert.ToDecimal(Options.GetValue("RobotStudio", "Painting.SprayFanTables.TableRows"));
                string filename = name + ".csv";
                PaintStation.Instance.CreateBrushSpecification(filename, numberRows);

                nodeSprayFan = new NodeSprayFan();
                nodeSprayFan.Text = Path.GetFileNameWithoutExtension(filename);
                // Adding through the singleton raises OnChanged, and the node must have a parent
                // before Parent is used a few lines below.
                NodeSprayFans.Instance.Add(nodeSprayFan);
                nodeSprayFan.IsSelected = true;

                // The file must already exist when the project document is built from its bytes,
                // so this call follows CreateBrushSpecification.
                nodeSprayFan.DocumentID = this.UpdateProjectDocument(filename);
                nodeSprayFan.Parent.IsSelected = false;

                if (PaintStation.Instance != null && PaintStation.Instance.ActiveController != null)
                {
                    // Handlers of the previous details control are detached before it is replaced,
                    // so only the newest control and node react to close and expansion events.
                    if (control != null)
                    {
                        control.OnControlClose -= Control_OnControlClose;
                        panelTreeModel.ExpandedNodes.CollectionChanged -= ExpandedNodes_CollectionChanged;
                    }
                    control = new UCSprayFanDetails(nodeSprayFan);
                    control.OnControlClose += Control_OnControlClose;
                    UcSprayFanHost sprayFanHost = new UcSprayFanHost(control, ResManager.GetString("MSG_SPRAY_FANS"), new Size(control.Width, control.Height));
                    UIManager.Instance.ShowUCIntoRightTW(sprayFanHost);
                    // The tree model is captured so the same instance can be unsubscribed later.
                    panelTreeModel = UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree._treeView.TreeModel as WpfTreeModel;
                    panelTreeModel.ExpandedNodes.CollectionChanged += ExpandedNodes_CollectionChanged;
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and not rethrown, so the command ends quietly; steps done
                // before the failure remain in place.
                Helper.ErrorLog(exception);
            }
        }

        /// <summary>
        /// Event to be called when the close of UCSpraFan Details is invoked.
        /// </summary>
        private void Control_OnControlClose()
        {
            // Unsubscribes from both events so a closed control no longer changes tree fonts, then
            // clears the highlight of the last created node.
            control.OnControlClose -= Control_OnControlClose;
            panelTreeModel.ExpandedNodes.CollectionChanged -= ExpandedNodes_CollectionChanged;
            nodeSprayFan.HighlightNode(false);
        }

        /// <summary>
        /// Handler to make sure only one spray pattern node is expanded at the same time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExpandedNodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only font weights change: the expanded node whose UID matches the last created spray
            // fan is bold and every other expanded node is normal, and no node is collapsed here.
            foreach (TreeNodeEx item in UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree._treeView.TreeModel.ExpandedNodes)
            {
                if (item.Object is NodeSprayFan)
                    item.FontWeight = (item.Object as NodeSprayFan).UID == nodeSprayFan.UID ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
                else
                    item.FontWeight = System.Windows.FontWeights.Normal;
            }
        }

        /// <summary>
        /// Update project document when the spray fan table is created.
        /// </summary>
        /// <param name="filename"></param>
        public string UpdateProjectDocument(string filename)
        {
            string filenamepath = Path.Combine(AppConfiguration.SprayPatternsStationNameDirectory, filename);

            ProjectDocument document = null;
            byte[] fileBytes;
                try
                {
                    // If reading fails with an IOException, the file is copied to a temporary
                    // file, read from there and the copy deleted; failures of the fallback
                    // propagate to the caller.
                    fileBytes = File.ReadAllBytes(filenamepath);
                }
                catch (IOException) //Could be the file is still locked and we do the temp workaround to obtain it.
                {
                    string temp = Path.GetTempFileName();
                    File.Copy(filenamepath, temp, true);
                    fileBytes = File.ReadAllBytes(temp);
                    File.Delete(temp);
                }

            // The document is added inside one undo step, and the finally block closes the step
            // even when adding throws.
            Project.UndoContext.BeginUndoStep("Update ProjectDocument");
                try
                {
                    document = new ProjectDocument(Path.GetFileName(filenamepath), fileBytes);
                    // Flagged so the CSV bytes go into station backups together with the station.
                    document.Flags = ProjectDocumentFlags.IncludeInBackup;

                    Station.ActiveStation.Documents.Add(document);
                }
                finally
                {
                    Project.UndoContext.EndUndoStep();
                }
            // The returned unique id links the tree node to its stored project document.
            return document.UniqueId;
        }


        private string GetDefaultSprayFanTableName()
        {
            // The prefix comes from options and the first free numbered suffix is appended.
            string preFix = (string)Options.GetValue("RobotStudio", "Painting.SprayFanTables.Name");
            return this.GetNextInQueueName(preFix);
        }
        private string GetNextInQueueName(string preFix)
        {
            // Counting starts at 1 and the loop only ends by returning, or once i wraps past
            // int.MaxValue to a negative value, when an empty string is returned.
            for (int i = 1; i > 0; i++)
            {
                // Despite its name, this flag becomes true when a CSV document with the generated
                // name already exists, and that moves the loop to the next number.
                bool unique = false;
                string generatedName = preFix;
                generatedName = generatedName + i.ToString();

                foreach (ProjectDocument item in Station.ActiveStation.Documents)
                {
                    if (item.Type == ProjectDocumentType.Csv)
                    {
                        string extension = Path.GetExtension(item.Name);
                        if (extension != null && extension.ToUpper().Equals(".CSV"))
                        {
                            // Names are compared without case and without extension, so FAN1.CSV
                            // blocks the name Fan1.
                            if (generatedName.ToUpper().Equals(Path.GetFileNameWithoutExtension(item.Name).ToUpper()))
                                unique = true;
                        }
                    }
                }
                if (!unique)
                {
                    return generatedName;
                }
            }
            return String.Empty;
        }
        internal static void ClearInstance()
        {
            // The next read of Instance builds a fresh node with a new UID and default text and
            // header.
            instance = null;
        }

        internal static void SetDisableReason(string id, string reason)
        {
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
        /// Returns false when any station document of CSV type with a .csv extension has the same
        /// name without extension, ignoring case; otherwise true.
        /// </summary>
        private bool IsValidSprayFanName(string name)
        {
            foreach (ProjectDocument item in Station.ActiveStation.Documents)
            {
                if (item.Type == ProjectDocumentType.Csv)
                {
                    string extension = Path.GetExtension(item.Name);
                    if (extension != null && extension.ToUpper().Equals(".CSV"))
                    {
                        if (name.ToUpper().Equals(Path.GetFileNameWithoutExtension(item.Name).ToUpper()))
                            return false;
                    }
                }
            }
            return true;
        }
    }
}
