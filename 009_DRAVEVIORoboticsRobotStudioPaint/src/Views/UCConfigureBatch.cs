using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Edits a batch: its name, applied to the batch and its browser node.
    /// </summary>
    public class UCConfigureBatch : UCBase
    {
        private readonly NodeBatch node;
        private readonly TextBox txtName = new TextBox { Dock = DockStyle.Top };

        public UCConfigureBatch(NodeBatch node)
        {
            this.node = node;
            ControlHeaderText = ResManager.GetString("RBN_BATCH_SETUP");
            var btnApply = new Button { Dock = DockStyle.Top, Text = ResManager.GetString("BTN_APPLY") };
            btnApply.Click += (s, e) => Apply();
            Controls.Add(btnApply);
            Controls.Add(txtName);
            txtName.Text = node.RefBatch.Name;
        }

        internal string BatchName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        internal void Apply()
        {
            if (string.IsNullOrWhiteSpace(BatchName))
                return;
            node.RefBatch.Name = BatchName;
            node.UpdateTreeNodeText();
        }
    }
}
