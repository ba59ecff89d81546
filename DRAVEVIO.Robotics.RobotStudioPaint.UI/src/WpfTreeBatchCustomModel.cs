using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;
using System;
using System.Linq;
using System.Windows;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public class WpfTreeBatchCustomModel : WpfTreeModel
	{
		#region Drag & Drop

		private bool CanDrag(object[] selectedNodes)
		{
			// initialise expected outputs 
			bool bCanDrag = false;
			if (selectedNodes == null)
				return bCanDrag;
			try
			{
				// check to see if all selected nodes are allowed to be dragged
				bCanDrag = selectedNodes.Cast<BatchBrowserNode>().All(node => node.Draggable);
			}
			catch { bCanDrag = false; }
			return bCanDrag;
		}

		private bool CanDrop(object[] selectedNodes)
		{
			// initialise expected outputs 
			bool bCanDrop = false;
			if (selectedNodes == null)
				return bCanDrop;
			try
			{
				// check to see if all selected nodes are allowed to be dropped
				bCanDrop = selectedNodes.Cast<BatchBrowserNode>().All(node => node.Droppable);
			}
			catch { bCanDrop = false; }

			return bCanDrop;
		}

		private bool IsAllWpfBatchNode(object[] selectedNodes)
		{
			// initialise expected outputs 
			bool bIsAllWpfBatchNode = false;
			if (selectedNodes == null)
				return bIsAllWpfBatchNode;
			try
			{
				// check to see if all selected nodes are the type required 
				selectedNodes.Cast<BatchBrowserNode>().ToList();
				bIsAllWpfBatchNode = true;
			}
			catch { bIsAllWpfBatchNode = false; }

			return bIsAllWpfBatchNode;
		}

		protected override DropTargetFeedback GetDropTargetFeedback(object target, object[] draggedObjects, bool copy)
		{
			try
			{
				if (draggedObjects == null)
					return DropTargetFeedback.None;
				if (draggedObjects.Length == 0)
					return DropTargetFeedback.None;
				else if (target is BatchBrowserNode && IsAllWpfBatchNode(draggedObjects))
				{
					// Dropping needs a droppable target and draggable sources; every node starts
					// with both flags false.
					if (((BatchBrowserNode)target).Droppable && this.CanDrag(draggedObjects))
						return DropTargetFeedback.Move;
					else
						return DropTargetFeedback.None;
				}
				else
				{
					return DropTargetFeedback.None;
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
				return DropTargetFeedback.None;
			}
		}

		protected override void Drop(object target, object[] draggedObjects, bool copy)
		{
			try
			{
				if (target is BatchBrowserNode)
				{
					this.IsAllWpfBatchNode(draggedObjects);
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
			finally
			{
				// Closes the undo step even when the drop fails.
				PPUndo.UndoStepEnd();
			}
		}

		#endregion
	}
}
