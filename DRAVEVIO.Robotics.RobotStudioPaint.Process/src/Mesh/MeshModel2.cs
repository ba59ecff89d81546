/*
 * Holds a triangle mesh with merged vertices and splits it into patches of edge-connected
 * triangles. The constructor merges equal vertex positions from all mesh faces into one vertex
 * list plus index triples. BuildPatches turns the triples into triangles, indexes each edge to the
 * triangles that share it, and grows patches from seed triangles across shared edges.
 * FilterPatches can then drop the patches that Patch2 reports as filtered for a tolerance.
 * AddTriangle appends raw triangles, which take part only in a later BuildPatches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh
{
    /// <summary>
    /// Class for a single MeshModel 
    /// </summary>
    /// <remarks>
    /// <para>This MeshModel is different from the RobotStudio MeshModel in that:</para>
    /// <list type="bullet">
    ///     <item><term>Duplicate points are removed from this one.</term></item>
    ///     <item><term>Added a built-in search tree for efficient search.</term></item>
    /// </list>
    /// </remarks>
    public class MeshModel2
    {
        /// <summary>
        /// The constructor stores each distinct position once, so triangles from different faces
        /// share indices where they touch.
        /// </summary>
        private List<Vector3> _vertices; //vertex points of every triangle
        /// <summary>
        /// Read in consecutive triples, each triple being one triangle; a trailing one or two
        /// indices form no triangle.
        /// </summary>
        private List<int> _triangleIndices; //Muliplies of 3 
        private List<Patch2> _patches;
        private Matrix4 _coordinate;

        /// <summary>
        /// Dictionary from edge to triangles
        /// </summary>
        private List<Triangle> _triangles;
        /// <summary>
        /// The key is "low:high" of an edge's two vertex indices, so both directions of an edge map
        /// to one entry. A list of two or more triangles marks an edge shared by neighbouring
        /// triangles.
        /// </summary>
        private Dictionary<string, List<Triangle>> _edge2Triangles;
        private char[] _tag;

        internal List<Vector3> Vertices
        {
            get { return _vertices; }
        }

        internal List<int> TriangleIndices
        {
            get { return _triangleIndices; }
        }

        internal List<Triangle> Triangles
        {
            get { return _triangles; }
        }

        internal List<Patch2> Patches
        {
            get { return _patches; }
        }

        internal Matrix4 Coordinate
        {
            get { return _coordinate; }
            set { _coordinate = value; }
        }

        internal char[] Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        private MeshModel2()
        {
            _vertices = new List<Vector3>();
            _triangleIndices = new List<int>();
            _patches = new List<Patch2>();
            _coordinate = new Matrix4();
        }

        /// <summary>
        /// Vertices are merged by Vector3 equality through IndexOf, which scans the whole list for
        /// every index, so the cost grows with the square of the vertex count. Example: two faces
        /// that both use point P give P a single index, which joins their triangles along shared
        /// edges. Cancellation is checked once per face.
        /// </summary>
        internal MeshModel2(MeshFace[] meshFaces, Matrix4 coordinate, System.Threading.CancellationToken Ct = new System.Threading.CancellationToken()) : this()
        {
            _coordinate = coordinate;

            if (meshFaces != null)
            {
                foreach (MeshFace meshFace in meshFaces)
                {
                    Ct.ThrowIfCancellationRequested();
                    // Faces with no index data add nothing.
                    if (meshFace.TriangleIndices != null)
                    {
                        foreach (int index in meshFace.TriangleIndices)
                        {
                            Vector3 vertex = meshFace.Vertices[index];
                            int vertexIndex = _vertices.IndexOf(vertex);
                            if (vertexIndex < 0)
                            {
                                _vertices.Add(vertex);
                                _triangleIndices.Add(_vertices.Count - 1);
                            }
                            else
                            {
                                _triangleIndices.Add(vertexIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Build patches based on the triangles
        /// </summary>
        /// <returns>true if success; false, fail</returns>
        internal bool BuildPatches()
        {
            try
            {
                //Triangle = 3 points
                BuildTriangles();
                // If triangles were never built and there are fewer than three indices,
                // _edge2Triangles stays null and the method returns false.
                BuildEdgeTriangleIndex();
                if (_edge2Triangles == null || _edge2Triangles.Count == 0) return false;

                // Patches are rebuilt from scratch on every call.
                _patches.Clear();
                List<Triangle> Lo_SourceTriangles = new List<Triangle>(_triangles);

                // This is a flood fill. The first triangle not yet in a patch seeds a new patch,
                // and SearchPatch removes every triangle it reaches from Lo_SourceTriangles. The
                // loop therefore ends when each triangle belongs to exactly one patch.
                while (Lo_SourceTriangles.Count > 0)
                {
                    Triangle seed = Lo_SourceTriangles[0];
                    Patch2 patch = new Patch2(seed);
                    Lo_SourceTriangles.Remove(seed);
                    SearchPatch(Lo_SourceTriangles, seed, patch);
                    _patches.Add(patch);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return true;
        }

        /// <summary>
        /// Filtering some patches base on the given filter size
        /// </summary>
        /// <param name="tolerance">the given filter size</param>
        internal void FilterPatches(double tolerance)
        {
            if (_patches != null)
            {
                // Index i is stepped back after RemoveAt because the next patch has shifted into
                // slot i, and without it that patch would be skipped. Example: removing patch 2 of
                // 5 makes the old patch 3 the new patch 2, which is checked next.
                for (int i = 0; i < _patches.Count; i++)
                {
                    if (_patches[i].IsPatchFiltered(tolerance))
                    {
                        _patches.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Build triangles by triangleindices data
        /// </summary>
        internal void BuildTriangles()
        {
            if (_triangleIndices == null || _triangleIndices.Count < 3)
                return;

            // _triangles is replaced only when at least three indices exist; otherwise the earlier
            // list is kept.
            _triangles = new List<Triangle>();
            int i = 0;
            // The bound Count - 2 stops before an incomplete triple. Example: 7 indices give
            // triangles starting at 0 and 3, and index 6 is ignored.
            while (i < _triangleIndices.Count - 2)
            {
                Triangle triangle = new Triangle(_vertices[_triangleIndices[i]], _vertices[_triangleIndices[i + 1]],
                    _vertices[_triangleIndices[i + 2]],
                    _triangleIndices[i], _triangleIndices[i + 1], _triangleIndices[i + 2]);
                _triangles.Add(triangle);
                i = i + 3;
            }
        }

        /// <summary>
        /// Build edge-triangle relation
        /// </summary>
        private void BuildEdgeTriangleIndex()
        {
            if (_triangles == null)
                return;

            // Each triangle adds itself under all three of its edges.
            _edge2Triangles = new Dictionary<string, List<Triangle>>();

            int i = 0;
            while (i < _triangles.Count)
            {
                List<int> indexes = _triangles[i].PointsIndexes;
                int index1 = indexes[0];
                int index2 = indexes[1];
                int index3 = indexes[2];

                // InvariantCulture keeps the key text independent of the current culture, so the
                // keys built here match the ones SearchPatch builds.
                string index1Str = index1.ToString(CultureInfo.InvariantCulture);
                string index2Str = index2.ToString(CultureInfo.InvariantCulture);
                string index3Str = index3.ToString(CultureInfo.InvariantCulture);

                //edge, "index1:index2",vertext index of index1 less than index2
                string key12 = index1 < index2 ? index1Str + ":" + index2Str : index2Str + ":" + index1Str;
                // Example: indices 7 and 3 give the key "3:7" whichever order the triangle lists
                // them in.
                if (_edge2Triangles.ContainsKey(key12))
                    _edge2Triangles[key12].Add(_triangles[i]);

                else
                {
                    List<Triangle> edgeTriangles = new List<Triangle>();
                    edgeTriangles.Add(_triangles[i]);
                    _edge2Triangles.Add(key12, edgeTriangles);
                }

                //edge,"index2:index3",vectext index of index2 less than index3
                string key23 = index2 < index3 ? index2Str + ":" + index3Str : index3Str + ":" + index2Str;
                if (_edge2Triangles.ContainsKey(key23))
                    _edge2Triangles[key23].Add(_triangles[i]);

                else
                {
                    List<Triangle> edgeTriangles = new List<Triangle>();
                    edgeTriangles.Add(_triangles[i]);
                    _edge2Triangles.Add(key23, edgeTriangles);
                }

                //edge, "index3:index1",vectext index of index3 less than index1
                string key31 = index3 < index1 ? index3Str + ":" + index1Str : index1Str + ":" + index3Str;
                if (_edge2Triangles.ContainsKey(key31))
                    _edge2Triangles[key31].Add(_triangles[i]);

                else
                {
                    List<Triangle> edgeTriangles = new List<Triangle>();
                    edgeTriangles.Add(_triangles[i]);
                    _edge2Triangles.Add(key31, edgeTriangles);
                }

                i++;
            }
        }

        /// <summary>
        /// Searchs a patch corresponding to a triangle
        /// </summary>
        /// <param name="sourceTriangles">All triangle which does not has owned patch. Initially, it contains all triangle of a meshmodel.</param>
        /// <param name="seed">the triangle the patch grows from</param>
        /// <param name="patch">the patch receiving the connected triangles</param>
        private void SearchPatch(List<Triangle> sourceTriangles, Triangle seed, Patch2 patch)
        {
            // Breadth-first walk over a queue of edge keys. An edge is queued only when two or
            // more triangles share it, so triangles joined only by a boundary edge or a single
            // vertex end up in separate patches. Each unassigned triangle on the front edge moves
            // from sourceTriangles into the patch and queues its own shared edges.
            List<string> edges = new List<string>();
            int index1 = seed.Point1Index;
            int index2 = seed.Point2Index;
            int index3 = seed.Point3Index;

            //edge, the index of the vertex of index1 is less than index2
            string index1Str = index1.ToString(CultureInfo.InvariantCulture);
            string index2Str = index2.ToString(CultureInfo.InvariantCulture);
            string index3Str = index3.ToString(CultureInfo.InvariantCulture);

            string key12 = index1 < index2 ? index1Str + ":" + index2Str : index2Str + ":" + index1Str;
            string key23 = index2 < index3 ? index2Str + ":" + index3Str : index3Str + ":" + index2Str;
            string key31 = index3 < index1 ? index3Str + ":" + index1Str : index1Str + ":" + index3Str;

            if (_edge2Triangles[key12].Count >= 2)
                edges.Add(key12);

            if (_edge2Triangles[key23].Count >= 2)
                edges.Add(key23);

            if (_edge2Triangles[key31].Count >= 2)
                edges.Add(key31);

            while (edges.Count > 0)
            {
                foreach (Triangle triangle in _edge2Triangles[edges[0]])
                {
                    // Triangles already taken are skipped, which makes repeated queue entries for
                    // the same edge harmless. Each triangle is added only once, so the queue
                    // drains.
                    if (sourceTriangles.Contains(triangle))
                    {
                        sourceTriangles.Remove(triangle);
                        patch.Triangles.Add(triangle);

                        index1 = triangle.Point1Index;
                        index2 = triangle.Point2Index;
                        index3 = triangle.Point3Index;
                        
                        index1Str = index1.ToString(CultureInfo.InvariantCulture);
                        index2Str = index2.ToString(CultureInfo.InvariantCulture);
                        index3Str = index3.ToString(CultureInfo.InvariantCulture);
                        
                        key12 = index1 < index2 ? index1Str + ":" + index2Str : index2Str + ":" + index1Str;
                        key23 = index2 < index3 ? index2Str + ":" + index3Str : index3Str + ":" + index2Str;
                        key31 = index3 < index1 ? index3Str + ":" + index1Str : index1Str + ":" + index3Str;

                        // The edge being processed is not queued again, though other edges may be
                        // queued more than once.
                        if (_edge2Triangles[key12].Count >= 2 && edges[0] != key12) edges.Add(key12);
                        if (_edge2Triangles[key23].Count >= 2 && edges[0] != key23) edges.Add(key23);
                        if (_edge2Triangles[key31].Count >= 2 && edges[0] != key31) edges.Add(key31);
                    }
                }
                // The front edge is removed only after its triangles are handled, which keeps
                // edges[0] valid for the comparisons above.
                edges.RemoveAt(0);
            }
        }

        /// <summary>
        /// Appends the three points as new vertices without merging. With 10 existing vertices the
        /// triangle gets indices 10, 11 and 12, so it shares no edge and forms a one-triangle patch
        /// in a later BuildPatches.
        /// </summary>
        internal void AddTriangle(Triangle triangle)
        {
            _vertices.Add(triangle.Point1);
            _vertices.Add(triangle.Point2);
            _vertices.Add(triangle.Point3);

            _triangleIndices.Add(_vertices.Count - 3);
            _triangleIndices.Add(_vertices.Count - 2);
            _triangleIndices.Add(_vertices.Count - 1);
        }
    }
}
