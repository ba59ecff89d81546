/*
 * Shows a paint action instruction as a draggable leaf node in the paint path browser tree. The
 * constructor stores the instruction's ID as the node UID and then runs Init, which registers the
 * node, sets its drag-and-drop flags and refreshes it. The overrides here supply the label (the
 * instruction name), a tooltip built from the underlying RsInstruction and its arguments, and a
 * fixed action icon. A context-menu handler runs delete, copy or paste inside one undo step.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIOInternal.GUISupport;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class NodeAction : PaintInstructionNode
    {
        private string uid;

        /// <summary>
        /// Typed view of RefBaseObject; it returns null when the base object is not a
        /// PaintActionInstruction, which the refresh methods below check for.
        /// </summary>
        public PaintActionInstruction RefActionInst
        {
            get
            {
                return RefBaseObject as PaintActionInstruction;
            }
            set
            {
                this.RefBaseObject = value;
            }
        }

        internal override string UID
        {
            get
            {
                return this.uid;
            }
        }

        public NodeAction(PaintActionInstruction actionInst)
            : base(actionInst)
        {
            // uid is set before Init runs, so UID already returns the instruction ID during the
            // registration and refresh calls that Init makes; it stays fixed at that value
            // afterwards.
            this.RefActionInst = actionInst;
            this.uid = actionInst.ID;
            this.Init();
        }

        protected override void Init()
        {
            base.Init();
            this.AddNodeInHash();
            this.InitDragDropProperties();
            this.UpdateTreeNode();
        }

        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();
            // Without an action instruction the label keeps whatever the base method set, and the
            // tooltip is not refreshed.
            if (this.RefActionInst == null) { return; }

            this.Text = this.RefActionInst.Name;
            this.UpdateToolTipText();
        }

        public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            this.UpdateImageKey();
        }

        public override void UpdateToolTipText()
        {
            try
            {
                // The tooltip is the RsInstruction name, a space and its formatted argument list,
                // or only the name when the argument list is null. With no RsInstruction it
                // becomes empty, and if any step throws, the error is logged and the previous
                // tooltip stays.
                RsInstruction instruction = this.RefActionInst.ActionInstruction;
                string toolTip = string.Empty;
                if (instruction != null)
                {
                    toolTip = instruction.Name;
                    if (instruction.InstructionArguments != null)
                    {
                        toolTip += " " + global::RobotStudio.API.Internal.ArgumentListFormatter.GetFormattedArgumentList(instruction, null);
                    }
                }

                this.ToolTip = toolTip;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void UpdateImageKey()
        {
            // The icon does not depend on the instruction's state, so every action node gets the
            // same image.
            this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsActionInstruction", ".png"));
            this.UpdateTreeNodeImage();
        }

        protected override void InitDragDropProperties()
        {
            this.Droppable = true;
            this.Draggable = true;
            this.LeafNode = true;
        }

        private void cmd_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem menu = sender as System.Windows.Forms.ToolStripMenuItem;
            // The undo step opens before the try so the finally can close it whether the command
            // succeeds or throws; on an exception the step is rolled back first and the error is
            // then logged. A menu name matching none of the cases still opens and closes an empty
            // step.
            PPUndo.UndoStepStart(menu.Text, false);

            try
            {
                // This cast sits inside the try: if TaskNode is not a NodeTask, the member access
                // throws and the step is rolled back before any command runs.
                PaintTask paintTask = (this.TaskNode as NodeTask).RefTask;

                switch (menu.Name)
                {
                    case "MENU_DELETE":
                        this.MenuRemove_Click(sender, e);
                        break;

                    case "MENU_COPY":
                        this.MenuCopy_Click(sender, e);
                        break;

                    case "MENU_PASTE":
                        this.MenuPaste_Click(sender, e);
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
    }
}
