using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using Xunit;
using static P001JobTests;

/// <summary>Workpiece, panel and paint-stroke jobs of the 001 add-in, each started from its ribbon command or panel browser menu.</summary>
[Collection("Station")]
public class P001PanelJobTests : System.IDisposable
{
    readonly int logged = Logger.Messages.Count;
    public void Dispose() => PaintAddin.CloseProcessPac();

    static void Menu(string item) => Field<ToolStripMenuItem>(PaintAddin.ProcessedWorkpiecesBrowser, item).PerformClick();

    static void Select(PntPanel node)
    {
        PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView.SelectionList.Clear();
        PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView.SelectionList.Add(node);
    }

    // The example station's box made a workpiece (Select From Station) with panel Panel_1 holding its part (New Panel).
    internal static NodePanel BoxPanel(Station station)
    {
        Run(TabPaintingDef.Rbn_ImportGroup_ID, TabPaintingDef.Rbn_Import_SelectFromStation_ID, TabPaintingDef.Rbn_Panel_ID);
        Selection.SelectedObjects.Clear();
        Selection.SelectedObjects.Add(station.GraphicComponents["Box"]);
        Field<Button>(PaintAddin.PropertiesToolWindow.SettingEditor, "btnSeparatePart").PerformClick();
        var workpiece = NodeWorkpieces.Instance.Nodes.OfType<NodeWorkpiece>().Single();
        Select(workpiece);
        Menu("menuItem_NewPanel");
        // The part picked in the view.
        Selection.SelectedObjects.Clear();
        Selection.SelectedObjects.Add(BoxPart(station));
        Field<Button>(PaintAddin.PropertiesToolWindow.SettingEditor, "btnApply").PerformClick();
        var panel = workpiece.Nodes.OfType<NodePanel>().Single();
        Select(panel);
        return panel;
    }

    internal static Part BoxPart(Station station) => ((GraphicComponentGroup)station.GraphicComponents["Box"]).GraphicComponents.OfType<Part>().Single();

    // What the painting process library answers on the refusing host, logged by the handler during this test.
    void AssertRefusalLogged() =>
        Assert.Contains(Logger.Messages.Skip(logged), m => m.Text.StartsWith(Assert.Throws<PaintingPowerPacLicenseException>(() => PathProcess.TargetsScope).Message));

    [Fact]
    public void ImportWorkpieceMakesTheImportedPartAWorkpiece()
    {
        var station = Open();
        // The host's import of the file the user chooses, which the stand-in leaves to its caller.
        ExecutingCommandEventHandler import = (s, e) => { if (e.Control.Id == "FileImportGeometry") station.GraphicComponents.Add(new Part { Name = "Hood" }); };
        UIEnvironment.ExecutingCommand += import;
        try { Run(TabPaintingDef.Rbn_ImportGroup_ID, TabPaintingDef.Rbn_Import_BrowseWorkpiece_ID, TabPaintingDef.Rbn_Panel_ID); }
        finally { UIEnvironment.ExecutingCommand -= import; }
        var workpiece = Assert.Single(NodeWorkpieces.Instance.Nodes.OfType<NodeWorkpiece>());
        Assert.Same(station.GraphicComponents["Hood"], workpiece.Component);
    }

    [Fact]
    public void NewPanelTakesThePickedPartAndEditPanelRenamesIt()
    {
        var station = Open();
        var panel = BoxPanel(station);
        Assert.Equal("Panel_1", panel.Text);
        Assert.Same(BoxPart(station), Assert.Single(panel.PartCollection.Cast<PaintPart>()).RsPart);
        Menu("menuItem_EditPanel");
        Field<TextBox>(PaintAddin.PropertiesToolWindow.SettingEditor, "tbPanel").Text = "Roof";
        Field<Button>(PaintAddin.PropertiesToolWindow.SettingEditor, "btnApply").PerformClick();
        Assert.Equal("Roof", panel.Text);
        Assert.Contains("Roof", (string)station.GraphicComponents["Box"].Attributes["PanelInfo"]);
        // The workpiece's panel list, which paint deposition reads, keeps the part under the new name.
        Assert.Same(BoxPart(station), Assert.Single(((NodeWorkpiece)panel.Parent).PanelCollection["Roof"]).RsPart);
    }

