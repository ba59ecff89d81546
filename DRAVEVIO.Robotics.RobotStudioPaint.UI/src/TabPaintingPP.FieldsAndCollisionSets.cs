/*
 * Holds the painting tab's command lists, ribbon groups and shared static state, and two helpers
 * that check stored data against the live station. One helper reports whether the selected path
 * procedure's module has a conveyor position record on a paint controller. The other refreshes the
 * collision setups saved on each workpiece that uses a given collision set: it resyncs them with
 * the station's current collision sets, drops those whose set is gone, and writes the result back
 * as a serialized attribute on the workpiece's graphic component. That write also changes the
 * current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using ElementHost = System.Windows.Forms.Integration.ElementHost;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Various tab definitions and ribbon definitions
    /// </summary>
    public partial class TabPaintingPP
    {
        private readonly List<CommandBarButton> _cmdBarBtnList = new List<CommandBarButton>();
        private readonly List<CommandBarComboBox> _cmdBarCBList = new List<CommandBarComboBox>();
        private readonly List<CommandBarGalleryPopup> _cmdBarGalleryPopupList = new List<CommandBarGalleryPopup>();
        private readonly RibbonGroup[] targetGroupCollection = new RibbonGroup[4];
        private CancellationTokenSource _Cts = new CancellationTokenSource();

        /// <summary>
        /// These static fields are shared by every TabPaintingPP instance rather than held per tab.
        /// </summary>
        internal static int count = 0;
        internal static string validMechanismName = string.Empty;
        private static readonly Dictionary<string, string> CmdId2DisableReason = new Dictionary<string, string>();
        public static bool IsMoveToExecuting = false;
        public static PaintDeposition paintdeposition = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public TabPaintingPP()
        {
        }

        /// <summary>
        /// Checks if the conveyor record exist for selected module
        /// </summary>
        /// <param name="controller"></param>
        /// <returns>returns true if record exist else false</returns>
        private bool IsConveyorRecordExistForSelectedModule(PaintController controller)
        {
            // This is null when nothing, several objects, or a non-procedure object is selected.
            var proc = Selection.SelectedObjects.SingleSelectedObject as RsPathProcedure;

            // Only the first task's procedures are searched, matching on the path's unique id.
            var paintPath = controller.Tasks[0].GetAllProcedures().FirstOrDefault(procedure =>
                procedure.Path.UniqueId == proc?.UniqueId
            );

            // ConveyorData is loaded by this call, so it must run before ConveyorData is read
            // below.
            controller.GetConveyorRecordsForController();
            if (controller.ConveyorData != null)
            {
                // Only the first program info entry is consulted, and an empty list yields null
                // and so false.
                var programInfo = controller.ConveyorData.ProgramInfo.FirstOrDefault();

                // A record matches when it belongs to this controller and to the module of the
                // matched procedure; when no procedure matched, the module name compared is null.
                var conveyorRecord = programInfo?.ConveyorPosRecords.FirstOrDefault(cnvRecord =>
                    cnvRecord.ControllerUniqueID == controller.ID && cnvRecord.ModuleName == paintPath?.Path.ModuleName
                );

                if (conveyorRecord != null)
                    return true;
            }
            // Reached both when ConveyorData is null and when no record matched.
            return false;
        }


        /// <summary>
        /// Update CollisionSetup attributes to resolve station migration issues
        /// </summary>
        /// <param name="colSet"></param>
        /// <example>
        /// 1. If user has 2 collision setup and is moving - first one to run collisin detection and after execution user will add 2nd collision setup
        /// 2. If user has deleted collision setup that exist in WP attributes.
        /// </example>
        private void UpdateCollisionSetAttribute(CollisionSet colSet)
        {
            var collisionSetUpinWp = new List<CollisionSetup>();
            var removeCollSetup = new List<CollisionSetup>();
            // Collision sets of the active station; a stored setup is kept only if its
            // CollSetObject or its unique id is among these.
            var existingCollisionSets = Station.ActiveStation.CollisionSets;
            // Maps each workpiece that uses colSet to the graphic component that stores its
            // attributes; a null result makes the method do nothing.
            var matchedWorkpieces = WorkPieceManager.Instance.GetWorkpieceSetups(colSet);

            if (matchedWorkpieces != null)
            {
                foreach (var matchedWorkpiece in matchedWorkpieces.Keys)
                {
                    var graphicComponent = matchedWorkpieces[matchedWorkpiece];

                    foreach (var cells in matchedWorkpiece.PaintCells)
                    {
                        // Only the paint cell that belongs to the active station is resynced;
                        // cells for other stations are left as they were.
                        if (cells.UniqueId == Station.ActiveStation.UniqueId)
                        {
                            // This is the cell's own list, so the removals further down change the
                            // stored cell data directly.
                            collisionSetUpinWp = cells.CollisionSetups;
                            foreach (var collSetup in cells.CollisionSetups)
                            {
                                CollisionSet matchedCollisionSet = null;
                                foreach (var collSet in existingCollisionSets)
                                {
                                    // For example, a setup whose CollisionUniqueId equals the id
                                    // of the station set "Set2" takes that set's current name and
                                    // object, so a renamed set is picked up here.
                                    if (collSetup.CollisionUniqueId == collSet.UniqueId)
                                    {
                                        collSetup.Name = collSet.Name;
                                        collSetup.CollSetObject = collSet;
                                        matchedCollisionSet = collSet;
                                        break;
                                    }
                                }

                                // Checked after the match by unique id, which refreshes CollSetObject,
                                // so only a setup whose set is gone from the station is queued for removal.
                                if (!existingCollisionSets.Contains(collSetup.CollSetObject))
                                {
                                    // Removal waits until after the loop, because removing from
                                    // cells.CollisionSetups while enumerating it would throw.
                                    removeCollSetup.Add(collSetup);
                                }

                                if (matchedCollisionSet != null)
                                {
                                    // Cleared first so the rebuilt groups show the set's current
                                    // members and no stale objects remain.
                                    collSetup.CollisionObjects.Clear();

                                    // ObjectA mirrors the set's first group and ObjectB its second
                                    // group, keeping each object's name and graphic reference.
                                    var objA = new CollisionObjects("ObjectA");
                                    foreach (var objFirst in matchedCollisionSet.FirstGroup)
                                    {
                                        var cObject = new CObject(objFirst.Name) { GraphicObject = objFirst };
                                        objA.CObject.Add(cObject);
                                    }

                                    collSetup.CollisionObjects.Add(objA);

                                    var objB = new CollisionObjects("ObjectB");

                                    foreach (var objSecond in matchedCollisionSet.SecondGroup)
                                    {
                                        var cObject = new CObject(objSecond.Name) { GraphicObject = objSecond };
                                        objB.CObject.Add(cObject);
                                    }

                                    collSetup.CollisionObjects.Add(objB);

                                    // Copies the live set's active flag, invisible-object
                                    // inclusion, markup display and near-miss distance onto the
                                    // stored setup.
                                    var properties = new BusinessLayer.Properties
                                    {
                                        Active = matchedCollisionSet.Active,
                                        InvisibleObjects = matchedCollisionSet.IncludeInvisible,
                                        ShowMarkup = matchedCollisionSet.ShowMarkup,
                                        NearMiss = matchedCollisionSet.NearMissDistance
                                    };

                                    collSetup.Properties = properties;
                                }
                            }

                            foreach (var nonExisting in removeCollSetup)
                            {
                                collisionSetUpinWp.Remove(nonExisting);
                            }
                        }
                    }

                    // The whole workpiece is serialized, so other cells and unchanged setups are
                    // written back as well.
                    var str = WorkPieceManager.Serialize(matchedWorkpiece);
                    Selection.SelectedObjects.Clear();
                    // This replaces the user's selection; after the loop the last processed
                    // component is left selected.
                    Selection.SelectedObjects.Add(graphicComponent);
                    // Removing the old value before adding the new one makes the fresh string take
                    // the place of any earlier value.
                    graphicComponent.Attributes.Remove("COLLISION_SET_INFO");
                    graphicComponent.Attributes.Add("COLLISION_SET_INFO", str);
                }
            }
        }
    }
}
