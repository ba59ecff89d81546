/*
 * Builds and tears down the ribbon controls of the painting tab and fills several popups whose
 * content depends on the current station. Buttons, combo boxes and gallery popups go into ribbon
 * groups through small helper methods that attach shared handlers and record each control in a
 * tracking list. UninitTab walks those lists to detach the handlers before it removes the tabs.
 * The dynamic popups list tool data for robots in the active task, workpiece library files and
 * graphic components not yet identified as workpieces. Command disable reasons live in a static
 * dictionary keyed by command id, and project-object changes mark the owning paint controller
 * dirty.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Runtime;
using System.ServiceModel;
using System.Windows.Forms;
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public partial class TabPaintingPP
	{
        /// <summary>
        /// Undoes the setup by detaching every global and per-control handler and then removing the
        /// ribbon tabs. Everything runs in one try block, so an exception in an early step skips
        /// all later steps; it is logged, not rethrown.
        /// </summary>
        public void UninitTab()
		{
			try
			{
				UIEnvironment.ExecutedCommand -= UIEnvironment_ExecutedCommand;
				UIEnvironment.ExecutingCommand -= UIEnvironment_ExecutingCommand;
				UIEnvironment.ActiveRibbonTabChanged -= UIEnvironment_ActiveRibbonTabChanged;
				UIEnvironment.TrackCommandBarControl -= UIEnvironment_TrackCommandBarControl;
				UIEnvironment.UpdateCommandUI -= UIEnvironment_UpdateCommandUI;
				ProjectObject.ProjectObjectChanged -= Project_ProjectObjectChangedGlobal;
				ProjectObject.ProjectObjectChanged -= Project_ProjectObjectChanged;
				Selection.SelectedObjects.ObjectAdded -= SelectedObjects_ObjectAdded;
				Selection.SelectedObjects.ObjectRemoved -= SelectedObjects_ObjectRemoved;
				Simulator.StateChanged -= Simulator_StateChanged;
				ViewRobotAtTarget.Unsubscribe();
				// The tracking lists hold every control registered through the Add* helpers, so
				// this loop can detach the shared handlers without searching the ribbon.
				foreach (CommandBarButton _cmdBarBtn in _cmdBarBtnList)
				{
					_cmdBarBtn.ExecuteCommand -= cmd_ExecuteCommand;
					_cmdBarBtn.UpdateCommandUI -= cmd_UpdateCommandUI;
				}
				foreach (CommandBarGalleryPopup _cmdBarGalleryPopup in _cmdBarGalleryPopupList)
				{
					_cmdBarGalleryPopup.UpdateContent -= cmdBarGalleryPopup_UpdateContent;
				}
				// The field is nulled after removal, so a second call skips this removal.
				if (RibbonTabPainting != null)
				{
					UIEnvironment.RibbonTabs.Remove(RibbonTabPainting);
					RibbonTabPainting = null;
				}
				RemovePanelTab();
				RemoveBatchTab();
				RemoveSetBrushModifyTab();
				ResetContextualTabs();
				backStageVisible = false;
				Selection.SelectedObjects.Clear();
			}
			catch (Exception ex)
			{
				DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
			}
		}
		/// <summary>
		/// Insert-or-overwrite: the last reason set for an id replaces any earlier one.
		/// </summary>
		internal static void SetDisableReason(string id, string reason)
		{
			if (!CmdId2DisableReason.ContainsKey(id))
			{
				CmdId2DisableReason.Add(id, reason);
			}
			else
			{
				CmdId2DisableReason[id] = reason;
			}
		}
		/// <summary>
		/// Rebuilds the tool popup from scratch on each call. If the popup or the active station is
		/// missing, it returns before clearing, so the previous buttons stay.
		/// </summary>
		internal void AddToolData()
		{
			// The checked button's id is saved before the clear so the same tool can be re-checked
			// after the rebuild. Only the first checked button is remembered.
			string checkedId = string.Empty;
			CommandBarPopup commandBarPopup = CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
			if (commandBarPopup == null)
			{
				return;
			}
			foreach (CommandBarButton control in commandBarPopup.Controls)
			{
				if (control.DefaultChecked)
				{
					checkedId = control.Id;
					break;
				}
			}
			Station station = Project.ActiveProject as Station;
			if (station == null)
			{
				return;
			}
			// Keeps only attachments whose child is a robot; the parent check below narrows them
			// to the active task.
			List<DRAVEVIO.Robotics.RobotStudio.Stations.Attachment> robotAttachments = (from att in station.Attachments
															   where att.AttachmentChild is Mechanism && (att.AttachmentChild as Mechanism).MechanismType == MechanismType.Robot
															   select att).ToList();
			commandBarPopup.Controls.Clear();
			foreach (DRAVEVIO.Robotics.RobotStudio.Stations.Attachment item in robotAttachments)
			{
				Mechanism  mechanism  = item.AttachmentParent.Parent as Mechanism;
				if (mechanism != null && mechanism.Task.UniqueId == station.ActiveTask.UniqueId)
				{
					Mechanism robot = item.AttachmentChild as Mechanism;
					if (robot != null)
					{
						int toolCount = robot.GetToolDataInfo().Length;
						for (int i = 0; i < toolCount; i++)
						{
							ToolInfo tag = new ToolInfo(robot, i, robot.GetToolDataInfo()[i].Name);
							string caption = robot.Name;
							caption = caption + " (" + robot.GetToolDataInfo()[i].Name + ")";
							CommandBarButton commandBarButton = new CommandBarButton(caption.ToUpper() + "_ID", caption.ToUpper());
							commandBarButton.DefaultEnabled = true;
							commandBarButton.DefaultChecked = false;
							commandBarButton.DisplayAsCheckBox = true;
							commandBarButton.Tag = tag;
							if (commandBarButton.Id == checkedId)
							{
								commandBarButton.DefaultChecked = true;
							}
							commandBarButton.ExecuteCommand += toolData_ExecuteCommand;
							if (!commandBarPopup.Controls.Contains(commandBarButton))
							{
								commandBarPopup.Controls.Add(commandBarButton);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// The field ends null whether or not a tab was present.
		/// </summary>
		internal void RemoveBatchTab()
		{
			if (RibbonTabBatch != null)
			{
				UIEnvironment.RibbonTabs.Remove(RibbonTabBatch);
			}
			RibbonTabBatch = null;
		}
		internal void RemovePanelTab()
		{
			if (RibbonTabPanel != null)
			{
				UIEnvironment.RibbonTabs.Remove(RibbonTabPanel);
			}
			RibbonTabPanel = null;
		}
		/// <summary>
		/// Saves only when showMessage is false, which is the default; passing true makes the call
		/// do nothing. The module-name map is replaced with an empty dictionary before changed
		/// objects are filtered and saved. Errors are logged, not rethrown.
		/// </summary>
		internal void SaveProgram(bool showMessage = false)
		{
			try
			{
				if (!showMessage)
				{
					PaintStation.Instance.controllerModuleNames = new Dictionary<PaintController, List<string>>();
					PaintStation.Instance.FilterChangedObjects();
					Save();
				}
			}
			catch (Exception ex)
			{
				DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
			}
		}
		/// <summary>
		/// Works like a radio group: every button is unchecked, and only the one whose ToolInfo
		/// matches both the tool and the mechanism's UniqueId is re-checked. If isSelected is
		/// false, every button is left unchecked. Each button's Tag must be a ToolInfo, as
		/// AddToolData sets it.
		/// </summary>
		internal void SetViewToolAtTarget(ToolInfo ti, bool isSelected)
		{
			CommandBarPopup commandBarPopup = CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
			if (commandBarPopup != null && ti != null)
			{
				foreach (CommandBarButton control in commandBarPopup.Controls)
				{
					control.DefaultChecked = false;
					ToolInfo toolInfo = control.Tag as ToolInfo;
					if (isSelected && toolInfo.Tool == ti.Tool && toolInfo.Mechanism.UniqueId == ti.Mechanism.UniqueId)
					{
						control.DefaultChecked = true;
					}
				}
			}
		}
		/// <summary>
		/// Adds both handlers together. C# events are multicast, so calling this twice without an
		/// unsubscribe in between runs each handler twice per change.
		/// </summary>
		internal void SubscribeProjectObjectGlobal()
		{
			ProjectObject.ProjectObjectChanged += Project_ProjectObjectChangedGlobal;
			ProjectObject.ProjectObjectChanged += Project_ProjectObjectChanged;
		}
		internal void UnSubscribeProjectObjectGlobal()
		{
			ProjectObject.ProjectObjectChanged -= Project_ProjectObjectChangedGlobal;
			ProjectObject.ProjectObjectChanged -= Project_ProjectObjectChanged;
		}
		/// <summary>
		/// Returns the collision setups of the paint cell whose UniqueId equals the active
		/// station's. If several cells match, the last one wins. A null workpiece or no match
		/// yields a new empty list.
		/// </summary>
		private static List<CollisionSetup> GetAssociatedCollisionSets(ref WorkpieceSetup workpieceSetup)
		{
			List<CollisionSetup> result = new List<CollisionSetup>();
			if (workpieceSetup != null)
			{
				foreach (PaintCellSetup paintCell in workpieceSetup.PaintCells)
				{
					if (paintCell.UniqueId == Station.ActiveStation.UniqueId)
					{
						result = paintCell.CollisionSetups;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Returns null when no reason has been recorded for the id.
		/// </summary>
		private static string GetDisableReason(string id)
		{
			if (!CmdId2DisableReason.ContainsKey(id))
			{
				return null;
			}
			return CmdId2DisableReason[id];
		}
		/// <summary>
		/// Removes the contextual tab group tied to RsActionInstruction selections, but only if it
		/// is currently visible.
		/// </summary>
		private static void HideModifyTab()
		{
			RibbonContextTabGroup item = RibbonContextTabGroup.FromSelectionType(typeof(RsActionInstruction));
			if (UIEnvironment.VisibleRibbonContextualTabs.Contains(item))
			{
				UIEnvironment.VisibleRibbonContextualTabs.Remove(item);
			}
		}
		/// <summary>
		/// The target panel comes from the clicked button's Tag. Only the first NodePanel in the
		/// panel browser is merged into it, and only after the user confirms, so panelsToMerge
		/// never holds more than one entry.
		/// </summary>
		private void menuItemPanel1_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
		{
			NodePanel nodePanel = (sender as CommandBarButton).Tag as NodePanel;
			List<PanelBrowserNode> panelsToMerge = new List<PanelBrowserNode>();
			if (UIManager.Instance.paintPanelBrowser.PanelTreeView != null && (from x in UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>()
															  select x).Any())
			{
				NodePanel firstPanel = (from x in UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>()
								 select x).First();
				panelsToMerge.Add(firstPanel);
				if (DialogResult.Yes == UIHelper.ShowPPPMessageBox(string.Format(ResManager.GetString("MSG_MERGEPANELS"), nodePanel.Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					foreach (PanelBrowserNode panelNode in panelsToMerge)
					{
						PanelHelper.MergePanel(panelNode as NodePanel, nodePanel);
						PanelXmlHelper.AddPanelInfoAsAttributes();
					}
					NodeWorkpieces.Instance.RefreshTreeNode();
					DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_MERGEDINTO") + " " + nodePanel.Text, "");
				}
			}
		}
		/// <summary>
		/// Marks the component from the button's Tag as a workpiece inside one undo step, then
		/// selects it alone.
		/// </summary>
		private static void menuItemPanel2_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
		{
			try
			{
				PPUndo.UndoStepStart("Identify as Workpiece", false);
				GraphicComponent graphicComponent = (sender as CommandBarButton).Tag as GraphicComponent;
				if (graphicComponent != null)
				{
					// Removing the attribute before adding it sets the flag to true whatever value
					// it held before.
					graphicComponent.Attributes.Remove("PaintWorkpiece");
					graphicComponent.Attributes.Add("PaintWorkpiece", true);
					WorkPieceManager.Instance.AddToPanelBrowser(graphicComponent);
					Selection.SelectedObjects.Clear();
					Selection.SelectedObjects.Add(graphicComponent);
					NodeWorkpieces.Instance.RefreshTreeNode();
				}
				PPUndo.UndoStepEnd();
			}
			catch (Exception ex)
			{
				DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
			}
		}
		/// <summary>
		/// Walks up from the changed object to its IRC5 controller and flags the matching
		/// PaintController by UniqueId. Nothing happens if there is no changed object, no parent
		/// controller, or no matching paint controller.
		/// </summary>
		private void SetControllerDirty(ProjectObjectChangedEventArgs e)
		{
			ProjectObject changedObject = e.ChangedObject;
			RsIrc5Controller controller = changedObject?.GetInternalParentOfType<RsIrc5Controller>();
			if (controller != null)
			{
				 PaintController baseObjectByID = PaintStation.Instance.Controllers.GetBaseObjectByID(controller.UniqueId);
				if (baseObjectByID != null)
				{
					baseObjectByID.IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Null arguments are ignored. Recording the button in _cmdBarBtnList lets UninitTab detach
		/// both shared handlers later.
		/// </summary>
		private void AddCmdBarBtnIntoCmdBarPopup(CommandBarButton cmdBarBtn, CommandBarPopup cmdBarPopup)
		{
			if (cmdBarBtn != null && cmdBarPopup != null)
			{
				cmdBarBtn.DefaultEnabled = true;
				cmdBarPopup.Controls.Add(cmdBarBtn);
				_cmdBarBtnList.Add(cmdBarBtn);
				cmdBarBtn.UpdateCommandUI += cmd_UpdateCommandUI;
				cmdBarBtn.ExecuteCommand += cmd_ExecuteCommand;
			}
		}
		private void AddCmdBarBtnIntoCmdGallery(CommandBarButton cmdBarBtn, CommandBarGalleryPopup cmdBarGalleryPopup)
		{
			if (cmdBarBtn != null && cmdBarGalleryPopup != null)
			{
				cmdBarBtn.DefaultEnabled = true;
				cmdBarGalleryPopup.GalleryControls.Add(cmdBarBtn);
				_cmdBarBtnList.Add(cmdBarBtn);
				cmdBarBtn.UpdateCommandUI += cmd_UpdateCommandUI;
				cmdBarBtn.ExecuteCommand += cmd_ExecuteCommand;
			}
		}
		/// <summary>
		/// Same registration as the popup variant, plus placement with the given layout inside the
		/// ribbon group.
		/// </summary>
		private void AddCmdBarBtnIntoGroup(CommandBarButton cmdBarBtn, RibbonGroup rbnGroup, RibbonControlLayout[] ribbonControlLayout)
		{
			if (cmdBarBtn != null && rbnGroup != null)
			{
				rbnGroup.Controls.Add(cmdBarBtn);
				rbnGroup.SetControlLayout(cmdBarBtn, ribbonControlLayout);
				_cmdBarBtnList.Add(cmdBarBtn);
				cmdBarBtn.UpdateCommandUI += cmd_UpdateCommandUI;
				cmdBarBtn.ExecuteCommand += cmd_ExecuteCommand;
				cmdBarBtn.DefaultEnabled = true;
			}
		}
		private void AddCmdBarComboBoxIntoGroup(CommandBarComboBox cmdBarCB, RibbonGroup rbnGroup, RibbonControlLayout[] ribbonControlLayout)
		{
			if (cmdBarCB != null && rbnGroup != null)
			{
				// Strips items tagged "empty" (case-insensitive) before a fresh blank item is
				// appended at the end.
				for (int i = 0; i < cmdBarCB.Items.Count; i++)
				{
					if (cmdBarCB.Items[i].Tag != null && cmdBarCB.Items[i].Tag.ToString().Equals("empty", StringComparison.InvariantCultureIgnoreCase))
					{
						cmdBarCB.Items.Remove(cmdBarCB.Items[i]);
					}
				}
				cmdBarCB.Enabled = true;
				cmdBarCB.Items.Add(new CommandBarComboBoxItem(string.Empty, "empty"));
				rbnGroup.Controls.Add(cmdBarCB);
				rbnGroup.SetControlLayout(cmdBarCB, ribbonControlLayout);
				_cmdBarCBList.Add(cmdBarCB);
			}
		}
		/// <summary>
		/// The popup is tracked so UninitTab can remove its UpdateContent handler.
		/// </summary>
		private void AddCmdBarGalleryPopupIntoGroup(CommandBarGalleryPopup cmdBarGalleryPopup, RibbonGroup rbnGroup, RibbonControlLayout[] ribbonControlLayout)
		{
			if (cmdBarGalleryPopup != null && rbnGroup != null)
			{
				cmdBarGalleryPopup.UpdateContent += cmdBarGalleryPopup_UpdateContent;
				rbnGroup.Controls.Add(cmdBarGalleryPopup);
				rbnGroup.SetControlLayout(cmdBarGalleryPopup, ribbonControlLayout);
				_cmdBarGalleryPopupList.Add(cmdBarGalleryPopup);
			}
		}
		private void AddCmdBarPopUpBtnIntoGroup(CommandBarPopup cmdBarPopup, RibbonGroup rbnGroup, RibbonControlLayout[] ribbonControlLayout)
		{
			if (cmdBarPopup != null && rbnGroup != null)
			{
				// AlwaysEnabled keeps the popup clickable regardless of command UI updates.
				cmdBarPopup.Enabled = CommandBarPopupEnableMode.AlwaysEnabled;
				cmdBarPopup.UpdateContent += cmdBarPopup_UpdateContent;
				rbnGroup.Controls.Add(cmdBarPopup);
				rbnGroup.SetControlLayout(cmdBarPopup, ribbonControlLayout);
			}
		}
		/// <summary>
		/// Fills the workpiece gallery as a 3-column grid of 140x120 tiles. Files whose
		/// DocumentInfo cannot be read are skipped. WorkPiecePath is set for each file in turn, so
		/// it ends as the last file processed.
		/// </summary>
		private void AddCommandBarButtons(CommandBarGalleryPopup gallery, string[] libFiles)
		{
			gallery.GalleryItemSize = new Size(140, 120);
			gallery.GalleryTextPosition = GalleryTextPosition.Bottom;
			gallery.NumberOfColumns = 3;
			foreach (string libFile in libFiles)
			{
				DocumentInfo documentInfo = null;
				documentInfo = DocumentInfo.FromFile(libFile);
				if (documentInfo == null)
				{
					continue;
				}
				string caption = Path.GetFileNameWithoutExtension(libFile);
				WorkPieceManager.WorkPiecePath = libFile;
				if (StationHelper.GetStation() != null)
				{
					CommandBarButton commandBarButton = new CommandBarButton(libFile);
					commandBarButton.Tag = libFile;
					commandBarButton.DefaultEnabled = true;
					commandBarButton.LargeImage = documentInfo.Preview ?? null;
					Path.GetDirectoryName(libFile);
					commandBarButton.Caption = caption;
					commandBarButton.ExecuteCommand += btnSelectWorkpiece_ExecuteCommand;
					gallery.GalleryControls.Add(commandBarButton);
					continue;
				}
				// With no station, the gallery switches to a single 40-pixel-high column showing
				// one disabled placeholder, and the loop stops.
				CommandBarButton commandBarButton2 = new CommandBarButton("<No Workpieces Available>")
				{
					DefaultEnabled = false,
					Caption = "<No Workpieces Available>"
				};
				gallery.GalleryItemSize = new Size(140, 40);
				gallery.GalleryTextPosition = GalleryTextPosition.Bottom;
				gallery.NumberOfColumns = 1;
				gallery.GalleryControls.Add(commandBarButton2);
				break;
			}
		}
		private void AddControlIntoGroup(CommandBarControl cmdBarControl, RibbonGroup rbnGroup, RibbonControlLayout[] ribbonControlLayout)
		{
			if (cmdBarControl != null && rbnGroup != null)
			{
				rbnGroup.Controls.Add(cmdBarControl);
				rbnGroup.SetControlLayout(cmdBarControl, ribbonControlLayout);
			}
		}
		/// <summary>
		/// Rebuilds the popup with groups and parts not yet identified as workpieces. Mesh models,
		/// the spray-fan component and clip-curve items are excluded.
		/// </summary>
		private void AddGraphicComponents(CommandBarPopup popupGraphicComponents)
		{
			if (popupGraphicComponents.Controls.Count > 0)
			{
				popupGraphicComponents.Controls.Clear();
			}
			foreach (GraphicComponent item in StationHelper.GetStation().GraphicComponents)
			{
				if ((!(item is GraphicComponentGroup) && !(item is Part)) || item.DisplayName.StartsWith("MeshModel_") || item.DisplayName.Equals("SC_SprayFans", StringComparison.InvariantCultureIgnoreCase) || item.Attributes.ContainsAttributeKey(ResManager.GetString("ClipCurve")))
				{
					continue;
				}
				// The flag comes from the matching workpiece reference. If there is no reference,
				// the null chain passes null to TryParse, which yields false, so the component is
				// listed.
				bool.TryParse(WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs?.FirstOrDefault((PaintWorkpiece x) => x.WorkPieceUniqueId == item.UniqueId)?.IdentifyAsWorkpiece.ToString(), out var result);
				if (item.Attributes.ContainsAttributeKey("PaintWorkpiece"))
				{
					item.Attributes.Remove("PaintWorkpiece");
				}
				// The PaintWorkpiece attribute is rewritten on every pass to mirror the stored
				// flag.
				item.Attributes.Add("PaintWorkpiece", result);
				if (!result)
				{
					CommandBarButton commandBarButton = new CommandBarButton(item.UniqueId, item.DisplayName);
					commandBarButton.Caption = item.DisplayName;
					commandBarButton.Tag = item;
					commandBarButton.DefaultEnabled = true;
					commandBarButton.Image = ((item is GraphicComponentGroup) ? Properties.Resources.CreateComponentGroup : Properties.Resources.CreateEmptyPart);
					popupGraphicComponents.Controls.Add(commandBarButton);
					commandBarButton.ExecuteCommand += menuItemPanel2_ExecuteCommand;
					_cmdBarBtnList.Add(commandBarButton);
				}
			}
			// If every candidate is already a workpiece or was excluded, a single disabled message
			// button is shown instead of an empty popup.
			if (popupGraphicComponents.Controls.Count == 0)
			{
				CommandBarButton control = new CommandBarButton("NoGraphicComponents", ResManager.GetString("MSG_IDENTIFIED_AS_WORKPIECE"))
				{
					DefaultEnabled = false
				};
				popupGraphicComponents.Controls.Add(control);
			}
		}
		private void ChkBox_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (checkBox != null)
			{
				// Stores the checkbox state as the string "True" or "False" under the simulation
				// recording option.
				Options.SetValue("RobotStudio", "Painting.Simulation.RecordingEnabled", checkBox.Checked.ToString());
			}
		}
	}
}
