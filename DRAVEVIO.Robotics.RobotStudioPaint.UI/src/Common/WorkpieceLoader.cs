/*
 * Shows a small progress form that loads a workpiece file as soon as the form is first shown. The
 * Shown handler calls LoadLibraryFile, which loads .rslib libraries through
 * GraphicComponentLibrary, reporting progress to UpdateStatus, and loads any other file with
 * Part.Load. The loaded component is renamed to a valid unique name, optionally added to the
 * station and exposed through GraphicComponent. The form always closes itself, and
 * GraphicComponent is null if the path was empty, the file was missing or the load failed.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.IO;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Common
{
    public partial class WorkpieceLoader : Form
    {
        private readonly string path;
        private readonly bool addToStation;
        public GraphicComponent GraphicComponent { get; private set; }

        public WorkpieceLoader(string path, bool addToStation)
        {
            this.InitializeComponent();
            this.workpieceProgressBar.Maximum = 100;
            this.path = path;
            this.addToStation = addToStation;
        }

        private void LoadLibraryFile()
        {
          try
          {
            // Cleared first so an early return or a failed load leaves null for the caller.
            this.GraphicComponent = null;

            if (string.IsNullOrEmpty(this.path))
            {
              return;
            }

            FileInfo fileInfo;
            if (StationHelper.FileExist(this.path, out fileInfo) == false)
            {
              return;
            }

            GraphicComponent graphicComponent = null;
            try
            {
              // The lower-cased extension is tested with Contains, so ".RSLIB" matches as well; a
              // copy of the library's root component becomes the workpiece.
              if (Path.GetExtension(this.path).ToLower().Contains("rslib"))
              {
                this.lblWorkpieceName.Text = string.Format(ResManager.GetString("MSG_LOADING_WORKPIECE"), Path.GetFileNameWithoutExtension(this.path));
                GraphicComponentLibrary graphicComponentLibrary = GraphicComponentLibrary.Load(this.path, true, this.UpdateStatus);
                if (graphicComponentLibrary != null)
                {
                  graphicComponent = graphicComponentLibrary.RootComponent.CopyInstance();
                }
              }
              else
              {
                graphicComponent = Part.Load(this.path);
              }
            }
            catch (Exception ex)
            {
              Helper.ErrorLog(ex);
            }
            if (graphicComponent != null)
            {
              string instanceName = graphicComponent.Name;
              // A component without a name is named after the file, then
              // CreateValidName_GraphicComponent turns that into a valid name.
              if (string.IsNullOrEmpty(instanceName))
              {
                instanceName = Path.GetFileNameWithoutExtension(this.path);
              }

              graphicComponent.Name = StationHelper.CreateValidName_GraphicComponent(instanceName);
              if (this.addToStation)
              {
                StationHelper.AddGCIntoStn(graphicComponent);
              } 
            }
            this.GraphicComponent = graphicComponent;
          }
          finally
          {
            // Runs on every path, including the early returns, so the dialog never stays open.
            this.Close();
          }
        }

      private GraphicComponentLibrary LoadLibrary()
      {
        return GraphicComponentLibrary.Load(this.path, true, this.UpdateStatus);
      }

        /// <summary>
        /// Progress arrives as a fraction and becomes a whole percentage, so 0.425 shows as 42%.
        /// The method returns early when that whole number has not changed. Refresh forces a
        /// repaint because loading runs synchronously inside the Shown handler.
        /// </summary>
        private void UpdateStatus(double progress)
        {
            int temp = (int)(progress * 100);
            if (temp == this.workpieceProgressBar.Value)
            {
                return;
            }
            this.workpieceProgressBar.Value = (int)(progress * 100);
            this.lblPercentage.Text = string.Format("{0}%",this.workpieceProgressBar.Value);
            this.Refresh();
        }

        private void WorkpieceProgress_Shown(object sender, EventArgs e)
        {
            this.LoadLibraryFile();
        }
    }
}
