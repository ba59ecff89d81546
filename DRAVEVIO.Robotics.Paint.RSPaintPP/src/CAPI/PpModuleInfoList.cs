/*
 * Collects program modules without duplicate names: _List keeps the PpModuleInfo objects in
 * insertion order for indexing and enumeration, while _Hash holds each lower-cased name so Add and
 * Contains ignore case.
 */
using System;
using System.Collections; 

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI
{
    public class PpModuleInfoList : ICollection
    {
        public PpModuleInfo this[int index] { get { return (PpModuleInfo)_List[index]; } }
        public void CopyTo(Array a, int index) { _List.CopyTo(a, index); }
        public int Count { get { return _List.Count; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public IEnumerator GetEnumerator() { return _List.GetEnumerator(); }
        public bool Contains(string ModuleName) { return _Hash.Contains(ModuleName.ToLower()); }

        /// <summary>
        /// The hash check lets a miss skip the scan; otherwise it returns the first entry whose
        /// lower-cased name matches, or null.
        /// </summary>
        public PpModuleInfo GetByModuleName(string ModuleName)
        {
            if (Contains(ModuleName))
            {
                for (int i = 0; i < _List.Count; i++)
                    if (ModuleName.ToLower() == this[i].Name.ToLower()) return this[i];
            }
            // no module exist with the name ModuleName
            return null;
        }

        /// <summary>
        /// A name already present in any case is ignored: after adding "Main", adding "MAIN" leaves
        /// Count at 1.
        /// </summary>
        public void Add(PpModuleInfo NewModuleInfo)
        {
            if (!_Hash.Contains(NewModuleInfo.Name.ToLower()))
            {
                _Hash.Add(NewModuleInfo.Name.ToLower(), NewModuleInfo.Name);
                _List.Add(NewModuleInfo);
            }
        }
        /// <summary>
        /// Adds copies carrying only Name, IsSystem and IsOpen; comments, procedure info and
        /// display settings start fresh.
        /// </summary>
        public void AddList(PpModuleInfoList NewList)
        {
            for (int i = 0; i < NewList.Count; i++)
                Add(new PpModuleInfo(NewList[i].Name, NewList[i].IsSystem, NewList[i].IsOpen));
        }
        public void Clear()
        {
            _List.Clear();
            _Hash.Clear();
        }
        /// <summary>
        /// Reorders only _List through PpModuleInfo.CompareTo; the hash holds no positions and
        /// needs no change.
        /// </summary>
        public void Sort()
        {
            _List.Sort();
        }
        /// <summary>
        /// Write-only: sets every module now in the list; modules added later keep their own value.
        /// </summary>
        public bool ShowModuleType
        {
            set{for (int i = 0; i < _List.Count;i++ )this[i].ShowModuleType = value; }
        }
        
        private ArrayList _List = new ArrayList();
        private Hashtable _Hash = new Hashtable();
    }
}
