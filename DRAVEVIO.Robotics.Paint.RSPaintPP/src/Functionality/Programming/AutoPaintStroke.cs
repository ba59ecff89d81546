/*
 * Drives a RobotStudio settings editor that turns a paint template and a workpiece panel into
 * preview paint procedures, then either commits them into the program tree or deletes them. The
 * constructors fill the combo boxes in a fixed order: templates, tools, work objects, directions
 * and corners first, then workpieces, panels, controllers and programs. Choosing a controller
 * cascades into the program, tool and work object lists. GeneratePathMethod selects the panel's
 * parts, asks PathProcess to create path procedures and parks them in PaintAddin.currentProcedures
 * under an open undo step. ApplyClick turns them into procedure, stroke, move and brush nodes,
 * while ClearClick removes them with their recorded targets, and either one ends that undo step.
 * Nearly every input change first calls checkOnGenerate, so a pending preview is applied or
 * cleared before the settings it was built from change.
 */
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.PaintPreference;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming
{
    /// <summary>
    /// Editor panel whose single generate button alternates between Preview and Apply, tracked by
    /// isPreviewMode.
    /// </summary>
    public class AutoPaintStroke : SettingEditor
    {
        /// <summary>
        /// Speed and zone strings copied from the selected template by
        /// SelectTemplate(PaintTemplate). CreateNodesInPaintStroke writes the paint pair into every
        /// move instruction and the transport pair into the first move of each closed stroke.
        /// </summary>
        private string _speedData = string.Empty;
        private string _zoneData = string.Empty;
        private string _zoneBData = string.Empty;
        private string _transportSpeedData = string.Empty;
        private string _transportZoneData = string.Empty;
        /// <summary>
        /// Workpiece root and panel passed to the panel-node constructor; cbWorkpiece_Click
        /// rebuilds the workpiece list from _rootNode, so it must be set whenever that handler
        /// runs.
        /// </summary>
        private NodeWorkpieces _rootNode;
        private NodePanel _panelNode;
        private string strControllerName = string.Empty;
        /// <summary>
        /// Active station, assigned in LoadTemplate; SelectTemplate, SetActiveTask, GetPanelSize,
        /// ApplyClick and the controller selection all read it, so LoadTemplate has to run before
        /// any of them.
        /// </summary>
        private Station stn;
        /// <summary>
        /// Task wrapper taken from the browser's active tab at construction and replaced by
        /// SetActiveTask whenever a preview is generated.
        /// </summary>
        private LgTask lgTask;
        /// <summary>
        /// Static flag shared by all instances, raised at the end of every preview attempt that
        /// gets past the empty-panel check.
        /// </summary>
        public static bool closeGeneratePath;
        /// <summary>
        /// Task that ApplyClick makes the station's active task again before building nodes; set
        /// from the active tab, by SelectActiveController and by SetActiveTask.
        /// </summary>
        private RsTask RsActiveTask;
        /// <summary>
        /// Static so the applicator choice survives closing and reopening the editor: the
        /// CheckedChanged handlers write these flags and both initialisers read them back.
        /// </summary>
        private static bool radioButtonState;
        private static bool radioButtonStateStayOn;
        /// <summary>
        /// Tree node of the selected controller, set by cbController_SelectedIndexChanged;
        /// GeneratePathMethod takes its Text and first task from it, and FindProgram matches
        /// programs against it.
        /// </summary>
        private PaintSystemNode controllerNode;
        /// <summary>
        /// Program node chosen in cbModule; ApplyClick takes the task node from it and adds the new
        /// procedure nodes under it, so it stays null until a program is resolved.
        /// </summary>
        private PaintInstructionNode moduleNode;
        private IContainer components;
        private Panel panel1;
        private Label label9;
        private ComboBox cbTool;
        private Label label5;
        private NumericUpDown numPitch;
        private ComboBox cbCorner;
        private ComboBox cbPathDirection;
        private ComboBox cbPanel;
        private Label label4;
        private Label label3;
        private Label label2;
        private ComboBox cbTemplate;
        private Label label1;
        private ComboBox cbWorkpiece;
        private Label label10;
        private GroupBox grbSelect;
        private TableLayoutPanel tblPathParameters;
        private GroupBox grbCommon;
        private GroupBox groupBox1;
        private Label lblPathOffset;
        private NumericUpDown numPathOffset;
        private TableLayoutPanel tblTool;
        private TableLayoutPanel tplWorkpiece;
        private GroupBox grbPaintingType;
        private RadioButton rbBellApplicator;
        private RadioButton rbSprayGun;
        private NumericUpDown numRotation;
        private Label lblRotation;
        private TableLayoutPanel tblApplicatorType;
        private ComboBox cbController;
        private Label lblController;
        private ComboBox cbModule;
        private Label lblModule;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label8;
        private ComboBox cbWorkObject;
        private Panel panel2;
        private Button btnHelp;
        private TableLayoutPanel tPanel1;
        private Button btnClear;
        private Button btnClose;
        private Button btnGenerate;

        /// <summary>
        /// True while the generate button acts as Preview; btnGenerate_Click flips it after every
        /// click and SetPreviewMode forces it back to true.
        /// </summary>
        private bool isPreviewMode = true;

        /// <summary>
        /// Variant fed with graphic component groups: the workpiece list holds the groups' names as
        /// plain strings rather than NodeWorkpiece objects.
        /// </summary>
        public AutoPaintStroke(List<GraphicComponentGroup> graphicComponent)
        {
            try
            {
                InitializeComponent();
                // Removes procedures and targets that an earlier preview left listed in
                // PaintAddin.currentProcedures, so the new editor starts with nothing pending.
                if (PaintAddin.currentProcedures.Count > 0)
                {
                    ClearClick();
                }
                lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
                RsActiveTask = lgTask.Task;
                // Order matters here: IntializeEdit runs LoadTemplate, which sets stn, before
                // LoadControllerAndProcedure reads stn.ActiveTask.
                IntializeEdit(graphicComponent);
                LoadControllerAndProcedure();
                // Enables the button only when every list it needs has entries; later selection
                // changes recompute it through UpdateButtonStatus.
                btnGenerate.Enabled = cbTemplate.Items.Count > 0 && cbPanel.Items.Count > 0 &&
                                      cbWorkpiece.Items.Count > 0 && cbModule.Items.Count > 0;
                btnClear.Enabled = false;
                // The graphics picker is switched to whole-body selection while this editor is in
                // use.
                GraphicPicker picker = GraphicControl.ActiveGraphicControl.Picker;
                picker.SelectionMode = SelectionModes.Body;
                Helper.HightlightActiveProcedure();
            }
            catch (Exception ex)
            {

                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Variant opened from a panel node: workpieces are NodeWorkpiece objects under rootNode
        /// and the panel's siblings fill cbPanel. The theme subscription made here is removed by
        /// Unsubscribe. With a null panel or root node, only the designer layout is built.
        /// </summary>
        public AutoPaintStroke(NodePanel selectedPanel, NodeWorkpieces rootNode)
        {
            try
            {
                InitializeComponent();
                if (PaintAddin.currentProcedures.Count > 0)
                {
                    ClearClick();
                }
                if (rootNode != null && selectedPanel != null)
                {
                    _rootNode = rootNode;
                    _panelNode = selectedPanel;

                    lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
                    RsActiveTask = lgTask.Task;
                    InitalizeEdit(selectedPanel, _rootNode);
                    LoadControllerAndProcedure();

                    // Clear stays disabled until a preview exists; GeneratePathMethod enables it
                    // once a path is created.
                    ValidateButtonBasedOnComponents();
                    GraphicPicker picker = GraphicControl.ActiveGraphicControl.Picker;
                    picker.SelectionMode = SelectionModes.Body;
                    Helper.HightlightActiveProcedure();

                    this.BackColor = UIHelper.GetRSBackGroundColor();
                    // The theme event keeps a reference to this editor until Unsubscribe detaches
                    // the handler.
                    UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
                }
            }
            catch (Exception ex)
            {

                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Re-reads the host background colour so the editor follows theme switches.
        /// </summary>
        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        private void ValidateButtonBasedOnComponents()
        {
            btnClear.Enabled = false;
        }

        /// <summary>
        /// Editor caption, looked up in the string resources on every read.
        /// </summary>
        public override string Title
        {
            get
            {
                string strText = ResManager.GetString("TITLE_GENERATEPATH");
                return strText;
            }
        }

        /// <summary>
        /// Fills templates, tools, work objects and the fixed direction and corner lists, lists the
        /// given groups' names as workpieces and selects the first entry of each. Selecting the
        /// first template raises cbTemplate_SelectedIndexChanged, which applies that template's
        /// settings.
        /// </summary>
        private void IntializeEdit(List<GraphicComponentGroup> graphicComponent)
        {
            try
            {
                cbWorkpiece.Items.Clear();
                LoadTemplate();
                if (cbTemplate.Items.Count > 0)
                    cbTemplate.SelectedIndex = 0;
                foreach (GraphicComponentGroup gcg in graphicComponent)
                {
                    cbWorkpiece.Items.Add(gcg.Name);
                }
                if (cbWorkpiece.Items.Count > 0)
                    cbWorkpiece.SelectedIndex = 0;
                // On first use both static flags are false, so checking rbSprayGun raises its
                // CheckedChanged handler, which sets radioButtonState to true. The next two lines
                // then leave Regular checked and Stay-On unchecked. Later instances restore
                // whatever was chosen last.
                if (!radioButtonState && !radioButtonStateStayOn)
                    rbSprayGun.Checked = true;
                rbSprayGun.Checked = radioButtonState;
                rbBellApplicator.Checked = radioButtonStateStayOn;
            }
            catch (Exception ex)
            {

                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Panel and workpiece SelectedIndexChanged handlers are detached while the lists are
        /// filled, so loading neither prompts about a pending preview nor reloads the panel list.
        /// They are reattached at the end; an exception before that point leaves them detached.
        /// </summary>
        private void InitalizeEdit(NodePanel selectedPanel, NodeWorkpieces rootNode)
        {
            try
            {
                cbPanel.SelectedIndexChanged -= cbPanel_SelectedIndexChanged;
                cbWorkpiece.SelectedIndexChanged -= cbWorkpiece_SelectedIndexChanged;

                // Items are NodeWorkpiece objects, so the combo displays their Text property.
                cbWorkpiece.DisplayMember = "Text";
                LoadTemplate();
                // Selecting index 0 raises cbTemplate_SelectedIndexChanged, which loads the
                // template's tool, work object, direction, corner, pitch, offset, speed and zone
                // values.
                SelectTemplate();
                // Lists the workpieces and selects the panel's parent, then lists the parent's
                // panels, then selects the given panel by name.
                LoadAndSelectWorkpieces(selectedPanel, rootNode);
                LoadPanels(selectedPanel);
                SelectPanel(selectedPanel);

                if (!radioButtonState && !radioButtonStateStayOn)
                    rbSprayGun.Checked = true;
                rbSprayGun.Checked = radioButtonState;
                rbBellApplicator.Checked = radioButtonStateStayOn;

                cbPanel.SelectedIndexChanged += cbPanel_SelectedIndexChanged;
                cbWorkpiece.SelectedIndexChanged += cbWorkpiece_SelectedIndexChanged;
            }
            catch (Exception ex)
            {

                PaintAddin.ErrorLog(ex);
            }
        }

        private void SelectTemplate()
        {
            if (cbTemplate.Items.Count > 0)
                cbTemplate.SelectedIndex = 0;
        }

        /// <summary>
        /// The same NodeWorkpiece objects go into Items and, in the same order, into a list kept in
        /// cbWorkpiece.Tag. SelectPanel(string) and LoadPanelBasedOnSelectedWorkpiece index that
        /// list with SelectedIndex, so both must stay aligned.
        /// </summary>
        private void LoadAndSelectWorkpieces(NodePanel panel, NodeWorkpieces rootNode)
        {
            cbWorkpiece.Items.Clear();
            List<NodeWorkpiece> lstWorkpiece = new List<NodeWorkpiece>();
            foreach (NodeWorkpiece nodeWorkpiece in rootNode.Nodes)
            {
                cbWorkpiece.Items.Add(nodeWorkpiece);
                lstWorkpiece.Add(nodeWorkpiece);
            }
            cbWorkpiece.Tag = lstWorkpiece;
            if (cbWorkpiece.Items.Count > 0)
            {
                // If the panel's parent is not a NodeWorkpiece, the cast yields null and the combo
                // is left without a selection.
                cbWorkpiece.SelectedItem = panel.Parent as NodeWorkpiece;
            }
        }

        /// <summary>
        /// One button drives both steps: a click in preview mode generates, the next click applies.
        /// The flag flips after every click whatever the outcome, and the button is left enabled
        /// for the following step.
        /// </summary>
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            if (isPreviewMode)
            {
                GeneratePathMethod();
            }
            else
            {
                ApplyClick();
            }
            isPreviewMode = !isPreviewMode;
            btnGenerate.Enabled = true;
        }
        /// <summary>
        /// Builds preview paint paths for the selected panel. The undo step opened here stays open
        /// on success until ApplyClick or ClearClick ends it. The empty-panel and no-point exits
        /// close it here, and other exceptions roll it back.
        /// </summary>
        private void GeneratePathMethod()
        {
            Cursor _current = Cursor.Current;
            try
            {
                string strCurrentUndoName = "GeneratePath";

                PaintAddin.UndoStepStart(strCurrentUndoName, false);
                string strMessage = "";
                strControllerName = controllerNode.Text;
                // Makes the controller's first task the station's active task, so the path
                // procedures are created there and ClearAutoCreateTargetsList later looks in the
                // same task.
                SetActiveTask(controllerNode);
                // A preview from an earlier click is applied or cleared before a new one is built,
                // so only one set of preview procedures is ever pending.
                if (PaintAddin.currentProcedures != null && PaintAddin.currentProcedures.Count > 0)
                {
                    var dialogResult = MessageBox.Show("Do you want to apply the changes ? ",
                                            "Painting PowerPac", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (dialogResult == DialogResult.Yes)
                    {
                        ApplyClick();
                    }
                    else
                    {
                        ClearClick();
                    }
                }
                ThreadedProgressPane.StartProgressBar();
                _current = Cursor.Current;
                // GetTemplate returns the object stored in PaintAddin.PpPreferences, so the
                // assignments below change that stored template too. An unknown name gives null,
                // and the first assignment then throws into the rollback branch.
                PaintTemplate _setting = GetTemplate(cbTemplate.Text);
                _setting.PaintTool = cbTool.Text;
                _setting.StartingCorner = Convert.ToDouble(cbCorner.Text.Trim('C', ':'));
                // Maps the list position to the edge enum by numeric value, so the list order
                // filled in LoadTemplate must match X, Y, Z. With no selection (-1), the
                // template's own edge is kept.
                int iDirection = cbPathDirection.SelectedIndex;
                EnumEdgeType edgeType = _setting.EnumAlongEdge;
                switch (iDirection)
                {
                    case (int)EnumEdgeType.X:
                        edgeType = EnumEdgeType.X;
                        break;
                    case (int)EnumEdgeType.Y:
                        edgeType = EnumEdgeType.Y;
                        break;
                    case (int)EnumEdgeType.Z:
                        edgeType = EnumEdgeType.Z;
                        break;
                }
                _setting.EnumAlongEdge = edgeType;
                
                // The fields are in millimetres and the template holds metres: a pitch of 150
                // becomes 0.15 and an offset of 1 becomes 0.001. Both are copied only when neither
                // value's text equals "0.00"; otherwise the template's stored values are used.
                if (numPitch.Value.ToString() != "0.00")
                {
                    if (numPathOffset.Value.ToString() != "0.00")
                    {
                        _setting.Pitch = Convert.ToDouble(numPitch.Value) / 1000;
                        _setting.OffsetPath = Convert.ToDouble(numPathOffset.Value) / 1000;
                    }
                }
                // Stay-On maps to the Bell painting type and Regular to Normal.
                if (rbBellApplicator.Checked)
                {
                    _setting.PaintingType = PaintingType.Bell;
                }
                else
                {
                    _setting.PaintingType = PaintingType.Normal;
                }

                // Rebuilds the station selection from the panel's parts; the preview, the point
                // generation and GetPanelSize below all read their parts from that selection.
                SelectPanel(cbPanel.Text);
                if (Selection.SelectedObjects.Count < 1)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, "No path generated as panel does not contain any parts");
                    PaintAddin.UndoStepEnd();
                    return;
                }
                // Draws the preview curve first; errors inside PreviewPath are logged there and
                // generation still continues.
                PreviewPath(_setting);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                var listSelection = (Collection<ProjectObject>)CommonFunctions.RetrievePartListFromSelection();

                PaintPanel panel = new PaintPanel(listSelection);
                // Stroke points come from the selected parts combined with the edited template.
                var pathPoints = PathProcess.GeneratePoints(panel, _setting.PaintingType, _setting, System.Threading.CancellationToken.None);

                // The panel's bounding-box size is used to find its length along the chosen edge.
                Vector3 panelSize = GetPanelSize();
                Axis axisXDirection = default(Axis);
                Axis axisYDirection = default(Axis);
                Axis axisZDirection = default(Axis);
                // Fills in which world axis corresponds to each template edge for this panel size;
                // the branches below read the axis for the chosen edge and take that size
                // component.
                PaintTemplate.GetEdgeLength(panelSize, out axisXDirection, out axisYDirection, out axisZDirection);
                double lengthAlongEdge = 0;
                if (_setting.EnumAlongEdge == EnumEdgeType.X)
                {
                    if (axisXDirection == Axis.X)
                    {

                        lengthAlongEdge = panelSize.x;
                    }
                    else if (axisXDirection == Axis.Y)
                    {
                        lengthAlongEdge = panelSize.y;
                    }
                    else if (axisXDirection == Axis.Z)
                    {
                        lengthAlongEdge = panelSize.z;
                    }
                }
                else if (_setting.EnumAlongEdge == EnumEdgeType.Y)
                {
                    if (axisYDirection == Axis.X)
                    {
                        lengthAlongEdge = panelSize.x;
                    }
                    else if (axisYDirection == Axis.Y)
                    {
                        lengthAlongEdge = panelSize.y;
                    }
                    else if (axisYDirection == Axis.Z)
                    {
                        lengthAlongEdge = panelSize.z;
                    }
                }
                else if (_setting.EnumAlongEdge == EnumEdgeType.Z)
                {
                    if (axisZDirection == Axis.X)
                    {
                        lengthAlongEdge = panelSize.x;
                    }
                    else if (axisZDirection == Axis.Y)
                    {
                        lengthAlongEdge = panelSize.y;
                    }
                    else if (axisZDirection == Axis.Z)
                    {
                        lengthAlongEdge = panelSize.z;
                    }
                }
                // Warns for Stay-On painting when pitch plus offset exceeds a third of the edge
                // length. With pitch 0.15 and offset 0.001, the sum rounds to 0.15; an edge of 0.4
                // gives 0.13, so the warning is logged. Regular painting gets no check.
                double pitchPlusOffsetPath = System.Math.Round(_setting.Pitch+_setting.OffsetPath,2);
                double lengthMargin = System.Math.Round(0.33*(lengthAlongEdge),2);
                if (pitchPlusOffsetPath > lengthMargin)
                {
                    if (rbBellApplicator.Checked)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, strControllerName, "Adjust path parameter values to be proportional to the size of panel along the selected edge");
                    }
                }

                // Two or more points and exactly one point take the same creation path; zero
                // points end the undo step and leave nothing pending.
                if (pathPoints.Count > 1)
                {
                    // These are static PathProcess settings, so they are assigned immediately
                    // before the call instead of relying on values left from earlier use.
                    PathProcess.SetBrushInstruction = SetBrushInstruction.NotComplete;
                    PathProcess.TargetsScope = TargetScope.RobTargetOnly;

                    // Tool and work object come from the combo selections; a work object listed as
                    // a plain string becomes null through the as cast.
                    PathProcess.CreatePaintPath(pathPoints, _setting.PaintingType, cbPanel.SelectedItem.ToString(),
                        cbModule.SelectedItem.ToString(), _setting, cbWorkObject.SelectedItem as RsWorkObject,
                        cbTool.SelectedItem.ToString(), _setting.PaintStartBrushNumber.ToString(), _setting.PaintEndBrushNumber.ToString(), System.Threading.CancellationToken.None);

                    strMessage = "Path has been created.";
                    PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, strMessage);
                    btnGenerate.Text = "Apply";
                    btnClear.Enabled = true;
                    // Moves the created procedures into PaintAddin.currentProcedures, the list
                    // that ApplyClick commits and ClearClick deletes; the brush point list is then
                    // emptied for the next run.
                    CopyToLocalCollection();
                    CommonFunctions.SetBrushPointList.Clear();
                }
                else if (pathPoints.Count == 1)
                {
                    if (pathPoints.Count > 0)
                    {
                        PathProcess.SetBrushInstruction = SetBrushInstruction.NotComplete;
                        PathProcess.TargetsScope = TargetScope.RobTargetOnly;

                        PathProcess.CreatePaintPath(pathPoints, _setting.PaintingType, cbPanel.SelectedItem.ToString(),
                            cbModule.SelectedItem.ToString(), _setting, cbWorkObject.SelectedItem as RsWorkObject,
                            cbTool.SelectedItem.ToString(), _setting.PaintStartBrushNumber.ToString(), _setting.PaintEndBrushNumber.ToString(), System.Threading.CancellationToken.None);

                        strMessage = "Path has been created.";
                        PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, strMessage);
                        btnGenerate.Text = "Apply";
                        btnClear.Enabled = true;
                        CopyToLocalCollection();
                        CommonFunctions.SetBrushPointList.Clear();
                    }
                    else
                    {
                        strMessage = "No Path has been created.";
                        PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, strMessage);
                        btnGenerate.Text = "Preview";
                        CopyToLocalCollection();
                        CommonFunctions.RobTargets.Clear();
                        PaintAddin.UndoStepEnd();
                    }
                }
                else
                {
                    // No points were produced: the undo step is closed at once, and Clear stays
                    // disabled since there is nothing to remove.
                    PaintAddin.UndoStepEnd();
                    btnGenerate.Text = "Preview";
                    strMessage = "No Path has been created.";
                    PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, strMessage);
                    btnClear.Enabled = false;
                    if (CommonFunctions.SetBrushPointList!=null)
                    CommonFunctions.SetBrushPointList.Clear();
                }
                // Raised whenever the attempt reaches this point, whether or not any points were
                // produced.
                closeGeneratePath = true;

                CommonFunctions.RetrieveGraphicComponentGroup(ResManager.GetString("TXT_BoundingBox"), true);
                CommonFunctions.RetrieveGraphicComponentGroup(ResManager.GetString("TXT_ClippingPlane"), true);
                CommonFunctions.RetrieveGraphicComponentGroup(ResManager.GetString("TXT_ClippingCurve"), true);
            }
            catch (RobotStudioLicenseException RLE)
            {
                // A license failure is only reported as a warning.
                PaintAddin.OutputLog(LogMessageSeverity.Warning, RLE.Message);
            }
            catch (Exception ex)
            {
                // Any other failure logs the error, undoes the changes made since UndoStepStart
                // and closes the step.
                PaintAddin.ErrorLog(ex);
                PaintAddin.UndoStepRollback();
                PaintAddin.UndoStepEnd();
            }
            finally
            {
                // Restores the cursor and stops the progress bar on every exit, including the
                // early return for an empty panel.
                Cursor.Current = _current;
                Compute.ThreadedProgressPane.StopProgressBar();
            }
        }

        /// <summary>
        /// Replaces PaintAddin.currentProcedures with the procedures PathProcess recorded in
        /// CommonFunctions.PathProcedure, then empties the source so the next run collects only its
        /// own procedures.
        /// </summary>
        private void CopyToLocalCollection()
        {
            PaintAddin.currentProcedures.Clear();
            foreach (var item in CommonFunctions.PathProcedure)
            {
                PaintAddin.currentProcedures.Add(item);
            }
            CommonFunctions.PathProcedure.Clear();
        }

        /// <summary>
        /// Copies each selected part into a temporary group added to the station and measures that
        /// group's bounding box as max minus min. It then deletes the copies and removes the group
        /// again, so the station is left unchanged. Parts spanning 0.2 to 0.6 in x give 0.4 for x.
        /// Every selected object is cast to Part, so any other object type throws.
        /// </summary>
        private Vector3 GetPanelSize()
        {
            Vector3 vectorlength = new Vector3();
            var listSelection = (Collection<ProjectObject>)CommonFunctions.RetrievePartListFromSelection();
            GraphicComponentGroup graphicGroup = new GraphicComponentGroup();
            stn.GraphicComponents.Add(graphicGroup);
            foreach (Part item in listSelection)
            {
                graphicGroup.GraphicComponents.Add(item.Copy() as Part);
            }
            Vector3 min = graphicGroup.GetBoundingBox(false).min;
            Vector3 max = graphicGroup.GetBoundingBox(false).max;
            vectorlength = max - min;
            graphicGroup.DeleteGeometry();
            stn.GraphicComponents.Remove(graphicGroup);
            return vectorlength;
        }

        /// <summary>
        /// Always takes the controller's task at index 0, makes it the station's active task and
        /// wraps it in a fresh LgTask.
        /// </summary>
        private void SetActiveTask(PaintSystemNode controllerNode)
        {
            RsIrc5Controller ircController = controllerNode.RsNode as RsIrc5Controller;
            RsActiveTask = ircController.Tasks[0];
            stn.ActiveTask = RsActiveTask;
            lgTask = new LgTask(stn.ActiveTask);
            Helper.HightlightActiveProcedure();
        }
        /// <summary>
        /// Reads the rotation field in degrees and has PathProcess.GenerateCurve draw the preview
        /// over the selected parts. Exceptions are logged and swallowed, so the caller carries on.
        /// </summary>
        private void PreviewPath(PaintTemplate _setting)
        {
            Cursor _current = Cursor.Current;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                double rotation = Convert.ToDouble(numRotation.Value, CultureInfo.InvariantCulture);
                IList<ProjectObject> objectList = CommonFunctions.RetrievePartListFromSelection();

                PathProcess.GenerateCurve(objectList, rotation, _setting, false);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                Cursor.Current = _current;
            }
        }

        /// <summary>
        /// Detaches the theme handler added by the panel-node constructor; the owner has to call it
        /// when the editor goes away, because Dispose here does not.
        /// </summary>
        public void Unsubscribe()
        {
            UIEnvironment.VisualStyle.ThemeChanged -= VisualStyle_ThemeChanged;
        }
        /// <summary>
        /// Wired to the Close button: closes the settings editor without applying or clearing a
        /// pending preview.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Commits the pending preview procedures: each becomes a NodeProcedure under moduleNode
        /// with its stroke, move and brush nodes, and every main procedure gets a call node. The
        /// pending lists are then emptied so a later Clear cannot delete committed procedures. Its
        /// finally ends the undo step opened by GeneratePathMethod.
        /// </summary>
        public void ApplyClick()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ThreadedProgressPane.StartProgressBar();
                // Puts back the task chosen for the preview if the station's active task has
                // changed since.
                if (RsActiveTask != stn.ActiveTask)
                {
                    stn.ActiveTask = RsActiveTask;
                }
                Hashtable procedureList = new Hashtable();
                PpBrowser browserWindow = PaintAddin.BrowserToolWindow.Control.Controls[0] as PpBrowser;
                // moduleNode must be set by a program selection; if it is null, this throws and
                // the catch drops the pending preview.
                var taskNode = moduleNode.TaskNode;
                taskNode.Parent.Expand();
                taskNode.Expand();
                if (PaintAddin.currentProcedures != null)
                {
                    if (PaintAddin.currentProcedures.Count > 0)
                    {
                        foreach (RsPathProcedure procedure in PaintAddin.currentProcedures)
                        {
                            NodeProcedure nodeProcedure = new NodeProcedure { RsProcedure = procedure };

                            // Each tree node gets a fresh GUID as its UID.
                            nodeProcedure.UID = Guid.NewGuid().ToString();
                            nodeProcedure.Name = procedure.Name;
                            nodeProcedure.Text = nodeProcedure.Name;
                            nodeProcedure.ImageIndex = 2;
                            TreeNode programNode = Helper.FindActiveProgramNode(procedure.ModuleName, taskNode);
                            if (this.moduleNode != null)
                            {
                                programNode.Expand();
                                // The key has the form "procedure;program"; the check keeps
                                // Hashtable.Add from throwing when this procedure is already
                                // registered for the program.
                                if (!PaintAddin.HtProgramProcedure.ContainsKey(procedure.Name + ";" + this.moduleNode.Text))
                                {
                                    PaintAddin.HtProgramProcedure.Add(procedure.Name + ";" + this.moduleNode.Text, this.moduleNode.Text);
                                }
                                // The Hashtable lookup by "program;controller" returns null for a
                                // missing key, which skips the PathInfo attribute. A stored value
                                // must contain at least one ';': for "a;b" the attribute becomes
                                // "program@a@b".
                                object value = PaintAddin.htProgramAssociations[this.moduleNode.Text + ";" + stn.ActiveTask.Parent.ToString()];
                                if (value != null)
                                {
                                    string[] strVal = value.ToString().Split(';');
                                    procedure.Attributes.Add("PathInfo", this.moduleNode.Text + "@" + strVal[0].ToString() + "@" + strVal[1].ToString());
                                }

                                this.moduleNode.Nodes.Add(nodeProcedure);
                                Helper.HightlightActiveProcedure();
                                // procedureList is declared outside the loop, so each pass adds
                                // one more stroke/procedure pair before CreateNodesInPaintStroke
                                // walks the whole table.
                                NodeStroke nodeStroke = new NodeStroke();
                                procedureList.Add(nodeStroke, procedure);
                                CreateNodesInPaintStroke(procedureList, nodeProcedure, taskNode);
                                // Adds a call to the new procedure under every procedure of this
                                // program whose name starts with main.
                                CreateSequenceNode(this.moduleNode, nodeProcedure.Text);
                                nodeProcedure.Expand();
                            }
                        }

                        PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, "Procedures with paintstrokes have been created");

                        // Emptying these lists detaches the committed procedures and targets from
                        // the preview, so ClearAutoCreateTargetsList will no longer remove them.
                        PaintAddin.currentProcedures.Clear();
                        CommonFunctions.RobTargets.Clear();
                        CommonFunctions.SetBrushPointList.Clear();
                        if (browserWindow != null && cbController.SelectedItem != null)
                        {
                            // Brings the browser tab named after the selected controller to the
                            // front; FirstOrDefault gives null when no tab has that text.
                            TabPage tabPage = browserWindow.TabCtrl.TabPages.Cast<TabPage>().FirstOrDefault(tab => tab.Text == cbController.SelectedItem.ToString());
                            browserWindow.TabCtrl.SelectedTab = tabPage;
                        }

                        btnGenerate.Text = "Preview";
                        btnClear.Enabled = false;
                    }
                    else
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, "There is no Procedure for which the painstrokes can be created");
                    }
                }

            }
            catch (RobotStudioLicenseException RLE)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Warning, RLE.Message);
            }
            catch (Exception ex)
            {
                // A failure discards the pending lists and returns the button to Preview;
                // procedures already created stay in the task.
                PaintAddin.currentProcedures.Clear();
                CommonFunctions.RobTargets.Clear();
                CommonFunctions.SetBrushPointList.Clear();
                SetPreviewMode();
                btnClear.Enabled = false;
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                ThreadedProgressPane.StopProgressBar();
                Cursor.Current = Cursors.Default;
                // Ends the undo step on every path, including when ApplyClick runs from the prompt
                // in checkOnGenerate.
                PaintAddin.UndoStepEnd();
            }
        }

        /// <summary>
        /// For every procedure in the program whose text starts with "main", constructs a
        /// NodeProcAID for the new procedure name. The object is not stored, so any effect comes
        /// from its constructor alone.
        /// </summary>
        private void CreateSequenceNode(PaintInstructionNode moduleNode, string procedureNode)
        {
            foreach (PaintInstructionNode paintInstructionNode in moduleNode.Nodes)
            {
                if (paintInstructionNode.Type == InstructionType.Procedure)
                {
                    if (paintInstructionNode.Text.StartsWith("main"))
                    {
                        NodeProcAID nodeProcAID = new NodeProcAID(procedureNode, paintInstructionNode);
                    }
                }
            }
        }

        /// <summary>
        /// Builds stroke nodes for every procedure in the table. Move and brush instructions are
        /// added in order to the current PaintStroke_n node. After an end-brush SetBrush, the next
        /// move closes the stroke: the stroke's first move gets transport speed and zone. Unless
        /// that move is the procedure's last instruction, a new stroke node then takes the rest.
        /// </summary>
        private void CreateNodesInPaintStroke(Hashtable nodeStrokeItems, NodeProcedure nodeProcedure, TreeNode taskNode)
        {
            try
            {
                bool boolAlternatePaintLNode = false;
                foreach (DictionaryEntry config in nodeStrokeItems)
                {
                    var rsPathProcedure = (config.Value as RsPathProcedure);

                    if (rsPathProcedure.Instructions.Count > 0)
                    {
                        var nodeStroke = config.Key as NodeStroke;

                        // Numbering continues from the procedure's existing strokes: if
                        // GetLastPaintLcount returns 3, this stroke is PaintStroke_4, and a split
                        // creates PaintStroke_5.
                        int lastPaintLcount = Helper.GetLastPaintLcount(nodeProcedure);
                        lastPaintLcount++;
                        nodeStroke.UID = Guid.NewGuid().ToString();
                        nodeStroke.Text = "PaintStroke_" + lastPaintLcount;
                        nodeStroke.ImageIndex = 8;
                        nodeProcedure.Nodes.Add(nodeStroke);
                        PaintTemplate setting = GetTemplate(cbTemplate.Text);
                        foreach (RsInstruction rsInstruction in rsPathProcedure.Instructions)
                        {
                            if (rsInstruction is RsMoveInstruction)
                            {
                                #region Procedures and PaintLs
                                RsTarget target = Helper.GetTargetFromInstruction(rsInstruction as RsMoveInstruction);
                                string strNodePaintLUid = Guid.NewGuid().ToString();
                                // Every move is tagged with the template's start brush number.
                                rsInstruction.Attributes.Add("BrushNumber", setting.PaintStartBrushNumber.ToString());

                                // Argument positions used here: 2 is speed, 4 is zone, 5 is tool
                                // and 6 is work object. Targets marked ZoneB get the template's
                                // turning zone; all others get the paint zone.
                                var argumentCollections = rsInstruction.InstructionArguments.ToArray();
                                argumentCollections[2].Value = _speedData;

                                if (target.RobTarget.Attributes.ContainsAttributeKey("ZoneB"))
                                {
                                    argumentCollections[4].Value = _zoneBData;
                                }
                                else
                                {
                                    argumentCollections[4].Value = _zoneData;
                                }

                                argumentCollections[5].Value = cbTool.Text;
                                argumentCollections[6].Value = cbWorkObject.Text;

                                NodePaintL nodePaintL = new NodePaintL();
                                nodePaintL.Text = rsInstruction.DisplayName;
                                nodePaintL.RsInstruction = rsInstruction as RsMoveInstruction;
                                // Targets marked as a sharp-turn start or end get a distinct icon
                                // and tooltip in the tree.
                                if (target.RobTarget.Attributes.ContainsAttributeKey("SharpTurnStart") ||
                                    target.RobTarget.Attributes.ContainsAttributeKey("SharpTurnEnd"))
                                {
                                    nodePaintL.ImageIndex = 15;
                                    nodePaintL.ToolTipText = "Sharp Turn in Path";
                                }
                                else
                                {
                                    nodePaintL.ImageIndex = 3;
                                }
                                nodePaintL.UID = strNodePaintLUid;

                                nodeStroke.Nodes.Add(nodePaintL);

                                #region SetBrush and ResetBrush
                                // Worked example: for A, SetBrush(end), B, C, move B is still
                                // added to stroke 1. Then stroke 1's first node A receives
                                // transport speed and zone, stroke 2 is created, and C goes into
                                // stroke 2.
                                if (boolAlternatePaintLNode)
                                {
                                    #region  Reset / Empty paintstroke
                                    boolAlternatePaintLNode = false;

                                    // The next instruction decides whether a new stroke is opened;
                                    // at the procedure's end, the current stroke is only updated.
                                    var nextInst = Helper.GetNextRsInstruction(rsInstruction);
                                    if (nextInst != null)
                                    {
                                        var existingNodePaintL = (NodePaintL)nodeStroke.Nodes[0];
                                        existingNodePaintL.Speed = _transportSpeedData;
                                        existingNodePaintL.Zone = _transportZoneData;
                                        UpdateRsInstructionWithTransportSpeedZoneData(existingNodePaintL);

                                        //Creating new pathprocedures(paintstroke) which will contain reset/transport path
                                        var nodeStroke1 = new NodeStroke();
                                        lastPaintLcount++;
                                        nodeStroke1.UID = Guid.NewGuid().ToString();
                                        nodeStroke1.Text = "PaintStroke_" + lastPaintLcount;
                                        nodeStroke1.ImageIndex = 8;
                                        nodeProcedure.Nodes.Add(nodeStroke1);
                                        //Swap existing nodestroke
                                        nodeStroke = nodeStroke1;
                                    }
                                    else
                                    {
                                        //It is last instruction in the procedure & within existing pathprocedure only
                                        var existingNodePaintL = (NodePaintL)nodeStroke.Nodes[0];
                                        existingNodePaintL.Speed = _transportSpeedData;
                                        existingNodePaintL.Zone = _transportZoneData;
                                        UpdateRsInstructionWithTransportSpeedZoneData(existingNodePaintL);
                                    }
                                    #endregion
                                }
                                #endregion
                                #endregion
                            }
                            else if (rsInstruction is RsActionInstruction)
                            {
                                #region Actioninstruction
                                var argumentCollections = rsInstruction.InstructionArguments.ToArray();
                                string ControlTime = string.Empty;
                                string strUid = Guid.NewGuid().ToString();
                                // Argument 0 holds the brush number as text; matching the
                                // template's end brush number marks the end of a stroke and arms
                                // the split for the next move.
                                if (argumentCollections[0].Value == setting.PaintEndBrushNumber.ToString())
                                {
                                    var nodeSetBrush = new NodeSetBrush();
                                    nodeSetBrush.RsInstruction = rsInstruction as RsActionInstruction;
                                    nodeSetBrush.BrushNumber = Convert.ToInt32(argumentCollections[0].Value.ToString());
                                    // An empty argument 5 shows as "Disabled"; arguments 1 to 3
                                    // give X, Y and Z, with empty text read as 0. Non-numeric text
                                    // makes the conversions throw, and the outer catch then logs
                                    // it and stops node creation for the remaining instructions.
                                    if (argumentCollections[5].Value.ToString() == "")
                                        nodeSetBrush.ConditionalParamter = "Disabled";
                                    else
                                        nodeSetBrush.ConditionalParamter = argumentCollections[5].Value.ToString();

                                    if (argumentCollections[1].Value != "")
                                    {
                                        nodeSetBrush.XMajorAxis = Convert.ToDecimal(argumentCollections[1].Value);
                                        var Major = nodeSetBrush.XMajorAxis;
                                    }
                                    else
                                        nodeSetBrush.XMajorAxis = Convert.ToDecimal(0);
                                    if (argumentCollections[2].Value != "")
                                    {
                                        nodeSetBrush.YMajorAxis = Convert.ToDecimal(argumentCollections[2].Value);
                                        var Major1 = nodeSetBrush.YMajorAxis;
                                    }
                                    else
                                        nodeSetBrush.YMajorAxis = Convert.ToDecimal(0);

                                    if (argumentCollections[3].Value != "")
                                    {
                                        nodeSetBrush.ZMajorAxis = Convert.ToDecimal(argumentCollections[3].Value.ToString());
                                        var Major2 = nodeSetBrush.ZMajorAxis;
                                    }
                                    else
                                        nodeSetBrush.ZMajorAxis = Convert.ToDecimal(0);

                                    nodeSetBrush.RsInstruction = rsInstruction as RsActionInstruction;
                                    nodeSetBrush.Text = rsInstruction.DisplayName;
                                    nodeSetBrush.ImageIndex = 7;
                                    nodeStroke.Nodes.Add(nodeSetBrush);
                                    boolAlternatePaintLNode = true;
                                }
                                else
                                {
                                    // Any other brush number is copied into a node the same way
                                    // but leaves the stroke open.
                                    var nodePaintStroke = new NodeSetBrush();
                                    nodePaintStroke.RsInstruction = rsInstruction as RsActionInstruction;
                                    nodePaintStroke.BrushNumber = Convert.ToInt32(argumentCollections[0].Value.ToString());
                                    if (argumentCollections[5].Value.ToString() == "")
                                        nodePaintStroke.ConditionalParamter = "Disabled";
                                    else
                                        nodePaintStroke.ConditionalParamter = argumentCollections[5].Value.ToString();

                                    if (argumentCollections[1].Value != "")
                                    {
                                        nodePaintStroke.XMajorAxis = Convert.ToDecimal(argumentCollections[1].Value);
                                        var Major = nodePaintStroke.XMajorAxis;
                                    }
                                    else
                                        nodePaintStroke.XMajorAxis = Convert.ToDecimal(0);
                                    if (argumentCollections[2].Value != "")
                                    {
                                        nodePaintStroke.YMajorAxis = Convert.ToDecimal(argumentCollections[2].Value);
                                        var Major1 = nodePaintStroke.YMajorAxis;
                                    }
                                    else
                                        nodePaintStroke.YMajorAxis = Convert.ToDecimal(0);

                                    if (argumentCollections[3].Value != "")
                                    {
                                        nodePaintStroke.ZMajorAxis = Convert.ToDecimal(argumentCollections[3].Value.ToString());
                                        var Major2 = nodePaintStroke.ZMajorAxis;
                                    }
                                    else
                                        nodePaintStroke.ZMajorAxis = Convert.ToDecimal(0);

                                    nodePaintStroke.RsInstruction = rsInstruction as RsActionInstruction;
                                    nodePaintStroke.Text = rsInstruction.DisplayName;
                                    nodePaintStroke.ImageIndex = 7;
                                    nodeStroke.Nodes.Add(nodePaintStroke);
                                }
                                #endregion
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Finds the instruction in the active task's active path procedure whose UniqueId equals
        /// the node's UID, then writes speed to argument 2 and zone to argument 3. With no match,
        /// FirstOrDefault yields null and ToArray throws ArgumentNullException, which is logged.
        /// </summary>
        private void UpdateRsInstructionWithTransportSpeedZoneData(NodePaintL ApproachOffset1)
        {
            try
            {
                Station stn = Project.ActiveProject as Station;
                var rsInst = stn.ActiveTask.ActivePathProcedure.Instructions;
                var argumentCollections = rsInst.Where(inst => inst.UniqueId == ApproachOffset1.UID).Select(inst1 => inst1.InstructionArguments).FirstOrDefault().ToArray();
                argumentCollections[2].Value = ApproachOffset1.Speed;
                argumentCollections[3].Value = ApproachOffset1.Zone;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Discards the pending preview: removes its procedures and targets from the active task,
        /// empties the pending lists and ends the undo step. ClearAutoCreateTargetsList must run
        /// before the lists are emptied, because it reads them.
        /// </summary>
        public void ClearClick()
        {
            try
            {
                PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, "Procedures and its associated targets are deleted");

                SetPreviewMode();

                btnClear.Enabled = false;
                ClearAutoCreateTargetsList();
                PaintAddin.currentProcedures.Clear();
                CommonFunctions.RobTargets.Clear();
                PaintAddin.UndoStepEnd();

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AutoPaintStroke:ClearClick", ex.Message);
                // Even on failure the lists are emptied and the undo step ended, so no
                // half-cleared preview stays pending.
                PaintAddin.currentProcedures.Clear();
                CommonFunctions.RobTargets.Clear();
                PaintAddin.UndoStepEnd();
            }
        }

        /// <summary>
        /// Returns the generate button to its Preview role; callers handle the Clear button
        /// themselves.
        /// </summary>
        private void SetPreviewMode()
        {
            btnGenerate.Text = "Preview";
            isPreviewMode = true;
        }

        /// <summary>
        /// Static so it can run without an editor instance. It works on the station's active task,
        /// so that task must be the one the preview was created in.
        /// </summary>
        internal static void ClearAutoCreateTargetsList()
        {
            Station stn = Project.ActiveProject as Station;
            // Each pending procedure is looked up by name within its module and removed if still
            // present; null entries are skipped.
            foreach (RsPathProcedure item in PaintAddin.currentProcedures)
            {
                if (item != null)
                {
                    RsPathProcedure procedure = stn.ActiveTask.FindPathProcedureFromModuleScope(item.Name, item.ModuleName);
                    if (procedure != null)
                    {
                        stn.ActiveTask.PathProcedures.Remove(procedure);
                    }
                }
            }
            // Runs backwards because targets are removed inside the loop, and going from the end
            // keeps the unvisited indexes valid. A target is removed when both its name and module
            // match a recorded RobTarget, together with that RobTarget's data declaration.
            for (int i = stn.ActiveTask.Targets.Count - 1; i >= 0; i--)
            {
                RsTarget target = stn.ActiveTask.Targets[i];
                foreach (RsRobTarget item in CommonFunctions.RobTargets)
                {
                    if (item.Name == target.Name && item.ModuleName == target.RobTarget.ModuleName)
                    {
                        stn.ActiveTask.DataDeclarations.Remove(item);
                        stn.ActiveTask.Targets.Remove(target);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search of the add-in preferences by template name; returns the first match, or
        /// null when nothing matches or the list cannot be read.
        /// </summary>
        private PaintTemplate GetTemplate(string strTemplate)
        {
            try
            {
                foreach (PaintTemplate template in PaintAddin.PpPreferences.Templates.PaintTemplatesList)
                {
                    if (strTemplate == template.PaintTemplateName)
                    {
                        return template;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return null;
        }
        /// <summary>
        /// Only for a node of panel type: lists the names of all panels under the same workpiece
        /// and skips duplicates. Items are names, so later selection compares by text.
        /// </summary>
        private void LoadPanels(NodePanel panel)
        {
            try
            {
                if (panel.Type == PntPanel.PanelNodeType.Panel)
                {
                    NodeWorkpiece nodeWorkpiece = panel.Parent as NodeWorkpiece;
                    foreach (NodePanel pnl in nodeWorkpiece.Nodes)
                    {
                        if (!cbPanel.Items.Contains(pnl.Text))
                        {
                            cbPanel.Items.Add(pnl.Text);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Sets stn and fills the lists that don't depend on the selected controller. These are
        /// template names, tool0 and wobj0 as strings, tools as RsToolData objects and work objects
        /// as names from every task of every controller, then the direction and corner entries.
        /// Duplicates are skipped, so repeated calls don't grow the lists.
        /// </summary>
        private void LoadTemplate()
        {
            try
            {
                stn = Project.ActiveProject as Station;

                foreach (PaintTemplate item in PaintAddin.PpPreferences.Templates.PaintTemplatesList)
                {
                    if (!cbTemplate.Items.Contains(item.PaintTemplateName))
                    {
                        cbTemplate.Items.Add(item.PaintTemplateName);
                    }
                }

                if (!cbTool.Items.Contains("tool0"))
                {
                    cbTool.Items.Add("tool0");
                }
                if (!cbWorkObject.Items.Contains("wobj0"))
                {
                    cbWorkObject.Items.Add("wobj0");
                }
                foreach (RsIrc5Controller controller in stn.Irc5Controllers)
                {
                    foreach (RsTask task in controller.Tasks)
                    {
                        foreach (RsDataDeclaration item in task.DataDeclarations)
                        {
                            if (item is RsToolData && !cbTool.Items.Contains(item.Name))
                            {
                                cbTool.Items.Add(item);
                            }
                            if (item is RsWorkObject && !cbWorkObject.Items.Contains(item.Name))
                            {
                                cbWorkObject.Items.Add(item.Name);
                            }
                        }
                    }
                }
                // Added in this fixed order; GeneratePathMethod relies on positions 0 to 2
                // matching the numeric values of EnumEdgeType X, Y and Z.
                if (!cbPathDirection.Items.Contains(ResManager.GetString("TXT_V1")))
                {
                    cbPathDirection.Items.Add(ResManager.GetString("TXT_V1"));
                }
                if (!cbPathDirection.Items.Contains(ResManager.GetString("TXT_V2")))
                {
                    cbPathDirection.Items.Add(ResManager.GetString("TXT_V2"));
                }
                if (!cbPathDirection.Items.Contains(ResManager.GetString("TXT_V3")))
                {
                    cbPathDirection.Items.Add(ResManager.GetString("TXT_V3"));
                }
                if (!cbCorner.Items.Contains(ResManager.GetString("TXT_C1")))
                {
                    cbCorner.Items.Add(ResManager.GetString("TXT_C1"));
                }
                if (!cbCorner.Items.Contains(ResManager.GetString("TXT_C2")))
                {
                    cbCorner.Items.Add(ResManager.GetString("TXT_C2"));
                }
                if (!cbCorner.Items.Contains(ResManager.GetString("TXT_C3")))
                {
                    cbCorner.Items.Add(ResManager.GetString("TXT_C3"));
                }
                if (!cbCorner.Items.Contains(ResManager.GetString("TXT_C4")))
                {
                    cbCorner.Items.Add(ResManager.GetString("TXT_C4"));
                }
                // The switch always takes case 0, giving defaults of 150 mm pitch and 1 mm offset.
                // These are replaced when a template selected afterwards passes the check in
                // SelectTemplate. Setting them raises the ValueChanged handlers, which prompt only
                // if a preview is pending.
                switch (0)
                {
                    case 0:
                        numPitch.Value = 150;
                        numPathOffset.Value = 1;
                        break;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Selects the panel by name when it is listed; otherwise the current selection stays.
        /// </summary>
        private void SelectPanel(NodePanel panel)
        {
            try
            {
                if (cbPanel.Items.Count > 0 && cbPanel.Items.Contains(panel.Text))
                {
                    cbPanel.SelectedItem = panel.Text;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Copies a template into the controls and the speed and zone fields. A null template
        /// throws inside and is only logged.
        /// </summary>
        private void SelectTemplate(PaintTemplate template)
        {
            try
            {
                RsTask rsTask = stn.ActiveTask;
                SelectTool(template, rsTask);

                if (cbWorkObject.Items.Contains("wobj0"))
                {
                    cbWorkObject.SelectedItem = "wobj0";
                }
                // Runs after the wobj0 choice, so the active work object wins whenever its name is
                // listed.
                if (cbWorkObject.Items.Contains(stn.ActiveTask.ActiveWorkObject.ToString()))
                {
                    cbWorkObject.SelectedItem = stn.ActiveTask.ActiveWorkObject.ToString();
                }
                if (cbPathDirection.Items.Contains(ResManager.GetString("TXT_V1")) && template.EnumAlongEdge == EnumEdgeType.X)
                {
                    cbPathDirection.SelectedItem = ResManager.GetString("TXT_V1");
                }
                if (cbPathDirection.Items.Contains(ResManager.GetString("TXT_V2")) && template.EnumAlongEdge == EnumEdgeType.Y)
                {
                    cbPathDirection.SelectedItem = ResManager.GetString("TXT_V2");
                }
                if (cbPathDirection.Items.Contains(ResManager.GetString("TXT_V3")) && template.EnumAlongEdge == EnumEdgeType.Z)
                {
                    cbPathDirection.SelectedItem = ResManager.GetString("TXT_V3");
                }
                // Convert.ToInt32 rounds to the nearest integer, so a corner stored as 2.0 selects
                // the entry TXT_C2 ("C2:") when one is listed.
                string conners = ResManager.GetString("TXT_C" + Convert.ToInt32(template.StartingCorner));
                if (cbCorner.Items.Contains(conners))
                {
                    cbCorner.SelectedItem = conners;
                }
                // Reverses the metre scaling: 0.15 shows as 150. A value outside a field's range
                // (pitch 1 to 1000, offset -150 to 1000) throws, and the catch then skips the
                // speed, zone and rotation assignments that follow.
                if (template.Pitch.ToString() != "0.00")
                {
                    if (template.OffsetPath.ToString() != "0.00")
                    {
                        numPitch.Value = Convert.ToDecimal(template.Pitch) * 1000;
                        numPathOffset.Value = Convert.ToDecimal(template.OffsetPath) * 1000;
                    }
                }

                // These strings are written into the move instructions when the preview is
                // applied.
                _speedData = template.PaintSpeed;
                _zoneData = template.PaintZone;
                _zoneBData = template.TurningZone;
                _transportSpeedData = template.PaintTransportSpeed;
                _transportZoneData = template.PaintTransportZone;
                numRotation.Value = Convert.ToDecimal(0);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Scans the tool list for an RsToolData whose name equals the template's tool, selects it
        /// and stops. Each non-matching tool met first sets a fallback: the task's active tool if
        /// listed, else the first entry. String entries such as tool0 are skipped.
        /// </summary>
        private void SelectTool(PaintTemplate template, RsTask rsTask)
        {
            if (cbTool.Items.Count > 0)
            {
                foreach (object item in cbTool.Items)
                {
                    if (item is RsToolData)
                    {
                        RsToolData tool = item as RsToolData;
                        if (tool.Name == template.PaintTool)
                        {
                            cbTool.SelectedItem = tool;
                            return;
                        }
                        if (cbTool.Items.Contains(rsTask.ActiveTool))
                        {
                            cbTool.SelectedItem = rsTask.ActiveTool;
                        }
                        else
                        {
                            cbTool.SelectedIndex = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the pending preview first, then keeps the template in cbTemplate.Tag for
        /// LoadTools in the controller handler and applies it to the controls.
        /// </summary>
        private void cbTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
            PaintTemplate template = GetTemplate(cbTemplate.SelectedItem as string);
            cbTemplate.Tag = template;
            SelectTemplate(template);
            UpdateButtonStatus();
        }

        /// <summary>
        /// Called before nearly every parameter change. If preview procedures are pending, Yes
        /// commits them through ApplyClick and No deletes them through ClearClick, so a pending
        /// preview never outlives the settings it was built from.
        /// </summary>
        private void checkOnGenerate()
        {
            if (PaintAddin.currentProcedures != null && PaintAddin.currentProcedures.Count > 0)
            {
                var dialogResult = MessageBox.Show("Do you want to apply the changes ? ",
                                        "Painting PowerPac", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dialogResult == DialogResult.Yes)
                {
                    ApplyClick();
                }
                else if (dialogResult == DialogResult.No)
                {
                    ClearClick();
                }
            }
        }

        private void cbPathDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                checkOnGenerate();
                int index = cbPathDirection.SelectedIndex;
                // Re-selects the current panel's parts in the station after the prompt.
                SelectPanel(cbPanel.Text);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AutoPaintStroke:cbPathDirection_SelectedIndexChanged", ex.Message);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                ClearClick();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "btnClear_Click :btnClear_Click ", ex.Message);
            }
        }

        /// <summary>
        /// Prompts, then reloads the panels for the new workpiece and selects the first one without
        /// running the panel handler.
        /// </summary>
        private void cbWorkpiece_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (PaintAddin.currentProcedures != null && PaintAddin.currentProcedures.Count > 0)
                {
                    var dialogResult = MessageBox.Show("Do you want to apply the changes ? ",
                                             "Painting PowerPac", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (dialogResult == DialogResult.Yes)
                    {
                        ApplyClick();
                    }
                    else if (dialogResult == DialogResult.No)
                    {
                        ClearClick();
                    }
                }
                
                LoadPanelBasedOnSelectedWorkpiece();
                ValidateButtonBasedOnComponents();
                UpdateButtonStatus();


            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AutoPaintStroke:comboBox1_SelectedIndexChanged", ex.Message);
            }
        }

        /// <summary>
        /// Preview/Apply is enabled only when all seven selections exist; a null in any of these
        /// combos disables it.
        /// </summary>
        private void UpdateButtonStatus()
        {
            btnGenerate.Enabled = cbController.SelectedItem != null && cbModule.SelectedItem != null && cbWorkpiece.SelectedItem != null &&
                                  cbPanel.SelectedItem != null && cbTemplate.SelectedItem !=null
                                  && cbTool.SelectedItem !=null && cbWorkObject.SelectedItem != null;
        }

        /// <summary>
        /// Prompts about a pending preview, then selects the new panel's parts in the station.
        /// </summary>
        private void cbPanel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (PaintAddin.currentProcedures != null && PaintAddin.currentProcedures.Count > 0)
                {
                    var dialogResult = MessageBox.Show("Do you want to apply the changes ? ",
                                            "Painting PowerPac", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (dialogResult == DialogResult.Yes)
                    {
                        ApplyClick();
                    }
                    else if (dialogResult == DialogResult.No)
                    {
                        ClearClick();
                    }
                }
                string selectedPanel = cbPanel.Text;
                SelectPanel(selectedPanel);
                UpdateButtonStatus();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AutoPaintStroke:cbPanel_SelectedIndexChanged", ex.Message);
            }
        }

        /// <summary>
        /// Replaces the station selection with the named panel's parts that belong to the selected
        /// workpiece's component. The workpiece is taken from the cbWorkpiece.Tag list by
        /// SelectedIndex, and panel names met on the way are added to cbPanel if missing. With no
        /// workpiece text or index -1, the selection is left empty.
        /// </summary>
        private void SelectPanel(string selectedPanel)
        {
            Selection.SelectedObjects.Clear();
            if (cbWorkpiece.Text != string.Empty)
            {
                string workpieceSelected = cbWorkpiece.Text;
                int index = cbWorkpiece.SelectedIndex;
                if (index != -1)
                {

                    List<NodeWorkpiece> values = (cbWorkpiece.Tag as List<NodeWorkpiece>);
                    NodeWorkpiece selectedWorkpiece = values[index];
                    foreach (NodePanel pnl in selectedWorkpiece.Nodes)
                    {
                        if (!cbPanel.Items.Contains(pnl.Text))
                        {
                            cbPanel.Items.Add(pnl.Text);
                        }
                        if (pnl.Text == selectedPanel)
                        {
                            Panel1 panelColection = pnl.PartCollection;
                            foreach (PaintPart paintPart in panelColection)
                            {
                                // Only parts parented by this workpiece's component are selected,
                                // and each part only once.
                                if (paintPart.RsPart.Parent != null && selectedWorkpiece != null)
                                {
                                    if (paintPart.RsPart.Parent.Equals(selectedWorkpiece.Component))
                                    {
                                        if (!Selection.SelectedObjects.Contains(paintPart.RsPart))
                                        {
                                            Selection.SelectedObjects.Add(paintPart.RsPart);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the workpiece list from _rootNode on each click so newly added workpieces
        /// appear, keeping Items and the Tag list aligned. The previous selection is restored when
        /// that same object is still listed; otherwise the first entry is selected.
        /// </summary>
        private void cbWorkpiece_Click(object sender, EventArgs e)
        {
            try
            {
                object objSelectedWP = cbWorkpiece.SelectedItem;
                cbWorkpiece.Items.Clear();
                List<NodeWorkpiece> lstWorkpiece = new List<NodeWorkpiece>();
                foreach (NodeWorkpiece nodeWorkpiece in _rootNode.Nodes)
                {
                    cbWorkpiece.Items.Add(nodeWorkpiece);
                    lstWorkpiece.Add(nodeWorkpiece);
                }
                cbWorkpiece.Tag = lstWorkpiece;
                if (cbTemplate.Items.Count > 0 && cbPanel.Items.Count > 0 && cbWorkpiece.Items.Count > 0
                    && PaintAddin.currentProcedures != null)
                {
                    if (PaintAddin.currentProcedures.Count > 0)
                    {
                        cbWorkpiece.SelectedIndex = 0;
                    }
                    else
                    {
                        cbWorkpiece.SelectedIndex = 0;
                    }
                }
                if (objSelectedWP != null && cbWorkpiece.Items.Contains(objSelectedWP))
                {
                    cbWorkpiece.SelectedItem = objSelectedWP;
                }
                else
                {
                    if (cbWorkpiece.Items.Count > 0)
                        cbWorkpiece.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AutoPaintStroke:comboBox1_Click", ex.Message);
            }
        }

        /// <summary>
        /// Clears and refills the panel names for the selected workpiece. The first panel is
        /// selected with its handler detached, so there is no prompt and the station selection is
        /// untouched until SelectPanel runs.
        /// </summary>
        private void LoadPanelBasedOnSelectedWorkpiece()
        {
            cbPanel.Items.Clear();

            string strSelected = cbWorkpiece.Text;
            int index = cbWorkpiece.SelectedIndex;
            if (index != -1)
            {
                List<NodeWorkpiece> values = (cbWorkpiece.Tag as List<NodeWorkpiece>);
                NodeWorkpiece selectedWorkpiece = values[index];
                if (strSelected != string.Empty)
                {

                    foreach (NodePanel pnl in selectedWorkpiece.Nodes)
                    {
                        if (!cbPanel.Items.Contains(pnl.Text))
                        {
                            cbPanel.Items.Add(pnl.Text);
                        }
                    }
                    if (cbPanel.Items.Count > 0)
                    {
                        cbPanel.SelectedIndexChanged -= cbPanel_SelectedIndexChanged;
                        cbPanel.SelectedIndex = 0;
                        cbPanel.SelectedIndexChanged += cbPanel_SelectedIndexChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Adds template names found in the station's "Preferences" attribute, deserialized from
        /// XML, and always selects the first template. When the index changes, the template handler
        /// reapplies that template; the panel's parts are then re-selected.
        /// </summary>
        private void cbTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                Station stn = Project.ActiveProject as Station;
                XmlObjectSerialization serialization = new XmlObjectSerialization();
                if (stn.Attributes.ContainsAttributeKey("Preferences"))
                {
                    string strPrefXml = stn.Attributes["Preferences"].ToString();
                    PaintPreferences paintPreferences = serialization.DeserializeObject(strPrefXml);
                    foreach (PaintTemplate template in paintPreferences.Templates.PaintTemplatesList)
                    {
                        if (!cbTemplate.Items.Contains(template.PaintTemplateName))
                        {
                            cbTemplate.Items.Add(template.PaintTemplateName);
                        }
                    }
                }
                if (cbTemplate.Items.Count > 0 && cbPanel.Items.Count > 0 && cbWorkpiece.Items.Count > 0
                    && PaintAddin.currentProcedures != null)
                {
                    if (PaintAddin.currentProcedures.Count > 0)
                    {
                        cbTemplate.SelectedIndex = 0;
                    }
                    else
                    {
                        cbTemplate.SelectedIndex = 0;
                    }
                }
                if (cbTemplate.Items.Count > 0)
                {
                    cbTemplate.SelectedIndex = 0;
                }
                SelectPanel(cbPanel.Text);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AutoPaintStroke:cbTemplate_Click", ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the tool list from the selected controller's tasks only, as RsToolData objects,
        /// and reapplies the template's tool choice. With no controller selected, ToString throws
        /// and the error is logged.
        /// </summary>
        private void cbTool_Click(object sender, EventArgs e)
        {
            try
            {
                RsTask rsTask = stn.ActiveTask;
                cbTool.Items.Clear();
                foreach (RsIrc5Controller irc5Controller in stn.Irc5Controllers)
                {
                    if (irc5Controller.ToString() == cbController.SelectedItem.ToString())
                    {
                        foreach (RsTask task in irc5Controller.Tasks)
                        {
                            foreach (RsDataDeclaration item in task.DataDeclarations)
                            {
                                if (item is RsToolData && !cbTool.Items.Contains(item))
                                {
                                    cbTool.Items.Add(item);
                                }
                            }
                        }
                    }
                }
                SelectTool(GetTemplate(cbTemplate.SelectedItem.ToString()), rsTask);
                SelectPanel(cbPanel.Text);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AutoPaintStroke:cbTool_Click", ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds work objects from the selected controller's tasks as RsWorkObject objects, the
        /// type GeneratePathMethod casts to. Selects the station's active work object when listed,
        /// else the first entry. Also called directly by the controller handler.
        /// </summary>
        private void cbWorkObject_Click(object sender, EventArgs e)
        {
            try
            {
                Station stn = Project.ActiveProject as Station;
                RsTask rsTask = stn.ActiveTask;
                cbWorkObject.Items.Clear();
                foreach (RsIrc5Controller irc5Controller in stn.Irc5Controllers)
                {
                    if (irc5Controller.ToString() == cbController.SelectedItem.ToString())
                    {
                        foreach (RsTask task in irc5Controller.Tasks)
                        {
                            foreach (RsDataDeclaration item in task.DataDeclarations)
                            {
                                if (item is RsWorkObject)
                                {
                                    cbWorkObject.Items.Add(item);
                                }
                            }
                        }
                    }
                }
                if (cbWorkObject.Items.Contains(stn.ActiveTask.ActiveWorkObject))
                {
                    cbWorkObject.SelectedItem = (RsWorkObject)stn.ActiveTask.ActiveWorkObject;
                }
                else
                {
                    if (cbWorkObject.Items.Count > 0)
                    {
                        cbWorkObject.SelectedIndex = 0;
                    }
                }
                SelectPanel(cbPanel.Text);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "AutoPaintStroke:cbWorkObject_Click", ex.Message);
            }
        }

        private void comboBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }
        private void cbPanel_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }
        private void cbTemplate_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }

        private void cbTool_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }
        private void cbWorkObject_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }
        private void cbPathDirection_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }
        private void cbCorner_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }
        private void numPitch_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }

        /// <summary>
        /// Shared key handler: Enter acts like clicking the generate button when it is enabled,
        /// Escape closes the editor, and any other key resolves a pending preview first.
        /// </summary>
        private void GeneratePath_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (btnGenerate.Enabled)
                {
                    btnGenerate_Click(sender, e);
                }
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
            else
            {
                checkOnGenerate();
            }
        }
        private void btnGenerate_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);

        }

        private void btnApply_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }

        private void btnClear_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }

        private void numPathOffset_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }

        private void cbPanel_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void cbTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
            UpdateButtonStatus();
        }

        private void cbWorkObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
            UpdateButtonStatus();
        }
        private void numStartBrushNum_ValueChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
        }

        private void cbCorner_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
        }

        private void numPathOffset_ValueChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
        }
        private void numPitch_ValueChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
        }

        /// <summary>
        /// Records the choice in the static flag read by the next editor instance, then resolves
        /// any pending preview.
        /// </summary>
        private void rbBellApplicator_CheckedChanged(object sender, EventArgs e)
        {
            if (rbBellApplicator.Checked)
            {
                radioButtonStateStayOn = true;
            }
            else
            {
                radioButtonStateStayOn = false;
            }
            checkOnGenerate();
        }

        private void numRotation_ValueChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
        }

        private void numRotation_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }

        /// <summary>
        /// Mirror of the Stay-On handler for the Regular button.
        /// </summary>
        private void rbSprayGun_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSprayGun.Checked)
            {
                radioButtonState = true;
            }
            else
            {
                radioButtonState = false;
            }
            checkOnGenerate();
        }

        /// <summary>
        /// Cascades a controller change. It finds the controller's tree node by the key "name^name"
        /// (for a controller Sys1, "Sys1^Sys1") and lists its programs by name. It then reloads
        /// tools and work objects, reapplies the template and selects the first program. A
        /// conveyor-enabled controller shows a notification asking for a connected work object;
        /// otherwise the notification is hidden.
        /// </summary>
        private void cbController_SelectedIndexChanged(object sender, EventArgs e)
        {
            RsIrc5Controller robotSystem = null;
            checkOnGenerate();
            if (cbController.SelectedItem != null)
            {
                cbModule.Items.Clear();
                robotSystem = cbController.SelectedItem as RsIrc5Controller;
                string nodeControllerkey = robotSystem.ToString() + "^" + robotSystem.ToString();

                // controllerNode changes only when the key is found; otherwise the previous
                // controller node stays in use.
                if (PaintSystemNode.GetAllControllers.Contains(nodeControllerkey))
                {
                    cbController.Tag = PaintSystemNode.GetAllControllers[nodeControllerkey].SystemNode;
                    controllerNode = cbController.Tag as PaintSystemNode;
                }
                List<PaintInstructionNode> allProgramsInController = PaintSystemNode.GetAllPrograms(robotSystem);
                if (allProgramsInController != null)
                {
                    foreach (PaintInstructionNode node in allProgramsInController)
                    {
                        if (node.Type == InstructionType.Program &&
                            !cbModule.Items.Contains(node as NodeProgram))
                        {
                            this.cbModule.Items.Add((node as NodeProgram).Text);
                        }
                    }
                }
            }

            Programming.LoadTools(cbTool, robotSystem, cbTemplate.Tag as PaintTemplate);
            cbWorkObject_Click(sender, e);
            PaintTemplate template = GetTemplate(cbTemplate.SelectedItem as string);
            SelectTemplate(template);

            // Selecting the first program raises cbModule_SelectedIndexChanged, which resolves
            // moduleNode for ApplyClick.
            if (cbModule.Items.Count > 0)
            {
                cbModule.SelectedIndex = 0;
            }

            // Virtual controllers are matched to the selected system by short name.
            for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
            {
                PpRsControllerInfo myRobVc = PaintAddin.myVc.RsVirtControllers.List[i];
                if (myRobVc.ShortName == robotSystem.Name)
                {
                    if (myRobVc.ConveyorEnable)
                    {
                        UIEnvironment.ShowNotificationArea(RibbonImages.helpicon, "Path must only be generated with a connected workobject", 
                            new CommandBarPopup("AutoPaintStroke_HelpID", "Path must only be generated with a connected Workobject"), myRobVc.ShortName.ToString());
                    }
                    else
                    {
                        UIEnvironment.HideNotificationArea();
                    }

                }
            }

            UpdateButtonStatus();
        }

        private void cbController_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }

        /// <summary>
        /// moduleNode is found from the program name and the current controllerNode; it is null
        /// when no program matches.
        /// </summary>
        private void cbModule_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkOnGenerate();
            moduleNode = FindProgram(cbModule.SelectedItem.ToString());
            UpdateButtonStatus();
        }

        private void cbModule_KeyPress(object sender, KeyPressEventArgs e)
        {
            GeneratePath_KeyPress(sender, e);
        }


        /// <summary>
        /// Lists the RsNode of every system-type node once, then selects the active task's
        /// controller. Setting that selection runs cbController_SelectedIndexChanged synchronously,
        /// which fills cbModule, so SelectProgram afterwards picks from a full list.
        /// </summary>
        private void LoadControllerAndProcedure()
        {
            PaintSystemDataCollection allPaintSystems = PaintSystemNode.GetAllControllers;
            if (allPaintSystems.Count > 0)
            {
                cbController.Items.Clear();
                foreach (PaintSystemData nodeData in allPaintSystems)
                {
                    if (nodeData.SystemNode.Type == PaintSystemNode.NodeType.System && !cbController.Items.Contains(nodeData.SystemNode.RsNode))
                    {
                        this.cbController.Items.Add(nodeData.SystemNode.RsNode);
                    }
                }
                SelectActiveController();
            }

        }

        private void SelectActiveController()
        {

            if (stn.ActiveTask != null && stn.ActiveTask.Parent != null && stn.ActiveTask.Parent is RsIrc5Controller)
            {
                RsIrc5Controller controllerRsIrc5Controller = stn.ActiveTask.Parent as RsIrc5Controller;
                if (cbController.Items.Contains(controllerRsIrc5Controller))
                {
                    cbController.SelectedItem = controllerRsIrc5Controller;
                    RsActiveTask = stn.ActiveTask;
                    SelectProgram();
                }
            }
        }
        /// <summary>
        /// Chooses the active path procedure's module when that procedure belongs to the selected
        /// controller (its parent's parent) and the module is listed; otherwise it chooses the
        /// first program. Without an active path procedure, the controller handler's choice stays.
        /// </summary>
        private void SelectProgram()
        {
            if (RsActiveTask != null && RsActiveTask.ActivePathProcedure != null && RsActiveTask.ActivePathProcedure.Parent != null &&
                RsActiveTask.ActivePathProcedure.Parent.Parent != null)
            {
                if (cbController.SelectedItem == RsActiveTask.ActivePathProcedure.Parent.Parent as RsIrc5Controller)
                {
                    if (cbModule.Items.Contains(RsActiveTask.ActivePathProcedure.ModuleName))
                    {
                        cbModule.SelectedItem = RsActiveTask.ActivePathProcedure.ModuleName;
                        return;
                    }
                    else if (cbModule.Items.Count > 0)
                    {

                        cbModule.SelectedIndex = 0;
                        return;
                    }
                }
                else
                {
                    if (cbModule.Items.Count > 0)
                    {
                        cbModule.SelectedIndex = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first program node in the global node collection with this name under the
        /// current controllerNode, or null; controllerNode must already be set.
        /// </summary>
        private PaintInstructionNode FindProgram(string moduleName)
        {
            foreach (PaintNodeData nodeData in PaintInstructionNode.PaintNodeCollection)
            {
                PaintInstructionNode node = nodeData.PaintNode;
                if (node.Type == InstructionType.Program &&
                    node.ControllerNode == controllerNode && node.Text == moduleName)
                {
                    return node;
                }
            }
            return null;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Helper.ShowSpecifiedHelpPage(this,
                    "doc38.html");
        }

        /// <summary>
        /// Releases designer components only; the theme subscription is detached separately through
        /// Unsubscribe.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Ranges that matter elsewhere are pitch 1 to 1000
        /// (default 100), path offset -150 to 1000 and rotation within plus or minus 1,000,000.
        /// Every combo is DropDownList, so its text is always a listed item. The Close button is
        /// wired to btnApply_Click and the control's own KeyPress to GeneratePath_KeyPress.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grbSelect = new System.Windows.Forms.GroupBox();
            this.tplWorkpiece = new System.Windows.Forms.TableLayoutPanel();
            this.cbWorkpiece = new System.Windows.Forms.ComboBox();
            this.cbTemplate = new System.Windows.Forms.ComboBox();
            this.cbPanel = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cbController = new System.Windows.Forms.ComboBox();
            this.lblController = new System.Windows.Forms.Label();
            this.cbModule = new System.Windows.Forms.ComboBox();
            this.lblModule = new System.Windows.Forms.Label();
            this.grbCommon = new System.Windows.Forms.GroupBox();
            this.tblPathParameters = new System.Windows.Forms.TableLayoutPanel();
            this.numRotation = new System.Windows.Forms.NumericUpDown();
            this.numPitch = new System.Windows.Forms.NumericUpDown();
            this.lblRotation = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numPathOffset = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPathOffset = new System.Windows.Forms.Label();
            this.cbCorner = new System.Windows.Forms.ComboBox();
            this.cbPathDirection = new System.Windows.Forms.ComboBox();
            this.grbPaintingType = new System.Windows.Forms.GroupBox();
            this.tblApplicatorType = new System.Windows.Forms.TableLayoutPanel();
            this.rbSprayGun = new System.Windows.Forms.RadioButton();
            this.rbBellApplicator = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tblTool = new System.Windows.Forms.TableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cbWorkObject = new System.Windows.Forms.ComboBox();
            this.cbTool = new System.Windows.Forms.ComboBox();
            this.tPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.grbSelect.SuspendLayout();
            this.tplWorkpiece.SuspendLayout();
            this.grbCommon.SuspendLayout();
            this.tblPathParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPathOffset)).BeginInit();
            this.grbPaintingType.SuspendLayout();
            this.tblApplicatorType.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tblTool.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(326, 505);
            this.panel1.TabIndex = 23;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.22517F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 83.77483F));
            this.tableLayoutPanel1.Controls.Add(this.grbSelect, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grbCommon, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.grbPaintingType, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tPanel1, 1, 5);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(320, 499);
            this.tableLayoutPanel1.TabIndex = 53;
            // 
            // grbSelect
            // 
            this.grbSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.grbSelect, 2);
            this.grbSelect.Controls.Add(this.tplWorkpiece);
            this.grbSelect.Location = new System.Drawing.Point(3, 3);
            this.grbSelect.Name = "grbSelect";
            this.grbSelect.Size = new System.Drawing.Size(314, 162);
            this.grbSelect.TabIndex = 47;
            this.grbSelect.TabStop = false;
            this.grbSelect.Text = "Select";
            // 
            // tplWorkpiece
            // 
            this.tplWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tplWorkpiece.ColumnCount = 2;
            this.tplWorkpiece.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplWorkpiece.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tplWorkpiece.Controls.Add(this.cbWorkpiece, 0, 3);
            this.tplWorkpiece.Controls.Add(this.cbTemplate, 0, 5);
            this.tplWorkpiece.Controls.Add(this.cbPanel, 1, 3);
            this.tplWorkpiece.Controls.Add(this.label1, 0, 4);
            this.tplWorkpiece.Controls.Add(this.label2, 1, 2);
            this.tplWorkpiece.Controls.Add(this.label10, 0, 2);
            this.tplWorkpiece.Controls.Add(this.cbController, 0, 1);
            this.tplWorkpiece.Controls.Add(this.lblController, 0, 0);
            this.tplWorkpiece.Controls.Add(this.cbModule, 1, 1);
            this.tplWorkpiece.Controls.Add(this.lblModule, 1, 0);
            this.tplWorkpiece.Location = new System.Drawing.Point(6, 17);
            this.tplWorkpiece.Name = "tplWorkpiece";
            this.tplWorkpiece.RowCount = 7;
            this.tplWorkpiece.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplWorkpiece.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplWorkpiece.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplWorkpiece.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplWorkpiece.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplWorkpiece.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplWorkpiece.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplWorkpiece.Size = new System.Drawing.Size(301, 138);
            this.tplWorkpiece.TabIndex = 6;
            // 
            // cbWorkpiece
            // 
            this.cbWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWorkpiece.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkpiece.FormattingEnabled = true;
            this.cbWorkpiece.Location = new System.Drawing.Point(3, 56);
            this.cbWorkpiece.Name = "cbWorkpiece";
            this.cbWorkpiece.Size = new System.Drawing.Size(144, 21);
            this.cbWorkpiece.TabIndex = 5;
            this.cbWorkpiece.SelectedIndexChanged += new System.EventHandler(this.cbWorkpiece_SelectedIndexChanged);
            this.cbWorkpiece.Click += new System.EventHandler(this.cbWorkpiece_Click);
            this.cbWorkpiece.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox1_KeyPress);
            // 
            // cbTemplate
            // 
            this.cbTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tplWorkpiece.SetColumnSpan(this.cbTemplate, 2);
            this.cbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemplate.FormattingEnabled = true;
            this.cbTemplate.Location = new System.Drawing.Point(3, 96);
            this.cbTemplate.Name = "cbTemplate";
            this.cbTemplate.Size = new System.Drawing.Size(295, 21);
            this.cbTemplate.TabIndex = 9;
            this.cbTemplate.SelectedIndexChanged += new System.EventHandler(this.cbTemplate_SelectedIndexChanged);
            this.cbTemplate.Click += new System.EventHandler(this.cbTemplate_Click);
            this.cbTemplate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbTemplate_KeyPress);
            // 
            // cbPanel
            // 
            this.cbPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPanel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPanel.FormattingEnabled = true;
            this.cbPanel.Location = new System.Drawing.Point(153, 56);
            this.cbPanel.Name = "cbPanel";
            this.cbPanel.Size = new System.Drawing.Size(145, 21);
            this.cbPanel.TabIndex = 7;
            this.cbPanel.SelectedIndexChanged += new System.EventHandler(this.cbPanel_SelectedIndexChanged);
            this.cbPanel.SelectionChangeCommitted += new System.EventHandler(this.cbPanel_SelectionChangeCommitted);
            this.cbPanel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPanel_KeyPress);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.tplWorkpiece.SetColumnSpan(this.label1, 2);
            this.label1.Location = new System.Drawing.Point(3, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Template";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(153, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Panel";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 40);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Workpiece";
            // 
            // cbController
            // 
            this.cbController.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbController.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbController.FormattingEnabled = true;
            this.cbController.Location = new System.Drawing.Point(3, 16);
            this.cbController.Name = "cbController";
            this.cbController.Size = new System.Drawing.Size(144, 21);
            this.cbController.TabIndex = 1;
            this.cbController.SelectedIndexChanged += new System.EventHandler(this.cbController_SelectedIndexChanged);
            this.cbController.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbController_KeyPress);
            // 
            // lblController
            // 
            this.lblController.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblController.AutoSize = true;
            this.lblController.Location = new System.Drawing.Point(3, 0);
            this.lblController.Name = "lblController";
            this.lblController.Size = new System.Drawing.Size(41, 13);
            this.lblController.TabIndex = 0;
            this.lblController.Text = "System";
            // 
            // cbModule
            // 
            this.cbModule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModule.FormattingEnabled = true;
            this.cbModule.Location = new System.Drawing.Point(153, 16);
            this.cbModule.Name = "cbModule";
            this.cbModule.Size = new System.Drawing.Size(145, 21);
            this.cbModule.TabIndex = 3;
            this.cbModule.SelectedIndexChanged += new System.EventHandler(this.cbModule_SelectedIndexChanged);
            this.cbModule.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbModule_KeyPress);
            // 
            // lblModule
            // 
            this.lblModule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblModule.AutoSize = true;
            this.lblModule.Location = new System.Drawing.Point(153, 0);
            this.lblModule.Name = "lblModule";
            this.lblModule.Size = new System.Drawing.Size(46, 13);
            this.lblModule.TabIndex = 2;
            this.lblModule.Text = "Program";
            // 
            // grbCommon
            // 
            this.grbCommon.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.grbCommon, 2);
            this.grbCommon.Controls.Add(this.tblPathParameters);
            this.grbCommon.Location = new System.Drawing.Point(3, 295);
            this.grbCommon.Name = "grbCommon";
            this.grbCommon.Size = new System.Drawing.Size(314, 160);
            this.grbCommon.TabIndex = 51;
            this.grbCommon.TabStop = false;
            this.grbCommon.Text = "Path Parameters";
            // 
            // tblPathParameters
            // 
            this.tblPathParameters.ColumnCount = 2;
            this.tblPathParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPathParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPathParameters.Controls.Add(this.numRotation, 0, 5);
            this.tblPathParameters.Controls.Add(this.numPitch, 1, 3);
            this.tblPathParameters.Controls.Add(this.lblRotation, 0, 4);
            this.tblPathParameters.Controls.Add(this.label5, 1, 2);
            this.tblPathParameters.Controls.Add(this.numPathOffset, 0, 3);
            this.tblPathParameters.Controls.Add(this.label4, 1, 0);
            this.tblPathParameters.Controls.Add(this.label3, 0, 0);
            this.tblPathParameters.Controls.Add(this.lblPathOffset, 0, 2);
            this.tblPathParameters.Controls.Add(this.cbCorner, 1, 1);
            this.tblPathParameters.Controls.Add(this.cbPathDirection, 0, 1);
            this.tblPathParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPathParameters.Location = new System.Drawing.Point(3, 16);
            this.tblPathParameters.Name = "tblPathParameters";
            this.tblPathParameters.RowCount = 7;
            this.tblPathParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblPathParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblPathParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblPathParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblPathParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblPathParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblPathParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPathParameters.Size = new System.Drawing.Size(308, 141);
            this.tblPathParameters.TabIndex = 48;
            // 
            // numRotation
            // 
            this.numRotation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblPathParameters.SetColumnSpan(this.numRotation, 2);
            this.numRotation.Location = new System.Drawing.Point(3, 95);
            this.numRotation.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numRotation.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.numRotation.Name = "numRotation";
            this.numRotation.Size = new System.Drawing.Size(302, 20);
            this.numRotation.TabIndex = 28;
            this.numRotation.ValueChanged += new System.EventHandler(this.numRotation_ValueChanged);
            this.numRotation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numRotation_KeyPress);
            // 
            // numPitch
            // 
            this.numPitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numPitch.Location = new System.Drawing.Point(157, 56);
            this.numPitch.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numPitch.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPitch.Name = "numPitch";
            this.numPitch.Size = new System.Drawing.Size(148, 20);
            this.numPitch.TabIndex = 26;
            this.numPitch.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numPitch.ValueChanged += new System.EventHandler(this.numPitch_ValueChanged);
            this.numPitch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numPitch_KeyPress);
            // 
            // lblRotation
            // 
            this.lblRotation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRotation.AutoSize = true;
            this.lblRotation.Location = new System.Drawing.Point(3, 79);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(74, 13);
            this.lblRotation.TabIndex = 27;
            this.lblRotation.Text = "Rotation (deg)";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(157, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Pitch (mm)";
            // 
            // numPathOffset
            // 
            this.numPathOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numPathOffset.Location = new System.Drawing.Point(3, 56);
            this.numPathOffset.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numPathOffset.Minimum = new decimal(new int[] {
            150,
            0,
            0,
            -2147483648});
            this.numPathOffset.Name = "numPathOffset";
            this.numPathOffset.Size = new System.Drawing.Size(148, 20);
            this.numPathOffset.TabIndex = 25;
            this.numPathOffset.ValueChanged += new System.EventHandler(this.numPathOffset_ValueChanged);
            this.numPathOffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numPathOffset_KeyPress);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(157, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Starting Corner";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Path Direction";
            // 
            // lblPathOffset
            // 
            this.lblPathOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPathOffset.AutoSize = true;
            this.lblPathOffset.Location = new System.Drawing.Point(3, 40);
            this.lblPathOffset.Name = "lblPathOffset";
            this.lblPathOffset.Size = new System.Drawing.Size(85, 13);
            this.lblPathOffset.TabIndex = 24;
            this.lblPathOffset.Text = "Path Offset (mm)";
            // 
            // cbCorner
            // 
            this.cbCorner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCorner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCorner.FormattingEnabled = true;
            this.cbCorner.Location = new System.Drawing.Point(157, 16);
            this.cbCorner.Name = "cbCorner";
            this.cbCorner.Size = new System.Drawing.Size(148, 21);
            this.cbCorner.TabIndex = 23;
            this.cbCorner.SelectedIndexChanged += new System.EventHandler(this.cbCorner_SelectedIndexChanged);
            this.cbCorner.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbCorner_KeyPress);
            // 
            // cbPathDirection
            // 
            this.cbPathDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPathDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPathDirection.FormattingEnabled = true;
            this.cbPathDirection.Location = new System.Drawing.Point(3, 16);
            this.cbPathDirection.Name = "cbPathDirection";
            this.cbPathDirection.Size = new System.Drawing.Size(148, 21);
            this.cbPathDirection.TabIndex = 21;
            this.cbPathDirection.SelectedIndexChanged += new System.EventHandler(this.cbPathDirection_SelectedIndexChanged);
            this.cbPathDirection.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPathDirection_KeyPress);
            // 
            // grbPaintingType
            // 
            this.grbPaintingType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.grbPaintingType, 2);
            this.grbPaintingType.Controls.Add(this.tblApplicatorType);
            this.grbPaintingType.Location = new System.Drawing.Point(3, 246);
            this.grbPaintingType.Name = "grbPaintingType";
            this.grbPaintingType.Size = new System.Drawing.Size(314, 43);
            this.grbPaintingType.TabIndex = 52;
            this.grbPaintingType.TabStop = false;
            this.grbPaintingType.Text = "Painting Type";
            // 
            // tblApplicatorType
            // 
            this.tblApplicatorType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblApplicatorType.ColumnCount = 2;
            this.tblApplicatorType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblApplicatorType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblApplicatorType.Controls.Add(this.rbSprayGun, 0, 0);
            this.tblApplicatorType.Controls.Add(this.rbBellApplicator, 1, 0);
            this.tblApplicatorType.Location = new System.Drawing.Point(6, 14);
            this.tblApplicatorType.Name = "tblApplicatorType";
            this.tblApplicatorType.RowCount = 2;
            this.tblApplicatorType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblApplicatorType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblApplicatorType.Size = new System.Drawing.Size(301, 25);
            this.tblApplicatorType.TabIndex = 2;
            // 
            // rbSprayGun
            // 
            this.rbSprayGun.AutoSize = true;
            this.rbSprayGun.Location = new System.Drawing.Point(3, 3);
            this.rbSprayGun.Name = "rbSprayGun";
            this.rbSprayGun.Size = new System.Drawing.Size(62, 17);
            this.rbSprayGun.TabIndex = 18;
            this.rbSprayGun.Text = "Regular";
            this.rbSprayGun.UseVisualStyleBackColor = true;
            this.rbSprayGun.CheckedChanged += new System.EventHandler(this.rbSprayGun_CheckedChanged);
            // 
            // rbBellApplicator
            // 
            this.rbBellApplicator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbBellApplicator.AutoSize = true;
            this.rbBellApplicator.Location = new System.Drawing.Point(153, 3);
            this.rbBellApplicator.Name = "rbBellApplicator";
            this.rbBellApplicator.Size = new System.Drawing.Size(145, 17);
            this.rbBellApplicator.TabIndex = 19;
            this.rbBellApplicator.Text = "Stay-On";
            this.rbBellApplicator.UseVisualStyleBackColor = true;
            this.rbBellApplicator.CheckedChanged += new System.EventHandler(this.rbBellApplicator_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.tblTool);
            this.groupBox1.Location = new System.Drawing.Point(3, 171);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(314, 69);
            this.groupBox1.TabIndex = 50;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Instruction Parameters";
            // 
            // tblTool
            // 
            this.tblTool.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblTool.ColumnCount = 2;
            this.tblTool.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblTool.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblTool.Controls.Add(this.label9, 0, 0);
            this.tblTool.Controls.Add(this.label8, 1, 0);
            this.tblTool.Controls.Add(this.cbWorkObject, 1, 1);
            this.tblTool.Controls.Add(this.cbTool, 0, 1);
            this.tblTool.Location = new System.Drawing.Point(5, 19);
            this.tblTool.Name = "tblTool";
            this.tblTool.RowCount = 3;
            this.tblTool.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblTool.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblTool.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblTool.Size = new System.Drawing.Size(302, 44);
            this.tblTool.TabIndex = 51;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(28, 13);
            this.label9.TabIndex = 10;
            this.label9.Text = "Tool";
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(154, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "WorkObject";
            // 
            // cbWorkObject
            // 
            this.cbWorkObject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWorkObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkObject.FormattingEnabled = true;
            this.cbWorkObject.Location = new System.Drawing.Point(154, 16);
            this.cbWorkObject.Name = "cbWorkObject";
            this.cbWorkObject.Size = new System.Drawing.Size(145, 21);
            this.cbWorkObject.TabIndex = 13;
            this.cbWorkObject.SelectedIndexChanged += new System.EventHandler(this.cbWorkObject_SelectedIndexChanged);
            this.cbWorkObject.Click += new System.EventHandler(this.cbWorkObject_Click);
            this.cbWorkObject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbWorkObject_KeyPress);
            // 
            // cbTool
            // 
            this.cbTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTool.FormattingEnabled = true;
            this.cbTool.Location = new System.Drawing.Point(3, 16);
            this.cbTool.Name = "cbTool";
            this.cbTool.Size = new System.Drawing.Size(145, 21);
            this.cbTool.TabIndex = 11;
            this.cbTool.SelectedIndexChanged += new System.EventHandler(this.cbTool_SelectedIndexChanged);
            this.cbTool.Click += new System.EventHandler(this.cbTool_Click);
            this.cbTool.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbTool_KeyPress);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.Controls.Add(this.btnHelp);
            this.panel2.Location = new System.Drawing.Point(3, 461);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(45, 35);
            this.panel2.TabIndex = 53;
            // 
            // btnHelp
            // 
            this.btnHelp.Image = Properties.Resources.help21;
            this.btnHelp.Location = new System.Drawing.Point(3, 3);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(32, 23);
            this.btnHelp.TabIndex = 32;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // tPanel1
            // 
            this.tPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.tPanel1.ColumnCount = 3;
            this.tPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel1.Controls.Add(this.btnClear, 0, 0);
            this.tPanel1.Controls.Add(this.btnClose, 2, 0);
            this.tPanel1.Controls.Add(this.btnGenerate, 1, 0);
            this.tPanel1.Location = new System.Drawing.Point(70, 461);
            this.tPanel1.Name = "tPanel1";
            this.tPanel1.RowCount = 1;
            this.tPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tPanel1.Size = new System.Drawing.Size(247, 35);
            this.tPanel1.TabIndex = 54;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Location = new System.Drawing.Point(3, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 31;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Location = new System.Drawing.Point(165, 3);
            this.btnClose.MaximumSize = new System.Drawing.Size(75, 23);
            this.btnClose.MinimumSize = new System.Drawing.Size(62, 23);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 30;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGenerate.AutoSize = true;
            this.btnGenerate.BackColor = System.Drawing.SystemColors.Control;
            this.btnGenerate.Location = new System.Drawing.Point(84, 3);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(75, 23);
            this.btnGenerate.TabIndex = 29;
            this.btnGenerate.Text = "Preview";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // AutoPaintStroke
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(300, 505);
            this.Controls.Add(this.panel1);
            this.Name = "AutoPaintStroke";
            this.Size = new System.Drawing.Size(326, 505);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GeneratePath_KeyPress);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.grbSelect.ResumeLayout(false);
            this.tplWorkpiece.ResumeLayout(false);
            this.tplWorkpiece.PerformLayout();
            this.grbCommon.ResumeLayout(false);
            this.tblPathParameters.ResumeLayout(false);
            this.tblPathParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPathOffset)).EndInit();
            this.grbPaintingType.ResumeLayout(false);
            this.tblApplicatorType.ResumeLayout(false);
            this.tblApplicatorType.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tblTool.ResumeLayout(false);
            this.tblTool.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tPanel1.ResumeLayout(false);
            this.tPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
