/*
 * These tests drive the add-in's editors and browser node menus the way a user would: through
 * ribbon commands, form fields and private event handlers reached by reflection. Each test then
 * checks what the job left behind, such as the procedure's instructions, a file written to disk or
 * an XML attribute of the station. They share static add-in state (browserWindow, ptsHandler, vfd,
 * brushEvents, moduleList, culture), so a test resets any of it it depends on before running its
 * command. Files and document windows a test changes are restored or closed in finally blocks.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;
using static P001JobTests;

/// <summary>Jobs of the 001 add-in's editors and node menus, each started from its handler behind the licence check.</summary>
[Collection("Station")]
public class P001EditorJobTests : System.IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so the add-in's open
    /// process state from one test never reaches the next.
    /// </summary>
    public void Dispose() => PaintAddin.CloseProcessPac();

    // The program "Door" reopened with a MoveL and an ActUnit ahead of its strokes, which the browser shows as support instructions.
    static Station OpenSupportProgram()
    {
        // The base program's mainDoor holds four instructions: SetBrush, PaintL, PaintL, SetBrush.
        // The two inserts below bring it to six.
        var station = OpenPaintProgram();
        var task = station.ActiveTask;
        var main = task.PathProcedures["mainDoor"];
        // Home is declared in module Door and placed in the active work object, so the MoveL
        // inserted below names a declared target.
        var target = new RsRobTarget { Name = "Home", ModuleName = "Door" };
        task.DataDeclarations.Add(target);
        task.Targets.Add(new RsTarget(task.ActiveWorkObject, target));
        main.Instructions.Insert(0, new RsMoveInstruction(task, "Move", "Default", MotionType.Linear, "wobj1", "Home", "tool1"));
        main.Instructions.Insert(1, new RsActionInstruction(task, "ActUnit", "Default"));
        // Closed as on station close, which also empties the browser's node index.
        PaintAddin.ClosePowerPac();
        // Reopening rebuilds the browser tree from the edited procedure, so the MoveL and ActUnit
        // now appear under a support node.
        return Open(station);
    }

    /// <summary>
    /// A new instruction lands directly after the picked one. MoveJ from the MoveL node (index 0)
    /// goes to 1. From the support node or its ActUnit (index 1), the new instruction goes to 2.
    /// </summary>
    [Theory]
    [InlineData("NodeMove", "MENU_INSERT_MOVE_J", 1, "MoveJ")]
    [InlineData("NodeSupportInstructions", "MENU_INSERT_MOVE_ABS_J", 2, "MoveAbsJ")]
    [InlineData("NodeAction", "MENU_INSERT_ACTION", 2, "ActUnit")]
    public void InsertFromTheSupportNodeMenusPutsTheInstructionAfterThePickedOne(string nodeType, string menu, int index, string name)
    {
        var main = OpenSupportProgram().ActiveTask.PathProcedures["mainDoor"];
        var support = Node<NodeSupportInstructions>(PaintAddin.browserWindow.ActiveTabView.Nodes);
        // Prepending the support node lets the support node itself be picked as well as its
        // children. First throws if no node of that type exists.
        var node = support.Nodes.Cast<TreeNode>().Prepend(support).First(n => n.GetType().Name == nodeType);
        // The right click that opens the node's menu selects it.
        PaintAddin.browserWindow.ActiveTabView.SelectNode(node);
        // cmd_Click is private. The menu item's Name chooses the command, just as clicking that
        // item would.
        node.GetType().GetMethod("cmd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(node, new object[] { new ToolStripMenuItem { Name = menu }, System.EventArgs.Empty });
        // Six instructions before the insert, plus the one inserted.
        Assert.Equal(7, main.Instructions.Count);
        Assert.Equal(name, main.Instructions[index].Name);
    }

    [Fact]
    public void MoveLFromAnEmptySupportNodeAboveTheFirstStrokeLeavesNoPlaceholder()
    {
        var main = OpenPaintProgram().ActiveTask.PathProcedures["mainDoor"];
        var tree = PaintAddin.browserWindow.ActiveTabView;
        tree.SelectedNode = Node<NodeStroke>(tree.Nodes);
        Run(TabPaintingDef.Rbn_InstructionGroup_ID, TabPaintingDef.Rbn_Instruction_SupportInst_Above_ID, TabPaintingDef.Rbn_Path_ID);
        // No instruction comes before the new support node, so its menu's MoveL anchors on a placeholder.
        var support = Node<NodeSupportInstructions>(tree.Nodes);
        support.GetType().GetMethod("cmd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(support, new object[] { new ToolStripMenuItem { Name = "MENU_INSERT_MOVE_L" }, System.EventArgs.Empty });
        // The MoveL is first and the four original instructions follow unchanged. A count of five
        // shows that no placeholder instruction was left in the procedure.
        Assert.Equal(new[] { "MoveL", "SetBrush", "PaintL", "PaintL", "SetBrush" }, main.Instructions.Select(i => i.Name));
    }

    // The host's tool window as the node menus walk it after an insert: on the first panel the move's create button and the
    // action's beside it; on the second the next target's name (seventh control of its first child) and, in its fourth, the Add button.
    static ToolWindow ShowToolControlWindow(string nextTarget)
    {
        // Holding makes a bare control with the given children in order, so the tree has exactly
        // the shape that CreateButton and AddButton index into.
        Control Holding(params Control[] children) { var control = new Control(); control.Controls.AddRange(children); return control; }
        // The TextBox is at index 6 among seven children, where the node menus read the next
        // target's name.
        var name = Holding(new Control(), new Control(), new Control(), new Control(), new Control(), new Control(), new TextBox { Text = nextTarget });
        // Shape: root, then one holder with two panels. The first panel holds the create button
        // and the action button. The second holds the name holder, two blank controls, and at
        // index 3 the holder of the Add button.
        var window = new ToolWindow("ToolControlWindow", Holding(Holding(Holding(new Button(), new Button()), Holding(name, new Control(), new Control(), Holding(new Button())))), "Create");
        // The window goes into the environment's window list before any cmd_Click, and the callers
        // close it in a finally block so it does not outlive the test.
        UIEnvironment.Windows.Add(window);
        return window;
    }

    /// <summary>
    /// Both casts throw if the tree built above is rearranged, so these paths must change together
    /// with ShowToolControlWindow.
    /// </summary>
    static Button CreateButton(ToolWindow window) => (Button)window.Control.Controls[0].Controls[0].Controls[0];
    static Button AddButton(ToolWindow window) => (Button)window.Control.Controls[0].Controls[1].Controls[3].Controls[0];

    /// <summary>
    /// Covers each node kind whose menu can start a MoveL insert: the support node, its MoveL and
    /// ActUnit children, and a PaintL node in a stroke.
    /// </summary>
    [Theory]
    [InlineData("NodeMove")]
    [InlineData("NodeAction")]
    [InlineData("NodePaintL")]
    [InlineData("NodeSupportInstructions")]
    public void TargetsAddedInAMoveInsertFromANodeMenuBecomeLocalToTheProceduresModule(string nodeType)
    {
        var task = OpenSupportProgram().ActiveTask;
        var tree = PaintAddin.browserWindow.ActiveTabView;
        var support = Node<NodeSupportInstructions>(tree.Nodes);
        // The PaintL node comes from the whole tree, not from the support node, so it is appended
        // to the candidates here.
        var node = support.Nodes.Cast<TreeNode>().Prepend(support).Append(Node<NodePaintL>(tree.Nodes)).First(n => n.GetType().Name == nodeType);
        tree.SelectNode(node);
        var window = ShowToolControlWindow("Target_20");
        try
        {
            node.GetType().GetMethod("cmd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(node, new object[] { new ToolStripMenuItem { Name = "MENU_INSERT_MOVE_L" }, System.EventArgs.Empty });
            // The window's Add button adds the target it names.
            var added = new RsRobTarget { Name = "Target_20" };
            // The target is declared before Add is clicked, standing for what the Add button would
            // declare for the name Target_20.
            task.DataDeclarations.Add(added);
            AddButton(window).PerformClick();
            CreateButton(window).PerformClick();
            // Local and module Door mean the target was moved into mainDoor's own module once
            // Create finished the insert.
            Assert.True(added.Local);
            Assert.Equal("Door", added.ModuleName);
        }
        finally { window.Close(); }
    }

    [Fact]
    public void CreatingAMoveLFromAnEmptySupportNodeAboveTheFirstStrokeKeepsTheProcedureWhole()
    {
        var main = OpenPaintProgram().ActiveTask.PathProcedures["mainDoor"];
        var tree = PaintAddin.browserWindow.ActiveTabView;
        // The first stroke is selected so that the ribbon command adds the support node above it.
        tree.SelectedNode = Node<NodeStroke>(tree.Nodes);
        Run(TabPaintingDef.Rbn_InstructionGroup_ID, TabPaintingDef.Rbn_Instruction_SupportInst_Above_ID, TabPaintingDef.Rbn_Path_ID);
        var window = ShowToolControlWindow("Target_20");
        try
        {
            var support = Node<NodeSupportInstructions>(tree.Nodes);
            support.GetType().GetMethod("cmd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(support, new object[] { new ToolStripMenuItem { Name = "MENU_INSERT_MOVE_L" }, System.EventArgs.Empty });
            CreateButton(window).PerformClick();
            // After Create, the procedure still holds the new MoveL followed by all four original
            // instructions, in order.
            Assert.Equal(new[] { "MoveL", "SetBrush", "PaintL", "PaintL", "SetBrush" }, main.Instructions.Select(i => i.Name));
        }
        finally { window.Close(); }
    }

    [Fact]
    public void SequenceCallFromTheSupportNodeOfAnEmptyProcedureIsItsOnlyInstruction()
    {
        var station = Open();
        NewProgram("Door");
        // An empty procedure gets a support node as its only child, as the conveyor sequences give it.
        var support = new NodeSupportInstructions { Text = "Support Instructions", UID = System.Guid.NewGuid().ToString() };
        Node<NodeProcedure>(PaintAddin.browserWindow.ActiveTabView.Nodes).Nodes.Add(support);
        // The ToolStripMenuItem constructor sets Text to "Clean", and that text names the sequence
        // the new instruction calls.
        support.GetType().GetMethod("Insert_Sequence_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(support, new object[] { new ToolStripMenuItem("Clean"), System.EventArgs.Empty });
        // The procedure began empty, so the call must be its sole instruction.
        Assert.Equal(new[] { "Clean" }, station.ActiveTask.PathProcedures["mainDoor"].Instructions.Select(i => i.Name));
    }

    [Fact]
    public void ModifyPaintLSetsTheSpeedAndZoneOfItsInstruction()
    {
        var main = OpenPaintProgram().ActiveTask.PathProcedures["mainDoor"];
        var node = Node<NodePaintL>(PaintAddin.browserWindow.ActiveTabView.Nodes);
        // The stroke's Modify menu puts the browser in modify mode; picking a PaintL then opens its editor.
        Helper.ModifyPaintStroke((PaintInstructionNode)node.Parent);
        PpBrowser.tnSelectedNode = null; // picked with the keyboard: no mouse-down on the tree
        PaintAddin.browserWindow.ActiveTabView.SelectedNode = node;
        var editor = PaintAddin.PropertiesToolWindow.SettingEditor;
        // Speed and zone are set on the editor's attribute object, not typed into its controls.
        var attributes = Field<ModifyPLAttributes>(editor, "MPSAObj");
        attributes.Speed = "v500";
        attributes.Zone = "z50";
        Field<Button>(editor, "btnApply").PerformClick();
        // Instruction 0 is SetBrush, so index 1 is the first PaintL. Only the speed and zone
        // arguments change: target Paint_10, tool1 and wobj1 keep their values.
        Assert.Equal(new[] { "Paint_10", "", "v500", "", "z50", "tool1", "wobj1" }, main.Instructions[1].InstructionArguments.Select(a => a.Value));
    }

    [Fact]
    public void BrushSpecificationSaveWritesTheEditedTable()
    {
        Open();
        Run(TabPaintingDef.Rbn_PaintCellGroup_ID, TabPaintingDef.Rbn_PaintCell_BrushSpecification_ID);
        // Single throws if an earlier test left a brush specification editor open, which is why
        // each test closes all paint document windows.
        var editor = PaintAddin.service.Documents.Select(d => d.Control).OfType<BrushSpecification>().Single();
        var file = Path.Combine(Field<string>(editor, "PIBFolder"), "BrushSpecification", "DefaultBrush.bs");
        // DefaultBrush.bs is shared with other tests, so its text is kept here and written back in
        // the finally block.
        var original = File.ReadAllText(file);
        try
        {
            // The Pitch of grid row 1 becomes 200.
            Field<DataGridView>(editor, "dgvBrushSpec").Rows[1].Cells["Pitch"].Value = 200;
            // The key typed into the cell, as its editing box passes it on.
            editor.GetType().GetMethod("TextboxNumeric_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, new KeyPressEventArgs('2') });
            Field<Button>(editor, "btn_Save").PerformClick();
            // The saved second line ends with the speed name v300, the new pitch 200, and then
            // 150.
            Assert.EndsWith(",v300,200,150", File.ReadAllLines(file)[1]);
        }
        finally
        {
            File.WriteAllText(file, original);
            PaintAddin.service.CloseAllPaintDocumentWindows();
        }
    }

    [Fact]
    public void BrushSpecificationLeavingASpeedCellKeepsTheEditToSave()
    {
        Open();
        Run(TabPaintingDef.Rbn_PaintCellGroup_ID, TabPaintingDef.Rbn_PaintCell_BrushSpecification_ID);
        var editor = PaintAddin.service.Documents.Select(d => d.Control).OfType<BrushSpecification>().Single();
        editor.GetType().GetMethod("TextboxNumeric_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, new KeyPressEventArgs('2') });
        // Focus leaves the TCP speed cell of row 1, whose value is a speed name.
        var leave = (DataGridViewCellValidatingEventArgs)System.Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { 3, 1, "v300" }, null);
        editor.GetType().GetMethod("dataGridView1_CellValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, leave });
        // Validating a speed name keeps the Save button enabled, so the digit typed earlier can
        // still be saved.
        Assert.True(Field<Button>(editor, "btn_Save").Enabled);
        PaintAddin.service.CloseAllPaintDocumentWindows();
    }

    [Fact]
    public void BrushTableNewEditAndSaveWritesTheTableFile()
    {
        Open();
        Run(TabPaintingDef.Rbn_BrushTableGroup_ID, TabPaintingDef.Rbn_BrushTable_Edit_ID);
        var editor = (BrushTable)PaintAddin.service.Documents.Single(d => d.Id == "PaintController_a").Control;
        // Backslashes become '/' so that the path also resolves where '/' is the only separator.
        var file = Path.Combine(Field<string>(editor, "defaultBrowseFolder").Replace('\\', '/'), "Table7.bt");
        try
        {
            // The handler is registered before bNew is clicked, because the New dialog is shown
            // modally from that click. Number 7 names the file Table7.bt.
            WhenShown<NewBrushTable>(form => { Field<NumericUpDown>(form, "_number").Value = 7; form.AcceptButton.PerformClick(); });
            Field<Button>(editor, "bNew").PerformClick();
            var grid = Field<DataGridView>(editor, "dgvBrushTable");
            grid.CurrentCell = grid.Rows[0].Cells["Atom"];
            // The value is entered through the editing control and committed with EndEdit, as
            // typing into the cell would.
            grid.BeginEdit(true);
            grid.EditingControl.Text = "250";
            grid.EndEdit();
            Field<Button>(editor, "btnSave").PerformClick();
            // One row is written: 250 in the Atom field and 0 in the other four.
            Assert.Equal("0,250,0,0,0", File.ReadAllText(file).Trim());
        }
        finally
        {
            // The new table is deleted so that a rerun starts without Table7.bt.
            File.Delete(file);
            PaintAddin.service.CloseAllPaintDocumentWindows();
        }
    }

    [Fact]
    public void TheVirtualApplicatorCalculationIsRefusedWithoutItsLicence()
    {
        Open();
        var table = new BrushTable(PaintAddin.RsControllerInformation);
        Assert.Equal("No License found", table.GetLicenseValidDate());
        // Without the licence the editor removes its calculation controls.
        Assert.Equal(BrushTable.VAlicense.Invalid, table.LicenseState);
        // A disposed button shows that the editor removed its calculate control.
        Assert.True(Field<Button>(table, "btnCalculate").IsDisposed);
    }

    // Opens the Paint Specification editor from its ribbon command and works it once shown.
    static void ShowPaintSpecification(System.Action<PaintSpecificationGUI> work)
    {
        // The virtual applicator service lists the paint groups the editor offers.
        using var service = new VAService.VAServer(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "VAService.xml"));
        // The add-in's service address now points to the local server, which must be running
        // before the editor asks it for the paint groups.
        DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.Settings.Default["DRAVEVIO_Robotics_Paint_RSPaintPP_com_dravevio_www101_VAService"] = service.Url;
        // The work is registered before Run because Run shows the editor. The using declaration
        // disposes the server when this method returns, so the work has to finish within Run.
        WhenShown(work);
        Run(TabPaintingDef.Rbn_PaintCellGroup_ID, TabPaintingDef.Rbn_PaintCell_PaintSpecification_ID);
    }

    [Fact]
    public void PaintSpecificationSaveStoresTheEditedSpecificationInTheStation()
    {
        var station = Open();
        ShowPaintSpecification(form =>
        {
            var row = Field<DataGridView>(form, "dgvPaintSpecification").Rows[0];
            // Picked from the groups the cell offers.
            row.Cells["Group"].Value = ((DataGridViewComboBoxCell)row.Cells["Group"]).Items.Cast<string>().Single(g => g == "Waterborne");
            row.Cells["NominalThickness"].Value = "30";
            // The digit typed into the thickness cell, as its editing box passes it on.
            form.GetType().GetMethod("TextboxNonPrecNumeric_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, new KeyPressEventArgs('0') });
            Field<Button>(form, "btnSave").PerformClick();
            form.Close();
        });
        // The specification is read back from the station attribute where Save stores it. Single
        // shows that exactly one specification was kept.
        var spec = new RetreivePaintSpecification().DeserializeObject((string)station.Attributes["PaintSpecification"]).ListPaintSpecification.Single();
        // RED is the name the specification already had; only the group and the thickness were
        // edited.
        Assert.Equal(("RED", "Waterborne", 30), (spec.PaintName, spec.PaintGroup, spec.PaintNominalThickness));
    }

    [Fact]
    public void PaintSpecificationSaveThatCannotReadAValueFailsAndKeepsTheSpecifications()
    {
        Open();
        // Starting from SUCCESS means that FAIL can only come from a save that actually ran.
        var result = PaintSpecificationGUI.SaveResult.SUCCESS;
        ShowPaintSpecification(form =>
        {
            var grid = Field<DataGridView>(form, "dgvPaintSpecification");
            // A separator typed alone as the viscosity, which the cell's key filter lets through.
            grid.Rows[0].Cells["ViscosityDIN4"].Value = ".";
            // Enter on the grid saves.
            Invoke(form, "dgvPaintSpecification_KeyPress", grid, new KeyPressEventArgs('\r'));
            result = form.Result;
            form.Close();
        });
        Assert.Equal(PaintSpecificationGUI.SaveResult.FAIL, result);
        // The one existing specification, named RED, survives the failed save.
        Assert.Equal("RED", PaintAddin.paintSpecificationObj.ListPaintSpecification.Single().PaintName);
    }

    [Fact]
    public void PaintSpecificationClosingOffersToSaveADigitTypedIntoADensity()
    {
        var station = Open();
        ShowPaintSpecification(form =>
        {
            // The last digit of "1.245" typed as the wet density, as its editing box passes it on.
            Field<DataGridView>(form, "dgvPaintSpecification").Rows[0].Cells["WetDensity"].Value = "1.245";
            // The sender holds the text as it was before the key ("1.24"), and the key adds the
            // last digit.
            Invoke(form, "TextboxPrecisionNumeric_KeyPress", new TextBox { Text = "1.24" }, new KeyPressEventArgs('5'));
            // The Yes answer is queued before Close so it answers the offer to save on closing.
            Answer(DialogResult.Yes);
            form.Close();
        });
        Assert.Equal(1.245, new RetreivePaintSpecification().DeserializeObject((string)station.Attributes["PaintSpecification"]).ListPaintSpecification.Single().PaintWetDensity);
    }

    // A comma-decimal thread culture, with the add-in's culture comma- or point-decimal.
    [Theory]
    [InlineData("de-DE", "1,25", "1,5", "50,83")]
    [InlineData("en-US", "1.25", "1.5", "50.83")]
    public void PaintSpecificationComputesTheSolidVolumeFromFractionalDensities(string culture, string wet, string dry, string volume)
    {
        Open();
        // The thread culture and the add-in culture are shared by the whole run, so both are saved
        // here and restored in the finally block.
        var (thread, addIn) = (System.Threading.Thread.CurrentThread.CurrentCulture, PaintAddin.culture);
        var shown = "";
        try
        {
            // The thread always uses comma decimals. Only the add-in culture changes between the
            // two cases, and the inputs are written in that culture's format.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            PaintAddin.culture = new System.Globalization.CultureInfo(culture);
            ShowPaintSpecification(form =>
            {
                var grid = Field<DataGridView>(form, "dgvPaintSpecification");
                (grid.Rows[0].Cells["WetDensity"].Value, grid.Rows[0].Cells["DryDensity"].Value, grid.Rows[0].Cells["SolidContentWeight"].Value) = (wet, dry, "61");
                // The volume is read after the current cell moves away from the edited cells.
                grid.CurrentCell = grid.Rows[0].Cells["ViscosityDIN4"];
                shown = (string)grid.Rows[0].Cells["SolidContentVolume"].Value;
                form.Close();
            });
        }
        finally { (System.Threading.Thread.CurrentThread.CurrentCulture, PaintAddin.culture) = (thread, addIn); }
        Assert.Equal(volume, shown);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void VirtualFluidDeviceReportSumsTheFluidOfTheSimulatedBrushEvents(bool afterARunWithOneBrushEvent)
    {
        Open();
        // The brush table of brush 8 is written for the test and deleted afterwards.
        var file = Path.Combine(PaintAddin.RsControllerInformation.BaseDirectory.Replace('\\', '/'), "IPS", "A1Brush", "Table8.bt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "300,0,120,0,0\n");
        try
        {
            // What the simulation leaves: program Door ran mainDoor with brush 1 on from 1 s to 3 s.
            PaintAddin.vfd = null; // a report of this station
            PaintAddin.brushEvents.Clear();
            // Or preDoor ran first with a single brush event, which must not hide mainDoor's row.
            if (afterARunWithOneBrushEvent)
                PaintAddin.brushEvents.Add(new BrushEvent("PaintController", 1, 0.5, "Door", "preDoor"));
            PaintAddin.brushEvents.Add(new BrushEvent("PaintController", 1, 1, "Door", "mainDoor"));
            PaintAddin.brushEvents.Add(new BrushEvent("PaintController", 0, 3, "Door", "mainDoor"));
            PaintAddin.moduleList.Clear();
            // The module list has to contain Door so that the report's combo box can select it.
            PaintAddin.moduleList.Add("Door");
            Run(TabPaintingDef.Rbn_ReportsGroup_ID, TabPaintingDef.Rbn_Reports_VirtualFluidDevice_ID);
            Field<ComboBox>(PaintAddin.vfd, "comboBox3").SelectedItem = "Door";
            // Assert.Single shows that preDoor's lone event added no row and did not take the
            // place of mainDoor's row.
            var row = Assert.Single(Field<DataGridView>(PaintAddin.vfd, "dataGridView1").Rows.Cast<DataGridViewRow>());
            // 2 s of brush 1 (300 ml/min fluid, 120 Nl/min air).
            Assert.Equal(new object[] { "mainDoor", 2.0, 0.0, 4.0, 0.0, 10.0 }, row.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void BrushSignalChangesArrivingInOneBatchAreAllRecorded()
    {
        var stream = Open().Irc5Controllers[0].InformationStream;
        PaintAddin.brushEvents.Clear();
        // The two signal changes (value 1 at 1 s, then 0 at 3 s) arrive in a single batch.
        var batch = new InformationStreamEventArgs(new object[] { new IOSignalChangeEvent("A1Brush", 1, 1), new IOSignalChangeEvent("A1Brush", 0, 3) });
        // Stream_EventsAvailable is a private static handler, so it is invoked by reflection with
        // the controller's stream as the sender.
        typeof(PaintAddin).GetMethod("Stream_EventsAvailable", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { stream, batch });
        // Both changes are recorded, in the order they arrived.
        Assert.Equal(new[] { (1, 1.0), (0, 3.0) }, PaintAddin.brushEvents.Cast<BrushEvent>().Select(b => (b.brushNo, b.timestamp)));
    }

    [Fact]
    public void PaintDepositionProfileIsKeptWithTheStation()
    {
        var station = Open();
        // Clearing ptsHandler makes the ribbon command build a new editor for this station.
        PaintAddin.ptsHandler = null; // an editor of this station
        Run(TabPaintingDef.Rbn_ProductionGroup_ID, TabPaintingDef.Rbn_Production_PaintDeposition_ID);
        Field<Button>(PaintAddin.ptsHandler, "btnAddProfile").PerformClick();
        // What the browser does when the station is saved.
        PaintAddin.ptsHandler.SaveProfileDataToStation();
        var profile = System.Xml.Linq.XElement.Parse((string)station.Attributes["PaintThicknessSimulation"]).Element("Profiles").Element("Profile");
        Assert.Equal("Profile_1", (string)profile.Element("ProfileName"));
        var map = profile.Element("ControllerProgramsBrushMap").Element("ControllerProgramsBrushMap");
        Assert.Equal(("PaintController", "DefaultBrush"), ((string)map.Element("ControllerName"), (string)map.Element("BrushName")));
        // A stored profile whose name has no number after an underscore does not stop the next one being added.
        station.Attributes["PaintThicknessSimulation"] = ((string)station.Attributes["PaintThicknessSimulation"]).Replace(">Profile_1<", ">Door<");
        PaintAddin.ptsHandler = null;
        Run(TabPaintingDef.Rbn_ProductionGroup_ID, TabPaintingDef.Rbn_Production_PaintDeposition_ID);
        Field<Button>(PaintAddin.ptsHandler, "btnAddProfile").PerformClick();
        PaintAddin.ptsHandler.SaveProfileDataToStation();
        // With Door holding no number, the next profile added is Profile_1 again, and it is stored
        // after Door.
        Assert.Equal(new[] { "Door", "Profile_1" }, System.Xml.Linq.XElement.Parse((string)station.Attributes["PaintThicknessSimulation"])
            .Element("Profiles").Elements("Profile").Select(p => (string)p.Element("ProfileName")));
    }
}
