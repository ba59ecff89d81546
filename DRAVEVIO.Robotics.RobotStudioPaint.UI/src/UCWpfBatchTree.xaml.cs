using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RobotStudio.API.Internal;
using Stations = DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	/// <summary>
	/// Interaction logic for UCWpfBatchTree.xaml
	/// </summary>
	public partial class UCWpfBatchTree : UserControl
	{
		public bool _bNotSelectedFromUI;
		public bool _bSelectedFlag = true;
		public delegate void BatchNameChangedEventHandler(NodeBatch sender, string batchName);
		public event BatchNameChangedEventHandler BatchNameChanged;
		private const string NODE_SELECT_PROPERTY = "IsSelected";
		private const string NODE_TEXT_PROPERTY = "Text";

		public UCWpfBatchTree()
		{
			this.InitializeComponent();
			// The model is created here and handed to the view so that both share one instance;
			// the handler subscription below depends on it.
			this.TreeModel = new WpfTreeBatchCustomModel();
			this._treeView.TreeModel = this.TreeModel;
			this._bNotSelectedFromUI = true;
			this.SubscribeNodePropertyChanged();
		}
		public WpfTreeBatchCustomModel TreeModel { get; }

		private void _treeView_MouseUp(object sender, MouseButtonEventArgs e)
		{
			try
			{
				if (e.ChangedButton == MouseButton.Right)
				{
					//Convert the point relative to WpfTreeView
					Point p = e.GetPosition(this._treeView);
					// Only the first selected node decides the context menu, so a mixed selection
					// uses whichever node comes first.
					if (this.TreeModel.SelectedNodes.ToList().Count != 0)
					{
						if (this.TreeModel.SelectedNodes.First() is BatchBrowserNode node)
						{
							node.ShowContextMenuStrip(this.PointToScreen(p), this);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}


		private void _treeView_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				switch (e.Key)
				{
					case Key.Delete:
						// ElementAt(0) throws when nothing is selected; the catch below logs it
						// and the key press is ignored.
						if (this.TreeModel.GetSelectedObjects().ElementAt(0) is NodeBatch)
						{
							NodeBatch nodeBatch = (NodeBatch)this.TreeModel.GetSelectedObjects().ElementAt(0);
							TreeNodeEx expandedNode = this.TreeModel.ExpandedNodes.FirstOrDefault(x => x.Text == nodeBatch.Text);
							// Delete is ignored while the node's label is being edited, so the key
							// only edits the text in that case.
							if (expandedNode != null && expandedNode.IsEditing)
							{
								return;
							}
							nodeBatch?.DeleteBatch();
						}
						break;
					case Key.F2:
						// Rename is offered only for a single selected batch node.
						if (this.TreeModel.GetSelectedObjects().ToList().Count == 1 && this.TreeModel.GetSelectedObjects().ElementAt(0) is NodeBatch)
						{
							this._treeView.RenameSelectedNode();
						}
						break;
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Handles the NodePropertyChanged event.
		/// </summary>
		private void _treeModel_NodePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				//If the selected node can be renamed, check if the Text was changed, to see
				//if we need to do a Rename.
				switch (e.PropertyName)
				{
					case NODE_SELECT_PROPERTY:
						// When a node is selected while station objects are selected too, station
						// objects of the listed kinds are dropped from that selection.
						if (this._bSelectedFlag && RobotStudio.Selection.SelectedObjects.Count > 0)
						{
							RemoveObject();
						}
						break;
					case NODE_TEXT_PROPERTY:
						//Check here is for operation of cancel constantly after press rename in context menu
						if (this.TreeModel.GetSelectedObjects().ToList().Count == 1)
						{
							if (!(sender is BatchBrowserNode editedNode) || editedNode.Text == null)
							{
								return;
							}

							//Update node tree and dispatching model
							if (editedNode is NodeBatch)
							{
								NodeBatch editing = (NodeBatch)editedNode;
								// The new name must pass the node's label check before it is
								// written to the batch; listeners and the batch selector are
								// updated only after the write.
								if (editedNode.CheckAfterLabelEdit(editedNode.Text, out string ret))
								{
									editing.RefBatch.Name = editedNode.Text;
									this.BatchNameChanged?.Invoke(editing, editedNode.Text); // fire event
									UIManager.Instance.TabPaintingPP.PopulateBatches(RobotStudio.Environment.CommandBarComboBox.FromID("RBN_SELECT_BATCH_CMB"));
								}
								else
								{
									// A rejected name is rolled back to the batch's stored name.
									this.CancelEditedValue(editedNode);
									Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, ResManager.GetString("MSG_BATCH_INVALID"));
								}
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}

		private void CancelEditedValue(BatchBrowserNode editedNode)
		{
			try
			{
				// Setting Text raises NodePropertyChanged again; unsubscribing first stops the
				// reset from re-entering the rename handler, and finally always re-subscribes.
				this.UnsubscribeNodePropertyChanged();
				if (editedNode is NodeBatch)
				{
					NodeBatch nodeBatch = editedNode as NodeBatch;
					string nodetext = nodeBatch.RefBatch.Name;
					editedNode.Text = nodetext;
				}
			}
			finally
			{
				this.SubscribeNodePropertyChanged();
			}
		}

		/// <summary>
		/// Unsubscribes from the NodePropertyChanged event.
		/// This has to be done in several places.
		/// </summary>
		internal void UnsubscribeNodePropertyChanged()
		{
			this.TreeModel.NodePropertyChanged -= new PropertyChangedEventHandler(this._treeModel_NodePropertyChanged);
		}

		/// <summary>
		/// Subscribes to the NodePropertyChanged event.
		/// This has to be done in several places.
		/// </summary>
		internal void SubscribeNodePropertyChanged()
		{
			this.TreeModel.NodePropertyChanged += new PropertyChangedEventHandler(this._treeModel_NodePropertyChanged);
		}

		internal void ExpandNode(WpfTreeNode node)
		{
			// Walks up to the root, expanding each ancestor so the given node becomes visible.
			while (node != null)
			{
				node.IsExpanded = true;
				node = node.Parent;
			}
		}

		private void RemoveObject()
		{
			try
			{
				foreach (object obj in RobotStudio.Selection.SelectedObjects.Cast<object>().ToList())
				{
					// A copy of the selection is enumerated, so objects can be removed from the
					// selection during the pass.
					if (obj is Stations.RsInstruction || obj is Stations.RsJointTarget || obj is Stations.RsTarget || obj is Stations.RsPathProcedure
						|| obj is Stations.RsTask || obj is Stations.SmartComponent || obj is Stations.Conveyor || obj.ToString().ToUpper().Equals("SC_SPRAYFANS")
						|| obj is Stations.CollisionSet)
					{
						RobotStudio.Selection.SelectedObjects.Remove(obj);
					}
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}

		internal void ClearObjects()
		{
			// The handler is detached before the nodes are cleared, so clearing raises no rename
			// or selection handling; callers must subscribe again to restore it.
			this.UnsubscribeNodePropertyChanged();
			this.TreeModel.Root.Children.Clear();
		}
	}
}
