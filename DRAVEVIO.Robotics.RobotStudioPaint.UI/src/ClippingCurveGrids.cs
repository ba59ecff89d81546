/*
 * Builds clipping-curve grids for the objects the user has selected in the active station. The
 * outer CreateGrid first fetches the X, Y and Z clipping groups. For each selected body, or each
 * body behind a selected face, it copies the body into a hidden temporary part, adds that part to
 * the station and to the selection, and runs the inner CreateGrid; it then removes the part from
 * the station. Selected parts go straight to the inner call, which binds
 * ProcessInternal.CreateCurve by name and invokes it. Finally, the clipping groups are tagged and
 * shown, and isGridCreated and a log message report the outcome.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Class to create Clipping curve grids.
    /// </summary>
    internal class ClippingCurveGrids
    {
        /// <summary>
        /// Captured once when the object is built, and null if the active project is not a Station;
        /// the later loop over clipping groups reads Project.ActiveProject afresh instead.
        /// </summary>
        private Station stn = Project.ActiveProject as Station;
        /// <summary>
        /// Written only by the outer CreateGrid, which resets it to false at its start.
        /// </summary>
        public bool isGridCreated = false;
        
        /// <summary>
        /// Pitch arrives in the UI unit and is divided by 1000 for the inner call, e.g. 50 becomes
        /// 0.05; the same value is passed as both offset and pitch. The token is forwarded to
        /// the inner calls.
        /// </summary>
        public void CreateGrid(bool xAxis, bool yAxis, bool zAxis, int xRotationValue,int yRotationValue, int zRotationValue,
                                         double pitch, [Optional] CancellationToken token, out List<GraphicComponentGroup> lstGCGAlongXYZ)
        {
            try
            {
                isGridCreated = false;
                // Get/Create GraphicComponentGroup in RS
                lstGCGAlongXYZ = new List<GraphicComponentGroup>();
                // The groups are added in X, Y, Z order, so indexes 0, 1 and 2 of the out list
                // match those axes.
                lstGCGAlongXYZ.Add(CommonFunctions.RetrieveGraphicComponentGroup(RSNames.XClippingCurve));
                lstGCGAlongXYZ.Add(CommonFunctions.RetrieveGraphicComponentGroup(RSNames.YClippingCurve));
                lstGCGAlongXYZ.Add(CommonFunctions.RetrieveGraphicComponentGroup(RSNames.ZClippingCurve));
                // Checked once before any part is copied; the inner CreateGrid checks the token
                // again for each item.
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }

                List<Body> copiedBodies = new List<Body>();
                // ToList takes a snapshot because the loop body adds temporary parts to
                // Selection.SelectedObjects, and enumerating the live collection while it grows
                // would fail.
                foreach (ProjectObject item in Selection.SelectedObjects.Cast<ProjectObject>().ToList())
                {
                    if (item is Body)
                    {
                        Part part=null;
                        if(part==null)
                        part = new Part();

                        Body body = item as Body;
                        Body newBody = body.Copy() as Body;
                        part.Bodies.Add(newBody);
                        // The matrix is set after the copy joins the new part, so the copy sits at
                        // the original body's world position whatever the part's own transform is.
                        newBody.Transform.GlobalMatrix = body.Transform.GlobalMatrix;
                        if (part.Name == "")
                        {
                            // A body whose parent is named "Door" gives a temporary part named
                            // "Door_SelectedPart".
                            part.Name = body.Parent.Name + "_SelectedPart";
                        }
                        part.Visible = false;
                        
                        // The part is put into the station and tagged with the "PaintGrid"
                        // attribute before it is selected and before the inner call runs.
                        stn.GraphicComponents.Add(part);
                        part.Attributes.Add("PaintGrid", true);
                        // Dispatcher.Invoke blocks until the UI thread has added the part, so the
                        // selection already holds it when the inner call starts.
                        System.Windows.Application.Current.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                Selection.SelectedObjects.Add(part);
                            }));
                        
                        CreateGrid(xAxis, yAxis, zAxis, pitch / 1000f, pitch / 1000f,xRotationValue,yRotationValue,zRotationValue, token);
                        // Only station membership is undone here; the temporary part is not
                        // removed from the selection in this method.
                        System.Windows.Application.Current.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                stn.GraphicComponents.Remove(part);
                            }));
                    }
                    if (item is Part)
                    {
                        // Parts are used as they are, without a copy, and each selected part
                        // triggers one inner call with the same arguments.
                        CreateGrid(xAxis, yAxis, zAxis, pitch / 1000f, pitch / 1000f, xRotationValue, yRotationValue, zRotationValue, token);
                    }
                    // copiedBodies ensures one copy per body, so selecting three faces of one body
                    // yields one temporary part and one inner call.
                    if (item is Face && !copiedBodies.Contains(((Face)item).Body))
                    {
                        Part part = null;
                        if (part == null)
                            part = new Part();
                        Body body = ((Face)item).Body;
                        copiedBodies.Add(body);
                        Body newBody = body.Copy() as Body;
                        part.Bodies.Add(newBody);
                        newBody.Transform.GlobalMatrix = body.Transform.GlobalMatrix;
                        if (part.Name == "")
                        {
                            part.Name = body.Parent.Name + "_SelectedPart";
                        }
                        part.Visible = false;
                        stn.GraphicComponents.Add(part);
                        part.Attributes.Add("PaintGrid", true);
                        System.Windows.Application.Current.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                Selection.SelectedObjects.Add(part);
                            }));

                        CreateGrid(xAxis, yAxis, zAxis, pitch / 1000f, pitch / 1000f, xRotationValue, yRotationValue, zRotationValue, token);
                        System.Windows.Application.Current.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                stn.GraphicComponents.Remove(part);
                            }));
                    }
                }
                // Every clipping group is tagged and made visible; isGridCreated is reset at the
                // start of each call and turns true if any holds a component.
                foreach (GraphicComponent grp in ((Station)Project.ActiveProject).GraphicComponents)
                {
                    if (grp is GraphicComponentGroup)
                    {
                        if (grp.Name == RSNames.XClippingCurve ||
                            grp.Name == RSNames.YClippingCurve ||
                            grp.Name == RSNames.ZClippingCurve)
                        {
                            // The attribute key comes from the resource manager, so its text
                            // follows the current language setting.
                            grp.Attributes.Add(ResManager.GetString("ClipCurve"), true);
                            grp.Visible = true;
                            if ((grp as GraphicComponentGroup).GraphicComponents.Count > 0)
                            {
                                isGridCreated = true;
                            }
                        }
                    }
                }
                // A created grid takes precedence. Otherwise an empty selection gives
                // MSG_NO_SELECTION, and a non-empty one gives IRRELEVANT_SELECTION; the count here
                // includes temporary parts the loop added to the selection.
                if (isGridCreated)
                {
                    Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_GRID_CREATED"));
                }
                else if (Selection.SelectedObjects.Count == 0)
                {
                    Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_NO_SELECTION"));
                }
                else
                {
                    Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("IRRELEVANT_SELECTION"));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 1)Method to create light weight graphics.
        /// 2)In this method the flow will be Create grid along axis x,y,z then place the GCG under respective folder .
        /// </summary>
        /// <param name="offset">distance between starting point of axis and imaginary cuboid.</param>
        /// <param name="pitch">distance between clipping points.</param>
        public void CreateGrid(bool xAxis, bool yAxis, bool zAxis, double offset, double pitch, int xRotationValue, int yRotationValue, int zRotationValue, [Optional]CancellationToken token)
        {
            try
            {
                // CreateDelegate binds the static method named "CreateCurve" at runtime. Its
                // parameters must match CreateCurveHandler exactly, or the call throws
                // ArgumentException before anything is drawn.
                CreateCurveHandler createCurve = (CreateCurveHandler)Delegate.CreateDelegate(typeof(CreateCurveHandler),
                    typeof(ProcessInternal), "CreateCurve");
               
                // Cancellation is checked before the potentially long curve creation starts.
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }
                (createCurve).Invoke(xAxis, yAxis, zAxis, offset, pitch,xRotationValue,yRotationValue,zRotationValue, token);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// The order is axis flags, offset, pitch, the three rotation angles, then the token, and
        /// it must stay aligned with both the bound method and the invocation above.
        /// </summary>
        private delegate void CreateCurveHandler(bool xaxis, bool yaxis, bool zaxis, double offset, double pitch, int xRotationAngle, int yRotationAngle,int zRotationAngle,[Optional] CancellationToken token);
    }
}
