/*
 * Holds RobotStudio program objects and deleted browser entries in string-keyed collections.
 * RsObject pairs a non-empty key with an action instruction, move instruction or path procedure
 * and checks both on construction; RsOjectCollection indexes these by that key.
 * PpDeletedObjectDataCollection indexes PpDeletedObjectData by UID. Its lookups return null, or 0
 * for the level, when the UID is unknown instead of throwing, and it also offers a reverse search
 * by procedure and controller node.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality
{
    /// <summary>
    /// Wraps a RobotStudio instruction or path procedure with a unique key
    /// </summary>
    internal class RsObject
    {
        private string _uid;
        private ProjectObject _rsObject;

        /// <summary>
        /// Unique key of the object
        /// </summary>
        internal string UID
        {
            get
            {
                return _uid;
            }
            // The setter is private, so the key cannot change after the object is placed in a
            // keyed collection.
            private set
            {
                // A null or empty key throws, so every RsObject has a usable collection key.
                if (value != null && value != string.Empty)
                {
                    _uid = value;
                    return;
                }
                throw new Exception("Uid of RsInstruction can not be empty");
            }
        }

        /// <summary>
        /// The wrapped action instruction, move instruction or path procedure
        /// </summary>
        internal ProjectObject RobotStudioObject
        {
            get
            {
                return _rsObject;
            }
            set
            {
                if (value != null)
                {
                    // Any value that is null or not one of these three types throws.
                    if (value is RsActionInstruction || value is RsMoveInstruction || value is RsPathProcedure)
                    {
                        _rsObject = value;
                        return;
                    }
                }
                throw new Exception("RsObject can not be null");
            }
        }

        internal RsObject(string Key, ProjectObject rsObject)
        {
            // The key is checked first, so an empty key throws before the object is examined.
            UID = Key;
            RobotStudioObject = rsObject;
        }
    }

    /// <summary>
    /// Collection of RsObject keyed by UID
    /// </summary>
    internal class RsOjectCollection : KeyedCollection<string, RsObject>
    {
        /// <summary>
        /// KeyedCollection uses the UID as the key, so adding a second item with the same UID
        /// throws ArgumentException.
        /// </summary>
        protected override string GetKeyForItem(RsObject item)
        {
            return item.UID;
        }

        public RsOjectCollection()
        {
        }
    }

    internal class PPReferesh
    {
        public PPReferesh()
        {
        }
    }

    internal class DeleteFromPpBrowser
    {
        public DeleteFromPpBrowser()
        {
        }
    }

    /// <summary>
    /// Collection of deleted browser objects keyed by UID
    /// </summary>
    internal class PpDeletedObjectDataCollection : KeyedCollection<string, PpDeletedObjectData>
    {
        protected override string GetKeyForItem(PpDeletedObjectData item)
        {
            return item.UID;
        }

        public PaintSystemNode GetController(string uid)
        {
            // Checking Contains first avoids the KeyNotFoundException that the indexer throws for
            // an unknown uid; the other getters follow the same pattern.
            if (!Contains(uid))
            {
                return null;
            }
            return this[uid].Controller;
        }

        public TreeNode Get(string uid)
        {
            if (!Contains(uid))
            {
                return null;
            }
            return this[uid].DeletedNode;
        }

        public int GetLevel(string uid)
        {
            if (!Contains(uid))
            {
                // An unknown uid gives 0 rather than an exception.
                return 0;
            }
            return this[uid].Level;
        }

        public TreeNode GetProgram(string uid)
        {
            if (!Contains(uid))
            {
                return null;
            }
            return this[uid].Program;
        }

        public TreeNode GetProcedure(string uid)
        {
            if (!Contains(uid))
            {
                return null;
            }
            return this[uid].Procedure;
        }

        public TreeNode GetPaintstroke(string uid)
        {
            if (!Contains(uid))
            {
                return null;
            }
            return this[uid].PaintStroke;
        }

        public TreeNode GetPrevious(string uid)
        {
            if (!Contains(uid))
            {
                return null;
            }
            return this[uid].PreviousNode;
        }

        public bool Delete(string uid)
        {
            // Returns whether an entry was removed; an unknown uid changes nothing and returns
            // false.
            if (Contains(uid))
            {
                Remove(uid);
                return true;
            }
            return false;
        }

        public string GetUid(TreeNode tnProc, TreeNode Controller)
        {
            // A linear scan in insertion order returns the first entry that matches both the
            // procedure node and the controller, or null if none matches.
            foreach (PpDeletedObjectData data in this)
            {
                if (data.Procedure.Equals(tnProc) && data.Controller.Equals(Controller))
                {
                    return data.UID;
                }
            }
            return null;
        }

        public PpDeletedObjectDataCollection()
        {
        }
    }
}
