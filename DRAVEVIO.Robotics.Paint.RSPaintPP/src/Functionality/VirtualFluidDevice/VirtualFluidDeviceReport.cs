/*
 * Estimates, for one controller, brush table and program, how long the spray gun was on and how
 * much fluid and air it used. It does this by pairing simulated brush events with rows of a brush
 * table. Choosing a controller in comboBox1 fills comboBox2 from the material map or the brush
 * table folder, and choosing an entry there parses one brush table into brushTableCollection.
 * Choosing a program in comboBox3 recomputes the one-row program grid and the per-routine grid.
 * Brush events kept in PaintAddin's shared static collections are regrouped per controller, then
 * per module and per routine, before each calculation walks consecutive event pairs. Program
 * pointer changes arrive through HandleProgramPointerChange, which records visited modules and
 * refills the program list from a worker thread marshalled back to the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Controllers.RapidDomain;
using String = System.String;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;

using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualFluidDevice
{
    /// <summary>
    /// Report panel hosted as a setting editor; its combo boxes and grids exist only after UpdateUI
    /// has run, because that is the only caller of InitializeComponent.
    /// </summary>
    public class VirtualFluidDeviceReport : SettingEditor
    {
        /// <summary>
        /// Short name of the controller being reported on. It is set from comboBox1 and also
        /// overwritten by HandleProgramPointerChange with the controller that raised the event, so
        /// Update_btnModule and the calculations follow whichever was set last.
        /// </summary>
        private string controller = string.Empty;
        /// <summary>
        /// Text of the selected comboBox2 item: a material name from the map file, a brush table
        /// file name ending in .bt, or a placeholder. It is also the key under which the parsed
        /// brush table is stored and later looked up.
        /// </summary>
        private string material = string.Empty;
        private string brushNumber = string.Empty;
        /// <summary>
        /// Controller object shared by several methods. LoadMaterial, LoadProgramMap and
        /// button1_Click all overwrite it, and LoadBrushTable() reads whichever controller was
        /// resolved last.
        /// </summary>
        private RsIrc5Controller irc5Controller;
        private Hashtable moduleValueMapping = new Hashtable();

        #region Properties

        public string Controller
        {
            get { return this.controller; }
            set { this.controller = value; }
        }

        /// <summary>
        /// Fixed caption returned to the SettingEditor base for this panel.
        /// </summary>
        public override string Title
        {
            get { return "Virtual Fluid Device"; }
        }

        public string Material
        {
            get { return this.material; }
            set { this.material = value; }
        }

        public string BrushNumber
        {
            get { return this.brushNumber; }
            set { this.brushNumber = value; }
        }

        public string FluidValue
        {
            get { return this.fluidValue; }
            set { this.fluidValue = value; }
        }

        public Hashtable ModuleValueMapping
        {
            get { return this.moduleValueMapping; }
        }

        #endregion

        Hashtable newTable = new Hashtable();
        Hashtable a1btabNdxFile = new Hashtable();
        /// <summary>
        /// Relative path of the brush index file. It is appended to the system path only in warning
        /// text; LoadA1BTabNdxFile builds the same path itself.
        /// </summary>
        string a1btabNdxFileLoc = "\\IPS\\a1btab.ndx";
        /// <summary>
        /// Maps a material or brush table name to its parsed rows. Both load methods clear it
        /// first, so it holds at most one table at a time.
        /// </summary>
        Hashtable brushTableCollection = new Hashtable();
        string[] str = new string[0];
        double[] timestampCollection = new double[0];
        /// <summary>
        /// Names treated as system modules or routines during classification.
        /// ClassifyBrushEventsByModule rebuilds it on each call from PaintAddin.systemMods plus
        /// listRoutine, and ClassifyBrushEventsByRoutine reads it afterwards.
        /// </summary>
        static ArrayList list;
        /// <summary>
        /// Routine names of events that were charged to an earlier module. Being static, it keeps
        /// growing across calls and across panel instances, and each new list includes every name
        /// it holds.
        /// </summary>
        static ArrayList listRoutine = new ArrayList();

        /// <summary>
        /// Relative path of the program map, appended to the controller system path by
        /// LoadProgramMap.
        /// </summary>
        string programMapFileLoc = "\\HOME\\alias\\program.map";
        /// <summary>
        /// Material number to material name, filled by LoadMaterialMapFile and searched by
        /// getMaterialNoFromMaterialName.
        /// </summary>
        Hashtable materialMapFile = new Hashtable();
        string fluidValue = string.Empty;
        /// <summary>
        /// Program name to "m" plus event number, filled by LoadProgramMap.
        /// </summary>
        Hashtable programMapFile = new Hashtable();

        /// <summary>
        /// Creates no controls; the owner must call UpdateUI before the panel is shown or any
        /// handler runs.
        /// </summary>
        public VirtualFluidDeviceReport()
        {
        }
        /// <summary>
        /// Builds the controls and fills them with the controllers, materials and programs.
        /// </summary>
        internal void UpdateUI()
        {
            // Controls must exist first, because the loaders below read and fill the combo boxes.
            InitializeComponent();
            InitializeControl();
            BackColor = UIHelper.GetRSBackGroundColor();
        }
        private void InitializeControl()
        {
            // Controllers load first because LoadMaterial reads comboBox1.SelectedItem. Selecting
            // index 0 inside LoadControllers already raises comboBox1_SelectedIndexChanged, so the
            // materials are loaded there and then again by the next call.
            LoadControllers();
            LoadMaterial();
            
            // The list was just cleared, so the placeholder check below always passes and "<No
            // Program>" always sits at index 0.
            comboBox3.Items.Clear();

            if (comboBox3.Items.Count == 0)
            {
                comboBox3.Items.Add("<No Program>");
            }
            
            // Module names recorded for the program pointer by Update_btnModule follow the
            // placeholder in their sorted order.
            if (PaintAddin.moduleList.Count > 0)
            {
                foreach (string str in PaintAddin.moduleList)
                {
                    comboBox3.Items.Add(str);
                }
            }
            // Selecting the placeholder raises comboBox3_SelectedIndexChanged, which runs both
            // calculations with "<No Program>" as the module name; no module has that name, so the
            // grids are simply cleared.
            comboBox3.SelectedIndex = 0;
            
            pictureBox1.Image = RibbonImages.info;
            // Info text shown beside the icon, warning that gun off time needs a Job Queue run and
            // correct brush table entries for the event numbers used.
            label6.Text = " - Gun Off time will be calculated only if Simulation is run from Job Queue. \n - Verify the values in the Brush table for the Event numbers used in the program." ;
        }
        /// <summary>
        /// Loads controllers into combobox
        /// </summary>
        private void LoadControllers()
        {
            Project projectActive = Project.ActiveProject;

            comboBox1.Items.Clear();
            // Lists every virtual controller known to the add-in by its short name. LoadMaterial
            // and LoadProgramMap later resolve the same name through the station's controller
            // collection.
            foreach (PpRsControllerInfo controllerInfo in PaintAddin.myVc.RsVirtControllers.List)
            {
                comboBox1.Items.Add(controllerInfo.ShortName);
            }

            if (comboBox1.Items.Count > 0)
            {
                // Raises comboBox1_SelectedIndexChanged, which sets Controller and fills the
                // material list for this first controller; with no controllers nothing is
                // selected.
                comboBox1.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Loads materials into combobox
        /// </summary>
        private void LoadMaterial()
        {
            comboBox2.Items.Clear();
            if (comboBox1.SelectedItem == null)
            {
                return;
            }
            Station station = Project.ActiveProject as Station;
            // Runs again on every call, so the material list always follows the current comboBox1
            // selection.
            Controller = comboBox1.SelectedItem.ToString();
            // The station is looked up by the same short name shown in comboBox1; when that yields
            // no controller, the block below is skipped and the material list stays empty.
            station.Irc5Controllers.TryGetIrc5Controller(Controller, out irc5Controller);
            
            if (irc5Controller != null)
            {
                // A null result means the material map does not exist or could not be read, and
                // the list then falls back to brush table file names.
                Hashtable mapFile = LoadMaterialMapFile(irc5Controller.SystemPath);

                ArrayList alMaterial;

                if (mapFile != null)
                {
                    // "No Material" is added first so that index 0 always means no brush table.
                    comboBox2.Items.Add("No Material");
                    // Only the names are listed, sorted alphabetically; their numbers stay in
                    // materialMapFile for the lookup done when a name is chosen.
                    alMaterial = new ArrayList(mapFile.Values);
                    
                    if(alMaterial.Count > 0)
                    {
                        alMaterial.Sort();
                        foreach (string str in alMaterial)
                        {
                            // Entries named "no mc" or "clean", in any letter case, are left out
                            // of the list.
                            if (!str.ToLower().Equals("no mc") && !str.ToLower().Equals("clean"))
                            {
                                comboBox2.Items.Add(str);
                            }
                        }
                    }
                }
                else
                {
                    // Without a map, each brush table file in the controller's A1Brush folder
                    // becomes an entry, and LoadBrushTable later opens it directly by that name.
                    List<string> brushTableFiles = Helper.GetBrushTableFiles(irc5Controller.SystemPath + "\\IPS\\A1Brush");

                    if (brushTableFiles.Count > 0)
                    {
                        brushTableFiles.Sort();
                        comboBox2.Items.Add("No Material");

                        foreach (string str in brushTableFiles)
                        {
                            comboBox2.Items.Add(str);
                        }
                    }
                    else
                    {
                        // With neither a map nor any table files, this single entry is the whole
                        // list, and index 0 selects it.
                        comboBox2.Items.Add("No Brush Table");
                    }
                }

                // Exactly two entries means one real choice after the placeholder, so it is
                // preselected; otherwise the placeholder stays selected. For example, a map
                // listing only "Red" gives ["No Material", "Red"] and index 1. Either assignment
                // raises comboBox2_SelectedIndexChanged and reloads the brush table.
                if (comboBox2.Items.Count == 2)
                {
                    this.comboBox2.SelectedIndex = 1;
                }
                else
                {
                    this.comboBox2.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Reloading the materials resets comboBox2's selection, which in turn reloads the brush
        /// table and recomputes the reports for the new controller.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Controller = comboBox1.SelectedItem.ToString();
            LoadMaterial();
        }
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Material must be set before loading, because LoadBrushTable() uses it both for the
            // number lookup and as the collection key.
            Material = comboBox2.SelectedItem.ToString();
            
            if (!Material.Equals("No Material") || !Material.Equals("No Brush Table"))
            {
                // Loads the table for the new selection, then reruns the program handler so both
                // grids reflect the new table.
                LoadBrushTable();

                if (comboBox3.Items.Count > 0)
                {
                    comboBox3_SelectedIndexChanged(sender, e);
                }
            }
        }
        /// <summary>
        /// For the selected robot it reads the brush file according to the material selected by the user
        /// </summary>
        /// <remarks>Modified on 22 Feb,2010 for implementation of a1btab.ndx.</remarks>
        public void LoadBrushTable()
        {
            try
            {
                Project projectActive = Project.ActiveProject;
                // Reads the system path of the controller last resolved into irc5Controller.
                string systemPath = irc5Controller.SystemPath;
               
                // Cleared before any check, so a missing folder or file leaves no table from the
                // previous material behind.
                brushTableCollection.Clear();
                string brushTableFilesPath = systemPath + "\\IPS\\A1Brush";
                DirectoryInfo brushTableFilesDir = new DirectoryInfo(brushTableFilesPath);
           
                if (!brushTableFilesDir.Exists)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("BT_DIR_ERROR") + ":" + brushTableFilesPath);
                    return;
                }

                //Read the map file to get the material number for the entered material
                LoadMaterialMapFile(systemPath);
                
                // The number comes from materialMapFile, which was just reread. A result of -1
                // means the name is not in the map, which is the case for .bt file names listed
                // when no map exists and for the placeholders.
                int matNo = getMaterialNoFromMaterialName(Material);
                
                // An unmapped name ending in .bt is opened directly from A1Brush; any other
                // unmapped name, such as "No Material", leaves the collection empty and the method
                // returns.
                if(matNo == -1)
                {
                    //No material number for selected material
                    if (Material.ToLower().EndsWith(".bt"))
                    {
                        string brushTableFile = Material;
                        FileInfo fInfo = new FileInfo(Path.Combine(brushTableFilesPath, brushTableFile));
                        
                        if (!fInfo.Exists)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("BT_FILE_NOT_FOUND") + brushTableFilesPath + "\\" + brushTableFile);
                        }
                        else
                        {
                            // Null means the file could not be read and nothing is stored. A table
                            // emptied by a parse error is still stored; the calculations treat an
                            // empty table as an error.
                            ArrayList brushTable = LoadBrushTable_File(fInfo);
                            
                            if (brushTable != null)
                            {
                                //Put it into the hashtable
                                brushTableCollection.Add(Material, brushTable);
                            }
                        }

                    }
                    return;
                }
                
                // The index file maps material numbers to brush table numbers. isA1BTabNdxEdited
                // reports whether the file had at least one line.
                bool isA1BTabNdxEdited = false;
                LoadA1BTabNdxFile(systemPath, out isA1BTabNdxEdited);
            
                //Read the entry for that number in a1btab.ndx to get the corresponding brush table number
                string brushTblNoNew = "";
                // Without an index entry the name falls back to "Table" plus the material number;
                // material 3 gives Table3.bt. The warning is logged only when the index file has
                // content, so an empty or newly created index uses the fallback silently.
                if (!a1btabNdxFile.Contains(matNo))
                {
                    //No entry in a1btab.ndx with material number
                    brushTblNoNew = "Table" + matNo + ".bt";
                    
                    if (isA1BTabNdxEdited)
                    {
                        //print error only if file is edited

                        PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("A1BRUSH_NDX_NO_MATERIAL_ERROR") + matNo + " in file " + systemPath + a1btabNdxFileLoc + ":VFD will use brushtable " + brushTblNoNew);

                    }
                }
                else
                {
                    // Index values are stored as "Table" plus the table number, so material 3
                    // mapped to table 7 gives Table7.bt.
                    brushTblNoNew = a1btabNdxFile[matNo] + ".bt";
                }
            
                //Read the brush table file
                FileInfo fileInfo = new FileInfo(Path.Combine(brushTableFilesPath, brushTblNoNew));
                
                if (!fileInfo.Exists)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("BT_FILE_NOT_FOUND") + brushTableFilesPath + "\\" + brushTblNoNew);
                }
                else
                {
                    // Stored under the material name, which is the key the calculations later look
                    // up through Material.
                    ArrayList brushTable = LoadBrushTable_File(fileInfo);
                    
                    if (brushTable != null)
                    {
                        //Put it into the hashtable with material name as key
                        brushTableCollection.Add(Material, brushTable);
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }
        /// <summary>
        /// Linear search for an exact, case-sensitive name match. If two numbers share a name,
        /// whichever the Hashtable enumerates first wins, and that order is not defined.
        /// </summary>
        private int getMaterialNoFromMaterialName(string materialName)
        {
            foreach (DictionaryEntry item in materialMapFile)
            {
                // Keys are boxed ints, as added by LoadMaterialMapFile.
                int materialNo = (int)item.Key;
                string materialNameKey = (string)item.Value;
                
                if (materialNameKey.Equals(materialName))
                {
                    return materialNo;
                }
            }
            return -1;
        }
        /// <summary>
        /// Parses lines of the form "material,table" into a1btabNdxFile, logging and skipping
        /// malformed lines. It returns that table, or null after an unexpected error; callers use
        /// the field and the out flag rather than the result.
        /// </summary>
        private Hashtable LoadA1BTabNdxFile(string systemPath, out bool isA1BTabNdxEdited)
        {
            try
            {
                // Cleared first so entries read for another controller do not linger.
                a1btabNdxFile.Clear();
                string a1BTabFilePath = systemPath+ "\\IPS\\a1btab.ndx";
            
                // A missing index file is created empty on disk; the method then reports it as not
                // edited and returns an empty map.
                if (!File.Exists(a1BTabFilePath))
                {
                    isA1BTabNdxEdited = false;
                    StreamWriter writer = new StreamWriter(a1BTabFilePath);
                    writer.Close();
                    return a1btabNdxFile;
                }
            
                StreamReader reader = new StreamReader(a1BTabFilePath);
                string line = reader.ReadLine();
                // Counts as edited whenever the file has a first line, even a blank one.
                isA1BTabNdxEdited = (line != null);
                while (line != null)
                {
                
                    // Blank lines and lines without a comma are skipped silently; the other
                    // malformed lines below are logged.
                    if (line.Trim().Length == 0 || line.IndexOf(',') == -1)
                    {
                        line = reader.ReadLine();
                        continue;
                    }
                    string[] entries = line.Split(new char[] { ',' });
                    int len = entries.Length;
                
                    // After the comma check, Split always yields at least two parts, so this
                    // rejects only lines with more than one comma; "3,7,1" gives three parts and a
                    // warning.
                    if (len > 2 || len < 1) // There must be one or two entries 
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("A1BTAB_NDX_BAD_ENTRY") + a1BTabFilePath);
                        line = reader.ReadLine();
                        continue;
                    }
                    try
                    {
                        /*
                         * FIRST CHECKING THE FIRST COLOUM. MATERIAL NO.
                        */
                        int matNo = -1;
                        int tableNo = -1;
                        // An empty field leaves its value at -1, which fails the check below.
                        // Non-numeric text makes int.Parse throw and is logged as a bad entry by
                        // the catch.
                        if (len > 0 && !entries[0].Trim().Equals(""))
                        {
                            matNo = int.Parse(entries[0].Trim());
                        }
                        if (len > 1 && !entries[1].Trim().Equals(""))
                        {
                            tableNo = int.Parse(entries[1].Trim());
                        }
                        // Both numbers are required, and a literal -1 in either field is treated
                        // the same as an empty one.
                        if (matNo != -1 && tableNo != -1)
                        {
                            // A repeated material number makes Add throw; the catch logs it as a
                            // bad entry and the first mapping is kept.
                            a1btabNdxFile.Add(matNo, "Table" + tableNo);
                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("A1BTAB_NDX_BAD_ENTRY") + a1BTabFilePath);
                            line = reader.ReadLine();
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("A1BTAB_NDX_BAD_ENTRY") + a1BTabFilePath);
                        line = reader.ReadLine();
                        continue;
                    }
                    line = reader.ReadLine();
                }

                reader.Close();
                return a1btabNdxFile;
            }
            catch (Exception e)
            {
                // Any I/O failure, including failure to create the missing file, returns null and
                // reports the file as not edited.
                isA1BTabNdxEdited = false;
                PaintAddin.ErrorLog(e);
                return null;
            }
        }
        /// <summary>
        /// Runs only for selections the user commits, and only when PaintAddin.loadBTable is set.
        /// It is also wired to comboBox1's commit event, and in both cases it reads the material
        /// from comboBox2.
        /// </summary>
        private void comboBox2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Material = comboBox2.SelectedItem.ToString();
            
            if (comboBox2.SelectedIndex != -1
                && PaintAddin.loadBTable == true)
            {
                // Uses the overload that resolves the controller from comboBox1 and does not
                // reread the material map; it then recomputes both report grids.
                LoadBrushTable(Material);
                UpdateCommandCtrolTextBox();
            }
        }
        /// <summary>
        /// This method clears the programMapFile and fills it with the content of
        /// the program map file.
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public Hashtable LoadProgramMap(string controller)
        {
            try
            {
                // Cleared first so each call reflects only the current file.
                programMapFile.Clear();
                Station station = Project.ActiveProject as Station;
                // Overwrites the shared irc5Controller, so a later LoadBrushTable() reads this
                // controller's system path.
                station.Irc5Controllers.TryGetIrc5Controller(controller, out irc5Controller);
            
                // An unknown controller returns the empty map, while a missing file returns null
                // below, so callers must handle both results.
                if (irc5Controller == null)
                {
                    return programMapFile;
                }
            
                string systemPath = irc5Controller.SystemPath;
                string programMapFilePath = systemPath + programMapFileLoc;
                FileInfo fInfo = new FileInfo(programMapFilePath);
            
                if (!fInfo.Exists)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("PRG_MAP_FILE_NOT_FOUND") + fInfo.FullName);
                    return null;
                }
                FileStream fStream = fInfo.Open(FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fStream);
                string line = reader.ReadLine();
                while (line != null)
                {
                    // Unlike in the index file, blank lines and lines without a comma are logged
                    // here as bad entries.
                    if (line.Trim().Length == 0 || line.IndexOf(',') == -1)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("PRG_MAP_BAD_ENTRY") + fInfo.FullName);
                        line = reader.ReadLine();
                        continue;
                    }
                    string[] entries = line.Split(new char[] { ',' });
                    int len = entries.Length;
                
                    if (len > 2 || len < 1) // There must be one or two entries 
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("PRG_MAP_BAD_ENTRY") + fInfo.FullName);
                        line = reader.ReadLine();
                        continue;
                    }

                    try
                    {
                        int eventNo = -1;
                        string programName = "";

                        if (len > 0 && !entries[0].Trim().Equals(""))
                        {
                            try
                            {
                                // int.Parse accepts the surrounding whitespace of the untrimmed
                                // field. Non-numeric text is swallowed here, leaving -1, so the
                                // line is reported as bad below.
                                eventNo = int.Parse(entries[0]);
                            }
                            catch
                            { }
                        }
                        if (len > 1 && !entries[1].Trim().Equals(""))
                        {
                            programName = entries[1].Trim();
                        }
                        if (eventNo != -1 && !programName.Equals(""))
                        {
                            //Put the data into the hashtable

                            programMapFile.Add(programName, "m" + eventNo);
                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("PRG_MAP_BAD_ENTRY") + fInfo.FullName);
                            line = reader.ReadLine();
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, Controller, ResManager.GetString("PRG_MAP_BAD_ENTRY") + fInfo.FullName);
                        line = reader.ReadLine();
                        continue;
                    }

                    line = reader.ReadLine();
                }

                reader.Close();
                fStream.Close();
                return programMapFile;
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
                return null;
            }
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox3.SelectedIndex != -1)
            {
                GetModuleNameFromProgramName(comboBox3.SelectedItem.ToString());
            }

            if(comboBox3.SelectedIndex != -1)
            {
                // Recomputes both grids for the selected program name, which is also passed on as
                // the module name.
                UpdateCommandCtrolTextBox();
            }
        }
        /// <summary>
        /// Called for a program pointer change with the name of a registered handler. It maps the
        /// handler to its controller, appends the new module and routine to that controller's
        /// history in PaintAddin.programExStatusPerController, and refreshes the program list.
        /// </summary>
        internal void HandleProgramPointerChange(string handlerName, ProgramPositionEventArgs e)
        {
            try
            {
                // Handlers not registered in controller_EventHandlers are ignored.
                if (PaintAddin.controller_EventHandlers.Contains(handlerName))
                {
                    string controllerName = (string)PaintAddin.controller_EventHandlers[handlerName];

                    string newModuleName = e.Position.Module;
                    string newRoutineName = e.Position.Routine;
                    // Switches Controller to the event's controller; Update_btnModule and later
                    // calculations read it.
                    Controller = controllerName;

                    //Check if all data is available
                    if (controllerName == null || newModuleName == null
                        || controllerName.Equals("")
                        || newModuleName.Equals("")
                        || newRoutineName.Equals(""))
                    {
                        return;
                    }

                    //Check whether the controller is there in otherControllers hashtable.
                    ProgramPointerInfo programPointerInfo;
                    List<ProgramPointerInfo> moduleCollection;

                    // An existing history gets the new position appended. It is then removed and
                    // added again under the same key, still holding the same list instance.
                    if (PaintAddin.programExStatusPerController.Contains(controllerName))
                    {
                        moduleCollection = PaintAddin.programExStatusPerController[controllerName] as List<ProgramPointerInfo>;

                        programPointerInfo = new ProgramPointerInfo(newModuleName, newRoutineName);
                        moduleCollection.Add(programPointerInfo);

                        //Remove and add to update and make it available for other threads.
                        PaintAddin.programExStatusPerController.Remove(controllerName);
                        PaintAddin.programExStatusPerController.Add(controllerName, moduleCollection);

                        Update_btnModule();
                    }
                    else
                    {
                        // The controller's first event starts a new history list with this
                        // position.
                        moduleCollection = new List<ProgramPointerInfo>();

                        //If not then add it to the collection
                        programPointerInfo = new ProgramPointerInfo(newModuleName, newRoutineName);
                        moduleCollection.Add(programPointerInfo);

                        //To make it available for other threads.
                        PaintAddin.programExStatusPerController.Add(controllerName, moduleCollection);
                        Update_btnModule();
                    }
                    if (moduleCollection.Count == 0)
                    {
                        //Means program is played for the first time.
                        if (!PaintAddin.sysModules.Contains(newModuleName.ToLower()))
                        {
                            programPointerInfo = new ProgramPointerInfo(newModuleName, newRoutineName);
                            moduleCollection.Add(programPointerInfo);
                            Update_btnModule();
                        }
                    }
                    else if (!newModuleName.Equals(moduleCollection[(moduleCollection.Count - 1)].moduleName)
                        && !PaintAddin.sysModules.Contains(newModuleName.ToLower()))
                    {
                        if (!PaintAddin.sysModules.Contains(newModuleName.ToLower()))
                        {
                            programPointerInfo = new ProgramPointerInfo(newModuleName, newRoutineName);
                            moduleCollection.Add(programPointerInfo);

                            if (PaintAddin.programExStatusPerController.Contains(controllerName))
                            {
                                PaintAddin.programExStatusPerController.Remove(controllerName);
                                PaintAddin.programExStatusPerController.Add(controllerName, moduleCollection);
                            }
                        }
                        Update_btnModule();
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure while recording the position is only logged; the history may then
                // hold a partial update.
                PaintAddin.ErrorLog(exp);
            }
        }
        /// <summary>
        /// method for load material Map
        /// </summary>
        /// <param name="systemPath"></param>
        /// <returns></returns>
        public Hashtable LoadMaterialMapFile(string systemPath)
        {
            // Returns materialMapFile on success, or null when the file is missing or reading
            // fails; LoadMaterial uses null to switch to brush table file names.
            Hashtable errHashTbl = new Hashtable();
            try
            {
                // This clears the add-in's shared map and the instance materialMapFile filled
                // below, so only entries of the current read remain; a number that reappears in
                // the file is overwritten.
                PaintAddin.materialMapFile.Clear();
                materialMapFile.Clear();
                // The map's relative location comes from PaintAddin.materialMapFileLoc, appended
                // to the controller system path.
                string materialMapFilePath = systemPath + PaintAddin.materialMapFileLoc;
                FileInfo fInfo = new FileInfo(materialMapFilePath);
                
                if (!fInfo.Exists)
                {
                    errHashTbl = null;
                    return errHashTbl;
                }
                
                FileStream fStream = fInfo.Open(FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fStream);
                string line = reader.ReadLine();
                while (line != null)
                {
                    // Blank lines are skipped silently. A line without a comma splits into one
                    // part, passes the length check and is then logged because it has no name.
                    if (line.Trim().Length == 0)
                    {
                        line = reader.ReadLine();
                        continue;
                    }

                    string[] entries = line.Split(new char[] { ',' });
                    int len = entries.Length;
                    
                    if (len > 2 || len < 1) // There must be one or two entries 
                    {
                        // Warnings are tagged with comboBox1's selected controller, so this method
                        // needs a controller selected.
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, comboBox1.SelectedItem.ToString(), ResManager.GetString("MATERIAL_MAP_BAD_ENTRY") + fInfo.FullName);
                        line = reader.ReadLine();
                        continue;
                    }
                    try
                    {
                        /*
                         * FIRST CHECKING THE FIRST COLOUM. MATERIAL NO.
                         */
                        int materialNo = -1;
                        string materialName = "";

                        if (len > 0 && !entries[0].Trim().Equals(""))
                        {
                            // int.Parse tolerates the untrimmed field's surrounding spaces, but
                            // not other text; that case goes to the catch below.
                            materialNo = int.Parse(entries[0]);
                        }
                        if (len > 1 && !entries[1].Trim().Equals(""))
                        {
                            materialName = entries[1].Trim();
                        }
                        if (materialNo != -1 && !materialName.Equals(""))
                        {
                            //Put the data into the hashtable

                            if (!materialMapFile.ContainsKey(materialNo))
                            {
                                materialMapFile.Add(materialNo, materialName);
                            }
                            else
                            {
                                materialMapFile.Remove(materialNo);
                                materialMapFile.Add(materialNo, materialName);
                            }
                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Warning, comboBox1.SelectedItem.ToString(), ResManager.GetString("MATERIAL_MAP_BAD_ENTRY") + fInfo.FullName);
                            line = reader.ReadLine();
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, comboBox1.SelectedItem.ToString(), ResManager.GetString("MATERIAL_MAP_BAD_ENTRY") + fInfo.FullName);
                        line = reader.ReadLine();
                        continue;
                    }
                    line = reader.ReadLine();
                }

                reader.Close();
                fStream.Close();

                errHashTbl = materialMapFile;
                return errHashTbl;
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
                errHashTbl = null;
                return null;
            }
        }
        /// <summary>
        /// Overload driven by comboBox1 rather than irc5Controller. It resolves the selected
        /// controller again, takes the folder from PaintAddin.brushTableFilesLoc, and stores the
        /// table under the given name.
        /// </summary>
        internal void LoadBrushTable(string materialName)
        {
            try
            {
                // Does nothing when no controller is selected, leaving the previous table in
                // place.
                if (comboBox1.SelectedIndex != -1)
                {
                    brushTableCollection.Clear();
                    Station station = Project.ActiveProject as Station;
                    RsIrc5Controller irc5Controller = null;
                    station.Irc5Controllers.TryGetIrc5Controller(comboBox1.SelectedItem.ToString(), out irc5Controller);

                    string systemPath = irc5Controller.SystemPath;
                    string brushTableFilesPath = systemPath + PaintAddin.brushTableFilesLoc;
                    
                    brushTableCollection.Clear();
                    DirectoryInfo brushTableFilesDir = new DirectoryInfo(brushTableFilesPath);
                    
                    if (!brushTableFilesDir.Exists)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, comboBox1.SelectedItem.ToString(), ResManager.GetString("BT_DIR_ERROR") + ":" + brushTableFilesPath);	
                        return;
                    }
                    
                    // Uses materialMapFile as left by the last LoadMaterialMapFile call; unlike
                    // LoadBrushTable(), this overload does not reread the map.
                    int materialNo = getMaterialNoFromMaterialName(materialName);
                    
                    if (materialNo != -1)
                    {
                        bool isA1BTabNdxEdited = false;
                        LoadA1BTabNdxFile(systemPath, out isA1BTabNdxEdited);
                        
                        string brushTableNoNew = "";
                        
                        // Same fallback as the other overload: an unmapped number becomes "Table"
                        // plus the number plus ".bt". The warning appears only when the index file
                        // has content.
                        if (!a1btabNdxFile.Contains(materialNo))
                        {
                            brushTableNoNew = "Table" + materialNo + ".bt";
                            
                            if (isA1BTabNdxEdited)
                            {
                                PaintAddin.OutputLog(LogMessageSeverity.Warning, comboBox1.SelectedItem.ToString(), ResManager.GetString("A1BRUSH_NDX_NO_MATERIAL_ERROR") + materialNo + " in file " + systemPath + a1btabNdxFileLoc + ":VFD will use brushtable " + brushTableNoNew);
                            }
                        }
                        else
                        {
                            brushTableNoNew = a1btabNdxFile[materialNo] + ".bt";
                        }
                        
                        FileInfo fileInfo = new FileInfo(brushTableFilesPath + brushTableNoNew);
                        
                        if (!fileInfo.Exists)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Warning, comboBox1.SelectedItem.ToString(), ResManager.GetString("BT_FILE_NOT_FOUND") + Path.Combine(brushTableFilesPath + brushTableNoNew));
                        }
                        else
                        {
                            ArrayList brushTable = LoadBrushTable_File(fileInfo);
                            if (brushTable != null)
                            {
                                brushTableCollection.Add(materialName, brushTable);
                            }
                        }
                    }
                    else if (materialName.ToLower().EndsWith(".bt"))
                    {
                        string brushTableFile = materialName;
                        FileInfo fInfo = new FileInfo(Path.Combine(brushTableFilesPath, brushTableFile));
                        
                        if (!fInfo.Exists)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Warning, comboBox1.SelectedItem.ToString(), ResManager.GetString("BT_FILE_NOT_FOUND") + Path.Combine(brushTableFilesPath + brushTableFile));
                        }
                        else
                        {
                            ArrayList brushTable = LoadBrushTable_File(fInfo);
                            
                            if (brushTable != null)
                            {
                                brushTableCollection.Add(materialName, brushTable);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }
        /// <summary>
        /// Reads a brush table so that file line n, counted from 1, becomes list entry n-1; the
        /// calculations fetch a brush number's row at index brush number minus one. It returns null
        /// when the file is missing or unreadable, and an empty list when any value fails to parse.
        /// </summary>
        private ArrayList LoadBrushTable_File(FileInfo brushTableFile)
        {
            try
            {
                bool hasInalidValue = false;
                ArrayList errArrayList = new ArrayList();

                if (!brushTableFile.Exists)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, comboBox1.SelectedItem.ToString(), ResManager.GetString("BT_FILE_NOT_FOUND") + brushTableFile.FullName);
                    return null;
                }
                
                FileStream fStream = brushTableFile.Open(FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fStream);
                string line = reader.ReadLine();
                
                while (line != null)
                {
                    // A blank line still takes a slot, so later lines keep their brush numbers.
                    // Its placeholder splits into six parts and gives zero fluid and air; with six
                    // parts, no Air2 value is read from it.
                    if (line.Trim().Length == 0)
                    {
                        //Add this as empty entry
                        errArrayList.Add("0,0,0,0,0,#");
                        line = reader.ReadLine();
                        continue;
                    }
                    string[] entries = line.Split(new char[] { ',' });
                    int len = entries.Length;
                    
                    if (len < 1)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, "", ResManager.GetString("BT_BAD_ENTRY") + brushTableFile.FullName);
                        line = reader.ReadLine();
                        continue;
                    }
                    
                    try
                    {
                        double logFlow = 0;
                        double dropletSize = 0;
                        double airFlow2 = 0;
                        double brushRPM = 0;
                        string entry;
                        // A field that is empty or whose text starts with '#' after whitespace
                        // counts as 0, so comment fields are tolerated. Any other non-numeric text
                        // raises FormatException.
                        if (len > 0 && entries[0].Trim().Length != 0 && !entries[0].TrimStart(new char[0]).StartsWith("#"))
                        {
                            logFlow = double.Parse(entries[0].Trim());

                        }
                        if (len > 1 && entries[1].Trim().Length != 0 && !entries[1].TrimStart(new char[0]).StartsWith("#"))
                        {
                            dropletSize = double.Parse(entries[1].Trim());
                        }
                        if (len > 2 && entries[2].Trim().Length != 0 && !entries[2].TrimStart(new char[0]).StartsWith("#"))
                        {
                            airFlow2 = double.Parse(entries[2].Trim());
                        }
                        // The fourth field is read only when the line has exactly five fields.
                        // "120,30,250,3000,#c" is stored as "120,30,250,3000", while
                        // "120,30,250,3000" with four fields stores RPM 0.
                        if (len == 5 && entries[3].Trim().Length != 0 && !entries[3].TrimStart(new char[0]).StartsWith("#"))
                        {
                            brushRPM = double.Parse(entries[3].Trim());
                        }
                        // Every parsed row is stored as exactly four numbers, so each one later
                        // splits into four parts and is treated as a TwinAir row by the
                        // calculations.
                        entry = logFlow + "," + dropletSize + "," + airFlow2 + "," + brushRPM;
                        
                        //Add it into array list as an entry
                        errArrayList.Add(entry);
                    }
                    catch (FormatException)
                    {
                        //when number is not dec.like 0x3f,
                        //have to break cycle ,output error message and clear arraylist
                        hasInalidValue = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        PaintAddin.ErrorLog(ex);
                        //some other unexpected exception,also treat it as invalid number
                        hasInalidValue = true;
                        break;
                    }
                    line = reader.ReadLine();
                }
                
                reader.Close();
                fStream.Close();
                
                // The list is cleared rather than set to null, so callers still store an empty
                // table; the calculations then treat it as an error and write no totals.
                if (hasInalidValue)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, "", ResManager.GetString("BT_BAD_ENTRY") + brushTableFile.FullName);
                    errArrayList.Clear();
                }

                return errArrayList;
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
                
                return null;
            }
        }
        /// <summary>
        /// Rebuilds PaintAddin.moduleList from the Controller's pointer history as unique, sorted
        /// names without system modules, then refills comboBox3 through a worker thread.
        /// </summary>
        private void Update_btnModule()
        {
            try
            {
                string controller = Controller;

                if (controller != null)
                {
                    if (PaintAddin.programExStatusPerController.Contains(controller))
                    {
                        List<ProgramPointerInfo> programPointerCollection;

                        programPointerCollection = PaintAddin.programExStatusPerController[controller] as List<ProgramPointerInfo>;

                        PaintAddin.moduleList.Clear();

                        foreach (ProgramPointerInfo programPointerInfo in programPointerCollection)
                        {
                            // The sysModules check here uses the name as recorded, while
                            // HandleProgramPointerChange compares lowercased names.
                            if (!PaintAddin.moduleList.Contains(programPointerInfo.moduleName) && !PaintAddin.sysModules.Contains(programPointerInfo.moduleName))
                            {
                                PaintAddin.moduleList.Add(programPointerInfo.moduleName);
                            }
                        }

                        PaintAddin.moduleList.Sort();

                        if (comboBox3 != null)
                        {
                            setComboBoxClick();
                        }
                    }
                    else
                    {
                        // With no history for this controller the program list is emptied
                        // completely, without even the placeholder.
                        if (comboBox3 != null)
                        {
                            comboBox3.Items.Clear();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Starts a new thread for each refresh; that thread only calls SetComboBox, which marshals
        /// back to the UI thread.
        /// </summary>
        private void setComboBoxClick()
        {
            //Thread Start
            Thread tSafe = new Thread(ThreadProcSafe);
            tSafe.Start();
        }
        private delegate void SetTextCallback(ArrayList moduleList);
        private void ThreadProcSafe()
        {   
            SetComboBox(PaintAddin.moduleList);
        }
        /// <summary>
        /// Off the UI thread it reinvokes itself synchronously through Invoke. On the UI thread it
        /// rebuilds the list with the placeholder first and selects it, which raises
        /// comboBox3_SelectedIndexChanged and recomputes the reports.
        /// </summary>
        private void SetComboBox(ArrayList moduleList)
        {   
            if (comboBox3.InvokeRequired)
            {   
                SetTextCallback d = new SetTextCallback(SetComboBox);
                Invoke(d, new object[] { moduleList });
            }
            else
            {
                comboBox3.Items.Clear();

                comboBox3.Items.Add("<No Program>");

                foreach (string str in moduleList)
                {
                    comboBox3.Items.Add(str);
                }

                comboBox3.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reverse lookup in PaintAddin.programMapFile: returns the first key whose value equals
        /// the given name, or the name unchanged when none matches or the lookup throws. If the map
        /// held Door → m12, passing m12 would return Door.
        /// </summary>
        private static string GetModuleNameFromProgramName(string programName)
        {
            try
            {
                foreach (DictionaryEntry item in PaintAddin.programMapFile)
                {
                    if (item.Value.Equals(programName))
                    {
                       return (string)item.Key;
                    }
                }
            }
            catch(Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
            return programName;
        }
        /// <summary>
        /// Classifies the wwhole data contained in the brushEvents list as per controller wise.
        /// categories data for each controllers individually in an ArrayList
        /// Later each ArrayList of controllers is put in the hashtable -classifiedBrushEvents-
        /// </summary>
        private static void ClassifyBrushEventsByControllers()
        {
            try
            {
                // Does nothing while the shared table is null. Otherwise it is rebuilt from
                // scratch on each call, with each controller's events kept in their brushEvents
                // order.
                if (PaintAddin.classifiedBrushEvents != null)
                {
                    PaintAddin.classifiedBrushEvents.Clear();
                    Station station = Project.ActiveProject as Station;
                    var controllerCol = station.Irc5Controllers;
                    ArrayList controllerEvents;
                    foreach (BrushEvent evt in PaintAddin.brushEvents)
                    {
                        if (PaintAddin.classifiedBrushEvents.Contains(evt.controllerName))
                        {
                            ((ArrayList)PaintAddin.classifiedBrushEvents[evt.controllerName]).Add(evt);
                        }
                        else
                        {
                            controllerEvents = new ArrayList();
                            controllerEvents.Add(evt);
                            PaintAddin.classifiedBrushEvents.Add(evt.controllerName, controllerEvents);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }
        /// <summary>
        /// This method classifies all the brushobject for a particular controller as per module wise.
        /// classifiedBrushEvents_Module it is a Module wise distribution of the classifiedBrushEvents.
        /// classifiedBrushEvents_Module[controller] = Hastable
        /// 
        /// The Hashtable has the module name as the key and an ArrayList as the value
        /// The ArrayList has all the BrushEvent objects in a chornological order.
        /// 
        /// The module name of a BrushEvent object that belongs to a system module
        /// is replaced with the previous module name, so as to keep the
        /// consistency in between module and its events
        /// </summary>
        private static void ClassifyBrushEventsByModule()
        {
            try
            {
                string PreviousMod = string.Empty;
                // Starts from the add-in's system module names, then adds routine names collected
                // on earlier runs, without duplicates.
                list = new ArrayList();
                list.AddRange(PaintAddin.systemMods);

                foreach (string routine in listRoutine)
                {
                    if (!list.Contains(routine))
                    {
                        list.Add(routine);
                    }
                }
                string moduleNam;
                ArrayList rEventList;
                if (PaintAddin.classifiedBrushEvents_Module != null)
                {
                    PaintAddin.classifiedBrushEvents_Module.Clear();
                    if (PaintAddin.classifiedBrushEvents != null)
                    {
                        foreach (DictionaryEntry item in PaintAddin.classifiedBrushEvents)
                        {
                            string controllerName = (string)item.Key;
                            ArrayList evtCollection = (ArrayList)item.Value;
                            Hashtable tblModuleEvents = new Hashtable();

                            foreach (BrushEvent evt in evtCollection)
                            {
                                moduleNam = evt.moduleName;
                                // Only events with a real brush number (neither 0 nor 901) and a
                                // non-zero timestamp are reassigned. Their system module name is
                                // replaced by the module of the event before, so an event in a
                                // system module that follows module A is charged to A. The event
                                // object itself is changed, and the routine classification sees
                                // that change.
                                if (evt.brushNo != 0 && evt.brushNo != 901 && evt.timestamp != double.Parse("0"))
                                {
                                    if (list.Contains(moduleNam))
                                    {
                                        moduleNam = PreviousMod;
                                        evt.moduleName = moduleNam;
                                        if (!listRoutine.Contains(evt.rName))
                                        {
                                            // The routine name is kept in the static listRoutine,
                                            // so later classifications treat that routine as a
                                            // system one too.
                                            listRoutine.Add(evt.rName);
                                        }
                                    }

                                }
                                // Events with timestamp 0 are dropped but still create their
                                // module key, so a module can map to an empty list.
                                if (tblModuleEvents.Contains(moduleNam))
                                {
                                    if (evt.timestamp != double.Parse("0"))
                                    {
                                        ((ArrayList)tblModuleEvents[moduleNam]).Add(evt);
                                    }
                                }
                                else
                                {
                                    rEventList = new ArrayList();
                                    if (evt.timestamp != double.Parse("0"))
                                    {
                                        rEventList.Add(evt);
                                    }
                                    tblModuleEvents.Add(moduleNam, rEventList);
                                }
                                // PreviousMod follows every event, including those just rewritten,
                                // so successive system-module events all inherit the same module.
                                PreviousMod = moduleNam;
                            }
                            PaintAddin.classifiedBrushEvents_Module.Add(controllerName, tblModuleEvents);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }
        /// <summary>
        /// Splits each controller's events into consecutive runs of the same routine and stores
        /// them as RoutineInformation entries, each a module with its RoutineEvents. It reads the
        /// static list built by ClassifyBrushEventsByModule, so it must run after that method.
        /// </summary>
        private static void ClassifyBrushEventsByRoutine()
        {
            string PreviousMod = string.Empty;
            try
            {
                if (PaintAddin.classifiedBrushEvents_Routine != null)
                {
                    PaintAddin.classifiedBrushEvents_Routine.Clear();
                    if (PaintAddin.classifiedBrushEvents != null)
                    {
                        foreach (DictionaryEntry item in PaintAddin.classifiedBrushEvents)
                        {
                            string controllerName = (string)item.Key;
                            ArrayList evtCollection = (ArrayList)item.Value;
                            Hashtable tblRoutineEvents = new Hashtable();
                            string currentRoutineName = string.Empty;
                            RoutineInformation routineInfo = null;
                            List<RoutineInformation> routineInformation = new List<RoutineInformation>();
                            string previousRoutineName = string.Empty;
                            bool samevalue = false;
                            foreach (BrushEvent evt in evtCollection)
                            {
                                // A new run starts whenever the routine name differs from the
                                // previous event's, so a routine entered twice yields two runs.
                                if (currentRoutineName != evt.rName)
                                {
                                    previousRoutineName = currentRoutineName;
                                    currentRoutineName = evt.rName;
                                    if (evt.brushNo != 0 && evt.brushNo != 901 && evt.timestamp != double.Parse("0"))
                                    {
                                        // A qualifying event whose routine is in list is charged
                                        // to the routine before it, except in the first run; the
                                        // event's rName is rewritten to match.
                                        if (list.Contains(currentRoutineName) && previousRoutineName != String.Empty)
                                        {
                                            currentRoutineName = previousRoutineName;
                                            evt.rName = currentRoutineName;
                                        }
                                    }
                                    // Once a routine name repeats, samevalue stays true for the
                                    // rest of this controller. Every later run gets a fresh
                                    // one-entry tblRoutineEvents and is attached through
                                    // UpdateInfo to the entry of the same module that already
                                    // holds a run of that routine; if there is none, the run is
                                    // not stored.
                                    if (tblRoutineEvents.Contains(currentRoutineName) || samevalue)
                                    {
                                        RoutineEvents routineEvent = new RoutineEvents();
                                        ArrayList rEventList = new ArrayList();
                                        routineEvent.RoutineName = evt.rName;
                                        if (evt.timestamp != double.Parse("0"))
                                        {
                                            rEventList.Add(evt);
                                        }
                                        routineEvent.EventList = rEventList;
                                        tblRoutineEvents = new Hashtable();
                                        tblRoutineEvents.Add(currentRoutineName, routineEvent);
                                        UpdateInfo(routineEvent, evt.moduleName, routineInformation);
                                        samevalue = true;
                                    }
                                    else
                                    {
                                        // On a routine's first occurrence, a new
                                        // RoutineInformation is created for the event's module
                                        // holding just this run, so one module can appear in
                                        // several entries.
                                        List<RoutineEvents> rEventsInformation = new List<RoutineEvents>();
                                        RoutineEvents routineEvent = new RoutineEvents();
                                        ArrayList rEventList = new ArrayList();
                                        routineEvent.RoutineName = evt.rName;
                                        if (evt.timestamp != double.Parse("0"))
                                        {
                                            rEventList.Add(evt);
                                        }
                                        routineEvent.EventList = rEventList;
                                        tblRoutineEvents.Add(currentRoutineName, routineEvent);
                                        rEventsInformation.Add(routineEvent);
                                        routineInfo = new RoutineInformation(evt.moduleName, rEventsInformation);
                                        routineInformation.Add(routineInfo);
                                    }
                                }
                                else
                                {
                                    // Same routine as before: the event joins the current run,
                                    // unless the name is still the empty start value.
                                    if (currentRoutineName != String.Empty)
                                    {
                                        RoutineEvents rEvents = tblRoutineEvents[currentRoutineName] as RoutineEvents;
                                        if (evt.timestamp != double.Parse("0"))
                                        {
                                            rEvents.EventList.Add(evt);
                                        }
                                    }
                                }
                            }
                            // Stored per controller; CalculateFluidConsumption_GunOnTime walks
                            // this list.
                            PaintAddin.classifiedBrushEvents_Routine.Add(controllerName, routineInformation);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }
        /// <summary>
        /// Evaluates time for the which the fluid is delivered for a single Module.
        /// </summary>
        /// <param name="controllerName"></param>
        /// <param name="moduleName"></param>
        /// <param name="brushTable"></param>
        private void CalculateFluidConsumption_GunOnTimeModule(string controllerName, string moduleName, string brushTable)
        {
            // Fills the one-row program grid, dataGridView2, for one module. Each event's brush
            // row applies for the time until the next event, and gun-on time, fluid, Air1 and Air2
            // are summed; any error leaves the grid empty.
            bool error = false;
            double duration = 0;
            double[] next = new double[6] { 0, 0, 0, 0, 0, 0 };

            //for new requirement on 29/11/2010 add GunOffTime
            
            //boolean,indicate whether there is third colume or not
            dataGridView2.Rows.Clear();
            bool exist = false;
            
            try
            {
                // Reclassifies from the raw brushEvents on every call, so the totals always
                // reflect the latest recorded events.
                ClassifyBrushEventsByControllers();
                ClassifyBrushEventsByModule();

                if (controllerName != null && moduleName != null && brushTable != null
                    && PaintAddin.classifiedBrushEvents.Count > 0
                    && PaintAddin.classifiedBrushEvents_Module.Contains(controllerName))
                {
                    Hashtable moduleData = (Hashtable)PaintAddin.classifiedBrushEvents_Module[controllerName];
                    
                    if (moduleData.Contains(moduleName))
                    {
                        ArrayList eventCollection = moduleData[moduleName] as ArrayList;
                        ArrayList ec = eventCollection;
                    
                        // Fewer than two events give no interval. The warning is logged and error
                        // is set, and the loop below then runs zero times.
                        if (ec.Count < 2)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Warning, controllerName, ResManager.GetString("BEVENT_MOD_EMPTY") + moduleName);
                            error = true;
                        }
                        double fluidConsumptionTotalAfterOff = 0;
                        double gunOnTimeAfterOff = 0;
                        double gunOffTimeAfterOff = 0;
                        double newFluidAtGunOff = 0;
                        double Air2Consumption = 0; 
                        // Placeholder selections stop before any calculation and leave the grid
                        // cleared.
                        if (brushTable.Equals("No Material") || brushTable.Equals("No Brush Table"))
                        {
                            return;
                        }
                        // The table was stored under the Material in effect at load time, so if
                        // that name no longer matches, brushInfo is null and the block below sets
                        // error.
                        ArrayList brushInfo = (ArrayList)brushTableCollection[brushTable];
                        
                        if (brushInfo != null && brushInfo.Count != 0)
                    	{
                            // Pairs each event with the next: event i's brush row applies from its
                            // timestamp to event i+1's, so the last event only closes the final
                            // interval. Brush 2 at 1.0 s followed by any event at 3.5 s gives a
                            // 2.5 s interval that uses row index 1.
                            for (int i = 0; i < ec.Count - 1; i++)
                    	    {
                                int brushNo = ((BrushEvent)ec[i]).brushNo;
                    	        double stampNow = ((BrushEvent)ec[i]).timestamp;
                    	        double stampAfter = ((BrushEvent)ec[i + 1]).timestamp;
                    	        double timeDiff = stampAfter - stampNow;
                                
                    	        // Brush numbers beyond the table length are logged and set error.
                    	        // Brush 0, negative numbers and 901 pass with zero flows.
                    	        if (brushNo <= brushInfo.Count || brushNo == 901)
                    	        {
                                    double fluidFlow = 0;
                    	            double desiredAirFlow = 0;
                    	            double fluidAir2Flow = 0;
                    	            
                    	            if (brushNo > 0 && brushNo != 901)
                    	            {
                                        //901 is the event number for spray on
                                        //Event number must be > 0 and !=901
                    	                string value = (string)brushInfo[brushNo - 1];
                                        string[] entries = value.Split(new char[] { ',' });
                                        fluidFlow = double.Parse(entries[0]);
                    	                desiredAirFlow = double.Parse(entries[2]);
                                        //For TwinAir
                                        if (entries.Length == 4)
                                        {
	                            			 fluidAir2Flow = double.Parse(entries[3]);
                                            exist = true;
                                        }
	                        	    }
                    	            
                    	            if (fluidFlow != 0)
                    	            {
                    	                //Take time only when fluidFlow is other than zero
                    	                //In fact this condition need not be there, because the brush log file should not
                                        //have hand shake event when fluid level is zero. But still we don't take any chance!!
                    	                gunOnTimeAfterOff += timeDiff;
                    	            }
                    	            
                    	            //ConversionToMlPerSecond
                    	            fluidFlow /= 60;
                    	            // Table flows are per minute, and dividing by 60 gives per
                    	            // second; 120 per minute over 2.5 s adds 120 / 60 × 2.5 = 5
                    	            // ml.
                    	            desiredAirFlow /= 60;
                    	            
                    	            double fluidConsumption = fluidFlow * timeDiff;
                                    // The third table field feeds newFluidAtGunOff, which is shown
                                    // in the Air1 column.
                                    double air2Consumption = desiredAirFlow * timeDiff;
                                    
                                    fluidConsumptionTotalAfterOff += fluidConsumption;
                    	            newFluidAtGunOff += air2Consumption;
                                    
                                    // exist is never reset in the loop, so after one four-part row
                                    // every later interval adds its own Air2 flow, which is 0 for
                                    // events with no row.
                                    if (exist)
                                    {
                                        fluidAir2Flow /= 60;
                                        
                                        double air2Consump = fluidAir2Flow * timeDiff;
                                        Air2Consumption += air2Consump;
                                    }

                    	            duration = timeDiff;
                    	        }
                    	        else if (brushNo != 901)
                    	        {
                                    //901 is the event number for spray on
                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, controllerName, ResManager.GetString("BT_ENTRY_NOT_FOUND") + brushNo + " for material " + brushTable);
                                    error = true;
                    	        }
                    	    }
                    	}
                    	else
                    	{
                            error = true;
                    	}
                    	
                    	// Any error discards all totals; the rest are rounded to two decimals.
                    	if (!(error))
                    	{
                            //calculate all the requirements on the present total time and set the required values
                    	    next[0] = System.Math.Round(fluidConsumptionTotalAfterOff, 2);
                            next[1] = System.Math.Round(gunOnTimeAfterOff, 2);
                    	    next[2] = duration;
                    	    next[3] = System.Math.Round(gunOffTimeAfterOff, 2);
                            next[4] = System.Math.Round(newFluidAtGunOff, 2);
                            next[5] = System.Math.Round(Air2Consumption, 2);
                            
                            dataGridView2.Rows.Clear();
                            dataGridView2.Rows.Add();
                            int Cnt = dataGridView2.Rows.Count;

                            // Gun off time is computed only while the simulation runs and a task
                            // has "main" as its entry point. Otherwise the column shows an empty
                            // string or "Stop Simulation".
                            if (Simulator.State == SimulationState.Running)
                            {
                                if (CheckEntryPoint())
                                {
                                    if (PaintAddin._cycleTimeReportCollection.Count > 0)
                                    {
                                        DateTime dtControllerStartTime = default(DateTime);
                                        // Only the newest cycle time station report in the
                                        // collection is used.
                                        CycleTimeStationReport cycleTimeStationReport =
                                                PaintAddin._cycleTimeReportCollection.GetCycleReportByName(PaintAddin._cycleTimeReportCollection[PaintAddin._cycleTimeReportCollection.Count - 1].Name);
                                        double timeDiff = 0;
                                        foreach (CycleTimeSystemReport cycleTimeSystemReport in cycleTimeStationReport.Reports)
                                        {
                                            // Only system reports for the controller selected in
                                            // comboBox1 count.
                                            if (cycleTimeSystemReport.ControllerName == comboBox1.SelectedItem.ToString())
                                            {
                                                DateTime dtControllerEndTime = default(DateTime);
                                                DateTime defaulTime = default(DateTime);
                                                foreach (Report report in cycleTimeSystemReport.LastReport)
                                                {
                                                    foreach (Record record in report.RecordCollection)
                                                    {
                                                        if (record != null)
                                                        {
                                                            // Records with zero duration are skipped. Info must
                                                            // split on ',' into two parts whose first part holds
                                                            // one ':'; the text after the colon, with leading
                                                            // spaces removed and "m" prepended, must equal the
                                                            // selected program. "A: 12,B" gives m12.
                                                            if (record.Duration != 0)
                                                            {
                                                                string currentModuleName = string.Empty;
                                                                string finalName = string.Empty;
                                                                string[] val = record.Info.ToString().Split(',');
                                                                if (val.Length == 2)
                                                                {
                                                                    string[] val2 = val[0].Split(':');
                                                                    if (val2.Length == 2)
                                                                    {
                                                                        currentModuleName = val2[1];
                                                                        finalName = 'm' + currentModuleName.TrimStart();
                                                                    }
                                                                }
                                                                if (finalName == comboBox3.SelectedItem.ToString())
                                                                {
                                                                    DateTime dtNewStartTime;
                                                                    DateTime dtNewEndTime;
                                                                    // Each matching record widens the controller's
                                                                    // window to the earliest start and latest end seen.
                                                                    GetNewTimeBasedonRefTime(record, out dtNewStartTime, out dtNewEndTime);

                                                                    GetControllerMinMaxTime(ref defaulTime, ref dtControllerStartTime, ref dtControllerEndTime, ref dtNewStartTime, ref dtNewEndTime);

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // With no matching record both times keep their
                                                // default values, giving 0 s.
                                                TimeSpan timeSpan = dtControllerEndTime.Subtract(dtControllerStartTime);
                                                timeDiff = timeSpan.TotalSeconds;
                                            }
                                        }
                                        // Gun off time is the window length minus gun-on time: a
                                        // 20 s window with 12.5 s on shows 7.5. A negative result
                                        // shows an empty cell.
                                        next[3] = timeDiff;
                                        double gunOffTime = next[3] - (next[1]);
                                        if (gunOffTime < 0)
                                        {
                                            dataGridView2.Rows[Cnt - 1].Cells[1].Value = "";
                                        }
                                        else
                                        {
                                            dataGridView2.Rows[Cnt - 1].Cells[1].Value = System.Math.Round(gunOffTime, 2);
                                        }
                                    }
                                }
                                else
                                {
                                    dataGridView2.Rows[Cnt - 1].Cells[1].Value = "";
                                }
                            }
                            else
                            {
                                dataGridView2.Rows[Cnt - 1].Cells[1].Value = "Stop Simulation";
                            }

                            // Columns in order: Gun On, Gun Off, Air1 (third table field), Air2,
                            // Fluid.
                            dataGridView2.Rows[Cnt - 1].Cells[0].Value = next[1];
                            dataGridView2.Rows[Cnt - 1].Cells[2].Value = next[4];

                            // Air2 is shown only when a four-part table row was read; otherwise
                            // the cell is left empty.
                            if (exist)
                            {
                                dataGridView2.Rows[Cnt - 1].Cells[3].Value = next[5];
                            }
                            else
                            {
                                //NA could be used here.
                                dataGridView2.Rows[Cnt - 1].Cells[3].Value = "";
                            }
                            
                            dataGridView2.Rows[Cnt - 1].Cells[4].Value = next[0];
                            
                            
                    	}
                    }
                }
            }
            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
            }
        }
        /// <summary>
        /// Evaluates time for the which the fluid is delivered for a single routine.
        /// </summary>
        /// <param name="controllerName"></param>
        /// <param name="moduleName"></param>
        /// <param name="brushTable"></param>
        private void CalculateFluidConsumption_GunOnTime(string controllerName, string moduleName, string brushTable)
        {
            // Fills the routine grid, dataGridView1, by running the same interval calculation for
            // each routine run of the selected module. Runs with the same routine name are merged
            // into one row by summing Air1, Air2 and fluid, and the Air2 total is then written
            // into the program grid.
            bool error = false;
            double duration = 0;
            double[] next = new double[6] { 0, 0, 0, 0, 0, 0 };
            Hashtable newTable = new Hashtable();

            //for new requirement on 29/11/2010 add GunOffTime
            //boolean,indicate whether there is third colume or not
            bool exist = false;
            
            try
            {
                ClassifyBrushEventsByControllers();
                ClassifyBrushEventsByModule();
                // Routine classification must follow the module one, which rebuilds the static
                // list it reads.
                ClassifyBrushEventsByRoutine();
                dataGridView1.Rows.Clear();
            
                if (controllerName != null && moduleName != null && brushTable != null
                    && PaintAddin.classifiedBrushEvents.Count > 0
                    && PaintAddin.classifiedBrushEvents_Module.Contains(controllerName))
                {
                    Hashtable moduleData = (Hashtable)PaintAddin.classifiedBrushEvents_Module[controllerName];

                    List<RoutineInformation> routine = (List<RoutineInformation>)PaintAddin.classifiedBrushEvents_Routine[controllerName];

                    if (moduleData.Contains(moduleName))
                    {
                        ArrayList eventCollection = moduleData[moduleName] as ArrayList;
                        
                        string nameofRoutine = string.Empty;
                        
                        foreach (BrushEvent evt in eventCollection)
                        {
                            // Each change of routine name in the module's events triggers
                            // processing, so a routine that recurs later is visited again.
                            if (evt.rName != nameofRoutine)
                            {
                                nameofRoutine = evt.rName;
                                foreach (RoutineInformation rInformation in routine)
                                {
                                    // For every RoutineInformation of this module, every run with
                                    // the same routine name is processed; runs are matched by
                                    // name, not by position.
                                    if (rInformation.ModuleName == moduleName)
                                    {
                                        foreach (RoutineEvents rEvents in rInformation.RoutineEvents)
                                        {
                                            if (rEvents.RoutineName == evt.rName)
                                            {
                                                ArrayList ec = rEvents.EventList;
                                                
                                                // error is reset for each run, so a failing run
                                                // omits only its own row.
                                                error = false;
                                                if (ec.Count < 2)
                                                {
                                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, controllerName, ResManager.GetString("BEVENT_MOD_EMPTY") + moduleName);
                                                    error = true;
                                                }
                                                double fluidConsumptionTotalAfterOff = 0;
                                                double gunOnTimeAfterOff = 0;
                                                double gunOffTimeAfterOff = 0;
                                                double newFluidAtGunOff = 0;
                                                double Air2Consumption = 0; //New parameter for AirFlow2 
                                                if (brushTable.Equals("No Material") || brushTable.Equals("No Brush Table"))
                                                {
                                                    // Returning here also skips the Air2 summary at the
                                                    // end.
                                                    return;
                                                }
                                                
                                                ArrayList brushInfo = (ArrayList)brushTableCollection[brushTable];
                                                
                                                if (brushInfo != null && brushInfo.Count != 0)
                                                {
                                                    for (int i = 0; i < ec.Count - 1; i++)
                                                    {
                                                        int brushNo = ((BrushEvent)ec[i]).brushNo;
                                                        double stampNow = ((BrushEvent)ec[i]).timestamp;
                                                        
                                                        double stampAfter = ((BrushEvent)ec[i + 1]).timestamp;

                                                        double timeDiff = stampAfter - stampNow;
                                                        
                                                        if (brushNo <= brushInfo.Count || brushNo == 901)
                                                        {
                                                            double fluidFlow = 0;
                                                            double desiredAirFlow = 0;
                                                            double fluidAir2Flow = 0;
                                                            
                                                            if (brushNo > 0 && brushNo != 901)
                                                            {
                                                                //901 is the event number for spray on
                                                                //Event number must be > 0 and !=901
                                                                
                                                                string value = (string)brushInfo[brushNo - 1];
                                                                string[] entries = value.Split(new char[] { ',' });
                                                                fluidFlow = double.Parse(entries[0]);
                                                                desiredAirFlow = double.Parse(entries[2]);
                                                                //For TwinAir
                                                                if (entries.Length == 4)
                                                                {
	                                                                fluidAir2Flow = double.Parse(entries[3]);
                                                                    exist = true;
                                                                }
                                                            }
                                                            
                                                            if (fluidFlow != 0)
                                                            {
                                                                //Take time only when fluidFlow is other than zero
                                                                //In fact this condition need not be there, because the brush log file should not
                                                                //have hand shake event when fluid level is zero. But still we don't take any chance!!
                                                                gunOnTimeAfterOff += timeDiff;
                                                            }
                                                            //ConversionToMlPerSecond

                                                            fluidFlow /= 60;
                                                            desiredAirFlow /= 60;
                                                            
                                                            double fluidConsumption = fluidFlow * timeDiff;
                                                            double air2Consumption = desiredAirFlow * timeDiff;
                                                            
                                                            fluidConsumptionTotalAfterOff += fluidConsumption;
                                                            newFluidAtGunOff += air2Consumption;

                                                            if (exist)
                                                            {
                                                                fluidAir2Flow /= 60;
                                                                
                                                                double air2Consump = fluidAir2Flow * timeDiff;
                                                                Air2Consumption += air2Consump;
                                                            }

                                                            duration = timeDiff;
                                                        }
                                                        else if (brushNo != 901)
                                                        {
                                                            //901 is the event number for spray on
                                                            PaintAddin.OutputLog(LogMessageSeverity.Warning, controllerName, ResManager.GetString("BT_ENTRY_NOT_FOUND") + brushNo + " for material " + brushTable);
                                                            error = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    error = true;
                                                }
                                                
                                                if (!(error))
                                                {
                                                    //calculate all the requirements on the present total time and set the required values
                                                    next[0] = System.Math.Round(fluidConsumptionTotalAfterOff, 2);
                                                    next[1] = System.Math.Round(gunOnTimeAfterOff, 2);
                                                    next[2] = duration;
                                                    next[3] = System.Math.Round(gunOffTimeAfterOff, 2);
                                                    next[4] = System.Math.Round(newFluidAtGunOff, 2);
                                                    next[5] = System.Math.Round(Air2Consumption, 2);
                                                    
                                                    bool addRows = false;
                                                    // When a row for the routine name already exists,
                                                    // Air1, fluid and, for four-part rows, Air2 are
                                                    // added to it; gun-on time is not accumulated. Runs
                                                    // with 3.0 and 1.5 ml give one row showing 4.5 ml.
                                                    foreach (DataGridViewRow row in dataGridView1.Rows)
                                                    {
                                                        if (row.Cells[0].Value.ToString() == evt.rName)
                                                        {
                                                            addRows = true;
                                                            if (exist)
                                                            {
                                                                next[5] = next[5] + (row.Cells[4].Value.ToString().Equals("Not Valid") ? 0 : double.Parse(row.Cells[4].Value.ToString()));
                                                                row.Cells[4].Value = next[5];
                                                            }
                                                            if (row.Cells[5].Value == null)
                                                            {
                                                                // A row with no fluid value yet is treated as 0
                                                                // before adding.
                                                                row.Cells[5].Value = 0;
                                                            }
                                                            next[0] = next[0] + double.Parse(row.Cells[5].Value.ToString());
                                                            next[4] = next[4] + double.Parse(row.Cells[3].Value.ToString());

                                                            row.Cells[3].Value = next[4];
                                                            row.Cells[5].Value = next[0];
                                                           
                                                            break;
                                                        }
                                                    }
                                                    // A new routine row is written with Routine, hidden
                                                    // Gun On, hidden Gun Off, Air1, Air2 and Fluid.
                                                    if (!addRows)
                                                    {
                                                        dataGridView1.Rows.Add();
                                                        int Cnt = dataGridView1.Rows.Count;

                                                        dataGridView1.Rows[Cnt - 1].Cells[0].Value = evt.rName;
                                                        //Round off up to two decimal positions.
                                                        dataGridView1.Rows[Cnt - 1].Cells[1].Value = next[1];
                                                        // This hidden Gun Off cell always receives 0, since
                                                        // this calculation never sets gunOffTimeAfterOff.
                                                        dataGridView1.Rows[Cnt - 1].Cells[2].Value = next[3];
                                                        dataGridView1.Rows[Cnt - 1].Cells[3].Value = next[4];
                                                        dataGridView1.Rows[Cnt - 1].Cells[5].Value = next[0];
                                                        if (exist)
                                                        {
                                                            dataGridView1.Rows[Cnt - 1].Cells[4].Value = next[5];
                                                        }
                                                        else
                                                        {
                                                            //NA could be used here.
                                                            dataGridView1.Rows[Cnt - 1].Cells[4].Value = "Not Valid";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // After all runs, totals are summed over the rows; only the Air2 total is written
                // out, into column 3 of the program grid.
                double totalGunOnTime = 0;
                double fluidConsumption1 = 0;
                double newFluid = 0;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    totalGunOnTime += double.Parse(row.Cells[3].Value.ToString());
                    fluidConsumption1 += double.Parse(row.Cells[5].Value.ToString());
                    if (row.Cells[4].Value != null && !row.Cells[4].Value.ToString().Equals("Not Valid"))
                    {
                        newFluid += double.Parse(row.Cells[4].Value.ToString());
                    }
                }
                // The program grid has its row only if the module calculation succeeded;
                // UpdateCommandCtrolTextBox runs that calculation first.
                if (dataGridView2.Rows.Count > 0)
                {
                    if (exist)
                    {
                        dataGridView2.Rows[0].Cells[3].Value = newFluid;
                    }
                    else
                    {
                        dataGridView2.Rows[0].Cells[3].Value = "Not Valid";
                    }
                }
            }
            catch (Exception e)
            {
                PaintAddin.ErrorLog(e);
            }
        }
        /// <summary>
        /// Method to check if there is any "main" program declared in CR configuration
        /// </summary>
        /// <returns>true - if there is a program called "main" declared
        /// false - if there is no program called "main" declared</returns>
        private bool CheckEntryPoint()
        {
            // Scans the station controller whose display name equals comboBox1's selection and
            // returns true as soon as any task's entry point is exactly "main", case-sensitive. It
            // returns false otherwise, or when an error occurs.
            try
            {
                Station station = Project.ActiveProject as Station;

                if (station != null)
                {

                    IRC5ControllerCollection controllerCol = station.Irc5Controllers;

                    foreach (RsIrc5Controller rsController in controllerCol)
                    {
                        if (rsController != null && rsController.DisplayName == comboBox1.SelectedItem.ToString())
                        {
                            foreach (RsTask task in rsController.Tasks)
                            {
                                if (task != null)
                                {
                                    if (task.EntryPoint == "main")
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with their message only, and the method falls through to
                // false.
                PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Grows a start-end window. The end becomes the later of the two ends; the start is taken
        /// outright while it still equals defaulTime, and afterwards only moves earlier. Records
        /// 10:00–10:05 then 09:58–10:02 give 09:58–10:05.
        /// </summary>
        private static void GetControllerMinMaxTime(ref DateTime defaulTime, ref DateTime controllerStartTime, ref DateTime controllerEndTime,
            ref DateTime dtNewStartTime, ref DateTime dtNewEndTime)
        {
            if (DateTime.Compare(dtNewEndTime, controllerEndTime) > 0)
            {
                controllerEndTime = dtNewEndTime;
            }

            if(controllerStartTime.Equals(defaulTime))
            {
                controllerStartTime = dtNewStartTime;
            }
            else
            {
                if (DateTime.Compare(dtNewStartTime, controllerStartTime) < 0)
                {
                    controllerStartTime = dtNewStartTime;
                }
            }
        }

        /// <summary>
        /// Converts the record's start time with Convert.ToDateTime, which uses the current
        /// culture, and sets the end to start plus Duration seconds; start 10:00:00 with 12.5 gives
        /// 10:00:12.5.
        /// </summary>
        private static void GetNewTimeBasedonRefTime(Record record, out DateTime dtNewStartTime, out DateTime dtNewEndTime)
        {
            DateTime dtTemp = Convert.ToDateTime(record.StartTime);
            dtNewStartTime = dtTemp;
            dtTemp.AddSeconds(record.Duration);
            dtNewEndTime = dtNewStartTime.AddSeconds(record.Duration);
        }

        /// <summary>
        /// Adds the routine events to the routine information of the module that already holds that routine.
        /// </summary>
        private static void UpdateInfo(RoutineEvents rEvents, string moduleName, List<RoutineInformation> routineInformation)
        {
            // Searches every RoutineInformation of the module; the last one holding a run with the
            // same routine name receives the new run, and if none does the run is dropped.
            List<RoutineInformation> rInfo = routineInformation;
            RoutineInformation gInf = null;
            foreach (RoutineInformation rInformation in rInfo)
            {
                if (rInformation.ModuleName == moduleName)
                {
                    foreach (RoutineEvents rEventse in rInformation.RoutineEvents)
                    {
                        if (rEvents.RoutineName == rEventse.RoutineName)
                        {
                            gInf = rInformation;
                        }
                    }
                }

            }
            if (gInf != null)
            {
                gInf.RoutineEvents.Add(rEvents);
            }
        }
        #region General Interface Methods

        /// <summary>
        /// Clears all shared brush events, their classifications and the pointer histories, then
        /// refreshes the program list; with no history left for Controller, comboBox3 is emptied.
        /// </summary>
        internal void ResetVFD_Data()
        {
            try
            {
                PaintAddin.brushEvents.Clear();
                PaintAddin.classifiedBrushEvents.Clear();
                PaintAddin.classifiedBrushEvents_Module.Clear();
                PaintAddin.classifiedBrushEvents_Routine.Clear();
                PaintAddin.programExStatusPerController.Clear();
               
                Update_btnModule();
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
        }

        /// <summary>
        /// Marks PaintAddin.isSimulating false and recomputes both reports for the current
        /// selection.
        /// </summary>
        internal void UpdateVFD_Data()
        {
            try
            {
                PaintAddin.isSimulating = false;

                UpdateCommandCtrolTextBox();
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
        }

        //recalculates the program and routine reports for the selected program
        private void UpdateCommandCtrolTextBox()
        {
            // The module calculation must run first: it clears the program grid and adds the row
            // that the routine calculation then writes its Air2 total into.
            try
            {
                if (comboBox3 != null && comboBox3.SelectedItem != null)
                {
                    string moduleName = comboBox3.SelectedItem.ToString();
                    
                    // The selected program item is passed as the module name; the "<No Program>"
                    // placeholder matches no module and leaves both grids cleared.
                    CalculateFluidConsumption_GunOnTimeModule(Controller, moduleName, Material);
                    CalculateFluidConsumption_GunOnTime(Controller, moduleName, Material);
                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
        }

        #endregion

        private void btnCycleTime_Click(object sender, EventArgs e)
        {
            // The new cycle time report is created and not stored here.
            new CycleTimeAnalysisReport();
        }
        
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing goes through the add-in's browser window, which owns this editor.
            PaintAddin.browserWindow.CloseAdvancePropertiesSettingEditor();
        }

        /// <summary>
        /// Opens the brush table editor for Controller as a document keyed by its short name plus
        /// "_a". If that document is already open nothing happens, so the preselection below
        /// applies only when the editor is first opened.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (Controller != null)
            {
                Station.ActiveStation.Irc5Controllers.TryGetIrc5Controller(Controller, out irc5Controller);
                // Maps the station controller back to the add-in's controller info, whose short
                // name keys the document and is passed to the editor.
                PpRsControllerInfo selectedController = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(irc5Controller);
                
                string _documentID = selectedController.ShortName + "_a";

                if (!PaintAddin.service.IsDocumentOpen(_documentID))
                {
                    BrushTable table = new BrushTable(selectedController);

                    DRAVEVIO.Robotics.RSPaintPP.Functionality.Services.IPaintDocument doc = PaintAddin.service.CreateDocumentWindow(_documentID, table, "BrushTable_" + selectedController.ShortName);
                    UIEnvironment.Windows.Add((Window)doc);
                    doc.Control.BackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.WindowBackColor);
                    PaintAddin.service.Documents.Add(doc);
                    doc.DisplayAsDirty = false;

                    PaintAddin.service.ShowWindow(_documentID);

                    if (comboBox2.SelectedItem != null)
                    {
                        // A selection such as "Table3.bt" splits into two parts and preselects
                        // "Table3". A material name without a dot, or with several dots,
                        // preselects nothing.
                        string[] strArr = comboBox2.SelectedItem.ToString().Split('.');

                        if (strArr.Length == 2)
                        {
                            table.SelectBrushTable(strArr[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every click rebuilds the list from disk, which resets the selection and so reloads the
        /// brush table through comboBox2_SelectedIndexChanged.
        /// </summary>
        private void comboBox2_Click(object sender, EventArgs e)
        {
            LoadMaterial();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnCycleTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox gbReport;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAir2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.DataGridViewTextBoxColumn cRoutineName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cGunOn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cGunOffTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAir;
        private System.Windows.Forms.DataGridViewTextBoxColumn Air2Consumption;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFluid;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Disposes the designer component container and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel: a selection group with controller, brush table and Edit button, the
        /// program selector, the one-row program grid, the routine grid, the buttons and the info
        /// label. It also wires the combo box and button events; the design-time items of comboBox1
        /// and comboBox2 are replaced by the loaders.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.gbReport = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAir2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.cRoutineName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cGunOn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cGunOffTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAir = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Air2Consumption = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFluid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCycleTime = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gbReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.gbReport);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnCycleTime);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(552, 581);
            this.panel1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(10, 502);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 28);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 34;
            this.pictureBox1.TabStop = false;
            // 
            // gbReport
            // 
            this.gbReport.Controls.Add(this.label4);
            this.gbReport.Controls.Add(this.dataGridView2);
            this.gbReport.Controls.Add(this.label2);
            this.gbReport.Controls.Add(this.dataGridView1);
            this.gbReport.Controls.Add(this.comboBox3);
            this.gbReport.Location = new System.Drawing.Point(3, 86);
            this.gbReport.Name = "gbReport";
            this.gbReport.Size = new System.Drawing.Size(540, 374);
            this.gbReport.TabIndex = 33;
            this.gbReport.TabStop = false;
            this.gbReport.Text = "Report";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 207);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(167, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Routines associated with Program";
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.cAir2,
            this.dataGridViewTextBoxColumn5});
            this.dataGridView2.Location = new System.Drawing.Point(5, 59);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.Size = new System.Drawing.Size(534, 134);
            this.dataGridView2.TabIndex = 34;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Gun On (ss.ms)";
            this.dataGridViewTextBoxColumn2.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 110;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Gun Off (ss.ms)";
            this.dataGridViewTextBoxColumn3.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 110;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Air1 (Nl)";
            this.dataGridViewTextBoxColumn4.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 130;
            // 
            // cAir2
            // 
            this.cAir2.HeaderText = "Air2 (Nl)";
            this.cAir2.Name = "cAir2";
            this.cAir2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.HeaderText = "Fluid (ml)";
            this.dataGridViewTextBoxColumn5.MaxInputLength = 5;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "Program";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cRoutineName,
            this.cGunOn,
            this.cGunOffTime,
            this.cAir,
            this.Air2Consumption,
            this.cFluid});
            this.dataGridView1.Location = new System.Drawing.Point(4, 226);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(534, 135);
            this.dataGridView1.TabIndex = 33;
            // 
            // cRoutineName
            // 
            this.cRoutineName.HeaderText = "Routine";
            this.cRoutineName.Name = "cRoutineName";
            this.cRoutineName.ReadOnly = true;
            // 
            // cGunOn
            // 
            this.cGunOn.HeaderText = "Gun On (ss.ms)";
            this.cGunOn.MaxInputLength = 5;
            this.cGunOn.Name = "cGunOn";
            this.cGunOn.ReadOnly = true;
            this.cGunOn.Visible = false;
            this.cGunOn.Width = 110;
            // 
            // cGunOffTime
            // 
            this.cGunOffTime.HeaderText = "Gun Off (ss.ms)";
            this.cGunOffTime.MaxInputLength = 5;
            this.cGunOffTime.Name = "cGunOffTime";
            this.cGunOffTime.ReadOnly = true;
            this.cGunOffTime.Visible = false;
            this.cGunOffTime.Width = 110;
            // 
            // cAir
            // 
            this.cAir.HeaderText = "Air1 (Nl)";
            this.cAir.MaxInputLength = 5;
            this.cAir.Name = "cAir";
            this.cAir.ReadOnly = true;
            this.cAir.Width = 140;
            // 
            // Air2Consumption
            // 
            this.Air2Consumption.HeaderText = "Air2 (Nl)";
            this.Air2Consumption.Name = "Air2Consumption";
            this.Air2Consumption.ReadOnly = true;
            this.Air2Consumption.Width = 140;
            // 
            // cFluid
            // 
            this.cFluid.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cFluid.HeaderText = "Fluid (ml)";
            this.cFluid.MaxInputLength = 5;
            this.cFluid.Name = "cFluid";
            this.cFluid.ReadOnly = true;
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(62, 21);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(139, 21);
            this.comboBox3.TabIndex = 32;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(56, 506);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(13, 13);
            this.label6.TabIndex = 32;
            this.label6.Text = "lll";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(466, 466);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 26;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCycleTime
            // 
            this.btnCycleTime.Location = new System.Drawing.Point(9, 468);
            this.btnCycleTime.Name = "btnCycleTime";
            this.btnCycleTime.Size = new System.Drawing.Size(112, 23);
            this.btnCycleTime.TabIndex = 25;
            this.btnCycleTime.Text = "Cycle Time Report";
            this.btnCycleTime.UseVisualStyleBackColor = true;
            this.btnCycleTime.Click += new System.EventHandler(this.btnCycleTime_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(541, 76);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.25203F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.74797F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBox2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.button1, 2, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(511, 51);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Controller";
            // 
            // comboBox2
            // 
            this.comboBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "Material1",
            "Material2"});
            this.comboBox2.Location = new System.Drawing.Point(225, 19);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(189, 21);
            this.comboBox2.TabIndex = 10;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.comboBox2.SelectionChangeCommitted += new System.EventHandler(this.comboBox2_SelectionChangeCommitted);
            this.comboBox2.Click += new System.EventHandler(this.comboBox2_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(225, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(189, 16);
            this.label3.TabIndex = 7;
            this.label3.Text = "Brush Table";
            // 
            // comboBox1
            // 
            this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "ControllerA",
            "ControllerB"});
            this.comboBox1.Location = new System.Drawing.Point(3, 19);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(216, 21);
            this.comboBox1.TabIndex = 11;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox2_SelectionChangeCommitted);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(420, 19);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "Edit";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // VirtualFluidDeviceReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "VirtualFluidDeviceReport";
            this.Size = new System.Drawing.Size(552, 581);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gbReport.ResumeLayout(false);
            this.gbReport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
