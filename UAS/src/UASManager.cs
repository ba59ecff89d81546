using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS.BusinessLogic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UAS
{
    /// <summary>
    /// The user authorisation of the add-in: who may use which function, and the login view.
    /// </summary>
    public class UASManager
    {
        public delegate void GUIClosed();
        public delegate void DeactivatePP();

        public event GUIClosed GUIClosedEvent;
        public event DeactivatePP PPDeactiveEvent;

        public static UASManager Instance { get; } = new UASManager();

        private UASManager() { }

        /// <summary>Null until Init has read the settings file.</summary>
        public UASModel Model { get; private set; }

        public bool RobotStudioLicenseValid { get; set; }
        public bool PaintingLicenseValid { get; set; }

        /// <summary>Reads the settings file that ships next to this assembly (where it was loaded from, not a shadow copy).</summary>
        public void Init()
        {
            string folder = Path.GetDirectoryName(new System.Uri(typeof(UASManager).Assembly.CodeBase).LocalPath);
            Model = new UASModel(Path.Combine(folder, "UASSettings.xml"));
        }

        public void Uninit()
        {
            Model?.Logout();
        }

        /// <summary>The functions the logged-in user may use; all of them while the authorisation is off.</summary>
        public FunctionList GetFunctionListForUser()
        {
            if (!Model.UASEnabled)
            {
                return Model.Functions;
            }
            return Model.CurrentUser?.Functions ?? new FunctionList();
        }

        public bool IsAuthorised(string functionId)
        {
            return Model == null || !Model.UASEnabled || GetFunctionListForUser().FindFunctionByID(functionId) != null;
        }

        /// <summary>The guarded functions the logged-in user may not use; null while the authorisation is off.</summary>
        public List<UASFunction> HiddenFeatures
        {
            get
            {
                if (Model == null || !Model.UASEnabled)
                {
                    return null;
                }
                FunctionList allowed = GetFunctionListForUser();
                return Model.Functions.Where(f => allowed.FindFunctionByID(f.Id) == null).ToList();
            }
        }

        /// <summary>Shows the login view in a dialog until a user has logged in or the view is closed.</summary>
        public void PromptForLogin()
        {
            Window dialog = new Window { Title = "Login", Content = HandleToUI(), SizeToContent = SizeToContent.WidthAndHeight };
            GUIClosed close = () => dialog.Close();
            GUIClosedEvent += close;
            PPDeactiveEvent += close.Invoke;
            dialog.ShowDialog();
            GUIClosedEvent -= close;
            PPDeactiveEvent -= close.Invoke;
        }

        /// <summary>
        /// The login view. Closing it without a logged-in user while the authorisation is on asks
        /// the add-in to deactivate.
        /// </summary>
        public UserControl HandleToUI()
        {
            TextBox user = new TextBox { Margin = new Thickness(4) };
            PasswordBox password = new PasswordBox { Margin = new Thickness(4) };
            TextBlock status = new TextBlock { Margin = new Thickness(4), TextWrapping = TextWrapping.Wrap };
            Button login = new Button { Content = "Login", Margin = new Thickness(4) };
            Button close = new Button { Content = "Close", Margin = new Thickness(4) };
            login.Click += (s, e) =>
            {
                string message = string.Empty;
                if (Model.Login(user.Text, password.Password, user.Text, ref message))
                {
                    GUIClosedEvent?.Invoke();
                }
                status.Text = message;
            };
            close.Click += (s, e) =>
            {
                if (Model.UASEnabled && Model.CurrentUser == null)
                {
                    PPDeactiveEvent?.Invoke();
                }
                else
                {
                    GUIClosedEvent?.Invoke();
                }
            };
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = "User", Margin = new Thickness(4) });
            panel.Children.Add(user);
            panel.Children.Add(new TextBlock { Text = "Password", Margin = new Thickness(4) });
            panel.Children.Add(password);
            panel.Children.Add(login);
            panel.Children.Add(close);
            panel.Children.Add(status);
            return new UserControl { Content = panel };
        }
    }
}
