/*
 * Static helpers that change paint targets, brush colours and program records for the add-in.
 * ModifyOrienation and AlignOrientation collect NodePaintL instructions from the selected tree
 * nodes and look up their targets. They then change target orientation inside one undo step and
 * log failures through PaintAddin.ErrorLog instead of throwing. LoadBrushColorCollection and
 * UpdateBrushColorCollection fill a controller's brush indicator colours from files, using index 1
 * for the first entry, and CheckIfColorCollectionIsEmpty decides whether the XML values are
 * applied. CreateProgram records new programs in PaintAddin's shared tables, which the other paint
 * program code reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Resources;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Math;

using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
public partial class Helper
{
/// <summary>
///     Modifies the orienation.
/// </summary>
/// <param name="paintStrokeNod"> <see cref="IList{TreeNode}" />The Paintstroke lists.</param>
/// <param name="rotate"> <see cref="Rotate" /> The degrte of rotation.</param>
/// <param name="currentTask"> <see cref="LgTask" />The current task.</param>
public static void ModifyOrienation(IList<TreeNode> paintStrokeNod, Rotate rotate, LgTask currentTask)
{
// For any other Rotate value msgReq stays empty, so the log entry at the end carries no text.
string msgReq = string.Empty;
if (rotate == Rotate.FLIP180)
{
msgReq = ResManager.GetString("MSG_TARGET_FLIPPED");
}
else if (rotate == Rotate.CLOCKWISE)
{
msgReq = ResManager.GetString("MSG_TARGET_ROTCLKWISE");
}
else if (rotate == Rotate.COUNTERCLOCKWISE)
{
msgReq = ResManager.GetString("MSG_TARGET_ROT_COUNTERCLKWISE");
}

//undo log
string undoLogCurrentMethod = rotate.ToString().ToLowerInvariant();
// The undo step opens before the try. A non-null undoLogCurrentMethod means the step is still
// open; the catch ends it and clears the name so the finally does not end it a second time.
PaintAddin.UndoStepStart(undoLogCurrentMethod, false);
try
{
var target = new RsTarget(new RsWorkObject(), new RsRobTarget());
SyncValidActiveTask(currentTask);

string eventSource = currentTask.Task.Parent.ToString();
List<NodePaintL> allSelectedinstructions = new List<NodePaintL>();

// The selection must hold one node kind only. A mixed selection returns here without rotating
// anything, and the finally still closes the undo step.
if (paintStrokeNod.OfType<NodePaintL>().Count() == paintStrokeNod.Count())
{
allSelectedinstructions = paintStrokeNod.OfType<NodePaintL>().ToList();
}
else if (paintStrokeNod.OfType<NodeStroke>().Count() == paintStrokeNod.Count())
{
// Strokes are flattened one level, into their direct NodePaintL children, in tree order.
allSelectedinstructions = paintStrokeNod.OfType<NodeStroke>().SelectMany(inst => inst.Nodes.OfType<NodePaintL>(), (inst, inst1) => new { inst, inst1 }).Select(@t => @t.inst1).ToList();
}
else if (paintStrokeNod.OfType<NodeProcedure>().Count() == paintStrokeNod.Count())
{
// Procedures are flattened two levels: procedure, then PaintInstructionNode, then NodePaintL.
allSelectedinstructions =
paintStrokeNod.OfType<NodeProcedure>().SelectMany(inst => inst.Nodes.OfType<PaintInstructionNode>(), (inst, inst1) => new { inst, inst1 })
.SelectMany(@t => @t.inst1.Nodes.OfType<NodePaintL>(), (@t, inst2) => new { @t, inst2 }).Select(@t => @t.inst2).ToList();
}
else
return;

var strTrgets = (from listItems in allSelectedinstructions
select GetTargetFromInstruction(listItems.RsInstruction)).ToList();

// The enum's underlying numeric value is used directly as the rotation angle in degrees.
var angle = Convert.ToInt32(rotate);
var Q180 = new Matrix4(new Vector3(), new Vector3(0, 0, Globals.DegToRad(angle)));
strTrgets.ForEach(tar =>
{
RotateAroundZ(tar, angle);
});

PaintAddin.OutputLog(LogMessageSeverity.Information, eventSource, msgReq);
}
catch (Exception ex)
{
// The undo step is ended before the error is logged, so a partial rotation is still recorded as
// one step.
if (undoLogCurrentMethod != null)
{
PaintAddin.UndoStepEnd();
undoLogCurrentMethod = null;
}
PaintAddin.ErrorLog(ex);
}
finally
{
if (undoLogCurrentMethod != null)
{
//undo log
PaintAddin.UndoStepEnd();
undoLogCurrentMethod = null;
}
}
}

/// <summary>
///     This method aligns the target orientation for all selected targets
/// </summary>
/// <param name="paintStrokeNod"> <see cref="IList{TreeNode}" />The Paintstroke lists.</param>
/// <param name="currentTask"> <see cref="LgTask" />The current task.</param>
public static void AlignOrientation(IList<TreeNode> paintStrokeNod, LgTask currentTask)
{
// This stays null until UndoStepStart runs, so a failure before that point does not make the
// finally end a step that was never opened.
string undoLogCurrentMethod = null;
try
{
List<RsRobTarget> UniqueTargets = new List<RsRobTarget>();

//undo log
string eventSource = currentTask.Task.Parent.ToString();
undoLogCurrentMethod = (eventSource + " : Align Orientation").ToString();
PaintAddin.UndoStepStart(undoLogCurrentMethod, false);

SyncValidActiveTask(currentTask);

// Only NodeStroke entries are read here; other node kinds in the selection are ignored. The list
// keeps stroke order, and that order decides which targets count as first and last.
UniqueTargets = paintStrokeNod.OfType<NodeStroke>().SelectMany(inst => inst.Nodes.OfType<NodePaintL>(), (inst, inst1) => new { inst, inst1 })
.Select(t => t.inst1).Select(inst => GetTargetFromInstruction(inst.RsInstruction).RobTarget).ToList();

if (UniqueTargets.Count > 0)
{
// If a lookup returns no targets, the [0] index below throws, and the catch only logs the error.
RsTarget[] sndLastTargets = currentTask.Task.FindTargetsByRobTarget(UniqueTargets[UniqueTargets.Count - 1]);
RsTarget[] firstTargets = currentTask.Task.FindTargetsByRobTarget(UniqueTargets[0]);

Vector3 sndLstTrgPos = sndLastTargets[0].Transform.GlobalMatrix.Translation;
Vector3 firstTargetPos = firstTargets[0].Transform.GlobalMatrix.Translation;
Vector3 firstTargetZ_Axis = new Vector3(firstTargets[0].Transform.GlobalMatrix.z.x, firstTargets[0].Transform.GlobalMatrix.z.y, firstTargets[0].Transform.GlobalMatrix.z.z);


// The new X axis points from the first target to the last one.
Vector3 x_axis = sndLstTrgPos.Subtract(firstTargetPos);
x_axis.Normalize();
// The new Y axis is X cross Z. Example: with X=(1,0,0) and Z=(0,0,1), Y=(0,-1,0), and the frame
// built below has first axis (0,-1,0), second (1,0,0) and third (0,0,1). That frame is
// right-handed, since (0,-1,0)×(1,0,0)=(0,0,1).
Vector3 y_axis = x_axis.Cross(firstTargetZ_Axis);
y_axis.Normalize();


foreach (RsRobTarget uniqTrgt in UniqueTargets)
{
RsTarget[] tempTargets = currentTask.Task.FindTargetsByRobTarget(uniqTrgt);
// The work object's global frame is inverted so that the new global frame can be expressed
// relative to the work object.
Matrix4 objFrame = tempTargets[0].WorkObject.ObjectFrame.GlobalMatrix;

// Each target keeps its own global position. Only the orientation is replaced, and every target
// reuses the first target's Z axis unchanged.
Matrix4 newTargetFrame = new Matrix4(y_axis, x_axis, firstTargetZ_Axis, tempTargets[0].Transform.GlobalMatrix.Translation);
objFrame.InvertRigid();

// RobTarget frames are stored relative to their work object, so the local frame is
// inverse(objectFrame) × globalFrame.
uniqTrgt.Frame.Matrix = objFrame * newTargetFrame;
}
}
}
catch (Exception ex)
{
PaintAddin.ErrorLog(ex);
}
finally
{
if (undoLogCurrentMethod != null)
{
//undo log
PaintAddin.UndoStepEnd();
undoLogCurrentMethod = null;
}
}
}

/// <summary>
///     Return a list of the selected nodes in boundaries or fillings node.
/// </summary>
/// <param name="node"><see cref="TreeNode" /> The current node.</param>
/// <returns>
///     <see cref="ArrayList" />The sub nodes
/// </returns>
internal static ArrayList GetSubNodes(TreeNode node)
{
// A null node gives an empty list rather than null.
var subNodes = new ArrayList();
if (node != null)
{
try
{
// Only direct NodePaintL children are returned; deeper descendants are not searched.
subNodes.AddRange(node.Nodes.OfType<NodePaintL>().ToList());
}
catch (Exception ex)
{
PaintAddin.ErrorLog(ex);
}
}
return subNodes;
}

/// <summary>
///     Gets the paint strokes.
/// </summary>
/// <param name="procedureNode">
///     <see cref="TreeNode" /> The procedure node, contains all strokes for a given type(Boundary
///     or Filling or Seam) under it.
/// </param>
/// <returns>
///     <see cref="ArrayList" />The sub nodes
/// </returns>
internal static ArrayList GetPaintStrokes(TreeNode procedureNode)
{
var Paintstrokes = new ArrayList();
try
{
if (procedureNode != null)
{
// Only direct NodeStroke children are collected. A null node or an error gives an empty list.
Paintstrokes.AddRange(procedureNode.Nodes.OfType<NodeStroke>().ToList());
return Paintstrokes;
}
return Paintstrokes;
}
catch (Exception ex)
{
PaintAddin.ErrorLog(ex);
return Paintstrokes;
}
}

/// <summary>
///     Used to round the orientation and position values.
/// </summary>
/// <param name="robTarget">The robtarget whose orientation/position has to be rounded.</param>
public static Matrix4 RoundTargetPositionAndOrienation(RsRobTarget robTarget)
{
Vector3 posVect;
Matrix4 robTrgtVar = robTarget.Frame.Matrix;
// Each coordinate is rounded to five decimals, so 123.4567891 becomes 123.45679. The robTarget
// itself is not written here.
posVect = new Vector3(System.Math.Round(robTrgtVar.Translation.x, 5), System.Math.Round(robTarget.Frame.Matrix.Translation.y, 5),
System.Math.Round(robTarget.Frame.Matrix.Translation.z, 5));
// The orientation is not rounded; it is rebuilt from the ZYX Euler angles of the current frame.
return new Matrix4(posVect, robTarget.Frame.Matrix.EulerZYX);
}
/// <summary>
/// This method will give the last saved file name
/// </summary>
/// <param name="addinPath">The path for the tpl files.</param>
/// <returns>name of the last saved tpl file</returns>
public static string GetLastSavedFile(string addinPath)
{
try
{
string lastSavedFile = string.Empty;
if (Directory.Exists(addinPath))
{
string[] tpl = Directory.GetFiles(addinPath, "*.tpl");
// The file with the largest write time wins, and on a tie the file found first is kept. A missing
// folder or a folder without .tpl files returns an empty string.
long ticks = 0;
foreach (string filePath in tpl)
{
String fileName = Path.GetFileName(filePath);
Int64 ft = File.GetLastWriteTime(filePath).ToFileTime();
if (ft > ticks)
{
ticks = ft;
lastSavedFile = fileName;
}
}
}

return lastSavedFile;
}
catch (Exception ex)
{
PaintAddin.ErrorLog(ex);
return string.Empty;
}
}

/// <summary>
/// Gets the controller tree controls.
/// </summary>
/// <returns>
/// <see cref="List{TreeView}"/> All the controcller tree controls.
/// </returns>
public static List<TreeView> GetControllerTreeControls()
{
try
{
List<TreeView> treeControls = new List<TreeView>();
PpBrowser browserWindow = PaintAddin.browserWindow;
TreeView treeViewLi = null;
// Only controllers with a virtual controller get an entry. The entry is the first control on the
// tab named by the controller's ShortName, cast to TreeView.
for (int itemControl = 0; itemControl < PaintAddin.myVc.RsVirtControllers.List.Count; itemControl++)
{
PpRsControllerInfo rsControllerInfo = PaintAddin.myVc.RsVirtControllers.List[itemControl];

if (rsControllerInfo.VirtController != null)
{
treeViewLi = browserWindow.TabCtrl.TabPages[rsControllerInfo.ShortName].Controls[0] as TreeView;
treeControls.Add(treeViewLi);
}
}
return treeControls;
}
catch (Exception ex)
{
PaintAddin.ErrorLog(ex);
// A failure, such as a missing tab, returns null, while having no controllers returns an empty
// list.
return null;
}
}

/// <summary>
/// Sets the selection mode in the RobotStudio environment.
/// </summary>
/// <param name="mode">The Selection Mode</param>
/// <returns>Operation status.</returns>
public static bool SetSelectionMode(SelectionModes mode)
{
try
{
// Iterate all 3D windows and set SelectionMode
foreach (Window window in UIEnvironment.Windows)
{
// Only the first 3D document window found is changed. The method returns false when no such window
// exists.
if (window is DocumentWindow && window.Control is GraphicControl)
{
GraphicControl gfxCtrl = window.Control as GraphicControl;
if (gfxCtrl != null)
{
gfxCtrl.Picker.SelectionMode = mode;
return true;
}
}
}
}
catch (Exception ex)
{
PaintAddin.ErrorLog(ex);
}
return false;
}

/// <summary>
/// Updates the brush color collection.
/// </summary>
/// <param name="BrushDefn">The brush definition.</param>
/// <param name="rsControllerInfo">The controller info.</param>
public static void UpdateBrushColorCollection(string BrushDefn, PpRsControllerInfo rsControllerInfo)
{
try
{
Station station = Project.ActiveProject as Station;
RsIrc5Controller controller = null;
// If no controller matches ShortName, controller stays null and the next line throws into the
// catch.
station.Irc5Controllers.TryGetIrc5Controller(rsControllerInfo.ShortName, out controller);


BrushColorCollection brushIndicatorColors = controller.BrushIndicatorColors;

// The file is expected at BaseDirectory\BrushSpecification\<BrushDefn>.bs.
if (File.Exists((rsControllerInfo.BaseDirectory + @"\BrushSpecification\" + BrushDefn + ".bs")))
{
using (FileStream fileStream = new FileStream((rsControllerInfo.BaseDirectory + @"\BrushSpecification\" + BrushDefn + ".bs"), FileMode.Open, FileAccess.Read))
using (StreamReader sr = new StreamReader(fileStream))
{

int count = 0;
string readLine = sr.ReadLine();
while (readLine != null)
{
// Blank lines are skipped and not counted, so the n-th non-empty line sets index n, starting at 1.
// The third comma-separated field is read as a 32-bit ARGB value. A line with fewer than three
// fields throws, and the colours set before it remain.
if (readLine != "")
{
count++;
string[] strSplitLine = readLine.Split(',');
int rgbval = Convert.ToInt32(strSplitLine[2].ToString());
Color clr = Color.FromArgb(rgbval);
brushIndicatorColors[count] = clr;
}
readLine = sr.ReadLine();
}
}
}
else
{
PaintAddin.OutputLog(LogMessageSeverity.Error, rsControllerInfo.ShortName, "Update BrushColorCollection Cannot find file");
}
}
catch (Exception ex)
{
PaintAddin.ErrorLog(ex);
}
}

/// <summary>
/// Loads the brush color collection.
/// </summary>
/// <param name="controllerIndex">index of the controller.</param>
public static void LoadBrushColorCollection(int controllerIndex)
{
try
{
XmlDocument xmlDocument = new XmlDocument();
int count = 0;
Station station = Project.ActiveProject as Station;
BrushColorCollection brushColorCollection = station.Irc5Controllers[controllerIndex].BrushIndicatorColors;

// The folder is created when missing so that the default file can be written into it.
if (!Directory.Exists(ppSupport.AppSettings.cBrushColorCollectionDirectory))
{
Directory.CreateDirectory(ppSupport.AppSettings.cBrushColorCollectionDirectory);
}

if (!File.Exists(Path.Combine(ppSupport.AppSettings.cBrushColorCollectionDirectory, "BrushColorSelector.xml")))
{
// A missing XML file is first created from the collection's current colours and then loaded by the
// block below.
CreateBrushColorCollectionFile(brushColorCollection);
}

if (File.Exists(Path.Combine(ppSupport.AppSettings.cBrushColorCollectionDirectory, "BrushColorSelector.xml")))
{
xmlDocument.Load(Path.Combine(ppSupport.AppSettings.cBrushColorCollectionDirectory, "BrushColorSelector.xml"));

XmlNodeList configuration = xmlDocument.GetElementsByTagName("ApplyToAllStations");
XmlNodeList brush = xmlDocument.GetElementsByTagName("Brush");

// The file is applied only when at least one of indices 1 to 99 is empty, so a fully set
// collection is never overwritten.
if (CheckIfColorCollectionIsEmpty(brushColorCollection) == true)
{
foreach (XmlNode xmlNodeConf_Element in configuration)
{
// Only the exact string "True" selects CurrentColor; any other value selects OriginalColor. The
// Brush elements are assigned to indices 1, 2, 3 and so on, in document order.
if (xmlNodeConf_Element.Attributes["Value"].Value == "True")
{
foreach (XmlNode xmlNodeBrush_Element in brush)
{
count++;
int currentBrushIntColor = Convert.ToInt32(xmlNodeBrush_Element.Attributes["CurrentColor"].Value);
brushColorCollection[count] = Color.FromArgb(currentBrushIntColor);
}
}
else
{
foreach (XmlNode xmlNodeBrush_Element in brush)
{
count++;
int originalBrushIntColor = Convert.ToInt32(xmlNodeBrush_Element.Attributes["OriginalColor"].Value);
brushColorCollection[count] = Color.FromArgb(originalBrushIntColor);
}
}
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
/// Checks if color collection is empty.
/// </summary>
/// <param name="colorCollection">The color collection.</param>
/// <returns>Whether the collection is empty.</returns>
public static bool CheckIfColorCollectionIsEmpty(BrushColorCollection colorCollection)
{
bool isEmpty = false;

// Indices 1 to 99 are checked, and the loop stops at the first empty colour. The result is false
// only when all 99 colours are set.
for ( int i = 1; i <= 99; i++)
{
if (colorCollection[i].IsEmpty == true)
{
isEmpty = true;
break;
}
else
{
isEmpty = false;
}
}

return isEmpty;
}
/// <summary>
/// This method finds the active program name.
/// </summary>
/// <returns>Returns the active program name.</returns>
public static string FindActiveProgram()
{
string activeProgramName = string.Empty;

try
{
Station station = Project.ActiveProject as Station;

// The loop body does not use ppPathProc, so the result is the active procedure's module name when
// the task has at least one path procedure, and an empty string otherwise.
if (station.ActiveTask != null)
{
RsTask paintTask = station.ActiveTask;

foreach (RsPathProcedure ppPathProc in paintTask.PathProcedures)
{
activeProgramName = station.ActiveTask.ActivePathProcedure.ModuleName;
}
}
}
catch (Exception ex)
{
PaintAddin.ErrorLog(ex);
}
return activeProgramName;
}
/// <summary>
/// This method creates a program.checks if any program with the same name exists,else creates with the given name.
/// </summary>
/// <param name="programName">Name of the new program.</param>
/// <param name="brushSpecs">The brush specification.</param>
/// <param name="workPiece">The work piece.</param>
/// <param name="controllerName">Name of the controller.</param>
/// <returns>if program exists returns true else returns false</returns>
public static bool CreateProgram(string programName, string brushSpecs, string workPiece, string controllerName)
{
bool programExists = false;
// Programs are keyed by name and controller, so "Demo;Ctrl1" and "Demo;Ctrl2" can both exist. The
// stored value is "brushSpecs;workPiece".
if (!PaintAddin.htProgramAssociations.Contains(programName + ";" + controllerName))
{
PaintAddin.programName = programName;
PaintAddin.brushDefn = brushSpecs;
PaintAddin.workPiece = workPiece;
// For the program "Demo", the procedure key becomes "mainDemo;Demo".
string mainProcedure = "main" + programName;
PaintAddin.htProgramAssociations.Add((programName + ";" + controllerName), (brushSpecs + ";" + workPiece));

if (!PaintAddin.HtProgramProcedure.Contains(mainProcedure + ";" + programName))
{
PaintAddin.HtProgramProcedure.Add((mainProcedure + ";" + programName), programName);
}
programExists = false;
}
else
{
// A duplicate leaves the PaintAddin fields and tables unchanged and returns true, so true here
// means no program was created.
MessageBox.Show("Program with the same name already exists", "Create Paint Program", MessageBoxButtons.OK, MessageBoxIcon.Error);
programExists = true;
}
return programExists;
}

}
}
