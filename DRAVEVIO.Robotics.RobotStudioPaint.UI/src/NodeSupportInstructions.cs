/*
 * Shows one tree node, labelled with the localized Support Instructions string, for a paint path
 * element, and handles its delete, copy and paste menu commands. Its UID is a new GUID made at
 * construction, so it does not follow the element's ID. Init registers the node and refreshes text
 * and icon, and Remove unregisters it after the base removal.
 */
using DRAVEVIO.Robotics.RobotStudio.UI;
using System;
using System.Windows.Media.Imaging;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
      public class NodeSupportInstructions : PaintInstructionNode
    {
        private string uid;
        #region properties
        internal override string UID
        {
            get { return uid; }
        }

        public PaintPathElement RefPathElement
        {
            get
            {
                return RefBaseObject as PaintPathElement;
            }
            private set
            {
                RefBaseObject = value;
            }
        }
        
        #endregion

        #region [Constructor Method]
        public NodeSupportInstructions(PaintPathElement supportInstRoot) :
            base(supportInstRoot)
        {
            RefPathElement = supportInstRoot;
            // A fresh GUID is made for each construction, so two nodes for the same element never
            // share a UID.
            uid = System.Guid.NewGuid().ToString();
            Init();
        }

        protected override void Init()
        {
            base.Init();
            AddNodeInHash();
            UpdateTreeNode();
        }

        private void UpdateImageKey()
        {
            base.Image = new BitmapImage(UIDef.ImageSource("NodeStrokeImage", ".png"));
          }
        #endregion

        #region [Class methods]
        /// <summary>
        /// Text and tooltip come from the same resource key and do not depend on the element's
        /// name.
        /// </summary>
        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();
            Text = ResManager.GetString("Support Instructions");
            ToolTip = ResManager.GetString("Support Instructions");
         }
        
         public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            UpdateImageKey();
        }
        internal override void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }

        #endregion

        #region EventHandlers
     
        /// <summary>
        /// Runs the command in one undo step named after the item's text. On an exception the step
        /// is rolled back and the error logged, and UndoStepEnd always runs in the finally block.
        /// Other item names do nothing inside the step.
        /// </summary>
        private void cmd_Click(object sender, EventArgs e)
        {
            //Records undo
            System.Windows.Forms.ToolStripMenuItem toolStripItem = sender as System.Windows.Forms.ToolStripMenuItem;
            PPUndo.UndoStepStart(toolStripItem.Text, false);
            var task = (TaskNode as NodeTask).RefTask;
            try
            {
                switch (toolStripItem.Name)
                {
                    case "MENU_DELETE":
                        MenuRemove_Click(sender, e);
                        break;
                    case "MENU_COPY":
                        MenuCopy_Click(sender, e);
                        break;

                    case "MENU_PASTE":
                        MenuPaste_Click(sender, e);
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
}
