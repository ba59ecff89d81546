/*
 * Exercises the process path helpers on a small in-memory station. NewTask builds a station with
 * one controller, one task and a six-joint robot at zero. AddMoveAbsJ and AddMoveL append joint or
 * linear moves to the task's active path procedure, together with the target data they name. Each
 * test then covers one area: undo grouping, joint and linear interpolation, move-to animation,
 * stepped jumps, instruction types kept on targets, process name checks, process path extraction
 * and configuration ordering. The tests set the shared static Project.ActiveProject, so the class
 * belongs to the Station collection, which keeps xUnit from running it in parallel with the other
 * classes there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Xunit;

[Collection("Station")]
public class P004ProcessPacTests
{
    // A station with one task whose robot is a six-axis arm at its zero pose, tool0, wobj0 and an empty path.
    static RsTask NewTask(out Mechanism robot)
    {
        var station = new Station();
        // The station is made active before anything is added, so lookups through
        // Project.ActiveProject see this station and not one left by an earlier test.
        Project.ActiveProject = station;
        var controller = new RsIrc5Controller { Name = "IRC5_1" };
        station.Irc5Controllers.Add(controller);
        var task = new RsTask { Name = "T_ROB1" };
        controller.Tasks.Add(task);
        robot = new Mechanism { Name = "Robot", MechanismType = MechanismType.Robot };
        // A quarter turn, used for the joint offsets below.
        double r = Math.PI / 2;
        // Six rotational joints, each limited to −π to π. Each offset is built from a translation
        // and, for all but the first and third joint, a quarter turn about one axis.
        foreach (var offset in new[] { Matrix4.Identity, new Matrix4(new Vector3(0.1, 0, 0.4), new Vector3(-r, 0, 0)), new Matrix4(new Vector3(0, -0.5, 0)),
            new Matrix4(new Vector3(0.1, 0, 0), new Vector3(0, r, 0)), new Matrix4(new Vector3(0, 0, 0.4), new Vector3(0, -r, 0)), new Matrix4(new Vector3(0.1, 0, 0), new Vector3(0, r, 0)) })
            robot.Joints.Add(new MechanismJoint(JointType.RotationalJoint, offset, -Math.PI, Math.PI));
        station.GraphicComponents.Add(robot);
        task.Mechanism = robot;
        task.ActiveTool = new RsToolData { Name = "tool0" };
        task.ActiveWorkObject = new RsWorkObject { Name = "wobj0" };
        // The tool and work object are both made active and declared in the task, so moves and
        // targets that refer to them by name can find them.
        task.DataDeclarations.Add(task.ActiveTool);
        task.DataDeclarations.Add(task.ActiveWorkObject);
        // The helpers below append every move to this procedure, in call order.
        task.ActivePathProcedure = new RsPathProcedure("Path_10");
        task.PathProcedures.Add(task.ActivePathProcedure);
        return task;
    }

    /// <summary>
    /// Declares a joint target holding the given axis values (in degrees) and appends a joint move
    /// whose ToJointPos argument names it. The move refers to the target only by that name, so both
    /// must use the same string.
    /// </summary>
    static RsMoveInstruction AddMoveAbsJ(RsTask task, string name, params double[] degrees)
    {
        task.DataDeclarations.Add(new RsJointTarget { Name = name, RobotAxes = new RobotAxisValues(degrees) });
        var mv = new RsMoveInstruction { Name = "MoveAbsJ", MotionType = MotionType.Joint };
        mv.InstructionArguments.Add(new RsInstructionArgument("ToJointPos", name));
        task.ActivePathProcedure.Instructions.Add(mv);
        return mv;
    }

    /// <summary>
    /// Declares a robtarget, wraps it in a target on the active work object at the given position
    /// with no rotation, and appends a linear move whose ToPoint argument names it.
    /// </summary>
    static RsMoveInstruction AddMoveL(RsTask task, string name, Vector3 position)
    {
        var rt = new RsRobTarget { Name = name };
        task.DataDeclarations.Add(rt);
        task.Targets.Add(new RsTarget(task.ActiveWorkObject, rt));
        // Last() is the target just added, so the position goes onto this move's target.
        task.Targets.Last().Transform.Matrix = new Matrix4(position);
        var mv = new RsMoveInstruction { Name = "MoveL", MotionType = MotionType.Linear };
        mv.InstructionArguments.Add(new RsInstructionArgument("ToPoint", name));
        task.ActivePathProcedure.Instructions.Add(mv);
        return mv;
    }

    /// <summary>
    /// Converts degree lists to radians, which is how joint values are set and compared.
    /// </summary>
    static double[] Rad(params double[] degrees) => degrees.Select(Globals.DegToRad).ToArray();

    [Fact]
    public void UndoStepGroupsItsEditsAndAFailingStepRollsBack()
    {
        var task = NewTask(out var robot);
        var mv = AddMoveL(task, "p10", new Vector3(0.6, 0, 0.6));
        var target = mv.GetToRobTarget();
        // Counted first, so the assertions hold whatever steps earlier tests left behind.
        int steps = Project.UndoContext.UndoStepCount;

        // Both edits fall into one named step, so a single undo restores both the target's status
        // and the robot's joint values.
        ProcessPacHelper.WithUndo("Mark", () =>
        {
            MoveToHelper.SetAllTargetsConfigurationStatus(mv, ConfigurationStatus.CouldNotSolve);
            robot.SetJointValuesAsync(Rad(10, 0, 0, 0, 0, 0)).Wait();
        });
        Assert.Equal(steps + 1, Project.UndoContext.UndoStepCount);
        Assert.Equal("Mark", Project.UndoContext.NextUndoStepName);
        Project.UndoContext.Undo();
        Assert.Equal(ConfigurationStatus.NotVerified, target.ConfigurationStatus);
        // An all-zero array of six is the robot's starting pose.
        Assert.Equal(new double[6], robot.GetJointValues());

        // A throwing action lets its exception out. The partial status edit is rolled back, no
        // step is added and the undo context is left closed.
        Assert.Throws<InvalidOperationException>(() => ProcessPacHelper.WithUndo("Fail", () =>
        {
            MoveToHelper.SetAllTargetsConfigurationStatus(mv, ConfigurationStatus.Solved);
            throw new InvalidOperationException();
        }));
        Assert.Equal(ConfigurationStatus.NotVerified, target.ConfigurationStatus);
        Assert.Equal(steps, Project.UndoContext.UndoStepCount);
        Assert.False(Project.UndoContext.IsInUndoStep);
    }

    [Fact]
    public async Task JointPathIsInterpolatedBetweenTwoJointTargets()
    {
        var task = NewTask(out var robot);
        var start = AddMoveAbsJ(task, "jStart", 0, 0, 0, 0, 0, 0);
        var end = AddMoveAbsJ(task, "jEnd", 90, -30, 30, 0, 60, 0);

        var segment = await end.GetAnimatedJointMove(start);
        Assert.True(segment.StartPointReachable && segment.EndPointReachable);
        // MechanismList is keyed by mechanism. The robot's entry holds just the start and end
        // joint vectors.
        var robotPath = segment.MechanismList.Single(kvp => kvp.Key == robot);
        Assert.Equal(2, robotPath.Value.Count);
        // Halfway between the two targets: for example 90° becomes 45°, −30° becomes −15° and 60°
        // becomes 30°, compared to 9 decimals.
        var middle = MathHelper.InterpolateJointValuePair(robotPath, 0.5);
        Assert.All(middle.Zip(Rad(45, -15, 15, 0, 30, 0), (a, b) => a - b), d => Assert.Equal(0, d, 9));

        // Increments of at most 4 degrees, from exactly the start to exactly the end.
        var moves = MoveToHelper.GetInterpolatedJointMove(Rad(0, 0, 0, 0, 0, 0), Rad(90, -30, 30, 0, 60, 0), Globals.DegToRad(4));
        Assert.Equal(Rad(0, 0, 0, 0, 0, 0), moves.First().JointValues);
        Assert.All(moves.Last().JointValues.Zip(Rad(90, -30, 30, 0, 60, 0), (a, b) => a - b), d => Assert.Equal(0, d, 9));
        // Each consecutive pair differs by at most 4° on every axis, with 1e-12 of slack for
        // rounding.
        for (int i = 1; i < moves.Length; i++)
            Assert.True(moves[i].JointValues.Zip(moves[i - 1].JointValues, (a, b) => Math.Abs(a - b)).Max() <= Globals.DegToRad(4) + 1e-12);
    }

    [Fact]
    public async Task MoveToAnimatesTheRobotToTheJointTarget()
    {
        var task = NewTask(out var robot);
        AddMoveAbsJ(task, "jStart", 0, 0, 0, 0, 0, 0);
        var end = AddMoveAbsJ(task, "jEnd", 45, -20, 20, 10, 30, 0);

        // Moves the robot from its zero pose to jEnd. Afterwards the robot holds the target's
        // joint values, and the result's end configuration matches the robot's own.
        var result = await MoveToHelper.MoveToInstruction(end, CancellationToken.None, 10, false);
        Assert.True(result.Complete);
        Assert.Equal(MotionType.Joint, result.MoveToResultEnd.MotionType);
        Assert.All(robot.GetJointValues().Zip(Rad(45, -20, 20, 10, 30, 0), (a, b) => a - b), d => Assert.Equal(0, d, 9));
        Assert.Equal(robot.GetConfiguration(), result.MoveToResultEnd.ConfigData);
    }

    [Fact]
    public async Task MoveToFollowsTheLineBetweenTwoTargets()
    {
        var task = NewTask(out var robot);
        var jStart = Rad(0, 10, 0, 0, 30, 0);
        // Both targets start at the origin and are then placed at forward-kinematics poses, so
        // both can be reached.
        var start = AddMoveL(task, "p10", new Vector3());
        var end = AddMoveL(task, "p20", new Vector3());
        start.GetToTarget().Transform.Matrix = robot.CalculateForwardKinematics(jStart, out _);
        end.GetToTarget().Transform.Matrix = robot.CalculateForwardKinematics(Rad(20, 20, -10, 0, 20, 0), out _);
        // Only the start target gets a configuration; the end is solved from an empty
        // ConfigurationData.
        start.GetToRobTarget().ConfigurationData = robot.GetConfiguration(jStart);

        var segment = await end.GetAnimationLinCircPathSegment(start, new ConfigurationData(), true);
        // More than two samples means poses between the end points were produced.
        Assert.True(segment.SegmentComplete && segment.ValueCount > 2);
        // Every sampled pose of the tool lies on the straight line from p10 to p20.
        Vector3 a = start.GetToTarget().Transform.GlobalMatrix.Translation, b = end.GetToTarget().Transform.GlobalMatrix.Translation;
        foreach (var jv in segment.MechanismList[robot])
        {
            var p = robot.CalculateForwardKinematics(jv, out _).Translation;
            // The distance from p to the line through a and b is |(p − a) × (b − a)| / |b − a|,
            // and must stay under 1e-4.
            Assert.True((p - a).Cross(b - a).Length() / (b - a).Length() < 1e-4);
        }

        var result = await MoveToHelper.MoveToInstruction(end, CancellationToken.None, 10, false);
        Assert.True(result.Complete);
        Assert.True(robot.CalculateForwardKinematics(robot.GetJointValues(), out _).AlmostEquals(end.GetToTarget().Transform.GlobalMatrix));
        // After the move, the end target's configuration is marked Solved.
        Assert.Equal(ConfigurationStatus.Solved, end.GetToRobTarget().ConfigurationStatus);
    }

    [Fact]
    public async Task JumpToMoveStepsAndRecordsEachIncrement()
    {
        var task = NewTask(out var robot);
        var end = AddMoveAbsJ(task, "jEnd", 40, 0, 0, 0, 20, 0);
        // The recorder's step list is static and only grows, so only the steps after this count
        // belong to this move.
        int recorded = MoveToSegmentRecorder.Steps.Count;

        var result = await end.JumpToMoveAsync(CancellationToken.None, new IncMoveToSpeedSetting(5), false);
        Assert.True(result.Complete);
        Assert.All(robot.GetJointValues().Zip(Rad(40, 0, 0, 0, 20, 0), (a, b) => a - b), d => Assert.Equal(0, d, 9));
        // 40 degrees in steps of at most 5 degrees: 9 increments after the start.
        var steps = MoveToSegmentRecorder.Steps.Skip(recorded).Select(s => s.MechanismSteps.Single().JointValues).ToList();
        Assert.Equal(10, steps.Count);
        // Each recorded step names the mechanism it moved.
        Assert.Equal("Robot", MoveToSegmentRecorder.Steps.Last().MechanismSteps.Single().MechanismName);
    }

    [Fact]
    public void InstructionTypeIsKeptOnTheTargetAndSharedByItsMoves()
    {
        var task = NewTask(out _);
        var first = AddMoveL(task, "p10", new Vector3(0.6, 0, 0.6));
        var second = AddMoveL(task, "p20", new Vector3(0.6, 0.1, 0.6));
        // A third move names p10 again, so it shares the first move's target and whatever is
        // stored on it.
        var again = new RsMoveInstruction { Name = "MoveL", MotionType = MotionType.Linear };
        again.InstructionArguments.Add(new RsInstructionArgument("ToPoint", "p10"));
        task.ActivePathProcedure.Instructions.Add(again);

        // A target with no type set reports Air.
        Assert.Equal(PpInstructionType.Air, first.GetInstructionType());
        first.SetInstructionType(PpInstructionType.ProcStart);
        second.SetInstructionType(PpInstructionType.ProcEnd);
        // The type lives on the target, so the second move to p10 sees what was set through the
        // first.
        Assert.Equal(PpInstructionType.ProcStart, again.GetInstructionType());
        Assert.True(again.IsProcessPath());
        // GetInstructionTypeNext reads the following move's type, here p20's ProcEnd.
        Assert.Equal(PpInstructionType.ProcEnd, first.GetInstructionTypeNext());
        Assert.Equal(PpPathProcedureType.ServicePath, task.ActivePathProcedure.GetPathProcedureType());
        Assert.Equal(new[] { first, second }, new[] { second.GetPriorMoveInstruction(), first.GetNextMoveInstruction() });
    }

    [Fact]
    public void OnlyAFreeNameIsValidForANewProcessDefinition()
    {
        var task = NewTask(out _);
        // In a fresh task "Move" counts as taken, while "Paint" is free.
        Assert.False(RsTaskPPExtensions.PpProcessValidNewName(task, "Move"));
        Assert.True(RsTaskPPExtensions.PpProcessValidNewName(task, "Paint"));
    }

    [Fact]
    public void ProcessPathStartingAtAnExecutedMoveKeepsAnApproachAtTheFirstInstruction()
    {
        var task = NewTask(out _);
        var approach = AddMoveL(task, "p10", new Vector3(0.6, 0, 0.7));
        var start = AddMoveL(task, "p20", new Vector3(0.6, 0, 0.6));
        var end = AddMoveL(task, "p30", new Vector3(0.6, 0.1, 0.6));
        approach.SetInstructionType(PpInstructionType.Approach);
        start.SetInstructionType(PpInstructionType.ProcStart);
        end.SetInstructionType(PpInstructionType.ProcEnd);

        // Starting at index 1 (the ProcStart move), the returned path still opens with the
        // Approach move before it, then start and end.
        Assert.Equal(new[] { approach, start, end }, task.ActivePathProcedure.GetProcessPath(1, true, false, true));
    }

    [Fact]
    public void ConfigurationsAreListedNearestToTheReferenceFirst()
    {
        // Three configurations built from joint values that differ mainly on axis 1: 180°, 10° and
        // −170°.
        var configs = new[] { new ConfigurationData(Rad(180, 0, 0, 180, -30, 180)), new ConfigurationData(Rad(10, 0, 0, 0, 30, 0)), new ConfigurationData(Rad(-170, 0, 0, 0, 30, 0)) };
        // configs[2] is passed as the initial configuration and the 20° wrist pose as the
        // reference.
        var tools = new PpConfigurationSelectionTools(configs, configs[2], new ConfigurationData(Rad(0, 0, 0, 0, 20, 0)), "p10", true);
        var lines = tools.GetSolutionList();
        // The configuration nearest the reference (10° on axis 1) comes first, then −170°, then
        // 180°.
        Assert.Equal(new[] { "[0,0,0,0]", "[-2,0,0,0]", "[2,2,2,1]" }, lines);
        // The initial configuration, configs[2], now sits at index 1 of the sorted list.
        Assert.Equal(1, tools.IndexInitialConfig);

        // After validation along the path, solutions valid on the whole path come first.
        tools.ConfigurationDatas[0].SetNotValidForProcessSegment(2);
        tools.SortConfigurationDatasList();
        Assert.Equal(configs[2], tools.ConfigurationDatas[0].ConfigurationData);
    }
}
