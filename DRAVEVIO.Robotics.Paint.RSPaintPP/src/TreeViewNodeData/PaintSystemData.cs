/*
 * Pairs a non-empty system key with its PaintSystemNode, both checked once at construction;
 * because both setters are private, an instance cannot change afterwards.
 */
using System;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    class PaintSystemData
    {

        private string _systemKey;
        internal string SytemKey
        {
            get { return _systemKey; }
            private set
            {
                if (value != null && value != string.Empty)
                {
                    _systemKey = value;
                }
                else
                {
                    throw new Exception("Invalid System Name");
                }
            }
        }

        private PaintSystemNode _systemNode;
        internal PaintSystemNode SystemNode
        {
            get { return _systemNode; }
            private set
            {
                if (value != null)
                {
                    _systemNode = value;
                }
                else
                {
                    throw new Exception("System Can not be null");
                }
            }
        }

        /// <summary>
        /// A null key throws with the UID message, an empty key throws from the SytemKey setter,
        /// and a null node throws from SystemNode, so every constructed instance holds both.
        /// </summary>
        internal PaintSystemData(string systemKey, PaintSystemNode paintSystem)
        {
            if (systemKey != null)
            {
                this.SytemKey = systemKey;
                this.SystemNode = paintSystem;
            }
            else { throw new Exception("UID is key here, that can not be null"); }
        }
    }
}
