using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using RobotStudio.API.Internal;
using IOPath = System.IO.Path;
using XFontWeights = System.Windows.FontWeights;
using XImage = System.Windows.Media.Imaging.BitmapImage;
using XImageSource = System.Windows.Media.ImageSource;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public abstract class BatchBrowserNode : WpfTreeNode
	{
		private bool _isDraggable;
		private bool _isDroppable;
		private bool _isLeafNode;

		public enum PanelNodeType
		{
			Batches
		}

		/// <summary>
		/// Static, so every subscriber hears about changes on any batch node.
		/// </summary>
		public static event BatchChangedEventHandler Changed;

		protected virtual void OnChanged(EventArgs e)
		{
			// Copying the delegate first keeps the null check and the call on the same handler
			// list.
			BatchChangedEventHandler changed = Changed;
			if (changed != null)
			{
				changed(this, e);
			}
		}

		public bool ExpandAll(bool expand)
		{
			return true;
		}

		protected virtual void Init()
		{
			InitDragDropProperties();
		}

		protected virtual void InitDragDropProperties()
		{
			this._isDroppable = false;
			this._isDraggable = false;
			this._isLeafNode = false;
		}

		public virtual bool CheckAfterLabelEdit(string newLabel, out string errorMsg)
		{
			return CheckLabelEdit(newLabel, out errorMsg);
		}

		/// <summary>
		/// A null label is accepted; a label made only of spaces is rejected with an empty-name
		/// message. Only spaces are trimmed, so a tab-only label passes.
		/// </summary>
		private bool CheckLabelEdit(string newLabel, out string errorMsg)
		{
			errorMsg = string.Empty;
			bool isValid;

			if (newLabel == null)
			{
				isValid = true;
			}
			else if (newLabel.TrimStart(new char[]
				{
					' '
				}) == string.Empty)
			{
				errorMsg = ResManager.GetString("MSG_EMPTY_NAME");
				isValid = false;
			}
			else
			{
				isValid = true;
			}
			return isValid;
		}

		internal bool Droppable
		{
			get
			{
				return this._isDroppable;
			}
			set
			{
				this._isDroppable = value;
				this.OnPropertyChanged("Droppable");
			}
		}

		internal bool LeafNode
		{
			get
			{
				return this._isLeafNode;
			}
			set
			{
				this._isLeafNode = value;
				this.OnPropertyChanged("LeafNode");
			}
		}

		internal bool Draggable
		{
			get
			{
				return this._isDraggable;
			}
			set
			{
				this._isDraggable = value;
				this.OnPropertyChanged("Draggable");
			}
		}

		internal abstract string UID { get; }

		public void ShowContextMenuStrip(Point location, UCWpfBatchTree browserTreeViewObj)
		{
			List<object> types = this.GetMultiSelectedObjectsType(browserTreeViewObj);
			if (types != null)
			{
				object[] typesArray = types.ToArray();
				// Every batch node in the selection maps to typeof(object), so this branch runs
				// when at least one batch node is selected and the node builds its own menu.
				if (typesArray.Contains(typeof(object)))
				{
					if (browserTreeViewObj != null)
					{
						// One selected node gets the full menu; more than one gets the multi-node
						// menu with some commands disabled.
						if (browserTreeViewObj._treeView.TreeModel.GetSelectedObjects().ToList().Count == 1 && typesArray.Count() == 1)
						{
							CommandBarContextPopup cmPopup = this.CreateContextMenuItems(types);
							if (cmPopup != null)
							{
								//Context menu of the node at a particular location
								cmPopup.Show((int)location.X, (int)location.Y);
							}
						}
						else if (browserTreeViewObj._treeView.TreeModel.GetSelectedObjects().ToList().Count > 1 && typesArray.Count() == 1)
						{
							CommandBarContextPopup cmPopup = this.CreateContextMenuItemsMultiNodes(types);
							if (cmPopup != null)
							{
								//Context menu of the node at a particular location
								cmPopup.Show((int)location.X, (int)location.Y);
							}
						}
					}
				}
				else
				{
					// With no batch node selected the list is empty and the environment's default
					// menu is shown.
					UIEnvironment.ShowContextMenu(typesArray, (int)location.X, (int)location.Y);
				}
			}
		}
		internal virtual CommandBarContextPopup CreateContextMenuItems(List<object> types)
		{
			return null;
		}

		internal virtual CommandBarContextPopup CreateContextMenuItemsMultiNodes(List<object> types)
		{
			return null;
		}

		private List<object> GetMultiSelectedObjectsType(UCWpfBatchTree browserTree)
		{
			// Holds at most one entry, because typeof(object) is added only once however many
			// batch nodes are selected.
			List<object> foundTypes = new List<object>();

			List<object> allNodes = browserTree._treeView.TreeModel.GetSelectedObjects().ToList();

			for (int i = 0; i < allNodes.Count; i++)
			{
				if (allNodes[i] is NodeBatch)
				{
					if (!foundTypes.Contains(typeof(object)))
					{
						foundTypes.Add(typeof(object));
					}
				}
			}
			return foundTypes;
		}

		public void HighlightNode(string nodeUID)
		{
			try
			{
				//highlights only expanded nodes, but not all nodes are in expanded nodes
				if (UIManager.Instance.paintBatchBrowser != null)
				{
					// Only expanded nodes are visited, so a matching batch under a collapsed
					// parent is not made bold.
					foreach (TreeNodeEx node in UIManager.Instance.paintBatchBrowser.BatchTreeView.BatchTree.TreeModel.ExpandedNodes)
					{
						if (node.Object is NodeBatch)
						{
							// Exactly the node whose UID matches is bold; every other batch node
							// is reset to normal.
							node.FontWeight = (node.Object as NodeBatch).UID == nodeUID ? XFontWeights.Bold : XFontWeights.Normal;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}

		public void Remove()
		{
			base.Remove();
			this.OnChanged(EventArgs.Empty);
		}

		public virtual void UpdateTreeNode()
		{
			this.UpdateTreeNodeText();
		}

		public virtual void UpdateTreeNodeText()
		{
		}

		public virtual void UpdateToolTipText()
		{
			base.ToolTip = base.Text;
		}

		public virtual void UpdateTreeNodeImage()
		{
		}
	}
}
