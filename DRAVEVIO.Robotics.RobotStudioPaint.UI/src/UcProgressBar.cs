using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UcProgressBar.xaml
    /// </summary>
    public partial class UCProgressBar : Window
    {
        #region declare variables
        object sourceobject;
        #endregion
        #region UCProgressBar
        /// <summary>
        /// UCProgressBar constructor
        /// </summary>
        public UCProgressBar(object sourceobject)
        {
            // Set Culture info
            Thread.CurrentThread.CurrentCulture = ResManager.CultureInfo;
            InitializeComponent();
            //Sets the string in Cancle button of progressbar xaml
            btnCancel.Content = ResManager.GetString("BTN_CANCEL");
            //Sets the background property of progress xaml with the application
            // background color of robotstudio
            Background = UIHelper.GetRSBackGroundColor();
            this.sourceobject = sourceobject;
            //Sets the data context of the object
            this.DataContext = sourceobject;
            // The work starts on Loaded, so the window is on screen before DoWork begins.
            Loaded += new RoutedEventHandler(AutoPathProgressBar_Loaded);
        }
        #endregion
        #region AutoPathProgressBar_Loaded
        async private void AutoPathProgressBar_Loaded(object sender, RoutedEventArgs e)
        {
            
            try
            {
                // The source object must have a public parameterless method named DoWork;
                // otherwise methodInfo is null and the Invoke call throws inside the task.
                MethodInfo methodInfo = sourceobject.GetType().GetMethod("DoWork");
                // Reflection wraps exceptions thrown by DoWork in TargetInvocationException, so
                // the license catch below does not see a license exception raised inside DoWork.
                await Task.Run(()=> methodInfo.Invoke(sourceobject,null));

            }
            catch (RobotStudioLicenseException notWorkingExp)
            {
                Helper.OutputLog(LogMessageSeverity.Warning, notWorkingExp.Message);
            }
            catch (Exception ex)
            {
                // Logs InnerException, which is the DoWork failure when it came through
                // reflection; for other exceptions it may be null.
                Helper.ErrorLog(ex.InnerException);
            }
            finally
            {
                // The window always closes when the work ends, fails or is stopped by a license
                // error.
                Close();
            }
        }
        #endregion
        #region Window_KeyDown
        /// <summary>
        /// Event definition for blocking key down event
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Blocks Alt+F4 and Escape so the user cannot close the window while the work is still
            // running.
            if (e.Key == Key.System && e.SystemKey == Key.F4)
                e.Handled = true;
            if(e.Key == Key.Escape)
            {
                e.Handled = true;
            }
        }
        #endregion
        #region Window_MouseLeftButtonDown
        /// <summary>
        /// Event definition for blocking window drag event
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Cannot do drag because there is no frame.
            DragMove();
        }
        #endregion
    }
}
