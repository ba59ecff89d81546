// Stand-in for the host program's geometry (DRAVEVIO RobotStudio): bodies with faces that carry triangle meshes, wires, edges, planes and part meshes, computed for real.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using RobotStudio.API;

namespace RobotStudio.API
{
    public struct BoundingBox
    {
        public Vector3 min, max;
        internal static BoundingBox FromPoints(IEnumerable<Vector3> points)
        {
            var b = new BoundingBox { min = new Vector3(double.MaxValue), max = new Vector3(double.MinValue) };
            foreach (var p in points)
                for (int i = 0; i < 3; i++) { b.min[i] = System.Math.Min(b.min[i], p[i]); b.max[i] = System.Math.Max(b.max[i], p[i]); }
            return b.min.x > b.max.x ? new BoundingBox() : b;
        }
    }
}

namespace DRAVEVIO.Robotics.Math
{
    public partial struct Vector3
    {
        public Vector3(Axis axis) : this(axis == Axis.X ? 1 : 0, axis == Axis.Y ? 1 : 0, axis == Axis.Z ? 1 : 0) { }
        /// <summary>Maps a point given in frame <paramref name="from"/> into frame <paramref name="to"/>.</summary>
        public Vector3 TransformPoint(Matrix4 from, Matrix4 to) => to.Inverse().MultiplyPoint(from.MultiplyPoint(this));
    }

