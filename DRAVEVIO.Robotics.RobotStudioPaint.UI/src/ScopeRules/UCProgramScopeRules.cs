/*
 * Shows the active controller's changed program, index and alias files in a checkable tree, lists
 * for each file category the other robots its distribution rules target, and on apply saves the
 * checked files and copies or mirrors them to the selected robots. UpdateDataToControls runs
 * InitializeUI, which builds the tree first; SetDistributionRuleState and PopulateTabPages then
 * read the ScopeRuleInfo held in each root node's Tag, so that order must be kept. The list-view
 * check handlers add and remove Distribution entries in that root info's DistributionsSelected.
 * ApplyChanges later passes the same root info to the ApplyProgramRules, ApplyAliasRules and
 * ApplyIndexRules methods, which read that selection. Write operations on the robots run with
 * their file watcher events switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Dravevio.Robotics.Paint.Io.FileService;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules
{
    public partial class UCProgramScopeRules : UCBase
    {
        /// <summary>
        /// Set only while a child check is what forces its parent root to become checked, so that
        /// the root's own AfterCheck pass clears the flag instead of checking every sibling.
        /// </summary>
        private bool rootNodeChecked = false;
        /// <summary>
        /// Taken from RemoteDistributionServices.Current in PopulateFileChanges, and passed to
        /// MirrorProgram when a Mirror distribution is applied, so it stays null until the tree has
        /// been built once.
        /// </summary>
        Dravevio.Robotics.Paint.Io.FileService.RemoteDistributionServices distributionService;
        /// <summary>
        /// Only builds the designer controls; nothing is filled with data until
        /// UpdateDataToControls is called.
        /// </summary>
        public UCProgramScopeRules()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the whole view, then creates a new ImageList whose single image, at index 0, is
        /// the warning icon. Because that list is assigned after InitializeUI, it is meant for
        /// later check events and is not used while the lists are being filled.
        /// </summary>
        public override void UpdateDataToControls()
        {
            InitializeUI();
            ImageList = new ImageList();
            ImageList.Images.Add(DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.RibbonImages.Warning);
        }

        /// <summary>
        /// Holds the warning image that lvRules_ItemChecked attaches to lvRules as its
        /// SmallImageList when it marks a robot as unavailable.
        /// </summary>
        public ImageList ImageList
        {
            get;
            set;
        }

        /// <summary>
        /// Texts come first, because UpdateUIText writes the tab titles while PopulateFileChanges
        /// may remove tab pages. The tree must exist before SetDistributionRuleState and
        /// PopulateTabPages look up root node tags.
        /// </summary>
        private void InitializeUI()
        {
            UpdateUIText();
            PopulateFileChanges();
            SetDistributionRuleState();
            PopulateTabPages();
            this.BackColor = UIHelper.GetBackGroundColor();
        }

        /// <summary>
        /// Fills one tab per root node, using the rule set of the ScopeRuleInfo in that root's Tag.
        /// That object belongs to the first file added under the root, so each tab shows the
        /// targets of that first file only.
        /// </summary>
        private void PopulateTabPages()
        {
            FrmProgramScopeRules scopeform = this.Parent as FrmProgramScopeRules;

            // Root nodes whose Tag is not a ScopeRuleInfo are skipped. A root gets no Tag when its
            // folder set was null and no file node was added.
            foreach (TreeNode rootNode in tvFiles.Nodes)                
            {
                ScopeRuleInfo scopeRule = rootNode.Tag as ScopeRuleInfo;
                if (scopeRule == null)
                {
                    continue;
                }
                if (scopeRule.SpecialFolderID == SpecialFolderId.RapidModule)
                {
                    AddToProgramFilesTab(scopeRule);
                }
                else if (scopeRule.SpecialFolderID == SpecialFolderId.AliasFile)
                {
                    AddToAliasFilesTab(scopeRule);
                }
                else if (scopeRule.SpecialFolderID == SpecialFolderId.IndexFile)
                {
                    AddToIndexFilesFilesTab(scopeRule);
                }
            }

            // Sets the initial width of the host form. With ">>" (collapsed) the form is the tree
            // panel width plus 25 pixels; otherwise it is the whole layout table width plus 25,
            // which shows the rule tabs as well.
            if (scopeform != null)
            {
                scopeform.Size = btnExpand.Text == ">>" ? new System.Drawing.Size(pnlTree.Width + 25, scopeform.Height) : new System.Drawing.Size(tableLayoutPanel1.Width + 25, scopeform.Height);
            }
        }

        /// <summary>
        /// Adds one checked item per non-Remove distribution whose machine ID resolves to a
        /// controller, labelled as "name (Action)" with the Distribution in its Tag. The item
        /// checked handlers rely on that Tag.
        /// </summary>
        private void AddToIndexFilesFilesTab(ScopeRuleInfo scopeRule)
        {
            foreach (Distribution dist in scopeRule.DistributionSet.DistributionList)
            {
                if (dist.Action != Dravevio.Robotics.Paint.Io.FileService.DistributionAction.Remove)
                {
                    lvIndexRules.CheckBoxes = true;
                    // Distributions for machines that are no longer in the station are skipped
                    // silently, so the list can hold fewer entries than DistributionList.
                    PaintController controller = PaintStation.Instance.Controllers.GetBaseObjectByID(dist.MachineId);
                    if (controller == null)
                    {
                        continue;
                    }
                    string machineName = controller.Name;
                    ListViewItem item = new ListViewItem(dist.MachineId)
                    {
                        Tag = dist,
                        Text = string.Format("{0} {1}{2}{3}", machineName, "(", dist.Action, ")"),   
                        Checked = true, 
                    };
                    lvIndexRules.Items.Add(item);                   
                }
            }
            // The placeholder appears only when the rule list is completely empty. If it held only
            // Remove entries or unknown machines, the tab stays blank. The placeholder has no Tag,
            // so the check handlers ignore it.
            if (scopeRule.DistributionSet.DistributionList.Count == 0)
            {
                lvIndexRules.CheckBoxes = false; // don't show Checkbox..
                ListViewItem item = new ListViewItem(ResManager.GetString("MSG_NODISTRIBUTIONRULESCONFIGURED")); 
                lvIndexRules.Items.Add(item);
            }
        }

        /// <summary>
        /// Same steps as AddToIndexFilesFilesTab, but it fills the alias tab's list from the alias
        /// root's rule set.
        /// </summary>
        private void AddToAliasFilesTab(ScopeRuleInfo scopeRule)
        {
            foreach (Distribution dist in scopeRule.DistributionSet.DistributionList)
            {
                if (dist.Action != Dravevio.Robotics.Paint.Io.FileService.DistributionAction.Remove)
                {
                    lvAliasRules.CheckBoxes = true;
                    PaintController controller = PaintStation.Instance.Controllers.GetBaseObjectByID(dist.MachineId);
                    if (controller == null)
                    {
                        continue;
                    }
                    string machineName = controller.Name;
                    // The label puts the action in brackets after the controller name, for example
                    // a controller named R2 with action Add shows as "R2 (Add)".
                    ListViewItem item = new ListViewItem(dist.MachineId)
                    {
                        Tag = dist,
                        Text = string.Format("{0} {1}{2}{3}", machineName, "(", dist.Action, ")"),
                        Checked = true,                        
                    };
                    lvAliasRules.Items.Add(item);
                }
            }
            // Checkboxes are hidden here so the "no rules configured" text cannot be checked.
            if (scopeRule.DistributionSet.DistributionList.Count == 0)
            {
                lvAliasRules.CheckBoxes = false;
                ListViewItem item = new ListViewItem(ResManager.GetString("MSG_NODISTRIBUTIONRULESCONFIGURED"));
                lvAliasRules.Items.Add(item);
            }
        }

        /// <summary>
        /// Fills the program files tab. Unlike the index and alias variants, it turns on checkboxes
        /// only after a distribution's controller has been found.
        /// </summary>
        private void AddToProgramFilesTab(ScopeRuleInfo scopeRule)
        {
            foreach (Distribution dist in scopeRule.DistributionSet.DistributionList)
            {
                if (dist.Action != Dravevio.Robotics.Paint.Io.FileService.DistributionAction.Remove)
                {
                    PaintController controller = PaintStation.Instance.Controllers.GetBaseObjectByID(dist.MachineId);
                    if (controller == null)
                    {
                        continue;
                    }
                    lvRules.CheckBoxes = true;
                    string machineName = controller.Name; 
                    ListViewItem item = new ListViewItem(dist.MachineId)
                    {
                        Tag = dist,
                        Text = string.Format("{0} {1}{2}{3}", machineName, "(", dist.Action, ")"),
                        Checked = true,
                    };
                    lvRules.Items.Add(item);
                }
            }
            if (scopeRule.DistributionSet.DistributionList.Count == 0)
            {
                lvRules.CheckBoxes = false; // don't show Checkbox..
                ListViewItem item = new ListViewItem(ResManager.GetString("MSG_NODISTRIBUTIONRULESCONFIGURED")); 
                lvRules.Items.Add(item);
            }
        }

        /// <summary>
        /// The second assignment replaces the first, so the label shows the active controller's
        /// name. That name is then put into the MSG_RULES format string for the message above the
        /// tabs.
        /// </summary>
        private void UpdateUIText()
        {
            lblRobotName.Text = ResManager.GetString("LBL_FILENAME");
            lblRobotName.Text = PaintStation.Instance.ActiveController.Name;
            lbMessage.Text = string.Format(ResManager.GetString("MSG_RULES"), lblRobotName.Text);
            lblRobot.Text = ResManager.GetString("ROBOT_TEXT") + " :";
            lblDescription.Text = ResManager.GetString("CHANGEDFILES_TEXT");
            tabFiles.Text = ResManager.GetString("MODULEFILES_TEXT");
            tabIndex.Text = ResManager.GetString("INDEXFILES_TEXT");
            tabAlias.Text = ResManager.GetString("ALIASFILES_TEXT");
            chkSaveToRobots.Text = ResManager.GetString("MSG_SAVETOOTHERROBOTS");
        }

        #region FileChanges
        /// <summary>
        /// Rebuilds the tree from the active controller's ChangedObject. It adds one checked root
        /// for each category that has changes and removes the tab page of each empty category. If
        /// ChangedObject is null, or all three collections are empty, it returns early, and in that
        /// case all three tabs stay in place.
        /// </summary>
        private void PopulateFileChanges()
        {
            tvFiles.Nodes.Clear();
            distributionService = Dravevio.Robotics.Paint.Io.FileService.RemoteDistributionServices.Current;
            PaintController controller = PaintStation.Instance.ActiveController;
            if (controller.ChangedObject == null)
            {
                return;
            }
            if (controller.ChangedObject.ProgramFiles.Count == 0 && controller.ChangedObject.AliasFiles.Count == 0 && controller.ChangedObject.IndexFiles.Count == 0)
            {
                return;
            }
            if (controller.ChangedObject.ProgramFiles.Count > 0)
            {
                TreeNode rootNode = new TreeNode(ResManager.GetString("MODULEFILES_TEXT")) { Checked = true };
                // When the service has no folder set for this controller, an empty set is used, so
                // every file still gets a node, but with an empty rule list.
                Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet folderSet = (distributionService.GetDistributionFolderSet(controller.ID, SpecialFolderId.RapidModule)) ?? new Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet(controller.ID, SpecialFolderId.RapidModule, new List<Dravevio.Robotics.Paint.Io.FileService.Distribution>(), new List<string>());
                AddProgramNodes(folderSet, controller, rootNode);
                // Image 4 is the program module icon from the designer's image list. The index and
                // alias roots use image 3, the plain document icon.
                rootNode.ImageIndex = rootNode.SelectedImageIndex = 4;
                tvFiles.Nodes.Add(rootNode);
                tvFiles.ExpandAll();
            }
            else
            {
                // Removing the page hides it. chkSaveToRobots_CheckedChanged checks page names so
                // it only touches lists whose tab is still present.
                tabFileControl.TabPages.Remove(tabFiles);
            }

            if (controller.ChangedObject.IndexFiles.Count > 0)
            {
                TreeNode rootNode = new TreeNode(ResManager.GetString("INDEXFILES_TEXT")) { Checked = true };
                Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet indexFolderSet = (distributionService.GetDistributionFolderSet(controller.ID, SpecialFolderId.IndexFile)) ?? new Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet(controller.ID, SpecialFolderId.IndexFile, new List<Dravevio.Robotics.Paint.Io.FileService.Distribution>(), new List<string>());
                AddIndexNodes(indexFolderSet, controller, rootNode);
                rootNode.ImageIndex = rootNode.SelectedImageIndex = 3;
                tvFiles.Nodes.Add(rootNode);
                tvFiles.ExpandAll();
            }
            else
            {
                tabFileControl.TabPages.Remove(tabIndex);
            }

            if (controller.ChangedObject.AliasFiles.Count > 0)
            {
                TreeNode rootNode = new TreeNode(ResManager.GetString("ALIASFILES_TEXT")) { Checked = true };
                Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet aliasFolderSet = (distributionService.GetDistributionFolderSet(controller.ID, SpecialFolderId.AliasFile)) ?? new Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet(controller.ID, SpecialFolderId.AliasFile, new List<Dravevio.Robotics.Paint.Io.FileService.Distribution>(), new List<string>());
                AddAliasNodes(aliasFolderSet, controller, rootNode);
                rootNode.ImageIndex = rootNode.SelectedImageIndex = 3;
                tvFiles.Nodes.Add(rootNode);
                tvFiles.ExpandAll();
            }
            else
            {
                tabFileControl.TabPages.Remove(tabAlias);
            }
        }

        /// <summary>
        /// Adds one checked child node per changed program file. Its Tag is a new ScopeRuleInfo
        /// holding the file's change type, its rule set and the controller ID. The first file's
        /// info also becomes the root's Tag.
        /// </summary>
        private void AddProgramNodes(Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet folderSet, PaintController controller, TreeNode rootNode)
        {
            if (folderSet != null)
            {
                foreach (KeyValuePair<string, ChangeInfo> changedInfo in controller.ChangedObject.ProgramFiles)
                {
                    // Program files are keyed without extension in ChangedObject, while the rule
                    // sets are looked up by file name. The key is therefore given ".mod", so a key
                    // Main looks up "Main.mod". A missing set is replaced by an empty one under
                    // that name.
                    Dravevio.Robotics.Paint.Io.FileService.DistributionSet distSet = folderSet.Get(changedInfo.Key + ".mod") ?? new Dravevio.Robotics.Paint.Io.FileService.DistributionSet(changedInfo.Key + ".mod", new List<Distribution>());

                    ChangeInfo changeinfo = changedInfo.Value;
                    // Default is always true here, and DistributionsSelected is left for
                    // SetDistributionSet to fill.
                    ScopeRuleInfo distributionObj = new ScopeRuleInfo() { SpecialFolderID = SpecialFolderId.RapidModule, ChangeType = changeinfo.Type, DistributionSet = distSet, ControllerID = controller.ID, Default = true };
                    TreeNode filenode = new System.Windows.Forms.TreeNode()
                    {
                        Text = string.Format("{0} ({1})", changedInfo.Key, changeinfo.Type),
                        Checked = true,
                        Tag = distributionObj
                    };
                    SetDistributionSet(distSet, distributionObj);
                    // The icon follows the change type: 6 for edited, 5 for deleted, 7 for added.
                    // Any other type keeps the tree's default image.
                    if (changeinfo.Type == ChangeType.Edited)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 6;
                    }
                    else if (changeinfo.Type == ChangeType.Deleted)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 5;
                    }
                    else if (changeinfo.Type == ChangeType.Added)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 7;
                    }
                    // Only the first file fills the root's Tag. As a result, the root and that
                    // first child share one ScopeRuleInfo object, and ApplyChanges uses it for
                    // every file under the root.
                    if (rootNode.Tag == null) // becasue node tag is used at mutiple purpose
                    {
                        rootNode.Tag = distributionObj;
                    }
                    rootNode.Nodes.Add(filenode);
                }
            }
        }

        /// <summary>
        /// Same as AddProgramNodes for alias files, except that the change key is used as the rule
        /// set name without adding an extension. The document icons are 2 for edited, 1 for deleted
        /// and 0 for added.
        /// </summary>
        private void AddAliasNodes(Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet aliasFolderSet, PaintController controller, TreeNode rootNode)
        {
            if (aliasFolderSet != null)
            {
                foreach (KeyValuePair<string, ChangeInfo> changedInfo in controller.ChangedObject.AliasFiles)
                {
                    // A missing rule set is replaced by an empty one named after the key, so the
                    // node still carries a rule set.
                    Dravevio.Robotics.Paint.Io.FileService.DistributionSet distSet = aliasFolderSet.Get(changedInfo.Key) ?? new Dravevio.Robotics.Paint.Io.FileService.DistributionSet(changedInfo.Key, new List<Distribution>());

                    ChangeInfo changeinfo = changedInfo.Value;
                    ScopeRuleInfo distributionObj = new ScopeRuleInfo() { SpecialFolderID = SpecialFolderId.AliasFile, ChangeType = changeinfo.Type, DistributionSet = distSet, ControllerID = controller.ID, Default = true };
                    TreeNode filenode = new System.Windows.Forms.TreeNode()
                    {
                        Text = string.Format("{0} ({1})", changedInfo.Key, changeinfo.Type),
                        Checked = true,
                        Tag = distributionObj
                    };
                    SetDistributionSet(distSet, distributionObj);
                    if (changeinfo.Type == ChangeType.Edited)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 2;
                    }
                    else if (changeinfo.Type == ChangeType.Deleted)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 1;
                    }
                    else if (changeinfo.Type == ChangeType.Added)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 0;
                    }
                    if (rootNode.Tag == null) // becasue node tag is used at mutiple purpose
                    {
                        rootNode.Tag = distributionObj;
                    }
                    rootNode.Nodes.Add(filenode);
                }
            }
        }

        /// <summary>
        /// Same as AddAliasNodes, but it builds index file nodes tagged with
        /// SpecialFolderId.IndexFile under the index root.
        /// </summary>
        private void AddIndexNodes(Dravevio.Robotics.Paint.Io.FileService.DistributionFolderSet indexFolderSet, PaintController controller, TreeNode rootNode)
        {
            if (indexFolderSet != null)
            {
                foreach (KeyValuePair<string, ChangeInfo> changedInfo in controller.ChangedObject.IndexFiles)
                {
                    Dravevio.Robotics.Paint.Io.FileService.DistributionSet distSet = indexFolderSet.Get(changedInfo.Key) ?? new Dravevio.Robotics.Paint.Io.FileService.DistributionSet(changedInfo.Key, new List<Distribution>());

                    ChangeInfo changeinfo = changedInfo.Value;
                    ScopeRuleInfo distributionObj = new ScopeRuleInfo() { SpecialFolderID = SpecialFolderId.IndexFile, ChangeType = changeinfo.Type, DistributionSet = distSet, ControllerID = controller.ID, Default = true };
                    TreeNode filenode = new System.Windows.Forms.TreeNode()
                    {
                        Text = string.Format("{0} ({1})", changedInfo.Key, changeinfo.Type),
                        Checked = true,
                        Tag = distributionObj
                    };
                    SetDistributionSet(distSet, distributionObj);
                    if (changeinfo.Type == ChangeType.Edited)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 2;
                    }
                    else if (changeinfo.Type == ChangeType.Deleted)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 1;
                    }
                    else if (changeinfo.Type == ChangeType.Added)
                    {
                        filenode.ImageIndex = filenode.SelectedImageIndex = 0;
                    }
                    // Shares the first index file's ScopeRuleInfo with the root, so the rule list
                    // and ApplyChanges work on that one object.
                    if (rootNode.Tag == null) // becasue node tag is used at mutiple purpose.
                    {
                        rootNode.Tag = distributionObj;
                    }
                    rootNode.Nodes.Add(filenode);
                }
            }
        }

        /// <summary>
        /// Preselects every distribution that is not a Remove action and whose machine exists in
        /// the station. The list is created on the first non-Remove entry even if that machine is
        /// unknown. With no non-Remove entries it stays null, and the apply methods then skip
        /// distribution.
        /// </summary>
        private void SetDistributionSet(Dravevio.Robotics.Paint.Io.FileService.DistributionSet set, ScopeRuleInfo distributionObj)
        {
            if (set != null)
            {
                foreach (Distribution dist in set.DistributionList)
                {
                    if (dist.Action != Dravevio.Robotics.Paint.Io.FileService.DistributionAction.Remove)
                    {
                        if (distributionObj.DistributionsSelected == null)
                        {
                            distributionObj.DistributionsSelected = new List<Distribution>();
                        }
                        if (PaintStation.Instance.Controllers.GetBaseObjectByID(dist.MachineId) != null)
                        {
                            distributionObj.DistributionsSelected.Add(dist);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables the "save to other robots" checkbox if any category's root rule set has at least
        /// one entry. Remove entries count here, even though no list shows them.
        /// </summary>
        private void SetDistributionRuleState()
        {
            ScopeRuleInfo distributionProgram = GetDistributionSet(SpecialFolderId.RapidModule);
            ScopeRuleInfo distributionIndex = GetDistributionSet(SpecialFolderId.IndexFile);
            ScopeRuleInfo distributionAlias = GetDistributionSet(SpecialFolderId.AliasFile);
            chkSaveToRobots.Enabled = (distributionProgram != null && distributionProgram.DistributionSet.DistributionList.Count != 0) || (distributionIndex != null && distributionIndex.DistributionSet.DistributionList.Count != 0) || (distributionAlias != null && distributionAlias.DistributionSet.DistributionList.Count != 0); ;
        }

        /// <summary>
        /// Returns the Tag of the first root node whose ScopeRuleInfo matches the folder ID, which
        /// is the first file's info for that category, or null when no root has a matching tag.
        /// </summary>
        private ScopeRuleInfo GetDistributionSet(SpecialFolderId specialFolderId)
        {
            foreach (TreeNode node in tvFiles.Nodes)
            {
                ScopeRuleInfo distributionInfo = node.Tag as ScopeRuleInfo;
                if (distributionInfo != null && distributionInfo.SpecialFolderID == specialFolderId)
                {
                    return distributionInfo;
                }
            }
            return null;
        }
        #endregion

        #region Apply Changes
        /// <summary>
        /// Applies every checked file, grouped by root. It returns the result of the last program
        /// module sync, or null when no module was synced. The controller's dirty flag is cleared
        /// only if no file was left unchecked and every module synced.
        /// </summary>
        internal async System.Threading.Tasks.Task<RapidSyncResult> ApplyChanges()
        {
            RapidSyncResult rapidSyncResult = null;
            PaintController originController = null;
            List<ProgramInfo> programInfoList = new List<ProgramInfo>();
            try
            {
                // Becomes true if any file node is unchecked or any module sync fails, and then
                // keeps the origin controller marked dirty.
                bool isDirty = false;
                foreach (TreeNode rootNode in tvFiles.Nodes)
                {
                    ScopeRuleInfo info = rootNode.Tag as ScopeRuleInfo;

                    if (info == null || string.IsNullOrEmpty(info.ControllerID))
                        continue;

                    // Each root's info stores the active controller's ID, so each root looks up
                    // that same ID. Only the controller found last is held in the variable read
                    // after the loop and in finally.
                    originController = PaintStation.Instance.Controllers.GetBaseObjectByID(info.ControllerID);
                    if (originController == null)
                        continue;

                    // File watcher events are switched off while files are copied and synced, and
                    // turned back on in finally.
                    originController.DisableFileWatcherEvents();
                    foreach (TreeNode filenode in rootNode.Nodes)
                    {
                        // An unchecked file is skipped but counted as left unapplied, so the
                        // controller stays dirty.
                        if (!filenode.Checked)
                        {
                            isDirty = true;
                        }
                        if (!filenode.Checked)
                            continue;

                        ScopeRuleInfo scopeRuleModuleInfo = filenode.Tag as ScopeRuleInfo;
                        if (scopeRuleModuleInfo == null)
                        {
                            continue;
                        }

                        // The root info is shared by all files of the category. Its change type is
                        // overwritten with the current file's type before each apply call, because
                        // the apply methods branch on it.
                        info.ChangeType = scopeRuleModuleInfo.ChangeType;
                        if (scopeRuleModuleInfo.SpecialFolderID == SpecialFolderId.RapidModule)
                        {
                            // The root info provides the selected robots, and the file node
                            // provides the file name, so all files under the root go to the same
                            // robots.
                            rapidSyncResult = await ApplyProgramRules(info, originController, programInfoList, scopeRuleModuleInfo.DistributionSet.OriginalFile);
                            if (rapidSyncResult == null || !rapidSyncResult.Success)
                            {
                                isDirty = true;
                            }
                        }
                        else if (scopeRuleModuleInfo.SpecialFolderID == SpecialFolderId.AliasFile)
                        {
                            ApplyAliasRules(info, originController, scopeRuleModuleInfo.DistributionSet.OriginalFile);
                        }
                        else if (scopeRuleModuleInfo.SpecialFolderID == SpecialFolderId.IndexFile)
                        {
                            ApplyIndexRules(info, originController, scopeRuleModuleInfo.DistributionSet.OriginalFile);
                        }
                    }
                }
                // Returning inside try still runs finally first, so the watcher is re-enabled and
                // the programs are refreshed before the caller gets the result.
                if (originController != null)
                {
                    if (!isDirty)
                    {
                        originController.IsDirty = false;
                    }
                    return rapidSyncResult;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown. The method then returns whatever sync
                // result was set before the failure.
                Helper.ErrorLog(ex);
            }
            finally
            {
                originController?.EnableFileWatcherEvents();
                // Always runs, even after an exception, and refreshes the programs of every robot
                // that a module was written to.
                await PaintStation.Instance.UpdatePrograms(programInfoList, true);
            }           
            return rapidSyncResult;
        }

        /// <summary>
        /// Saves one module to RAPID on the origin controller. Only on success does it update
        /// distribution records, and, if the checkbox is on, copy or mirror the module to each
        /// selected robot. Each robot's entry is appended to programInfoList for the later
        /// UpdatePrograms call.
        /// </summary>
        private async System.Threading.Tasks.Task<RapidSyncResult> ApplyProgramRules(ScopeRuleInfo scopeRuleModuleInfo, PaintController originController, List<ProgramInfo> programInfoList, string originalFile)
        {
            string moduleName = System.IO.Path.GetFileNameWithoutExtension(originalFile);
            string srcSourceFilePath = System.IO.Path.Combine(originController.ProgramsDirectory, originalFile);
            string backupFile = System.IO.Path.Combine(originController.TemporaryDirectory, originalFile);
            // For an added module, a copy kept in the temporary directory is restored over the
            // program file before syncing. File.Delete does not fail when the backup is already
            // gone.
            if (scopeRuleModuleInfo.ChangeType == ChangeType.Added)
            {
                if (System.IO.File.Exists(backupFile))
                {
                    System.IO.File.Copy(backupFile, srcSourceFilePath, true);
                }
                System.IO.File.Delete(backupFile);
            }
            RapidSyncResult syncResult = await PaintStation.Instance.SaveToRapid(moduleName, originController);
            if (syncResult != null && syncResult.Success)
            {
                originController.DistributionObject.UpdateDistributionObjects(originController, moduleName, SpecialFolderId.RapidModule, true);
                // RenamedModules is cleared only once the origin controller has no program files
                // left marked as changed.
                if (originController.ChangedObject.ProgramFiles.Count == 0)
                { 
                    originController.RenamedModules.Clear();
                }
                if (chkSaveToRobots.Checked && scopeRuleModuleInfo.DistributionsSelected != null)
                {
                    // Saved so each robot can be handled from the change type the file had on the
                    // origin, since the loop overwrites the shared info's ChangeType.
                    ChangeType originalChangeType = scopeRuleModuleInfo.ChangeType;
                    foreach (Distribution dist in scopeRuleModuleInfo.DistributionsSelected)
                    {
                        // Each selected robot is looked up again by machine ID. SetDistributionSet
                        // only kept IDs that resolved when the tree was built.
                        PaintController robotController = PaintStation.Instance.Controllers.GetBaseObjectByID(dist.MachineId);
                        string destinationModuleFile = System.IO.Path.Combine(robotController.ProgramsDirectory, originalFile);
                        string destinationBaselineModuleFile = System.IO.Path.Combine(robotController.BaselineProgramsDirectory, originalFile);
                        robotController.DisableFileWatcherEvents();
                        try
                        {
                        // Example: with an Edited module, a robot that lacks the file gets
                        // ChangeType Added. The next robot that has the file goes back to Edited,
                        // and its current file is copied to its baseline folder before being
                        // overwritten.
                        if (!System.IO.File.Exists(destinationModuleFile))
                        {
                            // This sets ChangeType on the shared info object; it is restored for
                            // a later robot that already has the module.
                            scopeRuleModuleInfo.ChangeType = ChangeType.Added;
                        }
                        else
                        {
                            scopeRuleModuleInfo.ChangeType = originalChangeType;
                            System.IO.File.Copy(destinationModuleFile, destinationBaselineModuleFile, true);
                        }
                        // Records the robot's module path and the change type decided above, for
                        // the UpdatePrograms call in ApplyChanges.
                        ProgramInfo info = new ProgramInfo { Name = moduleName, ModulePath = destinationModuleFile, Controller = robotController, ChangeType = scopeRuleModuleInfo.ChangeType };
                        programInfoList.Add(info);
                        switch (dist.Action)
                        {
                            // Add copies the origin's module over the robot's file. For a newly
                            // added module, the baseline also receives the new content, so the
                            // baseline and the working file start out identical.
                            case Dravevio.Robotics.Paint.Io.FileService.DistributionAction.Add:
                                System.IO.File.Copy(srcSourceFilePath, destinationModuleFile, true);
                                if (scopeRuleModuleInfo.ChangeType == ChangeType.Added)
                                {
                                    System.IO.File.Copy(destinationModuleFile, destinationBaselineModuleFile, true);
                                }
                                robotController.AddToDistributionObjects(scopeRuleModuleInfo, originalFile);
                                // The robot is marked dirty only if its first task already lists a
                                // program with this module name and it has pending changed program
                                // files.
                                if (robotController.Tasks.First().Programs.Select(program => program.Name).ToList().Contains(System.IO.Path.GetFileNameWithoutExtension(originalFile)) && robotController.ChangedObject.ProgramFiles.Count > 0)
                                {
                                    robotController.IsDirty = true;
                                }
                                break;
                            // Mirror lets MirrorProgram write the destination from the source file
                            // through the distribution service, and then applies the same baseline
                            // and dirty rules as Add.
                            case Dravevio.Robotics.Paint.Io.FileService.DistributionAction.Mirror:
                                DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintStation.Instance.MirrorProgram(distributionService, srcSourceFilePath, destinationModuleFile);
                                if (scopeRuleModuleInfo.ChangeType == ChangeType.Added)
                                {
                                    System.IO.File.Copy(destinationModuleFile, destinationBaselineModuleFile, true);
                                }
                                robotController.AddToDistributionObjects(scopeRuleModuleInfo, originalFile);
                                if (robotController.Tasks.First().Programs.Select(program => program.Name).ToList().Contains(System.IO.Path.GetFileNameWithoutExtension(originalFile)) && robotController.ChangedObject.ProgramFiles.Count > 0)
                                {
                                    robotController.IsDirty = true;
                                }
                                break;
                        }
                        // Runs for every robot whatever the action, and records the module as
                        // distributed on that robot.
                        robotController.DistributionObject.UpdateDistributionObjects(robotController, moduleName, SpecialFolderId.RapidModule, true);
                        }
                        finally
                        {
                            robotController.EnableFileWatcherEvents();
                        }
                    }
                }
            }
            else
            {
                // to add log messages in the Log Output window
                if (syncResult != null && syncResult.LogMessages.Count > 0)
                {
                    // Uses the second string argument of the first log message as a format that
                    // receives the module name, and then logs the general "unable to sync"
                    // message.
                    Helper.OutputLog(LogMessageSeverity.Error, string.Format(syncResult.LogMessages[0].StringArguments[1], moduleName));
                }
                Helper.OutputLog(LogMessageSeverity.Error, string.Format(ResManager.GetString("MSG_UNABLE_TO_SYNC_MODULE"), moduleName));
            }
            return syncResult;
        }

        /// <summary>
        /// Handles one alias file. It restores an added file from the temporary backup, records it
        /// on the origin, and copies it to each selected robot's home path when the checkbox is on.
        /// No RAPID sync is done.
        /// </summary>
        private void ApplyAliasRules(ScopeRuleInfo scopeRuleModuleInfo, PaintController originController, string originalFile)
        {
            string filename = originalFile;
            // Alias files live under PaintMappings.HomePath, and their baselines under
            // PaintMappings.BaselinePath, not under the program directories.
            string srcFilePath = System.IO.Path.Combine(originController.PaintMappings.HomePath, originalFile);
            string backupFile = System.IO.Path.Combine(originController.TemporaryDirectory, originalFile);
            if (scopeRuleModuleInfo.ChangeType == ChangeType.Added)
            {
                if (System.IO.File.Exists(backupFile))
                {
                    System.IO.File.Copy(backupFile, srcFilePath, true);
                }
                System.IO.File.Delete(backupFile);
            }
            originController.DistributionObject.UpdateDistributionObjects(originController, filename, SpecialFolderId.AliasFile, true);
            if (chkSaveToRobots.Checked && scopeRuleModuleInfo.DistributionsSelected != null)
            {
                ChangeType originalChangeType = scopeRuleModuleInfo.ChangeType;
                foreach (Distribution dist in scopeRuleModuleInfo.DistributionsSelected)
                {
                    PaintController robotController = PaintStation.Instance.Controllers.GetBaseObjectByID(dist.MachineId);
                    string destinationfilePath = System.IO.Path.Combine(robotController.PaintMappings.HomePath, originalFile);
                    string destinationBaselineFile = System.IO.Path.Combine(robotController.PaintMappings.BaselinePath, originalFile);
                    robotController.DisableFileWatcherEvents();
                    try
                    {
                    // A robot without the file gets the file treated as added. Otherwise the
                    // original change type is restored and the robot's current file is saved to
                    // its baseline before the copy.
                    if (!System.IO.File.Exists(destinationfilePath))
                    {
                        scopeRuleModuleInfo.ChangeType = ChangeType.Added;
                    }
                    else
                    {
                        scopeRuleModuleInfo.ChangeType = originalChangeType;
                        System.IO.File.Copy(destinationfilePath, destinationBaselineFile, true);
                    }
                    // Only the Add action copies the file. Any other action copies nothing here,
                    // yet the baseline step above and the distribution update below still run.
                    switch (dist.Action)
                    {
                        case Dravevio.Robotics.Paint.Io.FileService.DistributionAction.Add:
                            System.IO.File.Copy(srcFilePath, destinationfilePath, true);
                            if (scopeRuleModuleInfo.ChangeType == ChangeType.Added)
                            {
                                System.IO.File.Copy(destinationfilePath, destinationBaselineFile, true);
                            }
                            robotController.AddToDistributionObjects(scopeRuleModuleInfo, originalFile);
                            break;
                    }
                    robotController.DistributionObject.UpdateDistributionObjects(robotController, filename, SpecialFolderId.AliasFile, true);
                    }
                    finally
                    {
                        robotController.EnableFileWatcherEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Handles one index file the same way as ApplyAliasRules, but reads and writes the program
        /// and baseline program directories of the origin and each robot.
        /// </summary>
        private void ApplyIndexRules(ScopeRuleInfo scopeRuleModuleInfo, PaintController originController, string originalFile)
        {
            string filename = originalFile;
            string srcFilePath = System.IO.Path.Combine(originController.ProgramsDirectory, originalFile);
            string backupFile = System.IO.Path.Combine(originController.TemporaryDirectory, originalFile);
            if (scopeRuleModuleInfo.ChangeType == ChangeType.Added)
            {
                if (System.IO.File.Exists(backupFile))
                {
                    System.IO.File.Copy(backupFile, srcFilePath, true);
                }
                System.IO.File.Delete(backupFile);                
            }
            // Called whatever the result of the robot copies, so the origin's distribution record
            // is updated even when the checkbox is off.
            originController.DistributionObject.UpdateDistributionObjects(originController, filename, SpecialFolderId.IndexFile, true);
            if (chkSaveToRobots.Checked && scopeRuleModuleInfo.DistributionsSelected != null)
            {
                ChangeType originalChangeType = scopeRuleModuleInfo.ChangeType;
                foreach (Distribution dist in scopeRuleModuleInfo.DistributionsSelected)
                {
                    PaintController robotController = PaintStation.Instance.Controllers.GetBaseObjectByID(dist.MachineId);
                    string destinationfilePath = System.IO.Path.Combine(robotController.ProgramsDirectory, originalFile);
                    string destinationBaselineFile = System.IO.Path.Combine(robotController.BaselineProgramsDirectory, originalFile);
                    robotController.DisableFileWatcherEvents();
                    try
                    {
                    // The change type is decided per robot from whether the file already exists
                    // there, as in the alias and program variants.
                    if (!System.IO.File.Exists(destinationfilePath))
                    {
                        scopeRuleModuleInfo.ChangeType = ChangeType.Added;
                    }
                    else
                    {
                        scopeRuleModuleInfo.ChangeType = originalChangeType;
                        System.IO.File.Copy(destinationfilePath, destinationBaselineFile, true);
                    }
                    switch (dist.Action)
                    {
                        case Dravevio.Robotics.Paint.Io.FileService.DistributionAction.Add:
                            System.IO.File.Copy(srcFilePath, destinationfilePath, true);
                            if (scopeRuleModuleInfo.ChangeType == ChangeType.Added)
                            {
                                System.IO.File.Copy(destinationfilePath, destinationBaselineFile, true);
                            }
                            robotController.AddToDistributionObjects(scopeRuleModuleInfo, originalFile);
                            break;
                    }
                    robotController.DistributionObject.UpdateDistributionObjects(robotController, filename, SpecialFolderId.IndexFile, true);
                    }
                    finally
                    {
                        robotController.EnableFileWatcherEvents();
                    }
                }
            }
        }
        #endregion

        #region TreeView Checks
        #region Program TreeView
        /// <summary>
        /// Every check change, including ones made in code below, runs the parent and child
        /// propagation and refreshes the host form's buttons.
        /// </summary>
        private void tvFiles_AfterCheck(object sender, TreeViewEventArgs e)
        {
            UpdateNodes(e.Node);
        }

        /// <summary>
        /// Keeps root and child checks consistent. Checking a root checks all its files, and
        /// unchecking it unchecks them all. Checking a file under an unchecked root checks the root
        /// without touching siblings. Unchecking a file never unchecks its root.
        /// </summary>
        private void UpdateNodes(TreeNode node)
        {
            if (node.Level == 0)
            {
                if (node.Checked)
                {
                    // When the flag is set, this root was checked only because one child was, so
                    // the flag is cleared and the other children keep their state.
                    if (!rootNodeChecked)
                    {
                        // Each child assignment raises AfterCheck again, which reaches the level 1
                        // branch and then updates the buttons.
                        foreach (TreeNode item in node.Nodes)
                        {
                            item.Checked = true;
                        }
                    }
                    else
                    {
                        rootNodeChecked = false;
                    }
                }
                else
                {
                    foreach (TreeNode item in node.Nodes)
                    {
                        item.Checked = false;
                    }
                }
            }
            else if (node.Level == 1)
            {
                if (node.Checked && !node.Parent.Checked)
                {
                    // The flag is set before the parent changes, so the parent's nested AfterCheck
                    // sees it and does not check all siblings.
                    rootNodeChecked = true;
                    node.Parent.Checked = true;
                }
            }
            
            FrmProgramScopeRules scopeform = this.Parent as FrmProgramScopeRules;
            if (scopeform != null)
            {
                // The form's buttons are enabled only if at least one checked root still has a
                // checked file.
                bool isOK = GetNodeStatus();
                scopeform.UpdateButtons(isOK);
            }
        }

        /// <summary>
        /// Returns true as soon as a checked root with at least one checked child is found. An
        /// empty tree returns false.
        /// </summary>
        private bool GetNodeStatus()
        {
            foreach (TreeNode rootNode in tvFiles.Nodes)
            {
                if (rootNode.Checked)
                {
                    if (rootNode.Nodes.Cast<TreeNode>().Any(childNode => childNode.Checked))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the program root's DistributionsSelected in step with the list. On a Basic licence
        /// controller the item is forced back to unchecked with a warning icon and tooltip, and the
        /// fall-through then removes the distribution from the selection.
        /// </summary>
        private void lvRules_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListViewItem item = e.Item;
            if (item == null)
            {
                return;
            }
            Distribution dist = item.Tag as Distribution;
            if (dist == null)
            {
                return;
            }
            PaintController controller = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintStation.Instance.Controllers.GetBaseObjectByID(dist.MachineId);
            if (controller == null)
            {
                return;
            }
            else if (IsBasicLicence(controller)) // to disable chekbox if licencemode is basic for respective controller
            {
                // The handler is detached while the item is unchecked in code, so that change does
                // not call this method again. It is reattached afterwards.
                lvRules.ItemChecked -= lvRules_ItemChecked;
                lvRules.SmallImageList = ImageList;
                item.Checked = false;
                // Index 0 is the warning image in the ImageList created by UpdateDataToControls.
                item.ImageIndex = 0;
                item.ToolTipText = string.Format("{0},{1}", ResManager.GetString("MSG_FEATURE_DISABLE"), ResManager.GetString("MSG_SHOPFLOOR_PARTIAL_FEATURES_NOT_AVAILABLE"));
                lvRules.ItemChecked += lvRules_ItemChecked;
            }
            // The selection lives on the program root's info, which is shared by all program
            // files, so one list entry controls distribution for all of them.
            ScopeRuleInfo distributionProgram = GetDistributionSet(SpecialFolderId.RapidModule);
            if (!item.Checked)
            {
                distributionProgram.DistributionsSelected.Remove(dist);
            }
            else
                distributionProgram.DistributionsSelected.Add(dist);
        }

        /// <summary>
        /// Compares the controller's feature mode from UIManager with FeatureMode.Basic.
        /// </summary>
        private bool IsBasicLicence(PaintController controller)
        {
            return UIManager.Instance.GetFeatureMode(controller).Equals(FeatureMode.Basic);
        }

        /// <summary>
        /// Toggles between the tree-only view ("&gt;&gt;") and the view that also shows the rule
        /// tabs ("&lt;&lt;"), resizing the host form with the same widths as PopulateTabPages. It
        /// also syncs the program list's enabled state with the checkbox.
        /// </summary>
        private void btnExpand_Click(object sender, EventArgs e)
        {
            btnExpand.Text = btnExpand.Text == ">>" ? "<<" : ">>";
            lvRules.Enabled = chkSaveToRobots.Checked;
            FrmProgramScopeRules scopeform = this.Parent as FrmProgramScopeRules;
            if (scopeform != null)
            {
                scopeform.Size = btnExpand.Text == ">>" ? new System.Drawing.Size(pnlTree.Width + 25, scopeform.Height) : new System.Drawing.Size(tableLayoutPanel1.Width + 25, scopeform.Height);
            }
        }

        /// <summary>
        /// Page keys are the designer names of the tab pages, so lists whose tab was removed for
        /// having no changes are left alone. The lists are editable only while saving to other
        /// robots is on.
        /// </summary>
        private void chkSaveToRobots_CheckedChanged(object sender, EventArgs e)
        {
            if (tabFileControl.TabPages.ContainsKey("tabFiles"))
            {
                lvRules.Enabled = chkSaveToRobots.Checked;
            }
            if (tabFileControl.TabPages.ContainsKey("tabIndex"))
            {
                lvIndexRules.Enabled = chkSaveToRobots.Checked;
            }
            if (tabFileControl.TabPages.ContainsKey("tabAlias"))
            {
                lvAliasRules.Enabled = chkSaveToRobots.Checked;
            }
        }
        #endregion
        #region index TreeView
        /// <summary>
        /// Same bookkeeping as lvRules_ItemChecked for the index root's selection, without the
        /// licence check. Items without a Distribution tag, such as the placeholder, are ignored.
        /// </summary>
        private void lvIndexRules_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListViewItem item = e.Item;
            if (item == null)
            {
                return;
            }
            Distribution dist = item.Tag as Distribution;
            if (dist == null)
            {
                return;
            }
            ScopeRuleInfo distributionProgram = GetDistributionSet(SpecialFolderId.IndexFile);
            if (!item.Checked)
            {
                distributionProgram.DistributionsSelected.Remove(dist);
            }
            else
                distributionProgram.DistributionsSelected.Add(dist);
        }
        #endregion

        #region Alias TreeView
        /// <summary>
        /// Adds or removes the checked robot in the alias root's DistributionsSelected. There is no
        /// licence check, and untagged items are ignored.
        /// </summary>
        private void lvAliasRules_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListViewItem item = e.Item;
            if (item == null)
            {
                return;
            }
            Distribution dist = item.Tag as Distribution;
            if (dist == null)
            {
                return;
            }
            ScopeRuleInfo distributionProgram = GetDistributionSet(SpecialFolderId.AliasFile);
            if (!item.Checked)
            {
                distributionProgram.DistributionsSelected.Remove(dist);
            }
            else
                distributionProgram.DistributionsSelected.Add(dist);

        }
        #endregion

        /// <summary>
        /// Runs the same check propagation and button update for the selected node as the
        /// AfterCheck handler does.
        /// </summary>
        private void tvFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeNode node = this.tvFiles.SelectedNode;
            if (node != null)
            {
                UpdateNodes(node);
            }
        }
        #endregion
    }
}
