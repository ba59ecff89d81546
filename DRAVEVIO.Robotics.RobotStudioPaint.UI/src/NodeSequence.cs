/*
 * Shows a paint sequence entry, which calls an action or a path procedure, as a draggable leaf
 * node in the paint path browser. The constructor stores the sequence ID as the UID and runs Init,
 * which registers the node, sets its drag-and-drop flags and refreshes it; Remove unregisters it
 * again after the base removal. The label and tooltip are both the sequence name, and the icon
 * depends on the kind of call and on whether the called procedure contains move instructions. A
 * context-menu handler runs deletion inside one undo step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIOInternal.GUISupport;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio.Environment;


namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    #region Common

    #region NodeSequence
    internal class NodeSequence : PaintInstructionNode
    {
        #region Fields

        private string uid;
        #endregion

        #region Properties

        public PaintSequence RefSequence
        {
            get
            {
                return RefBaseObject as PaintSequence;
            }
            set
            {
                this.RefBaseObject = value;
            }
        }
        #endregion

        #region Construction

        public NodeSequence(PaintSequence sequenceInstruction)
            : base(sequenceInstruction)
        {
            RefSequence = sequenceInstruction;
            // The ID is read through RefSequence just after it was assigned, so uid is the
            // sequence's ID and is already set when Init runs.
            uid = RefSequence.ID;

            this.Init();
        }
        #endregion

        #region Private Methods

        protected override void Init()
        {
            base.Init();
            AddNodeInHash();
            InitDragDropProperties();
            UpdateTreeNode();
        }

        private void UpdateImageKey()
        {
            // Action instructions get the path procedure call icon. If the instruction is neither
            // an action nor a path call, the image is left as it was.
            if (this.RefSequence.SequenceInstruction is RsActionInstruction)
            {
                this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsPathProcedureCall", ".png"));
            }
            if (this.RefSequence.SequenceInstruction is RsPathCallInstruction)
            {
                // A path call looks up the procedure it calls: one containing any
                // RsMoveInstruction shows the path procedure call icon and returns early.
                RsPathProcedure procedure = ((RsPathCallInstruction)this.RefSequence.SequenceInstruction).FindPathProcedure();

                if (procedure != null)
                {
                    if (procedure.Instructions.Any(i => i is RsMoveInstruction))
                    {
                        this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsPathProcedureCall", ".png"));
                        return;
                    }
                }

                // Reached when the called procedure is not found or contains no move instructions,
                // which both give the RAPID procedure call icon.
                this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RapidProcedureCall", ".png"));
            }
        }

        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();

            if (RefSequence == null) return;

            Text = RefSequence.Name;
            // Label and tooltip both show the sequence name, with no argument formatting.
            ToolTip = RefSequence.Name;
        }

        public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            this.UpdateImageKey();
        }

        protected override void InitDragDropProperties()
        {
            Droppable = true;
            Draggable = true;
            LeafNode = true;
        }
        #endregion

        #region Internal Properties

        internal override string UID
        {
            get { return this.uid; }
        }

        internal override void Remove()
        {
            // Unregisters after the base removal, undoing the AddNodeInHash call made in Init.
            base.Remove();
            RemoveNodeFromHash();
        }
        #endregion

        #region Callbacks
        private void cmd_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem menu = sender as System.Windows.Forms.ToolStripMenuItem;
            // The undo step opens before the try and is closed in the finally; deletion is the
            // only command handled, so any other menu name produces an empty step, and a throwing
            // delete is rolled back before the error is logged.
            PPUndo.UndoStepStart(menu.Text, false);

            try
            {
                switch (menu.Name)
                {
                    case "MENU_DELETE":
                        this.MenuRemove_Click(sender, e);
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
        #endregion
    }
    #endregion
    #endregion
}
