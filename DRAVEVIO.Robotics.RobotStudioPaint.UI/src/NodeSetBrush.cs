/*
 * Wraps a PaintActionInstruction as a tree node whose text, tooltip, icon and context menu come
 * from that instruction. The constructor stores the instruction and its ID, then calls Init. Init
 * runs the base setup, registers the node, marks it draggable, droppable and a leaf, refreshes
 * text and icon, and adds a trigger-check button to the context menu. The read-only properties
 * query the instruction on every access and cache nothing. Icon and tooltip follow the
 * instruction's visibility and its trigger validity flags, and Remove unregisters the node after
 * the base removal.
 */
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.UI;
using System.Windows.Media.Imaging;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class NodeSetBrush : PaintInstructionNode
    {
        private string uid;

        #region [Constructor Method]

        /// <summary>
        /// RefActionInst is set after the base constructor, and uid before Init, so UID already
        /// returns the instruction's ID when Init and the calls it makes run.
        /// </summary>
        public NodeSetBrush(PaintActionInstruction setBrushInstruction)
            : base(setBrushInstruction)
        {
            RefActionInst = setBrushInstruction;
            uid = RefActionInst.ID;
            Init();
        }
        #endregion

        #region [Properties]
        public PaintActionInstruction  RefActionInst
        {
            get
            {
                // The as-cast yields null when the stored base object is not a
                // PaintActionInstruction.
                return RefBaseObject as PaintActionInstruction;
            }
            set
            {
                RefBaseObject = value;
            }
        }
        internal override string UID
        {
            get { return uid; }
        }

        public string BrushNumber
        {
            get { return RefActionInst.GetBrushNumber(); }
            set { }
        }

        public string ApplicatorNumber
        {
            get { return RefActionInst.GetApplicatorNumber(); }
        }

        public string ConditionalParamter
        {
            get { return RefActionInst.GetConditionalParameter(); }
        }

        public Axis MajorAxis
        {
            get { return RefActionInst.GetMajorAxis(); }
        }

        public double MajorAxisValue
        {
            get { return RefActionInst.GetMajorAxisValue(); }
        }
        #endregion [Properties]
        #region [Class Methods]
        /// <summary>
        /// Order matters: base setup runs first, then the node is added to the hash before the tree
        /// node is updated, and the context menu is prepared last.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            AddNodeInHash();
            InitDragDropProperties();
            UpdateTreeNode();
            CreateContextMenu();
        }
        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();

            // When no action instruction is set, the method returns after the base text update and
            // leaves the text and tooltip unchanged.
            if (RefActionInst == null)
                return;
            Text = RefActionInst.Name;
            UpdateToolTipText();
        }

        protected override void InitDragDropProperties()
        {
            this.Droppable = true;
            this.Draggable = true;
            this.LeafNode = true;
        }

        public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            UpdateImageKey();
        }
        /// <summary>
        /// Picks the visible or the invisible icon family, then overrides it by validity. InvalidDO
        /// or MissingDOParam selects the error icon and wins over NoDOSpecified, which selects the
        /// warning icon only when neither error flag is set. For example, a visible instruction
        /// with both MissingDOParam and NoDOSpecified shows RsActionInstruction_error.
        /// </summary>
        private void UpdateImageKey()
        {
            if (RefActionInst.ActionInstruction.Visible)
            {
                base.Image = new BitmapImage(UIDef.ImageSource("RsActionInstruction", ".png"));
                TrigValidity currentValidityProperty =  RefActionInst.ActionInstruction.TrigValidity;
                if (currentValidityProperty.HasFlag(TrigValidity.InvalidDO) ||
                              currentValidityProperty.HasFlag(TrigValidity.MissingDOParam))
                {
                    base.Image = new BitmapImage(UIDef.ImageSource("RsActionInstruction_error", ".png"));
                }
                else if (currentValidityProperty.HasFlag(TrigValidity.NoDOSpecified))
                {
                    base.Image = new BitmapImage(UIDef.ImageSource("RsActionInstruction_warning", ".png"));
                }
            }
            else
            {
                base.Image = new BitmapImage(UIDef.ImageSource("RsActionInstruction_Invisible", ".png"));

                TrigValidity currentValidityProperty = RefActionInst.ActionInstruction.TrigValidity;
                if (currentValidityProperty.HasFlag(TrigValidity.InvalidDO) ||
                    currentValidityProperty.HasFlag(TrigValidity.MissingDOParam))
                {
                    base.Image = new BitmapImage(UIDef.ImageSource("RsActionInstructionError_Invisible", ".png"));
                }
                else if (currentValidityProperty.HasFlag(TrigValidity.NoDOSpecified))
                {
                    base.Image = new BitmapImage(UIDef.ImageSource("RsActionInstructionWarning_Invisible", ".png"));
                }
            }
        }
        /// <summary>
        /// The first line of the validity message is kept as plain text, and each later line is a
        /// resource key whose string is added on a new line. For example, lines "Trigger error",
        /// "KEY_A", "KEY_B" give "Trigger error" followed by the strings for KEY_A and KEY_B. A
        /// single-line message is used as is, untrimmed.
        /// </summary>
        public override void UpdateToolTipText()
        {
            string eventValidityMessage = RefActionInst.GetTrigValidtityMessage();
            List<string> strInst = eventValidityMessage.Split(new char[] { '\n' }).ToList<string>();
            if (strInst.Count > 1)
            {
                eventValidityMessage = strInst[0].Trim();
                for (int eventIndex = 1; eventIndex < strInst.Count; eventIndex++)
                {
                    eventValidityMessage += System.Environment.NewLine + ResManager.GetString(strInst[eventIndex].Trim());
                }
            }
            base.ToolTip = eventValidityMessage;
        }
        
          /// <summary>
          /// Copies ID, Name and Type onto the other node's current instruction, then points that
          /// node at this node's instruction object, so both nodes share one instance afterwards.
          /// </summary>
          public void UpdateNodeInstruction(NodeSetBrush setBrush, RsInstructionArgument arg)
          {
              setBrush.RefActionInst.ID = this.RefActionInst.ID;
              setBrush.RefActionInst.Name = this.RefActionInst.Name;
              setBrush.RefActionInst.Type = this.RefActionInst.Type;

              setBrush.RefActionInst = this.RefActionInst;
          }

        public Matrix4 EventPosition
        {
            get
            {
                // Computed from the wrapped action instruction on every read.
                return RefActionInst.CalculateEventPosition(RefActionInst.ActionInstruction);
                
            }
        }

        /// <summary>
        /// Base removal runs first, then the node leaves the hash it joined in Init.
        /// </summary>
        internal override void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }
        /// <summary>
        /// Inserts the trigger-check button at the index of ToolEditInstruction, so it appears
        /// before that entry. The Id check stops later node constructions from adding the button
        /// again when the returned menu already holds it.
        /// </summary>
        private void CreateContextMenu()
        {
            //Check for Event Validity option
            //populate the context menu
            CommandBarContextPopup paintEventContextMenu = UIEnvironment.GetContextMenu("RsActionInstructionWithGfx");

            var deleteIndex = paintEventContextMenu.Controls.IndexOf("ToolEditInstruction");
            CommandBarButton checkTriggerButton = CommandBarButton.FromID("MENU_CHECKTRIGERRORS");

            if (paintEventContextMenu.Controls.FirstOrDefault(c => c.Id == "MENU_CHECKTRIGERRORS") == null)
            {
                checkTriggerButton.Image = RibbonImages.Event_Validity_16x16px;
                paintEventContextMenu.Controls.Insert(deleteIndex, checkTriggerButton);
            }
        }
      #endregion
    }
}
