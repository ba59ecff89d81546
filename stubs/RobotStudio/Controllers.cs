// Stand-in for the host program's controller manager (DRAVEVIO.Robotics.RobotStudio.Controllers, RobotStudio.Services.RobApi): references to the station's virtual controllers and a symbol search over their RAPID data, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.Services.RobApi;

namespace DRAVEVIO.Robotics.RobotStudio.Controllers
{
    public delegate void ControllerReferenceChangedEventHandler(object sender, ControllerReferenceChangedEventArgs e);

    public partial class ControllerReferenceChangedEventArgs : EventArgs
    {
        public ControllerReferenceChangedEventArgs(ControllerObjectReference reference) { ControllerReference = reference; }
        public ControllerObjectReference ControllerReference { get; }
    }

    /// <summary>The host's link to one controller, found by its system id.</summary>
    public partial class ControllerObjectReference
    {
        public ControllerObjectReference(string systemId) { SystemId = systemId; RobControllerConnection = new RobControllerConnection(systemId); }
        public string SystemId { get; }
        public RobControllerConnection RobControllerConnection { get; }
    }

    public partial class ControllerReferenceCollection : List<ControllerObjectReference>
    {
        /// <summary>The reference of a controller of the active station; throws for an unknown id, as a dictionary does.</summary>
        public ControllerObjectReference this[string systemId]
        {
            get
            {
                var r = this.FirstOrDefault(c => c.SystemId == systemId);
                if (r != null) return r;
                if (Station.ActiveStation?.Irc5Controllers.Any(c => c.SystemId == systemId) != true) throw new KeyNotFoundException(systemId);
                r = new ControllerObjectReference(systemId);
                Add(r);
                return r;
            }
        }
        public Task Add(Guid systemId)
        {
            var r = new ControllerObjectReference(systemId.ToString());
            Add(r);
            ControllerManager.RaiseAdded(r);
            return Task.CompletedTask;
        }
    }

    public static partial class ControllerManager
    {
        public static ControllerReferenceCollection ControllerReferences { get; } = new ControllerReferenceCollection();
        public static event ControllerReferenceChangedEventHandler ControllerAdded;
        public static event ControllerReferenceChangedEventHandler ControllerRemoved;
        internal static void RaiseAdded(ControllerObjectReference r) => ControllerAdded?.Invoke(null, new ControllerReferenceChangedEventArgs(r));
        public static void Remove(ControllerObjectReference r) => ControllerReferences.Remove(r);
    }
}

namespace RobotStudio.Services.RobApi
{
    [Flags]
    public enum RobSymbolType { None = 0, TypeStructure = 1, VarConst = 2, Persistent = 4, Routine = 8, Type = TypeStructure, Data = VarConst | Persistent, Module = 16, Procedure = Routine }

    public partial class RobSymbolSearchProperties
    {
        public bool Recursive { get; set; }
        public string BlockUrl { get; set; }
        public RobSymbolType SymbolTypes { get; set; }
        public string RegEx { get; set; }
        public string DataType { get; set; }
    }

    public partial class RobSymbol
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }

    public partial class RobSymbolDataDeclaration : RobSymbol
    {
        public int[] Dimensions { get; set; }
        public bool Local { get; set; }
        public string DataType { get; set; }
    }

    /// <summary>Searches the RAPID symbols of the controller's tasks in the station.</summary>
    public partial class RobRapid
    {
        private readonly string systemId;
        internal RobRapid(string systemId) { this.systemId = systemId; }
        internal static readonly string[] BuiltInTypes = { "num", "bool", "string", "speeddata", "zonedata", "tooldata", "wobjdata", "robtarget", "jointtarget", "loaddata", "pos", "orient", "confdata", "extjoint" };
        public Task<RobSymbol[]> SearchSymbols(RobSymbolSearchProperties p) => Task.Run(() =>
        {
            var result = new List<RobSymbol>();
            if ((p.SymbolTypes & RobSymbolType.TypeStructure) != 0)
                result.AddRange(BuiltInTypes.Where(t => p.RegEx == null || Regex.IsMatch(t, "^" + p.RegEx + "$")).Select(t => new RobSymbol { Name = t, Url = "RAPID/" + t }));
            if ((p.SymbolTypes & (RobSymbolType.VarConst | RobSymbolType.Persistent)) != 0)
            {
                var ctrl = Station.ActiveStation?.Irc5Controllers.FirstOrDefault(c => c.SystemId == systemId);
                foreach (var task in ctrl?.Tasks ?? Enumerable.Empty<RsTask>())
                {
                    var taskUrl = "RAPID/" + task.Name;
                    if (p.BlockUrl != null && p.BlockUrl != "RAPID" && !p.BlockUrl.StartsWith(taskUrl)) continue;
                    foreach (var d in task.DataDeclarations)
                    {
                        var type = d.DataType;
                        if (p.DataType != null && p.DataType != type && p.DataType != "RAPID/" + type) continue;
                        result.Add(new RobSymbolDataDeclaration { Name = d.Name, Url = taskUrl + "/" + d.ModuleName + "/" + d.Name, Local = d.Local, DataType = type });
                    }
                }
            }
            return result.ToArray();
        });
    }

    /// <summary>The host's connection to a virtual controller of the station.</summary>
    public partial class RobControllerConnection
    {
        public RobControllerConnection(string systemId) { Rapid = new RobRapid(systemId); }
        public bool IsConnected { get; set; } = true;
        public RobRapid Rapid { get; }
        public event EventHandler ConnectionStateChanged;
    }
}
