/*
 * Builds and refreshes the painting add-in's ribbon: it creates the Painting, Paint Panel and
 * Batch tabs, adds buttons to the host's contextual tabs for targets, move instructions, paths,
 * parts and graphic component groups, and refills popups and combo boxes as they open. The popup
 * and drop-down handlers rebuild their item lists from current state (the active controller's
 * brush tables and materials, batches, workpieces and the panels of the panel browser) and store
 * the chosen object in each item's Tag. The selection and command handlers later read that Tag
 * back to set the active brush table or batch, or to move a panel. The contextual-tab methods
 * share the `group` field, which each of them overwrites in turn.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class TabPaintingPP
    {
        private void cmdBarGalleryPopup_UpdateContent(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Shared UpdateContent handler for several ribbon popups; it branches on the popup's Id so
        /// each popup gets its own content, and an Id that matches no branch leaves the popup
        /// unchanged.
        /// </summary>
        private void cmdBarPopup_UpdateContent(object sender, System.EventArgs e)
        {
            var cmdBarPopup = sender as DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarPopup;
            if (cmdBarPopup.Id == "Rbn_Organize_MoveToWorkpiece_ID")
            {
                AddWorkpieces(cmdBarPopup);
            }
            else if (cmdBarPopup.Id == "Rbn_Organize_MergeWithPanel_ID")
            {
                MergeWithPanels(cmdBarPopup);
            }
            else if (cmdBarPopup.Id == "Rbn_ViewToolAtTargetID")
            {
                // The popup is fetched again by its Id after AddToolData has filled it, so the
                // empty check below sees the tools that were just added.
                AddToolData();
                DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarPopup commandBarPopup = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
                // With no attached tools, a single disabled entry is added so the popup does not
                // open empty; because it is disabled, it cannot be run as a command.
                if (commandBarPopup.Controls.Count == 0)
                {
                    var emptyToolMenu = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton(STREMPTYTOOLMENU, ResManager.GetString("MSG_NOTOOLSATTACHED"))
                    {
                        Caption = ResManager.GetString("MSG_NOTOOLSATTACHED"),
                        DefaultEnabled = false
                    };
                    commandBarPopup.Controls.Add(emptyToolMenu);
                }
            }
            else if (cmdBarPopup.Id == "Rbn_Import_SelectFromStation_ID")
            {
                AddGraphicComponents(cmdBarPopup);
            }
        }

        /// <summary>
        /// Rebuilds a combo box's items each time it drops down, so the list reflects the active
        /// controller at that moment; any exception is logged rather than passed back to the
        /// ribbon.
        /// </summary>
        private void cmdBox_DropDown(object sender, System.EventArgs e)
        {
            if (BusinessLayer.PaintStation.Instance != null)
            {
                var controller = BusinessLayer.PaintStation.Instance.ActiveController;
                var selectedItemText = string.Empty;
                try
                {
                    if (controller != null)
                    {
                        DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox cmdBox = (DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox)sender;
                        // The current choice is captured before the items are cleared. The active
                        // brush table's name takes priority over the box's own selection, because
                        // it holds the real device state.
                        if (controller.IPS.ActiveBrushDevice.ActiveBrushTable != null)
                        {
                            selectedItemText = controller.IPS.ActiveBrushDevice.ActiveBrushTable.Name;
                        }
                        else if (cmdBox.SelectedItem != null)
                        {
                            selectedItemText = cmdBox.SelectedItem.Text;
                        }
                        // Clearing first means the items below replace the old list instead of
                        // adding to it on every drop-down.
                        cmdBox.Items.Clear();
                        switch (cmdBox.Id)
                        {
                            case "BrushTables":
                                // The brush table list is built only when the controller has at
                                // least one brush device; otherwise the box is left empty after
                                // the clear above.
                                if (controller.IPS.BrushDevices.Count > 0)
                                {
                                    foreach (BusinessLayer.IBrushTable brushTable in controller.IPS.ActiveBrushDevice.BrushTables)
                                    {
                                        var brushTableItem = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBoxItem(brushTable.Name, brushTable);
                                        cmdBox.Items.Add(brushTableItem);
                                        // Selection is restored by name: if the active table is
                                        // named "TableA", the rebuilt item with the text "TableA"
                                        // is reselected. If two tables share that name, the later
                                        // one wins.
                                        if (brushTable.Name == selectedItemText)
                                        {
                                            cmdBox.SelectedItem = brushTableItem;
                                        }
                                    }
                                    // A device with no brush tables gets one placeholder item
                                    // whose Tag is null; cmdBox_SelectionChanged ignores items
                                    // with a null Tag, so choosing it leaves the active table
                                    // untouched.
                                    if (controller.IPS.ActiveBrushDevice.BrushTables.Count == 0 && cmdBox != null)
                                    {
                                        var noDisplayBrushTableItem = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBoxItem(ResManager.GetString("TXT_NO_BRUSH_TABLE"), null);
                                        cmdBox.Items.Add(noDisplayBrushTableItem);
                                        cmdBox.SelectedItem = noDisplayBrushTableItem;
                                    }
                                }
                                break;
                            case STR_ID_MATERIAL:
                                // Materials are listed by Alias with the material object as Tag;
                                // no item is reselected here, so the box shows no selection after
                                // a rebuild.
                                if (controller.PaintMappings.Materials.Count > 0)
                                {
                                    foreach (BusinessLayer.IMaterial material in controller.PaintMappings.Materials)
                                    {
                                        cmdBox.Items.Add(new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBoxItem(material.Alias, material));
                                    }
                                }
                                break;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    RobotStudioPaint.Common.Helper.ErrorLog(ex);
                }
            }
        }

        /// <summary>
        /// Applies a brush table chosen in the "BrushTables" box to the active controller's active
        /// brush device; combo boxes with any other Id are ignored.
        /// </summary>
        private void cmdBox_SelectionChanged(object sender, System.EventArgs e)
        {
            DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox cmdBox = (DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox)sender;
            try
            {
                if ((cmdBox != null) && (cmdBox.Id == "BrushTables"))
                {
                    DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBoxItem cmdBoxItem = cmdBox.SelectedItem;
                    // A null Tag marks the "no brush table" placeholder added in cmdBox_DropDown,
                    // so selecting it changes nothing.
                    if (cmdBoxItem != null && cmdBoxItem.Tag != null)
                    {
                        BusinessLayer.PaintStation.Instance.ActiveController.IPS.ActiveBrushDevice.ActiveBrushTable = cmdBoxItem.Tag as BusinessLayer.IBrushTable;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
        }

        private void cmdBoxBatch_DropDown(object sender, System.EventArgs e)
        {
            var comboBox = sender as DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox;
            if (comboBox != null)
            {
                PopulateBatches(comboBox);
            }
        }

        /// <summary>
        /// Sets the active batch from the item chosen in the batch combo box; the list itself is
        /// filled by PopulateBatches when the box drops down.
        /// </summary>
        private void cmdBoxBatch_SelectionChanged(object sender, System.EventArgs e)
        {
            DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox batchComboBox = (DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBox)sender;
            // An index of -1 means nothing is selected, and the Items lookup below would not be
            // valid with it.
            if (batchComboBox.SelectedIndex == -1)
                return;
            DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarComboBoxItem batchItem = batchComboBox.Items[batchComboBox.SelectedIndex];
            if (batchItem == null || batchItem.Tag == null)
                return;
            // Because of the `as` cast, a Tag that is not a Batch sets ActiveBatch to null instead
            // of throwing.
            Manage_Batches.BatchManager.Instance.ActiveBatch = batchItem.Tag as BusinessLayer.Batch;
        }

        private void cmdGalleryPopUp_AddWorkpieces(object sender, System.EventArgs e)
        {
            var cmdBarGalleryRoot = sender as DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarGalleryPopup;
            // The old gallery buttons are cleaned before populating; without this, the workpiece
            // entries would pile up each time the gallery opens.
            CleanGalleryButtons(cmdBarGalleryRoot);
            PopulateWorkpieces(cmdBarGalleryRoot);
        }

        /// <summary>
        /// Finds the host's contextual tab group shown for move instruction selections and passes
        /// its first tab by reference to ModifyInstructionContextTab for changes.
        /// </summary>
        private void CreateContextTabForInstruction()
        {
            // The first contextual tab group whose SelectionTypes lists "RsMoveInstruction" is
            // used; if none exists, nothing is changed.
            var rsEntityRibbonTab = System.Linq.Enumerable.FirstOrDefault(
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonContextualTabs,
                tab => System.Linq.Enumerable.Contains(tab.SelectionTypes, "RsMoveInstruction")
                );
            if (rsEntityRibbonTab != null)
            {
                // These changes are for all types of move instructions like moveJ, moveP etc,
                var instructionTabInternal = System.Linq.Enumerable.First(rsEntityRibbonTab.RibbonTabs);
                ModifyInstructionContextTab(ref instructionTabInternal);
            }
        }
        /// <summary>
        /// Takes every group off the first tab of the target contextual tab group, keeping copies
        /// in targetGroupCollection when the Painting tab exists, then hands the emptied tab to
        /// GetContextualTabForTarget.
        /// </summary>
        private void CreateContextTabForTarget()
        {
            var rsEntityRibbonTab = System.Linq.Enumerable.FirstOrDefault(
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonContextualTabs,
                tab => System.Linq.Enumerable.Contains(tab.SelectionTypes, "RsTarget")
                );

            if (rsEntityRibbonTab != null)
            {
                var targetTab = System.Linq.Enumerable.First(rsEntityRibbonTab.RibbonTabs);

                // The group count is read once before the loop, so removals inside the loop do not
                // change how many passes run.
                int tabIndex = targetTab.Groups.Count;

                // The loop runs once per original group; the slot index (tabIndex - 1) - i counts
                // up from 0. With 3 groups, i runs 2, 1, 0 and the slots filled are 0, 1, 2.
                for (int i = tabIndex - 1; i >= 0; i--)
                {
                    if (UIManager.Instance.TabPaintingPP.RibbonTabPainting != null)
                    {
                        // The group at position `count` is copied before it is removed on the next
                        // line; reversing these two steps would store a different group or none.
                        targetGroupCollection[(tabIndex - 1) - i] = targetTab.Groups[count];
                    }

                    targetTab.Groups.Remove(targetTab.Groups[count]);
                }

                GetContextualTabForTarget(ref targetTab);
            }

        }
        /// <summary>
        /// Creates the Batch tab on first use and shows it; later calls reuse the same tab and only
        /// make it visible and active again.
        /// </summary>
        private void InitBatchSimulationTab()
        {
            // Insert the Batch TAB to RibbonTabs lits
            if (RibbonTabBatch == null)
            {
                RibbonTabBatch = new DRAVEVIO.Robotics.RobotStudio.Environment.RibbonTab("FunctionsTabBatchSimulation", ResManager.GetString("Batch"));
                // Add appends the Batch tab after the existing ribbon tabs, unlike the Painting
                // and Panel tabs, which are inserted at fixed positions.
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonTabs.Add(RibbonTabBatch);

                AddRibbonTabsBatchFunctions();
                UIManager.Instance.RightTW.SetTabVisibility(RibbonTabBatch.Id, true);
            }

            // These steps run on every call, even when the tab already exists, so calling this
            // method always brings the Batch tab to the front.
            RibbonTabBatch.Visible = true;
            DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.ActiveRibbonTab = RibbonTabBatch;
        }

        /// <summary>
        /// Applies the add-in's changes to the host's contextual tabs in a fixed order: target,
        /// move instruction, path, task, then part.
        /// </summary>
        private void InitContextualTabs()
        {
            // Modifications of RibbonTab.RibbonContextTabGroups.RibbonTabs.RibbonGroup.CommandBarButton
            CreateContextTabForTarget();
            CreateContextTabForInstruction();
            ModifyContextualTabForPath();
            ModifyContextualTabForTask();
            ModifyContextualTabForPart();
        }
        /// <summary>
        /// Builds the Painting tab and inserts it as the first ribbon tab, then fills it through
        /// AddRibbonTabs.
        /// </summary>
        private void InitPaintingTab()
        {
            // The field is cleared before the null check, so the block runs on every call and a
            // new tab is built and inserted each time.
            RibbonTabPainting = null;
            if (RibbonTabPainting == null)
            {
                RibbonTabPainting = new DRAVEVIO.Robotics.RobotStudio.Environment.RibbonTab("PaintingTab", ResManager.GetString("Painting"));
                // Index 0 places Painting before all host tabs; InitPanelTab inserts at index 1,
                // so calling this method first puts the Panel tab directly after Painting.
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonTabs.Insert(0, RibbonTabPainting);
                AddRibbonTabs();
                RibbonTabPainting.Visible = true;
            }
        }
        /// <summary>
        /// Builds the Paint Panel tab at ribbon position 1 and fills it through
        /// AddRibbonTabsPanelFunctions; the tab starts hidden.
        /// </summary>
        private void InitPanelTab()
        {
            RibbonTabPanel = null;
            if (RibbonTabPanel == null)
            {
                RibbonTabPanel = new DRAVEVIO.Robotics.RobotStudio.Environment.RibbonTab("FunctionsTabPanel", ResManager.GetString("Paint Panel"));
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonTabs.Insert(1, RibbonTabPanel);
                AddRibbonTabsPanelFunctions();
                // The tab starts hidden, so it does not show until other code sets Visible to
                // true.
                RibbonTabPanel.Visible = false;
            }
        }
        /// <summary>
        /// Handles a click on a workpiece entry in the move-to-workpiece menu: after the user
        /// confirms, it moves the first panel of the panel browser into the workpiece stored in the
        /// button's Tag.
        /// </summary>
        private void menuItem_ExecuteCommand(object sender, DRAVEVIO.Robotics.RobotStudio.Environment.ExecuteCommandEventArgs e)
        {
            var selectedWorkpiece = (sender as DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton).Tag as NodeWorkpiece;
            var selectedNodes = new System.Collections.Generic.List<PanelBrowserNode>();
            if (UIManager.Instance.paintPanelBrowser.PanelTreeView != null &&
                System.Linq.Enumerable.Any(System.Linq.Enumerable.OfType<NodePanel>(UIManager.Instance.paintPanelBrowser.PaintPanelObjects)))
            {
                // Only the first NodePanel among PaintPanelObjects is taken, so the list below
                // always holds exactly one node even though the loop can handle more.
                var panelToBeMoved = System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<NodePanel>(UIManager.Instance.paintPanelBrowser.PaintPanelObjects));
                selectedNodes.Add(panelToBeMoved);
                // The move runs only when the Tag is a NodeWorkpiece and the user answers Yes; the
                // workpiece's text is inserted into the MSG_MOVEPANELS message.
                if (selectedWorkpiece != null && selectedNodes.Count > 0 &&
                    (System.Windows.Forms.DialogResult.Yes == RobotStudioPaint.Common.UIHelper.ShowPPPMessageBox(
                    string.Format(ResManager.GetString("MSG_MOVEPANELS"),selectedWorkpiece.Text),
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question)))
                {
                    foreach (PanelBrowserNode node in selectedNodes)
                    {
                        PanelHelper.MovePanelintoWorkpiece(node as NodePanel, selectedWorkpiece);
                        // The panel information is written as attributes after each move, so the
                        // stored attributes follow the panel's new workpiece.
                        PanelXmlHelper.AddPanelInfoAsAttributes();
                    }
                    // The target workpiece is expanded and the moved panel selected before the
                    // tree refresh, so the refreshed tree shows the panel in its new place; the
                    // move is then logged with the workpiece's name.
                    selectedWorkpiece.IsExpanded = true;
                    panelToBeMoved.IsSelected = true;
                    NodeWorkpieces.Instance.RefreshTreeNode();
                    RobotStudioPaint.Common.Helper.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_MOVEDTO") + " " + selectedWorkpiece.Text);
                }
            }
        }
        /// <summary>
        /// Fills the merge-with-panel popup with one button for each other panel in the same
        /// workpiece as the first panel of the panel browser; if there is no suitable panel, it
        /// shows a single disabled "no valid panel" entry instead.
        /// </summary>
        private void MergeWithPanels(DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarPopup popupMergeWithWorkpiece)
        {
            // If the panel tree view is null, the popup is left exactly as it was, with no
            // placeholder added.
            if (UIManager.Instance.paintPanelBrowser.PanelTreeView != null)
            {
                if (System.Linq.Enumerable.Any(System.Linq.Enumerable.OfType<NodePanel>(UIManager.Instance.paintPanelBrowser.PaintPanelObjects)))
                {
                    var currentPanel = System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<NodePanel>(UIManager.Instance.paintPanelBrowser.PaintPanelObjects));
                    // A parent with only one child means the current panel has no siblings to
                    // merge with, so the else branch shows the placeholder.
                    if (currentPanel != null && currentPanel.Parent != null && currentPanel.Parent.Children.Count > 1)
                    {
                        var currentWorkpiece = currentPanel.Parent as NodeWorkpiece;
                        if (currentWorkpiece != null)
                        {
                            var panels = new System.Collections.Generic.List<PanelBrowserNode>();
                            foreach (NodePanel sibling in currentWorkpiece.Children)
                            {
                                // A sibling is skipped when it is already listed or has the same
                                // Text as the current panel. For a workpiece holding panels A, B
                                // and C, with A current, the buttons are B and C; any other panel
                                // also named A is left out.
                                if (sibling != null && !panels.Contains(sibling)
                                    && sibling.Text != currentPanel.Text)
                                {
                                    panels.Add(sibling);
                                }
                            }
                            // The old buttons are cleared before adding new ones so the popup is
                            // rebuilt each time it opens rather than growing.
                            popupMergeWithWorkpiece.Controls.Clear();
                            foreach (PanelBrowserNode siblingPanel in panels)
                            {
                                // Each button uses the panel's Text as both its id and its
                                // caption, and keeps the NodePanel in its Tag for
                                // menuItemPanel1_ExecuteCommand to read when it runs.
                                var cmdBarBtn = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton(siblingPanel.Text, siblingPanel.Text)
                                {
                                    Caption = siblingPanel.Text,
                                    // Don't store the workpiece, because we need to retrieve all of them to update the menu item if any of them has changed
                                    Tag = siblingPanel as NodePanel,
                                    Image = Properties.Resources.elements_selection,
                                    DefaultEnabled = true
                                };
                                popupMergeWithWorkpiece.Controls.Add(cmdBarBtn);
                                // delegates to popup
                                cmdBarBtn.ExecuteCommand += new DRAVEVIO.Robotics.RobotStudio.Environment.ExecuteCommandEventHandler(this.menuItemPanel1_ExecuteCommand);
                                cmdBarBtn.UpdateCommandUI += new DRAVEVIO.Robotics.RobotStudio.Environment.UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);

                                // Each new button is also kept in _cmdBarBtnList, which holds on
                                // to it past the popup update.
                                _cmdBarBtnList.Add(cmdBarBtn);
                            }
                        }
                        else
                        {
                            // The parent is not a NodeWorkpiece, so a disabled placeholder
                            // replaces the popup's contents.
                            popupMergeWithWorkpiece.Controls.Clear();
                            var cmdBarBtn = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton("EmptyPanel", ResManager.GetString("MSG_NOVALIDPANEL"))
                            {
                                Caption = ResManager.GetString("MSG_NOVALIDPANEL"),
                                DefaultEnabled = false
                            };
                            popupMergeWithWorkpiece.Controls.Add(cmdBarBtn);
                            return;
                        }
                    }
                    else
                    {
                        // The first panel has no parent or no siblings, so the disabled
                        // placeholder is shown.
                        popupMergeWithWorkpiece.Controls.Clear();
                        var cmdBarBtn = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton("EmptyPanel", ResManager.GetString("MSG_NOVALIDPANEL"))
                        {
                            Caption = ResManager.GetString("MSG_NOVALIDPANEL"),
                            DefaultEnabled = false
                        };
                        popupMergeWithWorkpiece.Controls.Add(cmdBarBtn);
                        return;
                    }
                }
                else
                {
                    // The browser holds no NodePanel, so the popup gets only the disabled
                    // placeholder.
                    popupMergeWithWorkpiece.Controls.Clear();
                    var cmdBarBtn = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton("EmptyPanel", ResManager.GetString("MSG_NOVALIDPANEL"))
                    {
                        Caption = ResManager.GetString("MSG_NOVALIDPANEL"),
                        DefaultEnabled = false
                    };
                    popupMergeWithWorkpiece.Controls.Add(cmdBarBtn);
                }
            }
        }
        /// <summary>
        /// Adds the Expand and Divide buttons to the Modify group of the graphic component group
        /// contextual tab, and creates the Expand button if it is not yet registered.
        /// </summary>
        private void ModifyContextualTabForGraphicComponentGroup()
        {
            var controlLayout = new[] { DRAVEVIO.Robotics.RobotStudio.Environment.RibbonControlLayout.Small };
            var rsEntityRibbonTab = System.Linq.Enumerable.FirstOrDefault(
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonContextualTabs,
                tab => System.Linq.Enumerable.Contains(tab.SelectionTypes, "GraphicComponentGroup")
                );
            if (rsEntityRibbonTab != null)
            {
                var graphicComponentGroupTab = System.Linq.Enumerable.First(rsEntityRibbonTab.RibbonTabs);
                // The shared `group` field is set here, so it refers to this tab's Modify group
                // once the method has run.
                group = graphicComponentGroupTab.Groups["Modify"];

                DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton btnCancel = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_Expand_ID");
                DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton btnDivide = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_Divide_Divide_ID");

                // Expand is built only when FromID finds no existing button with that id; it is
                // enabled and wired to cmd_ExecuteCommand. It gets an image only when the Divide
                // button already exists.
                if (btnCancel == null)
                {
                    btnCancel = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton("Rbn_Expand_ID") { Caption = "Expand" };
                    if (btnDivide != null)
                    {
                        btnCancel.Image = Properties.RibbonImages.process_workobject;
                    }

                    btnCancel.DefaultEnabled = true;
                    btnCancel.ExecuteCommand += cmd_ExecuteCommand;
                }

                // The Contains check keeps repeated calls from adding a second copy of the button
                // to the group.
                if (!group.Controls.Contains(btnCancel))
                {
                    AddCmdBarBtnIntoGroup(btnCancel, group, controlLayout);
                }

                // The same variable is reused for the Divide button; from here on it no longer
                // refers to Expand.
                btnCancel = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_Divide_Divide_ID");
                if (!group.Controls.Contains(btnCancel))
                {
                    AddCmdBarBtnIntoGroup(btnCancel, group, controlLayout);
                }
            }
        }
        /// <summary>
        /// Adds the cutting planes, freehand and extract body buttons to the Modify group of the
        /// part contextual tab, and Divide and Expand to its Reduce group. Each button is added
        /// only if the group lacks it.
        /// </summary>
        private void ModifyContextualTabForPart()
        {
            var controlLayout = new[] { DRAVEVIO.Robotics.RobotStudio.Environment.RibbonControlLayout.Small };
            var rsEntityRibbonTab = System.Linq.Enumerable.FirstOrDefault(
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonContextualTabs,
                tab => System.Linq.Enumerable.Contains(tab.SelectionTypes, "Part")
                );
            if (rsEntityRibbonTab != null)
            {
                var saveEditingTab = System.Linq.Enumerable.First(rsEntityRibbonTab.RibbonTabs);
                // The shared `group` field points to the Modify group first and is then moved to
                // Reduce below, so after this method it refers to Reduce.
                group = saveEditingTab.Groups["Modify"];
                {
                    // These buttons are looked up by id rather than created, so they must already
                    // be registered by other code for the additions to show anything.
                    DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton btnCancel = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_ShapePanel_CuttingPlanes_ID");
                    if (!group.Controls.Contains(btnCancel))
                    {
                        AddCmdBarBtnIntoGroup(btnCancel, group, controlLayout);
                    }

                    btnCancel = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_ShapePanel_Freehand_ID");
                    if (!group.Controls.Contains(btnCancel))
                    {
                        AddCmdBarBtnIntoGroup(btnCancel, group, controlLayout);
                    }

                    btnCancel = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_ShapePanel_ExtractBody_ID");
                    if (!group.Controls.Contains(btnCancel))
                    {
                        AddCmdBarBtnIntoGroup(btnCancel, group, controlLayout);
                    }
                }

                // The same first tab is looked up again; the buttons below go into its Reduce
                // group instead of Modify.
                saveEditingTab = System.Linq.Enumerable.First(rsEntityRibbonTab.RibbonTabs);
                group = saveEditingTab.Groups["Reduce"];
                {
                    DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton btnCancel = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_Divide_Divide_ID");
                    if (!group.Controls.Contains(btnCancel))
                    {
                        AddCmdBarBtnIntoGroup(btnCancel, group, controlLayout);
                    }

                    btnCancel = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_Expand_ID");
                    if (!group.Controls.Contains(btnCancel))
                    {
                        AddCmdBarBtnIntoGroup(btnCancel, group, controlLayout);
                    }
                }
            }

        }
        /// <summary>
        /// In the first group of the path contextual tab that contains the host's reachability
        /// button, replaces that button with the add-in's own reachability button and adds a
        /// check-trigger-errors button.
        /// </summary>
        private void ModifyContextualTabForPath()
        {
            var pathProcRibbonTabGroup = System.Linq.Enumerable.FirstOrDefault(
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.RibbonContextualTabs,
                tab => System.Linq.Enumerable.Contains(tab.SelectionTypes, "RsPathProcedure")
                );

            if (pathProcRibbonTabGroup != null)
            {
                // This layout array has one element left at the enum's default value, unlike the
                // Small layout used by the part and graphic component methods.
                var controlLayout = new DRAVEVIO.Robotics.RobotStudio.Environment.RibbonControlLayout[1];

                var tabTransformNavigate = System.Linq.Enumerable.First(pathProcRibbonTabGroup.RibbonTabs);

                var btnReachability = DRAVEVIO.Robotics.RobotStudioPaint.Common.UIHelper.GetCmdBarReachability();

                // Loop all the groups
                for (int i = 0; i < tabTransformNavigate.Groups.Count; i++)
                {
                    // Groups are scanned in order; the break below means only the first group
                    // holding the reachability button is changed.
                    DRAVEVIO.Robotics.RobotStudio.Environment.RibbonGroup ribbonGroup = tabTransformNavigate.Groups[i];
                    if (ribbonGroup.Controls.Contains(btnReachability))
                    {
                        // Modify the Reachability button from "Rapid" group
                        ribbonGroup.Controls.Add(DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("Rbn_Reachability_ID"));
                        // The replacement button is added before the original is removed, so the
                        // group never lacks a reachability button between the two steps.
                        ribbonGroup.Controls.Remove(btnReachability);

                        var btnCheckTriggError = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("MENU_CHECKTRIGERRORS");
                        // The trigger error button is created only when no button with its id is
                        // registered yet; later calls reuse the existing one.
                        if (btnCheckTriggError == null)
                        {
                            btnCheckTriggError = new DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton("MENU_CHECKTRIGERRORS", ResManager.GetString("BTN_CHECK_TRIGERROR"))
                            {
                                LargeImage = Properties.RibbonImages.Event_Validity_32x32px,
                                HelpText = ResManager.GetString("BUTTON_CHECKTRIGERROR_HELPTEXT")
                            };
                        }

                        // The reachability variable is reused to hold the trigger error button,
                        // which is what gets added to the group.
                        btnReachability = btnCheckTriggError;
                        AddCmdBarBtnIntoGroup(btnReachability, ribbonGroup, controlLayout);
                        //break from the loop when the button is found
                        break;
                    }
                }
            }
        }
    }
}
