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
            Shown += (s, e) =>
            {
                try { Split(); }
                catch (Exception ex) { RobotStudioPaint.Common.Helper.ErrorLog(ex); }
                Close();
            };
        }

        internal List<DividePartResult> Results { get; private set; }

        internal void Split()
        {
            List<GraphicComponent> parts = Selection.SelectedObjects.OfType<GraphicComponent>().ToList();
            Results = PartProcess.SplitParts(parts, splitLevel, cancel.Token, out List<int> _);
            AddPieces(Results);
        }

        /// <summary>
        /// The pieces of each split part, in the group the split made, go where the part is; the part is hidden.
        /// </summary>
        internal static void AddPieces(List<DividePartResult> results)
        {
            foreach (DividePartResult result in results.Where(r => r.ErrorCode == ErrorCodes.Success && r.NewParts.Count > 0))
            {
                ((IHasGraphicComponents)result.Part.Parent).GraphicComponents.Add((GraphicComponent)result.NewParts[0].Parent);
                result.Part.Visible = false;
            }
        }
    }
}
