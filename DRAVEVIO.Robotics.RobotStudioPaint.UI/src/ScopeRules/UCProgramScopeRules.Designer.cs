namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules
{
    partial class UCProgramScopeRules
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCProgramScopeRules));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tblRules = new System.Windows.Forms.TableLayoutPanel();
            this.lbMessage = new System.Windows.Forms.Label();
            this.pnlTabs = new System.Windows.Forms.Panel();
            this.tabFileControl = new System.Windows.Forms.TabControl();
            this.tabFiles = new System.Windows.Forms.TabPage();
            this.lvRules = new System.Windows.Forms.ListView();
            this.tabIndex = new System.Windows.Forms.TabPage();
            this.lvIndexRules = new System.Windows.Forms.ListView();
            this.tabAlias = new System.Windows.Forms.TabPage();
            this.lvAliasRules = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkSaveToRobots = new System.Windows.Forms.CheckBox();
            this.btnExpand = new System.Windows.Forms.Button();
            this.pnlTree = new System.Windows.Forms.Panel();
            this.tvFiles = new System.Windows.Forms.TreeView();
            this.lblRobotName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblRobot = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tblRules.SuspendLayout();
            this.pnlTabs.SuspendLayout();
            this.tabFileControl.SuspendLayout();
            this.tabFiles.SuspendLayout();
            this.tabIndex.SuspendLayout();
            this.tabAlias.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "DocumentTextAdd.png");
            this.imageList1.Images.SetKeyName(1, "DocumentTextError.png");
            this.imageList1.Images.SetKeyName(2, "DocumentTextEdit.png");
            this.imageList1.Images.SetKeyName(3, "DocumentText.png");
            this.imageList1.Images.SetKeyName(4, "RapidModuleProgram.png");
            this.imageList1.Images.SetKeyName(5, "RapidModuleProgram_delete.png");
            this.imageList1.Images.SetKeyName(6, "RapidModuleProgram_edit.png");
            this.imageList1.Images.SetKeyName(7, "RapidModuleProgram_add.png");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.tblRules, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlTree, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 51);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(726, 310);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tblRules
            // 
            this.tblRules.ColumnCount = 1;
            this.tblRules.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblRules.Controls.Add(this.lbMessage, 0, 0);
            this.tblRules.Controls.Add(this.pnlTabs, 0, 1);
            this.tblRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblRules.Location = new System.Drawing.Point(336, 3);
            this.tblRules.Name = "tblRules";
            this.tblRules.RowCount = 2;
            this.tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblRules.Size = new System.Drawing.Size(387, 272);
            this.tblRules.TabIndex = 1;
            // 
            // lbMessage
            // 
            this.lbMessage.AutoSize = true;
            this.lbMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMessage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMessage.Location = new System.Drawing.Point(3, 0);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(381, 30);
            this.lbMessage.TabIndex = 0;
            this.lbMessage.Text = "The files from W4A4_R11 will be saved to the following robots according to the di" +
    "stribution rules:";
            // 
            // pnlTabs
            // 
            this.pnlTabs.Controls.Add(this.tabFileControl);
            this.pnlTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabs.Location = new System.Drawing.Point(3, 33);
            this.pnlTabs.Name = "pnlTabs";
            this.pnlTabs.Size = new System.Drawing.Size(381, 236);
            this.pnlTabs.TabIndex = 1;
            // 
            // tabFileControl
            // 
            this.tabFileControl.Controls.Add(this.tabFiles);
            this.tabFileControl.Controls.Add(this.tabIndex);
            this.tabFileControl.Controls.Add(this.tabAlias);
            this.tabFileControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFileControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabFileControl.Location = new System.Drawing.Point(0, 0);
            this.tabFileControl.Name = "tabFileControl";
            this.tabFileControl.SelectedIndex = 0;
            this.tabFileControl.Size = new System.Drawing.Size(381, 236);
            this.tabFileControl.TabIndex = 0;
            // 
            // tabFiles
            // 
            this.tabFiles.Controls.Add(this.lvRules);
            this.tabFiles.Location = new System.Drawing.Point(4, 24);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tabFiles.Size = new System.Drawing.Size(373, 208);
            this.tabFiles.TabIndex = 0;
            this.tabFiles.Text = "Program files";
            this.tabFiles.UseVisualStyleBackColor = true;
            // 
            // lvRules
            // 
            this.lvRules.CheckBoxes = true;
            this.lvRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRules.FullRowSelect = true;
            this.lvRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvRules.Location = new System.Drawing.Point(3, 3);
            this.lvRules.Name = "lvRules";
            this.lvRules.ShowItemToolTips = true;
            this.lvRules.Size = new System.Drawing.Size(367, 202);
            this.lvRules.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvRules.TabIndex = 0;
            this.lvRules.UseCompatibleStateImageBehavior = false;
            this.lvRules.View = System.Windows.Forms.View.List;
            this.lvRules.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvRules_ItemChecked);
            // 
            // tabIndex
            // 
            this.tabIndex.Controls.Add(this.lvIndexRules);
            this.tabIndex.Location = new System.Drawing.Point(4, 24);
            this.tabIndex.Name = "tabIndex";
            this.tabIndex.Padding = new System.Windows.Forms.Padding(3);
            this.tabIndex.Size = new System.Drawing.Size(357, 208);
            this.tabIndex.TabIndex = 1;
            this.tabIndex.Text = "Index files";
            this.tabIndex.UseVisualStyleBackColor = true;
            // 
            // lvIndexRules
            // 
            this.lvIndexRules.CheckBoxes = true;
            this.lvIndexRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvIndexRules.FullRowSelect = true;
            this.lvIndexRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvIndexRules.Location = new System.Drawing.Point(3, 3);
            this.lvIndexRules.Name = "lvIndexRules";
            this.lvIndexRules.ShowItemToolTips = true;
            this.lvIndexRules.Size = new System.Drawing.Size(351, 202);
            this.lvIndexRules.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvIndexRules.TabIndex = 0;
            this.lvIndexRules.UseCompatibleStateImageBehavior = false;
            this.lvIndexRules.View = System.Windows.Forms.View.List;
            this.lvIndexRules.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvIndexRules_ItemChecked);
            // 
            // tabAlias
            // 
            this.tabAlias.Controls.Add(this.lvAliasRules);
            this.tabAlias.Location = new System.Drawing.Point(4, 24);
            this.tabAlias.Name = "tabAlias";
            this.tabAlias.Padding = new System.Windows.Forms.Padding(3);
            this.tabAlias.Size = new System.Drawing.Size(357, 208);
            this.tabAlias.TabIndex = 2;
            this.tabAlias.Text = "Alias files";
            this.tabAlias.UseVisualStyleBackColor = true;
            // 
            // lvAliasRules
            // 
            this.lvAliasRules.CheckBoxes = true;
            this.lvAliasRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAliasRules.FullRowSelect = true;
            this.lvAliasRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvAliasRules.Location = new System.Drawing.Point(3, 3);
            this.lvAliasRules.Name = "lvAliasRules";
            this.lvAliasRules.ShowItemToolTips = true;
            this.lvAliasRules.Size = new System.Drawing.Size(351, 202);
            this.lvAliasRules.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvAliasRules.TabIndex = 0;
            this.lvAliasRules.UseCompatibleStateImageBehavior = false;
            this.lvAliasRules.View = System.Windows.Forms.View.List;
            this.lvAliasRules.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvAliasRules_ItemChecked);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkSaveToRobots);
            this.panel1.Controls.Add(this.btnExpand);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 280);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(329, 28);
            this.panel1.TabIndex = 20;
            // 
            // chkSaveToRobots
            // 
            this.chkSaveToRobots.AutoSize = true;
            this.chkSaveToRobots.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSaveToRobots.Location = new System.Drawing.Point(3, 5);
            this.chkSaveToRobots.Name = "chkSaveToRobots";
            this.chkSaveToRobots.Size = new System.Drawing.Size(286, 19);
            this.chkSaveToRobots.TabIndex = 20;
            this.chkSaveToRobots.Text = "Auf den anderen Robotern in der Station speicher";
            this.chkSaveToRobots.UseVisualStyleBackColor = true;
            this.chkSaveToRobots.CheckedChanged += new System.EventHandler(this.chkSaveToRobots_CheckedChanged);
            // 
            // btnExpand
            // 
            this.btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpand.FlatAppearance.BorderSize = 0;
            this.btnExpand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExpand.Location = new System.Drawing.Point(296, 2);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(30, 23);
            this.btnExpand.TabIndex = 21;
            this.btnExpand.Text = ">>";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // pnlTree
            // 
            this.pnlTree.Controls.Add(this.tvFiles);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTree.Location = new System.Drawing.Point(3, 3);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(327, 272);
            this.pnlTree.TabIndex = 19;
            // 
            // tvFiles
            // 
            this.tvFiles.CheckBoxes = true;
            this.tvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFiles.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvFiles.HideSelection = false;
            this.tvFiles.ImageIndex = 3;
            this.tvFiles.ImageList = this.imageList1;
            this.tvFiles.Location = new System.Drawing.Point(0, 0);
            this.tvFiles.Name = "tvFiles";
            this.tvFiles.SelectedImageIndex = 0;
            this.tvFiles.ShowNodeToolTips = true;
            this.tvFiles.ShowPlusMinus = false;
            this.tvFiles.ShowRootLines = false;
            this.tvFiles.Size = new System.Drawing.Size(327, 272);
            this.tvFiles.TabIndex = 0;
            this.tvFiles.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvFiles_AfterCheck);
            this.tvFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvFiles_MouseDoubleClick);
            // 
            // lblRobotName
            // 
            this.lblRobotName.AutoSize = true;
            this.lblRobotName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRobotName.Location = new System.Drawing.Point(53, 8);
            this.lblRobotName.Name = "lblRobotName";
            this.lblRobotName.Size = new System.Drawing.Size(62, 15);
            this.lblRobotName.TabIndex = 22;
            this.lblRobotName.Text = "W4A4_R11";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(2, 31);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(82, 15);
            this.lblDescription.TabIndex = 15;
            this.lblDescription.Text = "Changed files:";
            // 
            // lblRobot
            // 
            this.lblRobot.AutoSize = true;
            this.lblRobot.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRobot.Location = new System.Drawing.Point(4, 8);
            this.lblRobot.Name = "lblRobot";
            this.lblRobot.Size = new System.Drawing.Size(45, 15);
            this.lblRobot.TabIndex = 14;
            this.lblRobot.Text = "Robot :";
            // 
            // UCProgramScopeRules
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.lblRobotName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblRobot);
            this.Name = "UCProgramScopeRules";
            this.Size = new System.Drawing.Size(728, 361);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tblRules.ResumeLayout(false);
            this.tblRules.PerformLayout();
            this.pnlTabs.ResumeLayout(false);
            this.tabFileControl.ResumeLayout(false);
            this.tabFiles.ResumeLayout(false);
            this.tabIndex.ResumeLayout(false);
            this.tabAlias.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblRobot;
        private System.Windows.Forms.CheckBox chkSaveToRobots;
        private System.Windows.Forms.TreeView tvFiles;
        private System.Windows.Forms.Button btnExpand;
        private System.Windows.Forms.Label lblRobotName;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.TableLayoutPanel tblRules;
        private System.Windows.Forms.Panel pnlTabs;
        private System.Windows.Forms.TabControl tabFileControl;
        private System.Windows.Forms.TabPage tabFiles;
        private System.Windows.Forms.ListView lvRules;
        private System.Windows.Forms.TabPage tabIndex;
        private System.Windows.Forms.TabPage tabAlias;
        private System.Windows.Forms.ListView lvIndexRules;
        private System.Windows.Forms.ListView lvAliasRules;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
    }
}
