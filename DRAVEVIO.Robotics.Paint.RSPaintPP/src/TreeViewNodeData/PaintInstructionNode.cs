/*
 * Defines the abstract base for paint-program browser nodes and a static index that maps each
 * node's UID to the node, so FindPaintNode and GetAllNodeByType scan that index rather than the
 * tree. Ancestor properties climb a fixed number of Parent steps, chosen by the node's Type, to
 * reach the controller, task, program, procedure or stroke node. Context-menu builders add insert
 * and work-object items. Their click handlers open an undo step, create the robot instruction in
 * the path procedure, register the new node's UID in the index and then place the node in the
 * tree. DeInitailizeInstructionBase empties the shared index and disposes the shared image list,
 * so it belongs at teardown.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Conveyor;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
	/// <summary>
	/// Subclasses supply UID and Type, and every ancestor lookup and hierarchy check below branches
	/// on Type. A Type that matches none of their cases falls through to null.
	/// </summary>
	internal abstract class PaintInstructionNode : TreeNode
	{
		#region Attributes

		/// <summary>
		/// Coordinates kept per node and reached only through the XPosition, YPosition and
		/// ZPosition accessors.
		/// </summary>
		protected decimal _xPosition;
		protected decimal _yPosition;
		protected decimal _zPosition;

		#endregion Attributes

		#region Properties

		/// <summary>
		/// Gets and sets the unique identifier of node
		/// </summary>
		internal abstract string UID
		{
			// Key of this node in the shared index. It must be set before AddNodeInHash, as the
			// insert handlers do by assigning the instruction's UniqueId first. Changing it after
			// registration leaves the entry under the old key, which RemoveNodeFromHash then no
			// longer finds.
			get;
			set;
		}

		/// <summary>
		/// Gets type of instruction
		/// </summary>
		internal abstract InstructionType Type
		{
			// Decides how far each ancestor walk climbs and which child type GetAllNodeByType
			// accepts.
			get;
		}
			

		#endregion Properties
	
		#region Methods

		/// <summary>
		/// To update node information
		/// </summary>
		internal static bool UpdateInformation()
		{
			bool updateStatus = false;
			try
			{
				// Opens one undo step so the whole pass is kept or undone together. On success the
				// step is ended and then cleared; on any exception it is ended and rolled back.
				// The return value reports which of the two happened.
				PaintAddin.UndoStepStart("PaintStrokeUpdation", false);
				Helper helper = new Helper();
				// Visits every node in the shared index and casts PaintL and SetBrush nodes to
				// their node classes.
				foreach (PaintNodeData pData in PaintNodeCollection)
				{
					if (pData.PaintNode.Type == InstructionType.PaintL)
					{
						NodePaintL nodePaint = pData.PaintNode as NodePaintL;
					}
					else if (pData.PaintNode.Type == InstructionType.SetBrush)
					{                       
						NodeSetBrush nodeSetBrush = pData.PaintNode as NodeSetBrush;
					}
				}
				PaintAddin.UndoStepEnd();
				PaintAddin.UndoStepCLear();
				updateStatus = true;
			}
			catch(Exception)
			{
				PaintAddin.UndoStepEnd();
				PaintAddin.UndoStepRollback();
				updateStatus = false;
			}
			return updateStatus;
		}

		//Hash table to store all the nodes, to be used for getting current paint instructions modified

		/// <summary>
		/// This property would get the path of all nodes of any type (in our case it would be path as well as non-path)
		/// This property would contain all UIDs with their respective tree nodes
		/// </summary>
		internal static PaintNodeDataCollection InstructionCollection
		{
			get
			{
				// Created lazily on first access, so callers never receive null; this is the same
				// object that PaintNodeCollection returns.
				if (_collectionAllPaintInstructions == null)
					_collectionAllPaintInstructions = new PaintNodeDataCollection();
				return _collectionAllPaintInstructions;
			}
		}

		/// <summary>
		/// property for IsUIDExist
		/// </summary>
		/// <returns>true/false</returns>
		internal bool IsUIDExists
		{
			get
			{
				// Reads the static field directly rather than through a property, so the index
				// must already exist when this is read.
				if (_collectionAllPaintInstructions.Contains(UID))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// To find the the node from the UID in the _collectionAllPaintInstructions
		/// </summary>
		/// <param name="UID"> UID to be searched</param>
		/// <returns>TreeNode</returns>
		internal static PaintInstructionNode FindPaintNode(string UID)
		{
			// Returns null when the index has not been created, when UID is null or empty, or when
			// no node has that UID.
			if (_collectionAllPaintInstructions != null)
			{
				if (UID != null && UID != string.Empty && _collectionAllPaintInstructions.Contains(UID))
					return _collectionAllPaintInstructions[UID].PaintNode;
			}
			return null;
		}

		/// <summary>
		/// To add a Paint node to collection when it is verified
		/// </summary>
		internal void AddNodeInHash()
		{
			if (_collectionAllPaintInstructions == null)
				_collectionAllPaintInstructions = new PaintNodeDataCollection();

			// A UID that is already present is ignored, so the first node registered under a UID
			// stays the one FindPaintNode returns.
			if (!_collectionAllPaintInstructions.Contains(UID))
			{
				_collectionAllPaintInstructions.Add(new PaintNodeData(UID, this));
			}
		}

		/// <summary>
		/// To remove the node from the _collectionAllPaintInstructions when after addition it is removed
		/// </summary>
		protected void RemoveNodeFromHash()
		{
			// Creating the index here lets removal run before any node was added. Removing a UID
			// that is not in the index does nothing.
			if (_collectionAllPaintInstructions == null)
				_collectionAllPaintInstructions = new PaintNodeDataCollection();
			if (_collectionAllPaintInstructions.Contains(UID))
			{
				_collectionAllPaintInstructions.Remove(UID);
			}
		}

		/// <summary>
		/// This property would get the path of Paint nodes only (non-path nodes would be excluded)
		/// This property would contain all UIDs with their respective tree nodes
		/// </summary>
		internal static PaintNodeDataCollection PaintNodeCollection
		{
			// Returns the same static index as InstructionCollection, with no filtering by type.
			get
			{
				if (_collectionAllPaintInstructions == null)
					_collectionAllPaintInstructions = new PaintNodeDataCollection();
				return _collectionAllPaintInstructions;
			}
		}

		/// <summary>
		/// Remove the node from the browser and also its associate node from the collection
		/// </summary>
		internal virtual void Remove()
		{
			// Detaches the node and its subtree from the browser first, then drops only this
			// node's UID from the index. Entries for the nodes below it are not touched here.
			base.Remove();
			RemoveNodeFromHash();
		}

		#endregion Methods

		#region Accessors

		/// <summary>
		/// Hides TreeNode.Text with an internal property that forwards straight to the base value,
		/// so setting it changes the label shown in the browser.
		/// </summary>
		internal new string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}
		internal decimal XPosition
		{
			get
			{
				return _xPosition;
			}
			set
			{
				_xPosition = value;
			}
		}
		internal decimal YPosition
		{
			get
			{
				return _yPosition;
			}
			set
			{
				_yPosition = value;
			}
		}
		internal decimal ZPosition
		{
			get
			{
				return _zPosition;
			}
			set
			{
				_zPosition = value;
			}
		}

		#endregion Accessors

		#region Get All Node

		/// <summary>
		/// get all nodes of specified type child of given node
		/// </summary>
		internal static List<PaintInstructionNode> GetAllNodeByType(PaintInstructionNode node, InstructionType nodeType)
		{
			// Forwards to the instance overload; node must not be null.
			List<PaintInstructionNode> subNodeList = node.GetAllNodeByType(nodeType);
			return subNodeList;
		}

		/// <summary>
		/// get all Child Nodes of specified type 
		/// NodeTypes we can pass:
		///     for NodeProgram, NodeProcedure or NodeSequence
		///     for NodePaintStroke or NodeSupportInstructions => NodePaint,NodeSetBrush, NodeSensor, NodeEnd
		/// </summary>
		internal List<PaintInstructionNode> GetAllNodeByType(InstructionType nodeType)
		{
			List<PaintInstructionNode> nodeListOfType = null;
			try
			{
				// A stroke may be asked only for PaintL or SetBrush, a procedure only for
				// PaintStroke and a program only for Procedure. Any other node type may ask for
				// anything except its own type. A breach is logged and yields null.
				if (Type == InstructionType.PaintStroke)
				{
					if (!nodeType.Equals(InstructionType.PaintL) && !nodeType.Equals(InstructionType.SetBrush))
						throw new HierarchyMismatch();
				}
				else if (Type == InstructionType.Procedure && !nodeType.Equals(InstructionType.PaintStroke))
					throw new HierarchyMismatch();
				else if (Type == InstructionType.Program && !nodeType.Equals(InstructionType.Procedure))
					throw new HierarchyMismatch();
				else if (Type == nodeType)
					throw new HierarchyMismatch();
				// Scans the whole index rather than Nodes and keeps direct children only, so the
				// index must exist and hold the children. For example, a procedure asked for
				// PaintStroke while the index holds three strokes, two of them under it, returns
				// those two.
				foreach (PaintNodeData pData in _collectionAllPaintInstructions)
				{
					if (pData.PaintNode.Type.Equals(nodeType))
					{
						// The list is created on the first node of the requested type found
						// anywhere in the index. The result is therefore null when no such node
						// exists, and an empty list when such nodes exist but none is a direct
						// child.
						if (nodeListOfType == null)
							nodeListOfType = new List<PaintInstructionNode>();
						if (pData.PaintNode.Parent != null && pData.PaintNode.Parent == this)
							nodeListOfType.Add(pData.PaintNode);
					}
				}
			}
			catch (HierarchyMismatch mismatch)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Error, "Unable to get " + nodeType.ToString() + " type data : " , mismatch.Message);
				return null;
			}
			return nodeListOfType;
		}

		#endregion Get All Node

		#region To Get Nodes

		/// <summary>
		/// To get Controller node from the current position
		/// </summary>
		internal PaintSystemNode ControllerNode
		{
			get
			{
				// Each branch climbs a fixed number of levels. A PaintL or SetBrush node climbs
				// five (stroke, procedure, program, task, controller), stroke-level and Sequence
				// nodes four, a procedure three, a program two and a task one. The as cast yields
				// null when the node at that depth is not a NodeSystem.
				if (Type == InstructionType.PaintL || (Type == InstructionType.SetBrush))
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null
						&& Parent.Parent.Parent.Parent != null && Parent.Parent.Parent.Parent.Parent != null)
						return Parent.Parent.Parent.Parent.Parent as NodeSystem;
					else return null;
				}
				else if (Type == InstructionType.PaintStroke || Type == InstructionType.BeginSequence || Type == InstructionType.EndSequence || Type == InstructionType.SupportInst)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null
						&& Parent.Parent.Parent.Parent != null)
						return Parent.Parent.Parent.Parent as NodeSystem;
					else return null;
				}
				else if (Type == InstructionType.Sequence)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null
						&& Parent.Parent.Parent.Parent != null)
						return Parent.Parent.Parent.Parent as NodeSystem;
					else return null;
				}
				else if (Type == InstructionType.Procedure)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null)
						return Parent.Parent.Parent as NodeSystem;
					else return null;
				}
				else if (Type == InstructionType.Program)
				{
					if (Parent != null && Parent.Parent != null)
						return Parent.Parent as NodeSystem;
					else return null;
				}
				else if (Type == InstructionType.Task)
				{
					if (Parent != null)
						return Parent as NodeSystem;
					else return null;
				}
				else if (Type == InstructionType.Action)
				{
					// Action and Move nodes are also taken as five levels below the controller,
					// the same depth as PaintL.
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null
						&& Parent.Parent.Parent.Parent != null && Parent.Parent.Parent.Parent.Parent != null)
						return Parent.Parent.Parent.Parent.Parent as NodeSystem;
					else return null;
				}
				else if (Type == InstructionType.Move)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null
						&& Parent.Parent.Parent.Parent != null && Parent.Parent.Parent.Parent.Parent != null)
						return Parent.Parent.Parent.Parent.Parent as NodeSystem;
					else return null;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// To get Task node from the current position
		/// </summary>
		internal PaintSystemNode TaskNode
		{
			get
			{
				// Uses the ControllerNode depths minus one level, so a PaintL node reaches the
				// task in four steps and a program in one. The cast yields null when that ancestor
				// is not a NodeTask.
				if (Type == InstructionType.PaintL || (Type == InstructionType.SetBrush))
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null && Parent.Parent.Parent.Parent != null)
						return Parent.Parent.Parent.Parent as NodeTask;
					else return null;
				}
				else if (Type == InstructionType.PaintStroke || Type == InstructionType.BeginSequence || Type == InstructionType.EndSequence || Type == InstructionType.SupportInst)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null)
						return Parent.Parent.Parent as NodeTask;
					else return null;
				}
				else if (Type == InstructionType.Sequence)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null)
						return Parent.Parent.Parent as NodeTask;
					else return null;
				}
				else if (Type == InstructionType.Procedure)
				{
					if (Parent != null && Parent.Parent != null)
						return Parent.Parent as NodeTask;
					else return null;
				}
				else if (Type == InstructionType.Program)
				{
					if (Parent != null)
						return Parent as NodeTask;
					else return null;
				}
				else if (Type == InstructionType.Action)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null && Parent.Parent.Parent.Parent != null)
						return Parent.Parent.Parent.Parent as NodeTask;
					else return null;
				}
				else if (Type == InstructionType.Move)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null && Parent.Parent.Parent.Parent != null)
						return Parent.Parent.Parent.Parent as NodeTask;
					else return null;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// To get Program node from the current position
		/// </summary>
		internal PaintInstructionNode ProgramNode
		{
			get
			{
				// Climbs three levels from PaintL, SetBrush, Action and Move, two from
				// stroke-level and Sequence nodes and one from a procedure, while a program
				// returns itself. Task nodes and other types yield null.
				if (Type == InstructionType.PaintL || (Type == InstructionType.SetBrush))
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null)
						return Parent.Parent.Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.PaintStroke || Type == InstructionType.BeginSequence || Type == InstructionType.EndSequence || Type == InstructionType.SupportInst)
				{
					if (Parent != null && Parent.Parent != null)
						return Parent.Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.Sequence)
				{
					if (Parent != null && Parent.Parent != null)
						return Parent.Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.Procedure)
				{
					if (Parent != null)
						return Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.Program)
				{
					return this as PaintInstructionNode;
				}
				else if (Type == InstructionType.Action)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null)
						return Parent.Parent.Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.Move)
				{
					if (Parent != null && Parent.Parent != null && Parent.Parent.Parent != null)
						return Parent.Parent.Parent as PaintInstructionNode;
					else return null;
				}
				else
					return null;
			}
		}

		internal PaintInstructionNode ProcedureNode
		{
			get
			{
				// Climbs two levels from PaintL, SetBrush, Action and Move and one from
				// stroke-level and Sequence nodes, while a procedure returns itself. Sequence
				// counts here as a direct child of a procedure.
				if (Type == InstructionType.PaintL || (Type == InstructionType.SetBrush))
				{
					if (Parent != null && Parent.Parent != null)
						return Parent.Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.PaintStroke || Type == InstructionType.BeginSequence || Type == InstructionType.EndSequence || Type == InstructionType.SupportInst)
				{
					if (Parent != null)
						return Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.Sequence)
				{
					if (Parent != null)
						return Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.Procedure)
				{
					return this as PaintInstructionNode;
				}
				else if (Type == InstructionType.Action)
				{
					if (Parent != null && Parent.Parent != null)
						return Parent.Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.Move)
				{
					if (Parent != null && Parent.Parent != null)
						return Parent.Parent as PaintInstructionNode;
					else return null;
				}
				else
					return null;
			}
		}

		internal PaintInstructionNode PaintStrokeNode
		{
			get
			{
				// A PaintL or SetBrush node returns its parent and stroke-level nodes return
				// themselves. Sequence, procedure, program and task nodes get null.
				if (Type == InstructionType.PaintL || (Type == InstructionType.SetBrush))
				{
					if (Parent != null)
						return Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.PaintStroke || Type == InstructionType.BeginSequence || Type == InstructionType.EndSequence || Type == InstructionType.SupportInst)
				{
					return this as PaintInstructionNode;
				}
				else if (Type == InstructionType.Action)
				{
					// For Action and Move the parent is returned only when a grandparent also
					// exists.
					if (Parent != null && Parent.Parent != null)
						return Parent as PaintInstructionNode;
					else return null;
				}
				else if (Type == InstructionType.Move)
				{
					if (Parent != null && Parent.Parent != null)
						return Parent as PaintInstructionNode;
					else return null;
				}
				else return null;
			}
		}

		#endregion To Get Nodes

		#region Initializating and De-Initializating Instruction tree

		/// <summary>
		/// To Deinitialize the path tree
		/// </summary>
		internal static void DeInitailizeInstructionBase()
		{
			// Clears the shared index and disposes the shared image list. Later lookups see an
			// empty index until nodes are added again.
			if (_collectionAllPaintInstructions != null)
				_collectionAllPaintInstructions.Clear();
			if (imageList != null)
				imageList.Dispose();
		}

		internal void AddDropDownItemsInsertInstructions(ToolStripMenuItem dropDownItem)
		{
			// The last argument is each item's Name, which the Visible lookups below use as the
			// key. Every item shares one of two click handlers, and both branch on the item's
			// Text.
			dropDownItem.DropDownItems.Add(new ToolStripMenuItem("WaitWobj", null, this.mnuInsertAction_Click, "WaitWobj"));
			dropDownItem.DropDownItems.Add(new ToolStripMenuItem("DropWobj", null, this.mnuInsertAction_Click, "DropWobj"));
			dropDownItem.DropDownItems.Add(new ToolStripMenuItem("ActUnit", null, this.mnuInsertAction_Click, "ActUnit"));
			dropDownItem.DropDownItems.Add(new ToolStripMenuItem("DeactUnit", null, this.mnuInsertAction_Click, "DeactUnit"));
			dropDownItem.DropDownItems.Add(new ToolStripMenuItem("MoveL", null, this.mnuInsertMove_Click, "MoveL"));
			dropDownItem.DropDownItems.Add(new ToolStripMenuItem("MoveJ", null, this.mnuInsertMove_Click, "MoveJ"));
            dropDownItem.DropDownItems.Add(new ToolStripMenuItem("MoveAbsJ", null, this.mnuInsertMove_Click, "MoveAbsJ"));
			dropDownItem.DropDownItems.Add(new ToolStripMenuItem("SetDO", null, this.mnuInsertAction_Click, "SetDO"));
			dropDownItem.DropDownItems.Add(new ToolStripMenuItem("ConvSync", null, this.mnuInsertAction_Click, "ConvSync"));

            // Reads the conveyor setting of the controller that owns the active tab's task.
            // Without conveyor support the conveyor items are hidden while the move and SetDO
            // items stay.
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
			PpRsControllerInfo controllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(lgTask.Task.Parent as RsIrc5Controller);

			if (!controllerInfo.ConveyorEnable)
			{
				dropDownItem.DropDownItems["WaitWobj"].Visible = false;
				dropDownItem.DropDownItems["DropWobj"].Visible = false;
				dropDownItem.DropDownItems["ActUnit"].Visible = false;
				dropDownItem.DropDownItems["DeactUnit"].Visible = false;
				dropDownItem.DropDownItems["MoveL"].Visible = true;
				dropDownItem.DropDownItems["MoveJ"].Visible = true;
                dropDownItem.DropDownItems["MoveAbsJ"].Visible = true;
				dropDownItem.DropDownItems["SetDO"].Visible = true;
				dropDownItem.DropDownItems["ConvSync"].Visible = false;
			}
			// Checked after the conveyor rule and overrides it. When the selected node sits under
			// a stroke only SetDO stays visible, so even with a conveyor enabled a stroke child
			// shows SetDO alone.
			if (PaintAddin.browserWindow.ActiveTabView.SelectedNode.Parent is NodeStroke)
			{
				dropDownItem.DropDownItems["WaitWobj"].Visible = false;
				dropDownItem.DropDownItems["DropWobj"].Visible = false;
				dropDownItem.DropDownItems["ActUnit"].Visible = false;
				dropDownItem.DropDownItems["DeactUnit"].Visible = false;
				dropDownItem.DropDownItems["MoveL"].Visible = false;
				dropDownItem.DropDownItems["MoveJ"].Visible = false;
                dropDownItem.DropDownItems["MoveAbsJ"].Visible = false;
				dropDownItem.DropDownItems["SetDO"].Visible = true;
				dropDownItem.DropDownItems["ConvSync"].Visible = false;
			}
		}

		private void mnuInsertMove_Click(object sender, EventArgs e)
		{
			// The undo step opened here is closed in finally on every path, including a declined
			// dialog and a failed insert, because message is still set when finally runs.
			string message = "Insert Move";
			PaintAddin.UndoStepStart(message, false);
			try
			{
				ToolStripItem tsItem = sender as ToolStripItem;
				NodeMove nodeMove = new NodeMove();
                LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
				PaintInstructionNode selectedNode = PaintAddin.browserWindow.ActiveTabView.SelectedNode as PaintInstructionNode;
				int Idx = selectedNode.Index;
				PaintInstructionNode procNode = null;
				bool isSIPresent = false;
				// A support-instructions node is matched by its type name and its parent is taken
				// as the procedure. Any other selection is treated as an instruction two levels
				// below the procedure.
				if (PaintAddin.browserWindow.ActiveTabView.SelectedNode.GetType().Name.Equals("NodeSupportInstructions"))
				{
					procNode = PaintAddin.browserWindow.ActiveTabView.SelectedNode.Parent as PaintInstructionNode;
					isSIPresent = true;
				}
				else
				{
					procNode = PaintAddin.browserWindow.ActiveTabView.SelectedNode.Parent.Parent as PaintInstructionNode;
				}

				RsPathProcedure pathProcedure = Common.Helper.GetRsPathProcedure(procNode);
				// Nothing is created unless the user answers Yes; the new move takes the robot's
				// current tool position.
				DialogResult dr = MessageBox.Show("Instruction would be created at the current robot tool position. Do you want to proceed ?",
				                   "Painting PowerPac", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dr == System.Windows.Forms.DialogResult.Yes)
				{
					RsMoveInstruction moveInstruction = null;
					// The menu text picks the move kind and its icon: MoveL gets the target icon,
					// while MoveJ and MoveAbsJ get the joint-target icon.
					if (tsItem.Text == "MoveL")
					{
						moveInstruction = ConveyorFunctions.CreateMoveLinearInstruction(lgTask, pathProcedure);
						nodeMove.ImageKey = "TARGETS";
						nodeMove.SelectedImageKey = "TARGETS";
					}
					else if (tsItem.Text == "MoveJ")
					{
						moveInstruction = ConveyorFunctions.CreateMoveJointInstruction(lgTask, pathProcedure);
						nodeMove.ImageKey = "JOINTTARGETS";
						nodeMove.SelectedImageKey = "JOINTTARGETS";
					}
                    else if (tsItem.Text == "MoveAbsJ")
                    {
                         moveInstruction = ConveyorFunctions.CreateMoveAbsInstruction(lgTask, pathProcedure);
                        nodeMove.ImageKey = "JOINTTARGETS";
                        nodeMove.SelectedImageKey = "JOINTTARGETS";
                    }
					nodeMove.RsInstruction = moveInstruction;
					// The new instruction is added to the procedure relative to the selected
					// node's instruction. When the selection has none, Helper.GetValidInstruction
					// supplies the reference.
					RsInstruction rsCurrentIntruction = Helper.GetRsInstruction(selectedNode);
					if (rsCurrentIntruction == null)
					{
						rsCurrentIntruction = Helper.GetValidInstruction(selectedNode, rsCurrentIntruction);
					}
					pathProcedure.Instructions.Add(moveInstruction, rsCurrentIntruction);
					// The UID is set before AddNodeInHash because the index is keyed by it.
					nodeMove.UID = moveInstruction.UniqueId;
					nodeMove.AddNodeInHash();
					nodeMove.Text = moveInstruction.DisplayName;
					// Under a support-instructions node the move becomes its first child.
					// Otherwise it goes right after the selected node in the same parent, using
					// the index read before any change, so a selection at index 2 puts the move at
					// index 3.
					if (isSIPresent)
					{
						selectedNode.Nodes.Insert(0, nodeMove);
					}
					else
					{
						selectedNode = selectedNode.Parent as PaintInstructionNode;
						selectedNode.Nodes.Insert(Idx + 1, nodeMove);
					}
				}
			}
			catch (Exception ex)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message.ToString());
			}
			finally
			{
				if (message != null)
				{
					PaintAddin.UndoStepEnd();
					message = null;
				}
			}
		}

		internal void UpdateMoveInstructionToolTipText(RsInstruction inst)
		{
			try
			{
				// The tooltip is replaced only when inst is non-null and building the text
				// succeeds. Otherwise the previous text stays and any exception is logged.
				string moveInstToolTipText = string.Empty;
				if (inst != null)
				{
					RsInstruction moveInstruction = inst;
					// Starts with the instruction name, followed by a space and the formatted
					// arguments when the instruction has any.
					moveInstToolTipText = moveInstruction.Name;
					if (moveInstruction.InstructionArguments != null)
						moveInstToolTipText = moveInstToolTipText + " " + ArgumentListFormatter.GetFormattedArgumentList(moveInstruction, null);

					bool wrongModule; string argValue; string wobjNotFound;
					ConfigurationStatus status = GetConfigurationAndModuleStatus(out wrongModule, out argValue, out wobjNotFound, inst as RsInstruction);

					// Each problem adds its own line: first a target not declared in the
					// procedure's module scope, then a missing work object. A missing work object
					// takes precedence over the configuration-status text.
					if (wrongModule)
						moveInstToolTipText = moveInstToolTipText + Environment.NewLine + string.Format(ResManager.GetString("TOOLTIP_DIFFERENT_MODULE"), argValue);
					if (wobjNotFound != null)
						moveInstToolTipText = moveInstToolTipText + Environment.NewLine + string.Format(ResManager.GetString("WORKOBJECT_NOT_FOUND"), wobjNotFound);
					else if (status != ConfigurationStatus.Done)
						moveInstToolTipText += GetConfigurationStatusToolTipText(status);

					this.ToolTipText = moveInstToolTipText;
				}
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}

		}

		public ConfigurationStatus GetConfigurationAndModuleStatus(out bool wrongModule, out string argName, out string wobjNotFound, RsInstruction inst)
		{
			// Starts as NotVerified. A non-move instruction gets this value back, and so does a
			// to-point whose declaration is not a robtarget.
			ConfigurationStatus status = ConfigurationStatus.NotVerified;
			wrongModule = false;
			wobjNotFound = null;
			argName = string.Empty;
			// inst must sit in an RsPathProcedure whose parent is an RsTask. These lookups run
			// before the try, so a failure here reaches the caller rather than the log.
			RsPathProcedure pathProcedure = inst.Parent as RsPathProcedure;
			RsTask rsTask = pathProcedure.Parent as RsTask;

			try
			{
				RsMoveInstruction moveInst = inst as RsMoveInstruction;

				if (moveInst == null)
					return status;

				RsInstructionArgument pointArg = moveInst.GetToPointArgument();

				// A to-point target takes its status from the robtarget declaration found in the
				// procedure's module scope. An undeclared name sets wrongModule instead.
				if (pointArg != null)
				{
					argName = pointArg.Value;
					RsDataDeclaration dataDecl = rsTask.FindDataDeclarationFromModuleScope(argName, pathProcedure.ModuleName);

					if (dataDecl != null)
					{
						RsRobTarget robTarget = dataDecl as RsRobTarget;
						if (robTarget != null)
						{
							status = robTarget.ConfigurationStatus;
						}
					}
					else
					{
						wrongModule = true;
					}
				}
				else
				{
					// Joint targets count as Done without any configuration check; only a missing
					// declaration is flagged.
					RsInstructionArgument toJointPosArg = moveInst.GetToJointPosArgument();

					if (toJointPosArg != null)
					{
						argName = toJointPosArg.Value;
						status = ConfigurationStatus.Done;
						RsDataDeclaration dataDecl = rsTask.FindDataDeclarationFromModuleScope(argName, pathProcedure.ModuleName);
						if (dataDecl == null)
						{
							wrongModule = true;
						}
					}
				}
				// A named work object that is not found in scope is reported by its name through
				// wobjNotFound. An empty or absent argument is skipped.
				RsInstructionArgument wobjArg = moveInst.GetWObjArgument();
				if (wobjArg != null && !string.IsNullOrEmpty(wobjArg.Value))
				{
					RsDataDeclaration dataDecl = rsTask.FindDataDeclarationFromModuleScope(wobjArg.Value, pathProcedure.ModuleName);

					if (dataDecl == null)
					{
						wobjNotFound = wobjArg.Value;
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged, and the status reached so far is returned with the out
				// values as they stood at that point.
				PaintAddin.ErrorLog(ex);
			}
			return status;
		}

		internal string GetConfigurationStatusToolTipText(ConfigurationStatus cfgStatus)
		{
			// Only NoSolutions and NotVerified yield text, each prefixed with a newline so it can
			// be appended as its own tooltip line. Done and any other status give an empty string.
			switch (cfgStatus)
			{
				case ConfigurationStatus.NoSolutions:
					return Environment.NewLine + ResManager.GetString("TOOLTIP_CONFIGURATION_NO_SOLUTIONS");

				case ConfigurationStatus.NotVerified:
					return Environment.NewLine + ResManager.GetString("TOOLTIP_CONFIGURATION_NOT_VERIFIED");
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// click handler for mnuInsertAction 
		/// inserts a new action instruction after the currently selected node
		/// </summary>
		/// <param name="sender">the menu instance that was clicked</param>
		/// <param name="e">event args</param>
		private void mnuInsertAction_Click(object sender, EventArgs e)
		{
			// As in mnuInsertMove_Click, the undo step is always ended in finally; there is no
			// confirmation dialog here.
			string message = "Insert Action";
			
			PaintAddin.UndoStepStart(message, false);
			try
			{
				NodeAction nodeAction = new NodeAction();
				ToolStripItem tsItem = sender as ToolStripItem;
				LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
				RsActionInstruction actionInstruction = null; ;
				PaintInstructionNode selectedNode = PaintAddin.browserWindow.ActiveTabView.SelectedNode as PaintInstructionNode;
				int Idx = selectedNode.Index;
				List<string> lstStringList = new List<string>();
				// The active work object's ToString value becomes the argument of WaitWObj and
				// DropWObj.
				string strWobj = lgTask.Task.ActiveWorkObject.ToString();
				nodeAction.ImageKey = "SETBRUSH";
				nodeAction.SelectedImageKey = "SETBRUSH";
				RsPathProcedure pathProcedure = null;
				// The menu text maps to an instruction name and argument list. WaitWobj and
				// DropWobj take the work object, ConvSync becomes CnvSync with \On, ActUnit and
				// DeactUnit take CNV1, and SetDO takes doSignal and 0. The helper also returns the
				// target procedure through its out parameter.
				if (tsItem.Text == "WaitWobj")
				{
					lstStringList.Add(strWobj);
					actionInstruction = Helper.CreateNewActionInstruction(lstStringList, "WaitWObj", "Default", out pathProcedure);
				}
				else if (tsItem.Text == "DropWobj")
				{
					lstStringList.Add(strWobj);
					actionInstruction = Helper.CreateNewActionInstruction(lstStringList, "DropWObj", "Default", out pathProcedure);
				}
				else if (tsItem.Text == "ConvSync")
				{
					lstStringList.Add(@"\On");
					actionInstruction = Helper.CreateNewActionInstruction(lstStringList, "CnvSync", "Default", out pathProcedure);
				}
				else if (tsItem.Text == "ActUnit")
				{
					lstStringList.Add("CNV1");
					actionInstruction = Helper.CreateNewActionInstruction(lstStringList, "ActUnit", "Default", out pathProcedure);
				}
				else if (tsItem.Text == "DeactUnit")
				{
					lstStringList.Add("CNV1");
					actionInstruction = Helper.CreateNewActionInstruction(lstStringList, "DeactUnit", "Default", out pathProcedure);
				}
				else if (tsItem.Text == "SetDO")
				{
					lstStringList.Add("doSignal");
					lstStringList.Add("0");
					actionInstruction = Helper.CreateNewActionInstruction(lstStringList, "SetDO", "Default", out pathProcedure);
				}
				RsInstruction rsCurrentIntruction = Helper.GetRsInstruction(selectedNode);
				nodeAction.RsInstruction = actionInstruction;
				if (rsCurrentIntruction == null)
				{
					rsCurrentIntruction = Helper.GetValidInstruction(selectedNode, rsCurrentIntruction);
				}
				// When the text matches no branch, actionInstruction and pathProcedure stay null
				// and this call throws, which the catch below logs.
				pathProcedure.Instructions.Add(actionInstruction, rsCurrentIntruction);
				nodeAction.UID = actionInstruction.UniqueId;
				nodeAction.AddNodeInHash();
				nodeAction.Text = actionInstruction.DisplayName;
				// Placement follows the same rule as moves: the first child of a
				// support-instructions node, otherwise right after the selected node.
				if (PaintAddin.browserWindow.ActiveTabView.SelectedNode.GetType().Name.Equals("NodeSupportInstructions"))
				{
					selectedNode.Nodes.Insert(0, nodeAction);
				}
				else
				{
					selectedNode = selectedNode.Parent as PaintInstructionNode;
					selectedNode.Nodes.Insert(Idx + 1, nodeAction);
				}
			}
			catch (Exception ex)
			{
				PaintAddin.OutputLog(LogMessageSeverity.Error,ex.Message.ToString());
			}
			finally
			{
				if (message != null)
				{
					PaintAddin.UndoStepEnd();
					message = null;
				}
			}

		}

		internal void AddDropDownItemsWorkObjects(ToolStripMenuItem dropDownItem)
		{
			// Lists the conveyor work objects of the active task and marks the active one with a
			// -(Active) suffix.
			LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
			int Idx = 0;
			List<RsWorkObject> rsWobjList = Helper.GetConveyorWorkObjects(lgTask);
			foreach (RsWorkObject rsWorkObject in rsWobjList)
			{
				if (rsWorkObject == lgTask.Task.ActiveWorkObject)
				{
					dropDownItem.DropDownItems.Add(rsWorkObject.DisplayName+"-(Active)");
				}
				else
				{
					dropDownItem.DropDownItems.Add(rsWorkObject.DisplayName);
				}
				// Idx counts from zero, so it points at the item just added only when the
				// drop-down starts empty.
				dropDownItem.DropDownItems[Idx].Click += new EventHandler(dropDownItem_WorkObject_Click);
				Idx++;
			}
		}

		private void dropDownItem_WorkObject_Click(object sender, EventArgs e)
		{
			ToolStripDropDownItem dropDownItem = sender as ToolStripDropDownItem;
			ToolStripItem toolStripItem = dropDownItem.OwnerItem;
			PaintInstructionNode selectedNode = PaintAddin.browserWindow.ActiveTabView.SelectedNode as PaintInstructionNode;
			LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
			// Candidates are the task's declarations of the active work object's type, and the
			// clicked item's text is matched against their display names.
			RsDataDeclaration[] workObjectDeclarations = lgTask.Task.FindDataDeclarationsByType(lgTask.Task.ActiveWorkObject.GetType());
			if (workObjectDeclarations != null)
			{
				foreach (RsDataDeclaration dataDeclaration in workObjectDeclarations)
				{
					// Strips the suffix added by AddDropDownItemsWorkObjects. For example,
					// wobj1-(Active) splits into two parts and the item text becomes wobj1, which
					// then matches the declaration passed to Helper.ChangeWorkObject.
					string[] workObjectName = dropDownItem.Text.Split('-');
					if (workObjectName.Length == 2)
					{
						string wObjName = workObjectName[0].ToString().TrimEnd(' ');
						dropDownItem.Text = wObjName;
					}
					if (dataDeclaration is RsWorkObject && dataDeclaration.DisplayName.Equals(dropDownItem.Text))
					{
						RsWorkObject rsWorkObject = dataDeclaration as RsWorkObject;
						Helper.ChangeWorkObject(lgTask, selectedNode, rsWorkObject);
					}
				}
			}
		}

		#endregion Initializating and De-Initializating Instruction tree

		#region Data

		/// <summary>
		/// It is a static Hash table containing the collection of PaintInstructionNode
		/// </summary>
		private static PaintNodeDataCollection _collectionAllPaintInstructions;
		/// <summary>
		/// Shared image list that DeInitailizeInstructionBase disposes.
		/// </summary>
		private static ImageList imageList;
		#endregion Data
	}
}
