/*
 * Constant help page file names, one per topic: conveyor setup, conveyor parameters, conveyor
 * simulation and paint thickness.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    public class ChmDef
    {
         public const string Topic_ConveyorSetup = @"doc28.html";
         public const string Topic_ConveyorParameters = @"doc30.html";
         public const string Topic_ConveyorSimulation = @"doc35.html";
         public const string Topic_PaintThickness = @"doc27.html";
    }
}
