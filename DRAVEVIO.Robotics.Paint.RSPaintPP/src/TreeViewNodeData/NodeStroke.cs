/*
 * Tree node for one paint stroke that builds its right-click menus and carries out the chosen
 * command. Every command item uses the same handler, cmd_Click, which switches on the item's Name
 * and passes the work to a Common.Helper method, handing over this node only when the action is
 * tied to one stroke. The UID setter and Remove keep the node registered through AddNodeInHash and
 * RemoveNodeFromHash. The "View Tool at Target" submenu is built from the active station's tool
 * mechanisms. Checking one of its entries runs ViewToolAtTarget and stores the entry's name in
 * browserWindow.LastSelectedTool, so the next menu shows it checked again.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
	internal sealed class NodeStroke : PaintInstructionNode 
	{
        /// <summary>
        /// Backing field for UID; holding a non-null value means AddNodeInHash has been called for
        /// it.
        /// </summary>
        private string uid;
        /// <summary>
        /// Stored exactly as assigned; this class applies no range check or unit conversion.
        /// </summary>
        private double sprayAngleValue;
        /// <summary>
        /// Nothing in this class changes it; it is only read when a menu is built, to choose
        /// between the Hide and Show items.
        /// </summary>
        private bool hidden;

        internal override string UID
        {
            get { return uid; }
            set
            {
                uid = value;
                // Only non-null values are registered. Assigning null clears the field but does
                // not call RemoveNodeFromHash; only Remove does that.
                if (uid != null)
                {
                    AddNodeInHash();
                }
            }
        }

        public double SprayAngleValue
        {
            get
            {
                return sprayAngleValue;
            }
            set
            {
                sprayAngleValue = value;
            }
        }

        public bool Hidden
        {
            get
            {
                return hidden;
            }
            set
            {
                hidden = value;
            }
        }

		public NodeStroke()
		{
		}        

        internal override InstructionType Type
        {
            get { return InstructionType.PaintStroke; }
        }

        internal override void Remove()
        {
            // The base removal runs first and the hash entry is dropped afterwards, so the node
            // stays findable by UID while the base logic runs.
            base.Remove();
            RemoveNodeFromHash();
        }

        /// <summary>
        /// Builds the menu for a single selected stroke, in groups split by separators: insert,
        /// support instructions, copy, modify, the pose and orientation commands, tool preview,
        /// hide or show, and delete. The fourth constructor argument of each item becomes its Name,
        /// which is the key cmd_Click switches on.
        /// </summary>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList menuItems = new ArrayList();

            ToolStripMenuItem toolStripMenuItemPs = new ToolStripMenuItem("Insert PaintStroke", Properties.RibbonImages.rsPaintstrokeInsert, new EventHandler(cmd_Click), "MENU_INSERTPS");      
            toolStripMenuItemPs.ToolTipText = "For inserting Paintstrokes after the selected PaintStroke";
            menuItems.Add(toolStripMenuItemPs);
            menuItems.Add(new ToolStripSeparator());
           
            // Clicking the parent item matches no case in cmd_Click, so only its Above and Below
            // children trigger an action. They call AddSupportInstructions with true and false
            // respectively.
            ToolStripMenuItem supportinstruction = new ToolStripMenuItem(ResManager.GetString("Insert Support Instructions"), Properties.RibbonImages.Conveyor1, new EventHandler(cmd_Click), "MENU_ADDSUPPORTINST");
            supportinstruction.DropDownItems.Add(new ToolStripMenuItem("Above", null, new EventHandler(cmd_Click), "MENU_INSERT_ABOVE"));
            supportinstruction.DropDownItems.Add(new ToolStripMenuItem("Below", null, new EventHandler(cmd_Click), "MENU_INSERT_BELOW"));
            
            menuItems.Add(supportinstruction);
            menuItems.Add(new ToolStripSeparator());

            toolStripMenuItemPs = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), Properties.RibbonImages.Copy_Paint, new EventHandler(cmd_Click), "MENU_COPY");
            toolStripMenuItemPs.ToolTipText = "For copying the contents to the clipboard";
            menuItems.Add(toolStripMenuItemPs);
            menuItems.Add(new ToolStripSeparator());
           
            toolStripMenuItemPs = new ToolStripMenuItem(ResManager.GetString("CMENU_MODIFYPS"), Properties.RibbonImages.rsPaintstrokModify, new EventHandler(cmd_Click), "MENU_MODIFYPS");

            toolStripMenuItemPs.ToolTipText = "For modifying the paintstroke parameters";
            menuItems.Add(toolStripMenuItemPs);
            menuItems.Add(new ToolStripSeparator());

            toolStripMenuItemPs = new ToolStripMenuItem(ResManager.GetString("Adjust Pose"), null, new EventHandler(cmd_Click), "MENU_ADJUSTPOSE");
            toolStripMenuItemPs.ToolTipText = "Modify the position and orientation of target(s)";
            menuItems.Add(toolStripMenuItemPs);
            
            toolStripMenuItemPs = new ToolStripMenuItem(ResManager.GetString("CMENU_MODSPRAYANG"), Properties.RibbonImages.spray_gun_angle, new EventHandler(cmd_Click), "MENU_MODSPRAYANG");
            toolStripMenuItemPs.ToolTipText = "Specify the orientation of the target along the path direction";
            menuItems.Add(toolStripMenuItemPs);

            toolStripMenuItemPs = new ToolStripMenuItem(ResManager.GetString("Flip by 180"), Properties.RibbonImages.Flip, new EventHandler(cmd_Click), "MENU_FLIP180");
            toolStripMenuItemPs.ToolTipText = "Flip the selected targets by 180 degrees";
            menuItems.Add(toolStripMenuItemPs);

            toolStripMenuItemPs = new ToolStripMenuItem("Rotate Clockwise", Properties.RibbonImages.AntiClockwise, new EventHandler(cmd_Click), "MENU_ROTATECLOCKWISE");
            toolStripMenuItemPs.ToolTipText = "Rotate the selected targets clockwise by 90 degrees";
            menuItems.Add(toolStripMenuItemPs);

            toolStripMenuItemPs = new ToolStripMenuItem("Rotate Counter Clockwise", Properties.RibbonImages.Clockwise, new EventHandler(cmd_Click), "MENU_ROTATECOUNTERCLOCKWISE");
            toolStripMenuItemPs.ToolTipText = "Rotate the selected targets counter clockwise by 90 degrees";
            menuItems.Add(toolStripMenuItemPs);

            toolStripMenuItemPs = new ToolStripMenuItem("Align Orientation", null, new EventHandler(cmd_Click), "MENU_ALIGNORIENTATION");
            toolStripMenuItemPs.ToolTipText = "Set all target orientation to the direction between first and last target of the PaintStroke";
            menuItems.Add(toolStripMenuItemPs);
            menuItems.Add(new ToolStripSeparator());            
            
            // This item gets no click handler; only the checkable children added by
            // AddDropDownItemsTools react.
            ToolStripMenuItem toolStripMenuItemToolAtTarget = new ToolStripMenuItem("View Tool at Target");
            toolStripMenuItemToolAtTarget.Name = "View Tool at Target";
            AddDropDownItemsTools(toolStripMenuItemToolAtTarget);
            menuItems.Add(toolStripMenuItemToolAtTarget);
            menuItems.Add(new ToolStripSeparator());

            // Only one of the two items is added. Both route to ShowHidePaintStrokes, which
            // receives the clicked item itself, so the item's Name tells the helper which way to
            // switch.
            if (!Hidden)
            {
                toolStripMenuItemPs = new ToolStripMenuItem(ResManager.GetString("Hide PaintStroke"), Properties.RibbonImages.ShowHidePS, new EventHandler(cmd_Click), "MENU_HIDE");
                toolStripMenuItemPs.ToolTipText = "Hides the Paintstroke from 3D view";
                menuItems.Add(toolStripMenuItemPs);
            }
            else
            {
                toolStripMenuItemPs = new ToolStripMenuItem(ResManager.GetString("Show PaintStroke"), Properties.RibbonImages.ShowHidePS, new EventHandler(cmd_Click), "MENU_SHOW");
                toolStripMenuItemPs.ToolTipText = "Shows the Paintstroke in 3D view";
                menuItems.Add(toolStripMenuItemPs);
            }
            menuItems.Add(new ToolStripSeparator());

            // MENU_DELETEPS passes this node to DeletePaintStroke, unlike the multi-selection
            // MENU_DELETE.
            toolStripMenuItemPs = new ToolStripMenuItem(ResManager.GetString("CMENU_DELETEPS"), Properties.RibbonImages.EditDelete, new EventHandler(cmd_Click), "MENU_DELETEPS");
            toolStripMenuItemPs.ToolTipText = "For deleting the selected PaintStroke";
            menuItems.Add(toolStripMenuItemPs);
            return menuItems;
        }
          
        /// <summary>
        /// Builds the menu shown when several nodes are selected. Insert, support instructions,
        /// modify, adjust pose and spray angle are left out, because those commands work on one
        /// node. Every remaining command calls a Helper method without this node. The Hidden flag
        /// of the node this menu is built on decides whether Hide or Show is offered for the whole
        /// selection.
        /// </summary>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList menuItems = new ArrayList();      
           
            ToolStripMenuItem contextMenu1 = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), Properties.RibbonImages.Copy_Paint, new EventHandler(cmd_Click), "MENU_COPY");
            menuItems.Add(contextMenu1);  
            contextMenu1.ToolTipText = "For copying the contents to the clipboard";
            menuItems.Add(new ToolStripSeparator());           
           
            contextMenu1 = new ToolStripMenuItem(ResManager.GetString("Flip by 180"), Properties.RibbonImages.Flip, new EventHandler(cmd_Click), "MENU_FLIP180");
            contextMenu1.ToolTipText = "Flip the selected targets by 180 degrees";
            menuItems.Add(contextMenu1);

            contextMenu1 = new ToolStripMenuItem("Rotate Clockwise", Properties.RibbonImages.AntiClockwise, new EventHandler(cmd_Click), "MENU_ROTATECLOCKWISE");
            contextMenu1.ToolTipText = "Rotate the selected targets clockwise by 90 degrees";
            menuItems.Add(contextMenu1);

            contextMenu1 = new ToolStripMenuItem("Rotate Counter Clockwise", Properties.RibbonImages.Clockwise, new EventHandler(cmd_Click), "MENU_ROTATECOUNTERCLOCKWISE");
            contextMenu1.ToolTipText = "Rotate the selected targets counter clockwise by 90 degrees";
            menuItems.Add(contextMenu1);

            contextMenu1 = new ToolStripMenuItem("Align Orientation", null, new EventHandler(cmd_Click), "MENU_ALIGNORIENTATION");
            contextMenu1.ToolTipText = "";
            menuItems.Add(contextMenu1);
            menuItems.Add(new ToolStripSeparator());            
           
            ToolStripMenuItem toolStripMenuItemToolAtTarget = new ToolStripMenuItem("View Tool at Target");
            toolStripMenuItemToolAtTarget.Name = "View Tool at Target";
            AddDropDownItemsTools(toolStripMenuItemToolAtTarget);
            menuItems.Add(toolStripMenuItemToolAtTarget);
            menuItems.Add(new ToolStripSeparator());

            if (!Hidden)
            {
                contextMenu1 = new ToolStripMenuItem(ResManager.GetString("Hide PaintStroke"), Properties.RibbonImages.ShowHidePS, new EventHandler(cmd_Click), "MENU_HIDE");
                contextMenu1.ToolTipText = "Hides the Paintstroke from 3D view";
                menuItems.Add(contextMenu1);
            }
            else
            {
                contextMenu1 = new ToolStripMenuItem(ResManager.GetString("Show PaintStroke"), Properties.RibbonImages.ShowHidePS, new EventHandler(cmd_Click), "MENU_SHOW");
                contextMenu1.ToolTipText = "Shows the Paintstroke in 3D view";
                menuItems.Add(contextMenu1);
            }
            menuItems.Add(new ToolStripSeparator());

            // Uses the name MENU_DELETE, so cmd_Click calls DeleteCommon instead of
            // DeletePaintStroke(this).
            contextMenu1 = new ToolStripMenuItem(ResManager.GetString("Delete"), Properties.RibbonImages.EditDelete, new EventHandler(cmd_Click), "MENU_DELETE");
            contextMenu1.ToolTipText = "";
            menuItems.Add(contextMenu1);
            return menuItems;
        }
        
        /// <summary>
        /// Fills the tool submenu with one checkable entry per tooldata of each tool mechanism in
        /// the active station. ViewToolAtTarget.Register runs on every call, even when no station
        /// is open. If the active project is not a Station, the method returns and the submenu
        /// stays empty.
        /// </summary>
        private void AddDropDownItemsTools(ToolStripMenuItem toolStripMenuItemToolAtTarget)
        {
            ViewToolAtTarget.Register();
            Station activeStation = Project.ActiveProject as Station;
            if (activeStation == null)
                return;

            foreach (GraphicComponent gc in activeStation.GraphicComponents)
            {
                Mechanism mechanism = gc as Mechanism;
                if (mechanism != null)
                {
                    if (mechanism.MechanismType == MechanismType.Tool)
                    {
                        // Despite its name, this is the number of tooldata entries on the
                        // mechanism, and the loop makes one menu entry for each.
                        int defaultToolIndex = mechanism.GetToolDataInfo().Length;
                        for (int i = 0; i < defaultToolIndex; i++)
                        {
                            ToolInfo toolInfo = new ToolInfo(mechanism, i);
                            String toolName = mechanism.Name;
                            // The tooldata name is added only when a mechanism has more than one.
                            // For example, mechanism "Gun" with tooldata "tA" and "tB" gives
                            // entries "Gun (tA)" and "Gun (tB)", while a single tooldata gives
                            // just "Gun". That display text is also the Name compared with
                            // LastSelectedTool.
                            if (defaultToolIndex > 1)
                            {
                                toolName = toolName + " " + "(" + mechanism.GetToolDataInfo()[i].Name + ")";
                            }
                            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(toolName);
                            toolStripMenuItem.Name = toolName;
                            // CheckOnClick makes a click toggle Checked, which raises
                            // CheckedChanged and so runs ToolName_CheckedChanged.
                            toolStripMenuItem.CheckOnClick = true;
                            // The ToolInfo holds the mechanism and tooldata index; the
                            // CheckedChanged handler reads it back from Tag.
                            toolStripMenuItem.Tag = toolInfo;
                            toolStripMenuItem.CheckedChanged += new EventHandler(ToolName_CheckedChanged);
                            if (!toolStripMenuItemToolAtTarget.DropDownItems.Contains(toolStripMenuItem))
                            {
                                toolStripMenuItemToolAtTarget.DropDownItems.Add(toolStripMenuItem);
                                // The handler is already attached, so checking the entry here
                                // raises CheckedChanged while the menu is still being built. That
                                // runs ViewToolAtTarget.Execute with true for the previously
                                // chosen tool.
                                if (toolStripMenuItem.Name.Equals(PaintAddin.browserWindow.LastSelectedTool))
                                    toolStripMenuItem.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the entry's ToolInfo and new checked state to ViewToolAtTarget.Execute. When the
        /// painting ribbon tab exists, it also records the entry's Name as the last selected tool
        /// on check, or an empty string on uncheck. AddDropDownItemsTools compares against that
        /// stored name.
        /// </summary>
        private void ToolName_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            ToolInfo toolInfo = item.Tag as ToolInfo;
            ViewToolAtTarget.Execute(toolInfo, item.Checked);
          
            if (PaintAddin.tabPaintingPP != null)
            {
                DRAVEVIO.Robotics.RobotStudio.Environment.RibbonButton rbBtn = PaintAddin.tabPaintingPP.RibbonTabPainting.Groups["Rbn_EngineeringToolGroup_ID"].Controls["MenuToolAtTarget"] as DRAVEVIO.Robotics.RobotStudio.Environment.RibbonButton;
                if (item != null)
                    PaintAddin.browserWindow.LastSelectedTool = (item.Checked) ? item.Name : string.Empty;                
            }
        }

        /// <summary>
        /// Routes each menu command by the clicked item's Name. Modify, insert, delete, support
        /// instructions, adjust pose and spray angle receive this node. Align, flip, the rotations,
        /// delete-common, copy and paste are called without it. Names with no matching case are
        /// ignored.
        /// </summary>
        private void cmd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            switch (item.Name)
            {
                case "MENU_MODIFYPS":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.ModifyPaintStroke(this);
                    break;
                case "MENU_INSERTPS":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.InsertPaintStroke(this);
                    break;
                case "MENU_DELETEPS":                    
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.DeletePaintStroke(this);
                    break;
                case "MENU_DELETE":
                    //embeded support instruction deletion
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.DeleteCommon();
                    break;
                case "MENU_INSERT_ABOVE":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.AddSupportInstructions(this, true);
                    break;
                case "MENU_INSERT_BELOW":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.AddSupportInstructions(this, false);
                    break;
                case "MENU_ALIGNORIENTATION":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.AlignPaintStroke();
                    break;
                case "MENU_FLIP180":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.Flip180();
                    break;
                case "MENU_ROTATECLOCKWISE":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.RotateClockwise();
                    break;
                case "MENU_ROTATECOUNTERCLOCKWISE":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.RotateCounterClockwise();
                    break;
                case "MENU_ADJUSTPOSE":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.AdjustPositionAndOrientation(this);
                    break;
                case "MENU_HIDE":
                case "MENU_SHOW":
                    // Both names share one call; the clicked item is passed so the helper can tell
                    // hide from show.
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.ShowHidePaintStrokes(item);
                    break;
                case "MENU_MODSPRAYANG":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.ModifySprayAngle(this);
                    break;
                case "MENU_COPY":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.Copy("cmd_Click");
                    break;
                case "MENU_PASTE":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.Paste();
                    break;
            }
        }
	}
}
