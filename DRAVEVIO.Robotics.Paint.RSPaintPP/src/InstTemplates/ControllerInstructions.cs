/*
 * Keeps, for one task, a table of instruction templates found on a virtual controller, and imports
 * new templates from XML files. The constructor fills the table at once, keyed by the lower-cased
 * instruction name and marked as action or move. Both import methods, once the file reads as XML,
 * delete any template named after the file's base name. They then pass the file to the task's process-definition
 * import, which logs a warning and returns false on any failure.
 */
using System;
using System.Collections;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using System.IO;
using System.Xml;
using System.Linq;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.InstTemplates
{
    // Storage class for controller instructions
    class ControllerInstructions
    {
        /// <summary>
        /// These marker strings are the table's values; ListAllProcedures compares against the move
        /// marker to decide which entries to log.
        /// </summary>
        const string cActionInstruction = "ActionInstruction";
        const string cMoveInstruction = "MoveInstruction";

        /// <summary>
        /// Maps a lower-cased instruction name to cActionInstruction or cMoveInstruction. It stays
        /// empty unless the task sits on a virtual IRC5 controller when the object is built.
        /// </summary>
        Hashtable _VcInstructionList;
        RsTask _Task;

        /// <summary>
        /// The table is filled only here, so templates imported later through this object are not
        /// added to it.
        /// </summary>
        public ControllerInstructions(RsTask Task)
        {
            _Task = Task;
            _VcInstructionList = new Hashtable();
            FillRoutineList();
       }

        // Lists procedures to debug output window
        public void ListAllProcedures()
        {
            // Only entries marked as move instructions are written, each as the marker, a colon
            // and the lower-cased name, for example "MoveInstruction: movel".
            IDictionaryEnumerator garbageEnm = _VcInstructionList.GetEnumerator();
            while (garbageEnm.MoveNext())
            {
                if (garbageEnm.Value.ToString() == cMoveInstruction)
                PaintAddin.OutputLog(LogMessageSeverity.Information, _Task.Name, (garbageEnm.Value.ToString() + ": ") + garbageEnm.Key.ToString());
            }
        }

        // Imports an action instruction template
        // Action instructions should be declared in the controller modules
        public bool ImportActionInstruction(string Filename)
        { 
            bool result=false;
            LgTask lgTask = new LgTask(_Task);
            string instName = Path.GetFileNameWithoutExtension(Filename);
            if (!IsReadableXmlFile(Filename)) return false;
            // The description to delete is named after the file without folder or extension, e.g.
            // C:\t\PaintOn.xml gives PaintOn, so the import starts with no template of that name
            // in the task.
            lgTask.DeleteInstructionDescription(instName);
            if (ImportProcessDefinitionFile(Filename))
            {
                result = true;
            }
            else
            {
                // This error is written for any failure of the import, whatever its cause; the
                // warning from ImportProcessDefinitionFile holds the actual exception message.
                PaintAddin.OutputLog(LogMessageSeverity.Error, _Task.Name, "Instruction: " + instName.ToString()+ " is not declared as an action instruction in the VC");
            }
            return result;
        }


        // Imports a move instruction template
        // Move instructions should be declared in the controller modules
        public bool ImportMoveInstruction(string Filename)
        { 
            bool result=false;
            LgTask lgTask = new LgTask(_Task);
            string instName = Path.GetFileNameWithoutExtension(Filename);
            if (!IsReadableXmlFile(Filename)) return false;
            lgTask.DeleteInstructionDescription(instName);
            // On failure this returns false with only the warning written by
            // ImportProcessDefinitionFile; no further line is logged here.
            if (ImportProcessDefinitionFile(Filename))
            {
                result = true;
            }
            return result;
        }

        
        // Fills list of all robot instructions available in the VC
        private void FillRoutineList()
        {
            _VcInstructionList.Clear();
            // A null task, a parent that isn't an IRC5 controller, or a controller that isn't
            // virtual all leave the table empty.
            if (_Task != null )
            {
                RsIrc5Controller controller = _Task.Parent as RsIrc5Controller; //necessary to check the current state of the controller
                if (controller != null && controller.SystemState == SystemState.Virtual)
                {                
                    LgTask lgTask = new LgTask(_Task);
                    CAPI.PpRsControllerInfo ri = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(lgTask.Task.Parent as RsIrc5Controller);
                    ri.VirtController.Rapid.GetTask("T_ROB1");

                    // Go through all instruction templates
                    RsInstructionDescriptionCollection taskInstructionDescriptions = _Task.InstructionDescriptions;
                    foreach (RsInstructionDescription instDesc in taskInstructionDescriptions)
                    {
                        if (instDesc is RsActionInstructionDescription)
                        {
                            RsActionInstructionDescription actionInst = instDesc as RsActionInstructionDescription;
                            // Hashtable.Add throws on an existing key, so this check keeps only
                            // the first description when two names differ only in case, e.g. MoveP
                            // and movep both become movep.
                            if (!_VcInstructionList.Contains(actionInst.Name.ToLower()))
                            {                          
                                _VcInstructionList.Add(actionInst.Name.ToLower(), cActionInstruction);                    
                            }
                        }
                        else if (instDesc is RsMoveInstructionDescription)
                        {
                            RsMoveInstructionDescription moveInst = instDesc as RsMoveInstructionDescription;
                            if (!_VcInstructionList.Contains(moveInst.Name.ToLower()))
                            {
                                _VcInstructionList.Add(moveInst.Name.ToLower(), cMoveInstruction);                      
                            }

                        }                        
                    }
                }
            }
        }

        private bool ImportProcessDefinitionFile(string FileName)
        {
            // Declared outside the try so the catch block can close a reader that was opened
            // before the import failed.
            TextReader textReader = null;
            try
            {
                textReader = new StreamReader(FileName);
                XmlTextReader rd = new XmlTextReader(textReader);
                // With no resolver set, the reader fetches no external DTDs or entities that the
                // file refers to.
                rd.XmlResolver = null;
                _Task.ImportProcessDefinitions(rd);
                textReader.Close();
                return true;
            }
            catch (Exception e)
            {
                if (textReader != null) textReader.Close();
                // Every exception, whether from opening the file or from the import, is logged
                // here and turned into false; callers never see it.
                PaintAddin.OutputLog(LogMessageSeverity.Warning, _Task.Name + " ImportInstructionDescriptionFile: ", e.Message);
                return false;
            }
        }

        // Reports whether the file can be opened and read as well-formed XML.
        private bool IsReadableXmlFile(string FileName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(FileName);
                return true;
            }
            catch (Exception e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Warning, _Task.Name + " ImportInstructionDescriptionFile: ", e.Message);
                return false;
            }
        }


    }
    
}
