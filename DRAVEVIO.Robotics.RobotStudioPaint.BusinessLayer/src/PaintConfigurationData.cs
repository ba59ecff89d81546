/*
 * Wraps a station ConfigurationData and compares or formats it. The joint values are read once in
 * the constructor and kept in _jointValues. The four configuration indices are differenced as
 * integers. Joint values are held in SI and converted to the active angle unit only when they are
 * differenced or turned into text. ToString joins the bracketed indices with the joint values in
 * parentheses. Joint text is omitted when there are no joints.
 */
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    internal class PaintConfigurationData
    {
        private RobotStudio.Stations.ConfigurationData _configurationData;
        /// <summary>
        /// Supplies the active angle unit; every joint conversion in this class goes through it at
        /// the moment of the call.
        /// </summary>
        private RobotStudio.Quantity _angleQuantity = RobotStudio.Quantity.Angle;
        /// <summary>
        /// Starts empty and is replaced in the constructor, so the text methods still see a valid
        /// zero-length array if no joints come back.
        /// </summary>
        private double[] _jointValues = new double[0];

        public PaintConfigurationData(RobotStudio.Stations.ConfigurationData ConfigurationData)
        {
            _configurationData = ConfigurationData;
            _jointValues = _configurationData.GetJointValues();
        }

        /// <summary>
        /// Subtracts the argument's Cf1, Cf4, Cf6 and Cfx from this instance's, in that order. For
        /// example, this Cf4 = 2 against another Cf4 = 0 gives element 1 = 2.
        /// </summary>
        public int[] GetCfxDifference(PaintConfigurationData minusedLgConfigurationData)
        {
            return new int[] { _configurationData.Cf1 - minusedLgConfigurationData._configurationData.Cf1,
                               _configurationData.Cf4 - minusedLgConfigurationData._configurationData.Cf4,
                               _configurationData.Cf6 - minusedLgConfigurationData._configurationData.Cf6,
                               _configurationData.Cfx - minusedLgConfigurationData._configurationData.Cfx };
        }

        /// <summary>
        /// Returns one entry per joint of this instance, each the SI difference converted to the
        /// active unit. The argument needs at least as many joints, or indexing it throws.
        /// </summary>
        public double[] GetJointDifference(PaintConfigurationData minusedLgConfigurationData)
        {
            List<double> diffRadArr = new List<double>();
            int nNumOfJoints = this._jointValues.Length;
            for (int i = 0; i < nNumOfJoints; i++)
            {
                double radDiff = this._jointValues[i] - minusedLgConfigurationData._jointValues[i];
                diffRadArr.Add(_angleQuantity.ActiveMeasuringUnit.ConvertFromSI(radDiff));
            }
            return diffRadArr.ToArray();
        }

        public ConfigurationData ConfigurationData
        {
            get { return _configurationData; }
        }

        public double[] JointValues
        {
            get { return _jointValues; }
        }

        public override string ToString()
        {
            return GetConfigurationAsText() + GetJointValuesAsText();
        }

        public string GetConfigurationAsText()
        {
            // Each index is written with the integer format "0" in the current culture, giving
            // text such as "[ 0, -1, 2, 0 ]".
            return "[ " + _configurationData.Cf1.ToString("0", System.Globalization.CultureInfo.CurrentCulture) +
                   ", " + _configurationData.Cf4.ToString("0", System.Globalization.CultureInfo.CurrentCulture) +
                   ", " + _configurationData.Cf6.ToString("0", System.Globalization.CultureInfo.CurrentCulture) +
                   ", " + _configurationData.Cfx.ToString("0", System.Globalization.CultureInfo.CurrentCulture) +
                   " ]";
        }

        public string GetJointValueAsText(int jointID)
        {
            string text = string.Empty;
            // Negative or too-large indexes return empty text instead of throwing.
            if (jointID >= 0 && jointID <= _jointValues.Length - 1)
            {
                text = _angleQuantity.ActiveMeasuringUnit.ConvertFromSI(_jointValues[jointID]).ToString("F01", System.Globalization.CultureInfo.CurrentCulture);
            }
            return text;
        }

        private string GetJointValuesAsText()
        {
            string jValues = string.Empty;
            // With no joints the suffix stays empty, so ToString yields only the bracketed
            // indices.
            if (_jointValues.Length != 0)
            {
                jValues = "     ( ";
                for (int i = 0; i < _jointValues.Length; i++)
                {
                    double jValue = _angleQuantity.ActiveMeasuringUnit.ConvertFromSI(_jointValues[i]);
                    // The first value gets no leading separator, so two joints give "     ( a, b
                    // )", each value shown with one decimal place.
                    if (i == 0)
                    {
                        jValues += jValue.ToString("F01", System.Globalization.CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        jValues = jValues + ", " + jValue.ToString("F01", System.Globalization.CultureInfo.CurrentCulture);
                    }
                }
                jValues += " )";
            }
            return jValues;
        }
    }
}
