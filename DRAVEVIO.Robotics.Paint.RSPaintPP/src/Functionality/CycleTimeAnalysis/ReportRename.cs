/*
 * A dialog that asks for a new name for a cycle time report.
 */
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    /// <summary>Asks for a report's name; OK renames the report.</summary>
    internal class ReportRename : Form
    {
        public ReportRename(CycleTimeStationReport report)
        {
            Text = "Report Name";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            TextBox name = new TextBox { Text = report.Name, Dock = DockStyle.Top };
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // The report is renamed as soon as OK is clicked. Closing the dialog any other way
            // leaves the name unchanged. The text is used as typed, and an empty name is accepted
            // too.
            ok.Click += (s, e) => report.Name = name.Text;
            Controls.Add(name);
            Controls.Add(ok);
            AcceptButton = ok;
            ClientSize = new System.Drawing.Size(240, 60);
        }
    }
}
