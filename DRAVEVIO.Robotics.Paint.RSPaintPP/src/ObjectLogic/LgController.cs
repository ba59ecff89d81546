/*
 * Wraps an IRC5 controller of the station to give paint-specific views of it: an index stored as
 * an attribute on the controller, its system folder, its RobotWare path, and the list of tasks
 * that drive robots or tables. GetAllMotionTasks reads the stored controller index once and stamps
 * it into every task entry, so set the index before building that list.
 */
using System;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic
{

    public class LgController
    {
        private const string cKeyControllerIndex = "ppKeyControllerIndex";

        public LgController(RsIrc5Controller Controller)
        {
            this.Controller = Controller;
        }

        public RsIrc5Controller Controller;

        /// <summary>
        /// Stored as an attribute on the controller object through ObjAttributes, so it stays with
        /// the controller rather than with this wrapper; it reads as 0 when it was never written.
        /// </summary>
        public int ControllerIndex
        {
            get { return ObjAttributes.ReadInt(Controller, cKeyControllerIndex, 0); }
            set { ObjAttributes.WriteInt(Controller, cKeyControllerIndex, value); }
        }

        public string BaseDirectory
        {
            get { return Path.GetFullPath(Controller.SystemPath); }
        }

        public string RobotWarePath
        {
            get
            {
                // The RobotWare path is not read from the controller itself but from the add-in's
                // shared registry of virtual controllers.
                PpRsControllerInfo ContrInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(Controller);
                return ContrInfo.RobotWarePath;
            }
        }

        public string ShortName()
        {
            // Both separator kinds are split on, so "C:\Systems\Paint1" and "C:/Systems/Paint1"
            // both give "Paint1"; a path ending in a separator gives an empty name.
            string path = Controller.SystemPath;
            string[] elements = path.Split("/\\".ToCharArray());
            return elements[elements.Length - 1];
        }

        public bool HasRobots
        {
            get
            {
                // True as soon as any task has at least one mechanical unit of any type, robot or
                // not; false when the controller has no tasks.
                for (int i = 0; i < Controller.Tasks.Count; i++)
                    for (int j = 0; j < Controller.Tasks.Count; j++)
                    {
                        RsTask Task = Controller.Tasks[j];
                        RsMechanicalUnit[] Units = RsIrc5Controller.FindMechanicalUnitsByTask(Task);
                        if (Units.Length > 0) return true;
                    }
                return false;
            }
        }

        public PpRsTaskInfoList GetAllMotionTasks()
        {
            int ControllerIndex = this.ControllerIndex;
            PpRsTaskInfoList TaskInfoList = new PpRsTaskInfoList();
            int TaskIndex = 0;
            // TaskIndex counts only the tasks added, while j keeps the position in
            // Controller.Tasks. With tasks [robot, I/O only, table], the entries get TaskIndex 0
            // with j 0, and TaskIndex 1 with j 2. Tasks with no units, or with units but no robot
            // and no table mechanism, are left out.
            for (int j = 0; j < Controller.Tasks.Count; j++)
            {
                RsTask Task = Controller.Tasks[j];
                RsMechanicalUnit[] Units = RsIrc5Controller.FindMechanicalUnitsByTask(Task);

                if (Units.Length > 0)
                {
                    if (Task.Mechanism.MechanismType == MechanismType.TableMechanism)
                    {
                        PpRsTaskInfo TaskInfo = new PpRsTaskInfo(Task, TaskIndex, ControllerIndex, j, MechanismType.TableMechanism);
                        TaskIndex++;
                        TaskInfoList.Add(TaskInfo);
                    }
                    else
                    {
                        foreach (RsMechanicalUnit Unit in Units)
                        {
                            if (Unit.Mechanism.MechanismType == MechanismType.IndustrialRobot)
                            {
                                PpRsTaskInfo TaskInfo = new PpRsTaskInfo(Task, TaskIndex, ControllerIndex, j, MechanismType.IndustrialRobot);
                                TaskIndex++;
                                TaskInfoList.Add(TaskInfo);
                                // Stop at the first robot so a task with several robots is listed
                                // once.
                                break;
                            }
                        }
                    }
                }
            }
            return TaskInfoList;
        }

    }
}
