using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.ScopeRules;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Dialog around the brush table distribution scope rules; its caller sets Rules.ScopeRule and Rules.ActiveBrushTable.
    /// </summary>
    public class FrmBrushScopeRules : FrmScopeRules
    {
        public FrmBrushScopeRules() : this(new UCBrushScopeRules()) { }

        private FrmBrushScopeRules(UCBrushScopeRules rules) : base(rules, () => { rules.ApplyChanges(); return Task.CompletedTask; }) => Rules = rules;

        internal UCBrushScopeRules Rules { get; }
    }
}
