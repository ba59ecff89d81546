/*
 * Shows and edits, for one robot task, which brush specification and work piece the active paint
 * program uses. The constructor makes the task active inside an undo step and calls
 * InitializeEdit. InitializeEdit finds the controller info, reads the stored choice from
 * PaintAddin.htProgramAssociations, and fills the work-piece list from station parts and groups
 * and the brush list from the .bs files under the controller's base directory. Change writes the
 * selection back to the PaintAddin fields, the association table and the procedures' PathInfo
 * attribute within one undo step. Clicking a list rebuilds it, and selection changes re-run the
 * check that enables Change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram
{
    /// <summary>
    /// Class for Edit properties of program.
    /// </summary>
    public partial class ProgramProperties : SettingEditor
    {
        private Hashtable hProgramNames = new Hashtable();
        /// <summary>
        /// Task tree node whose children are program names; InitializeEdit replaces the node passed
        /// to the constructor with the one looked up for the task's controller.
        /// </summary>
        private TreeNode _programNameNode = null;
        private LgTask  _lgTask = null;
        /// <summary>
        /// Holds the controller's base directory, not a specification name; the brush folder path
        /// is built from it.
        /// </summary>
        private string _brushSpecificationValue = null;
        /// <summary>
        /// Set in InitializeEdit; the Change button and the brush list click read its ShortName and
        /// BaseDirectory, so both need it filled first.
        /// </summary>
        private PpRsControllerInfo rsControllerInfo = null;
        private string prevProgramName = string.Empty;
        /// <summary>
        /// Constructor
        /// </summary>
        public ProgramProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lgTask"></param>
        /// <param name="MachiningSurfacesNode"></param>
        /// <param name="settingCtrl"></param>
        public ProgramProperties(LgTask lgTask, TreeNode MachiningSurfacesNode, SettingCtrl settingCtrl)
            : base(settingCtrl)
        {
            // Set before anything else because the Change button later makes this task the
            // station's active task.
            currentTask = lgTask;
            InitializeComponent();
            _programNameNode = MachiningSurfacesNode;
            try
            {
                // Making the task active is wrapped in its own undo step; a failure is only logged
                // and the panel still fills.
                PaintAddin.UndoStepStart("Set as active", false);
                Helper.SyncValidActiveTask(lgTask);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ProgramProperties:ProgramProperties", ex.Message);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
            InitializeEdit(lgTask, true);
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Get the Title
        /// </summary>
        public override string Title
        {
            get
            {
                return ResManager.GetString("TW_TITLE_PROGRAM_PROPERTIES");
            }
        }

        string path;
        FileInfo fileNameBrushSpec;
        LgTask currentTask;

        private void InitializeEdit(LgTask task, bool showButtons)
        {
            try
            {
                // Looked up from the task's parent controller; it supplies the base directory and
                // the short name used in association keys.
                rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(task.Task.Parent as RsIrc5Controller);
                lblWorkPiece.Text =ResManager.GetString("L_WORKPIECE");
                lblProgramName.Text = ResManager.GetString("L_PROGRAMNAME");
                lblBrushSpecification.Text = ResManager.GetString("L_BRUSHSPECIFICATION");
                UIHelper.DefineButton(btnChange, (int)UIHelper.eButtonType.Change);
                UIHelper.DefineButton(btnClose, (int)UIHelper.eButtonType.Close);
                hProgramNames.Clear();

                path = rsControllerInfo.BaseDirectory;
                _brushSpecificationValue = rsControllerInfo.BaseDirectory;

                // If the BrushSpecification folder is missing, GetFiles throws and the catch below
                // logs it, leaving the remaining fields unfilled.
                string[] filesArr1 = Directory.GetFiles(_brushSpecificationValue + "\\BrushSpecification", "*.bs");
                Station st = (Station)Project.ActiveProject;
                Control t = ((DRAVEVIO.Robotics.RobotStudio.Environment.Window)PaintAddin.BrowserToolWindow).Control.Controls[0];

                _programNameNode = Helper.GetTaskNode(((ProjectObject)task.Task.Parent as RsIrc5Controller).Name);
                string currentProgram = Helper.FindActiveProgram();
                TreeNode ProgramNamesNode = _programNameNode;

                // Associations are keyed "program;controller short name" with the value
                // "brush;work piece". For example, key "Prog1;Ctrl1" holding "Fine;Door" gives
                // brushDefn "Fine" and workPiece "Door". With no entry, the earlier PaintAddin
                // values are kept.
                if (PaintAddin.htProgramAssociations.Contains(currentProgram + ";" + rsControllerInfo.ShortName))
                {
                    Object objValue = PaintAddin.htProgramAssociations[currentProgram + ";" + rsControllerInfo.ShortName];
                    string[] strValue = objValue.ToString().Split(';');
                    PaintAddin.programName = currentProgram;
                    PaintAddin.workPiece = strValue[1].ToString();
                    PaintAddin.brushDefn = strValue[0].ToString();
                }

                // The read-only program box gets the name of the child node matching
                // PaintAddin.programName; with no match it stays empty, which later keeps Change
                // disabled.
                foreach (TreeNode tn in ProgramNamesNode.Nodes)
                {
                    if (PaintAddin.programName == tn.Text)
                    {
                        tbProgramName.Text = tn.Text;
                        prevProgramName = tn.Text;
                    }
                }

                foreach (GraphicComponent gc in st.GraphicComponents)
                {
                    if (gc is Part || gc is GraphicComponentGroup)
                    {
                        cbWorkPiece.Enabled = true;
                        // These three names are mesh-model helper components and are left out of
                        // the work-piece list.
                        if (!(gc.Name == "MeshModel_BoundingBox" || gc.Name == "MeshModel_ClippingCurve" || gc.Name == "MeshModel_ClippingPlane"))
                        {
                            cbWorkPiece.Items.Add(gc.Name);
                        }
                    }

                }

                // The stored work piece is shown only when it is among the listed components.
                if (cbWorkPiece.Items.Count > 0 && cbWorkPiece.Items.Contains(PaintAddin.workPiece))
                {
                    cbWorkPiece.Text = PaintAddin.workPiece.ToString();
                }
                foreach (string filename in filesArr1)
                {
                    if (!cbBrushSpecification.Items.Contains(Path.GetFileName(filename).Split('.')[0]))
                    {

                        // The file name is cut to the text before its first dot:
                        // "...\BrushSpecification\Fine.bs" becomes "Fine", and "Fine.v2.bs" also
                        // becomes "Fine".
                        string[] str = filename.Split('\\', '/');
                        string NameWithExtension = str[str.Length - 1].ToString();
                        string[] charsToTrim = NameWithExtension.Split('.');
                        cbBrushSpecification.Enabled = true;
                        cbBrushSpecification.Items.Add(charsToTrim[0].ToString());
                    }
                }
                
                // The stored brush name is selected only if a matching .bs file was listed.
                if (cbBrushSpecification.Items.Count > 0 && cbBrushSpecification.Items.Contains(PaintAddin.brushDefn))
                {
                    cbBrushSpecification.Text = PaintAddin.brushDefn;
                }
            }
            catch (Exception ex)
            {
                // Any failure while filling is logged as information, and whatever was filled so
                // far stays on the panel.
                PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("TW_TITLE_PROGRAM_PROPERTIES"), ex.Message);
            }
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            String sName = "Program Properties";
            bool undoStepStarted = false;

            try
            {
                // Validation also enables or disables the Change button as a side effect.
                if (ValidateCreatePaintProgram())
                {
                    // All changes below belong to one undo step, which is closed in the finally
                    // block.
                    PaintAddin.UndoStepStart(sName, false);
                    undoStepStarted = true;
                    Station st = (Station)Project.ActiveProject;
                    if (tbProgramName.Text != "")
                    {
                        if (cbBrushSpecification.Text != "")
                        {
                            PaintAddin.programName = tbProgramName.Text;
                            PaintAddin.brushDefn = cbBrushSpecification.Text;
                            PaintAddin.workPiece = cbWorkPiece.Text;

                            // Hashtable.Add throws on an existing key, so the old entry is removed
                            // and re-added with the new "brush;work piece" value; a program
                            // without an entry gets none added here.
                            if (PaintAddin.htProgramAssociations.Contains(tbProgramName.Text + ";" + rsControllerInfo.ShortName))
                            {
                                PaintAddin.htProgramAssociations.Remove(tbProgramName.Text + ";" + rsControllerInfo.ShortName);
                                PaintAddin.htProgramAssociations.Add(tbProgramName.Text + ";" + rsControllerInfo.ShortName, PaintAddin.brushDefn + ";" + PaintAddin.workPiece);
                            }

                            // The task is made active so that PathProcedures below are this task's
                            // procedures.
                            st.ActiveTask = currentTask.Task;
                            foreach (RsPathProcedure rsPathProc in st.ActiveTask.PathProcedures)
                            {
                                // Only procedures whose module name equals the program and that
                                // already carry PathInfo are rewritten. For example, program
                                // "Prog1", brush "Fine" and work piece "Door" give
                                // "Prog1@Fine@Door".
                                if (rsPathProc.ModuleName == PaintAddin.programName)
                                {
                                    if (rsPathProc.Attributes.ContainsAttributeKey("PathInfo"))
                                    {
                                        rsPathProc.Attributes.Remove("PathInfo");
                                        rsPathProc.Attributes.Add("PathInfo", PaintAddin.programName + "@" + PaintAddin.brushDefn + "@" + PaintAddin.workPiece);
                                    }
                                }
                            }

                            // The editor is closed only after a save; the validation messages
                            // below keep it open.
                            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                            PaintAddin.OutputLog(LogMessageSeverity.Information, "",
                                    "Program Properties has been changed successfully");
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Please Select Brush Specification", "Program Properties", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Please enter Program Name", "Program Properties", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("TW_TITLE_PROGRAM_PROPERTIES"), ex.Message);
            }
            finally
            {
                // Ending the undo step in finally keeps it closed even when a step above throws.
                if (undoStepStarted) PaintAddin.UndoStepEnd();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
        }

        private void cbWorkPiece_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from the current station on every click, so components added
            // after the panel opened appear. The first item then becomes selected, replacing the
            // earlier choice.
            cbWorkPiece.Items.Clear();
            Station st = Project.ActiveProject as Station;

            foreach (GraphicComponent gc in st.GraphicComponents)
            {
                if (gc is Part || gc is GraphicComponentGroup)
                {
                    if (!(gc.Name == "MeshModel_BoundingBox" || gc.Name == "MeshModel_ClippingCurve" || gc.Name == "MeshModel_ClippingPlane"))
                    {
                        cbWorkPiece.Items.Add(gc.Name);
                    }
                }

            }
            if (cbWorkPiece.Items.Count > 0)
            {
                // Setting the index fires SelectedIndexChanged, which re-runs validation.
                cbWorkPiece.SelectedIndex = 0;
            }
        }

        private void cbBrushSpecification_Click(object sender, EventArgs e)
        {
            // The brush list is reread from disk on each click, with the same name trimming as
            // InitializeEdit, and the first file is then selected.
            cbBrushSpecification.Items.Clear();
            if (rsControllerInfo == null || !Directory.Exists(rsControllerInfo.BaseDirectory + "\\BrushSpecification"))
            {
                return;
            }
            _brushSpecificationValue = rsControllerInfo.BaseDirectory;

            string[] filesArr1 = Directory.GetFiles(_brushSpecificationValue + "\\BrushSpecification", "*.bs");
            foreach (string filename in filesArr1)
            {
                if (!cbBrushSpecification.Items.Contains(Path.GetFileName(filename).Split('.')[0]))
                {

                    string[] str = filename.Split('\\', '/');
                    string NameWithExtension = str[str.Length - 1].ToString();
                    string[] charsToTrim = NameWithExtension.Split('.');
                    cbBrushSpecification.Enabled = true;
                    cbBrushSpecification.Items.Add(charsToTrim[0].ToString());
                }
            }
            if (cbBrushSpecification.Items.Count > 0)
            {
                cbBrushSpecification.SelectedIndex = 0;
            }
        }

        private bool ValidateCreatePaintProgram()
        {
            // Only the program name and a selected brush are required; the work piece may be
            // empty. The brush list is a DropDownList, so SelectedItem is non-null only when a
            // listed entry is chosen.
            if ((tbProgramName.Text != "") && (cbBrushSpecification.SelectedItem != null))
            {
                btnChange.Enabled = true;
                return true;
            }
            else
            {
                btnChange.Enabled = false;
                return false;
            }
        }

        private void cbWorkPiece_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateCreatePaintProgram();
        }

        private void cbBrushSpecification_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateCreatePaintProgram();
        }

        /// <summary>
        /// The program box is read-only, but key presses still re-validate and reach the
        /// Return/Escape handling.
        /// </summary>
        private void tbProgramName_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateCreatePaintProgram();
            ProgramProperties_KeyPress(sender, e);
        }

        private void ProgramProperties_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Return runs the same save path as the Change button; Escape closes without saving.
            if (e.KeyChar == (char)Keys.Return) // enter
            {
                btnChange_Click(sender, e);
            }
            else if (e.KeyChar == (char)Keys.Escape) //escape
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
        }

        private void cbWorkPiece_KeyPress(object sender, KeyPressEventArgs e)
        {
            ProgramProperties_KeyPress(sender, e);
        }

        private void cbBrushSpecification_KeyPress(object sender, KeyPressEventArgs e)
        {
            ProgramProperties_KeyPress(sender, e);
        }
    }
}
