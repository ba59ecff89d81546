using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public class NodeBatch : BatchBrowserNode
	{
		#region Class Definition
		public NodeBatch(Batch batch)
		{
			this.RefBatch = batch;
			
			// Init runs before the header is set and relies on RefBatch being assigned already to
			// fill in the text and tooltip.
			this.Init();

			WpfTreeHeader header = new WpfTreeHeader(ResManager.GetString("MANAGE_BATCHES"),0, null);
			this.Header = header;
		}

		#endregion

		#region Virtual methods

		protected override void Init()
		{
			base.Init();
			this.UpdateTreeNode();
		}

		#region Image Related

		private void UpdateImageKey()
		{
			//SMALL images are for batches
			this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("NewBatchList.Small", ".png"));
			UpdateTreeNodeImage();
		}

		#endregion

		#region Tool Tip Related

		public override void UpdateTreeNodeText()
		{
			base.UpdateTreeNodeText();

			if (this.RefBatch == null)
				return;

			//update tree node
			base.Text = this.RefBatch.Name;

			//update tool tip
			base.ToolTip = this.RefBatch.Name;
		}
		#endregion

		#region Node Related
		public override void UpdateTreeNode()
		{
			base.UpdateTreeNode();
			this.UpdateImageKey();
		}

		internal override CommandBarContextPopup CreateContextMenuItems(List<object> types)
		{
			CommandBarContextPopup popup = null;
			if (types.Count == 1)
			{
				//Create new context menu strip
				popup = UIEnvironment.GetContextMenu(types[0]);
				popup.Controls.Clear();//Clear the controls
				CreateCommands(popup);
			}
			return popup;
		}

		internal override CommandBarContextPopup CreateContextMenuItemsMultiNodes(List<object> types)
		{
			// types[0] throws on an empty list; the caller passes this only after checking there
			// is exactly one entry.
			CommandBarContextPopup popup = UIEnvironment.GetContextMenu(types[0]);
			popup.Controls.Clear();//Clear the controls
			CreateCommands(popup);
			DisableCommandsForMultiselection(popup);
			return popup;
		}

		private void CreateCommands(CommandBarContextPopup popup)
		{
			// AddCommandBarButton re-enables each command, so the licence check must come after it
			// to keep the command disabled.
			CommandBarButton cmd = UIManager.Instance.MenuHandler.BatchNodeCommands.FirstOrDefault(command => command.Id == "EDITBATCH_ID") as CommandBarButton;
			AddCommandBarButton(cmd, popup);
			if (!UIManager.Instance.IsLicensePremium())
			{
				TabPaintingPP.SetDisableReason(cmd.Id, ResManager.GetString("FeatureNotAvailable"));
				cmd.DefaultEnabled = false;
			}
			CommandBarSeparator separator = new CommandBarSeparator();

			popup.Controls.Add(separator);

			cmd = UIManager.Instance.MenuHandler.BatchNodeCommands.FirstOrDefault(command => command.Id == "DELETEBATCH_ID") as CommandBarButton;
			AddCommandBarButton(cmd, popup);
			if (!UIManager.Instance.IsLicensePremium())
			{
				TabPaintingPP.SetDisableReason(cmd.Id, ResManager.GetString("FeatureNotAvailable"));
				cmd.DefaultEnabled = false;
			}
			cmd = UIManager.Instance.MenuHandler.BatchNodeCommands.FirstOrDefault(command => command.Id == "RENAMEBATCH_ID") as CommandBarButton;
			AddCommandBarButton(cmd, popup);
			if (!UIManager.Instance.IsLicensePremium())
			{
				TabPaintingPP.SetDisableReason(cmd.Id, ResManager.GetString("FeatureNotAvailable"));
				cmd.DefaultEnabled = false;
			}
		}

		private void AddCommandBarButton(CommandBarButton cmd, CommandBarContextPopup popup)
		{
			// The click handler is added each time a menu is built; the one added last time is
			// removed first, so each button keeps a single handler.
			if (attachedHandlers.TryGetValue(cmd.Id, out ExecuteCommandEventHandler previousHandler))
			{
				cmd.ExecuteCommand -= previousHandler;
			}
			ExecuteCommandEventHandler handler = new ExecuteCommandEventHandler(cmd_Click);
			cmd.ExecuteCommand += handler;
			attachedHandlers[cmd.Id] = handler;
			cmd.DefaultEnabled = true;
			if (popup.Controls.Contains(cmd.Id))
			{
				popup.Controls.Remove(cmd.Id);
			}
			popup.Controls.Add(cmd);
		}

		private void DisableCommandsForMultiselection(CommandBarContextPopup popup)
		{
			List<CommandBarControl> controls = new List<CommandBarControl>();
			for (int index = 0; index < popup.Controls.Count; index++)
			{
				CommandBarControl control = popup.Controls[index];
				if (control.Id == "RENAMEBATCH_ID" || control.Id == "EDITBATCH_ID")
				{
					controls.Add(control);
				}
			}
			foreach (CommandBarControl cmd in controls)
			{
				(cmd as CommandBarButton).DefaultEnabled = false;
			}
		}
		#endregion

		private void cmd_Click(object sender, EventArgs e)
		{
			CommandBarButton commandBarButton = sender as CommandBarButton;
			
			if (commandBarButton == null)
			{
				return;
			}

			WpfTreeView theTreeView = UIManager.Instance.paintBatchBrowser.BatchTreeView.BatchTree._treeView;

			// Every command runs inside one undo step; a failure rolls it back, and finally always
			// ends it.
			PPUndo.UndoStepStart(commandBarButton.Caption, false);

			try
			{
				switch (commandBarButton.Id)
				{
					case "DELETEBATCH_ID":
						this.DeleteBatch();
						break;
					case "RENAMEBATCH_ID":
						this.RenameBatch();
						break;
					case "EDITBATCH_ID":
						// Returning here still goes through finally, so the undo step is closed.
						if (!(UIManager.Instance.paintBatchBrowser.SingleSelectedNode is NodeBatch singleSelectedNode))
						{
							return;
						}
						var config = new UCConfigureBatch(singleSelectedNode);
						UIManager.Instance.ShowUCIntoRightTW(config);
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

		/// <summary>
		/// Initiate the process of renaming the given batch.
		/// </summary>
		public void RenameBatch()
		{
			WpfTreeView theTreeView = UIManager.Instance.paintBatchBrowser.BatchTreeView.BatchTree._treeView;
			BatchBrowserNode theNode = UIManager.Instance.paintBatchBrowser.SingleSelectedNode;
			PreviousText = theNode.Text;
			theTreeView.RenameSelectedNode();
			// The handler is attached after editing starts and detaches itself on its first
			// property change.
			theNode.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(BrowserNode_PropertyChanged);
		}

		private void BrowserNode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (sender is BatchBrowserNode node)
			{
				node.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(BrowserNode_PropertyChanged);
				// A name must start with a letter or digit and then contain only letters, digits
				// or underscores. Example: "B_2" passes; "_B" and "B-2" fail.
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[a-zA-Z0-9][a-zA-Z0-9_]*$");
				bool isNameCorrect = regex.IsMatch(node.Text);
				// If the new name equals the old one, ignoring case, nothing is checked. Example:
				// "Batch1" renamed to "BATCH1" is accepted as is.
				if (node.Text.ToLower().Equals(Path.GetFileNameWithoutExtension(this.PreviousText.ToLower())))
				{
					return;
				}

				if (node.Text.Trim() == string.Empty)
				{
					node.Text = this.PreviousText;
					UIHelper.ShowPPPMessageBox(ResManager.GetString("BATCH_EMPTY_ERR"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					if (!isNameCorrect)
					{
						UIHelper.ShowPPPMessageBox(ResManager.GetString("INVALID_BATCH_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						node.Text = this.PreviousText;
						return;
					}

					// Names are compared without case, so "batch1" clashes with an existing
					// "Batch1".
					foreach (Batch batch in PaintStation.Instance.BatchInfo.Batches)
					{
						if (batch.Name.ToLower() == node.Text.ToLower())
						{
							UIHelper.ShowPPPMessageBox(ResManager.GetString("BATCH_NAME_EXIST"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							node.Text = this.PreviousText;
							return;
						}
					}
				}
			}
		}

		public void DeleteBatch()
		{
			WpfTreeView batchTreeView = UIManager.Instance.paintBatchBrowser.BatchTreeView.BatchTree._treeView;
			if (ShellTaskDialog.ShowMessage(ResManager.GetString("MSG_DELETE_CONFIRMATION"),
				ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.Yes)
			{
				if (batchTreeView != null)
				{
					// Every selected batch is deleted, not just this node; the confirmation is
					// asked once for all of them.
					List<WpfTreeNode> selectedNodes = batchTreeView.TreeModel.GetSelectedObjects().Cast<WpfTreeNode>().ToList();//Selected Nodes
					int iCount = selectedNodes.Count;
					for (int iIndex = 0; iIndex < iCount; iIndex++)
					{
						if (selectedNodes[iIndex] is NodeBatch batchNode)
						{
							PaintStation.Instance.BatchInfo.RemoveBatch(batchNode.RefBatch.ID);
						}
					}
					// The tree and the batch selector are rebuilt only after all removals are
					// done.
					UIManager.Instance.paintBatchBrowser.RefreshBatchNodes();
					UIManager.Instance.TabPaintingPP.PopulateBatches(CommandBarComboBox.FromID("RBN_SELECT_BATCH_CMB"));
				}
			}
		}
		#endregion

		#region Public Properties
		public string PreviousText { get; set; }

		private static readonly Dictionary<string, ExecuteCommandEventHandler> attachedHandlers = new Dictionary<string, ExecuteCommandEventHandler>();

		public Batch RefBatch { get; set; }
		internal override string UID
		{
			// Throws when RefBatch is null; UpdateTreeNodeText guards against null but this getter
			// does not.
			get { return this.RefBatch.ID; }
		}

		#endregion
	}
}