    /// <summary>The plane through three points, also read as n·p + d = 0 with n = (x, y, z).</summary>
    public partial struct Plane
    {
        public Plane(Vector3 p0, Vector3 p1, Vector3 p2) : this((p1 - p0).Cross(p2 - p0), p0) { }
        public double x => Normal.x;
        public double y => Normal.y;
        public double z => Normal.z;
        public double d => -Normal.Dot(Point);
        /// <summary>True when the segment a-b crosses the plane; the crossing point is returned in point.</summary>
        public bool Intersect(Vector3 a, Vector3 b, ref Vector3 point)
        {
            double da = GetDistance(a), db = GetDistance(b);
            if (da * db > 0 || da == db) return false;
            point = a + (b - a) * (da / (da - db));
            return true;
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum DetailLevels { Coarse, Medium, Fine, Low = Coarse, Middle = Medium, High = Fine, Collision, Rendering, Standard }

    public partial class Vertex
    {
        public Vertex(Vector3 position) { Position = position; }
        public Vector3 Position { get; }
    }

    public partial class Edge
    {
        internal Edge(Vertex start, Vertex end) { StartVertex = start; EndVertex = end; }
        public Vertex StartVertex { get; }
        public Vertex EndVertex { get; }
        public double Length => StartVertex.Position.Distance(EndVertex.Position);
    }

    /// <summary>An edge used in a wire, in the wire's direction.</summary>
    public partial class Coedge
    {
        internal Coedge(Edge edge) { Edge = edge; StartVertex = edge.StartVertex; EndVertex = edge.EndVertex; }
        public Edge Edge { get; }
        public Vertex StartVertex { get; internal set; }
        public Vertex EndVertex { get; internal set; }
    }

    public partial class Wire
    {
        internal Wire(Body body, IEnumerable<Vector3> points)
        {
            Body = body;
            var v = points.Select(p => new Vertex(p)).ToList();
            for (int i = 0; i + 1 < v.Count; i++) Coedges.Add(new Coedge(new Edge(v[i], v[i + 1])));
        }
        public Body Body { get; }
        public List<Coedge> Coedges { get; } = new List<Coedge>();
        public Vertex StartVertex => Coedges[0].StartVertex;
        public Vertex EndVertex => Coedges[Coedges.Count - 1].EndVertex;
        public bool Closed => Coedges.Count > 1 && StartVertex.Position.AlmostEquals(EndVertex.Position);
        public double Length => Coedges.Sum(c => c.Edge.Length);
        public void ReverseDirection()
        {
            Coedges.Reverse();
            foreach (var c in Coedges) { var s = c.StartVertex; c.StartVertex = c.EndVertex; c.EndVertex = s; }
        }
    }

    public partial class Shell
    {
        public List<Wire> Wires { get; } = new List<Wire>();
    }

    /// <summary>A face of a body; its triangle mesh is held in the body's coordinates.</summary>
    public partial class Face : ProjectObject
    {
        public List<Vector3> Vertices { get; } = new List<Vector3>();
        public List<int> TriangleIndices { get; } = new List<int>();
        public Body Body => (Parent as Shell)?.Body;
        /// <summary>Adds a planar polygon, fan-triangulated from its first corner.</summary>
        internal Face AddPolygon(IList<Vector3> corners)
        {
            int b = Vertices.Count;
            Vertices.AddRange(corners);
            for (int i = 1; i + 1 < corners.Count; i++) TriangleIndices.AddRange(new[] { b, b + i, b + i + 1 });
            return this;
        }
    }

    public partial class Body
    {
        public List<Shell> Shells { get; } = new List<Shell>();

        public static Body CreateLine(Vector3 start, Vector3 end)
        {
            var body = new Body();
            var shell = new Shell();
            shell.Wires.Add(new Wire(body, new[] { start, end }));
            body.Shells.Add(shell);
            return body;
        }

        public static Body CreateSurfacePolygon(Vector3[] points)
        {
            if (points == null || points.Length < 3) throw new ArgumentException("A polygon needs three points.");
            if ((points[1] - points[0]).Cross(points[points.Length - 1] - points[0]).Length() < 1e-12) throw new ArgumentException("Degenerate polygon.");
            var body = new Body();
            body.Faces.Add(new Face().AddPolygon(points));
            return body;
        }

        /// <summary>A box with one corner at the matrix origin, spanning size along the matrix axes; six faces, two triangles each.</summary>
        public static Body CreateSolidBox(Matrix4 matrix, Vector3 size)
        {
            var body = new Body();
            Vector3 P(int i, int j, int k) => matrix.MultiplyPoint(new Vector3(i * size.x, j * size.y, k * size.z));
            int[][] quads = { new[] { 0, 1, 3, 2 }, new[] { 4, 6, 7, 5 }, new[] { 0, 4, 5, 1 }, new[] { 2, 3, 7, 6 }, new[] { 0, 2, 6, 4 }, new[] { 1, 5, 7, 3 } };
            foreach (var q in quads) body.Faces.Add(new Face().AddPolygon(q.Select(c => P(c >> 2 & 1, c >> 1 & 1, c & 1)).ToList()));
            return body;
        }
    }

    public partial class MeshFace
    {
        public List<Vector3> Vertices { get; } = new List<Vector3>();
        public List<int> TriangleIndices { get; } = new List<int>();
        public Face Face { get; set; }
        public BoundingBox BoundingBox => BoundingBox.FromPoints(Vertices);
    }

    public partial class MeshBody
    {
        public List<MeshFace> Faces { get; } = new List<MeshFace>();
        public Body Body { get; set; }
        public BoundingBox GetBoundingBox() => BoundingBox.FromPoints(Faces.SelectMany(f => f.Vertices));
    }

    public partial class MeshPart
    {
        public List<MeshBody> Bodies { get; } = new List<MeshBody>();
        public Mesh Mesh { get; internal set; }
    }

    public partial class MeshInfo
    {
        public int NumberOfBodies, NumberOfFaces, NumberOfTriangles;
    }

    /// <summary>The triangle meshes of a part by detail level; without a set level, Medium is made from the part's bodies.</summary>
    public partial class Mesh
    {
        private readonly Part part;
        private readonly MeshPart[] levels = new MeshPart[3];
        internal Mesh(Part part) { this.part = part; }
        public MeshPart this[DetailLevels level]
        {
            get => levels[(int)level] ?? (level == DetailLevels.Medium && part.Bodies.Count > 0 ? FromBodies() : null);
            set { levels[(int)level] = value; if (value != null) value.Mesh = this; }
        }
        internal MeshPart Best => this[DetailLevels.Medium] ?? this[DetailLevels.Coarse] ?? this[DetailLevels.Fine];
        /// <summary>
        /// This does nothing in this stub, unlike the host, where it regenerates the part's
        /// graphics mesh after its bodies change. Here, while no Medium level is set, the indexer
        /// builds Medium again from the bodies on each read.
        /// </summary>
        public void Rebuild() { }
        /// <summary>Moves the vertices of the set levels by a matrix.</summary>
        public void Transform(Matrix4 matrix)
        {
            foreach (var mf in levels.Where(l => l != null).SelectMany(l => l.Bodies).SelectMany(b => b.Faces))
                for (int i = 0; i < mf.Vertices.Count; i++) mf.Vertices[i] = matrix.MultiplyPoint(mf.Vertices[i]);
        }
        public MeshInfo GetInfo()
        {
            var mp = Best;
            var faces = mp?.Bodies.SelectMany(b => b.Faces).ToList() ?? new List<MeshFace>();
            return new MeshInfo { NumberOfBodies = mp?.Bodies.Count ?? 0, NumberOfFaces = faces.Count, NumberOfTriangles = faces.Sum(f => f.TriangleIndices.Count / 3) };
        }
        private MeshPart FromBodies()
        {
            var mp = new MeshPart { Mesh = this };
            foreach (var body in part.Bodies)
            {
                var mb = new MeshBody { Body = body };
                foreach (var face in body.Faces)
                {
                    var mf = new MeshFace { Face = face };
                    mf.Vertices.AddRange(face.Vertices.Select(v => body.Transform.Matrix.MultiplyPoint(v)));
                    mf.TriangleIndices.AddRange(face.TriangleIndices);
                    mb.Faces.Add(mf);
                }
                mp.Bodies.Add(mb);
            }
            return mp;
        }
    }

    public partial class Part
    {
        private Mesh mesh;
        /// <summary>
        /// The argument is ignored in this stub. In the host it chooses whether the part is made
        /// with graphics.
        /// </summary>
        public Part(bool createGraphics) : this() { }
        public Mesh Mesh => mesh ?? (mesh = new Mesh(this));
        public bool PickingEnabled { get; set; } = true;
        public void DeleteGeometry() { Bodies.Clear(); mesh = null; }

        /// <summary>Box around the part's mesh, in world coordinates when global, else in the part's own.</summary>
        public BoundingBox GetBoundingBox(bool global)
        {
            var m = Transform.GlobalMatrix;
            var pts = Mesh.Best?.Bodies.SelectMany(b => b.Faces).SelectMany(f => f.Vertices) ?? Enumerable.Empty<Vector3>();
            return BoundingBox.FromPoints(global ? pts.Select(p => m.MultiplyPoint(p)) : pts);
        }

        /// <summary>Finds the point of the part's surface nearest to a world point, with the normal there.</summary>
        public bool HasGeometry => Bodies.Count > 0;

        internal bool NearestOnSurface(Vector3 point, out Vector3 surfacePoint, out Vector3 normal, out Face face)
        {
            surfacePoint = normal = new Vector3(); face = null;
            var m = Transform.GlobalMatrix; double best = double.MaxValue;
            foreach (var mf in Mesh.Best?.Bodies.SelectMany(b => b.Faces) ?? Enumerable.Empty<MeshFace>())
                for (int i = 0; i + 2 < mf.TriangleIndices.Count; i += 3)
                {
                    Vector3 a = m.MultiplyPoint(mf.Vertices[mf.TriangleIndices[i]]), b = m.MultiplyPoint(mf.Vertices[mf.TriangleIndices[i + 1]]), c = m.MultiplyPoint(mf.Vertices[mf.TriangleIndices[i + 2]]);
                    var q = ClosestPointOnTriangle(point, a, b, c);
                    if (q.Distance(point) >= best) continue;
                    best = q.Distance(point); surfacePoint = q; face = mf.Face;
                    normal = (b - a).Cross(c - a); normal.Normalize();
                }
            return best < double.MaxValue;
        }

        private static Vector3 ClosestPointOnTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            var n = (b - a).Cross(c - a); n.Normalize();
            var q = p - n * n.Dot(p - a);
            bool inside = (b - a).Cross(q - a).Dot(n) >= 0 && (c - b).Cross(q - b).Dot(n) >= 0 && (a - c).Cross(q - c).Dot(n) >= 0;
            if (inside) return q;
            Vector3 Seg(Vector3 s, Vector3 e) { var d = e - s; double t = System.Math.Max(0, System.Math.Min(1, (p - s).Dot(d) / d.Dot(d))); return s + d * t; }
            return new[] { Seg(a, b), Seg(b, c), Seg(c, a) }.OrderBy(s => s.Distance(p)).First();
        }
    }

