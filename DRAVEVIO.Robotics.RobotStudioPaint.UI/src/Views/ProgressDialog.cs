using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// A modal dialog that runs a piece of work, shows the progress text it reports and offers
    /// Cancel while allowCancel is set.
    /// </summary>
    internal class ProgressDialog : Form
    {
        private static ProgressDialog instance;
        private readonly Label lblStatus = new Label { Dock = DockStyle.Top, Height = 30 };
        private readonly Button btnCancel = new Button { Dock = DockStyle.Bottom, Text = ResManager.GetString("BTN_CANCEL") };
        private CancellationTokenSource cts;

        internal bool allowCancel = true;

        private ProgressDialog()
        {
            Width = 360;
            Height = 130;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee });
            Controls.Add(lblStatus);
            Controls.Add(btnCancel);
            btnCancel.Click += (s, e) => cts?.Cancel();
        }

        internal static ProgressDialog Instance => instance == null || instance.IsDisposed ? instance = new ProgressDialog() : instance;

        internal void StartProgressBar(Func<IProgress<string>, Task> work) => StartProgressBar((p, c) => work(p));

        /// <summary>
        /// Runs the work while the dialog is shown and closes it when the work ends.
        /// </summary>
        internal void StartProgressBar(Func<IProgress<string>, CancellationTokenSource, Task> work)
        {
            cts = new CancellationTokenSource();
            var progress = new Progress<string>(text => lblStatus.Text = text);
            EventHandler shown = async (s, e) =>
            {
                btnCancel.Enabled = allowCancel;
                try { await work(progress, cts); }
                catch (Exception ex) { Helper.ErrorLog(ex); }
                finally { Close(); }
            };
            // The dialog is shared, so this use's work comes off again and a later use runs only its own.
            Shown += shown;
            try { ShowDialog(UIEnvironment.MainWindow); }
            finally { Shown -= shown; }
        }
    }

    /// <summary>
    /// The wait cursor shown while a long step runs on the UI thread.
    /// </summary>
    internal static class ThreadedProgressPane
    {
        internal static void StartProgressBar() => Cursor.Current = Cursors.WaitCursor;

        internal static void StopProgressBar() => Cursor.Current = Cursors.Default;
    }
}
