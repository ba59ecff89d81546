/*
 * Holds one channel's display state: an id, a heading, a colour with a brush made from it, and a
 * current value within a minimum and maximum. The value starts at the minimum.
 */
using System;
using System.Drawing;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class ChannelData
    {
        public ChannelData(int id, string heading, Color color, double min, double max)
        {                        
            _id = id;
            _heading = heading;
            _color = color;
            // The brush is created once from the constructor colour; setting Color later does not
            // change it.
            _brush = new SolidBrush(color);
            _maxValue = max;
            _minValue = _value = min;
        }

        private string _heading;
        private Color _color;
        private Brush _brush;
        private double _value;
        private double _maxValue;
        private double _minValue;
        private int _id;


        public string Heading
        {
            get { return _heading; }
            set { _heading = value; }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Brush Brush
        {
            get { return _brush; }
            set { _brush = value; }
        }

        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Clamps the value into the range, then divides by the range width. Example: min 0, max
        /// 400 and value 100 give 0.25, and value 500 gives 1. Equal min and max give NaN.
        /// </summary>
        public double GetPercentage()
        {
            return (System.Math.Max(System.Math.Min(_value, _maxValue), _minValue) - _minValue) / System.Math.Abs(_maxValue - _minValue);
        }
    }
}
