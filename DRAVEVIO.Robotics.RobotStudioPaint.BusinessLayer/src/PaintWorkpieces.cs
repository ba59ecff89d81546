/*
 * Groups paint workpieces under a station project object, storing each workpiece in its Attributes
 * keyed by its UniqueId. The extension method finds such groups among a station's direct children,
 * and WorkpieceRefs skips any attribute that is not a PaintWorkpiece instead of failing on it.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Linq;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public static class ExtensionMethod
    {
        public static IEnumerable<PaintWorkpieces> PaintWorkpiecesExt(this Station s)
        {
            // Only direct children of the station are searched; nested objects are not found.
            return s.Children.OfType<PaintWorkpieces>();
        }
    }

    public class PaintWorkpieces : CustomProjectObject
    {
        public PaintWorkpieces()
            : base()
        {
        }
        public PaintWorkpieces(LoadContext ctx)
            : base(ctx)
        {
        }
        public void SetParent(ProjectObject parent)
        {
            InternalParent = parent;
        }

        public void AddWorkpieceRef(PaintWorkpiece PaintWorkpiece)
        {
            Attributes.Add(PaintWorkpiece.UniqueId, PaintWorkpiece);
        }

        public void RemoveWorkpieceRef(string uniqueId)
        {
            // Removal goes by id, so the workpiece object itself is not needed.
            Attributes.Remove(uniqueId);
        }


        public IEnumerable<PaintWorkpiece> WorkpieceRefs
        {
            get
            {
                // OfType filters out other attribute types instead of throwing, and ToList returns
                // a snapshot that stays fixed while callers add or remove references.
                return Attributes.GetAttributeKeys().Select(key => Attributes[key]).OfType<PaintWorkpiece>().ToList();
            }
        }
    }
}
