/*
 * Manages a paint controller's brush tables, which are numbered TableN.bt files in the
 * controller's IPS\A1Brush folder, through a list of table numbers and an editing grid.
 * Construction loads the file list, strips the spray-specification, calculation and visualization
 * controls, and selects the first table or resets the grid. Save and New keep three things in
 * step: the list box, the files, and an XML copy of the table mapping stored as a station
 * attribute. Licence checks gate the persistence, speed and calculate steps. The expiry date
 * fetched from the licence service is kept in a string that every instance shares.
 * Selection-change handlers are detached while the code changes the list or combos itself, so
 * those changes do not count as user edits.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using System.Diagnostics;
using System.Drawing.Imaging;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;
using System.Windows.Forms.TreeListView;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator
{ 
    /// <summary>
    /// Brush table user control.
    /// </summary>
    public partial class BrushTable : UserControl
    {
        #region Parameters/Declaration/Definition

        /// <summary>
        /// The Brush Table Control.
        /// </summary>
        public DataGridView TableControl
        {
            get { return dgvBrushTable; }
        }

        /// <summary>
        /// The applicator dropdown.
        /// </summary>
        public ComboBox CBApplicator
        {
            get { return cbApplicator; }
        }

        /// <summary>
        /// The paint dropdown.
        /// </summary>
        public ComboBox CBPaint
        {
            get { return cbPaint; }
        }

        /// <summary>
        /// The brush specification dropdown.
        /// </summary>
        public ComboBox CBBrushSpecification
        {
            get { return cbBrushSpecification; }
        }

        /// <summary>
        /// Gets the number of columns in brush table
        /// </summary>
        public int NoOfColumn
        {
            get
            {
                // The column count is held as text, so an empty string means no count was chosen
                // and reads as 0.
                if (columnNo_NewFile != string.Empty)
                {
                    return Convert.ToInt32(columnNo_NewFile);
                }
                return 0;
            }
            set
            {
                // Values outside 4 to 6 are ignored, so setting 3 or 7 leaves the earlier count
                // unchanged.
                if (value >= 4 && value <= 6)
                {
                    columnNo_NewFile = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets controller's information.
        /// </summary>
        public PpRsControllerInfo ControllerInformation
        {
            get { return controllerInfo; }
        }

        /// <summary>
        /// The Virtual Applicator client
        /// </summary>
        private VAClientImpl vaClient;

        /// <summary>
        /// Default save name, kept as an empty string until a table is chosen.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// Passed to the licence check as its version argument.
        /// </summary>
        private const string cLicenseVersionNumber = "2008";
        private PpRsControllerInfo controllerInfo;
        /// <summary>
        /// The active project cast to a station; AddPersistance writes the serialized table mapping
        /// onto its attributes.
        /// </summary>
        private Station stn;

        //This object is used for comparing speed strings while sorting.
        private IComparer iCompSpeed = new AlphanumericComparator();

        /// <summary>
        /// Brush Table default browse folder
        /// </summary>
        public string defaultBrowseFolder = string.Empty;

        ArrayList arrSpeeds;
        /// <summary>
        /// Applicator names returned by the client, fetched once and then reused by LoadApplicator.
        /// </summary>
        Hashtable htApplicator = null;
        object prevSelecetedBT = null;
        /// <summary>
        /// Placeholder entry in the list box for a calculated table that has no file number yet;
        /// SortBTList always keeps it at the top.
        /// </summary>
        object unsavedBT = "New Brush Table";

        string ctrlName = string.Empty;

        /// <summary>
        /// Paint groups from the client; LoadPaint refetches them whenever this table is empty.
        /// </summary>
        Hashtable htPaintGroup = new Hashtable();

        /// <summary>
        /// Brush table license.
        /// </summary>
        public enum VAlicense
        {
	        /// <summary>
            /// Valid brush table license.
            /// </summary>
            Valid = 0,     /* Has license */

            /// <summary>
            /// Invalid brush table license.
            /// </summary>
            Invalid = 1 /* No license */     
            , NoLicense = 2, Purchased = 3, Premium = 4
        }

        /// <summary>
        /// Brush table license status.
        /// </summary>
        public VAlicense LicenseState;

        bool isProtectEnabled;
      
        /// <summary>
        /// Backing text for NoOfColumn, stored as a string so that empty can mean no count set.
        /// </summary>
        private string columnNo_NewFile = string.Empty;
        /// <summary>
        /// Data read back from the table file after a save.
        /// </summary>
        private DataSet setBTFile = new DataSet();
        /// <summary>
        /// After a save this field refers to the same DataSet object as setBTFile, not to a copy.
        /// </summary>
        private DataSet newCalculate = new DataSet();

        private DataSet rowCompareSprayPattern = new DataSet();

        private bool _LicenseInfoDisplayed = false;
        private static string _ExpirationDate = string.Empty;

        internal DataGridView.HitTestInfo hitTestInfo;

        private IContainer components;
        private Panel pBrushTable;
        private DataGridView dgvBrushTable;
        private Button btnClose;
        private Button bNew;
        private TableLayoutPanel tlpSpecificationControls;
        private Label lblPaint;
        private ComboBox cbApplicator;
        private Label lblBrushSpecification;
        private ComboBox cbBrushSpecification;
        private Label lblApplicator;
        private ComboBox cbPaint;
        private ContextMenuStrip cmsBrushTable;
        private ToolStripMenuItem deleteMenu;
        private Button btnCalculate;
        private TableLayoutPanel tlpCalculate;
        private PictureBox pbVALogo;
        private Button btnDelete;
        private GroupBox gbBrushTableData;
        private GroupBox gbBrushTable;
        private Button btnSave;
        private ListBox lbBrushTable;
        private GroupBox grbSprayPattern;
        private Button btnPrevious;
        private TableLayoutPanel tblPanelButtons;
        private TableLayoutPanel tableLayoutPanel2;
        private GroupBox grbProtect;
        private CheckBox chBoxProtect;
        private GroupBox grbButtons;
        private SprayPatternControl.SprayPatternVisualization sprayPatternVisualization1;
        private Button btnRefresh;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel1;
        #endregion
        
        #region New BrushTable Code
        private BrushTable()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Initializes a new instance of the BrushTable class.
        /// </summary>
        /// <param name="controllerInfo">The rsController information.</param>
        public BrushTable(PpRsControllerInfo controllerInfo)
        {
            try
            {
                // Null when the active project is not a station.
                stn = Project.ActiveProject as Station;
                
                this.controllerInfo = controllerInfo;
                // The short name identifies this controller's system entry in the persisted
                // mapping.
                this.ctrlName = this.controllerInfo.ShortName;

                // The list, new-table numbering and persistence all work in this folder;
                // AddPersistance compares its folder argument against this exact string.
                defaultBrowseFolder = ControllerInformation.BaseDirectory + "\\IPS\\A1Brush";

               
                InitializeComponent();
                // Handlers are detached so that InitializeEdit's changes to these controls fire no
                // selection events. They are re-attached right after it.
                cbPaint.SelectedIndexChanged -= new EventHandler(cbPaint_SelectedIndexChanged);
                cbApplicator.SelectedIndexChanged -= new EventHandler(cbApplicator_SelectedIndexChanged);
                cbBrushSpecification.SelectedIndexChanged -= new EventHandler(cbBrushSpecification_SelectedIndexChanged);
                lbBrushTable.SelectedIndexChanged -= new EventHandler(lbBrushTable_SelectedIndexChanged);
               
                
                InitializeEdit();
                cbPaint.SelectedIndexChanged += new EventHandler(cbPaint_SelectedIndexChanged);
                cbApplicator.SelectedIndexChanged += new EventHandler(cbApplicator_SelectedIndexChanged);
                cbBrushSpecification.SelectedIndexChanged += new EventHandler(cbBrushSpecification_SelectedIndexChanged);
                lbBrushTable.SelectedIndexChanged += new EventHandler(lbBrushTable_SelectedIndexChanged);
                UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
                // Loaded only after the handlers are re-attached, so selecting the first table
                // here runs the normal list-selection handler.
                LoadAndSelectEmptyBrushTable(defaultBrowseFolder);
                btnSave.Enabled = false;
                this.Text = this.controllerInfo.ShortName;
                
                // Puts the table numbers in numeric order while keeping the current selection.
                SortBTList();
                lbBrushTable.Select();
                btnPrevious.Enabled = false;
                this.BackColor = UIHelper.GetRSBackGroundColor();
            }
            catch (Exception)
            {
                // Any failure during construction releases the licence feature named here and
                // clears the shared expiry string.
                LicenseRelease("Virtual_Applicator");
            }
        }

        void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Acquires the named feature as a transient licence. On the first call of this instance,
        /// if that call succeeds, it also reads the expiry date. The flag is set after the first
        /// call whether it succeeds or not, so the expiry is read at most once per control. Any
        /// exception is logged and counts as no licence.
        /// </summary>
        bool pvLicenseValid(string Feature, string Version, bool Keep)
        {
            DRAVEVIO.Robotics.RobotStudio.LicenseInformation li = new DRAVEVIO.Robotics.RobotStudio.LicenseInformation();

            try
            {
                bool valid;


                valid = DRAVEVIO.Robotics.RobotStudio.LicenseValidator.AcquireLicense(Feature, DRAVEVIO.Robotics.RobotStudio.LicenseHoldType.Transient);
                if (valid)
                {
                    if (false == _LicenseInfoDisplayed)
                    {
                        DRAVEVIO.Robotics.RobotStudio.LicenseValidator.GetLicenseInformation(Feature, ref li);
                        // Stored in short date form, since this string is shown as-is by
                        // GetLicenseValidDate.
                        _ExpirationDate = li.ExpirationDate.ToShortDateString();
                    }

                }
                _LicenseInfoDisplayed = true;
                return valid;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Static because it runs from the constructor's failure path. It clears the shared expiry
        /// string so no stale date is reported afterwards.
        /// </summary>
        private static void LicenseRelease(string Feature)
        {
            try
            {
                DRAVEVIO.Robotics.RobotStudio.LicenseValidator.ReleaseLicense(Feature);
                _ExpirationDate = string.Empty;
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);

            }
        }
        /// <summary>
        /// Check for license return the expiration date.
        /// </summary>
        /// <returns></returns>
        public string GetLicenseValidDate()
        {

            // On failure the shared string is overwritten with the no-licence text, so later reads
            // also return that text until a check succeeds again.
            if (!pvLicenseValid("Virtual Applicator", cLicenseVersionNumber, false))
            {
                _ExpirationDate = "No License found";
                return _ExpirationDate;
            }
            else
            {
                return _ExpirationDate;
            }


        }
        /// <summary>
        /// Initializes the features of the dialog box.
        /// </summary>
        private void InitializeEdit()
        {

            try
            {
                // Gates every licensed branch in this control: saving the index file, persistence,
                // the TCP speed load and the calculate button.
                LicenseState = VAlicense.Invalid;

                {
                    // Removes the specification combos, calculate button, logo, spray-pattern
                    // view, protect box, previous and refresh buttons and their layout panels from
                    // the form.
                    lblApplicator.Dispose();
                    lblBrushSpecification.Dispose();
                    lblPaint.Dispose();
                    cbApplicator.Dispose();
                    cbBrushSpecification.Dispose();
                    cbPaint.Dispose();
                    tlpSpecificationControls.Dispose();
                    btnCalculate.Dispose();
                    pbVALogo.Dispose();
                    sprayPatternVisualization1.Dispose();
                    grbSprayPattern.Dispose();
                    grbProtect.Dispose();
                    btnPrevious.Dispose();
                    tableLayoutPanel2.Dispose();
                    // With the specification controls gone, the grid is moved to the top-left
                    // corner of its group box.
                    dgvBrushTable.Location = new System.Drawing.Point(12, 19);
                    btnRefresh.Dispose();
                    tableLayoutPanel3.Dispose();
                    panel1.Dispose();
                    tableLayoutPanel1.Dispose();
                    // The data group is widened by 419 pixels to take the space freed by the
                    // disposed controls.
                    gbBrushTableData.Size = new System.Drawing.Size(gbBrushTableData.Width + 419, gbBrushTableData.Height);
                    // The grid and the list are fitted to their group boxes, leaving 30 pixels for
                    // the group caption and border.
                    dgvBrushTable.Size = new System.Drawing.Size(dgvBrushTable.Width, gbBrushTableData.Height - 30);
                    lbBrushTable.Size = new System.Drawing.Size(lbBrushTable.Width, gbBrushTable.Height - 30);
                    
                }
            }

            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);

            }

            finally
            {
                // Runs even if disposing fails, so the control never starts with Save enabled.
                btnSave.Enabled = false;

            }

        }

        /// <summary>
        /// Makes the given station mapping the shared one. It then points the active controller at
        /// the system entry whose name equals the controller's short name. If several entries
        /// match, the last one wins. If none match, the controller's current entry is left as it
        /// was. A null argument changes nothing.
        /// </summary>
        private static void LoadBTStationandBTSystem(BrushTableStation btStationObj)
        {
            if (btStationObj != null)
            {
                PaintAddin.BTStationObj = btStationObj;

                foreach (BrushTableSystem brushTableSystemObj in btStationObj.BrushTableSystemCollection)
                {
                    string systemName = brushTableSystemObj.SystemName;
                    if (systemName == PaintAddin.RsControllerInformation.ShortName)
                    {
                        PaintAddin.RsControllerInformation.SystemBrushTable = brushTableSystemObj;

                    }
                }
            }
        }
        
        /// <summary>
        /// Load paint information.
        /// </summary>
        void LoadPaint()
        {
            try
            {
                // The none item always sits at index 0, so selecting index 0 below means no paint.
                cbPaint.Items.Clear();
                cbPaint.Items.Add(ResManager.GetString("ITEMNONEVALUE"));

                if (htPaintGroup.Count == 0)
                {
                    // A local client is created here; the vaClient field is not set.
                    VAClientImpl vaClient = new VAClientImpl();
                    htPaintGroup = vaClient.GetPaintGroups();
                }
                PaintSpecifications paintSpecificationObj = PaintAddin.paintSpecificationObj;
                foreach (PaintSpecification paintSpecificationInfo in paintSpecificationObj.ListPaintSpecification)
                {
                    // A repeated paint name gets its number appended. For example, two
                    // specifications named Red with numbers 3 and 7 give the items Red and Red_7.
                    if (!cbPaint.Items.Contains(paintSpecificationInfo.PaintName))
                    {
                        cbPaint.Items.Add(paintSpecificationInfo.PaintName);
                    }
                    else
                    {
                        //for handling same paint with different number

                        cbPaint.Items.Add(paintSpecificationInfo.PaintName + "_" + paintSpecificationInfo.PaintNumber);
                    }
                }

                if (cbPaint.Items.Count > 0)
                {
                    cbPaint.SelectedIndex = 0;
                }

            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }

        }

        /// <summary>
        /// Load Applicator information.
        /// </summary>
        void LoadApplicator()
        {
            try
            {
                // The client and the applicator table are each created only once, on first use,
                // and kept in fields.
                if (htApplicator == null)
                {
                    if (vaClient == null)
                    {
                        vaClient = new VAClientImpl();
                    }

                    htApplicator = vaClient.GetApplicators();

                }
 
                cbApplicator.Items.Clear();
                if (!cbApplicator.Items.Contains(ResManager.GetString("ITEMNONEVALUE")))
                {
                    cbApplicator.Items.Add(ResManager.GetString("ITEMNONEVALUE"));
                }
                // The keys of the applicator table become the combo items after the none item.
                foreach (string applicatorName in htApplicator.Keys)
                {
                    if (!cbApplicator.Items.Contains(applicatorName))
                    {
                        cbApplicator.Items.Add(applicatorName);
                    }
                }
                if (cbApplicator.Items.Count > 0)
                {
                    cbApplicator.SelectedIndex = 0;
                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
           
        }

        /// <summary>
        /// Load Brush Specification information.
        /// </summary>
        void LoadBrushSpecification()
        {

            try
            {
                string strBaseDirectory = ControllerInformation.BaseDirectory;

                // If the BrushSpecification folder is missing, the combo is left exactly as it
                // was.
                if (Directory.Exists(strBaseDirectory + @"\BrushSpecification"))
                {
                    string[] strBSFileNameList = Directory
                       .GetFiles(strBaseDirectory + @"\BrushSpecification", "*.bs");

                    // Remembered before clearing so the user's choice survives a reload when that
                    // file still exists.
                    object selectedBrushSpecification = cbBrushSpecification.SelectedItem;

                    cbBrushSpecification.Items.Clear();
                    if (!cbBrushSpecification.Items.Contains(ResManager.GetString("ITEMNONEVALUE")))
                    {
                        cbBrushSpecification.Items.Add(ResManager.GetString("ITEMNONEVALUE"));
                    }
                    foreach (string fileName in strBSFileNameList)
                    {

                        // The short name is the last path segment with ".bs" removed. For example,
                        // C:\base\BrushSpecification\Wide.bs gives Wide.
                        string[] tempfileName = fileName.Split('\\');
                        string fileShortName = tempfileName[fileName.Split('\\').Length - 1];
                        fileShortName = fileShortName.Replace(".bs", "");
                        if (!cbBrushSpecification.Items.Contains(fileShortName))
                        {
                            cbBrushSpecification.Items.Add(fileShortName);
                        }
                    }

                    // Falls back to index 0, the none item, when the earlier choice is gone or
                    // nothing was selected.
                    if (selectedBrushSpecification != null && cbBrushSpecification.Items.Contains(selectedBrushSpecification))
                    {
                        cbBrushSpecification.SelectedItem = selectedBrushSpecification;
                    }
                    else if (cbBrushSpecification.Items.Count > 0)
                    {
                        cbBrushSpecification.SelectedIndex = 0;

                    }

                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
         }



        /// <summary>
        /// Selects the none item at index 0. Nothing happens if the combo has no items.
        /// </summary>
        void SelectDefaultBrushSpecification()
        {
            if (cbBrushSpecification != null && cbBrushSpecification.Items.Count > 0)
            {
                cbBrushSpecification.SelectedIndex = 0;
            }

        }

        #endregion

        #region New BrushTable Events

        private void bNew_Click(object sender, EventArgs e)
        {
            try
            {

                 
                    DialogResult dialogueResult;
                    // Save is enabled only while edits are unsaved, so the user is asked before
                    // the grid is replaced by a new table.
                    if(btnSave.Enabled)
                    {
                        dialogueResult = MessageBox.Show("Do you want to save the brush table?", "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                        if (dialogueResult == DialogResult.Yes)
                        {
                            this.btnSave_Click(sender, e);
                        }
                        else if (dialogueResult == DialogResult.No)
                        {
                            // Answering No drops the unsaved placeholder entry if it is the
                            // selected one.
                            if (lbBrushTable.SelectedItem != null && lbBrushTable.SelectedItem == unsavedBT)
                            {
                                lbBrushTable.Items.Remove(unsavedBT);
                            }
                            btnSave.Enabled = true;
                        }
                   }

                    NewBrushTable newBrushTableForm = new NewBrushTable(this);
                    newBrushTableForm.ShowDialog();

                    // The dialog supplies the number. For example, 12 gives the file name Table12,
                    // and the list shows the entry 12.
                    if (newBrushTableForm.Result == NewBrushTable.NewTableResult.OK)
                    {

                        string tableName = "Table" + newBrushTableForm.TableNumber;
                        NewBT(defaultBrowseFolder, tableName);
                        int selectedTableNumber = newBrushTableForm.TableNumber;
                        // Disabled because NewBT has just written the file, so nothing is pending.
                        btnSave.Enabled = false;
                        if (!lbBrushTable.Items.Contains(selectedTableNumber.ToString()))
                        {
                            lbBrushTable.Items.Add(selectedTableNumber.ToString());
                        }
                        // Selecting the number fires the list-selection handler. SortBTList then
                        // reorders the list and keeps this selection.
                        lbBrushTable.SelectedItem = selectedTableNumber.ToString();
                        btnDelete.Enabled = true;
                        SortBTList();
                        btnPrevious.Text = "Last Saved Process Parameters";
                        btnPrevious.Enabled = false;
                        

                    }
                    else
                    {
                        btnSave.Enabled = false;

                        // After a cancel, the first table is reselected if nothing is selected, so
                        // the grid is not left without a table.
                        if (lbBrushTable.SelectedIndex == -1 && lbBrushTable.Items.Count > 0)
                        {
                            lbBrushTable.SelectedIndex = 0;
                        }

                    }

                    if (LicenseState == VAlicense.Valid)
                    {
                        // Calculating needs both an applicator and a paint, so the button is
                        // turned off while either combo shows the none item.
                        if ((cbApplicator.SelectedItem != null && cbApplicator.SelectedItem.ToString() == ResManager.GetString("ITEMNONEVALUE")) ||
                            (cbPaint.SelectedItem != null && cbPaint.SelectedItem.ToString() == ResManager.GetString("ITEMNONEVALUE")))
                        {
                            btnCalculate.Enabled = false;
                        }
                    }

            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
        }

        /// <summary>
        /// For sorting the Brush Table numbers.
        /// </summary>
        private void SortBTList()
        {
            // Detached while the list is rebuilt, because clearing and refilling the list would
            // otherwise fire a selection change for every step.
            this.lbBrushTable.SelectedIndexChanged -= new System.EventHandler(this.lbBrushTable_SelectedIndexChanged);
            try
            {
                // Nothing is sorted when no item is selected, because the selection is restored by
                // its text afterwards.
                if (lbBrushTable.Items != null && lbBrushTable.Items.Count > 0 && lbBrushTable.SelectedItem != null)
                {
                    string selectedBT = lbBrushTable.SelectedItem.ToString();
                    ArrayList ListBrushTable = new ArrayList(lbBrushTable.Items);
                    ArrayList listSortBT = new ArrayList();
                    bool hasUnsavedBT = false;

                    // The placeholder is removed before the numeric parse and put back first, so
                    // it always heads the list.
                    if (ListBrushTable.Contains(unsavedBT))
                    {
                        hasUnsavedBT = true;
                        ListBrushTable.Remove(unsavedBT);
                    }

                    foreach (string bt in ListBrushTable)
                    {
                        try
                        {
                            // Entries that are not whole numbers are dropped from the list without
                            // any error.
                            listSortBT.Add(int.Parse(bt));
                        }
                        catch
                        {
                        }
                    }

                    // Sorting as integers gives 2, 9, 10 where a text sort of the same entries
                    // would give "10", "2", "9".
                    listSortBT.Sort();

                    ArrayList listSortStringBT = new ArrayList();
                    foreach (int tableNum in listSortBT)
                    {
                        listSortStringBT.Add(tableNum.ToString());
                    }

                    lbBrushTable.Items.Clear();
                    if (hasUnsavedBT)
                    {
                        lbBrushTable.Items.Add(unsavedBT);
                    }

                    lbBrushTable.Items.AddRange(listSortStringBT.ToArray());
                    // The selection is restored by matching its text, because the list now holds
                    // new string objects.
                    lbBrushTable.SelectedItem = selectedBT;
                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }

            // Re-attached after the catch block, so the handler is restored even when sorting
            // fails.
            this.lbBrushTable.SelectedIndexChanged += new System.EventHandler(this.lbBrushTable_SelectedIndexChanged);



        }


        /// <summary>
        /// Add new Brush Table when new button on Brush Table tab is clicked.
        /// </summary>
        private bool NewBT(string defaultBrowseFolder, string tableName)
        {
            try
            {
                

                // The table name becomes the file name unchanged, for example Table12.
                string fileName = tableName;

                // Persistence is recorded only when the file was created and the licence state is
                // Valid. The method returns false if creation fails.
                if (CreateBTFile(defaultBrowseFolder, fileName))
                {
                    if (LicenseState == VAlicense.Valid)
                     AddPersistance(defaultBrowseFolder, fileName);

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
                return false;
            }
            finally
            {
                // Runs on every path, so keyboard focus always returns to the table list.
                this.lbBrushTable.Focus();
            }


        }

        /// <summary>
        /// Load the locations on the file system where the BrushTables are stored
        /// and manage its content in the UI.
        /// </summary>
        private void LoadAndSelectEmptyBrushTable(string strPath)
        {
            try
            {
                // The table number shown in the list is the file name without its first five
                // characters and its trailing extension.
                List<string> listFiles = Helper.GetBrushTableFiles(strPath);

                this.lbBrushTable.Items.Clear();

                foreach (string listItem in listFiles)
                {
                    if (Regex.Match(listItem, "[T|t][A|a][B|b][L|l][E|e][0-9]*").Success)
                    {
                        // For example, Table12.bt becomes 12.bt after the first five characters
                        // are cut, then 12 once the trailing '.', 'b' and 't' characters are
                        // trimmed.
                        string brushTableName = listItem.Substring(5);
                        brushTableName = brushTableName.TrimEnd(".bt".ToCharArray());
                        this.lbBrushTable.Items.Add(brushTableName);
                    }
                }

                if (this.lbBrushTable.Items.Count > 0)
                {
                    // Selecting index 0 runs the list-selection handler for the first table.
                    this.lbBrushTable.SelectedIndex = 0;
                    btnDelete.Enabled = true;
                    

                }
                else
                {   
                    // With no table files, the grid is rebuilt empty and Save and Delete are
                    // disabled.
                    ResetBrushTableonCalculate(true);
                    
                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }
        }

        /// <summary>
        /// Clears the grid and rebuilds it with a fixed argument of "6". When specification is true
        /// and the licence is valid, the three combos are set back to the none item. When the
        /// placeholder is in the list, it is selected. Save and Delete are always disabled at the
        /// end.
        /// </summary>
        void ResetBrushTableonCalculate(bool specification)
        {

            // code for reseting the gridview
            if (LicenseState == VAlicense.Valid)
            {
                if (specification)
                {
                    CBPaint.SelectedItem = ResManager.GetString("ITEMNONEVALUE");
                    CBApplicator.SelectedItem = ResManager.GetString("ITEMNONEVALUE");
                    CBBrushSpecification.SelectedItem = ResManager.GetString("ITEMNONEVALUE");
                }


                if (lbBrushTable.Items != null && lbBrushTable.Items.Contains(unsavedBT))
                {
                    lbBrushTable.SelectedItem = unsavedBT;

                }
                

            }
            // Both columns and rows are cleared so that InitializeGrid starts from an empty grid.
            TableControl.Columns.Clear();
            TableControl.Rows.Clear();
            InitializeGrid("6");
            btnSave.Enabled = false;
            btnDelete.Enabled = false;

            if (LicenseState == VAlicense.Valid)
            {
                // Load TCP speed for the default applicator
                LoadTCPSpeed(TableControl, ResManager.GetString("ITEMNONEVALUE"));
            }

        }


        /// <summary>
        /// Save brush table content on to the file. Opens up
        /// a dialog asking for the filename.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {

            Save();


        }

        /// <summary>
        /// Saves only when the focused paint document is marked dirty and the Save button is
        /// enabled; other documents are skipped. After a save, the table file is read back into the
        /// datasets and the index file is rewritten. The document's dirty mark is then cleared.
        /// </summary>
        private void Save()
        {
            try
            {
                foreach (IPaintDocument doc in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(doc.Id))
                    {
                        if (doc.DisplayAsDirty)
                        {
                            if (btnSave.Enabled == true)
                            {
                                if (SaveBrushTable())
                                {
                                    if (LicenseState == VAlicense.Valid)
                                    {
                                        UnColorRows();
                                        // The datasets are reloaded from the file just written, so
                                        // the grid compares against what is on disk.
                                        setBTFile = GetDataSetFromBTFile();
                                        newCalculate = setBTFile;
                                        btnPrevious.Enabled = false;

                                        StreamWriter sWriter = null;
                                        string ndxFilePath = PaintAddin.RsControllerInformation.BaseDirectory + @"\IPS\a1btab.ndx";
                                        FileInfo fileInfo = new FileInfo(ndxFilePath);

                                        sWriter = fileInfo.CreateText();
                                        for (int iBrushTableContent = 0; iBrushTableContent < lbBrushTable.Items.Count; iBrushTableContent++)
                                        {
                                            sWriter.WriteLine(lbBrushTable.Items[iBrushTableContent].ToString() + "," + lbBrushTable.Items[iBrushTableContent].ToString());
                                        }
                                        sWriter.Close();
                                    }
                                    
                                    doc.DisplayAsDirty = false;
                                }
                            }
                        }

                    }
                }
            }
            catch(Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }

        }

       
 
        /// <summary>
        /// Saves a BrushTable content present in the data model
        /// in to a bt file.
        /// </summary>
        public bool SaveBrushTable()
        {
            bool saveStatus = false;
            // Disabled first so that a second click cannot start a second save while the number
            // dialog is open.
            btnSave.Enabled = false;
          
            saveStatus = true;
            // The placeholder is matched by its text here, so a list entry equal to that text
            // counts as the placeholder.
            if (lbBrushTable.SelectedItem != null && lbBrushTable.SelectedItem.ToString() != unsavedBT.ToString())
            {
                EditFile(defaultBrowseFolder, lbBrushTable.SelectedItem.ToString());
            }
            else if (lbBrushTable.SelectedItem != null && lbBrushTable.SelectedItem.ToString() == unsavedBT.ToString())
            {
                int saveBT = SaveCalculatedBrushTable();
                if (saveBT != -1)
                {
                    // On success the placeholder gives way to the chosen number, and that number
                    // is selected.
                    lbBrushTable.Items.Remove(unsavedBT);
                    if (!lbBrushTable.Items.Contains(saveBT.ToString()))
                    {
                        lbBrushTable.Items.Add(saveBT.ToString());
                    }

                    lbBrushTable.SelectedItem = saveBT.ToString();

                    saveStatus = true;
                }
                else
                {
                    btnSave.Enabled = true;
                    saveStatus = false;
                }
            }
            else if (lbBrushTable.Items.Count == 0)
            {
                int newBTSaved = SaveCalculatedBrushTable();
                if (newBTSaved != -1)
                {
                    lbBrushTable.Items.Add(newBTSaved.ToString());
                    lbBrushTable.SelectedItem = newBTSaved.ToString();
                    saveStatus = true;
                }
                else
                {
                    btnSave.Enabled = true;
                    saveStatus = false;
                }
            }
            // Runs on every path so the list stays in numeric order with the placeholder at the
            // top.
            SortBTList();
            return saveStatus;
        }


        /// <summary>
        /// Shows the number dialog and returns the chosen number only when the dialog ends with OK,
        /// the number is not -1 and the file is created. Cancel, a -1 number or a failed creation
        /// all return -1, which callers treat as "not saved".
        /// </summary>
        private int SaveCalculatedBrushTable()
        {
            SaveCalculatedBrushTableForm saveCalculatedBT = new SaveCalculatedBrushTableForm(this);
            saveCalculatedBT.ShowDialog();

            if (saveCalculatedBT.Result == SaveCalculatedBrushTableForm.SaveBrushTableResult.SAVE)
            {
                if (saveCalculatedBT.TableNumber != -1)
                {
                    string tableName = "Table" + saveCalculatedBT.TableNumber;
                
                    if (NewBT(defaultBrowseFolder, tableName))
                        return saveCalculatedBT.TableNumber;
                }
                else
                    return -1;
            }
            else if (saveCalculatedBT.Result == SaveCalculatedBrushTableForm.SaveBrushTableResult.CANCEL)
            {
                return -1;
            }

            return -1;
        }


        /// <summary>
        /// Sets the file name to be used for saving the Brush Table and writes in to the file.
        /// </summary>
        private void EditFile(string folderPath, string fileName)
        {
            // The list entry holds only the number, so the prefix is added here; for example, 12
            // gives Table12.
            string filename = "Table" + fileName;
            Delete(folderPath, fileName);
            CreateBTFile(folderPath, filename);

            // The mapping in the station is updated only under a Valid licence, the same rule
            // NewBT follows.
            if (LicenseState == VAlicense.Valid)
             AddPersistance(folderPath, filename);

        }


        /// <summary>
        /// Add Brush Table persistance for the specific controller to the station.
        /// </summary>
        private void AddPersistance(string folderPath, string strfileName)
        {
            PaintAddin.UndoStepStart("Brush Table", false);
            try
            {

                // Any other folder still opens and closes an undo step but leaves the mapping
                // unchanged.
                if (folderPath == ControllerInformation.BaseDirectory + "\\IPS" + "\\A1Brush")
                {
                    bool isFileExistInController = IsFileExistInActiveController(strfileName);

                    if (isFileExistInController)
                    {
                        foreach (BrushTableBTFile BTFileOPobj in ControllerInformation.SystemBrushTable.BrushTableBTFileCollection)
                        {
                            // The old entry for the file is removed and recreated, so a rewritten
                            // table keeps exactly one entry.
                            if (BTFileOPobj.BTFileName == strfileName)
                            {
                                ControllerInformation.SystemBrushTable.BrushTableBTFileCollection.Remove(BTFileOPobj);
                                this.CreateBrushTablePersistenceMapping(strfileName);
                                // The system is added only once, so repeated saves do not add it
                                // to the station mapping again.
                                if (PaintAddin.BTStationObj != null && PaintAddin.BTStationObj.BrushTableSystemCollection != null
                                   && !PaintAddin.BTStationObj.BrushTableSystemCollection.Contains(ControllerInformation.SystemBrushTable))
                                {
                                    PaintAddin.BTStationObj.BrushTableSystemCollection.Add(ControllerInformation.SystemBrushTable);
                                }
                                string xml = Persist.SerializeObject(PaintAddin.BTStationObj);
                                stn.Attributes.Add("BrushTablePersistance", xml);
                                // The loop stops at the first match, right after it has changed
                                // the collection it walks.
                                break;

                            }
                        }
                    }
                    else
                    {
                        CreateBrushTablePersistenceMapping(strfileName);
                        if (PaintAddin.BTStationObj != null && PaintAddin.BTStationObj.BrushTableSystemCollection != null
                           && !PaintAddin.BTStationObj.BrushTableSystemCollection.Contains(ControllerInformation.SystemBrushTable))
                        {
                            PaintAddin.BTStationObj.BrushTableSystemCollection.Add(ControllerInformation.SystemBrushTable);
                        }
                        string xml = Persist.SerializeObject(PaintAddin.BTStationObj);
                        stn.Attributes.Add("BrushTablePersistance", xml);
                    }
                }

                PaintAddin.UndoStepEnd();
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
                // Closed here too, so an error does not leave the undo step open.
                PaintAddin.UndoStepEnd();
            }
            
        }

        /// <summary>
        /// Returns true when the controller's system entry already lists a file with this exact
        /// name. It returns false when the controller, its system entry or the file list is null.
        /// </summary>
        private bool IsFileExistInActiveController(string fileName)
        {
            if (ControllerInformation != null && ControllerInformation.SystemBrushTable != null
                    && ControllerInformation.SystemBrushTable.BrushTableBTFileCollection != null)
            {
                foreach (BrushTableBTFile uploadBTFileOPobj in ControllerInformation.SystemBrushTable.BrushTableBTFileCollection)
                {
                    if (uploadBTFileOPobj.BTFileName == fileName)
                    {
                        return true;
                    }
                }
                return false;

            }
            return false;
        }
        /// <summary>
        /// Deletes the file that has the given name and path.
        /// </summary>
        /// <param name="fileName"></param>
        private void Delete(string folderPath, string fileName)
        {
            // The prefix and extension are added here; for example, folder C:\x with fileName 12
            // gives C:\x\Table12.bt.
            string strDeleteFile = folderPath + "\\" + "Table" + fileName + ".bt";

            // A missing folder or file is skipped without error.
            if (Directory.Exists(folderPath) && File.Exists(strDeleteFile))
            {
                File.Delete(strDeleteFile);
            }

        }
        #endregion

        /// <summary>
        /// Picks the lowest free table number from 1 to 99999, creating the folder first if needed.
        /// It finds the highest number among files named Table followed by digits, adds one, and
        /// then scans upward from 1 for the first free number. For example, with Table1, Table2 and
        /// Table4 the start is 5, but the scan returns 3. An empty folder gives 1.
        /// </summary>
        public static int GetValidBrushTableFileNumber(string folderPath)
        {

            int newFileTableNo = 0;

            string folderName = folderPath;

            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }

            if (Directory.Exists(folderName))
            {
                string[] brushTableFiles = Directory.GetFiles(folderName, "*.bt");

                foreach (string btFile in brushTableFiles)
                {
                    if (File.Exists(btFile))
                    {
                        string[] tempStrFiles = btFile.Split('\\');
                        string fileName = tempStrFiles[btFile.Split('\\').Length - 1];
                        // Trimming the characters '.', 'b' and 't' from the end leaves the name
                        // ending in its digits; for example, Table12.bt becomes Table12.
                        string btable = fileName.TrimEnd(".bt".ToCharArray());

                        // Only names made of Table, in any letter case, followed by digits alone
                        // count toward the highest number.
                        if (System.Text.RegularExpressions.Regex.Match(btable, "^[t|T][a|A][b|B][l|L][e|E][0-9][0-9]*$").Success)
                        {
                            int fileNumber = Convert.ToInt32(btable.Substring(5));

                            // Keeps the largest number seen so far, so after the loop it holds the
                            // maximum.
                            if (newFileTableNo <= fileNumber)
                            {
                                newFileTableNo = fileNumber;
                            }
                        }
                    }
                }

                newFileTableNo = newFileTableNo + 1;
            }

            // A number outside 1 to 99999 gives 0, which means no valid number is available.
            if (newFileTableNo <= 99999 && newFileTableNo > 0)
            {
                for (int selectedFileNo = 1; selectedFileNo <= newFileTableNo; selectedFileNo++)
                {
                    if (selectedFileNo <= 99999 && selectedFileNo > 0)
                    {
                        // The scan stops at the first number with no file, so a gap below the
                        // maximum is reused before a higher number.
                        if (!File.Exists(folderName + "\\" + "Table" + selectedFileNo + ".bt"))
                        {
                            newFileTableNo = selectedFileNo;
                            break;
                        }
                    }
                }
            }
            else
            {
                newFileTableNo = 0;
            }

            return newFileTableNo;
        }
    }

}
