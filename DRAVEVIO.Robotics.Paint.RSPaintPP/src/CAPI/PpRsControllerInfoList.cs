/*
 * Holds the PpRsControllerInfo entries shared by VC and PpRsVirtControllers in an untyped
 * ArrayList. It exposes a read-only indexer plus Add, Clear and the ICollection members. The
 * indexer returns null instead of throwing, so loops bounded by Count get a null only for a slot
 * that was added as null.
 */
using System;
using System.Collections;

using RBW = DRAVEVIO.Robotics.Controllers.RapidDomain;
using RBC = DRAVEVIO.Robotics.Controllers;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI
{
    public class PpRsControllerInfoList : ICollection
    {
        #region Collection Implementation
        private ArrayList _List = new ArrayList();

        public PpRsControllerInfo this[int index]
        {
            get
            {
                // An index out of range, such as -1 or Count, throws inside ArrayList, and the
                // catch turns that into null.
                try
                {
                    if (_List.Count == 0)
                    {
                        return null;
                    }
                    if (_List[index] == null)
                    {
                        return null;
                    }
                    return ((PpRsControllerInfo)_List[index]);
                }
                catch
                {
                    return null;
                }
            }
        }

        public void CopyTo(Array a, int index)
        {
            _List.CopyTo(a, index);
        }

        public int Count
        {
            get { return (_List.Count); }
        }

        public object SyncRoot
        {
            // The list object itself serves as the lock. IsSynchronized is false, so callers that
            // share the list across threads must take that lock themselves.
            get { return (this); }
        }

        public bool IsSynchronized
        {
            get { return (false); }
        }

        public IEnumerator GetEnumerator()
        {
            return (_List.GetEnumerator());
        }

        public void Add(PpRsControllerInfo NewControllerInfo)
        {
            _List.Add(NewControllerInfo);
        }

        public void Clear()
        {
            _List.Clear();
        }

        #endregion Collection Implementation

    }

}
