namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// What loading does with a module that the task already has.
    /// </summary>
    public enum LoadAction
    {
        Reload,
        Overwrite,
        OverwriteAndReload
    }

    /// <summary>
    /// A module chosen for loading into a controller's task, and what to do with it.
    /// </summary>
    public class ModuleData
    {
        public string ModuleName { get; set; }

        public LoadAction Action { get; set; }
    }
}