    /// <summary>A frame placed in the station.</summary>
    public partial class Frame : GraphicComponent
    {
    }

    public partial class GraphicComponentCollection
    {
        public bool TryGetGraphicComponent(string name, out GraphicComponent component) => (component = this[name]) != null;
    }
}

namespace DRAVEVIO.Robotics.Math
{
    public partial struct Matrix4
    {
        /// <summary>Rotates the frame about an axis through the parent's origin; angle in radians.</summary>
        public void Rotate(Vector3 axis, double angle) => Rotate(new Vector3(0, 0, 0), axis, angle);
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public interface IHasTransform
    {
        Transform Transform { get; }
    }

    public abstract partial class GraphicComponent : IHasTransform
    {
        /// <summary>Finds the point of the component's surfaces nearest to a world point, with the normal there.</summary>
        public bool TryGetNormalToSurface(Vector3 point, out Vector3 surfacePoint, out Vector3 normal, out Face face)
        {
            surfacePoint = normal = new Vector3(); face = null; bool found = false;
            foreach (var part in this is Part p ? new[] { p } : Descendants.OfType<Part>())
                if (part.NearestOnSurface(point, out var q, out var n, out var f) && (!found || q.Distance(point) < surfacePoint.Distance(point)))
                { surfacePoint = q; normal = n; face = f; found = true; }
            return found;
        }
    }

    public partial class Wire
    {
        public Edge[] GetEdges() => Coedges.Select(c => c.Edge).ToArray();
    }
}
