/*
 * Lists surface profile kinds as integer codes; Default is 0, and from Fillet on each code is a
 * distinct power of two, 1 through 128.
 */
namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public enum PpSurfaceProfileType
    {
        Default             = 0,
        Fillet              = 1,
        Lap                 = 2,
        VGrove              = (4),        
        HVGrove             = (8),
        Corner              = (16),
        Butt                = (32),
        Edge                = (64),
        Surface             = (128)
    }
}
