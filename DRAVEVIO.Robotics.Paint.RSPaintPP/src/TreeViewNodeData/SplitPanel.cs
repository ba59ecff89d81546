/*
 * Splits a selected panel node in the workpiece browser into several new panel nodes, one per zone
 * computed from the selected parts and the station's clipping planes. SplitPanelByMechanism
 * gathers the input and runs the split. CreatePanelBasedonZoneInfo then replaces the old node with
 * the new ones under the same workpiece.
 */
using System;

using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    public class SplitPanel
    {
        /// <summary>
        /// Method to split the panel based on panelnode 
        /// </summary>
        /// <param name="panelNode"></param>
        internal static void SplitPanelByMechanism(PntPanel panelNode)
        {
            try
            {
                // Only panel nodes are split. For other kinds the finally block still resets the
                // selection mode and refreshes the graphics.
                if (panelNode.Type == PntPanel.PanelNodeType.Panel)
                {
                    ThreadedProgressPane.StartProgressBar();
                    NodePanel panelnode = panelNode as NodePanel;
                    System.Collections.Generic.IList<ProjectObject> listPart = CommonFunctions.RetrievePartListFromSelection();
                    // Returning early here still runs the finally block, which stops the progress
                    // bar started above.
                    if (listPart == null)
                        return;
                    System.Collections.Generic.Dictionary<DRAVEVIO.Robotics.RobotStudio.Stations.GraphicComponent, DRAVEVIO.Robotics.Math.Vector3[]> clipPlnDictionary = CommonFunctions.RetrieveClippingPlanes();
                    if ((clipPlnDictionary == null) || (clipPlnDictionary.Count == 0))
                        return;
                    try
                    {
                        PaintPanelCollection zoneInfo = PartProcess.SplitWorkpiece(listPart, clipPlnDictionary);
                        CreatePanelBasedonZoneInfo(panelnode, zoneInfo);
                    }
                    catch (RobotStudioLicenseException e)
                    {
                        // A licensing failure during the split is logged as a warning, and the
                        // tree is left unchanged.
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, e.Message);
                    }
                }
            }
            catch (OutOfMemoryException err)
            {
                PaintAddin.ErrorLog(err);
            }
            finally
            {
                CommonFunctions.ModeSelection = SelectionModes.Assembly;
                Station.ActiveStation.UpdateGraphics(true);
                ThreadedProgressPane.StopProgressBar();
            }
        }

        /// <summary>
        ///  Location: Creates panels based on the zone info as per the new requirement
        ///  which include orientation and Volume parameters 
        /// </summary>
        private static void CreatePanelBasedonZoneInfo(NodePanel panelNode, PaintPanelCollection panelCollection)
        {
            if (panelCollection != null && panelCollection.Count > 0 && panelNode != null)
            {
                // The workpiece is read before the panel node is removed, because removing a node
                // clears its Parent.
                NodeWorkpiece wrkpieceNode = panelNode.Parent as NodeWorkpiece;
                ///Removes the existing NodePanel because new PanelNodes will be added based on zoneinfo values
                panelNode.Remove();
                NodePanel panelNode1;
                ///Loop simulates splitting of the panel
                foreach (PaintPanel zoneInfo in panelCollection)
                {
                    // Each zone becomes a new panel named by the workpiece's next valid name and
                    // filled with that zone's parts. Example: three zones give three new panels
                    // and the log line old-panel-text is split into 3 Panel(s).
                    panelNode1 = new NodePanel(wrkpieceNode, wrkpieceNode.GetValidPanelName());
                    foreach (Part part in zoneInfo)
                    {
                        panelNode1.PartCollection.Add(new PaintPart(part));
                    }
                }
                if (panelCollection.Count > 0)
                {
                    int val = panelCollection.Count;
                    // The workpiece's stored panel attributes are updated once, after all new
                    // panels exist.
                    wrkpieceNode.UpdatePanelInfoAsAttributes();
                    PaintAddin.OutputLog(LogMessageSeverity.Information, panelNode.Text + " " + "is split into" + " " + val + " " + "Panel(s)");
                }
            }
        }
    }
}
