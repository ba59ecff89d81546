/*
 * Tests the painting process pipeline on a box. NewBox builds a new active station holding one
 * solid box inside a group. The tests divide the box into face parts, split it by body, fit a
 * minimum bounding box with clipping planes, cut paint curves and points on a face, and build
 * paint paths from targets. The last test checks that the public entry points throw the licence
 * exception and leave the station unchanged. Tests share Project.ActiveProject and the active
 * graphic control, hence the Station collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using Xunit;
using BoundingBox = DRAVEVIO.Robotics.RobotStudioPaint.Process.BoundingBox;

[Collection("Station")]
public class P008ProcessTests
{
    // A 1 x 0.5 x 0.2 box in a group of a new active station; the part's frame is turned 20 degrees about Z and moved.
    static Part NewBox(out Station station)
    {
        station = new Station();
        Project.ActiveProject = station;
        // A graphic control is created only when none exists; later tests reuse it.
        if (GraphicControl.ActiveGraphicControl == null) new GraphicControl();
        var group = new GraphicComponentGroup { Name = "Workpiece" };
        station.GraphicComponents.Add(group);
        var part = new Part { Name = "Box" };
        part.Bodies.Add(Body.CreateSolidBox(Matrix4.Identity, new Vector3(1, 0.5, 0.2)));
        part.Transform.Matrix = new Matrix4(new Vector3(1, 2, 3), new Vector3(0, 0, Globals.DegToRad(20)));
        group.GraphicComponents.Add(part);
        return part;
    }

    [Fact]
    public void DividingABoxGivesItsFacesAsParts()
    {
        var box = NewBox(out _);
        // A filter size of 0 keeps all six faces. The counts are kept faces, then filtered faces.
        var results = PartSeparation.SeparatePart(new List<GraphicComponent> { box }, 0, false, CancellationToken.None, out var counts);
        Assert.Equal(ErrorCodes.Success, results.Single().ErrorCode);
        Assert.Equal(6, results[0].NewParts.Count);
        Assert.Equal(new[] { 6, 0 }, counts);
        // Each flat face is two triangles.
        Assert.All(results[0].NewParts, p => Assert.Equal(2, p.Mesh.GetInfo().NumberOfTriangles));
    }

    [Fact]
    public void DividingFiltersFacesSmallerThanTheFilterSize()
    {
        var box = NewBox(out _);
        var results = PartSeparation.SeparatePart(new List<GraphicComponent> { box }, 0.3, false, CancellationToken.None, out var counts);
        // Only the two 1 x 0.5 faces have two extents above 0.3.
        Assert.Equal(ErrorCodes.SubPartsFiltered, results.Single().ErrorCode);
        Assert.Equal(new[] { 2, 4 }, counts);
    }

    [Fact]
    public void SplitByBodyPutsThePiecesInTheirGroupWhereThePartWas()
    {
        var part = NewBox(out _);
        // A second body, a 0.5 cube at x = 2, gives the split two pieces.
        part.Bodies.Add(Body.CreateSolidBox(new Matrix4(new Vector3(2, 0, 0)), new Vector3(0.5, 0.5, 0.5)));
        // The part menu's Split by Body stops at 008's licence check as split by face does (P009JobTests); the steps behind it.
        DRAVEVIO.Robotics.RobotStudioPaint.UI.FrmSplitPartProgress.AddPieces(PartSeparation.SeparatePart(new List<GraphicComponent> { part }, SplitLevel.Body, CancellationToken.None, out _));
        // The pieces go into a new group inside the part's parent group and are named after the
        // part with _1 and _2. The original part is hidden, not removed.
        var pieces = ((GraphicComponentGroup)part.Parent).GraphicComponents.OfType<GraphicComponentGroup>().Single();
        Assert.Equal(new[] { "Box_1", "Box_2" }, pieces.GraphicComponents.Select(p => p.Name));
        Assert.False(part.Visible);
    }

    [Fact]
    public void MinimumBoundingBoxAndClippingPlanesOfABox()
    {
        var box = NewBox(out _);
        // The vertices are in world coordinates, so they include the part's 20° turn and its
        // offset.
        var vertices = new PaintMeshModel2(new List<ProjectObject> { box }).GetVerticesInWorld();
        // trans and ori give the fitted box's frame; min and max are its corners in that frame.
        BoundingBox.CalculateMinVolumeBoundingBox(vertices, out var trans, out var ori, out var min, out var max);
        Assert.True(min.AlmostEquals(new Vector3()));
        // The search stops at steps below 0.001 rad, so sizes are right to a few mm.
        Assert.True(max.Distance(new Vector3(1, 0.5, 0.2)) < 0.003 && System.Math.Abs(ori.z - Globals.DegToRad(20)) < 0.002);
        // Every vertex lies within 0 to max on x and z in the box frame, with 1e-9 of slack.
        Assert.All(BoundingBox.TranformVerticesToLocal(vertices, trans, ori), v => Assert.True(v.z > -1e-9 && v.z < max.z + 1e-9 && v.x > -1e-9 && v.x < max.x + 1e-9));

        // Three planes along x only.
        var planes = ClippingPlane.CalculateClippingPlane(trans, ori, min, max, new ClippingNumber(3, 0, 0));
        Assert.Equal(3, planes.Count);
        for (int k = 0; k < 3; k++)
            Assert.All(BoundingBox.TranformVerticesToLocal(planes[k], trans, ori), c => Assert.Equal((k + 1) * max.x / 4, c.x, 6));
    }

    [Fact]
    public void ClippingCurvesAndPaintPointsOnABoxFace()
    {
        var box = NewBox(out var station);
        // The 0.3 filter leaves the two large faces. NewParts[1] is the one whose paint points lie
        // at z = 3.2.
        var face = PartSeparation.SeparatePart(new List<GraphicComponent> { box }, 0.3, false, CancellationToken.None, out _)[0].NewParts[1];
        // Pitch 0.1 spaces the cutting planes; the trigger offsets extend each stroke past its
        // curve.
        var setting = new PaintTemplate { Pitch = 0.1, OffsetPath = 0.05, MinPointDistance = 0.05, OffsetTriggerOn = 0.02, OffsetTriggerOff = 0.02 };
        Assert.True(PartPartition.GenerateCurve(new List<ProjectObject> { face }, 0, setting, false));
        // Planes across the 1 m side at 0.05, 0.15 ... 0.95 cut the face into ten 0.5 m curves.
        var curves = CommonFunctions.RetrieveClippingCurves();
        Assert.Equal(10, curves.Count);
        Assert.All(curves, c => Assert.Equal(0.5, c.Sum(w => w.Length), 6));

        var points = PathGeneration.GeneratePoints(new PaintPanel { face }, PaintingType.AirHoleLine, setting, CancellationToken.None);
        // One entry per curve, each holding a single stroke.
        Assert.Equal(10, points.Count);
        var stroke = points[0].Single();
        Assert.Equal("AccelerationStarts TriggerOn", stroke[0].Attribute + " " + stroke[1].Attribute);
        Assert.Equal("TriggerOff DecelerationEnds", stroke[stroke.Count - 2].Attribute + " " + stroke[stroke.Count - 1].Attribute);
        Assert.All(stroke, p => Assert.Equal(3.2, p.Frame.Transform.Z, 6));
        // The spray runs 0.02 past both ends of the curve, with the tool's Z axis into the face.
        Assert.Equal(0.54, stroke[1].Frame.Transform.Translation.Distance(stroke[stroke.Count - 2].Frame.Transform.Translation), 6);
        Assert.True(stroke[1].Frame.Transform.Matrix.GetAxisVector(Axis.Z).AlmostEquals(new Vector3(0, 0, -1)));
    }

    [Fact]
    public void RapidPaintPathIsCreatedFromPoints()
    {
        NewBox(out var station);
        var task = new RsTask { Name = "T_ROB1" };
        var controller = new RsIrc5Controller { Name = "PaintController" };
        controller.Tasks.Add(task);
        station.Irc5Controllers.Add(controller);
        station.ActiveTask = task;
        var wobj = new RsWorkObject { Name = "wobj0" };
        task.DataDeclarations.Add(wobj);
        // PaintL is described with five parameters so the path builder can fill each of them.
        var paintL = new RsMoveInstructionDescription("PaintL", MotionType.Linear);
        paintL.InstructionParameterGroups.Add(new RsInstructionParameterGroup(new RsInstructionParameter("ToPoint", "robtarget"),
            new RsInstructionParameter("Speed", "speeddata"), new RsInstructionParameter("Zone", "zonedata"), new RsInstructionParameter("Tool", "tooldata"), new RsInstructionParameter("WObj", "wobjdata")));
        task.InstructionDescriptions.Add(paintL);
        var template = new RsInstructionTemplate { Name = "PaintL", MotionType = MotionType.Linear };
        template.ArgumentNames.AddRange(new[] { "ToPoint", "Speed", "Zone", "Tool", "WObj" });
        var paint = new RsProcessDefinition { Name = "Paint" };
        // The Default template maps linear motion to the PaintL instruction template.
        paint.ProcessTemplates.Add(new RsProcessTemplate { Name = "Default", Templates = { [MotionType.Linear] = template } });
        task.ProcessDefinitions.Add(paint);

        var targets = new List<RsRobTarget>();
        foreach (var p in new[] { new Vector3(0, 0, 0.2), new Vector3(0.5, 0, 0.2), new Vector3(1, 0, 0.2) })
        {
            // Each call picks the next free name as each previous target is declared: Paint_10,
            // Paint_20, Paint_30.
            var rt = new RsRobTarget { Name = task.GetValidRapidName("Paint", "_", 10), ModuleName = "Prog" };
            task.DataDeclarations.Add(rt);
            var t = new RsTarget(wobj, rt);
            task.Targets.Add(t);
            t.Transform.GlobalMatrix = new Matrix4(p);
            targets.Add(rt);
        }
        var path = CommonFunctions.CreatePath("Path_10", targets, "tool0", wobj, "Prog", "2", "1", new PaintTemplate(), task);

        Assert.Same(path, task.FindPathProcedureFromModuleScope("Path_10", "Prog"));
        Assert.Equal(new[] { "Paint_10", "Paint_20", "Paint_30" }, path.Instructions.Select(i => i.InstructionArguments["ToPoint"].Value));
        // A default PaintTemplate gives v800 and z100. Skip(1) drops the ToPoint argument.
        Assert.All(path.Instructions, i => Assert.Equal("PaintL v800 z100 tool0 wobj0", i.Name + " " + string.Join(" ", i.InstructionArguments.Skip(1).Select(a => a.Value))));
        Assert.Same(targets[1], CommonFunctions.GetTargetFromInstruction(path.Instructions[1]).RobTarget);
        // The point list's routine (PathGeneration.CreatePath) goes through the array overload: Module1, the first process definition's moves.
        task.InstructionDescriptions["MoveL"].InstructionParameterGroups.AddRange(paintL.InstructionParameterGroups);
        var routine = CommonFunctions.CreatePath("Path_20", targets.ToArray(), "tool0", "wobj0", new PaintTemplate());
        Assert.All(routine.Instructions, i => Assert.Equal("MoveL v800 z100 tool0 wobj0", i.Name + " " + string.Join(" ", i.InstructionArguments.Skip(1).Select(a => a.Value))));
    }

    [Fact]
    public void PublicCallsThrowTheLicenceExceptionOnTheRefusingHost()
    {
        var box = NewBox(out _);
        var e = Assert.Throws<PaintingPowerPacLicenseException>(() => PartProcess.DivideWorkpiece(new List<GraphicComponent> { box }, 0, false, out _));
        Assert.Equal("LICENSE_ID_PLACEHOLDER", e.Message);
        Assert.Throws<PaintingPowerPacLicenseException>(() => PartProcess.SplitWorkpiece(new List<ProjectObject> { box }, null));
        Assert.Throws<PaintingPowerPacLicenseException>(() => PathProcess.GenerateCurve(new List<ProjectObject> { box }, 0, new PaintTemplate(), false));
        Assert.Throws<PaintingPowerPacLicenseException>(() => PathProcess.CreatePath(new PaintPathPoints(), PaintingType.PaintL, new PaintTemplate()));
        Assert.Throws<PaintingPowerPacLicenseException>(() => PathProcess.TargetsScope);
        // The parent group still holds only the box, so the refused division added nothing.
        Assert.Single(((GraphicComponentGroup)box.Parent).GraphicComponents);
    }
}
