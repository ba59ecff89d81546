/*
 * Rearranges the host's contextual ribbon tabs for painting work, restores them, and wires this
 * panel to host events. ModifyInstructionContextTab adds the target-modify and conveyor buttons
 * and swaps the reachability and view-at-target controls for other variants.
 * ResetInstructionContextualTab reverses those swaps, but only while RibbonTabPainting is null,
 * and ResetContextualTabs runs every reset method in turn. Each reset method finds a contextual
 * tab group by a selection-type string and edits only its first ribbon tab.
 * SubscribeUIEnvironmentEvents attaches the handlers, among them
 * Project_ProjectObjectChangedGlobal, which records each changed object once in
 * PaintStation.Instance.ChangedDictionary and then marks the controller dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media.Animation;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public partial class TabPaintingPP
	{
		/// <summary>
		/// Reset context tab
		/// </summary>
		/// <param name="contextTab"></param>
		private void ModifyInstructionContextTab(ref RibbonTab contextTab)
		{
			// Large layout is used for the target-modify button in the Modify group, and small
			// layout for the conveyor button in the Verify group.
			RibbonControlLayout[] rBtnLayoutIcon = new RibbonControlLayout[] { RibbonControlLayout.Large };
			RibbonControlLayout[] rBtnLayoutMenu = new RibbonControlLayout[] { RibbonControlLayout.Small };
			// For instruction executing
			group = contextTab.Groups["Modify"];
			// The Contains check keeps repeated calls from adding the same button to the group
			// twice.
			CommandBarButton cmdBtn = CommandBarButton.FromID("Rbn_Target_Modify_ID");
			if (!group.Controls.Contains(cmdBtn))
			{
				AddCmdBarBtnIntoGroup(cmdBtn, group, rBtnLayoutIcon);
			}
			// Add ID_Rbn_Reachability
			cmdBtn = UIHelper.GetCmdBarReachability();
			foreach (RibbonGroup rbnGroup in contextTab.Groups)
			{
				if (rbnGroup.Controls.Contains(cmdBtn))
				{
					// The reachability button found here is replaced by the one with the standard
					// ID. The standard button is added before the add-in's one is removed, and the
					// loop stops at the first group that holds it.
					rbnGroup.Controls.Add(CommandBarButton.FromID("Rbn_Reachability_ID"));
					rbnGroup.Controls.Remove(cmdBtn);
					break;
				}
			}
			// Add
			// MenuToolAtTarget
			CommandBarPopup toolAtTargetPopup = CommandBarPopup.FromID("MenuToolAtTarget");
			cmdBtn = UIHelper.GetCmdBarViewRobotAtTarget();
			// There is no break here, so every group that holds the popup or the button has it
			// swapped, and both swaps can happen in the same group.
			foreach (RibbonGroup rbnGroup in contextTab.Groups)
			{
				// The new control is added and given small layout before the old one is removed,
				// so the group keeps one entry for it.
				if (rbnGroup.Controls.Contains(toolAtTargetPopup)) // in submenu of robot
				{
					CommandBarPopup toolAtTargetPopupCreate =
						CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
					rbnGroup.Controls.Add(toolAtTargetPopupCreate);
					rbnGroup.SetControlLayout(toolAtTargetPopupCreate, RibbonControlLayout.Small);
					rbnGroup.Controls.Remove(toolAtTargetPopup);
				}
				if (rbnGroup.Controls.Contains(cmdBtn)) // in submenu of robot
				{
					CommandBarButton btnPlaceRobotToGraphicPose = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
					rbnGroup.Controls.Add(btnPlaceRobotToGraphicPose);
					rbnGroup.SetControlLayout(btnPlaceRobotToGraphicPose, RibbonControlLayout.Small);
					rbnGroup.Controls.Remove(cmdBtn);
				}
			}
			// Verify
			RibbonGroup groupVerify = contextTab.Groups["Verify"];
			// A tab without a Verify group, or a missing conveyor command, skips the conveyor step
			// without error.
			if (groupVerify != null)
			{
				// Add ID_Rbn_ViewConveyorAtTargetID
				CommandBarButton cmdViewConveyor = CommandBarButton.FromID("Rbn_ViewConveyorAtTargetID");
				if (null != cmdViewConveyor)
				{
					if (!groupVerify.Controls.Contains(cmdViewConveyor))
					{
						AddCmdBarBtnIntoGroup(cmdViewConveyor, groupVerify, rBtnLayoutMenu);
					}
				}
			}
		}

		/// <summary>
		/// Only the first change seen for an object is recorded. The object is the dictionary key
		/// and the change type is its value, so any later change to the same object is ignored
		/// until the entry is cleared elsewhere.
		/// </summary>
		private void Project_ProjectObjectChangedGlobal(Object sender, ProjectObjectChangedEventArgs e)
		{
			// Name changes are tracked only for robtargets.
			if (e.ChangeType == ProjectObjectChangeType.NameChanged)
			{
				if (e.ChangedObject is RsRobTarget &&
					!PaintStation.Instance.ChangedDictionary.ContainsKey(e.ChangedObject))
				{
					PaintStation.Instance.ChangedDictionary.Add(e.ChangedObject, e.ChangeType);
					this.SetControllerDirty(e);
					return;
				}
			}
			else if (e.ChangeType == ProjectObjectChangeType.AttributeChanged)
			{
				if (e.ChangedObject is RsInstructionArgument)
				{
					// Arguments whose parent is an instruction template are left out, so editing a
					// template does not mark the controller dirty.
					if (!PaintStation.Instance.ChangedDictionary.ContainsKey(e.ChangedObject) && !(e.ChangedObject.Parent is RsInstructionTemplate))
					{
						PaintStation.Instance.ChangedDictionary.Add(e.ChangedObject, e.ChangeType);
						this.SetControllerDirty(e);
						return;
					}
				}
				else if (e.ChangedObject is RsPathProcedure)
				{
					if (!PaintStation.Instance.ChangedDictionary.ContainsKey(e.ChangedObject))
					{
						PaintStation.Instance.ChangedDictionary.Add(e.ChangedObject, e.ChangeType);
						this.SetControllerDirty(e);
						return;
					}
				}
				else if (e.ChangedObject is RsRobTarget)
				{
					if (!PaintStation.Instance.ChangedDictionary.ContainsKey(e.ChangedObject))
					{
						PaintStation.Instance.ChangedDictionary.Add(e.ChangedObject, e.ChangeType);
						this.SetControllerDirty(e);
						return;
					}
				}
				else if (e.ChangedObject is RsJointTarget)
				{
					if (!PaintStation.Instance.ChangedDictionary.ContainsKey(e.ChangedObject))
					{
						PaintStation.Instance.ChangedDictionary.Add(e.ChangedObject, e.ChangeType);
						this.SetControllerDirty(e);
						return;
					}
				}
			}
			else if (e.ChangeType == ProjectObjectChangeType.ChildRemoved)
			{
				// This branch does not return, but an object matched here cannot also match the
				// robtarget or jointtarget checks below, so a removal is recorded at most once.
				if (e.ChangedObject is RsPathProcedure && !PaintStation.Instance.ChangedDictionary.ContainsKey(e.ChangedObject))
				{
					PaintStation.Instance.ChangedDictionary.Add(e.ChangedObject, e.ChangeType);
					this.SetControllerDirty(e);
				}
				if (e.ChangedObject is RsRobTarget)
				{
					if (!PaintStation.Instance.ChangedDictionary.ContainsKey(e.ChangedObject))
					{
						PaintStation.Instance.ChangedDictionary.Add(e.ChangedObject, e.ChangeType);
						this.SetControllerDirty(e);
						return;
					}
				}
				else if (e.ChangedObject is RsJointTarget)
				{
					if (!PaintStation.Instance.ChangedDictionary.ContainsKey(e.ChangedObject))
					{
						PaintStation.Instance.ChangedDictionary.Add(e.ChangedObject, e.ChangeType);
						this.SetControllerDirty(e);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Reset contectual tab for graphic component group selection.
		/// </summary>
		private void ResetContextualTabForGraphicComponentGroup()
		{
			// FirstOrDefault returns null when no contextual group lists this selection type, and
			// the null check below then skips the whole reset.
			RibbonContextTabGroup contextualTab = UIEnvironment.RibbonContextualTabs.
				FirstOrDefault(tab => tab.SelectionTypes.Contains("GraphicComponentGroup"));

			if (null != contextualTab)
			{
				RibbonTab ribbonTab = contextualTab.RibbonTabs.First();

				CommandBarButton backExpandButton = CommandBarButton.FromID("Rbn_Expand_ID");
				RibbonGroup groupPlDe = ribbonTab.Groups["Modify"];
				// The expand button is removed from the Modify group only.
				if (groupPlDe.Controls.Contains(backExpandButton))
				{
					groupPlDe.Controls.Remove(backExpandButton);
				}
			}
		}

		private void ResetContextualTabForPart()
		{
			RibbonContextTabGroup contextualTab = UIEnvironment.RibbonContextualTabs.
				FirstOrDefault(tab => tab.SelectionTypes.Contains("Part"));

			if (null != contextualTab)
			{
				RibbonTab ribbonTab = contextualTab.RibbonTabs.First();

				// The list holds the four buttons to drop. Looping over this list rather than over
				// Controls lets Remove run inside the loop without changing the sequence being
				// enumerated.
				var removeCommandBars = new List<CommandBarButton>();

				CommandBarButton cmdBtn = CommandBarButton.FromID("Rbn_ShapePanel_CuttingPlanes_ID");
				removeCommandBars.Add(cmdBtn);

				cmdBtn = CommandBarButton.FromID("Rbn_ShapePanel_Freehand_ID");
				removeCommandBars.Add(cmdBtn);

				cmdBtn = CommandBarButton.FromID("Rbn_ShapePanel_ExtractBody_ID");
				removeCommandBars.Add(cmdBtn);

				cmdBtn = CommandBarButton.FromID("Rbn_Divide_Divide_ID");
				removeCommandBars.Add(cmdBtn);

				var ribbonGroup = ribbonTab.Groups["Modify"];
				var ribbonGroupReduce = ribbonTab.Groups["Reduce"];

				// The same four buttons are taken out of both the Modify and Reduce groups,
				// wherever they appear.
				foreach (var commandBar in removeCommandBars.Where(commandBar => ribbonGroup.Controls.Contains(commandBar)))
				{
					ribbonGroup.Controls.Remove(commandBar);
				}

				foreach (var commandBar in
					removeCommandBars.Where(commandBar => ribbonGroupReduce.Controls.Contains(commandBar)))
				{
					ribbonGroupReduce.Controls.Remove(commandBar);
				}
			}
		}

		/// <summary>
		/// Reset context tab of RsPathProcedure
		/// </summary>
		private void ResetContextualTabForPath()
		{
			RibbonContextTabGroup contextualTab =
				UIEnvironment.RibbonContextualTabs.FirstOrDefault(
					tab => tab.SelectionTypes.Contains("RsPathProcedure"));

			if (null != contextualTab)
			{
				RibbonTab ribbonTab = contextualTab.RibbonTabs.First();
				CommandBarButton cmdBarInstr =
					CommandBarButton.FromID("Rbn_Reachability_ID");
				for (int iGroup = 0; iGroup < ribbonTab.Groups.Count; iGroup++)
				{
					RibbonGroup group = ribbonTab.Groups[iGroup];
					// Only the first group holding the standard reachability button is changed.
					// There, the add-in's reachability button replaces it, and the trigger-error
					// check is dropped from that same group.
					if (group.Controls.Contains(cmdBarInstr))
					{
						group.Controls.Add(UIHelper.GetCmdBarReachability());
						group.Controls.Remove(cmdBarInstr);
						// MENU_CHECKTRIGERRORS
						cmdBarInstr = CommandBarButton.FromID("MENU_CHECKTRIGERRORS");
						group.Controls.Remove(cmdBarInstr);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Reset context tab of RsTask for these customized commands
		/// </summary>
		private void ResetContextualTabForTask()
		{
			RibbonContextTabGroup contextualTab = UIEnvironment.RibbonContextualTabs.FirstOrDefault(tab => tab.SelectionTypes.Contains("RsTask"));

			if (null != contextualTab)
			{
				RibbonTab ribbonTab = contextualTab.RibbonTabs.First();
				//  MENU_CHECKTRIGERRORS
				var cmdBarInstrTriggerErr = CommandBarButton.FromID("MENU_CHECKTRIGERRORS");
				//  RBN_NEWMODULE_ID
				var btnNewModule = CommandBarButton.FromID("RBN_NEWMODULE_ID");
				//  RBN_LOADMODULE_ID
				var btnImportModule = CommandBarButton.FromID("RBN_LOADMODULE_ID");
				// Every group is checked, so each of the three buttons is removed from whichever
				// groups hold it.
				for (var iGroup = 0; iGroup < ribbonTab.Groups.Count; iGroup++)
				{
					var group = ribbonTab.Groups[iGroup];
					if (group.Controls.Contains(cmdBarInstrTriggerErr))
					{
						group.Controls.Remove(cmdBarInstrTriggerErr);
					}
					if (group.Controls.Contains(btnNewModule))
					{
						group.Controls.Remove(btnNewModule);
					}
					if (group.Controls.Contains(btnImportModule))
					{
						group.Controls.Remove(btnImportModule);
					}
				}
			}
		}

		/// <summary>
		/// Each call looks up its own contextual tab and does nothing if that tab is absent. The
		/// target and instruction resets change the tab only while RibbonTabPainting is null.
		/// </summary>
		private void ResetContextualTabs()
		{
			// Reset target context tab
			this.ResetTargetContextualTab();

			// Reset instruction context tab
			this.ResetInstructionContextualTab();

			this.ResetContextualTabForPath();

			this.ResetContextualTabForTask();

			this.ResetContextualTabForPart();

			this.ResetContextualTabForGraphicComponentGroup();
		}

		/// <summary>
		/// Reset contextual tab for RsMoveInstruction
		/// </summary>
		private void ResetInstructionContextualTab()
		{
			RibbonContextTabGroup contextualTab = UIEnvironment.RibbonContextualTabs.FirstOrDefault(tab => tab.SelectionTypes.Contains("RsMoveInstruction"));

			if (null != contextualTab)
			{
				RibbonTab ribbonTab = contextualTab.RibbonTabs.First();
				// When RibbonTabPainting is null, the changes made by ModifyInstructionContextTab
				// are reversed. This method and ModifyInstructionContextTab share the class-level
				// group field.
				if (UIManager.Instance.TabPaintingPP.RibbonTabPainting == null)
				{ // Means RobotStudio is executing Instruction.
					// For instruction executing
					group = ribbonTab.Groups["Modify"];
					CommandBarButton cmdBtn = CommandBarButton.FromID("Rbn_Target_Modify_ID");
					// Remove command btn
					if (group.Controls.Contains(cmdBtn))
					{
						group.Controls.Remove(cmdBtn);
					}
					// Add ID_Rbn_Reachability
					cmdBtn = CommandBarButton.FromID("Rbn_Reachability_ID");
					foreach (RibbonGroup rbnGroup in ribbonTab.Groups)
					{
						if (rbnGroup.Controls.Contains(cmdBtn))
						{
							// The add-in's reachability button is added before the standard one is
							// removed, and only the first group that holds it is changed.
							rbnGroup.Controls.Add(UIHelper.GetCmdBarReachability());
							rbnGroup.Controls.Remove(cmdBtn);
							break;
						}
					}
					// Add Popup
					//ID_Rbn_ViewToolAtTargetID
					CommandBarPopup toolAtTargetPopup = CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
					//ID_Rbn_ViewRobotAtTargetID
					cmdBtn = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
					foreach (RibbonGroup rbnGroup in ribbonTab.Groups)
					{
						if (rbnGroup.Controls.Contains(toolAtTargetPopup))
						{
							CommandBarPopup toolAtTargetPopupModi =
								CommandBarPopup.FromID("MenuToolAtTarget");
							//MenuToolAtTarget
							rbnGroup.Controls.Add(toolAtTargetPopupModi);
							// Both replacements are placed with Menu layout, while
							// ModifyInstructionContextTab places the standard controls with Small
							// layout.
							rbnGroup.SetControlLayout(toolAtTargetPopupModi, RibbonControlLayout.Menu);
							rbnGroup.Controls.Remove(toolAtTargetPopup);
						}
						if (rbnGroup.Controls.Contains(cmdBtn))
						{
							CommandBarButton btnPlaceRobotToGraphicPose = UIHelper.GetCmdBarViewRobotAtTarget();
							rbnGroup.Controls.Add(btnPlaceRobotToGraphicPose);
							rbnGroup.SetControlLayout(btnPlaceRobotToGraphicPose, RibbonControlLayout.Menu);
							rbnGroup.Controls.Remove(cmdBtn);
						}
					}
					// Verify
					RibbonGroup groupVerify = ribbonTab.Groups["Verify"];
					if (groupVerify != null)
					{
						// Remove ID_Rbn_ViewConveyorAtTargetID
						CommandBarButton cmdViewConveyor =
							CommandBarButton.FromID("Rbn_ViewConveyorAtTargetID");
						if (null != cmdViewConveyor)
						{
							if (groupVerify.Controls.Contains(cmdViewConveyor))
							{
								groupVerify.Controls.Remove(cmdViewConveyor);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reset contextual tab for RsTarget.
		/// </summary>
		private void ResetTargetContextualTab()
		{
			RibbonContextTabGroup contextualTab = UIEnvironment.RibbonContextualTabs.FirstOrDefault(tab => tab.SelectionTypes.Contains("RsTarget"));

			if (null != contextualTab)
			{
				RibbonTab ribbonTab = contextualTab.RibbonTabs.First();
				for (int i = ribbonTab.Groups.Count - 1; i >= 0; i--)
				{
					ribbonTab.Groups.Remove(ribbonTab.Groups[count]);
				}
				// The stored targetGroupCollection groups are put back only when RibbonTabPainting
				// is null. Otherwise the tab is left with whatever the loop above leaves behind.
				if (UIManager.Instance.TabPaintingPP.RibbonTabPainting == null)
				{ // Means RobotStudio is executing Instruction.
					for (int i = 0; i < targetGroupCollection.Count(); i++)
					{
						// Reset RsTarget, by default most buttons will add into group 'Modify'
						ribbonTab.Groups.Add(targetGroupCollection[i]);
					}
				}
			}
		}

		private void Save()
		{
			// ShowDialog blocks until the user closes the form, and its result is not used.
			FrmProgramScopeRules frm = new FrmProgramScopeRules();
			frm.ShowDialog();
		}

		private void SelectedObjects_ObjectRemoved(object sender, SelectionEventArgs e)
		{
			try
			{
				// The modify tab is hidden once no selected set-brush remains. UpdateControls runs
				// in either case, and any exception is logged so that it does not leave the
				// selection event handler.
				if (GetSelectedSetBrushList().Count == 0)
				{
					HideModifyTab();
				}
				this.UpdateControls();
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}

		private void ShowHelpDocument()
		{
			// A message box is shown only when OpenHelpManual reports failure. The text comes from
			// the resource manager.
			if (!UIHelper.OpenHelpManual())
			{
				UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_HELP_FILE_NOT_FOUND"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		// UAS
		private void ShowUAS()
		{
			var ucUAS = UASManager.Instance.HandleToUI();
			var host1 = new ElementHost();
			var docName = "Rbn_Tools_UserAuthorization_ID";
			// The document name serves as the key for the open check, for creating the window, for
			// showing it and for focusing it. A second request therefore focuses the existing
			// window instead of creating another one.
			if (!UIManager.Instance.DocumentService.IsDocumentOpen(docName))
			{
				try
				{
					host1.Dock = DockStyle.Fill;
					// The WPF control from UASManager is placed in a WinForms ElementHost that
					// fills a new UCBase, and that UCBase is stored in instanceBase.
					if (!(host1.Child == ucUAS))
					{
						host1.Child = ucUAS;
					}
					else
					{
						host1.Child = null;
						host1.Child = ucUAS;
					}
					this.instanceBase = new UCBase();
					instanceBase.Controls.Add(host1);
					// The window is registered both in UIEnvironment.Windows and in the document
					// service's Documents. It is marked not dirty before ShowWindow displays it.
					var document =
						UIManager.Instance.DocumentService.CreateDocumentWindow(docName, instanceBase, ResManager.GetString("RIBBON_USER_AUTHENTICATION"));
					UIEnvironment.Windows.Add((Window)document);
					document.Control.BackColor = DRAVEVIO.Robotics.RobotStudioPaint.Common.UIHelper.GetBackGroundColor();
					UIManager.Instance.DocumentService.Documents.Add(document);
					document.DisplayAsDirty = false;
					UIManager.Instance.DocumentService.ShowWindow(docName);
				}
				catch (Exception ex)
				{
					// A failure while building the window is logged, and no document is shown.
					Helper.ErrorLog(ex);
				}
			}
			else
			{
				UIManager.Instance.DocumentService.SetDocumentFocus(docName);
			}
		}

		private void SubscribeUIEnvironmentEvents()
		{
#pragma warning disable 0612
			// Warning 0612 concerns use of obsolete members, and it is suppressed only for these
			// subscriptions. Two handlers are attached to ProjectObjectChanged, and they run in
			// the order they are added.
			UIEnvironment.ExecutedCommand += this.UIEnvironment_ExecutedCommand;
			UIEnvironment.Exiting += this.UIEnvironment_Exiting;
			UIEnvironment.ExecutingCommand += this.UIEnvironment_ExecutingCommand;
			UIEnvironment.ActiveRibbonTabChanged += UIEnvironment_ActiveRibbonTabChanged;
			UIEnvironment.TrackCommandBarControl += this.UIEnvironment_TrackCommandBarControl;
			UIEnvironment.UpdateCommandUI += this.UIEnvironment_UpdateCommandUI;
			Selection.SelectedObjects.ObjectAdded += this.SelectedObjects_ObjectAdded;
			Selection.SelectedObjects.ObjectRemoved += this.SelectedObjects_ObjectRemoved;
			ProjectObject.ProjectObjectChanged += this.Project_ProjectObjectChangedGlobal;
			ProjectObject.ProjectObjectChanged += this.Project_ProjectObjectChanged;
			Simulator.StateChanged += Simulator_StateChanged;
#pragma warning restore 0612
		}
	}
}
