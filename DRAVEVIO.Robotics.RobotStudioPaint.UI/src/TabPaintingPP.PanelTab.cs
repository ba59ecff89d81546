/*
 * Builds the panel-related groups of a painting ribbon tab and fills the popup that moves a
 * selected panel to another workpiece. AddRibbonTabsPanelFunctions creates four groups in a fixed
 * order and sends every control through helpers that add it to its group and apply one shared
 * layout array. AddWorkpieces rebuilds its popup from scratch on each call. It lists workpieces
 * for the first panel node among the panel browser's objects and falls back to a disabled
 * placeholder. btnSelectWorkpiece_ExecuteCommand loads a workpiece's geometry by the name stored
 * on the clicked button, with the global project-change handler detached during the load.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Windows;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.ServiceModel;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using DRAVEVIO.Robotics.GenericPropertyPane;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class TabPaintingPP
    {

        /// <summary>
        /// Groups appear on the tab in the order they are added here: workpiece identification,
        /// panel, shape panel, then organize. The same three-element layout array instance is
        /// passed for every control in all four groups, so each control gets identical layout
        /// settings.
        /// </summary>
        private void AddRibbonTabsPanelFunctions()
        {
            RibbonControlLayout[] layoutButtonRow23 = new RibbonControlLayout[3];
            RibbonGroup Rbn_ImportGroup = new RibbonGroup("Rbn_ImportGroup_ID", ResManager.GetString("Identify Workpiece"));
            RibbonTabPanel.Groups.Add(Rbn_ImportGroup);
            CommandBarButton FileImportGeometry = UIHelper.GetCmdBarFileImportGeometry();
            AddRSCmdBarButton(FileImportGeometry, Rbn_ImportGroup, layoutButtonRow23);

            // The variable is reused for the library-import button. The geometry-import button was
            // already added to the group, so reassigning the variable does not remove it.
            FileImportGeometry = UIHelper.GetCmdBarFileImportLibrary();
            AddRSCmdBarButton(FileImportGeometry, Rbn_ImportGroup, layoutButtonRow23);

            CommandBarPopup SelectFromStation = new CommandBarPopup("Rbn_Import_SelectFromStation_ID", ResManager.GetString("RIBBON_SELECTFROMSTATION"));
            SelectFromStation.Image = Properties.RibbonImages.select_from_station16;
            SelectFromStation.HelpText = ResManager.GetString("RIBBON_SELECTFROMSTATION_HELPTEXT");
            AddCmdBarPopUpBtnIntoGroup(SelectFromStation, Rbn_ImportGroup, layoutButtonRow23);

            RibbonGroup Rbn_PanelGroup = new RibbonGroup("Rbn_PanelGroup_ID", ResManager.GetString("RIBBON_GROUP_PANEL"));
            RibbonTabPanel.Groups.Add(Rbn_PanelGroup);
            // FromID returns a button already registered under this ID when there is one. The
            // caption, image and help text are set only when a new button has to be created, so a
            // reused button keeps whatever properties it already had.
            CommandBarButton Rbn_Panel_Create = CommandBarButton.FromID("Rbn_Panel_Create_ID");
            if (Rbn_Panel_Create == null)
            {
                Rbn_Panel_Create = new CommandBarButton("Rbn_Panel_Create_ID", ResManager.GetString("RIBBON_CREATE"));
                Rbn_Panel_Create.Image = Properties.RibbonImages.create_panel16;
                Rbn_Panel_Create.HelpText = ResManager.GetString("RIBBON_CREATE_HELPTEXT");
            }
            AddCmdBarBtnIntoGroup(Rbn_Panel_Create, Rbn_PanelGroup, layoutButtonRow23);

            RibbonGroup Rbn_ShapePanelGroup = new RibbonGroup("Rbn_ShapePanelGroup_ID", ResManager.GetString("RIBBON_GROUP_SHAPEPANEL"));
            RibbonTabPanel.Groups.Add(Rbn_ShapePanelGroup);
            CommandBarButton Rbn_ShapePanel_CuttingPlanes = new CommandBarButton("Rbn_ShapePanel_CuttingPlanes_ID", ResManager.GetString("RIBBON_CUTTINGPLANES"));
            Rbn_ShapePanel_CuttingPlanes.HelpText = ResManager.GetString("RIBBON_CUTTINGPLANES_HELPTEXT");
            Rbn_ShapePanel_CuttingPlanes.Image = Properties.RibbonImages.cuttiong_planes32;
            AddCmdBarBtnIntoGroup(Rbn_ShapePanel_CuttingPlanes, Rbn_ShapePanelGroup, layoutButtonRow23);

            CommandBarButton Rbn_ShapePanel_ExtractBody = new CommandBarButton("Rbn_ShapePanel_ExtractBody_ID", ResManager.GetString("RIBBON_EXTRACT_BODY"));
            Rbn_ShapePanel_ExtractBody.HelpText = ResManager.GetString("RIBBON_EXTRACT_BODY_HELPTEXT");
            Rbn_ShapePanel_ExtractBody.Image = Properties.RibbonImages.extract16;
            AddCmdBarBtnIntoGroup(Rbn_ShapePanel_ExtractBody, Rbn_ShapePanelGroup, layoutButtonRow23);

            RibbonGroup Rbn_OrganizeGroup = new RibbonGroup("Rbn_OrganizeGroup_ID", ResManager.GetString("RIBBON_GROUP_ORGANIZE"));
            RibbonTabPanel.Groups.Add(Rbn_OrganizeGroup);
            // This popup is added with no entries. AddWorkpieces clears and refills a popup of
            // this kind each time it is called.
            CommandBarPopup Rbn_Organize_MoveToWorkpiece = new CommandBarPopup("Rbn_Organize_MoveToWorkpiece_ID", ResManager.GetString("RIBBON_MOVETOWORKPIECE"));
            Rbn_Organize_MoveToWorkpiece.Image = Properties.RibbonImages.move_to_workpiece16;
            Rbn_Organize_MoveToWorkpiece.HelpText = ResManager.GetString("RIBBON_MOVETOWORKPIECE_HELPTEXT");
            AddCmdBarPopUpBtnIntoGroup(Rbn_Organize_MoveToWorkpiece, Rbn_OrganizeGroup, layoutButtonRow23);

            CommandBarPopup Rbn_Organize_MergeWithPanel = new CommandBarPopup("Rbn_Organize_MergeWithPanel_ID", ResManager.GetString("RIBBON_MERGEWITHPANEL"));
            Rbn_Organize_MergeWithPanel.Image = Properties.RibbonImages.merge16;
            Rbn_Organize_MergeWithPanel.HelpText = ResManager.GetString("RIBBON_MERGEWITHPANEL_HELPTEXT");
            AddCmdBarPopUpBtnIntoGroup(Rbn_Organize_MergeWithPanel, Rbn_OrganizeGroup, layoutButtonRow23);

        }
        /// <summary>
        /// The control is added to the group before its layout is set, so the layout applies to a
        /// control the group already contains.
        /// </summary>
        private void AddRSCmdBarButton(CommandBarButton cmd, RibbonGroup group, RibbonControlLayout[] layoutButtonRow23)
        {
            group.Controls.Add(cmd);
            group.SetControlLayout(cmd, layoutButtonRow23);
        }
        private void AddWorkpieces(CommandBarPopup popupMoveToWorkpiece)
        {
            // Old entries are removed so that repeated calls rebuild the list instead of appending
            // duplicates.
            if (popupMoveToWorkpiece.Controls.Count > 0)
            {
                popupMoveToWorkpiece.Controls.Clear();
            }

            // Only the first NodePanel is used, so when the browser holds several panels, the list
            // is built for the first one alone.
            if (UIManager.Instance.paintPanelBrowser.PanelTreeView != null && UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().Any())
            {
                NodePanel selectedNode = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().First();

                if (selectedNode != null && selectedNode.Type == PanelBrowserNode.PanelNodeType.Panel)
                {
                    foreach (NodeWorkpiece node in NodeWorkpieces.Instance.Children)
                    {
                        // The panel's current workpiece is skipped by comparing display text, and
                        // a panel with no parent yields no entries. Example: with workpieces A, B
                        // and C and a panel under B, the popup gets A and C.
                        if (selectedNode.Parent != null && selectedNode.Parent.Text != node.Text)
                        {
                            // The workpiece text serves as both the command ID and the caption.
                            // The node itself is stored in Tag for the execute handler, and each
                            // button is also recorded in _cmdBarBtnList.
                            CommandBarButton menuItem = new CommandBarButton(node.Text, node.Text);
                            menuItem.Caption = node.Text;
                            menuItem.Image = Properties.Resources.CreateComponentGroup;
                            menuItem.Tag = node;
                            menuItem.DefaultEnabled = true;
                            popupMoveToWorkpiece.Controls.Add(menuItem);
                            menuItem.ExecuteCommand += new ExecuteCommandEventHandler(menuItem_ExecuteCommand);
                            menuItem.UpdateCommandUI += new UpdateCommandUIEventHandler(cmd_UpdateCommandUI);
                            _cmdBarBtnList.Add(menuItem);
                        }
                    }
                }
            }

            // The popup is still empty here in four cases: no panel node was found, the node is
            // not a panel, it has no parent, or every workpiece matched its parent. The disabled
            // placeholder keeps the popup from opening with nothing in it.
            if (popupMoveToWorkpiece.Controls.Count == 0)
            {
                CommandBarButton menuItem = new CommandBarButton("EmptyWorkpiece", ResManager.GetString("MSG_NOVALIDPANEL"));
                menuItem.Caption = ResManager.GetString("MSG_NOVALIDPANEL");
                menuItem.DefaultEnabled = false;
                popupMoveToWorkpiece.Controls.Add(menuItem);
            }
        }
        private void btnSelectWorkpiece_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            try
            {
                // Detaches the global project-change handler while the workpiece geometry loads,
                // then reattaches it in the finally block however the method exits. If the load
                // throws, the catch logs the error.
                ProjectObject.ProjectObjectChanged -= Project_ProjectObjectChangedGlobal;

                // Without a station or an active controller there is nothing to load into, so the
                // method returns at once.
                if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                {
                    return;
                }

                // The method returns only when no controller is started and a load is already in
                // progress at the same time. If either condition is false, the load goes ahead.
                if (!StationHelper.CheckAtleastOneControllerStarted() && WorkPieceManager.Instance.WorkpieceLoading)
                {
                    return;
                }

                // The clicked button is looked up by the event's ID, and its Tag is converted to a
                // string to form the workpiece name. If no button matches or the Tag is null, the
                // resulting exception is caught below and logged.
                string WorkpieceName = ((CommandBarButton)CommandBarButton.FromID(e.Id)).Tag.ToString();
                WorkPieceManager.Instance.LoadWorkpieceGeometry(WorkpieceName);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                ProjectObject.ProjectObjectChanged += Project_ProjectObjectChangedGlobal;
            }
        }

    }
}
