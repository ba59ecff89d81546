/*
 * Central helpers for the paint add-in UI: localized button captions, the paint-tool gallery, tool
 * loading and attaching, conveyor setup and the theme colour. AddPaintToolsGalleryButtons finds
 * every .rslib file under the library's Paint Tools folder. It asks FilterFeederTypes which files
 * belong to each group in PaintTools.xml, and AddCommandBarButtons adds a header and one button
 * per file. Each button keeps its file path in Tag; CleanGalleryButtons uses that Tag to remove
 * these buttons, and the click handler uses it to load the tool.
 */
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using System.Data;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
	/// <summary>
	/// Class for Central constant defination & for all basic common function.
	/// </summary>
	public class UIHelper
	{
		#region Public Enums
		/// <summary>
		/// Enumeration to show which kind of Button to define.
		/// </summary>
		public enum eButtonType
		{
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Modify,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Apply,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Change,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			SaveAs,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Add,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			OK,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Save,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			New,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Finish,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Create,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Close,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			NewBtn,
			/// <summary>	Defines an instance of type eButtonType.	 </summary>
			Cancel
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Function to define the button text.
		/// </summary>
		/// <param name="Button">Button for which the text has to be defined.</param>
		/// <param name="ButtonType">Defines an index within the <see cref="eButtonType"/> for the button type.</param>
		public static void DefineButton(Button Button, int ButtonType)
		{
			// ButtonType is an int compared with the enum's values. SaveAs, Save and any number
			// outside the enum have no case and leave the text as it was.
			switch (ButtonType)
			{
				case (Int32)eButtonType.New:
					// Captions come from the resource manager by key, so they follow the UI
					// language rather than the enum names.
					Button.Text = ResManager.GetString("BTN_NEW");
					break;

				case (Int32)eButtonType.NewBtn:
					Button.Text = ResManager.GetString("BTN_NEWBTN");
					break;

				case (Int32)eButtonType.OK:
					Button.Text = ResManager.GetString("BTN_OK");
					break;

				case (Int32)eButtonType.Add:
					Button.Text = ResManager.GetString("BTN_ADD");
					break;
				case (Int32)eButtonType.Apply:
					Button.Text = ResManager.GetString("BTN_APPLY");
					break;
				case (Int32)eButtonType.Close:
					Button.Text = ResManager.GetString("BTN_CLOSE");
					break;

				case (Int32)eButtonType.Change:
					Button.Text = ResManager.GetString("BTN_CHANGE");
					break;
				case (Int32)eButtonType.Modify:
					Button.Text = ResManager.GetString("BTN_MODIFY");
					break;
				case (Int32)eButtonType.Finish:
					Button.Text = ResManager.GetString("BTN_FINISH");
					break;
				case (Int32)eButtonType.Create:
					Button.Text = ResManager.GetString("BTN_CREATE");
					break;
				case (Int32)eButtonType.Cancel:
					Button.Text = ResManager.GetString("BTN_CANCEL");
					break;

			}
		}

		///<summary>
        /// This function is for cleaning the paint tools gallery 
		///</summary>
		///<param name="gallery">CommandBarGalleryPopup</param>
        public static void CleanGalleryButtons(CommandBarGalleryPopup gallery)
        {
            // Walks backwards so that removing an item does not shift the items still to be
            // visited.
            for (int i = gallery.GalleryControls.Count - 1; i >= 0 ; i--)
            {
                // Every header is removed, whichever group it heads.
                if (gallery.GalleryControls[i] is CommandBarHeader)
                {
                    CommandBarHeader header = gallery.GalleryControls[i] as CommandBarHeader;
                    gallery.GalleryControls.Remove(header);
                    
                }
                else
                {
                    CommandBarControl button = gallery.GalleryControls[i];
                    // Only buttons with a non-empty Tag are removed. Buttons added by
                    // AddCommandBarButtons carry their file path there, while other gallery
                    // controls without a Tag stay.
                    if (button.Tag != null && !string.IsNullOrEmpty(button.Tag.ToString()))
                    {
                        gallery.GalleryControls.Remove(button);
                    }
                }

            }

        }

        ///<summary>
        ///This function is for adding paint tool buttons to gallery
        ///</summary>
        ///<param name="isDravevioFeeder">Whether Feeder is DRAVEVIO feeder</param>
        ///<param name="gallery">CommandBarGalleryPopup</param>

        public static void AddPaintToolsGalleryButtons(bool isDravevioFeeder, CommandBarGalleryPopup gallery)
        {
            string folderPath = null;
            // When isDravevioFeeder is false, folderPath stays null, Directory.GetFiles throws, and the
            // catch returns with the gallery unchanged.
            if (isDravevioFeeder)
            {
                folderPath = Path.Combine(AppConfiguration.DRAVEVIOLibraryDirectory, "Paint Tools");
            }

            string[] libFiles = null;

            try
            {
                // Subfolders are searched too, so Paint Tools\Bells\X.rslib is found as well; a
                // missing folder also throws and ends the method quietly.
                libFiles = Directory.GetFiles(folderPath, "*.rslib", SearchOption.AllDirectories);
            }
            catch (Exception)
            {
                return;
            }
            if (libFiles != null)
		    {
			    // Each call rereads PaintTools.xml and picks the files listed under one ToolType
			    // name. The second argument is the caption of that group's header, and the groups
			    // appear in this fixed order. A file listed under two types gets a button in each
			    // group.
			    string[] robobell625ToolTypeFiles = FilterFeederTypes(libFiles, "ROBOBEL625");
			    AddCommandBarButtons(isDravevioFeeder, gallery, robobell625ToolTypeFiles, "ROBOBEL 625");
			    string[] robobell926ToolTypeFiles = FilterFeederTypes(libFiles, "ROBOBEL926");
			    AddCommandBarButtons(isDravevioFeeder, gallery, robobell926ToolTypeFiles, "ROBOBEL 926");
                string[] robobell951ToolTypeFiles = FilterFeederTypes(libFiles, "ROBOBEL951");
                AddCommandBarButtons(isDravevioFeeder, gallery, robobell951ToolTypeFiles, "ROBOBEL 951");
                string[] robobell1000ToolTypeFiles = FilterFeederTypes(libFiles, "ROBOBEL1000");
                AddCommandBarButtons(isDravevioFeeder, gallery, robobell1000ToolTypeFiles, "ROBOBEL 1000");

                string[] Robobell1WSCTypeFiles30 = FilterFeederTypes(libFiles, "RB1000_WSC_30");
                AddCommandBarButtons(isDravevioFeeder, gallery, Robobell1WSCTypeFiles30, "ROBOBEL 1000 WSC_30");
                string[] Robobell1WSCTypeFiles40 = FilterFeederTypes(libFiles, "RB1000_WSC_40");
                AddCommandBarButtons(isDravevioFeeder, gallery, Robobell1WSCTypeFiles40, "ROBOBEL 1000 WSC_40");
                string[] Robobell1WSCTypeFiles50 = FilterFeederTypes(libFiles, "RB1000_WSC_50");
                AddCommandBarButtons(isDravevioFeeder, gallery, Robobell1WSCTypeFiles50, "ROBOBEL 1000 WSC_50");
                string[] Robobell1WSCTypeFiles70 = FilterFeederTypes(libFiles, "RB1000_WSC_70");
                AddCommandBarButtons(isDravevioFeeder, gallery, Robobell1WSCTypeFiles70, "ROBOBEL 1000 WSC_70");

			    string[] IRB1EXTTypeFiles = FilterFeederTypes(libFiles, "RB1000_EXT");
			    AddCommandBarButtons(isDravevioFeeder, gallery, IRB1EXTTypeFiles, "ROBOBEL 1000_EXT");

                string[] IRBGun = FilterFeederTypes(libFiles, "Catridge Guns");
                AddCommandBarButtons(isDravevioFeeder, gallery, IRBGun, "CBS");

                string[] otherTypeFiles = FilterFeederTypes(libFiles, "Other Tools");
                AddCommandBarButtons(isDravevioFeeder, gallery, otherTypeFiles, "Other Tools");

		    }

        }


        ///<summary>
        ///This function is for adding button based on the command bar type - DRAVEVIOLib or Content
        ///</summary>
        ///<param name="isDravevioFeeder">Whether Feeder is DRAVEVIO feeder</param>
        ///<param name="gallery">CommandBarGalleryPopup</param>
        ///<param name="libFiles">Lib Files names</param>
        ///<param name="toolType">Tool somehow with the Robot type</param>
        private static void AddCommandBarButtons(bool isDravevioFeeder, CommandBarGalleryPopup gallery, string[] libFiles, string toolType)
        {
            // The header is added even when libFiles is empty, which leaves a header with no
            // buttons under it.
            if (isDravevioFeeder)
            {
                CommandBarHeader header = new CommandBarHeader(toolType);
                gallery.GalleryControls.Add(header);
            }

            foreach (string file in libFiles)
            {
                DocumentInfo info = null;

                // A file whose document information yields null gets no button and is skipped.
                info = DocumentInfo.FromFile(file);


                if (info != null)
                {
                    // The full file path is used as both the command id and the Tag.
                    // btnSelectTool_ExecuteCommand looks the button up by id and loads the path
                    // held in Tag.
                    CommandBarButton button = new CommandBarButton(file);
                    button.Tag = file;
                    button.DefaultEnabled = true;
                    // The preview stored in the library file becomes the large gallery icon, and
                    // the caption is the file name without extension.
                    button.LargeImage = info.Preview;
                    string folderName = Path.GetDirectoryName(file);
                    button.Caption = Path.GetFileNameWithoutExtension(file);
                    // All gallery buttons share this one static handler; the clicked button is
                    // identified from the event id.
                    button.ExecuteCommand += new ExecuteCommandEventHandler(btnSelectTool_ExecuteCommand);
                    // With isDravevioFeeder false nothing reaches the gallery, neither header nor
                    // button.
                    if (isDravevioFeeder)
                    {
                        gallery.GalleryControls.Add(button);
                    }
                }
            }
        }

        /// <summary>
        /// This function is for filtering the feeder types
        /// </summary>
        /// <param name="libFiles">string array with Lib files</param>
        /// <param name="toolType">string with tooltype</param>
        /// <returns></returns>
        private static string[] FilterFeederTypes(string[] libFiles, string toolType)
        {
            ArrayList matchingFiles = new ArrayList();
            ArrayList fileList = new ArrayList();

            fileList.AddRange(libFiles);

            // The mapping file is read from the feeder library folder on every call. If it is
            // missing, the empty document has no ToolType nodes and an empty array is returned.
            string paintToolsFilePath = Path.Combine(Common.Helper.PPLibFolderFeeder, "PaintTools.xml");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            if (File.Exists(paintToolsFilePath))
            {
                xmlDoc.Load(paintToolsFilePath);
            }

            // ToolType nodes are found at any depth below Tools, which in turn may sit at any
            // depth below the Root element.
            XmlNodeList toolTypeNodes = xmlDoc.SelectNodes("Root//Tools//ToolType");

            foreach (XmlNode sNode in toolTypeNodes)
            {
                // The first attribute of each ToolType node names the group and must match
                // toolType exactly, including case and spaces.
                string currentToolType = sNode.Attributes[0].InnerText;

                if (currentToolType == toolType.ToString())
                {
                    // Each child's text is a plain file name with extension, matched against the
                    // name part of every found path. The break keeps only the first path with that
                    // name, so the same name in two subfolders yields one entry. The result
                    // follows the child order in the XML.
                    foreach (XmlNode subNode in sNode.ChildNodes)
                    {
                        foreach (string file in libFiles)
                        {
                            string fileName = Path.GetFileName(file);
                            if (subNode.InnerText == fileName)
                            {
                                matchingFiles.Add(file);
                                break;
                            }
                        }

                    }
                }
            }

            return (string[])matchingFiles.ToArray(typeof(string));
        }

        /// <summary>
        /// This function is for executing the gallery command for loading the selected tool
        /// </summary>
        /// <param name="sender">Command Bar Button</param>
        /// <param name="e">ExecuteCommandEventargs</param>
        private static void btnSelectTool_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {

            try
            {
                // Any failure below, such as no active station or a button without a Tag, is
                // caught and written to the error log.
                Station activeStation = Project.ActiveProject as Station;

                CommandBarButton button = CommandBarButton.FromID(e.Id);

                string toolToLoad = button.Tag.ToString();

                // The library is loaded before the question is asked, and answering No does not
                // undo that load.
                GraphicComponent loadedFile = Helper.LoadLibraryFile(toolToLoad, true);

                DialogResult result = MessageBox.Show("Do you want to attach the tool to the robot.", "Painting PowerPac", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // Every device-type mechanism in the station is passed to DetachTool for the
                    // active task before the new component is attached; other graphic components
                    // are left alone.
                    foreach (GraphicComponent gComp in activeStation.GraphicComponents)
                    {
                        Mechanism m = gComp as Mechanism;
                        if (m != null && m.MechanismType == MechanismType.Device)
                        {
                            Helper.DetachTool(activeStation.ActiveTask, gComp);
                        }
                    }


                    Helper.AttachTool(activeStation.ActiveTask, loadedFile);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }


        /// <summary>
        /// This function is for executing the gallery command for conveyor setup
        /// </summary>
        public static void LaunchPartControl()
        {

            try
            {
                // The conveyor setup command is looked up by its id. A null result is reported
                // only when exactly one conveyor is found.
                CommandBarButton conveyorSetupCommand = CommandBarButton.FromID("ConveyorTrackingSetup");
                Station activeStation = Project.ActiveProject as Station;

                //Clear the previous selection
                Selection.SelectedObjects.Clear();

                // The earlier selection is already cleared, so the setup command later sees only
                // the conveyor chosen here. Each conveyor mechanism is collected once across all
                // controllers, because of the Contains check.
                RsMechanicalUnitCollection muc = null;
                List<Mechanism> mList = new List<Mechanism>();
                foreach (RsIrc5Controller controller in activeStation.Irc5Controllers)
                {
                    muc = controller.MechanicalUnits;
                    if (activeStation != null)
                    {
                        foreach (RsMechanicalUnit mu in muc)
                        {
                            // The mechanism type is compared by its name as text.
                            if (mu.Mechanism.MechanismType.ToString() == "Irc5Conveyor")
                            {
                                if (!mList.Contains(mu.Mechanism))
                                {
                                    mList.Add(mu.Mechanism);
                                }
                            }
                        }
                    }
                }
                //select the conveyor if there is 1
                if (mList.Count <= 1)
                {
                    // With no conveyor, or with two or more, nothing is selected or run. Only a
                    // single conveyor is selected and the setup command is executed on it.
                    if (mList.Count == 1)
                    {

                        Selection.SelectedObjects.Add(mList[0]);
                        if (conveyorSetupCommand != null)
                        {
                            conveyorSetupCommand.Execute();
                        }
                        else
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Warning, "System does not have a conveyor setup");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures are reported by message in the output window under Part Control and are
                // not raised.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Part Control", ex.Message);
            }
        }

        /// <summary>
        /// This function is for executing the gallery command for Browser the gun
        /// </summary>
        public static void BrowseTool()
        {

            using (OpenFileDialog dialog = new OpenFileDialog())
            {

            dialog.Filter = "RobotStudio Libraries|*.rslib";
            // The dialog opens in the same Paint Tools folder that feeds the gallery, but any
            // .rslib file may be chosen.
            dialog.InitialDirectory = Path.Combine(AppConfiguration.DRAVEVIOLibraryDirectory, "Paint Tools");
            DialogResult result = dialog.ShowDialog();

            if (result == DialogResult.OK)
            {

                Station activeStation = Project.ActiveProject as Station;

                string toolToLoad = dialog.FileName;

                // Unlike the gallery handler, nothing here catches exceptions, so a failure while
                // loading or attaching reaches the caller.
                GraphicComponent loadedFile = Common.Helper.LoadLibraryFile(toolToLoad, true);

                DialogResult result1 = MessageBox.Show("Do you want to attach the tool to the robot.", "Painting PowerPac", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result1 == DialogResult.Yes)
                {
                    // This is the same attach sequence as the gallery click: detach every device
                    // mechanism from the active task, then attach the loaded component.
                    foreach (GraphicComponent gComp in activeStation.GraphicComponents)
                    {
                        Mechanism m = gComp as Mechanism;
                        if (m != null && m.MechanismType == MechanismType.Device)
                        {
                            Helper.DetachTool(activeStation.ActiveTask, gComp);
                        }
                    }


                    Helper.AttachTool(activeStation.ActiveTask, loadedFile);
                }

            }
            }
        }

        ///<summary>
        ///This function is used to get the RS background theme 
        ///</summary>
        ///<returns>Background Theme Color</returns>
        public static Color GetRSBackGroundColor()
        {
            // The dark theme uses the general background colour; every other theme uses the
            // modeless dialog background.
            Color themecolor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ColorModelessDialogBackground);
            if (UIEnvironment.VisualStyle.Theme == Theme.Dark)
                themecolor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ColorBackground);
            // WPF (PresentationCore) is missing under Mono; the WPF colour is made in a local function so that only it fails there.
            try { MediaColor(); } catch (System.IO.FileNotFoundException) { }
            void MediaColor() {
            System.Windows.Media.Color backgroundColor = new System.Windows.Media.Color();
            backgroundColor.A = themecolor.A;
            backgroundColor.R = themecolor.R;
            backgroundColor.G = themecolor.G;
            backgroundColor.B = themecolor.B;
            }

            // The value returned is the System.Drawing colour read from the theme.
            return themecolor;
        }
		#endregion
	}
}
