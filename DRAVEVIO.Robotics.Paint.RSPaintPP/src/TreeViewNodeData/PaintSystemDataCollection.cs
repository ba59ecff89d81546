/*
 * Indexes PaintSystemData items by their SytemKey, so Add rejects a duplicate key and items can be
 * fetched by key.
 */
using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    class PaintSystemDataCollection : KeyedCollection<string, PaintSystemData>
    {
        #region Methods

        internal PaintSystemDataCollection()
        {

        }

        protected override string GetKeyForItem(PaintSystemData paintSystem)
        {
            return paintSystem.SytemKey;
        }

        #endregion
    }


}
