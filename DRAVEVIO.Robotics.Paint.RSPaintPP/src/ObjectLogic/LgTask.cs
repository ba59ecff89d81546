/*
 * Wraps one RAPID task of the station and edits its process definitions, instruction descriptions
 * and data lookups. Process definitions are imported from an XML file after an older template is
 * cleared, and they are removed again if the import fails. Procedure calls are built on action
 * instruction descriptions; a hidden description with a "default" template is registered when none
 * exists. Data lookups combine names reported by the controller with generic data declarations
 * held in the station, matching type and name without regard to case. Paint-specific indices are
 * stored as attributes on the task, just as the controller index is stored on the controller.
 */
using System;
using System.Collections;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic
{
    public class LgTask
    {
        /// <summary>
        /// This is the same key as the controller's index attribute, but here it is written on the
        /// task object, so the two values are stored separately.
        /// </summary>
        private const string cKeyControllerIndex = "ppKeyControllerIndex";
        private const string cKeyTaskIndex = "ppKeyTaskIndex";
        private const string cKeyPathViewListIndex = "ppKeyPathViewListIndex";
        private const string cKeyPathColor = "ppKeyPathColor";
        private const string cKeyDefaultTargetPrefix = "ppKeyDefaultTargetPrefix";
        private const string cKeyPrivate = "Private";
        private const string cKeyExcludeFromRapidNameValidation = "ExcludeFromRapidNameValidation";
        private const string cKeyPartCyclesData = "KeyPartCyclesData";
        private const string cKeyCalibTargetsNum = "KeyCalibTargetsNum";
        public const string cTaskMainEntry = "main";
        public const string cTaskFCLoadData = "FCLoadData";

        public RsTask Task;

        public string[] ErrorMessage = new string[] { string.Empty, string.Empty, string.Empty };

        public int MaxRapidNameLength = 32; //because we put 32 for the whole name when check.

        public LgTask(RsTask Task)
        {
            this.Task = Task;
        }

        /// <summary>
        /// This should be only used after import the process definition
        /// </summary>
        /// <param name="ContrIndex"></param>
        /// <param name="TaskIndex"></param>
        public LgTask(int ContrIndex, int TaskIndex)
        {
            // The indices are positions in the active station's controller and task collections,
            // not the values of the ControllerIndex and TaskIndex attributes. The cast throws if
            // the active project is not a Station.
            Station VirtStation = (Station)Project.ActiveProject;
            Task = VirtStation.Irc5Controllers[ContrIndex].Tasks[TaskIndex];
        }

        public string MechUnitsAsText
        {
            get
            {
                // Returns the name of the last table mechanism among the task's units, or an empty
                // string when there is none; robot units are not included.
                string s = string.Empty;
                RsMechanicalUnit[] Units = RsIrc5Controller.FindMechanicalUnitsByTask(Task);
                foreach (RsMechanicalUnit Unit in Units)
                {
                    if (Unit.Mechanism.MechanismType == MechanismType.TableMechanism)
                        s = Unit.Mechanism.Name;
                }
                return s;
            }
        }

        public bool ImportRsProcessDefinitions(string fileName)
        {
            bool returnResult = true;
            // Example: "D:\procs\Spray.xml" gives ProcessName "Spray". "Spray_0" is removed before
            // the import, and if the import fails, every definition named "Spray" is removed
            // afterwards.
            string ProcessName = System.IO.Path.GetFileNameWithoutExtension(fileName);

            DeletePpProcessTemplate(ProcessName);

            TextReader textReader = null;
            try
            {
                textReader = new StreamReader(fileName);
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(textReader);
                // With no resolver, the reader does not fetch external resources, such as DTDs,
                // that the file refers to.
                reader.XmlResolver = null;

                Task.ImportProcessDefinitions(reader);
                // The reader is closed on both the success and the failure path so the file is
                // released. Exceptions are not rethrown; the caller sees only false and a log
                // entry.
                textReader.Close();
            }
            catch (Exception e)
            {
                if (textReader != null)
                {
                    textReader.Close();
                }
                PaintAddin.OutputLog(LogMessageSeverity.Error, Task.Name + " ImportRsProcessDefinitions: " + ProcessName, e.Message);
                returnResult = false;
            }
            if (!returnResult)
            {
                DeleteProcessDefinition(ProcessName);
            }
            return returnResult;
        }

        public void DeletePpProcessTemplate(string ProcessName)
        {
            DeleteProcessDefinition(ProcessName + "_0");
        }

        public void DeleteProcessDefinition(string DefinitionName)
        {
            bool deleteOK;
            // Removal repeats until the name is no longer found, so every entry with that name is
            // removed. Any error during the lookup or the removal also ends the loop silently.
            do
            {
                deleteOK = DeleteOneProcessDefinition(DefinitionName);
            }
            while (deleteOK);
        }

        private bool DeleteOneProcessDefinition(string DefinitionName)
        {
            try
            {
                // Returns true only when one definition was actually removed; that return value is
                // what keeps the caller's loop going.
                if (Task.ProcessDefinitions.Contains(DefinitionName))
                {
                    RsProcessDefinition ProcessDefinition = Task.ProcessDefinitions[DefinitionName];
                    Task.ProcessDefinitions.Remove(ProcessDefinition);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Create a RsActionInstruction based on an existing instructionDescription and instructionTemplate
        /// </summary>
        /// <param name="DescriptionName">the instructionDescription name</param>
        /// <param name="TemplateName">the instructionTemplate name</param>
        /// <returns></returns>
        public RsActionInstruction CreateActionInstruction(string DescriptionName, string TemplateName)
        {
            try
            {
                // Returns null when the description is missing, when it has no template with the
                // given name, or when anything throws. That includes the cast when the description
                // is not an action instruction description.
                if (Task.InstructionDescriptions.Contains(DescriptionName))
                {
                    RsInstructionTemplate Template = GetActionInstructionTemplate((RsActionInstructionDescription)Task.InstructionDescriptions[DescriptionName], TemplateName);
                    if (Template != null)
                    {
                        RsActionInstruction ActionInstruction = new RsActionInstruction(Task, DescriptionName, TemplateName);
                        return ActionInstruction;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        private RsInstructionTemplate GetActionInstructionTemplate(RsActionInstructionDescription ActionInstructionDescription, string TemplateName)
        {
            // The template name must match exactly, including case; the first match wins.
            for (int i = 0; i < ActionInstructionDescription.InstructionTemplates.Count; i++)
            {
                if (ActionInstructionDescription.InstructionTemplates[i].Name == TemplateName)
                    return ActionInstructionDescription.InstructionTemplates[i];
            }
            return null;
        }

        public void DeleteInstructionDescription(string DescriptionName)
        {
            bool deleteOK = false;
            // Uses the same repeat-until-gone pattern as DeleteProcessDefinition, stopping when
            // the name is absent or a removal throws.
            do
            {
                deleteOK = DeleteOneInstructionDescription(DescriptionName);
            }
            while (deleteOK);
        }

        private bool DeleteOneInstructionDescription(string DescriptionName)
        {
            try
            {
                if (Task.InstructionDescriptions.Contains(DescriptionName))
                {
                    RsInstructionDescription Description = Task.InstructionDescriptions[DescriptionName];
                    Task.InstructionDescriptions.Remove(Description);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        public string GetValidRapidNameInModuleScope(string moduleName, string baseName, string seperator, int stepRate)
        {
            string result = string.Empty;
            // The name is baseName + seperator + a number, where the number is the highest numeric
            // suffix already in use plus stepRate. Example: with baseName "Path", seperator "_"
            // and stepRate 10, data "Path_10" and "path_20" in the module plus a procedure
            // "Path_5" give "Path_30"; with no matches the result is "Path_10".
            string nameInput = baseName + seperator;
            // This check and the one at the end only log an error; the name is still built and
            // returned.
            if (!Task.IsValidRapidNameInModuleScope(moduleName, nameInput))
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", nameInput + "is invalid rapid name");
            }
            int InUseMaxNumber = 0;
            char[] NumberChars = new char[]
			{
				'0',
				'1',
				'2',
				'3',
				'4',
				'5',
				'6',
				'7',
				'8',
				'9'
			};
            foreach (RsDataDeclaration dataDecl in Task.DataDeclarations)
            {
                // Data declarations count only when they are in the given module, while path
                // procedures below count whatever module they are in. The prefix match ignores
                // case.
                if (dataDecl.ModuleName == moduleName && dataDecl.Name.StartsWith(nameInput, StringComparison.OrdinalIgnoreCase))
                {
                    string numString = dataDecl.Name.Remove(0, nameInput.Length);
                    // Only suffixes made entirely of digits count: "Path_12" yields 12, while
                    // "Path_12a" and "Path_" are skipped. A digit run too large for an int makes
                    // Convert.ToInt32 throw an OverflowException, which is not caught here.
                    if (!string.IsNullOrEmpty(numString) && numString.TrimEnd(NumberChars).Length == 0)
                    {
                        int num = Convert.ToInt32(numString);
                        if (num > InUseMaxNumber)
                        {
                            InUseMaxNumber = num;
                        }
                    }
                }
            }
            foreach (RsPathProcedure pathDecl in Task.PathProcedures)
            {
                if (pathDecl.Name.StartsWith(nameInput, StringComparison.OrdinalIgnoreCase))
                {
                    string numString = pathDecl.Name.Remove(0, nameInput.Length);
                    if (!string.IsNullOrEmpty(numString) && numString.TrimEnd(NumberChars).Length == 0)
                    {
                        int num = Convert.ToInt32(numString);
                        if (num > InUseMaxNumber)
                        {
                            InUseMaxNumber = num;
                        }
                    }
                }
            }
            // With a stepRate of 0 the result is the highest name already in use, for example
            // "Path_20" when "Path_20" exists.
            result = string.Format("{0}{1}", nameInput, InUseMaxNumber + stepRate);
            if (!Task.IsValidRapidNameInModuleScope(moduleName, result))
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", result + "is invalid rapid name");
            }
            return result;
        }

        /// <summary>
        /// Both indices are stored as attributes on the task through ObjAttributes and read as 0
        /// when never written.
        /// </summary>
        public int ControllerIndex
        {
            get { return ObjAttributes.ReadInt(Task, cKeyControllerIndex, 0); }
            set { ObjAttributes.WriteInt(Task, cKeyControllerIndex, value); }
        }
        public int TaskIndex
        {
            get { return ObjAttributes.ReadInt(Task, cKeyTaskIndex, 0); }
            set { ObjAttributes.WriteInt(Task, cKeyTaskIndex, value); }
        }

        #region public operations

        public RsMoveInstructionDescription FindMoveInstructionDescription(string InstName)
        {
            try
            {
                // Returns null when the name is unknown, when it names a description of another
                // kind, or when the lookup throws.
                if (Task.InstructionDescriptions.Contains(InstName))
                {
                    RsInstructionDescription RsInstDesc = Task.InstructionDescriptions[InstName];
                    if (RsInstDesc is RsMoveInstructionDescription)
                    {
                        return (RsMoveInstructionDescription)RsInstDesc;
                    }

                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        public RsProcessDefinition FindProcessDefinition(string ProcDefName)
        {
            // Unlike the other finders, this one has no exception handling; it returns null only
            // when the name is absent.
            if (Task.ProcessDefinitions.Contains(ProcDefName))
                return Task.ProcessDefinitions[ProcDefName];
            else
                return null;
        }


        public bool DataDeclared(string DataName, string DataTypeName, bool SearchController, bool SearchStation)
        {
            // Keys are lower-cased names mapped to their original spelling, so the final check
            // ignores case and names that differ only in case are kept once.
            Hashtable Variables = new Hashtable();
            if (SearchController)
            { 
                string[] ControllerGenericDataNames = global::RobotStudio.API.Internal.ControllerHelper.GetDataNamesByDataType(Task, "", "", DataTypeName, true);
                if (ControllerGenericDataNames != null && ControllerGenericDataNames.Length > 0)
                {
                    for (int i = 0; i < ControllerGenericDataNames.Length; i++)
                    {
                        if (!Variables.ContainsKey(ControllerGenericDataNames[i].ToLower()))
                            Variables.Add(ControllerGenericDataNames[i].ToLower(), ControllerGenericDataNames[i]);
                    }
                }
            }
            if (SearchStation)
            {
                // Station data counts only when its type matches DataTypeName, ignoring case; a
                // declaration of another type with the same name does not count as declared.
                foreach (RsDataDeclaration rsDataDeclaration in Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration)))
                {
                    RsGenericDataDeclaration StationGenericData = (RsGenericDataDeclaration)rsDataDeclaration;
                    if (StationGenericData.DataType.ToLower() == DataTypeName.ToLower() &&
                        !Variables.ContainsKey(StationGenericData.Name.ToLower()))
                        Variables.Add(StationGenericData.Name.ToLower(), StationGenericData.Name);
                }
            }
            return Variables.ContainsKey(DataName.ToLower());
        }

        public RsGenericDataDeclaration FindGenericDataByTypeAndName2(String DataTypeName, string DataName)
        {
            // Returns the first declaration whose type and name both match, ignoring case, or null
            // when there is none.
            foreach (RsDataDeclaration rsDataDeclaration in Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration)))
            {
                RsGenericDataDeclaration StationGenericData = (RsGenericDataDeclaration)rsDataDeclaration;
                if (StationGenericData.DataType.ToLower() == DataTypeName.ToLower() &&
                    StationGenericData.Name.ToLower() == DataName.ToLower())
                    return StationGenericData;
            }
            return null;
        }


        public string FindFirstDataByTypeName(string DataTypeName, bool SearchController, bool SearchStation)
        {
            if (SearchController)
            {
                string ModuleName = "moduleName";
                string ProcedureName = "procedureName";
                // Controller names take precedence: the first name the controller reports is
                // returned before any station declaration is checked. An empty string means
                // neither source has data of that type.
                string[] ControllerGenericDataNames = global::RobotStudio.API.Internal.ControllerHelper.GetDataNamesByDataType(Task, ModuleName, ProcedureName, DataTypeName, true);
                if (ControllerGenericDataNames.Length > 0)
                {
                    return ControllerGenericDataNames[0];
                }
            }
            if (SearchStation)
            {
                foreach (RsDataDeclaration rsDataDeclaration in Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration)))
                {
                    RsGenericDataDeclaration StationGenericData = (RsGenericDataDeclaration)rsDataDeclaration;
                    if (StationGenericData.DataType.ToLower() == DataTypeName.ToLower())
                        return StationGenericData.Name;
                }
            }
            return string.Empty;
        }

        public bool IsGenericDataPresent(string DataTypeName, string DataName, bool SearchController, bool SearchStation)
        {
            if (SearchController)
            {
                string ModuleName = "";
                string ProcedureName = "";
                // A name counts as present when the controller reports it for that type, or when a
                // station declaration has that type and name; both comparisons ignore case.
                string[] ControllerGenericDataNames = global::RobotStudio.API.Internal.ControllerHelper.GetDataNamesByDataType(Task, ModuleName, ProcedureName, DataTypeName, true);
                if (ControllerGenericDataNames.Length > 0)
                {
                    for (int i = 0; i < ControllerGenericDataNames.Length; i++)
                    {
                        if (ControllerGenericDataNames[i].ToLower() == DataName.ToLower())
                            return true;
                    }
                }
            }
            if (SearchStation)
            {
                foreach (RsDataDeclaration rsDataDeclaration in Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration)))
                {
                    RsGenericDataDeclaration StationGenericData = (RsGenericDataDeclaration)rsDataDeclaration;
                    if (StationGenericData.DataType.ToLower() == DataTypeName.ToLower() &&
                        StationGenericData.Name.ToLower() == DataName.ToLower())
                        return true;
                }
            }
            return false;
        }

        public Hashtable GetDataNamesByTypeName(string DataTypeName, bool SearchController, bool SearchStation)
        {
            // Controller names are added first, so when a station name differs only in case, the
            // controller's spelling is kept. For example, controller "BrushA" and station "brusha"
            // leave one entry, with key "brusha" and value "BrushA".
            Hashtable Variables = new Hashtable();
            if (SearchController)
            {
                string ModuleName = "";
                string ProcedureName = "";
                string[] ControllerGenericDataNames = global::RobotStudio.API.Internal.ControllerHelper.GetDataNamesByDataType(Task, ModuleName, ProcedureName, DataTypeName, true);
                if (ControllerGenericDataNames.Length > 0)
                {
                    for (int i = 0; i < ControllerGenericDataNames.Length; i++)
                    {
                        if (!Variables.ContainsKey(ControllerGenericDataNames[i].ToLower()))
                            Variables.Add(ControllerGenericDataNames[i].ToLower(), ControllerGenericDataNames[i]);
                    }
                }
            }
            if (SearchStation)
            {
                foreach (RsDataDeclaration rsDataDeclaration in Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration)))
                {
                    RsGenericDataDeclaration StationGenericData = (RsGenericDataDeclaration)rsDataDeclaration;
                    if (StationGenericData.DataType.ToLower() == DataTypeName.ToLower() &&
                        !Variables.ContainsKey(StationGenericData.Name.ToLower()))
                        Variables.Add(StationGenericData.Name.ToLower(), StationGenericData.Name);
                }
            }
            return Variables;
        }

        public RsActionInstruction CreateProcedureCallInstruction(string ProcedureCallName)
        {
            try
            {
                // An existing description that already has a "default" template is reused;
                // otherwise one is created and the instruction is built against it below.
                RsActionInstruction ActionInstruction = this.CreateActionInstruction(ProcedureCallName, "default");
                if (ActionInstruction == null)
                {
                    RsActionInstructionDescription Description = new RsActionInstructionDescription(ProcedureCallName);
                    Description.InformationText = "PROC";
                    RsInstructionTemplate Template = new RsInstructionTemplate();
                    Template.Name = "default";
                    Description.InstructionTemplates.Add(Template);
                    // The new description is flagged through ObjAttributes as Private and as
                    // excluded from RAPID name validation, each stored as the int 1.
                    ObjAttributes.WriteInt(Description, cKeyPrivate, 1);
                    ObjAttributes.WriteInt(Description, cKeyExcludeFromRapidNameValidation, 1);
                    Task.InstructionDescriptions.Add(Description);
                }
                // The instruction is built from the names whether the description was found or
                // just added, so both paths produce it the same way.
                RsActionInstruction ActionInstruct = new RsActionInstruction(Task, ProcedureCallName, "default");
                return ActionInstruct;
            }
            catch (Exception exc)
            {
                // Failures are logged with the full exception text and reach the caller only as
                // null.
                PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("PP_APPNAME"), "Creation of ProcCall: " + ProcedureCallName + " Failed: " + exc.ToString());
            }
            return null;
        }

        #endregion
    }
}
