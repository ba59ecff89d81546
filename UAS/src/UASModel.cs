/*
 * Loads authorisation settings from an XML file, tracks which user is logged in, and hides or
 * restores parts of the RobotStudio user interface. The constructor reads every function first and
 * then every user, linking each user's functions to that shared list. Login and Logout move users
 * between CurrentUser and LastLoggedUser and announce each change through the UASBase events.
 * HideRobotStudioTabs and HideFeaturesInFileTab record each item they hide, and RemoveLoginStatus
 * shows those items again and clears the records, so it belongs after the hide calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UAS.BusinessLogic
{
    public enum Severity { Normal, Warning, Error, Debug }

    public delegate void UserLoginChanged();

    /// <summary>A function that the authorisation guards, named by its command id.</summary>
    public class UASFunction
    {
        public UASFunction(string id) { Id = id; }
        public string Id { get; }
    }

    public class FunctionList : List<UASFunction>
    {
        public FunctionList() { }
        public FunctionList(IEnumerable<UASFunction> functions) : base(functions) { }

        /// <summary>
        /// Compares ids with case-sensitive string equality; with duplicate ids the first match
        /// wins, and with no match the result is null.
        /// </summary>
        public UASFunction FindFunctionByID(string id)
        {
            return this.FirstOrDefault(f => f.Id == id);
        }
    }

    public class User
    {
        public User(string name, string password, FunctionList functions) { Name = name; Password = password; Functions = functions; }
        public string Name { get; }
        internal string Password { get; }
        public FunctionList Functions { get; }
        /// <summary>The person working remotely under this login, shown in the change log.</summary>
        public string RemoteUser { get; set; }
        public override string ToString() { return Name; }
    }

    public abstract class UASBase
    {
        public delegate void UASLogEvent(Severity severity, string msg);
        public delegate void UserLoggedInEvent(string userName);

        public event UASLogEvent OnUASLogEvent;
        public event UserLoggedInEvent OnUserLoggedInEvent;
        public event UserLoginChanged OnUserLoginChanged;

        /// <summary>
        /// Handlers are optional: with no subscriber, Log, FireUserLoggedIn and
        /// FireUserLoginChangedEvent do nothing.
        /// </summary>
        protected void Log(Severity severity, string msg) { OnUASLogEvent?.Invoke(severity, msg); }
        protected void FireUserLoggedIn(string userName) { OnUserLoggedInEvent?.Invoke(userName); }
        public void FireUserLoginChangedEvent() { OnUserLoginChanged?.Invoke(); }
    }

    /// <summary>
    /// The users and functions read from the settings file, and who is logged in.
    /// </summary>
    public class UASModel : UASBase
    {
        /// <summary>
        /// Id of the File-tab control that HideFeaturesInFileTab leaves visible and
        /// RemoveLoginStatus removes.
        /// </summary>
        private const string LoginStatusId = "Login_Status";
        private readonly List<User> _users;
        /// <summary>
        /// Hold exactly the items the hide methods turned off, so RemoveLoginStatus re-shows only
        /// those.
        /// </summary>
        private readonly List<RibbonTab> _hiddenTabs = new List<RibbonTab>();
        private readonly List<CommandBarControl> _hiddenFileFeatures = new List<CommandBarControl>();

        public UASModel(string settingsFile)
        {
            // XDocument.Load throws if the file is missing or is not well-formed XML.
            XElement root = XDocument.Load(settingsFile).Root;
            // A missing Enabled attribute casts to null and gives false; text that is not a valid
            // xs:boolean makes the cast throw FormatException.
            UASEnabled = (bool?)root.Attribute("Enabled") ?? false;
            // Functions must be filled before the user parsing below, which looks ids up in it; a
            // Function element without an Id attribute gets a null Id.
            Functions = new FunctionList(root.Element("Functions").Elements("Function").Select(f => new UASFunction((string)f.Attribute("Id"))));
            // Each user's Function ids are resolved against Functions, and unknown ids are
            // dropped: with functions A and B, a user listing A and C gets only A.
            _users = root.Element("Users").Elements("User").Select(u => new User((string)u.Attribute("Name"), (string)u.Attribute("Password"),
                new FunctionList(u.Elements("Function").Select(f => Functions.FindFunctionByID((string)f.Attribute("Id"))).Where(f => f != null)))).ToList();
        }

        public bool UASEnabled { get; set; }
        /// <summary>Every function the authorisation knows.</summary>
        public FunctionList Functions { get; }
        public User CurrentUser { get; private set; }
        /// <summary>The user who was logged in before the current one.</summary>
        public User LastLoggedUser { get; private set; }
        public bool unSavedChanges;

        public bool Login(string user, string password, string remoteUser, ref string message)
        {
            // The name must match exactly, and with duplicate names only the first user is ever
            // checked.
            User found = _users.FirstOrDefault(u => u.Name == user);
            // Unknown user and wrong password give the same message and return false, leaving
            // CurrentUser unchanged.
            if (found == null || found.Password != password)
            {
                message = string.Format("Wrong user name or password for user: {0}", user);
                Log(Severity.Warning, message);
                return false;
            }
            // With nobody logged in, LastLoggedUser keeps its value, which may have been set by
            // Logout.
            if (CurrentUser != null)
            {
                LastLoggedUser = CurrentUser;
            }
            // A fresh User carries RemoteUser, so the entry in _users stays unchanged; the
            // FunctionList instance, however, is shared with that entry.
            CurrentUser = new User(found.Name, found.Password, found.Functions) { RemoteUser = remoteUser };
            message = string.Format("User: {0} logged in", user);
            Log(Severity.Normal, message);
            // Both events fire after CurrentUser is set, so their handlers already see the new
            // user.
            FireUserLoggedIn(user);
            FireUserLoginChangedEvent();
            return true;
        }

        public void Logout()
        {
            // Logging out with nobody logged in raises no event.
            if (CurrentUser == null)
            {
                return;
            }
            Log(Severity.Normal, string.Format("User: {0} logged out", CurrentUser.Name));
            LastLoggedUser = CurrentUser;
            CurrentUser = null;
            FireUserLoginChangedEvent();
        }

        public void ChangeRemoteUser(string remoteUser)
        {
            // Needs a logged-in user; with CurrentUser null this line throws
            // NullReferenceException.
            CurrentUser.RemoteUser = remoteUser;
            Log(Severity.Normal, string.Format("Remote user changed to: {0}", remoteUser));
        }

        /// <summary>Hides the ribbon tabs until RemoveLoginStatus, while another user's changes are unsaved.</summary>
        public void HideRobotStudioTabs()
        {
            // Only tabs that are visible now are recorded, so a tab that was already hidden stays
            // hidden after RemoveLoginStatus. A second call finds nothing visible and adds no
            // duplicates.
            foreach (RibbonTab tab in UIEnvironment.RibbonTabs.Where(t => t.Visible))
            {
                tab.Visible = false;
                _hiddenTabs.Add(tab);
            }
        }

        /// <summary>Hides everything in the File tab except the login status.</summary>
        public void HideFeaturesInFileTab()
        {
            foreach (CommandBarControl control in UIEnvironment.ApplicationMenu.Controls.Where(c => c.Visible && c.Id != LoginStatusId))
            {
                control.Visible = false;
                _hiddenFileFeatures.Add(control);
            }
        }

        /// <summary>Removes the login status from the File tab and shows what was hidden again.</summary>
        public void RemoveLoginStatus()
        {
            // Every control carrying the login status id is removed, not just the first.
            UIEnvironment.ApplicationMenu.Controls.RemoveAll(c => c.Id == LoginStatusId);
            _hiddenTabs.ForEach(t => t.Visible = true);
            _hiddenFileFeatures.ForEach(c => c.Visible = true);
            // Clearing ends the cycle, so a later RemoveLoginStatus shows nothing that a newer
            // hide call did not record.
            _hiddenTabs.Clear();
            _hiddenFileFeatures.Clear();
        }

        public void UpdateApplicationMenu(string activeControlId)
        {
            // If no control has that id, FirstOrDefault gives null and the active backstage
            // control becomes null.
            UIEnvironment.ApplicationMenu.ActiveBackstageControl = UIEnvironment.ApplicationMenu.Controls.FirstOrDefault(c => c.Id == activeControlId);
        }
    }
}
