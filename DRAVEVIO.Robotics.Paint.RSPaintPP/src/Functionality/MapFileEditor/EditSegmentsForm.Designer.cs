namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.MapFileEditor
{
    public partial class EditSegmentsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox gbAddRemove;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.GroupBox gbSegments;
        private System.Windows.Forms.GroupBox gbAliasNames;
        private System.Windows.Forms.Button btnAdd;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSegmentsForm));
            this.gbAddRemove = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.gbSegments = new System.Windows.Forms.GroupBox();
            this.lvSegmentsList = new System.Windows.Forms.ListView();
            this.gbAliasNames = new System.Windows.Forms.GroupBox();
            this.lvAliasList = new System.Windows.Forms.ListView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbButtons = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbAddRemove.SuspendLayout();
            this.gbSegments.SuspendLayout();
            this.gbAliasNames.SuspendLayout();
            this.gbButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAddRemove
            // 
            this.gbAddRemove.Controls.Add(this.btnDelete);
            this.gbAddRemove.Controls.Add(this.btnMoveDown);
            this.gbAddRemove.Controls.Add(this.btnAdd);
            this.gbAddRemove.Controls.Add(this.btnMoveUp);
            this.gbAddRemove.Controls.Add(this.gbSegments);
            this.gbAddRemove.Controls.Add(this.gbAliasNames);
            this.gbAddRemove.Location = new System.Drawing.Point(9, 6);
            this.gbAddRemove.Name = "gbAddRemove";
            this.gbAddRemove.Size = new System.Drawing.Size(419, 271);
            this.gbAddRemove.TabIndex = 0;
            this.gbAddRemove.TabStop = false;
            this.gbAddRemove.Text = "Edit Segments";
            // 
            // btnDelete
            // 
            this.btnDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.BackgroundImage")));
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDelete.Location = new System.Drawing.Point(369, 179);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(38, 38);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveDown.BackgroundImage")));
            this.btnMoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveDown.Location = new System.Drawing.Point(369, 125);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(38, 38);
            this.btnMoveDown.TabIndex = 6;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.SystemColors.Control;
            this.btnAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.BackgroundImage")));
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(169, 125);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(38, 38);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.EnabledChanged += new System.EventHandler(this.btnAdd_EnabledChanged);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoveUp.BackgroundImage")));
            this.btnMoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMoveUp.Location = new System.Drawing.Point(369, 71);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(38, 38);
            this.btnMoveUp.TabIndex = 5;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // gbSegments
            // 
            this.gbSegments.Controls.Add(this.lvSegmentsList);
            this.gbSegments.Location = new System.Drawing.Point(215, 22);
            this.gbSegments.Name = "gbSegments";
            this.gbSegments.Size = new System.Drawing.Size(148, 234);
            this.gbSegments.TabIndex = 8;
            this.gbSegments.TabStop = false;
            this.gbSegments.Text = "Segments";
            // 
            // lvSegmentsList
            // 
            this.lvSegmentsList.Location = new System.Drawing.Point(16, 19);
            this.lvSegmentsList.MultiSelect = false;
            this.lvSegmentsList.Name = "lvSegmentsList";
            this.lvSegmentsList.Size = new System.Drawing.Size(117, 205);
            this.lvSegmentsList.TabIndex = 1;
            this.lvSegmentsList.UseCompatibleStateImageBehavior = false;
            this.lvSegmentsList.View = System.Windows.Forms.View.SmallIcon;
            this.lvSegmentsList.SelectedIndexChanged += new System.EventHandler(this.lvSegmentsList_SelectedIndexChanged);
            this.lvSegmentsList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvSegmentsList_MouseClick);
            // 
            // gbAliasNames
            // 
            this.gbAliasNames.Controls.Add(this.lvAliasList);
            this.gbAliasNames.Location = new System.Drawing.Point(15, 22);
            this.gbAliasNames.Name = "gbAliasNames";
            this.gbAliasNames.Size = new System.Drawing.Size(148, 234);
            this.gbAliasNames.TabIndex = 7;
            this.gbAliasNames.TabStop = false;
            this.gbAliasNames.Text = "Module Name";
            // 
            // lvAliasList
            // 
            this.lvAliasList.Location = new System.Drawing.Point(15, 19);
            this.lvAliasList.MultiSelect = false;
            this.lvAliasList.Name = "lvAliasList";
            this.lvAliasList.Size = new System.Drawing.Size(120, 204);
            this.lvAliasList.TabIndex = 0;
            this.lvAliasList.UseCompatibleStateImageBehavior = false;
            this.lvAliasList.View = System.Windows.Forms.View.SmallIcon;
            this.lvAliasList.SelectedIndexChanged += new System.EventHandler(this.lvAliasList_SelectedIndexChanged);
            this.lvAliasList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvAliasList_MouseClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(93, 14);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // gbButtons
            // 
            this.gbButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gbButtons.Controls.Add(this.btnOk);
            this.gbButtons.Controls.Add(this.btnCancel);
            this.gbButtons.Location = new System.Drawing.Point(248, 278);
            this.gbButtons.Name = "gbButtons";
            this.gbButtons.Size = new System.Drawing.Size(180, 46);
            this.gbButtons.TabIndex = 1;
            this.gbButtons.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(13, 14);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // EditSegmentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(353, 300);
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(437, 332);
            this.Controls.Add(this.gbButtons);
            this.Controls.Add(this.gbAddRemove);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditSegmentsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Edit Segments";
            this.Load += new System.EventHandler(this.EditSegments_Load);
            this.gbAddRemove.ResumeLayout(false);
            this.gbSegments.ResumeLayout(false);
            this.gbAliasNames.ResumeLayout(false);
            this.gbButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbButtons;
        public System.Windows.Forms.ListView lvSegmentsList;
        public System.Windows.Forms.ListView lvAliasList;
        public System.Windows.Forms.Button btnOk;

        #endregion
    }

    public static class ExtensionMethods
    {
        public static void DoubleBuffered(this System.Windows.Forms.DataGridView dgv, bool setting)
        {
            System.Type dgvType = dgv.GetType();
            System.Reflection.PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
