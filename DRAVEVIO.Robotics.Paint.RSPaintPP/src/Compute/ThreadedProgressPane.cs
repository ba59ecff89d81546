/*
 * Shows one borderless, topmost pane with a marquee bar and a wait cursor while a long step runs.
 * Both methods share the static _pane, so a second Start before a Stop does nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Compute
{
    /// <summary>A small pane with a running progress bar, shown while a long step works.</summary>
    internal static class ThreadedProgressPane
    {
        private static Form _pane;

        public static void StartProgressBar()
        {
            if (_pane != null)
                return;
            _pane = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.CenterScreen, Size = new Size(240, 22), ShowInTaskbar = false, TopMost = true };
            _pane.Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee });
            _pane.Show();
            // Refresh paints the pane at once, before the caller's work starts.
            _pane.Refresh();
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void StopProgressBar()
        {
            if (_pane != null)
                _pane.Close();
            // Clearing the field lets a later Start make a new pane.
            _pane = null;
            Cursor.Current = Cursors.Default;
        }
    }
}
