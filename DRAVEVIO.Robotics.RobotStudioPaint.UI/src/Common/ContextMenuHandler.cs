/*
 * Adds painting commands to the built-in context menus for tasks, targets, move and action
 * instructions, path procedures, controllers, conveyors, parts and workpiece groups, and builds
 * separate command lists for the plugin's own browser nodes. CustomizeContextMenu runs every setup
 * step and subscribes two global command events. ResetContextMenu undoes the insertions by command
 * ID, or by the HelpId tags given to separators, and puts back built-in commands that were swapped
 * out. Clicks and enable-state queries go to shared handlers that switch on the command ID. Three
 * static fields carry target-naming state from a move insertion to later clicks in the instruction
 * tool window.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintObjects;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using System.Net;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using RobotStudio.API.Internal;
using static DRAVEVIO.Robotics.RobotStudio.Selection;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Common
{
  /// <summary>
  /// The global event subscriptions are removed with delegates bound to this instance, so the
  /// instance that ran CustomizeContextMenu must also run ResetContextMenu for the handlers to come
  /// off.
  /// </summary>
  public class ContextMenuHandler
  {
    /// <summary>
    /// Target names recorded while the user adds targets after a paint or move insertion.
    /// CreateInstruction_Click later moves each recorded declaration into the active procedure's
    /// module. The field is static, so every instance shares it and it keeps its contents between
    /// menu passes until SubscribeEventsForMoveInsert clears it.
    /// </summary>
    private static readonly List<string> DefaultTargetNames = new List<string>();
    /// <summary>
    /// Prefix of the generated target name, up to and including its last underscore, set by
    /// SetDefaultTargetName. While it is null, AddTarget records nothing and only advances the
    /// number.
    /// </summary>
    private static string defaultTargetName;
    /// <summary>
    /// Numeric suffix for the next recorded name; AddTarget adds 10 after every add click or pick.
    /// For example, if the generated name were p_Path_10, the prefix would be p_Path_ and the
    /// number 10, so two adds would record p_Path_10 and p_Path_20.
    /// </summary>
    private static int targetNumber;

    /// <summary>
    /// Commands for program nodes, filled by CreateProgramNodeContextMenu and emptied by
    /// ResetContextMenu. The explicit cast succeeds only because
    /// BaseObjectCollection&lt;CommandBarControl&gt; is itself a List&lt;CommandBarControl&gt;; any
    /// other type would make the initializer throw InvalidCastException.
    /// </summary>
    internal List<CommandBarControl> ProgramNodeCommands { get; } = (List<CommandBarControl>) new BaseObjectCollection<CommandBarControl>();

    /// <summary>
    /// Commands for panel nodes, filled by CreatePanelNodeContextMenu in a fixed order and emptied
    /// on reset.
    /// </summary>
    internal List<CommandBarControl> PanelNodeCommands { get; } = (List<CommandBarControl>) new BaseObjectCollection<CommandBarControl>();

    /// <summary>
    /// Commands for the workpieces node: two import buttons taken from UIHelper and one registered
    /// popup.
    /// </summary>
    internal List<CommandBarControl> WorkpiecesNodeCommands { get; } = (List<CommandBarControl>) new BaseObjectCollection<CommandBarControl>();

    /// <summary>
    /// Holds the single new-spray-fan button for the spray fan root node.
    /// </summary>
    internal List<CommandBarControl> SprayFanRootCommands { get; } = (List<CommandBarControl>) new BaseObjectCollection<CommandBarControl>();

    /// <summary>
    /// Edit, delete and rename commands for individual spray fan nodes.
    /// </summary>
    internal List<CommandBarControl> SprayFanCommands { get; } = (List<CommandBarControl>) new BaseObjectCollection<CommandBarControl>();

    /// <summary>
    /// Edit, delete and rename commands for batch nodes, filled by CreateBatchNodesContextMenu.
    /// </summary>
    internal List<CommandBarControl> BatchNodeCommands { get; } = (List<CommandBarControl>) new BaseObjectCollection<CommandBarControl>();

    /// <summary>
    /// Runs every menu setup step in a fixed order, then hooks the global command events. Later
    /// steps rely on items placed by earlier ones, so the order should be kept.
    /// </summary>
    internal void CustomizeContextMenu()
    {
      try
      {
        this.CustomizeMenuForTarget();
        this.CustomizeMenuForMoveInst();
        this.CustomizeMenuForActionInst();
        this.CustomizeMenuForProcedure();
        this.CreateProgramNodeContextMenu();
        this.CreatePanelNodeContextMenu();
        // CustomizeMenuForWorkpiece first calls CustomizeMenuForGraphicComponent, so the
        // AssociateCollisionSets popup exists when AssociateProcedure is anchored right after it.
        this.CustomizeMenuForWorkpiece();
        this.CreateWorkpiecesNodeContextMenu();
        this.CreateSprayFanRootNodesContextMenu();
        this.CreateSprayFanNodesContextMenu();
        this.CustomizeMenuForPart();
        this.CustomizeMenuForController();
        this.CreateBatchNodesContextMenu();
        this.CustomizeConveyorContextMenu();
        this.CustomizeMenuForTask();
        // These subscriptions run only if every step above succeeded. An exception in any step
        // skips the remaining steps and both subscriptions, and is only written to the error log.
        UIEnvironment.ExecutedCommand += new ExecutedCommandEventHandler(this.UIEnvironment_ExecutedCommand);
        UIEnvironment.UpdateCommandUI += new UpdateCommandUIEventHandler(this.UIEnvironment_UpdateCommandUI);
      }
      catch (Exception ex)
      {
        Helper.ErrorLog(ex);
      }
    }

    /// <summary>
    /// Appends trigger checking, new and load module, a workobject popup, position update and
    /// refresh to the task menu, each group set off by a separator. Each command is removed by ID
    /// before it is added, so a repeated call moves it to the end instead of duplicating it.
    /// </summary>
    private void CustomizeMenuForTask()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsTask));
      if (contextMenu == null)
        return;
      // Separators have no command ID, so each one gets a distinct HelpId. ResetTaskCommands and
      // ResetMenuForTask find them again by these tags.
      CommandBarSeparator commandBarSeparator = new CommandBarSeparator();
      commandBarSeparator.HelpId = "Task_Seperator_ID";
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) commandBarSeparator);
      CommandBarButton checkTrigErrorsButton = CommandBarButton.FromID("MENU_CHECKTRIGERRORS");
      // The event-validity image is applied only while the button is not yet in this menu, so an
      // image already set on the registered command is left alone.
      if (((CommandBarPopup) contextMenu).Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "MENU_CHECKTRIGERRORS")) == null)
        checkTrigErrorsButton.Image = (Image) RibbonImages.Event_Validity_16x16px;
      if (((CommandBarPopup) contextMenu).Controls.Contains(checkTrigErrorsButton.Id))
        ((CommandBarPopup) contextMenu).Controls.Remove(checkTrigErrorsButton.Id);
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) checkTrigErrorsButton);
      CommandBarSeparator commandBarSeparator1 = new CommandBarSeparator();
      commandBarSeparator1.HelpId = "Task_Seperator_ID_1";
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) commandBarSeparator1);
      CommandBarButton newModuleButton = CommandBarButton.FromID("RBN_NEWMODULE_ID");
      CommandBarButton hostNewModuleButton = CommandBarButton.FromID("ProgramNewModule");
      // If FromID gives null, no command with this ID is registered yet, so one is built here. The
      // packaged image is replaced by the image of the built-in new-module command when that
      // command exists.
      if (newModuleButton == null)
      {
        newModuleButton = new CommandBarButton("RBN_NEWMODULE_ID", ResManager.GetString("TXT_NEW_MODULE"));
        newModuleButton.HelpText = ResManager.GetString("TXT_NEW_MODULE_HELPTEXT");
        newModuleButton.Image = (Image) RibbonImages.new_program32;
        newModuleButton.DefaultEnabled = true;
        if (hostNewModuleButton != null)
          newModuleButton.Image = hostNewModuleButton.Image;
        newModuleButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmd_Click);
      }
      if (((CommandBarPopup) contextMenu).Controls.Contains(newModuleButton.Id))
        ((CommandBarPopup) contextMenu).Controls.Remove(newModuleButton.Id);
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) newModuleButton);
      CommandBarButton loadModuleButton = CommandBarButton.FromID("RBN_LOADMODULE_ID");
      CommandBarButton hostLoadModuleButton = CommandBarButton.FromID("ProgramLoadModule");
      if (loadModuleButton == null)
      {
        loadModuleButton = new CommandBarButton("RBN_LOADMODULE_ID", ResManager.GetString("TXT_LOAD_MODULE"));
        loadModuleButton.HelpText = ResManager.GetString("RIBBON_LOAD_MODULE_HELP_TEXT");
        loadModuleButton.Image = (Image) RibbonImages.ProgramInTask;
        loadModuleButton.DefaultEnabled = true;
        if (hostLoadModuleButton != null)
          loadModuleButton.Image = hostLoadModuleButton.Image;
        loadModuleButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmd_Click);
      }
      if (((CommandBarPopup) contextMenu).Controls.Contains(loadModuleButton.Id))
        ((CommandBarPopup) contextMenu).Controls.Remove(loadModuleButton.Id);
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) loadModuleButton);
      CommandBarSeparator commandBarSeparator2 = new CommandBarSeparator();
      commandBarSeparator2.HelpId = "Task_Seperator_ID_2";
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) commandBarSeparator2);
      // The popup starts empty. Its items are rebuilt each time it opens, through
      // BtnModifyWorkobjectPopup_UpdateContent, so they follow the active controller's current
      // workobjects.
      CommandBarPopup commandBarPopup = new CommandBarPopup("Cmd_Modify_Workobject", ResManager.GetString("CMD_MODIFY_WORKOBJECT"));
      commandBarPopup.Controls.Clear();
      commandBarPopup.Enabled = CommandBarPopupEnableMode.Enabled;
      commandBarPopup.UpdateContent += new EventHandler(this.BtnModifyWorkobjectPopup_UpdateContent);
      if (((CommandBarPopup) contextMenu).Controls.Contains(commandBarPopup.Id))
        ((CommandBarPopup) contextMenu).Controls.Remove(commandBarPopup.Id);
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) commandBarPopup);
      // The caption is formatted with an empty controller name here. cmd_UpdateCommandUI formats
      // it again with the linked controller name every time the menu is updated.
      CommandBarButton updatePositionsButton = new CommandBarButton("Cmd_Update_Workobject_Positions", string.Format(ResManager.GetString("CMD_UPDATEPOSITIONS"), ""));
      updatePositionsButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmd_Click);
      updatePositionsButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);
      updatePositionsButton.DefaultEnabled = true;
      if (((CommandBarPopup) contextMenu).Controls.Contains(updatePositionsButton.Id))
        ((CommandBarPopup) contextMenu).Controls.Remove(updatePositionsButton.Id);
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) updatePositionsButton);
      CommandBarSeparator commandBarSeparator3 = new CommandBarSeparator();
      commandBarSeparator3.HelpId = "Task_Seperator_ID_3";
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) commandBarSeparator3);
      // This refresh button is always newly created, but it borrows the image of the controller
      // browser's own refresh command when that command is registered.
      CommandBarButton refreshButton = new CommandBarButton("Cmd_Refresh_ID", ResManager.GetString("BTN_REFRESH_TEXT"));
      CommandBarButton hostRefreshButton = CommandBarButton.FromID("ControllerBrowserRefreshItem");
      refreshButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);
      refreshButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmd_Click);
      refreshButton.DefaultEnabled = true;
      if (hostRefreshButton != null)
        refreshButton.Image = hostRefreshButton.Image;
      if (((CommandBarPopup) contextMenu).Controls.Contains(refreshButton.Id))
        ((CommandBarPopup) contextMenu).Controls.Remove(refreshButton.Id);
      ((CommandBarPopup) contextMenu).Controls.Add((CommandBarControl) refreshButton);
    }

    /// <summary>
    /// Rebuilds the modify-workobject popup from the active controller. The controller list is
    /// scanned for the entry whose ID equals the active controller's ID, and only that controller's
    /// first task supplies items.
    /// </summary>
    private void BtnModifyWorkobjectPopup_UpdateContent(object sender, EventArgs e)
    {
      CommandBarPopup cmdParent = sender as CommandBarPopup;
      if (PaintStation.Instance == null)
        return;
      foreach (PaintController controller in PaintStation.Instance.Controllers)
      {
        if (((PaintProjectObject) controller).ID == ((PaintProjectObject) PaintStation.Instance.ActiveController).ID)
        {
          cmdParent?.Controls.Clear();
          // Each workobject except wobj0 becomes a button whose ID is the workobject's UniqueId
          // and whose Tag holds the workobject. The comparison lowercases the display name, so
          // WOBJ0 is skipped too.
          foreach (RsWorkObject taskWobj in controller.Tasks.First<PaintTask>().GetTaskWobjs())
          {
            if (!((ProjectObject) taskWobj).DisplayName.ToLower().Equals("wobj0"))
            {
              CommandBarButton cmdBarButton = new CommandBarButton(((ProjectObject) taskWobj).UniqueId, ((ProjectObject) taskWobj).DisplayName);
              cmdBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.btnModifyWorkobjectPopup_ExecuteCommand);
              ((CommandBarControl) cmdBarButton).Tag = (object) taskWobj;
              cmdBarButton.DefaultEnabled = true;
              cmdParent?.Controls.Add((CommandBarControl) cmdBarButton);
            }
          }
          // If every workobject was wobj0, or the task has none, a single disabled item carrying
          // the no-workobjects message takes their place.
          if (cmdParent?.Controls.Count == 0)
          {
            CommandBarButton commandBarButton = new CommandBarButton("NO_WORKOBJECTS_IN_CONTROLLER", ResManager.GetString("MSG_NO_WORKOBJECTS"));
            commandBarButton.DefaultEnabled = false;
            cmdParent.Controls.Add((CommandBarControl) commandBarButton);
          }
        }
      }
    }

    /// <summary>
    /// Opens the built-in workobject editor for the workobject stored in the clicked button's Tag.
    /// </summary>
    private void btnModifyWorkobjectPopup_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      RsWorkObject tag = ((CommandBarControl) ((CommandBarButton) sender)).Tag as RsWorkObject;
      if (tag == null)
        return;
      // The selection is replaced first because the built-in edit command acts on whatever is
      // currently selected.
      SelectedObjects.Clear();
      SelectedObjects.Add((object) tag);
      CommandBarButton cmdTooEditWorkobject = UIHelper.GetCmdTooEditWorkobject();
      if (cmdTooEditWorkobject == null)
        return;
      // The editor runs only if UASManager authorises its command ID; otherwise only a warning is
      // logged and nothing opens.
      if (!UASManager.Instance.IsAuthorised(((CommandBarControl) cmdTooEditWorkobject).Id))
      {
        Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("RBN_DISABLEDREASON_UAS"));
      }
      else
      {
        cmdTooEditWorkobject.Execute();
      }
    }

    /// <summary>
    /// Puts the plugin's reset-conveyor button just before the built-in ResetConveyor item,
    /// creating it only when the menu does not contain it yet.
    /// </summary>
    private void ResetConveyorMenu(CommandBarContextPopup popup)
    {
      CommandBarButton fromId = CommandBarButton.FromID("PPResetConveyor");
      int index = ((CommandBarPopup) popup).Controls.IndexOf("ResetConveyor");
      if (!((CommandBarPopup) popup).Controls.Contains("PPResetConveyor"))
      {
        fromId = new CommandBarButton("PPResetConveyor", ResManager.GetString("RESET_TEXT"));
        fromId.DefaultEnabled = true;
        fromId.HelpText = ResManager.GetString("RESET_CONVEYOR");
        fromId.Image = (Image) RibbonImages.Conveyor_Reset;
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) fromId);
      }
      // The click handler is attached on every call, including when the button was already
      // present, so each call adds one more subscription.
      fromId.ExecuteCommand += new ExecuteCommandEventHandler(this.CmdResetConveyor_ExecuteCommand);
    }

    /// <summary>
    /// Resets the conveyor object that StationHelper returns; nothing happens when no paint station
    /// exists.
    /// </summary>
    private void CmdResetConveyor_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      if (PaintStation.Instance == null)
        return;
      Helper.ResetConveyorObject(StationHelper.GetConveyor());
    }

    /// <summary>
    /// Adds the synchronization switch offset command right after ModifyConveyor, then adds the
    /// conveyor reset command.
    /// </summary>
    private void CustomizeConveyorContextMenu()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (Conveyor));
      if (contextMenu == null)
        return;
      int index = ((CommandBarPopup) contextMenu).Controls.IndexOf("ModifyConveyor");
      CommandBarButton commandBarButton = new CommandBarButton("ModifySyncSwitchOffset", ResManager.GetString("CMD_SYNSWITCHOFFSET"))
      {
        DefaultEnabled = true
      };
      // Without a premium licence the button stays in the menu but is disabled by default and
      // carries a not-available reason, so users can see it.
      if (!UIManager.Instance.IsLicensePremium())
      {
        TabPaintingPP.SetDisableReason(((CommandBarControl) commandBarButton).Id, ResManager.GetString("FeatureNotAvailable"));
        commandBarButton.DefaultEnabled = false;
      }
      commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.btn_ExecuteCommand);
      // The button is inserted only while no item with its ID exists, which keeps repeated
      // customize passes from duplicating it.
      if (((CommandBarPopup) contextMenu).Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "ModifySyncSwitchOffset")) == null)
        ((CommandBarPopup) contextMenu).Controls.Insert(index + 1, (CommandBarControl) commandBarButton);
      this.ResetConveyorMenu(contextMenu);
    }

    /// <summary>
    /// Shows the synchronization offset editor in the right tool window and keeps its Home and
    /// Modeling tabs visible.
    /// </summary>
    private void btn_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      UCSynchronizationOffset ucSynchronizationOffset = new UCSynchronizationOffset();
      UIManager.Instance.ShowUCIntoRightTW(ucSynchronizationOffset);
      ((DRAVEVIO.Robotics.RobotStudio.Environment.Window) UIManager.Instance.RightTW).SetTabVisibility("Home", true);
      ((DRAVEVIO.Robotics.RobotStudio.Environment.Window) UIManager.Instance.RightTW).SetTabVisibility("Modeling", true);
    }

    /// <summary>
    /// Builds the batch node's edit, delete and rename commands. The same variable is reassigned
    /// for each button, and each Add has already stored the previous button in the list.
    /// </summary>
    private void CreateBatchNodesContextMenu()
    {
      CommandBarButton commandBarButton = new CommandBarButton("EDITBATCH_ID", ResManager.GetString("CMENU_EDIT"));
      commandBarButton.DefaultEnabled = true;
      commandBarButton.HelpText = ResManager.GetString("CMENU_EDITBATCH_HELPTEXT");
      this.BatchNodeCommands.Add((CommandBarControl) commandBarButton);
      commandBarButton = new CommandBarButton("DELETEBATCH_ID", ResManager.GetString("CMENU_DELETE"));
      commandBarButton.DefaultEnabled = true;
      commandBarButton.Image = UIHelper.GetCmdBarEditDelete().Image;
      commandBarButton.HelpText = ResManager.GetString("CMENU_DELETEBATCH_HELPTEXT");
      this.BatchNodeCommands.Add((CommandBarControl) commandBarButton);
      commandBarButton = new CommandBarButton("RENAMEBATCH_ID", ResManager.GetString("CMENU_RENAME"));
      commandBarButton.DefaultEnabled = true;
      commandBarButton.Image = UIHelper.GetCmdBarEditRename().Image;
      commandBarButton.HelpText = ResManager.GetString("CMENU_RENAMEBATCH_HELPTEXT");
      this.BatchNodeCommands.Add((CommandBarControl) commandBarButton);
    }

    /// <summary>
    /// Places a connect/disconnect button and a separator at the top of the controller menu. Its
    /// caption and enabled state are worked out each time in
    /// CmdBtnConnectdisconnect_UpdateCommandUI.
    /// </summary>
    private void CustomizeMenuForController()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsIrc5Controller));
      // The two inserts below put the button at index 0 and the separator at index 1. Once the
      // button is removed, the separator is at index 0, so removing Controls[0] takes away the
      // separator from the earlier pass.
      if (((CommandBarPopup) contextMenu).Controls.Contains("ConnectDisconnectToRC"))
      {
        ((CommandBarPopup) contextMenu).Controls.Remove("ConnectDisconnectToRC");
        ((CommandBarPopup) contextMenu).Controls.Remove(((CommandBarPopup) contextMenu).Controls[0]);
      }
      CommandBarButton commandBarButton = new CommandBarButton("ConnectDisconnectToRC", ResManager.GetString("BTN_CONNECT"));
      commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmdBtnConnectdisconnect_ExecuteCommand);
      commandBarButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.CmdBtnConnectdisconnect_UpdateCommandUI);
      if (((CommandBarPopup) contextMenu).Controls.Contains("ConnectDisconnectToRC"))
        return;
      // Both items go in at index 0: the separator first, then the button in front of it, so the
      // button ends up first and the separator second.
      CommandBarSeparator commandBarSeparator = new CommandBarSeparator();
      ((CommandBarPopup) contextMenu).Controls.Insert(0, (CommandBarControl) commandBarSeparator);
      ((CommandBarPopup) contextMenu).Controls.Insert(0, (CommandBarControl) commandBarButton);
    }

    /// <summary>
    /// Works out the connect button's enabled state and caption from the active controller's link
    /// settings; it does nothing while no station or controller is active.
    /// </summary>
    private void CmdBtnConnectdisconnect_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
    {
      if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
        return;
      PaintStation.Instance.ActiveController.GetLinkedOnlineController();
      IPAddress result = (IPAddress) null;
      // The button is enabled only if LinkControllerIP parses as an IP address; an empty or
      // malformed value leaves result null and disables it with a no-mapping reason.
      IPAddress.TryParse(PaintStation.Instance.ActiveController.LinkControllerIP, out result);
      if (result == null)
      {
        TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("TOOLTIP_NO_MAPPING_EXISTS"));
        e.Enabled = false;
      }
      else
        e.Enabled = true;
      // Online controllers show Disconnect. Offline ones show Connect followed by the linked name,
      // or by the IP when no name is set, each with a leading space from the format string.
      if (PaintStation.Instance.ActiveController.IsOnline)
        e.Caption = ResManager.GetString("BTN_DISCONNECT");
      else if (string.IsNullOrEmpty(PaintStation.Instance.ActiveController.LinkControllerName))
        e.Caption = string.Format(" {0} {1}", ResManager.GetString("BTN_CONNECT"), PaintStation.Instance.ActiveController.LinkControllerIP);
      else
        e.Caption = string.Format(" {0} {1}", ResManager.GetString("BTN_CONNECT"), PaintStation.Instance.ActiveController.LinkControllerName);
    }

    /// <summary>
    /// Toggles the connection to the linked controller, then starts or stops its file service
    /// depending on the licence mode. It is an async event handler, so the UI stays free while the
    /// connection call runs.
    /// </summary>
    private async void cmdBtnConnectdisconnect_ExecuteCommand(
      object sender,
      ExecuteCommandEventArgs e)
    {
      PaintController controller = PaintStation.Instance.ActiveController;
      if (controller == null)
        return;
      string name = controller.LinkControllerName;
      if (string.IsNullOrEmpty(name))
        name = controller.LinkControllerIP;
      // The wanted state is the opposite of the current one. For example, an offline controller
      // gives connect = true.
      bool connect = !controller.IsOnline;
      await controller.ConnectToRemoteMachine(connect);
      // The file service needs Premium or ShopFloorSpecific mode. For example, in Basic mode a
      // successful connect leads to InitializeFileService(false) and two warnings below.
      bool hasSpecificLicence = UIManager.Instance.GetFeatureMode(PaintStation.Instance.ActiveController).Equals((object) FeatureMode.Premium) || UIManager.Instance.GetFeatureMode(PaintStation.Instance.ActiveController).Equals((object) FeatureMode.ShopFloorSpecific);
      await controller.InitializeFileService(controller.IsOnline & hasSpecificLicence);
      if (!hasSpecificLicence & connect)
      {
        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("{0} {1}", (object) ResManager.GetString("MSG_NO_FILE_SERVICE"), (object) name));
        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("{0},{1}", (object) ResManager.GetString("MSG_FEATURE_DISABLE"), (object) ResManager.GetString("MSG_SHOPFLOOR_FULL_FEATURES_NOT_AVAILABLE")));
      }
      // Outcome log: disconnects are reported as information, a connect attempt that left the
      // controller offline is an error, and a successful connect refreshes the controller icons in
      // the path browser.
      if (!connect)
        Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_DISCONNECT"), name));
      else if (!controller.IsOnline)
        Helper.OutputLog(LogMessageSeverity.Error, string.Format(ResManager.GetString("MSG_CONNECT_FAILED"), name));
      else
        UIManager.Instance.paintPathBrowser.SetIconToControllers();
    }

    /// <summary>
    /// Undoes CustomizeContextMenu: it restores or removes the inserted menu items, empties the
    /// node command lists and unsubscribes the global events. As with customizing, the first
    /// exception stops the remaining steps and is only logged.
    /// </summary>
    internal void ResetContextMenu()
    {
      try
      {
        this.ResetMenuForTarget();
        this.ResetMenuForMoveInst();
        this.ResetMenuForActionInst();
        this.ResetMenuForProcedure();
        this.ResetMenuForTask();
        this.ResetMenuForGraphicComponent();
        this.ResetMenuForController();
        this.ResetMenuForWorkpiece();
        this.ResetMenuForPart();
        this.ResetConveyorContextMenu();
        this.ResetTaskCommands();
        // Emptying these lists drops the node commands built during customizing, so the next
        // customize pass builds fresh ones instead of adding duplicates.
        this.WorkpiecesNodeCommands.Clear();
        this.SprayFanRootCommands.Clear();
        this.SprayFanCommands.Clear();
        this.ProgramNodeCommands.Clear();
        this.PanelNodeCommands.Clear();
        this.BatchNodeCommands.Clear();
        // Unsubscribing with new delegates works because delegates to the same instance method on
        // the same target compare equal.
        UIEnvironment.ExecutedCommand -= new ExecutedCommandEventHandler(this.UIEnvironment_ExecutedCommand);
        UIEnvironment.UpdateCommandUI -= new UpdateCommandUIEventHandler(this.UIEnvironment_UpdateCommandUI);
      }
      catch (Exception ex)
      {
        Helper.ErrorLog(ex);
      }
    }

    /// <summary>
    /// Removes the task menu commands by ID. Whenever a tagged separator is met, it collects every
    /// tagged separator in the menu and removes them all.
    /// </summary>
    private void ResetTaskCommands()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsTask));
      if (contextMenu == null)
        return;
      for (int index = 0; index < ((CommandBarPopup) contextMenu).Controls.Count; ++index)
      {
        CommandBarControl control = ((CommandBarPopup) contextMenu).Controls[index];
        // These IDs are the ones CustomizeMenuForTask adds. Removing by the control object takes
        // out that instance from the menu.
        if (control.Id == "Cmd_Modify_Workobject" || control.Id == "Cmd_Update_Workobject_Positions" || (control.Id == "Cmd_Refresh_ID" || control.Id == "RBN_NEWMODULE_ID") || (control.Id == "RBN_LOADMODULE_ID" || control.Id == "MENU_CHECKTRIGERRORS"))
          ((CommandBarPopup) contextMenu).Controls.Remove(control);
        // The removals are collected into a separate list first, then applied in a second loop,
        // because removing items from Controls while iterating over it with foreach would break
        // the enumeration.
        if (control.HelpId == "Task_Seperator_ID" || control.HelpId == "Task_Seperator_ID_1" || (control.HelpId == "Task_Seperator_ID_2" || control.HelpId == "Task_Seperator_ID_3"))
        {
          List<CommandBarControl> commandBarControlList = new List<CommandBarControl>();
          foreach (CommandBarControl menuControl in ((CommandBarPopup) contextMenu).Controls)
          {
            if (menuControl.HelpId != null && (menuControl.HelpId.Equals("Task_Seperator_ID") || menuControl.HelpId.Equals("Task_Seperator_ID_1") || (menuControl.HelpId.Equals("Task_Seperator_ID_2") || menuControl.HelpId.Equals("Task_Seperator_ID_3"))))
              commandBarControlList.Add(menuControl);
          }
          foreach (CommandBarControl point in commandBarControlList)
          {
            if (point != null)
            {
              CommandBarSeparator commandBarSeparator = point as CommandBarSeparator;
              ((CommandBarPopup) contextMenu).Controls.Remove((CommandBarControl) commandBarSeparator);
            }
          }
        }
      }
    }

    /// <summary>
    /// Removes the synchronization offset and conveyor reset items that
    /// CustomizeConveyorContextMenu added.
    /// </summary>
    private void ResetConveyorContextMenu()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (Conveyor));
      ((CommandBarPopup) contextMenu)?.Controls.Remove("ModifySyncSwitchOffset");
      if (contextMenu == null)
        return;
      ((CommandBarPopup) contextMenu).Controls.Remove("PPResetConveyor");
    }

    /// <summary>
    /// Force-enables the global EditRename command whenever exactly one object is selected; with
    /// zero or several selected, the existing state is left as it is.
    /// </summary>
    private void UIEnvironment_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
    {
      if (!(e.Id == "EditRename") || SelectedObjects.Count != 1)
        return;
      e.Enabled = true;
    }

    private void UIEnvironment_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
    {
    }

    /// <summary>
    /// For every sub-popup of the part menu that contains Defeature, inserts a Split part by popup
    /// right after it, holding body, face and gap buttons.
    /// </summary>
    private void CustomizeMenuForPart()
    {
      foreach (CommandBarPopup commandBarPopup in ((CommandBarPopup) UIEnvironment.GetContextMenu((object) typeof (Part))).Controls.OfType<CommandBarPopup>().ToList<CommandBarPopup>())
      {
        if (commandBarPopup.Controls.Contains("Defeature"))
        {
          int index = commandBarPopup.Controls.IndexOf("Defeature");
          // The popup is added only while this sub-popup does not already hold the registered
          // split command, which avoids adding it twice on repeated passes.
          if (!commandBarPopup.Controls.Contains((CommandBarControl) CommandBarPopup.FromID("SPLIT_PART_ID")))
          {
            CommandBarPopup popup = new CommandBarPopup("SPLIT_PART_ID", ResManager.GetString("TXT_SPLIT_PART_BY"));
            CommandBarButton splitByBodyButton = new CommandBarButton("SPLIT_BY_BODY_ID", ResManager.GetString("TXT_BODY"));
            splitByBodyButton.HelpText = ResManager.GetString("HELP_TEXT_SPLIT_BY_BODY");
            splitByBodyButton.Image = (Image) Resources.Body;
            this.AddCommandBarButton(splitByBodyButton, popup);
            CommandBarButton splitByFaceButton = new CommandBarButton("SPLIT_BY_FACE_ID", ResManager.GetString("TXT_FACE"));
            splitByFaceButton.HelpText = ResManager.GetString("HELP_TEXT_SPLIT_BY_FACE");
            splitByFaceButton.Image = (Image) Resources.Face;
            this.AddCommandBarButton(splitByFaceButton, popup);
            CommandBarButton splitByGapButton = new CommandBarButton("SPLIT_BY_GAP_ID", ResManager.GetString("TXT_GAP"));
            splitByGapButton.HelpText = ResManager.GetString("HELP_TEXT_SPLIT_BY_GAP");
            this.AddCommandBarButton(splitByGapButton, popup);
            // Placed at index + 1 so the split popup sits directly below Defeature.
            commandBarPopup.Controls.Insert(index + 1, (CommandBarControl) popup);
          }
        }
      }
    }

    /// <summary>
    /// Wires a button to the shared click and update handlers and adds it to the popup only if that
    /// ID is missing. The handlers are attached before the presence check, so they are attached
    /// even when the button is not added.
    /// </summary>
    private void AddCommandBarButton(CommandBarButton cmd, CommandBarPopup popup)
    {
      cmd.UpdateCommandUI += new UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);
      cmd.ExecuteCommand += new ExecuteCommandEventHandler(this.cmd_Click);
      cmd.DefaultEnabled = true;
      if (popup.Controls.Contains(cmd.Id))
        return;
      popup.Controls.Add((CommandBarControl) cmd);
    }

    /// <summary>
    /// Handles clicks for the task menu commands and the split-part buttons by switching on the
    /// command ID.
    /// </summary>
    private void cmd_Click(object sender, ExecuteCommandEventArgs e)
    {
      switch (e.Id)
      {
        case "RBN_NEWMODULE_ID":
          int modCount = 4;
          string validRapidModuleName = PaintStation.Instance.ActiveTask.GetValidRapidModuleName(modCount);
          // Creates a new path in a newly named module of the active task. The selection is
          // cleared around the browser refresh and then set to the new path so it ends up
          // selected.
          RsPathProcedure path = PaintStation.Instance.ActiveTask.CreatePath(validRapidModuleName, true);
          SelectedObjects.Clear();
          UIManager.Instance.RefreshProjectBrowser();
          SelectedObjects.Clear();
          SelectedObjects.Add((object) path);
          break;
        case "RBN_LOADMODULE_ID":
          new ProgramManager().LoadModuleFromFileSystem();
          break;
        case "Cmd_Refresh_ID":
          UIManager.Instance.RefreshProjectBrowser();
          break;
        case "Cmd_Update_Workobject_Positions":
          // The update runs only when the station reports that workobjects changed; otherwise a
          // warning asks the user to update workobjects first.
          if (PaintStation.Instance.IsWorkobjectUpdateRequired)
          {
            PaintStation.Instance.ActiveTask.ClearWobjChangedList();
            PaintController parentController = PaintStation.Instance.ActiveTask.ParentController;
            // UpdateWorkobject returns a map from each key to a result resource key. Two result
            // keys get their own messages with the controller IP or name; any other result is used
            // as a format string for that entry's key.
            Dictionary<string, string> dictionary = parentController.UpdateWorkobject(PaintStation.Instance.ActiveTask.ParentController.Workobjects);
            foreach (string key in dictionary.Keys)
            {
              string resultKey = dictionary[key];
              if (resultKey.Equals("MSG_WOBJ_NOCONNECTION", StringComparison.InvariantCultureIgnoreCase))
                Helper.OutputLog(LogMessageSeverity.Warning, string.Format(ResManager.GetString("MSG_WOBJ_NOCONNECTION"), parentController.LinkControllerIP));
              else if (resultKey.Equals("MESSAGE_CONTROLLER_NOT_STARTED", StringComparison.InvariantCultureIgnoreCase))
                Helper.OutputLog(LogMessageSeverity.Warning, string.Format(ResManager.GetString("MESSAGE_CONTROLLER_NOT_STARTED"), ((PaintProjectObject) parentController).Name));
              else
                Helper.OutputLog(LogMessageSeverity.Warning, string.Format(ResManager.GetString(resultKey), key));
            }
            // After the results are logged, the active task's workobjects are synchronized. The
            // changed list was cleared before the update call.
            PaintStation.Instance.ActiveTask.SyncWorkobjects();
            break;
          }
          Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_UPDATE_WORKOBJECT"));
          break;
        // The three split modes differ only in the SplitLevel passed to WorkPieceManager;
        // cmd_UpdateCommandUI disables them without a premium licence.
        case "SPLIT_BY_BODY_ID":
          WorkPieceManager.Instance.SplitPart(SplitLevel.Body);
          break;
        case "SPLIT_BY_FACE_ID":
          WorkPieceManager.Instance.SplitPart(SplitLevel.Face);
          break;
        case "SPLIT_BY_GAP_ID":
          WorkPieceManager.Instance.SplitPart(SplitLevel.Gap);
          break;
      }
    }

    /// <summary>
    /// Removes the split-part popup from every sub-popup of the part menu. Nothing happens when the
    /// part menu is missing.
    /// </summary>
    private void ResetMenuForPart()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (Part));
      if (contextMenu == null)
        return;
      foreach (CommandBarPopup commandBarPopup in ((CommandBarPopup) contextMenu).Controls.OfType<CommandBarPopup>().ToList<CommandBarPopup>())
      {
        if (commandBarPopup.Controls.Contains("SPLIT_PART_ID"))
          commandBarPopup.Controls.Remove("SPLIT_PART_ID");
      }
    }

    /// <summary>
    /// Reworks the path procedure menu. It swaps the built-in insert-action command for a plugin
    /// button with the same position, adds trigger checking, reachability, the insert-move popup,
    /// quick simulation, manual paint strokes and Move To.
    /// </summary>
    private void CustomizeMenuForProcedure()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsPathProcedure));
      int index = ((CommandBarPopup) contextMenu).Controls.IndexOf("CreateActionInstructionContextMenuCommand");
      ((CommandBarPopup) contextMenu).Controls.Remove("CreateActionInstructionContextMenuCommand");
      // This plugin button has the ID CreateActionInstructionContextMenu, the same ID
      // ReplaceInsertActionCommand looks for in reset mode, so the reset puts the built-in command
      // back in its slot.
      CommandBarButton commandBarButton = new CommandBarButton("CreateActionInstructionContextMenu");
      commandBarButton.Caption = ResManager.GetString("STR_INSERT_ACTION");
      commandBarButton.DefaultEnabled = true;
      commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmdButton_ExecuteCommand);
      ((CommandBarPopup) contextMenu).Controls.Insert(index, (CommandBarControl) commandBarButton);
      CommandBarButton fromId = CommandBarButton.FromID("MENU_CHECKTRIGERRORS");
      // The trigger checking item goes just before TargetConfigurations and only when that item
      // exists.
      if (((CommandBarPopup) contextMenu).Controls.Contains("TargetConfigurations"))
      {
        int targetConfigurationsIndex = ((CommandBarPopup) contextMenu).Controls.IndexOf("TargetConfigurations");
        ContextMenuHandler.InsertVerifyEventContextMenuItem(contextMenu, targetConfigurationsIndex, fromId);
      }
      ContextMenuHandler.ReachabilityMenu(contextMenu, false);
      // This must run before ManualPathMenu, which inserts in front of the
      // CreateMoveInstructionContextMenu popup created here.
      this.ReplaceInsertMoveCommand(contextMenu, false);
      // Quick simulation is inserted at the fixed position 3 and Move To later at position 4, so
      // both positions count on the items already in the menu at that time.
      if (!((CommandBarPopup) contextMenu).Controls.Contains("CMD_ID_QUICK_SIMULATE"))
      {
        CommandBarButton quickSimulateButton = new CommandBarButton("CMD_ID_QUICK_SIMULATE", ResManager.GetString("QUICK_SIMULATION_TEXT"));
        quickSimulateButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmdQuickSimulate_ExecuteCommand);
        quickSimulateButton.DefaultEnabled = true;
        ((CommandBarPopup) contextMenu).Controls.Insert(3, (CommandBarControl) quickSimulateButton);
      }
      this.ManualPathMenu(contextMenu);
      this.MoveToMenu(contextMenu);
    }

    private void ImportPathMenu(CommandBarContextPopup popup)
    {
      CommandBarButton fromId = CommandBarButton.FromID("Cmd_ImportPath_ID");
      int index = ((CommandBarPopup) popup).Controls.IndexOf("CreateMoveInstructionContextMenu");
      if (!((CommandBarPopup) popup).Controls.Contains("Cmd_ImportPath_ID"))
      {
        fromId = new CommandBarButton("Cmd_ImportPath_ID", ResManager.GetString("Import Path"));
        fromId.DefaultEnabled = true;
        fromId.HelpText = ResManager.GetString("Import csv file to create Paint Path");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) fromId);
      }
      fromId.ExecuteCommand += new ExecuteCommandEventHandler(this.CmdImportPath_ExecuteCommand);
      fromId.UpdateCommandUI += new UpdateCommandUIEventHandler(this.CmdImportPath_UpdateCommandUI);
    }

    private void CmdImportPath_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
    {
      if (SelectedObjects.OfType<RsPathProcedure>().Count<RsPathProcedure>() <= 1)
        return;
      e.Enabled = false;
    }

    private void CmdImportPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      UIManager.Instance.TabPaintingPP.CreatePathFromCSV();
    }

    /// <summary>
    /// Inserts the manual paint stroke command just before the insert-move popup. An existing
    /// registered button is reused, but its click handler is attached again on each call.
    /// </summary>
    private void ManualPathMenu(CommandBarContextPopup popup)
    {
      CommandBarButton fromId = CommandBarButton.FromID("Rbn_Programming_ManualPaintPath_ID");
      int index = ((CommandBarPopup) popup).Controls.IndexOf("CreateMoveInstructionContextMenu");
      if (!((CommandBarPopup) popup).Controls.Contains("Rbn_Programming_ManualPaintPath_ID"))
      {
        fromId = new CommandBarButton("Rbn_Programming_ManualPaintPath_ID", ResManager.GetString("INSERT_PAINT_STROKE"));
        fromId.DefaultEnabled = true;
        fromId.HelpText = ResManager.GetString("MANUAL_PAINT_STROKES");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) fromId);
      }
      fromId.ExecuteCommand += new ExecuteCommandEventHandler(this.CmdManualPath_ExecuteCommand);
    }

    /// <summary>
    /// Adds Move To at the fixed position 4, but only when the menu does not already hold it.
    /// Handlers are attached only to a newly created button.
    /// </summary>
    private void MoveToMenu(CommandBarContextPopup popup)
    {
      if (((CommandBarPopup) popup).Controls.Contains("Rbn_MoveTo_ID"))
        return;
      CommandBarButton fromId = CommandBarButton.FromID("Rbn_MoveTo_ID");
      if (!((CommandBarPopup) popup).Controls.Contains("Rbn_MoveTo_ID"))
      {
        CommandBarButton commandBarButton = new CommandBarButton("Rbn_MoveTo_ID", ResManager.GetString("MOVE_TO"));
        commandBarButton.DefaultEnabled = true;
        commandBarButton.HelpText = ResManager.GetString("PathView_Button_Execute_MoveTo_Help");
        ((CommandBarPopup) popup).Controls.Insert(4, (CommandBarControl) commandBarButton);
        commandBarButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);
        commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.CmdMoveTo_ExecuteCommand);
      }
    }

    /// <summary>
    /// Opens the manual paint stroke editor in the right tool window; the constructor receives
    /// false.
    /// </summary>
    private void CmdManualPath_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      UCManualHost ucManualHost = new UCManualHost(false);
      UIManager.Instance.ShowUCIntoRightTW(ucManualHost);
    }

    /// <summary>
    /// Moves to the selected target using the speed stored in the painting settings option, passed
    /// on as a string.
    /// </summary>
    private void CmdMoveTo_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      UIManager.Instance.TabPaintingPP.Move_To_Target((string) Options.GetValue("RobotStudio", "Painting.Settings.MoveToSpeed"));
    }

    /// <summary>
    /// Simulates the paint path that wraps the selected procedure. The lookup covers only the first
    /// task of the active controller. If the selection is not a procedure there, or the lookup
    /// finds nothing, nothing happens.
    /// </summary>
    private void cmdQuickSimulate_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      try
      {
        RsPathProcedure proc = SelectedObjects.SingleSelectedObject as RsPathProcedure;
        // The match compares unique IDs. When the selection is not an RsPathProcedure, proc is
        // null and the null-conditional gives null, which does not equal any real path's ID.
        PaintPath paintPath = ((List<PaintTask>) PaintStation.Instance.ActiveController.Tasks)[0].GetAllProcedures().FirstOrDefault<PaintPath>((Func<PaintPath, bool>) (procedure => ((ProjectObject) procedure.Path).UniqueId == ((ProjectObject) proc)?.UniqueId));
        if (paintPath == null)
          return;
        paintPath.Simulate();
      }
      catch (Exception ex)
      {
        Helper.ErrorLog(ex);
      }
    }

    /// <summary>
    /// Customizes two menus: the one registered under the RsActionInstructionWithGfx name and the
    /// one for RsActionInstruction. Only the first gets manual paint strokes and the End Brush
    /// toggle.
    /// </summary>
    private void CustomizeMenuForActionInst()
    {
      CommandBarContextPopup actionWithGfxMenu = UIEnvironment.GetContextMenu((object) "RsActionInstructionWithGfx");
      this.ReplaceInsertActionCommand(actionWithGfxMenu, false);
      this.ReplaceInsertMoveCommand(actionWithGfxMenu, false);
      this.ManualPathMenu(actionWithGfxMenu);
      this.AddPropertiesContextMenuItem(actionWithGfxMenu);
      this.AddTriggerContextMenu(actionWithGfxMenu);
      CommandBarContextPopup actionMenu = UIEnvironment.GetContextMenu((object) typeof (RsActionInstruction));
      this.ReplaceInsertActionCommand(actionMenu, false);
      this.ReplaceInsertMoveCommand(actionMenu, false);
      this.AddPropertiesContextMenuItem(actionMenu);
    }

    /// <summary>
    /// Reworks the move instruction menu in a required order. ReplaceViewRobotAtTarget provides the
    /// anchor that AddConveyorAtTarget needs, and AddMoveToMenu is then inserted before the
    /// conveyor item.
    /// </summary>
    private void CustomizeMenuForMoveInst()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsMoveInstruction));
      this.ReplaceInsertMoveCommand(contextMenu, false);
      this.ManualPathMenu(contextMenu);
      this.ReplaceInsertActionCommand(contextMenu, false);
      ContextMenuHandler.ReplaceViewToolAtTarget(contextMenu, false);
      ContextMenuHandler.ReplaceViewRobotAtTarget(contextMenu, false);
      this.AddConveyorAtTarget(contextMenu);
      ContextMenuHandler.ReachabilityMenu(contextMenu, false);
      this.AddPropertiesContextMenuItem(contextMenu);
      this.AddMoveToMenu(contextMenu);
    }

    /// <summary>
    /// Inserts Move To just before Rbn_ViewConveyorAtTargetID; the index is taken before the
    /// presence check, so that item must already be in place.
    /// </summary>
    private void AddMoveToMenu(CommandBarContextPopup popup)
    {
      int index = ((CommandBarPopup) popup).Controls.IndexOf("Rbn_ViewConveyorAtTargetID");
      if (((CommandBarPopup) popup).Controls.Contains("Rbn_MoveTo_ID"))
        return;
      CommandBarButton fromId = CommandBarButton.FromID("Rbn_MoveTo_ID");
      if (!((CommandBarPopup) popup).Controls.Contains("Rbn_MoveTo_ID"))
      {
        CommandBarButton commandBarButton = new CommandBarButton("Rbn_MoveTo_ID", ResManager.GetString("MOVE_TO"));
        commandBarButton.DefaultEnabled = true;
        commandBarButton.HelpText = ResManager.GetString("PathView_Button_Execute_MoveTo_Help");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) commandBarButton);
        commandBarButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);
        commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.CmdMoveTo_ExecuteCommand);
      }
    }

    /// <summary>
    /// Replaces the target menu's built-in view-tool and view-robot items with the plugin's, at the
    /// same positions. It then adds reachability, a properties command after MenuModifyTarget and
    /// the conveyor view toggle.
    /// </summary>
    private void CustomizeMenuForTarget()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsTarget));
      if (((CommandBarPopup) contextMenu).Controls.Contains("MenuToolAtTarget"))
      {
        int index = ((CommandBarPopup) contextMenu).Controls.IndexOf("MenuToolAtTarget");
        ((CommandBarPopup) contextMenu).Controls.Remove("MenuToolAtTarget");
        CommandBarPopup commandBarPopup = CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
        ((CommandBarPopup) contextMenu).Controls.Insert(index, (CommandBarControl) commandBarPopup);
      }
      if (((CommandBarPopup) contextMenu).Controls.Contains("ViewRobotAtTarget"))
      {
        int index = ((CommandBarPopup) contextMenu).Controls.IndexOf("ViewRobotAtTarget");
        ((CommandBarPopup) contextMenu).Controls.Remove("ViewRobotAtTarget");
        CommandBarButton fromId = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
        ((CommandBarPopup) contextMenu).Controls.Insert(index, (CommandBarControl) fromId);
      }
      ContextMenuHandler.ReachabilityMenu(contextMenu, false);
      // The properties command is added only when MenuModifyTarget exists to anchor it. The
      // duplicate check by ID repeats the outer Contains test on the lambda's terms.
      if (!((CommandBarPopup) contextMenu).Controls.Contains("Rbn_Target_Modify_ID"))
      {
        CommandBarButton fromId = CommandBarButton.FromID("Rbn_Target_Modify_ID");
        if (((CommandBarPopup) contextMenu).Controls.Contains("MenuModifyTarget"))
        {
          int index = ((CommandBarPopup) contextMenu).Controls.IndexOf("MenuModifyTarget");
          if (((CommandBarPopup) contextMenu).Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "Rbn_Target_Modify_ID")) == null)
            ((CommandBarPopup) contextMenu).Controls.Insert(index + 1, (CommandBarControl) fromId);
        }
      }
      this.AddConveyorAtTarget(contextMenu);
    }

    /// <summary>
    /// Builds the program node commands in display order: create path, rename, visible, mirror
    /// popup, paste and delete.
    /// </summary>
    private void CreateProgramNodeContextMenu()
    {
      CommandBarButton hostCreatePathButton = CommandBarButton.FromID("CreatePathContextMenuCommand");
      // The create path command copies the caption and image of the built-in
      // CreatePathContextMenuCommand but gets its own ID, so the plugin handles its clicks.
      CommandBarButton createPathButton = new CommandBarButton("Rbn_CreatePath_ID", hostCreatePathButton.Caption);
      createPathButton.DefaultEnabled = true;
      createPathButton.HelpText = ResManager.GetString("MSG_NEW_PATH_HELPTEXT");
      createPathButton.Image = hostCreatePathButton.Image;
      this.ProgramNodeCommands.Add((CommandBarControl) createPathButton);
      CommandBarButton renameModuleButton = new CommandBarButton("Rbn_RenameModule_ID", ResManager.GetString("CMENU_RENAME"));
      renameModuleButton.DefaultEnabled = true;
      renameModuleButton.HelpText = ResManager.GetString("CMENU_RENAME_PROGRAMNODE_HELPTEXT");
      renameModuleButton.Image = UIHelper.GetCmdBarEditRename().Image;
      this.ProgramNodeCommands.Add((CommandBarControl) renameModuleButton);
      CommandBarButton commandBarButtonVisible = new CommandBarButton("Rbn_VisibleModule_ID", ResManager.GetString("BTN_TXT_VISIBLE"))
      {
        DefaultEnabled = true,
        HelpText = ResManager.GetString("BTN_TXT_VISIBLE_HELPTEXT")
      };
      this.ProgramNodeCommands.Add((CommandBarControl) commandBarButtonVisible);
      WorkPieceManager instance = WorkPieceManager.Instance;
      CommandBarPopup commandBarPopup = new CommandBarPopup("Cmd_MirrorPath_ID", ResManager.GetString("CMD_MIRROR_PROGRAM"))
      {
        Enabled = CommandBarPopupEnableMode.Enabled,
        HelpText = ResManager.GetString("CMD_MIRROR_PROGRAM_HELPTEXT")
      };
      this.ProgramNodeCommands.Add((CommandBarControl) commandBarPopup);
      CommandBarButton pasteButton = new CommandBarButton("Cmd_Paste_ID", ResManager.GetString("CMENU_PASTE"));
      CommandBarButton commandBarEditPaste = UIHelper.GetCmdBarEditPaste();
      pasteButton.Image = commandBarEditPaste.Image;
      pasteButton.HelpText = commandBarEditPaste.HelpText;
      this.ProgramNodeCommands.Add((CommandBarControl) pasteButton);
      CommandBarButton deleteModuleButton = new CommandBarButton("Cmd_DeleteModule_ID", ResManager.GetString("CMENU_DELETE"));
      deleteModuleButton.Image = UIHelper.GetCmdBarEditDelete().Image;
      deleteModuleButton.HelpText = ResManager.GetString("CMENU_DELETE_PROGRAMNODE_HELPTEXT");
      this.ProgramNodeCommands.Add((CommandBarControl) deleteModuleButton);
    }

    /// <summary>
    /// Builds the panel node commands in display order. Only edit, auto path, visible and copy are
    /// enabled by default; the popups and the delete and rename buttons are left as constructed.
    /// </summary>
    internal void CreatePanelNodeContextMenu()
    {
      CommandBarButton editPanelButton = new CommandBarButton("MENUITEM_EDIT_PANEL", ResManager.GetString("MENUITEM_EDITPANEL"));
      editPanelButton.DefaultEnabled = true;
      editPanelButton.Image = (Image) RibbonImages.Edit_Panel_16x16px;
      editPanelButton.HelpText = ResManager.GetString("MENUITEM_EDITPANEL_HELPTEXT");
      this.PanelNodeCommands.Add((CommandBarControl) editPanelButton);
      // Reuses the registered auto paint stroke button when it exists, so the ribbon command and
      // this menu item share one command; otherwise an equal button is created.
      CommandBarButton autoPaintStrokeButton = CommandBarButton.FromID("Rbn_Programming_AutoPaintStroke_ID");
      if (autoPaintStrokeButton == null)
      {
        autoPaintStrokeButton = new CommandBarButton("Rbn_Programming_AutoPaintStroke_ID", ResManager.GetString("AUTOPATH"));
        autoPaintStrokeButton.DefaultEnabled = true;
        autoPaintStrokeButton.Image = (Image) RibbonImages.Auto_path_stroke_16x16px;
        autoPaintStrokeButton.HelpText = ResManager.GetString("AUTO_GEN_PATH_ON_SELECT_PANEL");
      }
      this.PanelNodeCommands.Add((CommandBarControl) autoPaintStrokeButton);
      CommandBarButton visiblePanelButton = new CommandBarButton("MENUITEM_VISIBLE_PANEL", ResManager.GetString("BTN_TXT_VISIBLE"));
      visiblePanelButton.DefaultEnabled = true;
      visiblePanelButton.HelpText = ResManager.GetString("BTN_TXT_VISIBLE_HELPTEXT");
      this.PanelNodeCommands.Add((CommandBarControl) visiblePanelButton);
      CommandBarPopup commandBarPopupSplit = new CommandBarPopup("MENUITEM_SPLIT", ResManager.GetString("MENUITEM_SHAPEPANEL"))
      {
        Enabled = CommandBarPopupEnableMode.Enabled
      };
      this.PanelNodeCommands.Add((CommandBarControl) commandBarPopupSplit);
      CommandBarButton copyPanelButton = new CommandBarButton("MENUITEM_COPY_PANEL", ResManager.GetString("CMENU_COPYPANEL"));
      copyPanelButton.DefaultEnabled = true;
      copyPanelButton.Image = UIHelper.GetCmdBarEditCopy().Image;
      copyPanelButton.HelpText = ResManager.GetString("CMENU_COPYPANEL_HELPTEXT");
      this.PanelNodeCommands.Add((CommandBarControl) copyPanelButton);
      CommandBarPopup moveToWorkpiecePopup = CommandBarPopup.FromID("Rbn_Organize_MoveToWorkpiece_ID");
      this.PanelNodeCommands.Add((CommandBarControl) moveToWorkpiecePopup);
      CommandBarPopup mergeWithPanelPopup = CommandBarPopup.FromID("Rbn_Organize_MergeWithPanel_ID");
      this.PanelNodeCommands.Add((CommandBarControl) mergeWithPanelPopup);
      CommandBarButton deletePanelButton = new CommandBarButton("MENUITEM_DELETE_PANEL", ResManager.GetString("CMENU_DELETEPANEL"));
      deletePanelButton.Image = UIHelper.GetCmdBarEditDelete().Image;
      deletePanelButton.HelpText = ResManager.GetString("CMENU_DELETEPANEL_HELPTEXT");
      this.PanelNodeCommands.Add((CommandBarControl) deletePanelButton);
      CommandBarButton renamePanelButton = new CommandBarButton("MENUITEM_RENAME_PANEL", ResManager.GetString("CMENU_RENAME"));
      renamePanelButton.Image = UIHelper.GetCmdBarEditRename().Image;
      renamePanelButton.HelpText = ResManager.GetString("CMENU_RENAMEPANEL_HELPTEXT");
      this.PanelNodeCommands.Add((CommandBarControl) renamePanelButton);
    }

    /// <summary>
    /// The workpieces node gets two built-in import commands from UIHelper plus the registered
    /// select-from-station popup.
    /// </summary>
    internal void CreateWorkpiecesNodeContextMenu()
    {
      CommandBarButton cmdBarFileImportGeometry = UIHelper.GetCmdBarFileImportGeometry();
      this.WorkpiecesNodeCommands.Add((CommandBarControl) cmdBarFileImportGeometry);
      CommandBarButton cmdBarFileImportLibrary = UIHelper.GetCmdBarFileImportLibrary();
      this.WorkpiecesNodeCommands.Add((CommandBarControl) cmdBarFileImportLibrary);
      CommandBarPopup fromId = CommandBarPopup.FromID("Rbn_Import_SelectFromStation_ID");
      this.WorkpiecesNodeCommands.Add((CommandBarControl) fromId);
    }

    /// <summary>
    /// Holds only the new-spray-fan command; no image or enabled default is set here.
    /// </summary>
    internal void CreateSprayFanRootNodesContextMenu()
    {
      CommandBarButton commandBarButton = new CommandBarButton("NEWSPRAYFAN_ID", ResManager.GetString("NewSprayFan"));
      this.SprayFanRootCommands.Add((CommandBarControl) commandBarButton);
    }

    /// <summary>
    /// Edit, delete and rename for spray fan nodes, reusing the built-in delete and rename images.
    /// </summary>
    internal void CreateSprayFanNodesContextMenu()
    {
      CommandBarButton editSprayFanButton = new CommandBarButton("EDITSPRAYFAN_ID", ResManager.GetString("CMENU_EDIT"));
      this.SprayFanCommands.Add((CommandBarControl) editSprayFanButton);
      CommandBarButton deleteSprayFanButton = new CommandBarButton("DELETESPRAYFAN_ID", ResManager.GetString("CMENU_DELETE"));
      deleteSprayFanButton.Image = UIHelper.GetCmdBarEditDelete().Image;
      this.SprayFanCommands.Add((CommandBarControl) deleteSprayFanButton);
      CommandBarButton renameSprayFanButton = new CommandBarButton("RENAMESPRAYFAN_ID", ResManager.GetString("CMENU_RENAME"));
      renameSprayFanButton.Image = UIHelper.GetCmdBarEditRename().Image;
      this.SprayFanCommands.Add((CommandBarControl) renameSprayFanButton);
    }

    /// <summary>
    /// Adds collision set association, associate procedures, create panel with surrounding
    /// separators, remove workpiece and paste panel to the workpiece group menu. Each item goes in
    /// after its anchor only when that anchor exists and the item is not there yet.
    /// </summary>
    internal void CustomizeMenuForWorkpiece()
    {
      this.CustomizeMenuForGraphicComponent();
      CommandBarPopup contextMenu = (CommandBarPopup) UIEnvironment.GetContextMenu((object) typeof (GraphicComponentGroup));
      if (!contextMenu.Controls.Contains("AssociateProcedure"))
      {
        CommandBarButton commandBarButton = CommandBarButton.FromID("AssociateProcedure");
        if (commandBarButton == null)
        {
          commandBarButton = new CommandBarButton("AssociateProcedure");
          commandBarButton.Caption = ResManager.GetString("CMENU_ASSOCIATE_PROCEDURES");
          commandBarButton.HelpText = ResManager.GetString("CMENU_ASSOCIATE_PROCEDURES_HELPTEXT");
          commandBarButton.Image = (Image) RibbonImages.Associate_procedure2_16x16px;
          commandBarButton.DefaultEnabled = true;
          commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmdButton_ExecuteCommand);
          commandBarButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);
        }
        // AssociateProcedure is anchored after AssociateCollisionSets, which
        // CustomizeMenuForGraphicComponent inserted a moment earlier.
        if (contextMenu.Controls.Contains("AssociateCollisionSets"))
        {
          int index = contextMenu.Controls.IndexOf("AssociateCollisionSets");
          contextMenu.Controls.Insert(index + 1, (CommandBarControl) commandBarButton);
        }
      }
      if (!contextMenu.Controls.Contains("Rbn_Panel_Create_ID"))
      {
        CommandBarButton fromId = CommandBarButton.FromID("Rbn_Panel_Create_ID");
        if (contextMenu.Controls.Contains("LinkedGeometryUpdate"))
        {
          int index = contextMenu.Controls.IndexOf("LinkedGeometryUpdate");
          // The create panel command is inserted only if it is registered; unlike the other items
          // here, no fallback button is built.
          if (contextMenu.Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "Rbn_Panel_Create_ID")) == null && fromId != null)
          {
            CommandBarSeparator commandBarSeparator1 = new CommandBarSeparator();
            commandBarSeparator1.HelpId = "Task_Seperator_Workpiece_ID_1";
            CommandBarSeparator commandBarSeparator2 = new CommandBarSeparator();
            commandBarSeparator2.HelpId = "Task_Seperator_Workpiece_ID_2";
            fromId.Image = (Image) RibbonImages.New_Panel_16x16px;
            // The three inserts give LinkedGeometryUpdate, separator _2, create panel, separator
            // _1. ResetMenuForWorkpiece removes both separators by their HelpId.
            contextMenu.Controls.Insert(index + 1, (CommandBarControl) commandBarSeparator2);
            contextMenu.Controls.Insert(index + 2, (CommandBarControl) fromId);
            contextMenu.Controls.Insert(index + 3, (CommandBarControl) commandBarSeparator1);
          }
        }
      }
      if (!contextMenu.Controls.Contains("RemoveWorkpiece_ID"))
      {
        CommandBarButton commandBarButton = CommandBarButton.FromID("RemoveWorkpiece_ID");
        if (commandBarButton == null)
        {
          commandBarButton = new CommandBarButton("RemoveWorkpiece_ID");
          commandBarButton.Caption = ResManager.GetString("CMENU_REMOVE_WORKPIECE");
          commandBarButton.HelpText = ResManager.GetString("CMENU_REMOVE_WORKPIECE_HELPTEXT");
          commandBarButton.DefaultEnabled = true;
          commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmdButton_ExecuteCommand);
          commandBarButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);
        }
        if (contextMenu.Controls.Contains("EditDelete"))
        {
          int index = contextMenu.Controls.IndexOf("EditDelete");
          if (contextMenu.Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "RemoveWorkpiece_ID")) == null)
            contextMenu.Controls.Insert(index + 1, (CommandBarControl) commandBarButton);
        }
      }
      // The early returns end the method, so they must stay after the other items; any step added
      // below them would be skipped whenever paste panel is already present or EditPaste is
      // missing.
      if (contextMenu.Controls.Contains("PastePanel_ID"))
        return;
      CommandBarButton pastePanelButton = CommandBarButton.FromID("PastePanel_ID");
      if (pastePanelButton == null)
      {
        pastePanelButton = new CommandBarButton("PastePanel_ID");
        pastePanelButton.Caption = ResManager.GetString("CMENU_PASTEPANEL");
        pastePanelButton.HelpText = ResManager.GetString("CMENU_PASTEPANEL_HELPTEXT");
        pastePanelButton.Image = UIHelper.GetCmdBarEditPaste().Image;
        pastePanelButton.DefaultEnabled = true;
        pastePanelButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmdButton_ExecuteCommand);
        pastePanelButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.cmd_UpdateCommandUI);
      }
      if (!contextMenu.Controls.Contains("EditPaste"))
        return;
      int editPasteIndex = contextMenu.Controls.IndexOf("EditPaste");
      if (contextMenu.Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "PastePanel_ID")) != null)
        return;
      contextMenu.Controls.Insert(editPasteIndex + 1, (CommandBarControl) pastePanelButton);
    }

    /// <summary>
    /// Sets the enabled state, disable reason and sometimes the caption of the plugin's menu
    /// commands each time the menu is updated. IDs not listed keep their default enabled state.
    /// </summary>
    private void cmd_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
    {
      switch (e.Id)
      {
        // The three split buttons, paste panel and remove workpiece are simply disabled with a
        // not-available reason when the licence is not premium.
        case "SPLIT_BY_BODY_ID":
          if (UIManager.Instance.IsLicensePremium())
            break;
          TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
          e.Enabled = false;
          break;
        case "SPLIT_BY_FACE_ID":
          if (UIManager.Instance.IsLicensePremium())
            break;
          TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
          e.Enabled = false;
          break;
        case "SPLIT_BY_GAP_ID":
          if (UIManager.Instance.IsLicensePremium())
            break;
          TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
          e.Enabled = false;
          break;
        // Position update needs an active controller, a mode other than Basic and an online link;
        // the first failing check sets the disable reason.
        case "Cmd_Update_Workobject_Positions":
          if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
          {
            TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
            e.Enabled = false;
          }
          else if (UIManager.Instance.GetFeatureMode(PaintStation.Instance.ActiveController).Equals((object) FeatureMode.Basic))
          {
            TabPaintingPP.SetDisableReason(e.Id, string.Format("{0},{1}", (object) ResManager.GetString("MSG_COMMAND_DISABLE"), (object) ResManager.GetString("MSG_SHOPFLOOR_PARTIAL_FEATURES_NOT_AVAILABLE")));
            e.Enabled = false;
          }
          else if (!PaintStation.Instance.ActiveController.IsOnline)
          {
            TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("TXT_COMMAND_DISABLED_UPDATEWORKOBJECT"));
            e.Enabled = false;
          }
          // The caption is rebuilt with the linked controller name whenever a controller is
          // active, even when the command is disabled.
          if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
            break;
          e.Caption = string.Format(ResManager.GetString("CMD_UPDATEPOSITIONS"), PaintStation.Instance.ActiveController.LinkControllerName);
          break;
        // Each check below can disable Move To and overwrite the reason. For example, with no
        // premium licence and a simulation running, the simulation-running reason is the one that
        // remains.
        case "Rbn_MoveTo_ID":
          CommandBarButton fromId = CommandBarButton.FromID("Rbn_Properties_ID");
          if (fromId != null)
          {
            if (fromId.IsChecked)
              e.Enabled = false;
          }
          if (!UIManager.Instance.IsLicensePremium())
          {
            TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
            e.Enabled = false;
          }
          if (TabPaintingPP.IsMoveToExecuting)
          {
            TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_MOVETORUNNING"));
            e.Enabled = false;
          }
          if (!Helper.IsRobotStudioSimulationRunning())
            break;
          TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
          e.Enabled = false;
          break;
        // The checks run in order: licence, active controller, then whether the selection is
        // identified as a workpiece; only the first failure is reported.
        case "AssociateProcedure":
          if (!UIManager.Instance.IsLicensePremium())
          {
            TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
            e.Enabled = false;
          }
          else if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
          {
            TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
            e.Enabled = false;
          }
          else
          {
            if (StationHelper.IsIdentifiedAsWorkpiece())
              break;
            TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("MSG_NOT_IDENTIFIED_WORKPIECE"));
            e.Enabled = false;
          }
          break;
        case "PastePanel_ID":
          if (UIManager.Instance.IsLicensePremium())
            break;
          TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
          e.Enabled = false;
          break;
        case "RemoveWorkpiece_ID":
          if (UIManager.Instance.IsLicensePremium())
            break;
          TabPaintingPP.SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
          e.Enabled = false;
          break;
      }
    }

    /// <summary>
    /// Swaps the built-in insert-action command for a plugin popup holding SetBrush and Other, or
    /// in reset mode swaps it back at the same index.
    /// </summary>
    private void ReplaceInsertActionCommand(CommandBarContextPopup popup, bool reset)
    {
      // If the built-in command is missing when customizing, index stays 0 and the popup goes to
      // the top of the menu.
      int index = 0;
      // Reset looks for the ID CreateActionInstructionContextMenu, which both the popup built here
      // and CustomizeMenuForProcedure's button use, so either one is replaced by the built-in
      // command.
      if (reset)
      {
        if (!((CommandBarPopup) popup).Controls.Contains("CreateActionInstructionContextMenu"))
          return;
        index = ((CommandBarPopup) popup).Controls.IndexOf("CreateActionInstructionContextMenu");
        ((CommandBarPopup) popup).Controls.Remove("CreateActionInstructionContextMenu");
        CommandBarButton fromId = CommandBarButton.FromID("CreateActionInstructionContextMenuCommand");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) fromId);
      }
      else
      {
        if (((CommandBarPopup) popup).Controls.Contains("CreateActionInstructionContextMenuCommand"))
        {
          index = ((CommandBarPopup) popup).Controls.IndexOf("CreateActionInstructionContextMenuCommand");
          ((CommandBarPopup) popup).Controls.Remove("CreateActionInstructionContextMenuCommand");
        }
        CommandBarPopup commandBarPopup = new CommandBarPopup("CreateActionInstructionContextMenu");
        commandBarPopup.Caption = ResManager.GetString("STR_INSERT_ACTION");
        commandBarPopup.Enabled = CommandBarPopupEnableMode.Enabled;
        // Button captions double as lookup keys: CreateContextMenuCommand uses the display name as
        // the caption, and SetMoveInstructionArguments matches captions against process template
        // child names.
        this.CreateContextMenuCommand(ref commandBarPopup, "MENU_INSERTEVENT", "SetBrush");
        this.CreateContextMenuCommand(ref commandBarPopup, "Other", "Other");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) commandBarPopup);
      }
    }

    /// <summary>
    /// Swaps the built-in move dispatch command for a plugin popup with PaintL, PaintLDO, MoveL,
    /// MoveJ and MoveAbsJ, or in reset mode swaps it back at the same index.
    /// </summary>
    private void ReplaceInsertMoveCommand(CommandBarContextPopup popup, bool reset)
    {
      if (reset)
      {
        if (!((CommandBarPopup) popup).Controls.Contains("CreateMoveInstructionContextMenu"))
          return;
        int index = ((CommandBarPopup) popup).Controls.IndexOf("CreateMoveInstructionContextMenu");
        ((CommandBarPopup) popup).Controls.Remove("CreateMoveInstructionContextMenu");
        CommandBarButton fromId = CommandBarButton.FromID("CreateMoveInstructionContextMenuDispatch");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) fromId);
      }
      else
      {
        // Unlike the action swap, nothing is inserted when the built-in dispatch command is
        // absent. That also skips the insert on a second pass, after the first pass has removed
        // it.
        if (!((CommandBarPopup) popup).Controls.Contains("CreateMoveInstructionContextMenuDispatch"))
          return;
        int index = ((CommandBarPopup) popup).Controls.IndexOf("CreateMoveInstructionContextMenuDispatch");
        ((CommandBarPopup) popup).Controls.Remove("CreateMoveInstructionContextMenuDispatch");
        CommandBarPopup commandBarPopup = new CommandBarPopup("CreateMoveInstructionContextMenu");
        commandBarPopup.Caption = ResManager.GetString("STR_INSERT_MOVE");
        commandBarPopup.Enabled = CommandBarPopupEnableMode.Enabled;
        this.CreateContextMenuCommand(ref commandBarPopup, "MENU_INSERTPAINTL", "PaintL");
        this.CreateContextMenuCommand(ref commandBarPopup, "MENU_INSERT_PAINTLDO", "PaintLDO");
        this.CreateContextMenuCommand(ref commandBarPopup, "MENU_INSERT_MOVE_L", "MoveL");
        this.CreateContextMenuCommand(ref commandBarPopup, "MENU_INSERT_MOVE_J", "MoveJ");
        this.CreateContextMenuCommand(ref commandBarPopup, "MENU_INSERT_MOVE_ABS_J", "MoveAbsJ");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) commandBarPopup);
      }
    }

    /// <summary>
    /// Adds the reachability command after the robot-at-target item, or after TargetConfigurations,
    /// or in reset mode removes it.
    /// </summary>
    private static void ReachabilityMenu(CommandBarContextPopup popup, bool reset)
    {
      CommandBarButton fromId = CommandBarButton.FromID("Rbn_Reachability_ID");
      if (!reset)
      {
        int anchorIndex = ((CommandBarPopup) popup).Controls.IndexOf("Rbn_ViewRobotAtTargetID");
        // If neither anchor exists, IndexOf gives -1 and the insert at -1 + 1 puts the command at
        // the top of the menu.
        if (anchorIndex == -1)
          anchorIndex = ((CommandBarPopup) popup).Controls.IndexOf("TargetConfigurations");
        if (fromId == null)
        {
          fromId = new CommandBarButton("Rbn_Reachability_ID", ResManager.GetString("RBN_REACHABILITY_CAPTION"));
          fromId.HelpText = ResManager.GetString("RBN_REACHABILITY_HELPTEXT");
        }
        ((CommandBarControl) fromId).Image = (Image) RibbonImages.reachability16;
        // The image is set before the presence check, so a command already in the menu still
        // receives the reachability image.
        if (((CommandBarPopup) popup).Controls.Contains((CommandBarControl) fromId))
          return;
        ((CommandBarPopup) popup).Controls.Insert(anchorIndex + 1, (CommandBarControl) fromId);
      }
      else
      {
        if (!((CommandBarPopup) popup).Controls.Contains((CommandBarControl) fromId))
          return;
        ((CommandBarPopup) popup).Controls.Remove((CommandBarControl) fromId);
      }
    }

    /// <summary>
    /// Swaps the built-in ViewRobotAtTarget with the plugin's Rbn_ViewRobotAtTargetID at the same
    /// index, or back in reset mode; each direction does nothing if its source item is absent.
    /// </summary>
    private static void ReplaceViewRobotAtTarget(CommandBarContextPopup popup, bool reset)
    {
      if (reset)
      {
        if (!((CommandBarPopup) popup).Controls.Contains("Rbn_ViewRobotAtTargetID"))
          return;
        int index = ((CommandBarPopup) popup).Controls.IndexOf("Rbn_ViewRobotAtTargetID");
        ((CommandBarPopup) popup).Controls.Remove("Rbn_ViewRobotAtTargetID");
        CommandBarButton fromId = CommandBarButton.FromID("ViewRobotAtTarget");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) fromId);
      }
      else
      {
        if (!((CommandBarPopup) popup).Controls.Contains("ViewRobotAtTarget"))
          return;
        int index = ((CommandBarPopup) popup).Controls.IndexOf("ViewRobotAtTarget");
        ((CommandBarPopup) popup).Controls.Remove("ViewRobotAtTarget");
        CommandBarButton fromId = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) fromId);
      }
    }

    /// <summary>
    /// Same swap as ReplaceViewRobotAtTarget, but for the view-tool popups MenuToolAtTarget and
    /// Rbn_ViewToolAtTargetID.
    /// </summary>
    private static void ReplaceViewToolAtTarget(CommandBarContextPopup popup, bool reset)
    {
      if (reset)
      {
        if (!((CommandBarPopup) popup).Controls.Contains("Rbn_ViewToolAtTargetID"))
          return;
        int index = ((CommandBarPopup) popup).Controls.IndexOf("Rbn_ViewToolAtTargetID");
        ((CommandBarPopup) popup).Controls.Remove("Rbn_ViewToolAtTargetID");
        CommandBarPopup commandBarPopup = CommandBarPopup.FromID("MenuToolAtTarget");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) commandBarPopup);
      }
      else
      {
        if (!((CommandBarPopup) popup).Controls.Contains("MenuToolAtTarget"))
          return;
        int index = ((CommandBarPopup) popup).Controls.IndexOf("MenuToolAtTarget");
        ((CommandBarPopup) popup).Controls.Remove("MenuToolAtTarget");
        CommandBarPopup commandBarPopup = CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
        ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) commandBarPopup);
      }
    }

    /// <summary>
    /// Inserts the registered properties command right after ToolEditInstruction, only when that
    /// anchor exists and the command is not yet in the menu.
    /// </summary>
    private void AddPropertiesContextMenuItem(CommandBarContextPopup popup)
    {
      CommandBarButton fromId = CommandBarButton.FromID("Rbn_Target_Modify_ID");
      if (!((CommandBarPopup) popup).Controls.Contains("ToolEditInstruction"))
        return;
      int index = ((CommandBarPopup) popup).Controls.IndexOf("ToolEditInstruction");
      if (((CommandBarPopup) popup).Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "Rbn_Target_Modify_ID")) != null)
        return;
      ((CommandBarPopup) popup).Controls.Insert(index + 1, (CommandBarControl) fromId);
    }

    /// <summary>
    /// Adds the Set as End Brush checkbox. A new button is inserted at the fixed position 21;
    /// enabled state and handlers are applied on every call, so repeated calls stack handlers.
    /// </summary>
    private void AddTriggerContextMenu(CommandBarContextPopup popup)
    {
      CommandBarButton fromId = CommandBarButton.FromID("Trigger_Event");
      if (((CommandBarPopup) popup).Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "Trigger_Event")) == null)
      {
        fromId = new CommandBarButton("Trigger_Event", ResManager.GetString("Set as End Brush"));
        fromId.HelpText = "On Setting End Brush, PaintStrokes will be updated accordingly";
        ((CommandBarPopup) popup).Controls.Insert(21, (CommandBarControl) fromId);
        // Shown as a checkbox because CmdTriggerBtn_UpdateCommandUI reflects the EndBrush
        // attribute of the selected SetBrush instruction.
        fromId.DisplayAsCheckBox = true;
      }
      fromId.DefaultEnabled = true;
      fromId.UpdateCommandUI += new UpdateCommandUIEventHandler(this.CmdTriggerBtn_UpdateCommandUI);
      fromId.ExecuteCommand += new ExecuteCommandEventHandler(this.CmdTriggerBtn_ExecuteCommand);
    }

    /// <summary>
    /// Checks the box when a selected SetBrush instruction has EndBrush equal to 1; any other value
    /// unchecks it. With several SetBrush instructions selected, the last one decides.
    /// </summary>
    private void CmdTriggerBtn_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
    {
      foreach (RsActionInstruction rsActionInstruction in SelectedObjects.Cast<RsActionInstruction>())
      {
        if (rsActionInstruction != null && ((ProjectObject) rsActionInstruction).Name.Equals("SetBrush"))
        {
          if (PaintObjectsHandler.ReadIntAttribute((ProjectObject) rsActionInstruction, "EndBrush") == 1)
            e.Checked = true;
          else
            e.Checked = false;
        }
      }
    }

    /// <summary>
    /// Toggles the End Brush flag on every SetBrush instruction in the selected instruction's task
    /// that uses the same BrushNumber value, across all path procedures.
    /// </summary>
    private void CmdTriggerBtn_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      // IsChecked is read as the state shown before this click. For example, an unchecked box
      // writes EndBrush = 1 below, which shows as checked on the next update; a checked box writes
      // 2, which shows as unchecked.
      bool isChecked = ((CommandBarButton) sender).IsChecked;
      RsActionInstruction actionInstruction = SelectedObjects.FirstOrDefault<object>() as RsActionInstruction;
      if (actionInstruction != null && ((ProjectObject) actionInstruction).Name.Equals("SetBrush"))
      {
        var procedures = ((RsTask) ((ProjectObject) actionInstruction).GetInternalParentOfType<RsTask>()).PathProcedures;
        if (procedures.Count > 0)
        {
          foreach (RsPathProcedure rsPathProcedure in procedures)
          {
            if (rsPathProcedure != null)
            {
              foreach (RsActionInstruction rsActionInstruction in rsPathProcedure.Instructions.OfType<RsActionInstruction>())
              {
                // Values are compared through null-conditionals, so an instruction without a
                // BrushNumber argument gives null and matches a selected instruction that also
                // lacks one. The selected instruction matches itself and is updated too.
                if (rsActionInstruction != null && ((ProjectObject) rsActionInstruction).Name.Equals("SetBrush") && ((IEnumerable<RsInstructionArgument>) ((RsInstruction) rsActionInstruction).InstructionArguments).FirstOrDefault<RsInstructionArgument>((Func<RsInstructionArgument, bool>) (x => ((ProjectObject) x).Name == "BrushNumber"))?.Value == ((IEnumerable<RsInstructionArgument>) ((RsInstruction) actionInstruction).InstructionArguments).FirstOrDefault<RsInstructionArgument>((Func<RsInstructionArgument, bool>) (x => ((ProjectObject) x).Name == "BrushNumber"))?.Value)
                {
                  if (!isChecked)
                    PaintObjectsHandler.WriteIntAttribute((ProjectObject) rsActionInstruction, "EndBrush", 1);
                  else
                    PaintObjectsHandler.WriteIntAttribute((ProjectObject) rsActionInstruction, "EndBrush", 2);
                }
              }
            }
          }
        }
      }
      // The browser is refreshed even when the selection was not a SetBrush instruction.
      UIManager.Instance.RefreshProjectBrowser();
    }

    /// <summary>
    /// Inserts the conveyor-at-target toggle right after the plugin's view-robot item; without that
    /// item nothing is inserted, so ReplaceViewRobotAtTarget must run first.
    /// </summary>
    private void AddConveyorAtTarget(CommandBarContextPopup popup)
    {
      CommandBarButton commandBarButton = CommandBarButton.FromID("Rbn_ViewConveyorAtTargetID");
      if (commandBarButton == null)
      {
        commandBarButton = new CommandBarButton("Rbn_ViewConveyorAtTargetID", ResManager.GetString("VIEW_CONVEYOR_AT_TARGET_TEXT"));
        commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmdButton_ExecuteCommand);
        commandBarButton.DefaultEnabled = true;
      }
      if (((CommandBarPopup) popup).Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "Rbn_ViewRobotAtTargetID")) == null)
        return;
      int index = ((CommandBarPopup) popup).Controls.IndexOf("Rbn_ViewRobotAtTargetID") + 1;
      ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) commandBarButton);
    }

    /// <summary>
    /// Removes the conveyor-at-target toggle if present; used by both the target and move
    /// instruction resets.
    /// </summary>
    private void RemoveViewConveyorAtTarget(CommandBarContextPopup popup)
    {
      if (!((CommandBarPopup) popup).Controls.Contains("Rbn_ViewConveyorAtTargetID"))
        return;
      ((CommandBarPopup) popup).Controls.Remove("Rbn_ViewConveyorAtTargetID");
    }

    /// <summary>
    /// Inserts the trigger checking command at the given index with the event-validity image,
    /// unless an item with that ID is already in the popup.
    /// </summary>
    private static void InsertVerifyEventContextMenuItem(
      CommandBarContextPopup popup,
      int index,
      CommandBarButton cmdVerifyEventsBtn)
    {
      if (((CommandBarPopup) popup).Controls.FirstOrDefault<CommandBarControl>((Func<CommandBarControl, bool>) (c => c.Id == "MENU_CHECKTRIGERRORS")) != null)
        return;
      cmdVerifyEventsBtn.Image = (Image) RibbonImages.Event_Validity_16x16px;
      ((CommandBarPopup) popup).Controls.Insert(index, (CommandBarControl) cmdVerifyEventsBtn);
    }

    /// <summary>
    /// Adds one insert-instruction button to the popup. The button's caption is the display name,
    /// which SetMoveInstructionArguments later uses to find the matching process template entry.
    /// </summary>
    private void CreateContextMenuCommand(
      ref CommandBarPopup cmdpopupCreateMoveInst,
      string commandName,
      string cmdDisplayName)
    {
      CommandBarButton commandBarButton = new CommandBarButton(commandName);
      commandBarButton.Caption = cmdDisplayName;
      commandBarButton.DefaultEnabled = true;
      commandBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.cmdButton_ExecuteCommand);
      cmdpopupCreateMoveInst.Controls.Add((CommandBarControl) commandBarButton);
    }

    /// <summary>
    /// Handles clicks from the insert-action and insert-move popups and from the workpiece, panel
    /// and conveyor commands by switching on the button ID; every exception is caught and logged.
    /// </summary>
    private void cmdButton_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      try
      {
        CommandBarButton cmdButton = sender as CommandBarButton;
        if (cmdButton == null)
          return;
        switch (cmdButton.Id)
        {
          case "CreateActionInstructionContextMenu":
          case "Other":
            CommandBarButton cmdBarCreateActionInst = UIHelper.GetCmdBarCreateActionInst();
            // The built-in create-action command runs only after the UASManager check. The tool
            // window's create button is then hooked so recorded targets are moved into place.
            if (!this.CheckAuthorization(cmdBarCreateActionInst.Id))
              break;
            cmdBarCreateActionInst.Execute();
            this.SubscribeEventsForMoveAbsActionInsert();
            break;
          case "MENU_INSERTPAINTL":
            // All move variants are authorised against the built-in dispatch command's ID, so a
            // single permission governs every insert-move entry.
            if (!this.CheckAuthorization("CreateMoveInstructionContextMenuDispatch"))
              break;
            // Each variant selects a process definition by name, copies Speed, Zone, Tool and WObj
            // from a nearby move instruction, sets the motion type, opens the insert tool, names
            // the first target and hooks the tool window buttons.
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Paint"];
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate = Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ProcessTemplates[0];
            ContextMenuHandler.SetMoveInstructionArguments(cmdButton);
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
            Helper.InsertRSMove();
            ContextMenuHandler.SetDefaultTargetName();
            ContextMenuHandler.SubscribeEventsForMoveInsert();
            break;
          case "MENU_INSERT_MOVE_L":
            if (!this.CheckAuthorization("CreateMoveInstructionContextMenuDispatch"))
              break;
            // MoveL and MoveJ keep the Move definition's current template instead of selecting
            // template 0 as the other variants do.
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"];
            ContextMenuHandler.SetMoveInstructionArguments(cmdButton);
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
            Helper.InsertRSMove();
            ContextMenuHandler.SetDefaultTargetName();
            ContextMenuHandler.SubscribeEventsForMoveInsert();
            break;
          case "MENU_INSERT_MOVE_J":
            if (!this.CheckAuthorization("CreateMoveInstructionContextMenuDispatch"))
              break;
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"];
            ContextMenuHandler.SetMoveInstructionArguments(cmdButton);
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Joint;
            Helper.InsertRSMove();
            ContextMenuHandler.SetDefaultTargetName();
            ContextMenuHandler.SubscribeEventsForMoveInsert();
            break;
          // MoveAbsJ opens the absolute-joint tool and hooks only its create button; no default
          // target name is set for it.
          case "MENU_INSERT_MOVE_ABS_J":
            if (!this.CheckAuthorization("CreateMoveInstructionContextMenuDispatch"))
              break;
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["MoveAbs"];
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate = Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ProcessTemplates[0];
            ContextMenuHandler.SetMoveInstructionArguments(cmdButton);
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Joint;
            Helper.InsertRSMoveAbsJ();
            this.SubscribeEventsForMoveAbsActionInsert();
            break;
          case "MENU_INSERT_PAINTLDO":
            if (!this.CheckAuthorization("CreateMoveInstructionContextMenuDispatch"))
              break;
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["PaintDO"];
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate = Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ProcessTemplates[0];
            ContextMenuHandler.SetMoveInstructionArguments(cmdButton);
            Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
            Helper.InsertRSMove();
            ContextMenuHandler.SetDefaultTargetName();
            ContextMenuHandler.SubscribeEventsForMoveInsert();
            break;
          case "MENU_INSERTEVENT":
            InsertEventMethods.InsertSetBrushInstruction();
            break;
          // After a Yes, every workpiece node in the panel browser is unregistered and its graphic
          // component's PaintWorkpiece attribute is set to false. The tree is refreshed whatever
          // the answer was.
          case "RemoveWorkpiece_ID":
            if (NodeWorkpieces.Instance == null)
              break;
            if (UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_WORKPIECE_REMOVE_CONFIRMATION"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
              foreach (NodeWorkpiece nodeWorkpiece in UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeWorkpiece>().ToList<NodeWorkpiece>())
              {
                if (nodeWorkpiece != null)
                {
                  if (nodeWorkpiece.Tag is PaintWorkpiece tag)
                    WorkPieceManager.Instance.WorkPieceCollection.RemoveWorkpieceRef(((ProjectObject) tag).UniqueId);
                  // The attribute is removed and then added again so that it ends up holding
                  // false, whatever it held before.
                  if (StationHelper.GetObjectFromUniqueId(nodeWorkpiece.UID)?.FirstOrDefault<ProjectObject>() is GraphicComponent graphicComponent)
                  {
                    ((ProjectObject) graphicComponent).Attributes.Remove("PaintWorkpiece");
                    ((ProjectObject) graphicComponent).Attributes.Add("PaintWorkpiece", (object) false);
                    SelectedObjects.Clear();
                  }
                }
              }
              UIManager.Instance.UpdateShowHideUI();
            }
            NodeWorkpieces.Instance.RefreshTreeNode();
            break;
          // Opens the associate procedures editor for the first workpiece node in the panel
          // browser; the tabs are made visible even when no workpiece node exists.
          case "AssociateProcedure":
            if (UIManager.Instance.paintPanelBrowser == null || UIManager.Instance.paintPanelBrowser.PaintPanelObjects == null)
              break;
            NodeWorkpiece firstWorkpiece = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeWorkpiece>().FirstOrDefault<NodeWorkpiece>();
            if (firstWorkpiece != null)
            {
              UCAssociateProcedure ucs = new UCAssociateProcedure(firstWorkpiece.Tag as PaintWorkpiece)
              {
                WorkPieceName = firstWorkpiece.Text
              };
              UCAssociateProcedureHost ucHost = new UCAssociateProcedureHost(ucs, ResManager.GetString("CMENU_ASSOCIATE_PROCEDURES"), new System.Windows.Size(ucs.Width, ucs.Height));
              UIManager.Instance.ShowUCIntoRightTW(ucHost);
            }
            UIManager.Instance.SetTabVisibilty(true);
            break;
          case "PastePanel_ID":
            UIManager.Instance.paintPanelBrowser.PastePanel();
            break;
          case "MENUITEM_DELETE_PANEL":
            UIManager.Instance.paintPanelBrowser.DeletePanel();
            break;
          // An edit control is built only when exactly one panel node exists; otherwise null is
          // passed to the right tool window.
          case "MENUITEM_EDIT_PANEL":
            UCNewPanel content = (UCNewPanel) null;
            if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().Count<NodePanel>() == 1)
            {
              PanelBrowserNode panelBrowserNode = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().FirstOrDefault<NodePanel>();
              if (panelBrowserNode != null)
              {
                NodePanel tag = panelBrowserNode as NodePanel;
                content = new UCNewPanel(tag, false);
              }
            }
            UIManager.Instance.ShowUCIntoRightTW(content);
            UIManager.Instance.SetTabVisibilty(true);
            break;
          // Flips the global conveyor-at-target flag and mirrors the new state in the button's
          // checked state.
          case "Rbn_ViewConveyorAtTargetID":
            ViewConveyorAtTarget.Enabled = !ViewConveyorAtTarget.Enabled;
            cmdButton.DefaultChecked = !cmdButton.DefaultChecked;
            break;
        }
      }
      catch (Exception ex)
      {
        Helper.ErrorLog(ex);
      }
    }

    /// <summary>
    /// Adds the Associate Collision Sets popup and a tagged separator before TagsPopup. The popup
    /// is enabled only while the disconnect-library command is disabled.
    /// </summary>
    private void CustomizeMenuForGraphicComponent()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (GraphicComponentGroup));
      CommandBarPopup popup = CommandBarPopup.FromID("AssociateCollisionSets");
      if (popup == null)
      {
        popup = new CommandBarPopup("AssociateCollisionSets", ResManager.GetString("ASSOCIATE_COLLISION_SETS"));
        popup.Image = (Image) RibbonImages.check_collisions16;
      }
      CommandBarButton fromId = CommandBarButton.FromID("FileDisconnectLibrary");
      if (fromId != null)
        popup.Enabled = !fromId.IsEnabled ? CommandBarPopupEnableMode.Enabled : CommandBarPopupEnableMode.Disabled;
      popup.UpdateContent += new EventHandler(this.CmdBarPopupAssociateCollisionSets_UpdateContent);
      CommandBarSeparator commandBarSeparator1 = new CommandBarSeparator();
      commandBarSeparator1.HelpId = "Task_Seperator_Workpiece_ID_2";
      CommandBarSeparator commandBarSeparator2 = commandBarSeparator1;
      // Inserting at the index of TagsPopup puts the popup just before it. The separator inserted
      // next at the new TagsPopup index lands between them, giving popup, separator, TagsPopup.
      if (!contextMenu.Controls.Contains(popup.Id))
        contextMenu.Controls.Insert(contextMenu.Controls.IndexOf("TagsPopup"), (CommandBarControl) popup);
      foreach (CommandBarSeparator commandBarSeparator3 in new List<CommandBarSeparator>() { commandBarSeparator2 }.Where<CommandBarSeparator>((Func<CommandBarSeparator, bool>) (cSep => cSep != null)))
        contextMenu.Controls.Remove((CommandBarControl) commandBarSeparator3);
      contextMenu.Controls.Insert(contextMenu.Controls.IndexOf("TagsPopup"), (CommandBarControl) commandBarSeparator2);
    }

    /// <summary>
    /// Rebuilds the collision set checkboxes: one per collision set in the active station, checked
    /// when the workpiece setup for this station lists that set's unique ID.
    /// </summary>
    private void UpdateMenuForGraphicComponent(WorkpieceSetup workpieceSetup)
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (GraphicComponentGroup));
      List<CollisionSetup> collisionSetupList = new List<CollisionSetup>();
      if (workpieceSetup != null)
      {
        // Only the paint cell entry whose UniqueId equals the active station's is used; if several
        // match, the last one's list wins.
        foreach (PaintCellSetup paintCell in workpieceSetup.PaintCells.Where<PaintCellSetup>((Func<PaintCellSetup, bool>) (pSetup => pSetup.UniqueId == ((ProjectObject) Station.ActiveStation).UniqueId)))
          collisionSetupList = paintCell.CollisionSetups;
      }
      CommandBarPopup fromId = CommandBarPopup.FromID("AssociateCollisionSets");
      if (fromId == null)
        return;
      fromId.Controls.Clear();
      foreach (CollisionSet collisionSet in Station.ActiveStation.CollisionSets)
      {
        // The button ID is cmdBoxCollision plus the set's unique ID.
        // AssociateDisassociateCollisionSet and RemoveCollisionSetup rebuild this ID to find the
        // set and the saved entry.
        CommandBarButton cmdBarButton = CommandBarButton.FromID("cmdBoxCollision" + ((ProjectObject) collisionSet).UniqueId) ?? new CommandBarButton("cmdBoxCollision" + ((ProjectObject) collisionSet).UniqueId);
        cmdBarButton.Caption = ((ProjectObject) collisionSet).DisplayName;
        cmdBarButton.DefaultEnabled = true;
        cmdBarButton.DisplayAsCheckBox = true;
        cmdBarButton.DefaultChecked = false;
        // A matched entry also gets its CollSetObject linked to the live collision set.
        foreach (CollisionSetup collisionSetup in collisionSetupList)
        {
          if (collisionSetup.CollisionUniqueId == ((ProjectObject) collisionSet).UniqueId)
          {
            cmdBarButton.DefaultChecked = true;
            collisionSetup.CollSetObject = collisionSet;
            break;
          }
        }
        cmdBarButton.ExecuteCommand += new ExecuteCommandEventHandler(this.CmdBarCheckBox_ExecuteCommand);
        cmdBarButton.UpdateCommandUI += new UpdateCommandUIEventHandler(this.CmdBarCheckBox_UpdateCommandUI);
        fromId.Controls.Add((CommandBarControl) cmdBarButton);
      }
      // With no collision sets, a single disabled item with the no-collision-sets message is
      // shown.
      if (fromId.Controls.Count != 0)
        return;
      CommandBarButton commandBarButton = new CommandBarButton("NoCollisionSets", ResManager.GetString("MSG_NO_COLLISION_SETS"));
      commandBarButton.DefaultEnabled = false;
      fromId.Controls.Add((CommandBarControl) commandBarButton);
    }

    /// <summary>
    /// Disables the collision set checkboxes while more than one workpiece group is selected;
    /// otherwise their state is left as it is.
    /// </summary>
    private void CmdBarCheckBox_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
    {
      if (!(sender is CommandBarButton))
        return;
      if (SelectedObjects.OfType<GraphicComponentGroup>().Count<GraphicComponentGroup>() <= 1)
        return;
      e.Enabled = false;
    }

    /// <summary>
    /// Forwards a checkbox click to AssociateDisassociateCollisionSet, which reads the selected
    /// component itself.
    /// </summary>
    private void CmdBarCheckBox_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
    {
      CommandBarButton cmdButton = sender as CommandBarButton;
      if (cmdButton == null)
        return;
      ContextMenuHandler.AssociateDisassociateCollisionSet(cmdButton);
    }

    /// <summary>
    /// Runs when the popup opens: it reads the selected component's COLLISION_SET_INFO XML, if
    /// present, and rebuilds the checkboxes from it. A missing attribute gives null, so every box
    /// starts unchecked.
    /// </summary>
    private void CmdBarPopupAssociateCollisionSets_UpdateContent(object sender, EventArgs e)
    {
      if (!(SelectedObjects.SingleSelectedObject is GraphicComponent singleSelectedObject))
        return;
      WorkpieceSetup workpieceSetup = (WorkpieceSetup) null;
      if (((ProjectObject) singleSelectedObject).Attributes.ContainsKey("COLLISION_SET_INFO"))
        workpieceSetup = WorkPieceManager.DeserializeWorkpieceXML(((ProjectObject) singleSelectedObject).Attributes["COLLISION_SET_INFO"] as string);
      this.UpdateMenuForGraphicComponent(workpieceSetup);
    }

    /// <summary>
    /// Toggles one collision set for the single selected graphic component. The component's saved
    /// setup is loaded or created, the set's entry for the active station is added or removed, and
    /// the XML is written back to the component and to WorkPieceManager's list.
    /// </summary>
    private static void AssociateDisassociateCollisionSet(CommandBarButton cmdButton)
    {
      PaintCellSetup paintCellSetup = (PaintCellSetup) null;
      GraphicComponent singleSelectedObject = SelectedObjects.SingleSelectedObject as GraphicComponent;
      WorkpieceSetup workpieceSetup = (WorkpieceSetup) null;
      // With no single selected graphic component, workpieceSetup stays null and no setup is
      // loaded or saved.
      if (singleSelectedObject != null)
      {
        if (((ProjectObject) singleSelectedObject).Attributes.ContainsAttributeKey("COLLISION_SET_INFO"))
        {
          workpieceSetup = WorkPieceManager.DeserializeWorkpieceXML(((ProjectObject) singleSelectedObject).Attributes["COLLISION_SET_INFO"] as string);
        }
        else
        {
          workpieceSetup = new WorkpieceSetup(((ProjectObject) singleSelectedObject).Name);
        }
      }
      if (workpieceSetup != null)
      {
        // The paint cell entry for the active station is created and added when missing, so each
        // station keeps its own associations.
        paintCellSetup = workpieceSetup.GetPaintCellInfoByUniqueId(((ProjectObject) Station.ActiveStation).UniqueId);
        if (paintCellSetup == null)
        {
          paintCellSetup = new PaintCellSetup(((ProjectObject) Station.ActiveStation).Name, ((ProjectObject) Station.ActiveStation).UniqueId);
          workpieceSetup.PaintCells.Add(paintCellSetup);
        }
      }
      // An unchecked box means the set is being associated; a checked box means it is being
      // removed.
      if (!cmdButton.IsChecked)
      {
        CollisionSet collSetObject = (CollisionSet) null;
        foreach (CollisionSet collisionSet in Station.ActiveStation.CollisionSets)
        {
          // The clicked set is found by rebuilding each set's button ID; if none matches, nothing
          // is added but the box is still checked.
          if ("cmdBoxCollision" + ((ProjectObject) collisionSet).UniqueId == ((CommandBarControl) cmdButton).Id)
          {
            collSetObject = collisionSet;
            break;
          }
        }
        if (collSetObject != null)
        {
          CollisionSetup newCollisionSetup = new CollisionSetup(((ProjectObject) collSetObject).Name)
          {
            CollisionUniqueId = ((ProjectObject) collSetObject).UniqueId,
            CollSetObject = collSetObject
          };
          // The two groups of the collision set become CollisionObjects ObjectA and ObjectB, each
          // listing its members by name with the live object attached.
          CollisionObjects objectsA = new CollisionObjects("ObjectA");
          foreach (ProjectObject projectObject in collSetObject.FirstGroup)
          {
            CObject cobject = new CObject(projectObject.Name)
            {
              GraphicObject = projectObject
            };
            objectsA.CObject.Add(cobject);
          }
          newCollisionSetup.CollisionObjects.Add(objectsA);
          CollisionObjects objectsB = new CollisionObjects("ObjectB");
          foreach (ProjectObject projectObject in collSetObject.SecondGroup)
          {
            CObject cobject = new CObject(projectObject.Name)
            {
              GraphicObject = projectObject
            };
            objectsB.CObject.Add(cobject);
          }
          newCollisionSetup.CollisionObjects.Add(objectsB);
          DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.Properties properties = new DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.Properties()
          {
            Active = collSetObject.Active,
            InvisibleObjects = collSetObject.IncludeInvisible,
            ShowMarkup = collSetObject.ShowMarkup,
            NearMiss = collSetObject.NearMissDistance
          };
          newCollisionSetup.Properties = properties;
          // This early return also skips saving the setup below.
          if (paintCellSetup == null || singleSelectedObject == null)
            return;
          // Any earlier entry for the same set is removed first, so the same set is never listed
          // twice for one station.
          ContextMenuHandler.RemoveCollisionSetup(cmdButton, paintCellSetup);
          paintCellSetup.CollisionSetups.Add(newCollisionSetup);
          Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_ASSOCIATE_CS"), ((ProjectObject) collSetObject).Name, ((ProjectObject) singleSelectedObject).Name));
        }
        cmdButton.DefaultChecked = true;
      }
      else
      {
        if (paintCellSetup == null || singleSelectedObject == null)
          return;
        CollisionSetup collisionSetup = ContextMenuHandler.RemoveCollisionSetup(cmdButton, paintCellSetup);
        Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_DISSOCIATE_CS"), collisionSetup.Name, ((ProjectObject) singleSelectedObject).Name));
        cmdButton.DefaultChecked = false;
      }
      // The updated setup is serialized back into the COLLISION_SET_INFO attribute. The component
      // is reselected, and the setup replaces the one WorkPieceManager holds for it, keyed by the
      // component's unique ID.
      if (workpieceSetup != null)
      {
        string xml = WorkPieceManager.Serialize(workpieceSetup);
        SelectedObjects.Clear();
        SelectedObjects.Add((object) singleSelectedObject);
        ((ProjectObject) singleSelectedObject).Attributes.Remove("COLLISION_SET_INFO");
        ((ProjectObject) singleSelectedObject).Attributes.Add("COLLISION_SET_INFO", (object) xml);
        WorkpieceSetup storedSetup = WorkPieceManager.Instance.GetWorkpieceSetup(singleSelectedObject);
        workpieceSetup.UniqueId = ((ProjectObject) singleSelectedObject).UniqueId;
        if (storedSetup == null)
        {
          WorkPieceManager.Instance.WorkPieceSetups.Add(workpieceSetup);
        }
        else
        {
          WorkPieceManager.Instance.WorkPieceSetups.Remove(storedSetup);
          WorkPieceManager.Instance.WorkPieceSetups.Add(workpieceSetup);
        }
      }
    }

    /// <summary>
    /// Removes and returns the first entry whose ID matches the button, or returns null if none
    /// does.
    /// </summary>
    private static CollisionSetup RemoveCollisionSetup(
      CommandBarButton cmdButton,
      PaintCellSetup paintCellSetup)
    {
      // Returning right after Remove stops the enumeration of the list being changed; continuing
      // the foreach after the removal would throw.
      foreach (CollisionSetup collisionSetup in paintCellSetup.CollisionSetups.Where<CollisionSetup>((Func<CollisionSetup, bool>) (csetup => ((CommandBarControl) cmdButton).Id.Equals("cmdBoxCollision" + csetup.CollisionUniqueId))))
      {
        paintCellSetup.CollisionSetups.Remove(collisionSetup);
        return collisionSetup;
      }
      return (CollisionSetup) null;
    }

    /// <summary>
    /// Returns true when UASManager authorises the ID; otherwise it logs the authorisation warning
    /// and returns false.
    /// </summary>
    private bool CheckAuthorization(string id)
    {
      bool isAuthorised = true;
      if (!UASManager.Instance.IsAuthorised(id))
      {
        Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("RBN_DISABLEDREASON_UAS"));
        isAuthorised = false;
      }
      return isAuthorised;
    }

    /// <summary>
    /// Copies Speed, Zone, Tool and WObj from a reference move instruction into the active process
    /// template's entry whose name equals the button caption, so the new instruction continues with
    /// the same settings.
    /// </summary>
    private static void SetMoveInstructionArguments(CommandBarButton cmdButton)
    {
      ProjectObject singleSelectedObject = SelectedObjects.SingleSelectedObject as ProjectObject;
      RsMoveInstruction rsMoveInstruction = (RsMoveInstruction) null;
      // The reference is the first move-type instruction of a selected procedure, or the selected
      // move instruction itself. A selected action instruction or any other object gives no
      // reference, and then nothing is copied.
      if (singleSelectedObject != null)
      {
        if (singleSelectedObject is RsPathProcedure)
        {
          RsPathProcedure rsPathProcedure = singleSelectedObject as RsPathProcedure;
          if (rsPathProcedure.Instructions != null)
          {
            // Names are tested by prefix, so PaintL also matches PaintLDO. The match must still be
            // an RsMoveInstruction to be used.
            RsInstruction rsInstruction = ((IEnumerable<RsInstruction>) rsPathProcedure.Instructions).FirstOrDefault<RsInstruction>((Func<RsInstruction, bool>) (inst => ((ProjectObject) inst).Name.StartsWith("PaintL") || ((ProjectObject) inst).Name.StartsWith("MoveL") || (((ProjectObject) inst).Name.StartsWith("MoveJ") || ((ProjectObject) inst).Name.StartsWith("MoveAbsJ")) || (((ProjectObject) inst).Name.StartsWith("PaintC") || ((ProjectObject) inst).Name.StartsWith("MoveC"))));
            if (rsInstruction != null && rsInstruction is RsMoveInstruction)
              rsMoveInstruction = rsInstruction as RsMoveInstruction;
          }
        }
        else if (!(singleSelectedObject is RsActionInstruction))
        {
          RsMoveInstruction selectedMoveInstruction = singleSelectedObject as RsMoveInstruction;
          if (selectedMoveInstruction != null)
            rsMoveInstruction = selectedMoveInstruction;
        }
      }
      foreach (ProjectObject projectObject in ((ProjectObject) Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate).Children.ToList<ProjectObject>())
      {
        if (projectObject.Name == ((CommandBarControl) cmdButton).Caption)
        {
          foreach (ProjectObject child in projectObject.Children.ToList<ProjectObject>())
          {
            RsInstructionArgument rsInstructionArgument = child as RsInstructionArgument;
            if (rsMoveInstruction != null && rsInstructionArgument != null)
            {
              switch (child.Name)
              {
                case "Speed":
                  rsInstructionArgument.Value = ((RsInstruction) rsMoveInstruction).InstructionArguments[child.Name].Value;
                  break;
                case "Zone":
                  rsInstructionArgument.Value = ((RsInstruction) rsMoveInstruction).InstructionArguments[child.Name].Value;
                  break;
                case "Tool":
                  if (((RsInstruction) rsMoveInstruction).InstructionArguments != null)
                  {
                    // The task is taken as the instruction's grandparent. If it is not the active
                    // task it becomes active before its tool is applied, so the tool belongs to
                    // the right task.
                    if (((ProjectObject) Station.ActiveStation.ActiveTask).UniqueId != ((ProjectObject) rsMoveInstruction).Parent.Parent.UniqueId)
                      Station.ActiveStation.ActiveTask = ((ProjectObject) rsMoveInstruction).Parent.Parent as RsTask;
                    Station.ActiveStation.ActiveTask.ActiveTool = new PaintMoveInstruction(rsMoveInstruction).ToolData;
                    rsInstructionArgument.Value = ((RsInstruction) rsMoveInstruction).InstructionArguments[child.Name].Value;
                    break;
                  }
                  break;
                case "WObj":
                  rsInstructionArgument.Value = ((RsInstruction) rsMoveInstruction).InstructionArguments[child.Name].Value;
                  // The reference instruction's workobject also becomes the task's active
                  // workobject, not just the argument value.
                  Station.ActiveStation.ActiveTask.ActiveWorkObject = rsMoveInstruction.GetWorkObject();
                  break;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes a new unique target name into the insert tool window's name field and splits it into
    /// the prefix and number that AddTarget uses. Each missing piece ends the method quietly.
    /// </summary>
    private static void SetDefaultTargetName()
    {
      Control control = UIEnvironment.Windows[(object) "ToolControlWindow"].Control;
      if (control == null)
        return;
      if (!(SelectedObjects.SingleSelectedObject is ProjectObject singleSelectedObject))
        return;
      PaintTask paintTask = PaintStation.Instance.ActiveController.Tasks[0];
      if (control.Controls.Count <= 0)
        return;
      // The name field is reached by a fixed path of child indexes in the tool window, so the
      // method depends on that window's control layout.
      Control.ControlCollection controls = control.Controls[0].Controls[1].Controls[0].Controls;
      RsPathProcedure pathProcedure = (RsPathProcedure) null;
      if (singleSelectedObject is RsPathProcedure)
        pathProcedure = singleSelectedObject as RsPathProcedure;
      else if (singleSelectedObject.Parent is RsPathProcedure)
        pathProcedure = singleSelectedObject.Parent as RsPathProcedure;
      if (controls == null || pathProcedure == null)
        return;
      // The name is made unique within the procedure's module, starting from p_ plus the procedure
      // name.
      string targetName = paintTask.GetValidRapidNameInModuleScope(pathProcedure.ModuleName, "p_" + ((ProjectObject) pathProcedure).Name, "_", 10);
      if (controls.Count <= 6)
        return;
      controls[6].Text = targetName;
      // The split index is read back from the field just set. The text after the last underscore
      // must be an integer, or Convert.ToInt32 throws and the caller logs the error.
      ContextMenuHandler.defaultTargetName = targetName.Substring(0, controls[6].Text.LastIndexOf("_") + 1);
      ContextMenuHandler.targetNumber = Convert.ToInt32(targetName.Substring(controls[6].Text.LastIndexOf("_") + 1));
    }

    /// <summary>
    /// Hooks CreateInstruction_Click to the create button of the tool window used for action and
    /// MoveAbsJ inserts, found at a fixed child position; each missing level ends the method.
    /// </summary>
    private void SubscribeEventsForMoveAbsActionInsert()
    {
      try
      {
        Control control = UIEnvironment.Windows[(object) "ToolControlWindow"].Control;
        if (control == null || control.Controls.Count <= 0)
          return;
        Control.ControlCollection controls = control.Controls[0].Controls;
        if (controls.Count <= 0)
          return;
        Control.ControlCollection controlCollection = controls[0].Controls;
        if (controlCollection.Count <= 1)
          return;
        Control createButton = controlCollection[1];
        if (createButton == null || !(createButton is Button))
          return;
        // Removing the handler before adding it keeps exactly one subscription, however often the
        // insert command is used.
        createButton.Click -= new EventHandler(ContextMenuHandler.CreateInstruction_Click);
        createButton.Click += new EventHandler(ContextMenuHandler.CreateInstruction_Click);
      }
      catch (Exception ex)
      {
        Helper.ErrorLog(ex);
      }
    }

    /// <summary>
    /// Hooks the move insert tool window: the create button gets CreateInstruction_Click, and the
    /// add button and graphic picks record target names. The recorded list is cleared here, so it
    /// only holds names from this insertion.
    /// </summary>
    private static void SubscribeEventsForMoveInsert()
    {
      try
      {
        Control control = UIEnvironment.Windows[(object) "ToolControlWindow"].Control;
        if (control != null && control.Controls.Count > 0)
        {
          Control.ControlCollection controls = control.Controls[0].Controls;
          if (controls.Count > 0)
          {
            Control.ControlCollection controlCollection = controls[0].Controls;
            if (controlCollection.Count > 0)
            {
              Control createButton = controlCollection[0];
              if (createButton != null && createButton is Button)
              {
                createButton.Click -= new EventHandler(ContextMenuHandler.CreateInstruction_Click);
                createButton.Click += new EventHandler(ContextMenuHandler.CreateInstruction_Click);
              }
            }
            ContextMenuHandler.DefaultTargetNames.Clear();
            // The add button is looked up under the second child group; when there is only one
            // group, the first group's controls are searched instead.
            if (controls.Count > 1)
              controlCollection = controls[1].Controls;
            if (controlCollection.Count > 3)
            {
              Control.ControlCollection addPanelControls = controlCollection[3].Controls;
              if (addPanelControls.Count > 0)
              {
                Control addButton = addPanelControls[0];
                if (addButton != null && addButton is Button)
                {
                  addButton.Click -= new EventHandler(ContextMenuHandler.Add_Click);
                  addButton.Click += new EventHandler(ContextMenuHandler.Add_Click);
                  // Graphic picks are hooked together with the add button and unhooked again in
                  // CreateInstruction_Click.
                  GraphicPicker.GraphicPick -= new GraphicPickEventHandler(ContextMenuHandler.GraphicPicker_GraphicPick);
                  GraphicPicker.GraphicPick += new GraphicPickEventHandler(ContextMenuHandler.GraphicPicker_GraphicPick);
                }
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
    /// After the instruction is created, each recorded target's declaration in Module1 of the first
    /// task is made local and moved to the active procedure's module. The browser is then refreshed
    /// and the tool window hidden when the painting tab is active.
    /// </summary>
    private static void CreateInstruction_Click(object sender, EventArgs e)
    {
      try
      {
        RsPathProcedure activePathProcedure = Station.ActiveStation.ActiveTask.ActivePathProcedure;
        foreach (string defaultTargetName in ContextMenuHandler.DefaultTargetNames)
        {
          RsDataDeclaration rsDataDeclaration = PaintStation.Instance.ActiveController.Tasks.First<PaintTask>().Task.FindDataDeclarationFromModuleScope(defaultTargetName, "Module1");
          if (rsDataDeclaration != null)
          {
            rsDataDeclaration.Local = true;
            rsDataDeclaration.ModuleName = activePathProcedure.ModuleName;
          }
        }
        UIManager.Instance.RefreshProjectBrowser();
        if (UIEnvironment.ActiveRibbonTab.Id == UIManager.Instance.TabPaintingPP.RibbonTabPainting.Id)
          UIEnvironment.Windows[(object) "ToolControlWindow"].Visible = false;
      }
      catch (Exception ex)
      {
        Helper.ErrorLog(ex);
      }
      finally
      {
        // In finally, so picks stop recording names after creation even when the steps above
        // failed.
        GraphicPicker.GraphicPick -= new GraphicPickEventHandler(ContextMenuHandler.GraphicPicker_GraphicPick);
      }
    }

    private static void Add_Click(object sender, EventArgs e)
    {
      ContextMenuHandler.AddTarget();
    }

    /// <summary>
    /// Records a target name on a graphic pick, but only while the picker's selection mode is off.
    /// </summary>
    private static void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
    {
      if (GraphicControl.ActiveGraphicControl.Picker.EnableSelection)
        return;
      ContextMenuHandler.AddTarget();
    }

    /// <summary>
    /// Records the current prefix plus number, then advances the number by 10. The number advances
    /// even while no prefix is set.
    /// </summary>
    private static void AddTarget()
    {
      if (ContextMenuHandler.defaultTargetName != null && ContextMenuHandler.DefaultTargetNames != null)
        ContextMenuHandler.DefaultTargetNames.Add(ContextMenuHandler.defaultTargetName + ContextMenuHandler.targetNumber);
      ContextMenuHandler.targetNumber += 10;
    }

    /// <summary>
    /// Removes the trigger checking command from the popup if present.
    /// </summary>
    private static void RemoveTrigErrorMenu(CommandBarContextPopup popup)
    {
      if (!((CommandBarPopup) popup).Controls.Contains("MENU_CHECKTRIGERRORS"))
        return;
      ((CommandBarPopup) popup).Controls.Remove("MENU_CHECKTRIGERRORS");
    }

    /// <summary>
    /// Removes the properties command from the popup if present.
    /// </summary>
    private static void RemovePropertiesMenu(CommandBarContextPopup popup)
    {
      if (!((CommandBarPopup) popup).Controls.Contains("Rbn_Target_Modify_ID"))
        return;
      ((CommandBarPopup) popup).Controls.Remove("Rbn_Target_Modify_ID");
    }

    /// <summary>
    /// Removes the End Brush checkbox from the popup if present.
    /// </summary>
    private static void RemoveTriggerMenu(CommandBarContextPopup popup)
    {
      if (!((CommandBarPopup) popup).Controls.Contains("Trigger_Event"))
        return;
      ((CommandBarPopup) popup).Controls.Remove("Trigger_Event");
    }

    /// <summary>
    /// Removes the task menu commands and the first two tagged separators; ResetTaskCommands
    /// handles the remaining separators and the trigger checking command.
    /// </summary>
    private void ResetMenuForTask()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsTask));
      if (((CommandBarPopup) contextMenu).Controls.Contains("Cmd_Modify_Workobject"))
        ((CommandBarPopup) contextMenu).Controls.Remove("Cmd_Modify_Workobject");
      if (((CommandBarPopup) contextMenu).Controls.Contains("Cmd_Update_Workobject_Positions"))
        ((CommandBarPopup) contextMenu).Controls.Remove("Cmd_Update_Workobject_Positions");
      if (((CommandBarPopup) contextMenu).Controls.Contains("Cmd_Refresh_ID"))
        ((CommandBarPopup) contextMenu).Controls.Remove("Cmd_Refresh_ID");
      if (((CommandBarPopup) contextMenu).Controls.Contains("RBN_NEWMODULE_ID"))
        ((CommandBarPopup) contextMenu).Controls.Remove("RBN_NEWMODULE_ID");
      if (((CommandBarPopup) contextMenu).Controls.Contains("RBN_LOADMODULE_ID"))
        ((CommandBarPopup) contextMenu).Controls.Remove("RBN_LOADMODULE_ID");
      List<CommandBarControl> commandBarControlList = new List<CommandBarControl>();
      foreach (CommandBarControl control in ((CommandBarPopup) contextMenu).Controls)
      {
        if (control.HelpId != null && (control.HelpId.Equals("Task_Seperator_ID") || control.HelpId.Equals("Task_Seperator_ID_1")))
          commandBarControlList.Add(control);
      }
      foreach (CommandBarControl commandBarControl in commandBarControlList)
      {
        if ((object) commandBarControl != null)
        {
          CommandBarSeparator commandBarSeparator = commandBarControl as CommandBarSeparator;
          ((CommandBarPopup) contextMenu).Controls.Remove((CommandBarControl) commandBarSeparator);
        }
      }
    }

    /// <summary>
    /// Removes the connect button and then the item at index 0, which is the separator placed below
    /// it when both were added.
    /// </summary>
    private void ResetMenuForController()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsIrc5Controller));
      if (contextMenu == null || !((CommandBarPopup) contextMenu).Controls.Contains("ConnectDisconnectToRC"))
        return;
      ((CommandBarPopup) contextMenu).Controls.Remove("ConnectDisconnectToRC");
      ((CommandBarPopup) contextMenu).Controls.Remove(((CommandBarPopup) contextMenu).Controls[0]);
    }

    /// <summary>
    /// Removes the plugin's workpiece group items and every separator carrying one of the workpiece
    /// HelpIds.
    /// </summary>
    internal void ResetMenuForWorkpiece()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (GraphicComponentGroup));
      if (((CommandBarPopup) contextMenu).Controls.Contains("Rbn_Panel_Create_ID"))
        ((CommandBarPopup) contextMenu).Controls.Remove("Rbn_Panel_Create_ID");
      if (((CommandBarPopup) contextMenu).Controls.Contains("RemoveWorkpiece_ID"))
        ((CommandBarPopup) contextMenu).Controls.Remove("RemoveWorkpiece_ID");
      if (((CommandBarPopup) contextMenu).Controls.Contains("PastePanel_ID"))
        ((CommandBarPopup) contextMenu).Controls.Remove("PastePanel_ID");
      if (((CommandBarPopup) contextMenu).Controls.Contains("AssociateProcedure"))
        ((CommandBarPopup) contextMenu).Controls.Remove("AssociateProcedure");
      List<CommandBarControl> commandBarControlList = new List<CommandBarControl>();
      foreach (CommandBarControl control in ((CommandBarPopup) contextMenu).Controls)
      {
        if (control.HelpId != null && (control.HelpId.Equals("Task_Seperator_Workpiece_ID") || control.HelpId.Equals("Task_Seperator_Workpiece_ID_1") || control.HelpId.Equals("Task_Seperator_Workpiece_ID_2")))
          commandBarControlList.Add(control);
      }
      foreach (CommandBarSeparator commandBarSeparator in commandBarControlList.Where<CommandBarControl>((Func<CommandBarControl, bool>) (cSep => (object) cSep != null)).Select<CommandBarControl, CommandBarSeparator>((Func<CommandBarControl, CommandBarSeparator>) (cSep => cSep as CommandBarSeparator)))
        ((CommandBarPopup) contextMenu).Controls.Remove((CommandBarControl) commandBarSeparator);
    }

    /// <summary>
    /// Restores the built-in insert commands in the procedure menu and removes the other plugin
    /// items added there.
    /// </summary>
    private void ResetMenuForProcedure()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsPathProcedure));
      this.ReplaceInsertActionCommand(contextMenu, true);
      ContextMenuHandler.RemoveTrigErrorMenu(contextMenu);
      ContextMenuHandler.ReachabilityMenu(contextMenu, true);
      this.ReplaceInsertMoveCommand(contextMenu, true);
      this.RemovePaintStrokeCommand(contextMenu, true);
      this.RemoveMoveToCommand(contextMenu, true);
      this.RemoveImportPathCommand(contextMenu, true);
    }

    /// <summary>
    /// Removes the import path command if present; the second parameter is not read.
    /// </summary>
    private void RemoveImportPathCommand(CommandBarContextPopup popup, bool b)
    {
      if (!((CommandBarPopup) popup).Controls.Contains("Cmd_ImportPath_ID"))
        return;
      ((CommandBarPopup) popup).Controls.Remove("Cmd_ImportPath_ID");
    }

    /// <summary>
    /// Removes the manual paint stroke command if present.
    /// </summary>
    private void RemovePaintStrokeCommand(CommandBarContextPopup popup, bool b)
    {
      if (!((CommandBarPopup) popup).Controls.Contains("Rbn_Programming_ManualPaintPath_ID"))
        return;
      ((CommandBarPopup) popup).Controls.Remove("Rbn_Programming_ManualPaintPath_ID");
    }

    /// <summary>
    /// Removes the Move To command if present.
    /// </summary>
    private void RemoveMoveToCommand(CommandBarContextPopup popup, bool b)
    {
      if (!((CommandBarPopup) popup).Controls.Contains("Rbn_MoveTo_ID"))
        return;
      ((CommandBarPopup) popup).Controls.Remove("Rbn_MoveTo_ID");
    }

    /// <summary>
    /// Restores the built-in insert commands in both action menus and removes the items that
    /// CustomizeMenuForActionInst added to each.
    /// </summary>
    private void ResetMenuForActionInst()
    {
      CommandBarContextPopup actionWithGfxMenu = UIEnvironment.GetContextMenu((object) "RsActionInstructionWithGfx");
      this.ReplaceInsertActionCommand(actionWithGfxMenu, true);
      this.ReplaceInsertMoveCommand(actionWithGfxMenu, true);
      ContextMenuHandler.RemovePropertiesMenu(actionWithGfxMenu);
      this.RemovePaintStrokeCommand(actionWithGfxMenu, true);
      ContextMenuHandler.RemoveTriggerMenu(actionWithGfxMenu);
      CommandBarContextPopup actionMenu = UIEnvironment.GetContextMenu((object) typeof (RsActionInstruction));
      this.ReplaceInsertActionCommand(actionMenu, true);
      this.ReplaceInsertMoveCommand(actionMenu, true);
      ContextMenuHandler.RemovePropertiesMenu(actionMenu);
    }

    /// <summary>
    /// Restores the built-in insert and view commands in the move instruction menu and removes the
    /// plugin-only items.
    /// </summary>
    private void ResetMenuForMoveInst()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsMoveInstruction));
      this.ReplaceInsertMoveCommand(contextMenu, true);
      this.ReplaceInsertActionCommand(contextMenu, true);
      ContextMenuHandler.ReplaceViewToolAtTarget(contextMenu, true);
      ContextMenuHandler.ReplaceViewRobotAtTarget(contextMenu, true);
      ContextMenuHandler.ReachabilityMenu(contextMenu, true);
      this.RemoveViewConveyorAtTarget(contextMenu);
      ContextMenuHandler.RemovePropertiesMenu(contextMenu);
      this.RemovePaintStrokeCommand(contextMenu, true);
      this.RemoveMoveToCommand(contextMenu, true);
    }

    /// <summary>
    /// Restores the built-in view commands in the target menu and removes the plugin-only items.
    /// </summary>
    private void ResetMenuForTarget()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (RsTarget));
      ContextMenuHandler.ReplaceViewToolAtTarget(contextMenu, true);
      ContextMenuHandler.ReplaceViewRobotAtTarget(contextMenu, true);
      ContextMenuHandler.RemoveTrigErrorMenu(contextMenu);
      this.RemoveViewConveyorAtTarget(contextMenu);
      ContextMenuHandler.ReachabilityMenu(contextMenu, true);
      ContextMenuHandler.RemovePropertiesMenu(contextMenu);
    }

    /// <summary>
    /// Removes the collision set popup from the workpiece group menu. Its separator is removed in
    /// ResetMenuForWorkpiece.
    /// </summary>
    private void ResetMenuForGraphicComponent()
    {
      CommandBarContextPopup contextMenu = UIEnvironment.GetContextMenu((object) typeof (GraphicComponentGroup));
      this.RemoveAssociateCollisionSetsMenu(contextMenu);
    }

    /// <summary>
    /// Removes the Associate Collision Sets popup if present.
    /// </summary>
    private void RemoveAssociateCollisionSetsMenu(CommandBarContextPopup popup)
    {
      if (!((CommandBarPopup) popup).Controls.Contains("AssociateCollisionSets"))
        return;
      ((CommandBarPopup) popup).Controls.Remove("AssociateCollisionSets");
    }
  }
}
