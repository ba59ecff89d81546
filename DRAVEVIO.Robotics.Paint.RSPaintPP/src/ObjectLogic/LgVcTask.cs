using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic
{
    /// <summary>One RAPID task of the virtual controller, reached through the controller connection.</summary>
    public class LgVcTask
    {
        public Controller Controller;

        /// <summary>Null when the controller is not connected or has no task of that name.</summary>
        public Task VcTask;

        public LgVcTask(Controller controller, string taskName)
        {
            Controller = controller;
            if (controller != null && controller.Connected)
                VcTask = controller.Rapid.GetTask(taskName);
        }

        public PpModuleInfoList GetModuleInfoList()
        {
            PpModuleInfoList list = new PpModuleInfoList();
            if (VcTask != null)
                foreach (Module module in VcTask.GetModules())
                    list.Add(new PpModuleInfo(module.Name, module.IsSystem, false));
            return list;
        }

        public void RemoveModule(string moduleName)
        {
            Module module = VcTask.GetModule(moduleName);
            if (module == null)
                return;
            using (Mastership.Request(Controller.Rapid))
                module.Delete();
        }

        /// <summary>Loads the module file into the task, replacing a loaded module of the same name.</summary>
        public bool LoadModuleFromFile(string fileName, RsTask stationTask)
        {
            using (Mastership.Request(Controller.Rapid))
                return VcTask.LoadModuleFromFile(fileName, RapidLoadMode.Replace);
        }
    }
}
