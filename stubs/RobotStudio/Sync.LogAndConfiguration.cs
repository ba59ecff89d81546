// Stand-in for the host program's API (DRAVEVIO RobotStudio): RAPID sync log, data declarations, instruction parameters, simulation configuration, tool data, licence expiry and shell file dialogs.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class LicenseInformation
    {
        public DateTime ExpirationDate { get; set; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class SyncLogMessage
    {
        public string Text { get; set; }
        /// <summary>The object's path, then the message text with {0} for the object's name.</summary>
        public string[] StringArguments { get; set; }
    }

    public partial class RapidSyncResult
    {
        public List<SyncLogMessage> LogMessages { get; } = new List<SyncLogMessage>();
    }

    /// <summary>Synchronize marks data and paths that a sync with the controller takes along.</summary>
    public abstract partial class RsDataDeclaration
    {
        public bool Synchronize { get; set; }
    }

    public partial class RsPathProcedure
    {
        public bool Synchronize { get; set; }
    }

    public partial class RsInstructionParameter
    {
        public RsPointType PointType { get; set; }
    }

    [Flags]
    public enum TrigValidity { Valid = 0, TrigPlaneOutsidePath = 1, TrigPlaneInsideZone = 2, TrigPlaneUnfitAxis = 4, None = 0, InvalidDO = 8, MissingDOParam = 16, NoDOSpecified = 32, PaintPathStartNotSet = 64, ResourceNamesInvalid = 128, TrackIDInvalid = 256, TrackIDNotPresent = 512 }

    public enum BuiltInDataRecorderMotionSignal { MotionPointer, TargetInstructionNumber, AbstractTasksSelectedMechunitMotionOffsLocationExtjoint1, ControllerTimestampJointTarget }

    public partial class RsLoadData
    {
        public RsLoadData(double mass, Vector3 centerOfGravity, Quaternion axesOfMoment, Vector3 inertia) { Mass = mass; CenterOfGravity = centerOfGravity; AxesOfMoment = axesOfMoment; Inertia = inertia; }
        public double Mass { get; }
        public Vector3 CenterOfGravity { get; }
        public Quaternion AxesOfMoment { get; }
        public Vector3 Inertia { get; }
    }

    public partial class RobotAxisValues
    {
        public RobotAxisValues() : this(new double[6]) { }
        public double Rax_1 { get => values[0]; set => values[0] = value; }
        public double Rax_2 { get => values[1]; set => values[1] = value; }
        public double Rax_3 { get => values[2]; set => values[2] = value; }
        public double Rax_4 { get => values[3]; set => values[3] = value; }
        public double Rax_5 { get => values[4]; set => values[4] = value; }
        public double Rax_6 { get => values[5]; set => values[5] = value; }
    }

    /// <summary>Something that can be attached to a mechanism's flange.</summary>
    public interface IAttachableChild { }

    public partial class ToolDataInfo
    {
        public string Name { get; set; }
        public Matrix4 ToolFrame { get; set; } = Matrix4.Identity;
    }

    public partial class TaskSimulationConfiguration
    {
        public bool Active { get; set; } = true;
        public string EntryPoint { get; set; } = "main";
    }

    public partial class ControllerSimulationConfiguration
    {
        private readonly Dictionary<RsTask, TaskSimulationConfiguration> _tasks = new Dictionary<RsTask, TaskSimulationConfiguration>();
        public TaskSimulationConfiguration this[RsTask task] => _tasks.TryGetValue(task, out var t) ? t : (_tasks[task] = new TaskSimulationConfiguration());
        public ControllerSimulationConfiguration TaskConfigurations => this;
    }

    public partial class SimulationConfiguration
    {
        public string Name { get; set; }
        private readonly Dictionary<RsIrc5Controller, ControllerSimulationConfiguration> _controllers = new Dictionary<RsIrc5Controller, ControllerSimulationConfiguration>();
        public List<ProjectObject> SimulatedObjects { get; } = new List<ProjectObject>();
        public SimulationConfiguration ControllerConfigurations => this;
        public ControllerSimulationConfiguration this[RsIrc5Controller controller] => _controllers.TryGetValue(controller, out var c) ? c : (_controllers[controller] = new ControllerSimulationConfiguration());
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public abstract partial class DialogControl { }

    public partial class DialogCheckBox : DialogControl
    {
        public DialogCheckBox(string text, bool isChecked) { Text = text; Checked = isChecked; }
        public string Text { get; }
        public bool Checked { get; set; }
    }

    /// <summary>The host's file dialogs, shown with WinForms dialogs.</summary>
    public partial class ShellSaveFileDialog
    {
        private string _filter = string.Empty;
        public List<DialogControl> Controls { get; } = new List<DialogControl>();
        public string DefaultExt { get; set; }
        public string DefaultFileName { get; set; }
        public string FileName { get; set; }
        public void SetFilter(string filter) => _filter = filter;
        public void AddControls(DialogControl[] controls) => Controls.AddRange(controls);
        /// <summary>
        /// Controls added through AddControls are never shown by this stub, so a DialogCheckBox
        /// keeps the Checked value it was built with; the host's shell dialog shows the added
        /// controls to the user.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var dialog = new SaveFileDialog { DefaultExt = DefaultExt, FileName = DefaultFileName, Filter = _filter })
            {
                DialogResult result = dialog.ShowDialog(owner);
                FileName = dialog.FileName;
                return result;
            }
        }
    }

    public partial class ShellOpenFileDialog
    {
        public bool MultiSelect { get; set; }
        public string DefaultExt { get; set; }
        public string InitialDirectory { get; set; }
        public string FileName { get; set; }
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var dialog = new OpenFileDialog { Multiselect = MultiSelect, DefaultExt = DefaultExt, InitialDirectory = InitialDirectory })
            {
                DialogResult result = dialog.ShowDialog(owner);
                FileName = dialog.FileName;
                return result;
            }
        }
    }
}

namespace RobotStudio.Services.RobApi
{
    public partial class RobApiException : Exception
    {
        public RobApiException(string message, int hResult) : base(message) { RobHResult = hResult; }
        public int RobHResult { get; }
    }
}
