using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Utility that automatically moves the Feed position of the 
    /// active conveyor to the active target.
    /// </summary>
    class ViewConveyorAtTarget
    {
        private static bool _enabled;
        private static bool _forceUpdate;
        private static ProjectObject _currentTarget;
        private static bool _jumpToBlocked = false;
        private static HashSet<ProjectObject> _movedObjects = new HashSet<ProjectObject>();
        internal static bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Returning on an unchanged value keeps handlers from being subscribed twice or
                // unsubscribed when not subscribed.
                if (_enabled == value)
                    return;

                _enabled = value;
                if (_enabled)
                {
                    // -Force an update when starting - always jump to the world position.
                    _forceUpdate = true;
                    // -Subscribe to the events needed.                    
                    Subscribe();
                    // -Check if a target or move instruction is already selected.  If so
                    // we will want to jump to its conveyor position immediately.
                    _currentTarget = Selection.SelectedObjects.SingleSelectedObject as ProjectObject;
                    // -Show a notification so the user knows the utility is running.
                    DocumentWindow graphicWindow = UIEnvironment.Windows.OfType<DocumentWindow>().FirstOrDefault(w => w.GetType().Name == "GraphicWindow");
                    UIEnvironment.ShowNotificationArea(Properties.RibbonImages.information2, ResManager.GetString("ACTIVE_CONVEYOR_AT_TARGET"), null, "ViewConveyorAtTarget", graphicWindow);
                }
                else
                {
                    // On switch-off, the current target is replaced by the active task's joint
                    // target when one exists.
                    if (PaintStation.Instance.ActiveTask.JointTgt != null)
                        _currentTarget = PaintStation.Instance.ActiveTask.JointTgt;
                    _movedObjects.Clear();
                    Unsubscribe();
                    UIEnvironment.HideNotificationArea();
                }
            }
        }
        public static void Subscribe()
        {
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
            Project.ActiveProjectChanged += Project_ActiveProjectChanged;
            Selection.SelectedObjects.ObjectAdded += Selection_ObjectAdded;
            System.Windows.Forms.Application.Idle += Application_Idle;
        }
        public static void Unsubscribe()
        {
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
            Project.ActiveProjectChanged -= Project_ActiveProjectChanged;
            Selection.SelectedObjects.ObjectAdded -= Selection_ObjectAdded;
            System.Windows.Forms.Application.Idle -= Application_Idle;
        }
        private static void Project_ActiveProjectChanged(object sender, EventArgs e)
        {
            // -When we switch the active project we want to end the command.
            Enabled = false;
        }
        /// <summary>
        /// This is async void, so any exception has to be caught here. Nothing awaits the handler
        /// to observe it.
        /// </summary>
        private static async void Selection_ObjectAdded(object sender, SelectionEventArgs e)
        {
            if (e.SelectionObject is RsTarget || e.SelectionObject is RsMoveInstruction)
            {
                _currentTarget = e.SelectionObject as ProjectObject;
                _forceUpdate = true;
                // Do not set the conveyor when simulation is running
                if (Simulator.State == SimulationState.Running || Simulator.State == SimulationState.Paused)
                    return;
                if (_jumpToBlocked)
                    return;
                try
                {
                    // The handler can still run after the utility is switched off, so it detaches
                    // itself and does nothing.
                    if (!Enabled) // to be on the safe-side check if we are allowed to run, and still subscribing
                    {
                        Unsubscribe();
                        return;
                    }
                    await Update();
                }
                catch (Exception ex)
                {
                    Diagnostics.ApplicationLogger.LogExceptionOnce(ex);
                }
            }
        }
        private static void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            ProjectObject changedObject = e.ChangedObject;
            bool doUpdate = false;
            switch (e.ChangeType)
            {
                case ProjectObjectChangeType.Changed:
                    // -Store objects that are different in some way.
                    doUpdate =  changedObject is RsTarget  || changedObject is RsRobTarget 
                                || changedObject is RsWorkObject || changedObject is RsToolData || changedObject is Mechanism 
                                || changedObject is RsJointTarget || changedObject is ConveyorObject;
                    break;
                case ProjectObjectChangeType.Selected:
                    doUpdate = changedObject is RsRobTarget;
                    break;
            }
            // Recording any relevant change makes the set non-empty, which lets the next idle pass
            // jump again. The set holds each object once.
            if (doUpdate && !_movedObjects.Contains(changedObject))
            {
                _movedObjects.Add(changedObject);
            }
            // -If the active target is removed then we forget it.
            if (changedObject == _currentTarget && e.ChangeType == ProjectObjectChangeType.Removed)
                _currentTarget = null;
        }
        private static async void Application_Idle(object sender, EventArgs e)
        {
            if (Project.ActiveProject == null)
                return;
            if (_currentTarget == null)
                return;
            // The idle pass only jogs when something changed since the last jump or a jump was
            // forced.
            if (_movedObjects.Count == 0 && !_forceUpdate)
                return;
            // -If the target has gone out of scope then we exit the command 
            if (_currentTarget.ContainingProject != Project.ActiveProject)
            {
                // A target from a project that is no longer active is dropped, so no jog is
                // attempted against it.
                _currentTarget = null;
                return;
            }
            // Do not set the conveyor when simulation is running
            if (Simulator.State == SimulationState.Running || Simulator.State == SimulationState.Paused)
                return;
            if (_jumpToBlocked)
                return;
            try
            {
                await Update();
            }
            catch (Exception ex)
            {
                Diagnostics.ApplicationLogger.LogExceptionOnce(ex);
            }
        }
        private static void JogConveyor(RsTarget target)
        {

            try
            {
                // The flag makes selection and idle handlers return early while a jog is in
                // progress, so a selection made during the jog cannot start a second one. The
                // finally block always clears it again.
                _jumpToBlocked = true;
                _forceUpdate = false;
                // A fresh set is assigned rather than cleared, so changes recorded before this jog
                // count as handled. Only later changes can trigger another idle update.
                _movedObjects = new HashSet<ProjectObject>();
                // All conveyor moves from one jump sit in a single undo step. EndUndoStep in the
                // finally block closes it on every path, including the early returns below.
                Project.UndoContext.BeginUndoStep("Rbn_View_Conveyor_At_Target_ID");
                // -Get the controller id from the target
                String controllerID = target.Parent.Parent.UniqueId;
                PaintController ctrl = PaintStation.Instance.Controllers.GetBaseObjectByID(controllerID) as PaintController;
                if (ctrl == null)
                    return;

                // -Load the conveyor records if the data is missing.
                if (ctrl.ConveyorData == null)
                    ctrl.GetConveyorRecordsForController();

                // -Obtain the first conveyor we can find.
                Conveyor cnv = PaintStation.Instance.Station.GraphicComponents.FirstOrDefault(mu => mu.GetType().Name.Equals(typeof(Conveyor).Name)) as Conveyor;
                if (cnv == null || cnv.Layout.ObjectSource.ConveyorObjectsPrototypesReadonly.Count == 0)
                    return;
                // -Obtain the workobject the target belongs to and attach that to the conveyor object
                var wobj = target.WorkObject;
                // The jog continues only when conveyor records are loaded and the target's work
                // object is tied to the "CNV1" mechanical unit. Any other target leaves the
                // conveyor where it is.
                if (ctrl.ConveyorData == null || !target.WorkObject.UserFrameMechanicalUnit.Equals("CNV1"))
                    return;
                // -Jog the conveyor.
                if (ctrl.ConveyorData.ProgramInfo.Count <= 0)
                {
                    // With no program records, the position comes from the controller's absolute
                    // conveyor position at index 0 rather than from a per-target record.
                    ConveyorObject cnvBottle = Helper.ResetConveyorObject(cnv);
                    if (wobj != null)
                        AttachWorkObject(cnvBottle, wobj);
                    double position = ctrl.GetConveyorAbsPosition(cnv, controllerID, 0);
                    Jog(cnv, cnvBottle, position);
                }
                else
                {
                    // go through all the program for workobject and find the object from the controller id
                    foreach (var pgmRecord in ctrl.ConveyorData.ProgramInfo)
                    {
                        // A record must match on controller, module and target name. The break
                        // means the first program holding a match wins, and later programs are not
                        // searched.
                        var matchingrecord = pgmRecord.ConveyorPosRecords.FirstOrDefault(cnvRecord =>
                            cnvRecord.ControllerUniqueID == controllerID &&
                            cnvRecord.ModuleName == target.RobTarget.ModuleName &&
                            cnvRecord.TargetName == target.Name);
                        if (matchingrecord != null)
                        {
                            ConveyorObject cnvBottle = Helper.ResetConveyorObject(cnv);
                            if (wobj != null)
                                AttachWorkObject(cnvBottle, wobj);
                            Jog(cnv, cnvBottle, matchingrecord.CnvAbsValue);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed jog discards its partial undo step and is logged here, and the exception
                // goes no further. The caller cannot see that the jog failed.
                Diagnostics.ApplicationLogger.LogExceptionOnce(ex);
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.DiscardLastStep);
            }
            finally
            {
                Project.UndoContext.EndUndoStep();
                _jumpToBlocked = false;
            }
        }
        /// <summary>
        /// Move the conveyor object along the path
        /// </summary>
        /// <param name="cnv"></param>
        /// <param name="cnvObj"></param>
        /// <param name="CnvAbsValue"></param>
        private static void Jog(Conveyor cnv, ConveyorObject cnvObj, double CnvAbsValue)
        {
            try
            {
                // The jog is skipped when the conveyor already sits at the requested travel
                // distance, which avoids a redundant move.
                if (cnv.Layout.Conveyor.TravelDistance != CnvAbsValue)
                    cnv.Layout.JogObjectTo(cnvObj, CnvAbsValue);
            }
            catch (Exception ex)
            {
                Helper.LogWarning(ex.Message);
            }
            finally
            {
                // The property pane refreshes even when the jog threw, so the target values it
                // shows follow whatever conveyor position resulted.
                if (UIManager.Instance.TabPaintingPP.PropertyPane != null)
                {
                    UIManager.Instance.TabPaintingPP.PropertyPane.RefreshTargetPropertiesOnCnvJog();
                }
            }
        }
        private static void AttachWorkObject(ConveyorObject cnvObj, RsWorkObject workObject)
        {
            if (cnvObj == null)
                return;

            // This walks backwards because each detach removes an entry from the same collection.
            // Afterwards the conveyor object carries exactly one work object.
            for (int i = cnvObj.AttachedWorkObjects.Count - 1; i >= 0; i--)
            {
                RsWorkObject wobj = cnvObj.AttachedWorkObjects[i];
                cnvObj.DetachWorkObject(wobj);
            }
            cnvObj.AttachWorkObject(workObject);
        }
        /// <summary>
        /// Only RsTarget and RsMoveInstruction are handled. Any other selected object leaves the
        /// conveyor unchanged.
        /// </summary>
        private static async Task Update()
        {
            // can happen if the command is just enabled and the operations after the subscription
            // is in progress
            if (_currentTarget == null) return;
            
            if (_currentTarget is RsTarget target1){
                JogConveyor(target1);
            }
            else if (_currentTarget is RsMoveInstruction mi2)
            {
                // -Obtain the target from the move instruction.
                if (mi2.Parent?.Parent == null)
                    return;
                RsTask task = mi2.Parent.Parent as RsTask;
                RsInstructionArgument wobjArg = mi2.GetWObjArgument();
                RsInstructionArgument toPtArg = mi2.GetToPointArgument();

                // -Get the module name and the procedure name.
                string module = (mi2.Parent as RsPathProcedure).ModuleName;
                if (toPtArg != null)
                {
                    // -Get the workobject which is being targeted.
                    string workObjStr = wobjArg == null || !wobjArg.Enabled || string.IsNullOrEmpty(wobjArg.Value) ? "wobj0" : wobjArg.Value;
                    RsWorkObject workObj = task.FindDataDeclarationFromModuleScope(workObjStr, module) as RsWorkObject;

                    // -Get the target position.
                    RsRobTarget robTarget = task.FindDataDeclarationFromModuleScope(toPtArg.Value, module) as RsRobTarget;
                    if (workObj != null && robTarget != null)
                    {
                        RsTarget[] targs = task.FindTargets(workObj, robTarget);
                        if (targs.Length > 0)
                        {
                            // When several targets share this work object and robtarget, the first
                            // one found decides the conveyor position.
                            target1 = targs[0] as RsTarget;
                            // Move instructions jog synchronously on the calling thread, like a
                            // selected RsTarget.
                            JogConveyor(target1);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This overload jogs to a position the caller gives. It does not set the block flag or
        /// open an undo step.
        /// </summary>
        public static void JogConveyor(Conveyor cnv, RsTarget target, double CnvAbsValue)
        {
            ConveyorObject cnvObj = Helper.ResetConveyorObject(cnv);
            if (target != null)
                AttachWorkObject(cnvObj, target.WorkObject);
            Jog(cnv, cnvObj, CnvAbsValue);
        }
    }
}
