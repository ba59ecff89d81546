/*
 * Provides a docked editor for the speed, zone, tool and work object of one PaintL instruction,
 * with a property grid as its form. The constructor checks the node, records the task's active
 * path procedure and loads the node's values into a ModifyPLAttributes object that the grid edits.
 * The converter classes fill the grid's drop-down lists from the active task each time a list
 * opens. Apply copies the edited values back to the node and to the first PaintL in the active
 * task whose first argument equals the node text, all inside one undo step. Close unhooks the
 * theme handler and clears the browser's open flag.
 */
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions
{
    public class ModifyPaintInstruction : SettingEditor
    {
        private string undoModifyInstructionStepName;
        private ModifyPLAttributes MPSAObj;
        private NodePaintL nplNodePaintL;
        private LgTask lgTask;
        private RsPathProcedure activeProc;
        private PaintInstructionNode selectedPaintLNode;
        private IContainer components;
        private Label lblProperties;
        private ComboBox cbMotionType;
        private Label lblMotionType;
        private TableLayoutPanel tlpBtn;
        private Button btnClose;
        private Button btnApply;
        private PropertyGrid PropertyGridMPS;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        /// <summary>
        /// Read once when the control is created, so later calls use the station that was active at
        /// that moment.
        /// </summary>
        private Station stn = Project.ActiveProject as Station;
        internal ModifyPaintInstruction(
            LgTask lgTask,
            PaintInstructionNode selectedNode)
            : base()
        {
            // The handler is attached even when InitializeParameters builds nothing, so Close
            // still has something to detach.
            InitializeParameters(lgTask, selectedNode);
            BackColor = UIHelper.GetRSBackGroundColor();
            UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
        }

        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Does nothing unless it gets a task and a PaintL node, and in that case
        /// InitializeComponent is never called and the control stays empty. The active path
        /// procedure is captured here because Apply puts it back before writing.
        /// </summary>
        internal void InitializeParameters(LgTask lgTask, PaintInstructionNode selectedNode)
        {
            try
            {
                if (lgTask != null && selectedNode != null && selectedNode.Type == InstructionType.PaintL)
                {
                    InitializeComponent();
                    Title = ResManager.GetString("Modify Instruction") + ": PaintL " + selectedNode.Text;

                    this.lgTask = lgTask;
                    selectedPaintLNode = selectedNode;

                    // Making the task valid and active changes the station, so the change gets its
                    // own undo step, which is closed before editing starts.
                    PaintAddin.UndoStepStart("Set as active", false);
                    Helper.SyncValidActiveTask(this.lgTask);
                    // If the task has no active procedure, activeProc stays null and Apply will
                    // not change the active procedure.
                    if (stn.ActiveTask.ActivePathProcedure != null)
                    {
                        activeProc = stn.ActiveTask.ActivePathProcedure;
                    }
                    PaintAddin.UndoStepEnd();

                    InitializeEdit(selectedPaintLNode);
                    CMBoxDefaultSelection();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Linear is the only motion type offered, so the combo box always shows it and there is
        /// nothing to choose.
        /// </summary>
        private void CMBoxDefaultSelection()
        {
            cbMotionType.Items.Add("Linear");
            cbMotionType.SelectedIndex = 0;
        }

        /// <summary>
        /// Expects InitializeComponent to have run already, because it sets up the grid created
        /// there.
        /// </summary>
        private void InitializeEdit(PaintInstructionNode selectedNode)
        {
            try
            {
                MPSAObj = new ModifyPLAttributes();
                // Defaults are assigned first so that if the cast in AssignDefaultValues fails,
                // the grid still shows complete values: v100, z10, tool0, wObj0.
                DefaultAttributes(selectedNode);
                PropertyGridMPS.SelectedObject = MPSAObj;
                AssignDefaultValues(selectedNode);
                PropertyGridMPS.LineColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.Text);
                PropertyGridMPS.HelpBackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.Text);

                // undoModifyInstructionStepName is only non-null while Apply runs, so on a normal
                // open this call does not happen.
                if (undoModifyInstructionStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void DefaultAttributes(PaintInstructionNode selectedNode)
        {
            MPSAObj.AssignAttributes(
                selectedNode.Text,
                "Disabled", "v100", "z10",
                "tool0", "wObj0");
        }

        /// <summary>
        /// Overwrites the defaults with the node's own speed, zone, tool and work object, and keeps
        /// the cast node for Apply. If the node is not a NodePaintL, the error is logged,
        /// nplNodePaintL stays null, and Apply will then fail and only log.
        /// </summary>
        private void AssignDefaultValues(TreeNode tnPaintL)
        {
            try
            {
                nplNodePaintL = (NodePaintL)tnPaintL;
                // The node text becomes ToPoint, and ID is always reset to Disabled.
                this.MPSAObj.AssignAttributes(tnPaintL.Text.ToString(),
                    "Disabled",
                    nplNodePaintL.Speed,
                    nplNodePaintL.Zone,
                    nplNodePaintL.Tool,
                    nplNodePaintL.WorkObject);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /*set the attached values to instruction*/
        private void Apply(PaintInstructionNode selectedNode)
        {
            try
            {
                // The step name comes from the edited node (the browser's tnSelectedNode is set
                // only by a mouse-down on the tree).
                undoModifyInstructionStepName =
                "Modify Paint Instruction : " + selectedNode.Text;
                PaintAddin.UndoStepStart(undoModifyInstructionStepName, false);

                Helper.SyncValidActiveTask(lgTask);
                // Puts back the path procedure recorded when the editor opened if something else
                // has become active, so the change lands in the same undo step as the edit.
                if (activeProc != null
                    && stn.ActiveTask.ActivePathProcedure != null
                    && stn.ActiveTask.ActivePathProcedure != activeProc)
                {
                    stn.ActiveTask.ActivePathProcedure = activeProc;
                }

                // The node is updated before the search, so the tree shows the new values even if
                // no instruction matches.
                nplNodePaintL.Speed = MPSAObj.Speed;
                nplNodePaintL.Zone = MPSAObj.Zone;
                nplNodePaintL.Tool = MPSAObj.Tool;
                nplNodePaintL.WorkObject = MPSAObj.WorkObject;

                // Searches every path procedure in the active task. Only instructions named PaintL
                // are checked, and only if their first argument's text equals the node text. For
                // example, a node named p10 matches PaintL p10, ... and not PaintL p20, ....
                foreach (RsPathProcedure rpp in stn.ActiveTask.PathProcedures)
                {
                    foreach (RsInstruction rInstr in rpp.Instructions)
                    {
                        if (rInstr.Name == "PaintL")
                        {
                            RsInstructionArgument[] rInstrArgs = rInstr.InstructionArguments.ToArray();
                            if (rInstrArgs[0].Value.ToString() == selectedNode.Text)
                            {
                                // Argument positions are fixed: 2 speed, 3 zone, 4 tool, 5 work
                                // object. Argument 1 is left unchanged.
                                rInstrArgs[2].Value = nplNodePaintL.Speed;
                                rInstrArgs[3].Value = nplNodePaintL.Zone;
                                rInstrArgs[4].Value = nplNodePaintL.Tool;
                                rInstrArgs[5].Value = nplNodePaintL.WorkObject;
                                // Stops at the first match, so a later PaintL with the same target
                                // keeps its old values. The finally block still closes the undo
                                // step.
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ModifyPaintInstruction:Apply" + ex.Message);
            }
            finally
            {
                // Runs whether the write worked, failed or found no match, so the undo step opened
                // above is always closed and the name cleared for the next Apply.
                if (undoModifyInstructionStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoModifyInstructionStepName = null;
                }
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            Apply(selectedPaintLNode);
        }

        /// <summary>
        /// Detaching the handler stops a closed editor from reacting to theme changes. Clearing
        /// IsModifyOpen lets the browser open another editor.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            UIEnvironment.VisualStyle.ThemeChanged -= VisualStyle_ThemeChanged;
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PpBrowser.IsModifyOpen = false;
        }

        private void ModifyPaintInstruction_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter (carriage return) works the same as Apply. Escape (27) works the same as
                // the Close button.
                if (e.KeyChar == '\r')
                {
                    btnApply_Click(sender, e);
                }
                else if (e.KeyChar == 27)
                {
                    btnClose_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Passes the combo box's key presses to the same handler so that Enter and Escape still
        /// work while it has focus.
        /// </summary>
        private void cbMotionType_KeyPress(object sender, KeyPressEventArgs e)
        {
            ModifyPaintInstruction_KeyPress(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table uses rows 0 to 4 for motion label, combo box, arguments label, grid and
        /// buttons. Row 5 is a fixed 22-pixel spacer.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProperties = new Label();
            this.lblMotionType = new Label();
            this.PropertyGridMPS = new PropertyGrid();
            this.cbMotionType = new ComboBox();
            this.tlpBtn = new TableLayoutPanel();
            this.btnClose = new Button();
            this.btnApply = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.tlpBtn.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProperties
            // 
            this.lblProperties.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblProperties.AutoSize = true;
            this.lblProperties.Location = new Point(3, 40);
            this.lblProperties.Name = "lblProperties";
            this.lblProperties.Size = new Size(184, 13);
            this.lblProperties.TabIndex = 11;
            this.lblProperties.Text = "Instruction Arguments";
            // 
            // lblMotionType
            // 
            this.lblMotionType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblMotionType.AutoSize = true;
            this.lblMotionType.Location = new Point(3, 0);
            this.lblMotionType.Name = "lblMotionType";
            this.lblMotionType.Size = new Size(184, 13);
            this.lblMotionType.TabIndex = 9;
            this.lblMotionType.Text = "MotionType";
            // 
            // PropertyGridMPS
            // 
            this.PropertyGridMPS.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.PropertyGridMPS.CommandsBackColor = SystemColors.Control;
            this.PropertyGridMPS.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PropertyGridMPS.HelpVisible = false;
            this.PropertyGridMPS.Location = new Point(3, 56);
            this.PropertyGridMPS.Name = "PropertyGridMPS";
            this.PropertyGridMPS.PropertySort = PropertySort.Categorized;
            this.PropertyGridMPS.Size = new Size(184, 165);
            this.PropertyGridMPS.TabIndex = 7;
            this.PropertyGridMPS.ToolbarVisible = false;
            // 
            // cbMotionType
            // 
            this.cbMotionType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.cbMotionType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMotionType.FormattingEnabled = true;
            this.cbMotionType.Location = new Point(3, 16);
            this.cbMotionType.Name = "cbMotionType";
            this.cbMotionType.Size = new Size(184, 21);
            this.cbMotionType.TabIndex = 10;
            this.cbMotionType.KeyPress += new KeyPressEventHandler(this.cbMotionType_KeyPress);
            // 
            // tlpBtn
            // 
            this.tlpBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.tlpBtn.ColumnCount = 2;
            this.tlpBtn.ColumnStyles.Add(new ColumnStyle());
            this.tlpBtn.ColumnStyles.Add(new ColumnStyle());
            this.tlpBtn.Controls.Add(this.btnClose, 1, 0);
            this.tlpBtn.Controls.Add(this.btnApply, 0, 0);
            this.tlpBtn.Location = new Point(25, 227);
            this.tlpBtn.Name = "tlpBtn";
            this.tlpBtn.RowCount = 1;
            this.tlpBtn.RowStyles.Add(new RowStyle());
            this.tlpBtn.Size = new Size(162, 28);
            this.tlpBtn.TabIndex = 8;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.BackColor = SystemColors.ControlLight;
            this.btnClose.Location = new Point(84, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnApply.BackColor = SystemColors.ControlLight;
            this.btnApply.Location = new Point(3, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMotionType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tlpBtn, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.PropertyGridMPS, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblProperties, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbMotionType, 0, 1);
            this.tableLayoutPanel1.Location = new Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tableLayoutPanel1.Size = new Size(190, 284);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(196, 290);
            this.panel1.TabIndex = 13;
            // 
            // ModifyPaintInstruction
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.panel1);
            this.MinimumSize = new Size(156, 273);
            this.Name = "ModifyPaintInstruction";
            this.Size = new Size(196, 290);
            this.KeyPress += new KeyPressEventHandler(this.ModifyPaintInstruction_KeyPress);
            this.tlpBtn.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    // create a custom type for the PropertyGrid
    public class ModifyPLAttributes
    {
        /// <summary>
        /// Backing fields for the grid properties. They are only set through AssignAttributes or by
        /// edits in the grid.
        /// </summary>
        private string strID;
        private string strSpeed;
        private string strZone;
        private string strTool;
        private string strWorkObj;

        private string strToPoint;

        /// <summary>
        /// Read-only in the grid and holds the node text. Apply uses the node's own text for
        /// matching, not this value.
        /// </summary>
        [ReadOnly(true), Description("The destination position of the robot and external axes")]
        public string ToPoint
        {
            get { return strToPoint; }
            set { strToPoint = value; }
        }

        [DefaultValue("Disabled"), ReadOnly(false)]
        public string ID
        {
            get { return strID; }
            set { strID = value; }
        }

        [TypeConverter(typeof(SpeedPaintLConverter))]
        [Description("The speed of the TCP"), DefaultValue("v100")]
        public string Speed
        {
            get { return strSpeed; }
            set { strSpeed = value; }
        }

        [TypeConverter(typeof(ZonePaintLConverter))]
        [DefaultValue("z10"), Description("Zone data define how close the TCP must be to the programmed position before it starts moving towards the next position")]
        public string Zone
        {
            get { return strZone; }
            set { strZone = value; }
        }

        [DefaultValue("tool0"), ReadOnly(false), Description("The TCP of the tool is the point moved to the specified destination position"),
        TypeConverter(typeof(ToolPaintLConverter))]
        public string Tool
        {
            get { return strTool; }
            set { strTool = value; }
        }

        /// <summary>
        /// Read-only, so the grid shows the work object but the user cannot change it. Apply always
        /// writes back the value loaded from the node.
        /// </summary>
        [ReadOnly(true), DefaultValue("wObj0"), TypeConverter(typeof(WorkObjPaintLConverter)),
        Description("The work object (coordinate system) which the instruction’s robtarget is referring to")]
        public string WorkObject
        {
            get { return strWorkObj; }
            set { strWorkObj = value; }
        }

        /// <summary>
        /// The argument order matters: target, ID, speed, zone, tool, work object. Swapping two
        /// strings would show them under the wrong labels with no error.
        /// </summary>
        public void AssignAttributes(string strToPointVal, string strIDVal, string strSpeedVal, string strZoneVal, string strToolVal, string strWorkObjVal)
        {
            this.ToPoint = strToPointVal;
            this.ID = strIDVal;
            this.Speed = strSpeedVal;
            this.Zone = strZoneVal;
            this.Tool = strToolVal;
            this.WorkObject = strWorkObjVal;
        }
    }

    /// <summary>
    /// Offers the speed data of the active task as a fixed drop-down list for Speed.
    /// </summary>
    public class SpeedPaintLConverter : StringConverter
    {
        private RsTask rsTask;
        private Station station;

        public override bool GetStandardValuesSupported(
        ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// The list is rebuilt from the currently active task each time the drop-down opens. On any
        /// error it logs and returns null.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                station = Project.ActiveProject as Station;
                rsTask = station.ActiveTask;
                LgTask lgTask = new LgTask(rsTask);
                return new StandardValuesCollection(Helper.GetSpeedData(lgTask));
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Returning true limits Speed to the listed values, so the user cannot type a value of
        /// their own.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Offers the zone data of the active task as a fixed drop-down list for Zone. It rebuilds,
    /// logs and limits input in the same way as the speed converter.
    /// </summary>
    public class ZonePaintLConverter : StringConverter
    {
        private RsTask rsTask;
        private Station station;

        public override bool GetStandardValuesSupported(
        ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                station = Project.ActiveProject as Station;
                rsTask = station.ActiveTask;
                LgTask lgTask = new LgTask(rsTask);
                return new StandardValuesCollection(Helper.GetZoneData(lgTask));
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }


    /// <summary>
    /// Always lists one fixed value. WorkObject is read-only in the grid, so this list is never
    /// offered for editing.
    /// </summary>
    public class WorkObjPaintLConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(
        ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new string[] { "wobj0" });
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Offers every tool declared in the active task as a fixed drop-down list for Tool.
    /// </summary>
    public class ToolPaintLConverter : StringConverter
    {
        private RsTask rsTask;
        private ArrayList arrTool;
        private Station station;

        public override bool GetStandardValuesSupported(
           ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // A new list on each call, so tools added or removed between openings show up. If
                // the task declares no tools, the list is empty and no value can be picked.
                arrTool = new ArrayList();

                station = Project.ActiveProject as Station;
                rsTask = station.ActiveTask;
                foreach (RsDataDeclaration rData in rsTask.DataDeclarations)
                {
                    // Only tool declarations are listed; other kinds of data are skipped.
                    if (rData is RsToolData)
                    {
                        arrTool.Add(rData.Name.ToString());
                    }
                }
                return new StandardValuesCollection(arrTool);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

}
