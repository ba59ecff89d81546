/*
 * Shows one changed brush file and the distribution rules for its controller, and on apply saves
 * or deletes that file and copies or deletes it on the other robots. UpdateDataToControls must run
 * after ScopeRule is set: it fills the labels, the file tree and the rule list, and it resets
 * ScopeRule.DistributionsSelected. The rule list's check handler then keeps DistributionsSelected
 * in step with the checked items. The tree's check handlers keep parent and child nodes consistent
 * and tell the hosting FrmBrushScopeRules whether Apply can be enabled. ApplyChanges reads the
 * checked tree nodes, the save-to-robots checkbox and DistributionsSelected.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using Dravevio.Robotics.Paint.Io.FileService;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules
{
    public partial class UCBrushScopeRules : UCBase
    {
        /// <summary>
        /// Gets or sets the scope rule.
        /// </summary>
        /// <value>
        /// The scope rule.
        /// </value>
        public ScopeRuleInfo ScopeRule { get; set; }

        /// <summary>
        /// Gets or sets the active brush table.
        /// </summary>
        /// <value>
        /// The active brush table.
        /// </value>
        public IBrushTable ActiveBrushTable { get; set; }

        /// <summary>
        /// Gets or sets the image list.
        /// </summary>
        /// <value>
        /// The image list.
        /// </value>
        public ImageList ImageList { get; set; }

        //Grayed dropdown for the distribution rule with Basic license (P1E-11871)
        private bool IsBasicLicence(PaintController controller)
        {
            // True only when the UI manager reports FeatureMode.Basic for this controller; the
            // rule list uses it to block checking rules for that controller.
            return UIManager.Instance.GetFeatureMode(controller).Equals(FeatureMode.Basic);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UCBrushScopeRules"/> class.
        /// </summary>
        public UCBrushScopeRules()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Updates the data to controls.
        /// </summary>
        public override void UpdateDataToControls()
        {
            // The order matters: UpdateUIText and InitializeUI both read ScopeRule, so it must be
            // non-null before this call.
            UpdateUIText();
            InitializeUI();
            // The warning image list is built after InitializeUI and is used only later by
            // lvRules_ItemChecked, which assigns it when a Basic-mode rule is unchecked.
            ImageList = new ImageList();
            ImageList.Images.Add(Properties.RibbonImages.Warning);
        }

        /// <summary>
        /// Updates the UI text.
        /// </summary>
        private void UpdateUIText()
        {
            // The source controller is looked up by ScopeRule.ControllerID; when no
            // PaintController matches, the LBL_FILENAME resource text is shown in place of a robot
            // name.
            PaintController controller = PaintStation.Instance.Controllers.GetBaseObjectByID(ScopeRule.ControllerID) as PaintController;
            lblRobotName.Text = controller == null ? ResManager.GetString("LBL_FILENAME") : controller.Name;

            // A deleted file gets delete wording for both the message and the checkbox; every
            // other change type gets the save wording.
            if (ScopeRule.ChangeType == ChangeType.Deleted)
            {
                lbMessage.Text = string.Format(ResManager.GetString("MSG_RULES_DELETE"), lblRobotName.Text);
                chkSaveToRobots.Text = ResManager.GetString("MSG_DELETETOOTHERROBOTS");
            }
            else
            {
                lbMessage.Text = string.Format(ResManager.GetString("MSG_RULES"), lblRobotName.Text);
                chkSaveToRobots.Text = ResManager.GetString("MSG_SAVETOOTHERROBOTS");
            }

            lblRobot.Text = ResManager.GetString("ROBOT_TEXT") + " :";
            lblDescription.Text = ResManager.GetString("CHANGEDFILES_TEXT");
            tabFiles.Text = ResManager.GetString("BRUSHFILES_TEXT");
        }

        /// <summary>
        /// Initializes the UI.
        /// </summary>
        private void InitializeUI()
        {
            PopulateChangedFiles();

            SetDistributionRuleState();
            // A fresh list is created so that DistributionsSelected holds only the rules added by
            // the loop below, all of which start checked.
            ScopeRule.DistributionsSelected = new System.Collections.Generic.List<Distribution>();

            foreach (Distribution distUnit in ScopeRule.DistributionSet.DistributionList)
            {
                //Do not consider rules with Action=Do not distribute
                if (distUnit.Action == DistributionAction.Never)
                    continue;
                // Rules whose MachineId matches no PaintController in the station are skipped, so
                // they are neither listed nor selected.
                PaintController controller = PaintStation.Instance.Controllers.GetBaseObjectByID(distUnit.MachineId) as PaintController;
                // List the rules only if the controller directory has been loaded into RobotStudio.
                if (controller != null)
                {
                    lvRules.CheckBoxes = true;
                    // The item text is the controller name followed by the action in parentheses,
                    // for example "Name (Always)"; the Distribution object is kept in Tag for the
                    // check handler and ApplyChanges.
                    ListViewItem ruleItem = new ListViewItem(distUnit.MachineId)
                    {
                        Tag = distUnit,
                        Text = string.Format("{0} {1}{2}{3}", controller.Name, "(", distUnit.Action, ")"),
                        Checked = true
                    };

                    lvRules.Items.Add(ruleItem);
                    ScopeRule.DistributionsSelected.Add(distUnit);
                }
            }

            // The placeholder appears only when the rule list is empty. If every rule is Never or
            // has no loaded controller, the list view stays blank.
            if (ScopeRule.DistributionSet.DistributionList.Count == 0)
            {
                lvRules.CheckBoxes = false;
                ListViewItem ruleItem = new ListViewItem(ResManager.GetString("MSG_NODISTRIBUTIONRULESCONFIGURED"));
                lvRules.Items.Add(ruleItem);
            }

            // While the button reads ">>" the form shows only the tree column. With the designer
            // width of 328 for pnlTree, the form becomes 353 pixels wide; otherwise it spans the
            // whole table plus 25.
            var brushScopeRuleForm = this.Parent as FrmBrushScopeRules;
            if (brushScopeRuleForm != null)
                brushScopeRuleForm.Size = btnExpand.Text == ">>" ? new System.Drawing.Size(pnlTree.Width + 25, brushScopeRuleForm.Height) : new System.Drawing.Size(tableLayoutPanel1.Width + 25, brushScopeRuleForm.Height);
            this.BackColor = UIHelper.GetBackGroundColor();
        }

        private void PopulateChangedFiles()
        {
            // The tree has one root for all brush files and one child for ScopeRule's original
            // file, both checked, so Apply starts enabled for that file.
            TreeNode nodeAllFiles = new TreeNode(ResManager.GetString("BRUSHFILES_TEXT"));
            nodeAllFiles.Checked = true;
            TreeNode nodeBrushFile = new TreeNode
            {
                Text = string.Format("{0} {1}{2}{3}", ScopeRule.DistributionSet.OriginalFile, "(", ScopeRule.ChangeType, ")"),
                Checked = true,
                Tag = ScopeRule.DistributionSet.OriginalFile
            };

            // Image indexes select imageList1 keys: Created shows the edit icon (2), Deleted shows
            // the error icon (1) and Modified shows the add icon (0). Any other change type keeps
            // the tree's default index 3.
            if (ScopeRule.ChangeType == ChangeType.Created)
                nodeBrushFile.ImageIndex = nodeBrushFile.SelectedImageIndex = 2;
            else if (ScopeRule.ChangeType == ChangeType.Deleted)
                nodeBrushFile.ImageIndex = nodeBrushFile.SelectedImageIndex = 1;
            else if (ScopeRule.ChangeType == ChangeType.Modified)
                nodeBrushFile.ImageIndex = nodeBrushFile.SelectedImageIndex = 0;

            nodeAllFiles.ImageIndex = nodeAllFiles.SelectedImageIndex = 3;
            nodeAllFiles.Nodes.Add(nodeBrushFile);
            tvBrushFiles.Nodes.Add(nodeAllFiles);
            tvBrushFiles.ExpandAll();
        }

        private void SetDistributionRuleState()
        {
            // With no distribution rules, the save-to-robots checkbox is disabled and remains
            // unchecked, so ApplyChanges only acts on the source controller.
            chkSaveToRobots.Enabled = ScopeRule.DistributionSet.DistributionList.Count != 0;
        }

        /// <summary>
        /// Applies the changes.
        /// </summary>
        internal void ApplyChanges()
        {
            try
            {                
                // Only checked roots are processed, and within them only checked children whose
                // Tag is a string.
                foreach (TreeNode node in tvBrushFiles.Nodes)
                {
                    if (!node.Checked)
                        continue;

                    foreach (string brushFile in node.Nodes.Cast<TreeNode>().Where(x => x.Checked).Select(x => x.Tag as string))
                    {
                        // A child without a string Tag ends the whole method, not just this
                        // iteration, so files after it are not processed.
                        if (brushFile == null)
                            return;

                        // A failed lookup leaves controller null and the next line throws; the
                        // catch at the end logs the exception and stops the apply.
                        PaintController controller = PaintStation.Instance.Controllers.GetBaseObjectByID(ScopeRule.ControllerID) as PaintController;
                        string specificFullPath = Path.Combine(controller.BrushTableDirectory, brushFile);
                        if (controller.IsPaintWare607)
                        {
                            //For Rel.11 controller, the brush files will be saved in the level one and two subfolder.
                            string destinationDirectory = Helper.ComputeFolderName(brushFile);
                            // Any folder name other than "A1Brush" puts the file one level deeper;
                            // if ComputeFolderName returned "Sub", the path would be
                            // BrushTableDirectory\Sub\file.
                            if (destinationDirectory != "A1Brush")
                            {
                                specificFullPath = Path.Combine(controller.BrushTableDirectory, destinationDirectory, brushFile);
                            }
                        }
                        // The save or delete runs while this controller's file watcher events are
                        // off. EnableFileWatcherEvents below is reached only if nothing in between
                        // throws.
                        controller.DisableFileWatcherEvents();
                        switch (ScopeRule.ChangeType)
                        {
                            case ChangeType.Created:
                            case ChangeType.Modified:
                                // Created and Modified both write the active brush table. The
                                // specificFullPath computed above is not used here; it serves as
                                // the copy source for the distribution below.
                                ActiveBrushTable.Save(true);                                
                                break;

                            case ChangeType.Deleted:
                                // When the controller has no active brush device, the
                                // null-conditional call skips the delete.
                                controller.IPS.ActiveBrushDevice?.DeleteBrushTable(ActiveBrushTable);
                                break;
                        }
                        controller.EnableFileWatcherEvents();

                        // Distribution happens only when the user ticked the checkbox and the file
                        // actually changed; Unchanged never reaches the targets.
                        if (chkSaveToRobots.Checked && ScopeRule.ChangeType != ChangeType.Unchanged)
                        {
                            foreach (Distribution distUnit in ScopeRule.DistributionsSelected)
                            {
                                // Each selected rule targets the controller named by its
                                // MachineId. An unmatched id makes distController null, which
                                // throws and is caught at the end.
                                PaintController distController = PaintStation.Instance.Controllers.GetBaseObjectByID(distUnit.MachineId) as PaintController;
                                string destFullPath = Path.Combine(distController.BrushTableDirectory, ScopeRule.DistributionSet.OriginalFile);
                                // The subfolder layout is decided by the source controller's
                                // IsPaintWare607 flag and then applied to every target's
                                // directory.
                                if (controller.IsPaintWare607)
                                {
                                    // Every installation has a A1Brush Folder (by default the toolset machine directory)
                                    // For Rel.11 controller, the brush files will be saved in the level one and two subfolder.
                                    string destinationDirectory = Helper.ComputeFolderName(ScopeRule.DistributionSet.OriginalFile);
                                    if (destinationDirectory != "A1Brush")
                                    {
                                        string[] destFilePath = { distController.BrushTableDirectory, destinationDirectory };
                                        // The target subfolder is created on demand so File.Copy
                                        // below has an existing directory to write into.
                                        if (!Directory.Exists(Path.Combine(destFilePath)))
                                        {
                                            Directory.CreateDirectory(Path.Combine(destFilePath));
                                        }
                                        destFullPath = Path.Combine(distController.BrushTableDirectory, destinationDirectory, ScopeRule.DistributionSet.OriginalFile);
                                    }
                                }
                                distController.DisableFileWatcherEvents();
                                // Only DistributionAction.Always does any file work; other actions
                                // just switch the target's watcher events off and on again.
                                switch (distUnit.Action)
                                {
                                    case DistributionAction.Always:
                                        {
                                            if (ScopeRule.ChangeType == ChangeType.Created || ScopeRule.ChangeType == ChangeType.Modified)
                                            {
                                                // The copy overwrites an existing target file, then
                                                // the change is recorded on the target controller
                                                // under the A1Brush special folder.
                                                File.Copy(specificFullPath, destFullPath, true);
                                                distController.AddToDistributionObjects(ScopeRule.ChangeType, ScopeRule.DistributionSet.OriginalFile, SpecialFolderId.A1Brush);
                                            }
                                            else if (ScopeRule.ChangeType == ChangeType.Deleted)
                                            {
                                                // A missing target file is not an error; the
                                                // deletion is still recorded on the target
                                                // controller.
                                                if (File.Exists(destFullPath))
                                                {
                                                    File.Delete(destFullPath);
                                                }
                                                distController.AddToDistributionObjects(ScopeRule.ChangeType, ScopeRule.DistributionSet.OriginalFile, SpecialFolderId.A1Brush);
                                            }
                                        }
                                        break;
                                }
                                distController.EnableFileWatcherEvents();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Handles the ItemChecked event of the lvRules control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemCheckedEventArgs"/> instance containing the event data.</param>
        private void lvRules_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Items without a Distribution Tag, such as the no-rules placeholder, and rules whose
            // controller cannot be found leave DistributionsSelected untouched.
            var item = e.Item;

            if (item != null)
            {
                var distUnit = item.Tag as Distribution;
                if (distUnit == null)
                {
                    return;
                }

                // distUnit.MachineId actually refers to the Controller ID
                var controller = PaintStation.Instance.Controllers.GetBaseObjectByID(distUnit.MachineId) as PaintController;


                if (controller == null)
                {
                    return;
                }

                // Basic License dialog
                if (IsBasicLicence(controller))
                {
                    // The handler is detached while Checked is forced to false so that this
                    // assignment does not re-enter the handler, and it is attached again
                    // afterwards.
                    lvRules.ItemChecked -= lvRules_ItemChecked;
                    lvRules.SmallImageList = ImageList;    // Set the Image List for the basic license image
                    item.Checked = false;
                    item.ImageIndex = 0;    // Set the image index for the image from the Imagelist

                    // Set the tooltip for the basic license feature
                    item.ToolTipText = string.Format("{0},{1}", ResManager.GetString("MSG_FEATURE_DISABLE"), ResManager.GetString("MSG_SHOPFLOOR_PARTIAL_FEATURES_NOT_AVAILABLE"));
                    lvRules.ItemChecked += lvRules_ItemChecked;
                }

                // For a Basic-mode controller, Checked is now false, so the rule is removed.
                // List.Remove drops only the first matching entry and does nothing if the rule is
                // absent.
                if (!item.Checked)
                {
                    ScopeRule.DistributionsSelected.Remove(distUnit);
                }
                else
                {
                    ScopeRule.DistributionsSelected.Add(distUnit);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnExpand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnExpand_Click(object sender, EventArgs e)
        {
            // Toggling the caption also picks the width: "<<" means the rule column is visible,
            // and the form widens to the whole table.
            btnExpand.Text = btnExpand.Text == ">>" ? "<<" : ">>";
            // The rule list is enabled only while the save-to-robots checkbox is ticked, both here
            // and on each checkbox change.
            lvRules.Enabled = chkSaveToRobots.Checked;
            var brushScopeRuleForm = this.Parent as FrmBrushScopeRules;
            if (brushScopeRuleForm != null)
                brushScopeRuleForm.Size = btnExpand.Text == ">>" ? new System.Drawing.Size(pnlTree.Width + 25, brushScopeRuleForm.Height) : new System.Drawing.Size(tableLayoutPanel1.Width + 25, brushScopeRuleForm.Height);
        }

        private void chkSaveToRobots_CheckedChanged(object sender, EventArgs e)
        {
            lvRules.Enabled = chkSaveToRobots.Checked;
        }

        private void tvBrushFiles_AfterCheck(object sender, TreeViewEventArgs e)
        {
            UpdateNodes(e.Node);
        }

        /// <summary>
        /// Apply is enabled only when a root with at least one child is checked or a child is
        /// checked. Unchecking a child does not uncheck its parent.
        /// </summary>
        private void UpdateNodes(TreeNode node)
        {
            bool bCanEnableApply = false;
            if (node.Level == 0)
            {
                if (node.Checked)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        bCanEnableApply = true;
                        // Each child assignment raises AfterCheck for that child. Its parent is
                        // already checked, so the nested call only calls UpdateButtons again.
                        child.Checked = true;
                    }
                }
                else
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        child.Checked = false;
                    }
                }
            }
            else if (node.Level == 1 && node.Checked)
            {
                bCanEnableApply = true;
                if (!node.Parent.Checked)
                {
                    // Checking the parent raises its own AfterCheck, which then checks every
                    // sibling too.
                    node.Parent.Checked = true;
                }
            }

            var brushScopeRuleForm = this.Parent as FrmBrushScopeRules;
            if (brushScopeRuleForm != null)
                brushScopeRuleForm.UpdateButtons(bCanEnableApply);
        }

        private void tvBrushFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click re-runs the node rules for the selected node without changing its
            // check state, so the form's buttons are refreshed.
            TreeNode node = tvBrushFiles.SelectedNode;
            if (node != null)
            {
                UpdateNodes(node);
            }
        }
    }
}
