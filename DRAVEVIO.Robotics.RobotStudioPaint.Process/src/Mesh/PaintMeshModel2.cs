using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh
{
    /// <summary>
    /// holding meshes of robot station parts in world coordinates,
    /// grouped by coordinate
    /// </summary>
    public class PaintMeshModel2
    {
        /// <summary>
        /// createPartList 可以取消，新增此参数
        /// </summary>
        private CancellationToken cancellationToken = CancellationToken.None;

        private Collection<MeshModel2> _meshModelList;

        /// <summary>
        /// the list of mesh model
        /// </summary>
        public IList<MeshModel2> MeshModelList
        {
            get { return _meshModelList; }
        }

        public CancellationToken CancellationToken { get => cancellationToken; set => cancellationToken = value; }

        /// <summary>
        /// Constructure
        /// </summary>
        /// <param name="partList"> PrbjectObject 类型</param>
        public PaintMeshModel2(IList<ProjectObject> partList, CancellationToken Ct = default)
        {
            try
            {
                _meshModelList = new Collection<MeshModel2>();
                GraphicDetailLevel gl = GraphicControl.ActiveGraphicControl.DetailLevel;

                if (partList != null)
                {
                    List<MeshFace> meshFaces = new List<MeshFace>();

                    foreach (ProjectObject po in partList)
                    {
                        // Cancellation is checked once per part here and once per body inside
                        // AddMesh; an OperationCanceledException leaves the model list partly
                        // filled.
                        Ct.ThrowIfCancellationRequested();
                        if (po is Part part)
                        {
                            // Unnamed parts are skipped entirely.
                            if (string.IsNullOrEmpty(part.Name)) continue;
                            Matrix4 coord = new Matrix4();
                            coord = part.Transform.GlobalMatrix;

                            MeshPart mp = null;
                            // Medium detail is preferred, then Coarse, then Fine; a part with none
                            // of these adds nothing.
                            mp = part.Mesh[DetailLevels.Medium];
                            if (mp == null) mp = part.Mesh[DetailLevels.Coarse];
                            if (mp == null) mp = part.Mesh[DetailLevels.Fine];
                            AddMesh(ref meshFaces, ref coord, mp, Ct);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// add the mesh faces of the mesh part as a mesh model
        /// </summary>
        /// <param name="meshFaces"></param>
        /// <param name="mp"></param>
        private void AddMesh(ref List<MeshFace> meshFaces, ref Matrix4 coord, MeshPart mp, CancellationToken Ct = default)
        {
            if (mp != null)
            {
                foreach (MeshBody mb in mp.Bodies)
                {
                    Ct.ThrowIfCancellationRequested();
                    foreach (MeshFace mf in mb.Faces)
                    {
                        meshFaces.Add(mf);
                    }
                }
                CreateMeshModel(ref meshFaces, coord, Ct);
            }
        }
        /// <summary>
        /// Builds one mesh model from the collected faces with the part's global matrix as its
        /// coordinate.
        /// </summary>
        private void CreateMeshModel(ref List<MeshFace> meshFaces, Matrix4 coord, CancellationToken Ct = default)
        {
            try
            {
                // A part whose bodies hold no faces adds no model, so the model count can be lower
                // than the part count.
                if (meshFaces.Count > 0)
                {
                    MeshModel2 mm = new MeshModel2(meshFaces.ToArray(), coord, Ct);
                    _meshModelList.Add(mm);
                    // A fresh list replaces the caller's list through the ref parameter, so faces
                    // of one part are never carried into the next part's model.
                    meshFaces = new List<MeshFace>();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sums patches over all models; a model with no patches adds zero even though
        /// CreatePartList still makes one part for it.
        /// </summary>
        internal int GetPatchCount()
        {
            int patchCount = 0;
            try
            {
                if (_meshModelList != null)
                {
                    foreach (MeshModel2 mm in _meshModelList)
                    {
                        patchCount += mm.Patches.Count;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return patchCount;
        }
        /// <summary>
        /// create part list
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        internal List<Part> CreatePartList(GraphicComponentGroup parent)
        {
            List<Part> partList = null;
            try
            {
                // Returns null, not an empty list, when there is nothing to rebuild or the memory
                // check fails; callers must handle null.
                if (_meshModelList == null || _meshModelList.Count == 0) return null;
                bool hasEnoughMemory = CommonFunctions.CheckMemory();
                if (!hasEnoughMemory) return null;
                //change part position coordinate
                Matrix4 matrix = new Matrix4();
                matrix = _meshModelList[0].Coordinate;
                // If the parent's frame differs from the first model's frame, each child part is
                // re-expressed relative to that frame and the parent is then moved onto it, so
                // children keep their world pose while the parent lines up with the first model.
                if (!parent.Transform.GlobalMatrix.AlmostEquals(matrix))
                {
                    Matrix4 mm = matrix;
                    mm.InvertRigid();
                    foreach (GraphicComponent gc in parent.GraphicComponents)
                    {
                        if (gc is Part part)
                        {
                            Matrix4 m4 = part.Transform.GlobalMatrix;
                            part.Transform.Matrix = mm * m4;
                        }
                    }
                    // This must follow the child loop; moving the parent first would shift every
                    // child's world pose before its local matrix is recomputed.
                    parent.Transform.GlobalMatrix = matrix;
                }
                partList = new List<Part>();
                foreach (MeshModel2 mm in _meshModelList)
                {
                    if (mm.Patches.Count > 0)
                    {
                        foreach (Patch2 p in mm.Patches)
                        {
                            // The token is checked once per patch, so a long patch finishes its
                            // triangles before cancellation takes effect.
                            if (cancellationToken != CancellationToken.None)
                            {
                                cancellationToken.ThrowIfCancellationRequested();
                            }
                            Part newPart = new Part();

                            foreach (Triangle t in p.Triangles)
                            {
                                Vector3[] triPoints = new Vector3[3];
                                triPoints[0] = t.Point1;
                                triPoints[1] = t.Point2;
                                triPoints[2] = t.Point3;
                                try
                                {
                                    // A triangle that cannot become a surface body is dropped and
                                    // the loop goes on, so a new part may hold fewer bodies than
                                    // its patch has triangles, or none.
                                    Body body = Body.CreateSurfacePolygon(triPoints);
                                    newPart.Bodies.Add(body);
                                }
                                catch (Exception)
                                {
                                    // decide to ignore this body, because accuracy of project is not big issue, proceed to next triangle
                                }
                            }

                            partList.Add(newPart);
                        }
                    }
                    else
                    {
                        Part newPart = new Part();
                        // TriangleIndices is read in groups of three; a count that is not a
                        // multiple of three would read past the end at i + 1 or i + 2.
                        for (int i = 0; i < mm.TriangleIndices.Count; i += 3)
                        {
                            Vector3[] triPoints = new Vector3[3];
                            triPoints[0] = mm.Vertices[mm.TriangleIndices[i]];
                            triPoints[1] = mm.Vertices[mm.TriangleIndices[i + 1]];
                            triPoints[2] = mm.Vertices[mm.TriangleIndices[i + 2]];
                            try
                            {
                                Body body = Body.CreateSurfacePolygon(triPoints);
                                newPart.Bodies.Add(body);
                            }
                            catch (Exception)
                            {
                                // decide to ignore this body, because accuracy of project is not big issue, proceed to next triangle
                            }
                        }
                        partList.Add(newPart);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return partList;
        }

        /// <summary>
        /// calculate the vector 1 (v2xv3)
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <returns></returns>
        private static double FindScalarTripleProduct(Vector3 v1, Vector3 v2, Vector3 v3)
        {
            return DotProduct(v1, CrossProduct(v2, v3));
        }
        /// <summary>
        /// vector dot product.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        private static double DotProduct(Vector3 v1, Vector3 v2)
        {
            return v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
        }
        /// <summary>
        /// vector cross multiplication.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        private static Vector3 CrossProduct(Vector3 v1, Vector3 v2)
        {
            // Example: x × y = (0·0 − 0·1, 0·0 − 1·0, 1·1 − 0·0) = (0, 0, 1).
            return new Vector3(v1.y * v2.z - v1.z * v2.y, v1.z * v2.x - v1.x * v2.z, v1.x * v2.y - v1.y * v2.x);
        }
        /// <summary>
        /// get vertices in globle coordinate
        /// </summary>
        /// <returns></returns>
        public Collection<Vector3> GetVerticesInWorld()
        {
            if (_meshModelList == null) return null;
            Collection<Vector3> result = new Collection<Vector3>();
            // Identity transform: zero translation and unit quaternion with w first, so identity
            // frames skip the matrix multiply.
            Matrix4 unit = new Matrix4(new Vector3(), new Quaternion(1d, 0d, 0d, 0d));
            foreach (MeshModel2 mm in _meshModelList)
            {
                Matrix4 matrix = mm.Coordinate;
                if (matrix.AlmostEquals(unit))
                {
                    // Vertices are listed once per index, so shared vertices repeat and every
                    // three entries form one triangle.
                    for (int i = 0; i < mm.TriangleIndices.Count; i++)
                    {
                        result.Add(mm.Vertices[mm.TriangleIndices[i]]);
                    }
                }
                else
                {
                    for (int i = 0; i < mm.TriangleIndices.Count; i++)
                    {
                        Vector3 vector = mm.Vertices[mm.TriangleIndices[i]];
                        // The vertex is turned into a pure translation matrix and multiplied, so
                        // the world point is the translation of the product.
                        Matrix4 vectorM = matrix.Multiply(new Matrix4(vector));
                        result.Add(new Vector3(vectorM.Translation.x, vectorM.Translation.y, vectorM.Translation.z));
                    }
                }
            }
            return result;
        }

    }
}
