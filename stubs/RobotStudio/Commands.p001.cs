// Stand-in for the host program's own commands (DRAVEVIO RobotStudio): the built-in buttons that add-ins find by id, with copy and paste of instructions, jump home and simulation play and stop.
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public partial class CommandBarButton
    {
        private static List<RsInstruction> clipboard = new List<RsInstruction>();

        static CommandBarButton()
        {
            foreach (var id in new[] { "ViewExamine", "JumpToTarget", "ToolMechanismJointJog", "SimulationSetup", "FileImportGeometry" }) new CommandBarButton(id);
            new CommandBarButton("JumpHome").ExecuteCommand += (s, e) => { foreach (var t in Selection.SelectedObjects.GetItems<RsTask>()) t.JumpHome(); };
            new CommandBarButton("SimulationPlay").ExecuteCommand += (s, e) => Simulator.Start();
            new CommandBarButton("SimulationStop").ExecuteCommand += (s, e) => Simulator.Stop();
            new CommandBarButton("EditCopy").ExecuteCommand += (s, e) => clipboard = Selection.SelectedObjects.GetItems<RsInstruction>().ToList();
            // Copies of the copied instructions go after the selected instruction, or at the end of the selected procedure.
            new CommandBarButton("EditPaste").ExecuteCommand += (s, e) =>
            {
                var after = Selection.SelectedObjects.LastSelectedObject as RsInstruction;
                var procedure = after?.Parent as RsPathProcedure ?? Selection.SelectedObjects.LastSelectedObject as RsPathProcedure;
                if (procedure == null) return;
                foreach (var copy in clipboard.Select(i => (RsInstruction)i.Copy()).ToList())
                {
                    if (after != null) procedure.Instructions.Add(copy, after); else procedure.Instructions.Add(copy);
                    after = copy;
                }
            };
        }
    }
}
