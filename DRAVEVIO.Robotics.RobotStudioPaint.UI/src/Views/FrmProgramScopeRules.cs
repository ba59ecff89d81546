/*
 * Wraps a new UCProgramScopeRules in the scope-rules dialog, passes its ApplyChanges as the OK
 * action, and keeps the control reachable through Rules.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Dialog around the program distribution scope rules.
    /// </summary>
    public class FrmProgramScopeRules : FrmScopeRules
    {
        public FrmProgramScopeRules() : this(new UCProgramScopeRules()) { }

        private FrmProgramScopeRules(UCProgramScopeRules rules) : base(rules, rules.ApplyChanges) => Rules = rules;

        internal UCProgramScopeRules Rules { get; }
    }
}
