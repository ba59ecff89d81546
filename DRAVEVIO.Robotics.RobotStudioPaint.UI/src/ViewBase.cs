using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>An abstract base ViewModel.</summary>
    public abstract class ViewBase : INotifyPropertyChanged
    {
        /// <summary>Event queue for all and to notify PropertyChanged.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises the property changed event.</summary>
        /// <param name="propertyName">Name of the property.</param>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers nothing is raised; CallerMemberName fills the name when it is
            // called from a property without arguments.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
