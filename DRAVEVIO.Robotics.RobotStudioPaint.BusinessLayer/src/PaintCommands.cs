/*
 * Exposes paint operations on one PaintController by sending paint command protocol requests. Each
 * operation builds a PCPCommand with positional arguments and passes it to
 * ExecutePCPCommandPCPCommandResult. That method calls PaintCommandProtocol and logs any result
 * other than Success. The outcome is then reduced to a bool, or return parameters are parsed from
 * it. The constructor also subscribes to a data server tag, whose changes update Master and raise
 * MasterChanged. Dispose undoes that subscription and removes the group.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PaintCommands : IPaintCommands, IDisposable
    {
        /// <summary>
        /// Parses returned numbers with "." as the decimal separator, whatever the current culture
        /// is. The constructor creates a fresh instance and sets the separator.
        /// </summary>
        private NumberFormatInfo _formatProvider = new NumberFormatInfo();

        private const string HOME_POSITION_PROGRAM_NAME = "homepos";
        private PaintController _controller;
        /// <summary>
        /// Stays at its default value until the first tag change arrives.
        /// </summary>
        private Master _currentMaster;
        private IDataServerGroup _masterGroup;
        private IDataServerTag _masterSignal;
        private PaintCommandProtocol _pcp;

        // MASTER CHANGED EVENT
        public event EventHandler<MasterChangedEventArgs> MasterChanged;

        /// <summary>
        /// The protocol object is created before the master signal is set up. Every command goes
        /// through _pcp.
        /// </summary>
        internal PaintCommands(PaintController controller)
        {
            _formatProvider = new NumberFormatInfo();
            _formatProvider.NumberDecimalSeparator = ".";
            _controller = controller;
            _pcp = new PaintCommandProtocol(_controller);

            SetupMasterSignal();
        }

        public Master Master
        {
            get { return _currentMaster; }
        }

        public bool CancelMaterialChange()
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.MaterialChangeCancel, true, null);
            return ExecutePCPCommand(command);
        }

        /// <summary>
        /// Detaches the handler before removing the group. It relies on SetupMasterSignal having
        /// run in the constructor.
        /// </summary>
        public void Dispose()
        {
            _masterSignal.OnDataChanged -= new DataChangeCallback(_masterSignal_OnDataChanged);
            _controller.DataServer.RemoveServerGroup(_masterGroup);
        }

        /// <summary>
        /// True only when the reply result is Success; a failed send gives no response and yields
        /// false.
        /// </summary>
        public bool Execute(PaintCommandIds commandId, params int[] args)
        {
            IPcpResponse response = ExecutePCPCommand(commandId, args);
            return response != null && response.Result == PaintCommandResult.Success;
        }

        /// <summary>
        /// Same rule as the int overload: true only for a non-null reply whose Result is Success.
        /// </summary>
        public bool Execute(PaintCommandIds commandId, List<object> args)
        {
            IPcpResponse response = ExecutePCPCommandList(commandId, args);
            return response != null && response.Result == PaintCommandResult.Success;
        }

        /// <summary>
        /// Boxes the ints into a list so that both overloads share ExecutePCPCommandList and its
        /// check of the command id.
        /// </summary>
        public IPcpResponse ExecutePCPCommand(PaintCommandIds commandId, params int[] args)
        {
            var listOfArgument = new List<object>();
            foreach (var item in args)
            {
                listOfArgument.Add(item);
            }
            return ExecutePCPCommandList(commandId, listOfArgument);
        }

        /// <summary>
        /// Medium priority returns false without sending anything. High adds flag 1 after the
        /// index, and any other priority adds 0. For example, program 5 at High is sent with
        /// parameters {5, 1}.
        /// </summary>
        public bool ExecuteProgram(int program, ProgramPriority priority)
        {
            if (priority == ProgramPriority.Medium)
                return false;

            PCPCommand command = new PCPCommand(PaintCommandIds.ExecuteProgramByIndex, true, null);
            if (priority == ProgramPriority.High)
                command.Parameters = new object[] { program, 1 };
            else
                command.Parameters = new object[] { program, 0 };
            return ExecutePCPCommand(command);
        }

        /// <summary>
        /// The parameters are the priority flag, then 0, then the program name.
        /// </summary>
        public bool ExecuteProgram(string program, ProgramPriority priority)
        {
            if (priority == ProgramPriority.Medium)
                return false;

            PCPCommand command = new PCPCommand(PaintCommandIds.ExecuteProgramByName, true, null);
            if (priority == ProgramPriority.High)
                command.Parameters = new object[] { 1, 0, program };
            else
                command.Parameters = new object[] { 0, 0, program };
            return ExecutePCPCommand(command);
        }

        /// <summary>
        /// The send flag and the first return parameter decide the result. That parameter is parsed
        /// with the "." separator. A missing or badly formatted value throws, is logged, and gives
        /// false with volume 0.
        /// </summary>
        public bool GetAccumulatedVolume(int program, int material, out double volume)
        {
            volume = 0;
            try
            {
                PCPCommand command;
                command = new PCPCommand(PaintCommandIds.GetAccumulatedVolume, true, new object[] { program, material });

                PCPCommandExecuteResult result = ExecutePCPCommandPCPCommandResult(command);
                // Only the send's Success flag is checked here, not ReturnCode as in
                // ExecutePCPCommand(PCPCommand).
                if (result.Success)
                {
                    volume = Convert.ToDouble(
                                        result.PcpResponse.ReturnParameters[0],_formatProvider);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception exc)
            {
                Helper.ErrorLog(exc);
                return false;
            }
        }

        /// <summary>
        /// Sends the applicator, the material and 0, then reads exactly five values from the reply.
        /// A reply with fewer parameters throws, is logged, and gives false with factors null.
        /// </summary>
        public bool GetBrushFactors(int applicator, int material, out double[] factors)
        {
            factors = null;
            try
            {
                PCPCommand command;
                command = new PCPCommand(PaintCommandIds.GetBrushFactor, true, new object[] { applicator, material, 0 });

                PCPCommandExecuteResult result = ExecutePCPCommandPCPCommandResult(command);
                if (result.Success)
                {
                    factors = new double[]
                    { 
                        Convert.ToDouble(result.PcpResponse.ReturnParameters[0],_formatProvider),
                        Convert.ToDouble(result.PcpResponse.ReturnParameters[1],_formatProvider),
                        Convert.ToDouble(result.PcpResponse.ReturnParameters[2],_formatProvider),
                        Convert.ToDouble(result.PcpResponse.ReturnParameters[3],_formatProvider),
                        Convert.ToDouble(result.PcpResponse.ReturnParameters[4],_formatProvider) 
                    };
                    return true;
                }
                else
                    return false;
            }
            catch (Exception exc)
            {
                Helper.ErrorLog(exc);
                return false;
            }
        }

        public bool InhibitProduction()
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.ControllerInhibitProduction, true, null);
            return ExecutePCPCommand(command);

        }

        /// <summary>
        /// force is sent as 1 or 0, between the index and the cavity.
        /// </summary>
        public bool LoadMaterial(int index, bool force, int cavity)
        {
            int f = force ? 1 : 0;

            PCPCommand command = new PCPCommand(PaintCommandIds.MaterialLoad, true, new object[] { index, f, cavity });
            return ExecutePCPCommand(command);
        }
        /// <summary>
        /// Sends only the material index.
        /// </summary>
        public bool LoadMaterial(int index)
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.MaterialLoad, true, new object[] { index });
            return ExecutePCPCommand(command);
        }

        /// <summary>
        /// Both values at -1 sends the command with no arguments. If either value differs from -1,
        /// both are sent; for example, (-1, 3) sends {-1, 3}.
        /// </summary>
        public bool ResetAccumulatedVolume(int program, int material)
        {
            object[] args = null;
            if (program != -1 || material != -1)
            {
                args = new object[] { program, material };
            }
            PCPCommand command = new PCPCommand(PaintCommandIds.ResetAccumulatedVolume, true, args);
            return ExecutePCPCommand(command);
        }

        public bool ResetError()
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.ControllerResetError, true, null);
            return ExecutePCPCommand(command);
        }
        public bool ResumeExecution()
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.ControllerStartContinueProgExec, true, null);
            return ExecutePCPCommand(command);
        }

        public bool ResumeMaterialChange()
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.ResumeMaterialChange, true, null);
            return ExecutePCPCommand(command);
        }
        public bool SetAccumulatedVolume(int program, int material, double volume)
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.SetAccumulatedVolume, true, new object[] { program, material, volume });
            return ExecutePCPCommand(command);
        }

        public bool SetBrushFactor(int applicator, int material, int channel, double factor)
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.SetBrushFactor, true, new object[] { applicator, material, channel, factor });
            return ExecutePCPCommand(command);
        }

        /// <summary>
        /// Sends a recovery command with the startup mode as an int. It uses a 15000 timeout
        /// instead of the default 30000, and logs a warning with the controller name when recovery
        /// fails.
        /// </summary>
        public bool Start(StartupMode startMode)
        {
            try
            {
                PCPCommand command = new PCPCommand(PaintCommandIds.ControllerRecovery, true, 
                                                                            new object[] {(int)startMode});
                command.Timeout = 15000;
                bool result = ExecutePCPCommand(command);
                if (!result)
                {
                    Helper.OutputLog(LogMessageSeverity.Warning, _controller.Name, "Paint::Start(" + startMode.ToString() + "): Recover failed");
                }
                return result;
            }
            catch (Exception exc)
            {
                Helper.ErrorLog(exc);
                return false;
            }
        }

        public bool Stop()
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.ControllerStopExecution, true, null);
            return ExecutePCPCommand(command);
        }

        /// <summary>
        /// True only when the send succeeded and the reply's ReturnCode is 0.
        /// </summary>
        internal bool ExecutePCPCommand(PCPCommand pcpCommand)
        {
            PCPCommandExecuteResult result = ExecutePCPCommandPCPCommandResult(pcpCommand);
            if ((result.Success) && (result.PcpResponse.ReturnCode == 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Logs a warning naming any non-Success result. The default branch logs the numeric return
        /// code, since that value has no named case. The result itself is returned unchanged.
        /// </summary>
        internal PCPCommandExecuteResult ExecutePCPCommandPCPCommandResult(PCPCommand pcpCommand)
        {
            PCPCommandExecuteResult result = _pcp.ExecutePCPCommand(pcpCommand);
            if (result.Success && (result.PcpResponse.Result != PaintCommandResult.Success))
            {
                switch (result.PcpResponse.Result)
                {
                    case PaintCommandResult.CommandFailed:
                        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("Command Failed - {0}", result.PcpResponse.Result.ToString()));
                        break;
                    case PaintCommandResult.UnknownCommand:
                        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("Unknown command - {0}", result.PcpResponse.Result.ToString()));
                        break;
                    case PaintCommandResult.NotMaster:
                        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("Not Master - {0}", result.PcpResponse.Result.ToString()));
                        break;
                    case PaintCommandResult.Timeout:
                        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("Timeout - {0}", result.PcpResponse.Result.ToString()));
                        break;
                    case PaintCommandResult.InvalidValue:
                        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("Invalid value - {0}", result.PcpResponse.Result.ToString()));
                        break;
                    case PaintCommandResult.IllegalSystemMode:
                        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("Illegal System Mode - {0}", result.PcpResponse.Result.ToString()));
                        break;
                    case PaintCommandResult.ResourceUnavailable:
                        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("Resource Unavailable - {0}", result.PcpResponse.Result.ToString()));
                        break;
                    default:
                        Helper.OutputLog(LogMessageSeverity.Warning, string.Format("Command error- {0}", result.PcpResponse.ReturnCode));
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets Timeout to 30000, the same value as the default.
        /// </summary>
        private bool Cancel()
        {
            PCPCommand command = new PCPCommand(PaintCommandIds.ControllerCancelProgramExec, true, null);
            command.Timeout = 30000;
            return ExecutePCPCommand(command);
        }

        // ExecutePCPCommand with List of arguments to controller
        private IPcpResponse ExecutePCPCommandList(PaintCommandIds commandId, List<object> args)
        {
            // Ids that are not in PaintCommandIds get an UnknownCommand response without anything
            // being sent. This matters for ExecuteCustomPCPCommand, which casts any int.
            if (Enum.IsDefined(typeof(PaintCommandIds), commandId))
            {
                object[] arguments = null;

                // Null args give null parameters, so the line carries only its header fields.
                if (args != null)
                {
                    arguments = new object[args.Count];

                    int i = 0;
                    foreach (var argument in args)
                    {
                        arguments[i++] = argument;
                    }
                }

                PCPCommand command = new PCPCommand(commandId, true, arguments);
                if (command != null)
                {
                    // This is null when the protocol result was made without a response. Execute
                    // treats null as failure.
                    return ExecutePCPCommandPCPCommandResult(command).PcpResponse;
                }

                return new PCPResponse(PaintCommandResult.CommandFailed);
            }
            return new PCPResponse(PaintCommandResult.UnknownCommand);
        }

        private bool MotorsOn()
        {
            // Skips sending when the virtual controller already reports MotorsOn.
            if (_controller.VirtualController.State == ControllerState.MotorsOn)
                return true;

            PCPCommand command = new PCPCommand(PaintCommandIds.SystemMotorsOn, true, null);
            return ExecutePCPCommand(command);
        }

        private void SetupMasterSignal()
        {
            // The group is created inactive at a 250 ms update rate and activated once the tag
            // and its change handler are in place.
            _masterGroup = _controller.DataServer.AddServerGroup("RapidMasterGroup");
            _masterGroup.UpdateRate = 250;
            _masterGroup.Active = false;
            // The tag watches the RAPID variable that holds the current master id.
            _masterSignal =
                _masterGroup.AddTag(
                    "Rapid.pnttask.global.nMasterID");

            _masterSignal.OnDataChanged += new DataChangeCallback(_masterSignal_OnDataChanged);
            _masterGroup.Active = true;
        }

        /// <summary>
        /// Acts only when the tag value is a List&lt;IDataNode&gt;. It parses the first node's
        /// value as an int, maps 3 to 2, casts to Master, and raises MasterChanged. A value that
        /// cannot be parsed leaves Master unchanged and raises no event.
        /// </summary>
        private void _masterSignal_OnDataChanged(IDataServerTag tag)
        {
            List<IDataNode> nodes = tag.Value as List<IDataNode>;
            if (nodes != null)
            {
                int masterInt = -1;
                if (int.TryParse(nodes[0].Value.ToString(), out masterInt))
                {
                    if (masterInt == 3)
                    {
                        masterInt = 2;
                    }
                    _currentMaster = (Master)masterInt;
                    if (MasterChanged != null)
                    {
                        MasterChanged(this, new MasterChangedEventArgs(_currentMaster));
                    }
                }
            }
        }

        /// <summary>
        /// The int is cast to PaintCommandIds unchecked. ExecutePCPCommandList then rejects ids the
        /// enum does not define.
        /// </summary>
        public IPcpResponse ExecuteCustomPCPCommand(int commandId, params int[] args)
        {
            return ExecutePCPCommand((PaintCommandIds)commandId, args);
        }
    }
}
