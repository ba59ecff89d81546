using DRAVEVIO.Robotics.Math;
using System.Collections.Generic;
using System;
using System.Collections;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// This class represents a collection of points that fires an event when the collection
    /// is changed.
    /// </summary>
    public class PointCollection : IEnumerable
    {
        private readonly List<Vector3> _points = new List<Vector3>();

        /// <summary>
        /// The '[int index]' notation makes it possible to directly read elements in the collection
        /// from outside the class as if it was an array.
        /// </summary>
        public Vector3 this[int index]
        {
            get
            {
                // Read-only: there is no setter, so every change goes through the write methods
                // that raise Changed.
                return _points[index];
            }
        }

        /// <summary>
        /// Returns the number of points currently in the list.
        /// </summary>
        public int Count
        {
            get
            {
                return _points.Count;
            }
        }

        #region IEnumerable region
        /// <summary>
        /// This property returns the Object that should be used in the lock
        /// to be thread safe
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// This property returns true if the collection is synchronized which
        /// in this case is never.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the underlying List enumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Changing the collection while this enumerator is in use makes the List enumerator
            // throw on its next step.
            return _points.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Notifies outside listeners that the collection has changed
        /// </summary>
        public delegate void ChangedHandler(Object sender, EventArgs e);
        public event ChangedHandler Changed;  //The mentioned event

        #region Write methods
        /// <summary>
        /// Sets a new point in the end of the list.
        /// </summary>
        public void Add(Vector3 newPoint)
        {
            _points.Add(newPoint);
            Fire_Changed();
        }

        /// <summary>
        /// Sets a range of new points from the input.
        /// </summary>
        public void AddRange(Vector3[] newPoints)
        {
            // A null array makes List.AddRange throw before Fire_Changed, so no event is raised
            // for it.
            _points.AddRange(newPoints);
            // One event is raised for the whole range, not one per point, even when the array is
            // empty.
            Fire_Changed();
        }

        /// <summary>
        /// Inser a new point at a given index.
        /// </summary>
        /// <param name="index">At what index the new point should be stored at.</param>
        /// <param name="newPoint">The actual new point to store.</param>
        public void Insert(int index, Vector3 newPoint)
        {
            // The index may equal Count, which appends; anything above Count or below zero throws
            // before any event fires.
            _points.Insert(index, newPoint);
            Fire_Changed();
        }

        /// <summary>
        /// Clears the entire list of points;
        /// </summary>
        public void Clear()
        {
            // Changed is raised even when the list was already empty.
            _points.Clear();
            Fire_Changed();
        }

        /// <summary>
        /// Removes the point at the given index.
        /// </summary>
        /// <param name="index">The index of the point to remove.</param>
        public void RemoveAt(int index)
        {
            // An out-of-range index throws, so no event is raised for a failed removal.
            _points.RemoveAt(index);
            Fire_Changed();
        }
        #endregion

        /// <summary>
        /// Returns a copy of the list.
        /// </summary>
        public List<Vector3> ToList()
        {
            // Vector3 is copied element by element into a fresh list, so callers can change the
            // returned list without touching this collection or raising Changed.
            List<Vector3> returnMe = new List<Vector3>();

            foreach(Vector3 point in _points)
            {
                returnMe.Add(point);
            }

            return returnMe;
        }

        /// <summary>
        /// This method is called whenever the collection is changed.
        /// It fires an event with no data.
        /// </summary>
        void Fire_Changed()
        {
            // A new EventArgs is built on each change and carries no data, so handlers must
            // re-read the collection to see what changed.
            EventArgs e = new EventArgs();
            // With no subscribers Changed is null, so the check skips the call instead of
            // throwing.
            if (Changed != null)
                Changed(this, e);
        }
        
    }
}
