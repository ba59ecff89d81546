// Stand-in for the host program's own commands (DRAVEVIO RobotStudio): what its built-in buttons do when run (copy and paste of instructions, jump home, simulation play and stop).
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public static partial class UIEnvironment
    {
        private static List<RsInstruction> clipboard = new List<RsInstruction>();

        static UIEnvironment() { ExecutedCommand += (s, e) => RunHostCommand(e.Control.Id); }

        /// <summary>Paste puts copies of the copied instructions after the selected instruction, or at the end of the selected procedure.</summary>
        private static void RunHostCommand(string id)
        {
            if (id == "JumpHome") foreach (var t in Selection.SelectedObjects.GetItems<RsTask>()) t.JumpHome();
            else if (id == "SimulationPlay") Simulator.Start();
            else if (id == "SimulationStop") Simulator.Stop();
            else if (id == "EditCopy") clipboard = Selection.SelectedObjects.GetItems<RsInstruction>().ToList();
            else if (id == "EditPaste")
            {
                var after = Selection.SelectedObjects.LastSelectedObject as RsInstruction;
                var procedure = after?.Parent as RsPathProcedure ?? Selection.SelectedObjects.LastSelectedObject as RsPathProcedure;
                foreach (var copy in procedure == null ? new List<RsInstruction>() : clipboard.Select(i => (RsInstruction)i.Copy()).ToList())
                {
                    if (after != null) procedure.Instructions.Add(copy, after); else procedure.Instructions.Add(copy);
                    after = copy;
                }
            }
        }
    }
}
