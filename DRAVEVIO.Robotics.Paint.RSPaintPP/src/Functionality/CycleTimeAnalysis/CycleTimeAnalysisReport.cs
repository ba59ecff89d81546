/*
 * Opens the cycle time report as a single named document window, with a view built over
 * RapidReportReader's shared station report, or brings that window forward if it is already open.
 * When the window closes, the view receives the closing event so it can ask about unsaved changes,
 * and the static unsaved report is then cleared.
 */
using System;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    public class CycleTimeAnalysisReport
    {
        /// <summary>
        /// This object is for reporting the data from report.
        /// </summary>
        private CTVisualization mfctObj;
        /// <summary>
        /// Default constructor for cycle time analysis
        /// </summary>
        public CycleTimeAnalysisReport()
        {
            OpenCycleTime();
        }

        private void OpenCycleTime()
        {
            try
            {
                if (!PaintAddin.service.IsDocumentOpen("CycleTimeReport"))
                {
                    // The view receives the shared static report, which is null unless a
                    // RapidReportReader has been constructed before.
                    this.mfctObj = new CTVisualization(RapidReportReader.CycleReport);

                    IPaintDocument document = PaintAddin.service.CreateDocumentWindow("CycleTimeReport", this.mfctObj, "CycleTimeReport");

                    UIEnvironment.Windows.Add((Window)document);
                    document.Control.BackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ToolWindowBackground);
                    PaintAddin.service.Documents.Add(document);

                    // Cleared before the Closing handler is attached, so a fresh window starts
                    // with no pending changes recorded.
                    CTVisualization.DirtyDocument = false;
                    document.Closing += new System.ComponentModel.CancelEventHandler(document_Closing);

                    PaintAddin.service.ShowWindow("CycleTimeReport");
                }
                // Also runs right after creation; for a window that was already open but not
                // focused, this is the only step that brings it forward.
                if (!PaintAddin.service.IsDocumentFocused("CycleTimeReport") && PaintAddin.service.IsDocumentOpen("CycleTimeReport"))
                {
                    PaintAddin.service.ShowWindow("CycleTimeReport");
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }

        private void document_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (mfctObj != null)
            {
                mfctObj.OnModifyAskSave(sender, e);
            }
            // Runs after the save prompt, unless the prompt cancelled the close.
            if (!e.Cancel)
            {
                CycleTimeStationReport._unsavedReport = null;
            }

        }
    }
}
