/*
 * Lets the user edit the speed, zone and tool arguments of one or more selected move instructions
 * at once, and lists the set brush instructions linked to a single selected instruction. The
 * constructor and RefreshUI both copy the selection and call InitializeParameters, which wraps
 * each instruction in a PaintMoveInstruction, resolves the paint task, fills the bound
 * Speed/Zone/Tool collections and preselects a combo value only when every instruction agrees.
 * Each combo SelectionChanged handler then writes the chosen value back to every wrapped
 * instruction and refreshes that instruction's node in the paint path browser. A
 * ProjectObjectChanged subscription pushes edits made elsewhere back into the combos, and the
 * remaining handlers move the robot to a target, show the tool at a target, or select a target or
 * set brush instruction from the associations list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Collections.ObjectModel;

using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Windows;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UCModifyInstruction.xaml
    /// </summary>
    /// 
    public partial class UCModifyInstruction : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Tracks whether the tool-at-target view is on; the toggle button flips it,
        /// cbTool_SelectionChanged re-reads it from the ribbon, and SetViewToolAtTarget sets it
        /// directly.
        /// </summary>
        private bool isToolAtTargetClicked;
        /// <summary>
        /// Private copy of the caller's selection, so later changes to the caller's list do not
        /// change which instructions this control edits.
        /// </summary>
        private List<RsMoveInstruction> selectedInstructions;
        /// <summary>
        /// Paint wrappers of the selected instructions that could be matched to a paint task; every
        /// combo handler writes to each entry here, not to selectedInstructions.
        /// </summary>
        private List<PaintMoveInstruction> paintMoveInstructions;
        /// <summary>
        /// Paint task resolved from the selected instructions; it supplies the speed, zone and tool
        /// symbol lists for the combos.
        /// </summary>
        private PaintTask pTask;

        /// <summary>
        /// The combo collections and styles are set up before InitializeParameters, because that
        /// method clears and fills the collections and sets the combo selections.
        /// </summary>
        public UCModifyInstruction(List<RsMoveInstruction> instructions)
        {
            InitializeComponent();
            // Binds the XAML to this control, so SpeedValues, ZoneValues, ToolValues, SetBrushData
            // and the two styles resolve as binding sources.
            this.DataContext = this;
            //get all instructions to modified
            this.selectedInstructions = new List<RsMoveInstruction>(instructions);

            // Created once and then cleared and refilled on every refresh, so the bindings keep
            // pointing at the same collection instances.
            SpeedValues = new ObservableCollection<string>();
            ZoneValues = new ObservableCollection<string>();
            ToolValues = new ObservableCollection<string>();

            // Both styles come from the control's resources; the as-cast leaves a field null if a
            // resource is not a Style.
            selectedStyle = FindResource("SelectedRefFrameStyle") as System.Windows.Style;
            unselectedStyle = FindResource("UnselectedRefFrameStyle") as System.Windows.Style;

            InitializeParameters();

            SetControlText();
        }

        public ObservableCollection<string> SpeedValues { get; set; }

        public ObservableCollection<string> ZoneValues { get; set; }

        public ObservableCollection<string> ToolValues { get; set; }

        /// <summary>
        /// Rows of the associations list: the instruction itself, its display text with a leading
        /// space, and its icon. The first row is always the move instruction's target.
        /// </summary>
        private ObservableCollection<Tuple<RsInstruction, string, ImageSource>> setBrushData = new ObservableCollection<Tuple<RsInstruction, string, ImageSource>>();
        public ObservableCollection<Tuple<RsInstruction, string, ImageSource>> SetBrushData
        {
            get
            {
                return setBrushData;
            }
            set
            {
                setBrushData = value;
            }
        }

        /// <summary>
        /// Replaced in the constructor by the resource styles; these initial values only apply if
        /// the property setters are used before that.
        /// </summary>
        private Style selectedStyle = new Style();
        private Style unselectedStyle = new Style();
        public Style SelectedStyle
        {
            get
            {
                return selectedStyle;
            }
            set
            {
                selectedStyle = value;
            }
        }
        public Style UnselectedStyle
        {
            get
            {
                return unselectedStyle;
            }
            set
            {
                unselectedStyle = value;
            }
        }

        /// <summary>
        /// Event handler for initialize user input controls
        /// </summary>
        private void InitializeParameters()
        {
            //collect all data from instructions and group in lists
            paintMoveInstructions = new List<PaintMoveInstruction>();
            // Only instructions whose parent is a path procedure are wrapped; any other
            // instruction is ignored.
            foreach (RsMoveInstruction instruction in selectedInstructions)
            {
                RsPathProcedure proc = instruction.Parent as RsPathProcedure;
                if (proc != null)
                {
                    // The procedure's parent is taken as the RAPID task, and its UniqueId is
                    // matched against the ID of each paint controller's first task.
                    RsTask task = instruction.Parent.Parent as RsTask;
                    if (PaintStation.Instance.Controllers != null && PaintStation.Instance.Controllers.Count > 0)
                    {
                        // Instructions whose task matches no paint controller's first task are
                        // skipped. The loop keeps the last match, so with several
                        // instructions pTask belongs to the last one resolved.
                        var pController = PaintStation.Instance.Controllers.FirstOrDefault(c => c.Tasks.First().ID == task.UniqueId);
                        if (pController == null)
                        {
                            continue;
                        }
                        pTask = pController.Tasks.First();
                    }
                    // pTask can still hold a value from an earlier instruction or an earlier
                    // refresh, so wrapping depends on any task having been resolved, not only the
                    // current one.
                    if (pTask != null)
                    {
                        // Looks up the paint path with the procedure's UniqueId; it is null when
                        // no procedure of the task matches.
                        PaintPath paintPath = pTask.GetAllProcedures().FirstOrDefault(p => p.ID == proc.UniqueId);
                        paintMoveInstructions.Add(new PaintMoveInstruction(instruction, paintPath));
                    }
                }
            }
            // Without a resolved paint task the combos, the selections and the associations list
            // are left unchanged.
            if (pTask == null)
            {
                return;
            }
            // The speed and zone lists hold the RAPID symbols of those data types from the task's
            // controller, and the tool list holds the task's tool data names.
            SpeedValues.Clear();
            Helper.GetRapidSymbols("speeddata", pTask.ParentController.Irc5Controller).ForEach(speed => SpeedValues.Add(speed));
            ZoneValues.Clear();
            Helper.GetRapidSymbols("zonedata", pTask.ParentController.Irc5Controller).ForEach(zone => ZoneValues.Add(zone));
            ToolValues.Clear();
            pTask.GetAllToolData().ForEach(tool => ToolValues.Add(tool));
            // initialize values
            List<string> speedData = new List<string>();
            paintMoveInstructions.ForEach(item => speedData.Add(item.GetSpeedArgumentValue()));
            // A combo is preselected only when all instructions share one value. For speeds v500,
            // v500 it shows v500; for v500, v1000 it is cleared, and the handler then returns on
            // the null selection and writes nothing.
            this.cbSpeed.SelectedItem = (speedData.Distinct().Count() == 1) ? speedData.First() : null;
            List<string> zoneData = new List<string>();
            paintMoveInstructions.ForEach(item => zoneData.Add(item.GetZoneArgumentValue()));
            this.cbZone.SelectedItem = (zoneData.Distinct().Count() == 1) ? zoneData.First() : null;
            List<string> toolData = new List<string>();
            paintMoveInstructions.ForEach(item => toolData.Add(item.ToolName));
            this.cbTool.SelectedItem = (toolData.Distinct().Count() == 1) ? toolData.First() : null;
            // Set any Peek/Pop Instructions associated to a MoveInstruction
            setBrushData.Clear();
            if (paintMoveInstructions.Count > 0)
            {
                // The station's active work object and tool follow the first instruction, so
                // target and tool views use that instruction's frame.
                Station.ActiveStation.ActiveTask.ActiveWorkObject = paintMoveInstructions[0].WorkObject;
                Station.ActiveStation.ActiveTask.ActiveTool = paintMoveInstructions[0].ToolData;
                // Removing the handler before adding it keeps one registration when RefreshUI runs
                // this method again.
                UnsubscribeEvents();
                SubscribeEvents();
                // Instruction name, work object and associations are only shown for a single
                // selection.
                if (paintMoveInstructions.Count == 1)
                {
                    ShowAssociatedSetBrushInstructions();
                    // Takes the first space-separated word of the instruction name (for example
                    // MoveL) and appends the target point name.
                    this.txtBlkInstructionName.Text = string.Format("{0} {1}",
                        paintMoveInstructions[0].Name.Split(' ')[0],
                        paintMoveInstructions[0].ToPointName);

                    var selectedInstruction = paintMoveInstructions[0].MoveInstruction;
                    if (selectedInstruction != null)
                    {
                        this.txtBlkWorkObject.Text = string.Format(ResManager.GetString("TXT_WORK_OBJECT_NAME"), paintMoveInstructions[0].WorkObject);
                        // For one instruction, pTask is set again from its own task, with the same
                        // first-task match as the loop above.
                        RsTask task = selectedInstruction.Parent.Parent as RsTask;
                        var controller = PaintStation.Instance.Controllers.Where(c => c.Tasks.First().ID == task.UniqueId).First();
                        pTask = controller.Tasks.First();
                    }
                }
                else
                {
                    // With several instructions, a generic text replaces the instruction name and
                    // the associations list stays empty.
                    this.txtBlkInstructionName.Text = ResManager.GetString("PROPERTIES_MULTIPLE_SELECTION");
                    setBrushData.Clear();
                }
            }
            // Uses the raw selection count, so an instruction that was skipped still affects
            // whether the expander is enabled.
            expAssociations.IsEnabled = selectedInstructions.Count == 1;
        }

        /// <summary>
        /// Loads .net bitmaps into an ImageSource for display
        /// </summary>
        /// <param name="bitmapImage"> the input bitmap image</param>
        /// <returns> the resulting input handle</returns>
        internal static System.Windows.Media.Imaging.BitmapSource GetImageSourceFromBitmap(Bitmap bitmapImage)
        {
            // GetHbitmap creates a GDI bitmap handle that the managed Bitmap does not own, so it
            // must be freed with DeleteObject.
            IntPtr hBitmap = bitmapImage.GetHbitmap();
            try
            {
                // Copies the pixels into a WPF BitmapSource sized to the source bitmap; after the
                // copy, the GDI handle is no longer needed.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(bitmapImage.Width, bitmapImage.Height));
            }
            finally
            {
                // Runs after the return value is built and also when the conversion throws, so the
                // GDI handle is freed in both cases.
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// gdi32 DeleteObject frees the handle made by GetHbitmap in GetImageSourceFromBitmap.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// This routine retrieves the first associated target point from the speeddata arg.
        /// It then determines if any Peek/Pop, associated set brush instructions are associated
        /// to it and displays the set brush instruction in the Associated Set Brush Cmd box.
        /// </summary>
        private void ShowAssociatedSetBrushInstructions()
        {

            // Rebuilt from scratch on every call, so the list holds only the first instruction's
            // current associations.
            setBrushData.Clear();
            //set 1st base move instruction
            setBrushData.Add(new Tuple<RsInstruction, string, ImageSource>(paintMoveInstructions.First().MoveInstruction, " " + paintMoveInstructions.First().ToPoint.DisplayName, GetImageSourceFromBitmap(DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.RibbonImages.Target)));
            //set associated setbrush instruction
            foreach (RsInstruction instruction in paintMoveInstructions.First().GetAllAssociatedSetBrushInstructions())
            {
              // Each associated set brush instruction gets the action icon; the leading space in
              // the text is why the click handlers compare trimmed names.
              setBrushData.Add(new Tuple<RsInstruction, string, ImageSource>(instruction, " " + instruction.DisplayName, GetImageSourceFromBitmap(DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.RibbonImages.RsActionInstruction)));
            }
        }

        /// <summary>
        /// Sets the localized texts of the controls and the background color.
        /// </summary>
        private void SetControlText()
        {
            // Header and label texts come from the resource manager by key, and the background
            // uses the host's color.
            this.expOptimizeParameters.Header = ResManager.GetString("OPTIMIZE_PARAMETERS_HEADER_TEXT");
            this.lblSpeed.Content = ResManager.GetString("SPEED_ARGUMENT_TEXT");
            this.lblZone.Content = ResManager.GetString("ZONE_ARGUMENT_TEXT");
            this.lblTool.Content = ResManager.GetString("TOOL_ARGUMENT_TEXT");
            this.expAssociations.Header = ResManager.GetString("ASSOCIATIONS_HEADER_TEXT");
            this.expVerify.Header = ResManager.GetString("HEADER_VIEW");
            this.Background = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Copies any System.Drawing image into a Bitmap first, because GetImageSourceFromBitmap
        /// needs a Bitmap for GetHbitmap.
        /// </summary>
        private static object GetImageSource(System.Drawing.Image controlImage)
        {
            //Create an ImageSource from iconImage ( bitmap )
            Bitmap bitmapImage = new Bitmap(controlImage);
            return GetImageSourceFromBitmap(bitmapImage);
        }

        /// <summary>
        /// Event handle for update the selected instructions
        /// </summary>
        /// <param name="selectedInstructions"> the list of new selected robot instruction. </param>
        internal void RefreshUI(List<RsMoveInstruction> selectedInstructions)
        {
            //get all instructions to modified
            this.selectedInstructions = new List<RsMoveInstruction>(selectedInstructions);
            // Rebuilds the wrappers, combo lists, selections and associations for the new
            // selection, and registers the change handler again.
            InitializeParameters();
        }

        private void cbSpeed_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null selection happens when the instructions disagree and the combo was
                // cleared; returning then keeps their differing values.
                if (cbSpeed.SelectedItem == null)
                {
                    return;
                }
                string speed = cbSpeed.SelectedItem.ToString();
                foreach (PaintMoveInstruction pi in paintMoveInstructions)
                {
                    RsInstructionArgument speedData = pi.GetSpeedDataInstArg();
                    // Values that already match, ignoring case, are skipped, so setting the combo
                    // from the instruction's own value causes no write and no browser refresh.
                    if ((speedData != null) && !speedData.Value.Equals(speed, StringComparison.InvariantCultureIgnoreCase))
                    {
                        speedData.Value = speed;
                        // Only nodes of instructions that actually changed are refreshed in the
                        // paint path browser.
                        UIManager.Instance.paintPathBrowser.UpdateBrowserNode(pi.MoveInstruction.UniqueId);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void cbZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cbZone.SelectedItem == null)
                {
                    return;
                }
                string zone = cbZone.SelectedItem.ToString();
                foreach (PaintMoveInstruction pi in paintMoveInstructions)
                {
                    RsInstructionArgument zoneData = pi.GetZoneDataInstArg();
                    if ((zoneData != null) && !zoneData.Value.Equals(zone, StringComparison.InvariantCultureIgnoreCase))
                    {
                        zoneData.Value = zone;
                        UIManager.Instance.paintPathBrowser.UpdateBrowserNode(pi.MoveInstruction.UniqueId);
                    }
                }
                // The associations list is rebuilt after the zone change, from the first wrapped
                // instruction.
                ShowAssociatedSetBrushInstructions();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void cbTool_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cbTool.SelectedItem == null)
                {
                    return;
                }
                string tool = cbTool.SelectedItem.ToString();
                foreach (PaintMoveInstruction pi in paintMoveInstructions)
                {
                    // Unlike speed and zone, the tool argument is read straight from the move
                    // instruction and is not checked for null.
                    if (!pi.MoveInstruction.GetToolArgument().Value.Equals(tool, StringComparison.InvariantCultureIgnoreCase))
                    {
                        pi.MoveInstruction.GetToolArgument().Value = tool;
                        UIManager.Instance.paintPathBrowser.UpdateBrowserNode(pi.MoveInstruction.UniqueId);
                    }
                }

                // Reads the ribbon popup for tool-at-target; if any of its buttons is checked, the
                // view is refreshed so it shows the newly chosen tool.
                CommandBarPopup viewToolAtTarget = CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");
                this.isToolAtTargetClicked = viewToolAtTarget.Controls.Any(control => (control as CommandBarButton).DefaultChecked);
                // The flag is overwritten from the ribbon state, so this handler leaves it in step
                // with the ribbon.
                if (isToolAtTargetClicked)
                {
                    ViewToolAtSelectedTarget(true);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// ProjectObjectChangedEventHandler
        /// Used to update the corresponding TCP values depending on the selected Instruction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            //it is our interest only to catch changes occuring in PaintLib as other updates results in unwanted updates of RTP
            if ( (e.ChangedObject.Parent != null) && (!e.ChangedObject.Parent.Name.StartsWith("PaintL", StringComparison.InvariantCultureIgnoreCase))) return;
            
            //if object has been changed and the object is of desired type
            if (e.ChangeType == ProjectObjectChangeType.AfterModify && e.ChangedObject is RsInstructionArgument)
            {
                var instructionArgument = e.ChangedObject as RsInstructionArgument;
                // Only changes to the selected instructions are shown, because each combo writes
                // its value back to every selected instruction.
                if (paintMoveInstructions == null || !paintMoveInstructions.Any(pi => object.ReferenceEquals(pi.MoveInstruction, instructionArgument.Parent))) return;
                // Argument names are compared case-sensitively; each match sets its combo, and
                // that combo's SelectionChanged handler writes the value to the selection.
                if (instructionArgument.Name.Equals("Tool", StringComparison.InvariantCulture))
                {
                    this.cbTool.SelectedItem = instructionArgument.Value;
                    return;
                }
                if (instructionArgument.Name.Equals("Zone", StringComparison.InvariantCulture))
                {
                    this.cbZone.SelectedItem = instructionArgument.Value;
                    return;
                }
                if (instructionArgument.Name.Equals("Speed", StringComparison.InvariantCulture))
                {
                    this.cbSpeed.SelectedItem = instructionArgument.Value;
                }
            }
        }

        /// <summary>
        /// Displays the tool at the selected target, if any
        /// </summary>
        private void ViewToolAtSelectedTarget(bool view)
        {
            // Without a chosen tool name there is nothing to look up, so the view is left as it
            // is.
            if (cbTool.SelectedItem == null)
            {
                return;
            }

            Station station = Project.ActiveProject as Station;
            if (station == null)
            {
                return;
            }

            // Collects attachments whose child is a robot arm, to find the robots whose tool data
            // can be shown.
            List<Attachment> attachments = station.Attachments.Where(att => (att.AttachmentChild is Mechanism) && (att.AttachmentChild as Mechanism).MechanismType == MechanismType.RobotArm).ToList();
            List<ToolInfo> toolInfos = new List<ToolInfo>();

            foreach (Attachment attachment in attachments)
            {
                // An attachment counts only when the parent's parent is a mechanism whose task is
                // the station's active task.
                Mechanism parent = attachment.AttachmentParent.Parent as Mechanism;
                if (parent != null)
                {
                    if (parent.Task.UniqueId == Station.ActiveStation.ActiveTask.UniqueId)
                    { 
                        // Found a Robot attached to this task
                        Mechanism robot = attachment.AttachmentChild as Mechanism;
                        if (robot != null)
                        { 
                            // Get tool datas from Robot
                            int count = 0;
                            // Each tool of the robot becomes a ToolInfo with its position in
                            // GetToolDataInfo, starting at 0.
                            foreach (ToolDataInfo toolinfo in robot.GetToolDataInfo().ToList())
                            {
                                ToolInfo t = new ToolInfo(robot, count, toolinfo.Name);
                                toolInfos.Add(t);
                                count++;
                            }
                        }
                    }
                }
            }
            // First checks the task's tool data declarations for the chosen name and makes that
            // tool the active tool.
            foreach(RsDataDeclaration dec in Station.ActiveStation.ActiveTask.FindDataDeclarationsByType(typeof(RsToolData)).ToList())
            {
                RsToolData tool = (RsToolData) dec;
                if (tool.Name != cbTool.SelectedItem.ToString())
                    continue;
                Station.ActiveStation.ActiveTask.ActiveTool = tool;
                // Check if tool is default tool
                if (tool.Frame.Matrix.AlmostEquals(new DRAVEVIO.Robotics.Math.Matrix4(new DRAVEVIO.Robotics.Math.Vector3(0, 0, 0), new DRAVEVIO.Robotics.Math.Quaternion(1, 0, 0, 0))))
                {
                    // Show TCP if selected tool is default tool
                    ViewToolAtTarget.Execute(null, false);
                    // A tool whose frame is the identity (zero offset, unit quaternion) is shown
                    // as the bare TCP with a null ToolInfo and false; the caller's view flag is
                    // not used then.
                    return;
                }
            }
            // Next, a robot tool with exactly the chosen name is shown, on or off according to the
            // view flag.
            if (toolInfos.Exists(item => item.Name == cbTool.SelectedItem.ToString()))
            {
                ViewToolAtTarget.Execute(toolInfos.First(item => item.Name == cbTool.SelectedItem.ToString()), view);
            }
            else
            {   
                // Try to get Tool from virtual TCP if virtual I/O exists
                if (Station.ActiveStation.IOSignals.Where(sig => sig.Name.StartsWith("zTCP_")).ToList().Count > 0)
                {
                    // The first zTCP_ signal whose value is 1 selects the tool; later signals are
                    // not checked.
                    foreach (IOSignal sig in Station.ActiveStation.IOSignals.Where(sig => sig.Name.StartsWith("zTCP_")).ToList())
                    {
                        if (sig.Value.ToString() == "1")
                        {
                            // The name must split on underscores into exactly two parts. For
                            // zTCP_2 the suffix is 2, and the first robot tool whose name ends
                            // with 2 is shown; otherwise the method returns.
                            string[] tcpValues = sig.Name.Split('_');
                            if (tcpValues.Length != 2 || !toolInfos.Exists(item => item.Name.EndsWith(tcpValues[1])))
                            {
                                return;
                            }
                            // Matches by suffix, so with several tools ending in the same text the
                            // first collected one is used.
                            ViewToolAtTarget.Execute(toolInfos.First(item => item.Name.EndsWith(tcpValues[1])), view);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle all of the subscribed events from UCModifyInstruction
        /// </summary>
        internal void SubscribeEvents()
        {
            // Static event: the handler stays registered until UnsubscribeEvents, which
            // InitializeParameters calls before each new registration.
            ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
        }

        /// <summary>
        /// Handle all of the unsubscribed events from UCModifyInstruction
        /// </summary>
        internal void UnsubscribeEvents()
        {
            ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
        }

       

        #region Event Handlers

        private async void btnRobotatTarget_Click(object sender, RoutedEventArgs e)
        {
            // The robot jumps to the first selected instruction, as ViewRobotAtTarget does on selection.
            if (selectedInstructions.Count > 0)
                await DRAVEVIO.Robotics.RobotStudio.ProcessPac.MoveToHelper.JumpToMoveAsync(selectedInstructions[0], System.Threading.CancellationToken.None, DRAVEVIO.Robotics.RobotStudio.ProcessPac.MoveToHelper.GetFastMoveToSpeedSetting(), false);
        }
                
        private void btnToolAtTarget_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the chosen tool shown at the selected targets.
            isToolAtTargetClicked = !isToolAtTargetClicked;
            ViewToolAtSelectedTarget(isToolAtTargetClicked);
        }
                
        private void btnModify_Click(object sender, RoutedEventArgs e)
        {
            // Only acts when the list's selected item is a Tuple of string and ImageSource; any
            // other item type makes the as-cast return null and nothing happens.
            var instruction = lstBoxInstructions.SelectedItem as Tuple<string, ImageSource>;
            if (instruction != null)
            {
                RsTarget movetTarget = paintMoveInstructions.First().ToPoint;
                // The list text has a leading space, so it is trimmed before being compared with
                // the target's display name.
                if (instruction.Item1.Trim() == movetTarget.DisplayName)
                {
                    Selection.SelectedObjects.Clear();
                    Selection.SelectedObjects.Add(movetTarget);
                }
                else
                {
                    // Otherwise the text is matched against the display names of the first
                    // instruction's set brush instructions.
                    var setBrushInstructions = paintMoveInstructions.First().GetAllAssociatedSetBrushInstructions();
                    if (setBrushInstructions != null)
                    {
                        foreach (RsInstruction setBrushInstruction in setBrushInstructions)
                        {
                            // Each match clears the selection and adds itself, so with equal
                            // display names the last one stays selected.
                            if ((setBrushInstruction as RsInstruction).DisplayName == instruction.Item1.Trim())
                            {
                                Selection.SelectedObjects.Clear();
                                Selection.SelectedObjects.Add(setBrushInstruction);
                            }
                        }
                    }
                }
                // After the station selection changes, the paint path browser is told to update
                // its target selection.
                UIManager.Instance.paintPathBrowser.SetTargetSelection();
            }
        }
       
        /// <summary>
        /// Kept empty; a change of list selection does nothing until a button or link is used.
        /// </summary>
        private void lstBoxInstructions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #endregion Event Handlers

        /// <summary>
        /// Lets outside code set the flag, so the next toggle starts from the right state.
        /// </summary>
        internal void SetViewToolAtTarget(bool set)
        {
            this.isToolAtTargetClicked = set;
        }

        private void Link_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            try
            {              
                System.Windows.Documents.Hyperlink hyperlink = sender as System.Windows.Documents.Hyperlink;
                // The link's Tag holds the row's RsInstruction; without it there is no row to
                // select.
                if (hyperlink.Tag == null)
                {
                    return;
                }

                RsInstruction selectedItem = hyperlink.Tag as RsInstruction;
                // Finds the row by UniqueId instead of by reference, then uses its display text
                // the same way btnModify_Click does.
                var itemFound = setBrushData.ToList().Find(x => x.Item1.UniqueId.Equals(selectedItem.UniqueId));
                if (itemFound == null)
                {
                    return;
                }
                RsTarget movetTarget = paintMoveInstructions.First().ToPoint;
                // The first row is the move target; trimming drops the leading space added when
                // the row was built.
                if (itemFound.Item2.Trim() == movetTarget.DisplayName)
                {
                    Selection.SelectedObjects.Clear();
                    Selection.SelectedObjects.Add(movetTarget);
                }
                else
                {
                    var setBrushInstructions = paintMoveInstructions.First().GetAllAssociatedSetBrushInstructions();
                    if (setBrushInstructions != null)
                    {
                        foreach (RsInstruction setBrushInstruction in setBrushInstructions)
                        {
                            if ((setBrushInstruction as RsInstruction).DisplayName == itemFound.Item2.Trim())
                            {
                                Selection.SelectedObjects.Clear();
                                Selection.SelectedObjects.Add(setBrushInstruction);
                            }
                        }
                    }
                }
                // Same ending as btnModify_Click: the browser updates its target selection once
                // the station selection has changed.
                UIManager.Instance.paintPathBrowser.SetTargetSelection();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
    }
}
