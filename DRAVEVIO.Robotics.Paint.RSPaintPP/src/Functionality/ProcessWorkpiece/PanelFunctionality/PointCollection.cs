/*
 * Wraps a private list of Vector3 points and routes every change through Fire_Changed, which
 * raises Changed once after each update. Reads through the indexer, Count, enumeration or ToList
 * raise nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality
{
    public class PointCollection : IEnumerable
    {
        public delegate void ChangedHandler(object sender, EventArgs e);
        public event ChangedHandler Changed;
        private List<Vector3> _points = new List<Vector3>();

        public Vector3 this[int index]
        {
            get
            {
                return _points[index];
            }
        }

        public int Count
        {
            get
            {
                return _points.Count;
            }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Enumerates the live list, so adding or removing a point during a foreach throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _points.GetEnumerator();
        }

        public void Add(Vector3 newPoint)
        {
            _points.Add(newPoint);
            Fire_Changed();
        }

        public void AddRange(Vector3[] newPoints)
        {
            // Raises one notification for the whole array, not one per point; a null array throws
            // before Changed fires.
            _points.AddRange(newPoints);
            Fire_Changed();
        }

        public void Insert(int index, Vector3 newPoint)
        {
            // The index may equal Count, which appends the point at the end.
            _points.Insert(index, newPoint);
            Fire_Changed();
        }

        public void Clear()
        {
            _points.Clear();
            Fire_Changed();
        }

        public void RemoveAt(int index)
        {
            _points.RemoveAt(index);
            Fire_Changed();
        }

        public List<Vector3> ToList()
        {
            // Returns a separate list, so callers can change it without raising Changed.
            List<Vector3> list = new List<Vector3>();
            foreach (var v in _points)
            {
                list.Add(v);
            }
            return list;
        }

        private void Fire_Changed()
        {
            EventArgs e = new EventArgs();
            // With no subscribers, changes happen without any notification.
            if (Changed != null)
                Changed(this, e);
        }
    }
}
