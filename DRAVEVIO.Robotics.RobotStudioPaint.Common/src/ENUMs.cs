using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common;

/// <summary>
/// This enum contains the license types:
/// Online, Free and Full licenses of RobotStudio
/// </summary>
public enum FeatureLevel
{ Online, Free, Full
}
/// <summary>
/// Enumerates the supported file types.
/// </summary>
[Flags]
public enum FileTypes
{ Station, Library
}

/// <summary>
/// - Graphics file rotation
/// </summary>
public enum Rotate
{
    /// <summary>
    /// Values are rotation angles in degrees, negative meaning counterclockwise.
    /// </summary>
    FLIP180 = 180,
    CLOCKWISE = 90,
    COUNTERCLOCKWISE = -90,
}

/// <summary>
/// Defines project file type values as numbers.
/// </summary>
[Flags]
public enum ProjectFileTypes
{ rsstn = 1, rslib = 2, rsxml = 4, rspag = 8, mod = 64, cfg = 128
}

/// <summary>
/// None is zero so a default-initialised field reads as no type.
/// </summary>
public enum DataType
{
    None = 0,
    /// <summary>
    /// - boolean
    /// </summary>
    @bool = 1,
    RapidBool
}

/// <summary>
/// Each model kind has its own bit, so a mask can select several kinds; None matches no kind.
/// </summary>
public enum RSModelType
{
    None = 0x0000,
    /// <summary>
    /// - The type of robot
    /// </summary>
    MechanismRobot = 0x0001,
    /// <summary>
    /// - The type of tool
    /// </summary>
    MechanismTool = 0x0002,
    /// <summary> 
    /// - The type of conveyor
    /// </summary>
    MechanismConveyor = 0x0004,
    /// <summary>
    /// - The type of external axis
    /// </summary>
    MechanismExternalAxis = 0x0008,
    /// <summary>
    /// - Other mechanism types
    /// </summary>
    MechanismOthers = 0x0010,
    /// <summary>
    /// - The type of part
    /// </summary>
    Part = 0x0020,
    /// <summary>
    /// - Graphic Component Group
    /// </summary>
    GraphicComponentGroup = 0x0040,
    /// <summary>
    /// Smart Component Group
    /// </summary>
    SmartComponent = 0x0080,
}
