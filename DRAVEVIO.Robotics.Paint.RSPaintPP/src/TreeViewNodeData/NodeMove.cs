/*
 * Builds and handles the context menu for a tree node that wraps one move instruction inside a
 * path procedure. Assigning RsInstruction records the instruction's unique id, registers the node
 * in the hash and refreshes its tooltip. Each menu item is routed through cmd_Click by its Name.
 * That handler either passes the work to Common.Helper or picks the active process definition and
 * motion type and then starts an insert. After an insert or edit starts, the node finds buttons in
 * the tool control window by their fixed child positions and hooks their Click events. The static
 * target-name list and counter are shared by every NodeMove.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
	/// <summary>
	/// For managing a nodemove
	/// The node can be a NodeMove (PaintL,  MoveL, MoveJ, MoveAbsJ or MoveC)
	/// </summary>
	internal sealed class NodeMove : PaintInstructionNode
	{
		/// <summary>
		/// Backing value for UID; it is set directly or copied from UniqueId whenever a non-null
		/// instruction is assigned.
		/// </summary>
		private string uid;
		private RsMoveInstruction rsInstruction;

		public NodeMove()
			: base()
		{
		}
		internal override string UID 
		{ 
			get 
			{
				return uid; 
			}  
			set 
			{
				uid = value; 
			}
		}

		internal override InstructionType Type
		{
			get
			{
				return InstructionType.Move;
			}
		}
		
		

		internal new RsMoveInstruction RsInstruction
		{
			get
			{
				return rsInstruction;
			}
			set
			{
				// Assigning null clears the instruction but leaves uid, the hash entry and the
				// tooltip as they were.
				this.rsInstruction = value;
				if (rsInstruction != null)
				{
					this.uid = rsInstruction.UniqueId;
					AddNodeInHash();
					UpdateMoveInstructionToolTipText(rsInstruction);
				}
			}
		}

		/// <summary>
		/// Returns the single-selection menu as ToolStripItem objects in display order: insert
		/// submenus, copy/paste, modify, the pose tools and delete, with separators between the
		/// groups.
		/// </summary>
		internal  ArrayList CreateContextMenuItems()
		{
			ArrayList contextMenuItemList = new ArrayList();
            ToolStripMenuItem subMenuMove = new ToolStripMenuItem("Insert Move Instruction", RibbonImages.RsMoveInstructionL)
				{
				};
			subMenuMove.DropDownItems.Add(new ToolStripMenuItem(ResManager.GetString("PaintLDO"), RibbonImages.RsMoveInstructionL, new EventHandler(cmd_Click), "MENU_INSERT_PAINTLDO"));
			subMenuMove.DropDownItems.Add(new ToolStripMenuItem("MoveL", RibbonImages.RsMoveInstructionL, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_L"));
			subMenuMove.DropDownItems.Add(new ToolStripMenuItem("MoveJ", RibbonImages.RsMoveInstructionJ, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_J"));
            subMenuMove.DropDownItems.Add(new ToolStripMenuItem("MoveAbsJ", RibbonImages.RsMoveInstructionJ, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_ABS_J"));


			ToolStripMenuItem subMenuAction = new ToolStripMenuItem("Insert Action Instruction", RibbonImages.InstructionAction, new EventHandler(cmd_Click), "MENU_INSERT_ACTION")
				{
				};
            ToolStripMenuItem subMenuSequence = new ToolStripMenuItem("Insert Sequence Instruction", RibbonImages.RsPathProcedureCall, new EventHandler(cmd_Click), "MENU_INSERT_SEQUENCE")
			    {
			    };
            
		    // Reaches the task by going two tree levels up to the NodeProcedure and from its
		    // procedure to the parent RsTask. This node must therefore sit exactly two levels
		    // below a NodeProcedure.
		    RsTask rsTask = (Parent.Parent as NodeProcedure).RsProcedure.Parent as RsTask ;
		    foreach (RsPathProcedure pp in rsTask.PathProcedures)
		    {
                // Only non-local procedures are offered as sequence calls. Each item's Name is not
                // read by its handler, which uses the item's Text as the procedure name.
                if (pp.Local==false)
                    subMenuSequence.DropDownItems.Add(new ToolStripMenuItem(pp.DisplayName, null, new EventHandler(Insert_Sequence_Click), "MENU_INSERT_MOVE_L"));
		    }
            contextMenuItemList.Add(subMenuMove);
			contextMenuItemList.Add(subMenuAction);
            contextMenuItemList.Add(subMenuSequence);
			contextMenuItemList.Add(new ToolStripSeparator());
			
			ToolStripMenuItem tsmiCopy = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(cmd_Click), "MENU_COPY");
			tsmiCopy.ToolTipText = "For copying the contents to the clipboard";
			contextMenuItemList.Add(tsmiCopy);
			
			ToolStripMenuItem tsmiPaste = new ToolStripMenuItem(ResManager.GetString("CMENU_PASTE"), RibbonImages.Paste_Paint, new EventHandler(cmd_Click), "MENU_PASTE");
			tsmiPaste.ToolTipText = "For pasting the contents of the clipboard";
			contextMenuItemList.Add(tsmiPaste);
			
			contextMenuItemList.Add(new ToolStripSeparator());
			
			ToolStripMenuItem tsmiModify = new ToolStripMenuItem(ResManager.GetString("CMENU_MODIFYPAINTL"), null, new EventHandler(cmd_Click), "MENU_MODIFYINST");
			tsmiModify.ToolTipText = "For modifying the instruction parameters";
			contextMenuItemList.Add(tsmiModify);
			
			contextMenuItemList.Add(new ToolStripSeparator());
			// MoveAbsJ instructions get no adjust, flip or rotate items, and the separator that
			// follows them is left out as well, so Delete comes right after the modify separator.
			if(rsInstruction.Name != "MoveAbsJ")
			{
				tsmiModify = new ToolStripMenuItem(ResManager.GetString("Adjust Pose"), null, new EventHandler(cmd_Click), "MENU_ADJUSTPOSE");
				tsmiModify.ToolTipText = "Modify the position and orientation of target(s)";
				contextMenuItemList.Add(tsmiModify);

			
				tsmiModify = new ToolStripMenuItem(ResManager.GetString("Flip by 180"), RibbonImages.Flip, new EventHandler(cmd_Click), "MENU_FLIP180");
				tsmiModify.ToolTipText = "Flip the selected targets by 180 degrees";
				contextMenuItemList.Add(tsmiModify);
			
				tsmiModify = new ToolStripMenuItem("Rotate Clockwise", RibbonImages.AntiClockwise, new EventHandler(cmd_Click), "MENU_ROTATECLOCKWISE");
				tsmiModify.ToolTipText = "Rotate the selected targets clockwise by 90 degrees";
				contextMenuItemList.Add(tsmiModify);
			
				tsmiModify = new ToolStripMenuItem("Rotate Counter Clockwise", RibbonImages.Clockwise, new EventHandler(cmd_Click), "MENU_ROTATECOUNTERCLOCKWISE");
				tsmiModify.ToolTipText = "Rotate the selected targets counter clockwise by 90 degrees";
				contextMenuItemList.Add(tsmiModify);			
				contextMenuItemList.Add(new ToolStripSeparator());
			}
			tsmiModify = new ToolStripMenuItem(ResManager.GetString("CMENU_DELETETARGET"), RibbonImages.EditDelete, new EventHandler(cmd_Click), "MENU_DELETEINST");
			tsmiModify.ToolTipText = "For deleting instruction";
			contextMenuItemList.Add(tsmiModify);
			
			return contextMenuItemList;
		}

	    /// <summary>
	    /// Creates a procedure call to the procedure named by the clicked item's Text and adds it
	    /// to this node's procedure, passing this instruction as the reference position. The
	    /// browser refresh happens inside the undo step, before UndoStepEnd.
	    /// </summary>
	    private void Insert_Sequence_Click(object sender, EventArgs e)
	    {
            PaintAddin.UndoStepStart("Add Sequence Instruction", false);
            var tsmi = sender as ToolStripMenuItem;
            RsTask rsTask = (Parent.Parent as NodeProcedure).RsProcedure.Parent as RsTask;
	        var parent = (Parent.Parent as NodeProcedure).RsProcedure;
	        var lgtask = new LgTask(rsTask);
	       var newInstruction= lgtask.CreateProcedureCallInstruction(tsmi.Text);
	       parent.Instructions.Add(newInstruction, this.RsInstruction);
            PaintAddin.RefreshBrowser();
            PaintAddin.UndoStepEnd();
	    }
        /// <summary>
        /// Menu for a multi-node selection: only copy and delete. Here delete uses MENU_DELETE,
        /// which calls DeleteCommon instead of DeleteInstruction for this node.
        /// </summary>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList contextMenuItemList = new ArrayList();
            ToolStripMenuItem tsmiCopy = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(cmd_Click), "MENU_COPY");
            tsmiCopy.ToolTipText = "For copying the contents to the clipboard";
            contextMenuItemList.Add(tsmiCopy);
            contextMenuItemList.Add(new ToolStripSeparator());
            tsmiCopy = new ToolStripMenuItem("Delete", RibbonImages.EditDelete, new EventHandler(cmd_Click), "MENU_DELETE");
            tsmiCopy.ToolTipText = "For deleting instructions";
            contextMenuItemList.Add(tsmiCopy);
            
			return contextMenuItemList;
        }
		/// <summary>
		/// Dispatches on the item's Name; any name without a case returns without doing anything.
		/// </summary>
		private void cmd_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			
			switch (tsmi.Name)
			{
			    case "MENU_MODIFYINST":
					ModifyInstruction();
					break;				
				case "MENU_FLIP180":
					Common.Helper.Flip180();
					break;
				case "MENU_ROTATECLOCKWISE":
					Common.Helper.RotateClockwise();
					break;
				case "MENU_ROTATECOUNTERCLOCKWISE":
					Common.Helper.RotateCounterClockwise();
					break;
				case "MENU_ADJUSTPOSE":
					Common.Helper.AdjustPositionAndOrientation(this);
					break;
				case "MENU_DELETE":
					Common.Helper.DeleteCommon();
					break;
			    case "MENU_DELETEINST":
			        Common.Helper.DeleteInstruction(this);
			        break;
				case "MENU_COPY":
					Common.Helper.Copy("cmd_Click");
					break;
				case "MENU_PASTE":
					Common.Helper.Paste();
					break;
				case "MENU_INSERT_MOVE_L":
					// The "Move" definition must be made active first, because the motion type is
					// set on that definition's active template.
					Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"];
					Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
					DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.InsertRSMove();
					SubscribeEventsForMoveInsert();
					break;
				case "MENU_INSERT_MOVE_J":
					Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"];
					Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Joint;
					DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.InsertRSMove();
					SubscribeEventsForMoveInsert();
					break;
                case "MENU_INSERT_MOVE_ABS_J":
                    (ProcedureNode as NodeProcedure).SetAsActive();
					Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["MoveAbs"];
					DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.InsertRSMoveAbsJ();
					SubscribeEventsForAction();
					break;
                case "MENU_INSERT_PAINTLDO":
					Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["ProcessDefinitions_PaintDO_0"];
                    // The paint definition's first template is chosen explicitly before the motion
                    // type is set on it.
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate = Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ProcessTemplates[0];
					Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
					DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.InsertRSMove(); 
					SubscribeEventsForMoveInsert();		
					break;
				case "MENU_INSERT_ACTION":
					DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.InsertRSAction();
					SubscribeEventsForAction();
					break;
				default:
					return;
			}
		}
		
		/// <summary>
		/// Looks for the create button as the second control under the first child of the window's
		/// first child. Removing the handler before adding it keeps exactly one subscription across
		/// repeated calls. Any exception is swallowed, so a different window layout just leaves the
		/// button unhooked.
		/// </summary>
		private void SubscribeEventsForAction()
		{
			try
			{
				Control ctrl = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows["ToolControlWindow"].Control;
				if (ctrl != null)
				{
					if (ctrl.Controls.Count > 0)
					{
						Control.ControlCollection ctrlColl = ctrl.Controls[0].Controls;
						if (ctrlColl.Count > 0)
						{
							Control.ControlCollection ctrlColl2 = ctrlColl[0].Controls;
							if (ctrlColl2.Count > 0)
							{
								Control ctrl1 = ctrlColl2[1];
								if (ctrl1 != null && ctrl1 is Button)
								{
									ctrl1.Click -= new System.EventHandler(CreateInstruction_Click);
									ctrl1.Click += new System.EventHandler(CreateInstruction_Click);
								}
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Closes the properties editor and makes this instruction the only selection, so the
		/// "ToolEditInstruction" command works on it. Once the command has run, the button at the
		/// same position as the action create button is hooked to ctrl_Click.
		/// </summary>
		private void ModifyInstruction()
		{
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
			RsInstruction instruction = null;
			instruction = RsInstruction;
            
			DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
			DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(instruction);
			DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton commandBarControl = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("ToolEditInstruction");
			
			if (commandBarControl != null)
			{
				commandBarControl.Execute();
                var tabs = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows;
                Control ctrl = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows["ToolControlWindow"].Control;
                if (ctrl != null)
				{
					Control ctrl1 = ctrl.Controls[0].Controls[0].Controls[1];
					if (ctrl1 != null && ctrl1 is Button)
					{
						ctrl1.Click -= new System.EventHandler(ctrl_Click);
						ctrl1.Click += new System.EventHandler(ctrl_Click);
					}
					
				}
			}
		}
        
		/// <summary>
		/// Called when the edit window's button is clicked. For MoveL, MoveJ, MoveAbsJ and MoveC it
		/// copies the new display name into the node Text and rebuilds the tooltip; any other
		/// instruction name leaves the node unchanged.
		/// </summary>
		private void ctrl_Click(object sender, EventArgs e)
		{
			RsInstruction instruction = RsInstruction;
			if (instruction != null)
			{
				switch (instruction.Name)
				{
			    	case "MoveL":
					case "MoveJ":
					case "MoveAbsJ":
					case "MoveC":
						Text = instruction.DisplayName;
						UpdateMoveInstructionToolTipText(instruction);
						break;
				}
			}
		}
		
		/// <summary>
		/// Target names recorded by Add_Click and read by CreateInstruction_Click. Because the list
		/// is static, it is shared across all nodes.
		/// </summary>
		private static readonly List<string> DefaultTargetNames = new List<string>();

		/// <summary>
		/// Hooks the create button (first control of the first panel) and the add button (first
		/// control of the fourth child of the second panel) in the tool control window, and takes
		/// the prefix and number of the window's next target name. Exceptions are swallowed, as in
		/// SubscribeEventsForAction.
		/// </summary>
		void SubscribeEventsForMoveInsert()
		{
			try
			{
				Control ctrl = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows["ToolControlWindow"].Control;
				if (ctrl != null)
				{
					if (ctrl.Controls.Count > 0)
					{
						Control.ControlCollection ctrlColl = ctrl.Controls[0].Controls;
						if (ctrlColl.Count > 0)
						{
							Control.ControlCollection ctrlColl2 = ctrlColl[0].Controls;
							if (ctrlColl2.Count > 0)
							{
								Control ctrl1 = ctrlColl2[0];
								if (ctrl1 != null && ctrl1 is Button)
								{
									ctrl1.Click -= new System.EventHandler(CreateInstruction_Click);
									ctrl1.Click += new System.EventHandler(CreateInstruction_Click);
								}
							}
						    // Cleared before the add button is hooked, so names recorded for an
						    // earlier insert are not made local by this one.
						    DefaultTargetNames.Clear();
						    if(ctrlColl.Count > 1)
						    ctrlColl2 = ctrlColl[1].Controls;
							if (ctrlColl2.Count > 3)
							{
								Control.ControlCollection ctrlColl22 = ctrlColl2[3].Controls;
								if (ctrlColl22.Count > 0)
								{
									Control ctrl2 = ctrlColl22[0];
									if (ctrl2 != null && ctrl2 is Button)
									{
										ctrl2.Click -= new System.EventHandler(Add_Click);
										ctrl2.Click += new System.EventHandler(Add_Click);
										// The window names the next target in the seventh control of this panel's
										// first child, for example "Target_20": prefix "Target_" and number 20.
										targetNumber = Common.Helper.SplitTargetName(ctrlColl2[0].Controls[6].Text, out defaultTargetName);
									}
								}
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}


        /// <summary>
        /// Records the next target name only when defaultTargetName is set. The counter advances by
        /// 10 on every click either way: with targetNumber at 20, the name is defaultTargetName
        /// followed by 20, and the counter becomes 30.
        /// </summary>
        void Add_Click(object sender, System.EventArgs e)
		{
			if(defaultTargetName!=null && DefaultTargetNames!=null)
			DefaultTargetNames.Add(defaultTargetName+ targetNumber);
			targetNumber += 10;
		}

		/// <summary>
		/// For each recorded name, looks up the declaration in the scope of the active path
		/// procedure's module, then marks it Local and moves it to that module. Names that are not
		/// found are skipped. The list is not cleared here; that happens on the next
		/// SubscribeEventsForMoveInsert call. Finally the browser is refreshed and the tool window
		/// is hidden.
		/// </summary>
		void CreateInstruction_Click(object sender, EventArgs e)
		{
			RsPathProcedure pathProc = Station.ActiveStation.ActiveTask.ActivePathProcedure;
			foreach (string name in DefaultTargetNames)
			{
				RsDataDeclaration rsDataDeclaration = Station.ActiveStation.ActiveTask.FindDataDeclarationFromModuleScope(name, pathProc.ModuleName);
			    
			    if (rsDataDeclaration != null)
				{
					rsDataDeclaration.Local = true;
                    rsDataDeclaration.ModuleName = pathProc.ModuleName;
				}
			}
			 PaintAddin.RefreshBrowser();
			var tool= DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows["ToolControlWindow"];
			 tool.Visible = false;
		}

		/// <summary>
		/// Static prefix and running counter used by Add_Click; both are shared by every NodeMove.
		/// </summary>
		static string defaultTargetName;
		static int targetNumber;
	}
}
