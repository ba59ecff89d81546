/*
 * Selects one of three editor kinds: programs, materials or segments.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs
{
    public enum FileEditorType
    {
        Programs,
        Materials,
        Segments
    }
}
