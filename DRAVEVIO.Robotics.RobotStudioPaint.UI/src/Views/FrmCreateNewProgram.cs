/*
 * Collects the name, number and optional source program for a new program. FrmCreateNewProgram
 * fills UcNewProgram's source list from the selected controller's programs and docks the control
 * above an OK button. The choices are read back through the UcNewProgram property once the dialog
 * has closed. Leaving the source at its blank first entry means an empty program.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// The name and number of a new program.
    /// </summary>
    public class UcNewProgram : UserControl
    {
        private readonly TextBox txtName = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox txtNumber = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox cbSource = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };

        public UcNewProgram(System.Collections.Generic.IEnumerable<Program> sources)
        {
            // Controls docked to the top that are added later sit above earlier ones, so the
            // screen shows name, then number, then source.
            Controls.Add(cbSource);
            Controls.Add(txtNumber);
            Controls.Add(txtName);
            // The blank entry at index 0 is not a Program, so selecting it makes SourceProgram
            // null and IsEmptyProgram true.
            cbSource.Items.Add(string.Empty);
            // A null source list, as when no controller is selected, leaves only the blank entry.
            foreach (Program program in sources ?? new Program[0])
                cbSource.Items.Add(program);
        }

        /// <summary>True when no program was chosen to copy work objects and libraries from.</summary>
        public bool IsEmptyProgram => SourceProgram == null;

        public Program SourceProgram { get { return cbSource.SelectedItem as Program; } set { cbSource.SelectedItem = value; } }

        public string ProgramName { get { return txtName.Text; } set { txtName.Text = value; } }

        public string ProgramNumber { get { return txtNumber.Text; } set { txtNumber.Text = value; } }
    }

    /// <summary>
    /// Dialog that asks for a new program of the managed programs.
    /// </summary>
    public class FrmCreateNewProgram : Form
    {
        public FrmCreateNewProgram(VmManagePrograms programs)
        {
            Text = ResManager.GetString("RIBBON_NEW_PROGRAM_TEXT");
            UcNewProgram = new UcNewProgram(programs.SelectedController?.Programs) { Dock = DockStyle.Fill };
            var ok = new Button { Dock = DockStyle.Bottom, Text = ResManager.GetString("BTN_OK"), DialogResult = DialogResult.OK };
            Controls.Add(UcNewProgram);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public UcNewProgram UcNewProgram { get; }
    }
}
