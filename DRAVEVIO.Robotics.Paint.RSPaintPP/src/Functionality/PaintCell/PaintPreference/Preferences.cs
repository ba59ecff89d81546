using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.PaintPreference
{
    /// <summary>
    /// The paint defaults (the first paint template) in a property grid; OK stores the preferences in
    /// the station's Preferences attribute, where the programming editors read them.
    /// </summary>
    public class Preferences : Form
    {
        public Preferences()
        {
            Text = "Paint Preferences";
            Size = new System.Drawing.Size(400, 450);
            StartPosition = FormStartPosition.CenterParent;
            PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
            if (PaintAddin.PpPreferences.Templates.Count > 0)
                grid.SelectedObject = PaintAddin.PpPreferences.Templates[0];
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += (s, e) => Save();
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;
            Show(UIEnvironment.MainWindow);
        }

        private static void Save()
        {
            string xml = new XmlObjectSerialization().SerializeObject(PaintAddin.PpPreferences);
            if (xml != null)
                Project.ActiveProject.Attributes["Preferences"] = xml;
        }
    }
}
