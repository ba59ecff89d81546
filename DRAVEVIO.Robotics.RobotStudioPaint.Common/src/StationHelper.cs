using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using global::RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    public class StationHelper
    {
        public static Version AssemblyVersion = new Version();
        private static String validMechanismName = String.Empty;
        private static Int32 validMechanismNameCount = 0;
        private static List<ProjectObject> hiddenComponents = new List<ProjectObject>();
        #region Static functions

        /// <summary>
        /// Changes the motion type of IRC5 controller Move instruction.
        /// </summary>
        /// <param name="moveInstruction">Move Instruction</param>
        /// <param name="motionType">Motion type</param>
        public static String ChangeMotionType(RsMoveInstruction moveInstruction, MotionType motionType)
        {
            // The arguments are copied into an array before the template is swapped, because
            // setting a new template replaces the instruction's argument collection and the old
            // values would be lost.
            RsInstructionArgument[] instructionArgList = moveInstruction.InstructionArguments.ToArray();
            // The circle point argument is also read before the template change, so its value can
            // be returned even when the new motion type has no circle point.
            var circleParameterArg = moveInstruction.GetCirPointArgument();
            // Get the instruction template for the new motion type
            RsInstructionTemplate instructionTemplate =
                            moveInstruction.GetProcessTemplate().GetTemplate(motionType);
            // set instruction template
            moveInstruction.SetInstructionTemplate(instructionTemplate);
            RsInstruction instruction = moveInstruction as RsInstruction;
            RsInstructionArgument newinstructionArg;
            // Copy original instruction argument to new instruction.
            foreach (RsInstructionArgument instructionArg in instructionArgList)
            {
                // Only arguments whose name also exists in the new template are copied back;
                // arguments the new motion type does not define are dropped without notice.
                if (instruction.InstructionArguments.TryGetInstructionArgument(instructionArg.Name, out newinstructionArg))
                {
                    newinstructionArg.Value = instructionArg.Value;
                    newinstructionArg.Enabled = instructionArg.Enabled;
                }
            }
            // Returns an empty string when the original instruction had no circle point argument,
            // otherwise the old circle point value, so the caller can restore it if it changes
            // back to a circular move.
            if (circleParameterArg == null)
                return "";
            else
                return circleParameterArg.Value;
        }

        public static Station GetStation()
        {
            return Project.ActiveProject as Station;
        }
        /// <summary>
        /// Gets the IRC5 Controller with the controller name.
        /// </summary>
        /// <param name="controllerName">Name of the Irc5Controller.</param>
        /// <returns>An Irc5Controller item.</returns>
        public static RsIrc5Controller GetIrc5Controller(string controllerName)
        {
            Station station = GetStation();
            if (station == null)
                return null;
            for (int j = 0; j < station.Irc5Controllers.Count; j++)
            {
                if (station.Irc5Controllers[j].DisplayName == controllerName)
                {
                    return station.Irc5Controllers[j];
                }
            }
            return null;
        }

        public static RsTask GetRSTaskFromControllerTaskName(string controllerName, string rsTaskName)
        {
            RsIrc5Controller controller = GetIrc5Controller(controllerName);
            RsTask result = null;
            if (controller != null)
            {
                foreach (RsTask t in controller.Tasks)
                {
                    if (t.Name == rsTaskName)
                    {
                        result = t;
                        break;
                    }
                }
            }
            return result;

        }

        public static void SetCollisionState(Boolean collisionState)
        {
            foreach (CollisionSet set in Station.ActiveStation.CollisionSets)
            {
                set.Active = collisionState;
            }

        }

        /// <summary>
        /// Gets the graphics component group collection from the station.
        /// </summary>
        /// <returns>The graphics component group collection.</returns>
        public static List<GraphicComponentGroup> GetGCGFromStation()
        {
            var station = GetStation();
            var list = new List<GraphicComponentGroup>();
            if (station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
                if (graphicComponent is GraphicComponentGroup)
                {
                    list.Add(graphicComponent as GraphicComponentGroup);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the graphics component group from the station based on the name.
        /// </summary>
        /// <returns>The graphics component group.</returns>
        public static GraphicComponentGroup GetGCGFromStation(string name)
        {
            var station = GetStation();
            if (station != null)
            {
                foreach (var graphicComponent in station.GraphicComponents)
                {
                    if (graphicComponent is GraphicComponentGroup)
                    {
                        GraphicComponentGroup gcg = graphicComponent as GraphicComponentGroup;
                        if (gcg.Name.Equals(name, StringComparison.InvariantCulture))
                        {
                            return gcg;
                        }
                    }
                }
            }
            return null;
        }
        
        public static GraphicComponentGroup GetGCGFromStationBasedOnId(string id)
        {
            var station = GetStation();
            if (station != null)
            {
                foreach (var graphicComponent in station.GraphicComponents)
                {
                    if (graphicComponent is GraphicComponentGroup)
                    {
                        GraphicComponentGroup gcg = graphicComponent as GraphicComponentGroup;
                        if (gcg.UniqueId.Equals(id, StringComparison.InvariantCulture))
                        {
                            return gcg;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Gets the graphics component groups, smart components and parts from the station.
        /// </summary>
        /// <returns>The graphics component collection.</returns>
        public static List<ProjectObject> GetGCFromStation()
        {
            var station = GetStation();
            var list = new List<ProjectObject>();
            if ( station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
                if (graphicComponent is GraphicComponentGroup || graphicComponent is SmartComponent || graphicComponent is Part)
                {
                    list.Add(graphicComponent);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the child instances of the smart components in the station.
        /// </summary>
        /// <returns>The child instances.</returns>
        public static List<ProjectObject> GetDataFromSmartComponent()
        {
            var station = GetStation();
            var list = new List<ProjectObject>();
            if ( station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
                if (graphicComponent is SmartComponent)
                {
                    foreach (var childInstance in ((graphicComponent as SmartComponent) as GraphicComponent).ChildInstances)
                    {
                        list.Add(childInstance);

                        if(childInstance is GraphicComponentGroup)
                        {
                            foreach (var localchildInstance in ((childInstance as GraphicComponentGroup) as GraphicComponent).ChildInstances)
                            {
                                if (localchildInstance is Part)
                                {
                                    list.Add(localchildInstance);
                                }

                            }
                        }
                        
                    }                    
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the graphics component with the given name from the collection.
        /// </summary>
        /// <returns>The graphics component.</returns>
        public static GraphicComponent GetGcFromStation(string name, List<GraphicComponent> graphicComponentCollection)
        {
            if (GetStation() != null)
            {
                return graphicComponentCollection.FirstOrDefault(gc => gc.Name == name);
            }
            return null;
        }

        /// <summary>
        /// Gets the smart component with the given name from the collection.
        /// </summary>
        /// <returns>The smart component.</returns>
        public static SmartComponent GetScFromStation(string name, List<GraphicComponent> graphicComponentCollection)
        {
            if (GetStation() != null)
            {
                foreach (var graphicComponent in graphicComponentCollection)
                {
                    if (graphicComponent.Name == name && graphicComponent is SmartComponent)
                    {
                        return graphicComponent as SmartComponent;
                    }
                }
            }
            return null;
        }

        public static SmartComponent GetScFromStationBasedOnControllerId(string type, string controllerId)
        {
            var station = GetStation();
            if (station != null)
            {
                foreach (var graphicComponent in station.GraphicComponents)
                {
                    if (graphicComponent is SmartComponent)
                    {
                        DRAVEVIO.Robotics.RobotStudio.Stations.SmartComponent mainSc = graphicComponent as DRAVEVIO.Robotics.RobotStudio.Stations.SmartComponent;
                        // A top-level smart component whose code-behind location contains the type
                        // is returned only when its "Controller Id" property matches; otherwise
                        // the search moves on without looking inside it.
                        if (mainSc.CodeBehindLocation.Contains(type))
                        {
                            if (!mainSc.Properties["Controller Id"].ToString().Equals(controllerId))
                            {
                                continue;
                            }
                            else
                            {
                                return mainSc;
                            }
                        }
                        else
                        {
                            // Top-level smart components that do not match the type are searched
                            // one level down for a child smart component of that type with the
                            // matching controller id; deeper nesting is not searched.
                            foreach (var scController in graphicComponent.ChildInstances)
                            {
                                if (scController is SmartComponent)
                                {
                                    DRAVEVIO.Robotics.RobotStudio.Stations.SmartComponent sc = scController as DRAVEVIO.Robotics.RobotStudio.Stations.SmartComponent;
                                    if (sc.CodeBehindLocation.Contains(type))
                                    {
                                        if (sc.Properties["Controller Id"].ToString().Equals(controllerId))
                                        {
                                            return sc;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            return null;
        }
       

        public static SmartComponent GetScFromStationBasedOnId(string name, List<GraphicComponent> graphicComponentCollection)
        {
            if (GetStation() != null)
            {
                foreach (var graphicComponent in graphicComponentCollection)
                {
                    if (graphicComponent.UniqueId == name && graphicComponent is SmartComponent)
                    {
                        return graphicComponent as SmartComponent;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the smart component by following the path of names through nested smart components.
        /// </summary>
        /// <returns>The smart component.</returns>
        public static SmartComponent GetScFromStation(List<string> names, List<GraphicComponent> graphicComponentCollection)
        {
            Station station = GetStation();
            SmartComponent sc = null;
            if (station != null)
            {
                // Each name narrows the search to the children of the smart component found for
                // the previous name. When a name is not found the collection is left unchanged,
                // and the result becomes null unless a later name is found.
                foreach (string name in names)
                {
                    sc = GetScFromStation(name, graphicComponentCollection);
                    // Example: for names A, B the result is B found among the children of A; for
                    // names A, X, B where X is missing, B is still looked for among A's children.
                    if (sc != null)
                    {
                        graphicComponentCollection = sc.ChildInstances.ToList();
                    }
                }
            }
            return sc;
        }

        /// <summary>
        /// Gets the part from the station.
        /// </summary>
        /// <returns>The part Collection.</returns>
        public static List<Part> GetPartFromStation()
        {
            var station = GetStation();
            var list = new List<Part>();
            if (station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
                if (graphicComponent is Part)
                {
                    list.Add(graphicComponent as Part);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the part based on the station.
        /// </summary>
        /// <returns>The part.</returns>
        public static Part GetPartByName(string partName)
        {
            Station station = GetStation();
            if (station != null)
            {
                // Looks up only the top-level station components by name; returns null if the name
                // is missing or the component is not a Part.
                return station.GraphicComponents[partName] as Part;
            }
            return null;
        }

        /// <summary>
        /// Find the ProjectObject
        /// </summary>
        public static IEnumerable<ProjectObject> GetObjectFromUniqueId(string uniqueId)
        {
            // Breadth-first walk over the whole station tree starting at the active station; every
            // object whose unique id matches is yielded, so more than one result is possible.
            Queue<ProjectObject> q = new Queue<ProjectObject>();
            q.Enqueue(Station.ActiveStation);

            while (q.Count > 0)
            {
                var current = q.Dequeue();
                if(current.UniqueId == uniqueId)
                {
                    yield return current;
                }
                // The null-conditional only guards the Children access; a null Children collection
                // still makes the foreach throw.
                foreach (var item in current?.Children)
                    q.Enqueue(item);
            }
        }

        /// <summary>
        /// Find the ProjectObject
        /// </summary>
        public static IEnumerable<GraphicComponent> GetObjectByUniqueId(GraphicComponent projectObject, String uniqueId)
        {
            // Same breadth-first walk as above, but limited to the graphic component instances
            // below the given component, which is itself checked first.
            Queue<GraphicComponent> q = new Queue<GraphicComponent>();
            q.Enqueue(projectObject);

            while (q.Count > 0)
            {
                GraphicComponent current = q.Dequeue();
                if (current.UniqueId == uniqueId)
                {
                    yield return current;
                }
                foreach (GraphicComponent item in current?.ChildInstances)
                    q.Enqueue(item);
            }
        }



        /// <summary>
        /// Gets the part based on the station.
        /// </summary>
        /// <returns>The part.</returns>
        public static GraphicComponent GetPartByName(GraphicComponent workpiece, string partName)
        {
            
             return workpiece.Children.Where(item => item.Name == partName).FirstOrDefault() as GraphicComponent;
            
        }

        /// <summary>
        /// Gets the conveyor from the station.
        /// </summary>
        /// <returns>The first found conveyor or null if not found</returns>
        public static Conveyor GetConveyor()
        {
            Conveyor cnv = null;
            // Conveyors are matched by the runtime type name rather than by type, so only objects
            // whose class is named exactly "Conveyor" are found, not subclasses.
            var allCoveyor = Station.ActiveStation.GraphicComponents.Where(mu => mu.GetType().Name.Equals("Conveyor"));
            // Materialises the filtered sequence once so the Any check and the first-element read
            // do not enumerate the station twice.
            var enumerable = allCoveyor as IList<GraphicComponent> ?? allCoveyor.ToList();
            if (enumerable.Any())
            {
                cnv = enumerable.FirstOrDefault() as Conveyor;
            }
            return cnv;
        }

        /// <summary>
        /// Gets the conveyor from the station.
        /// </summary>
        /// <returns>The conveyor with the given unique id or null if not found</returns>
        public static Conveyor GetConveyor(String uniqueId)
        {
            Conveyor cnv = null;

            var allCoveyor = Station.ActiveStation.GraphicComponents.Where(mu => mu.GetType().Name.Equals("Conveyor"));
            var enumerable = allCoveyor as IList<GraphicComponent> ?? allCoveyor.ToList();

            foreach (var graphicComponent in enumerable)
            {
                if (graphicComponent.UniqueId.Equals(uniqueId))
                {
                    cnv = graphicComponent as Conveyor;
                    return cnv;
                }
            }
            return cnv;
        }

        /// <summary>
        /// Gets the mechanism from the station.
        /// </summary>
        /// <returns>The mechanism collection.</returns>
        public static List<Mechanism> GetMechFromStation()
        {
            var station = GetStation();
            var list = new List<Mechanism>();
            if (station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
                if (graphicComponent is Mechanism)
                {
                    list.Add(graphicComponent as Mechanism);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the mechanism from the station.
        /// </summary>
        /// <returns>The mechanism collection.</returns>
        public static List<Mechanism> GetMechFromStation(MechanismType mechType)
        {
            var station = GetStation();
            var list = new List<Mechanism>();
            if ( station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
               Mechanism mech;
               // The cast after the type check cannot give null, so the only real filter is the
               // mechanism type.
               if (graphicComponent is Mechanism && (mech=(Mechanism)graphicComponent)!=null && mech.MechanismType == mechType)
                    list.Add(mech);
            }
            return list;
        }

        /// <summary>
        /// Gets the mechanism tool graphic components from the station.
        /// </summary>
        /// <returns>The list containing the tool graphic components</returns>
        public static List<Mechanism> GetMechToolsFromStation()
        {
            var station = GetStation();
            var list = new List<Mechanism>();
            if (station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
                
                if (graphicComponent is Mechanism)
                {
                    Mechanism mech = graphicComponent as Mechanism;
                    if (mech.MechanismType == MechanismType.Tool)
                    {
                        // Checks for duplicates so a tool present both at top level and inside a
                        // group or smart component appears only once.
                        if(!list.Contains(mech))
                            list.Add(mech);
                    }
                }
                //If the remote robot is present in the smart component
                else if (graphicComponent is SmartComponent || graphicComponent is GraphicComponentGroup)
                {
                    
                    foreach (var scGC in graphicComponent.ChildInstances)
                    {
                        if( scGC is Mechanism mech && mech.MechanismType == MechanismType.Tool && !list.Contains(mech))
                            list.Add(mech);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the graphics components from the station excluding a specific type.
        /// </summary>
        /// <returns>The graphics component collection.</returns>
        public static List<GraphicComponent> GetGCExcludingType(string excludingType)
        {
            Station station = GetStation();
            var list = new List<GraphicComponent>();
            if ( station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
                if (graphicComponent.TypeDisplayName == excludingType)
                    continue;
                else
                    list.Add(graphicComponent);
            }
            return list;
        }

        /// <summary>
        /// Gets all the graphics compnents from the sation excluding a specific one.
        /// </summary>
        /// <returns>The graphics component collection.</returns>
        public static List<GraphicComponent> GetAllGCFromStnExcluding(GraphicComponent specifiedGC)
        {
            var list = new List<GraphicComponent>();
            Station station = GetStation();
            if (station == null)
                return list;
            foreach (var graphicComponent in station.GraphicComponents)
            {
                if (graphicComponent.Equals(specifiedGC))
                    continue;
                else
                    list.Add(graphicComponent);
            }
            return list;
        }

        /// <summary>
        /// Gets the type of a graphics component.
        /// </summary>
        /// <returns>The type of the graphics component.</returns>
        public static string GetGCType(GraphicComponent gc)
        {
            // Mechanism is tested before the group and smart component checks, so a component
            // matching several types gets the first one that applies in this order.
            string gcType = "Others";
            if (gc is Mechanism)
            {
                gcType = "Mechanism";
            }
            else if (gc is GraphicComponentGroup)
            {
                gcType = "GraphicComponentGroup";
            }
            else if (gc is SmartComponent)
            {
                gcType = "SmartComponent";
            }
            else if (gc is Part)
            {
                gcType = "Part";
            }
            return gcType;
        }
        /// <summary>
        /// Gets the modeltype of a graphics component.
        /// </summary>
        /// <returns>The type of the graphics component.</returns>
        public static RSModelType GetGCModelType(GraphicComponent gc)
        {
            // Mechanism types other than the four handled here leave the model type as None.
            RSModelType gcModelType = RSModelType.None;
            if (gc is Mechanism)
            {
                Mechanism mechanism = gc as Mechanism;
                if (mechanism.MechanismType == MechanismType.Robot)
                {
                    gcModelType = RSModelType.MechanismRobot;
                }
                else if (mechanism.MechanismType == MechanismType.Tool)
                {
                    gcModelType = RSModelType.MechanismTool;
                }
                else if (mechanism.MechanismType == MechanismType.ExternalAxis)
                {
                    gcModelType = RSModelType.MechanismExternalAxis;
                }
                else if (mechanism.MechanismType == MechanismType.Other)
                {
                    gcModelType = RSModelType.MechanismOthers;
                }
            }
            else if (gc is GraphicComponentGroup)
            {
                gcModelType = RSModelType.GraphicComponentGroup;
            }
            else if (gc is SmartComponent)
            {
                gcModelType = RSModelType.SmartComponent;
            }
            else if (gc is Part)
            {
                gcModelType = RSModelType.Part;
            }
            return gcModelType;
        }

        /// <summary>
        /// Checks whether a specified graphics compent already exists in the station.
        /// </summary>
        /// <returns>bool.</returns>
        public static bool IsGCExistInStn(GraphicComponent gc)
        {
            Station station = GetStation();
            if (station != null && gc != null && station.GraphicComponents.Contains(gc))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Add/copy a graphics compoent into the station.
        /// </summary>
        /// <returns>void.</returns>
        public static void AddGCIntoStn(GraphicComponent gc)
        {
            try
            {
                Station station = GetStation();
                // Only components not yet owned by any project are added, so calling this with a
                // component already in the station does nothing.
                if (station != null && gc != null && gc.ContainingProject == null)
                {
                    station.GraphicComponents.Add(gc);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Get all the parts from the GraphicComponentGroup.
        /// </summary>
        public static List<Part> GetAllPartsFromGCG(GraphicComponent gc)
        {
            List<Part> partsFromGCG = new List<Part>();
            foreach (var child in gc.Children)
            {
                // Recursion descends only through groups; parts inside smart components or
                // mechanisms below this component are not collected.
                GraphicComponent childGC = child as GraphicComponent;
                if (childGC is Part)
                {
                    partsFromGCG.Add(childGC as Part);
                }
                else if (childGC is GraphicComponentGroup)
                {
                    partsFromGCG.AddRange(GetAllPartsFromGCG(childGC));
                }
            }
            return partsFromGCG;
        }

        /// <summary>
        /// Removes a specified graphics component from the station.
        /// </summary>
        /// <returns>Void.</returns>
        public static void RemoveGCFromStn(GraphicComponent gc)
        {
            if (gc == null)
            {
                return;
            }
            try
            {
                // Components that never joined a project are ignored, and removal goes through the
                // owning parent's collection so nested components can also be removed.
                if (gc.ContainingProject != null)
                {
                    var parent = gc.Parent as IHasGraphicComponents;
                    if (parent != null)
                    {
                        parent.GraphicComponents.Remove(gc);
                    }
                    else if (gc.Parent != null)
                    {
                        Helper.OutputLog(LogMessageSeverity.Error, "Remove GC: parent is not IHasGraphicComponents: " + gc.Parent.Name);
                    }
                    else
                    {
                        Helper.OutputLog(LogMessageSeverity.Error, "Remove GC: parent is null");
                    }
                    
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public static GraphicComponent LoadLibraryFile(string path)
        {
            return LoadLibraryFile(path, true);
        }
        /// <summary>
        /// Loads RsLib, PartLib and PartFile into station
        /// </summary>
        /// <param name="path">The library path.</param>
        public static GraphicComponent LoadLibraryFile(string path, bool addToStation)
        {
            if (String.IsNullOrEmpty(path))
                return null;
            FileInfo destFile = null;
            if (!FileExist(path, out destFile))
            {
                return null;
            }
            GraphicComponent gc = null;
            try
            {
                // Any extension containing "rslib" is loaded as a component library and a copy of
                // its root component is used; every other file is loaded as a part.
                if (Path.GetExtension(path).ToLower().Contains("rslib"))
                {
                    GraphicComponentLibrary gcl = GraphicComponentLibrary.Load(path, true);
                    if (gcl != null)
                        gc = gcl.RootComponent.CopyInstance();
                }
                else
                {
                    gc = Part.Load(path);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            // When loading fails the error is logged and null is returned; nothing is added to the
            // station.
            if (gc != null)
            {
                string name = gc.Name;
                // A component with no name takes the file name without extension, and the name is
                // then made unique within the station.
                if (String.IsNullOrEmpty(name))
                    name = Path.GetFileNameWithoutExtension(path);
                
                gc.Name = CreateValidName_GraphicComponent(name);
                if (addToStation)
                    AddGCIntoStn(gc);
            }
            return gc;
        }

        public static string CreateValidName_GraphicComponent(string name)
        {
            // An empty name becomes "gc", so the result is never empty.
            if (String.IsNullOrEmpty(name))
                name = "gc";

            if (GetStation() == null || NameIsValid_GraphicComponent(name))
                return name;

            Int32 i = 1;

            // Appends _1, _2 and so on until the name is unused; for example, if "Box" and "Box_1"
            // exist, the result is "Box_2".
            while (true)
            {
                String firstName = name + "_" + i;
                if (NameIsValid_GraphicComponent(firstName))
                    return firstName;
                i++;
            };
        }
        public static bool NameIsValid_GraphicComponent(string name)
        {
            var station = GetStation();
            if (station == null)
                return false;

            if (String.IsNullOrEmpty(name))
                return false;
            // Check for names already in use
            if (station.GraphicComponents.Contains(name))
                return false;
            return true;
        }

        public static bool FileExist(string filePath)
        {
            FileInfo destFile;
            return FileExist(filePath, out destFile);
        }
        public static bool FileExist(string filePath, out FileInfo destFile)
        {
            destFile = null;
            if (!String.IsNullOrEmpty(filePath))
            {
                string dirName = Path.GetDirectoryName(filePath);
                string fileName = Path.GetFileName(filePath);
                DirectoryInfo di = new DirectoryInfo(dirName);
                if (!di.Exists)
                    return false;
                // Compares file names ignoring case, as the Windows file system does.
                foreach (FileInfo file in di.GetFiles())
                {
                    if (string.Equals(file.Name, fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        destFile = file;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// GetUserConveyorLibraries
        /// </summary>
        public static String UserConveyorLibraries
        {
            get { return AppConfiguration.UserRobotStudioDirectory + "\\Painting\\Libraries"; }
        }

        /// <summary>
        /// GetRSLibPathSc
        /// </summary>
        public static String RSLibPathSc
        {
            get { return AppConfiguration.DRAVEVIOLibraryDirectory + "\\Components\\"; }
        }

        /// <summary>
        /// Finds the subdirectory RobotStudio Paint PowerPac within the given directory.
        /// </summary>
        /// <value>
        /// Null if no directory is found, the directory otherwise.
        /// </value>
        public static string PPInstallDir
        {
            get
            {
                DirectoryInfo diRSApp = new DirectoryInfo(AppConfiguration.BinDirectory);
                // Searches two levels above the RobotStudio bin directory for a folder named
                // "Painting PowerPac " followed by anything.
                DirectoryInfo[] dirArr = diRSApp.Parent.Parent.GetDirectories("Painting PowerPac *",
                                            SearchOption.TopDirectoryOnly);      // exactly one match expected
                if (dirArr == null || dirArr.Length == 0)   // not RobotStudio with Paint PowerPac?
                    return null;
                // Returns the first match in the order GetDirectories returns them, with a
                // trailing backslash.
                foreach (DirectoryInfo dirEntry in dirArr)  // just take the first match, but might be several
                    return (dirEntry.FullName + "\\");
                return dirArr[dirArr.Length - 1].FullName + "\\";
            }
        }

       
        

        /// <summary>
        /// Gets all the known colors.
        /// </summary>
        /// <returns>The list of colors or null if unable to retrieve them.</returns>
        public static List<KnownColor> GetColors()
        {
            try
            {
                var ddColor = new List<KnownColor>();
                foreach (var name in Enum.GetNames(typeof(KnownColor)))
                {
                    var kc = (KnownColor)Enum.Parse(typeof(KnownColor), name);
                    //Dont display system colors
                    if (kc <= KnownColor.Transparent)
                        continue;
                    ddColor.Add(kc);
                }
                return ddColor;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the installation directory.
        /// </summary>
        /// <returns>the installation directory.</returns>
        private static string GetInstallationPath()
        {
            // The install path is the folder one level above the folder that holds this assembly.
            // The drive part gets a backslash added back because Path.Combine does not add a
            // separator after a bare drive like "C:".
            string[] pathArray = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Split(Path.DirectorySeparatorChar);
            var pathListArray = new List<string>();

            // Example: an assembly in C:\App\Bin gives the parts "C:", "App" and "Bin"; "Bin" is
            // dropped and the result is C:\App.
            for (var i = 0; i < pathArray.Length - 1; i++)
            {
                if (i == 0)
                {
                    pathArray[i] = (pathArray[i] + "\\");
                }

                pathListArray.Add(pathArray[i]);
            }

            return Path.Combine(pathListArray.ToArray());
        }

        /// <summary>
        /// Gets the installation directory.
        /// </summary>
        /// <value>
        /// string containing the install directory.
        /// </value>
        public static string InstallationPath
        {
            get { return GetInstallationPath(); }
        }

        /// <summary>
        /// Gets the path to root library of Painting PowerPac.
        /// </summary>
        /// <value>
        /// string containing the path to the root library.
        /// </value>
        public static string PPLibFolder
        {
            get { return GetInstallationPath() + "\\Library\\"; }
        }

        /// <summary>
        /// Gets the path to the paint tools directory.
        /// </summary>
        /// <value>
        /// string containing the path to the paint tools.
        /// </value>
        public static string PPPaintToolsFolder
        {
            get { return AppConfiguration.DRAVEVIOLibraryDirectory + "\\Painting\\Tools\\"; }
        }

        /// <summary>
        /// Gets the path to the paint components directory.
        /// </summary>
        /// <value>
        /// string containing the path to the paint components.
        /// </value>
        public static string PPPaintComponentsFolder
        {
            get { return AppConfiguration.DRAVEVIOLibraryDirectory + "\\Painting\\Components\\"; }
        }

        /// <summary>
        /// Gets the path to the template directory.
        /// </summary>
        /// <value>
        /// string containing the path to the template folder.
        /// </value>
        public static string PPTemplatesFolder
        {
            get { return GetInstallationPath() + "\\Templates"; }
        }
        /// <summary>
        /// Gets the path to the template action instruction.
        /// </summary>
        /// <value>
        /// string containing the path to the template.
        /// </value>
        public static String PPTemplatesActionInstFolder
        {
            get { return PPTemplatesFolder + "\\ActionInstructions\\"; }
        }
        /// <summary>
        /// Gets the path to the paint instruction templates.
        /// </summary>
        /// <value>The template to paint instruction templates.</value>
        public static String PPPaintInstructionTemplatesFolder
        {
            get { return PPTemplatesFolder + "\\PaintInstructionTemplates\\"; }
        }
        /// <summary>
        /// Gets the path to the brush colors template.
        /// </summary>
        /// <value>
        /// string containing the path to the template.
        /// </value>
        public static string PPTemplatesBrushColors
        {
            get { return PPTemplatesFolder + "\\BrushColors\\BrushColorSelector.xml"; }
        }
        /// <summary>
        /// Gets the path to the help folder.
        /// </summary>
        /// <value>
        /// string containing the path to help folder.
        /// </value>
        public static string PPHelpFolder
        {
            get
            {
                return Path.Combine(GetInstallationPath(), "Help");
            }
        }
        /// <summary>
        /// Gets the path to the manual folder (based on language).
        /// </summary>
        /// <value>
        /// string containing the path to the manual folder.
        /// </value>
        public static string PPManualFolder
        {
            get
            {
                // Only German gets its own manual folder; every other language falls back to
                // English.
                var defLanguage = Options.Language.ToLower();
                if (defLanguage == "de-de")
                {
                    return Path.Combine(PPHelpFolder, "de");
                }
                else
                {
                    return Path.Combine(PPHelpFolder, "en");
                }
            }
        }
        /// <summary>
        /// Gets the path to the Pdf of manual.
        /// </summary>
        /// <value>
        /// string containing the path to the Pdf file.
        /// </value>
        public static string PPManualPdf
        {
            get { return Path.Combine(PPManualFolder, "3HAC054618.pdf"); }
        }

        /// <summary>
        /// Gets the path to the Chm file of the manual.
        /// </summary>
        /// <value>
        /// string containing the path to the Chm file.
        /// </value>
        public static string PPManualChm
        {
            get { return Path.Combine(PPManualFolder, "3HAC054618.chm"); }
        }
        /// <summary>
        /// Gets the path to the distribution settings file.
        /// </summary>
        /// <value>
        /// string containing the path to the settings file.
        /// </value>
        public static string PPDistributionSettings
        {
            get { return AppConfiguration.DistributionDirectory + "DistributionSettings.xml"; }
        }
        /// <summary>
        /// Gets the path to the Chm file of the manual in default language (English).
        /// </summary>
        /// <value>
        /// string containing the path to the default file.
        /// </value>
        public static string GetDefaultChm()
        {
            return Path.Combine(PPHelpFolder, "en", "3HAC054618.chm");
        }
        /// <summary>
        /// Gets the path to the User Pieces and User Poses library files is saved in Robotstudio.
        /// </summary>
        /// <value>
        /// string containing the path to the library file.
        /// </value>
        public static string UserLibFolder
        {
            get
            {
                // The folder is created on first read, so reading this property can change the
                // file system.
                String libsSavepath = AppConfiguration.UserRobotStudioDirectory + "\\Painting\\Library\\";

                if (!Directory.Exists(libsSavepath))
                {
                    Directory.CreateDirectory(libsSavepath);
                }

                return libsSavepath;
            }
        }

        /// <summary>
        /// Clears the selection in the station. The selection mode is set back to default.
        /// </summary>
        /// <value>null.</value>
        public static void ClearSelectionInStation()
        {
            Selection.SelectedObjects.Clear();
        }
        /// <summary>
        /// Sets the selected object in the station.
        /// </summary>
        /// <param name="selectedObject">The selected object.</param>
        public static void SetSelectionInStation(object selectedObject)
        {
            var station = GetStation();
            if (station == null)
                return;
            // Leaves things as they are when the object is already the only selection, so the view
            // does not clear and reselect the same object.
            if (Selection.SelectedObjects.SingleSelectedObject == selectedObject)
                return;
            ClearSelectionInStation();
            // Passing null therefore just clears the selection.
            if (selectedObject == null)
                return;
            Selection.SelectedObjects.Add(selectedObject); //Set the selection in the Station.
        }

        /// <summary>
        /// Adds  the selected object in the station.
        /// </summary>
        /// <param name="selectedObject">The selected object.</param>
        public static void AddSelectionInStation(object selectedObject)
        {
            if (selectedObject == null)
                return;
            Selection.SelectedObjects.Add(selectedObject); 
        }
        /// <summary>
        /// Sets the pick selection mode. Set RobotStudio selection mode to default before setting.
        /// </summary>
        /// <value>The picker's selection mode.</value>
        public static SelectionModes PickSelectionMode
        {
            get
            {
                var mainGraphicControl = GetMainGraphicControl();
                if (mainGraphicControl == null)
                    return SelectionModes.Default;
                if (mainGraphicControl.Picker == null)
                    return SelectionModes.Default;
                return mainGraphicControl.Picker.SelectionMode;
            }
            set
            {
                var mainGraphicControl = GetMainGraphicControl();
                if (mainGraphicControl == null)
                    return;
                if (mainGraphicControl.Picker == null)
                    return;
                mainGraphicControl.Picker.SelectionMode = value;
            }
        }
       
        /// <summary>
        /// Gets the main graphics control in the station.
        /// </summary>
        /// <value>The graphics control.</value>
        public static GraphicControl GetMainGraphicControl()
        {
            foreach (Window window in UIEnvironment.Windows)
            {
                // Returns the control of the first document window that shows graphics, or null if
                // there is none.
                if ((window.Control is GraphicControl) && (window is DocumentWindow))
                {
                    return (GraphicControl) window.Control;
                }
            }
            return null;
        }
        /// <summary>
        /// UnExamine the selected object in the RobotStudio.
        /// </summary>
        /// <value>unExamine.</value>
        public static void UnExamine()
        {
            // When unexamine is not possible, the graphics control is focused first and then
            // checked again. A missing graphics control makes these calls throw.
            if (!GetMainGraphicControl().CanUnexamine())
            {
                GetMainGraphicControl().Focus();
                GetMainGraphicControl().Select();
            }
            if (GetMainGraphicControl().CanUnexamine())
            {
                GetMainGraphicControl().Unexamine(1);
            }
        }
        /// <summary>
        /// Examines the selected object.
        /// </summary>
        public static void Examine()
        {
            if (Selection.SelectedObjects.Count == 1)
            {
                // Only a single selected target, instruction, path, part, group or joint target is
                // examined; otherwise nothing happens.
                if (Selection.SelectedObjects.FirstOrDefault() is RsTarget ||
                    Selection.SelectedObjects.FirstOrDefault() is RsInstruction ||
                    Selection.SelectedObjects.FirstOrDefault() is RsPathProcedure ||
                    Selection.SelectedObjects.FirstOrDefault() is Part ||
                    Selection.SelectedObjects.FirstOrDefault() is GraphicComponentGroup ||
                    Selection.SelectedObjects.FirstOrDefault() is RsJointTarget)
                {
                    var pObj = Selection.SelectedObjects.FirstOrDefault() as ProjectObject;

                    if (pObj != null)
                    {
                        if (GetMainGraphicControl().CanExamineObject(pObj))
                        {
                            GetMainGraphicControl().ExamineObject(pObj, 1);
                        }
                        else if (GetMainGraphicControl().CanUnexamine())
                        {
                            GetMainGraphicControl().Unexamine(1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This will returns true if any object selected in the RobotStudio is PaintWorkpiece Part object.
        /// </summary>
        public static Boolean IsIdentifiedAsWorkpiece()
        {        
            GraphicComponent gc = Selection.SelectedObjects.OfType<GraphicComponent>().FirstOrDefault();
            // The attribute value is parsed as a boolean, so any value other than "True" or
            // "False" (in any letter case) throws.
            if (gc != null && gc.Attributes.ContainsAttributeKey("PaintWorkpiece"))
            {
                if (Boolean.Parse(gc.Attributes["PaintWorkpiece"].ToString()))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// This will returns true if any object selected in the RobotStudio is belongs to the same parent object.
        /// </summary>
        public static Boolean IsSameControllerObjectsSelected()
        {
            // Controller of the first selected object is the reference. Objects outside a
            // controller, or a first object outside one, do not count as a mismatch.
            RsIrc5Controller controller = (Selection.SelectedObjects.FirstOrDefault() as ProjectObject).GetInternalParentOfType<RsIrc5Controller>();
            foreach (var obj in Selection.SelectedObjects)
            {
                RsIrc5Controller controllers = ((ProjectObject)obj).GetInternalParentOfType<RsIrc5Controller>();
                if (controllers != null && controller != null && controllers.UniqueId != controller.UniqueId)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Zoom to the point mentioned by the vector position in the screen with the highest zoom.
        /// </summary>
        public static void ZoomView(Vector3 position)
        {
            try
            {
                var cam = new Camera();
                cam.LookAt = position;
                // The camera is fixed to look at the point from (10, 10, 10). The locks are
                // cleared during the sync and restored to -1 afterwards.
                cam.LookFrom = new Vector3(10, 10, 10);
                cam.LockRotate = 0;
                cam.LockTranslate = 0;
                cam.LockZoom = 0;

                GraphicControl.ActiveGraphicControl.SyncCamera(cam, true, 0f);
                GraphicControl.ActiveGraphicControl.Camera = cam;

                cam.LockRotate = -1;
                cam.LockTranslate = -1;
                cam.LockZoom = -1;
            }
            catch
            {
                // ignored
            }
        }


       

        /// <summary>
        /// This will return the object that is of DataTypeName Mechanism in the SmartComponent or graphics component.
        /// </summary>
        public static Mechanism FindMechanism(GraphicComponent parentGc)
        {
            if (parentGc == null)
            {
                return null;
            }
            var mech = parentGc as Mechanism;
            if (mech != null)
            {
                return mech;
            }
            var sc = parentGc as SmartComponent;
            if (sc == null)
            {
                return null;
            }
            // Lookup order: the component itself, then the smart component's role object, then its
            // direct child components; plain groups give null.
            mech = sc.RoleObject as Mechanism;
            if (mech != null)
            {
                return mech;
            }
            foreach (var childInstance in sc.GraphicComponents)
            {
                mech = childInstance as Mechanism;
                if (mech != null)
                {
                    return mech;
                }
            }
            return mech;
        }

        /// <summary>
        /// Returns true if all the controllers are stated otherwise false.
        /// </summary>
        public static Boolean CheckAllControllersStarted()
        {
            Boolean status = false;
            Station station = Project.ActiveProject as Station;
            if (station != null)
            {
                // A station without controllers counts as all started, because zero started equals
                // zero in total.
                status = station.Irc5Controllers.Where(controller => controller.SystemState == SystemState.Started).Count() == station.Irc5Controllers.Count;
            }
            return status;
        }

        /// <summary>
        /// Returns true if atleast one controller is started otherwise false.
        /// </summary>
        public static Boolean CheckAtleastOneControllerStarted()
        {
            Boolean status = false;
            Station station = Project.ActiveProject as Station;
            if (station != null)
            {
                status = station.Irc5Controllers.Where(controller => controller.SystemState == SystemState.Started).Count() > 0;
            }
            return status;
        }

        /// <summary>
        /// Deletes the temporary graphics in the Station.
        /// </summary>
        public static void DeleteTemporaryGraphics()
        {
            try
            {
                Station station = Project.ActiveProject as Station;
                if (station != null)
                {
                    GraphicComponent temp = null;
                    List<GraphicComponent> purgeFromStn = new List<GraphicComponent>();
                    // Matches are collected first and removed afterwards, because removing while
                    // iterating the station collection would break the enumeration.
                    foreach (GraphicComponent gc in station.GraphicComponents)
                    {
                        if (gc.Name.StartsWith("TrackingDistanceUI"))
                        {
                            temp = gc;
                            purgeFromStn.Add(temp);
                        }
                    }
                    foreach (GraphicComponent gc in purgeFromStn)
                    {
                        station.GraphicComponents.Remove(gc);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public static String GetValidMechanismName(List<String> fileCollection)
        {
            //Keep a copy of the mech name if required for furture use

            String filePath = String.Empty;
            try
            {
                // The counter is static and only ever grows, so later calls continue from the last
                // used number instead of starting again at zero.
                filePath = "My_Conveyor_" + validMechanismNameCount; 
                //Check if the file with valid Name exists. If the file DOES NOT exists the use the same newmechName

                if(!fileCollection.Contains(filePath))
                {
                    validMechanismName =  filePath;
                }
                else
                {
                    // Each taken name moves the counter on and tries again; for example, with
                    // My_Conveyor_0 and My_Conveyor_1 taken, the result is My_Conveyor_2.
                    validMechanismNameCount++;
                    //Recursive programming 
                    filePath = GetValidMechanismName(fileCollection);
                }

            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return filePath;

        }

        /// <summary>
        /// Hides the graphics compoents in the Station.
        /// </summary>
        public static void HideGraphicComponents(List<ProjectObject> graphicComponents)
        {
            // Every visible top-level component is hidden and remembered so
            // ShowHiddenGraphicComponents can restore exactly these.
            foreach (GraphicComponent gc in ((Project.ActiveProject as Station).GraphicComponents))
            {
                if (gc.Visible)
                {
                    gc.Visible = false;
                    hiddenComponents.Add(gc);
                }                   
            }

            (graphicComponents[0].Parent as GraphicComponentGroup).Visible = true;

            foreach (GraphicComponent gc in (graphicComponents[0].Parent as GraphicComponentGroup).GraphicComponents)
            {
                if (!graphicComponents.Contains(gc))
                {
                    gc.Visible = false;
                    hiddenComponents.Add(gc);
                }
            }
        }
        
        /// <summary>
        /// Shows the graphics compoents in the Station.
        /// </summary>
        public static void ShowHiddenGraphicComponents()
        {

            if (hiddenComponents.Count > 0)
            {
                // Restores visibility only for components hidden by this helper, then empties the
                // list so a second call does nothing.
                hiddenComponents.ForEach(gc => (gc as GraphicComponent).Visible = true);
                hiddenComponents.Clear();
            }

        }

        /// <summary>
        /// Gets the part in  selected Object.
        /// </summary>
        /// <returns>The part Collection.</returns>
        public static List<GraphicComponent> GetPartsFromSelectedObjects()
        {         
            var list = new List<GraphicComponent>();

            foreach (ProjectObject selectedObject in Selection.SelectedObjects)
            {
                if (selectedObject is Part)
                {
                    list.Add(selectedObject as GraphicComponent);
                }
                else if (selectedObject is GraphicComponentGroup)
                {
                    // Looks only at the direct children of a selected group; parts in nested
                    // groups are not returned.
                    foreach (var graphicComponent in (selectedObject as GraphicComponentGroup).GraphicComponents)
                    {
                        if (graphicComponent is Part)
                        {
                            list.Add(graphicComponent);
                        }
                    }

                }
            }

            return list;
        }
        
        /// <summary>
        /// Gets the graphics component group collection from the selected objects.
        /// </summary>
        /// <returns>The graphics component group collection.</returns>
        public static IEnumerable<GraphicComponentGroup> GetGCGFromSelectedObjects()
        {
            var gcgCollection = Selection.SelectedObjects.OfType<GraphicComponentGroup>();
            return gcgCollection;
        }

        /// <summary>
        /// Gets the attached workobject based on the conveyor.
        /// </summary>
        public static List<RsWorkObject> GetAllAttachedWobjsToCnv()
        {
            List<RsWorkObject> attachedWobjsToCnv = new List<RsWorkObject>();
            Conveyor cnv = GetConveyor();

            if (cnv != null && cnv.ConveyorObjects.Count > 0)
            {
                // Only the first object on the first conveyor found is used to find the attached
                // work objects.
                ConveyorObject cnvObj = cnv.ConveyorObjects.First();
                if (cnvObj != null)
                {
                    attachedWobjsToCnv.AddRange(cnvObj.AttachedWorkObjects);
                }
            }
            return attachedWobjsToCnv;
        }
        #endregion Static functions

    }
}
