/*
 * Inserts the RAPID moves and actions of the browser's support-instruction menus, imports the
 * instruction templates of a task from the paint definition files, makes conveyor work objects and
 * converts angles for display.
 */
using System;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.InstTemplates;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
        /// <summary>Radians to degrees.</summary>
        public static double ConvertAngleFromSI(double angle)
        {
            return angle * 180.0 / System.Math.PI;
        }

        /// <summary>
        /// Inserts a move of the task's active process definition and motion type after the selected
        /// instruction (or at the end of the active procedure), to a new target at the selected
        /// instruction's target.
        /// </summary>
        public static RsMoveInstruction InsertRSMove()
        {
            RsTask task = Station.ActiveStation.ActiveTask;
            RsProcessDefinition definition = task.ActiveProcessDefinition;
            RsProcessTemplate template = definition.ActiveProcessTemplate;
            RsRobTarget robTarget = NewRobTarget(task);
            RsMoveInstruction move = new RsMoveInstruction(task, definition.Name, template == null ? "Default" : template.Name,
                template == null ? MotionType.Linear : template.ActiveMotionType, task.ActiveWorkObject.Name, robTarget.Name, task.ActiveTool.Name);
            Insert(task, move);
            return move;
        }

        /// <summary>Inserts a MoveAbsJ to a new joint target at the robot's present axes.</summary>
        public static RsMoveInstruction InsertRSMoveAbsJ()
        {
            RsTask task = Station.ActiveStation.ActiveTask;
            RsJointTarget jointTarget = new RsJointTarget { Name = task.GetValidRapidName("JointTarget", "_", 1) };
            task.DataDeclarations.Add(jointTarget);
            RsMoveInstruction move = new RsMoveInstruction(task, "MoveAbs", "Default", jointTarget.Name);
            Insert(task, move);
            return move;
        }

        /// <summary>Inserts the task's first action instruction after the selected instruction.</summary>
        public static RsActionInstruction InsertRSAction()
        {
            RsTask task = Station.ActiveStation.ActiveTask;
            RsActionInstructionDescription description = task.InstructionDescriptions.OfType<RsActionInstructionDescription>().First();
            RsActionInstruction action = new RsActionInstruction(task, description.Name, "Default");
            Insert(task, action);
            return action;
        }

        private static RsRobTarget NewRobTarget(RsTask task)
        {
            RsMoveInstruction selected = Selection.SelectedObjects.LastSelectedObject as RsMoveInstruction;
            RsRobTarget from = selected == null ? null : selected.GetToRobTarget();
            RsRobTarget robTarget = new RsRobTarget { Name = task.GetValidRapidName("Target", "_", 10) };
            if (from != null)
                robTarget.Frame.Matrix = from.Frame.Matrix;
            task.DataDeclarations.Add(robTarget);
            task.Targets.Add(new RsTarget(task.ActiveWorkObject, robTarget));
            return robTarget;
        }

        private static void Insert(RsTask task, RsInstruction instruction)
        {
            RsInstruction selected = Selection.SelectedObjects.LastSelectedObject as RsInstruction;
            RsPathProcedure procedure = selected != null ? selected.Parent as RsPathProcedure : task.ActivePathProcedure;
            if (procedure == null)
                throw new InvalidOperationException("No active procedure in task " + task.Name);
            int index = selected != null ? procedure.Instructions.IndexOf(selected) + 1 : procedure.Instructions.Count;
            procedure.Instructions.Insert(index, instruction);
            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(instruction);
        }

        /// <summary>Imports the paint move template of a definition file of the paint templates folder.</summary>
        public static bool ImportMoveInstructionDescription(RsIrc5Controller controller, RsTask task, string fileName, PaintMoveInstructionType type)
        {
            string path = Path.Combine(AppSettings.cDefaultProcessDefinitionsDirectory ?? string.Empty, fileName);
            if (!File.Exists(path))
            {
                PaintAddin.OutputLog(LogMessageSeverity.Warning, controller.Name, type + " template not found: " + path);
                return false;
            }
            return new ControllerInstructions(task).ImportMoveInstruction(path);
        }

        /// <summary>Imports the action instruction templates of the paint templates folder.</summary>
        public static bool ImportActionInstructionDescription(RsIrc5Controller controller, RsTask task)
        {
            return ImportActions(task, "*.xml", f => !f.Contains("Conv"));
        }

        /// <summary>Imports the conveyor action instruction templates of the paint templates folder.</summary>
        public static bool ImportConvActionInstructionDescription(RsIrc5Controller controller, RsTask task)
        {
            return ImportActions(task, "*Conv*.xml", f => true);
        }

        private static bool ImportActions(RsTask task, string pattern, Func<string, bool> take)
        {
            string folder = AppSettings.cDefaultActionInstructionDirectory;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return false;
            ControllerInstructions instructions = new ControllerInstructions(task);
            bool imported = false;
            foreach (string file in Directory.GetFiles(folder, pattern).Where(f => take(Path.GetFileName(f))))
                imported |= instructions.ImportActionInstruction(file);
            return imported;
        }

        /// <summary>Makes a work object whose user frame the conveyor (mechanical unit CNV1) moves, in the active task of the controller.</summary>
        public static RsWorkObject CreateConveyorWorkobject(PpRsControllerInfo controllerInfo, string name, bool robotHold)
        {
            RsTask task = Station.ActiveStation.ActiveTask;
            RsWorkObject workObject = new RsWorkObject { Name = task.GetValidRapidName(string.IsNullOrEmpty(name) ? "wobj_cnv" : name, "_", 1), RobotHold = robotHold,
                UserFrameMechanicalUnit = "CNV1", UserFrameProgrammed = false };
            task.DataDeclarations.Add(workObject);
            return workObject;
        }
    }
}