    [Fact]
    public void PasteWorkpieceGivesTheCopyThePanelsOnItsOwnParts()
    {
        var station = Open();
        var panel = BoxPanel(station);
        Select((PntPanel)panel.Parent);
        Menu("menuItem_CopyWorkpiece");
        Menu("menuItem_PasteWorkpiece");
        var copy = NodeWorkpieces.Instance.Nodes.OfType<NodeWorkpiece>().Last();
        var part = ((GraphicComponentGroup)copy.Component).GraphicComponents.OfType<Part>().Single();
        Assert.Same(part, Assert.Single(Assert.Single(copy.Nodes.OfType<NodePanel>()).PartCollection).RsPart);
        Assert.Contains("Panel_1", (string)copy.Component.Attributes["PanelInfo"]);
    }

    [Fact]
    public void PanelsOfAStationWithStoredIdsLoadAfterAStationWithLiveIds()
    {
        var station = Open();
        BoxPanel(station);
        var box = station.GraphicComponents["Box"];
        var info = (string)box.Attributes["PanelInfo"];
        PaintAddin.CloseProcessPac();
        // Reopened in the same session, the stored ids are the objects' own.
        Open(station);
        PaintAddin.CloseProcessPac();
        // The same station saved and opened again: the ids come back as UniqueId attributes.
        var second = P001StartTests.NewStation();
        var part = (Part)second.GraphicComponents["Box"];
        second.GraphicComponents.Remove(part);
        var group = new GraphicComponentGroup { Name = "Box" };
        group.GraphicComponents.Add(part);
        second.GraphicComponents.Add(group);
        group.Attributes.Add("UniqueId", box.UniqueId);
        part.Attributes.Add("UniqueId", BoxPart(station).UniqueId);
        group.Attributes.Add("PanelInfo", info);
        Open(second);
        var workpiece = Assert.Single(NodeWorkpieces.Instance.Nodes.OfType<NodeWorkpiece>());
        Assert.Same(part, Assert.Single(Assert.Single(workpiece.Nodes.OfType<NodePanel>()).PartCollection).RsPart);
    }

    [Fact]
    public void FilterSizeOfATwoPartPanelInTheStationFusesItsPartsThere()
    {
        var station = Open();
        // The example station's box (x 1 to 1.5) and a second one (x 2 to 2.5), both directly in the station.
        var lid = new Part { Name = "Lid" };
        lid.Bodies.Add(Body.CreateSolidBox(new Matrix4(new Vector3(2, 0, 0)), new Vector3(0.5, 0.4, 0.3)));
        station.GraphicComponents.Add(lid);
        var panel = new NodePanel("Panel_1");
        panel.PartCollection.Add(new PaintPart((Part)station.GraphicComponents["Box"]));
        panel.PartCollection.Add(new PaintPart(lid));
        var size = panel.GetPanelFilterSize();
        Assert.Equal(1.5 * DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.DivideWorpiece.DefaultFilterSize / 100, size.x, 6);
        Assert.Same(station, Assert.Single(panel.PartCollection).RsPart.Parent);
    }

    [Fact]
    public void ExtractBodiesStopsAtTheLicenceCheckWithoutANewPanel()
    {
        var station = Open();
        var panel = BoxPanel(station);
        Run(TabPaintingDef.Rbn_ShapePanelGroup_ID, TabPaintingDef.Rbn_ShapePanel_ExtractBody_ID, TabPaintingDef.Rbn_Panel_ID);
        // The body picked in the view.
        Selection.SelectedObjects.Add(BoxPart(station).Bodies[0]);
        Answer(DialogResult.Yes);
        Field<Button>(PaintAddin.PropertiesToolWindow.SettingEditor, "btnExtractPart").PerformClick();
        AssertRefusalLogged();
        Assert.Single(panel.Parent.Nodes);
    }

    [Fact]
    public void CuttingPlanesPreviewStopsAtTheLicenceCheck()
    {
        var station = Open();
        BoxPanel(station);
        Run(TabPaintingDef.Rbn_ShapePanelGroup_ID, TabPaintingDef.Rbn_ShapePanel_CuttingPlanes_ID, TabPaintingDef.Rbn_Panel_ID);
        Assert.IsType<UCCuttingPlane>(PaintAddin.PropertiesToolWindow.SettingEditor);
        Field<Button>(PaintAddin.PropertiesToolWindow.SettingEditor, "btnApply").PerformClick();
        AssertRefusalLogged();
    }

