using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using System;
using System.Collections.Generic;
using System.Threading;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Class exposes public API(s) to extract,rename,separate,
    ///Split and partition part
    /// </summary>
    [CLSCompliant(true)]
    public static class PartProcess
    {
        static PartProcess()
        {

        }
        #region Private methods
        /// <summary>
        /// Check for RobotStudio license
        /// </summary>        
        static void Check_License()
        {
            // This reads the cached result, so the licence is validated only once; a licence
            // gained while the add-in is loaded is not seen.
            if (License._check == License.LicenseCheck.INVALID)
            {
                throw new
                        PaintingPowerPacLicenseException(License.message);
            }
        }
        #endregion


        #region Public APIs

        /// <summary>
        /// Extract the parts selected by user
        /// </summary>
        /// <param name="selectedFaceList">Selected parts from  
        /// view port or browser
        /// </param>
        /// <param name="extractedPartList">Resultant extracted part</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static bool ExtractPart(IList<ProjectObject> selectedFaceList,
                                        out List<Part> extractedPartList)
        {
            // The licence is checked first, so an invalid licence throws before any selection is
            // read.
            Check_License();
            // This assignment is replaced by the callee's out value; it only satisfies the out
            // rule.
            extractedPartList = new List<Part>();
            return PartSeparation.ExtractPart(selectedFaceList
                                              , out extractedPartList);
        }

        /// <summary>
        /// Method use to separate the part from list of graphic component
        /// </summary>
        /// <param name="partList">List of Graphic component from which
        /// part can separate</param>
        /// <param name="tolerance">Minimum face angle</param>
        /// <param name="meshPart">TRUE indicates that new parts created \
        /// with geometric data is FALSE others
        /// </param>
        /// <param name="ct">Cancellation token to manage the processing of api</param>
        /// <returns>Collection of separated part  as well as error status</returns>
        [CLSCompliant(false)]
        public static List<DividePartResult> DivideWorkpiece(
            IList<GraphicComponent> partList
            , double tolerance,
            bool meshPart, CancellationToken ct,
            out List<int> value)
        {
            Check_License();
            // Null and type validation run after the licence check, so an unlicensed caller gets
            // the licence exception even with bad input.
            if (partList == null)
                throw new ArgumentNullException("PartList is null");
            // Every entry must be a Part or GraphicComponentGroup; one wrong entry rejects the
            // whole call.
            if (!CommonFunctions.ValidatePartsCollection(partList))
                throw new ArgumentException(
                "partList can contain the object of type DRAVEVIO.Robotics.RobotStudio.Stations.Part/GraphicComponentGroup");
            return PartSeparation.SeparatePart(
                partList, tolerance, meshPart, ct, out value);
        }

        /// <summary>
        /// Method use to split from list of graphic component
        /// </summary>
        /// <param name="partList">List of Graphic component from which
        /// part to split</param>
        /// <param name="splitLevel">Split level to find relation b/w</param>
        /// <param name="ct">Cancellation token to manage the processing of api</param>
        /// <returns>Collection of split part  as well as error status</returns>
        [CLSCompliant(false)]
        public static List<DividePartResult> SplitParts(
            IList<GraphicComponent> partList
            , SplitLevel splitLevel, CancellationToken ct,
            out List<int> value)
        {
            Check_License();
            if (partList == null)
                throw new ArgumentNullException("PartList is null");
            if (!CommonFunctions.ValidatePartsCollection(partList))
                throw new ArgumentException(
                "partList can contain the object of type DRAVEVIO.Robotics.RobotStudio.Stations.Part/GraphicComponentGroup");
            // This overload splits by relation level rather than by face angle, and it uses the
            // same validation as division.
            return PartSeparation.SeparatePart(
                partList, splitLevel, ct, out value);
        }

        /// <summary>
        /// Method use to separate the part from list of graphic component
        /// </summary>
        /// <param name="partList">List of Graphic component from which
        /// part can separate</param>
        /// <param name="tolerance">Minimum face angle</param>
        /// <param name="meshPart">TRUE indicates that new parts created \
        /// with geometric data is FALSE others
        /// </param>
        /// <returns>Collection of separated part  as well as error status</returns>
        [CLSCompliant(false)]
        public static List<DividePartResult> DivideWorkpiece(
            IList<GraphicComponent> partList
            , double tolerance, bool meshPart,
            out List<int> value)
        {
            Check_License();
            if (partList == null)
                throw new ArgumentNullException("PartList is null");
            if (!CommonFunctions.ValidatePartsCollection(partList))
                throw new ArgumentException(
                "partList can contain the object of type DRAVEVIO.Robotics.RobotStudio.Stations.Part/GraphicComponentGroup");
            // This overload passes no cancellation token, so the division runs until it finishes.
            return PartSeparation.SeparatePart(
                partList, tolerance, meshPart, default(CancellationToken)
                , out value);
        }

        /// <summary>
        /// Method use to divide the part into two portion creating clippingplane
        /// at center of bounding box
        /// </summary>
        /// <param name="selectedParts">Part to be partition</param>
        /// <param name="planeCornerList">Plane corner list</param>
        /// <param name="token">Cancellation token to manage the processing of api</param>
        /// <returns>partition object</returns>
        [CLSCompliant(false)]
        public static PaintPanelCollection SplitWorkpiece(
            IList<ProjectObject> selectedParts,
            Dictionary<GraphicComponent, Vector3[]> planeCornerList,
            CancellationToken token = default)
        {
            Check_License();
            return PartPartition.PartitionPart(selectedParts, planeCornerList, token);
        }
            

        /// <summary>
        /// This function tries to find the part from the selection list. 
        /// When several objects are selected, the first part among them
        /// is taken.
        /// </summary>
        /// <returns>If part is found then the first part
        /// object is returned otherwise null.</returns>
        static Part SelectFirstPartFromSelectionList()
        {
            Check_License();
            Part part = null;
            // With several objects selected, the first one that is a Part wins, in selection
            // order; with none being a Part, null is returned.
            if (Selection.SelectedObjects.Count > 1)
            {

                foreach (ProjectObject selectedObject in Selection.SelectedObjects)
                {
                    part = selectedObject as Part;
                    if (part != null)
                        break;
                }

            }
            else
            {
                // With one or no selection this reads the single selected object, which gives null
                // if it is not a Part.
                part = Selection.SelectedObjects.SingleSelectedObject as Part;
            }

            return part;
        }

        /// <summary>
        /// Method to create customized cutting plane
        /// </summary>
        /// <param name="polyline">polyline</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static bool CreateCustomizedCuttingPlanes(Part polyline)
        {
            Check_License();
            // The clipping-plane group is retrieved before the selection is read; the second
            // argument is passed through unchanged.
            GraphicComponentGroup compGrp =
                CommonFunctions.RetrieveGraphicComponentGroup(
                Properties.Resource_en.ClippingPlane, true);
            // The first selected Part may be null when nothing suitable is selected, and it is
            // passed on as is.
            GraphicComponent graphicComp = SelectFirstPartFromSelectionList();
            return PartPartition.CreateCustomizedCuttingPlanes(
                polyline, graphicComp, compGrp);

        }



        /// <summary>
        /// Method to create Cutting plane
        /// </summary>
        /// <param name="partList">Part list</param>
        /// <param name="clippingNumber">Clipping number</param>
        /// <param name="Ct">Cancellation token</param>
        /// <returns>Returns true if cutting plane is created.
        /// false otherwise</returns>
        [CLSCompliant(false)]
        public static bool CreateCuttingPlane(IList<ProjectObject> partList,
                                             ClippingNumber clippingNumber,
                                             CancellationToken Ct = default)
        {
            Check_License();
            return PartPartition.CreateCuttingplanes(clippingNumber, partList, Ct);
        }
        #endregion
    }
}
