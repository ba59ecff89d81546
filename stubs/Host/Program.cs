// Stand-in for the host program (DRAVEVIO RobotStudio): opens an example station and its graphics window, loads the add-in named on
// the command line (OnLoad, CanActivate, OnActivate) and shows the ribbon, windows and output log that the add-in registered.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace HostExample
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // An exception that an add-in's event handler throws is written to the output log, and the host stays open.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => Logger.AddMessage(e.Exception.GetType().Name + ": " + e.Exception.Message, LogMessageSeverity.Error);
            string addIn = args.Select(a => a.StartsWith("/defaultpowerpac:") ? a.Substring(17).Trim('"') : a).FirstOrDefault(a => a.Length > 0);
            string options = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Options.xml");
            if (File.Exists(options)) Options.LoadDefaults(options);
            BuiltInCommands.Register();
            Project.ActiveProject = CreateStation();
            UIEnvironment.Windows.Add(new GraphicWindow());
            var window = new HostWindow();
            UIEnvironment.MainWindow = window;
            if (addIn != null) LoadAddIn(addIn);
            window.ShowRibbon();
            Application.Run(window);
        }

        /// <summary>A station with one running paint controller (task T_ROB1, its built-in tool0 and wobj0, a work object, a tool; its system on the controller's disk) and one box workpiece.</summary>
        public static Station CreateStation()
        {
            var station = new Station { Name = "Example station" };
            var controller = new RsIrc5Controller { Name = "PaintController", SystemState = SystemState.Running };
            var task = new RsTask { Name = "T_ROB1" };
            var wobj = new RsWorkObject { Name = "wobj1" };
            var tool = new RsToolData { Name = "tool1" };
            task.DataDeclarations.Add(wobj);
            task.DataDeclarations.Add(tool);
            // The controller's built-in work object and tool.
            task.DataDeclarations.Add(new RsWorkObject { Name = "wobj0", ModuleName = "BASE" });
            task.DataDeclarations.Add(new RsToolData { Name = "tool0", ModuleName = "BASE" });
            task.ActiveWorkObject = wobj;
            task.ActiveTool = tool;
            controller.Tasks.Add(task);
            station.Irc5Controllers.Add(controller);
            // Its system on the controller's disk (the folder SystemPath, where the controller looks for systems), kept from an
            // earlier start with its id: the task T_ROB1 and its module BASE with the built-in tool0, wobj0 and load0.
            string idFile = Path.Combine(controller.SystemPath, "system.id"), rapid = Path.Combine(controller.SystemPath, "RAPID", "T_ROB1");
            // The id in the braced upper-case form in which the host gives it.
            controller.SystemId = (File.Exists(idFile) ? new Guid(File.ReadAllLines(idFile)[0].Substring(3)) : Guid.NewGuid()).ToString("B").ToUpper();
            Directory.CreateDirectory(rapid);
            File.WriteAllText(idFile, "id=" + controller.SystemId + "\noption=PaintWare\n");
            File.WriteAllText(Path.Combine(rapid, "BASE.sys"), "MODULE BASE(SYSMODULE,NOSTEPIN,VIEWONLY)\n  PERS tooldata tool0 := [TRUE,[[0,0,0],[1,0,0,0]],[0.001,[0,0,0.001],[1,0,0,0],0,0,0]];\n"
                + "  PERS wobjdata wobj0 := [FALSE,TRUE,\"\",[[0,0,0],[1,0,0,0]],[[0,0,0],[1,0,0,0]]];\n  PERS loaddata load0 := [0.001,[0,0,0.001],[1,0,0,0],0,0,0];\nENDMODULE\n");
            // Its I/O: the paint task's spray output.
            File.WriteAllText(Path.Combine(controller.SystemPath, "EIO.cfg"), "EIO_SIGNAL:\n  -Name \"doT_ROB1_Spray\" -SignalType \"DO\"\n");
            var robot = new Mechanism { Name = "PaintRobot", MechanismType = MechanismType.Robot };
            station.GraphicComponents.Add(robot);
            task.Mechanism = robot;
            controller.MechanicalUnits.Add(new RsMechanicalUnit { Name = "ROB_1", Mechanism = robot, Task = task });
            station.ActiveTask = task;
            var box = new Part { Name = "Box" };
            box.Bodies.Add(Body.CreateSolidBox(new Matrix4(new Vector3(1, 0, 0)), new Vector3(0.5, 0.4, 0.3)));
            station.GraphicComponents.Add(box);
            return station;
        }

        /// <summary>Creates each add-in class of the assembly and runs OnLoad, CanActivate and OnActivate, logging refusals and exceptions.</summary>
        public static void LoadAddIn(string path)
        {
            if (!File.Exists(path)) path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            try
            {
                // Assemblies that the add-in needs are looked for beside it.
                string dir = Path.GetDirectoryName(Path.GetFullPath(path));
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) => { string f = Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll"); return File.Exists(f) ? Assembly.LoadFrom(f) : null; };
                var assembly = Assembly.LoadFrom(path);
                Type[] types;
                // Types that need assemblies the runtime lacks (WPF under Mono) are skipped; the others still load.
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => { try { return typeof(HostedAddInBase).IsAssignableFrom(t) && !t.IsAbstract; } catch (TypeLoadException) { return false; } }))
                {
                    var addIn = (HostedAddInBase)Activator.CreateInstance(type);
                    addIn.OnLoad();
                    if (!addIn.CanActivate(out string reason))
                    {
                        Logger.AddMessage($"{type.Name} cannot be activated: {reason}", LogMessageSeverity.Warning);
                        continue;
                    }
                    Logger.AddMessage($"{type.Name} can be activated.");
                    if (!addIn.OnActivate())
                        Logger.AddMessage($"{type.Name} was not activated.", LogMessageSeverity.Warning);
                }
            }
            catch (Exception e)
            {
                Logger.AddMessage($"Loading {path} failed: {(e as ReflectionTypeLoadException)?.LoaderExceptions.FirstOrDefault()?.Message ?? e.ToString()}", LogMessageSeverity.Error);
            }
        }
    }
}
