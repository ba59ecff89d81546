/*
 * Pushes locally edited paint files (program modules, the segments index, alias map files and
 * brush files) to an online robot controller through its remote file service. After each upload it
 * copies the file into a local cache folder, so the cache mirrors what the controller holds. Each
 * Distribute method follows the same path: check that the controller is online and has a remote
 * machine, look up each element in the controller's pending-change dictionaries, upload or delete
 * according to the change type, then drop the pending entry. Brush files branch further by
 * controller type into a flat or a hundred-grouped folder layout. Failures shut down the file
 * service process and return whether any transfer had already succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.ServiceModel;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Transfer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Workpiece;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Kept as a single shared instance, so a Comment assigned once is the one that every later
    /// upload reads.
    /// </summary>
    public class DistributionManager
    {
        /// <summary>
        /// Matches a run of letters (group 1) followed directly by digits (group 2). Match takes
        /// the first such run anywhere in the string, and only the digit group is used, to choose a
        /// brush folder; for a name like "ab1234.x" group 2 is "1234".
        /// </summary>
        Regex re = new Regex(@"([a-zA-Z]+)(\d+)");

        /// <summary>
        /// Created on the first read of Instance and returned unchanged on every later read.
        /// </summary>
        private static DistributionManager distManager;
        public static DistributionManager Instance
        {
            get
            {
                if (distManager == null)
                {
                    distManager = new DistributionManager();
                }
                return distManager;
            }
        }

        /// <summary>
        /// Free-text comment sent, together with the current user name, with each PutFile, Put and
        /// DeleteFile call; the plain Delete calls pass empty strings instead. It is null until
        /// assigned.
        /// </summary>
        public string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the transfer control, wraps it in a host sized to the control's own width and
        /// height under the transfer ribbon title, and shows it in the right tool window.
        /// </summary>
        public void LoadDistributionUI()
        {           
            UCTransfer uctransfer = new UCTransfer();
            UCHost host = new UCHost(uctransfer, ResManager.GetString("RIBBON_GROUP_TRANSFER"), new System.Windows.Size(uctransfer.Width, uctransfer.Height), false);                
            UIManager.Instance.ShowUCIntoRightTW(host);
        }

#region Distribute ProgramFiles
        /// <summary>
        /// Distribute program files from computer to Robot Controller
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="selectedModules"></param>
        /// <returns></returns>
        public bool DistributeProgramFiles(PaintController controller, List<TransferElement> selectedModules)
        {
            // Becomes true after the first successful put or delete and stays true, so the result
            // means at least one element went through, not that all of them did.
            bool transferSuccess = false;
                       
            try
            {
                // When the controller is offline or has no remote machine, nothing is attempted
                // and false is returned.
                if (controller.IsOnline && controller.PaintRemoteMachine!=null)
                {
                    foreach (TransferElement transferElement in selectedModules)
                    {
                        // Pending program changes are keyed by the element's display Text, while
                        // the file paths below use the comparison result's FileName. Elements
                        // without a pending change are skipped silently.
                        if (controller.DistributionObject.ChangedFiles.ProgramFiles.ContainsKey(transferElement.Text))
                        {
                            ChangeInfo changeInfo = controller.DistributionObject.ChangedFiles.ProgramFiles[transferElement.Text];
                            // A null entry ends the whole call with false, skipping the remaining
                            // elements and discarding any success already recorded.
                            if (changeInfo == null)
                            {
                                return false;
                            }

                            FileComparisonResult comparisonResult = transferElement.ComparisonResult;
                            // The local program file is the upload source; the file of the same
                            // name in the cache directory receives a copy once the upload returns.
                            string sourceFile = Path.Combine(controller.ProgramsDirectory, comparisonResult.FileName);
                            string destFile = Path.Combine(controller.CacheProgramsDirectory, comparisonResult.FileName);

                            // Change types other than Append, Update and Delete match no case and
                            // leave the entry pending.
                            switch (changeInfo.Type)
                            {
                                case ChangeType.Append:
                                case ChangeType.Update:
                                    {
                                        // A missing local file makes this constructor throw; the
                                        // general catch below handles it, which also stops the
                                        // loop.
                                        using (FileStream sourceStream = new FileStream(sourceFile, FileMode.Open))
                                        {
                                            // Uploads to the program module folder, stamped with
                                            // the signed-in user's name (empty when no user is
                                            // signed in) and Comment.
                                            controller.PaintRemoteMachine.PutFile(Dravevio.Robotics.Paint.Io.FileService.SpecialFolderId.ProgMod, comparisonResult.FileName, sourceStream, (UASManager.Instance.Model.CurrentUser == null ? string.Empty : UASManager.Instance.Model.CurrentUser.Name), Comment);                                         
                                            // The pending entry is removed before the cache copy,
                                            // so if File.Copy then fails the change already counts
                                            // as sent.
                                            controller.DistributionObject.ChangedFiles.ProgramFiles.Remove(transferElement.Text);
                                            transferSuccess = true;

                                            // Overwrites any earlier cached copy so the cache
                                            // matches what was just uploaded.
                                            File.Copy(sourceFile, destFile, true);
                                        }
                                        break;
                                    }
                                case ChangeType.Delete:
                                    {
                                        // Only the remote module is deleted; the local and cached
                                        // copies are not touched here.
                                        controller.PaintRemoteMachine.Delete(Dravevio.Robotics.Paint.Io.FileService.SpecialFolderId.ProgMod, comparisonResult.FileName, "", "");
                                        controller.DistributionObject.ChangedFiles.ProgramFiles.Remove(transferElement.Text);
                                        transferSuccess = true;
                                        break;
                                    }
                            }
                        }
                    }
                }//controller is online end check
            }
            catch (CommunicationObjectFaultedException)
            {
                // Any failure, communication or not, shuts down the file service process and
                // returns whether anything had already succeeded; only a general exception is
                // logged as well.
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            catch (CommunicationException)
            {
                // CommunicationObjectFaultedException derives from CommunicationException, so its
                // catch has to come first to be reachable.
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            catch (System.Exception e)
            {
                Helper.ErrorLog(e);
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            return transferSuccess;
        }
#endregion

#region Distribute IndexFiles
        /// <summary>
        /// Distribute index files from computer to Robot Controller
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public bool DistributeIndexFiles(PaintController controller)
        {
            bool transferSuccess = false;
            try
            {
                if (controller.IsOnline && controller.PaintRemoteMachine != null)
                {
                    // Only segments.ndx, compared ignoring case, is uploaded; other names in the
                    // dictionary are passed over.
                    foreach (string fileName in controller.DistributionObject.ChangedFiles.IndexFiles.Keys)
                    {
                        if (fileName.Equals("segments.ndx", StringComparison.InvariantCultureIgnoreCase))
                        {
                            string sourceFile = Path.Combine(controller.ProgramsDirectory, fileName);
                            string destFile = Path.Combine(controller.CacheProgramsDirectory, fileName);
                            // Iterating Keys during the uploads is possible because the dictionary
                            // is only modified after the loop ends.
                            using (FileStream sourceStream = new FileStream(sourceFile, FileMode.Open))
                            {
                                controller.PaintRemoteMachine.PutFile(Dravevio.Robotics.Paint.Io.FileService.SpecialFolderId.ProgMod, fileName, sourceStream, (UASManager.Instance.Model.CurrentUser == null ? string.Empty : UASManager.Instance.Model.CurrentUser.Name), Comment);
                                transferSuccess = true;

                                File.Copy(sourceFile, destFile, true);
                            }
                        }
                    }
                    // Runs after the loop whether or not anything was uploaded, so every pending
                    // index entry is dropped, including names that were not sent. An exception
                    // inside the loop skips this line and leaves the entries pending.
                    controller.DistributionObject.ChangedFiles.IndexFiles.Clear();
                }//End for controller is online
            }
            catch (CommunicationObjectFaultedException)
            {
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            catch (CommunicationException)
            {
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            catch (System.Exception e)
            {
                Helper.ErrorLog(e);
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }

            return transferSuccess;
        }
#endregion

#region Distribute MapFiles
        /// <summary>
        /// Distrubute Map Files to Robotcontroller
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="selectedMapFiles"></param>
        /// <returns></returns>
        public bool DistributeMapFiles(PaintController controller, List<TransferElement> selectedMapFiles)
        {
            bool transferSuccess = false;            
            try
            {
                if (controller.IsOnline && controller.PaintRemoteMachine != null)
                {
                    foreach (TransferElement selectedElement in selectedMapFiles)
                    {
                        FileComparisonResult comparisonResult = selectedElement.ComparisonResult;
                        // Unlike program changes, alias changes are keyed by the comparison
                        // result's FileName rather than by the element's Text.
                        if (controller.DistributionObject.ChangedFiles.AliasFiles.ContainsKey(comparisonResult.FileName))
                        {
                            ChangeInfo changeInfo = controller.DistributionObject.ChangedFiles.AliasFiles[comparisonResult.FileName];
                            // A null entry returns false at once, as for program files.
                            if (changeInfo == null)
                            {
                                return false;
                            }
                            // Map files are read from and cached under the controller's paint
                            // mapping paths, and they go to the home module folder on the
                            // controller.
                            string sourceFile = Path.Combine(controller.PaintMappings.HomePath, comparisonResult.FileName);
                            string destFile = Path.Combine(controller.PaintMappings.CachePath, comparisonResult.FileName);

                            switch (changeInfo.Type)
                            {
                                case ChangeType.Append:
                                case ChangeType.Update:
                                    {
                                        using (FileStream sourceStream = new FileStream(sourceFile, FileMode.Open))
                                        {
                                            controller.PaintRemoteMachine.PutFile(Dravevio.Robotics.Paint.Io.FileService.SpecialFolderId.HomeMod, comparisonResult.FileName, sourceStream, (UASManager.Instance.Model.CurrentUser == null ? string.Empty : UASManager.Instance.Model.CurrentUser.Name), Comment);                                            
                                            controller.DistributionObject.ChangedFiles.AliasFiles.Remove(comparisonResult.FileName);
                                            transferSuccess = true;

                                            File.Copy(sourceFile, destFile, true);
                                        }
                                        break;
                                    }
                                case ChangeType.Delete:
                                    {
                                        controller.PaintRemoteMachine.Delete(Dravevio.Robotics.Paint.Io.FileService.SpecialFolderId.HomeMod, comparisonResult.FileName, "", "");                                        
                                        controller.DistributionObject.ChangedFiles.AliasFiles.Remove(comparisonResult.FileName);
                                        transferSuccess = true;
                                        break;
                                    }
                            }
                        }//End changed Files check
                    }
                }//End controller is online
            }
            catch (CommunicationObjectFaultedException)
            {
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            catch (CommunicationException)
            {
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            catch (System.Exception e)
            {
                Helper.ErrorLog(e);
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            
            return transferSuccess;
        }
#endregion

#region Distribute BrushFiles
        /// <summary>
        /// Distribute Brush Files to Robot Controller
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="selectedBrushFiles"></param>
        /// <returns></returns>
        public bool DistributeBrushFiles(PaintController controller, List<TransferElement> selectedBrushFiles)
        {           
            bool transferSuccess = false;            
            try
            {
                if (controller.IsOnline && controller.PaintRemoteMachine != null)
                {
                    foreach (TransferElement brushFile in selectedBrushFiles)
                    {
                        // Brush changes are held directly on DistributionObject, not under
                        // ChangedFiles, and are keyed by the element's Text.
                        if (controller.DistributionObject.BrushFiles.ContainsKey(brushFile.Text))
                        {
                            ChangeInfo changeInfo = controller.DistributionObject.BrushFiles[brushFile.Text];
                            if (changeInfo == null)
                            {
                                return false;
                            }

                            FileComparisonResult comparisonResult = brushFile.ComparisonResult;
                            // On this controller type brush files are stored in per-hundred
                            // subfolders; otherwise they stay flat.
                            if (controller.IsPaintWare607)
                            {
                                // The state-change flag is reset in the finally block below, also
                                // when a transfer throws.
                                controller.IPS.ActiveBrushDevice.SetStateChange(true);
                                try
                                {
                                int i;
                                // Takes the digits that follow the first letter run in the file
                                // name. If nothing matches or the digits do not parse (for example
                                // because they overflow int), TryParse leaves i at 0, which leads
                                // to folder "0" and the flat layout.
                                int.TryParse(Path.GetFileName(re.Match(comparisonResult.FileName).Groups[2].Value), out i);
                                // For example, digits 1234 give folder "1200" and digits 57 give
                                // "0".
                                string path = ComputeFolder(i);
                                // Numbers below 100 keep the flat layout even on this controller
                                // type.
                                if (path == "0")
                                {
                                    transferSuccess = TransferRW606(controller,changeInfo,comparisonResult,brushFile,transferSuccess);                                    
                                }
                                else
                                {
                                    transferSuccess = TransferRW607(controller, path, comparisonResult, changeInfo, brushFile, transferSuccess);                                    
                                }
                                }
                                finally
                                {
                                    controller.IPS.ActiveBrushDevice.SetStateChange(false);
                                }
                            }
                            else
                            {
                               // The flat layout with no state-change handling.
                               transferSuccess = TransferRW606(controller, changeInfo, comparisonResult, brushFile, transferSuccess);
                            }
                        }//End distribution check
                    }
                }//End controller is online
            }
            catch (CommunicationObjectFaultedException)
            {
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            catch (CommunicationException)
            {
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
                Helper.ExitFileServiceProcess();
                return transferSuccess;
            }

            return transferSuccess;
        }

        /// <summary>
        /// Transfers brush files to RW 606
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="changeInfo"></param>
        /// <param name="comparisonResult"></param>
        /// <param name="brushFile"></param>
        /// <param name="transferSuccess"></param>
        /// <returns></returns>
        private bool TransferRW606(PaintController controller, ChangeInfo changeInfo, FileComparisonResult comparisonResult, TransferElement brushFile, bool transferSuccess)
        {
            //Selected Host
            string sourceFile = Path.Combine(controller.IPS.ActiveBrushDevice.HomePath, comparisonResult.FileName);
            string destFile = Path.Combine(controller.IPS.ActiveBrushDevice.CachePath, comparisonResult.FileName);

            // Despite its name, this flag checks the local source file. When the file is missing,
            // an Append or Update does nothing and the entry stays pending.
            bool controllerFileExists = File.Exists(sourceFile);

            // transferSuccess comes in from the caller and goes back unchanged when nothing
            // happens here, so a skipped file does not erase an earlier success.
            switch (changeInfo.Type)
            {
                case ChangeType.Append:
                case ChangeType.Update:
                    {
                        if (controllerFileExists)
                        {
                            using (FileStream sourceStream = new FileStream(sourceFile, FileMode.Open))
                            {
                                controller.PaintRemoteMachine.PutFile(Dravevio.Robotics.Paint.Io.FileService.SpecialFolderId.BrushRepository, comparisonResult.FileName, sourceStream, (UASManager.Instance.Model.CurrentUser == null ? string.Empty : UASManager.Instance.Model.CurrentUser.Name), Comment);
                                controller.DistributionObject.BrushFiles.Remove(brushFile.Text);
                                transferSuccess = true;
                                File.Copy(sourceFile, destFile, true);
                            }
                        }
                        break;
                    }
                case ChangeType.Delete:
                    {
                        // Before deleting, the controller is asked whether the file exists under
                        // A1Brush. If it does not, the entry stays pending and no success is
                        // reported.
                        bool controllerFileExistsForDel = controller.PaintRemoteMachine.FileServiceIps.FileExists("A1Brush/" + comparisonResult.FileName, false);
                        if (controllerFileExistsForDel)
                        {
                            controller.PaintRemoteMachine.Delete(Dravevio.Robotics.Paint.Io.FileService.SpecialFolderId.BrushRepository, comparisonResult.FileName, "", "");
                            controller.DistributionObject.BrushFiles.Remove(brushFile.Text);
                            transferSuccess = true;
                        }
                        break;
                    }
            }

            return transferSuccess;
        }

        /// <summary>
        /// Rounds the scraper number down to whole hundreds.
        /// Scrapers are then distributed to corresponding folder in A1Brush catalog during file transfer.
        /// </summary>
        /// <param name="i">scraper number</param>
        /// <returns>scraper number rounded down to whole hundreds as a string</returns>
        static string ComputeFolder(int i)
        {
            // Integer division drops the last two digits: 1234 / 100 = 12, and 12 * 100 = 1200; 99
            // gives 0. The input comes from a digit-only capture, so it is never negative.
            return ((i / 100) * 100).ToString();
        }


        /// <summary>
        /// Transfers Brush Files to RW 607+ controller
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="path"></param>
        /// <param name="comparisonResult"></param>
        /// <param name="changeInfo"></param>
        /// <param name="brushFile"></param>
        /// <param name="transferSuccess"></param>
        /// <returns></returns>
        private bool TransferRW607(PaintController controller, string path, FileComparisonResult comparisonResult, ChangeInfo changeInfo, TransferElement brushFile, bool transferSuccess)
        {
            //Selected Host
            string sourceFile = Path.Combine(controller.IPS.ActiveBrushDevice.HomePath, path, comparisonResult.FileName);
            // Both local paths put the hundred folder between the brush device's home or cache
            // path and the file name, mirroring the layout on the controller.
            string destFile = Path.Combine(controller.IPS.ActiveBrushDevice.CachePath, path, comparisonResult.FileName);

            // Queried once up front and reused by both the upload branch and the delete branch.
            bool controllerDirectoryExists = controller.PaintRemoteMachine.FileServiceIps.DirectoryExists("A1Brush/" + path);            
            bool controllerFileExists = File.Exists(sourceFile);

            switch (changeInfo.Type)
            {
                case ChangeType.Append:
                case ChangeType.Update:
                    {
                        if (controllerFileExists)
                        {
                            using (FileStream sourceStream = new FileStream(sourceFile, FileMode.Open))
                            {
                                // The folder is created on the controller only when a file is
                                // about to be uploaded into it.
                                if (!controllerDirectoryExists)
                                {
                                    controller.PaintRemoteMachine.FileServiceIps.CreateDirectory("A1Brush/" + path, "", ""); 
                                }
                                // Uses the generic Put with an explicit A1Brush/folder/name path,
                                // which includes the subfolder.
                                controller.PaintRemoteMachine.FileServiceIps.Put("A1Brush/"+path+"/"+comparisonResult.FileName, sourceStream, (UASManager.Instance.Model.CurrentUser == null ? string.Empty : UASManager.Instance.Model.CurrentUser.Name), Comment);
                                
                                controller.DistributionObject.BrushFiles.Remove(brushFile.Text);
                                transferSuccess = true;
                                // File.Copy requires the cache subfolder to exist already;
                                // otherwise it throws, and the outer catch handles the error.
                                File.Copy(sourceFile, destFile, true);
                            }
                        }
                        break;
                    }
                case ChangeType.Delete:
                    {
                        bool controllerFileExistsForDel = controller.PaintRemoteMachine.FileServiceIps.FileExists("A1Brush/" + path + "/" + comparisonResult.FileName, false);
                        // The remote file is deleted only when both its folder and the file itself
                        // exist.
                        if ((controllerDirectoryExists && controllerFileExistsForDel))
                        {
                           controller.PaintRemoteMachine.FileServiceIps.DeleteFile("A1Brush/" + path + "/" + comparisonResult.FileName, (UASManager.Instance.Model.CurrentUser == null ? string.Empty : UASManager.Instance.Model.CurrentUser.Name), Comment);
                        }
                            // The entry is removed and success reported even when there was
                            // nothing to delete on the controller, whereas the flat layout keeps
                            // the entry in that case.
                            controller.DistributionObject.BrushFiles.Remove(brushFile.Text);
                            transferSuccess = true;
                        
                        break;
                    }
            }

            return transferSuccess;
        }
#endregion

    }

}
