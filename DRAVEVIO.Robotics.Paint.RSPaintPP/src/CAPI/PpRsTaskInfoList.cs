/*
 * Keeps a controller's task records: PpRsTaskInfoList wraps an ArrayList as a non-generic
 * ICollection that only grows through Add, and PpRsTaskInfo holds each task's name, indices,
 * mechanism type and coordinated base frame.
 */
using System;
using System.Collections;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI
{
    public class PpRsTaskInfoList : System.Collections.ICollection
    {
        /// <summary>
        /// Casts on read; an index outside 0..Count-1 throws from the ArrayList.
        /// </summary>
        public PpRsTaskInfo this[int index] { get { return (PpRsTaskInfo)_List[index]; } }
        public void CopyTo(Array a, int index) { _List.CopyTo(a, index); }
        public int Count { get { return _List.Count; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public IEnumerator GetEnumerator() { return _List.GetEnumerator(); }
        public void Add(PpRsTaskInfo NewTaskInfo) { _List.Add(NewTaskInfo); }
        private ArrayList _List = new ArrayList();
    }

    public class PpRsTaskInfo
    {
        public string TaskName;
        public int PathViewIndex;
        public int ControllerIndex;
        public int TaskIndex;
        public string BaseFrameCoordinated = string.Empty;
        public  MechanismType MechanismType;

        /// <summary>
        /// These defaults are also what FindPpRsTaskInfo returns on a miss: empty name, zero
        /// indices, MechanismType.Device.
        /// </summary>
        public PpRsTaskInfo()
        {
            TaskName = string.Empty;
            PathViewIndex = 0;
            ControllerIndex = 0;
            TaskIndex = 0;
            MechanismType = MechanismType.Device;
        }

        public PpRsTaskInfo(RsTask Task, int PathViewIndex, int ControllerIndex, int TaskIndex, MechanismType MechanismType)
        {
            TaskName = Task.Name;
            this.PathViewIndex = PathViewIndex;
            this.ControllerIndex = ControllerIndex;
            this.TaskIndex = TaskIndex;
            this.MechanismType = MechanismType;
        }
        /// <summary>
        /// True once BaseFrameCoordinated holds any text; it starts empty, so new tasks report
        /// false.
        /// </summary>
        public bool BaseFrameMoved
        {
            get { return BaseFrameCoordinated.Length > 0; }
        }
    }
}
