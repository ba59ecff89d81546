/*
 * Builds clipping-curve grids over what is selected in the active station's graphics view and logs
 * the outcome. The seven-argument CreateGrid branches on the picker's selection mode. For bodies
 * or faces it gathers copies of the bodies into one hidden temporary part, makes that part the
 * only selection, calls the five-argument overload and then removes the part. For components it
 * calls the overload directly. The overload invokes CreateCurve through a delegate, then shows and
 * tags the three named clipping-curve groups and logs whether any holds curves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Grid
{
   public class ClippingCurveGrids
    {
        /// <summary>
        /// Captured once when the instance is built, so both temporary-part branches add to the
        /// station that was active then, while the overload and ClearGrid look up
        /// Project.ActiveProject on every call.
        /// </summary>
        Station stn = Project.ActiveProject as Station;
        internal CreateGrid gridUI;

        public void CreateGrid(bool xAxis, bool yAxis, bool zAxis, int xRotationValue, int yRotationValue, int zRotationValue, double pitch)
        {
         
            try
            {
                // Called for all three group names before any mode check, so these calls run even
                // when nothing matching the mode is selected.
                CommonFunctions.RetrieveGraphicComponentGroup(RSNames.XClippingCurve, true);
                CommonFunctions.RetrieveGraphicComponentGroup(RSNames.YClippingCurve, true);
                CommonFunctions.RetrieveGraphicComponentGroup(RSNames.ZClippingCurve, true);

                // The three mode checks are separate ifs, but the picker has a single mode, so
                // normally only one branch runs.
                if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Body)
                {
                    // Stays null until a body is seen, so a selection with no bodies creates no
                    // part and no grid.
                    Part selectedPart = null;
                    foreach (ProjectObject item in Selection.SelectedObjects)
                    {
                        if (item is Body)
                        {
                            if (selectedPart == null)
                            {
                                selectedPart = new Part();
                            }
                            Body bdy = item as Body;
                            Body copiedBodyInSelectedPart = bdy.Copy() as Body;
                            selectedPart.Bodies.Add(copiedBodyInSelectedPart);
                            // The copy is placed at the original body's global position after it
                            // joins the part, so the grid covers the body where it actually sits.
                            copiedBodyInSelectedPart.Transform.GlobalMatrix = bdy.Transform.GlobalMatrix;
                            // Only the first copy names the part, and later bodies keep that name.
                            if (selectedPart.Name == "")
                            {
                                selectedPart.Name = bdy.Parent.Name + "_SelectedPart";
                            }
                        }
                    }

                    if (selectedPart != null)
                    {
                        // The part is hidden, added, tagged and made the only selection, so it is
                        // what is selected when the curves are built. It is taken out of the
                        // station once the curve step returns.
                        selectedPart.Visible = false;
                        stn.GraphicComponents.Add(selectedPart);
                        selectedPart.Attributes.Add("PaintGrid", true);
                        Selection.SelectedObjects.Clear();
                        Selection.SelectedObjects.Add(selectedPart);
                        // Pitch is divided by 1000 and passed as both offset and pitch, so an
                        // entered 50 becomes 0.05 for each.
                        this.CreateGrid(pitch / 1000, pitch / 1000, xRotationValue, yRotationValue, zRotationValue);
                        stn.GraphicComponents.Remove(selectedPart);

                    }
                }

                if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Face)
                {
                    Part selectedPart = null;
                    List<Body> copiedBodies = new List<Body>();
                    foreach (ProjectObject item in Selection.SelectedObjects)
                    {
                        if (item is Face)
                        {
                            if (selectedPart == null)
                            {
                                selectedPart = new Part();
                            }
                            Face face = item as Face;
                            // Each face contributes its whole owning body once, however many of
                            // its faces are selected.
                            Body bdy = face.Body;
                            if (copiedBodies.Contains(bdy))
                            {
                                continue;
                            }
                            copiedBodies.Add(bdy);
                            Body copiedBodyInSelectedPart = bdy.Copy() as Body;
                            selectedPart.Bodies.Add(copiedBodyInSelectedPart);
                            copiedBodyInSelectedPart.Transform.GlobalMatrix = bdy.Transform.GlobalMatrix;
                            if (selectedPart.Name == "")
                            {
                                selectedPart.Name = bdy.Parent.Name + "_SelectedPart";
                            }
                        }
                    }

                    if (selectedPart != null)
                    {
                        selectedPart.Visible = false;
                        stn.GraphicComponents.Add(selectedPart);
                        selectedPart.Attributes.Add("PaintGrid", true);
                        Selection.SelectedObjects.Clear();
                        Selection.SelectedObjects.Add(selectedPart);
                        this.CreateGrid(pitch / 1000, pitch / 1000, xRotationValue, yRotationValue, zRotationValue);
                        stn.GraphicComponents.Remove(selectedPart);

                    }
                }

                if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Component)
                {
                    // Components are used as they are already selected, with no copying.
                    this.CreateGrid(pitch / 1000, pitch / 1000, xRotationValue, yRotationValue, zRotationValue);
                }

            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
        }

        public void CreateGrid(double offset, double pitch, int xRotationValue, int yRotationValue, int zRotationValue)
        {
            try
            {
                // Binds the static method named CreateCurve on ProcessInternal by name. Its
                // parameters must match CreateCurveHandler, or Delegate.CreateDelegate throws and
                // the catch below logs the exception.
                Delegate d = Delegate.CreateDelegate(typeof(CreateCurveHandler), typeof(ProcessInternal), "CreateCurve");
                CreateCurveHandler medhHandler = (CreateCurveHandler)d;
                medhHandler.Invoke(true, true, true, offset, pitch, xRotationValue, yRotationValue, zRotationValue, System.Threading.CancellationToken.None);

                bool created = false;
                // Scans only the station's top-level components and finds the three groups by
                // name.
                foreach (GraphicComponent component in (Project.ActiveProject as Station).GraphicComponents)
                {
                    if (component is GraphicComponentGroup)
                    {
                        if (component.Name == RSNames.XClippingCurve || component.Name == RSNames.YClippingCurve || component.Name == RSNames.ZClippingCurve)
                        {
                            component.Attributes.Add(ResManager.GetString("ClipCurve"), true);
                            component.Visible = true;
                            // One non-empty group is enough to report success, while three empty
                            // groups give the failure message.
                            if ((component as GraphicComponentGroup).GraphicComponents.Count > 0)
                            {
                                created = true;
                            }
                        }
                    }
                }
                if (created)
                    PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("MSG_GRID_CREATED"));
                else
                    PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("Unable to create grid over selected part"));

            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
        }
 
        private void ClearGrid()
        {
            try
            {
                // Matches the same three group names that CreateGrid shows and tags.
                foreach (GraphicComponent component in (Project.ActiveProject as Station).GraphicComponents)
                {
                    if (component is GraphicComponentGroup)
                    {
                        if (component.Name == RSNames.XClippingCurve || component.Name == RSNames.YClippingCurve || component.Name == RSNames.ZClippingCurve)
                        {
                            (Project.ActiveProject as Station).GraphicComponents.Remove(component);
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
        }

        /// <summary>
        /// The signature mirrors CreateCurve's parameters so that Delegate.CreateDelegate can bind
        /// to it.
        /// </summary>
        private delegate void CreateCurveHandler(bool xAxis, bool yAxis, bool zAxis, double offset, double pitch, int xRotationAngle, int yRotationAngle, int zRotationAngle, System.Threading.CancellationToken token);

    }
}
