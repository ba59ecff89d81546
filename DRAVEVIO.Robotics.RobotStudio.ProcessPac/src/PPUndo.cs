/*
 * Wraps the project undo context in static helpers; the start and end calls log failures instead
 * of throwing. UndoStepStart and UndoStepEnd bracket normal steps. The temp helpers come in pairs,
 * UndoStartTemp with UndoEndTemp and UndoSuspendTemp with UndoResumeTemp, and both pairs use the
 * shared TempUndoActive flag. UndoStepClear and UndoStepRollback have no handler, so their
 * exceptions reach the caller.
 */
using DRAVEVIO.Robotics.RobotStudio;
using System;
using System.Runtime.InteropServices;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
        public class PPUndo
        {
            /// <summary>
            /// UndoStartTemp and UndoSuspendTemp set this flag, and UndoEndTemp and UndoResumeTemp
            /// clear it; because both pairs share it, one pair should finish before the other
            /// begins.
            /// </summary>
            public static bool TempUndoActive;

            public static void UndoStepStart(string undoStepName, bool appendIfPossible = false)
            {
                try
                {
                    // When a step is already open, the call joins it under that step's current
                    // name, so undoStepName is ignored in that case.
                    if (Project.UndoContext.IsInUndoStep)
                    {
                        Project.UndoContext.AppendToUndoStep(Project.UndoContext.CurrentUndoStepName);
                    }
                    else
                    {
                        if (!Project.UndoContext.IsInUndoStep)
                            Project.UndoContext.BeginUndoStep(undoStepName);
                    }
                }
                catch (COMException ex)
                {
                    // COM failures are logged as message text only; other exceptions are logged
                    // with the full exception object.
                    OutputLogMessage(ex);
                }
                catch (Exception ex)
                {
                    ErrorLog(ex);
                }
            }

            private static void OutputLogMessage(COMException msg)
            {
                string str = msg.Message;
                // A null or empty message produces no log entry.
                if (str != null && str != string.Empty)
                {
                    Logger.AddMessage(new LogMessage(str, "Painting PowerPac", LogMessageSeverity.Error));
                }
            }

            public static void ErrorLog(Exception exception)
            {
                Logger.AddMessage(new ExceptionLogMessage("Exception has occurred : DoubleClick to find more details", "Painting PowerPac", exception));
            }

            public static void UndoStepEnd()
            {
                try
                {
                    if (Project.UndoContext.IsInUndoStep)
                        Project.UndoContext.EndUndoStep();
                }
                catch (COMException ex)
                {
                    OutputLogMessage(ex);
                }
                catch (Exception ex)
                {
                    ErrorLog(ex);
                }
            }

            public static void UndoStepClear()
            {
                Project.UndoContext.Clear();
            }

            public static void UndoStepRollback()
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
            }

            public static void UndoStartTemp(string name)
            {
                Project.UndoContext.BeginUndoStep(name);
                TempUndoActive = true;
            }

            public static void UndoEndTemp()
            {
                // The step is ended only when the flag is set and a step is still open, but the
                // flag is cleared either way.
                if (TempUndoActive && Project.UndoContext.IsInUndoStep)
                    Project.UndoContext.EndUndoStep();
                TempUndoActive = false;
            }

            public static void UndoSuspendTemp()
            {
                // With no open step nothing is suspended and the flag stays unchanged, so a later
                // UndoResumeTemp acts only if the flag was set elsewhere.
                if (Project.UndoContext.IsInUndoStep)
                {
                    Project.UndoContext.SuspendUndoStep();
                    TempUndoActive = true;
                }
            }

            public static void UndoResumeTemp()
            {
                if (TempUndoActive)
                {
                    Project.UndoContext.ResumeUndoStep();
                    TempUndoActive = false;
                }
            }
        }
}
