using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RSPaintPP.Synchronization
{
    /// <summary>
    /// "Synchronize to VC": lists the procedures and data of the active task; OK writes the checked
    /// ones to the virtual controller, as one undo step.
    /// </summary>
    public class SynchronizationVCDialog : Form
    {
        private readonly CheckedListBox _items = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public SynchronizationVCDialog()
        {
            Text = "Synchronize to VC";
            ClientSize = new System.Drawing.Size(320, 360);
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += (s, e) => Sync();
            Controls.Add(_items);
            Controls.Add(ok);
            Station station = Project.ActiveProject as Station;
            if (station != null && station.ActiveTask != null)
            {
                foreach (RsPathProcedure procedure in station.ActiveTask.PathProcedures)
                    _items.Items.Add(procedure, true);
                foreach (RsDataDeclaration data in station.ActiveTask.DataDeclarations)
                    _items.Items.Add(data, true);
            }
        }

        /// <summary>Whether the caller asks for the tasks of all controllers; the dialog is not changed by it and lists the active task's procedures and data.</summary>
        public bool MultipleControllers { get; set; }

        private void Sync()
        {
            RsTask task = Station.ActiveStation.ActiveTask;
            ArrayList messages = new ArrayList();
            Project.UndoContext.BeginUndoStep("Synchronize To VC");
            try
            {
                foreach (object item in _items.CheckedItems)
                {
                    RsPathProcedure procedure = item as RsPathProcedure;
                    RsDataDeclaration data = item as RsDataDeclaration;
                    if (procedure != null)
                        task.SyncPathProcedure(procedure.ModuleName + "/" + procedure.Name, SyncDirection.ToController, messages);
                    else if (data != null)
                        task.SyncData(data.ModuleName + "/" + data.Name, SyncDirection.ToController, messages);
                }
                foreach (string message in messages)
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, task.Name, message);
            }
            finally
            {
                Project.UndoContext.EndUndoStep();
            }
        }
    }
}
