/*
 * Splits paint parts in a RobotStudio station into smaller parts by mesh body, by mesh face, or by
 * gaps between surface patches, and also moves selected bodies into new parts. Each SeparatePart
 * overload opens one undo step, classifies every selected Part with ResearchPart, and passes it to
 * PreProcessByMeshBody, PreProcessByMeshFace or PreProcessByGap, adding at most one
 * DividePartResult per part. The cancellation token given to SeparatePart is stored in a static
 * field that the preprocess methods poll, so SeparatePart must set it before they run. Gap
 * splitting hands the new parts to DisplayParts, which names them and tags them with the
 * MeshPartitioned attribute that later gap runs check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Properties;
using RobotStudio.API;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh
{
    using BoundingBox = global::RobotStudio.API.BoundingBox;
#region "Public class"

    /// <summary>
    /// The class of DividePart command
    /// </summary>
    public static class PartSeparation
    {
        /// <summary>
        /// Token shared by all preprocess methods; each SeparatePart overload overwrites it on
        /// entry, so it holds whatever token the latest SeparatePart call passed in.
        /// </summary>
        private static CancellationToken cts;


        /// <summary>
        /// Names, groups and tags the parts produced by a gap split, and returns the ones that have
        /// at least one body; attachToGroup is accepted but not read here.
        /// </summary>
        internal static List<Part> DisplayParts(ref PaintPanelCollection newSplittedPartList, List<Part> partList, ProjectObject originalPart, GraphicComponentGroup attachToGroup)
        {
            // A null input list or source part yields an empty list and leaves the collection
            // untouched.
            if (partList == null || originalPart == null) return new List<Part>();

            List<Part> displayedPartList = new List<Part>();

            PaintPanel partitionedPanel = new PaintPanel();

            // The loop index drives the suffix, so skipped empty parts leave gaps in the
            // numbering: with three parts where the middle one has no bodies, the kept parts
            // become Name_0 and Name_2.
            for (int i = 0; i < partList.Count; i++)
            {
                Part part = partList[i];
                if (part != null && part.Bodies.Count > 0)
                {
                    part.Name = string.Format("{0}_{1}", originalPart.Name, i);
                    displayedPartList.Add(part);
                    partitionedPanel.Add(part);
                    // This marker is what PreProcessByGap checks to recognise a part that already
                    // came out of a gap split.
                    part.Attributes.Add(Resource_en.MeshPartitioned, "true");
                }
                else
                {
                    // Parts with no bodies are not kept; their geometry is deleted and they are
                    // left out of the returned list and the panel.
                    part.DeleteGeometry();
                }
            }

            // The panel is appended even when every part was dropped, so the collection always
            // grows by exactly one panel per call.
            newSplittedPartList.Add(partitionedPanel);
            return displayedPartList;
        }

        /// <summary>
        /// Remove parts from graphic component group
        /// </summary>
        /// <param name="partList">selected part list</param>
        public static void RemoveOriginalPart(List<ProjectObject> partList)
        {
            // Non-Part objects are skipped; for each part the geometry is deleted first and then
            // the part is detached from its owner.
            foreach (ProjectObject po in partList)
            {
                Part part = po as Part;
                if (part != null)
                {
                    part.DeleteGeometry();
                    // Only a group or a station parent is handled; a part with any other parent
                    // type keeps its place in that parent after its geometry is deleted.
                    if (part.Parent != null && part.Parent is GraphicComponentGroup)
                        (part.Parent as GraphicComponentGroup).GraphicComponents.Remove(part);
                    else if (part.Parent != null && part.Parent is Station)
                        (part.Parent as Station).GraphicComponents.Remove(part);
                }
            }
        }

        #region "Extract Part"
        /// <summary>
        /// ExtractPart function
        /// </summary>
        /// <param name="selectedFaceList">selected Face List</param>
        internal static bool ExtractPart(IList<ProjectObject> selectedFaceList, out List<Part> extractedPartList)
        {
            // Moves the selected bodies out of their owning parts into one new part per owner, and
            // returns true only when at least one new part was created.
            bool rtn = false;
            extractedPartList = new List<Part>();

            try
            {
                // An empty selection skips all work, so the out list stays empty and the method
                // returns false.
                if (selectedFaceList.Count > 0)
                {
                    List<Part> partList = new List<Part>();
                    // First pass collects each distinct parent part of the selected Body objects;
                    // selected items that are not bodies are ignored throughout.
                    foreach (ProjectObject po in selectedFaceList)
                    {
                        if (po is Body)
                        {
                            Part partParent = po.Parent as Part;
                            bool isExitPartParent = partList.Any(p => p == partParent);
                            if (isExitPartParent)
                            {
                                continue;
                            }
                            partList.Add(partParent);
                        }
                    }
                    // Second pass creates one new part per collected parent, so bodies from three
                    // different parts end up in three new parts.
                    foreach (DRAVEVIO.Robotics.RobotStudio.Stations.Part part in partList)
                    {
                        // The target group is looked up by the name of the source part's parent,
                        // and the new part is added to it before any bodies are moved.
                        GraphicComponentGroup gcg = CommonFunctions.RetrieveGraphicComponentGroup(part.Parent.Name, false);
                        Part newPart = new Part();
                        // The new part copies both matrices of its source so the moved bodies keep
                        // their position in the station.
                        newPart.Transform.GlobalMatrix = part.Transform.GlobalMatrix;
                        newPart.Transform.Matrix = part.Transform.Matrix;
                        // Add the Part to the GCG
                        gcg.GraphicComponents.Add(newPart);
                        // Walks the whole selection again for each parent and moves only the
                        // bodies whose parent is the current source part.
                        foreach (ProjectObject po in selectedFaceList)
                        {
                            Part partInside = null;
                            Matrix4 globalMatrix = new Matrix4();
                            Body body = null;
                            if (po is Body)
                            {
                                body = po as Body;
                                partInside = body.Parent as Part;
                                globalMatrix = body.Transform.GlobalMatrix;
                            }
                            if (body != null)
                            {
                                // The body is removed from the source part before being added to
                                // the new one, so each body belongs to just one part at a time.
                                if (partInside == part)
                                {
                                    partInside.Bodies.Remove(body);
                                    newPart.Bodies.Add(body);
                                }
                            }
                        }
                        // The name is made unique within the target group, starting from the
                        // source part's name.
                        newPart.Name = CommonFunctions.CreateUniqueName(gcg, part.Name);
                        extractedPartList.Add(newPart);
                        // A source part that came from a gap split passes its MeshPartitioned
                        // marker on, so later gap runs treat the extracted part the same way.
                        if (part.Attributes != null && part.Attributes.ContainsAttributeKey(Resource_en.MeshPartitioned))
                        {
                            newPart.Attributes.Add(Resource_en.MeshPartitioned, "true");
                        }
                    }
                }

                // Success means at least one new part exists; exceptions are passed on to the
                // caller unchanged.
                if (extractedPartList.Count > 0)
                {
                    rtn = true;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return rtn;
        }

        #endregion

        #region "Divide Part"

        /// <summary>
        /// Expand parts depending on the function selected
        /// </summary>
        /// <param name="selectedParts">parts selected</param>
        /// <param name="tolerance">filter size</param>
        /// <param name="meshPart">indicates if the separation must be by mesh body</param>
        /// <param name="value">parts before and after separation and filtering them</param>
        /// <returns>List of results of the operation</returns>
        internal static List<DividePartResult> SeparatePart(IList<GraphicComponent> selectedParts, double tolerance, bool meshPart, CancellationToken ct, out List<int> value)
        {
            // Expand mode (meshPart false) splits mesh-level parts by body or face; mesh mode
            // (meshPart true) splits gap-level parts into patches. The other combination gets a
            // status only: FurtherExpand or PartAlreadyExpanded. All work runs inside one undo
            // step.
            if (meshPart)
                Project.UndoContext.BeginUndoStep("Mesh Part " + DateTime.Now.TimeOfDay.Seconds);
            else
                Project.UndoContext.BeginUndoStep("Expand Part " + DateTime.Now.TimeOfDay.Seconds);

            Dictionary<string, ErrorCodes> processedPart = new Dictionary<string, ErrorCodes>();
            List<DividePartResult> results = new List<DividePartResult>();
            // The out list is replaced by each preprocess call, so on return it holds the counts
            // from the last part that was preprocessed, or stays empty if none was.
            value = new List<int>();
            Dictionary<Part, List<Part>> totalPreProcesedPartList = new Dictionary<Part, List<Part>>();
            try
            {
                int i = 0;
                bool result = true;
                cts = ct;
                foreach (object item in selectedParts)
                {
                    // Cancellation is checked before each part; the preprocess methods check it
                    // again inside their own loops through the stored field.
                    cts.ThrowIfCancellationRequested();
                    i++;
                    // Items that are not Part objects are skipped without a result entry.
                    Part part = item as Part;
                    if (part == null)
                    {
                        continue;
                    }
                    // A part is filtered when at least two of its three extents are below the
                    // tolerance: with tolerance 1 and extents 0.5, 0.3 and 10 the x and y test
                    // holds, so the part is removed from its parent collection.
                    if (tolerance > 0)
                    {
                        BoundingBox permanentBox = part.GetBoundingBox(false);
                        Vector3 dimensions = permanentBox.max - permanentBox.min;
                        if (((dimensions.x < tolerance) && (dimensions.y < tolerance)) || ((dimensions.x < tolerance) && (dimensions.z < tolerance)) || ((dimensions.z < tolerance) && (dimensions.y < tolerance)))
                        {
                            GetParent(part).Remove(part);
                            results.Add(new DividePartResult(ErrorCodes.PartFiltered, part, null));
                            continue;
                        }
                    }
                    // Parts with no triangles are removed from their parent and reported as
                    // filtered, just like undersized parts.
                    ProcessLevel processLevel = ResearchPart(part);
                    if (processLevel == ProcessLevel.NoTriangle)
                    {
                        GetParent(part).Remove(part);
                        results.Add(new DividePartResult(ErrorCodes.PartFiltered, part, null));
                        continue;
                    }
                    ErrorCodes errorCode = ErrorCodes.None;
                    if (processLevel == ProcessLevel.MeshBody || processLevel == ProcessLevel.MeshFace)
                    {
                        if (!meshPart)
                        {
                            Tuple<ErrorCodes, List<Part>> pList = null;
                            if (processLevel == ProcessLevel.MeshBody)
                            {
                                pList = PreProcessByMeshBody(part, tolerance, out value);
                            }
                            else
                            {
                                pList = PreProcessByMeshFace(part, tolerance, out value);
                            }
                            errorCode = pList.Item1;
                            results.Add(new DividePartResult(errorCode, part, pList.Item2));
                            // Only a full or partial split is stored in the per-part map; failed
                            // or fully filtered parts appear only in the results.
                            if (errorCode == ErrorCodes.Success || errorCode == ErrorCodes.SubPartsFiltered)
                            {
                                totalPreProcesedPartList.Add(part, pList.Item2);
                            }
                        }
                        else
                        {
                            results.Add(new DividePartResult(ErrorCodes.FurtherExpand, part, null));
                        }
                    }
                    else if (processLevel == ProcessLevel.Gap)
                    {
                        if (meshPart)
                        {
                            Tuple<ErrorCodes, List<Part>> pList = PreProcessByGap(part, tolerance, out value);
                            errorCode = pList.Item1;
                            results.Add(new DividePartResult(errorCode, part, pList.Item2));
                            // In mesh mode only a full Success is stored, since the gap split
                            // returns no SubPartsFiltered code.
                            if (errorCode == ErrorCodes.Success)
                            {
                                totalPreProcesedPartList.Add(part, pList.Item2);
                            }
                        }
                        else
                        {
                            results.Add(new DividePartResult(ErrorCodes.PartAlreadyExpanded, part, null));
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // On cancellation or any other error the open undo step is cancelled with the
                // Commit type before the exception propagates.
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Commit);
                throw;
            }
            catch
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Commit);
                throw;
            }
            finally
            {
                // EndUndoStep runs on every path, so each BeginUndoStep above is always closed,
                // whether the loop finished or threw.
                Project.UndoContext.EndUndoStep();

            }

            return results;
        }

        /// <summary>
        /// Split parts depending on the split level selected
        /// </summary>
        /// <param name="selectedParts">parts selected</param>
        /// <param name="splitLevel">level at which the parts are split</param>
        /// <param name="value">parts before and after separation and filtering them</param>
        /// <returns>List of results of the operation</returns>
        internal static List<DividePartResult> SeparatePart(IList<GraphicComponent> selectedParts, SplitLevel splitLevel, CancellationToken ct, out List<int> value)
        {

            // Splits only the parts whose researched level matches the requested split level, with
            // no size filtering (tolerance 0). The undo step is handled exactly as in the
            // tolerance overload.
            Project.UndoContext.BeginUndoStep(string.Format("Split Part by {0}", splitLevel));

            List<DividePartResult> results = new List<DividePartResult>();
            value = new List<int>();
            try
            {
                // Stores the token for the preprocess methods; this loop itself checks the ct
                // argument directly.
                cts = ct;

                foreach (GraphicComponent item in selectedParts)
                {
                    ct.ThrowIfCancellationRequested();

                    Part part = item as Part;
                    if (part == null)
                    {
                        continue;
                    }

                    ProcessLevel processLevel = ResearchPart(part);

                    Tuple<ErrorCodes, List<Part>> pList = null;
                    // A mismatch between the part's level and the requested level adds a status
                    // without splitting: PartAlreadyExpanded for mesh levels, PartAlreadyDivided
                    // for gap level.
                    if (processLevel == ProcessLevel.MeshBody)
                    {
                        if (splitLevel != SplitLevel.Body)
                        {
                            results.Add(new DividePartResult(ErrorCodes.PartAlreadyExpanded, part, null));
                            continue;
                        }
                        pList = PreProcessByMeshBody(part, 0, out value);
                    }
                    else if (processLevel == ProcessLevel.MeshFace)
                    {
                        if (splitLevel != SplitLevel.Face)
                        {
                            results.Add(new DividePartResult(ErrorCodes.PartAlreadyExpanded, part, null));
                            continue;
                        }
                        pList = PreProcessByMeshFace(part, 0, out value);
                    }
                    else if (processLevel == ProcessLevel.Gap)
                    {
                        if (splitLevel != SplitLevel.Gap)
                        {
                            results.Add(new DividePartResult(ErrorCodes.PartAlreadyDivided, part, null));
                            continue;
                        }
                        pList = PreProcessByGap(part, 0, out value);
                    }
                    // A NoTriangle part leaves pList null and gets no result entry.
                    if (pList != null)
                    {
                        // Only Success carries the sub-parts; PartAlreadyDivided and
                        // PartAlreadyExpanded are recorded without them. Any other code, such as
                        // ErrorInExecution or PartFiltered, adds no result entry.
                        if (pList.Item1 == ErrorCodes.Success)
                        {
                            results.Add(new DividePartResult(pList.Item1, part, pList.Item2));
                        }
                        else
                        {
                            if (pList.Item1 == ErrorCodes.PartAlreadyDivided)
                            {
                                results.Add(new DividePartResult(ErrorCodes.PartAlreadyDivided, part, null));
                            }
                            else
                            {
                                if (pList.Item1 == ErrorCodes.PartAlreadyExpanded)
                                {
                                    results.Add(new DividePartResult(ErrorCodes.PartAlreadyExpanded, part, null));
                                }
                            }
                        }
                    }
                }

            }
            catch (OperationCanceledException)
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Commit);
                throw;
            }
            catch
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Commit);
                throw;
            }
            finally
            {
                Project.UndoContext.EndUndoStep();

            }

            return results;
        }

        /// <summary>
        /// Research for the state of the part
        /// </summary>
        public static ProcessLevel ResearchPart(Part part)
        {
            // Classifies a part from its body, face and triangle counts; MeshFace is the default,
            // and it is returned after a message box if reading the mesh throws.
            ProcessLevel pl = ProcessLevel.MeshFace;
            try
            {
                int bodyCount = 0;
                int faceCount = 0;
                int triangleCount = 0;
                MeshPart mp = GetMesh(part);
                // When the mesh part has a built mesh, its summary info supplies the counts
                // directly.
                if (mp != null && mp.Mesh != null)
                {
                    MeshInfo info = mp.Mesh.GetInfo();
                    bodyCount = info.NumberOfBodies;
                    faceCount = info.NumberOfFaces;
                    triangleCount = info.NumberOfTriangles;
                }
                else if (mp != null)
                {
                    // Otherwise counts are summed from the bodies and faces, and the vertex total
                    // is divided by three to estimate triangles: 36 vertices across all faces give
                    // 12 triangles.
                    bodyCount = mp.Bodies.Count;
                    for (int j = 0; j < mp.Bodies.Count; j++)
                    {
                        faceCount += mp.Bodies[j].Faces.Count;
                        for (int faceID = 0; faceID < mp.Bodies[j].Faces.Count; faceID++)
                        {
                            triangleCount += mp.Bodies[j].Faces[faceID].Vertices.Count;
                        }
                    }
                    triangleCount = triangleCount / 3;
                }
                // A part with no mesh at all also ends here with zero triangles, so it becomes
                // NoTriangle.
                if (triangleCount == 0)
                {
                    pl = ProcessLevel.NoTriangle;
                }
                else if (bodyCount == 1 && faceCount == 1 && triangleCount > 1)
                {
                    pl = ProcessLevel.Gap;
                }
                else if (bodyCount == triangleCount)
                {
                    pl = ProcessLevel.Gap;
                }
                else if (bodyCount > 1 && bodyCount < faceCount)
                {
                    pl = ProcessLevel.MeshBody;
                }
                else
                {
                    pl = ProcessLevel.MeshFace;
                }
                return pl;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "ResearchPart");
            }
            return pl;
        }

        /// <summary>
        /// PreProcess the part by Mesh Body
        /// </summary>
        /// <param name="part">part</param>
        /// <param name="tolerance">Filter size</param>
        /// <param name="value">parts before and after separation and filtering them</param>
        /// <returns>Error Code indicating how everything was execute</returns>
        private static Tuple<ErrorCodes, List<Part>> PreProcessByMeshBody(Part part, double tolerance, out List<int> value)
        {
            // Builds one new part per mesh body, skipping undersized bodies, and reports the kept
            // and filtered body counts in value.
            value = new List<int>();
            int bodyCount = 0;
            int filteredBodyCount = 0;
            // The new parts are added to this fresh group, which is named after the source part
            // and not attached to the station here.
            GraphicComponentGroup gcg = new GraphicComponentGroup();
            gcg.Name = part.Name;

            List<Part> subPartList = new List<Part>();
            ErrorCodes errorCode = ErrorCodes.None;
            try
            {
                MeshPart mp = GetMesh(part);

                bodyCount = mp.Bodies.Count;
                for (int i = 0; i < mp.Bodies.Count; i++)
                {
                    cts.ThrowIfCancellationRequested();
                    MeshBody mb = mp.Bodies[i];
                    // Bodies use the same two-of-three extents test as whole parts; a filtered
                    // body still uses up its index, so names can skip numbers.
                    if (tolerance > 0)
                    {
                        BoundingBox permanentBox = mb.GetBoundingBox();
                        Vector3 dimensions = permanentBox.max - permanentBox.min;
                        if (((dimensions.x < tolerance) && (dimensions.y < tolerance)) || ((dimensions.x < tolerance) && (dimensions.z < tolerance)) || ((dimensions.z < tolerance) && (dimensions.y < tolerance)))
                        {
                            filteredBodyCount++;
                            continue;
                        }
                    }
                    Part p = new Part(false);
                    MeshPart meshPart = new MeshPart();
                    // Each new part gets a mesh at Medium detail holding one source body, and the
                    // mesh is rebuilt before the part is named and positioned.
                    p.Mesh[DetailLevels.Medium] = meshPart;
                    meshPart.Bodies.Add(mp.Bodies[i]);
                    p.Mesh.Rebuild();
                    // Names follow the one-based body index, so body 0 becomes Name_1.
                    p.Name = part.Name + "_" + (i + 1);
                    gcg.GraphicComponents.Add(p);
                    p.Transform.GlobalMatrix = part.Transform.GlobalMatrix;
                    p.Transform.Matrix = part.Transform.Matrix;
                    subPartList.Add(p);
                }
                // The status follows the kept count: with 4 bodies and 1 filtered, 3 remain and
                // the code is SubPartsFiltered; with all 4 filtered it is PartFiltered.
                bodyCount -= filteredBodyCount;
                if (bodyCount == 0)
                {
                    errorCode = ErrorCodes.PartFiltered;
                }
                else if (filteredBodyCount > 0)
                {
                    errorCode = ErrorCodes.SubPartsFiltered;
                }
                else
                {
                    errorCode = ErrorCodes.Success;
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates to SeparatePart; any other failure becomes
                // ErrorInExecution with whatever sub-parts were built so far.
                throw;

            }
            catch (Exception)
            {

                errorCode = ErrorCodes.ErrorInExecution;
            }

            // The counts are written after the try block, so value holds the kept and filtered
            // counts even when execution failed.
            value.Add(bodyCount);
            value.Add(filteredBodyCount);
            return new Tuple<ErrorCodes, List<Part>>(errorCode, subPartList);
        }

        /// <summary>
        /// PreProcess the part by Mesh Face
        /// </summary>
        /// <param name="part">part</param>
        /// <param name="tolerance">Filter size</param>
        /// <param name="value">parts before and after separation and filtering them</param>
        /// <returns>Error Code indicating how everything was execute</returns>
        private static Tuple<ErrorCodes, List<Part>> PreProcessByMeshFace(Part part, double tolerance, out List<int> value)
        {
            // Builds one new part per mesh face across all bodies, skipping faces that are empty
            // or undersized when a tolerance is set.
            ErrorCodes errorCode = ErrorCodes.None;
            value = new List<int>();
            int faceCount = 0;
            int filteredFaceCount = 0;
            GraphicComponentGroup gcg = new GraphicComponentGroup();
            gcg.Name = part.Name;
            // c counts every face visited across all bodies, filtered ones included, so the Name_c
            // suffixes stay unique across bodies but may skip numbers.
            int c = 0;
            List<Part> subPartList = new List<Part>();

            try
            {
                MeshPart mp = GetMesh(part);
                for (int i = 0; i < mp.Bodies.Count; i++)
                {
                    faceCount += mp.Bodies[i].Faces.Count;
                    for (int j = 0; j < mp.Bodies[i].Faces.Count; j++)
                    {
                        cts.ThrowIfCancellationRequested();
                        c++;
                        MeshFace mf = mp.Bodies[i].Faces[j];

                        if (tolerance > 0)
                        {
                            // Faces with no triangle indices are dropped only when filtering is
                            // active; with tolerance 0 they still become parts.
                            if (mf.TriangleIndices.Count == 0)
                            {
                                filteredFaceCount++;
                                continue;
                            }
                            BoundingBox permanentBox = mf.BoundingBox;
                            Vector3 dimensions = permanentBox.max - permanentBox.min;
                            if (((dimensions.x < tolerance) && (dimensions.y < tolerance)) || ((dimensions.x < tolerance) && (dimensions.z < tolerance)) || ((dimensions.z < tolerance) && (dimensions.y < tolerance)))
                            {
                                filteredFaceCount++;
                                continue;
                            }
                        }
                        // Each kept face is wrapped in a new single-face body inside a new
                        // Medium-detail mesh, then rebuilt, named and positioned like the source
                        // part.
                        MeshBody meshBody = new MeshBody();
                        meshBody.Faces.Add(mf);
                        Part p = new Part(false);
                        MeshPart meshPart = new MeshPart();
                        p.Mesh[DetailLevels.Medium] = meshPart;
                        meshPart.Bodies.Add(meshBody);
                        p.Mesh.Rebuild();
                        p.Name = part.Name + "_" + c;
                        gcg.GraphicComponents.Add(p);
                        p.Transform.GlobalMatrix = part.Transform.GlobalMatrix;
                        p.Transform.Matrix = part.Transform.Matrix;
                        subPartList.Add(p);
                    }
                }
                // Same status rule as the body split: with 10 faces and 2 filtered, 8 remain and
                // the code is SubPartsFiltered.
                faceCount -= filteredFaceCount;
                if (faceCount == 0)
                {
                    errorCode = ErrorCodes.PartFiltered;
                }
                else if (filteredFaceCount > 0)
                {
                    errorCode = ErrorCodes.SubPartsFiltered;
                }
                else
                {
                    errorCode = ErrorCodes.Success;
                }
            }
            catch (OperationCanceledException)
            {
                throw;

            }
            catch (Exception)
            {
                errorCode = ErrorCodes.ErrorInExecution;
            }
            value.Add(faceCount);
            value.Add(filteredFaceCount);
            return new Tuple<ErrorCodes, List<Part>>(errorCode, subPartList);
        }

        /// <summary>
        /// PreProcess the part in Gaps
        /// </summary>
        /// <param name="part">part</param>
        /// <param name="tolerance">Filter size</param>
        /// <param name="value">parts before and after separation and filtering them</param>
        /// <returns>Error Code indicating how everything was execute</returns>
        private static Tuple<ErrorCodes, List<Part>> PreProcessByGap(Part part, double tolerance, out List<int> value)
        {
            // Splits one part into surface patches, optionally drops small patches, and creates
            // new parts only when the source part sits in a GraphicComponentGroup.
            ErrorCodes errorCode = ErrorCodes.None;
            value = new List<int>();
            GraphicComponentGroup tmpGroup = null;

            PaintPanelCollection partitionedCollection = new PaintPanelCollection();
            int filteredPatchCount = 0;
            List<Part> displayedPartList = new List<Part>();
            try
            {
                cts.ThrowIfCancellationRequested();

                List<ProjectObject> partList = new List<ProjectObject>();
                partList.Add(part);
                // The model is built with a fresh token, and the shared token is assigned straight
                // afterwards so patch building below can be cancelled.
                PaintMeshModel2 modelMesh = new PaintMeshModel2(partList, new CancellationToken());
                modelMesh.CancellationToken = cts;
                // Patches are built for each mesh model in parallel; a cancellation inside this
                // loop arrives wrapped in an AggregateException, which the catch below unwraps.
                Parallel.ForEach(modelMesh.MeshModelList, (mm) => { mm.BuildPatches(); });
                int p_patchCount = modelMesh.GetPatchCount();

                if (tolerance > 0)
                {
                    foreach (MeshModel2 mmd in modelMesh.MeshModelList)
                    {
                        mmd.FilterPatches(tolerance);
                    }

                    // Filtered patches are the drop in the patch count: 10 patches before
                    // filtering and 7 after give a filtered count of 3.
                    filteredPatchCount = p_patchCount - modelMesh.GetPatchCount();
                }

                p_patchCount -= filteredPatchCount;
                // When no patches remain the source part is removed from its parent and value is
                // left empty.
                if (p_patchCount == 0)
                {
                    GetParent(part).Remove(part);
                    return new Tuple<ErrorCodes, List<Part>>(ErrorCodes.PartFiltered, new List<Part>());
                }
                else
                {
                    value.Add(p_patchCount);
                    value.Add(filteredPatchCount);
                }
                bool isPartAlreadyPartitioned = false;
                if (part.Attributes != null && part.Attributes.ContainsAttributeKey(Resource_en.MeshPartitioned))
                {
                    isPartAlreadyPartitioned = true;
                }

                if (isPartAlreadyPartitioned)
                {
                    // A part that already carries the partition marker and still forms exactly one
                    // unfiltered patch is reported as already divided instead of being re-split.
                    if (p_patchCount == 1 && filteredPatchCount == 0)
                    {
                        return new Tuple<ErrorCodes, List<Part>>(ErrorCodes.PartAlreadyDivided, new List<Part>());
                    }
                }

                if (part.Parent != null && part.Parent is GraphicComponentGroup)
                    tmpGroup = part.Parent as GraphicComponentGroup;

                // With a parent that is not a group, no parts are created and the code stays None
                // with an empty list.
                if (tmpGroup != null)
                {
                    if (p_patchCount > 0)
                    {
                        // The model creates the patch parts in the parent group, and DisplayParts
                        // then names, tags and panels them.
                        List<Part> partList2 = modelMesh.CreatePartList(tmpGroup);
                        displayedPartList = DisplayParts(ref partitionedCollection, partList2, part, tmpGroup);
                    }
                    errorCode = ErrorCodes.Success;
                }
            }
            catch (OperationCanceledException)
            {
                throw;

            }
            catch (Exception ex)
            {
                // A cancellation raised inside Parallel.ForEach is rethrown as a plain
                // OperationCanceledException so the caller's cancel handler runs; other errors
                // become ErrorInExecution.
                AggregateException ae = ex as AggregateException;
                if (ae != null && ae.Flatten().InnerExceptions.Any(e => e is OperationCanceledException))
                    throw new OperationCanceledException(cts);
                errorCode = ErrorCodes.ErrorInExecution;
            }

            return new Tuple<ErrorCodes, List<Part>>(errorCode, displayedPartList);
        }

        #endregion

        #region "Private functions"

        /// <summary>
        /// Get the final mesh of the Part
        /// </summary>
        /// <param name="part">part</param>
        /// <returns>the available mesh</returns>
        private static MeshPart GetMesh(Part part)
        {
            // Returns the first mesh found in the order Medium, Coarse, Fine, or null when the
            // part has none of them.
            MeshPart mp = null;
            mp = part.Mesh[DetailLevels.Medium];
            if (mp == null)
                mp = part.Mesh[DetailLevels.Coarse];
            if (mp == null)
                mp = part.Mesh[DetailLevels.Fine];
            return mp;
        }

        /// <summary>
        /// Get the parent of the Graphic component
        /// </summary>
        /// <param name="part">part</param>
        /// <returns>the parent</returns>
        private static GraphicComponentCollection GetParent(Part part)
        {
            // Returns the component collection of a group or station parent, and null for any
            // other parent or no parent.
            GraphicComponentCollection gcc = null;
            if (part.Parent != null)
                if (part.Parent is GraphicComponentGroup)
                    gcc = (part.Parent as GraphicComponentGroup).GraphicComponents;
                else if (part.Parent is Station)
                    gcc = (part.Parent as Station).GraphicComponents;
            return gcc;
        }
        #endregion

        #endregion
    }
}
