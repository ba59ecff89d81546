/*
 * Joins and orders wires taken from CAD bodies. JoinCurves repeatedly pairs a wire with the
 * nearest wire whose endpoint lies within a gap tolerance. It bridges any remaining gap with a
 * straight line body and passes the surviving wires to Body.JoinCurves. ArrangeWires builds one
 * ordered chain by growing it at either end with the nearest remaining wire, reversing wires where
 * needed. Wire ends come from GetWireVertex and ArrangeEdges, which order a wire's edges into a
 * connected run. Ends are compared in global coordinates after applying each body's transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using Quaternion = DRAVEVIO.Robotics.Math.Quaternion;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio;



namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Mesh
{
    /// <summary>
    /// <para>Title       : Helper</para>
    /// <para>Description : The Helper shortcut to help deal with complicate work.</para>
    /// </summary>	
    public class GeometryHelper
    {

        /// <summary>
        /// Returns the two free ends of a wire in its body's coordinates, taken from the ordered
        /// run built by ArrangeEdges rather than from coedge order. A true flag means the edge is
        /// walked start to end, so the run starts at the first edge's StartVertex and ends at the
        /// last edge's EndVertex; a false flag swaps the vertex used. The wire needs at least one
        /// coedge, otherwise both lists are empty and reading element 0 throws.
        /// </summary>
        public static void GetWireVertex(Wire wire, out Vector3 startVertex, out Vector3 endVertex)
        {
            List<Edge> listofEdge = new List<Edge>();
            List<bool> listofEdgeDir = new List<bool>();
            ArrangeEdges(wire, out listofEdge, out listofEdgeDir);

            if (listofEdgeDir[0])
            {
                startVertex = listofEdge[0].StartVertex.Position;
            }
            else
            {
                startVertex = listofEdge[0].EndVertex.Position;
            }
            if (listofEdgeDir[listofEdgeDir.Count - 1])
            {
                endVertex = listofEdge[listofEdge.Count - 1].EndVertex.Position;
            }
            else
            {
                endVertex = listofEdge[listofEdge.Count - 1].StartVertex.Position;
            }
        }

        /// <summary>
        /// Joins wires into bodies, first closing endpoint gaps up to tolerance when it is
        /// positive. An empty input returns null on both paths.
        /// </summary>
        public static Body[] JoinCurves(Wire[] wires, double tolerance)
        {
            if (tolerance <= 0.0)
            {
                if (wires.Length == 0)
                {
                    return null;
                }
                if (wires.Length == 1)
                {
                    // A single wire is passed twice to Body.JoinCurves, just as a single surviving
                    // wire is at the end of the method.
                    return Body.JoinCurves(new Wire[] { wires[0], wires[0] });
                }
                else
                {
                    return Body.JoinCurves(wires);
                }
            }

            // myCheckJoinWireList holds wires still to be tried and myJoinWireList collects final
            // wires. Every pass removes exactly one wire net from the check list: either the
            // current wire becomes final, or the current wire and its partner are replaced by
            // their joined wire. The loop therefore runs exactly wires.Length times.
            List<Wire> myJoinWireList = new List<Wire>();
            List<Wire> myCheckJoinWireList = new List<Wire>();
            myCheckJoinWireList.AddRange(wires);

            while (myCheckJoinWireList.Count > 0)
            {
                Wire currentWire = myCheckJoinWireList[0];
                myCheckJoinWireList.Remove(currentWire);
                Wire findWire = null;
                Wire connectWire = null;
                // Only the check list is searched, so a wire already in the final list is never
                // revisited, even if a later joined wire ends near it.
                FindClosestWire(currentWire, myCheckJoinWireList.ToArray(), tolerance, out findWire, out connectWire);
                if (findWire != null)
                {
                    // A non-null connectWire is a line spanning the gap between the two nearest
                    // endpoints, and all three wires are joined together.
                    if (connectWire != null)
                    {
                        Body[] newBodyJoin = Body.JoinCurves(new Wire[] { currentWire, findWire, connectWire });
                        // Success means exactly one body came back. Its first wire replaces both
                        // inputs at the head of the check list, so the grown wire is tried again
                        // on the next pass. Example: A ends at (10,0,0), B starts at (10.2,0,0),
                        // tolerance 0.5, so A, B and a 0.2 bridge form AB.
                        if (newBodyJoin.Length == 1)
                        {
                            myCheckJoinWireList.Remove(findWire);
                            myCheckJoinWireList.Insert(0, newBodyJoin[0].Shells[0].Wires[0]);
                        }
                        else
                        {
                            // When the join gives other than one body, only the current wire is
                            // made final; findWire stays in the check list and may still join a
                            // later wire.
                            myJoinWireList.Add(currentWire);
                        }

                    }
                    else
                    {
                        Body[] newBodyJoin = Body.JoinCurves(new Wire[] { currentWire, findWire });
                        if (newBodyJoin.Length == 1)
                        {
                            myCheckJoinWireList.Remove(findWire);
                            myCheckJoinWireList.Insert(0, newBodyJoin[0].Shells[0].Wires[0]);
                        }
                        else
                        {
                            myJoinWireList.Add(currentWire);
                        }
                    }
                }
                else
                {
                    myJoinWireList.Add(currentWire);
                }
            }

            // The final list is empty only when wires was empty, because the last wire taken from
            // the check list always ends up in it.
            if (myJoinWireList.Count == 0)
            {
                return null;
            }
            if (myJoinWireList.Count == 1)
            {
                return Body.JoinCurves(new Wire[] { myJoinWireList[0], myJoinWireList[0] });
            }
            else
            {
                return Body.JoinCurves(myJoinWireList.ToArray());
            }
        }

        /// <summary>
        /// Find Closest Wire
        /// </summary>
        /// <param name="currentWire"></param>
        /// <param name="searchListofWires"></param>
        /// <param name="tolerance"></param>
        /// <param name="findWire"></param>
        /// <param name="connectWire"></param>
        public static void FindClosestWire(Wire currentWire, Wire[] searchListofWires, double tolerance, out Wire findWire, out Wire connectWire)
        {
            // disTol starts at the tolerance and shrinks to each accepted gap. A later wire is
            // accepted only if it is at least as close, and with <= an equally close later wire
            // replaces the earlier one. Both outputs stay null when no endpoint lies within
            // tolerance.
            double disTol = tolerance;
            findWire = null;
            connectWire = null;
            Vector3 currentWire_StartVertex;
            Vector3 currentWire_EndVertex;
            // Body-local endpoints are mapped through the global matrix so that wires on different
            // bodies are compared in one space.
            GetWireVertex(currentWire, out currentWire_StartVertex, out currentWire_EndVertex);
            currentWire_StartVertex = currentWire_StartVertex.TransformPoint(
                        currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
            currentWire_EndVertex = currentWire_EndVertex.TransformPoint(
            currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
            foreach (Wire searchWire in searchListofWires)
            {
                Vector3 findWire_StartVertex;
                Vector3 findWire_EndVertex;
                GetWireVertex(searchWire, out findWire_StartVertex, out findWire_EndVertex);
                findWire_StartVertex = findWire_StartVertex.TransformPoint(searchWire.Body.Transform.GlobalMatrix,
                                                Matrix4.Identity);
                findWire_EndVertex = findWire_EndVertex.TransformPoint(
                searchWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
                // tol1 to tol4 are the start-start, start-end, end-start and end-end gaps. Only
                // the smallest is tested against disTol, with ties going to the earlier branch.
                // Example: current wire runs (0,0,0) to (10,0,0), search wire (10.2,0,0) to
                // (20,0,0); tol3 = 0.2 is smallest, so with tolerance 0.5 it is accepted, disTol
                // becomes 0.2 and a bridge runs from (10,0,0) to (10.2,0,0).
                double tol1 = currentWire_StartVertex.Distance(findWire_StartVertex);
                double tol2 = currentWire_StartVertex.Distance(findWire_EndVertex);
                double tol3 = currentWire_EndVertex.Distance(findWire_StartVertex);
                double tol4 = currentWire_EndVertex.Distance(findWire_EndVertex);
                if (tol1 <= tol2 && tol1 <= tol3 && tol1 <= tol4)
                {
                    if (tol1 <= disTol)
                    {
                        disTol = tol1;
                        findWire = searchWire;

                        // A gap that is zero, or that AlmostEquals treats as zero, needs no
                        // bridge, so any connectWire set for an earlier candidate is cleared.
                        if (tol1 > 0.0)
                        {
                            Vector3 wireVertex1 = currentWire_StartVertex;
                            Vector3 wireVertex2 = findWire_StartVertex;
                            if (wireVertex1.AlmostEquals(wireVertex2))
                            {
                                connectWire = null;
                            }
                            else
                            {
                                // If CreateLine throws, the wire is still returned as findWire
                                // without a bridge, and JoinCurves then joins the two wires alone.
                                try
                                {
                                    Body newBody = Body.CreateLine(wireVertex1, wireVertex2);
                                    connectWire = newBody.Shells[0].Wires[0];
                                }
                                catch (Exception e)
                                {
                                    string item = e.Message;
                                    connectWire = null;
                                }
                            }
                        }
                        else
                        {
                            connectWire = null;
                        }

                    }
                    continue;
                }
                else if (tol2 <= tol1 && tol2 <= tol3 && tol2 <= tol4)
                {
                    if (tol2 <= disTol)
                    {
                        disTol = tol2;
                        findWire = searchWire;

                        if (tol2 > 0.0)
                        {
                            // Start-to-end pairing: the bridge runs from the current start to the
                            // search wire's end.
                            Vector3 wireVertex1 = currentWire_StartVertex;
                            Vector3 wireVertex2 = findWire_EndVertex;
                            if (wireVertex1.AlmostEquals(wireVertex2))
                            {
                                connectWire = null;
                            }
                            else
                            {
                                try
                                {
                                    Body newBody = Body.CreateLine(wireVertex1, wireVertex2);
                                    connectWire = newBody.Shells[0].Wires[0];
                                }
                                catch (Exception e)
                                {
                                    string item = e.Message;
                                    connectWire = null;
                                }
                            }
                        }
                        else
                        {
                            connectWire = null;
                        }

                    }
                    continue;
                }
                else if (tol3 <= tol1 && tol3 <= tol2 && tol3 <= tol4)
                {
                    if (tol3 <= disTol)
                    {
                        disTol = tol3;
                        findWire = searchWire;

                        if (tol3 > 0.0)
                        {
                            // End-to-start pairing: the bridge runs from the current end to the
                            // search wire's start.
                            Vector3 wireVertex1 = currentWire_EndVertex;
                            Vector3 wireVertex2 = findWire_StartVertex;
                            if (wireVertex1.AlmostEquals(wireVertex2))
                            {
                                connectWire = null;
                            }
                            else
                            {
                                try
                                {
                                    Body newBody = Body.CreateLine(wireVertex1, wireVertex2);
                                    connectWire = newBody.Shells[0].Wires[0];
                                }
                                catch (Exception e)
                                {
                                    string item = e.Message;
                                    connectWire = null;
                                }
                            }
                        }
                        else
                        {
                            connectWire = null;
                        }
                    }
                    continue;
                }
                else
                {
                    // Reached only when tol4 is strictly smaller than the other three gaps.
                    if (tol4 <= disTol)
                    {
                        disTol = tol4;
                        findWire = searchWire;

                        if (tol4 > 0.0)
                        {
                            Vector3 wireVertex1 = currentWire_EndVertex;
                            Vector3 wireVertex2 = findWire_EndVertex;
                            if (wireVertex1.AlmostEquals(wireVertex2))
                            {
                                connectWire = null;
                            }
                            else
                            {
                                try
                                {
                                    Body newBody = Body.CreateLine(wireVertex1, wireVertex2);
                                    connectWire = newBody.Shells[0].Wires[0];
                                }
                                catch (Exception e)
                                {
                                    string item = e.Message;
                                    connectWire = null;
                                }
                            }
                        }
                        else
                        {
                            connectWire = null;
                        }
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Find Reorder Wires to edge Chain Wires
        /// </summary>
        /// <param name="wires"></param>
        public static void ArrangeWires(ref Wire[] wires)
        {

            // Reorders wires in place into one chain that grows from wires[0]. Arrays of zero or
            // one wire are left untouched. Placed wires may be reversed through ReverseDirection.
            if (wires.Length > 1)
            {
                List<Wire> newSortWires = new List<Wire>();
                List<Wire> myWires = new List<Wire>();
                myWires.AddRange(wires);
                newSortWires.Add(wires[0]);
                myWires.Remove(wires[0]);

                while (myWires.Count > 0)
                {
                    // The chain's free ends are the first wire's StartVertex and the last wire's
                    // EndVertex; this holds because every placed wire has been oriented in chain
                    // order.
                    Vector3 wire1StartVertex = newSortWires[0].StartVertex.Position;
                    Vector3 wire1EndVertex = newSortWires[newSortWires.Count - 1].EndVertex.Position;
                    wire1StartVertex = wire1StartVertex.TransformPoint(newSortWires[0].Body.Transform.GlobalMatrix,
                                                    Matrix4.Identity);
                    wire1EndVertex = wire1EndVertex.TransformPoint(newSortWires[newSortWires.Count - 1].Body.Transform.GlobalMatrix, Matrix4.Identity);

                    Wire findWire = null;
                    bool needReverseFindWireDirection = false;
                    bool findWireIsInfrontOfCurrentWire = false;
                    // This overload has no tolerance and always returns a wire while myWires is
                    // non-empty. Far-apart wires are still attached to the nearest end, so each
                    // pass places exactly one wire.
                    FindClosestWire(wire1StartVertex, wire1EndVertex, myWires.ToArray(),
                    out findWire, out needReverseFindWireDirection, out findWireIsInfrontOfCurrentWire);
                    if (needReverseFindWireDirection)
                    {
                        findWire.ReverseDirection();
                    }
                    // Example: the chain runs (0,0,0) to (10,0,0) and a wire runs (20,0,0) to
                    // (10,0,0). The end-end gap of 0 wins, so the wire is reversed to run from 10
                    // to 20 and appended.
                    if (findWireIsInfrontOfCurrentWire)
                    {
                        newSortWires.Insert(0, findWire);
                    }
                    else
                    {
                        newSortWires.Add(findWire);
                    }
                    myWires.Remove(findWire);
                }

                // When the two free ends lie within 1e-3 the chain is a loop, and it is rotated so
                // that wires[0] leads again: each wire ahead of it is moved to the back in turn,
                // so [C, A, B] with A as wires[0] becomes [A, B, C]. This check uses positions
                // in global coordinates after applying each body's transform.
                Vector3 chainStartVertex = newSortWires[0].StartVertex.Position.TransformPoint(
                    newSortWires[0].Body.Transform.GlobalMatrix, Matrix4.Identity);
                Vector3 chainEndVertex = newSortWires[newSortWires.Count - 1].EndVertex.Position.TransformPoint(
                    newSortWires[newSortWires.Count - 1].Body.Transform.GlobalMatrix, Matrix4.Identity);
                if (chainStartVertex.Distance(chainEndVertex) < 1e-3)
                {
                    Wire[] formerWires = newSortWires.ToArray();
                    foreach (Wire w in formerWires)
                    {
                        if(w.Equals(wires[0]))
                            break;
                        else
                        {
                            newSortWires.Remove(w);
                            newSortWires.Add(w);
                        }

                    }
                }

                wires = newSortWires.ToArray();
            }
        }

        /// <summary>
        /// Find Closest Wire
        /// </summary>
        /// <param name="currentWire"></param>
        /// <param name="searchListofWires"></param>
        /// <param name="findWire"></param>
        /// <param name="needReverseFindWireDirection"></param>
        /// <param name="findWireIsInfrontOfCurrentWire"></param>
        public static void FindClosestWire(Wire currentWire, Wire[] searchListofWires, out Wire findWire, out bool needReverseFindWireDirection, out bool findWireIsInfrontOfCurrentWire)
        {
            // Maps the wire's own StartVertex and EndVertex to global coordinates, without
            // ordering edges, and delegates to the vertex overload.
            Vector3 currentWire_StartVertex = currentWire.StartVertex.Position;
            Vector3 currentWire_EndVertex = currentWire.EndVertex.Position;
            currentWire_StartVertex = currentWire_StartVertex.TransformPoint(currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
            currentWire_EndVertex = currentWire_EndVertex.TransformPoint(
            currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
            FindClosestWire(currentWire_StartVertex, currentWire_EndVertex, searchListofWires,
            out findWire, out needReverseFindWireDirection, out findWireIsInfrontOfCurrentWire);
        }

        /// <summary>
        /// Find Closest Wire
        /// </summary>
        /// <param name="currentWire_StartVertex"></param>
        /// <param name="currentWire_EndVertex"></param>
        /// <param name="searchListofWires"></param>
        /// <param name="findWire"></param>
        /// <param name="needReverseFindWireDirection"></param>
        /// <param name="findWireIsInfrontOfCurrentWire"></param>
        public static void FindClosestWire(Vector3 currentWire_StartVertex, Vector3 currentWire_EndVertex, Wire[] searchListofWires,
            out Wire findWire, out bool needReverseFindWireDirection, out bool findWireIsInfrontOfCurrentWire)
        {
            // The first wire seen is accepted at any distance. Later wires replace it only when
            // strictly closer, so among equal gaps the earliest wire wins. Pairings are tried in
            // the order end-start (append as is), end-end (append reversed), start-start (prepend
            // reversed) and start-end (prepend as is), so ties favour appending. An empty list
            // leaves findWire null.
            double disTol = -1.0;
            findWire = null;
            needReverseFindWireDirection = false;
            findWireIsInfrontOfCurrentWire = false;

            Vector3 wireVertex1 = currentWire_StartVertex;
            Vector3 wireVertex2 = currentWire_EndVertex;
            foreach (Wire wire in searchListofWires)
            {
                Vector3 wireVertex3 = wire.StartVertex.Position;
                Vector3 wireVertex4 = wire.EndVertex.Position;
                wireVertex3 = wireVertex3.TransformPoint(wire.Body.Transform.GlobalMatrix, Matrix4.Identity);
                wireVertex4 = wireVertex4.TransformPoint(wire.Body.Transform.GlobalMatrix, Matrix4.Identity);
                double tol1 = wireVertex1.Distance(wireVertex3);
                double tol2 = wireVertex1.Distance(wireVertex4);
                double tol3 = wireVertex2.Distance(wireVertex3);
                double tol4 = wireVertex2.Distance(wireVertex4);
                if (tol3 <= tol1 && tol3 <= tol2 && tol3 <= tol4)
                {
                    if (findWire == null)
                    {
                        disTol = tol3;
                        findWire = wire;
                        needReverseFindWireDirection = false;
                        findWireIsInfrontOfCurrentWire = false;
                    }
                    else
                    {
                        if (tol3 < disTol)
                        {
                            disTol = tol3;
                            findWire = wire;
                            needReverseFindWireDirection = false;
                            findWireIsInfrontOfCurrentWire = false;
                        }
                    }
                }
                else if (tol4 <= tol1 && tol4 <= tol2 && tol4 <= tol3)
                {
                    if (findWire == null)
                    {
                        disTol = tol4;
                        findWire = wire;
                        needReverseFindWireDirection = true;
                        findWireIsInfrontOfCurrentWire = false;
                    }
                    else
                    {
                        if (tol4 < disTol)
                        {
                            disTol = tol4;
                            findWire = wire;
                            needReverseFindWireDirection = true;
                            findWireIsInfrontOfCurrentWire = false;
                        }
                    }
                }
                else if (tol1 <= tol2 && tol1 <= tol3 && tol1 <= tol4)
                {
                    if (findWire == null)
                    {
                        disTol = tol1;
                        findWire = wire;
                        needReverseFindWireDirection = true;
                        findWireIsInfrontOfCurrentWire = true;
                    }
                    else
                    {
                        if (tol1 < disTol)
                        {
                            disTol = tol1;
                            findWire = wire;
                            needReverseFindWireDirection = true;
                            findWireIsInfrontOfCurrentWire = true;
                        }
                    }
                }
                else
                {
                    if (findWire == null)
                    {
                        disTol = tol2;
                        findWire = wire;
                        needReverseFindWireDirection = false;
                        findWireIsInfrontOfCurrentWire = true;
                    }
                    else
                    {
                        if (tol2 < disTol)
                        {
                            disTol = tol2;
                            findWire = wire;
                            needReverseFindWireDirection = false;
                            findWireIsInfrontOfCurrentWire = true;
                        }
                    }
                }
            }

            // A wire reporting Closed is never flagged for reversal, although it may still be
            // placed in front.
            if (findWire != null)
            {
                if (findWire.Closed)
                {
                    needReverseFindWireDirection = false;
                }
            }
        }

        /// <summary>
        /// Arrange Edges
        /// </summary>
        /// <param name="wire"></param>
        /// <param name="arrangedEdgeList"></param>
        /// <param name="arrangedEdgeDirectionList"></param>
        public static void ArrangeEdges(Wire wire, out List<Edge> arrangedEdgeList, out List<bool> arrangedEdgeDirectionList)
        {
            // Orders a wire's edges into one connected run and records per edge whether it is
            // walked from StartVertex to EndVertex (true) or backwards. The first coedge's edge
            // seeds the run with direction true. The run is grown backwards with FindFrontEdge and
            // then forwards with FindNextEdge, each walk stopping at the first gap. Edges not
            // reached from the seed are left out, and a wire with no coedges gives two empty
            // lists.
            arrangedEdgeList = new List<Edge>();
            arrangedEdgeDirectionList = new List<bool>();
            if (wire.Coedges.Count > 0)
            {
                List<Edge> leftEdgeList = new List<Edge>();
                foreach (Coedge coedge in wire.Coedges)
                {
                    leftEdgeList.Add(coedge.Edge);
                }

                Edge currentEdge = wire.Coedges[0].Edge;
                bool currentEdgeDirection = true;
                arrangedEdgeList.Insert(0, currentEdge);
                arrangedEdgeDirectionList.Add(currentEdgeDirection);
                leftEdgeList.Remove(currentEdge);
                while (leftEdgeList.Count > 0)
                {
                    Edge frontEdge = null;
                    bool frontEdgeDirection = true;
                    FindFrontEdge(currentEdge, currentEdgeDirection, leftEdgeList, out frontEdge, out frontEdgeDirection);
                    if (frontEdge == null)
                    {
                        break;
                    }
                    // The current edge is always at index 0 during this walk, so each front edge
                    // is prepended and the list keeps running from start to end.
                    int frontIndex = arrangedEdgeList.IndexOf(currentEdge);
                    arrangedEdgeList.Insert(frontIndex, frontEdge);
                    arrangedEdgeDirectionList.Insert(frontIndex, frontEdgeDirection);
                    leftEdgeList.Remove(frontEdge);
                    currentEdge = frontEdge;
                    currentEdgeDirection = frontEdgeDirection;
                }

                // The forward walk restarts from the seed edge, because the backward walk moved
                // currentEdge away from it. Edges already used are no longer in leftEdgeList, so
                // none is picked twice.
                currentEdge = wire.Coedges[0].Edge;
                currentEdgeDirection = true;
                while (leftEdgeList.Count > 0)
                {
                    Edge nextEdge = null;
                    bool nextEdgeDirection = true;
                    FindNextEdge(currentEdge, currentEdgeDirection, leftEdgeList, out nextEdge, out nextEdgeDirection);
                    if (nextEdge == null)
                    {
                        break;
                    }
                    int nextIndex = arrangedEdgeList.IndexOf(currentEdge) + 1;
                    arrangedEdgeList.Insert(nextIndex, nextEdge);
                    arrangedEdgeDirectionList.Insert(nextIndex, nextEdgeDirection);
                    leftEdgeList.Remove(nextEdge);
                    currentEdge = nextEdge;
                    currentEdgeDirection = nextEdgeDirection;
                }
            }
        }

        /// <summary>
        /// Looks for an edge touching the current edge's entry point, which is its StartVertex when
        /// walked forward or its EndVertex when walked backward. The first matching edge in list
        /// order wins. A match on the search edge's EndVertex gives direction true; a match on its
        /// StartVertex means the edge is walked backward, direction false.
        /// </summary>
        private static void FindFrontEdge(Edge currentEdge, bool currentEdgeDirection, List<Edge> myEdgeSearchList,
        out Edge frontEdge, out bool edgeDirection)
        {
            frontEdge = null;
            edgeDirection = true;
            Vector3 currentEdgeStartVertex;
            if (currentEdgeDirection)
            {
                currentEdgeStartVertex = currentEdge.StartVertex.Position;
            }
            else
            {
                currentEdgeStartVertex = currentEdge.EndVertex.Position;
            }

            foreach (Edge searchEdge in myEdgeSearchList)
            {
                if (currentEdgeStartVertex.AlmostEquals(searchEdge.EndVertex.Position))
                {
                    frontEdge = searchEdge;
                    // When both ends of the search edge are near the entry point, the nearer end
                    // decides the direction.
                    if (currentEdgeStartVertex.Distance(searchEdge.EndVertex.Position) <=
                        currentEdgeStartVertex.Distance(searchEdge.StartVertex.Position))
                    {
                        edgeDirection = true;
                    }
                    else
                    {
                        edgeDirection = false;
                    }
                    break;
                }
                else if (currentEdgeStartVertex.AlmostEquals(searchEdge.StartVertex.Position))
                {
                    frontEdge = searchEdge;
                    edgeDirection = false;
                    break;
                }

            }
        }
        /// <summary>
        /// Mirror of FindFrontEdge for the exit point, which is the current EndVertex when walked
        /// forward or its StartVertex when walked backward. A match on the search edge's
        /// StartVertex gives true and a match on its EndVertex gives false.
        /// </summary>
        private static void FindNextEdge(Edge currentEdge, bool currentEdgeDirection, List<Edge> myEdgeSearchList,
        out Edge nextEdge, out bool edgeDirection)
        {
            nextEdge = null;
            edgeDirection = true;
            Vector3 currentEdgeEndVertex;
            if (currentEdgeDirection)
            {
                currentEdgeEndVertex = currentEdge.EndVertex.Position;
            }
            else
            {
                currentEdgeEndVertex = currentEdge.StartVertex.Position;
            }

            foreach (Edge searchEdge in myEdgeSearchList)
            {
                if (currentEdgeEndVertex.AlmostEquals(searchEdge.StartVertex.Position))
                {
                    nextEdge = searchEdge;
                    if (currentEdgeEndVertex.Distance(searchEdge.StartVertex.Position) <=
                        currentEdgeEndVertex.Distance(searchEdge.EndVertex.Position))
                    {
                        edgeDirection = true;
                    }
                    else
                    {
                        edgeDirection = false;
                    }
                    break;
                }
                else if (currentEdgeEndVertex.AlmostEquals(searchEdge.EndVertex.Position))
                {
                    nextEdge = searchEdge;
                    edgeDirection = false;
                    break;
                }

            }
        }

    }//End public class GeometryHelper

    
}//End namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Mesh
