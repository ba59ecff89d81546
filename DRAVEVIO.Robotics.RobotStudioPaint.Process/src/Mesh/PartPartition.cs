using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh
{
    /// <summary>
    /// Contains methods to partition part along the path drawn on the workpiece.
    /// </summary>
    internal class PartPartition
    {
        private PartPartition()
        {
            //Dummy constructor to avoid object creation.
        }

        /// <summary>
        /// Execute the mesh partition algorithm.
        /// </summary>
        /// <param name="planeCornerList">It is the collection of corners of all the graphic components,stored as Vector3[4].</param>
        /// <param name="paintMM">The collection of MeshModel (each model contain a collection of triangle idx)</param>
        internal static void PartitionMesh(Dictionary<GraphicComponent, Vector3[]> planeCornerList, PaintMeshModel2 paintMM)
        {
            // nCountPlane is the tag slot that the current plane writes, so it must advance once
            // per plane and in the same order the dictionary is enumerated.
            int nCountPlane = 0;
            foreach (GraphicComponent gfx in planeCornerList.Keys)
            {
                Vector3[] updatedCorners = planeCornerList[gfx];
                List<MeshModel2> meshList = new List<MeshModel2>();
                int countPartition = 0;
                foreach (MeshModel2 mm in paintMM.MeshModelList)
                {
                    // The plane corners are in world coordinates, so they are moved into each
                    // model's local frame before the plane is built; this keeps the triangles and
                    // the plane in the same space.
                    Matrix4 m = mm.Coordinate.Inverse();
                    Vector3 v1 = m.MultiplyPoint(updatedCorners[0]);
                    Vector3 v2 = m.MultiplyPoint(updatedCorners[1]);
                    Vector3 v3 = m.MultiplyPoint(updatedCorners[2]);
                    // Only the first three corners define the plane; the fourth corner is not used
                    // here.
                    Plane p = new Plane(v1, v2, v3);

                    // Models with patches are cut patch by patch, and each patch counts as one
                    // input piece for the check below.
                    if (mm.Patches.Count > 0)
                    {
                        countPartition += mm.Patches.Count;
                        foreach (Patch2 pat in mm.Patches)
                        {
                            BuildPartition(mm.Tag, pat.Triangles, p, nCountPlane, planeCornerList.Count, meshList,mm.Coordinate);
                        }
                    }
                    else
                    {
                        countPartition++;
                        // Triangles are built on demand when a model has none, so that a model
                        // loaded without triangles is still cut.
                        if (mm.Triangles == null || mm.Triangles.Count == 0)
                        {
                            mm.BuildTriangles();
                        }
                        BuildPartition(mm.Tag, mm.Triangles, p, nCountPlane, planeCornerList.Count, meshList, mm.Coordinate);
                    }
                }
                // The model list is always replaced, so that the new tags written into meshList
                // are applied even when the counts match.
                paintMM.MeshModelList.Clear();
                foreach (MeshModel2 mm in meshList)
                {
                    paintMM.MeshModelList.Add(mm);
                }
                nCountPlane++;
            }
        }

        /// <summary>
        /// Procedure to cut the part along surface projecting edges.
        /// </summary>
        /// <param name="polyLine">Represents the selected part.</param>
        /// <param name="surface">Represents the surface on which the parts are selected to cut.</param>
        /// <param name="myClippingPlanesGroup">Group handling Clipping Planes.</param>
        /// <returns>Returns True if plane is created successfully else False</returns>
        internal static Boolean CreateCustomizedCuttingPlanes(Part polyLine, GraphicComponent surface, GraphicComponentGroup myClippingPlanesGroup)
        {
            try
            {
                // Checks if the parameters are null or not
                if (polyLine == null || surface == null)
                    return false;
                List<Vector3[]> myCuttingPlanesList = new List<Vector3[]>();
                foreach (Body b in polyLine.Bodies)
                {
                    Matrix4 m = b.Transform.GlobalMatrix;
                    // Iterates through all shells of selected part.
                    foreach (Shell s in b.Shells)
                    {
                        // Iterates through all the wires of shell.
                        foreach (Wire wire in s.Wires)
                        {
                            // Get list of edges belonging to wire.
                            Edge[] myEdges = wire.GetEdges();

                            // Iterate through each edge and fetch start and end vertex by start vertex
                            foreach (Edge edge in myEdges)
                            {
                                Vector3 v;
                                Vector3 n;
                                Face f;
                                Vector3 sv = m.MultiplyPoint(edge.StartVertex.Position);
                                Vector3 ev = m.MultiplyPoint(edge.EndVertex.Position);

                                // Set the height of the wall
                                if (!surface.TryGetNormalToSurface(sv, out v, out n, out f))
                                    continue;


                                Vector3[] myCurrentClippingPlane = new Vector3[4];
                                // Each edge becomes a thin rectangle through its start and end
                                // points, reaching 0.1 on either side along the surface normal
                                // taken at the start vertex. The normal is sampled at the world
                                // start point, so it is in world coordinates like the points.
                                myCurrentClippingPlane[0] = sv + n * 0.1;
                                myCurrentClippingPlane[1] = ev + n * 0.1;
                                myCurrentClippingPlane[2] = ev - n * 0.1;
                                myCurrentClippingPlane[3] = sv - n * 0.1;
                                myCuttingPlanesList.Add(myCurrentClippingPlane);
                            }
                        }
                    }
                }

                //retrieve or create new clipping planes group to display clipping planes
                myClippingPlanesGroup = CommonFunctions.RetrieveGraphicComponentGroup(Resource_en.ClippingPlane, true, null);
                // do not store clipping planes in attributes when we create custom planes, as we have no way to differentiate from the first clipping planes created
                CommonFunctions.CreateClippingPlane(myCuttingPlanesList, myClippingPlanesGroup, new CancellationToken());
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct tags, compared by content, so that each combination of plane sides
        /// becomes one group. The order of first appearance is kept and later gives the "_z" index.
        /// </summary>
        private static List<char[]> GroupMeshedParts(PaintMeshModel2 paintMM)
        {
            List<char[]> groupMeshedPart = new List<char[]>();
            foreach (MeshModel2 mm in paintMM.MeshModelList)
            {
                bool exist = false;
                foreach (char[] val in groupMeshedPart)
                {
                    char[] b = mm.Tag;
                    if (IsSameValue(val, b))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    groupMeshedPart.Add(mm.Tag);
                }
            }
            return groupMeshedPart;
        }

        /// <summary>
        /// Create and display cuttingplanes based on bounding box.
        /// </summary>
        /// <param name="clippingNumber">Represents number of clipping planes to be created.</param>
        /// <param name="partList">List of ProjectObjects</param>
        /// <param name="Ct">Cancellation Token handling marker event of User cancellation</param>
        /// <returns>Returns True if plane is created successfully else False</returns>
        internal static Boolean CreateCuttingplanes(ClippingNumber clippingNumber, IList<ProjectObject> partList, CancellationToken Ct = default(CancellationToken))
        {
            try
            {
                // Checks if the parameters are null or not and numClipping plane entered is valid
                if ((clippingNumber.IsZero() || clippingNumber.IsNegative()
                    || partList == null))
                    return false;

                Vector3 boundingboxMinVertex = new Vector3();
                Vector3 boundingboxMaxVertex = new Vector3();
                Vector3 boundingBoxSize = new Vector3();
                Vector3 boundingboxEulerAngles = new Vector3();

                GraphicComponentGroup myClippingPlanesGroup = CommonFunctions.RetrieveGraphicComponentGroup(Resource_en.ClippingPlane, true, null);
                GraphicComponentGroup myBoundingBoxGroup = CommonFunctions.RetrieveGraphicComponentGroup(Resource_en.BoundingBox, true, null);

                PaintMeshModel2 myPaintMeshModel = new PaintMeshModel2(partList, Ct);
                if (myPaintMeshModel.MeshModelList == null)
                    return false;
                Collection<Vector3> myVerticesCollection = myPaintMeshModel.GetVerticesInWorld();

                BoundingBox.CalculateMinVolumeBoundingBox(myVerticesCollection, out boundingboxMinVertex, out boundingboxMaxVertex, out boundingboxEulerAngles, out boundingBoxSize);

                // Store the BoundingBox values as an attribute with the bounding box graphic component cast as ProjectObject
                string BoundingBoxValues = boundingboxMinVertex.x.ToString() + ";" + boundingboxMinVertex.y.ToString() + ";" + boundingboxMinVertex.z.ToString() + "@" +
                                           boundingboxMaxVertex.x.ToString() + ";" + boundingboxMaxVertex.y.ToString() + ";" + boundingboxMaxVertex.z.ToString() + "@" +
                                           boundingboxEulerAngles.x.ToString() + ";" + boundingboxEulerAngles.y.ToString() + ";" + boundingboxEulerAngles.z.ToString() + "@" +
                                           boundingBoxSize.x.ToString() + ";" + boundingBoxSize.y.ToString() + ";" + boundingBoxSize.z.ToString();
                myBoundingBoxGroup.Attributes.Add("BoundingBoxValues", BoundingBoxValues);

                string storedValues = myBoundingBoxGroup.Attributes["BoundingBoxValues"].ToString();
                string[] valueGroups = storedValues.Split('@');

                // The values are parsed back only when exactly four groups are present; otherwise
                // the computed values are used as they are.
                if (valueGroups.Length == 4)
                {
                    string[] minValues = valueGroups[0].Split(';');
                    boundingboxMinVertex = new Vector3(Convert.ToDouble(minValues[0]), Convert.ToDouble(minValues[1]), Convert.ToDouble(minValues[2]));

                    string[] maxValues = valueGroups[1].Split(';');
                    boundingboxMaxVertex = new Vector3(Convert.ToDouble(maxValues[0]), Convert.ToDouble(maxValues[1]), Convert.ToDouble(maxValues[2]));

                    string[] angleValues = valueGroups[2].Split(';');
                    boundingboxEulerAngles = new Vector3(Convert.ToDouble(angleValues[0]), Convert.ToDouble(angleValues[1]), Convert.ToDouble(angleValues[2]));

                    string[] sizeValues = valueGroups[3].Split(';');
                    boundingBoxSize = new Vector3(Convert.ToDouble(sizeValues[0]), Convert.ToDouble(sizeValues[1]), Convert.ToDouble(sizeValues[2]));
                }

                // Get cuttingplanes for each clipping planes and insert it in list
                List<Vector3[]> myCuttingPlanesList = ClippingPlane.CalculateClippingPlane(boundingboxMinVertex, boundingboxMaxVertex, boundingboxEulerAngles, boundingBoxSize, clippingNumber);
                if (myCuttingPlanesList != null)
                {
                    if (myCuttingPlanesList.Count > 0)
                    {
                        CommonFunctions.CreateClippingPlane(myCuttingPlanesList, myClippingPlanesGroup, Ct);

                        // Make the clipping planes group visible
                        myClippingPlanesGroup.Visible = true;

                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the transform of the part's grandparent when that object has one, otherwise
        /// null, which means the world frame.
        /// </summary>
        private static Transform GetRefCoordSysTransforms(Part part)
        {
            Transform global_tf = null;
            ProjectObject ob = part.Parent;

            if (ob != null && ob.Parent is IHasTransform)
            {
                IHasTransform tmp_ob = ob.Parent as IHasTransform;
                global_tf = tmp_ob.Transform;
            }
            else
                global_tf = null;

            return global_tf;

        }

        /// <summary>
        /// Places the part at position and orientation relative to its reference frame, then moves
        /// the bodies or mesh by the inverse change so the geometry stays where it was in the
        /// world. The work is one undo step, and the step is cancelled if anything throws.
        /// </summary>
        private static void ApplyLocal(Part part, Vector3 position, Vector3 orientation)
        {
            RobotStudio.Project.UndoContext.BeginUndoStep();

            try
            {
                if (part != null)
                {
                    // The global matrix is saved before it is overwritten because the offset below
                    // is measured against it.
                    Matrix4 oldMatrix = part.Transform.GlobalMatrix; //Backup since this will change when we go into local mode
                    Transform reffer_tf = GetRefCoordSysTransforms(part);
                    Matrix4 new_matrix = Matrix4.Identity;
                    new_matrix.Translation = position;
                    new_matrix.EulerZYX = orientation;
                    part.Transform.GlobalMatrix = reffer_tf == null ? new_matrix : reffer_tf.GlobalMatrix * new_matrix;

                    //Calculate the offset matrix
                    Matrix4 deltaMatrix = part.Transform.GlobalMatrix; //Our new location
                    // InvertRigid assumes the new matrix is a pure rotation and translation, which
                    // holds for a matrix built only from a translation and Euler angles.
                    deltaMatrix.InvertRigid();
                    // This is new⁻¹ · old, the change that maps the geometry back to its previous
                    // world pose.
                    Matrix4 relativeTransform = deltaMatrix * oldMatrix; //relativeTransform is the delta relative the begining of this function.

                    //Apply this offset matrix to all sublocation since they where NOT altered by the pick.
                    if (part.HasGeometry)
                    {
                        foreach (Body body in part.Bodies)
                        {
                            body.Transform.Matrix = relativeTransform * body.Transform.Matrix;
                        }
                    }
                    else
                    {
                        // A part without bodies is moved through its mesh, and Rebuild is needed
                        // for the change to show.
                        part.Mesh.Transform(relativeTransform);
                        part.Mesh.Rebuild();
                    }
                }
            }
            catch (Exception)
            {
                RobotStudio.Project.UndoContext.CancelUndoStep(CancelUndoStepType.DoNotExecute);
            }
            finally
            {
                RobotStudio.Project.UndoContext.EndUndoStep();
            }
        }

        /// <summary>
        /// Cuts the first selected part by every plane and creates one panel for each distinct side
        /// combination. On any exception the collection is cleared and the exception is rethrown,
        /// so callers never receive a partial result.
        /// </summary>
        internal static PaintPanelCollection PartitionPart(IList<ProjectObject> selectedParts,
            Dictionary<GraphicComponent, Vector3[]> planeCornerList, CancellationToken token = default(CancellationToken))
        {
            if (!CommonFunctions.ValidateSelection(selectedParts))
                throw new InvalidOperationException("Selected point does not lie on the workpiece");

            PaintPanelCollection panelCollection = new PaintPanelCollection();
            try
            {
                token.ThrowIfCancellationRequested();

                // Checks if the parameters are null or not
                if (selectedParts == null || selectedParts.Count < 1)
                    return panelCollection;
                if (planeCornerList == null || planeCornerList.Count == 0)
                    return panelCollection;

                List<ProjectObject> partList = new List<ProjectObject>();
                partList.AddRange(selectedParts);
                // Only the first selection is treated as the part for naming, attributes and
                // parenting, although the mesh model is built from all of them.
                Part part = partList[0] as Part;

                bool isPartitioned = false;
                if (part.Attributes != null)
                {
                    if (part.Attributes.ContainsAttributeKey(Resource_en.MeshPartitioned))
                    {
                        isPartitioned = true;
                    }
                }

                GraphicComponentGroup parent = null;
                PaintMeshModel2 paintMM = null;
                if (isPartitioned)
                {
                    // An already partitioned part reuses a group named after its parent, or named
                    // like a new part's group when it has no parent; a new part gets a group named
                    // from the part plus the mesh model resource name.
                    parent = (part == null || part.Parent == null || !(part.Parent is GraphicComponentGroup)) ? (part.Parent == null ? CommonFunctions.RetrieveGraphicComponentGroup(part.Name + "_" + Resource_en.MeshModel, true, null) : CommonFunctions.RetrieveGraphicComponentGroup(part.Parent.Name, false, null)) : part.Parent as GraphicComponentGroup;

                    paintMM = new PaintMeshModel2(partList, new CancellationToken());
                    token.ThrowIfCancellationRequested();
                }
                else
                {
                    parent = (part == null || part.Parent == null || !(part.Parent is GraphicComponentGroup)) ? CommonFunctions.RetrieveGraphicComponentGroup(part.Name + "_" + Resource_en.MeshModel, true, null) : part.Parent as GraphicComponentGroup;
                    paintMM = new PaintMeshModel2(partList, new CancellationToken());
                    token.ThrowIfCancellationRequested();
                }

                // The name is saved because it is temporarily changed for each panel below and put
                // back afterwards.
                string myPartName = part.Name;
                PartitionMesh(planeCornerList, paintMM);

                List<char[]> grouping = GroupMeshedParts(paintMM);
                try
                {
                for (int iNumberofPartition = 0; iNumberofPartition < grouping.Count; iNumberofPartition++)
                {
                    token.ThrowIfCancellationRequested();
                    // Creates new variable to change the modelname and tag for recognition.
                    PaintMeshModel2 currentPart = new PaintMeshModel2(null, new CancellationToken());
                    foreach (MeshModel2 mm in paintMM.MeshModelList)
                    {
                        char[] a = grouping[iNumberofPartition];
                        char[] b = mm.Tag;
                        if (IsSameValue(a, b))
                        {
                            currentPart.MeshModelList.Add(mm);
                        }
                    }

                    if (currentPart.MeshModelList.Count > 0)
                    {
                        // DisplayParts appears to take the panel name from the part's current
                        // name, so the suffix has to be set before each call. Panel 2 of a part
                        // named "Door" becomes "Door_z2".
                        part.Name = myPartName + "_z" + iNumberofPartition;
                        List<Part> createdPartList = currentPart.CreatePartList(parent);
                        PartSeparation.DisplayParts(ref panelCollection, createdPartList, part, parent);
                    }
                }
                token.ThrowIfCancellationRequested();
                }
                finally
                {
                // The name is restored on success, on a cancel and on an exception.
                part.Name = myPartName;
                }
            }
            catch (Exception)
            {
                panelCollection.Clear();
                throw;
            }
            return panelCollection;
        }

        /// <summary>
        /// Splits one triangle set by plane p and appends one or two models to list, each tagged
        /// with its side of this plane. An empty side is dropped, so a set lying wholly on one side
        /// yields a single model.
        /// </summary>
        private static void BuildPartition(object tag, List<Triangle> triangles, Plane p, int countPlane, int countTotal, List<MeshModel2> list, Matrix4 coordinate)
        {
            MeshModel2 mmPositive = null;
            MeshModel2 mmNegative = null;
            PartitionTriangles(triangles, p, out mmPositive, out mmNegative);
            // Both halves are built with a blank matrix by PartitionTriangles, so the source
            // model's coordinate system is restored here before either half is kept.
            mmPositive.Coordinate = coordinate;
            mmNegative.Coordinate = coordinate;
            // When nothing lies on the positive side, only the negative half is kept and tagged
            // '0'. The next branch is the mirror case, tagged '1'.
            if (mmPositive.TriangleIndices.Count == 0)
            {
                list.Add(mmNegative);
                AddTag(mmNegative, tag, countPlane, countTotal, '0');
            }
            else if (mmNegative.TriangleIndices.Count == 0)
            {
                list.Add(mmPositive);
                AddTag(mmPositive, tag, countPlane, countTotal, '1');
            }
            else
            {
                list.Add(mmPositive);
                AddTag(mmPositive, tag, countPlane, countTotal, '1');
                list.Add(mmNegative);
                AddTag(mmNegative, tag, countPlane, countTotal, '0');
            }
        }

        private static void AddTag(MeshModel2 mm, object tag, int countPlane, int countTotal, char value)
        {
            // The tag holds one character per cutting plane, so its length always equals the
            // number of planes and position countPlane records which side of plane countPlane this
            // piece lies on. With three planes, a piece that fell on the positive side of plane 0
            // and the negative side of plane 1 carries "10" in its first two slots before plane 2
            // is applied.
            char[] tagArray = new char[countTotal];
            if (tag != null)
            {
                // An earlier tag is copied in full, so it must be no longer than countTotal; tags
                // from a different plane count would overflow this array.
                char[] tempArray = (char[])tag;
                for (int i = 0; i < tempArray.Length; i++)
                {
                    tagArray[i] = tempArray[i];
                }
            }
            // Writing the side after copying keeps the decisions of earlier planes intact; only
            // the slot of the current plane changes.
            tagArray[countPlane] = value;
            mm.Tag = tagArray;
        }

        /// <summary>
        /// Two tags are equal only when both are non-null, have the same length and match element
        /// by element. A null on either side is never equal, even to another null.
        /// </summary>
        private static bool IsSameValue(char[] a, char[] b)
        {
            if ((a != null) && (b != null))
            {
                if (a.GetLength(0) == b.GetLength(0))
                {
                    bool exist = true;
                    for (int i = 0; i < a.GetLength(0); i++)
                    {
                        if (b[i] != a[i])
                        {
                            exist = false;
                            break;
                        }
                    }
                    return exist;
                }
            }
            return false;
        }

        /// <summary>
        /// Sorts each triangle by the side tag that CutTriangle leaves on it and on its pieces. A
        /// whole triangle goes straight to its side; a triangle marked OnThePlane is replaced by
        /// its three pieces, two on one side and one on the other.
        /// </summary>
        private static void PartitionTriangles(List<Triangle> triangles, Plane p, out MeshModel2 mmPositive, out MeshModel2 mmNegative)
        {
            mmPositive = new MeshModel2(null, new Matrix4());
            mmNegative = new MeshModel2(null, new Matrix4());
            if (triangles == null)
                return;

            foreach (Triangle t in triangles)
            {
                // The first three entries of the result are read without a count check, so
                // CutTriangle is relied on to return at least three items even for triangles that
                // are not cut.
                List<Triangle> result = t.CutTriangle(p);
                Triangle t1 = result[0];
                Triangle t2 = result[1];
                Triangle t3 = result[2];

                // The tag of the original triangle is read after CutTriangle, so the call is what
                // sets it; moving these checks above the call would read a stale tag.
                if ((Planeside)t.Tag == Planeside.Positive)
                {
                    mmPositive.AddTriangle(t);
                    continue;
                }
                if ((Planeside)t.Tag == Planeside.Negative)
                {
                    mmNegative.AddTriangle(t);
                    continue;
                }

                if ((Planeside)t.Tag == Planeside.OnThePlane)
                {
                    // The six checks cover every way the two same-side pieces can fall among t1,
                    // t2 and t3; the remaining piece always goes to the opposite side.
                    if ((Planeside)t1.Tag == Planeside.Positive && (Planeside)t2.Tag == Planeside.Positive)
                    {
                        mmPositive.AddTriangle(t1);
                        mmPositive.AddTriangle(t2);
                        mmNegative.AddTriangle(t3);
                        continue;
                    }
                    if ((Planeside)t1.Tag == Planeside.Positive && (Planeside)t3.Tag == Planeside.Positive)
                    {
                        mmPositive.AddTriangle(t1);
                        mmPositive.AddTriangle(t3);
                        mmNegative.AddTriangle(t2);
                        continue;
                    }
                    if ((Planeside)t2.Tag == Planeside.Positive && (Planeside)t3.Tag == Planeside.Positive)
                    {
                        mmPositive.AddTriangle(t2);
                        mmPositive.AddTriangle(t3);
                        mmNegative.AddTriangle(t1);
                        continue;
                    }
                    if ((Planeside)t2.Tag == Planeside.Negative && (Planeside)t3.Tag == Planeside.Negative)
                    {
                        mmNegative.AddTriangle(t2);
                        mmNegative.AddTriangle(t3);
                        mmPositive.AddTriangle(t1);
                        continue;
                    }
                    if ((Planeside)t1.Tag == Planeside.Negative && (Planeside)t3.Tag == Planeside.Negative)
                    {
                        mmNegative.AddTriangle(t1);
                        mmNegative.AddTriangle(t3);
                        mmPositive.AddTriangle(t2);
                        continue;
                    }
                    if ((Planeside)t1.Tag == Planeside.Negative && (Planeside)t2.Tag == Planeside.Negative)
                    {
                        mmNegative.AddTriangle(t1);
                        mmNegative.AddTriangle(t2);
                        mmPositive.AddTriangle(t3);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the pitch as half of the size along the given axis.
        /// </summary>
        /// <param name="myAxis">axis</param>
        /// <param name="size">dimensions in x, y, z</param>
        /// <returns>pitch</returns>
        private static double CalculatePitch(Axis myAxis, Vector3 size)
        {
            // An axis value other than X, Y or Z returns 0.
            double pitch = 0;
            if (myAxis == Axis.X)
                pitch = size.x / 2;
            else if (myAxis == Axis.Y)
                pitch = size.y / 2;
            else if (myAxis == Axis.Z)
                pitch = size.z / 2;

            return pitch;
        }

        /// <summary>
        /// Retrieves the axis along which the part is cut, depending on the edge type.
        /// </summary>
        /// <param name="size">dimensions in x, y, z</param>
        /// <param name="alongEdge">edge type</param>
        /// <returns>the axis</returns>
        private static Axis FindAxis(Vector3 size, EnumEdgeType alongEdge)
        {
            // Sorts the axes by size into the largest, the middle one and the smallest. Auto picks
            // the middle axis, AlongWidth the largest and PerpendicularToWidth the smallest. Ties
            // go to X before Y before Z, so a 2×2×1 box has X as the largest and Y as the middle
            // axis.
            Axis myAxis = default(Axis);

            // Extract the largest side(width) and along width
            Axis width = default(Axis), height = default(Axis);
            Axis smallest = default(Axis);
            if (size.x >= size.y && size.x >= size.z)
            {
                width = Axis.X;
                if (size.y >= size.z)
                {
                    height = Axis.Y;
                    smallest = Axis.Z;
                }
                else
                {
                    height = Axis.Z;
                    smallest = Axis.Y;
                }
            }
            else if (size.y >= size.x && size.y >= size.z)
            {
                width = Axis.Y;
                if (size.x >= size.z)
                {
                    height = Axis.X;
                    smallest = Axis.Z;
                }
                else
                {
                    height = Axis.Z;
                    smallest = Axis.X;
                }
            }
            else if (size.z >= size.y && size.z >= size.x)
            {
                width = Axis.Z;
                if (size.y >= size.x)
                {
                    height = Axis.Y;
                    smallest = Axis.X;
                }
                else
                {
                    height = Axis.X;
                    smallest = Axis.Y;
                }
            }

            if ((alongEdge == EnumEdgeType.Auto && height == Axis.X) ||
                (alongEdge == EnumEdgeType.AlongWidth && width == Axis.X) ||
                (alongEdge == EnumEdgeType.PerpendicularToWidth && smallest == Axis.X))
            {
                myAxis = Axis.X;
            }
            else if ((alongEdge == EnumEdgeType.Auto && height == Axis.Y) ||
                (alongEdge == EnumEdgeType.AlongWidth && width == Axis.Y) ||
                (alongEdge == EnumEdgeType.PerpendicularToWidth && smallest == Axis.Y))
            {
                myAxis = Axis.Y;
            }
            else if ((alongEdge == EnumEdgeType.Auto && height == Axis.Z) ||
                (alongEdge == EnumEdgeType.AlongWidth && width == Axis.Z) ||
                (alongEdge == EnumEdgeType.PerpendicularToWidth && smallest == Axis.Z))
            {
                myAxis = Axis.Z;
            }

            return myAxis;
        }

        /// <summary>
        /// Procedure to cut the part along user defined gap (For gen curve).
        /// </summary>
        /// <param name="setting">setting stores all the parameters set by user</param>
        internal static bool GenerateCurve(IList<ProjectObject> partList, double angle,
        PaintTemplate setting, bool createAtCenter, CancellationToken token = default(CancellationToken))
        {
            bool status = false;
            try
            {
                // Checks if the parameters are null or not and numClipping plane entered is valid
                if (partList == null)
                    return false;
                if (partList.Count < 1)
                    return false;

                Vector3 firstCorner;
                Vector3 secondCorner;
                Vector3 minVertex;
                Vector3 maxVertex;
                PaintMeshModel2 paintMM = new PaintMeshModel2(partList, new CancellationToken());
                Collection<Vector3> vCollection = paintMM.GetVerticesInWorld();

                // Calculate the overall max and min vertices values
                BoundingBox.CalculateMinVolumeBoundingBox(vCollection, out firstCorner, out secondCorner, out minVertex, out maxVertex, token);

                // If overall max and min vertices values are w.r.t the same axes
                // then we increment/de-crement it to form the cutting planes
                if (maxVertex.x == minVertex.x)
                {
                    maxVertex.x += 0.005;
                    minVertex.x -= 0.005;
                }

                if (maxVertex.y == minVertex.y)
                {
                    maxVertex.y += 0.005;
                    minVertex.y -= 0.005;
                }

                if (maxVertex.z == minVertex.z)
                {
                    maxVertex.z += 0.005;
                    minVertex.z -= 0.005;
                }

                // The bounding box is rotated only about Z, which is why the size below can be
                // taken directly from the max and min values.
                if (angle != 0)
                {
                    // Rotate the bounding box along z axis as per the user input and render the part again.
                    BoundingBox.RotateBoundingBox(Axis.Z, angle, vCollection, ref firstCorner, ref secondCorner, ref minVertex, ref maxVertex, token);
                }

                if (token.IsCancellationRequested)
                    token.ThrowIfCancellationRequested();

                // Initalize Clipping Plane offset and offsetpath
                Vector3 offset_ptA = new Vector3();
                Vector3 offset_path = new Vector3();

                // NOTE: Bounding Box TransformMatrix is hard coded as rotation by z axis
                // If some other rotation is implemented then this needs to be changed.
                Vector3 size = maxVertex - minVertex;
                Axis myAxis = FindAxis(size, setting.EnumAlongEdge);
                // Value passed as offset from create at origin
                if (createAtCenter)
                {
                    // Minimal offset path, as we could not pass 0 offset in CalculateClippingPlane.
                    setting.OffsetPath = 0.0001;
                    setting.Pitch = CalculatePitch(myAxis, size);
                }

                if (myAxis == Axis.X)
                {
                    offset_ptA.x = setting.OffsetPath;
                    // offset_path is the number of pitches left after the start offset. A size of
                    // 1.0, an offset of 0.1 and a pitch of 0.3 give 3. A zero pitch would make
                    // this infinite.
                    offset_path.x = (size.x - offset_ptA.x) / setting.Pitch;
                }
                else if (myAxis == Axis.Y)
                {
                    offset_ptA.y = setting.OffsetPath;
                    offset_path.y = (size.y - offset_ptA.y) / setting.Pitch;
                }
                else if (myAxis == Axis.Z)
                {
                    offset_ptA.z = setting.OffsetPath;
                    offset_path.z = (size.z - offset_ptA.z) / setting.Pitch;
                }
                // Retrieves for a reverse direction
                Boolean i_offset_path_Z_Axis_inverted = false;
                // Corners C and D start from the far end, so plane placement is reversed.
                if (setting.StartCorner.Equals(Corner.D) ||
                    setting.StartCorner.Equals(Corner.C))
                {
                    i_offset_path_Z_Axis_inverted = true;
                }

                // Get cuttingplanes for each clipping planes and insert it in list2
                List<Vector3[]> myCuttingPlanesList = ClippingPlane.CalculateClippingPlane(firstCorner, secondCorner, minVertex, maxVertex, offset_ptA,
                    offset_path, setting.Pitch, i_offset_path_Z_Axis_inverted, createAtCenter, token);

                if (myCuttingPlanesList != null)
                {
                    // Get list of wires for corresponding clipping planes
                    List<Wire[]> myWiresList = ClippingPlane.CalculateClippingCurve(firstCorner, paintMM, myCuttingPlanesList, setting, token);
                    if (myWiresList != null && myWiresList.Count > 0)
                    {
                        CommonFunctions.RetrieveGraphicComponentGroup(Resource_en.BoundingBox, true, null);
                        CommonFunctions.RetrieveGraphicComponentGroup(Resource_en.ClippingPlane, true, null);
                        CommonFunctions.RetrieveGraphicComponentGroup(Resource_en.ClippingCurve, true, null);
                        CommonFunctions.DisplayClippingCurve(myWiresList, Resource_en.ClippingCurve, new CancellationToken());
                        status = true;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return status;
        }

    }

}
