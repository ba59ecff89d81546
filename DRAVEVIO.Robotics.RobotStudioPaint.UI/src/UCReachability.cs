/*
 * Gathers the objects the user has selected, or the active task if the selection does not fit,
 * finds the move instruction that leads to each robot or joint target, and stores each target's
 * reachability status as text in a dictionary shown by a hosted result view. The constructor fills
 * the selection, computes the statuses and hands the dictionary to the view before it subscribes
 * to any event. After that, target and conveyor changes update entries, and a login change can
 * close the window. A change of active task clears the results and stops all listening.
 */
using DRAVEVIO.Robotics.RobotStudio;

using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS.BusinessLogic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class UCReachability : UCBase
    {
        /// <summary>
        /// Result view hosted in controlHost; created once in the constructor and passed every
        /// dictionary update through InitUI or RefreshUI.
        /// </summary>
        private readonly TargetValidatorResult targetValidatorResult;
        private IContainer components;

        private Panel panel1;
        private Button btnClose;
        private System.Windows.Forms.Integration.ElementHost controlHost;
        /// <summary>
        /// Keys are robot or joint targets and values are the text of an instruction's Reachable
        /// value; a target checked twice keeps only the latest status.
        /// </summary>
        private Dictionary<ProjectObject, string> dictionaryReachErrors = new Dictionary<ProjectObject, string>();
        /// <summary>
        /// Filled only by UpdateSelectedObjects and cleared when the active task changes.
        /// </summary>
        private List<ProjectObject> selectedObjects = new List<ProjectObject>();

        #region Functional Methods

        public UCReachability()
        {
            InitializeComponent();
            // Base header without a selection suffix; UpdateSelectedObjects may replace it with
            // one that names the selection.
            ControlHeaderText = ResManager.GetString("HEADER_TXT_TARGETREACHABILITY") + PaintStation.Instance.ActiveController.Name;
            targetValidatorResult = new TargetValidatorResult();
            targetValidatorResult.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            targetValidatorResult.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // The view must be attached before InitUI, because InitUI passes the computed
            // dictionary to it.
            controlHost.Child = targetValidatorResult;
            InitUI();
            ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(Project_ProjectObjectChanged);
            UASManager.Instance.Model.OnUserLoginChanged += new UserLoginChanged(UAS_OnUserLoginChanged);
            Station.ActiveStation.ActiveTaskChanged += Station_ActiveTaskChanged;
            btnClose.Text = ResManager.GetString("BTN_CLOSE");
            BackColor = UIHelper.GetBackGroundColor();
        }

        private void InitUI()
        {
            UpdateSelectedObjects();
            CheckReachability();
            targetValidatorResult.InitUI(dictionaryReachErrors);
        }

        /// <summary>
        /// The selection is taken only when every item is of one single kind: tasks, path
        /// procedures, instructions or targets. For example, two targets plus a path procedure
        /// match no branch, so the active task is used and the header stays unchanged.
        /// </summary>
        private void UpdateSelectedObjects()
        {
            if (Selection.SelectedObjects.Count > 0)
            {
                if (Selection.SelectedObjects.OfType<RsTask>().Count() == Selection.SelectedObjects.Count)
                    selectedObjects.AddRange(Selection.SelectedObjects.Cast<ProjectObject>());
                else if (Selection.SelectedObjects.OfType<RsPathProcedure>().Count() == Selection.SelectedObjects.Count)
                    selectedObjects.AddRange(Selection.SelectedObjects.Cast<ProjectObject>());
                else if (Selection.SelectedObjects.OfType<RsInstruction>().Count() == Selection.SelectedObjects.Count)
                    selectedObjects.AddRange(Selection.SelectedObjects.Cast<ProjectObject>());
                else if (Selection.SelectedObjects.OfType<RsTarget>().Count() == Selection.SelectedObjects.Count)
                    selectedObjects.AddRange(Selection.SelectedObjects.Cast<ProjectObject>());

                if (selectedObjects.Count > 0)
                {
                    // One item shows its display name; several show the multiple-selection text
                    // instead.
                    if (selectedObjects.Count == 1)
                        ControlHeaderText = ResManager.GetString("HEADER_TXT_TARGETREACHABILITY") + PaintStation.Instance.ActiveController.Name + " : " + Selection.SelectedObjects.Cast<ProjectObject>().First().DisplayName;
                    else
                        ControlHeaderText = ResManager.GetString("HEADER_TXT_TARGETREACHABILITY") + PaintStation.Instance.ActiveController.Name + " : " + ResManager.GetString("PROPERTIES_MULTIPLE_SELECTION");
                }
                else
                    selectedObjects.Add(PaintStation.Instance.ActiveTask.Task);
            }
            else
                selectedObjects.Add(PaintStation.Instance.ActiveTask.Task);
        }

        /// <summary>
        /// Only detaches handlers; the view and dictionary keep their current contents.
        /// </summary>
        public override void DeactivateControl()
        {
            UnSubscribeEvents();
        }

        #endregion

        #region Events

        private void UAS_OnUserLoginChanged()
        {
            UpdateUASAccess();
        }

        /// <summary>
        /// The view is reset to a new empty dictionary and all handlers, this one included, are
        /// detached, so the view stays empty for the life of this control.
        /// </summary>
        private void Station_ActiveTaskChanged(object sender, ProjectObjectPropertyChangedEventArgs e)
        {
            selectedObjects.Clear();
            dictionaryReachErrors = new Dictionary<ProjectObject, string>();
            targetValidatorResult.InitUI(dictionaryReachErrors);
            UnSubscribeEvents();
        }

        private void UnSubscribeEvents()
        {
            UASManager.Instance.Model.OnUserLoginChanged -= new UserLoginChanged(UAS_OnUserLoginChanged);
            ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(Project_ProjectObjectChanged);
            // The station handler can only be detached while a station is active.
            if (Station.ActiveStation != null)
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation.ActiveTaskChanged -= new ProjectObjectPropertyChangedEventHandler(Station_ActiveTaskChanged);
            }
            if (targetValidatorResult != null)
            {
                targetValidatorResult.UnSubscribe();
            }
        }

        /// <summary>
        /// The window stays open as long as the current user's function list holds the reachability
        /// entry; only the login handler is detached before closing.
        /// </summary>
        private void UpdateUASAccess()
        {
            // if not allowed then close
            if (UASManager.Instance.GetFunctionListForUser().FindFunctionByID("Rbn_Reachability_ID") == null)
            {
                UASManager.Instance.Model.OnUserLoginChanged -= new UserLoginChanged(UAS_OnUserLoginChanged);
                CloseWindow();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Dispatches on runtime type. Null entries are skipped, and an instruction that is not a
        /// move instruction adds nothing. For robot and joint targets, only the first referencing
        /// instruction is checked.
        /// </summary>
        private void CheckReachability()
        {
            foreach (ProjectObject robObj in selectedObjects)
            {
                if (robObj != null)
                {
                    if (robObj is RsPathProcedure)
                        CheckReachProcedure(robObj as RsPathProcedure);
                    else if (robObj is RsMoveInstruction)
                        CheckReachInstruction(robObj as RsMoveInstruction);
                    else if (robObj is RsTarget)
                    {
                        // A target that no instruction references gets no entry.
                        RsInstruction instruct = (robObj as RsTarget).RobTarget.GetReferencingInstructions().FirstOrDefault();
                        if (instruct != null)
                            CheckReachInstruction(instruct);
                    }
                    else if (robObj is RsJointTarget)
                    {
                        RsInstruction instruct = (robObj as RsJointTarget).GetReferencingInstructions().FirstOrDefault();
                        if (instruct != null)
                            CheckReachInstruction(instruct);
                    }
                    else if (robObj is RsTask)
                    {
                        RsTask task = robObj as RsTask;
                        CheckReachTask(task);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Takes a ProjectObject so callers can pass any instruction; non-move instructions return
        /// without an entry. The robot target is used when present, otherwise the joint target.
        /// Removing before adding replaces an existing key instead of making Add throw on a
        /// duplicate.
        /// </summary>
        private void CheckReachInstruction(ProjectObject selectedObj)
        {
            RsMoveInstruction moveInstruct = selectedObj as RsMoveInstruction;
            if (moveInstruct == null)
                return;
            RsRobTarget target = moveInstruct.GetToRobTarget();
            RsJointTarget jointTarget = moveInstruct.GetToJointTarget();

            if (target != null)
            {
                if (dictionaryReachErrors.ContainsKey(target))
                    dictionaryReachErrors.Remove(target);
                dictionaryReachErrors.Add(target, moveInstruct.Reachable.ToString());
            }
            else if (jointTarget != null)
            {
                if (dictionaryReachErrors.ContainsKey(jointTarget))
                    dictionaryReachErrors.Remove(jointTarget);
                dictionaryReachErrors.Add(jointTarget, moveInstruct.Reachable.ToString());
            }
        }

        /// <summary>
        /// Only move instructions in the procedure add entries; other instructions are skipped.
        /// </summary>
        private void CheckReachProcedure(RsPathProcedure pathProc)
        {
            foreach (RsInstruction instruct in pathProc.Instructions)
            {
                if (instruct is RsMoveInstruction)
                    CheckReachInstruction(instruct);
            }
        }

        /// <summary>
        /// Checks every target of the task, using the same first-referencing-instruction rule as a
        /// single selected target.
        /// </summary>
        private void CheckReachTask(RsTask task)
        {
            foreach (RsTarget target in task.Targets)
            {
                RsInstruction instruct = target.RobTarget.GetReferencingInstructions().FirstOrDefault();
                if (instruct != null)
                    CheckReachInstruction(instruct);
            }
        }


        #region Checking Target Existence

        /// <summary>
        /// A target whose Parent is null is treated as removed: its entry is dropped and the view
        /// is rebuilt with InitUI. A target that still has a parent is rechecked only if it is
        /// already listed, and targets not yet in the dictionary are ignored. When a conveyor
        /// update finishes, the whole selection is checked again. This overwrites matching entries
        /// but does not remove any.
        /// </summary>
        private void Project_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is RsTarget)
            {
                RsTarget target = e.ChangedObject as RsTarget;
                if (target.Parent == null)
                {
                    if (dictionaryReachErrors.ContainsKey(target.RobTarget))
                        dictionaryReachErrors.Remove(target.RobTarget);
                    targetValidatorResult.InitUI(dictionaryReachErrors);
                }
                else
                {
                    if (dictionaryReachErrors.ContainsKey(target.RobTarget))
                    {
                        RsInstruction instruct = target.RobTarget.GetReferencingInstructions().FirstOrDefault();
                        if (instruct != null)
                        {
                            CheckReachInstruction(instruct);
                        }
                        targetValidatorResult.RefreshUI(dictionaryReachErrors);
                    }
                }
            }
            else if (e.ChangedObject is ConveyorObject && e.ChangeType == ProjectObjectChangeType.UpdateFinished)
            {
                CheckReachability();
                targetValidatorResult.RefreshUI(dictionaryReachErrors);
            }
        }

        #endregion

        /// <summary>
        /// Handlers are detached before the window closes, so no event reaches a closed control.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            UnSubscribeEvents();
            CloseWindow();
        }

        /// <summary>
        /// Disposes the designer components container only when disposing is true, then defers to
        /// the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new Panel();
            btnClose = new Button();
            controlHost = new System.Windows.Forms.Integration.ElementHost();
            panel1.SuspendLayout();
            SuspendLayout();
            panel1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            panel1.Controls.Add(controlHost);
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(324, 334);
            panel1.TabIndex = 0;
            btnClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnClose.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnClose.Location = new Point(247, 341);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 1;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            controlHost.Dock = System.Windows.Forms.DockStyle.Fill;
            controlHost.Location = new Point(0, 0);
            controlHost.Name = "controlHost";
            controlHost.Size = new Size(324, 334);
            controlHost.TabIndex = 0;
            controlHost.Text = "elementHost1";
            controlHost.Child = null;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnClose);
            Controls.Add(panel1);
            Name = "UCReachability";
            Size = new Size(325, 381);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
