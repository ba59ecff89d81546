using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Clients use this enum to identify themselves towards the EventLogFeeder.exe when using
    /// the settings communication channel.
    /// </summary>
    public enum ClientID
    {
        /// <summary>
        /// The ID the SetpointP2S.dll provides when connecting to the EventLogFeeder.exe to subscribe for settings events
        /// </summary>
        TPU = 1,
        /// <summary>
        /// The ID the Tsp206Target.dll provides when connecting to the EventLogFeeder.exe to subscribe for settings events
        /// </summary>
        PLC = 2,
        /// <summary>
        /// The ID the AutoShapeSetpointTrigger.dll provides when connecting to the EventLogFeeder.exe to subscribe for settings events
        /// </summary>
        MIS = 3,
        /// <summary>
        /// A future ID that the PaintMixer.exe should provide when connecting to the EventLogFeederEXE to subscribe for settings events generated
        /// from an external PaintMixxer when not generated from the MIS.
        /// </summary>
        ExternalGUI = 4
    }
}
