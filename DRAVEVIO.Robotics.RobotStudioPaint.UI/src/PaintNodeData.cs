/*
 * Pairs each node key with its tree node and keeps the pairs in a collection indexed by key.
 */
using System.Text;
using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
  internal class PaintNodeData
  {
    string _uid;
    PaintInstructionNode _paintNode;
    internal string UID
    {
      get { return _uid; }
    }

    internal PaintInstructionNode PaintNode
    {
      get { return _paintNode; }
    }

    /// <summary>
    /// A null key throws, so the collection never gets a null key; a null node is accepted.
    /// </summary>
    internal PaintNodeData(string paintNodeUID, PaintInstructionNode paintNode)
    {
      if (paintNodeUID != null)
      {
        _uid = paintNodeUID;
        _paintNode = paintNode;
      }
      else throw new System.Exception(ResManager.GetString("EXP_UIDKEY_NOTNULL"));
    }
  }

  internal class PaintNodeDataCollection : KeyedCollection<string, PaintNodeData>
  {
    // default constructor
    internal PaintNodeDataCollection()
    {
    }
    // how to decide the key
    protected override string GetKeyForItem(PaintNodeData nodeData)
    {
      // Adding a second item with an existing UID throws ArgumentException.
      return nodeData.UID;
    }
  }
}