    [Fact]
    public void ClosingCuttingPlanesGivesThePanelsPartItsColourBack()
    {
        var station = Open();
        BoxPanel(station);
        var colour = BoxPart(station).Color;
        Run(TabPaintingDef.Rbn_ShapePanelGroup_ID, TabPaintingDef.Rbn_ShapePanel_CuttingPlanes_ID, TabPaintingDef.Rbn_Panel_ID);
        Field<Button>(PaintAddin.PropertiesToolWindow.SettingEditor, "_btnClose").PerformClick();
        Assert.Equal(colour, BoxPart(station).Color);
    }

    [Fact]
    public void CuttingPlanesRotationSpinnerTurnsThePlaneByItsDegrees()
    {
        var station = Open();
        BoxPanel(station);
        Run(TabPaintingDef.Rbn_ShapePanelGroup_ID, TabPaintingDef.Rbn_ShapePanel_CuttingPlanes_ID, TabPaintingDef.Rbn_Panel_ID);
        // A plane as the preview makes it behind the licence check.
        var plane = new Part { Name = "Plane_1" };
        var planes = new GraphicComponentGroup { Name = "MeshModel_ClippingPlane" };
        planes.GraphicComponents.Add(plane);
        station.GraphicComponents.Add(planes);
        var ucPlanes = Field<UCPlanes>(PaintAddin.PropertiesToolWindow.SettingEditor, "ucPlanes1");
        // The click on the plane list, which fills it from the station with the first plane chosen.
        ucPlanes.GetType().GetMethod("cbSelectPlane_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ucPlanes, new object[] { null, System.EventArgs.Empty });
        Field<NumericUpDown>(ucPlanes, "numRotationX").Value = 90;
        Assert.Equal(System.Math.PI / 2, plane.Transform.RX, 6);
    }

    [Fact]
    public void ManualPaintStrokeOnTheClippingCurveGridAddsAStrokeWithItsEvents()
    {
        // Program Door: PaintL, SetBrush 1, PaintL | PaintL, SetBrush 0, PaintL; the new stroke follows the selected last one.
        var station = OpenPaintProgram(null, "1", null, null, "0", null);
        var view = PaintAddin.browserWindow.ActiveTabView;
        view.SelectionList.Add(Nodes<NodeStroke>(view.Nodes).Last());
        Run(TabPaintingDef.Rbn_ProgrammingGroup_ID, TabPaintingDef.Rbn_Programming_ManualPaintStroke_ID, TabPaintingDef.Rbn_Path_ID);
        var editor = PpBrowser.createPaintStrokeEditor;
        Field<ComboBox>(editor, "cbWorkObject").SelectedItem = "wobj1";
        var start = Field<Button>(editor, "btnFinish");
        start.PerformClick();
        // The grid over the box, as a guide for the picks.
        Field<Button>(editor, "btnCreateGrid").PerformClick();
        Selection.SelectedObjects.Clear();
        Selection.SelectedObjects.Add(station.GraphicComponents["Box"]);
        Field<Button>(PaintAddin.gridUI, "bCreateGrid").PerformClick();
        Assert.NotEmpty(((GraphicComponentGroup)station.GraphicComponents[RSNames.XClippingCurve]).GraphicComponents);
        // The user sets the view back to surface picking and picks two points on the box's top face.
        GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Surface;
        var top = ((Part)station.GraphicComponents["Box"]).Bodies[0].Faces[5];
        foreach (var point in new[] { new Vector3(1.1, 0.1, 0.3), new Vector3(1.4, 0.1, 0.3) })
            editor.GraphicPicker_GraphicPicker(null, new GraphicPickEventArgs(top, point));
        var zone = Field<string>(editor, "transportZoneData");
        start.PerformClick();
        Assert.Equal(new[] { "PaintL", "SetBrush", "SetBrush", "PaintL" }, station.ActiveTask.PathProcedures["mainDoor"].Instructions.Skip(6).Select(i => i.Name));
        // PaintL ToPoint, \ID, Speed, \T, Zone, Tool, WObj: the first move gets the transport zone, \T stays empty.
        var first = station.ActiveTask.PathProcedures["mainDoor"].Instructions[6].InstructionArguments;
        Assert.Equal(("", zone), (first["T"].Value, first["Zone"].Value));
        Assert.Equal(3, Nodes<NodeStroke>(view.Nodes).Count());
    }

    [Fact]
    public void UncheckingTheGridsReferenceBoxTakesItOutOfTheStation()
    {
        var station = OpenPaintProgram();
        var view = PaintAddin.browserWindow.ActiveTabView;
        view.SelectionList.Add(Nodes<NodeStroke>(view.Nodes).Last());
        Run(TabPaintingDef.Rbn_ProgrammingGroup_ID, TabPaintingDef.Rbn_Programming_ManualPaintStroke_ID, TabPaintingDef.Rbn_Path_ID);
        Field<Button>(PpBrowser.createPaintStrokeEditor, "btnCreateGrid").PerformClick();
        // A face of the box picked in part mode, then the reference box checked and unchecked.
        GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Part;
        Selection.SelectedObjects.Clear();
        Selection.SelectedObjects.Add(((Part)station.GraphicComponents["Box"]).Bodies[0].Faces[5]);
        var box = Field<CheckBox>(PaintAddin.gridUI, "cbRefenceBB");
        box.Checked = true;
        Assert.True(station.GraphicComponents.Contains("ReferenceBox"));
        box.Checked = false;
        Assert.False(station.GraphicComponents.Contains("ReferenceBox"));
    }

    [Fact]
    public void AutoPaintStrokeSelectsThePanelAndStopsAtTheLicenceCheckAndBehindItAppliesAPaintLPerPoint()
    {
        // The systems registry outlives CloseProcessPac: drop the entry of an earlier test's station.
        PaintSystemNode.RemoveSystem("PaintController");
        var station = OpenPaintProgram();
        BoxPanel(station);
        Run(TabPaintingDef.Rbn_ProgrammingGroup_ID, TabPaintingDef.Rbn_Programming_AutoPaintStroke_ID, TabPaintingDef.Rbn_Path_ID);
        var editor = PaintAddin.PropertiesToolWindow.SettingEditor;
        Field<Button>(editor, "btnGenerate").PerformClick();
        Assert.Contains(BoxPart(station), Selection.SelectedObjects.Cast<object>());
        AssertRefusalLogged();
        Assert.Empty(PaintAddin.currentProcedures);
        // The preview's steps behind 008's check (PathGeneration.CreatePaintPath reads the refused TargetsScope itself): the points of the
        // template that the click set up, a robtarget at each and 008's path through them, with the editor's work object and tool.
        var setting = PaintAddin.PpPreferences.Templates.PaintTemplatesList.Cast<PaintTemplate>().Single(t => t.PaintTemplateName == Field<ComboBox>(editor, "cbTemplate").Text);
        DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh.PartPartition.GenerateCurve(CommonFunctions.RetrievePartListFromSelection(), 0, setting, false);
        var points = PathGeneration.GeneratePoints(new PaintPanel((Collection<ProjectObject>)CommonFunctions.RetrievePartListFromSelection()), setting.PaintingType, setting, CancellationToken.None).SelectMany(p => p).SelectMany(s => s).ToList();
        var task = station.ActiveTask;
        var wobj = (RsWorkObject)Field<ComboBox>(editor, "cbWorkObject").SelectedItem;
        var targets = points.Select(p =>
        {
            var target = new RsRobTarget { Name = task.GetValidRapidName("Paint", "_", 10), ModuleName = "Door", Frame = { Matrix = p.Frame.Transform.Matrix } };
            task.DataDeclarations.Add(target);
            task.Targets.Add(new RsTarget(wobj, target));
            return target;
        }).ToList();
        PaintAddin.currentProcedures.Add(CommonFunctions.CreatePath("Panel_1", targets, Field<ComboBox>(editor, "cbTool").Text, wobj, "Door", "1", "0", setting, task));
        // The button now applies: the program's node gets the procedure with its stroke.
        Field<Button>(editor, "btnGenerate").PerformClick();
        var procedure = Field<PaintInstructionNode>(editor, "moduleNode").Nodes.OfType<NodeProcedure>().Single(n => n.Text == "Panel_1");
        var stroke = Assert.Single(procedure.Nodes.OfType<NodeStroke>());
        Assert.Equal(targets.Select(t => "PaintL " + t.Name), stroke.Nodes.OfType<NodePaintL>().Select(n => n.Text));
    }
}
