/*
 * Dialogs that collect a job's program, material, options and quantity. Append starts with empty
 * fields and the defaults 0 and 1, and Edit fills the same fields from a ModifyJob.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue
{
    /// <summary>The values of one job of the queue that the Edit dialog changes.</summary>
    public class ModifyJob
    {
        /// <summary>
        /// All values are kept as text, as the dialog fields show and return them.
        /// </summary>
        public string ProgramName, MaterialName, Options, Quantity, JobID;
    }

    /// <summary>Asks for the program, material, options and quantity of a job to append to the queue.</summary>
    public class Append : Form
    {
        /// <summary>
        /// Options starts at "0" and Quantity at "1" for a new job.
        /// </summary>
        private readonly TextBox _program = new TextBox(), _material = new TextBox(), _options = new TextBox { Text = "0" }, _quantity = new TextBox { Text = "1" };
        protected readonly LgTask Task;

        /// <summary>
        /// The same dialog with no controller name in its title.
        /// </summary>
        public Append(LgTask task) : this(task, null)
        {
        }

        public Append(LgTask task, string controllerName)
        {
            Task = task;
            Text = "Append Job" + (string.IsNullOrEmpty(controllerName) ? string.Empty : " - " + controllerName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.Manual;
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            // With two columns, each label and its text box share one row, in the order listed
            // here.
            foreach (var row in new[] { ("Program", _program), ("Material", _material), ("Options", _options), ("Quantity", _quantity) })
            {
                table.Controls.Add(new Label { Text = row.Item1, AutoSize = true });
                table.Controls.Add(row.Item2);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // OKClick becomes true only through the OK button. Cancel or closing the window leaves
            // it false.
            ok.Click += (s, e) => OKClick = true;
            // The OK and Cancel buttons fill the row below the last field.
            table.Controls.Add(ok);
            table.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            Controls.Add(table);
            AcceptButton = ok;
            ClientSize = new System.Drawing.Size(260, 150);
        }

        public bool OKClick { get; private set; }
        /// <summary>
        /// The getters return the text as typed, without checking it, so callers must parse
        /// Quantity and Options. The protected setters let Edit fill in the fields.
        /// </summary>
        public string ProgramName { get { return _program.Text; } protected set { _program.Text = value; } }
        public string MaterialName { get { return _material.Text; } protected set { _material.Text = value; } }
        public string Options { get { return _options.Text; } protected set { _options.Text = value; } }
        public string Quantity { get { return _quantity.Text; } protected set { _quantity.Text = value; } }
    }

    /// <summary>Changes a job of the queue; it starts with the job's values.</summary>
    public class Edit : Append
    {
        public Edit(LgTask task, PpRsControllerInfo controllerInfo, ModifyJob job)
            : base(task, controllerInfo == null ? null : controllerInfo.ShortName)
        {
            // The title names the job ID and replaces the title the base constructor set.
            Text = "Edit Job " + job.JobID;
            ProgramName = job.ProgramName;
            MaterialName = job.MaterialName;
            Options = job.Options;
            Quantity = job.Quantity;
        }
    }
}
