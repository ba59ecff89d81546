/*
 * Starts a workpiece import through the host's geometry import command and registers the imported
 * component with the paint add-in. The start path records the active station's graphic component
 * count and raises the shared ImportInProgress flag before running the command.
 * ImportWorkPieceIntoStation takes the imported component, adds a workpiece tree node for it,
 * clears the flag, selects it and refreshes any open panel and deposition views. The constructor
 * that takes a task wraps the start in a named undo step.
 */
using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;


namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell
{
    public class ImportWorkPiece
    {
        /// <summary>
        /// Station graphic component count taken just before the import command runs; static, so it
        /// is shared by all instances.
        /// </summary>
        internal static int graphicalComponentCount = 0;
        internal static bool ImportInProgress = false;

        /// <summary>
        /// Constructor for importing workpiece.
        /// </summary>        
        /// <param name="task">Task</param>
        public ImportWorkPiece(LgTask task)
        {
            //Undo code START
            PaintAddin.UndoStepStart("Import&Break", false);
            bool enableBreakWorkpiece = true;
            LoadWorkPieceIntoStation(task, enableBreakWorkpiece);
            //Undo code END
            PaintAddin.UndoStepEnd();
            PaintAddin.UndoStepCLear();
        }

        public ImportWorkPiece()
        {
            
        }

        /// <summary>
        /// Starts importing a panel.
        /// </summary>       
        public void LoadWorkPieceIntoStation()
        {
            LgTask lgTask = null;
            LoadWorkPieceIntoStation(lgTask, true);
        }

        /// <summary>
        /// core functionality of the loading panel
        /// </summary>
        /// <param name="lgTask"></param>
        /// <param name="enableBreakWorkpiece"></param>
        private void LoadWorkPieceIntoStation(LgTask lgTask, bool enableBreakWorkpiece)
        {
            Station station = Project.ActiveProject as Station;
            graphicalComponentCount = station.GraphicComponents.Count; //we need this to distinguish import in ImportWorkpieceIntoStation
            // Set before the command runs and cleared only in ImportWorkPieceIntoStation after a
            // non-null component arrives.
            ImportInProgress = true;
            CommandBarButton.FromID("FileImportGeometry").Execute();            
        }

        /// <summary>
        /// Creates the node for the imported panel in the workpiece tree and selects it.
        /// </summary>
                      
        internal static void ImportWorkPieceIntoStation(GraphicComponent graphicComponent)
        {
            // A null component changes nothing, so ImportInProgress stays true.
            if (graphicComponent != null)
            {
                CreateUnbreakedWorkpieceNode(graphicComponent);

                ImportInProgress = false;

                // Clearing first makes the imported component the only selected object.
                Selection.SelectedObjects.Clear();
                Selection.SelectedObjects.Add(graphicComponent);

                if (PaintAddin.panelAreaUI != null)
                {
                    // The tree refresh needs both the panel UI object and an open panel area, and
                    // it passes the component's display name tagged "newworkpiece".
                    if (PaintAddin.IsPanelAreaOpen)
                        PaintAddin.panelAreaUI.updateTreeview(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView, graphicComponent.DisplayName, "newworkpiece");
                }

                if (PaintAddin.ptsHandler != null && PaintAddin.isPaintDepositionOpen)
                {
                    PaintAddin.ptsHandler.OnPanelCreation();
                }
            }
        }

        internal static void CreateUnbreakedWorkpieceNode(GraphicComponent part)
        {
            if (part != null)
            {
                // The initializer sets Component before UpdatePanelInfoAsAttributes runs, and the
                // node sits under NodeWorkpieces.Instance keyed by Name, not DisplayName.
                new NodeBreakedWorkpiece(NodeWorkpieces.Instance, part.Name) { Component = part }.UpdatePanelInfoAsAttributes();
            }
        }

        

    }
}
