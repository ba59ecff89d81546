// Stand-in for the host program's API (DRAVEVIO RobotStudio): generic RAPID data, process definitions, and the RAPID symbol table of a task's controller, built from the task's data in the station.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.Services.Rapid;
using RobotStudio.Services.RapidLanguage;
using RobotStudio.Services.RapidLanguage.Symbols;
using RobotStudio.Services.RobApi;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum RapidStorageType { Invalid, Constant, Variable, Persistent, TaskPersistent, Task }

    /// <summary>RAPID data of any type, held as its initial expression, e.g. [1,2,3].</summary>
    public partial class RsGenericDataDeclaration : RsDataDeclaration
    {
        private readonly string dataType;
        public RsGenericDataDeclaration(string name, string dataType) { Name = name; this.dataType = dataType; }
        public override string DataType => dataType;
        public string InitialExpression { get; set; } = string.Empty;
        public int[] Dimensions { get; set; } = new int[0];
        public int[] GetDimensions() => (int[])Dimensions.Clone();
    }

    public partial class RsProcessDefinitionCollection
    {
        public bool Contains(string name) => this[name] != null;
        public RsProcessDefinition this[string name] => Find(d => d.Name == name);
    }

    public partial class RsTask
    {
        /// <summary>The task's data of a RAPID type, e.g. tooldata.</summary>
        public RsDataDeclaration[] FindDataDeclarationsByType(string dataType) => DataDeclarations.Where(d => string.Equals(d.DataType, dataType, StringComparison.OrdinalIgnoreCase)).ToArray();
        public RsDataDeclaration FindDataDeclarationFromModuleScope(string name) => DataDeclarations.FirstOrDefault(d => d.Name == name);
    }
}

namespace RobotStudio.Services.RapidLanguage.Symbols
{
    public enum RapidSymbolDataDeclarationKind { FullyFlexible, Nonflexible, DirectReference, IndirectReference, ParametrizedNonflexible }

    /// <summary>A symbol's address: RAPID/task/module/name.</summary>
    public partial class RapidUrl
    {
        private readonly string url;
        public RapidUrl(string url) { this.url = url; }
        public string ModuleName => url.Split('/').Length > 2 ? url.Split('/')[2] : null;
        public static explicit operator string(RapidUrl u) => u.url;
        public override string ToString() => url;
    }

    public partial class RapidSymbolDataDeclaration
    {
        public string Name { get; set; }
        public RapidUrl Url { get; set; }
        public RapidSymbolDataDeclarationKind Kind { get; set; }
        public string ModuleDocumentId { get; set; }
    }
}

namespace RobotStudio.Services.RapidLanguage
{
    /// <summary>The data declarations a task's RAPID program holds.</summary>
    public partial class RapidSymbolTable
    {
        private readonly RsTask task;
        internal RapidSymbolTable(RsTask task) { this.task = task; }
        public IEnumerable<RapidSymbolDataDeclaration> GetVisibleDataDeclarations(string taskUrl, string dataType) =>
            task.FindDataDeclarationsByType(dataType).Select(d => new RapidSymbolDataDeclaration
            {
                Name = d.Name, Url = new RapidUrl(taskUrl + "/" + d.ModuleName + "/" + d.Name), ModuleDocumentId = d.ModuleName,
                Kind = !(d is RsGenericDataDeclaration g) ? RapidSymbolDataDeclarationKind.DirectReference
                    : g.StorageType == RapidStorageType.Constant ? RapidSymbolDataDeclarationKind.FullyFlexible
                    : g.StorageType == RapidStorageType.Variable ? RapidSymbolDataDeclarationKind.Nonflexible
                    : g.StorageType == RapidStorageType.TaskPersistent ? RapidSymbolDataDeclarationKind.IndirectReference : RapidSymbolDataDeclarationKind.DirectReference
            });
    }
}

namespace RobotStudio.Services.Rapid
{
    public partial class RapidTaskContext
    {
        internal RapidTaskContext(RsTask task) { TaskUrl = "RAPID/" + task.Name; SymbolTable = new RapidSymbolTable(task); RobControllerConnection = task.Parent is RsIrc5Controller c ? RobotStudio.Services.Controller.ControllerExtensions.GetControllerConnection(c) : null; }
        public string TaskUrl { get; }
        public RapidSymbolTable SymbolTable { get; }
        public RobControllerConnection RobControllerConnection { get; }
    }
}

namespace RobotStudio.Services.Controller
{
    public static partial class ControllerExtensions
    {
        public static RapidTaskContext GetTaskContext(this RsTask task) => new RapidTaskContext(task);
        public static RobControllerConnection GetControllerConnection(this RsIrc5Controller controller) => DRAVEVIO.Robotics.RobotStudio.Controllers.ControllerManager.ControllerReferences[controller.SystemId].RobControllerConnection;
    }
}

namespace RobotStudio.Services.RobApi
{
    [Flags]
    public enum RobModuleAttributes { None = 0, BuiltIn = 1, ReadOnly = 2, System = 4, Hidden = 8 }

    public partial class RobRapid
    {
        internal RsIrc5Controller Controller => Station.ActiveStation?.Irc5Controllers.FirstOrDefault(c => c.SystemId == systemId);
        /// <summary>The stand-in's modules are plain program modules.</summary>
        public Task<RobModuleAttributes> GetModuleAttributes(string taskName, string moduleName) => Task.FromResult(RobModuleAttributes.None);
    }

    /// <summary>Reads RAPID data values by symbol URL.</summary>
    public partial class RobData
    {
        private readonly RobRapid rapid;
        internal RobData(RobRapid rapid) { this.rapid = rapid; }
        /// <summary>
        /// This stub returns only the InitialExpression of an RsGenericDataDeclaration, and only
        /// for a url of exactly four parts (RAPID/task/module/name); other data, or no matching
        /// controller or task, give null. The host instead reads the value the data currently holds
        /// on the controller.
        /// </summary>
        public Task<string> TryGetValue(string url)
        {
            var parts = url.Split('/');
            var task = parts.Length == 4 ? rapid.Controller?.Tasks[parts[1]] : null;
            return Task.FromResult((task?.DataDeclarations.FirstOrDefault(d => d.Name == parts[3] && d.ModuleName == parts[2]) as RsGenericDataDeclaration)?.InitialExpression);
        }
    }

    public partial class RobControllerConnection
    {
        private RobData robData;
        public RobData RobData => robData ??= new RobData(Rapid);
    }
}
