/*
 * Provides the single root "Workpieces" node of the paint panel browser. RefreshTreeNode rebuilds
 * its children from the workpiece manager and keeps expanded nodes open across the rebuild. It
 * records the edit text of each expanded node, then re-expands children whose text matches. For a
 * single selected type, the context menu is filled from the workpieces command list, and every
 * command is disabled when the license is not premium. ClearInstance drops the singleton so the
 * next Instance access builds a fresh root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using RobotStudio.API.Internal;
using System.Windows.Media.Imaging;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using System.Windows.Media;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.Math;
using System.Windows;
using DRAVEVIO.Robotics.GenericPropertyPane;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public sealed class NodeWorkpieces : PanelBrowserNode
    {
        private string uid;
        private const string STRPREFIXNEWWORKPIECE = "NewWorkpiece_";
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// volatile together with the lock in Instance lets the double-checked creation publish a
        /// fully built node to other threads.
        /// </summary>
        private static volatile NodeWorkpieces instance;
        /// <summary>
        /// Filled by SaveExpandedNodeStates and read by RestoreExpandedState; it stays null until
        /// the first save.
        /// </summary>
        private List<string> ExpandedPanelnodes;


        private NodeWorkpieces()
            : base()
        {
            // Init runs before Text is set; it assigns the image and tooltip.
            Init();
            Text = ResManager.GetString("TXT_WORKPIECE");

            base.Header = new WpfTreeHeader(ResManager.GetString("HEADER_WORKPIECES_PANELS"), -1, null);
            // Each construction gets a new random UID, so a root rebuilt after ClearInstance does
            // not share the old UID.
            uid = Guid.NewGuid().ToString();
        }

        internal override string UID => uid;

        /// <summary>
        /// Hides the base Text so that assignments made inside this class throw on null or empty
        /// input instead of blanking the label.
        /// </summary>
        private new string Text
        {
            get { return base.Text; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    base.Text = value;
                }
                else
                {
                    throw new Exception(ResManager.GetString("MSG_WORKPIECES_TEXT_NOT_EMPTY"));
                }
            }
        }

        public override PanelNodeType Type
        {
            get { return PanelNodeType.WorkPieces; }
        }

        public static NodeWorkpieces Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (instance == null)
                            instance = new NodeWorkpieces();
                    }
                }
                return instance;
            }
        }

        protected override void Init()
        {
            //calling base class initialization
            base.Init();

            //call this to initialize DND properties
            InitDragDropProperties();

            // Update the image
            UpdateTreeNodeImage();
            ToolTip = ResManager.GetString("TXT_LIST_WORKPIECES");
        }

        protected override void InitDragDropProperties()
        {
            Droppable = false;
            Draggable = false;
            LeafNode = false;
        }

        public override void UpdateTreeNodeImage()
        {
            Image = new BitmapImage(UIDef.ImageSource("Workpiece_16x16px", ".png"));
        }

        /// <summary>
        /// Check the current state of the expanded nodes.
        /// This is used during the refreshing of the list after loading into an existing station.
        /// </summary>
        private void SaveExpandedNodeStates()
        {
            ExpandedPanelnodes = new List<string>();

            // Without a tree model the list stays empty, so the later restore does nothing.
            if (NodeWorkpieces.Instance.Model == null) return;
            
            foreach (TreeNodeEx node in ((TreeModel)NodeWorkpieces.Instance.Model).ExpandedNodes)
            {
                if (node.IsExpanded)
                    ExpandedPanelnodes.Add(node.EditText);
            }
        }

        /// <summary>
        /// This will refresh the panel tree so that the workpiece can be viewed on the paint panel browser
        /// </summary>
        public void RefreshTreeNode()
        {
            // The expanded state must be read before Children.Clear, since the rebuild replaces
            // the nodes being inspected.
            SaveExpandedNodeStates();

            NodeWorkpieces.Instance.Children.Clear(); //cleanup all workpiece TreeNodes

            foreach (PaintWorkpiece workpiece in WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs)
            {
                // Only workpieces flagged IdentifyAsWorkpiece get a node; other entries in the
                // collection are skipped.
                if (workpiece.IdentifyAsWorkpiece) //without this condition are generated bugs
                {
                    NodeWorkpieces.Instance.Children.Add(new NodeWorkpiece(workpiece));
                }
            }

            // Matching is by Text against direct children only. Saved names of deeper nodes find
            // no match there, and with duplicate names only the first child is expanded.
            RestoreExpandedState();

            //check if it is station paint are a PanelInfo defintion.
            //It will import it in case it is not defined
            PanelXmlHelper.AddPanelInfoAsAttributes();
        }

        public void RestoreExpandedState()
        {
            if (ExpandedPanelnodes.Count <= 0)
                return;

            foreach (var nodeName in ExpandedPanelnodes)
            {
                WpfTreeNode expandedNode = NodeWorkpieces.Instance.Children.FirstOrDefault(x => x.Text == nodeName);
                if (expandedNode != null)
                    expandedNode.IsExpanded = true;
            }
        }

        internal override CommandBarContextPopup CreateContextMenuItems(List<object> types)
        {
            CommandBarContextPopup popup = null;
            // Only a selection of exactly one type yields a popup; otherwise null is returned and
            // the caller shows nothing. The popup is cleared first so that entries from an earlier
            // use do not build up.
            if (types.Count == 1)
            {
                popup = UIEnvironment.GetContextMenu(types[0]);
                popup.Controls.Clear();

                CreateCommands(popup);
            }
            return popup;
        }

        private void CreateCommands(CommandBarContextPopup popup)
        {
            List<CommandBarControl> nodeCommands = UIManager.Instance.MenuHandler.WorkpiecesNodeCommands;

            // Commands are looked up by Id. Missing ones are skipped, and the Contains check keeps
            // each one from being added twice.
            CommandBarButton cmdFile_ImportApp_Selected = nodeCommands.FirstOrDefault(command => command.Id == "FileImportGeometry") as CommandBarButton;
            if (cmdFile_ImportApp_Selected != null)
            {
                if (!popup.Controls.Contains(cmdFile_ImportApp_Selected.Id))
                {
                    popup.Controls.Add(cmdFile_ImportApp_Selected);
                }
            }

            cmdFile_ImportApp_Selected = nodeCommands.FirstOrDefault(command => command.Id == "FileImportLibrary") as CommandBarButton;
            if (cmdFile_ImportApp_Selected != null)
            {
                if (!popup.Controls.Contains(cmdFile_ImportApp_Selected.Id))
                {
                    popup.Controls.Add(cmdFile_ImportApp_Selected);
                }
            }

            //find the same commands as CAE popup
            popup.Controls.Add(new CommandBarSeparator());

            CommandBarPopup btnRbn_Import_SelectFromStation = nodeCommands.FirstOrDefault(command => command.Id == "Rbn_Import_SelectFromStation_ID") as CommandBarPopup;
            if (btnRbn_Import_SelectFromStation != null)
            {
                if (!popup.Controls.Contains(btnRbn_Import_SelectFromStation.Id))
                {
                    popup.Controls.Add(btnRbn_Import_SelectFromStation);
                }
            }

            // Acts on the shared command list, not on the popup, so the disabled state applies
            // wherever those commands are shown.
            CheckForValidPaintingLicense(nodeCommands);
        }

        private void CheckForValidPaintingLicense(List<CommandBarControl> nodeCommands)
        {
            // Without premium, every command gets a disable reason. Buttons are switched off
            // through DefaultEnabled, and popups are set to AlwaysDisabled.
            if (!UIManager.Instance.IsLicensePremium())
            {
                foreach (CommandBarControl item in nodeCommands)
                {
                    TabPaintingPP.SetDisableReason(item.Id, ResManager.GetString("FeatureNotAvailable"));
                    if (item is CommandBarButton)
                    {
                        (item as CommandBarButton).DefaultEnabled = false;
                    }
                    else if (item is CommandBarPopup)
                    {
                        (item as CommandBarPopup).Enabled = CommandBarPopupEnableMode.AlwaysDisabled;
                    }
                }
            }
      
        }

        internal static void ClearInstance()
        {
            // Reset without taking SyncRoot; the next Instance read constructs a new root.
            instance = null;
        }
    }
}
