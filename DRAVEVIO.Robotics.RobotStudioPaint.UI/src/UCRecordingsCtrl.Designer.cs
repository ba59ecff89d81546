namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    partial class UCRecordingsCtrl
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuSessions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAnalyze = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSessions = new System.Windows.Forms.ToolStrip();
            this.stripItemViewBy = new System.Windows.Forms.ToolStripSplitButton();
            this.stripItemViewByToday = new System.Windows.Forms.ToolStripMenuItem();
            this.stripItemViewByOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.stripItemViewByDate = new System.Windows.Forms.ToolStripMenuItem();
            this.stripItemViewByDuration = new System.Windows.Forms.ToolStripMenuItem();
            this.headerSize = new System.Windows.Forms.ColumnHeader();
            this.headerName = new System.Windows.Forms.ColumnHeader();
            this.listViewRecordings = new System.Windows.Forms.ListView();
            this.headerDuration = new System.Windows.Forms.ColumnHeader();
            this.contextMenuSessions.SuspendLayout();
            this.toolStripSessions.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuSessions
            // 
            this.contextMenuSessions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAnalyze,
            this.menuItemExport,
            this.toolStripSeparator1,
            this.menuItemDelete,
            this.menuItemRename});
            this.contextMenuSessions.Name = "contextMenuSessions";
            this.contextMenuSessions.Size = new System.Drawing.Size(118, 98);
            this.contextMenuSessions.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuSessions_Opening);
            // 
            // menuItemAnalyze
            // 
            this.menuItemAnalyze.Name = "menuItemAnalyze";
            this.menuItemAnalyze.Size = new System.Drawing.Size(117, 22);
            this.menuItemAnalyze.Text = "Analyze";
            this.menuItemAnalyze.Click += new System.EventHandler(this.menuItemAnalyze_Click);
            // 
            // menuItemExport
            // 
            this.menuItemExport.Name = "menuItemExport";
            this.menuItemExport.Size = new System.Drawing.Size(117, 22);
            this.menuItemExport.Text = "Export";
            this.menuItemExport.Visible = false;
            this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(114, 6);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(117, 22);
            this.menuItemDelete.Text = "Delete";
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // menuItemRename
            // 
            this.menuItemRename.Name = "menuItemRename";
            this.menuItemRename.Size = new System.Drawing.Size(117, 22);
            this.menuItemRename.Text = "Rename";
            this.menuItemRename.Click += new System.EventHandler(this.menuItemRename_Click);
            // 
            // toolStripSessions
            // 
            this.toolStripSessions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSessions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripItemViewBy});
            this.toolStripSessions.Location = new System.Drawing.Point(0, 0);
            this.toolStripSessions.Name = "toolStripSessions";
            this.toolStripSessions.Size = new System.Drawing.Size(214, 25);
            this.toolStripSessions.TabIndex = 2;
            this.toolStripSessions.TabStop = true;
            // 
            // stripItemViewBy
            // 
            this.stripItemViewBy.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.stripItemViewBy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stripItemViewBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripItemViewByToday,
            this.stripItemViewByOrder,
            this.stripItemViewByDate,
            this.stripItemViewByDuration});
            this.stripItemViewBy.Name = "stripItemViewBy";
            this.stripItemViewBy.Size = new System.Drawing.Size(16, 22);
            this.stripItemViewBy.ButtonClick += new System.EventHandler(this.toolStripViewBy_ButtonClick);
            // 
            // stripItemViewByToday
            // 
            this.stripItemViewByToday.AutoToolTip = true;
            this.stripItemViewByToday.Name = "stripItemViewByToday";
            this.stripItemViewByToday.Size = new System.Drawing.Size(164, 22);
            this.stripItemViewByToday.Text = "View by Today";
            this.stripItemViewByToday.Click += new System.EventHandler(this.toolStripViewBy_ButtonClick);
            // 
            // stripItemViewByOrder
            // 
            this.stripItemViewByOrder.AutoToolTip = true;
            this.stripItemViewByOrder.Name = "stripItemViewByOrder";
            this.stripItemViewByOrder.Size = new System.Drawing.Size(164, 22);
            this.stripItemViewByOrder.Text = "View by Order";
            this.stripItemViewByOrder.Click += new System.EventHandler(this.toolStripViewBy_ButtonClick);
            // 
            // stripItemViewByDate
            // 
            this.stripItemViewByDate.AutoToolTip = true;
            this.stripItemViewByDate.Name = "stripItemViewByDate";
            this.stripItemViewByDate.Size = new System.Drawing.Size(164, 22);
            this.stripItemViewByDate.Text = "View by Date";
            this.stripItemViewByDate.Click += new System.EventHandler(this.toolStripViewBy_ButtonClick);
            // 
            // stripItemViewByDuration
            // 
            this.stripItemViewByDuration.AutoToolTip = true;
            this.stripItemViewByDuration.Name = "stripItemViewByDuration";
            this.stripItemViewByDuration.Size = new System.Drawing.Size(164, 22);
            this.stripItemViewByDuration.Text = "View by Duration";
            this.stripItemViewByDuration.Click += new System.EventHandler(this.toolStripViewBy_ButtonClick);
            // 
            // headerSize
            // 
            this.headerSize.Text = "Size";
            // 
            // headerName
            // 
            this.headerName.Text = "Name";
            // 
            // listViewRecordings
            // 
            this.listViewRecordings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewRecordings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerName,
            this.headerDuration,
            this.headerSize});
            this.listViewRecordings.ContextMenuStrip = this.contextMenuSessions;
            this.listViewRecordings.FullRowSelect = true;
            this.listViewRecordings.GridLines = true;
            this.listViewRecordings.LabelEdit = true;
            this.listViewRecordings.Location = new System.Drawing.Point(0, 27);
            this.listViewRecordings.Name = "listViewRecordings";
            this.listViewRecordings.ShowItemToolTips = true;
            this.listViewRecordings.Size = new System.Drawing.Size(211, 120);
            this.listViewRecordings.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.listViewRecordings.TabIndex = 1;
            this.listViewRecordings.UseCompatibleStateImageBehavior = false;
            this.listViewRecordings.View = System.Windows.Forms.View.Details;
            this.listViewRecordings.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewRecordings_AfterLabelEdit);
            this.listViewRecordings.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewRecordings_ColumnClick);
            this.listViewRecordings.ItemActivate += new System.EventHandler(this.listViewRecordings_ItemActivate);
            this.listViewRecordings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewRecordings_KeyDown);
            // 
            // headerDuration
            // 
            this.headerDuration.Text = "Duration";
            // 
            // UCRecordingsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewRecordings);
            this.Controls.Add(this.toolStripSessions);
            this.Name = "UCRecordingsCtrl";
            this.Size = new System.Drawing.Size(214, 150);
            this.Load += new System.EventHandler(this.SignalRecordingsCtrl_Load);
            this.contextMenuSessions.ResumeLayout(false);
            this.toolStripSessions.ResumeLayout(false);
            this.toolStripSessions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem menuItemAnalyze;
        private System.Windows.Forms.ToolStripMenuItem menuItemExport;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelete;
        private System.Windows.Forms.ToolStripSplitButton stripItemViewBy;
        private System.Windows.Forms.ToolStripMenuItem stripItemViewByOrder;
        private System.Windows.Forms.ToolStripMenuItem stripItemViewByDate;
        private System.Windows.Forms.ToolStripMenuItem stripItemViewByDuration;
        private System.Windows.Forms.ListView listViewRecordings;
        private System.Windows.Forms.ColumnHeader headerDuration;
        private System.Windows.Forms.ToolStripMenuItem stripItemViewByToday;
        private System.Windows.Forms.ToolStripMenuItem menuItemRename;
        private System.Windows.Forms.ColumnHeader headerName;
        private System.Windows.Forms.ContextMenuStrip contextMenuSessions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStrip toolStripSessions;
        private System.Windows.Forms.ColumnHeader headerSize;
    }
}
