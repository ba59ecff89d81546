/*
 * Holds one row of the validator result list: the instruction's display text, its procedure name,
 * a tooltip, an icon and the project object the row stands for. Every property except Tag stores
 * its value and then raises PropertyChanged with its own name, so bound list view cells refresh
 * when a value is set.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Class ListViewItemsData.
    /// </summary>
    public class ListViewItemsData : INotifyPropertyChanged
    {
        private string m_InfoText;
        private ImageSource m_Imagepath;
        private string m_ResolutionText;
        private string m_ProcedureText;
        private string m_TooltipText;

        /// <summary>
        /// Backed by m_Imagepath; the string passed to OnPropertyChanged must match the property
        /// name exactly, or bindings to the icon will not refresh.
        /// </summary>
        public ImageSource MyImageSource
        {
            get => m_Imagepath;
            set
            {
                m_Imagepath = value;
                OnPropertyChanged("MyImageSource");
            }
        }

        public string InfoText
        {
            get => m_InfoText;
            set
            {
                m_InfoText = value;
                OnPropertyChanged("InfoText");
            }
        }

        public string TooltipText
        {
            get => m_TooltipText;
            set
            {
                m_TooltipText = value;
                OnPropertyChanged("TooltipText");
            }
        }

        public string ResolutionText
        {
            get => m_ResolutionText;
            set
            {
                m_ResolutionText = value;
                OnPropertyChanged("ResolutionText");
            }
        }
        
        public string ProcedureText
        {
            get => m_ProcedureText;
            set
            {
                m_ProcedureText = value;
                OnPropertyChanged("ProcedureText");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; the owning control reads it to push the
        /// row's instruction back into the station selection.
        /// </summary>
        public DRAVEVIO.Robotics.RobotStudio.ProjectObject Tag { get; set; }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
    
}
