/*
 * Shows an editing pane for the arguments of the selected program instructions. Show empties the
 * pane and calls LoadControls, and it also runs when an instruction argument's attribute changes
 * while the pane holds no keyboard focus. LoadControls checks that the selection is one or more
 * instructions of one exact type, looks up their parameter description and adds a toggle or combo
 * box for each parameter the first instruction actually has. Combo box choices come from
 * GetSymbols and are cached in symbolDictionary until the instruction type or task changes or
 * ClearTypes runs. When an editor reports a change, PropertyPane_ArgumentValueChanged disables the
 * other parameters in the changed parameter's group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.GenericPropertyPane
{
    #region Enumerator
    internal enum DataType
    {
        None,
        num,
        @switch,
        mecunit,
        @bool,
        wobjData,
        pose,
        signaldo,
        signalao,
        signalgo,
        syncident,
        tasks,
        signaldi,
        dionum,
        speeddata,
        dnum,
        jointtarget,
        identno,
        zonedata,
        stoppointdata,
        tooldata,
        loaddata,
        robtarget,
        @string
    }
    #endregion

    public partial class PropertyPane : UserControl
    {
        #region Fileds
        /// <summary>
        /// Registered with no metadata, so the value is null until Clear sets it to an empty
        /// string; the header binds to it through the DataContext set in the constructor.
        /// </summary>
        public static readonly DependencyProperty InstructionNameProperty =
            DependencyProperty.Register("InstructionName", typeof(string), typeof(PropertyPane),
            null);

        public string InstructionName
        {
            get
            {
                return (string)GetValue(InstructionNameProperty);
            }
            set
            {
                SetValue(InstructionNameProperty, value);
            }
        }

        /// <summary>
        /// previousType and previousTask record the selection that filled symbolDictionary, so
        /// LoadControls can tell when the cached symbol lists no longer apply.
        /// </summary>
        private Type previousType;
        private object previousTask;
        private Dictionary<string, List<string>> symbolDictionary = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps parameter name to the editor built for it, so PropertyPane_ArgumentValueChanged can
        /// reach the sibling editors in a parameter group.
        /// </summary>
        private Dictionary<string, UserControl> controlsMap = new Dictionary<string, UserControl>();
        #endregion

        #region Constructor
        public PropertyPane()
        {
            InitializeComponent();
            // Setting the control as its own DataContext lets the XAML bind directly to
            // InstructionName.
            DataContext = this;
            txtNoSelection.Text = ResManager.GetString("TXT_NO_RELEVANT_SELECTION");
        }
        #endregion

        #region Event Methods

        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            // Only attribute changes on an instruction argument matter here; other project changes
            // leave the pane untouched.
            if (e.ChangeType == ProjectObjectChangeType.Attribute && e.ChangedObject is RsInstructionArgument )
            {
                // Skipping the rebuild while an editor holds keyboard focus keeps the control the
                // user is typing in from being destroyed by the change it just made.
                if (!IsFocusWithin()) Show();                
                RsInstruction instruction = e.ChangedObject.Parent as RsInstruction;
                // Move instructions are skipped because LoadControls builds their header from the
                // point arguments; for a single selected non-move instruction the header simply
                // follows its DisplayName.
                if (instruction != null && !(instruction is RsMoveInstruction) && Selection.SelectedObjects.Count == 1 && Selection.SelectedObjects.First() == instruction)
                    InstructionName = instruction.DisplayName;               
            }
        }

        /// <summary>
        /// Subscribes to event handlers.
        /// </summary>
        public void SubscribeToEvents()
        {
            Selection.SelectedObjects.ObjectAdded += SelectedObjects_ObjectAdded;
            Selection.SelectedObjects.ObjectRemoved += SelectedObjects_ObjectRemoved;
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
        }

        void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
        }

        public void Show()
        {
            try
            {
                // Unsubscribe and subscribe to avoid the multiple redraws.
                UnsubscribeToEvents();
                SubscribeToEvents();
                Clear();
                LoadControls();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        void SelectedObjects_ObjectRemoved(object sender, SelectionEventArgs e)
        {
        }
        #endregion

        #region Load controls

        /// <summary>
        /// Resets the pane to the no-selection state; LoadControls reverses the visibility only
        /// once the selection holds at least one instruction.
        /// </summary>
        private void Clear()
        {
            InstructionName = string.Empty;
            spPropertyPane.Visibility = Visibility.Collapsed;
            txtNoSelection.Visibility = Visibility.Visible;
            spPropertyPane.Children.Clear();
        }

        /// <summary>
        /// Load Property Pane contents.
        /// </summary>
        private void LoadControls()
        {
            if (Selection.SelectedObjects.Count == 0)
                return;
            // A selection with no instruction in it leaves the pane in the cleared, no-selection
            // state.
            if (Selection.SelectedObjects.OfType<RsInstruction>().Any() == false)
                return;
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                txtNoSelection.Visibility = Visibility.Collapsed;
                spPropertyPane.Visibility = Visibility.Visible;
                //get the first selected object's type
                Type type = Selection.SelectedObjects.First().GetType();
                // Every selected object must have exactly the first one's runtime type; on a mixed
                // selection the pane stays visible but empty, with an empty header.
                if (Selection.SelectedObjects.Count(selectedObject => selectedObject.GetType() == type) != Selection.SelectedObjects.Count)
                    return;
                RsInstruction firstInstruction = Selection.SelectedObjects.First() as RsInstruction;
                if (firstInstruction == null || firstInstruction.Parent == null)
                    return;
                controlsMap.Clear();
                // This cast holds because the type check and the null check above guarantee every
                // selected object has the same type as the first, which is an RsInstruction.
                List<RsInstruction> selectedInstructions = Selection.SelectedObjects.Cast<RsInstruction>().ToList();
                string displayname = firstInstruction.DisplayName;
                if (firstInstruction is RsMoveInstruction)
                {
                    RsMoveInstruction moveInstruction = firstInstruction as RsMoveInstruction;
                    // Example: if the name's first word is MoveL and the to-point value is p10,
                    // the header reads "MoveL p10"; if there is also a circle point p20, the
                    // second format replaces it with "MoveC p20 p10" (assuming that first word is
                    // MoveC).
                    if (moveInstruction.GetToPointArgument() != null)
                        displayname = string.Format("{0} {1}", firstInstruction.Name.Split(' ')[0], moveInstruction.GetToPointArgument().Value);
                    if (moveInstruction.GetCirPointArgument() != null)
                        displayname = string.Format("{0} {1} {2}", firstInstruction.Name.Split(' ')[0], moveInstruction.GetCirPointArgument().Value, moveInstruction.GetToPointArgument().Value);
                }
                InstructionName = selectedInstructions.Count == 1 ? displayname : ResManager.GetString("TXT_MULTIPLE_SELECTION");
                //Clear the symbol dictionary if the selected type or task changed
                if (previousType != type || previousTask != firstInstruction.Parent.Parent)
                    symbolDictionary = new Dictionary<string, List<string>>();
                RsInstructionDescription instructionDescription;
                // The description is looked up in the active station's active task by instruction
                // name; if nothing is found, no editors are added but the header still shows.
                if (Station.ActiveStation.ActiveTask.InstructionDescriptions.TryGetInstructionDescription(firstInstruction.Name, out instructionDescription))
                {
                    foreach (RsInstructionParameterGroup instructionParameterGroup in instructionDescription.InstructionParameterGroups)
                    {
                        foreach (RsInstructionParameter instructionParameter in instructionParameterGroup.InstructionParameters)
                        {
                            DataType parameterDataType = Helper.ConvertStringToEnum(instructionParameter.DataType);
                            UserControl control = null;
                            // Parameters the first instruction lacks get no editor and no
                            // controlsMap entry.
                            if (firstInstruction.InstructionArguments.Contains(instructionParameter.Name)) //this is to check if the project instruction has this argument
                            {
                                // Symbols are cached per data type and access mode, so two parameters of the same
                                // type and mode share one list, fetched only the first time it is needed.
                                string symbolKey = instructionParameter.DataType + "/" + instructionParameter.AccessMode;
                                if(!symbolDictionary.ContainsKey(symbolKey))
                                    symbolDictionary.Add(symbolKey, GetSymbols(instructionParameter.DataType, firstInstruction, instructionParameter.AccessMode));
                                // Only @switch gets a toggle, and its symbol list is still fetched
                                // and cached above. num, mecunit and all other types get the same
                                // combo box filled from the cached list.
                                switch (parameterDataType)
                                {
                                    case DataType.num:
                                    case DataType.mecunit:
                                        control = new UcComboBox(instructionParameter, selectedInstructions, true, symbolDictionary[symbolKey]) { };
                                        (control as UcComboBox).ArgumentValueChanged += PropertyPane_ArgumentValueChanged;
                                        break;
                                    case DataType.@switch:
                                        control = new UcToggle(instructionParameter, selectedInstructions) { };
                                        (control as UcToggle).ArgumentValueChanged += PropertyPane_ArgumentValueChanged;
                                        break;
                                    default:
                                        control = new UcComboBox(instructionParameter, selectedInstructions, true, symbolDictionary[symbolKey]) { };
                                        (control as UcComboBox).ArgumentValueChanged += PropertyPane_ArgumentValueChanged;
                                        break;
                                }
                                // Dictionary.Add throws on a repeated parameter name; the
                                // exception reaches Show's catch block and is logged, leaving the
                                // pane partly filled.
                                controlsMap.Add(instructionParameter.Name, control);
                                spPropertyPane.Children.Add(control);
                            }
                        }
                    }
                }
                // Stored only when the method reaches the end, so an early return keeps the cache
                // tied to the earlier type and task.
                previousType = type;
                previousTask = firstInstruction.Parent.Parent;
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions, so the wait
                // cursor never stays on.
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Get matching symbols from the active task.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private List<string> GetSymbols(string dataType, RsInstruction instruction, ParameterAccessMode paramAccessMode)
        {
            List<string> symbols = new List<string>();
            // The task is the instruction's grandparent; the tooldata and wobjdata branches read
            // its declarations without a null check, unlike the tasks and syncident branches.
            RsTask task = (instruction.Parent.Parent as RsTask);
            switch (dataType)
            {
                case "mecunit":
                    // Mechanical units come from the controller three levels up, and only units of
                    // type Tool are offered, by display name.
                    var cont = instruction.Parent.Parent.Parent as RsIrc5Controller;
                    if (cont != null)
                        symbols = cont.MechanicalUnits.Where(unit => unit.MechanicalUnitType == MechanicalUnitType.Tool).Select(mechUnit => mechUnit.DisplayName).ToList();
                    break;
                case "tooldata":
                    foreach (RsToolData tooldata in task.DataDeclarations.OfType<RsToolData>())
                    {
                        symbols.Add(tooldata.Name);
                    }
                    break;
                case "wobjdata":
                    foreach (RsWorkObject workObject in task.DataDeclarations.OfType<RsWorkObject>())
                    {
                        symbols.Add(workObject.Name);
                    }
                    break;
                case "tasks":
                    if (task != null)
                        foreach (RsGenericDataDeclaration gen in task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration)).Cast<RsGenericDataDeclaration>().Where(decl => decl.GetDimensions().Length == 1 && String.Compare(decl.DataType, "tasks", StringComparison.OrdinalIgnoreCase) == 0))
                        {
                            symbols.Add(gen.Name);
                        }
                    break;
                case "syncident":
                    if (task != null)
                        foreach (RsGenericDataDeclaration gen in task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration)).Cast<RsGenericDataDeclaration>().Where(decl => decl.GetDimensions().Length == 0 && String.Compare(decl.DataType, "syncident", StringComparison.OrdinalIgnoreCase) == 0))
                        {
                            symbols.Add(gen.Name);
                        }
                    break;
                default:
                    symbols = Helper.GetRapidSymbols(dataType, instruction);
                    if (dataType == "dionum")
                    {
                        if (!symbols.Contains("1")) symbols.Insert(0, "1");
                        // Insert at index 1 is always valid here, because the list already holds
                        // at least one entry, either an existing "1" or the one just inserted; the
                        // same holds for "FALSE" below.
                        if (!symbols.Contains("0")) symbols.Insert(1, "0");
                    }
                    // TRUE and FALSE are added only for InOut bool parameters.
                    if (dataType == "bool" && paramAccessMode == ParameterAccessMode.InOut)
                    {
                        if (!symbols.Contains("TRUE")) symbols.Insert(0, "TRUE");
                        if (!symbols.Contains("FALSE")) symbols.Insert(1, "FALSE");
                    }
                    break;
            }
            // Sorting reorders the literals inserted above, so their insert positions do not
            // survive in the returned list.
            symbols.Sort();
            return symbols;
        }

        /// <summary>
        /// Treats the parameters of one description group as mutually exclusive. Example: if a
        /// group holds switches A and B and A changes, B's toggle and B's argument are disabled and
        /// A's argument is enabled. Only the instruction that owns the changed argument is updated,
        /// even when several instructions are selected.
        /// </summary>
        void PropertyPane_ArgumentValueChanged(RsInstructionArgument instArgument)
        {
            if (instArgument == null)
                return;
            RsInstruction instruction = instArgument.Parent as RsInstruction;
            RsInstructionDescription description;
            if (Station.ActiveStation.ActiveTask.InstructionDescriptions.TryGetInstructionDescription(instruction.Name, out description))
            {
                foreach (RsInstructionParameterGroup paramGroup in description.InstructionParameterGroups)
                {
                    if (paramGroup.InstructionParameters.Any(param => param.Name == instArgument.Name))
                    {
                        foreach (RsInstructionParameter param in paramGroup.InstructionParameters)
                        {
                            if (param.Name != instArgument.Name)
                            {
                                if (controlsMap[param.Name] is UcToggle)
                                {
                                    (controlsMap[param.Name] as UcToggle).Enable = false;
                                    instruction.InstructionArguments[param.Name].Enabled = false;
                                }
                                else if (controlsMap[param.Name] is UcComboBox && (controlsMap[param.Name] as UcComboBox).ParamValue != "Disabled")
                                {
                                    (controlsMap[param.Name] as UcComboBox).ParamValue = "Disabled";
                                    instruction.InstructionArguments[param.Name].Value = "Disabled";
                                }
                            }
                        }
                    }
                }
            }
            // Runs even when no description or group is found, so the changed argument always ends
            // up enabled.
            instruction.InstructionArguments[instArgument.Name].Enabled = true;
        }

        #endregion
        #region Unsubsribe from events
        /// <summary>
        /// Removing handlers that were never added does nothing, which lets Show call this before
        /// every subscribe so each handler stays attached once.
        /// </summary>
        public void UnsubscribeToEvents()
        {
            Selection.SelectedObjects.ObjectAdded -= SelectedObjects_ObjectAdded;
            Selection.SelectedObjects.ObjectRemoved -= SelectedObjects_ObjectRemoved;
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
        }
        #endregion
        #region Clear variables
        /// <summary>
        /// Emptying the cache makes the next LoadControls fetch every symbol list again;
        /// previousTask is left as it is, which does not matter because the cache is already empty.
        /// </summary>
        public void ClearTypes()
        {
            previousType = null;
            symbolDictionary.Clear();
        }
        #endregion

        private bool IsFocusWithin()
        {
            // Checks only the generated editors, not the pane as a whole.
            return spPropertyPane.Children.Cast<UIElement>().Any(ui => ui.IsKeyboardFocusWithin );
        }
    }
}
