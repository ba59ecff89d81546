using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{
    /// <summary>A running progress bar shown while the virtual applicator calculates; the user closes it.</summary>
    public class VAProgressBar : Form
    {
        public VAProgressBar()
        {
            Text = "Virtual Applicator";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new System.Drawing.Size(240, 30);
            Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee });
        }
    }
}
