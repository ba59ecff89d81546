// Stand-in for the host program (DRAVEVIO RobotStudio): its own commands, which add-ins find by id and place in their tabs and menus,
// and its context menus with the host's own entries.
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace HostExample
{
    public static class BuiltInCommands
    {
        private static readonly string[] Buttons =
        {
            "Configurations", "ControllerBrowserRefreshItem", "ControllerControlPanel", "ControllerIOSimulator", "ControllerRestart-I", "ControllerRestart-P",
            "ControllerRestartWarm", "ControllerShutdown", "ConveyorJog", "ConveyorTrackingSetup", "CreateActionInstructionContextMenuCommand",
            "CreateMoveInstructionContextMenuCommand", "CreateMoveInstructionContextMenuDispatch", "CreateMoveInstructionJointTarget", "CreatePathContextMenuCommand",
            "Defeature", "EditCopy", "EditCut", "EditDelete", "EditExternalAxis", "EditPaste", "EditRename", "FileDisconnectLibrary", "FileImportGeometry",
            "FileImportLibrary", "FileSaveAsLibrary", "JumpHome", "JumpToTarget", "LinkedGeometryUpdate", "MeasureAngle", "MeasureCircle", "MeasureObjectToObject", "MeasurePointToPoint", "MeasureSticky",
            "MechanicalUnitProperties", "ModifyConveyor", "PathShowActualZones", "PathShowProgrammedZones", "ProgramLoadModule", "ProgramNewModule", "ReachabilityTool", "ReduceZonesPath",
            "ResetConveyor", "SimulationMonitor", "SimulationPlay", "SimulationRecord", "SimulationReset", "SimulationSetup", "SimulationStep", "SimulationStop",
            "TargetConfigurations", "TargetNormalToSurface", "TcpTraceTool", "ToolEditInstruction", "ToolEditWorkobject", "ToolMechanismJointJog", "ToolMechanismLinearJog", "ToolOffsetPosition",
            "ToolSetPosition", "ToolsSystemBuilder", "ViewExamine", "ViewFreehandModeJogJoint", "ViewFreehandModeJogLinear", "ViewFreehandModeJogReorient",
            "ViewFreehandModeMove", "ViewFreehandModeRotate", "ViewFreehandRefGlobal", "ViewFreehandRefLocal", "ViewFreehandRefTool", "ViewFreehandRefUCS",
            "ViewFreehandRefWobj", "ViewRobotAtTarget", "ViewShowAllFrames", "ViewShowAllMechanisms", "ViewShowAllParts", "ViewShowAllPaths", "ViewShowAllTags",
            "ViewShowFrameNames", "ViewShowName", "ViewShowPathNames", "ViewShowTargetNames", "ViewUnexamine", "ViewVisible"
        };

        private static readonly string[] Edit = { "EditCut", "EditCopy", "EditPaste", "EditDelete", "EditRename" };
        private static readonly string[] Instruction =
            new[] { "CreateMoveInstructionContextMenuDispatch", "CreateActionInstructionContextMenuCommand", "ToolEditInstruction" }.Concat(Edit).ToArray();
        private static readonly string[] Target =
        {
            "ViewRobotAtTarget", "MenuToolAtTarget", "JumpToTarget", "TargetConfigurations", "MenuModifyTarget", "ToolSetPosition", "ToolOffsetPosition", "TargetNormalToSurface",
            "ReachabilityTool", "ViewExamine", "ViewVisible", "ViewShowName"
        };

        /// <summary>The host's context menus, by the kind of object (or name) they are for, with their entries in order; an action
        /// instruction that is shown in the graphics has the entries of an instruction and of a target.</summary>
        private static readonly (object Key, string[] Entries)[] ContextMenus =
        {
            (typeof(RsTarget), Target),
            (typeof(RsMoveInstruction), Instruction.Concat(Target).ToArray()),
            ("RsActionInstructionWithGfx", Instruction.Concat(Target).ToArray()),
            (typeof(RsActionInstruction), Instruction),
            (typeof(RsPathProcedure), Instruction.Take(2).Concat(new[] { "TargetConfigurations" }).Concat(Edit).ToArray()),
            (typeof(GraphicComponentGroup), new[] { "LinkedGeometryUpdate" }.Concat(Edit).Concat(new[] { "TagsPopup" }).ToArray()),
            (typeof(Part), new[] { "MenuModify" }.Concat(Edit).ToArray()),
            (typeof(Conveyor), new[] { "ModifyConveyor", "ResetConveyor" })
        };

        /// <summary>Registers the host's commands once, their captions being their ids, and fills its context menus.</summary>
        public static void Register()
        {
            if (CommandBarControl.FromID("FileImportGeometry") != null) return;
            foreach (string id in Buttons) new CommandBarButton(id);
            foreach (string id in new[] { "MenuModify", "MenuModifyTarget", "MenuMultiRobotJog", "MenuShowHide", "MenuToolAtTarget", "TagsPopup" }) new CommandBarPopup(id);
            new CommandBarButtonGroup("ViewToolAtTargetList");
            new CommandBarComboBox("ComboFreehandReference");
            CommandBarPopup.FromID("MenuModify").Controls.Add(CommandBarControl.FromID("Defeature"));
            foreach (var (key, entries) in ContextMenus) UIEnvironment.GetContextMenu(key).Controls.AddRange(entries.Select(CommandBarControl.FromID));
        }
    }
}
