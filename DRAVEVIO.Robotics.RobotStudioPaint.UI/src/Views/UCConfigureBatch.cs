using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Edits a batch: its name, applied to the batch and its browser node.
    /// </summary>
    public class UCConfigureBatch : UCBase
    {
        private readonly Batch batch;
        private readonly System.Action updateNode;
        private readonly TextBox txtName = new TextBox { Dock = DockStyle.Top };

        public UCConfigureBatch(NodeBatch node) : this(node.RefBatch, node.UpdateTreeNodeText)
        {
        }

        // The batch and its node's update apart, so that the WPF node type is met only by the caller.
        internal UCConfigureBatch(Batch batch, System.Action updateNode)
        {
            this.batch = batch;
            this.updateNode = updateNode;
            ControlHeaderText = ResManager.GetString("RBN_BATCH_SETUP");
            var btnApply = new Button { Dock = DockStyle.Top, Text = ResManager.GetString("BTN_APPLY") };
            btnApply.Click += (s, e) => Apply();
            Controls.Add(btnApply);
            Controls.Add(txtName);
            txtName.Text = batch.Name;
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
            batch.Name = BatchName;
            updateNode?.Invoke();
        }
    }
}
