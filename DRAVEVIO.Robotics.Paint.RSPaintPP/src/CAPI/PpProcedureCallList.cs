/*
 * Keeps procedure-call strings in insertion order behind the non-generic ICollection interface;
 * duplicates are allowed and Clear empties the list.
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
    public class PpProcedureCallList : ICollection
    {
        private ArrayList List = new ArrayList();

        /// <summary>
        /// Add accepts only strings, so this cast always succeeds for indices in 0..Count-1.
        /// </summary>
        public string this[int index] { get { return (string)List[index]; } }
        public void CopyTo(Array a, int index) { List.CopyTo(a, index); }
        public int Count { get { return List.Count; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
        public void Add(string NewProcedureCall) { List.Add(NewProcedureCall); }
        public void Clear() { List.Clear(); }
    }
}
