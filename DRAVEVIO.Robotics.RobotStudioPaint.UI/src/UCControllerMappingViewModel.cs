/*
 * Maps each virtual controller in the station to an online controller system on the network and
 * stores the chosen mappings. The constructor subscribes to controller add and remove events,
 * seeds a shared pool of mapping entries with one blank entry, and calls Initialize. Initialize
 * merges stored mappings and reachable controllers into controllerMappingVMCollection and builds
 * one ControllerMappingInfoVM per controller over that pool. Apply writes every non-empty mapping
 * as XML into the station's "VcRcMapping" attribute and pushes the values into
 * PaintStation.Instance and the caller's list. Cancel rebuilds from the stored list, and Close
 * prompts about unsaved edits before closing the panel.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Xml;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Of the bool-returning Apply, Cancel and Close, only Close can return false, and only when
    /// the user cancels the save prompt.
    /// </summary>
    public class UCControllerMappingViewModel : ViewBase, ICrudOperation
    {
        /// <summary>
        /// Instance of Apply command
        /// </summary>
        private ICommand applyCommand;

        /// <summary>
        /// Instance of Cancel command
        /// </summary>
        private ICommand cancelCommand;

        /// <summary>
        /// Instance of close command
        /// </summary>
        private ICommand closeCommand;

        /// <summary>
        /// Instance of controllerload command
        /// </summary>
        private ICommand controllerLoadCommand;

        /// <summary>
        /// Instance of Controller ControllerMapping  List <see cref="controllerCollection"/> class>.
        /// </summary>
        private List<ControllerMappingInfo> controllerCollection;

        /// <summary>
        /// Instance of controller mapping VM VMs <see cref="ObservableCollection{ControllerMappingVM}"/> class>.
        /// </summary>
        private ObservableCollection<ControllerMappingVM> controllerMappingVMCollection = new ObservableCollection<ControllerMappingVM>();

        /// <summary>
        /// Instance of controllerMapping InfoVM collection.
        /// </summary>
        private ObservableCollection<ControllerMappingInfoVM> controllerMappingInfoVMCollection;

        /// <summary>
        /// Instance of OnlineController List
        /// </summary>
        private List<ControllerInfo> onlineController;

        /// <summary>
        /// Instance of selected ControllerMapping InfoVM List
        /// </summary>
        private ControllerMappingInfoVM selectedControllerMappingInfoVM;

        /// <summary>
        /// No mapping message.
        /// </summary>
        private string noMapping = ResManager.GetString("NOMAPPING");

        /// <summary>
        /// controller not found.
        /// </summary>
        private string controllerNotFound = ResManager.GetString("CONTROLLER_NOTFOUND");

        /// <summary>
        /// Mapped system not found
        /// </summary>
        private string mappedSystemNotFound = ResManager.GetString("MAPPED_SYSTEM_NOT_FOUND");

        /// <summary>
        /// Gets the Controller Load Command.
        /// </summary>
        public ICommand ControllerLoadCommand
        {
            get
            {
                // Created on first read and cached, so the view always binds to one command
                // instance; loading is always allowed.
                if (controllerLoadCommand == null)
                {
                    controllerLoadCommand = new Programs.RelayCommand(
                    param => ControllerLoad(),
                    param => true);
                }

                return controllerLoadCommand;
            }
        }

        /// <summary>
        /// Gets the Apply Command.
        /// </summary>
        public ICommand ApplyCommand
        {
            get
            {
                if (applyCommand == null)
                {
                    // Apply is enabled only while at least one controller's selected mapping is
                    // IsDirty; the predicate dereferences SelectedControllerMappingVM on every
                    // entry, so each entry needs a selection.
                    applyCommand = new Programs.RelayCommand(
                    param => Apply(),
                    param => ControllerMappingInfoVMCollection.Any(x => x.SelectedControllerMappingVM.IsDirty));
                }

                return applyCommand;
            }
        }

        /// <summary>
        /// Gets the Cancel Command.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Uses the same enable rule as Apply, so Cancel is disabled when there is
                    // nothing to revert.
                    cancelCommand = new Programs.RelayCommand(
                    param => Cancel(),
                    param => ControllerMappingInfoVMCollection.Any(x => x.SelectedControllerMappingVM.IsDirty));
                }

                return cancelCommand;
            }
        }

        /// <summary>
        /// Gets the Close Command.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    // Always executable; whether the panel actually closes is decided inside
                    // Close.
                    closeCommand = new Programs.RelayCommand(
                    param => Close(),
                    param => true);
                }

                return closeCommand;
            }
        }

        /// <summary>
        /// Gets or sets the Controller Mapping Info VMList.
        /// </summary>
        public ObservableCollection<ControllerMappingInfoVM> ControllerMappingInfoVMCollection
        {
            get
            {
                return controllerMappingInfoVMCollection;
            }

            set
            {
                // Initialize assigns a new collection each time, and the notification makes the
                // bound list switch to it.
                controllerMappingInfoVMCollection = value;
                NotifyPropertyChanged("ControllerMappingInfoVMCollection");
            }
        }

        /// <summary>
        /// Gets or sets the Online Controller List.
        /// </summary>
        public List<ControllerInfo> OnlineController
        {
            get
            {
                return onlineController;
            }

            set
            {
                // Replaced by each GetonlineControllers call and set to null when the network
                // query returns null, so readers in Initialize and CheckForOnline guard it with ?.
                onlineController = value;
                NotifyPropertyChanged("OnlineController");
            }
        }

        /// <summary>
        /// Gets or sets the Selected Controller Mapping Info VMList.
        /// </summary>
        public ControllerMappingInfoVM SelectedControllerMappingInfoVM
        {
            get
            {
                return selectedControllerMappingInfoVM;
            }

            set
            {
                // Null assignments are ignored, so a FirstOrDefault miss after a rebuild leaves
                // the previous object selected.
                if (value == null)
                {
                    return;
                }

                selectedControllerMappingInfoVM = value;
                // CheckForOnline runs before the notification, so the warning tooltip and network
                // flag are already updated when the view reads the new selection.
                CheckForOnline(value);
                NotifyPropertyChanged("SelectedControllerMappingInfoVM");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UCControllerMappingViewModel" /> class.
        /// </summary>
        /// <param name="controllerCollection">The controller collection.</param>
        public UCControllerMappingViewModel(List<ControllerMappingInfo> controllerCollection)
        {
            // These handlers on UIManager.Instance stay attached until Close removes them, and
            // they keep this view model reachable until then.
            SubscribeEvents();
            // Kept by reference; Apply writes updated ControllerMappingValue objects into its
            // items, so the caller's list reflects saved mappings.
            this.controllerCollection = controllerCollection;
            // The blank entry, built from default ControllerMappingValues, stays in the pool
            // through every Initialize because GetControllerList adds to and returns this same
            // collection. Apply treats a selection with a null or empty SystemIP as unmapped.
            controllerMappingVMCollection.Add(new ControllerMappingVM(new ControllerMappingValues(), true, true));
            Initialize();
            // Selecting the first controller also runs CheckForOnline on it; with no controllers
            // FirstOrDefault gives null, which the setter ignores.
            SelectedControllerMappingInfoVM = ControllerMappingInfoVMCollection.FirstOrDefault();
        }

        /// <summary>
        /// Applies this instance.
        /// </summary>
        public bool Apply()
        {
            try
            {
                // Holds the mappings written to XML so they can be pushed into the station and
                // dialog lists after the attribute is stored.
                List<ControllerMappingInfo> updateSyncControllerIP = new List<ControllerMappingInfo>();
                XmlDocument document = new XmlDocument();
                XmlHelper.WriteDeclaration(document);
                // Each mapped controller adds a VirtualController child with its UniqueID and a
                // nested OnlineController element holding name, default-credential flag, the IP
                // under the attribute name SystemID, and optional credentials.
                XmlElement controllerNode = XmlHelper.AddElement(document, null, "Controllers");
                foreach (ControllerMappingInfoVM controllerName in ControllerMappingInfoVMCollection)
                {
                    ControllerMappingVM vm = controllerName.SelectedControllerMappingVM;
                    // Unmapped controllers are left out of the XML and get fresh empty values in
                    // both lists. Both FirstOrDefault results are dereferenced directly, so each
                    // VcUniqueID must exist in PaintStation.Instance.ControllerCollection and in
                    // controllerCollection.
                    if (string.IsNullOrEmpty(vm.SystemIP))
                    {
                        ////set null in static class
                        PaintStation.Instance.ControllerCollection.FirstOrDefault(x => x.VcUniqueID == controllerName.VcUniqueID).ControllerMappingValue = new ControllerMappingValues();
                        ////update dialogue box model
                        controllerCollection.FirstOrDefault(x => x.VcUniqueID == controllerName.VcUniqueID).ControllerMappingValue = new ControllerMappingValues();
                    }
                    else
                    {
                        XmlElement controllerMappingNode = XmlHelper.AddElement(document, controllerNode, "VirtualController");
                        XmlHelper.AddAttribute(document, controllerMappingNode, "UniqueID", controllerName.VcUniqueID);
                        XmlElement systemNode = XmlHelper.AddElement(document, controllerMappingNode, "OnlineController");
                        XmlHelper.AddAttribute(document, systemNode, "SystemName", vm.SystemName);
                        XmlHelper.AddAttribute(document, systemNode, "IsDefaultCredentialChecked", vm.IsDefaultCredentialChecked);
                        XmlHelper.AddAttribute(document, systemNode, "SystemID", vm.SystemIP);
                        // Credentials are written only when both user name and password are
                        // non-empty; the password is stored as the output of
                        // PasswordHelper.EncryptPassword.
                        if (!string.IsNullOrEmpty(vm.UserName) && !string.IsNullOrEmpty(vm.Password))
                        {
                            XmlHelper.AddAttribute(document, systemNode, "UserName", vm.UserName);
                            XmlHelper.AddAttribute(document, systemNode, "Password", PasswordHelper.EncryptPassword(vm.Password));
                        }

                        // The values returned by GetUpdateValue are what later gets pushed into
                        // the station and dialog lists.
                        vm.IsDirty = false;
                        ControllerMappingValues temp = vm.GetUpdateValue();
                        updateSyncControllerIP.Add(new ControllerMappingInfo { VcName = controllerName.VcName, VcUniqueID = controllerName.VcUniqueID, ControllerMappingValue = temp });
                    }
                }

                // The cast result is used without a null check, so Apply needs the active project
                // to be a Station.
                Station station = Project.ActiveProject as Station;
                // The attribute is removed and added again, so the stored XML always holds the
                // full current set. If every controller is unmapped, it stores a Controllers
                // element with no children.
                if (station.Attributes.ContainsAttributeKey("VcRcMapping"))
                {
                    station.Attributes.Remove("VcRcMapping");
                }

                station.Attributes.Add("VcRcMapping", document.InnerXml);

                foreach (var temp in updateSyncControllerIP)
                {
                    // Only controllers still present in PaintStation.Instance.ControllerCollection
                    // are updated; the Any check guards the station-side FirstOrDefault
                    // dereference.
                    if (!string.IsNullOrEmpty(temp.ControllerMappingValue.SystemIP) && PaintStation.Instance.ControllerCollection.Any(c => c.VcUniqueID == temp.VcUniqueID))
                    {
                        PaintStation.Instance.ControllerCollection.FirstOrDefault(x => x.VcUniqueID == temp.VcUniqueID).ControllerMappingValue = temp.ControllerMappingValue;
                        controllerCollection.FirstOrDefault(x => x.VcUniqueID == temp.VcUniqueID).ControllerMappingValue = temp.ControllerMappingValue;
                    }
                }

                // The selection is remembered by VcName because Initialize builds new
                // ControllerMappingInfoVM objects, so the old reference is no longer in the
                // collection.
                string selectedItemText = SelectedControllerMappingInfoVM.VcName;
                // Clears the dirty flag on every entry, including unmapped ones that skipped the
                // reset inside the loop.
                ControllerMappingInfoVMCollection.ToList().ForEach(x => x.SelectedControllerMappingVM.IsDirty = false);
                Initialize();
                NotifyPropertyChanged("ControllerMappingInfoVMCollection");

                SelectedControllerMappingInfoVM = controllerMappingInfoVMCollection.FirstOrDefault(x => x.VcName == selectedItemText);
                // After the attribute and lists are updated, the controller links and the path
                // browser's controller icons are refreshed.
                PaintStation.Instance.RefreshLinkController();
                UIManager.Instance.paintPathBrowser.SetIconToControllers();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// Cancel the Changes to the original
        /// </summary>
        public bool Cancel()
        {
            // Edits are discarded by rebuilding from controllerCollection, whose mapping values
            // this class changes only in Apply, so the view returns to the last applied state.
            Initialize();
            NotifyPropertyChanged("ControllerMappingInfoVMCollection");
            // The lambda reads VcName from the old selection before the setter runs, so the same
            // controller is selected among the rebuilt objects.
            SelectedControllerMappingInfoVM = ControllerMappingInfoVMCollection.FirstOrDefault(x => x.VcName == SelectedControllerMappingInfoVM.VcName);
            return true;
        }

        /// <summary>
        /// Close this Instance.
        /// </summary>
        public bool Close()
        {
            ////confirm for save changes
            UnsubscribeEvents();
            // With no controllers left in the station, pending edits are dropped so the save
            // prompt below is skipped.
            if (PaintStation.Instance.Controllers.Count <= 0)
            {
                ControllerMappingInfoVMCollection.ToList().ForEach(x => x.SelectedControllerMappingVM.IsDirty = false);
            }

            // Yes saves and No reverts before the panel closes; Cancel returns false and leaves
            // the panel open. Events are subscribed again when the close is abandoned.
            if (ControllerMappingInfoVMCollection.Any(x => x.SelectedControllerMappingVM.IsDirty))
            {
                var result = UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_CONFIRMSAVINGCHANGESFOR"), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    Apply();
                }
                else if (result == System.Windows.Forms.DialogResult.No)
                {
                    Cancel();
                }
                else if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    SubscribeEvents();
                    return false;
                }
            }

            // Reached after Yes or No, or when nothing is dirty.
            UIManager.Instance.CloseRightTWControl();
            return true;
        }

        /// <summary>
        /// Load Online Controllers and check with controller ip in controllerCollection for a match and use accordingly.
        /// </summary>
        private void ControllerLoad()
        {
            // The wait cursor covers the network query; it is set back to the arrow once every
            // controller's list has been extended.
            Mouse.OverrideCursor = Cursors.Wait;
            GetonlineControllers();
            // After the pool is refreshed, each controller's own list gets every pool entry whose
            // SystemIP it does not already contain, so entries are not duplicated by IP.
            foreach (var item in ControllerMappingInfoVMCollection)
            {
                foreach (var onController in controllerMappingVMCollection)
                {
                    if (!item.ControllerMappingVMCollection.Any(x => x.SystemIP == onController.SystemIP))
                    {
                        item.ControllerMappingVMCollection.Add(onController);
                    }
                }
            }

            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Gets the onlinecontrollers.
        /// </summary>
        private void GetonlineControllers()
        {
            // A null result from the query leaves the pool unchanged and skips the merge.
            OnlineController = ControllerOperation.GetControllerList();
            if (OnlineController == null)
            {
                return;
            }

            foreach (var item in OnlineController)
            {
                // An IP already in the pool is checked by system name. The same name clears
                // IsNotInNetwork and IsNew, while a different name marks the entry new and sets
                // the mapped-system-not-found tooltip.
                if (controllerMappingVMCollection.Any(x => x.SystemIP == item.IPAddress.ToString()))
                {
                    // The text is cut at the first '{' or '}' and the part before it is used for
                    // the lookup. For example, "a{b}" becomes "a", and text without braces stays
                    // whole.
                    string ipAddress = item.IPAddress.ToString().Split(new char[] { '{', '}' })[0];
                    var systemMap = controllerMappingVMCollection.FirstOrDefault(x => x.SystemIP == ipAddress);
                    if (systemMap.SystemName.CompareTo(item.SystemName) == 0)
                    {
                        systemMap.IsNotInNetwork = false;
                        systemMap.IsNew = false;
                    }
                    else
                    {
                        systemMap.WarningMessageToolTip = mappedSystemNotFound;
                        systemMap.IsNew = true;
                    }
                }
                else
                {
                    // An online controller with an IP not yet in the pool is added as a new entry
                    // built from its system name and IP text, with both constructor flags false.
                    ControllerMappingValues vm = new ControllerMappingValues()
                    {
                        SystemName = item.SystemName,
                        SystemIP = item.IPAddress.ToString()
                    };
                    controllerMappingVMCollection.Add(new ControllerMappingVM(vm, false, false));
                }
            }
        }

        /// <summary>
        /// Gets the controller list.
        /// </summary>
        /// <param name="controllerCollection">The controller collection.</param>
        /// <returns>Observable Collection of Controller MappingVM</returns>
        private ObservableCollection<ControllerMappingVM> GetControllerList(List<ControllerMappingInfo> controllerCollection)
        {
            ControllerMappingValues controllerMappingValue = null;
            bool isNew = false;
            foreach (var item in controllerCollection)
            {
                // The ?. skips null items. Stored mappings with a SystemIP are merged into the
                // pool: a new IP adds an entry carrying name, IP, credentials and
                // default-credential flag.
                if (item?.ControllerMappingValue.SystemIP != null)
                {
                    if (!controllerMappingVMCollection.Any(x => x.SystemIP == item.ControllerMappingValue.SystemIP))
                    {
                        isNew = true;
                        controllerMappingValue = new ControllerMappingValues()
                        {
                            SystemName = item.ControllerMappingValue.SystemName,
                            SystemIP = item.ControllerMappingValue.SystemIP,
                            UserName = item.ControllerMappingValue.UserName,
                            Password = item.ControllerMappingValue.Password,
                            IsDefaultCredentialChecked = item.ControllerMappingValue.IsDefaultCredentialChecked
                        };
                        controllerMappingVMCollection.Add(new ControllerMappingVM(controllerMappingValue, isNew, true));
                    }
                    else
                    {
                        ControllerMappingVM controllerMapping = controllerMappingVMCollection.FirstOrDefault(x => x.SystemIP == item.ControllerMappingValue.SystemIP);
                        // If an IP is already pooled under a different system name, the entry
                        // takes the stored name and gets the mapped-system-not-found tooltip.
                        if (controllerMapping != null && !string.Equals(controllerMapping.SystemName, item.ControllerMappingValue.SystemName))
                        {
                            controllerMapping.WarningMessageToolTip = mappedSystemNotFound;
                            controllerMapping.SystemName = item.ControllerMappingValue.SystemName;
                        }
                    }
                }
            }

            // Online controllers are merged after stored mappings, so an IP that is both stored
            // and online is then checked against the online system name. The same collection
            // instance is returned.
            GetonlineControllers();
            return controllerMappingVMCollection;
        }

        /// <summary>
        /// Initializes the controller mapping collections.
        /// </summary>
        private void Initialize()
        {
            // The assignment keeps the same pool object, so entries from earlier loads survive
            // every rebuild, including systems added by earlier ControllerLoad calls.
            controllerMappingVMCollection = GetControllerList(controllerCollection);
            // A fresh set of ControllerMappingInfoVM objects replaces the ones the view held,
            // which is why callers reselect afterwards by VcName or VcUniqueID.
            ControllerMappingInfoVMCollection = new ObservableCollection<ControllerMappingInfoVM>();
            foreach (ControllerMappingInfo controller in controllerCollection)
            {
                if (controller != null)
                {
                    ControllerMappingInfoVM controllerMapping = new ControllerMappingInfoVM(controller, controllerMappingVMCollection, this);
                    // The entry for the controller's stored IP is first marked offline with
                    // controller-not-found, then refined. If found online with the same name, it
                    // is back on the network. If found under another name, it keeps the offline
                    // flag and gets the mapped-system-not-found tooltip. If not found and the IP
                    // is empty, it gets the no-mapping tooltip.
                    ControllerMappingVM systemMap = controllerMapping.ControllerMappingVMCollection.FirstOrDefault(x => x.SystemIP == controller.ControllerMappingValue.SystemIP);
                    // OnlineController holds the result of the network query that
                    // GetControllerList ran just above, and may be null.
                    ControllerInfo isFound = OnlineController?.FirstOrDefault(x => x.IPAddress.ToString() == controller.ControllerMappingValue.SystemIP);
                    if (systemMap != null)
                    {
                        systemMap.IsNotInNetwork = true;
                        systemMap.WarningMessageToolTip = controllerNotFound;
                        if (isFound != null)
                        {
                            if (isFound.SystemName.CompareTo(systemMap.SystemName) != 0)
                            {
                                systemMap.WarningMessageToolTip = mappedSystemNotFound;
                            }
                            else
                            {
                                systemMap.IsNotInNetwork = false;
                            }
                        }
                        else if (string.IsNullOrEmpty(systemMap.SystemIP))
                        {
                            systemMap.WarningMessageToolTip = noMapping;
                        }

                        // Resets the checkbox and dirty flag from stored values, dropping any
                        // unsaved edit on that entry.
                        systemMap.IsDefaultCredentialChecked = controller.ControllerMappingValue.IsDefaultCredentialChecked;
                        systemMap.IsDirty = false;
                    }

                    ControllerMappingInfoVMCollection.Add(controllerMapping);
                }
            }
        }

        /// <summary>
        /// Check for online.
        /// </summary>
        /// <param name="value">The value.</param>
        private void CheckForOnline(ControllerMappingInfoVM value)
        {
            // Applies the Initialize rules to the selected entry only. A null SystemIP gives the
            // no-mapping tooltip, while any other miss, including an empty string, gives
            // controller-not-found. Both cases mark the entry offline.
            ControllerInfo isFound = OnlineController?.FirstOrDefault(x => x.IPAddress.ToString().CompareTo(value.SelectedControllerMappingVM.SystemIP) == 0);
            if (isFound != null)
            {
                if (isFound.SystemName.CompareTo(value.SelectedControllerMappingVM.SystemName) == 0)
                {
                    value.SelectedControllerMappingVM.IsNotInNetwork = false;
                }
                else
                {
                    value.SelectedControllerMappingVM.IsNotInNetwork = true;
                    value.SelectedControllerMappingVM.WarningMessageToolTip = mappedSystemNotFound;
                }
            }
            else
            {
                if (value.SelectedControllerMappingVM.SystemIP == null)
                {
                    value.SelectedControllerMappingVM.WarningMessageToolTip = noMapping;
                }
                else
                {
                    value.SelectedControllerMappingVM.WarningMessageToolTip = controllerNotFound; // controller not found
                }

                value.SelectedControllerMappingVM.IsNotInNetwork = true;
            }
        }

        /// <summary>
        /// Subscribe Events
        /// </summary>
        private void SubscribeEvents()
        {
            // Each += adds another handler, so every call here must be paired with
            // UnsubscribeEvents; Close does this and subscribes again only when its close is
            // abandoned.
            UIManager.Instance.ControllerAdded += Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved += Instance_ControllerRemoved;
        }

        /// <summary>
        /// UnSubscribe Events
        /// </summary>
        private void UnsubscribeEvents()
        {
            UIManager.Instance.ControllerAdded -= Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved -= Instance_ControllerRemoved;
        }

        /// <summary>
        /// Instances the controller removed.
        /// </summary>
        /// <param name="rsIrc5Controller">The rs irc5 controller.</param>
        private void Instance_ControllerRemoved(RsIrc5Controller rsIrc5Controller)
        {
            // Pending edits are dropped without a prompt, so if no station controllers remain,
            // Close finds nothing dirty and closes the panel directly.
            ControllerMappingInfoVMCollection.ToList().ForEach(x => x.SelectedControllerMappingVM.IsDirty = false);
            if (PaintStation.Instance.Controllers.Count <= 0)
            {
                Close();
            }
            else
            {
                // Otherwise the collections are rebuilt and the first controller is selected,
                // because the previous selection object is not in the rebuilt collection.
                Initialize();
                SelectedControllerMappingInfoVM = ControllerMappingInfoVMCollection.FirstOrDefault();
            }
        }

        /// <summary>
        /// Instances the controller added.
        /// </summary>
        /// <param name="rsIrc5Controller">The rs irc5 controller.</param>
        private void Instance_ControllerAdded(RsIrc5Controller rsIrc5Controller)
        {
            // After the rebuild, the added controller is selected when its UniqueId matches a
            // VcUniqueID; otherwise the setter is not called and the previous object stays
            // selected.
            Initialize();
            var selectedControllerMappingInfoVM = controllerMappingInfoVMCollection.FirstOrDefault(x => x.VcUniqueID == rsIrc5Controller.UniqueId);
            if (selectedControllerMappingInfoVM != null)
            {
                SelectedControllerMappingInfoVM = selectedControllerMappingInfoVM;
            }
        }
    }
}
