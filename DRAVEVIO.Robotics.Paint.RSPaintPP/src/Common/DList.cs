/*
 * An ArrayList subclass whose constructor also creates and keeps an alphanumeric comparator
 * instance.
 */
using System.Collections;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public class DList : ArrayList
    {
        AlphanumericComparator aComparer;

        public DList()
            : base()
        {
            aComparer = new AlphanumericComparator();

        }

    }
}
