/*
 * Shows the sessions held by a RecorderDbSink as rows of a details list and keeps those rows in
 * step with the sink. The constructor picks the first view; Load fills the list and then
 * subscribes to the sink's session events, and HandleDestroyed drops those subscriptions. Each
 * row's Tag holds its Session, and GetItem, the comparers, grouping, rename, delete and analyze
 * all find a session by casting that Tag and reading SessionId. Grouping and sorting are separate:
 * GroupBy assigns rows to cached ListViewGroups, while ItemComparer, replaced on each column
 * click, sets the order within them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Workpiece;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class UCRecordingsCtrl : UCBase
    {
        #region Fields

        /// <summary>
        /// The names of these values, through ToString, are the ListViewGroup keys, so EnsureGroup,
        /// GroupBy and GroupComparer must all use the same ToString form.
        /// </summary>
        private enum GroupKey
        {
            Today,
            History
        }

        /// <summary>
        /// Chosen by UpdateViewByGrouping from whichever view menu item is checked; "View by Order"
        /// maps to None, which adds no groups.
        /// </summary>
        private enum Grouping
        {
            None,
            Today,
            Date,
            Duration
        }

        /// <summary>
        /// According to MSDN, TimeSpan.ToString(<String>) formats:
        ///     "c", "g" or "G". If the value of the format parameter is null or an empty string (""), the "c" format specifier is used.
        /// </summary>
        private readonly String DurationFormat = "g";

        /// <summary>
        /// Built up by EnsureGroup the first time each grouping is used; GroupBy clears the list
        /// view's groups and then adds these same cached group objects again, so the Today and
        /// History groups are created only once.
        /// </summary>
        private readonly Dictionary<Grouping, List<ListViewGroup>> _groups = new Dictionary<Grouping, List<ListViewGroup>>();

        /// <summary>
        /// Contains a value which can be used for the column Size in the report list view when no Delta can be calculated.
        /// </summary>
        private readonly String NoValue = "---";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Event subscriptions are not made here but in Load, so the sink does not call into the
        /// control before its list is filled.
        /// </summary>
        internal UCRecordingsCtrl(RecorderDbSink dbSink)
        {
            InitializeComponent();
            DbSink = dbSink;

            menuItemAnalyze.ToolTipText = ResManager.GetString("TXT_ANALYZE_RESULTS");
            // ReSharper disable once CoVariantArrayConversion
            listViewRecordings.ListViewItemSorter = new ItemComparer(0, SortOrder.Ascending);
            ControlHeaderText = ResManager.GetString("TXT_HISTORY");
            stripItemViewByToday.Text = ResManager.GetString("TXT_VIEW_BY_TODAY");
            // Sets CurrentGrouping to Today before Load runs, so InitializeContent groups the
            // first fill into Today and History.
            UpdateViewByGrouping(stripItemViewByToday);
            // With these hidden, the reachable views are Today and Order, which is the pair the
            // split button's main part switches between.
            stripItemViewByDate.Visible = stripItemViewByDuration.Visible = false;

            // The string indexer looks items up by their Name, so these keys must match the Name
            // values set in InitializeComponent; if a key is missing, the indexer returns null and
            // setting Text throws.
            contextMenuSessions.Items["menuItemAnalyze"].Text = ResManager.GetString("CMENU_ANALYZE");
            contextMenuSessions.Items["menuItemDelete"].Text = ResManager.GetString("CMENU_DELETE");
            contextMenuSessions.Items["menuItemRename"].Text = ResManager.GetString("CMENU_RENAME");

            // The single item on the strip is the stripItemViewBy split button, whose drop-down
            // holds the four view items.
            if (toolStripSessions.Items.Count > 0)
            {
                ToolStripDropDownItem item = toolStripSessions.Items[0] as ToolStripDropDownItem;
                if (item != null)
                {
                    item.DropDownItems["stripItemViewByToday"].Text = ResManager.GetString("TXT_VIEW_BY_TODAY");
                    item.DropDownItems["stripItemViewByOrder"].Text = ResManager.GetString("TXT_VIEW_BY_ORDER");
                    item.DropDownItems["stripItemViewByDate"].Text = ResManager.GetString("TXT_VIEW_BY_DATE");
                    item.DropDownItems["stripItemViewByDuration"].Text = ResManager.GetString("TXT_VIEW_BY_DURATION");

                    item.DropDownItems["stripItemViewByToday"].ToolTipText = ResManager.GetString("TXT_VIEW_BY_TODAY");
                    item.DropDownItems["stripItemViewByOrder"].ToolTipText = ResManager.GetString("TXT_VIEW_BY_ORDER");
                    item.DropDownItems["stripItemViewByDate"].ToolTipText = ResManager.GetString("TXT_VIEW_BY_DATE");
                    item.DropDownItems["stripItemViewByDuration"].ToolTipText = ResManager.GetString("TXT_VIEW_BY_DURATION");
                }
            }

            // Indexes 0, 1 and 2 follow the designer's column order Name, Duration, Size, which is
            // also the order of the nested Column enum used by ItemComparer.
            listViewRecordings.Columns[0].Text = ResManager.GetString("HEADER_NAME");
            listViewRecordings.Columns[1].Text = ResManager.GetString("HEADER_DURATION");
            listViewRecordings.Columns[2].Text = ResManager.GetString("HEADER_SIZE");
        }

        #endregion Constructors

        /// <summary>
        /// Cancelling with no selection stops the menu from opening at all. Analyze and Rename need
        /// exactly one selected row, Delete accepts any number, and all three are off while the
        /// simulation is running.
        /// </summary>
        private void contextMenuSessions_Opening(object sender, CancelEventArgs e)
        {
            var selectedCount = listViewRecordings.SelectedItems.Count;
            if (selectedCount == 0)
            {
                e.Cancel = true;
            }
            else
            {
                var singleSelection = selectedCount == 1;
                menuItemAnalyze.Enabled = menuItemRename.Enabled = singleSelection && Simulator.State != SimulationState.Running;
                menuItemDelete.Enabled = Simulator.State != SimulationState.Running;
            }

            // Analyze is also turned off when the station has this attribute and its text does not
            // parse to true; a failed TryParse leaves false. The AND keeps any earlier disabling,
            // and when the attribute is absent Analyze stays as set above.
            if (PaintStation.Instance != null)
            {
                if (((ProjectObject)PaintStation.Instance.Station).Attributes.ContainsAttributeKey("Painting.Simulation.RecordingEnabled"))
                {
                    bool isLoggingEnabled;
                    bool.TryParse(((ProjectObject)PaintStation.Instance.Station).Attributes["Painting.Simulation.RecordingEnabled"].ToString(), out isLoggingEnabled);

                    if (contextMenuSessions != null)
                    {
                        if (contextMenuSessions.Items.ContainsKey("menuItemAnalyze"))
                        {
                            contextMenuSessions.Items["menuItemAnalyze"].Enabled = contextMenuSessions.Items["menuItemAnalyze"].Enabled && isLoggingEnabled;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A session can reach the list through both this event and SessionStarted, so the id check
        /// keeps it from being listed twice.
        /// </summary>
        private void DBSink_SessionAdded(object sender, SessionAddedEventArgs e)
        {
            if (GetItem(e.SessionId) != null)
            { // is listed already
                return;
            }

            var s = DbSink.DbContent.GetSession(e.SessionId);
            if (s == null)
            { // not found
                return;
            }

            listViewRecordings.BeginUpdate();
            AddSession(s);
            // GroupBy is rerun so the new row lands in the right Today or History group and the
            // list is sorted again.
            GroupBy(CurrentGrouping); // add to a specified group
            listViewRecordings.EndUpdate();
        }

        /// <summary>
        /// Refreshes a row once its session has ended, because duration and record count are only
        /// final then. A session that is gone or logged zero items is taken off the list.
        /// </summary>
        private void DBSink_SessionEnded(object sender, SessionEndedEventArgs e)
        {
            var item = GetItem(e.SessionId);
            if (item == null)
            { // not found
                return;
            }

            var active = DbSink.DbContent.GetSession(e.SessionId);
            if (active == null || active.NumberLogItems == 0)
            { // not valid any more...
                listViewRecordings.Items.Remove(item);
                return;
            }

            listViewRecordings.BeginUpdate();
            item.Tag = active;
            item.SubItems[0].Text = active.Name;
            // Duration counts seconds: 2.5 becomes 25,000,000 ticks, which the "g" format shows as
            // 0:00:02.5; a null duration shows "---".
            item.SubItems[1].Text = active.Duration != null ? new TimeSpan((long)(active.Duration.Value * TimeSpan.TicksPerSecond)).ToString(DurationFormat) : NoValue; // Note: To be consistent with Analysis report values
            item.SubItems[2].Text = active.NumberLogItems.ToString(); // in number of records
            // Duration and size have just changed, so the current ItemComparer is run again over
            // all rows.
            listViewRecordings.Sort(); // sort with respect to current grouping
            listViewRecordings.EndUpdate();
        }

        /// <summary>
        /// The renamed Session comes from the sender, not the event args; any other sender is
        /// ignored. The row's Tag is replaced by this instance.
        /// </summary>
        private void DBSink_SessionNameChanged(object sender, SessionNameChangedEventArgs e)
        {
            if (!(sender is Session session))
            {
                return;
            }

            var item = GetItem(session.SessionId);
            if (item == null)
            { // not found
                return;
            }

            listViewRecordings.BeginUpdate();
            item.SubItems[0].Text = session.Name;
            item.Tag = session;
            listViewRecordings.EndUpdate();
        }

        /// <summary>
        /// Removing a row leaves the others' groups and order as they are, so no regrouping is done
        /// here.
        /// </summary>
        private void DBSink_SessionRemoved(object sender, SessionRemovedEventArgs e)
        {
            var item = GetItem(e.Session.SessionId);
            if (item != null)
            {
                listViewRecordings.Items.Remove(item);
            }
        }

        private void DBSink_SessionStarted(object sender, SessionStartedEventArgs e)
        {
            if (GetItem(e.SessionId) != null)
            { // is listed already
                return;
            }

            var active = DbSink.DbContent.GetSession(e.SessionId);
            if (active == null)
            { // not found
                return;
            }

            listViewRecordings.BeginUpdate();
            AddSession(active);
            GroupBy(CurrentGrouping); // add to a specified group
            listViewRecordings.EndUpdate();
        }

        /// <summary>
        /// Renames in the sink by id. When SetSessionName returns false, CancelEdit makes the list
        /// view keep the old label.
        /// </summary>
        private void listViewRecordings_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            var item = listViewRecordings.Items[e.Item];
            var s = DbSink.DbContent.GetSession(((Session)item.Tag).SessionId);
            e.CancelEdit = !DbSink.SetSessionName(s.SessionId, e.Label);
        }

        /// <summary>
        /// Clicking the column that is already sorted ascending turns it descending; every other
        /// click sorts that column ascending. For example: column 1 ascending, click 1 gives
        /// descending, click 1 again gives ascending, then click 2 gives column 2 ascending.
        /// Assigning a new ListViewItemSorter makes the list view sort again.
        /// </summary>
        private void listViewRecordings_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var sorter = (ItemComparer)listViewRecordings.ListViewItemSorter;
            var order = (sorter.Column == e.Column && sorter.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            // ReSharper disable once CoVariantArrayConversion
            listViewRecordings.ListViewItemSorter = new ItemComparer(e.Column, order);
        }

        private void listViewRecordings_ItemActivate(object sender, EventArgs e)
        {
            ActivateSelectedItem();
        }

        private void listViewRecordings_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is blocked while the simulation runs, the same rule the context menu uses.
            if (e.KeyCode == Keys.Delete)
            {
                if (Simulator.State != SimulationState.Running)
                {
                    DeleteSelection();
                }
                return;
            }

            if (e.KeyCode == Keys.F2)
            {
                RenameSelection();
                return;
            }

            // Comparing KeyData rather than KeyCode means only Ctrl+A with no Shift or Alt selects
            // all rows.
            if (e.KeyData == (Keys.A | Keys.Control))
            {
                listViewRecordings.BeginUpdate();
                foreach (ListViewItem item in listViewRecordings.Items)
                {
                    item.Selected = true;
                }
                listViewRecordings.EndUpdate();
            }
        }

        private void menuItemAnalyze_Click(object sender, EventArgs e)
        {
            ActivateSelectedItem();
        }

        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            DeleteSelection();
        }

        /// <summary>
        /// Exports every selected session in one call, by collecting their ids; with nothing
        /// selected it returns before calling the exporter.
        /// </summary>
        private void menuItemExport_Click(object sender, EventArgs e)
        {
            int[] sessionIds = (from ListViewItem lvi in listViewRecordings.SelectedItems select ((Session)lvi.Tag).SessionId).ToArray();
            if (!sessionIds.Any())
            {
                return;
            }
            DataRecording.TryExportSession(DbSink, sessionIds);
        }

        private void menuItemRename_Click(object sender, EventArgs e)
        {
            RenameSelection();
        }

        /// <summary>
        /// Undoes the subscriptions made in Load so the sink stops calling handlers on a control
        /// whose handle is gone.
        /// </summary>
        private void SignalRecordingsCtrl_HandleDestroyed(object sender, EventArgs e)
        {
            DbSink.SessionAdded -= DBSink_SessionAdded;
            DbSink.SessionEnded -= DBSink_SessionEnded;
            DbSink.SessionNameChanged -= DBSink_SessionNameChanged;
            DbSink.SessionRemoved -= DBSink_SessionRemoved;
            DbSink.SessionStarted -= DBSink_SessionStarted;
        }

        private void SignalRecordingsCtrl_Load(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // The list is filled before the sink events are subscribed, and the handlers' GetItem
            // checks skip sessions that are already listed.
            InitializeContent(); // pupulate view list
            ResizeListViewColumns();

            // auto update
            HandleDestroyed += SignalRecordingsCtrl_HandleDestroyed;
            DbSink.SessionAdded += DBSink_SessionAdded;
            DbSink.SessionEnded += DBSink_SessionEnded;
            DbSink.SessionNameChanged += DBSink_SessionNameChanged;
            DbSink.SessionRemoved += DBSink_SessionRemoved;
            DbSink.SessionStarted += DBSink_SessionStarted;

            Cursor.Current = current;
        }

        /// <summary>
        /// Handles both the split button's main part and its drop-down items. The main part passes
        /// the split button, which is not a ToolStripMenuItem, so button is null and the view flips
        /// between Today and Order; choosing the drop-down item that is already checked does
        /// nothing.
        /// </summary>
        private void toolStripViewBy_ButtonClick(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            ToolStripMenuItem button = sender as ToolStripMenuItem;
            if (button == null)
            { // on button
                if (stripItemViewByToday.Checked)
                {
                    button = stripItemViewByOrder;
                }
                else if (stripItemViewByOrder.Checked)
                {
                    button = stripItemViewByToday;
                }
            }
            else if (button.Checked)
            {
                return;
            }

            UpdateViewByGrouping(button);
            GroupBy(CurrentGrouping);

            Cursor.Current = current;
        }

        /// <summary>
        /// Works only with exactly one row selected. The session is read again from DbContent by id
        /// so the report gets the stored data, and the row's Name text is used as the window
        /// identifier.
        /// </summary>
        private void ActivateSelectedItem()
        {
            var activeSession = listViewRecordings.SelectedItems.Count == 1 ? DbSink.DbContent.GetSession(((Session)listViewRecordings.SelectedItems[0].Tag).SessionId) : null;
            if (activeSession == null)
            {
                return;
            }

            this.LaunchAnalyzerWindow(activeSession, listViewRecordings.SelectedItems[0].Text);
        }
        /// <summary>
        /// If an open window's Id text equals the given name, that window is brought to the front
        /// instead of building a second report.
        /// </summary>
        private void LaunchAnalyzerWindow(Session session, string fileName)
        {
            var wnd = UIEnvironment.Windows.FirstOrDefault(x => x.Id != null && x.Id.ToString() == fileName);
            if (wnd != null)
            { // find window editor
                OpenReportWindow(wnd);
                return;
            }

            var uCManageReport = new UCReport(this.DbSink.DbContent, session);
            InitializeReportWindow(fileName, uCManageReport);
        }

        /// <summary>
        /// The report's DoWork runs under the progress dialog; if the user cancels, no window is
        /// shown. The session name is also used as the resource key for the title, and the host
        /// takes its size from the report control.
        /// </summary>
        private static void InitializeReportWindow(string fileName, UCReport uCManageReport)
        {
            ProgressDialog.Instance.StartProgressBar(uCManageReport.DoWork);
            if (uCManageReport.IsCancelled)
                return;

            string title = ResManager.GetString(fileName);

            UCHost ucEditor = new UCHost(uCManageReport, title,
                new System.Windows.Size((int)uCManageReport.Width, (int)uCManageReport.Height), false);
            UIManager.Instance.ShowUCIntoOutputTW(ucEditor);
        }

        /// <summary>
        /// Opens the report for the session with the latest Start time, or logs an information
        /// message when there are no sessions. When two sessions share that Start, the first one
        /// returned by the second GetSessions call is used.
        /// </summary>
        public static void LaunchAnalyzerWindow(RecorderDbSink dbSink)
        {
            ReadOnlyCollection<Session> sessions = dbSink.DbContent.GetSessions();
            if (sessions.Count == 0)
            {
                Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_NO_REPORTS"));
                return;
            }

            var latestReportTime = sessions.Max(y => y.Start);
            var activeSession = dbSink.DbContent.GetSessions().FirstOrDefault(x => x.Start == latestReportTime);

            if (activeSession == null)
            { // no session selected
                return;
            }

            var wnd = UIEnvironment.Windows.FirstOrDefault(x => x.Id != null && x.Id.ToString() == activeSession.Name);
            if (wnd != null)
            {
                OpenReportWindow(wnd);
                return;
            }

            var uCManageReport = new UCReport(dbSink.DbContent, activeSession);
            InitializeReportWindow(activeSession.Name, uCManageReport);
        }

        /// <summary>
        /// Makes the window visible, selects its tab, shows it on the active ribbon tab and gives
        /// its control focus.
        /// </summary>
        private static void OpenReportWindow(Window window)
        { // bring window to front
            window.Visible = true;
            window.ActiveTab = true;
            window.SetTabVisibility(UIEnvironment.ActiveRibbonTab.Id, true);
            window.Control.Focus();
        }

        /// <summary>
        /// The row gets four texts: name, duration, log item count and session id. Only the first
        /// three sit under a column header, and the Size column is a record count rather than a
        /// byte size. Every row must carry its Session in Tag, since the rest of the control casts
        /// Tag without checks.
        /// </summary>
        private void AddSession(Session session)
        {
            var duration = session.Duration != null ? new TimeSpan((long)(session.Duration.Value * TimeSpan.TicksPerSecond)).ToString(this.DurationFormat) : this.NoValue; // Note: To be consistent with Analysis report values
            ListViewItem item = new ListViewItem(new[] { session.Name, duration, session.NumberLogItems.ToString(), session.SessionId.ToString() });
            item.Tag = session;
            listViewRecordings.Items.Add(item);
        }

        /// <summary>
        /// One selected row gets a confirmation naming it; several rows get a shared message; no
        /// selection returns at once. Choosing No cancels the whole delete.
        /// </summary>
        private void DeleteSelection()
        {
            string message;
            var count = listViewRecordings.SelectedIndices.Count;
            if (count == 1)
            {
                ListViewItem item = listViewRecordings.SelectedItems[0];
                message = String.Format(ResManager.GetString("TXT_REMOVE"), item.SubItems[0].Text);
            }
            else if (count > 1)
            {
                message = ResManager.GetString("TXT_MULTIPLE_REMOVE");
            }
            else
            {
                return;
            }

            if (UIHelper.ShowPPPMessageBox(this, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // This loop does not edit listViewRecordings.Items; rows change only through the
                // sink event handlers. CompactDB runs once, after the loop, and only if at least
                // one DeleteSession returned true.
                bool compact = false;
                foreach (ListViewItem item in listViewRecordings.SelectedItems)
                {
                    if (DbSink.DeleteSession(((Session)item.Tag).SessionId))
                    {
                        compact = true;
                    }
                }
                if (compact)
                {
                    DbSink.DbContent.CompactDB();
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Linear search over all rows by the SessionId of each Tag; returns null when no row
        /// matches.
        /// </summary>
        private ListViewItem GetItem(int sessionId)
        {
            return listViewRecordings.Items.Cast<ListViewItem>().FirstOrDefault(i => ((Session)i.Tag).SessionId == sessionId);
        }

        /// <summary>
        /// Clears the groups, re-adds the cached groups for this grouping, then places each row.
        /// For Today, a session whose Start falls on today's date goes to the Today group and any
        /// earlier one to History. For None no groups are added.
        /// </summary>
        private void GroupBy(Grouping grouping)
        {
            this.listViewRecordings.BeginUpdate();

            this.listViewRecordings.Groups.Clear();
            EnsureGroup(grouping);
            foreach (ListViewItem item in this.listViewRecordings.Items)
            {
                Session s = (Session)item.Tag;
                switch (grouping)
                {
                    case Grouping.Today: // Previous or Today
                        item.Group = this.listViewRecordings.Groups[((s.Start.Date == DateTime.Today.Date) ? GroupKey.Today : GroupKey.History).ToString()];
                        break;
                    case Grouping.Date:
                        break;
                    case Grouping.Duration:
                        break;
                }
            }
            // Sorting after regrouping keeps the current column order inside each group.
            this.listViewRecordings.Sort(); // sort with respect to current grouping

            this.listViewRecordings.EndUpdate();
        }

        /// <summary>
        /// Creates the group list the first time a grouping is seen. The two Today groups are made
        /// only while that list is still empty, and the list is sorted with GroupComparer before
        /// being added, so Today comes before History.
        /// </summary>
        private void EnsureGroup(Grouping grouping)
        {
            List<ListViewGroup> groups;
            if (!_groups.TryGetValue(grouping, out groups))
            {
                groups = new List<ListViewGroup>();
                _groups.Add(grouping, groups);
            }

            switch (grouping)
            {
                case Grouping.Today:
                    if (groups.Count == 0)
                    {
                        groups.Add(new ListViewGroup(GroupKey.Today.ToString(), ResManager.GetString("TXT_TODAY")));
                        groups.Add(new ListViewGroup(GroupKey.History.ToString(), ResManager.GetString("TXT_HISTORY")));
                    }
                    break;
                case Grouping.Date:
                    break;
                case Grouping.Duration:
                    break;
            }

            groups.Sort(new GroupComparer(grouping));
            listViewRecordings.Groups.AddRange(groups.ToArray());
        }

        /// <summary>
        /// BeginUpdate is nested here with the calls inside GroupBy; the list repaints only after
        /// the last EndUpdate.
        /// </summary>
        private void InitializeContent()
        {
            listViewRecordings.BeginUpdate();
            foreach (Session session in DbSink.DbContent.GetSessions())
            {
                AddSession(session);
            }

            if (listViewRecordings.Items.Count > 0)
            {
                // Selects the first row so the context menu and keys have a target right away.
                listViewRecordings.Items[0].Selected = true;
            }
            GroupBy(CurrentGrouping); // add to a specified grouping
            listViewRecordings.EndUpdate();
        }

        /// <summary>
        /// Starts in-place editing of the row's name, which LabelEdit allows; the result is handled
        /// by listViewRecordings_AfterLabelEdit.
        /// </summary>
        private void RenameSelection()
        {
            var current = listViewRecordings.SelectedItems.Count == 1 ? listViewRecordings.SelectedItems[0] : null;
            if (current == null)
            {
                return;
            }

            current.BeginEdit();
        }

        /// <summary>
        /// Only Name and Duration are fitted to their content; the Size column keeps its width.
        /// </summary>
        private void ResizeListViewColumns()
        {
            headerName.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            headerDuration.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Checks only the given item and copies its text and tooltip onto the split button, so the
        /// button always shows the current view. The checked item then sets CurrentGrouping; if
        /// none matches, CurrentGrouping falls back to None.
        /// </summary>
        private void UpdateViewByGrouping(ToolStripMenuItem activeViewByButton)
        {
            stripItemViewByDate.Checked = activeViewByButton.Equals(stripItemViewByDate);
            stripItemViewByDuration.Checked = activeViewByButton.Equals(stripItemViewByDuration);
            stripItemViewByOrder.Checked = activeViewByButton.Equals(stripItemViewByOrder);
            stripItemViewByToday.Checked = activeViewByButton.Equals(stripItemViewByToday);
            stripItemViewBy.Text = activeViewByButton.Text;
            stripItemViewBy.ToolTipText = activeViewByButton.ToolTipText;

            if (stripItemViewByDate.Checked)
            {
                CurrentGrouping = Grouping.Date;
                return;
            }
            if (stripItemViewByDuration.Checked)
            {
                CurrentGrouping = Grouping.Duration;
                return;
            }
            if (stripItemViewByOrder.Checked)
            {
                CurrentGrouping = Grouping.None;
                return;
            }
            if (stripItemViewByToday.Checked)
            {
                CurrentGrouping = Grouping.Today;
                return;
            }

            CurrentGrouping = Grouping.None;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        /// Given once in the constructor; the source of all sessions and the target of rename,
        /// delete and export.
        /// </summary>
        private RecorderDbSink DbSink { get; }

        /// <summary>
        /// Read by each GroupBy call in the sink handlers, so newly listed sessions follow the view
        /// the user chose.
        /// </summary>
        private Grouping CurrentGrouping { get; set; }

        #endregion Properties

        #region Nested Types

        /// <summary>
        /// For the Today grouping, the group named Today sorts first and the other group after it;
        /// any other grouping orders groups by ordinal header text.
        /// </summary>
        private class GroupComparer : IComparer<ListViewGroup>
        {
            public GroupComparer(Grouping grouping)
            {
                Grouping = grouping;
            }

            private Grouping Grouping { get; }

            public int Compare(ListViewGroup groupX, ListViewGroup groupY)
            {
                switch (Grouping)
                {
                    case Grouping.Today:
                        if (groupX.Equals(groupY))
                        {
                            return 0;
                        }
                        return (groupX.Name == GroupKey.Today.ToString())
                            ? -1 // Today is normally negative
                            : 1; // ... History is normally positive

                    default:
                        return String.CompareOrdinal(groupX.Header, groupY.Header);
                }
            }
        }

        /// <summary>
        /// Compares rows through their Tag sessions and cell texts. The result is negated for a
        /// descending sort, so ascending never has to be handled twice.
        /// </summary>
        private class ItemComparer : IComparer
        {
            public ItemComparer(int column, SortOrder sortOrder)
            {
                Column = column;
                Sorting = sortOrder;
            }

            public SortOrder Sorting { get; }

            public int Column { get; }

            public int Compare(object x, object y)
            {
                int result;

                var item1 = (Session)((ListViewItem)x).Tag;
                var item2 = (Session)((ListViewItem)y).Tag;
                switch (this.Column)
                {
                    // A null duration sorts before any value. For example, null, 3.0 and 1.5 sort
                    // ascending to null, 1.5, 3.0, and descending to the reverse.
                    case (int)UCRecordingsCtrl.Column.Duration:
                        if (item1.Duration == null)
                        {
                            result = item2.Duration == null ? 0 : -1;
                        }
                        else if (item2.Duration == null)
                        {
                            result = 1;
                        }
                        else
                        { // sort needed
                            result = item1.Duration.Value.CompareTo(item2.Duration.Value);
                        }
                        break;
                    case (int)UCRecordingsCtrl.Column.Size:
                        // Size text is always written from NumberLogItems, never from NoValue, so
                        // it parses as a whole number and compares numerically, which puts 9
                        // before 10.
                        var size1 = Convert.ToInt32(((ListViewItem)x).SubItems[this.Column].Text); // Note: This is a number stored as a string which is converted to an int32, which should be sufficient for any number of changes for any reasonably sized Robot Program
                        var size2 = Convert.ToInt32(((ListViewItem)y).SubItems[this.Column].Text); // Note: This is a number stored as a string which is converted to an int32, which should be sufficient for any number of changes for any reasonably sized Robot Program
                        result = size1.CompareTo(size2);
                        break;
                    default:
                        // The Name column and any other index compare by ordinal text, so upper
                        // case sorts before lower case.
                        result = String.CompareOrdinal(((ListViewItem)x).SubItems[this.Column].Text, ((ListViewItem)y).SubItems[this.Column].Text);
                        break;
                }

                return (Sorting == SortOrder.Ascending) ? result : -result;
            }
        }

        /// <summary>
        /// The values 0, 1 and 2 are the column indexes that ItemComparer switches on, so they must
        /// follow the designer's column order.
        /// </summary>
        private enum Column
        {
            Name,
            Duration,
            Size,
        }

        #endregion Nested Types
    }
}
