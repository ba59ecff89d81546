/*
 * Hosts one editing pane at a time inside a Windows Forms ElementHost and picks that pane from the
 * current RobotStudio selection. Selection changes first call SetActivePropertyPane to sort the
 * selection into a PropertyPaneType. ShowPropertyPane then builds or refreshes the matching WPF
 * control and places it in elementHost1. The target, SetBrush, instruction and generic panes are
 * created once and reused on later selections. Selection handlers only react while the ribbon
 * button "Rbn_Target_Modify_ID" is checked. Theme, login and controller-removal events can also
 * restyle or close the window, and DeactivateControl detaches what the host subscribed to.
 */
using DRAVEVIO.Robotics.GenericPropertyPane;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class UCPropertyPaneHost : UCBase
    {
        /// <summary>
        /// Cached pane controls stay null until their type is first shown, and the theme and
        /// unsubscribe code skip the null ones.
        /// </summary>
        private PropertyPane ucGenericPropertyPane;
        private UCModifyEvent ucModifyEvent;
        private UCModifyInstruction ucModifyInstruction;
        private UCModifyTarget ucModifyTarget;
        private PropertyPanes.UCModifyJointTarget ucModifyJointTarget;

        public UCPropertyPaneHost()
        {
            InitializeComponent();
            // InitializeComponent must run first because ShowPropertyPane writes to
            // elementHost1.Child. The initial pane is chosen before any subscription and without
            // checking the ribbon button.
            this.ShowProperties();
            this.BackColor = UIHelper.GetBackGroundColor();
            SubscribeToSelectionEvents();
            btnClose.Text = ResManager.GetString("BTN_CLOSE");
        }

        #region Properties
        /// <summary>
        /// Written by SetActivePropertyPane and read by ShowPropertyPane, the project-object
        /// handler and the jog refresh. It keeps its previous value when the selection is empty.
        /// </summary>
        public PropertyPaneType ActivePropertyPane { get; set; }

        private bool IsPropertiesChecked
        {
            get
            {
                // Selection handlers use this checked state to decide whether to rebuild the pane
                // at all.
                return CommandBarButton.FromID("Rbn_Target_Modify_ID").IsChecked;
            }
        }

        #endregion

        #region Subscribe to events

        /// <summary>
        /// Subscribe to selection events
        /// </summary>
        internal void SubscribeToSelectionEvents()
        {
            // UnsubscribeSelectionEvents removes each of these handlers, so the two methods must
            // be kept in step when a subscription is added.
            UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded += SelectedObjects_ObjectAdded;
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectRemoved += SelectedObjects_ObjectRemoved;
            UASManager.Instance.Model.OnUserLoginChanged += UAS_OnUserLoginChanged;
            UIManager.Instance.ControllerRemoved += Instance_ControllerRemoved;
        }

        private void Instance_ControllerRemoved(RsIrc5Controller rsIrc5Controller)
        {
            // The window closes when no controllers remain, or when the removed controller's
            // UniqueId does not resolve to a paint controller.
            if (PaintStation.Instance.Controllers.Count <= 0 || PaintStation.Instance.GetPaintController(rsIrc5Controller.UniqueId) == null)
            {
                //No valid paint controllers available. Close the Properties pane.
                btnClose_Click(null, null);
            }
        }

        private void UAS_OnUserLoginChanged()
        {
            UpdateUASAccess();
        }

        private void UpdateUASAccess()
        {
            // A user whose function list lacks the modify function loses the window. The handler
            // detaches itself first so later login changes do not call CloseWindow again for this
            // instance.
            if (UASManager.Instance.GetFunctionListForUser().FindFunctionByID("Rbn_Target_Modify_ID") == null)
            {
                UASManager.Instance.Model.OnUserLoginChanged -= UAS_OnUserLoginChanged;
                CloseWindow();
            }
        }

        internal void ShowProperties()
        {
            this.SetActivePropertyPane();
            this.ShowPropertyPane();
        }
        #endregion

        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            // Only panes that have already been created get restyled. WPF panes take the
            // RobotStudio background, while the Windows Forms host itself uses GetBackGroundColor.
            if (this.ucModifyTarget != null)
            {
                this.ucModifyTarget.Background = UIHelper.GetRSBackGroundColor();
            }
            if (this.ucModifyEvent != null)
            {
                this.ucModifyEvent.Background = UIHelper.GetRSBackGroundColor();
            }
            if (ucModifyInstruction != null)
            {
                this.ucModifyInstruction.Background = UIHelper.GetRSBackGroundColor();
            }
            if (ucModifyJointTarget != null)
            {
                this.ucModifyJointTarget.Background = UIHelper.GetRSBackGroundColor();
            }
            this.BackColor = UIHelper.GetBackGroundColor();
        }

        /// <summary>
        /// Find which Property pane is active depending upon the selection
        /// </summary>
        /// 
        private void SetActivePropertyPane()
        {
            // With nothing selected this method does nothing. The empty case is handled by
            // SelectedObjects_ObjectRemoved instead.
            if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Count > 0)
            {
                // A mixed selection, for example a target together with a joint target, always
                // ends at None.
                if (IsSameTypeObjectsSelected())
                {
                    #region Events
                    if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsActionInstruction>().Any())
                    {
                        // All selected objects share one runtime type, so the first object is an
                        // action instruction once any of them is.
                        RsActionInstruction actionInst = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.First() as RsActionInstruction;
                        // Every selected action instruction must have the same name, compared
                        // case-insensitively. Two SetBrush instructions give the SetBrush pane,
                        // while a SetBrush mixed with another action gives None.
                        if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsActionInstruction>().All(inst => inst.Name.Equals(actionInst.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            if (actionInst.Name.Equals("SetBrush", StringComparison.InvariantCultureIgnoreCase))
                            {
                                this.ActivePropertyPane = PropertyPaneType.SetBrush;
                            }
                            else
                            {
                                this.ActivePropertyPane = PropertyPaneType.Generic;
                                // Removing the handler before adding it keeps exactly one
                                // subscription, even though this branch runs again on every
                                // selection change.
                                DRAVEVIO.Robotics.RobotStudio.ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
                                DRAVEVIO.Robotics.RobotStudio.ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
                            }
                            return;
                        }
                        else
                        {
                            this.ActivePropertyPane = PropertyPaneType.None;
                        }
                    }
                    #endregion
                    #region Target
                    else if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsTarget>().Any())
                    {
                        // Any number of same-type targets goes to the target pane, which edits
                        // them as a list.
                        this.ActivePropertyPane = PropertyPaneType.Target;
                        return;
                    }
                    #endregion
                    #region Instruction
                    else if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsMoveInstruction>().Any())
                    {
                        RsMoveInstruction moveInst = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.First() as RsMoveInstruction;
                        // The same name rule applies to move instructions. All-PaintL selections
                        // get the dedicated instruction pane, and other shared names get the
                        // generic pane.
                        if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsMoveInstruction>().All(inst => inst.Name.Equals(moveInst.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            if (moveInst.Name.Equals("PaintL", StringComparison.InvariantCultureIgnoreCase))
                            {
                                this.ActivePropertyPane = PropertyPaneType.Instruction;
                            }
                            else
                            {
                                this.ActivePropertyPane = PropertyPaneType.Generic;
                                DRAVEVIO.Robotics.RobotStudio.ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
                                DRAVEVIO.Robotics.RobotStudio.ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
                            }
                            return;
                        }
                        else
                        {
                            this.ActivePropertyPane = PropertyPaneType.None;
                        }
                    }
                    #endregion
                    #region Jointtargets
                    else if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsJointTarget>().Count() > 0)
                    {
                        // The joint-target type is chosen for any count, and ShowPropertyPane then
                        // shows the placeholder when more than one is selected.
                        this.ActivePropertyPane = PropertyPaneType.JointTarget;                        
                        return;
                    }
                    #endregion
                    else
                    {
                        this.ActivePropertyPane = PropertyPaneType.None;
                    }
                }

                else
                {
                    this.ActivePropertyPane = PropertyPaneType.None;
                }
            }
        }

        /// <summary>
        /// Returns True if the selected items are of same type else Returns False
        /// </summary>
        /// <returns></returns>
        private static bool IsSameTypeObjectsSelected()
        {
            // Comparison uses the exact runtime type, so a subclass and its base count as
            // different. The First call needs a non-empty selection, which the caller guarantees.
            Type anythingTypeOfSelection = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.First().GetType();
            return DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Count(
                              selectedObject => selectedObject.GetType() == anythingTypeOfSelection)
                              == DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Count;
        }

        /// <summary>
        /// Event handler for objects which gets removed from the selection
        /// </summary>
        /// <remarks>This event listener removes the UI element</remarks>
        /// <param name="sender"></param> 
        /// <param name="e"></param>        
        private void SelectedObjects_ObjectRemoved(object sender, DRAVEVIO.Robotics.RobotStudio.SelectionEventArgs e)
        {
            // Clearing the whole selection always shows the placeholder and detaches the panes'
            // own subscriptions, whether or not the ribbon button is checked.
            if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Count == 0)
            {
                elementHost1.Child = new UCNoRelevantSelection();
                this.ActivePropertyPane = PropertyPaneType.None;
                base.ControlHeaderText = ResManager.GetString("NO_RELEVANT_SELECTION");
                UnsubscribeToEvents();
            }
            else
            {
                // A partial deselection re-sorts what remains, for example going from a mixed
                // selection back to a valid single type.
                if (IsPropertiesChecked)
                {
                    this.SetActivePropertyPane();
                    this.ShowPropertyPane();
                }
            }
        }

        /// <summary>
        /// Event listener for objects which gets added to the selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedObjects_ObjectAdded(object sender, DRAVEVIO.Robotics.RobotStudio.SelectionEventArgs e)
        {
            // Additions are ignored while the ribbon button is unchecked, so the pane can be stale
            // until it is next shown.
            if (IsPropertiesChecked)
            {
                this.SetActivePropertyPane();
                this.ShowPropertyPane();
            }
        }

        /// <summary>
        /// Grouping the code based on the ActivePropertyPane value
        /// </summary>
        private void ShowPropertyPane()
        {
            #region Target
            if (ActivePropertyPane == PropertyPaneType.Target)
            {
                List<RsTarget> InstructionTargets = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsTarget>().ToList();
                // An existing target pane is refreshed in place rather than rebuilt, so its own
                // state and subscriptions carry over.
                if (this.ucModifyTarget != null)
                {
                    this.ucModifyTarget.RefreshUI(InstructionTargets);
                }
                else
                {
                    this.ucModifyTarget =
                        new UCModifyTarget(InstructionTargets.Cast<RsTarget>().ToList());
                }
                base.ControlHeaderText = ResManager.GetString("PROPERTIES_TEXT");
                ActivePropertyPane = PropertyPaneType.Target;
                elementHost1.Child = this.ucModifyTarget;
            }
            #endregion
            #region Events
            else if (ActivePropertyPane == PropertyPaneType.SetBrush)
            {
                List<RsActionInstruction> activityPaintInstructions = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsActionInstruction>().ToList();
                List<RsActionInstruction> setBrushes = new List<RsActionInstruction>();
                foreach (var inst in activityPaintInstructions)
                {
                    // Only SetBrush instructions that pass Helper.IsValidSetbrush are kept for
                    // editing.
                    if (Helper.IsValidSetbrush(inst))
                    {
                        setBrushes.Add(inst);
                    }
                }

                // Exactly one valid SetBrush is required. Two valid SetBrush instructions, or one
                // that fails validation, lead to the placeholder.
                if (setBrushes.Count == 1)
                {
                    if (this.ucModifyEvent != null)
                    {
                        this.ucModifyEvent.RefreshUI(setBrushes.First());
                    }
                    else
                    {
                        this.ucModifyEvent =
                           new UCModifyEvent(setBrushes.First());
                    }
                    base.ControlHeaderText = ResManager.GetString("PROPERTIES_TEXT");
                    ActivePropertyPane = PropertyPaneType.SetBrush;
                    elementHost1.Child = this.ucModifyEvent;
                }
                else
                {
                    elementHost1.Child = new UCNoRelevantSelection();
                    base.ControlHeaderText = ResManager.GetString("NO_RELEVANT_SELECTION");
                }
            }
            #endregion
            #region Instruction
            else if (ActivePropertyPane == PropertyPaneType.Instruction)
            {
                List<RsMoveInstruction> instructions = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsMoveInstruction>().ToList();
                // Every selected move instruction must be named "PaintL" in an exact,
                // case-sensitive match. An empty list also falls through to the placeholder.
                if ((instructions.Count > 0) && (instructions.Count(i => i.Name == "PaintL") == instructions.Count))
                {
                    if (this.ucModifyInstruction != null)
                    {
                        this.ucModifyInstruction.RefreshUI(instructions);
                    }
                    else
                    {
                        this.ucModifyInstruction =
                            new UCModifyInstruction(instructions);
                    }
                    base.ControlHeaderText = ResManager.GetString("PROPERTIES_TEXT");
                    elementHost1.Child = this.ucModifyInstruction;
                }
                else
                {
                    elementHost1.Child = new UCNoRelevantSelection();
                }
            }
            #endregion
            #region JointTarget
            else if (ActivePropertyPane == PropertyPaneType.JointTarget)
            {
                // At most one joint target can be edited. A new control is built on every call
                // instead of reusing the cached one.
                if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsJointTarget>().Count() <= 1)
                {
                    ucModifyJointTarget = new PropertyPanes.UCModifyJointTarget(DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsJointTarget>().FirstOrDefault());
                    base.ControlHeaderText = ResManager.GetString("PROPERTIES_TEXT");
                    ActivePropertyPane = PropertyPaneType.JointTarget;
                    elementHost1.Child = ucModifyJointTarget;
                }
                else
                {
                    elementHost1.Child = new UCNoRelevantSelection();
                    base.ControlHeaderText = ResManager.GetString("NO_RELEVANT_SELECTION");
                }
            }
            #endregion
            #region PropertyPane
            else if (ActivePropertyPane == PropertyPaneType.Generic)
            {
                if (ucGenericPropertyPane == null)
                {
                    // The generic pane is created once and kept. Show is called each time so it
                    // reflects the current selection.
                    ucGenericPropertyPane = new PropertyPane();
                }
                ucGenericPropertyPane.Show();
                base.ControlHeaderText = ResManager.GetString("PROPERTIES_TEXT");
                elementHost1.Child = ucGenericPropertyPane;
            }
            #endregion
            else if (ActivePropertyPane == PropertyPaneType.None)
            {
                // Any selection that was classified as None shows a fresh placeholder and the
                // no-selection header.
                elementHost1.Child = new UCNoRelevantSelection();
                base.ControlHeaderText = ResManager.GetString("NO_RELEVANT_SELECTION");
            }
        }

        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            // Argument edits made through the generic pane trigger a project browser refresh.
            // Other changes, or changes made while another pane is active, are ignored.
            if (ActivePropertyPane == PropertyPaneType.Generic && e.ChangedObject is RsInstructionArgument)
            {
                UIManager.Instance.RefreshProjectBrowser();
            }
        }

        public override void ActivateControl()
        {
            base.ActivateControl();
        }

        public override void DeactivateControl()
        {
            // Pane subscriptions are removed first, then the host's own handlers. Only after that
            // does the window close through the same path as the Close button.
            UnsubscribeToEvents();
            UnsubscribeSelectionEvents();
            if (ucGenericPropertyPane != null)
            {
                ucGenericPropertyPane.ClearTypes();
            }
            this.btnClose_Click(null, null);
            base.DeactivateControl();

        }

        #region Events Unsubscribe
        /// <summary>
        /// Only pane-level subscriptions and the project-object handler are removed here. The
        /// host's selection handlers stay attached, so a later selection can bring a pane back.
        /// </summary>
        private void UnsubscribeToEvents()
        {
            if (ucModifyTarget != null)
            {
                ucModifyTarget.UnsubscribeToProjectObject();
            }
            if (ucModifyEvent != null)
            {
                ucModifyEvent.UnsubscribeEvents();
            }
            if (ucModifyInstruction != null)
            {
                ucModifyInstruction.UnsubscribeEvents();
            }
            if (ucGenericPropertyPane != null)
            {
                ucGenericPropertyPane.UnsubscribeToEvents();
                DRAVEVIO.Robotics.RobotStudio.ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Unchecking the ribbon button's default state before closing makes
            // IsPropertiesChecked false for later selection events. The sender and arguments are
            // unused, which lets other paths call this handler with nulls.
            CommandBarButton.FromID("Rbn_Target_Modify_ID").DefaultChecked = false;
            UIManager.Instance.CloseRightPropertiesTWControl();
        }

        internal void UnsubscribeSelectionEvents()
        {
            UIEnvironment.VisualStyle.ThemeChanged -= VisualStyle_ThemeChanged;
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded -= SelectedObjects_ObjectAdded;
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectRemoved -= SelectedObjects_ObjectRemoved;
            UASManager.Instance.Model.OnUserLoginChanged -= UAS_OnUserLoginChanged;
            // This also removes the project-object handler that SetActivePropertyPane may have
            // added. Removing a handler that was never attached has no effect.
            DRAVEVIO.Robotics.RobotStudio.ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
            UIManager.Instance.ControllerRemoved -= Instance_ControllerRemoved;
        }
        #endregion

        /// <summary>
        /// This function excutes when jogging ot cartesian position is done.
        /// </summary>
        internal void RefreshTargetPropertiesOnCnvJog()
        {
            // A refresh happens only while the target pane is current and exists. The whole
            // selection is then re-sorted and reshown, with no check of the ribbon button.
            if(ActivePropertyPane == PropertyPaneType.Target && ucModifyTarget != null)
            {
                this.ShowProperties();
            }
        }
    }
}
