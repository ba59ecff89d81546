/*
 * Lets the user create a paint program for one controller task. InitializeEdit proposes the next
 * free "m"-number by merging the numeric program names found under the task's browser node with
 * the first fields of the controller's program map file, and fills the workpiece and brush
 * specification lists. btnCreate_Click then adds a path procedure named "main" plus the program
 * name to the active task, inside a module of the same name. It also adds a program node with a
 * procedure child under the task node, all within one undo step. The constructor must call
 * InitializeComponent before InitializeEdit, because InitializeEdit writes into the designer
 * controls. The suggested number is kept in the shared PaintAddin.programNumber.
 */
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Conveyor;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram
{
	public class NewProgram : SettingEditor
	{
		/// <summary>
		/// tracks the error state of the input controls on this form
		/// </summary>
		private bool _isValidProgramStructure;

		/// <summary>
		/// Tree node which points at the current program/procedure name
		/// </summary>
		private TreeNode _programNameNode;

		/// <summary>
		/// the Task for this tree
		/// </summary>
		private LgTask _lgTask;

		/// <summary>
		/// The Program name
		/// </summary>
		private string _programName;

		/// <summary>
		/// The BrushDefinition of the Paint Program
		/// </summary>
		private string _brushDefinition;

		/// <summary>
		/// The Workpiece to be painted
		/// </summary>
		private string _workPiece;

		/// <summary>
		/// The value of the Brush Specification
		/// </summary>
		private string _brushSpecificationValue;
		/// <summary>
		/// Controller info for the task's parent controller; supplies BaseDirectory for file
		/// lookups and ShortName for finding the browser node and creating the program.
		/// </summary>
		private PpRsControllerInfo rsControllerInfo;
		/// <summary>
		/// Controller base directory; the map files are read relative to it.
		/// </summary>
		private string path;
		/// <summary>
		/// Task passed to the constructor; later used to validate RAPID names and to sync the
		/// station's active task before creating.
		/// </summary>
		private LgTask currentTask;
		private FileInfo fileNameBrushSpec;
		/// <summary>
		/// Set to true when PaintProgram.map is absent from the base directory; ReadFile only logs
		/// a read error while this stays false.
		/// </summary>
		private bool isFilePresent = false;
		/// <summary>
		/// Text of the task's parent controller, used as the source name in every output log
		/// message.
		/// </summary>
		private string strControllerName;

		/// <summary>
		/// Constructs a new instance of the NewProgram class
		/// </summary>
		public NewProgram()
		{
		}

		/// <summary>
		/// Must call InitializeComponent before any other GUI-related functions are called (including the ones 
		/// in SettingEditor).
		/// </summary>
		/// <param name="lgTask">LgTask for the tree being edited</param>
		/// <param name="settingCtrl">The setting control hosting this editor</param>
		public NewProgram(LgTask lgTask, SettingCtrl settingCtrl) : base(settingCtrl)
		{
			// InitializeComponent must run first, since InitializeEdit below fills the labels,
			// buttons and combo boxes it creates.
			InitializeComponent();
			currentTask = lgTask;
			strControllerName = currentTask.Task.Parent.ToString();
			InitializeEdit(lgTask, true);

			// Matches the host application's background color.
			BackColor = UIHelper.GetRSBackGroundColor();
		}

		public override string Title
		{
			// Editor title taken from resources, shown by the hosting setting control.
			get{ return ResManager.GetString("TW_TITLE_PAINT_PROGRAM");}
		}

		/// <summary>
		/// Whether the program structure is valid
		/// </summary>
		public bool IsValidProgramStructure
		{
			get { return _isValidProgramStructure; }
		}

		/// <summary>
		/// ProgramName property.
		/// Represents the name for the program.
		/// </summary>
		public string ProgramName
		{
			get { return _programName; }
			set { _programName = value; }
		}


		/// <summary>
		/// WorkPiece property.
		/// Represents the name of the Workpiece to be painted.
		/// </summary>
		public string WorkPiece
		{
			get { return _workPiece; }
			set { _workPiece = value; }
		}

		/// <summary>
		/// BrushDefinition property.
		/// Represents the name of the BrushDefintion.
		/// </summary>
		public string BrushDefn
		{
			get { return _brushDefinition; }
			set { _brushDefinition = value; }
		}

		/// <summary>
		/// CreatePaintProgram window.
		/// Displays the window for creation of paint programs.
		/// </summary>
		public void InitializeEdit(LgTask task, bool showButtons)
		{
			try
			{
				// Every later path depends on this lookup, so it is resolved before anything else.
				rsControllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(task.Task.Parent as RsIrc5Controller);
				lblWorkpiece.Text = ResManager.GetString("L_WORKPIECE");
				label2.Text = ResManager.GetString("L_PROGRAMNAME");
				label4.Text = ResManager.GetString("L_BRUSHSPECIFICATION");
				UIHelper.DefineButton(btnCreate, (int)UIHelper.eButtonType.Create);
				UIHelper.DefineButton(btnClose, (int)UIHelper.eButtonType.Close);
				// Collects the numeric parts of "m<digits>" names found in the browser, in tree
				// order.
				ArrayList readProgramList = new ArrayList();
				// Names the Create button refuses; ArrayList.Contains compares them
				// case-sensitively against the program name.
				internalPrograms = new ArrayList();
				internalPrograms.Add("m1");
				internalPrograms.Add("m2");
				internalPrograms.Add("m3");
				internalPrograms.Add("m10001");
				// Clears the shared table; it is refilled from the tree below.
				hProgramNames.Clear();
				path = rsControllerInfo.BaseDirectory;
				_brushSpecificationValue = rsControllerInfo.BaseDirectory;
				// Creating the folder up front keeps Directory.GetFiles from throwing on a
				// controller with no brush specifications yet.
				if (!Directory.Exists(_brushSpecificationValue + @"\BrushSpecification"))
				{
					Directory.CreateDirectory(_brushSpecificationValue + @"\BrushSpecification");
				}
				string[] Files = Directory.GetFiles(_brushSpecificationValue + @"\BrushSpecification", "*.bs");
				if (!File.Exists(path + @"\PaintProgram.map"))
				{
					isFilePresent = true;
				}
				Station station = (Station)Project.ActiveProject;
				Control uiControl = PaintAddin.BrowserToolWindow.Control.Controls[0];
				_programNameNode = Helper.GetTaskNode(rsControllerInfo.ShortName);

				bool programNumberSet = false;
				ArrayList readFileList = ReadFile(path + @"\HOME\alias\program.map");
				// Returns the same Hashtable instance as the field, keyed 0..n-1 by tree order, so
				// indexing it by i in the loop below reads the node texts in order.
				hProgramNames = ReadFromPaintBrowser(_programNameNode);
				if (hProgramNames.Count > 0)
				{
					// Starting guess before any name is parsed, e.g. two program nodes give 3.
					PaintAddin.programNumber = hProgramNames.Count + 1;
					for (int i = 0; i < hProgramNames.Count; i++)
					{
						object key = hProgramNames[i];
						string hashValue = key.ToString();
						// Only names like "m12" match; "main" or "m12a" do not. A digit run too
						// large for Int32 makes Convert.ToInt32 throw, which the outer catch logs.
						Match match = System.Text.RegularExpressions.Regex.Match(hashValue, "^[m][0-9]+$");
						if (match.Success && hashValue.Length >= 1)
						{
							PaintAddin.programNumber = Convert.ToInt32(hashValue.Substring(1));

							readProgramList.Add(PaintAddin.programNumber.ToString());
							programNumberSet = true;
						}
						// Until the first match sets the flag, each non-matching node resets the
						// number to 4. For nodes ["main","m5"], the number goes 3, then 4, then 5.
						if (!programNumberSet)
						{
							PaintAddin.programNumber = 4;
						}
					}
				}
				else
				{
					PaintAddin.programNumber = 4;
				}

				// The final suggestion depends on the map file having entries; with an empty list
				// it is the highest tree entry plus one, but at least 4.
				if (readFileList.Count > 0)
				{
					if (readProgramList.Count > 0)
					{
						int maxValue = Convert.ToInt32(readProgramList[0]);
						for (int i = 0; i < readProgramList.Count; i++)
						{
							if (Convert.ToInt32(readProgramList[i]) >= maxValue)
							{
								maxValue = Convert.ToInt32(readProgramList[i]);
							}
						}
						PaintAddin.programNumber = maxValue + 1;

						// The highest tree entry and the last sorted map entry decide the result. For
						// tree nodes m4, m7 and map entries ["4","5"], 7 > 5 gives programNumber 8
						// and the text "m8".
						int lastItemOfReadProgramList = maxValue;
						int lastItemOfReadFileList = int.Parse(readFileList[readFileList.Count - 1].ToString());
						if (lastItemOfReadProgramList > lastItemOfReadFileList)
						{
							PaintAddin.programNumber = lastItemOfReadProgramList + 1;
						}
						else
						{
							PaintAddin.programNumber = lastItemOfReadFileList + 1;
						}
					}
					else
					{
						int lastItemOfReadFileList = int.Parse(readFileList[readFileList.Count - 1].ToString());
						PaintAddin.programNumber = lastItemOfReadFileList + 1;
					}
				}
				else
				{
					PaintAddin.programNumber = 4;
					foreach (object item in readProgramList)
					{
						if (Convert.ToInt32(item) + 1 > PaintAddin.programNumber)
						{
							PaintAddin.programNumber = Convert.ToInt32(item) + 1;
						}
					}
				}
				// Only a suggestion; the user may edit it and SetButtonStatus reacts.
				tbProgramName.Text = "m" + PaintAddin.programNumber;

				//Fill  the Workpieces combobox
				foreach (GraphicComponent gc in station.GraphicComponents)
				{
					if (gc is Part || gc is GraphicComponentGroup)
					{
						comboBox1.Enabled = true;
						// These mesh helper components are never offered as workpieces.
						if (gc.Name != "MeshModel_BoundingBox" && gc.Name != "MeshModel_ClippingCurve" && gc.Name != "MeshModel_ClippingPlane")
						{
							comboBox1.Items.Add(gc.Name);
						}
						// Runs after each added item, leaving the first item selected.
						if (comboBox1.Items.Count > 0)
						{
							comboBox1.SelectedIndex = 0;
						}
					}
				}

				//Fill the Brush Specification combobox
				foreach (string s in Files)
				{
					if (!cbBrushSpecification.Items.Contains(s))
					{
						// Keeps the file name before its first dot, so
						// "...\BrushSpecification\Blue.v2.bs" is listed as "Blue".
						string[] bsData = s.Split('\\', '/');
						string bs = bsData[bsData.Length - 1].ToString();
						string[] strArray = bs.Split('.');
						cbBrushSpecification.Enabled = true;
						cbBrushSpecification.Items.Add(strArray[0].ToString());
					}
					cbBrushSpecification.SelectedIndex = 0;
				}
				// With no .bs files the brush combo stays empty, so Create starts disabled.
				if (cbBrushSpecification.Text == "" || tbProgramName.Text == "")
				{
					btnCreate.Enabled = false;
				}
				else
				{
					btnCreate.Enabled = true;
				}
				tbProgramName.Enabled = true;
				Enabled = true;
			}
			catch (Exception e)
			{
				// Any failure above is only logged; the dialog stays open with whatever was filled
				// before the exception.
				PaintAddin.ErrorLog(e);
			}
		}

		/// <summary>
		/// Method to read Paint Programs existing in the browser.
		/// </summary>
		/// <param name="_programNameNode">The control node</param>
		/// <returns>Hash table</returns>
		private Hashtable ReadFromPaintBrowser(TreeNode _programNameNode)
		{
			// Clears and reuses the shared hProgramNames field instead of building a new table.
			hProgramNames.Clear();
			int i = 0;
			foreach (TreeNode node in _programNameNode.Nodes)
			{
				// Keys are consecutive ints from 0, only direct child nodes are read, and their
				// order is the tree order.
				hProgramNames.Add(i, node.Text);
				i++;
			}
			return hProgramNames;
		}

		/// <summary>
		/// The <c>CreateProgram</c> method
		/// creates a new Paint Program.
		/// </summary>
		/// <param name="sender">The object which fires the event</param>
		/// <param name="e">The event data</param>
		private void btnCreate_Click(object sender, EventArgs e)
		{
			// The name is checked in trimmed form, and the trimmed text is stored as ProgramName
			// below.
			if (!IsValidRapidName())
			{
				MessageBox.Show("Please enter a valid program name.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				return;
			}
			ProgramName = tbProgramName.Text.Trim();
			BrushDefn = cbBrushSpecification.Text;
			WorkPiece = comboBox1.Text;
			// This id becomes the UID of the procedure node; the program node gets its own GUID
			// further down.
			Guid guid = System.Guid.NewGuid();
			string nodeid = guid.ToString();
			if (ProgramName.ToString() != "" && BrushDefn.ToString() != "")
			{

				#region Paint Program Create
				try
				{
					RsPathProcedure procedure;
					if (!internalPrograms.Contains(ProgramName))
					{
						// Label such as "Create mainm8" for the undo step that groups everything
						// created below.
						string undoLabel = "Create main" + ProgramName;
						PaintAddin.UndoStepStart(undoLabel, false);
						// Makes the station's active task match this editor's task, since the
						// lookups and additions below go through station.ActiveTask.
						Helper.SyncValidActiveTask(currentTask);
						string procName = "main" + ProgramName;
						Station station = (Station)Project.ActiveProject;
						// Looks up e.g. "mainm8" in module "m8"; a hit means the program already
						// exists and only an error is logged.
						RsPathProcedure prcedure = station.ActiveTask.FindPathProcedureFromModuleScope(procName, ProgramName);
						if (prcedure == null)
						{
							// The procedure and tree nodes are only built when this returns false.
							bool IsProgramExist = Helper.CreateProgram(ProgramName, BrushDefn, WorkPiece, rsControllerInfo.ShortName);
							if (!IsProgramExist)
							{
								RsTask task = station.ActiveTask;
								procedure = new RsPathProcedure(procName);
								// Stores name, brush and workpiece joined by "@", e.g.
								// "m8@Blue@Part_1".
								procedure.Attributes.Add("PathInfo", ProgramName + "@" + BrushDefn + "@" + WorkPiece);
								_brushSpecificationValue = rsControllerInfo.BaseDirectory;
								if (!Directory.Exists(_brushSpecificationValue + @"\BrushSpecification"))
								{
									Directory.CreateDirectory(_brushSpecificationValue + @"\BrushSpecification");
								}
								string[] files = Directory.GetFiles(_brushSpecificationValue + @"\BrushSpecification", "*.bs");
								// Re-checks before adding so the task never gets a second
								// procedure with this name in the module.
								if (station.ActiveTask.FindPathProcedureFromModuleScope(procName, ProgramName) == null)
								{
									station.ActiveTask.PathProcedures.Add(procedure);
									// ModuleName is set after the procedure is added to the task.
									procedure.ModuleName = ProgramName;
									station.ActiveTask.ActivePathProcedure = procedure;
								}
								procedure.ShowName = true;
								procedure.Synchronize = true;
								procedure.Visible = true;
								// added to have the nodePrograms key to node
								NodeProgram nodeProgram = new NodeProgram();
								Guid gd = System.Guid.NewGuid();
								nodeProgram.UID = gd.ToString();
								nodeProgram.Text = ProgramName;
								nodeProgram.ImageIndex = 9;
								// added to have the nodeProcedures key to node
								NodeProcedure nodeProcedure = new NodeProcedure();
								nodeProcedure.RsProcedure = procedure;
								nodeProcedure.UID = nodeid;
								nodeProcedure.Text = procName;
								// Published on PaintAddin so other parts of the add-in know the
								// newest procedure name.
								PaintAddin.procedureName = nodeProcedure.Text;
								nodeProgram.Nodes.Add(nodeProcedure);
								// The program node holds the procedure node and is appended under
								// the task node read in InitializeEdit.
								_programNameNode.Nodes.Add(nodeProgram);
								nodeProcedure.ImageIndex = 2;
								PaintAddin.pPBrowserRootProgramNode = _programNameNode;

								//Disable this button after creating the program
								btnCreate.Enabled = false;
								Helper.HightlightActiveProcedure();
								_programNameNode.Parent.Expand();
								_programNameNode.Expand();
								nodeProgram.ExpandAll();
								// Closes this editor once the program is in place, after the tree
								// has been expanded to show it.
								PaintAddin.browserWindow.ClosePropertiesSettingEditor();
								PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, ProgramName + " " + ResManager.GetString("MSG_PROGRAM_CREATED"));
							}
						}
						else
						{
							PaintAddin.OutputLog(LogMessageSeverity.Error, strControllerName, "Program already exists");
						}
						if (undoLabel != null)
						{
							// Closes the undo step opened above, on both the created and the
							// already-exists paths.
							PaintAddin.UndoStepEnd();
						}
					}
					else
					{
						// Reserved names are refused before any undo step is opened.
						MessageBox.Show("Internal Program : " + ProgramName + " cannot be created", "Create Paint Program", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				#endregion
				catch (Exception ex)
				{
					// Undoes whatever was added since UndoStepStart, then closes the step so the
					// undo stack stays balanced.
					PaintAddin.UndoStepRollback();
					PaintAddin.UndoStepEnd();
					PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, ex.Message);
				}
			}
			else
			{
				// Reached when no brush specification is selected or the name is empty.
				PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, ResManager.GetString("DEBUG_MSG_ENTERALLFIELDS"));
			}
		}

		/// <summary>
		/// Creates the beginning and ending nodes for the procedures
		/// </summary>
		/// <param name="childNode"></param>
		private void CreateBeginEndNodes(NodeProcedure childNode)
		{
			Station station = (Station)Project.ActiveProject;
			if (childNode.FirstNode != null)
			{
				NodeSupportInstructions nodeSupportInstruction = childNode.FirstNode as NodeSupportInstructions;
				if (nodeSupportInstruction == null)
				{
					if (rsControllerInfo.ConveyorEnable)
					{
						//Node have to be added to start of program and end of program
						ConveyorFunctions.CreateBeginEndSequence(childNode, true, true);
						station.ActiveTask.ActivePathProcedure.Attributes.Add("BeginPresent", "TRUE");
					}
				}
			}
			if (childNode.FirstNode == null)
			{
				// Creating program first time,  can not check the attributes, just create both
				if (rsControllerInfo.ConveyorEnable)
				{
					ConveyorFunctions.CreateBeginEndSequence(childNode, true, true);
					station.ActiveTask.ActivePathProcedure.Attributes.Add("BeginPresent", "TRUE");
					ConveyorFunctions.CreateBeginEndSequence(childNode, false, true);
					station.ActiveTask.ActivePathProcedure.Attributes.Add("EndPresent", "TRUE");
				}
			}
		}

		/// <summary>
		/// Event handler to handle Close button click.
		/// </summary>
		/// <param name="sender">The object which fires the event</param>
		/// <param name="e">The event data</param>
		private void btnClose_Click(object sender, EventArgs e)
		{
			// Closes without creating anything.
			PaintAddin.browserWindow.ClosePropertiesSettingEditor();
		}

		/// <summary>
		/// Method to read the program map file.
		/// </summary>
		/// <param name="file">The name of the file to read</param>
		/// <returns>An array list</returns>
		public ArrayList ReadFile(string file)
		{
			ArrayList programNumbers = new ArrayList();
			try
			{
				// A missing file throws here; the catch then returns an empty list.
				StreamReader stmRdr = File.OpenText(file);
				int lineNumber = 0;
				string currentLine = stmRdr.ReadLine();
				while (currentLine != null)
				{
					// Reading stops at the first blank line; later lines are ignored.
					if (currentLine == "")
						break;
					string[] strArray = currentLine.Split(',');
					// Keeps only the text before the first comma of each line, leaving out the
					// entries 10001 and 10002.
					if (strArray[0].ToString() != "10001" && strArray[0].ToString() != "10002")
					{
						programNumbers.Add(strArray[0].ToString());
					}
					currentLine = stmRdr.ReadLine();
					lineNumber++;
				}
				stmRdr.Close();
				// Sorts the collected entries by numeric value; InitializeEdit reads the last one as the
				// highest.
				programNumbers.Sort(new SortNumericStrings());
			}
			catch (Exception)
			{
				if (!isFilePresent)
				{
					PaintAddin.OutputLog(LogMessageSeverity.Information, strControllerName, ResManager.GetString("DEBUG_MSG_ERRORWHILEREADINGFILE"));
				}
			}
			return programNumbers;
		}

		private void comboBox1_Click(object sender, EventArgs e)
		{
			// Rebuilt on every click so parts added to the station since the dialog opened appear.
			comboBox1.Items.Clear();
			Station station = (Station)Project.ActiveProject;
			foreach (GraphicComponent gc in station.GraphicComponents)
			{
				if (gc is Part || gc is GraphicComponentGroup)
				{
					comboBox1.Enabled = true;
					// Components with the same name are listed once.
					if (!comboBox1.Items.Contains(gc.Name))
					{
						if (gc.Name != "MeshModel_BoundingBox" && gc.Name != "MeshModel_ClippingCurve" && gc.Name != "MeshModel_ClippingPlane")
						{
							comboBox1.Items.Add(gc.Name);
						}
					}
				}
			}
			if (comboBox1.Items.Count > 0)
			{
				comboBox1.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Event handler to check for click event of combobox within which all Brush Specifications are 
		/// listed.
		/// </summary>
		/// <param name="sender">The object which fires the event</param>
		/// <param name="e">The event data</param>
		private void cbBrushSpecification_Click(object sender, EventArgs e)
		{
			// Rereads the BrushSpecification folder on each click so files added since opening
			// appear; the folder was created in InitializeEdit.
			cbBrushSpecification.Items.Clear();
			_brushSpecificationValue = rsControllerInfo.BaseDirectory;
			string[] Files = Directory.GetFiles(_brushSpecificationValue + @"\BrushSpecification", "*.bs");
			foreach (string s in Files)
			{
				if (!cbBrushSpecification.Items.Contains(s))
				{
					string[] bsData = s.Split('\\', '/');
					string bs = bsData[bsData.Length - 1].ToString();
					string[] strArray = bs.Split('.');
					cbBrushSpecification.Enabled = true;
					cbBrushSpecification.Items.Add(strArray[0].ToString());
				}
			}
			if (cbBrushSpecification.Items.Count > 0)
			{
				cbBrushSpecification.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The <c>CreatePaintProgram_KeyPress</c> method
		/// listens for keypress events and performs actions accordingly.
		/// </summary>
		/// <param name="sender">The object which fires the event</param>
		/// <param name="e">The event data</param>
		private void CreatePaintProgram_KeyPress(object sender, KeyPressEventArgs e)
		{

			// Enter runs the same create path as the Create button.
			if (e.KeyChar == '\r')
			{
				btnCreate_Click(sender, e);
			}
			else if (e.KeyChar == (char)Keys.Escape)
			{
				PaintAddin.browserWindow.ClosePropertiesSettingEditor();
			}
		}


		#region VALIDATIONS
		/// <summary>
		/// Whether the program name format is valid
		/// </summary>
		/// <returns>True if in proper format. False otherwise</returns>
		private bool IsValidRapidName()
		{
			bool isValidName = true;
			string programName = this.tbProgramName.Text.Trim();
			// Empty or whitespace names fail; otherwise the task decides whether the name is a
			// legal RAPID identifier in its scope.
			if (string.IsNullOrEmpty(programName) || !currentTask.Task.IsValidRapidNameInTaskScope(programName))
			{
				isValidName = false;
			}

			return isValidName;
		}

		private void SetButtonStatus()
		{
			// Create is enabled only with a non-blank name and a selected brush specification; the
			// workpiece is not required.
			btnCreate.Enabled = !string.IsNullOrEmpty(this.tbProgramName.Text.Trim())
				 && this.cbBrushSpecification.SelectedItem != null;
		}
		#endregion

		#region Auto generated codes
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Button btnCreate;
		private Button btnClose;
		private Label label2;
		private TextBox tbProgramName;
		private Label label4;
		private Label lblWorkpiece;
		private ComboBox comboBox1;
		/// <summary>
		/// Table of browser program names, refilled by ReadFromPaintBrowser and scanned by
		/// InitializeEdit.
		/// </summary>
		private Hashtable hProgramNames = new Hashtable();
		/// <summary>
		/// Replaced with the reserved name list in InitializeEdit.
		/// </summary>
		private ArrayList internalPrograms = new ArrayList();
		private DRAVEVIO.Robotics.RobotStudio.Stations.Station station = (DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as DRAVEVIO.Robotics.RobotStudio.Stations.Station);
		private System.Windows.Forms.Panel panel1;
		private ComboBox cbBrushSpecification;
		private TableLayoutPanel tableLayoutPanel1;
		#region Nested Classes
		/// <summary>
		/// Sorts a group of integers
		/// </summary>
		public class SortIntegers : System.Collections.IComparer
		{
			int IComparer.Compare(object x, object y)
			{
				return (new System.Collections.CaseInsensitiveComparer().Compare(y, x));
			}
		}

		/// <summary>
		/// Sorts numeric strings by their integer value, ascending
		/// </summary>
		private class SortNumericStrings : System.Collections.IComparer
		{
			int IComparer.Compare(object x, object y)
			{
				return int.Parse(x.ToString()).CompareTo(int.Parse(y.ToString()));
			}
		}
		#endregion

		/// <summary>
		/// Releases designer components, then the base control.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCreate = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.tbProgramName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lblWorkpiece = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbBrushSpecification = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCreate
			// 
			this.btnCreate.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnCreate.Location = new System.Drawing.Point(3, 3);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(75, 23);
			this.btnCreate.TabIndex = 3;
			this.btnCreate.Text = "Create";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnClose.Location = new System.Drawing.Point(84, 3);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(4, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Program Name";
			// 
			// tbProgramName
			// 
			this.tbProgramName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbProgramName.Location = new System.Drawing.Point(6, 28);
			this.tbProgramName.MaxLength = 32;
			this.tbProgramName.Name = "tbProgramName";
			this.tbProgramName.Size = new System.Drawing.Size(160, 20);
			this.tbProgramName.TabIndex = 0;
			this.tbProgramName.TextChanged += new System.EventHandler(this.tbProgramName_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(4, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(98, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Brush Specification";
			// 
			// lblWorkpiece
			// 
			this.lblWorkpiece.AutoSize = true;
			this.lblWorkpiece.Location = new System.Drawing.Point(4, 54);
			this.lblWorkpiece.Name = "lblWorkpiece";
			this.lblWorkpiece.Size = new System.Drawing.Size(59, 13);
			this.lblWorkpiece.TabIndex = 9;
			this.lblWorkpiece.Text = "Workpiece";
			// 
			// comboBox1
			// 
			this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(6, 74);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 21);
			this.comboBox1.TabIndex = 1;
			this.comboBox1.Visible = false;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			this.comboBox1.Click += new System.EventHandler(this.comboBox1_Click);
			this.comboBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CreatePaintProgram_KeyPress);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cbBrushSpecification);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.lblWorkpiece);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.tbProgramName);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(172, 150);
			this.panel1.TabIndex = 11;
			// 
			// cbBrushSpecification
			// 
			this.cbBrushSpecification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbBrushSpecification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBrushSpecification.FormattingEnabled = true;
			this.cbBrushSpecification.Location = new System.Drawing.Point(6, 74);
			this.cbBrushSpecification.Name = "cbBrushSpecification";
			this.cbBrushSpecification.Size = new System.Drawing.Size(160, 21);
			this.cbBrushSpecification.TabIndex = 2;
			this.cbBrushSpecification.SelectedIndexChanged += new System.EventHandler(this.cbBrushSpecification_SelectedIndexChanged);
			this.cbBrushSpecification.Click += new System.EventHandler(this.cbBrushSpecification_Click);
			this.cbBrushSpecification.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CreatePaintProgram_KeyPress);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.btnCreate, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnClose, 1, 0);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 101);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(162, 31);
			this.tableLayoutPanel1.TabIndex = 10;
			// 
			// NewProgram
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(172, 150);
			this.CausesValidation = false;
			this.Controls.Add(this.panel1);
			this.MinimumSize = new System.Drawing.Size(100, 100);
			this.Name = "NewProgram";
			this.Size = new System.Drawing.Size(172, 150);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CreatePaintProgram_KeyPress);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Each selection or text change re-evaluates the Create button through
			// SetButtonStatus.
			this.SetButtonStatus();
		}

		private void cbBrushSpecification_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.SetButtonStatus();
		}

		private void tbProgramName_TextChanged(object sender, EventArgs e)
		{
			// Typing a name enables or disables Create immediately.
			this.SetButtonStatus();
		}
	}
}
