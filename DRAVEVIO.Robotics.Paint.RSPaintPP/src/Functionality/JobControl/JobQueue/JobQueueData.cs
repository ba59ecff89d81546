/*
 * Reads the paint task's job queue and current-job RAPID variables from a connected virtual
 * controller and rebuilds the shared AppendedJobsCollection from them. UpdateAppendedJobList finds
 * the controller's entry among the add-in's registered virtual controllers by name. GetUpdatedJobs
 * then reads the variables, turns program and material numbers into alias names through
 * GetProgramIndex and ReadFile using the .map files under the controller's HOME\alias folder, and
 * publishes a new job table. cName labels the log entries, and every error is logged rather than
 * thrown.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using DRAVEVIO.Robotics.Controllers;
    using DRAVEVIO.Robotics.Controllers.RapidDomain;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;

	class JobQueueData
    {
        /// <summary>
        /// Static and shared by all calls; it is set before GetUpdatedJobs runs, so its log entries
        /// carry the current controller name, while GetControllerInfo, called earlier, still logs
        /// under the previous name.
        /// </summary>
        static string cName = string.Empty;

        /// <summary>
        /// Method to update the appended job list
        /// </summary>
        /// <param name="virtualController"></param>
        public static void UpdateAppendedJobList(Controller virtualController)
        {
            // A null controller leaves the shared collection exactly as it was.
            if (virtualController != null)
            {
                //
                // Get connected controller info using the 
                // virtual controller name.
                //
                PpRsControllerInfo controllerInfo = GetControllerInfo(virtualController.SystemName);

                //
                // Get current controller name
                //
                cName = virtualController.SystemName;

                // controllerInfo is null when no connected registered controller has this name as
                // its ShortName; GetUpdatedJobs then does nothing.
                GetUpdatedJobs(controllerInfo);
            }
        }

        /// <summary>
        /// Method to get the updated job queue information
        /// </summary>
        /// <param name="rsControllerInfo"></param>
        private static void GetUpdatedJobs(PpRsControllerInfo rsControllerInfo)
        {
            try
            {
                // When the controller is missing or disconnected, nothing in
                // AppendedJobsCollection is touched.
                if (rsControllerInfo != null && rsControllerInfo.VirtController != null && rsControllerInfo.VirtController.Connected)
                {
                    //
                    // get the rapid data variable for jobqueuesize
                    //
                    RapidData rdJobQueueSize = rsControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("qdata").GetRapidData("nJobQueueSize");
                    
                    //
                    // get the rapid data variable for jobqueue
                    //
                    RapidData rdJobQueue = rsControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("qdata").GetRapidData("JobQueue");
                    
                    //
                    // get the rapid data variable CurrentProgramIndex
                    //
                    RapidData rdCurrentProgramIndex = rsControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("global").GetRapidData("nCurrProgIndex");

                    //
                    // get the rapid data variable CurrentMaterialIndex
                    //
                    RapidData rdCurrentMaterialIndex = rsControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("global").GetRapidData("nCurrMtrlIndex");
                    
                    //
                    // get the rapid data variable CurrentJobOption 
                    //
                    RapidData rdJobOption = rsControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("global").GetRapidData("nCurrJobOption");

                    //
                    // convert the indexes to aliases
                    //
                    string currentProgramIndex = GetProgramIndex(rsControllerInfo,"program", rdCurrentProgramIndex.StringValue,"aliasName");
                    // In "aliasName" mode the number read from RAPID is looked up in the first
                    // column of the map file and the second column is returned, so a line "3,Hood"
                    // turns "3" into "Hood".
                    string currentMaterialIndex = GetProgramIndex(rsControllerInfo,"material",rdCurrentMaterialIndex.StringValue,"aliasName");
                    

                    // These three values are written before the queue is parsed, so a later parse
                    // failure leaves them updated while the job table keeps its previous contents.
                    AppendedJobsCollection.CProgramIndex = currentProgramIndex;
                    AppendedJobsCollection.CMaterialIndex = currentMaterialIndex;
                    AppendedJobsCollection.CJobOption = rdJobOption.StringValue.ToString();
                    
                    // A fresh table is filled and then assigned in one step at the end, so readers
                    // of JCollectionTable never see a half-built table.
                    Hashtable currjobCollection = new Hashtable();
                    // An empty size value leaves the table empty, and assigning it below clears
                    // any previously listed jobs.
                    if (rdJobQueueSize != null && rdJobQueueSize.StringValue != "")
                    {
                        // A non-numeric size makes Convert.ToInt32 throw; the general catch logs
                        // it and the previous table stays published.
                        int jobCount = Convert.ToInt32(rdJobQueueSize.StringValue);
                        if (jobCount > 0)
                        {
                            for (int index = 0; index < jobCount; index++)
                            {
                                JobCollection jcollection = new JobCollection();
                                string item = rdJobQueue.ReadItem(index).ToString();

                                //
                                // job item is in the form [ JobID, ProgramIdx, MaterialIdx, JobOption, 0,0,JobQTY]
                                //
                                string tmp = item.Trim(new char[] { '[', ']' });
                                // The fields are not trimmed. For "[5,2,1,0,0,0,3]" the parts are
                                // id "5", program "2", material "1", option "0" and quantity "3"
                                // at positions 0, 1, 2, 3 and 6. An item with fewer than seven
                                // parts throws an index error, which the general catch logs, and
                                // no table is published.
                                string[] jdata = tmp.Split(',');

                                string programIndex = GetProgramIndex(rsControllerInfo,"program",  jdata[1].ToString(),"aliasName");
                                string materialIndex = GetProgramIndex(rsControllerInfo, "material", jdata[2].ToString(),"aliasName");
                                string jobOption = jdata[3].ToString();
                                string jobQuantity = jdata[6].ToString();
                                string jobId = jdata[0].ToString();

                                jcollection.CJobOption = jobOption;
                                jcollection.CJobQuantity = jobQuantity;
                                jcollection.CMaterialIndex = materialIndex;
                                // An empty program alias, whether from no match or a missing
                                // program.map, is shown as "No Program"; material gets no such
                                // default here.
                                if (programIndex == string.Empty)
                                {
                                    programIndex = "No Program";
                                }
                                jcollection.CProgramIndex = programIndex;
                                jcollection.CJobID = jobId;

                                // Keys are queue positions 0 to jobCount - 1. Hashtable
                                // enumeration does not follow key order, so readers that need
                                // queue order should look jobs up by index.
                                currjobCollection.Add(index, jcollection);
                            }
                        }
                    }
                    AppendedJobsCollection.JCollectionTable = currjobCollection;
                }
            }
            catch (GenericControllerException)
            {
                // Controller failures get a fixed message advising a restart; any other exception
                // is logged with its own message.
                PaintAddin.OutputLog(LogMessageSeverity.Error, cName, "Controller state unknown, Restart Controller");
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, cName, ex.Message);
            }
        }

        /// <summary>
        /// Method to read the file contents
        /// </summary>
        /// <param name="filePath">path of the file</param>
        /// <param name="value">Current data value</param>
        /// <param name="toFind">key</param>
        /// <returns>Device Data</returns>
        public static string ReadFile(string filePath, string value, string toFind)
        {
            // An empty string is returned when nothing matches, when the file is empty, or when
            // reading fails.
            string strAlias = string.Empty;
            try
            {
                FileStream fstream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader sreader = new StreamReader(fstream);
                string currentLine = sreader.ReadLine();
                int currLine = 0;
                bool isFound = false;
                string[] data;
                while (currentLine != null)
                {
                    // Blank lines are skipped without parsing.
                    if (currentLine != "")
                    {
                        data = currentLine.Split(',');
                        // Only lines with exactly two comma-separated fields are considered; a
                        // line like "a,b,c" is ignored.
                        if (data.GetLength(0) == 2)
                        {
                            // "index" is the reverse lookup: it matches the second column and
                            // returns the first. Both lookups compare case-insensitively through
                            // ToLower.
                            if (toFind == "index")
                            {
                                if (data[1].ToLower().ToString() == value.ToLower().ToString())
                                {
                                    strAlias = data[0].ToString();
                                    isFound = true;
                                }
                            }
                            else if (toFind == "aliasName")
                            {
                                if (data[0].ToLower().ToString() == value.ToLower().ToString())
                                {
                                    strAlias = data[1].ToString();
                                    isFound = true;
                                }
                            }
                        }
                        if (isFound == false)
                        {
                            currentLine = sreader.ReadLine();
                            currLine++;
                            continue;
                        }
                        else
                        {
                            // The first match ends the loop, so with duplicate entries the
                            // earliest line wins.
                            currentLine = null;
                        }
                    }
                    else
                    {
                        currentLine = sreader.ReadLine();
                    }
                }
                sreader.Close();
                fstream.Close();
            }
            catch (Exception ex)
            {
                // A missing or unreadable file ends up here and the method returns the empty
                // default.
                PaintAddin.ErrorLog(ex);
            }
            return strAlias;
        }

        /// <summary>
        /// Method to get program/material index
        /// </summary>
        /// <param name="type">type of the controller device</param>
        /// <param name="value">data value</param>
        /// <param name="toFind">key</param>
        /// <returns></returns>
        internal static string GetProgramIndex(PpRsControllerInfo controllerInfo,string type,string value, string toFind)
        {
            string strAlias = string.Empty;
            try
            {
                if (controllerInfo != null)
                {
                    switch(type)
                    {
                        case "program":
                            // The map path is the controller's BaseDirectory plus
                            // HOME\alias\program.map.
                            string dataPathName = Path.Combine(controllerInfo.BaseDirectory + @"\HOME\alias" , "program.map");
                            // Without program.map the result stays empty; GetUpdatedJobs then
                            // shows "No Program".
                            if (File.Exists(dataPathName))
                            {
                                if (toFind == "index")
                                {
                                    // for gettting selected item
                                    string strItem = ReadFile(dataPathName, value, "index");
                                    strAlias = strItem;
                                }
                                else if (toFind == "aliasName")
                                {
                                    // for getting selected item
                                    string strItem = ReadFile(dataPathName, value, "aliasName");
                                    strAlias = strItem;
                                }
                            }
                            break;
                        
                        case "material":
                            string dataPathNameMtrl = Path.Combine(controllerInfo.BaseDirectory + @"\HOME\alias" , "material.map");
                            if (File.Exists(dataPathNameMtrl))
                            {
                                if (toFind == "index")
                                {
                                    //for getting selected item
                                    string strItem = ReadFile(dataPathNameMtrl, value, "index");
                                    strAlias = strItem;
                                }
                                else if (toFind == "aliasName")
                                {
                                    string strItem = ReadFile(dataPathNameMtrl, value, "aliasName");
                                    strAlias = strItem;
                                }
                            }
                            else
                            {
                                // When material.map is missing, fixed defaults are returned: "0"
                                // for an index lookup and "No MC" for an alias lookup. The program
                                // branch has no such fallback.
                                if (toFind == "index")
                                {
                                    string strItem = "0";
                                    strAlias = strItem;
                                }
                                else if (toFind == "aliasName")
                                {
                                    string strItem = "No MC";
                                    strAlias = strItem;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return strAlias;
        }

        /// <summary>
        /// gets the information about the controller
        /// </summary>
        /// <returns></returns>
        internal static PpRsControllerInfo GetControllerInfo(string controllerName)
        {
            // default value is null
            PpRsControllerInfo controllerInfo = null;

            try
            {
                //
                // get the controller info list
                //
                for (int index = 0; index < PaintAddin.myVc.RsVirtControllers.List.Count; index++)
                {
                    PpRsControllerInfo tempControllerInfo = PaintAddin.myVc.RsVirtControllers.List[index];
                    
                    if (tempControllerInfo != null && tempControllerInfo.VirtController != null && tempControllerInfo.VirtController.Connected && tempControllerInfo.ShortName == controllerName)
                    {
                        controllerInfo = tempControllerInfo;
                        //
                        // got the information regarding the request controller. Stop search
                        //
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, cName, ex.Message);
            }
            return controllerInfo;
        }
    }

}
