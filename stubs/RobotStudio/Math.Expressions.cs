// Stand-in for the host program's API (DRAVEVIO RobotStudio): the arithmetic expressions that numeric boxes accept.
using System;
using System.Globalization;

namespace DRAVEVIO.Robotics.Math
{
    /// <summary>An expression such as "100+2*5", evaluated with + - * / and parentheses.</summary>
    public partial class MathExpression
    {
        public MathExpression(string expression) { ExpressionString = expression; }
        public MathExpression(double value, int decimals) { ExpressionString = System.Math.Round(value, decimals).ToString(CultureInfo.CurrentCulture); }
        public string ExpressionString { get; }
        public bool IsValid { get { try { Evaluate(); return true; } catch (Exception) { return false; } } }
        public double Evaluate()
        {
            string s = ExpressionString.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
            return Convert.ToDouble(new System.Data.DataTable().Compute(s, null), CultureInfo.InvariantCulture);
        }
    }
}
