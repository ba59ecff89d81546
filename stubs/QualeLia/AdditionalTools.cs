// Stand-in for QualeLia.AdditionalTools (outside code): frames interpolated along a line or arc, and a kinematic solver over the host's mechanisms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace QualeLia.AdditionalTools
{
    /// <summary>
    /// Frames from a start to an end frame (through a circle point on an arc), spaced so that no step moves more
    /// than the linear or turns more than the angular increment. Positions are interpolated, orientations slerped.
    /// </summary>
    public class CKT_IPOMatrix
    {
        private readonly List<Matrix4> frames = new List<Matrix4>();

        public CKT_IPOMatrix(Matrix4 start, Matrix4 end, double linIncrement, double angIncrement) : this(start, null, end, linIncrement, angIncrement) { }
        public CKT_IPOMatrix(RsToolData startTool, RsToolData endTool, Matrix4 start, Matrix4 end, double linIncrement, double angIncrement) : this(start, end, linIncrement, angIncrement) { }
        public CKT_IPOMatrix(RsToolData startTool, RsToolData endTool, Matrix4 start, Matrix4 circ, Matrix4 end, double linIncrement, double angIncrement) : this(start, circ, end, linIncrement, angIncrement) { }

        public CKT_IPOMatrix(Matrix4 start, Matrix4? circ, Matrix4 end, double linIncrement, double angIncrement)
        {
            Func<double, Vector3> position = t => start.Translation + (end.Translation - start.Translation) * t;
            double length = start.Translation.Distance(end.Translation);
            if (circ.HasValue && MathFunctions.ThreePointCircle(start.Translation, circ.Value.Translation, end.Translation, out double r, out Vector3 c, out Vector3 n))
            {
                Vector3 a = start.Translation - c, b = circ.Value.Translation - c, e = end.Translation - c;
                double sweep = a.Angle(b) + b.Angle(e);
                if (a.Cross(b).Dot(n) < 0) n = -n;
                position = t => { var m = new Matrix4(); m.Rotate(c, n, sweep * t); return m.MultiplyPoint(start.Translation); };
                length = r * sweep;
            }
            double angle = Angle(start, end);
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(length / linIncrement, angle / angIncrement)));
            for (int i = 0; i <= steps; i++)
            {
                double t = (double)i / steps;
                frames.Add(new Matrix4(position(t), Slerp(start.Quaternion, end.Quaternion, t)));
            }
        }

        public int Count => frames.Count;
        public Matrix4 ExecuteStep(int index) => frames[index];

        private static double Angle(Matrix4 a, Matrix4 b)
        {
            var q = a.Quaternion; var p = b.Quaternion;
            double d = Math.Abs(q.q1 * p.q1 + q.q2 * p.q2 + q.q3 * p.q3 + q.q4 * p.q4);
            return 2 * Math.Acos(Math.Min(1, d));
        }

        private static Quaternion Slerp(Quaternion a, Quaternion b, double t)
        {
            double d = a.q1 * b.q1 + a.q2 * b.q2 + a.q3 * b.q3 + a.q4 * b.q4;
            if (d < 0) { b = new Quaternion(-b.q1, -b.q2, -b.q3, -b.q4); d = -d; }
            double wa = 1 - t, wb = t;
            if (d < 0.9995) { double th = Math.Acos(d), s = Math.Sin(th); wa = Math.Sin((1 - t) * th) / s; wb = Math.Sin(t * th) / s; }
            return new Quaternion(wa * a.q1 + wb * b.q1, wa * a.q2 + wb * b.q2, wa * a.q3 + wb * b.q3, wa * a.q4 + wb * b.q4);
        }
    }

    public class CKT_KinResult
    {
        public double[] Joints { get; set; }
        public bool OutsideLimits { get; set; }
    }

    /// <summary>Solves a robot, optionally carried by a track, for world poses of its flange or tool.</summary>
    public class CKT_KinSolver
    {
        public CKT_KinSolver(Mechanism robot) { ParentMechanismRobot = robot; }
        public CKT_KinSolver(Mechanism robot, Mechanism track) : this(robot) { ParentMechanismTrack = track; }

        public Mechanism ParentMechanismRobot { get; }
        public Mechanism ParentMechanismTrack { get; }

        /// <summary>The flange in world coordinates at the joint values.</summary>
        public Matrix4 KinForward(double[] joints, ref bool noSolution)
        {
            var m = ParentMechanismRobot.CalculateForwardKinematics(joints, out var result);
            noSolution = result != ForwardKinematicsResult.Success;
            return ParentMechanismRobot.Transform.GlobalMatrix * m;
        }

        public Task<CKT_KinResult> KinInverseAsync(double[] seed, Matrix4 flange) => Task.FromResult(Solve(ParentMechanismRobot.Transform.GlobalMatrix, Matrix4.Identity, seed, flange));
        public Task<CKT_KinResult> KinInverseAsync(RsToolData tool, double[] seed, Matrix4 tcp) => Task.FromResult(Solve(ParentMechanismRobot.Transform.GlobalMatrix, tool.Frame.Matrix, seed, tcp));

        /// <summary>With the track at its given joints, the robot base rides on the track's flange.</summary>
        public Task<CKT_KinResult> KinInverseAsync(RsToolData tool, double[] seed, double[] trackJoints, Matrix4 tcp)
        {
            var trackFlange = ParentMechanismTrack.Transform.GlobalMatrix * ParentMechanismTrack.CalculateForwardKinematics(trackJoints, out _);
            var offset = ParentMechanismTrack.CalculateForwardKinematics(ParentMechanismTrack.GetJointValues(), out _).Inverse() * ParentMechanismRobot.Transform.Matrix;
            return Task.FromResult(Solve(trackFlange * offset, tool.Frame.Matrix, seed, tcp));
        }

        /// <summary>Joints without a converged solution are NaN.</summary>
        private CKT_KinResult Solve(Matrix4 robotBase, Matrix4 tool, double[] seed, Matrix4 world)
        {
            var joints = ParentMechanismRobot.SolveInverseKinematics(robotBase.Inverse() * world, tool, seed, false);
            if (joints == null) return new CKT_KinResult { Joints = seed.Select(v => double.NaN).ToArray(), OutsideLimits = true };
            return new CKT_KinResult { Joints = joints, OutsideLimits = !ParentMechanismRobot.InsideLimits(joints) };
        }
    }
}
