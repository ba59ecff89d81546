// Stand-in for the host program's API (DRAVEVIO RobotStudio): positions along straight-edged wires, ray hits on part meshes, and a path generator that puts frames on a wire's corners.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class ProjectObject
    {
        public virtual string TypeDisplayName => GetType().Name;
        public IEnumerable<ProjectObject> GetAllParents(bool includeSelf) { for (var p = includeSelf ? this : Parent; p != null; p = p.Parent) yield return p; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum RsPointType { Fine, C_Fine, FlyBy, RobTargetAsVariableOrInlined }

    public partial class GraphicComponentGroup
    {
        public override string TypeDisplayName => "Group";
    }

    public partial class Station
    {
        public GraphicComponent[] FindGraphicComponentsByType(Type type) => Descendants.OfType<GraphicComponent>().Where(type.IsInstanceOfType).ToArray();
    }

    public partial class ParameterRange
    {
        public double Start, End;
    }

    /// <summary>A straight edge; its parameter is the length from its start vertex.</summary>
    public partial class Edge
    {
        /// <summary>
        /// Every edge is treated as a straight segment in this stub, so its parameter is the length
        /// from the start vertex and its tangent is the same everywhere. In the host an edge can
        /// also be an arc or a spline, whose parameter need not be a length and whose tangent
        /// changes along it.
        /// </summary>
        private Vector3 Direction => (EndVertex.Position - StartVertex.Position).Normalized();
        public bool GetParameterRange(ref ParameterRange range) { range.Start = 0; range.End = Length; return true; }
        public double GetParameterAtPoint(Vector3 point) => System.Math.Max(0, System.Math.Min(Length, (point - StartVertex.Position).Dot(Direction)));
        public Vector3 GetPointAtParameter(double parameter) => StartVertex.Position + Direction * parameter;
        public Vector3 GetTangent(double parameter) => Direction;
        public double GetLengthAtParameter(double parameter) => parameter;
    }

    public partial class Coedge
    {
        /// <summary>True when the wire runs the edge from its end to its start.</summary>
        public bool Reversed => StartVertex != Edge.StartVertex;
    }

    public partial class Wire
    {
        /// <summary>The length along the wire to the point of it nearest to point (body coordinates).</summary>
        public double GetLengthAtPoint(Vector3 point)
        {
            double run = 0, best = double.MaxValue, result = 0;
            foreach (var c in Coedges)
            {
                double t = c.Edge.GetParameterAtPoint(point), d = c.Edge.GetPointAtParameter(t).Distance(point);
                if (d < best) { best = d; result = run + (c.Reversed ? c.Edge.Length - t : t); }
                run += c.Edge.Length;
            }
            return result;
        }
    }

    public partial class Part
    {
        /// <summary>The nearest hit of a world ray on the part's mesh.</summary>
        public bool IntersectRay(Vector3 start, Vector3 direction, out Vector3 hit, out Face face)
        {
            hit = start; face = null;
            double best = double.MaxValue;
            var m = Transform.GlobalMatrix;
            foreach (var mf in Mesh[DetailLevels.Medium]?.Bodies.SelectMany(b => b.Faces) ?? Enumerable.Empty<MeshFace>())
                for (int i = 0; i + 2 < mf.TriangleIndices.Count; i += 3)
                {
                    Vector3 a = m.MultiplyPoint(mf.Vertices[mf.TriangleIndices[i]]), e1 = m.MultiplyPoint(mf.Vertices[mf.TriangleIndices[i + 1]]) - a, e2 = m.MultiplyPoint(mf.Vertices[mf.TriangleIndices[i + 2]]) - a;
                    var p = direction.Cross(e2);
                    double det = e1.Dot(p);
                    if (System.Math.Abs(det) < 1e-12) continue;
                    var s = start - a; var q = s.Cross(e1);
                    double u = s.Dot(p) / det, v = direction.Dot(q) / det, t = e2.Dot(q) / det;
                    if (u < 0 || v < 0 || u + v > 1 || t < 0 || t >= best) continue;
                    best = t; hit = start + direction * t; face = mf.Face;
                }
            return best < double.MaxValue;
        }
    }
}

namespace RobotStudio.API.Internal
{
    /// <summary>
    /// Makes frames along wires: one at each corner, y along the path, z as near the world z as the path allows.
    /// GenerateMatrices shows them as temporary frames until ClearPreview.
    /// </summary>
    public partial class PathGenerator
    {
        private readonly List<Vector3> points = new List<Vector3>();
        private readonly List<Matrix4> matrices = new List<Matrix4>();
        private readonly List<TemporaryGraphic> preview = new List<TemporaryGraphic>();
        public double MaxRadius { get; set; }
        public double MinDistance { get; set; }
        public double CordaFault { get; set; }
        public bool Circular { get; set; }
        public bool ConstantLength { get; set; }
        public bool UseReferenceSurface { get; set; }

        public void AddWire(Wire wire)
        {
            var m = wire.Body.Transform.GlobalMatrix;
            foreach (var p in new[] { wire.StartVertex.Position }.Concat(wire.Coedges.Select(c => c.EndVertex.Position)).Select(m.MultiplyPoint))
                if (points.Count == 0 || points[points.Count - 1].Distance(p) >= MinDistance) points.Add(p);
        }
        public void Reverse() => points.Reverse();
        public void GenerateMatrices()
        {
            matrices.Clear();
            for (int i = 0; i < points.Count; i++)
            {
                var y = (i + 1 < points.Count ? points[i + 1] - points[i] : points[i] - points[i - 1]).Normalized();
                var z = Vector3.UnitZ - y * y.Dot(Vector3.UnitZ);
                if (z.Length() < 1e-9) z = Vector3.UnitX - y * y.Dot(Vector3.UnitX);
                z.Normalize();
                matrices.Add(new Matrix4(y.Cross(z), y, z, points[i]));
            }
            var view = DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl.ActiveGraphicControl;
            if (view != null) preview.AddRange(matrices.Select(f => view.TemporaryGraphics.DrawFrame(f, 0.01, 1)));
        }
        public List<Matrix4> GetMatrices() => new List<Matrix4>(matrices);
        public void ClearPreview() { preview.ForEach(g => g.Delete()); preview.Clear(); }
    }
}
