/*
 * Pairs a paint instruction node with its UID, and keeps those pairs in a KeyedCollection that can
 * be looked up by UID.
 */
using System;
using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
	internal class PaintNodeData 
	{
		#region Private Members
			private string _uid;
		    private PaintInstructionNode _paintNode;
		#endregion

		#region Public Members
		internal string UID
		{
			get{ return _uid; }
		}
		internal PaintInstructionNode PaintNode
		{
			get { return _paintNode; }
		}

		#endregion

		/// <summary>
		/// A null UID is rejected because it becomes the collection key. A null node is accepted.
		/// </summary>
		internal PaintNodeData(string paintNodeUID, PaintInstructionNode paintNode)
		{
			if(paintNodeUID != null)
			{
				_uid = paintNodeUID;
				_paintNode = paintNode;
			}
			else
				throw new System.Exception("UID is key here, that can not be null");
		}
	}

	internal class PaintNodeDataCollection : KeyedCollection<string ,PaintNodeData>
	{
		internal PaintNodeDataCollection()
		{
		}

        /// <summary>
        /// KeyedCollection calls this for each item it adds, so adding two items with the same UID
        /// throws ArgumentException.
        /// </summary>
        protected override String GetKeyForItem(PaintNodeData nodeData)
        {
            return nodeData.UID;
        }
	}
}
