/*
 * Keeps the robot pose and an arm-configuration list in step with the station selection. When a
 * single move instruction is selected, the control animates the robot to it, stores any
 * configuration the move reached, and lists alternative configurations so the user can pick and
 * store one. A "> J" button plays forward to the next joint move, and another button switches the
 * selected instruction between linear and joint motion. _MovingToTarget prevents overlapping
 * moves, a new selection during a move cancels it through _Cts, and _MoveFromPresentLocation
 * applies to one move only. DeactivateControl unhooks the station and selection events added by
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using RobotStudio.API.Internal;


namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// edit Robtarget configurations and convert MoveInstructions
    /// </summary>
    public class ucSetConfiguration : UCBase
    {
        #region VARIABLES
        /// <summary>
        /// Replaced by a fresh source at the start of each move sequence, so a Cancel from
        /// SelectedObjects_ObjectAdded reaches only the sequence that is running at that moment.
        /// </summary>
        CancellationTokenSource _Cts = new CancellationTokenSource();

        /// <summary>
        /// Backs m_ConfigurationList: the selection handler uses the list box index to read
        /// ConfigurationDatas, and IsJointTarget chooses between writing a joint target and writing
        /// a robtarget configuration.
        /// </summary>
        PpConfigurationSelectionTools _ConfigurationDatas = new PpConfigurationSelectionTools();

        /// <summary>
        /// Stores the present instruction for configuration inspection and editing
        /// </summary>
        private RsMoveInstruction _SelectedInstruction;

        /// <summary>
        /// Used to block the update of configuration list if it has already been edited.
        /// </summary>
        private bool _BlockUpdate;

        /// <summary>
        /// Used when selection has been made outside animation form
        /// </summary>
        private bool _MoveFromPresentLocation;

        /// <summary>
        /// remenber if a move process is already running
        /// </summary>
        private bool _MovingToTarget;



        /// <summary>
        /// Speed settings indexed by the scroll bar position. AnimatedJumpToMoveInstructionRange
        /// uses the last entry for every intermediate move of a range.
        /// </summary>
        List<IncMoveToSpeedSetting> _MoveSpeedSettingList = new List<IncMoveToSpeedSetting>();
        /// <summary>
        /// Start index into _MoveSpeedSettingList and the initial scroll bar position. If the list
        /// has fewer than five entries, setting the scroll bar Value in the constructor throws, and
        /// the catch there logs it.
        /// </summary>
        private int _SelectedMoveToSpeed = 4;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_SelectedInstruction;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox m_ConfigurationList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button m_Close;
        private System.Windows.Forms.Button m_NextJ;
        private System.Windows.Forms.ToolTip m_ToolTip;
        private System.Windows.Forms.HScrollBar m_AnimationSpeed;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button m_ModifyMotionType;
        #endregion VARIABLES

        #region constructors and Dispose

        /// <summary>
        /// component constructor
        /// </summary>
        public ucSetConfiguration()
        {
            // Any failure here is only logged, and the setup steps after the failing one are
            // skipped.
            try
            {
                InitializeComponent();
                _MoveSpeedSettingList = MoveToHelper.GetMoveToSpeedSettingList();

                this.ControlHeaderText = ResManager.GetString("MENU_PATH_CONFIG_TOOL");


                // Gives the scroll bar a range of 0 to Count-1, so each position is a valid list
                // index. For example, six settings give 0..5. This replaces the Maximum of 4 set
                // in InitializeComponent.
                m_AnimationSpeed.Maximum = _MoveSpeedSettingList.Count - 1;
                m_AnimationSpeed.Value = _SelectedMoveToSpeed;

                // Both subscriptions are removed again in ClearUI, which DeactivateControl calls.
                Station.ActiveStation.ActiveTaskChanged += Stn_ActiveTaskChanged;
                Selection.SelectedObjects.ObjectAdded += SelectedObjects_ObjectAdded;
                _BlockUpdate = false;
                _MoveFromPresentLocation = false;
                AddToolTips();
                _MovingToTarget = false;
                // Acts on whatever is already selected when the control opens. It is async void,
                // so the constructor returns before the move finishes.
                ActivateSelectedInstruction();
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
        }

        /// <summary>
        /// Override DeactivateControl method to Clear UI
        /// </summary>
        public override void DeactivateControl()
        {
            // Drops the selected instruction, the configuration data and the event handlers. The
            // controls keep their current contents.
            ClearUI();
        }

        /// <summary>
        /// Clears UI elements and removes selection event handlers.
        /// </summary>
        private void ClearUI()
        {
            _ConfigurationDatas = null;
            _SelectedInstruction = null;
            Station.ActiveStation.ActiveTaskChanged -= Stn_ActiveTaskChanged;
            Selection.SelectedObjects.ObjectAdded -= SelectedObjects_ObjectAdded;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion constructors and Dispose

        #region event methods
        private void AddToolTips()
        {
            // Clears any earlier tips first, so calling this again leaves only these four.
            m_ToolTip.RemoveAll();
            m_ToolTip.SetToolTip(this.m_ConfigurationList, "List of solutions for Joint Moves, click to select");
            m_ToolTip.SetToolTip(this.m_SelectedInstruction, "Presently selected instruction");
            m_ToolTip.SetToolTip(this.m_NextJ, "Moves the robot to the next Joint move instruction");
            m_ToolTip.SetToolTip(this.m_Close, "Closes the form");
        }

        void m_AnimationSpeed_Scroll(object sender, ScrollEventArgs e)
        {
            // Only the index changes, so the new speed applies from the next move onward and not
            // to a move already running.
            _SelectedMoveToSpeed = m_AnimationSpeed.Value;
        }

        private void m_Close_Click(object sender, EventArgs e)
        {
            UIManager.Instance.CloseRightTWControl();
        }

        private async void m_NextJ_Click(object sender, EventArgs e)
        {
            // Ignored while a move is running, so two animations never drive the robot at the same
            // time.
            if (_SelectedInstruction != null && !_MovingToTarget)
            {
                var path = _SelectedInstruction.GetInternalParentOfType<RsPathProcedure>();
                var nxtMvInstructionIndex = _SelectedInstruction.GetNextMoveInstruction().GetPathMoveInstructionIndex();

                // -1 means there is no following move instruction, so nothing is animated and the
                // configuration list is left as it is.
                if (nxtMvInstructionIndex == -1)
                {
                    return;
                }

                m_ConfigurationList.Items.Clear();

                // Scans forward from the next move instruction for the first joint move. If none
                // is found, EndIndex stays at the next index and only that one instruction is
                // visited. Example: next index 3, with 3 and 4 linear and 5 joint, gives EndIndex
                // 5, so the range 3..5 is played.
                int EndIndex = nxtMvInstructionIndex;
                if (nxtMvInstructionIndex < path.Instructions.Count)
                {
                    for (int i = nxtMvInstructionIndex; i < path.Instructions.Count; i++)
                    {
                        // The type is checked by its display name before the cast, so instructions
                        // that are not moves are skipped.
                        if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                        {
                            if ( ((RsMoveInstruction)path.Instructions[i]).GetMotionType() == MotionType.Joint)
                            {
                                EndIndex = i ;
                                break;
                            }
                        }
                    }
                }

                // EndIndex starts at the next index and only moves forward, so this holds whenever
                // the earlier return was not taken.
                if (EndIndex >= nxtMvInstructionIndex)
                {
                    _MovingToTarget = true;
                    MoveToResult result = await AnimatedJumpToMoveInstructionRange(path, nxtMvInstructionIndex, EndIndex);
                    // Must be reset before the selection changes below. Otherwise
                    // SelectedObjects_ObjectAdded would treat the new selection as an
                    // interruption, cancel, and return instead of filling the configuration list.
                    _MovingToTarget = false;

                    // result.PathIndex holds the index of the instruction whose move did not
                    // complete, and that instruction is the one reported.
                    if (result.MoveFailed)
                    {
                        Selection.SelectedObjects.Clear();
                        _SelectedInstruction = null;
                        m_SelectedInstruction.Text = "";
                        var failMvInstr = (RsMoveInstruction)path.Instructions[result.PathIndex];
                        Helper.OutputLog(LogMessageSeverity.Error, "Move: " + failMvInstr.ToString() + " Failed ");
                    }
                    else
                    {
                        var mvInstruction = (RsMoveInstruction)path.Instructions[EndIndex];
                        // The robot already stands at the end instruction. With this flag set, the
                        // ObjectAdded event raised by the Add below moves from the present pose
                        // instead of replaying the segment from the prior instruction, and it then
                        // rebuilds the configuration list.
                        _MoveFromPresentLocation = true;
                        Selection.SelectedObjects.Clear();
                        Selection.SelectedObjects.Add(mvInstruction);
                        
                    }
                }
            }
        }

        void m_ModifyMotionType_Click(object sender, EventArgs e)
        {
            try
            {
                if (_SelectedInstruction == null)
                {
                    return;
                }

                var parentPath = _SelectedInstruction.GetInternalParentOfType<RsPathProcedure>();
                if (parentPath != null)
                {
                    // The position is captured before the change, so the instruction at the same
                    // place in the path can be selected again afterwards.
                    int selIndex = parentPath.Instructions.IndexOf(_SelectedInstruction);

                    // Only linear and joint moves are switched, each under its own undo step. Any
                    // other motion type is left unchanged, but the selection is still reset below.
                    if (_SelectedInstruction.GetMotionType() == MotionType.Linear)
                    {
                        PPUndo.UndoStepStart("MotionType-> J:");
                        StationHelper.ChangeMotionType(_SelectedInstruction, MotionType.Joint);
                    }
                    else if (_SelectedInstruction.GetMotionType() == MotionType.Joint)
                    {
                        PPUndo.UndoStepStart("MotionType-> L:");
                        StationHelper.ChangeMotionType(_SelectedInstruction, MotionType.Linear);
                    }

                    // Clearing and then re-adding the selection raises ObjectAdded. That handler
                    // sets _SelectedInstruction again, moves from the present pose, and refreshes
                    // the list and the button text for the new motion type.
                    Selection.SelectedObjects.Clear();
                    _SelectedInstruction = null;
                    m_SelectedInstruction.Text = "";
                    m_ConfigurationList.Items.Clear();

                    _MoveFromPresentLocation = true;
                    Selection.SelectedObjects.Add(parentPath.Instructions[selIndex]);
                }
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Warning, ex.Message);
            }
        }


        /// <summary>
        /// Sets the convert button for the given instruction. A joint move can only be converted
        /// when it targets a robtarget. A linear move can always be converted to joint. Null and
        /// all other motion types leave the button disabled.
        /// </summary>
        void UpdateButtonUi(RsMoveInstruction MvInstruction)
        {
            if (MvInstruction == null)
            {
                m_ModifyMotionType.Text = "Convert";
                m_ModifyMotionType.Enabled = false;
                return;
            }

            var mType = MvInstruction.GetMotionType();

            if (mType == MotionType.Joint && MvInstruction.HasToRobTarget())
            {
                m_ModifyMotionType.Text = "Convert to L";
                m_ModifyMotionType.Enabled = true;
            }
            else if(mType == MotionType.Linear)
            {
                m_ModifyMotionType.Text = "Convert to J";
                m_ModifyMotionType.Enabled = true;
            }
            else 
            {
                m_ModifyMotionType.Text = "Convert";
                m_ModifyMotionType.Enabled = false;
            }
        }

        /// <summary>
        /// Selection event is used to invoke jump to position in station
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
            // A selection made during a move only cancels that move. The new selection is not
            // acted on, and the running sequence resets _MovingToTarget when it finishes.
            if (_MovingToTarget)
            {
                // user is changing selection while robot already started move, cancel it
                _Cts.Cancel();
                return;
            }

            // do the move sequence to new selection
            ProjectObject prjObj = Selection.SelectedObjects.SingleSelectedObject as ProjectObject;
            // Only a single selected move instruction starts a move. For any other selection,
            // _SelectedInstruction keeps its previous value, and the button is updated for that
            // value.
            if (prjObj != null && prjObj.TypeDisplayName == "RsMoveInstruction")
            {
                _SelectedInstruction = (RsMoveInstruction)prjObj;
                // Set before the await, so selection events raised during the move take the cancel
                // path above.
                _MovingToTarget = true;
                var result = await MoveToSelectedMoveInstruction(_SelectedInstruction);
                // On failure the selection, the instruction and the label are cleared, so a later
                // list pick or button click has nothing to act on.
                if (result.MoveFailed)
                {
                    Selection.SelectedObjects.Clear();
                    Helper.OutputLog(LogMessageSeverity.Error, "Move: " + _SelectedInstruction.ToString() + " Failed ");
                    _SelectedInstruction = null;
                    m_SelectedInstruction.Text = "";
                }
            }
            // Reset on every path through this handler, including when no move instruction was
            // selected.
            _MovingToTarget = false;
            UpdateButtonUi(_SelectedInstruction);
        }


        /// <summary>
        /// Does the same as the selection handler for the selection present when the control opens.
        /// _MoveFromPresentLocation is forced on, so the first move starts from the robot's current
        /// pose.
        /// </summary>
        private async void ActivateSelectedInstruction()
        {
            ProjectObject prjObj = Selection.SelectedObjects.SingleSelectedObject as ProjectObject;
            if (prjObj != null && prjObj.TypeDisplayName == "RsMoveInstruction")
            {
                _SelectedInstruction = (RsMoveInstruction)prjObj;
                _MovingToTarget = true;
                _MoveFromPresentLocation = true;
                var result = await MoveToSelectedMoveInstruction(_SelectedInstruction);
                _MovingToTarget = false;
                if (result.MoveFailed)
                {
                    Selection.SelectedObjects.Clear();
                    Helper.OutputLog(LogMessageSeverity.Error, "Move: " + _SelectedInstruction.ToString() + " Failed ");
                    _SelectedInstruction = null;
                    m_SelectedInstruction.Text = "";
                }
            }
            UpdateButtonUi(_SelectedInstruction);
        }

        /// <summary>
        /// Moves the robot to the start of a move instruction
        /// </summary>
        /// <param name="MvInstruction"></param>
        /// <returns></returns>
        private async Task<bool> MoveToSelectedMoveInstructionX(RsMoveInstruction MvInstruction)
        {
            bool result = false;
            _ConfigurationDatas.Clear();
            m_ConfigurationList.Items.Clear();
            m_SelectedInstruction.Text = _SelectedInstruction.ToString();

            // A fresh source, so a cancel from an earlier sequence does not stop this one.
            _Cts = new System.Threading.CancellationTokenSource();

            var mResult = await MoveToInstruction(MvInstruction, _Cts.Token, _MoveSpeedSettingList[_SelectedMoveToSpeed], _MoveFromPresentLocation);

            if (mResult.MoveToResultEnd.Complete)
            {
                this.UpdateConfigurationList(_SelectedInstruction);
                result = true;
            }

            // The flag is cleared whatever the outcome, so it affects only this one move.
            this._MoveFromPresentLocation = false;
            return result;
        }

     


        /// <summary>
        /// Updates the Configuration List for selected instruction
        /// </summary>
        /// <param name="MvInstruction"></param>
        private async void UpdateConfigurationList(RsMoveInstruction MvInstruction)
        {
            try
            {
                var activeTask = MvInstruction.GetInternalParentOfType<RsTask>();

                if (MvInstruction.HasToRobTarget() && MvInstruction.GetMotionType() == MotionType.Joint)
                {

                    var configDatas = await activeTask.Mechanism.GetAllConfigurationsAsync(MvInstruction);

                    if (configDatas != null && configDatas.Length > 0)
                    {
                        var actTarget = MvInstruction.GetToTarget();
                        var actConfiguration = activeTask.Mechanism.GetConfiguration();
                        //if MoveInstruction is moveJ or if previous instructions has the
                        //required configuration, then show selections in the tree view.
                        var priorMoveInstruction = MvInstruction.GetPriorMoveInstruction();
                        // The reference configuration comes from the prior move: its robtarget
                        // configuration, or the configuration computed from its joint-target
                        // values. With no prior move, the mechanism's current configuration is
                        // kept.
                        if (priorMoveInstruction != null && priorMoveInstruction.HasToRobTarget())
                        {
                            actConfiguration = priorMoveInstruction.GetToTarget().RobTarget.ConfigurationData;
                        }
                        else if (priorMoveInstruction != null)
                        {
                            // prio mv is a jointarget move, then use its joints to determine previous configurations
                            var priorJoints = priorMoveInstruction.GetToJointTarget().GetJointValues(activeTask.Mechanism);
                            actConfiguration = activeTask.Mechanism.GetConfiguration(priorJoints);
                        }
                        // Arguments: all solutions, the configuration stored on the target, the
                        // reference configuration computed above, and the target name used for the
                        // list.
                        _ConfigurationDatas = new PpConfigurationSelectionTools(configDatas, actTarget.RobTarget.ConfigurationData, actConfiguration, actTarget.Name);

                        var configStrs = _ConfigurationDatas.GetSolutionList();
                        // Suppresses the selection handler while the list is refilled and its
                        // initial index is set. Without it, setting SelectedIndex would animate
                        // the robot and write that configuration back.
                        _BlockUpdate = true;
                        m_ConfigurationList.Items.Clear();
                        m_ConfigurationList.Items.AddRange(configStrs.ToArray());
                        m_ConfigurationList.SelectedIndex = _ConfigurationDatas.IndexInitialConfig;
                        _BlockUpdate = false;
                    }
                }
                else
                {
                    // This branch shows information only. It does not rebuild _ConfigurationDatas.
                    if (MvInstruction.HasToRobTarget())
                    {
                        m_ConfigurationList.Items.Clear();

                        var rs = MvInstruction.Reachable;
                        m_ConfigurationList.Items.Add(rs.ToString());
                        foreach (var t in MvInstruction.GetAllTargets())
                        {
                            m_ConfigurationList.Items.Add(t.Name + "  " + t.RobTarget.ConfigurationData.ToString());
                        }

                    
                    }
                    else
                    {

                        // Uses the overload without the instruction, because a joint target gives
                        // no robtarget to solve for.
                        var configDatas = await activeTask.Mechanism.GetAllConfigurationsAsync();


                        if (configDatas != null && configDatas.Length > 0)
                        {
                            var jointTarget = MvInstruction.GetToJointTarget();
                            var actConfiguration = activeTask.Mechanism.GetConfiguration();
                            //if MoveInstruction is moveJ or if previous instructions has the
                            //required configuration, then show selections in the tree view.
                            var priorMoveInstruction = MvInstruction.GetPriorMoveInstruction();
                            if (priorMoveInstruction != null && priorMoveInstruction.HasToRobTarget())
                            {
                                actConfiguration = priorMoveInstruction.GetToTarget().RobTarget.ConfigurationData;
                            }
                            // The second argument is the mechanism's current configuration, where
                            // the robtarget branch passes the target's stored configuration.
                            // IsJointTarget then makes a pick write joint values instead of a
                            // configuration.
                            _ConfigurationDatas = new PpConfigurationSelectionTools(configDatas, activeTask.Mechanism.GetConfiguration(), actConfiguration, jointTarget.Name);
                            _ConfigurationDatas.IsJointTarget = true;

                            var configStrs = _ConfigurationDatas.GetSolutionList();
                            _BlockUpdate = true;
                            m_ConfigurationList.Items.Clear();
                            m_ConfigurationList.Items.AddRange(configStrs.ToArray());
                            m_ConfigurationList.SelectedIndex = _ConfigurationDatas.IndexInitialConfig;
                            _BlockUpdate = false;
                        }
                    }
                }               
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
        }

        /// <summary>
        /// Update Instruction configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void m_ConfigurationList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when the list is being filled by code, when there are no solutions, or when
            // nothing is selected.
            if (_BlockUpdate || _ConfigurationDatas.ConfigurationDatas.Count == 0 || m_ConfigurationList.SelectedIndex < 0)
            {
                return;
            }

            // Disabled during the animation, so a second pick cannot start another move.
            m_ConfigurationList.Enabled = false;

            // The code reads ConfigurationDatas with the list box index, so the entries from
            // GetSolutionList are expected to match it one to one.
            var confData = _ConfigurationDatas.ConfigurationDatas[m_ConfigurationList.SelectedIndex].ConfigurationData;
            var confJoints = confData.GetJointValues();

            var task = Station.ActiveStation?.ActiveTask;
            if (task != null && confJoints != null)
            {
                var ok = await MoveToHelper.AnimateRobotJointMoveRS(task.Mechanism, confData.GetJointValues(), 10, false);
                // The stored data changes only when the animation succeeded. A joint target gets
                // the picked joint values, and a robtarget gets the configuration. Each write
                // opens its own undo step.
                if (ok && _ConfigurationDatas.IsJointTarget)
                {
                    RobotAxisValues jtgVal = new RobotAxisValues(confData.GetJointValues());
                    var tg = _SelectedInstruction.GetToJointTarget();

                    PPUndo.UndoStepStart("Updated JointTarget:");
                    PathEditingHelper.UpdateRsJointTarget(tg, task.Mechanism, jtgVal);
                    
                }
                else if (ok)
                {
                    ConfigurationStatus newState;
                    // The status written depends on the motion type: StbsaSwitchOn for joint moves
                    // and OnlyShapeSwitch for all other types.
                    if (_SelectedInstruction.GetMotionType()== MotionType.Joint)
                    {
                        newState = ConfigurationStatus.StbsaSwitchOn;
                    }
                    else
                    {
                        newState = ConfigurationStatus.OnlyShapeSwitch;
                    }
                    PPUndo.UndoStepStart("Updated Configuration:");
                    MoveToHelper.SetToPointConfiguration(_SelectedInstruction, confData, newState);
                }
            }

            m_ConfigurationList.Enabled = true;
        }

        /// <summary>
        /// Subscribed in the constructor and removed in ClearUI. The body is empty, so a change of
        /// active task has no effect on this control.
        /// </summary>
        void Stn_ActiveTaskChanged(object sender, ProjectObjectPropertyChangedEventArgs e)
        {
        }

        void ActivateTaskEvents(RsTask task)
        {

        }

        void DeactivateTaskEvents(RsTask task)
        {

        }

        /// <summary>
        /// Does a jump to selected position and update Robtarget configuration if robtarget structure is fine
        /// </summary>
        /// <param name="MvInstruction"></param>
        /// <returns></returns>
        private async Task<MoveToResult> MoveToSelectedMoveInstruction(RsMoveInstruction MvInstruction)
        {
            MoveToResult result = new MoveToResult();
            _ConfigurationDatas.Clear();
            m_ConfigurationList.Items.Clear();
            // Reads _SelectedInstruction rather than the parameter. Both callers pass
            // _SelectedInstruction, so the two are the same.
            m_SelectedInstruction.Text = _SelectedInstruction.ToString();

            _Cts = new System.Threading.CancellationTokenSource();

            var mResult = await MoveToInstruction(MvInstruction, _Cts.Token, _MoveSpeedSettingList[_SelectedMoveToSpeed], _MoveFromPresentLocation);

            if (mResult.MoveToResultEnd.Complete)
            {
                // Not awaited, so this method returns while the list is still being filled.
                this.UpdateConfigurationList(_SelectedInstruction);
                result = mResult.MoveToResultEnd;
            }
            else
            {
                result.PathIndex = MvInstruction.GetPathMoveInstructionIndex();
                result.MoveFailed = true;
            }

            // Cleared on both outcomes, so the present-location start applies to this move only.
            this._MoveFromPresentLocation = false;
            return result;
        }

        /// <summary>
        /// Plays every move instruction in the inclusive range in path order and skips instructions
        /// that are not moves. Intermediate moves use the last speed setting and the final move
        /// uses the user's choice. Example: a range of 3..5 plays 3 and 4 with the last setting and
        /// 5 with the selected one. If no move runs, a new MoveToResult is returned.
        /// </summary>
        private async Task<MoveToResult> AnimatedJumpToMoveInstructionRange(RsPathProcedure path, int StartIndex, int EndIndex)
        {
            MoveToResult result = new MoveToResult();

            _Cts = new System.Threading.CancellationTokenSource();


            for (int i = StartIndex; i <= EndIndex; i++)
            {
                if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                {
                    var speed = (i == EndIndex) ? _MoveSpeedSettingList[_SelectedMoveToSpeed] : _MoveSpeedSettingList[_MoveSpeedSettingList.Count - 1];
                    var moveInst = (RsMoveInstruction)path.Instructions[i];

                    // MoveFromPresentLocation is false, so each move first jumps to the end of its
                    // prior move before the animated segment.
                    var mResult = await MoveToInstruction(moveInst, _Cts.Token, speed, false);

                    if (mResult.MoveToResultEnd.Complete)
                    {
                        result = mResult.MoveToResultEnd;
                    }
                    else
                    {
                        // Stops at the first move that does not complete and records its index for
                        // the caller's error message.
                        result.PathIndex = i;
                        result.MoveFailed = true;
                        break;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Check if single selection is Move instrucion that uses RobTarget
        /// </summary>
        /// <param name="ActPath"></param>
        /// <param name="StartIndex"></param>
        /// <returns></returns>
        private bool IsSingleSelectionRsTargetMoveInstructionFromActivePath(RsPathProcedure ActPath, out int StartIndex)
        {
            StartIndex = Int32.MaxValue;
            ProjectObject prjObj = Selection.SelectedObjects.SingleSelectedObject as ProjectObject;
            if (prjObj != null && prjObj.TypeDisplayName == "RsMoveInstruction")
            {
                var mv = (RsMoveInstruction)prjObj;
                StartIndex = mv.GetPathMoveInstructionIndex();


                var parent = mv.GetInternalParentOfType<RsPathProcedure>();
                return (ActPath == parent && mv.HasToRobTarget());
            }
            return false;
        }

        /// <summary>
        /// Check single selected instruction belongs to Active Path
        /// </summary>
        /// <param name="ActPath"></param>
        /// <returns></returns>
        private bool IsSingleSelectionMoveInstructionFromActivePath(RsPathProcedure ActPath, out int StartIndex)
        {
            StartIndex = Int32.MaxValue;
            ProjectObject prjObj = Selection.SelectedObjects.SingleSelectedObject as ProjectObject;
            if (prjObj != null && prjObj.TypeDisplayName == "RsMoveInstruction")
            {
                var mv = (RsMoveInstruction)prjObj;
                StartIndex = mv.GetPathMoveInstructionIndex();


                var parent = mv.GetInternalParentOfType<RsPathProcedure>();
                return (ActPath == parent);
            }
            return false;
        }

        /// <summary>
        /// Moves the robot to the end point of a move instruction, starting from the prior move instruction if requested
        /// </summary>
        /// <param name="mv"></param>
        /// <param name="Token"></param>
        /// <param name="SpeedSetting"></param>
        /// <param name="MoveFromPresentLocation"></param>
        /// <returns></returns>
        private async Task<SegmentMoveResult> MoveToInstruction(RsMoveInstruction mv, CancellationToken Token, IncMoveToSpeedSetting SpeedSetting, bool MoveFromPresentLocation)
        {
            SegmentMoveResult result = new SegmentMoveResult();

            try
            {
                RsMoveInstruction priorMv = null;
                // With MoveFromPresentLocation set, priorMv stays null and the robot jumps
                // straight from its current pose.
                if (!MoveFromPresentLocation)
                {
                    priorMv = mv.GetPriorMoveInstruction();
                }

                if (priorMv != null)
                {
                    // move to prior MoveInstruction endpoint before animated move
                    result.MoveToResultStart = await MoveToHelper.JumpToMoveAsync(priorMv, Token, MoveToHelper.GetFastMoveToSpeedSetting());

                    if (mv.GetMotionType() == MotionType.Joint)
                    {            
                        result.MoveToResultEnd = await MoveToHelper.JumpToMoveAsync(mv, Token, SpeedSetting);
                    }
                    else
                    {
                        result.MoveToResultEnd = await MoveToHelper.MoveToCircLinAsync(mv, Token, SpeedSetting);
                    }
                }
                else // no prior position, jump directly
                {
                    result.MoveToResultEnd = await MoveToHelper.JumpToMoveAsync(mv, Token, SpeedSetting);
                }

                if (result.MoveToResultEnd.Complete)
                {
                    // Checked first, so an undo step is opened only when a configuration write
                    // actually follows.
                    if (mv.ConfigurationAndOrStatusNeedToBeUpdated(result.MoveToResultEnd.ConfigData, ConfigurationStatus.StbsaSwitchOn))
                    {
                        PPUndo.UndoStepStart("Updated Configuration:");
                        MoveToHelper.SetToPointConfiguration(mv, result.MoveToResultEnd.ConfigData, ConfigurationStatus.StbsaSwitchOn);
                    }
                }
                else
                {
                    // Callers test Complete, but this flag is also set so that code reading
                    // MoveFailed sees the failure.
                    result.MoveToResultEnd.MoveFailed = true;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return result;
        }

        #endregion event methods

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_SelectedInstruction = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_ConfigurationList = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_Close = new System.Windows.Forms.Button();
            this.m_NextJ = new System.Windows.Forms.Button();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_AnimationSpeed = new System.Windows.Forms.HScrollBar();
            this.label3 = new System.Windows.Forms.Label();
            this.m_ModifyMotionType = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_SelectedInstruction
            // 
            this.m_SelectedInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SelectedInstruction.BackColor = System.Drawing.SystemColors.Window;
            this.m_SelectedInstruction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_SelectedInstruction.Location = new System.Drawing.Point(6, 25);
            this.m_SelectedInstruction.Name = "m_SelectedInstruction";
            this.m_SelectedInstruction.Size = new System.Drawing.Size(256, 20);
            this.m_SelectedInstruction.TabIndex = 41;
            this.m_SelectedInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 40;
            this.label1.Text = "Selected Instruction";
            // 
            // m_ConfigurationList
            // 
            this.m_ConfigurationList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ConfigurationList.FormattingEnabled = true;
            this.m_ConfigurationList.Location = new System.Drawing.Point(3, 72);
            this.m_ConfigurationList.Name = "m_ConfigurationList";
            this.m_ConfigurationList.ScrollAlwaysVisible = true;
            this.m_ConfigurationList.Size = new System.Drawing.Size(256, 225);
            this.m_ConfigurationList.TabIndex = 43;
            this.m_ConfigurationList.SelectedIndexChanged += new System.EventHandler(this.m_ConfigurationList_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 13);
            this.label2.TabIndex = 44;
            this.label2.Text = "Cfx  Cf1 : Cf4  Axis5  Cf6";
            // 
            // m_Close
            // 
            this.m_Close.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Close.Location = new System.Drawing.Point(182, 372);
            this.m_Close.Name = "m_Close";
            this.m_Close.Size = new System.Drawing.Size(77, 26);
            this.m_Close.TabIndex = 45;
            this.m_Close.Text = "Close";
            this.m_Close.UseVisualStyleBackColor = true;
            this.m_Close.Click += new System.EventHandler(this.m_Close_Click);
            // 
            // m_NextJ
            // 
            this.m_NextJ.Location = new System.Drawing.Point(3, 372);
            this.m_NextJ.Name = "m_NextJ";
            this.m_NextJ.Size = new System.Drawing.Size(77, 26);
            this.m_NextJ.TabIndex = 46;
            this.m_NextJ.Text = "> J";
            this.m_NextJ.UseVisualStyleBackColor = true;
            this.m_NextJ.Click += new System.EventHandler(this.m_NextJ_Click);
            // 
            // m_AnimationSpeed
            // 
            this.m_AnimationSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AnimationSpeed.LargeChange = 1;
            this.m_AnimationSpeed.Location = new System.Drawing.Point(4, 313);
            this.m_AnimationSpeed.Maximum = 4;
            this.m_AnimationSpeed.Name = "m_AnimationSpeed";
            this.m_AnimationSpeed.Size = new System.Drawing.Size(255, 19);
            this.m_AnimationSpeed.TabIndex = 47;
            this.m_AnimationSpeed.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_AnimationSpeed_Scroll);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 300);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 48;
            this.label3.Text = "Animation Speed";
            // 
            // m_ModifyMotionType
            // 
            this.m_ModifyMotionType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ModifyMotionType.Location = new System.Drawing.Point(3, 340);
            this.m_ModifyMotionType.Name = "m_ModifyMotionType";
            this.m_ModifyMotionType.Size = new System.Drawing.Size(256, 26);
            this.m_ModifyMotionType.TabIndex = 49;
            this.m_ModifyMotionType.Text = "Convert To Move J";
            this.m_ModifyMotionType.UseVisualStyleBackColor = true;
            this.m_ModifyMotionType.Click += new System.EventHandler(this.m_ModifyMotionType_Click);
            // 
            // ucSetConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ModifyMotionType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_AnimationSpeed);
            this.Controls.Add(this.m_NextJ);
            this.Controls.Add(this.m_Close);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_ConfigurationList);
            this.Controls.Add(this.m_SelectedInstruction);
            this.Controls.Add(this.label1);
            this.Name = "ucSetConfiguration";
            this.Size = new System.Drawing.Size(265, 482);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
