// Stand-in for the host program (DRAVEVIO RobotStudio): its own commands, which add-ins find by id and place in their tabs and menus.
using DRAVEVIO.Robotics.RobotStudio.Environment;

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
            "FileImportLibrary", "FileSaveAsLibrary", "JumpHome", "MeasureAngle", "MeasureCircle", "MeasureObjectToObject", "MeasurePointToPoint", "MeasureSticky",
            "MechanicalUnitProperties", "PathShowActualZones", "PathShowProgrammedZones", "ProgramLoadModule", "ProgramNewModule", "ReachabilityTool", "ReduceZonesPath",
            "ResetConveyor", "SimulationMonitor", "SimulationPlay", "SimulationRecord", "SimulationReset", "SimulationSetup", "SimulationStep", "SimulationStop",
            "TargetNormalToSurface", "TcpTraceTool", "ToolEditInstruction", "ToolEditWorkobject", "ToolMechanismJointJog", "ToolMechanismLinearJog", "ToolOffsetPosition",
            "ToolSetPosition", "ToolsSystemBuilder", "ViewExamine", "ViewFreehandModeJogJoint", "ViewFreehandModeJogLinear", "ViewFreehandModeJogReorient",
            "ViewFreehandModeMove", "ViewFreehandModeRotate", "ViewFreehandRefGlobal", "ViewFreehandRefLocal", "ViewFreehandRefTool", "ViewFreehandRefUCS",
            "ViewFreehandRefWobj", "ViewRobotAtTarget", "ViewShowAllFrames", "ViewShowAllMechanisms", "ViewShowAllParts", "ViewShowAllPaths", "ViewShowAllTags",
            "ViewShowFrameNames", "ViewShowName", "ViewShowPathNames", "ViewShowTargetNames", "ViewUnexamine", "ViewVisible"
        };

        /// <summary>Registers the host's commands once; their captions are their ids.</summary>
        public static void Register()
        {
            if (CommandBarControl.FromID("FileImportGeometry") != null) return;
            foreach (string id in Buttons) new CommandBarButton(id);
            foreach (string id in new[] { "MenuMultiRobotJog", "MenuShowHide", "MenuToolAtTarget" }) new CommandBarPopup(id);
            new CommandBarButtonGroup("ViewToolAtTargetList");
            new CommandBarComboBox("ComboFreehandReference");
        }
    }
}
