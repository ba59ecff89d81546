/*
 * WinForms control that shows the paint station's batches in a hosted tree and wraps itself in a
 * RobotStudio tool window tied to the batch ribbon tab. Show docks that window on the left unless
 * it is already added, makes it visible and then reloads the tree. Loading clears the root's
 * children, adds one node per batch and expands the first node. Errors during loading are logged
 * rather than thrown. The selection properties query the tree model on every access, so they
 * always reflect the current selection.
 */
using DRAVEVIO.Robotics.RobotStudio.Environment;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    using BusinessLayer;
    using RobotStudioPaint.Common;

    public class UCBatchBrowser : UCBase
    {
        private const string Batch_Browser_PropertyTW_ID = "Batch_BrowserTW_ID";

        ToolWindow batchToolWindow;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbBatchBrowser;
        private UCBatchTreeHost batchTreeView;
        /// <summary>
        /// Localized caption for the tool window, looked up once per instance.
        /// </summary>
        private readonly string STRBATCH_BROWSER = ResManager.GetString("BATCH_BROWSER_NAME");

        public UCBatchBrowser() : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the tool window takes this.Size (348 by
            // 683) as its preferred size.
            InitToolWindow();
        }

        public ToolWindow BatchToolWindow
        {
            get
            {
                return batchToolWindow;
            }
        }

        public UCBatchTreeHost BatchTreeView
        {
            get
            {
                return batchTreeView;
            }
        }

        public List<BatchBrowserNode> SelectedBatchNodes
        {
            get
            {
                // The as cast maps objects that are not BatchBrowserNode to null instead of
                // dropping them, so the list length matches the selection count and an empty
                // selection gives an empty list.
                return batchTreeView.BatchTree.TreeModel.GetSelectedObjects().Select(node => node as BatchBrowserNode).ToList();
            }
        }

        public BatchBrowserNode SingleSelectedNode
        {
            get
            {
                // Null when nothing is selected; with several nodes selected, this is whichever
                // object the tree model returned first.
                return this.SelectedBatchNodes.FirstOrDefault();
            }
        }

        void InitToolWindow()
        {
            batchToolWindow = new ToolWindow(Batch_Browser_PropertyTW_ID, this, STRBATCH_BROWSER);
            batchToolWindow.PreferredSize = this.Size;
            // The window is hidden on the painting and modify tabs, shown on the batch tab, and
            // defaults to hidden elsewhere.
            batchToolWindow.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabPainting.Id, false);
            batchToolWindow.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabModify.Id, false);
            batchToolWindow.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabBatch.Id, true);
            batchToolWindow.DefaultTabVisibility = false;
        }

        internal void LoadBatchBrowser()
        {
            try
            {
                // The rebuild runs first so that the expansion below targets the freshly created
                // first node.
                RefreshBatchNodes();

                // Expand first child node
                if (batchTreeView.BatchTree.TreeModel.Root.Children.Count > 0)
                {
                    batchTreeView.BatchTree.ExpandNode(
                        batchTreeView.BatchTree.TreeModel.Root.Children.First());
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, so the browser keeps whatever nodes were added before
                // the exception.
                Helper.ErrorLog(ex);
            }
        }

        internal void Show()
        {
            // The Contains check stops repeated Show calls from docking the same window twice.
            if (!UIEnvironment.Windows.Contains(BatchToolWindow))
                UIEnvironment.Windows.AddDocked(BatchToolWindow, System.Windows.Forms.DockStyle.Left);

            BatchToolWindow.Visible = true;

            // The tree is reloaded every time the window is shown, so it reflects the current
            // batch list.
            LoadBatchBrowser();
        }

        internal void UnsubscribeEvents()
        {
            // Passes the call to the WPF tree, which detaches its node property-change
            // subscription.
            batchTreeView.BatchTree.UnsubscribeNodePropertyChanged();
        }

        #region RefreshTree

        /// <summary>
        /// Rebuilds the tree with one node per batch of the paint station.
        /// </summary>
        internal void RefreshBatchNodes()
        {
            // Clearing first keeps a repeated refresh from leaving stale or duplicate batch nodes,
            // though expansion state is lost.
            batchTreeView.BatchTree.TreeModel.Root.Children.Clear();
            foreach (var batch in PaintStation.Instance.BatchInfo.Batches)
            {
                NodeBatch batchNode = new NodeBatch(batch);
                batchTreeView.BatchTree.TreeModel.Root.Children.Add(batchNode);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components can be null here because InitializeComponent never assigns it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbBatchBrowser = new System.Windows.Forms.GroupBox();
            this.batchTreeView = new DRAVEVIO.Robotics.RobotStudioPaint.UI.UCBatchTreeHost();
            this.gbBatchBrowser.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBatchBrowser
            // 
            this.gbBatchBrowser.Controls.Add(this.batchTreeView);
            this.gbBatchBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBatchBrowser.Location = new System.Drawing.Point(0, 0);
            this.gbBatchBrowser.Name = "gbBatchBrowser";
            this.gbBatchBrowser.Size = new System.Drawing.Size(348, 683);
            this.gbBatchBrowser.TabIndex = 0;
            this.gbBatchBrowser.TabStop = false;
            // 
            // batchTreeView
            // 
            this.batchTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.batchTreeView.Location = new System.Drawing.Point(3, 19);
            this.batchTreeView.Name = "batchTreeView";
            this.batchTreeView.Size = new System.Drawing.Size(342, 661);
            this.batchTreeView.TabIndex = 0;
            // 
            // UCBatchBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbBatchBrowser);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UCBatchBrowser";
            this.Size = new System.Drawing.Size(348, 683);
            this.gbBatchBrowser.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
