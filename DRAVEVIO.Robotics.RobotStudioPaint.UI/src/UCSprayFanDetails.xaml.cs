/*
 * A WPF editor for a spray fan node's brush rows, each with width, length, spray distance and
 * colour. The constructor empties or creates the station's spray pattern directory, calls
 * PaintStation with the node's UID, and loads BrushSpecificationList from "<fan name>.csv".
 * Editing a cell or adding rows sets IsSaveButtonEnabled. That flag is also the dirty flag that
 * closing checks, and Save uses it to report failure. Apply rewrites the CSV from the grid rows.
 * It then swaps the station's project document for that file inside one undo step and stores the
 * new document ID on the node. OnClosing asks about unsaved changes, removes the working directory
 * and raises OnControlClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UCSprayFanDetails.xaml
    /// </summary>
    public partial class UCSprayFanDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        ///   The brush specification list
        /// </summary>
        private List<BrushData> _brushSpecificationList;

        /// <summary>
        /// Fan name taken from the node's Text. It is the base of the CSV file name and of the
        /// project document name that UpdateProjectDocument looks up.
        /// </summary>
        private string _selectedSprayFanName;

        /// <summary>
        /// Apply sets this to false before saving. If Save hits an exception it sets it back to
        /// true, and Apply reads that as a failed save.
        /// </summary>
        private bool _isSaveButtonEnabled;

        public delegate void OnControlClosedHandler();

        /// <summary>
        /// Raised near the end of OnClosing, after the working directory is removed. It is not
        /// raised when the user cancels the close.
        /// </summary>
        public event OnControlClosedHandler OnControlClose;

        public NodeSprayFan SelectedNodeSprayFan { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UCSprayFanDetails"/> class.
        /// </summary>
        /// <param name="nodeSprayFan">The node spray fan.</param>
        public UCSprayFanDetails(NodeSprayFan nodeSprayFan)
        {
            InitializeComponent();
            SetControlText();
            // The node and its name must be set before InitializeData runs, because InitializeData
            // reads the UID and the name. DataContext is assigned last, so the bindings first
            // resolve against the loaded list.
            SelectedNodeSprayFan = nodeSprayFan;
            SelectedSprayFanName = nodeSprayFan.Text;
            InitializeData();
            Background = UIHelper.GetRSBackGroundColor();
            gbxDataGrid.Background = UIHelper.GetRSBackGroundColor();
            DataContext = this;
        }

        private void SetControlText()
        {
            WidthColumn.Header = ResManager.GetString("L_WIDTH");
            LengthColumn.Header = ResManager.GetString("L_LENGTH");
            SprayDistanceColumn.Header = ResManager.GetString("SPRAYFAN_HEADER_SPRAYDISTANCE");
            ColorColumn.Header = ResManager.GetString("SPRAYFAN_HEADER_COLOR");
        }

        /// <summary>
        /// Prepares the spray pattern directory and loads the brush specifications of the spray fan.
        /// </summary>
        private void InitializeData()
        {
            // If the directory already exists, its files are deleted before the patterns are
            // fetched again. Only files are removed, not subdirectories.
            if (!Directory.Exists(AppConfiguration.SprayPatternsStationNameDirectory))
            {
                Directory.CreateDirectory(AppConfiguration.SprayPatternsStationNameDirectory);
            }
            else
            {
                string[] files = Directory.GetFiles(AppConfiguration.SprayPatternsStationNameDirectory);
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
            PaintStation.Instance.GetExistingSprayPatterns(SelectedNodeSprayFan.UID);
            // For a fan named "Fan1" the file read is "Fan1.csv". The property setter raises
            // PropertyChanged so the bound grid picks up the new list.
            BrushSpecificationList = PaintStation.Instance.GetBrushSpecificationValues(SelectedSprayFanName + ".csv", ColorCollection);
        }

        public List<BrushData> BrushSpecificationList
        {
            get { return _brushSpecificationList; }
            set
            {
                _brushSpecificationList = value;
                // The notification fires even when the same list instance is assigned again, as
                // btnAddBrushNumbers_Click does.
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the name of the selected spray fan.
        /// </summary>
        /// <value>
        /// The name of the selected spray fan.
        /// </value>
        public string SelectedSprayFanName
        {
            get
            {
                return _selectedSprayFanName;
            }

            set
            {
                _selectedSprayFanName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the save button is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the save button is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsSaveButtonEnabled
        {
            get
            {
                return _isSaveButtonEnabled;
            }

            set
            {
                _isSaveButtonEnabled = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value that represents the apply button's caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string ApplyText
        {
            get
            {
                return ResManager.GetString("BTN_APPLY");
            }
        }

        /// <summary>
        /// Gets a value that represents the close button's caption.
        /// </summary>
        /// <value>
        /// The close button's caption.
        /// </value>
        public string CloseText
        {
            get
            {
                return ResManager.GetString("BTN_CLOSE");
            }
        }

        public string BrushNumber
        {
            get
            {
                return ResManager.GetString("LBL_BRUSHNUMBER");
            }
        }

        public string WidthToolTip
        {
            get
            {
                return ResManager.GetString("MESG_SPRAY_FAN_WIDTH_TOOLTIP");
            }
        }

        public string LengthToolTip
        {
            get
            {
                return ResManager.GetString("MESG_SPRAY_FAN_LENGTH_TOOLTIP");
            }
        }

        public string SprayDistanceText
        {
            get
            {
                return ResManager.GetString("SPRAYFAN_HEADER_SPRAYDISTANCE");
            }
        }

        public string ColorText
        {
            get
            {
                return ResManager.GetString("SPRAYFAN_HEADER_COLOR");
            }
        }

        /// <summary>
        /// Evaluated on every access. It reads the brush indicator colours of the first IRC5
        /// controller of the current station, and First throws if there is no controller.
        /// </summary>
        public BrushColorCollection ColorCollection => StationHelper.GetStation().Irc5Controllers.First().BrushIndicatorColors;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters pass no argument.
        /// </summary>
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void DataGrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        /// <summary>
        /// Exceptions from closing are logged and not passed on to WPF.
        /// </summary>
        private void btnClose_OnClick(object sender, EventArgs e)
        {
            try
            {
                OnClose();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Exceptions from Apply are logged here; Apply itself does not catch them.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Apply();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        private void btnAddBrushNumbers_Click(object sender, EventArgs e)
        {

            // The dialog supplies the total number of brushes wanted. The last existing row serves
            // as the template for any added rows.
            FrmNewBrush objBrushNumbers = new FrmNewBrush();
            BrushData brushSpecificationData = new BrushData();

            brushSpecificationData = BrushSpecificationList[BrushSpecificationList.Count - 1];
            if (objBrushNumbers.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string inputBrushNumber;
                inputBrushNumber = objBrushNumbers.nudControl.Value.ToString();
                // The number entered is a target total, not a count to add. With 5 rows, entering
                // 5 or less shows the "exists" message, while entering 8 adds 3 rows.
                if (int.Parse(inputBrushNumber) <= dgbrushSpecificationList.Items.Count)
                {

                    UIHelper.ShowPPPMessageBox(ResManager.GetString("BRUSHSPECIFICATION_EXISTS"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    objBrushNumbers.Dispose();
                    return;
                }
                else
                {
                    List<BrushData> tempList = new List<BrushData>();
                    // tempList is the same instance as BrushSpecificationList, so the copies go
                    // into the list the grid is bound to. Each copy takes width, length, spray
                    // distance and colour from the template row.
                    tempList = BrushSpecificationList;
                    while (Convert.ToInt16(inputBrushNumber) > dgbrushSpecificationList.Items.Count)
                    {
                        tempList.Add(new BrushData
                        {
                            Width = brushSpecificationData.Width,
                            Length = brushSpecificationData.Length,
                            SprayDistance = brushSpecificationData.SprayDistance,
                            BackColor = brushSpecificationData.BackColor
                        });
                    }
                    BrushSpecificationList = tempList;
                    // List<T> raises no change notifications, so the grid's items are refreshed
                    // explicitly.
                    dgbrushSpecificationList.Items.Refresh();
                    IsSaveButtonEnabled = true;
                    objBrushNumbers.Close();
                }
            }
            objBrushNumbers.Dispose();
        }
        /// <summary>
        /// Applies the brush specifications of this spray fan.
        /// </summary>
        public void Apply()
        {
            // Without an active station nothing is saved and the dirty flag stays as it was.
            if (Station.ActiveStation == null)
            {
                return;
            }

            // The flag is cleared first so that, after Save, a true value can only mean Save's
            // catch block ran. In that case the project document update and the deposition
            // notification are skipped.
            IsSaveButtonEnabled = false;
            Save();
            if (IsSaveButtonEnabled)
                return;
            UpdateProjectDocument();
            // The paint deposition object is told about changed brush data only if it exists.
            if (TabPaintingPP.paintdeposition != null)
                TabPaintingPP.paintdeposition.OnBrushSpecificationChanged();
            Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("DEBUG_MSG_BRUSHSPECIFICATION_3"));
        }

        /// <summary>
        /// Saves the fan brush values to the csv file.
        /// </summary>
        private void Save()
        {
            try
            {
                // Nothing is written if the grid is empty or there is no fan name. The file is
                // rewritten only if it already exists. Otherwise Save writes nothing, and
                // UpdateProjectDocument later logs a warning and returns null.
                if (dgbrushSpecificationList.Items.Count > 0 && SelectedSprayFanName != null)
                {
                    FileInfo fan = new FileInfo(Path.Combine(AppConfiguration.SprayPatternsStationNameDirectory, SelectedSprayFanName) + ".csv");

                    if (File.Exists(fan.ToString()))
                    {
                        // CreateText truncates the file. Each BrushData row becomes one line such
                        // as "150,150,100" (width, length, spray distance). The colour is not
                        // stored, and grid items that are not BrushData are skipped.
                        StreamWriter writer = fan.CreateText();

                        foreach (var item in dgbrushSpecificationList.Items)
                        {
                            if (item is BrushData)
                            {
                                BrushData context = item as BrushData;

                                int width = context.Width;
                                int length = context.Length;
                                int sprayDistance = context.SprayDistance;

                                writer.WriteLine(width + "," + length + "," + sprayDistance);
                            }
                        }

                        writer.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                IsSaveButtonEnabled = true;
            }
        }

        /// <summary>
        /// Updates the project document and returns ID of the project object.
        /// </summary>
        /// <returns>Document ID.</returns>
        public string UpdateProjectDocument()
        {
            // This is the same path Save writes to.
            string filePath = Path.Combine(AppConfiguration.SprayPatternsStationNameDirectory, SelectedSprayFanName + ".csv");

            // Stays empty if the file is missing, but then no document is created further down.
            byte[] data = new byte[] { };
            try
            {
                if (File.Exists(filePath))
                {
                    data = File.ReadAllBytes(filePath);
                }
                else
                {
                    Helper.OutputLog(LogMessageSeverity.Warning, string.Format(ResManager.GetString("FILE_NOT_FOUND"), Path.GetFileName(filePath)));
                }
            }
            catch (System.IO.IOException)
            {
                // On an IOException while reading, the file is copied to a temporary file, the
                // copy is read, and the copy is deleted.
                string tempFile = System.IO.Path.GetTempFileName();
                System.IO.File.Copy(filePath, tempFile, true);
                data = File.ReadAllBytes(tempFile);
                System.IO.File.Delete(tempFile);
            }


            // If the file is missing, the method returns null and the node's DocumentID is left
            // unchanged.
            if (File.Exists(filePath))
            {
                ProjectDocument doc;
                // The removal of the old document and the addition of the new one form one undo
                // step. The finally block closes the step even if either call throws.
                Project.UndoContext.BeginUndoStep("Update ProjectDocument");
                try
                {

                    doc = new ProjectDocument(Path.GetFileName(filePath), data);

                    doc.Flags = ProjectDocumentFlags.CheckedByUser;

                    // Look for a previous document of this spray fan
                    ProjectDocument oldDoc = Station.ActiveStation.Documents.FirstOrDefault(projectDoc => Path.GetFileName(projectDoc.Name)?.Equals(SelectedSprayFanName + ".csv") == true);
                    if (oldDoc != null)
                    {
                        Station.ActiveStation.Documents.Remove(oldDoc);
                    }

                    // Add new document to the project
                    Station.ActiveStation.Documents.Add(doc);
                }
                finally
                {
                    Project.UndoContext.EndUndoStep();
                }

                // The node keeps the new document's UniqueId, and the same ID is returned to the
                // caller.
                SelectedNodeSprayFan.DocumentID = doc.UniqueId;
                return doc.UniqueId;
            }
            return null;
        }

        /// <summary>
        /// Called when [close].
        /// </summary>
        public void OnClose()
        {
            // OnClosing returns true only when the user picked Cancel. Only otherwise is the right
            // tool window control closed.
            if (!OnClosing())
                UIManager.Instance.CloseRightTWControl();
            return;
        }

        /// <summary>
        /// Called when [closing].
        /// </summary>
        public bool OnClosing()
        {
            // cancel is never set to true. The Cancel choice returns true directly, which skips
            // the directory cleanup and the OnControlClose event.
            bool cancel = false;
            if (IsSaveButtonEnabled)
            {
                if (Station.ActiveStation != null)
                {
                    var selection = UIHelper.ShowPPPMessageBox(ResManager.GetString("MESG_UNSAVED_DATA") + SelectedSprayFanName + " ?", System.Windows.Forms.MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (selection == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Closing goes on after Apply whether or not the save succeeded.
                        Apply();
                    }
                    else if (selection == System.Windows.Forms.DialogResult.No)
                    {
                        IsSaveButtonEnabled = false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // With no active station there is nowhere to apply changes, so they are
                    // dropped without asking.
                    IsSaveButtonEnabled = false;
                }
            }

            // The working directory is removed on every close that is not cancelled.
            // Directory.Delete is not recursive, so the files are deleted first.
            if (Directory.Exists(AppConfiguration.SprayPatternsStationNameDirectory))
            {
                string[] files = Directory.GetFiles(AppConfiguration.SprayPatternsStationNameDirectory);

                if (files.Count() != 0)
                {
                    foreach (string file in files)
                    {
                        File.Delete(file);
                    }
                }
                Directory.Delete(AppConfiguration.SprayPatternsStationNameDirectory);
            }
            if (OnControlClose != null)
                OnControlClose();
            return cancel;
        }

        private void DataGrid_OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
        }

        private void DataGrid_OnPreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            // Starting to edit any cell marks the data as changed, even if the value is left the
            // same.
            IsSaveButtonEnabled = true;
        }

        private void DataGrid_OnAddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            // A new row gets length 150, width 150 and spray distance 100. Its colour index is
            // count % 200 + 1, so 3 rows give index 4, 199 rows give index 200, and 200 rows wrap
            // back to index 1.
            int count = BrushSpecificationList.Count % 200;
            var data = new BrushData();
            data.Length = 150;
            data.Width = 150;
            data.SprayDistance = 100;
            System.Windows.Media.Color bgColor = System.Windows.Media.Color.FromArgb(ColorCollection[count + 1].A, ColorCollection[count + 1].R, ColorCollection[count + 1].G, ColorCollection[count + 1].B);
            data.BackColor = new SolidColorBrush(bgColor);
            e.NewItem = data;
            // The grid is rebound to BrushSpecificationList and refreshed after e.NewItem is set,
            // and the row counts as an unsaved change.
            dgbrushSpecificationList.ItemsSource = null;
            dgbrushSpecificationList.ItemsSource = BrushSpecificationList;
            IsSaveButtonEnabled = true;
            dgbrushSpecificationList.Items.Refresh();
        }
    }
}
