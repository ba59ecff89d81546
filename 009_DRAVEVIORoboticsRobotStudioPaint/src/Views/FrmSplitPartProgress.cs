using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Splits the selected parts by body, face or gap while showing a progress bar; Cancel stops
    /// the split.
    /// </summary>
    public class FrmSplitPartProgress : Form
    {
        private readonly SplitLevel splitLevel;
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();

        public FrmSplitPartProgress(SplitLevel splitLevel)
        {
            this.splitLevel = splitLevel;
            Text = ResManager.GetString("RIBBON_DIVIDE_WORKPIECE");
            var bar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee };
            var btnCancel = new Button { Dock = DockStyle.Bottom, Text = ResManager.GetString("BTN_CANCEL") };
            btnCancel.Click += (s, e) => cancel.Cancel();
            Controls.Add(bar);
            Controls.Add(btnCancel);
            Shown += (s, e) => { Split(); Close(); };
        }

        internal List<DividePartResult> Results { get; private set; }

        internal void Split()
        {
            List<GraphicComponent> parts = Selection.SelectedObjects.OfType<GraphicComponent>().ToList();
            Results = PartProcess.SplitParts(parts, splitLevel, cancel.Token, out List<int> _);
        }
    }
}
