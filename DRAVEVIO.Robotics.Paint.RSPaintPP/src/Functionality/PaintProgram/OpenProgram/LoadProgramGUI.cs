/*
 * Loads a RAPID program module into the given virtual controller task, together with a brush
 * specification and an optional workpiece placement. InitializeEdit fills the brush list from the
 * *.bs files in the controller's BrushSpecification folder and the workpiece list from the
 * station's parts and groups. Browsing for a .mod file stores its full path, reads the module name
 * from its MODULE line, and then scans CONST string declarations prefixed with that name for the
 * brush, the workpiece and the workpiece pose. Apply passes these to LoadPaintLogic, moves the
 * workpiece to the parsed pose and closes the editor. Validate keeps Apply enabled only while both
 * a file and a brush are chosen.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations; 
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram.OpenProgram
{
	/// <summary>
	/// Summary description for Load Program GUI.
	/// </summary>
	public class LoadProgramGUI : DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl.SettingEditor
	{
        #region "Member Variables"

        /// <summary>
        /// Found from the task's parent controller in InitializeEdit; its BaseDirectory roots the
        /// brush folder and its ShortName forms the duplicate-program key in btnApply_Click.
        /// </summary>
        private CAPI.PpRsControllerInfo rsControllerInfo;
        private string brushSpecificationLocation;
        /// <summary>
        /// The task the program is loaded into; it must be set before InitializeEdit runs, because
        /// InitializeEdit reads its controller and makes it the station's active task.
        /// </summary>
        private LgTask currentTask;        
        private string brushSpecificationFileName= string.Empty;
        private string fileDialogName = string.Empty;
        /// <summary>
        /// Full path of the chosen .mod file, while tbProgramLoad shows only its last path segment.
        /// </summary>
        private string fileName = string.Empty;        
        /// <summary>
        /// Workpiece position read from the module's _WorkPiecePos constant, stored exactly as
        /// parsed from the file.
        /// </summary>
        private double xWCoOrdinate;
        private double yWCoOrdinate;
        private double zWCoOrdinate;
        /// <summary>
        /// Orientation is held in radians, as the component transform takes it: it is converted
        /// from degrees when parsed, so 90 in the file becomes about 1.5708 here and on the part.
        /// </summary>
        private double xWOrientation;
        private double yWOrientation;
        private double zWOrientation;
        /// <summary>
        /// Module name from the file's MODULE line; it prefixes the constant names searched for and
        /// is part of the duplicate key.
        /// </summary>
        private string moduleNameLoaded = string.Empty;
        /// <summary>
        /// Workpiece name read from the module; Apply moves a component only while the combo text
        /// still equals it, and clears it afterwards.
        /// </summary>
        private string workpiece = string.Empty;
        /// <summary>
        /// Set to true only when the workpiece named in the module is one of the listed station
        /// components.
        /// </summary>
        private bool        isWorkPiecePresent;
        /// <summary>
        /// Static so that the static CreateProgramFileFialog can reach the controller base
        /// directory; every InitializeEdit call overwrites it.
        /// </summary>
        private static      string systemLocation = string.Empty;   
        
        #endregion

        #region Constructor

        public LoadProgramGUI()
		{			
			InitializeComponent();
			if (currentTask != null)
			{
				InitializeEdit();
			}
		}

		/// <summary>
		/// The task is stored first because InitializeEdit reads it, and InitializeComponent must
		/// run before InitializeEdit because the latter fills the combo boxes it creates.
		/// </summary>
		public LoadProgramGUI( LgTask lgTask,DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl.SettingCtrl settingCtrl ) : base( settingCtrl )
		{			
			currentTask=lgTask;
			InitializeComponent();
			InitializeEdit();
			Helper.HightlightActiveProcedure();
			this.BackColor = UIHelper.GetRSBackGroundColor();
		}

        public override string Title
        {
            get
            {
                // The panel caption comes from the resource string TTL_LOAD_PROG.
                return ResManager.GetString( "TTL_LOAD_PROG" );
            }
        }

        #endregion Constructor

        #region "Private Member Functions"

        /// <summary>
        /// Intialization and Uses Designer Main Edit Panel
        /// </summary>
        private void InitializeEdit()
        {
            // The task's parent is cast to RsIrc5Controller; the lookup result is used at once, so
            // every later step depends on a match being found.
            rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo( currentTask.Task.Parent as RsIrc5Controller );
            brushSpecificationLocation = rsControllerInfo.BaseDirectory;
            systemLocation = brushSpecificationLocation;  

            this.cbWorkPieceInfo.Items.Clear();
            this.cbBrushSpecification.Items.Clear();            
            Station station = Project.ActiveProject as Station;
            // Making the task active puts the load into the controller the panel was opened for.
            station.ActiveTask = currentTask.Task;
            
            this.BackColor = UIEnvironment.VisualStyle.GetThemeColor( ThemeColor.Window );

            // A missing folder is created and the brush list then stays empty, so Validate keeps
            // Apply disabled until a .bs file exists and the list is refilled.
            if (!Directory.Exists(brushSpecificationLocation + "\\BrushSpecification"))
            {
                Directory.CreateDirectory(brushSpecificationLocation + "\\BrushSpecification");
            }
            else if (Directory.Exists(brushSpecificationLocation + "\\BrushSpecification"))
            {
                string[] brushSpecificationNamelist = Directory.GetFiles(brushSpecificationLocation + "\\BrushSpecification"
                    , "*.bs");
                foreach (string brushSpecificationName in brushSpecificationNamelist)
                {
                    if (!this.cbBrushSpecification.Items.Contains(brushSpecificationName))
                    {
                        // The display name is the text before the first dot of the last path
                        // segment, e.g. ...\BrushSpecification\Door.bs gives Door, and Door.v2.bs
                        // also gives Door.
                        string[] brushSpecificationFileNameList = brushSpecificationName.Split('\\', '/');
                        string brushSpecificationFileName = brushSpecificationFileNameList[brushSpecificationFileNameList.Length - 1].ToString();
                        string[] brushSpecificationFileName1 = brushSpecificationFileName.Split('.');
                        this.cbBrushSpecification.Enabled = true;
                        this.cbBrushSpecification.Items.Add(brushSpecificationFileName1[0].ToString());
                    }
                    // Selecting index 0 raises SelectedIndexChanged, which runs Validate.
                    if (this.cbBrushSpecification.Items.Count > 0)
                    {
                        this.cbBrushSpecification.SelectedIndex = 0;
                    }
                }
            }

            foreach (GraphicComponent gcomponent in station.GraphicComponents)
            {
                if (gcomponent is Part || gcomponent is GraphicComponentGroup)
                {
                    // These three mesh helper names are left out of the workpiece list.
                    if (gcomponent.Name != "MeshModel_BoundingBox" && gcomponent.Name != "MeshModel_ClippingCurve" && gcomponent.Name != "MeshModel_ClippingPlane")
                    {
                        this.cbWorkPieceInfo.Items.Add(gcomponent.Name.ToString());
                    }
                }
            }
            if( this.cbWorkPieceInfo.Items.Count > 0 )
            {
                this.cbWorkPieceInfo.SelectedIndex = 0;
            }
            // The read-only text box takes focus so that its KeyPress handler receives Enter and
            // Escape at once.
            this.tbProgramLoad.Focus();
            this.tbProgramLoad.SelectAll();
        }

        /// <summary>
        /// Handles the apply button event for load program and triggers program load logic only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApply_Click( object sender, System.EventArgs e )
        {
            try
            {
                // Validate both gates the click and refreshes Apply's enabled state; when it fails
                // nothing else runs, including the undo clearing.
                if (Validate())
                {
                    // Apply is disabled while loading and enabled again once a brush is known, so
                    // a second Enter or click cannot start a parallel load.
                    btnApply.Enabled = false;
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;                    
                    LoadPaintLogic loadPaintLogic = new LoadPaintLogic();
                    // Tells LoadPaintLogic to do only the program load for this panel.
                    loadPaintLogic.loadProgramOnly = true;
                    Station station = Project.ActiveProject as Station;
                    if (this.tbProgramLoad.Text != "")
                    {
                        if (cbBrushSpecification.Text != "")
                        {
                            btnApply.Enabled = true;
                            // The key joins module and controller, e.g. Prog1 on a controller with
                            // short name Ctrl1 gives "Prog1;Ctrl1", so the same module can be
                            // loaded once per controller.
                            if (!PaintAddin.htProgramAssociations.ContainsKey(moduleNameLoaded + ";" + rsControllerInfo.ShortName))
                            {
                                // Receives the full file path, the chosen brush and workpiece
                                // names, the module name and the task.
                                loadPaintLogic.ReadProgramFromMod(fileName, this.cbBrushSpecification.Text, this.cbWorkPieceInfo.Text
                                    , moduleNameLoaded, currentTask);

                                //Checking if Work Piece is Present
                                if (isWorkPiecePresent)
                                {
                                    foreach (GraphicComponent gcomponent in station.GraphicComponents)
                                    {
                                        // The component is matched by its ToString text, while the
                                        // list was filled from Name.
                                        if (gcomponent.ToString() == this.cbWorkPieceInfo.Text)
                                        {
                                            if (this.cbWorkPieceInfo.Text == workpiece)
                                            {
                                                gcomponent.Transform.X = this.xWCoOrdinate;
                                                gcomponent.Transform.Y = this.yWCoOrdinate;
                                                gcomponent.Transform.Z = this.zWCoOrdinate;
                                                gcomponent.Transform.RX = this.xWOrientation;
                                                gcomponent.Transform.RY = this.yWOrientation;
                                                gcomponent.Transform.RZ = this.zWOrientation;
                                            }
                                        }
                                    }
                                    // Clearing the name means a later Apply moves nothing unless a
                                    // file is browsed again.
                                    this.workpiece = string.Empty;
                                }

                                //Closing the Edit Window
                                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                            }
                            else
                            {
                                MessageBox.Show( "Program with the same name already exists","Load Program", MessageBoxButtons.OK ,MessageBoxIcon.Information);
                            }
                        }
                        else
                        {                            
                            MessageBox.Show("Please Select the BrushSpecification", "Load Program", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {                        
                        MessageBox.Show("Please Select the Program to Load", "Load Program", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Runs on every validated click, including the message-box branches.
                    PaintAddin.UndoStepCLear();
                }
            }
            catch (Exception ee)
            {
                PaintAddin.ErrorLog(ee);
            }
            finally
            {
                // The cursor is restored even when the load throws, since the exception is only
                // logged.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// This will populate the existing BrushSpecifications which are already defined
        /// </summary>
        /// <param name="pFileName"></param>
        /// <param name="moduleName"></param>
        private void GetBrushSpecificationFromFile(string pFileName, string moduleName)
        {
            
            try
            {
                using (StreamReader readFile = new StreamReader(pFileName))
                {
                    string line;
                    while ((line = readFile.ReadLine()) != null)
                    {
                        // Tokens are split on single spaces, so a declaration matches only if it
                        // starts with exactly one tab before CONST, and its name, := and quoted
                        // value form one space-free token.
                        string[] lineArray = line.Split(' ');
                        if (lineArray[0].ToString().ToUpper() == "\tCONST")
                        {
                            if (lineArray[1].ToString().ToLower() == "string")
                            {
                                if (lineArray[2].ToString().Contains(":="))
                                {
                                    // Example: a tab then CONST string
                                    // Prog1_BrushSpecification:="Door"; splits on '=' into
                                    // Prog1_BrushSpecification: and "Door"; and removing the
                                    // trailing colon leaves the name to compare.
                                    string[] modStringDeclaration = lineArray[2].Split('=');
                                    if (modStringDeclaration[0].Remove(modStringDeclaration[0].Length - 1, 1).ToString() == moduleName + "_BrushSpecification")
                                    {
                                        if (modStringDeclaration[1].ToString().StartsWith("\""))
                                        {
                                            if (modStringDeclaration[1].ToString().TrimEnd(';').EndsWith("\""))
                                            {
                                                // Quotes become spaces and are trimmed with the
                                                // semicolon, so "Door"; becomes Door.
                                                string cellVariable = modStringDeclaration[1].Replace('"', ' ').ToString();
                                                cellVariable = cellVariable.TrimEnd(' ', ';');
                                                cellVariable = cellVariable.TrimStart(' ');
                                                // The brush is only selected when a .bs file of that
                                                // name is listed; otherwise the current selection
                                                // stays.
                                                if (cbBrushSpecification.Items.Contains(cellVariable))
                                                {
                                                    this.cbBrushSpecification.Text = cellVariable;
                                                }
                                            }
                                        }
                                    }
                                    if (modStringDeclaration[0].Remove(modStringDeclaration[0].Length - 1, 1).ToString() == moduleName + "_WorkPiece")
                                    {
                                        if (modStringDeclaration[1].ToString().StartsWith("\""))
                                        {
                                            if (modStringDeclaration[1].ToString().TrimEnd(';').EndsWith("\""))
                                            {
                                                this.workpiece = modStringDeclaration[1].Replace('"', ' ').ToString();
                                                this.workpiece = workpiece.TrimEnd(' ', ';');
                                                this.workpiece = workpiece.TrimStart(' ');
                                                if (cbWorkPieceInfo.Items.Contains(workpiece))
                                                {
                                                    // Setting the text selects the matching item; Apply
                                                    // later relies on the combo text still equalling
                                                    // workpiece.
                                                    this.cbWorkPieceInfo.Text = workpiece;
                                                    isWorkPiecePresent = true;
                                                }
                                            }
                                        }
                                    }
                                    if (modStringDeclaration[0].Remove(modStringDeclaration[0].Length - 1, 1).ToString() == moduleName + "_WorkPiecePos")
                                    {
                                        if (modStringDeclaration[1].ToString().StartsWith("\""))
                                        {
                                            if (modStringDeclaration[1].ToString().TrimEnd(';').EndsWith("\""))
                                            {
                                                string cellVariable = modStringDeclaration[1].Replace('"', ' ').ToString();
                                                cellVariable = cellVariable.TrimEnd(' ', ';');
                                                cellVariable = cellVariable.TrimStart(' ');
                                                // Example value [100,200,300],[0,0,90] splits on
                                                // commas into six parts; brackets are trimmed from
                                                // the first, third, fourth and sixth, giving x=100,
                                                // y=200, z=300 and rotations 0, 0 and 90 degrees.
                                                string[] xyzWCoOrdinateArray = cellVariable.Split(',');
                                                this.xWCoOrdinate = Convert.ToDouble(xyzWCoOrdinateArray[0].TrimStart('['), CultureInfo.InvariantCulture);
                                                this.yWCoOrdinate = Convert.ToDouble(xyzWCoOrdinateArray[1].ToString(), CultureInfo.InvariantCulture);
                                                this.zWCoOrdinate = Convert.ToDouble(xyzWCoOrdinateArray[2].TrimEnd(']').ToString(), CultureInfo.InvariantCulture);
                                                this.xWOrientation = DRAVEVIO.Robotics.Math.Globals.DegToRad(Convert.ToDouble(xyzWCoOrdinateArray[3].Trim('['), CultureInfo.InvariantCulture));
                                                this.yWOrientation = DRAVEVIO.Robotics.Math.Globals.DegToRad(Convert.ToDouble(xyzWCoOrdinateArray[4].ToString(), CultureInfo.InvariantCulture));
                                                this.zWOrientation = DRAVEVIO.Robotics.Math.Globals.DegToRad(Convert.ToDouble(xyzWCoOrdinateArray[5].Trim(']'), CultureInfo.InvariantCulture));
                                            }
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // A read or parse failure is only logged, so the form keeps whatever was set
                // before the failure.
                PaintAddin.ErrorLog(ee);
            }
            
        }

        /// <summary>
        /// Populate the Module Name for Editable
        /// </summary>
        /// <param name="pFileName"></param>
        /// <returns></returns>
        private string GetModuleNameFromFile(string pFileName)
        {
            // Empty is returned when no MODULE line is found or reading fails.
            string moduleName = string.Empty;
            try
            {
                using (StreamReader readFile = new StreamReader(pFileName))
                {
                    string line;
                    while ((line = readFile.ReadLine()) != null)
                    {
                        string[] lineArray = line.Split(' ');
                        // The first line whose first token is MODULE in any case, with or without
                        // one leading tab, wins; e.g. MODULE Prog1 gives Prog1.
                        if (lineArray[0].ToString().ToUpper() == "MODULE")
                        {
                            moduleName = lineArray[1].ToString();
                            break;
                        }
                        else if (lineArray[0].ToString().ToUpper() == "\tMODULE")
                        {
                            moduleName = lineArray[1].ToString();
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                           // A line holding only the keyword throws on the second token and is
                           // logged here, leaving the name empty.
                           PaintAddin.ErrorLog(ee);
            }
            return moduleName;
         }

        /// <summary>
        /// Closes the Load Program Gui
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
        }

        /// <summary>
        /// Creates a file dialog using a suitable extension
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="defaultExtension"></param>
        /// <param name="acceptDirectory"></param>
        /// <param name="saveDialog"></param>
        /// <returns></returns>
        private static ShellFileDialog CreateProgramFileFialog(string filter, string defaultExtension
            , bool acceptDirectory, bool saveDialog)
        {
            ShellFileDialog useDialog = null;
            // The save branch is the only other case; both dialog types share the setup below.
            if (!saveDialog)
            {
                useDialog = new ShellOpenFileDialog();
            }
            else
            {   // must be save
                useDialog = new ShellSaveFileDialog();
            }

            Options.GetValue("RobotStudio", "LastUsedPath.Program");
            
            // The controller's HOME\programs folder is preferred as start folder and first
            // shortcut; otherwise the user RAPID directory is used.
            if (Directory.Exists(systemLocation + "\\HOME\\programs"))
            {
                useDialog.InitialDirectory = systemLocation + "\\HOME\\programs";
                useDialog.SetPlaces( 
                     systemLocation + "\\HOME\\programs",
                     AppConfiguration.UserProjectDirectory,
                     Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                     Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                     Environment.GetFolderPath(Environment.SpecialFolder.MyComputer)
                );
            }
            else
            {
                useDialog.InitialDirectory = AppConfiguration.UserRAPIDDirectory;                
                useDialog.SetPlaces(                    
                     AppConfiguration.UserRAPIDDirectory,
                     AppConfiguration.UserProjectDirectory,
                     Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                     Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                     Environment.GetFolderPath(Environment.SpecialFolder.MyComputer)
                );
            }
            // A null extension, as passed by the browse button, leaves no default extension to
            // append.
            useDialog.DefaultExt = defaultExtension;
            useDialog.SetFilter(filter);
            return useDialog;
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Refills the whole list box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbWorkPieceInfo_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The list is rebuilt from the station on every click, so components added since
                // the panel opened appear; reselecting index 0 replaces a workpiece chosen from
                // the module.
                this.cbWorkPieceInfo.Items.Clear();
                Station station = Project.ActiveProject as Station;
                foreach (GraphicComponent gcomponent in station.GraphicComponents)
                {
                    if (gcomponent is Part || gcomponent is GraphicComponentGroup)
                    {
                        if (gcomponent.Name != "MeshModel_BoundingBox" && gcomponent.Name != "MeshModel_ClippingCurve" && gcomponent.Name != "MeshModel_ClippingPlane")
                        {
                            this.cbWorkPieceInfo.Items.Add(gcomponent.Name);
                        }
                    }
                }
                if (this.cbWorkPieceInfo.Items.Count > 0)
                {
                    this.cbWorkPieceInfo.SelectedIndex = 0;
                }
            }
            catch (Exception ee)
            {
                           PaintAddin.ErrorLog(ee);
            }
        }

        /// <summary>
        /// Refills the whole list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbBrushSpecification_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.cbBrushSpecification.Items.Clear();
                // If the BrushSpecification folder has been removed since the panel opened,
                // GetFiles throws and the error is only logged, leaving the list empty.
                string brushSpecificationLocation = rsControllerInfo.BaseDirectory;
                string[] brushSpecificationNamelist = Directory.GetFiles(brushSpecificationLocation + "\\BrushSpecification"
                    , "*.bs");
                foreach (string brushSpecificationName in brushSpecificationNamelist)
                {
                    if (!this.cbBrushSpecification.Items.Contains(brushSpecificationName))
                    {
                        string[] brushSpecificationFileNameList = brushSpecificationName.Split('\\', '/');
                        string brushSpecificationFileName = brushSpecificationFileNameList[brushSpecificationFileNameList.Length - 1].ToString();
                        string[] brushSpecificationFileName1 = brushSpecificationFileName.Split('.');
                        this.cbBrushSpecification.Items.Add(brushSpecificationFileName1[0].ToString());
                    }
                }
                // Reselecting index 0 replaces any brush chosen from the module file.
                if (this.cbBrushSpecification.Items.Count > 0)
                {
                    this.cbBrushSpecification.SelectedIndex = 0;
                }
            }
            catch (Exception ee)
            {
                           PaintAddin.ErrorLog(ee);
            }
        }

        /// <summary>
        /// Browse for Load Program
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click_1(object sender, System.EventArgs e)
        {
            ShellFileDialog useDialog = null;
            // An open dialog with no default extension, started in the controller's program folder
            // when it exists.
            useDialog = CreateProgramFileFialog(ResManager.GetString("OPEN_PROGRAM_FILES_FILTER"), null, false, false);
            if (useDialog.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Only .mod files are read; any other choice leaves the earlier file, module name
                // and text unchanged.
                if (useDialog.FileName.ToLower().EndsWith(".mod"))
                {
                    string[] fileNameList1 = useDialog.FileName.Split('\\', '/');
                    this.tbProgramLoad.Text = fileNameList1[fileNameList1.Length - 1].ToString();
                    this.fileName = useDialog.FileName;
                    this.workpiece = string.Empty;
                    this.isWorkPiecePresent = false;
                    // The module name must be read first, because the constant search matches
                    // names prefixed by it.
                    this.moduleNameLoaded = GetModuleNameFromFile( fileName );                    
                    GetBrushSpecificationFromFile(fileName, moduleNameLoaded);
                }
            }
            // Runs even when the dialog is cancelled, so Apply reflects the current selections.
            Validate();
        }

        /// <summary>
        /// This will validate the existence program file and brush specification selection and enable the Apply button
        /// </summary>
        /// <returns></returns>
        private bool Validate()
        {               
            // Requires a shown file name and a selected brush item; the workpiece is not checked.
            if( tbProgramLoad.Text != "" && cbBrushSpecification.SelectedItem != null )
            {
                btnApply.Enabled = true;
                return true;
            }
            btnApply.Enabled = false;
            return false;          
        }

        #endregion

        #region Storing Brush Specification

        private void cbWorkPieceInfo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Changing either combo selection re-evaluates whether Apply can be enabled.
            Validate();
        }
        private void cbBrushSpecification_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Validate();
        }

        #endregion Storing Brush specification

        #region KeyPress Event Handling

        private void tbProgramLoad_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            SpecifyBrushSpecification_KeyPress(sender, e);
            // Marking every key handled keeps typed characters out of the read-only text box after
            // Enter or Escape has been handled.
            e.Handled = true;
        }

        private void cbWorkPieceInfo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            SpecifyBrushSpecification_KeyPress(sender,  e);
        }

        /// <summary>
        /// This handles keypress event for Return and Escape for this dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpecifyBrushSpecification_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the same path as the Apply button, including its Validate check.
            if (e.KeyChar == '\r')  // carriage return
            {
                this.btnApply_Click(sender,e);
            }
            else if (e.KeyChar == 27)   // escape
            {
                // Key code 27 closes the panel in the same way as the Close button.
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
        }

        private void cbBrushSpecification_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            SpecifyBrushSpecification_KeyPress(sender, e);
        }

        #endregion Key Press Event Handling
        #region IDisposible Code GENERATED BY MICROSOFT

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    // Releases the designer container's components before the base control
                    // disposes itself.
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region  Warning Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.ComboBox cbBrushSpecification;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Hidden at design time and placed at the same spot as the brush list, so its item and
        /// selection are set only by InitializeEdit and the module file.
        /// </summary>
        private System.Windows.Forms.ComboBox cbWorkPieceInfo;
        /// <summary>
        /// The "..." button next to the file name that opens the program browse dialog.
        /// </summary>
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Read-only, so the file name can only be set through the browse dialog.
        /// </summary>
        private System.Windows.Forms.TextBox tbProgramLoad;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.cbBrushSpecification = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.tbProgramLoad = new System.Windows.Forms.TextBox();
            this.cbWorkPieceInfo = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Location = new System.Drawing.Point(84, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.Location = new System.Drawing.Point(3, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 4;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // cbBrushSpecification
            // 
            this.cbBrushSpecification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
            this.cbBrushSpecification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBrushSpecification.FormattingEnabled = true;
            this.cbBrushSpecification.Location = new System.Drawing.Point(8, 68);
            this.cbBrushSpecification.Name = "cbBrushSpecification";
            this.cbBrushSpecification.Size = new System.Drawing.Size(160, 21);
            this.cbBrushSpecification.TabIndex = 3;
            this.cbBrushSpecification.SelectedIndexChanged += new System.EventHandler(this.cbBrushSpecification_SelectedIndexChanged);
            this.cbBrushSpecification.Click += new System.EventHandler(this.cbBrushSpecification_Click);
            this.cbBrushSpecification.KeyPress += new KeyPressEventHandler(cbBrushSpecification_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Brush Specification";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "WorkPiece";
            this.label2.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Program Name";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnApply, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 105);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(159, 32);
            this.tableLayoutPanel1.TabIndex = 16;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.tbProgramLoad);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.cbWorkPieceInfo);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cbBrushSpecification);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(176, 150);
            this.panel1.TabIndex = 18;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(145, 24);
            this.button1.MaximumSize = new System.Drawing.Size(24, 22);
            this.button1.MinimumSize = new System.Drawing.Size(24, 22);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 22);
            this.button1.TabIndex = 1;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // tbProgramLoad
            // 
            this.tbProgramLoad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
            this.tbProgramLoad.BackColor = System.Drawing.Color.White;
            this.tbProgramLoad.Location = new System.Drawing.Point(8, 25);
            this.tbProgramLoad.Name = "tbProgramLoad";
            this.tbProgramLoad.ReadOnly = true;
            this.tbProgramLoad.Size = new System.Drawing.Size(131, 20);
            this.tbProgramLoad.TabIndex = 0;
            this.tbProgramLoad.KeyPress += new KeyPressEventHandler(tbProgramLoad_KeyPress);
            // 
            // cbWorkPieceInfo
            // 
            this.cbWorkPieceInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
            this.cbWorkPieceInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkPieceInfo.FormattingEnabled = true;
            this.cbWorkPieceInfo.Location = new System.Drawing.Point(8, 69);
            this.cbWorkPieceInfo.Name = "cbWorkPieceInfo";
            this.cbWorkPieceInfo.Size = new System.Drawing.Size(161, 21);
            this.cbWorkPieceInfo.TabIndex = 2;
            this.cbWorkPieceInfo.Visible = false;
            this.cbWorkPieceInfo.SelectedIndexChanged += new System.EventHandler(this.cbWorkPieceInfo_SelectedIndexChanged);
            this.cbWorkPieceInfo.Click += new System.EventHandler(this.cbWorkPieceInfo_Click);
            this.cbWorkPieceInfo.KeyPress += new KeyPressEventHandler(cbWorkPieceInfo_KeyPress);
            // 
            // LoadProgramGUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(176, 150);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(136, 150);
            this.Name = "LoadProgramGUI";
            this.Size = new System.Drawing.Size(176, 150);
            this.KeyPress += new KeyPressEventHandler(SpecifyBrushSpecification_KeyPress);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
		
	}
}
