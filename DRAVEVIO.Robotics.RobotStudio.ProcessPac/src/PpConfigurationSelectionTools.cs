using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    /// <summary>
    /// One robot configuration offered for a target, with the targets it was carried to along the
    /// path and the first path segment (counted from 1) where it failed, 0 if none.
    /// </summary>
    public class PpConfigurationSolution
    {
        public ConfigurationData ConfigurationData { get; }
        public List<AnimationSegmentTargetData> SegmentTargetDatas { get; } = new List<AnimationSegmentTargetData>();
        public int NotValidForProcessSegment { get; private set; }

        public PpConfigurationSolution(ConfigurationData ConfigurationData)
        {
            this.ConfigurationData = ConfigurationData;
        }

        public void AddSegmentTargetData(AnimationSegmentTargetData TargetData)
        {
            SegmentTargetDatas.Add(TargetData);
        }

        public void SetNotValidForProcessSegment(int Segment)
        {
            NotValidForProcessSegment = Segment;
        }
    }

    /// <summary>
    /// The configurations a robot can reach a target with, listed for the user. With SortByReference
    /// the one nearest in joint space to the reference configuration comes first.
    /// </summary>
    public class PpConfigurationSelectionTools
    {
        private readonly ConfigurationData[] _Configurations = new ConfigurationData[0];
        private readonly ConfigurationData _TargetConfig;
        private readonly ConfigurationData _ReferenceConfig;
        private readonly bool _SortByReference;
        private readonly bool _PrioritizeAxis5;

        public List<PpConfigurationSolution> ConfigurationDatas { get; } = new List<PpConfigurationSolution>();
        public string TargetName { get; } = string.Empty;
        public int IndexInitialConfig { get; private set; }
        public bool IsJointTarget { get; set; }

        public PpConfigurationSelectionTools() { }

        public PpConfigurationSelectionTools(ConfigurationData[] Configurations, ConfigurationData TargetConfig, ConfigurationData ReferenceConfig, string TargetName, bool SortByReference = false, bool PrioritizeAxis5 = false)
        {
            _Configurations = Configurations;
            _TargetConfig = TargetConfig;
            _ReferenceConfig = ReferenceConfig;
            this.TargetName = TargetName;
            _SortByReference = SortByReference;
            _PrioritizeAxis5 = PrioritizeAxis5;
        }

        /// <summary>
        /// Fills ConfigurationDatas and returns one line per configuration. IndexInitialConfig is
        /// the entry equal to the target's own configuration, else 0.
        /// </summary>
        public List<string> GetSolutionList()
        {
            ConfigurationDatas.Clear();
            IEnumerable<ConfigurationData> configs = _Configurations;
            double[] reference = _ReferenceConfig?.GetJointValues() ?? new double[0];
            if (_SortByReference && reference.Length > 0)
            {
                configs = configs.OrderBy(c => _PrioritizeAxis5 && Axis5Flipped(c.GetJointValues(), reference) ? 1 : 0)
                                 .ThenBy(c => c.GetJointValues().Zip(reference, (a, b) => System.Math.Abs(a - b)).Sum());
            }
            ConfigurationDatas.AddRange(configs.Select(c => new PpConfigurationSolution(c)));
            IndexInitialConfig = System.Math.Max(0, ConfigurationDatas.FindIndex(s => s.ConfigurationData.ToString() == _TargetConfig?.ToString()));
            return ConfigurationDatas.Select(s => s.ConfigurationData.ToString()).ToList();
        }

        private static bool Axis5Flipped(double[] Joints, double[] Reference)
        {
            return Joints.Length > 4 && Reference.Length > 4 && System.Math.Sign(Joints[4]) != System.Math.Sign(Reference[4]);
        }

        /// <summary>
        /// Solutions valid along the whole path first, then those failing later before those failing earlier.
        /// </summary>
        public void SortConfigurationDatasList()
        {
            List<PpConfigurationSolution> sorted = ConfigurationDatas.OrderBy(s => s.NotValidForProcessSegment == 0 ? 0 : 1)
                                                                     .ThenByDescending(s => s.NotValidForProcessSegment).ToList();
            ConfigurationDatas.Clear();
            ConfigurationDatas.AddRange(sorted);
        }

        public void Clear()
        {
            ConfigurationDatas.Clear();
            IndexInitialConfig = 0;
        }
    }
}
