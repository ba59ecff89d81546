/*
 * Pairs a target Frame with a PointType attribute, both replaceable through their properties.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    public class TargetPoint
    {
        private Frame _frame;
        private PointType _attribute;

        /// <summary>
        /// A new instance starts with a new Frame and PointType.NotDefined.
        /// </summary>
        public TargetPoint()
        {
            this._frame = new Frame();
            this._attribute = PointType.NotDefined;
        }

        [System.CLSCompliant(false)]
        public Frame Frame
        {
            get { return this._frame; }
            set { this._frame = value; }
        }

        public PointType Attribute
        {
            get { return this._attribute; }
            set { this._attribute = value; }
        }
    }
}
