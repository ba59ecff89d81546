using System.Collections.ObjectModel;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule
{
    /// <summary>
    /// One distribution rule row per ordered pair of paint controllers; a changed rule is written
    /// to the rule file at once.
    /// </summary>
    public class UCDistributionViewModel : ViewBase
    {
        public UCDistributionViewModel(PaintControllerCollection controllers)
        {
            foreach (PaintController parent in controllers)
                foreach (PaintController other in controllers.Where(c => c != parent))
                {
                    var rule = new DistributionRuleData(parent.Name, parent.Irc5Controller.UniqueId, other.Name, other.Irc5Controller.UniqueId);
                    rule.DistributionRuleDataChangeNotify += DRuleXmlWriter.WriteToXml;
                    Rules.Add(rule);
                }
        }

        public ObservableCollection<DistributionRuleData> Rules { get; } = new ObservableCollection<DistributionRuleData>();
    }
}
