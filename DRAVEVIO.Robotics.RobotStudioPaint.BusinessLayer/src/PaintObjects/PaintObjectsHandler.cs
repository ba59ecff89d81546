/*
 * Builds the paint-object model of a paint station from the RAPID path procedures already in its
 * controllers' tasks. InitializePaintObjects walks each controller and task and groups path
 * procedures into PaintProgram objects by module name. It then marks valid SetBrush instructions
 * that use the first template's end brush number with an EndBrush attribute, and passes each path
 * to CreatePaintStrokeObjects. That method numbers the path's instructions 1..N in a dictionary,
 * and CreateNextPaintStroke cuts the dictionary into PaintStroke elements plus a shared element
 * for instructions outside any stroke, removing grouped entries and recursing on what is left. The
 * currentController and dataObject fields are set during initialization and read by the
 * brush-specification lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintObjects
{
    /// <summary>
    /// Keeps per-run state: the controller being walked and the data-access object.
    /// InitializePaintObjects must run first, because GetBrushWithNoPaintFlow reads both.
    /// </summary>
    public class PaintObjectsHandler
    {
        public enum TriggerType
        {
            StartTrigger,
            EndTrigger,
            Other
        }

        /// <summary>
        /// The controller that is currently being initialized.
        /// </summary>
        private PaintController currentController;

        /// <summary>
        /// Replaced by each InitializePaintObjects call, even when the station is null, and used by
        /// GetBrushWithNoPaintFlow to read brush values; before the first call it is null.
        /// </summary>
        private PaintDataObject dataObject;

        /// <summary>
        /// Initialize paint objects from pre-existing RAPID programs.
        /// </summary>
        public void InitializePaintObjects()
        {

            dataObject = new PaintDataObject();
            // With no station there is nothing to walk, so the method stops after the data object
            // is replaced and leaves currentController as it was.
            if (PaintStation.Instance == null)
                return;
            // Templates are loaded before any path is processed, ahead of the per-path step that
            // reads the station's first paint template.
            PaintStation.Instance.LoadPaintTemplates();

            foreach (PaintController controller in PaintStation.Instance.Controllers)
            {
                // Stored in the field so brush-specification lookups made while this controller's
                // paths are processed resolve files under its BaseDirectory.
                currentController = controller;

                foreach (PaintTask task in controller.Tasks)
                {
                    // The program list is rebuilt from the task's path procedures on every call,
                    // so a second initialization does not leave the earlier programs in the list.
                    task.Programs.Clear();
                    // Create a new PaintProgram and PaintPath for each RsPathProcedure in the task.
                    foreach (RsPathProcedure procedure in task.Task.PathProcedures)
                    {

                        // The flag is true when a program with this module name is already in the
                        // task. The first procedure of a module creates the program and later ones
                        // append their paths to it; procedures A and B in module M give one
                        // program M with two paths, in procedure order.
                        var isFirstPath = CheckIfProgramExists(procedure.ModuleName, task, out var program);

                        PaintPath paintPath;
                        if (!isFirstPath)
                        {
                            PaintProgram paintProgram = new PaintProgram(task, procedure.ModuleName);
                            paintPath = new PaintPath(paintProgram, procedure);
                            paintProgram.PathCollection.Add(paintPath);
                            task.Programs.Add(paintProgram);
                        }
                        else
                        {
                            paintPath = new PaintPath(program, procedure);
                            program.PathCollection.Add(paintPath);

                        }

                        // Must run before CreatePaintStrokeObjects, because CreateNextPaintStroke
                        // finds the end brush number only through the EndBrush attribute stamped
                        // here.
                        AssignInitialSetBrushAttributes(paintPath);

                        CreatePaintStrokeObjects(paintPath);
                    }
                }
            }
        }

        /// <summary>
        /// This method assigns an attribute named "EndBrush" with a value of 1
        /// to the SetBrush instruction when the brush in this SetBrush instruction
        /// is same as the EndBrush
        /// This attribute will be subsequently used in the CreateNextPaintStroke()
        /// method to detect the End Brush and create the next 
        /// PaintStroke Element to form the paint stroke
        /// </summary>
        private void AssignInitialSetBrushAttributes(PaintPath path)
        {
            // Only the first paint template is used. If the preferences are null, endBrush is null
            // and nothing is stamped. If the template list is empty, FirstOrDefault returns null
            // and endBrush is null as well.
            var endBrush = PaintStation.Instance.PpPreferences?.Templates.PaintTemplatesList
                .FirstOrDefault()?.DeepClone();

            foreach (RsInstruction setBrush in path.Path.Instructions)
            {
                if (setBrush is RsActionInstruction)
                {
                    RsActionInstruction actionInstruction = setBrush as RsActionInstruction;
                    // A SetBrush that already carries EndBrush is skipped, so a value set earlier,
                    // including 0, is not overwritten when initialization runs again.
                    if (actionInstruction.Name.Equals("SetBrush") && Helper.IsValidSetbrush(setBrush)
                        && !actionInstruction.Attributes.ContainsAttributeKey("EndBrush"))
                    {
                        // The BrushNumber argument is compared as text; with an end brush number
                        // of 5, the argument "5" matches but "05" does not.
                        string brushNumber = setBrush.InstructionArguments?.FirstOrDefault(x => x.Name == "BrushNumber")?.Value;
                        if (endBrush != null)
                        {
                            if (brushNumber != null && brushNumber.Equals(endBrush.PaintEndBrushNumber.ToString()))
                            {
                                // Stamped with 1, and CreateNextPaintStroke tests for exactly 1;
                                // ReadIntAttribute returns 2 for a missing key, so unstamped
                                // instructions never count as end brushes.
                                WriteIntAttribute(setBrush, "EndBrush", 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Numbers the path's move, action and path-call instructions 1..N in procedure order,
        /// wraps each in a paint object, and then groups the whole range into strokes. Instructions
        /// of any other kind get no number, so the keys stay contiguous and N equals the dictionary
        /// count passed as the last index. An empty procedure adds nothing to the path.
        /// </summary>
        public void CreatePaintStrokeObjects(PaintPath paintPath)
        {
            // Maps 1-based sequence numbers to wrapped instructions, so the grouping can walk
            // ranges and remove grouped entries while the remaining entries keep their positions.
            Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation =
                            new Dictionary<int, PaintProjectObject>();
            RsPathProcedure pathProcedure = paintPath.Path;
            RsTask task = pathProcedure.Parent as RsTask;
            // Incremented just before each Add, so the first key is 1, matching the start index
            // handed to CreateNextPaintStroke.
            int paintStrokeInformationCount = 0;
            if (pathProcedure.Instructions.Count > 0)
            {
                foreach (RsInstruction instruction in pathProcedure.Instructions)
                {
                    if (instruction is RsMoveInstruction)
                    {
                        PaintMoveInstruction paintMoveInstruction = null;
                        // Only moves named exactly PaintL become PaintL entries; every other move
                        // is a plain Move, which the grouping lets sit inside a stroke but never
                        // uses to open one.
                        if (instruction.Name.Equals("PaintL"))
                        {
                            paintMoveInstruction = new PaintMoveInstruction(instruction as RsMoveInstruction,
                                   MoveInstructionType.PaintL, paintPath);
                        }
                        else
                        {
                            paintMoveInstruction = new PaintMoveInstruction(instruction as RsMoveInstruction,
                                   MoveInstructionType.Move, paintPath);
                        }

                        paintStrokeInformationCount++;
                        //Add the instructions into a Hashtable with a count for future references
                        paintStrokeInstructionAssociation.Add(paintStrokeInformationCount, paintMoveInstruction);
                    }

                    if (instruction is RsActionInstruction)
                    {
                        // An action with no arguments is stored as a PaintSequence rather than a
                        // PaintActionInstruction, so it is never tested as a SetBrush later.
                        if (instruction.InstructionArguments.Count == 0)
                        {
                            //No arguments for the RsActionInstructions
                            PaintSequence paintSequence = new PaintSequence(instruction as RsActionInstruction);
                            paintStrokeInformationCount++;
                            //Add the instructions into a Hashtable with a count for future references
                            paintStrokeInstructionAssociation.Add(paintStrokeInformationCount, paintSequence);
                        }
                        else
                        {
                            if (instruction.Name.Equals("SetBrush"))//SetBrush
                            {
                                // A valid SetBrush becomes a SetBrush-typed entry only if the task
                                // has a SetBrush instruction description; otherwise it is skipped
                                // and gets no number at all.
                                if (Helper.IsValidSetbrush(instruction))
                                {
                                    RsInstructionDescription setBrushInstructionDescription = default(RsInstructionDescription);
                                    if (task.InstructionDescriptions.TryGetInstructionDescription("SetBrush",
                                        out setBrushInstructionDescription))
                                    {
                                        PaintActionInstruction paintActionInstruction = new PaintActionInstruction(instruction as RsActionInstruction,
                                              ActionInstructionType.SetBrush, paintPath);

                                        paintStrokeInformationCount++;
                                        //Add the instructions into a Hashtable with a count for future references
                                        paintStrokeInstructionAssociation.Add(paintStrokeInformationCount, paintActionInstruction);
                                    }
                                }
                                else // Set Brush which does not have a valid BrushNumber
                                {
                                    // A SetBrush that fails IsValidSetbrush is kept as an Other
                                    // action, so it can sit inside a stroke but cannot match the
                                    // end brush number.
                                    PaintActionInstruction paintActionInstruction = new PaintActionInstruction(instruction as RsActionInstruction,
                                              ActionInstructionType.Other, paintPath);
                                    paintStrokeInformationCount++;
                                    //Add the instructions into a Hashtable with a count for future references
                                    paintStrokeInstructionAssociation.Add(paintStrokeInformationCount, paintActionInstruction);

                                }

                            }
                            else
                            {
                                PaintActionInstruction paintActionInstruction = new PaintActionInstruction(instruction as RsActionInstruction,
                                  ActionInstructionType.Other, paintPath);
                                paintStrokeInformationCount++;
                                //Add the instructions into a Hashtable with a count for future references
                                paintStrokeInstructionAssociation.Add(paintStrokeInformationCount, paintActionInstruction);
                            }
                        }
                    }

                    // Procedure calls are wrapped as PaintSequence entries and are grouped like
                    // argument-free actions.
                    if (instruction is RsPathCallInstruction)
                    {
                        PaintSequence paintSequence = new PaintSequence(instruction as RsPathCallInstruction);
                        paintStrokeInformationCount++;
                        paintStrokeInstructionAssociation.Add(paintStrokeInformationCount, paintSequence);
                    }
                }

                //Now create the paint strokes
                CreateNextPaintStroke(paintPath, paintStrokeInstructionAssociation, 1, paintStrokeInstructionAssociation.Count);
            }
        }

        /// <summary>
        /// Gets the brush value with NoPaintFlow which is considered "0" Osc 
        /// and "0" Flow in the generic brush file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string GetBrushWithNoPaintFlow(PaintPath path)
        {
            // The result stays empty when no brush qualifies or when reading the brush values
            // fails.
            string brushWithNoFlow = string.Empty;
            try
            {

                PaintProgram paintProgram = path.Program;
                // Resolved under the controller stored by InitializePaintObjects; if
                // currentController or dataObject has not been set yet, the exception is logged
                // and the empty string is returned.
                string dirPath = Path.Combine(currentController.BaseDirectory, "home/Paint/BrushSpecification");
                // Maps each brush number to a comma-separated text whose first two fields are
                // tested below.
                Dictionary<int, string> keyValuePairs = dataObject.GetBrushValues(dirPath, paintProgram.BrushSpecification);
                foreach (var key in keyValuePairs.Keys)
                {
                    string[] value = keyValuePairs[key].ToString().Split(',');
                    // A brush qualifies when its first two fields are exactly "0" and "0"; an
                    // entry 4 -> "0,0,..." returns "4". The first qualifying key in the
                    // dictionary's enumeration order wins, and a value with fewer than two fields
                    // throws, which ends the search with a log entry.
                    if (value[0].ToString() == "0" && value[1].ToString() == "0")
                    {
                        brushWithNoFlow = key.ToString();
                        return brushWithNoFlow;
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return brushWithNoFlow;
        }

        /// <summary>
        /// Checks if the Hashtable has entries for the End Brush
        /// </summary>
        /// <param name="paintStrokeInstructionAssociation"></param>
        /// <param name="tableCountNumber"></param>
        /// <param name="paintStrokeInformationCount"></param>
        /// <param name="brushPaint"></param>
        /// <returns></returns>
        private bool CheckDictionaryHasEndBrush(Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation,
                Int32 tableCountNumber, Int32 paintStrokeInformationCount, string brushPaint)

        {
            // Returns false when a SetBrush whose brush number equals brushPaint is found among
            // two or more entries, and also when the dictionary holds no SetBrush and no move.
            // Returns true when a SetBrush or move is present but no such match is, or when the
            // only entry is a matching SetBrush. CreateNextPaintStroke stores the result as
            // isTriggerNode, and true selects the grouping that closes one stroke at the end of
            // the range.
            bool isEndBrush = false;

            foreach (int instructionEntryKey in paintStrokeInstructionAssociation.Keys)
            {
                object instructionEntryValue = paintStrokeInstructionAssociation[instructionEntryKey];
                if (instructionEntryValue is PaintActionInstruction
                    && (instructionEntryValue as PaintActionInstruction).Type == ActionInstructionType.SetBrush)
                {
                    // With brushPaint "0", entries {1: SetBrush 5, 2: PaintL, 3: SetBrush 0} set
                    // true, true, then hit the match and return false. Only a match breaks the
                    // loop, so the outcome does not depend on enumeration order.
                    if ((instructionEntryValue as PaintActionInstruction).GetBrushNumber() == brushPaint && paintStrokeInstructionAssociation.Keys.Count > 1)
                    {
                        isEndBrush = false;
                        break;
                    }
                    else
                    {
                        isEndBrush = true;
                        continue;
                    }
                }
                else if (instructionEntryValue is PaintMoveInstruction)
                {
                    // Any move, PaintL or not, sets true; sequences and non-SetBrush actions leave
                    // the flag as it is.
                    isEndBrush = true;
                }
            }

            return isEndBrush;
        }

        /// <summary>
        /// This method sets the visibility of the RsInstruction to be true or false depending on the value in the
        /// attributes. This method is used during initialization of paint objects and during merging to
        /// restore the hidden state
        /// </summary>
        /// <param name="paintStroke"></param>
        /// <param name="inst"></param>
        private static void SetPaintStrokeState(PaintPathElement paintStroke, RsInstruction inst)
        {
            bool isVisible = true;
            if (inst.Attributes.ContainsAttributeKey("PaintStroke_Hidden_State"))
            {
                // The parsed value goes straight into IsHidden, so "True" hides the stroke;
                // bool.Parse throws for text other than True or False in any case. Without the
                // attribute, IsHidden keeps its value, and the last instruction that carries the
                // attribute decides the stroke's state.
                isVisible = bool.Parse((inst.Attributes["PaintStroke_Hidden_State"]).ToString());
                paintStroke.IsHidden = isVisible;
            }
        }

        ///<summary>
        ///CreateInstructionNodesUnderPaintStroke creates the PaintInstruction nodes under
        ///the PaintStroke object. For example: There is 1 paintStroke node and there are 4 rapid
        ///instructions inside the BEGIN....END. These 4 instructions will be added to the paintStrokeContents
        ///here and in GenerateBreadCrumb  they will be visible in the tree as paintInstructions
        ///under paintStroke
        /// </summary>
        /// <param name="PaintStrokeNodes"></param>
        /// <param name="procedureNode"></param>
        private void CreateInstructionNodesUnderPaintStroke(Hashtable PaintStrokeNodes, PaintPath procedureNode,
                Int32 tableCount, Int32 paintStrokeCount)
        {
            String recordNumber = String.Empty;
            var station = StationHelper.GetStation();
            Hashtable recordHashTable = new Hashtable();
            // The record number and contents come from whichever entry is enumerated last. Callers
            // key every Add by the current stroke number, so the table holds at most one entry and
            // its key is the number in the stroke's name.
            foreach (DictionaryEntry entry in PaintStrokeNodes)
            {
                recordNumber = entry.Key.ToString();
                recordHashTable = (Hashtable)entry.Value;
            }

            // An empty table, meaning no stroke has been registered, adds nothing.
            if (PaintStrokeNodes.Count > 0)
            {
                foreach (PaintPathElement paintStrokeNode in procedureNode.PathElements)
                {
                    String[] PaintStrokeString = paintStrokeNode.Name.Split('_');
                    // A stroke named "PaintStroke_3" splits into "PaintStroke" and "3", so it is
                    // filled only when the record key is 3; non-stroke elements fail the first
                    // test before part [1] is read.
                    if (paintStrokeNode.IsPaintStroke && recordNumber == PaintStrokeString[1].ToString() && recordHashTable.Count > 0)

                    {
                        // Walks every index of the caller's whole range, not just this stroke's
                        // keys. The Hashtable indexer gives null for an index that is not in the
                        // record, and null matches none of the type tests below, so only the
                        // stroke's own entries are added, in index order.
                        for (int hashTableCount = tableCount; hashTableCount <= paintStrokeCount; hashTableCount++)
                        {
                            PaintProjectObject entryValue = recordHashTable[hashTableCount] as PaintProjectObject;
                            // Every branch does the same thing; the Contains checks keep an entry
                            // from being listed twice in the stroke's contents.
                            if (IsPaintL(entryValue))
                            {
                                //paintInstruction is PaintL
                                if (!paintStrokeNode.PaintStrokeContents.Contains((PaintMoveInstruction)entryValue))
                                {
                                    paintStrokeNode.PaintStrokeContents.Add(entryValue);
                                }

                            }
                            else if (IsSetBrush(entryValue))
                            {
                                //paintInstruction is SetBrush
                                if (!paintStrokeNode.PaintStrokeContents.Contains(entryValue))
                                { 
                                    paintStrokeNode.PaintStrokeContents.Add(entryValue); ;
                                }

                            }
                            else if (entryValue is PaintActionInstruction)
                            {
                                //paintInstruction is ActionInstruction
                                if (!paintStrokeNode.PaintStrokeContents.Contains(entryValue))
                                {
                                    paintStrokeNode.PaintStrokeContents.Add(entryValue); ;
                                }

                            }
                            else if (entryValue is PaintMoveInstruction)
                            {
                                //theCurrentInformation is MoveInstruction
                                if (!paintStrokeNode.PaintStrokeContents.Contains(entryValue))
                                {
                                    paintStrokeNode.PaintStrokeContents.Add(entryValue); ;
                                }

                            }
                            else if (entryValue is PaintSequence)
                            {
                                //theCurrentInformation is Sequence
                                if (!paintStrokeNode.PaintStrokeContents.Contains(entryValue))
                                {
                                    paintStrokeNode.PaintStrokeContents.Add(entryValue); ;
                                }

                            }
                        }
                    }
                }
            }
        }

        private bool IsSetBrush(PaintProjectObject instructionEntryValue)
        {
            // True only for entries built from a valid SetBrush; argument-free actions and invalid
            // SetBrush entries are excluded.
            return (instructionEntryValue is PaintActionInstruction)
                                         && (instructionEntryValue as PaintActionInstruction).Type == ActionInstructionType.SetBrush;
        }

        private bool IsPaintL(PaintProjectObject instructionEntryValue)
        {
            // True only for moves named PaintL; plain moves and sequences give false.
            return (instructionEntryValue is PaintMoveInstruction) && (instructionEntryValue as PaintMoveInstruction).Type == MoveInstructionType.PaintL;
        }

        /// <summary>
        /// Removes whatever was grouped into a paintStroke from the list of instructions to be grouped
        /// </summary>
        /// <param name="paintStrokeInstructionAssociation"></param>
        /// <param name="paintStrokeContents"></param>
        /// <returns></returns>
        private Dictionary<int, PaintProjectObject> UpdatePaintStrokeHashTable(Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation, Hashtable paintStrokeContents)
        {
            // Edits the dictionary in place and returns the same instance, so the caller's running
            // loop and the recursive call both see the same reduced set of keys.
            foreach (int contentKey in paintStrokeContents.Keys)
            {
                if (paintStrokeInstructionAssociation.ContainsKey(contentKey))
                {
                    paintStrokeInstructionAssociation.Remove(contentKey);
                }
            }
            return paintStrokeInstructionAssociation;
        }
        /// <summary>
        ///   Writes an int value in the specified attribute
        /// </summary>
        /// <param name="Obj"></param>
        /// <param name="Key"></param>
        /// <param name="value"></param>
        public static void WriteIntAttribute(ProjectObject Obj, String Key, Int32 value)
        {
            try
            {
                // Writes only when the key is missing or the value read back differs, so an equal
                // value is not rewritten; any exception, such as from a null object, is swallowed
                // without a trace.
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // ReadIntAttribute gives 2 for a stored value that is not an int, so writing 2
                    // over such a value is skipped while any other value is written.
                    if (value != ReadIntAttribute(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch
            {
            }
        }

        public static Int32 ReadIntAttribute(ProjectObject Obj, String Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    // Returns the stored int, or 2 when the key is absent or the value does not
                    // unbox to Int32, for example a long or a string. Callers that test for 1
                    // therefore treat 2, like 0, as not set.
                    return (Int32)Obj.Attributes[Key];
                }
                else
                {
                    return (Int32)2;
                }
            }
            catch
            {
                return (Int32)2;
            }
        }

        ///<summary>
        /// Create paint nodes under the procedures. This method is called recursively and calls itself as required
        /// until the instruction count is exhausted.
        /// We use a hash table called paintStrokeInstructionAssociation where 
        /// we use a count as an identifier for the Paint Instruction(such as MoveInstruction, SetBrushintruction..
        /// etc). So the format of this hash table is <Count, PaintInstruction>. Each PaintInstructions is also associated
        /// with an RapidInstruction which can be used for 1-1 mapping
        /// We take all the instructions within a BEGIN...END block and group them into a PaintStroke node
        /// During the first iteration, the first count will always be from the beginning of the 
        /// hashtable and will end when we find the end brush number in the hashtable
        /// then the inner instructions are returned to the Create Instruction Method where
        /// we can call the CreateInstructionNodesUnderPaintStroke to associate the instructions under
        /// the PaintStroke node
        /// Once we have grouped they gets removed from the hashtable
        /// Then the second iteration starts where the count will now start from the end 
        /// of the of the records that we were processing and again do a similar find for
        /// the end brush number. 
        /// Restriction: We are currently only handling SetBrush Instructions to find the 
        /// end brush number. Assuming a SetBrush will be used to end a paint stroke
        ///</summary>
        private void CreateNextPaintStroke(PaintPath paintPath,
            Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation,
            Int32 tableCountNumber, Int32 paintStrokeInformationCount)
        {

            // Set on the first present entry of this call, so at most one candidate stroke element
            // is created per call.
            bool trigNodeVisited = false;
            bool isTriggerNode = false;
            // Stays empty when no SetBrush in the path is stamped with EndBrush 1.
            string endBrushNumber = "";
            RsInstruction setBrush = paintPath.Path.Instructions.FirstOrDefault(x => x.Name == "SetBrush");

            // Taken from the first stamped SetBrush in the whole path, not from the remaining
            // entries, so every recursive call uses the same end brush number.
            foreach (RsInstruction setBrushIns in paintPath.Path.Instructions)
            {
                if (setBrushIns is RsActionInstruction)
                {
                    RsActionInstruction actionInstruction = setBrushIns as RsActionInstruction;
                    if (actionInstruction.Name.Equals("SetBrush") && Helper.IsValidSetbrush(setBrushIns) 
                        && ReadIntAttribute(setBrushIns, "EndBrush") == 1)
                    {
                        endBrushNumber = setBrushIns.InstructionArguments.FirstOrDefault(x => x.Name.Equals("BrushNumber")).Value.ToString();
                        break;
                    }
                }
            }

            Hashtable paintStrokeContents = new Hashtable();
            int paintStrokeCount = paintPath.GetPaintStrokeCount();
            // One more than GetPaintStrokeCount returns; with two strokes counted, the new one is
            // named PaintStroke_3, and the same number keys paintStrokeNodes so
            // CreateInstructionNodesUnderPaintStroke can match the name.
            paintStrokeCount++;
            int tableIndex = tableCountNumber - 1; ;
            PaintMoveInstruction moveInstructionPreviousProcessed = null;
            // Every Add uses paintStrokeCount as the key, so this table holds only this call's
            // stroke; the guard before the last-index Add keeps a second Add from throwing.
            Hashtable paintStrokeNodes = new Hashtable();

            // Becomes true once a PaintL has opened the stroke. While it is false, plain moves,
            // other actions and sequences go to the shared non-stroke element instead, and in the
            // no-end-brush mode SetBrush entries do too.
            bool initialContents = false;
            // Non-stroke element, created lazily at most once per call, that collects entries
            // coming before any PaintL opens a stroke.
            PaintPathElement otherIns = null;
            #region Building Contents
            if (paintStrokeInstructionAssociation.Count > 0)
            {
                // Chooses the grouping mode for the whole call from the remaining entries. False
                // means a SetBrush with the end number is present: strokes close at that end brush
                // or at a PaintL carrying mps. True means one stroke is closed at the last index,
                // with a warning.
                isTriggerNode = CheckDictionaryHasEndBrush(paintStrokeInstructionAssociation, tableCountNumber
                    , paintStrokeInformationCount, endBrushNumber);
                PaintPathElement paintStroke = null;
                // Iterates the numeric range start..end and skips keys already removed, whether
                // they were grouped, moved to the non-stroke element, or removed by a recursive
                // call made earlier inside this loop.
                for (Int32 tableCount = tableCountNumber; tableCount <= paintStrokeInformationCount; tableCount++)
                {
                    if (paintStrokeInstructionAssociation.Count > 0 &&
                            paintStrokeInstructionAssociation.ContainsKey(tableCount))
                    {
                        PaintProjectObject currentInformation = paintStrokeInstructionAssociation[tableCount];
                        if (!trigNodeVisited)
                        {
                            // Created before its contents are known and added to the path only
                            // when a closing step finds it non-empty.
                            paintStroke = new PaintPathElement(paintPath, true);
                            paintStroke.Name = "PaintStroke_" + paintStrokeCount.ToString();
                            trigNodeVisited = true;
                        }

                        if (!isTriggerNode)
                        {
                            if (IsPaintL(currentInformation))
                            {
                                RsMoveInstruction paintL = ((PaintMoveInstruction)currentInformation).MoveInstruction;
                                // Skips the PaintL most recently collected after an end brush by
                                // GetAllInstructionCollection.
                                if (moveInstructionPreviousProcessed != currentInformation)
                                {
                                    PaintMoveInstruction paintInstruction = (PaintMoveInstruction)currentInformation;
                                    tableIndex = tableIndex + 1;
                                    paintStrokeContents.Add(tableCount, paintInstruction);
                                    if (paintStroke != null && (paintInstruction.MoveInstruction != null))
                                    {
                                        SetPaintStrokeState(paintStroke, paintInstruction.MoveInstruction);
                                    }
                                    // Marks the stroke as open, so the moves, actions and
                                    // sequences that follow join it.
                                    initialContents = true;
                                }

                                // A PaintL carrying an mps attribute closes the stroke right after
                                // itself, without an end brush.
                                if (paintL.Attributes.ContainsAttributeKey("mps"))
                                {
                                    if (paintStrokeContents.Count > 0)
                                    {

                                        // Closing sequence shared by the branches: register the
                                        // contents under the stroke number, add the stroke to the
                                        // path, copy the entries into its PaintStrokeContents,
                                        // drop the grouped keys, and recurse on the range of what
                                        // is left. Remaining keys 7, 8 and 12 give "7;12" and a
                                        // call for 7..12, in which the removed keys 9 to 11 are
                                        // skipped.
                                        paintStrokeNodes.Add(paintStrokeCount, paintStrokeContents);
                                        if (paintStroke != null && paintStrokeContents.Count > 0)
                                        {
                                            paintPath.PathElements.Add(paintStroke);
                                        }
                                        CreateInstructionNodesUnderPaintStroke(paintStrokeNodes, paintPath,
                                            tableCountNumber, paintStrokeInformationCount);
                                        Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation1 = UpdatePaintStrokeHashTable(paintStrokeInstructionAssociation, paintStrokeContents);
                                        initialContents = false;
                                        String entries = GetEntries(paintStrokeInstructionAssociation1);
                                        // An empty text means every entry has been grouped, which
                                        // ends the recursion along this branch.
                                        if (entries != "")
                                        {
                                            String[] colValues = entries.Split(';');
                                            int startIndex = Convert.ToInt32(colValues[0]);
                                            int endIndex = Convert.ToInt32(colValues[1]);
                                            CreateNextPaintStroke(paintPath, paintStrokeInstructionAssociation1,
                                               startIndex, endIndex);
                                        }

                                    }
                                }

                            }
                            else if (IsSetBrush(currentInformation))
                            {
                                // In this mode a SetBrush always joins the current stroke, even
                                // before any PaintL has opened it.
                                tableIndex = tableIndex + 1;
                                PaintActionInstruction actionInstruction = (PaintActionInstruction)currentInformation;
                                paintStrokeContents.Add(tableCount, actionInstruction);
                                if (paintStroke != null && (actionInstruction.ActionInstruction != null))
                                {
                                    SetPaintStrokeState(paintStroke, actionInstruction.ActionInstruction);
                                }
                                // A SetBrush at the last index has nothing after it to collect, so
                                // it goes to the final-closing branch below instead of the
                                // end-brush search.
                                if (tableCount + 1 <= paintStrokeInformationCount)
                                {
                                    // With end number "0" and entries 1 PaintL, 2 SetBrush 5, 3
                                    // PaintL, 4 SetBrush 0, 5 plain move, 6 PaintL, 7 SetBrush 5:
                                    // at key 4 the collection returns {5, 6}, the stroke gets keys
                                    // 1 to 6, those keys are removed, and the call recurses on
                                    // 7..7.
                                    if (actionInstruction.GetBrushNumber() == endBrushNumber) // This is paint flow = true
                                    {
                                        Dictionary<int, PaintProjectObject> instructionCollection;
                                        instructionCollection = GetAllInstructionCollection(tableCount,
                                         paintStrokeInformationCount, paintStrokeInstructionAssociation, actionInstruction);

                                        // PaintSequence entries in the collection match none of
                                        // these tests, so they stay in the dictionary and are
                                        // handled by the next call.
                                        foreach (int instructionEntry in instructionCollection.Keys)
                                        {
                                            PaintProjectObject theCurrentInformation = instructionCollection[instructionEntry];
                                            if (IsPaintL(theCurrentInformation))
                                            {
                                                tableIndex = tableIndex + 1;
                                                paintStrokeContents.Add(instructionEntry, (PaintMoveInstruction)theCurrentInformation);
                                                moveInstructionPreviousProcessed = (PaintMoveInstruction)theCurrentInformation;
                                            }
                                            else if (IsSetBrush(theCurrentInformation))
                                            {
                                                tableIndex = tableIndex + 1;
                                                paintStrokeContents.Add(instructionEntry, (PaintActionInstruction)theCurrentInformation);
                                            }
                                            else if (theCurrentInformation is PaintMoveInstruction ||
                                                theCurrentInformation is PaintActionInstruction)
                                            {
                                                tableIndex = tableIndex + 1;
                                                paintStrokeContents.Add(instructionEntry, theCurrentInformation);
                                            }
                                        }

                                        if (paintStrokeContents.Count > 0)
                                        {

                                            paintStrokeNodes.Add(paintStrokeCount, paintStrokeContents);
                                            if (paintStroke != null && paintStrokeContents.Count > 0)
                                            {
                                                paintPath.PathElements.Add(paintStroke);
                                            }
                                            CreateInstructionNodesUnderPaintStroke(paintStrokeNodes, paintPath
                                                , tableCountNumber, paintStrokeInformationCount);
                                            Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation1 = UpdatePaintStrokeHashTable(paintStrokeInstructionAssociation, paintStrokeContents);
                                            initialContents = false;
                                            String entries = GetEntries(paintStrokeInstructionAssociation1);
                                            if (entries != "")
                                            {
                                                String[] colValues = entries.Split(';');
                                                int startIndex = Convert.ToInt32(colValues[0]);
                                                int endIndex = Convert.ToInt32(colValues[1]);
                                                CreateNextPaintStroke(paintPath, paintStrokeInstructionAssociation1,
                                                  startIndex, endIndex);
                                            }
                                        }
                                    }
                                }
                                else if (paintStrokeInstructionAssociation != null)
                                {
                                    // No recursion follows this registration, because the last
                                    // index of the range has been reached.
                                    if (!paintStrokeNodes.ContainsKey(paintStrokeCount))
                                    {
                                        paintStrokeNodes.Add(paintStrokeCount,
                                        paintStrokeContents);
                                        if (paintStroke != null && paintStrokeContents.Count > 0)
                                        {
                                            paintPath.PathElements.Add(paintStroke);
                                        }
                                        CreateInstructionNodesUnderPaintStroke(paintStrokeNodes, paintPath
                                            , tableCountNumber, paintStrokeInformationCount);
                                        UpdatePaintStrokeHashTable(paintStrokeInstructionAssociation, paintStrokeContents);
                                    }
                                }
                            }
                            else if (currentInformation is PaintActionInstruction)
                            {
                                //paintInstruction is ActionInstruction
                                PaintActionInstruction currentAction = currentInformation as PaintActionInstruction;
                                // Inside an open stroke the action joins it; before any PaintL it
                                // goes to the non-stroke element and is removed from the
                                // dictionary so no later grouping picks it up.
                                if (initialContents)
                                {
                                    tableIndex = tableIndex + 1;
                                    paintStrokeContents.Add(tableCount, currentAction);
                                }
                                else
                                {
                                    if (otherIns == null)
                                    {
                                        // Added to the path when it is created, so within this
                                        // call it comes before the stroke, which is added only at
                                        // closing.
                                        otherIns = new PaintPathElement(paintPath, false);
                                        paintPath.PathElements.Add(otherIns);
                                    }
                                    otherIns.PaintStrokeContents.Add(currentAction);
                                    paintStrokeInstructionAssociation.Remove(tableCount);

                                }
                            }
                            else if (currentInformation is PaintMoveInstruction)
                            {
                                //theCurrentInformation is MoveInstruction
                                PaintMoveInstruction currentMove = (currentInformation as PaintMoveInstruction);
                                if (initialContents)
                                {
                                    tableIndex = tableIndex + 1;
                                    paintStrokeContents.Add(tableCount, currentMove);
                                }
                                else
                                {
                                    if (otherIns == null)
                                    {
                                        otherIns = new PaintPathElement(paintPath, false);
                                        paintPath.PathElements.Add(otherIns);
                                    }
                                    otherIns.PaintStrokeContents.Add(currentMove);
                                    paintStrokeInstructionAssociation.Remove(tableCount);
                                }
                            }
                            else if (currentInformation is PaintSequence)
                            {
                                //theCurrentInformation is Sequence
                                PaintSequence currentSequence = (currentInformation as PaintSequence);
                                if (initialContents)
                                {
                                    tableIndex = tableIndex + 1;
                                    paintStrokeContents.Add(tableCount, currentSequence);
                                }
                                else
                                {
                                    if (otherIns == null)
                                    {
                                        otherIns = new PaintPathElement(paintPath, false);
                                        paintPath.PathElements.Add(otherIns);
                                    }
                                    otherIns.PaintStrokeContents.Add(currentSequence);
                                    paintStrokeInstructionAssociation.Remove(tableCount);
                                }
                            }

                        }

                        // Mode used when no SetBrush with the end number remains: a single stroke
                        // runs from the first PaintL to the last index of the range.
                        if (isTriggerNode)
                        {
                            if (tableCount <= paintStrokeInformationCount)
                            {
                                // A PaintL is always added here, opening or extending the stroke;
                                // unlike the other mode, a SetBrush that comes before the first
                                // PaintL goes to the non-stroke element.
                                if (IsPaintL(currentInformation))
                                {
                                    //paintInstruction is PaintL
                                    PaintMoveInstruction paintMove = (PaintMoveInstruction)currentInformation;
                                    tableIndex = tableIndex + 1;
                                    paintStrokeContents.Add(tableCount, paintMove);
                                    initialContents = true;
                                }
                                else if (IsSetBrush(currentInformation))
                                {
                                    //paintInstruction is SetBrush
                                    PaintActionInstruction currentAction = (PaintActionInstruction)currentInformation;
                                    if (initialContents)
                                    {
                                        tableIndex = tableIndex + 1;
                                        paintStrokeContents.Add(tableCount, currentAction);
                                    }
                                    else
                                    {
                                        if (otherIns == null)
                                        {
                                            otherIns = new PaintPathElement(paintPath, false);
                                            paintPath.PathElements.Add(otherIns);
                                        }
                                        otherIns.PaintStrokeContents.Add(currentAction);
                                        paintStrokeInstructionAssociation.Remove(tableCount);
                                    }
                                }
                                else if (currentInformation is PaintMoveInstruction)
                                {
                                    //theCurrentInformation is MoveInstruction
                                    PaintMoveInstruction currentMove = (currentInformation as PaintMoveInstruction);
                                    if (initialContents)
                                    {
                                        tableIndex = tableIndex + 1;
                                        paintStrokeContents.Add(tableCount, (PaintMoveInstruction)currentInformation);
                                    }
                                    else
                                    {
                                        if (otherIns == null)
                                        {
                                            otherIns = new PaintPathElement(paintPath, false);
                                            paintPath.PathElements.Add(otherIns);
                                        }
                                        otherIns.PaintStrokeContents.Add(currentMove);
                                        paintStrokeInstructionAssociation.Remove(tableCount);
                                    }
                                }
                                else if (currentInformation is PaintActionInstruction)
                                {
                                    //theCurrentInformation is ActionInstruction
                                    PaintActionInstruction currentInstruction = (currentInformation as PaintActionInstruction);
                                    if (initialContents)
                                    {
                                        tableIndex = tableIndex + 1;
                                        paintStrokeContents.Add(tableCount, (PaintActionInstruction)currentInformation);
                                    }
                                    else
                                    {
                                        if (otherIns == null)
                                        {
                                            otherIns = new PaintPathElement(paintPath, false);
                                            paintPath.PathElements.Add(otherIns);
                                        }
                                        otherIns.PaintStrokeContents.Add(currentInstruction);
                                        paintStrokeInstructionAssociation.Remove(tableCount);
                                    }
                                }
                                else if (currentInformation is PaintSequence)
                                {
                                    //theCurrentInformation is Sequence
                                    PaintSequence currentSequence = (currentInformation as PaintSequence);
                                    if (initialContents)
                                    {
                                        tableIndex = tableIndex + 1;
                                        paintStrokeContents.Add(tableCount, currentSequence);
                                    }
                                    else
                                    {
                                        if (otherIns == null)
                                        {
                                            otherIns = new PaintPathElement(paintPath, false);
                                            paintPath.PathElements.Add(otherIns);
                                        }
                                        otherIns.PaintStrokeContents.Add(currentSequence);
                                        paintStrokeInstructionAssociation.Remove(tableCount);
                                    }
                                }

                                // Reaching the last index closes the stroke although no end brush
                                // was found. The warning is logged even when the stroke is empty
                                // and therefore not added to the path.
                                if (tableCount == paintStrokeInformationCount)
                                {
                                    paintStrokeNodes.Add(paintStrokeCount, paintStrokeContents);
                                    if (paintStroke != null && paintStrokeContents.Count > 0)
                                    {
                                        paintPath.PathElements.Add(paintStroke);
                                    }
                                    CreateInstructionNodesUnderPaintStroke(paintStrokeNodes, paintPath
                                        , tableCountNumber, paintStrokeInformationCount);
                                    Helper.OutputLog(LogMessageSeverity.Warning, "", paintStroke.Name + " does not have an end brushNumber with no paint flow");

                                    // Keys this stroke claimed are removed, as are keys already
                                    // given to the non-stroke element, so the recursion runs only
                                    // if any key is still left.
                                    Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation1 = UpdatePaintStrokeHashTable(paintStrokeInstructionAssociation, paintStrokeContents);
                                    initialContents = false;
                                    String entries = GetEntries(paintStrokeInstructionAssociation1);
                                    if (entries != "")
                                    {
                                        String[] colValues = entries.Split(';');
                                        int startIndex = Convert.ToInt32(colValues[0]);
                                        int endIndex = Convert.ToInt32(colValues[1]);
                                        CreateNextPaintStroke(paintPath, paintStrokeInstructionAssociation1,
                                           startIndex, endIndex);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Encodes the smallest and largest remaining keys as "min;max", so keys 9, 4 and 7 give
        /// "4;9", or returns an empty string when the dictionary is empty; callers split the text
        /// back into the next call's range.
        /// </summary>
        private string GetEntries(Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation)
        {
            string startEndIndex = string.Empty;

            ArrayList paintInstructions = new ArrayList();
            paintInstructions.AddRange(paintStrokeInstructionAssociation.Keys);
            if (paintInstructions.Count > 0)
            {
                // Sorted so the first and last elements are the minimum and maximum whatever order
                // the dictionary yields its keys in.
                paintInstructions.Sort();
                startEndIndex = paintInstructions[0].ToString() + ";" + paintInstructions[paintInstructions.Count - 1].ToString();
            }
            return startEndIndex;
        }

        /// <summary>
        /// Gets all the instructions between the current instruction and end brush number. This is done because it could
        /// be a move to a home position that does not paintL or an action instruction to operate an mechanism like a generic task
        /// </summary>
        /// <param name="tableCountNumber"></param>
        /// <param name="paintStrokeInformationCount"></param>
        /// <param name="paintStrokeInstructionAssociation"></param>
        /// <param name="setBrush"></param>
        /// <returns></returns>
        private Dictionary<int, PaintProjectObject> GetAllInstructionCollection(int tableCountNumber
            , Int32 paintStrokeInformationCount, Dictionary<int, PaintProjectObject> paintStrokeInstructionAssociation, PaintActionInstruction setBrush)
        {
            // From the start key onward, finds a SetBrush and collects the entries after it up to
            // and including the first PaintL, keyed by their numbers. If a missing key ends the
            // entries before a PaintL, the partial collection is cleared and scanning resumes
            // after the gap. From key 4 with 5 plain move and 6 PaintL the result is {5, 6}; with
            // 5 plain move and no key 6 it is cleared.
            Dictionary<int, PaintProjectObject> instructionCollection =
                           new Dictionary<int, PaintProjectObject>();
            PaintProjectObject nextPaintInstruction = null;
            int tableCount = 0;

            for (int tableIndex = tableCountNumber; tableIndex <= paintStrokeInformationCount; tableIndex++)
            {
                // Each key in the range is read with the indexer, so the scan expects every key
                // from the start up to the point where it stops to still be present.
                PaintProjectObject paintInstruction = paintStrokeInstructionAssociation[tableIndex];

                // The Name is compared, not the brush number, so the first SetBrush entry at or
                // after the start, normally the caller's own, starts the collection.
                if (IsSetBrush(paintInstruction) &&
                    ((PaintActionInstruction)paintInstruction).Name == setBrush.Name)
                {
                    // Steps past the SetBrush; the caller makes this call only when the SetBrush
                    // is not at the last index of its range.
                    tableIndex = tableIndex + 1;
                    nextPaintInstruction = paintStrokeInstructionAssociation[tableIndex];
                    while (!IsPaintL(nextPaintInstruction))
                    {
                        tableCount = tableCount + 1;
                        instructionCollection.Add(tableIndex, nextPaintInstruction);
                        tableIndex = tableIndex + 1;
                        // A gap in the numbering stops the collection, because removed keys are
                        // never added back.
                        if (!paintStrokeInstructionAssociation.ContainsKey(tableIndex))
                        {
                            break;
                        }
                        nextPaintInstruction = paintStrokeInstructionAssociation[tableIndex];
                    }
                    if (IsPaintL(nextPaintInstruction))
                    {
                        PaintMoveInstruction moveInstruction = (PaintMoveInstruction)nextPaintInstruction;
                        tableCount = tableCount + 1;
                        instructionCollection.Add(tableIndex, nextPaintInstruction);
                        return instructionCollection;
                    }
                    else
                    {
                        instructionCollection.Clear();
                        continue;
                    }
                }
            }
            // Empty when no SetBrush in the range is followed by a PaintL; the caller then closes
            // the stroke with the SetBrush as its last entry.
            return instructionCollection;
        }

        /// <summary>
        /// We are using the uniqueID of the RsTask object Id and a module name as a 
        /// concatenated string to identify uniqueness and associate with the
        /// Paint program
        /// </summary>
        /// <param name="programName"></param>
        /// <param name="task"></param>
        /// <param name="program"></param>
        /// <returns></returns>
        private bool CheckIfProgramExists(string programName, PaintTask task, out PaintProgram program)
        {
            // Matches by module name alone within this task's Programs, using the ordinal,
            // case-sensitive string.Equals; if names repeat, the first match wins.
            program = task.Programs.Where(item => item.Name.Equals(programName)).FirstOrDefault();
            return program != null;
        }
    }

}
