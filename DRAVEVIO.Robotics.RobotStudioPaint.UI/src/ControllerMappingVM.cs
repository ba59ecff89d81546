/*
 * Holds the editable state behind a controller mapping view. ControllerMappingInfoVM keeps a
 * VcName, a VcUniqueID, its own copies of the available mappings and the selected one. Each
 * ControllerMappingVM holds one controller's system name, IP, user name, password and
 * default-credential flag, and raises a change notification from every setter so bound views
 * refresh. Edits are tracked with IsDirty: the credential and address setters and a selection in
 * ControllerMappingInfoVM set it, and the ControllerMappingVM constructor clears it.
 * GetUpdateValue turns the edited state back into a ControllerMappingValues.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class ControllerMappingInfoVM : ViewBase
    {
        /// <summary>
        /// The constructor fills this initially empty collection. Replacing it through the setter
        /// does not touch SelectedControllerMappingVM, which can then refer to an item that is not
        /// in the new collection.
        /// </summary>
        private ObservableCollection<ControllerMappingVM> controllerMappingVMCollection = new ObservableCollection<ControllerMappingVM>();
        private string vcName;
        private string vcUniqueID;
        private ControllerMappingVM selectedControllerMappingVM;
        private readonly UCControllerMappingViewModel parentVM;

        public ControllerMappingInfoVM(ControllerMappingInfo controllerMappingInfo, ObservableCollection<ControllerMappingVM> controllerMappingVMCollection, UCControllerMappingViewModel parentVM)
        {
            this.parentVM = parentVM;
            // VcName is set through its field, so no change notification is raised for it, unlike
            // VcUniqueID on the next line.
            this.vcName = controllerMappingInfo.VcName;
            this.VcUniqueID = controllerMappingInfo.VcUniqueID;

            // Each mapping is copied into a new ControllerMappingVM, so edits in this view model
            // do not change the items of the passed collection.
            foreach (ControllerMappingVM item in controllerMappingVMCollection)
            {
                // The copy keeps IsNotInNetwork and IsNew, but always starts with IsDirty false
                // and the default WarningMessageToolTip, whatever the source item held. SystemIP
                // passes through the trimming setter again, so a source value with leading or
                // trailing spaces is stored without them.
                ControllerMappingVM newItem = new ControllerMappingVM(new ControllerMappingValues() { SystemName = item.SystemName, SystemIP = item.SystemIP, UserName = item.UserName, Password = item.Password, IsDefaultCredentialChecked = item.IsDefaultCredentialChecked }, item.IsNotInNetwork, item.IsNew);
                this.ControllerMappingVMCollection.Add(newItem);
            }
            // The selection is matched by SystemIP among the copies and is null if none matches.
            // It is set through the field, so no item is marked dirty.
            this.selectedControllerMappingVM = this.ControllerMappingVMCollection.ToList().FirstOrDefault(x => x.SystemIP == controllerMappingInfo.ControllerMappingValue.SystemIP);
        }

        public string VcName
        {
            get
            {
                return vcName;
            }
            set
            {
                vcName = value;
                NotifyPropertyChanged("VcName");
            }
        }

        public string VcUniqueID
        {
            get
            {
                return vcUniqueID;
            }
            set
            {
                vcUniqueID = value;
                NotifyPropertyChanged("VcUniqueID");
            }
        }

        public ControllerMappingVM SelectedControllerMappingVM
        {
            get
            {
                return selectedControllerMappingVM;
            }
            set
            {
                // A null selection is ignored, so the previous selection stays in place.
                if (value == null)
                    return;
                // Assigning the item that is already selected still marks it dirty and raises the
                // notification. The previously selected item keeps its own IsDirty value.
                selectedControllerMappingVM = value;
                // Choosing a mapping marks it dirty.
                selectedControllerMappingVM.IsDirty = true;
                NotifyPropertyChanged("SelectedControllerMappingVM");
            }
        }

        public ObservableCollection<ControllerMappingVM> ControllerMappingVMCollection
        {
            get
            {
                return controllerMappingVMCollection;
            }
            set
            {
                controllerMappingVMCollection = value;
                NotifyPropertyChanged("ControllerMappingVMCollection");
            }
        }
    }

    public class ControllerMappingVM : ViewBase
    {
        /// <summary>
        /// The tooltip starts as the "controller not found" text.
        /// </summary>
        private string warningMessageToolTip = ResManager.GetString("CONTROLLER_NOTFOUND");

        private string password;

        private string systemIP;

        private string systemName;

        private string userName;

        private bool isNotInNetwork;

        private bool isDefaultCredentialChecked;

        /// <summary>
        /// The Password, SystemIP, SystemName, UserName and IsDefaultCredentialChecked setters set
        /// this to true. IsNotInNetwork, IsNew and WarningMessageToolTip leave it unchanged, and
        /// only the IsDirty setter can clear it after construction.
        /// </summary>
        private bool isDirty;
        private bool isNew;

        public ControllerMappingVM(ControllerMappingValues controllerMappingValue, bool isNotInNetwork = false, bool isnew = false)
        {
            // Each of these setters raises its own notification and sets IsDirty before the reset
            // below.
            this.Password = controllerMappingValue.Password;
            this.SystemName = controllerMappingValue.SystemName;
            this.SystemIP = controllerMappingValue.SystemIP;
            this.UserName = controllerMappingValue.UserName;
            this.IsNotInNetwork = isNotInNetwork;
            // The field is set directly so the constructor does not go through the setter.
            this.isDefaultCredentialChecked = controllerMappingValue.IsDefaultCredentialChecked;
            // The property setters above all set IsDirty, so it is reset here. A freshly built
            // item always starts clean.
            this.isDirty = false;
            // IsNew is assigned after the reset, and its setter does not touch isDirty, so the new
            // item stays clean.
            this.IsNew = isnew;
        }

        public string WarningMessageToolTip
        {
            get { return this.warningMessageToolTip; }
            set
            {
                this.warningMessageToolTip = value;
                NotifyPropertyChanged("WarningMessageToolTip");
            }
        }
        public bool IsNotInNetwork
        {
            get { return this.isNotInNetwork; }
            set
            {
                this.isNotInNetwork = value;
                NotifyPropertyChanged("IsNotInNetwork");
            }
        }

        public bool IsDefaultCredentialChecked
        {
            get { return this.isDefaultCredentialChecked; }
            set
            {
                this.isDefaultCredentialChecked = value;
                this.IsDirty = true;
                this.NotifyPropertyChanged("IsDefaultCredentialChecked");
            }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                // The value is not compared first, so assigning the current value still raises the
                // notification.
                isDirty = value;
                NotifyPropertyChanged("IsDirty");
            }
        }

        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
                this.IsDirty = true;
                this.NotifyPropertyChanged("Password");
            }
        }

        public string SystemIP
        {
            get
            {
                return this.systemIP;
            }
            set
            {
                // Only spaces are trimmed from both ends. Null stays null.
                this.systemIP = value?.Trim(' ');
                // Only the space character is removed. A value of " abc\t" is stored as "abc\t",
                // and the change marks the item dirty even if the trimmed text equals the old
                // value.
                this.IsDirty = true;
                this.NotifyPropertyChanged("SystemIP");
            }
        }

        public string SystemName
        {
            get
            {
                return this.systemName;
            }
            set
            {
                this.systemName = value;
                this.IsDirty = true;
                this.NotifyPropertyChanged("SystemName");
            }
        }

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
                this.IsDirty = true;
                this.NotifyPropertyChanged("UserName");
            }
        }

        public bool IsNew
        {
            get
            {
                return this.isNew;
            }
            set
            {
                this.isNew = value;
                this.NotifyPropertyChanged("IsNew");
            }
        }

        /// <summary>
        /// Returns a new ControllerMappingValues built from the current edited values.
        /// </summary>
        public ControllerMappingValues GetUpdateValue()
        {
            // Each call builds a new object from the properties, so SystemIP is the trimmed form.
            // IsNotInNetwork, IsNew and IsDirty are not carried into the result.
            return new ControllerMappingValues() { SystemName = this.SystemName, SystemIP = this.SystemIP, UserName = this.UserName, Password = this.Password, IsDefaultCredentialChecked = this.IsDefaultCredentialChecked };
        }
    }
}
