/*
 * Orders a set of wires into one chain in which each wire's end meets the next wire's start.
 * ArrangeWires grows the chain from the first input wire. On each pass it takes the chain's two
 * free end points in world coordinates and asks FindClosestWire for the remaining wire with the
 * nearest end point. That wire is flipped if FindClosestWire says so, then placed at the front or
 * back of the chain. If the finished chain closes on itself, it is rotated so that the first input
 * wire leads again.
 */
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh
{
    internal static class GeometryHelper
    {
        /// <summary>
        /// Replaces the caller's array with the ordered one, and leaves arrays of zero or one wire
        /// as they are. No wire is dropped, because every pass moves exactly one wire from the
        /// search list into the chain.
        /// </summary>
        internal static void ArrangeWires(ref Wire[] wires)
        {
            if (wires.Length > 1)
            {
                List<Wire> arrangedWires = new List<Wire>();
                List<Wire> searchList = new List<Wire>();
                searchList.AddRange(wires);
                // wires[0] seeds the chain and is never put in the search list, so it is never
                // reversed.
                arrangedWires.Add(wires[0]);
                searchList.Remove(wires[0]);

                while (searchList.Count > 0)
                {
                    // Only the chain's two free ends matter: the start of its first wire and the
                    // end of its last wire.
                    Wire currentWire = arrangedWires[0];
                    Wire endWire = arrangedWires[arrangedWires.Count - 1];

                    Vector3 currentWireStartVertex = currentWire.StartVertex.Position;
                    Vector3 currentWireEndVertex = endWire.EndVertex.Position;

                    // Vertex positions are mapped through each body's global matrix so that wires
                    // on different bodies are compared in the same frame.
                    currentWireStartVertex = currentWireStartVertex.TransformPoint(currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
                    currentWireEndVertex = currentWireEndVertex.TransformPoint(endWire.Body.Transform.GlobalMatrix, Matrix4.Identity);

                    Wire findWire;
                    bool needReverseFindWireDirection;
                    bool findWireIsInFrontOfCurrentWire;
                    FindClosestWire(currentWireStartVertex, currentWireEndVertex, searchList.ToArray(), out findWire, out needReverseFindWireDirection,
                        out findWireIsInFrontOfCurrentWire);

                    // The flip has to happen before placement, because the next pass reads the
                    // first wire's start and the last wire's end as the chain ends.
                    if (needReverseFindWireDirection) findWire.ReverseDirection();
                    // Front placement means the chain's start point was the nearest one. For
                    // example, with chain ends S and E, a wire whose end lies at S is prepended
                    // unchanged.
                    if (findWireIsInFrontOfCurrentWire)
                    {
                        arrangedWires.Insert(0, findWire);
                    }
                    else
                    {
                        arrangedWires.Add(findWire);
                    }

                    searchList.Remove(findWire);
                }

                //ensure that the arranged wires start with the first original wire
                // The free ends are compared in world coordinates, as in the loop above.
                Vector3 chainStartVertex = arrangedWires[0].StartVertex.Position.TransformPoint(arrangedWires[0].Body.Transform.GlobalMatrix, Matrix4.Identity);
                Vector3 chainEndVertex = arrangedWires[arrangedWires.Count - 1].EndVertex.Position.TransformPoint(arrangedWires[arrangedWires.Count - 1].Body.Transform.GlobalMatrix, Matrix4.Identity);
                // A gap under 0.001 between the chain's free ends is treated as a closed loop, and
                // only then is the chain rotated. Example: [C, A, B] with A as wires[0] moves C to
                // the back, giving [A, B, C].
                if (chainStartVertex.Distance(chainEndVertex) < 0.001)
                {
                    // A snapshot is walked because arrangedWires changes inside the loop. Each
                    // wire that comes before wires[0] is moved to the back in turn.
                    Wire[] tempWireArray = arrangedWires.ToArray();
                    foreach (Wire wire in tempWireArray)
                    {
                        if (wire.Equals(wires[0]))
                        {
                            break;
                        }
                        else
                        {
                            arrangedWires.Remove(wire);
                            arrangedWires.Add(wire);
                        }
                    }
                }

                // An open chain is kept as built, so it may begin with a wire that was prepended
                // before wires[0].
                wires = arrangedWires.ToArray();
            }
        }

        /// <summary>
        /// For each candidate, the smallest of the four distances between its end points and the
        /// chain's two ends decides how it would join. The candidate with the smallest such
        /// distance overall wins. On equal distances the earlier candidate stays chosen, because
        /// later ones must be strictly closer. With a non-empty array a wire is always returned,
        /// since the final else takes every case the first three tests miss.
        /// </summary>
        private static void FindClosestWire(Vector3 currentWireStartVertex, Vector3 currentWireEndVertex,
            Wire[] searchListOfWires, out Wire findWire, out bool needReverseFindWireDirection, out bool findWireIsInFrontOfCurrentWire)
        {
            // The -1 is only a placeholder, because the first candidate sets minDistance through
            // the findWire == null branch.
            double minDistance = -1.0;
            findWire = null;

            needReverseFindWireDirection = false;
            findWireIsInFrontOfCurrentWire = false;

            Vector3 sv_StartVertex = currentWireStartVertex;
            Vector3 sv_EndVertex = currentWireEndVertex;

            foreach (Wire wire in searchListOfWires)
            {
                Vector3 tempStartVertex = wire.StartVertex.Position;
                Vector3 tempEndVertex = wire.EndVertex.Position;
                tempStartVertex = tempStartVertex.TransformPoint(wire.Body.Transform.GlobalMatrix, Matrix4.Identity);
                tempEndVertex = tempEndVertex.TransformPoint(wire.Body.Transform.GlobalMatrix, Matrix4.Identity);

                double startVertex_TempStartVertex = sv_StartVertex.Distance(tempStartVertex);
                double startVertex_TempEndVertex = sv_StartVertex.Distance(tempEndVertex);
                double endVertex_TempStartVertex = sv_EndVertex.Distance(tempStartVertex);
                double endVertex_TempEndVertex = sv_EndVertex.Distance(tempEndVertex);

                // Chain end meets candidate start, so the candidate is appended as it is. Ties
                // among the four distances go to the earliest test in this chain of conditions.
                if (endVertex_TempStartVertex <= startVertex_TempStartVertex &&
                    endVertex_TempStartVertex <= startVertex_TempEndVertex &&
                    endVertex_TempStartVertex <= endVertex_TempEndVertex)
                {
                    if (findWire == null)
                    {
                        minDistance = endVertex_TempStartVertex;
                        findWire = wire;
                        needReverseFindWireDirection = false;
                        findWireIsInFrontOfCurrentWire = false;
                    }
                    else
                    {
                        if (endVertex_TempStartVertex < minDistance)
                        {
                            minDistance = endVertex_TempStartVertex;
                            findWire = wire;
                            needReverseFindWireDirection = false;
                            findWireIsInFrontOfCurrentWire = false;
                        }
                    }
                }
                else if (endVertex_TempEndVertex <= startVertex_TempStartVertex &&
                    endVertex_TempEndVertex <= startVertex_TempEndVertex &&
                    endVertex_TempEndVertex <= endVertex_TempStartVertex)
                {
                    // Chain end meets candidate end, so the candidate is appended reversed and its
                    // start then sits next to the chain end.
                    if (findWire == null)
                    {
                        minDistance = endVertex_TempEndVertex;
                        findWire = wire;
                        needReverseFindWireDirection = true;
                        findWireIsInFrontOfCurrentWire = false;
                    }
                    else
                    {
                        if (endVertex_TempEndVertex < minDistance)
                        {
                            minDistance = endVertex_TempEndVertex;
                            findWire = wire;
                            needReverseFindWireDirection = true;
                            findWireIsInFrontOfCurrentWire = false;
                        }
                    }
                }
                else if (startVertex_TempStartVertex <= startVertex_TempEndVertex &&
                    startVertex_TempStartVertex <= endVertex_TempStartVertex &&
                    startVertex_TempStartVertex <= endVertex_TempEndVertex)
                {
                    // Chain start meets candidate start, so the candidate is prepended reversed
                    // and its end then lies at the chain start.
                    if (findWire == null)
                    {
                        minDistance = startVertex_TempStartVertex;
                        findWire = wire;
                        needReverseFindWireDirection = true;
                        findWireIsInFrontOfCurrentWire = true;
                    }
                    else
                    {
                        if (startVertex_TempStartVertex < minDistance)
                        {
                            minDistance = startVertex_TempStartVertex;
                            findWire = wire;
                            needReverseFindWireDirection = true;
                            findWireIsInFrontOfCurrentWire = true;
                        }
                    }
                }
                else
                {
                    // Chain start meets candidate end, so the candidate is prepended as it is.
                    if (findWire == null)
                    {
                        minDistance = startVertex_TempEndVertex;
                        findWire = wire;
                        needReverseFindWireDirection = false;
                        findWireIsInFrontOfCurrentWire = true;
                    }
                    else
                    {
                        if (startVertex_TempEndVertex < minDistance)
                        {
                            minDistance = startVertex_TempEndVertex;
                            findWire = wire;
                            needReverseFindWireDirection = false;
                            findWireIsInFrontOfCurrentWire = true;
                        }
                    }
                }
            }

            // A closed wire is never reversed; only its front or back placement is reported.
            if (findWire != null && findWire.Closed) needReverseFindWireDirection = false;

            return;
        }

    }
}
