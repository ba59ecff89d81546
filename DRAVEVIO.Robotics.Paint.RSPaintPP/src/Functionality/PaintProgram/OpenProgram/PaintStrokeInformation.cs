/*
 * Keeps a mutable Hashtable of paint-stroke nodes that starts empty for each instance and can be
 * read or replaced through one property.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram.OpenProgram
{
    using System.Linq;

    /// <summary>
    /// Contains PaintStroke information from the robot controller
    /// </summary>
    class PaintStrokeInformation
    {
        /// <summary>
        /// Contains PaintStrokeNodes in the controller
        /// </summary>
        private System.Collections.Hashtable paintStrokeNodes = new System.Collections.Hashtable();

        /// <summary>
        /// Does nothing itself, because the field initializer already supplies the empty table.
        /// </summary>
        public PaintStrokeInformation()
        {
            
        }
        /// <summary>
        /// Gets or sets paintStrokeNodes
        /// </summary>
        public System.Collections.Hashtable PaintStrokeNodes
        {
            get
            {
                // Returns the live table, so callers' edits change this object's contents.
                return paintStrokeNodes;
            }
            set
            {
                // Stores the caller's reference as given, null included; a later get then returns
                // null.
                paintStrokeNodes = value;
            }
        }
    }
}
