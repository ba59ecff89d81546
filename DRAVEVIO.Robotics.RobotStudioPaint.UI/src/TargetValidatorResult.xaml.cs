/*
 * Shows reachability results as a list with one row per project object, each row getting an icon
 * chosen from its result string, and keeps the row selection and the station selection in step in
 * both directions. InitUI builds the rows through SetMessages and binds the list, while RefreshUI
 * rewrites existing rows in place and never adds any. When the station selection changes, the
 * matching rows are selected or deselected with the list's SelectionChanged handler detached, so
 * the change is not echoed back. When the user changes the row selection, the station selection is
 * cleared and rebuilt from the selected rows. UnSubscribe detaches the handlers hooked up in the
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for TargetValidatorResult.xaml
    /// </summary>
    public partial class TargetValidatorResult : UserControl
    {
        /// <summary>
        /// Bound once as the list's ItemsSource, so SetMessages can clear and refill this same
        /// instance without rebinding.
        /// </summary>
        private readonly ObservableCollection<ListViewItemsData> listViewItemsCollections = new ObservableCollection<ListViewItemsData>();
        private const string URI_CHECK = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/OK.png";
        private const string URI_ERROR = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/forbidden.png";
        public ObservableCollection<ListViewItemsData> ListViewItemsCollections
        {
            get { return listViewItemsCollections; }
        }


        public TargetValidatorResult()
        {
            InitializeComponent();
            this.Background = UIHelper.GetRSBackGroundColor();
            // These are events on shared objects, so they keep a reference to this control until
            // UnSubscribe removes them.
            UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
            //subscribed to deal with Target Selections
            Selection.SelectedObjects.ObjectAdded += SelectedObjects_ObjectAdded;
            Selection.SelectedObjects.ObjectRemoved += SelectedObjects_ObjectRemoved;
        }

        /// <summary>
        /// Fills the rows first, then binds the collection as the list source.
        /// </summary>
        internal void InitUI(IDictionary<ProjectObject, string> reachabilityMessages)
        {
            SetMessages(reachabilityMessages);
            lvUsers.ItemsSource = ListViewItemsCollections;
        }
        /// <summary>
        /// A row is updated only when its Tag is the same reference as a dictionary key. Keys
        /// without a row are ignored, and rows whose object is not a key keep their old icon and
        /// text.
        /// </summary>
        internal void RefreshUI(IDictionary<ProjectObject, string> reachabilityMessages)
        {
            foreach (var item in reachabilityMessages)
            {
                ListViewItemsData target = ListViewItemsCollections.FirstOrDefault(lvItem => lvItem.Tag == item.Key);
                if (target != null)
                {
                    // The value is compared with enum names, so it must match exactly.
                    // "Unreachable" and "ConfigurationError" get the forbidden icon,
                    // "ReachableWithOtherConfiguration" gets its own icon, and any other string
                    // gets the OK icon.
                    if (item.Value == ReachabilityState.Unreachable.ToString() || item.Value == ReachabilityState.ConfigurationError.ToString())
                        target.MyImageSource = UIHelper.GetImage(URI_ERROR);
                    else if (item.Value == ReachabilityState.ReachableWithOtherConfiguration.ToString())
                        target.MyImageSource = UIHelper.GetImage("pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/ReachableWithOtherConfiguration.png");
                    else
                        target.MyImageSource = UIHelper.GetImage(URI_CHECK);
                    target.InfoText = item.Key.DisplayName;
                    target.Tag = item.Key;
                    target.ResolutionText = item.Value;
                }
            }
        }



        #region VisualStyle ThemeChanged event handler
        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            this.Background = UIHelper.GetRSBackGroundColor();
        }
        #endregion

        /// <summary>
        /// final updated items for message list
        /// </summary>
        public void SetMessages(IDictionary<ProjectObject, string> reachabilityMessages)
        {
            // Rebuilds the whole list, so an empty dictionary leaves it empty. Rows follow the
            // dictionary's enumeration order.
            ListViewItemsCollections.Clear();
            foreach (KeyValuePair<ProjectObject, string> item in reachabilityMessages)
            {
                ListViewItemsData UIUtils = new ListViewItemsData();

                ProjectObject target = item.Key;
                UIUtils.InfoText = target.DisplayName;
                UIUtils.Tag = target;
                // Uses the same icon mapping as RefreshUI, so any change has to be made in both
                // places.
                if (item.Value == ReachabilityState.Unreachable.ToString() || item.Value == ReachabilityState.ConfigurationError.ToString())
                    UIUtils.MyImageSource = UIHelper.GetImage(URI_ERROR);
                else if (item.Value == ReachabilityState.ReachableWithOtherConfiguration.ToString())
                    UIUtils.MyImageSource = UIHelper.GetImage("pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/ReachableWithOtherConfiguration.png");
                else
                    UIUtils.MyImageSource = UIHelper.GetImage(URI_CHECK);
                UIUtils.ResolutionText = item.Value;
                ListViewItemsCollections.Add(UIUtils);
            }
        }
        /// <summary>
        /// double click event handler, examines the selection
        /// </summary>
        private void LvUsers_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only clicks that start on a Border, TextBlock or Image run Examine; clicks on other
            // element types do nothing.
            if (e.OriginalSource is Border || e.OriginalSource is TextBlock || e.OriginalSource is Image)
                StationHelper.Examine();
        }


        /// <summary>
        /// Replaces the station selection with the targets of the currently selected rows. A
        /// robtarget is mapped to the first RsTarget in its parent task that refers to it, a joint
        /// target is added as it is, and rows with any other tag, or no tag, are skipped.
        /// </summary>
        private void UpdateSelections(object sender)
        {
            ListView lv = (ListView)sender;
            // Clearing first makes the station selection match only the rows selected now, not add
            // to what was there before.
            Selection.SelectedObjects.Clear();

            if (lv != null && lv.SelectedItems.Count > 0)
            {
                for (int i = lv.SelectedItems.Count - 1; i >= 0; i--)
                {
                    ProjectObject tagObj = (lv.SelectedItems[i] as ListViewItemsData).Tag;
                    if (tagObj != null)
                    {
                        RsRobTarget tempTarget = tagObj as RsRobTarget;
                        if (tempTarget != null)
                        {
                            // If a robtarget has no RsTask parent, only that row is skipped, and
                            // the remaining rows are still added to the new station selection.
                            RsTask parentProcessTask = ((ProjectObject)tempTarget).Parent as RsTask;
                            if (parentProcessTask == null)
                                continue;
                            // If several RsTargets refer to this robtarget, only the first one
                            // found is selected.
                            RsTarget selecttedTarget = parentProcessTask.FindTargetsByRobTarget((RsRobTarget)tempTarget).FirstOrDefault();
                            Selection.SelectedObjects.Add(selecttedTarget);
                        }
                        else if (tagObj is RsJointTarget)
                        {
                            RsJointTarget tempTarget1 = tagObj as RsJointTarget;
                            Selection.SelectedObjects.Add(tempTarget1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the three handlers added in the constructor; the list's own event handlers
        /// stay attached.
        /// </summary>
        internal void UnSubscribe()
        {
            UIEnvironment.VisualStyle.ThemeChanged -= VisualStyle_ThemeChanged;
            Selection.SelectedObjects.ObjectAdded -= SelectedObjects_ObjectAdded;
            Selection.SelectedObjects.ObjectRemoved -= SelectedObjects_ObjectRemoved;
        }

        /// <summary>
        /// Up or Down calls Unsubscribe then Subscribe on ViewRobotAtTarget, but only when the
        /// ribbon command is found and checked. Return runs Examine. Any exception is logged and
        /// not rethrown.
        /// </summary>
        private void lvUsers_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    CommandBarButton command = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
                    if (command == null)
                        return;
                    if (command.DefaultChecked)
                    {
                        ViewRobotAtTarget.Unsubscribe();
                        ViewRobotAtTarget.Subscribe();
                    }
                }
                else if (e.Key == Key.Return)
                    StationHelper.Examine();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void lvUsers_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    CommandBarButton command = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
                    if (command == null)
                        return;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

        }

        /// <summary>
        /// ObjectRemoved Event handler for Selecting targets
        /// </summary>
        private void SelectedObjects_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            try
            {
                // Detached so that removing the row does not run UpdateSelections, which would
                // clear and rebuild the station selection while it is still raising this event.
                // The finally block reattaches the handler even if an exception is thrown.
                lvUsers.SelectionChanged -= lvUsers_SelectionChanged;
                if (e.SelectionObject is RsTarget)
                {
                    RsTarget selectedTarget = e.SelectionObject as RsTarget;
                    var itemToSelect = lvUsers.Items.Cast<ListViewItemsData>().FirstOrDefault((item) =>
                    {
                        // Rows are tagged with robtargets, so the RsTarget is matched through the
                        // UniqueId of its RobTarget. Several RsTargets that share one robtarget
                        // therefore map to the same row.
                        return item.Tag != null && item.Tag.UniqueId == ((ProjectObject)selectedTarget.RobTarget).UniqueId;
                    });
                    lvUsers.SelectedItems.Remove(itemToSelect);
                }
                else if (e.SelectionObject is RsJointTarget)
                {
                    RsJointTarget selectedTarget = e.SelectionObject as RsJointTarget;
                    var itemToSelect = lvUsers.Items.Cast<ListViewItemsData>().FirstOrDefault((item) =>
                    {
                        // Joint targets are used as row tags directly, so their own UniqueId is
                        // compared.
                        return item.Tag != null && item.Tag.UniqueId == ((ProjectObject)selectedTarget).UniqueId;
                    });
                    lvUsers.SelectedItems.Remove(itemToSelect);
                }
            }
            finally
            {
                lvUsers.SelectionChanged += lvUsers_SelectionChanged;
            }
        }

        /// <summary>
        /// ObjectAdded Event handler for Selecting targets
        /// </summary>
        private void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
            try
            {
                // Detached so that selecting the row does not feed back into the station selection
                // through UpdateSelections; the finally block reattaches it.
                lvUsers.SelectionChanged -= lvUsers_SelectionChanged;
                if (e.SelectionObject is RsTarget)
                {
                    RsTarget selectedTarget = e.SelectionObject as RsTarget;
                    var itemToSelect = lvUsers.Items.Cast<ListViewItemsData>().FirstOrDefault((item) =>
                    {
                        return item.Tag != null && item.Tag.UniqueId == ((ProjectObject)selectedTarget.RobTarget).UniqueId;
                    });
                    lvUsers.SelectedItems.Add(itemToSelect);
                }
                else if (e.SelectionObject is RsJointTarget)
                {
                    RsJointTarget selectedTarget = e.SelectionObject as RsJointTarget;
                    var itemToSelect = lvUsers.Items.Cast<ListViewItemsData>().FirstOrDefault((item) =>
                    {
                        return item.Tag != null && item.Tag.UniqueId == ((ProjectObject)selectedTarget).UniqueId;
                    });
                    lvUsers.SelectedItems.Add(itemToSelect);
                }
            }
            finally
            {
                lvUsers.SelectionChanged += lvUsers_SelectionChanged;
            }
        }

        /// <summary>
        /// Every selection change in the list, made by the user, rebuilds the station selection.
        /// </summary>
        private void lvUsers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateSelections(sender);
        }
    }
}
