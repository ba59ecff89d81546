/*
 * Pairs a display name with an integer index so a list control can show the name while the index
 * travels with the item.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using System.Windows;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudio.UI;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// A list control that renders its items through ToString shows ItemName, and the caller reads
    /// ItemIndex back from the selected item.
    /// </summary>
    public class RefComboItem
    {

        #region Variable declaration

        private int _itemindex;

        private string _itemName;
        #endregion Variable declaration

        #region Properties
        public int ItemIndex {
            get { return _itemindex; }
            set { _itemindex = value; } }

        public string ItemName {
            get { return _itemName; }
            set { _itemName = value; }
        }
        #endregion Properties

        #region Constructor
        internal RefComboItem(string name, int index)
        {
            _itemName = name;
            _itemindex = index;
        }
        #endregion Constructor

        #region Overriding Method
        /// <summary>
        /// The name alone is returned, so two items with the same name look identical even when
        /// their indices differ.
        /// </summary>
        public override string ToString()
        {
            return _itemName;
        }

        #endregion  Overriding Method
    }
}
