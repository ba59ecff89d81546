using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using RobotStudio.Services.RobApi;
using RobotStudio.Services.Controller;
using RobotStudio.Services.Rapid;
using RobotStudio.Services.RapidLanguage;
using RobotStudio.Services.RapidLanguage.Symbols;
using RobotStudio.API.Internal;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    /// <summary>
    /// Extension methods that look up data, tools, work objects, path procedures, process templates
    /// and instruction descriptions within a single robot task.
    /// </summary>
    public static class RsTaskPPExtensions
    {
        public static RobControllerConnection GetControllerConnection(this RsTask Task)
        {
            // This assumes the task's parent is an RsIrc5Controller. Any other parent throws
            // InvalidCastException.
            var irc5 = (RsIrc5Controller)Task.Parent;

            return irc5.GetControllerConnection();
        }

        /// <summary>
        /// Search Station for data declarations in only the specified task.  DataType parameter is the same as is
        /// used in the FindDataDeclarationsByType function.  The Name parameter must EXACTLY match the name of the
        /// declaration.
        /// </summary>
        /// <param name="Task"></param>
        /// <param name="DataType"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static RsGenericDataDeclaration FindGenericDataDeclarationsByTypeAndName(this RsTask Task, string DataType, string Name)
        {
            RsGenericDataDeclaration DataDec = null;

            // Every result is cast to RsGenericDataDeclaration, so a declaration of another type
            // returned for this DataType throws InvalidCastException.
            RsDataDeclaration[] tDataDec = Task.FindDataDeclarationsByType(DataType);
            if (tDataDec.Length > 0)
            {
                for (int i = 0; i < tDataDec.Length; i++)
                {
                    RsGenericDataDeclaration p = (RsGenericDataDeclaration)tDataDec[i];
                    if (p.InitialExpression != "")
                    {
                        // A PartData is built from every non-empty initial expression before the
                        // name is compared, so a parse failure there stops the search even for
                        // entries that do not match.
                        PartData xx = new PartData(p.InitialExpression);
                    }

                    // The comparison is ordinal and case-sensitive. The first match wins.
                    if (p.Name == Name)
                    {
                        DataDec = p;
                        break;
                    }
                }
            }

            return DataDec;
        }

        /// <summary>
        /// Merges station declarations with the symbols visible in the task context and removes
        /// duplicates by name. The result is sorted, and buseBuiltInDatatypes is not used.
        /// </summary>
        public static string[] GetAllDataNamesByDataType(this RsTask Task, string dataType, bool buseBuiltInDatatypes, bool SearchStation)
        {
            List<string> Names = new List<string>();

            if (SearchStation)
            {
                //Data in the station that has not be loaded yet
                RsDataDeclaration[] tDataDec = Task.FindDataDeclarationsByType(dataType);

                if (tDataDec.Length > 0)
                {
                    for (int i = 0; i < tDataDec.Length; i++)
                    {
                        // Only generic declarations from the station are kept, and typed ones such
                        // as tools are skipped.
                        if (tDataDec[i] is RsGenericDataDeclaration)
                        {
                            Names.Add(tDataDec[i].Name);
                        }
                    }
                }
            }

            RapidTaskContext taskCtx = Task.GetTaskContext();

            foreach (var sym in taskCtx.SymbolTable.GetVisibleDataDeclarations(taskCtx.TaskUrl, dataType))
            {
                // Names.Contains is a linear scan, so the merge is quadratic in the number of
                // symbols.
                if (!Names.Contains(sym.Name))
                {
                    Names.Add(sym.Name);
                }
            }

            Names.Sort();

            return Names.ToArray();
        }

        /// <summary>
        /// Returns an empty string when nothing is found. A station hit gives just the name, while
        /// a symbol-table hit gives the name followed by a space and the module document id.
        /// moduleName, procedureName and buseBuiltInDatatypes are not used.
        /// </summary>
        public static string GetFirstDataNameByDataType(this RsTask Task, string moduleName, string procedureName, string dataType, bool buseBuiltInDatatypes, bool SearchStation)
        {
            string FirstName = string.Empty;

            if (SearchStation)
            {
                RsDataDeclaration[] tDataDec = Task.FindDataDeclarationsByType(dataType);

                if (tDataDec.Length > 0)
                {
                    FirstName = tDataDec[0].Name;
                }
            }

            //This is a criticall piece of code - this was taking too long in the controller environment
            if (FirstName == string.Empty)
            {
              RapidTaskContext taskCtx = Task.GetTaskContext();

              foreach (var sym in taskCtx.SymbolTable.GetVisibleDataDeclarations(taskCtx.TaskUrl, dataType))
              {
                // The module document id is appended after a space, so callers must split the
                // string to get the bare name.
                FirstName = sym.Name + " " + sym.ModuleDocumentId;
                break; //ends this only at first match
              }
            }

            return FirstName;
        }

    /// <summary>
    /// Reads the current value of a named data declaration from the connected controller. Returns
    /// null when nothing matches, or when the first matching symbol is in #SYS or in a built-in,
    /// read-only, system or hidden module.
    /// </summary>
    public static async System.Threading.Tasks.Task<RsGenericDataDeclaration> GetControllerDataByNameAndDataType(this RsTask Task, string DataName, string DataType)
    {
      RsGenericDataDeclaration NewDataDec = null;

      RapidTaskContext taskCtx = Task.GetTaskContext();

      foreach (RapidSymbolDataDeclaration sym in taskCtx.SymbolTable.GetVisibleDataDeclarations(taskCtx.TaskUrl, DataType))
      {
        // Symbols without a module name are skipped.
        if (sym.Url.ModuleName != null)
        {

          if (sym.Name == DataName)
          {
            //No need to continue if System module
            //This was taking too long to excute on the controller for modules that where lots of data declerations, e.g. BASE
            if (sym.Url.ModuleName == "#SYS")
              break;

            //Sending all these commands at onece was causing problems.  Need to send command then wait for a response 
            //before sending the next.  Using the await ensures this.
            RobModuleAttributes attributes = await taskCtx.RobControllerConnection.Rapid.GetModuleAttributes(Task.Name, sym.Url.ModuleName);
            // break, not continue, is used here, so a protected module ends the whole search even
            // if another module declares the same name.
            if (attributes.HasFlag(RobModuleAttributes.BuiltIn) || attributes.HasFlag(RobModuleAttributes.ReadOnly) ||
                attributes.HasFlag(RobModuleAttributes.System) || attributes.HasFlag(RobModuleAttributes.Hidden))
              break;

            // The symbol URL is used as the data path, and the returned string becomes the initial
            // expression as-is.
            string value = await taskCtx.RobControllerConnection.RobData.TryGetValue((string)sym.Url);


            string ModuleName = sym.Url.ModuleName;
            RapidStorageType StorageType = GetSymbolStorageType(sym);

            NewDataDec = new RsGenericDataDeclaration(DataName, DataType);
            NewDataDec.ModuleName = ModuleName;
            NewDataDec.StorageType = StorageType;
            NewDataDec.InitialExpression = value;


            break;
          }
        }
      }

      return NewDataDec;
    }

    /// <summary>
    /// Maps a symbol's declaration kind to a storage type. Any kind not listed throws
    /// ArgumentException, and that exception propagates out of GetControllerDataByNameAndDataType.
    /// </summary>
    private static RapidStorageType GetSymbolStorageType(RapidSymbolDataDeclaration dd)
        {
          switch (dd.Kind)
          {
            case RapidSymbolDataDeclarationKind.FullyFlexible:
              return RapidStorageType.Constant;
            case RapidSymbolDataDeclarationKind.Nonflexible:
              return RapidStorageType.Variable;
            case RapidSymbolDataDeclarationKind.DirectReference:
              return RapidStorageType.Persistent;
            case RapidSymbolDataDeclarationKind.IndirectReference:
              return RapidStorageType.TaskPersistent;
            case RapidSymbolDataDeclarationKind.ParametrizedNonflexible:
              return RapidStorageType.Variable;
            default:
              throw new ArgumentException();
          }
        }

        /// <summary>
        /// Returns lists of the names of the tools declared in the Task
        /// </summary>
        public static List<string> GetAllToolNames(this RsTask Task)
        {
            // The list holds tool names, in the order FindDataDeclarationsByType returns them.
            List<string> AllPositionerNames = new List<string>();

            // The foreach cast assumes that every declaration returned for this type is an
            // RsToolData.
            foreach (RsToolData tLoad in Task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                AllPositionerNames.Add(tLoad.Name);
            }

            return AllPositionerNames;
        }

        /// <summary>
        /// Returns the tool matching the name specified in argument.  If there is no matching tool null is returned.
        /// </summary>
        public static RsToolData GetToolByName(this RsTask Task, string ToolName)
        {
            // The comparison is case-sensitive, and the first tool with that name is returned.
            foreach (RsToolData tTool in Task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                if (tTool.Name == ToolName)
                {
                    return tTool;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns lists of the names of the work objects declared in the Task
        /// </summary>
        public static List<string> GetAllWorkObjectNames(this RsTask Task)
        {
            List<string> AllPositionerNames = new List<string>();

            foreach (RsWorkObject tWObj in Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                AllPositionerNames.Add(tWObj.Name);
            }

            return AllPositionerNames;
        }

        /// <summary>
        /// Returns the work object matching the name specified in argument.  If there is no matching work object null is returned.
        /// </summary>
        public static RsWorkObject GetWorkObjectByName(this RsTask Task, string WorkObjectName)
        {
            // The comparison is case-sensitive, and the first work object with that name is
            // returned.
            foreach (RsWorkObject tWorkObject in Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                if (tWorkObject.Name == WorkObjectName)
                {
                    return tWorkObject;
                }
            }

            return null;
        }

    /// <summary>
    /// Get names of all path procedures defined in this task
    /// </summary>
    public static List<string> GetAllPathProceduresNames(this RsTask Task)
    {
      List<string> AllPathProcedureNames = new List<string>();

      foreach (RsPathProcedure tPathProcedure in Task.PathProcedures)
      {
        AllPathProcedureNames.Add(tPathProcedure.Name);
      }

      return AllPathProcedureNames;
    }
 

    /// <summary>
    /// Return names of all path procedures by Type specified
    /// </summary>
    /// <param name="Task"></param>
    /// <param name="PathProcedureType">Enumerated type of path procedure</param>
    /// <returns></returns>
    public static List<string> GetAllPathProceduresNames(this RsTask Task, PpPathProcedureType PathProcedureType)
    {
      List<string> AllPathProcedureNames = new List<string>();

      foreach (RsPathProcedure tPathProcedure in Task.PathProcedures)
      {
        // Procedures are compared by the type read through GetPathProcedureType, so only
        // procedures whose type equals PathProcedureType are listed.
        if (tPathProcedure.GetPathProcedureType() == PathProcedureType)
        {
          AllPathProcedureNames.Add(tPathProcedure.Name);
        }
      }

      return AllPathProcedureNames;
    }

    /// <summary>
    /// Returns false when the name already exists among the process definitions, true when it is
    /// free for a new one.
    /// </summary>
    public static bool PpProcessValidNewName(RsTask task, string name)
    {
      if (task.ProcessDefinitions.Contains(name))
        return false; ;

      return true;
    }

    public static bool IsChild(this RsTask t, RsInstruction Instruction)
    {
      // A null parent task makes Equals return false, unless t itself equals null.
      RsTask ChildTask = Instruction.GetInternalParentOfType<RsTask>();

      return (t.Equals(ChildTask));
    }

    /// <summary>
    /// returns a list of process definitions that have a process template with the motion types
    /// required for approach/depart or otherwise
    /// </summary>
    /// <param name="Task"></param>
    /// <param name="ApproachDepart"></param>
    /// <returns></returns>
    public static List<RsProcessDefinition> GetProcessTemplateProcessDefinitions(this RsTask Task, bool ApproachDepart)
    {
        // This overwrites the same flag for every template, so only the current template's joint
        // template counts.
        bool IsApproach = false;

        List<RsProcessDefinition> ProcDefList = new List<RsProcessDefinition>();

        try
        {
          foreach (RsProcessDefinition RsPD in Task.ProcessDefinitions)
          {
            foreach (RsProcessTemplate RsPT in RsPD.ProcessTemplates)
            {
              // A template with both joint and linear instruction templates counts as
              // approach/depart. A template with linear and circular counts as the other kind.
              // Linear is required in both cases.
              IsApproach = (RsPT.GetTemplate(MotionType.Joint) != null);

              if (RsPT.GetTemplate(MotionType.Linear) != null)
              {
                if (ApproachDepart && IsApproach)
                {
                  ProcDefList.Add(RsPD);
                  // Each definition is added at most once, at its first qualifying template.
                  break;
                }
                else if (ApproachDepart == false && (RsPT.GetTemplate(MotionType.Circular) != null))
                {
                  ProcDefList.Add(RsPD);
                  break;
                }
              }
            }
          }
        }
        catch
        {
        }

      // Any exception during the scan is swallowed, so a partial list can be returned without an
      // error.
      return ProcDefList;
    }

    /// <summary>
    /// Gets the RsProcessDefinition corresponding to the name specified
    /// </summary>
    /// <param name="Task"></param>
    /// <param name="Name">Name of process definition</param>
    /// <returns>RsProceccDefinition object corresponding to the name</returns>
    public static RsProcessDefinition GetRsProcessDefinition(this RsTask Task, string Name)
        {
            try
            {
                if (Task.ProcessDefinitions.Contains(Name))
                {
                    // Contains is checked first so that a missing name returns null instead of
                    // throwing from the indexer.
                    return Task.ProcessDefinitions[Name];
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Gets the RsProcessTemplate corresponding to the name specified
        /// </summary>
        /// <param name="Task"></param>
        /// <param name="ProcessDefinition">Process definition</param>
        /// <param name="ProcessTemplateName">Name of process template</param>
        /// <returns>RsProcessTemplate object corresponding to the name</returns>
        public static RsProcessTemplate GetRsProcessTemplate(this RsTask Task,
                                                             RsProcessDefinition ProcessDefinition,
                                                             string ProcessTemplateName)
        {
            for (int i = 0; (i < ProcessDefinition.ProcessTemplates.Count); i++)
            {
                if ((ProcessDefinition.ProcessTemplates[i].Name == ProcessTemplateName))
                {
                    return ProcessDefinition.ProcessTemplates[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the RsProcessTemplate corresponding to the name specified
        /// </summary>
        /// <param name="Task"></param>
        /// <param name="ProcessDefinitionName">Name of process definition</param>
        /// <param name="ProcessTemplateName">Name of process template</param>
        /// <returns>RsProcessTemplate object corresponding to the name, or the first template of the process definition</returns>
        public static RsProcessTemplate GetRsProcessTemplate(this RsTask Task,
                                                             string ProcessDefinitionName,
                                                             string ProcessTemplateName)
        {
          try
          {
            if (Task.ProcessDefinitions.Contains(ProcessDefinitionName))
            {
                var PD = Task.ProcessDefinitions[ProcessDefinitionName];
                // Falls back to the first template when the name does not match. It is null only
                // if the definition has no templates.
                var PT = GetRsProcessTemplate(PD, ProcessTemplateName);

                if (PT == null)
                  return (PD.ProcessTemplates.FirstOrDefault());
                else
                  return PT;
            }
            else
            {
              return null;
            }
          }
          catch
          {
            return null;
          }
        }

        /// <summary>
        /// The comparison is case-sensitive, and the first template with that name wins.
        /// </summary>
        public static RsProcessTemplate GetRsProcessTemplate(RsProcessDefinition ProcessDefinition,
                                                             string ProcessTemplateName)
        {
            for (int i = 0; (i < ProcessDefinition.ProcessTemplates.Count); i++)
            {
                if ((ProcessDefinition.ProcessTemplates[i].Name == ProcessTemplateName))
                {
                    return ProcessDefinition.ProcessTemplates[i];
                }
            }

            return null;
        }

    public static RsInstructionTemplate GetRsInstructionTemplateAnyMotionType(this RsTask Task,
                                                                       RsProcessTemplate procTemplate,
                                                                       DRAVEVIO.Robotics.RobotStudio.Stations.MotionType defaultMt)
    {
      // Tries defaultMt first, then Joint, Linear and Circular in that order. Returns null only if
      // the process template has none of these.
      RsInstructionTemplate instTemplate = procTemplate.GetTemplate(defaultMt);

      if (instTemplate == null)
      {
        instTemplate = procTemplate.GetTemplate(MotionType.Joint);

        if (instTemplate == null)
        {
          instTemplate = procTemplate.GetTemplate(MotionType.Linear);

          if (instTemplate == null)
          {
            instTemplate = procTemplate.GetTemplate(MotionType.Circular);
          }
        }
      }

      return instTemplate;
    }

    public static RsMoveInstructionDescription GetRsMoveInstructionDescription(this RsTask Task, string InstName)
        {
            RsInstructionDescription InstTemp = GetRsInstructionDescription(Task, InstName);

            //If we have found a match, make sure it is a move instruction description
            if (InstTemp is RsMoveInstructionDescription)
            {
                // Non-move descriptions are treated as not found.
                return (RsMoveInstructionDescription)InstTemp;
            }
            else
            {
                return null;
            }
        }

        public static RsInstructionDescription GetRsInstructionDescription(RsTask Task, string InstName)
        {
            try
            {
                if (Task.InstructionDescriptions.Contains(InstName))
                {
                    return Task.InstructionDescriptions[InstName];
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }

        }

        public static RsActionInstructionDescription GetRsActionInstructionDescription(this RsTask Task, string InstructionName)
        {
            try
            {
                if (Task.InstructionDescriptions.Contains(InstructionName))
                {
                    // A description that is not an action instruction description comes back as
                    // null, the same as a missing one.
                    return Task.InstructionDescriptions[InstructionName] as RsActionInstructionDescription;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the target that uses the specified workobject and has the specified unique id.
        /// If there is no such target, null is returned.
        /// </summary>
        /// <param name="Task"></param>
        /// <param name="WorkObject"></param>
        /// <param name="UniqueId"></param>
        /// <returns></returns>
        public static RsTarget FindTargetByUniqueId(this RsTask Task, RsWorkObject WorkObject, string UniqueId)
        {
            // Only targets on the given work object are searched. A target with the same UniqueId
            // on another work object is not found.
            RsTarget[] T = Task.FindTargetsByWorkObject(WorkObject);
            for (int i = 0; i < T.Length; i++)
            {
                if (T[i].UniqueId == UniqueId)
                {
                    return T[i];
                }
            }

            return null;
        }
  }
}
