using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class PanelHelper
    {


        /// <summary>
        /// Copies every panel node into the destination workpiece as a new panel with copied parts;
        /// nodes whose tag is not a PaintPanel are skipped. The destination tag must be a
        /// PaintWorkpiece or CreatePanel throws.
        /// </summary>
        internal static void CopyPanelintoWorkpiece(List<PanelBrowserNode> dataNodeList, PanelBrowserNode destinationNode)
        {

            PaintWorkpiece paintWorkpiece = destinationNode.Tag as PaintWorkpiece;

            foreach (PanelBrowserNode panelNode in dataNodeList)
            {
                List<Part> partList = new List<Part>();
                PaintPanel paint = panelNode.Tag as PaintPanel;
                if (paint != null)
                {
                    foreach (Part item in paint.PartRefs)
                    {

                        // Removing the copied "UniqueId" attribute keeps the copy from carrying
                        // the source part's id.
                        Part copyPart = item.Copy() as Part;
                        if (copyPart != null && copyPart.Attributes.ContainsAttributeKey("UniqueId"))
                        {
                            copyPart.Attributes.Remove("UniqueId");
                        }
                        Matrix4 itemMx = item.Transform.GlobalMatrix; // object's current global transform matrix
                        Matrix4 parentMx = new Matrix4();
                        // The parent is looked up by the destination node's id; if it is neither a
                        // group nor a part, parentMx stays a new Matrix4 and the copy keeps its
                        // world matrix under the station.
                        ProjectObject parent = Station.ActiveStation.GetObjectFromUniqueId(destinationNode.UID);
                        if (parent is GraphicComponentGroup)
                        {
                            parentMx = (parent as GraphicComponentGroup).Transform.GlobalMatrix; // Get the global matrix of the parent
                        }
                        else if (parent is Part)
                        {
                            parentMx = (parent as Part).Transform.GlobalMatrix; // Get the global matrix of the parent
                        }
                        parentMx.InvertRigid(); // Invert parent global matrix
                        // New local = inverse(parent global) * item global, so the copy keeps the
                        // item's world position under its new parent.
                        copyPart.Transform.Matrix = parentMx * itemMx; // Preserve the world matrix, calculate new local matrix with respect to parent.
                        if (parent is GraphicComponentGroup)
                        {
                            (parent as GraphicComponentGroup).GraphicComponents.Add(copyPart);
                        }
                        else
                        {
                            copyPart.Transform.Matrix = itemMx; // No group to attach to; keep the world matrix under the station.
                            Station.ActiveStation.GraphicComponents.Add(copyPart);
                        }
                        partList.Add(copyPart);
                    }
                    // The name is made unique against the workpiece's existing panels, starting
                    // from the source node's text.
                    var panelName = destinationNode.GetValidPanelNameBasedOnExisting(panelNode.Text,paintWorkpiece);
                    var paintPanel = paintWorkpiece.CreatePanel(panelName);

                    foreach (Part part in partList)
                    {
                        paintPanel.AddPartRef(part);
                    }
                    paintPanel.SelectedFaces = paint.SelectedFaces;
                    paintPanel.PanelArea = paint.PanelArea;
                }
            }
            // Undo history is cleared after the edit, so the copy cannot be undone step by step.
            PPUndo.UndoStepClear();
        }
        /// <summary>
        /// Moves one panel: each part is detached from its old parent and a copy is attached under
        /// the destination, then a new panel refers to the copies. The source PaintPanel itself is
        /// not removed here.
        /// </summary>
        internal static void MovePanelintoWorkpiece(NodePanel dataNode, PanelBrowserNode destinationNode)
        {
            List<Part> partList = new List<Part>();
            PaintPanel paint = dataNode.Tag as PaintPanel;

            PaintWorkpiece paintWorkpiece = destinationNode.Tag as PaintWorkpiece;

            foreach (Part item in paint.PartRefs)
            {
                Part copyPart = item.Copy() as Part;
                if (copyPart != null && copyPart.Attributes.ContainsAttributeKey("UniqueId"))
                {
                    copyPart.Attributes.Remove("UniqueId");
                }
                Matrix4 itemMx = item.Transform.GlobalMatrix; // object's current global transform matrix
                Matrix4 parentMx = new Matrix4();
                // The old part is taken out of its group or the station before the copy is placed,
                // so only the copy remains in the scene.
                if (item.Parent is GraphicComponentGroup)
                {
                    (item.Parent as GraphicComponentGroup).GraphicComponents.Remove(item);
                }
                else if (item.Parent is Station)
                {
                    (item.Parent as Station).GraphicComponents.Remove(item);
                }
                ProjectObject parent = Station.ActiveStation.GetObjectFromUniqueId(destinationNode.UID);
                if (parent is GraphicComponentGroup)
                {
                    parentMx = (parent as GraphicComponentGroup).Transform.GlobalMatrix; // Get the global matrix of the parent
                }
                else if (parent is Part)
                {
                    parentMx = (parent as Part).Transform.GlobalMatrix; // Get the global matrix of the parent
                }
                parentMx.InvertRigid(); // Invert parent global matrix
                copyPart.Transform.Matrix = parentMx * itemMx; // Preserve the world matrix, calculate new local matrix with respect to parent.
                if (parent is GraphicComponentGroup)
                {
                    (parent as GraphicComponentGroup).GraphicComponents.Add(copyPart);
                }
                else
                {
                    copyPart.Transform.Matrix = itemMx; // No group to attach to; keep the world matrix under the station.
                    Station.ActiveStation.GraphicComponents.Add(copyPart);
                }
                partList.Add(copyPart);
            }
            // Unlike the copy path, the name here does not start from the source node's text.
            var panelName = destinationNode.GetValidPanelName(paintWorkpiece);

            var paintPanel = paintWorkpiece.CreatePanel(panelName);

            foreach (Part part in partList)
            {
                paintPanel.AddPartRef(part);
            }
            paintPanel.SelectedFaces = paint.SelectedFaces;
            paintPanel.PanelArea = paint.PanelArea;
            PPUndo.UndoStepClear();
        }
        /// <summary>
        /// Adds every part of the first panel to the second, skipping parts already referenced so
        /// no part is listed twice.
        /// </summary>
        internal static void CopyPanel(NodePanel firstNodePanel, NodePanel secondNodePanel)
        {
            PaintPanel firstPaint = firstNodePanel.Tag as PaintPanel;
            PaintPanel secondPaint = secondNodePanel.Tag as PaintPanel;
            foreach (Part part in firstPaint.PartRefs)
            {
                //If firstPanel already has the part then it should not move again
                if (!secondPaint.PartRefs.Contains(part))
                {
                    secondPaint.AddPartRef(part);
                }
            }
        }
        /// <summary>
        /// Merge is copy then remove; the first panel goes only after its parts are referenced by
        /// the second.
        /// </summary>
        internal static void MergePanel(NodePanel firstPanel, NodePanel secondPanel)
        {
            CopyPanel(firstPanel, secondPanel);
            firstPanel.Remove(false);
        }

        /// <summary>
        /// Only the first panel node in the browser is shown or hidden; with no panel nodes nothing
        /// happens.
        /// </summary>
        public static void ShowHidePanel(bool defaultChecked)
        {

            PaintPanel paint = (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().FirstOrDefault())?.Tag as PaintPanel;

            if (paint != null)
            {
                paint.Visible = defaultChecked;
            }
        }
    }
}
