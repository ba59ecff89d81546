using System.ComponentModel;
using System.Runtime.CompilerServices;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs
{
    /// <summary>
    /// An editor that VmGenericFileEditor hosts: it tells whether it has unsaved changes and saves,
    /// cancels or reloads them for the selected controller.
    /// </summary>
    public abstract class FileEditorBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract bool IsDirty { get; }

        public abstract void OnSave();

        public abstract void OnCancel();

        public abstract void OnControllerSelectionChanged(PaintController currentController);

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
