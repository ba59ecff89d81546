/*
 * Static helpers for the paint add-in: building the browser tree from station path procedures,
 * reading and writing brush specification files, updating the program map and segment index,
 * reading controller status data, and opening editor panels. LoadProgram is the main flow. For
 * each virtual controller it reads each path procedure's "PathInfo" attribute, records program
 * associations in shared tables on PaintAddin, creates a missing brush specification file, and
 * then adds module and procedure nodes under that controller's tab. GetBrushes and
 * GetColorFromBrushSpecification read the same ".bs" files under the controller base directory
 * that LoadProgram creates. Most methods catch exceptions and log them rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Linq;

using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.PaintPreference;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram.OpenProgram;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
        #region LoadPaintProgram Task
        /// <summary>
        /// Rebuilds the program and procedure nodes for every virtual controller from the active
        /// station, then highlights the active procedure. Any exception stops the whole load, so
        /// the remaining controllers are skipped, and only a single generic error is logged.
        /// </summary>
        public static void LoadProgram()
        {
            try
            {
                // The active project is cast directly, so this throws, and is then caught and
                // logged, when the active project is not a Station.
                Station rsStation = (Station)Project.ActiveProject;
                // The association table is cleared once per call and then filled across all
                // controllers, so keys carry the controller short name to stay unique.
                PaintAddin.htProgramAssociations.Clear();
                for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                {
                    // A fresh LoadPaintLogic is made for each controller, while the procedure
                    // table is cleared each iteration, so after the loop HtProgramProcedure holds
                    // only the last controller's entries.
                    LoadPaintLogic loadpaintLogic = new LoadPaintLogic();
                    PaintAddin.HtProgramProcedure.Clear();
                    PpRsControllerInfo rsControllerinfo = PaintAddin.myVc.RsVirtControllers.List[i];
                    PpBrowser browser = PaintAddin.browserWindow;
                    // The browser has one tab per controller, keyed by its short name, and the
                    // tab's first control is taken to be its tree view; node 0 of that tree is the
                    // controller's root.
                    TreeView tv = browser.TabCtrl.TabPages[rsControllerinfo.ShortName].Controls[0] as TreeView;
                    TreeNode root = tv.Nodes[0];
                    RsIrc5Controller irc5Controller = null;

                    // The station controller is looked up by the same short name, and only the
                    // first task in the controller's task list is used to find the RAPID task.
                    rsStation.Irc5Controllers.TryGetIrc5Controller(rsControllerinfo.ShortName, out irc5Controller);
                    PpRsTaskInfo taskInfo = rsControllerinfo.TaskInfoList[0];
                    RsTask rsTask = irc5Controller.Tasks[taskInfo.TaskIndex];
                    Project project = Project.ActiveProject;
                    if (project is Station)
                    {
                        XmlDocument xmldoc = new XmlDocument();

                        // Without an active path procedure the whole task is skipped, and no
                        // program nodes are added for it.
                        if (rsTask.ActivePathProcedure != null)
                        {
                            TreeNode node = null;
                            // GetProgramNode returns the first child of the tab root; when it is
                            // null the method returns at once, so later controllers are not loaded
                            // and no procedure is highlighted.
                            TreeNode programNode = Helper.GetProgramNode(irc5Controller);
                            if (programNode == null)
                            {
                                return;
                            }
                            foreach (RsPathProcedure pathProcedure in rsTask.PathProcedures)
                            {

                                // Only procedures carrying a "PathInfo" attribute are shown in the
                                // tree; procedures without it are skipped entirely.
                                if (pathProcedure.Attributes.ContainsAttributeKey("PathInfo"))
                                {
                                    #region For program Association with Name

                                    object pathInfo = pathProcedure.Attributes["PathInfo"];
                                    if (pathInfo != null)
                                    {
                                        string strtest = (string)pathInfo;
                                        // PathInfo is split on '@' into program name, brush table
                                        // and specification, in that order; for example
                                        // "P1@BT1@Spec1" gives progName "P1", brushBT "BT1",
                                        // brushSpecific "Spec1". With fewer than three parts the
                                        // indexing throws and the whole load is aborted.
                                        string[] arttest = strtest.Split('@');
                                        // PaintAddin.brushDefn is overwritten for every procedure,
                                        // so after the loop it holds the brush table of the last
                                        // procedure processed.
                                        PaintAddin.brushDefn = arttest[1].ToString();
                                        string progName = arttest[0].ToString();
                                        string brushBT = arttest[1].ToString();
                                        string brushSpecific = arttest[2].ToString();
                                        //Add the DefaultProgram & BrushTable SpecificationName to the htDefaultProgramAssociation
                                        if (!PaintAddin.htProgramAssociations.ContainsKey(progName + ";" + rsControllerinfo.ShortName))
                                        {
                                            PaintAddin.htProgramAssociations.Add(progName + ";" + rsControllerinfo.ShortName, brushBT + ";" + brushSpecific);
                                        }
                                        // The key "procedure;program" maps back to the program
                                        // name, so one procedure name can appear under several
                                        // programs.
                                        if (!PaintAddin.HtProgramProcedure.ContainsKey(pathProcedure.Name + ";" + progName))
                                        {
                                            PaintAddin.HtProgramProcedure.Add(pathProcedure.Name + ";" + progName, progName);
                                        }

                                        //Create BrushSpecification Folder and File if not existing
                                        string baseDir = rsControllerinfo.BaseDirectory;
                                        // The brush specification file is named after the brush
                                        // table part of PathInfo, not the specification part, and
                                        // it lives under the controller base directory.
                                        if (!System.IO.File.Exists(baseDir + "\\BrushSpecification\\" + brushBT + ".bs"))
                                        {
                                            // The folder is created before the file, because
                                            // FileInfo.CreateText does not create missing
                                            // directories.
                                            if (!System.IO.Directory.Exists(baseDir + "\\BrushSpecification"))
                                            {
                                                System.IO.Directory.CreateDirectory(baseDir + "\\BrushSpecification");
                                            }
                                            PaintAddin.OutputLog(LogMessageSeverity.Information, "", "User needs to update the colors of Brushes inorder to see the associated Brush Color");
                                            string brushSpecifictionDefination = brushBT;
                                            PaintAddin.brushDefn = brushSpecifictionDefination;
                                            // A missing file is created with two default brush
                                            // lines in the "a,b,argb" form that
                                            // GetColorFromBrushSpecification reads by its third
                                            // field; an existing file is never overwritten.
                                            System.IO.FileInfo fi = new System.IO.FileInfo(baseDir + "\\BrushSpecification\\" + brushSpecifictionDefination + ".bs");
                                            System.IO.StreamWriter sw = fi.CreateText();
                                            sw.WriteLine("0,0,-29696");
                                            sw.WriteLine("10,10,-4343957");
                                            sw.Close();
                                        }
                                    }
                                    #endregion

                                    // Program nodes are matched by module name, so all procedures
                                    // of one module end up under a single program node.
                                    node = loadpaintLogic.FindProgram(pathProcedure.ModuleName, programNode);

                                    programNode.Expand();
                                    if (node == null)
                                    {
                                        // When no node exists for the module yet, a new program
                                        // node with a fresh GUID is added under the programs node,
                                        // and the procedure node is then created beneath it.
                                        NodeProgram newProgramNode = new NodeProgram();
                                        Guid guid = new Guid();
                                        guid = Guid.NewGuid();
                                        newProgramNode.UID = guid.ToString();
                                        newProgramNode.Text = pathProcedure.ModuleName;
                                        newProgramNode.ImageIndex = 9;
                                        programNode.Nodes.Add(newProgramNode);
                                        newProgramNode.Expand();
                                        loadpaintLogic.CreateProcedureNode(newProgramNode, pathProcedure.UniqueId, pathProcedure.Name, pathProcedure, rsControllerinfo, -1);
                                    }
                                    else
                                    {
                                        // When the module node already exists, the procedure node
                                        // is appended under it instead of creating a duplicate
                                        // program node.
                                        node.Expand();
                                        loadpaintLogic.CreateProcedureNode(node, pathProcedure.UniqueId, pathProcedure.Name, pathProcedure, rsControllerinfo, -1);
                                    }
                                }
                            }
                        }
                    }

                    if (tv.Nodes.Count > 0)
                    {
                        tv.Nodes[0].Expand();
                    }
                }
                // The active procedure is highlighted only after all controllers' trees have been
                // rebuilt.
                Helper.HightlightActiveProcedure();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", "Unable to Load PowerPac");
            }
        }
        /// <summary>
        /// Finds the programs node of the browser tab that belongs to the given station controller.
        /// Controllers are matched by comparing the controller's ToString() with each short name,
        /// and the result is the first child of that tab's root node. Returns null when no virtual
        /// controller matches.
        /// </summary>
        public static TreeNode GetProgramNode(RsIrc5Controller irc5Controller)
        {
            for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
            {
                PpRsControllerInfo rsControllerinfo = PaintAddin.myVc.RsVirtControllers.List[i];
                if (irc5Controller.ToString().Equals(rsControllerinfo.ShortName))
                {
                    PpBrowser browse = PaintAddin.browserWindow;
                    TreeView tv = browse.TabCtrl.TabPages[rsControllerinfo.ShortName].Controls[0] as TreeView;
                    return tv.Nodes[0].FirstNode;
                }
            }
            return null;
        }
        #endregion
        /// <summary>
        /// Returns the highest number found after the first underscore in the names of stroke child
        /// nodes; for children "A_3", "A_7" and "A_5" the result is 7. Returns 0 when there are no
        /// stroke children. If a name has no underscore or a non-integer suffix, the exception is
        /// logged and the maximum found so far is returned.
        /// </summary>
        public static int GetLastPaintLcount(TreeNode tnProcedureNode)
        {
            int paintLcount = 0;
            try
            {
                foreach (TreeNode tnChild in tnProcedureNode.Nodes)
                {
                    /*There can be Nodes other than Motion.Consider below condition*/
                    if (tnChild is NodeStroke)
                    {
                        string[] nameParts;
                        char[] chstotest = { '_' };
                        nameParts = tnChild.Text.Split(chstotest);
                        if (paintLcount == 0)
                        {
                            paintLcount = int.Parse(nameParts[1]);
                        }
                        if (int.Parse(nameParts[1]) >= paintLcount)
                        {
                            paintLcount = int.Parse(nameParts[1]);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return paintLcount;
        }
        /// <summary>
        /// Looks up a brush's colour as a string holding an ARGB integer. Returns the third
        /// comma-separated field of the matching line; for the line "10,10,-4343957" that is
        /// "-4343957". Returns an empty string when no key matches or when the line has fewer than
        /// three fields.
        /// </summary>
        public static string GetColorFromBrushSpecification(string brushNumber, string brushSpecificationName, PpRsControllerInfo rsControllerInfo)
        {
            string colorVal = string.Empty;
            try
            {
                Hashtable htBrushes = GetBrushes(brushSpecificationName, rsControllerInfo);

                // GetBrushes returns an empty table when the folder, the file or the name is
                // missing, and in every one of those cases CornflowerBlue's ARGB value is used as
                // the fallback colour.
                if (htBrushes.Count > 0)
                {
                    foreach (DictionaryEntry de in htBrushes)
                    {
                        // Keys are the 1-based positions of non-blank lines in the file, not the
                        // numbers written inside the lines, so brush "2" means the second
                        // non-blank line.
                        if (brushNumber == de.Key.ToString())
                        {

                            string[] arrColorStrSplit = de.Value.ToString().Split(',');
                            colorVal = arrColorStrSplit[2].ToString();
                            return colorVal;
                        }
                    }
                }
                else
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Information, "Load Paint Program", "Brush Specification not present,Default color will be used");
                    colorVal = Color.CornflowerBlue.ToArgb().ToString();
                    return colorVal;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Load Paint Program: Please Specify Brush Specification", ex.Message);
            }
            return colorVal;
        }

        /// <summary>
        /// Reads a brush specification file into a Hashtable that maps 1, 2, 3… to each non-blank
        /// line in file order. Blank lines are skipped and do not use up a key. An empty name
        /// returns an empty table without any message. A missing folder shows a modal message box,
        /// while a missing file only logs.
        /// </summary>
        public static Hashtable GetBrushes(string brushSpecificationName, PpRsControllerInfo rsControllerInfo)
        {
            Hashtable htBrushes = new Hashtable();
            string baseDir = rsControllerInfo.BaseDirectory;
            int i = 0;
            if (System.IO.Directory.Exists(baseDir + "\\BrushSpecification"))
            {
                if (brushSpecificationName != "")
                {
                    if (System.IO.File.Exists(baseDir + "\\BrushSpecification\\" + brushSpecificationName + ".bs"))
                    {
                        using (System.IO.StreamReader sr = System.IO.File.OpenText(baseDir + "\\BrushSpecification\\" + brushSpecificationName + ".bs"))
                        {
                            string insString = sr.ReadLine();
                            while (insString != null)
                            {
                                if (insString != "")
                                {
                                    i = i + 1;
                                    htBrushes.Add(i, insString);
                                }
                                insString = sr.ReadLine();
                            }
                        }
                    }
                    else
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Information, "Load Paint Program: ", "BrushSpecification File does not exist");
                    }
                }
            }
            else
            {
                MessageBox.Show("Please Define a Brush Specification", "Load Paint Program", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return htBrushes;
        }

        /// <summary>
        /// To find the program node from a given task node for a given program name
        /// </summary>
        /// <param name="programNode">Program name which needs to be searched</param>
        /// <param name="taskNode">the task node from which the program nodes should be searched</param>
        /// <returns>Returns the program node for the given program name</returns>
        public static TreeNode FindActiveProgramNode(string programNode, TreeNode taskNode)
        {
            try
            {
                // A null or empty program name, or a null task node, returns null without
                // searching.
                if ((programNode != null) && (programNode != string.Empty) && (taskNode != null))
                {
                    TreeNode findProgram = null;

                    foreach (TreeNode programChild in taskNode.Nodes)
                    {
                        if (programChild.Text == programNode)
                        {
                            // findProgram is reset to null for each child that does not match, so
                            // after the loop it holds a node only when the break was reached on a
                            // match.
                            findProgram = programChild;
                            break;
                        }
                        else
                        {
                            findProgram = null;
                        }
                    }
                    return findProgram;
                }
                return null;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Shows the names of the command undo stack in a message box
        /// </summary>

        internal static void ShowUndoStackSteps(string msg)
        {
            try
            {
                string strValue = string.Empty;
                int i = 0;
                foreach (string log in Project.UndoContext.GetUndoNames())
                {
                    // Numbers the entries from 1 in the order GetUndoNames returns them, one entry
                    // per line.
                    strValue += (i += 1) + " ). " + log + "\n";
                }
                MessageBox.Show(msg + " : " + strValue, "UndoStack Elements");
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes BrushColorSelector.xml, overwriting any existing file. Each Brush element pairs
        /// the current colour from the collection with a default colour taken from the KnownColor
        /// list. A final ApplyToAllStations element is always written as false. Failures, including
        /// GetColors returning null, are logged and no file is written.
        /// </summary>
        public static void CreateBrushColorCollectionFile(BrushColorCollection colorCollection)
        {
            try
            {

                //1.Get the Colors from ARGB
                List<KnownColor> colorList = GetColors();
                List<int> knowArgbColorCol = new List<int>();
                int i = 1;
                // At most the first 99 known colours are kept; the loop still runs over the whole
                // list but stops adding once i passes 99.
                foreach (KnownColor kc in colorList)
                {
                    if (i <= 99)
                    {
                        Color c = Color.FromKnownColor(kc);
                        knowArgbColorCol.Add(c.ToArgb());
                        i += 1;
                    }
                }

                //2.Write color values to BrushColorSelector.xml for all the existing number of colors.
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                System.Xml.XmlNode node = doc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
                doc.AppendChild(node);

                // root is reused as the variable for each child element, but every child is
                // appended to doc.DocumentElement, which stays this BrushColorSelector element.
                System.Xml.XmlElement root = doc.CreateElement("", "BrushColorSelector", "");
                doc.AppendChild(root);
                // Indexing starts at 1, so entry 0 of the default-colour list is never written;
                // with 99 colours collected, brushes 1 to 98 are produced. colorCollection must
                // accept each of those indexes.
                for (int count = 1; count < knowArgbColorCol.Count; count++)
                {

                    root = doc.CreateElement("Brush");
                    root.SetAttribute("Number", count.ToString());
                    root.SetAttribute("CurrentColor", colorCollection[count].ToArgb().ToString());
                    root.SetAttribute("OriginalColor", knowArgbColorCol[count].ToString());
                    doc.DocumentElement.AppendChild(root);
                }

                root = doc.CreateElement("ApplyToAllStations");
                root.SetAttribute("Value", "false");
                doc.DocumentElement.AppendChild(root);
                doc.Save(AppSettings.cBrushColorCollectionDirectory + @"\BrushColorSelector.xml");
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }
        /// <summary>
        /// Returns the KnownColor values whose numeric value is greater than 27, in the order
        /// Enum.GetNames lists them. Each name is parsed back to its value so that it can be
        /// compared numerically. Returns null if parsing throws.
        /// </summary>
        private static List<KnownColor> GetColors()
        {
            try
            {
                List<KnownColor> kc = new List<KnownColor>();
                string[] colorArray = Enum.GetNames(typeof(KnownColor));
                foreach (string colorName in colorArray)
                {
                    KnownColor knowColor = (KnownColor)Enum.Parse(typeof(KnownColor), colorName);
                    if (((int)knowColor) > 27)
                    {
                        kc.Add(knowColor);
                    }

                }
                return kc;

            }

            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        /// <summary>
        ///This will construct the program.map and segments.ndx file
        /// </summary>
        /// <param name="programName">Added Program Name</param>
        /// <param name="path">The base directory</param>
        public static void WriteToFile(string programName, string path)
        {
            // The map and index paths are built separately under the base directory, and nothing
            // is done when program.map does not exist.
            string pathmap = path + "\\HOME\\alias\\program.map";
            string pathndx = path + "\\home\\programs\\segments.ndx";
            if (System.IO.File.Exists(pathmap))
            {
                try
                {
                    string[] arr;
                    bool samename = false;
                    // The program name without its first character serves both as the map key and
                    // as the suffix of "Program…"; for "m12" the title is "12". An empty or null
                    // name throws here, and the exception is caught and logged.
                    string title = programName.Substring(1);

                    int prognumber = 0;
                    System.IO.StreamReader sr = new System.IO.StreamReader(pathmap);
                    ArrayList al = new ArrayList();
                    string inputString = sr.ReadLine();
                    // Scans program.map into the list while counting its non-blank lines. A line
                    // counts as already present only when it has exactly two fields, its
                    // lower-cased first field equals the title, and its second field equals
                    // "Program" + title. On that match the loop breaks and nothing is written.
                    while (inputString != null)
                    {
                        // Blank lines are neither stored nor counted, so rewriting the map drops
                        // them.
                        if (inputString != "")
                        {
                            al.Add(inputString);  //from one program.map, read into arraylist
                            arr = inputString.Split(new[] { ',' });
                            if (arr.GetLength(0) == 2)
                            {
                                if (arr[0].ToLower().ToString() == title.ToString())
                                {
                                    if (arr[1].ToString() == "Program" + title.ToString())
                                    {
                                        samename = true;
                                        break;
                                    }
                                    else
                                    {
                                        inputString = sr.ReadLine();
                                        prognumber = prognumber + 1;
                                    }
                                }
                                else
                                {
                                    inputString = sr.ReadLine();
                                    prognumber = prognumber + 1;
                                }
                            }
                            else
                            {
                                inputString = sr.ReadLine();
                                prognumber = prognumber + 1;
                            }
                        }
                        else
                        {
                            inputString = sr.ReadLine();
                        }
                    }
                    // When no match is found every non-blank line has been read, so prognumber
                    // equals al.Count and the Insert calls below append at the end of the list.
                    sr.Close();
                    //generate program.map
                    if (!samename)
                    {
                        // Names of the form "m" followed by digits get a "title,Programtitle"
                        // entry; for "m12" that is "12,Program12". Any other name gets
                        // "(count-1),name"; for "abc" with 3 existing lines that is "2,abc".
                        Regex er = new Regex("^[m][0-9]+$");
                        Match mcompare = er.Match(programName);
                        if (mcompare.Success)
                        {
                            System.IO.StreamWriter objSw = new System.IO.StreamWriter(pathmap);
                            al.Insert(prognumber, title + ",Program" + title);
                            foreach (string inputStr in al)
                            {
                                objSw.WriteLine(inputStr);
                            }
                            objSw.Close();
                        }
                        else
                        {
                            System.IO.StreamWriter objSw = new System.IO.StreamWriter(pathmap);
                            al.Insert(prognumber, (prognumber - 1).ToString() + "," + programName);
                            foreach (string inputStr in al)
                            {
                                objSw.WriteLine(inputStr);
                            }
                            objSw.Close();
                        }

                        //generate segment.ndx
                        if (!System.IO.File.Exists(pathndx))
                        {
                            // An empty segments.ndx is created if it is missing; the using
                            // statement closes the new file right away so that it can be reopened
                            // for reading below.
                            using (System.IO.File.Create(pathndx)) ;
                        }

                        if (System.IO.File.Exists(pathndx))
                        {
                            // Like the map, the segment entry is "name without its first
                            // character,name"; for "m12" it is "12,m12".
                            string strt = programName.Substring(1);

                            int progAdd = 0;
                            System.IO.StreamReader srSegment = new System.IO.StreamReader(pathndx);
                            ArrayList alSegment = new ArrayList();
                            string inputStringSegment = srSegment.ReadLine();
                            // All non-blank index lines are kept and counted, so the new entry is
                            // appended after them; blank lines are dropped on rewrite, and the
                            // existing entries are not checked for duplicates.
                            while (inputStringSegment != null)
                            {
                                if (inputStringSegment != "")
                                {
                                    alSegment.Add(inputStringSegment);  //from segments.ndx, read into arraylist
                                    inputStringSegment = srSegment.ReadLine();
                                    progAdd = progAdd + 1;
                                }
                                else
                                {
                                    inputStringSegment = srSegment.ReadLine();
                                }
                            }
                            srSegment.Close();
                            System.IO.StreamWriter objSwSegment = new System.IO.StreamWriter(pathndx);
                            alSegment.Insert(progAdd, strt + "," + programName);
                            foreach (string inputStrSegment in alSegment)
                            {
                                objSwSegment.WriteLine(inputStrSegment);
                            }
                            objSwSegment.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    PaintAddin.ErrorLog(e);
                }
            }
        }

        /// <summary>
        /// This is to read the program.map file into List<string>
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> ReadMapFile(string path)
        {
            List<string> mappedNames = new List<string>();
            try
            {
                System.IO.FileStream aFile = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                string[] arr;
                System.IO.StreamReader sr = new System.IO.StreamReader(aFile);
                string inputString = sr.ReadLine();
                int prognumber = 0;
                while (inputString != null)
                {
                    if (inputString != "")
                    {
                        arr = inputString.Split(new[] { ',' });
                        if (arr.GetLength(0) == 2)
                        {
                            mappedNames.Add(arr[1].ToString());
                        }
                        inputString = sr.ReadLine();
                        prognumber += 1;
                    }
                    else
                    {
                        inputString = sr.ReadLine();
                    }
                }
                sr.Close();
                aFile.Close();
            }
            catch (Exception i)
            {
                PaintAddin.ErrorLog(i);
            }
            return mappedNames;
        }

        /// <summary>
        /// Reads fifteen global data items from the "guisock" task's "global" module of the
        /// controller. Callers receive them by position, 0 being nCurrProgIndex and 14 being
        /// nProcessState, so the Add order below must not change. Any failed lookup logs the error
        /// and returns null rather than a partial list.
        /// </summary>
        public static List<RapidData> GetRapidData(PpRsControllerInfo controllerInfo)
        {
            try
            {
                List<RapidData> rapidList = new List<RapidData>();
                RapidData currProgIndex = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nCurrProgIndex" });
                RapidData currMtrlIndex = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nCurrMtrlIndex" });
                RapidData currJobOption = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nCurrJobOption" });
                RapidData currJobID = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nCurrJobID" });
                RapidData currExpedited = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "bCurrExpedited" });
                RapidData directProgIndex = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nDirectProgIndex" });
                RapidData directJobOption = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nDirectJobOption" });
                RapidData directExpedited = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "bDirectExpedited" });
                RapidData directModule = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "stDirectModule" });
                RapidData currModule = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "stCurrModule" });
                RapidData lastCyctime = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nLastCycleTime" });
                RapidData noOfApplicator = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nApplicators" });
                RapidData robotsubStatus = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nRobotState" });
                RapidData applicdatorsubStatus = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nApplicatorState" });
                RapidData procesSubStatus = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nProcessState" });

                rapidList.Add(currProgIndex);
                rapidList.Add(currMtrlIndex);
                rapidList.Add(currJobOption);
                rapidList.Add(currJobID);
                rapidList.Add(currExpedited);
                rapidList.Add(directProgIndex);
                rapidList.Add(directJobOption);
                rapidList.Add(directExpedited);
                rapidList.Add(directModule);
                rapidList.Add(currModule);
                rapidList.Add(lastCyctime);
                rapidList.Add(noOfApplicator);
                rapidList.Add(robotsubStatus);
                rapidList.Add(applicdatorsubStatus);
                rapidList.Add(procesSubStatus);

                return rapidList;
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
                return null;
            }            
        }

        /// <summary>
        /// Returns only the file names, without directory, of the ".bt" files directly in the given
        /// directory. Returns an empty list when the directory does not exist.
        /// </summary>
        public static List<string> GetBrushTableFiles(string directory)
        {
            List<string> brushTableList = new List<string>();
            if (Directory.Exists(directory))
            {
                brushTableList = Directory.GetFiles(directory, "*.bt").Where(
                     fileName => File.Exists(fileName)).Select(fileName => Path.GetFileName(fileName)).ToList();
            }
            return brushTableList;
        }

        internal static void CreateIPSFolderInBaseDirectory(PpRsControllerInfo rsControllerInfo)
        {
            string baseDir = rsControllerInfo.BaseDirectory;
            // Directory.CreateDirectory also creates the IPS parent folder when it is missing.
            if (!System.IO.Directory.Exists(baseDir + "\\IPS\\A1Brush")) //Create IPS brush folder if not existing
            {
                System.IO.Directory.CreateDirectory(baseDir + "\\IPS\\A1Brush");
            }
        }

        /// <summary>
        /// Returns true when the simulation is running or initialized, and false in every other
        /// state.
        /// </summary>
        internal static bool GetSimulatorState()
        {
            bool state = false;
            if (Simulator.State == SimulationState.Running || Simulator.State == SimulationState.Initialized)
            {
                state = true;
            }

            return state;
        }

        /// <summary>
        /// Returns one more than the largest value in the first column of a DataGridView; for rows
        /// 1, 4 and 2 the result is 5. A null cell converts to 0. A sender that is not a
        /// DataGridView returns 1. A non-numeric cell throws, is logged, and the maximum found so
        /// far plus 1 is returned.
        /// </summary>
        internal static int GetValidColorNumber(object sender)
        {
            int maxColorNumber = 0;
            try
            {
                if (sender is DataGridView)
                {
                    foreach (DataGridViewRow row in ((DataGridView)sender).Rows)
                    {
                        if (maxColorNumber <= Convert.ToInt32(row.Cells[0].Value))
                        {
                            maxColorNumber = Convert.ToInt32(row.Cells[0].Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return maxColorNumber + 1;
        }

        public static string PPLibFolderFeeder
        {
            get
            {
                // The returned path always ends with a backslash, so a file name can be appended
                // to it directly.
                string LibDir = AppConfiguration.DRAVEVIOLibraryDirectory;
                return LibDir + @"\Paint Tools\";
            }
        }

        internal static bool IsDouble(string value)
        {
            try
            {
                Convert.ToDouble(value);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Opens the brush specification document for the active tab's task under a view ID built
        /// from the controller short name. The window is registered and shown only when the service
        /// does not already list the document. Any exception during registration is swallowed.
        /// </summary>
        public static void ShowSettingCtrl_BrushEditor()
        {
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            string viewUniqueID = PaintAddin.RsControllerInformation.ShortName + "_BrushSpecification";
            BrushSpecification brush = new BrushSpecification(lgTask);
            IPaintDocument document = PaintAddin.service.CreateDocumentWindow(viewUniqueID, brush, PaintAddin.RsControllerInformation.ShortName + ":BrushSpecification");

            if (!PaintAddin.service.Documents.Contains(document))
            {
                try
                {
                    // The window is added to the UI environment before it is styled, registered
                    // with the service, marked clean and shown by its view ID.
                    UIEnvironment.Windows.Add((Window)document);
                    document.Control.BackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ToolbarBorderBackground);
                    PaintAddin.service.Documents.Add(document);
                    document.DisplayAsDirty = false;
                    PaintAddin.service.ShowWindow(viewUniqueID);
                }
                catch { }
            }
        }

        /// <summary>
        /// The editor instance is kept in PaintAddin and shown modally, so this call blocks until
        /// the dialog closes.
        /// </summary>
        public static void ShowSettingCtrl_PaintSpecification()
        {
            PaintAddin.paintSpecificationEditor = new PaintSpecificationGUI();
            PaintAddin.paintSpecificationEditor.ShowDialog();
        }

        /// <summary>
        /// Any open settings editor is closed first, so only one properties editor is shown at a
        /// time, sized to the new editor.
        /// </summary>
        public static void ShowSettingCtrl_CreateNewPaintProgram()
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            NewProgram createNewProgramEdtior = new NewProgram(lgTask, PaintAddin.browserWindow.SettingCtrl);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(createNewProgramEdtior, createNewProgramEdtior.Size);
        }

        public static void ShowSettingCtrl_JobQueue()
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            // The job queue editor is kept in the static PpBrowser.jobQueue, and isJobQueueOpen is
            // set only after the editor has been shown.
            JobQueue jqEditor = new JobQueue(lgTask, PaintAddin.browserWindow.SettingCtrl);
            PpBrowser.jobQueue = jqEditor;
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(jqEditor, jqEditor.Size);
            PpBrowser.isJobQueueOpen = true;
        }

        public static void ShowSettingCtrl_DefineDefaults()
        {
            // The station's active task is switched to the task of the active browser tab before
            // Preferences is created. This throws if the active project is not a Station.
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            Station rstation = Project.ActiveProject as Station;
            rstation.ActiveTask = lgTask.Task;
            PaintAddin.preferenceObj = new Preferences();
        }

        public static void ShowSettingCtrl_CreatePaintStroke()
        {
            // Both the normal and the advanced settings editors are closed before the stroke
            // editor is shown; the new editor is kept in PpBrowser.createPaintStrokeEditor.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PaintAddin.browserWindow.CloseAdvancePropertiesSettingEditor();
            PpBrowser.createPaintStrokeEditor = new ManulPaintStroke(PaintAddin.browserWindow.SettingCtrl);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(PpBrowser.createPaintStrokeEditor, PpBrowser.createPaintStrokeEditor.Size);
        }

        public static void ShowSettingCtrl_InsertPaintStroke(LgTask lgTask, TreeNode selectednode)
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            // The selected tree node is passed to the insert editor, which is stored statically on
            // PpBrowser and then shown.
            PpBrowser.InsertPaintStrokeEditor = new InsertManualPaintStroke(lgTask, PaintAddin.browserWindow.SettingCtrl, selectednode);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(PpBrowser.InsertPaintStrokeEditor, PpBrowser.InsertPaintStrokeEditor.Size);
        }

        public static void ShowSettingCtrl_ProgramProperties()
        {
            // The task node is read from the active tab's root before the current editor is
            // closed, and is then passed to the program properties editor.
            TreeNode taskNode = PaintAddin.browserWindow.ActiveTabView.Nodes[0];
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            ProgramProperties createNewProgramEdtior = new ProgramProperties(lgTask, taskNode, PaintAddin.browserWindow.SettingCtrl);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(createNewProgramEdtior, createNewProgramEdtior.Size);
        }


        public static void ShowSettingCtrl_EditProgram()
        {

            PaintAddin.browserWindow.ClosePropertiesSettingEditor();

            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();

            // A program selection editor is shown for the active tab's task, replacing any
            // settings editor that was open.
            LoadProgramGUI selectProgram = new LoadProgramGUI(lgTask, PaintAddin.browserWindow.SettingCtrl);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(selectProgram, selectProgram.Size);
        }
    }

}
