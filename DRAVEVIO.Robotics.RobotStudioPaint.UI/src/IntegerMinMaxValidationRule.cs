/*
 * Validation rule that accepts a value only when its trimmed text parses as an integer inside the
 * inclusive range MinValue to MaxValue, and otherwise fails with a localized message built from
 * both bounds.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class IntegerMinMaxValidationRule : ValidationRule
    {
        /// <summary>
        /// Both bounds default to -1, so only -1 passes until they are set.
        /// </summary>
        private int _minValue = -1;
        private int _maxValue = -1;

        private string _errorMessage;

        public int MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }

            set
            {
                _errorMessage = value;
            }
        }

        // override validate from ValidationRule class
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Rebuilt on every call, overwriting any value set beforehand.
            ErrorMessage = string.Format(ResManager.GetString("TXT_VALUE_REQUIRED"), MinValue, MaxValue);
            ValidationResult ret = new ValidationResult(true, null);

            string input = (value ?? string.Empty).ToString().Trim();

            if (string.IsNullOrEmpty(input))
            {
                ret = new ValidationResult(false, ErrorMessage);
                return ret;
            }

            int val1;
            bool isValid = int.TryParse(input, out val1);

            // With MinValue 1 and MaxValue 10, "10" passes and "11" fails; unparsable text fails
            // via isValid.
            if (val1 < MinValue || val1 > MaxValue || !isValid)
            {
                ret = new ValidationResult(false, ErrorMessage);
            }
            return ret;
        }
    }
}
