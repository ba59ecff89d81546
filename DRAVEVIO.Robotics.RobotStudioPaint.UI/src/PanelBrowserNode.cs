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
using System.Linq;
using System.Text;
using System.Windows;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public abstract class PanelBrowserNode: WpfTreeNode
    {
        private bool _isDraggable;
        private bool _isDroppable;
        private bool _isLeafNode;

        protected ProjectObject projectObject;
        internal abstract string UID { get; }
        public abstract PanelNodeType Type { get; }

        public FontWeight FontWeight { get; set; }

        public event EventHandler ValidatePart;

        public enum PanelNodeType
        {
            WorkPieces,
            Workpiece,
            Panel,
            Part,
            Body,
            SprayFan,
            SprayFans,
            Conveyor
        }

        public virtual ProjectObject Component //Property to set and get the associated object
        {
            get { return this.projectObject; }
            set
            {
                if (value != null)
                {
                    this.projectObject = value;
                }
            }
        }

        internal bool Droppable
        {
            get { return this._isDroppable; }
            set
            {
                this._isDroppable = value;
                OnPropertyChanged("Droppable");
            }
        }

        internal bool LeafNode
        {
            get { return this._isLeafNode; }
            set
            {
                this._isLeafNode = value;
                OnPropertyChanged("IsLeafNode");
            }
        }

        internal bool Draggable
        {
            get { return this._isDraggable; }
            set
            {
                this._isDraggable = value;
                OnPropertyChanged("Draggable");
            }
        }

        public static event ChangedEventHandler Changed;

        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }

        #region public Methods
        public bool ExpandAll(bool expand)
        {
            return true;
        }

        protected virtual void Init()
        {   //DO NOT EDIT THIS
            //This function for initialization purpose

            //call this to initialize DND properties
            InitDragDropProperties();
        }

        protected virtual void InitDragDropProperties()
        {   //properties for DND
            _isDroppable = false;
            _isDraggable = false;
            _isLeafNode = false;
        }

        public virtual void UpdateToolTipText()
        {
            ToolTip = this.Text;
        }

        public virtual void UpdateTreeNodeImage()
        {   //Function to update the tree node image.
        }

        public virtual bool CheckAfterLabelEdit(string newLabel, out string errorMsg)
        {
            return CheckLabelEdit(newLabel, out errorMsg);
        }

        private bool CheckLabelEdit(string newLabel, out string errorMsg)
        {
            errorMsg = string.Empty;
            if (newLabel == null) return true;
            if (newLabel.TrimStart(' ') == string.Empty)
            {
                errorMsg = ResManager.GetString("MSG_EMPTY_NAME");
                return false;
            }
            return true;
        }
        #endregion

        public void ShowContextMenuStrip(Point location, UCWpfWorkpieceTree browserTreeViewObj)
        {
            List<object> types = this.GetMultiSelectedObjectsType(browserTreeViewObj);
            if (types != null)
            {
                object[] typeArray = types.ToArray();
                if (typeArray.Contains(typeof(Object)))
                {
                    if (browserTreeViewObj != null)
                    {
                        if ((browserTreeViewObj._treeView.TreeModel.GetSelectedObjects().ToList<object>().Count == 1) && (typeArray.Count() == 1))
                        {
                            CommandBarContextPopup popup = CreateContextMenuItems(types);
                            if (popup != null)
                                popup.Show((Int32)location.X, (Int32)location.Y);
                        }
                        else if (browserTreeViewObj._treeView.TreeModel.GetSelectedObjects().ToList<object>().Count > 1 && (typeArray.Count() == 1))
                        {
                            CommandBarContextPopup popup = CreateContextMenuItemsMultiNodes(types);
                            if (popup != null)
                                popup.Show((Int32)location.X, (Int32)location.Y);

                        }

                    }

                }
                else
                {
                    // use old context menu definitions
                    UIEnvironment.ShowContextMenu(typeArray, (Int32)location.X, (Int32)location.Y);
                }
            }
        }

        /// <summary>
        /// Creates the context menu items e.g. the CommandBarButtons
        /// </summary>
        /// <param name="types">The selected object types</param>
        /// <returns>A context menu containing the commands the node supports or null if no commands are supported</returns>
        internal virtual CommandBarContextPopup CreateContextMenuItems(List<object> types)
        {
            return null;
        }


        /// <summary>
        /// Creates the context menu items e.g. the CommandBarButtons
        /// 
        /// </summary>
        /// <param name="types">The selected object types</param>
        /// <returns>A context menu containing the commands the node supports or null if no commands are supported
        /// for multiple selected nodes only specific commands needed.</returns>
        internal virtual CommandBarContextPopup CreateContextMenuItemsMultiNodes(List<object> types)
        {
            return null;
        }

        private List<object> GetMultiSelectedObjectsType(UCWpfWorkpieceTree browserTree)
        {
            List<object> types = new List<object>();
            var nodes = browserTree._treeView.TreeModel.GetSelectedObjects().ToList<object>();

            for (int i = 0; i < nodes.Count; i++)
            {

                object node = nodes[i];

                if (node is NodeWorkpieces || node is NodeSprayFan || node is NodeSprayFans || node is NodePanel)
                {
                    if (!types.Contains(typeof(object)))
                        types.Add(typeof(object));
                    continue;
                }

                if (node is NodeWorkpiece)
                {

                    if (!types.Contains(typeof(GraphicComponentGroup)))
                        types.Add(typeof(GraphicComponentGroup));

                }

            }
            return types;
        }

        internal void OnPartValidated(EventArgs e)
        {
            ValidatePart?.Invoke(this, e);
        }

        /// <summary>
        /// returns a valid panel name
        /// </summary>
        /// <param name="PaintWorkpiece">WpfPaintWorkpiece </param>
        /// <returns>returns the valid panel name </returns>
        public string GetValidPanelName(PaintWorkpiece PaintWorkpiece)
        {
            int Count = 0;
            foreach (PaintPanel PaintPanel in PaintWorkpiece?.PanelRefs)
            {
                Match _Panelname = Regex.Match(PaintPanel.Name, Regex.Escape(PaintWorkpiece.Name) + "_[P|p][A|a][N|n][E|e][L|l][_][0-9]+");
                if (_Panelname.Success)
                {
                    String[] StrPName = PaintPanel.Name.Split(new char[] { '_' });
                    int panelNumber = 0;
                    if (StrPName.Length >= 2)
                      int.TryParse(StrPName[StrPName.Length - 1], out panelNumber);
                    if (panelNumber > Count)
                        Count = panelNumber;
                }
            }
            return String.Concat(PaintWorkpiece.Name + "_Panel_" + (Count + 1));
        }

        public string GetValidPanelNameBasedOnExisting(string existingPanelName, PaintWorkpiece parent)
        {
            int Count = 0;
            foreach (PaintPanel PaintPanel in parent?.PanelRefs)
            {
                Match _Panelname = Regex.Match(PaintPanel.Name, Regex.Escape(existingPanelName) + "[_][0-9]+");
                if (_Panelname.Success)
                {
                    String[] StrPName = PaintPanel.Name.Split(new char[] { '_' });
                    int panelNumber = 0;
                    if (StrPName.Length >= 2)
                        int.TryParse(StrPName[StrPName.Length - 1], out panelNumber);
                    if (panelNumber > Count)
                        Count = panelNumber;
                }
            }
            return String.Concat(existingPanelName + "_" + (Count + 1));
        }

        public void HighlightNode(string nodeUID)
        {
            try
            {
                if (UIManager.Instance.paintPanelBrowser == null)
                {
                    return;
                }

                if (UIManager.Instance.paintPanelBrowser.PanelTreeView == null)
                {
                    return;
                }

                foreach (TreeNodeEx node in ((TreeModel)UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel).ExpandedNodes)
                {
                    if (node.Object is NodePanel)
                    {
                        node.FontWeight = ((node.Object as NodePanel).UID == nodeUID) ? FontWeights.Bold : FontWeights.Normal;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ErrorLog();
            }
        }

        public void Remove()
        {
            base.Remove();
            OnChanged(EventArgs.Empty);
        }

        public static Dictionary<PanelBrowserNode, bool> FindWorkpieceNode(string uniqueId)
        {
            Dictionary<PanelBrowserNode, bool> retVal = new Dictionary<PanelBrowserNode, bool>();
            // Find the workpiece or panels including the currently selected part.
            //You have to search each panel node! Children of Workpiece nodes

            foreach (PanelBrowserNode workpieceNode in NodeWorkpieces.Instance.Children)
            {
                //Panel node are children of the workpiece node
                if (workpieceNode.Tag != null && ((PaintWorkpiece)workpieceNode.Tag).WorkPieceUniqueId.Equals(uniqueId))
                {
                    retVal.Add(workpieceNode, true);
                }
                else
                {
                    retVal.Add(workpieceNode, false);
                }

                foreach (WpfTreeNode panelNode in workpieceNode.Children)
                {
                    var panelTag = panelNode.Tag as PaintPanel;
                    NodePanel nodePanel = (NodePanel)panelNode;

                    if (panelTag != null && !panelTag.PartRefs.Any() && !retVal.ContainsKey(nodePanel))
                    {
                        retVal.Add(nodePanel, false);
                    }

                    if (panelTag == null)
                        continue;

                    foreach (Part part in panelTag.PartRefs)
                    {
                        if (part != null && part.UniqueId.Equals(uniqueId))
                        {
                            if (retVal.ContainsKey(nodePanel))
                            {
                                if (retVal[nodePanel] == false)
                                    retVal.Remove(nodePanel);
                            }
                            retVal.Add(nodePanel, true);
                        }
                        else
                        {
                            if (!retVal.ContainsKey(nodePanel))
                                retVal.Add(nodePanel, false);
                        }
                    }
                }
            }

            return retVal;
        }
    }
}
