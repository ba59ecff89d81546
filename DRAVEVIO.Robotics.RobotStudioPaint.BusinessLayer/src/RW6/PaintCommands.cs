/*
 * Translates paint-level requests into numbered commands sent over a RobApi2 connection, and
 * tracks which client holds RAPID mastership. Public helpers build an object argument list and
 * pass it to ExecutePCPCommandList, which maps a PaintCommandIds name onto a CommandId and hands
 * the number to ExecuteCommand. ExecuteCommand refreshes mastership, handles a few ids itself and
 * blocks on the asynchronous send. The MasterChanged event registers a controller-side mastership
 * handler for its first subscriber and unregisters it after its last, with a semaphore ordering
 * these background steps. MasterChangedEvent turns each notification into the cached Master value.
 */
using DRAVEVIO.Robotics.RobApi2.Mastership;
using DRAVEVIO.Robotics.RobApi2.Paint;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    public class PaintCommands : IPaintCommands
    {
        private NumberFormatInfo _formatProvider = new System.Globalization.NumberFormatInfo();
        private PaintController _controller;
        /// <summary>
        /// Reported until the first mastership notification arrives, after which MasterChangedEvent
        /// overwrites it.
        /// </summary>
        private Master _currentMaster = Master.SystemInputs;

        /// <summary>
        /// Lets only one registration or unregistration of the controller handler run at a time.
        /// </summary>
        private SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// True while MasterChangedEvent is registered on the controller, so the handler is never
        /// added twice or removed when absent.
        /// </summary>
        private bool _handlerAdded;

        public PaintCommands( PaintController rW6Controller)
        {
            _formatProvider = new System.Globalization.NumberFormatInfo();
            // Fixes "." as the decimal separator, so returned data such as "12.5" parses as 12.5
            // whatever the current culture is.
            _formatProvider.NumberDecimalSeparator = ".";
            _controller = rW6Controller;
        }

        public Master Master => _currentMaster;

        private DRAVEVIO.Robotics.RobApi2.RobApi2Connection RobApi2Connection => _controller.RobApi2Connection;

        private event EventHandler<MasterChangedEventArgs> _masterChanged;
        public event EventHandler<MasterChangedEventArgs> MasterChanged
        {
            add
            {
                // Only the first subscriber starts the background registration; later ones are
                // just added to the local delegate.
                if (_masterChanged == null || _masterChanged.GetInvocationList().Count() == 0)
                {
                    _masterChanged += value;
                    Task.Run(async () =>
                    {
                        // Up to five attempts, each followed by a three-second pause when it
                        // throws. A return inside the try still runs the finally, so the semaphore
                        // is released on success too.
                        for (int i = 0; i < 5; i++)
                        {
                            // To make sure no event handler is added twice when we check the count below
                            try
                            {
                                await _semaphore.WaitAsync();

                                // Skips registration if another task already registered, or if
                                // every subscriber left before the semaphore was acquired.
                                if (_handlerAdded || _masterChanged == null || _masterChanged.GetInvocationList().Count() == 0)
                                    return;
                                await RobApi2Connection.Mastership.Rapid.AddHandlerToChangedEvent(MasterChangedEvent);
                                _handlerAdded = true;
                                return;
                            }
                            catch (Exception ex)
                            {
                                Helper.OutputLogDebug(ex.Message);
                            }
                            finally
                            {
                                _semaphore.Release();
                            }

                            Thread.Sleep(3000);

                            // Stop retrying if nobody has a subscription any more
                            if ((_masterChanged == null) || (_masterChanged.GetInvocationList().Count() == 0))
                            {
                                return;
                            }
                        }
                        // Inform user if state of subscription did not match the state of the MasterChanged event
                        Helper.OutputLog(LogMessageSeverity.Warning, "Could not setup MasterChanged subscription");
                        // Remove handler if try to setup again
                        _masterChanged -= value;
                    });
                }
                else
                {
                    _masterChanged += value;
                }
            }
            remove
            {
                _masterChanged -= value;
                // Check if subscription still has subscribers
                if (_masterChanged == null || _masterChanged.GetInvocationList().Count() == 0)
                {
                    Task.Run(async () =>
                    {
                        // To make sure no event handler is added twice when we check the count above
                        try
                        {
                            await _semaphore.WaitAsync();
                            if (_handlerAdded && (_masterChanged == null || _masterChanged.GetInvocationList().Count() == 0))
                            {
                                _handlerAdded = false;
                                await RobApi2Connection.Mastership.Rapid.RemoveHandlerToChangedEvent(MasterChangedEvent);
                            }
                        }
                        finally
                        {
                            _semaphore.Release();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Checks run in order. Not holding mastership gives None; a location of FlexPaintPendant
        /// (any case) gives FlexPaintPendant; an application of exactly "System Inputs" gives
        /// SystemInputs; anything else gives GUI. The new value is cached before subscribers are
        /// notified.
        /// </summary>
        private void MasterChangedEvent(object sender, MastershipResourceEventArgs e)
        {
            // Called when this connection or another connection gets the master
            if (!e.MastershipResource.Holdmastership)
            {
                _currentMaster = Master.None;
            }
            else if (e.MastershipResource.Location.Equals("FlexPaintPendant", StringComparison.OrdinalIgnoreCase))
            {
                _currentMaster = Master.FlexPaintPendant;
            }
            else if (e.MastershipResource.Application == "System Inputs")
            {
                _currentMaster = Master.SystemInputs;
            }
            else
            {
                _currentMaster = Master.GUI;
            }
            if (_masterChanged != null)
                _masterChanged.Invoke(this, new MasterChangedEventArgs(_currentMaster));
        }

        public bool CancelMaterialChange()
        {
            return Execute(PaintCommandIds.MaterialChangeCancel);
        }

        /// <summary>
        /// Holds nothing to release; the controller handler is removed only through the
        /// MasterChanged remove accessor.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// True only for Success. Every other code, including Unhandled for a name with no
        /// CommandId match, gives false.
        /// </summary>
        public bool Execute(PaintCommandIds paintCommandId, params int[] args)
        {
            return ExecutePCPCommand(paintCommandId, args).Result == PaintCommandResult.Success;
        }

        public bool Execute(PaintCommandIds paintCommandId, List<Object> args)
        {
            return ExecutePCPCommandList(paintCommandId, args).Result == PaintCommandResult.Success;
        }

        /// <summary>
        /// Executes RW Paint command with defined arguments, note that "Generic" 
        /// argument types are converted to arrays since Paint command API does not support the other option
        /// </summary>
        /// <param name="command">CommandID according to RobApi2.Paint.CommandId</param>
        /// <param name="args">Command parameter list</param>
        /// <returns>CommandResult where Success is set if command executed successfully in the pendant</returns>
        public IPcpResponse ExecutePCPCommand(PaintCommandIds paintCommandId, params int[] args)
        {
            // A null params array becomes an empty argument list rather than a null one.
            List<object> list = new List<object>();
            if (args != null)
            {
                foreach (int value in args)
                {
                    list.Add(value);
                }
            }
            return ExecutePCPCommandList(paintCommandId, list);
        }

        public bool ExecuteProgram(int program, ProgramPriority priority)
        {
            return Execute(PaintCommandIds.ExecuteProgramByIndex, program, (int)priority);
        }

        public bool GetAccumulatedVolume(int program, int material, out double volume)
        {
            volume = 0.0;
            try
            {
                IPcpResponse iPcpResponse = ExecutePCPCommandList(PaintCommandIds.GetAccumulatedVolume, new List<object> { program, material });
                if (iPcpResponse.Result == PaintCommandResult.Success)
                {
                    // Reads only the first comma-separated return value. A missing or unparseable
                    // value throws, which is logged and reported as false.
                    volume = Convert.ToDouble(iPcpResponse.ReturnParameters[0], _formatProvider);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return false;
            }
        }

        public bool GetBrushFactors(int applicator, int material, out double[] factors)
        {
            try
            {
                bool rtn = false;
                factors = new double[5];
                // Queries channels 1 to 5 one by one and stores channel n at index n-1. The result
                // is true if any query succeeded, and failed channels stay 0.0.
                for (int i = 0; i < 5; i++)
                {
                    IPcpResponse res = ExecutePCPCommandList(PaintCommandIds.GetBrushFactor, new List<object> { applicator, 0, i + 1 });
                    if (res.Result == PaintCommandResult.Success)
                    {
                        factors[i] = Convert.ToDouble(res.ReturnParameters[0], _formatProvider);
                        rtn = true;
                    }
                }
                return rtn;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                // On any exception the caller gets null, not a partial array.
                factors = null;
                return false;
            }
        }

        public bool InhibitProduction()
        {
            // Sends the CommandId directly, so neither the name mapping nor the warm-start
            // handling in ExecutePCPCommandList applies.
            return ExecuteCommandId(DRAVEVIO.Robotics.RobApi2.Paint.CommandId.ControllerInhibitProdExec, null).Result == PaintCommandResult.Success;
        }

        public bool LoadMaterial(int index)
        {
            return Execute(PaintCommandIds.MaterialLoad, index);
        }

        public bool LoadMaterial(int index, bool force, int cavity)
        {
            return Execute(PaintCommandIds.MaterialLoad, index, force ? 1 : 0, cavity);
        }

        public bool ResetAccumulatedVolume(int program, int material)
        {
            // The argument list always starts with true. Program and material are appended unless
            // both are -1, so (-1, -1) sends {true} and (3, -1) sends {true, 3, -1}.
            List<object> list = new List<object> { true };
            if (program != -1 || material != -1)
            {
                list.Add(program);
                list.Add(material);
            }
            return Execute(PaintCommandIds.ResetAccumulatedVolume, list);
        }

        public bool ResetError()
        {
            return Execute(PaintCommandIds.ControllerResetError);
        }

        public bool ResumeExecution()
        {
            return Execute(PaintCommandIds.ControllerStartContinueProgExec);
        }

        public bool ResumeMaterialChange()
        {
            return Execute(PaintCommandIds.ResumeMaterialChange);
        }

        public bool SetAccumulatedVolume(int program, int material, double volume)
        {
            return Execute(PaintCommandIds.SetAccumulatedVolume, new List<object> { program, material, volume });
        }

        public bool SetBrushFactor(int applicator, int material, int channel, double factor)
        {
            return Execute(PaintCommandIds.SetBrushFactor, new List<object> { applicator, 0, channel, factor });
        }

        public bool Start(StartupMode startMode)
        {
            // Continue starts RAPID execution directly; every other mode is sent as a recovery
            // command carrying the mode's integer value.
            if (startMode == StartupMode.Continue)
            {
                Task<bool> task = Task.Run(async () => await RobApi2Connection.Rapid.Execution.Start());
                return task.Result;
            }
            return Execute(PaintCommandIds.ControllerRecovery, (int)startMode);
        }

        public bool Stop()
        {
            return Execute(PaintCommandIds.ControllerStopExecution);
        }

        private CommandResult ExecuteCommand(int commandId, List<object> args)
        {
            // Runs on the thread pool and blocks on the result, so callers get a synchronous
            // answer. Any exception is logged and becomes a Failed result.
            Task<CommandResult> task = Task.Run(async () =>
            {
                try
                {
                    // Make sure that we have an up-to-date view of our state
                    await RobApi2Connection.Mastership.Rapid.ForceUpdate();

                    if (RobApi2Connection.Mastership.Rapid.Holdmastership)
                    {
                        // While mastership is held, id 103 with no arguments is executed as
                        // Start(StartupMode.Continue). With arguments it is only logged and then
                        // sent like any other command.
                        if (commandId == 103)
                        {
                            if (args.Count > 0)
                                Helper.OutputLog(LogMessageSeverity.Information, string.Format("Painting Powerpac can not hold master when sending paint command {0} with arguments", commandId));
                            else
                                return new CommandResult(Start(StartupMode.Continue) ? CommandResultCode.Success : CommandResultCode.Failed);
                        }
                        // Ids 104 and 107 are refused outright while mastership is held.
                        if (commandId == 104 || commandId == 107)
                        {
                            Helper.OutputLog(LogMessageSeverity.Information, string.Format("Painting Powerpac can not hold master when sending paint command {0}", commandId));
                            return new CommandResult(CommandResultCode.Failed);
                        }
                    }
                    return await RobApi2Connection.Paint.Command.ExecuteCommandAsync(commandId, args);
                }
                catch (Exception ex)
                {
                    Helper.OutputLogDebug(ex.Message);
                    return new CommandResult(CommandResultCode.Failed);
                }
            });
            return task.Result;
        }

        private IPcpResponse ExecuteCommandId(CommandId commandId, List<object> args)
        {
            return new PCPResponse(ExecuteCommand((int)commandId, args));
        }

        private IPcpResponse ExecutePCPCommandList(PaintCommandIds paintCommandId, List<object> args)
        {
            CommandId commandId;
            bool knownCommand = true;
            // Warm start never reaches the paint command channel. The controller is restarted
            // through the connection if mastership is held, otherwise through the controller
            // object, and the boolean becomes Success or Failed.
            if (paintCommandId == PaintCommandIds.ControllerWarmStart)
            {
                // Checking here for warm start to callback on controller restart through API
                bool cmdResult = false;
                if (RobApi2Connection.Mastership.Rapid.Holdmastership)
                {
                    cmdResult = RobApi2Connection.Controller.Restart().Result;
                }
                else
                {
                    cmdResult = _controller.RestartRW6System();
                }
                return new PCPResponse(new CommandResult(cmdResult ? CommandResultCode.Success : CommandResultCode.Failed));
            }
            else
            {
                // Matches by name, not by number, so the CommandId value can differ from the
                // PaintCommandIds value. A defined name with no CommandId member fails and yields
                // Unhandled. An undefined value stringifies to its digits, which parse as the same
                // number.
                knownCommand = Enum.TryParse(paintCommandId.ToString(), out commandId);
            }

            if (!knownCommand)
            {
                return new PCPResponse(new CommandResult(CommandResultCode.Unhandled));
            }

            return new PCPResponse(ExecuteCommand((int)commandId, args));
        }

        public IPcpResponse ExecuteCustomPCPCommand(int paintCommandId, params int[] args)
        {
            List<object> list = new List<object>();
            if (args != null)
            {
                foreach (int value in args)
                {
                    list.Add(value);
                }
            }
            // Ids below 1000 go through the name mapping and warm-start handling; larger ids are
            // sent to the controller unchanged.
            if (paintCommandId < 1000) // RobAPI2.Paint native commands
            {
                return ExecutePCPCommandList((PaintCommandIds)paintCommandId, list);
            }
            return new PCPResponse(ExecuteCommand(paintCommandId, list));
        }
    }
}
