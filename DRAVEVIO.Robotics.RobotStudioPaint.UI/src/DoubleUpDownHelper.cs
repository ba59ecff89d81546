using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// class DoubleUpDownTag
    /// </summary>
    public class DoubleUpDownTag
    {
        /// <summary>
        /// Math Expression
        /// </summary>
        public MathExpression MathExpressionObject { get; set; }

        /// <summary>
        /// variable editingflag
        /// </summary>
        public bool EditingFlag { get; set; }

        /// <summary>
        /// variable updatingflag
        /// </summary>
        public bool UpdatingFlag { get; set; }
    }

    /// <summary>
    /// class DoubleUpDownHelper
    /// </summary>
    public class DoubleUpDownHelper
    {
        /// <summary>
        /// variable DEFAULT_TextValue
        /// </summary>
        private const string DEFAULT_TEXTVALUE = "0.0";

        /// <summary>
        /// variable Quantity
        /// </summary>
        private Quantity objQuantity;
        public DoubleUpDownHelper()
        {
            // Numbers use the distance quantity, so the display follows the active length unit
            // such as mm, while values are kept in SI units (metres).
            objQuantity = Quantity.GetBuiltinQuantity(BuiltinQuantity.Distance);
        }

        /// <summary>
        /// Method to initialise the tag object for the DoubleUpDown Control
        /// </summary>
        /// <param name="ctrlObject">DoubleUpDown Control</param>
        public void InitialiseTagForEachDoubleUpDownControl(DoubleUpDown ctrlObject)
        {
            if (ctrlObject == null)
            {
                return;
            }
            // Every control gets a fresh tag with no expression and both flags off, so later code
            // can cast Tag without a null check.
            ctrlObject.Tag = new DoubleUpDownTag() {MathExpressionObject = null, EditingFlag = false, UpdatingFlag = false};
        }

        /// <summary>
        ///Method to set Expression for Double Up Down control and show evaluated results
        /// </summary>
        public void SetMathExpression(DoubleUpDown ctrlObject)
        {
            try
            {
                // Value is a nullable double, and ToString of null gives "", so a blank field
                // resets to the default text.
                if (!string.IsNullOrEmpty(ctrlObject.Value.ToString()))
                {
                    MathExpression expObj = new MathExpression(ctrlObject.Value.ToString());
                    // The typed value is treated as being in the active unit and converted to SI.
                    // For example, 100 with mm active gives 0.1.
                    double dValue = objQuantity.ActiveMeasuringUnit.ConvertToSI(expObj.Evaluate());
                    ctrlObject.Value = dValue;
                    // Converts back to the active unit and rounds to its edit decimals, then shows
                    // that rounded number. Only the last assignment to Value sticks.
                    expObj = new MathExpression(objQuantity.ActiveMeasuringUnit.ConvertFromSI(dValue),
                        objQuantity.ActiveMeasuringUnit.EditDecimals);
                    ctrlObject.Value = Convert.ToDouble(expObj.ExpressionString);
                }
                else
                {
                    ctrlObject.Text = DEFAULT_TEXTVALUE;
                }
                
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
    }
}
