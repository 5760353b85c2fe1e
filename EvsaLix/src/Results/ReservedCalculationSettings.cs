using System;
using EvsaLix.Results.Statistics;

namespace EvsaLix.Results
{
    /// <summary>
    /// Well-known/reserved calculation settings.
    /// </summary>
    public static class ReservedCalculationSettings
    {
        /// <summary>
        /// The beam width basis calculation setting.
        /// </summary>
        public static readonly CalculationSettingKey<BeamWidthBasisType> BeamWidthBasis = new CalculationSettingKey<BeamWidthBasisType>("BeamWidthBasis");

        /// <summary>
        /// The knife-edge clip beam width calculation setting.
        /// </summary>
        public static readonly CalculationSettingKey<double> KnifeEdgeClipBeamWidth = new CalculationSettingKey<double>("KnifeEdgeClipBeamWidth");

        /// <summary>
        /// The knife-edge high clip beam width calculation setting.
        /// </summary>
        public static readonly CalculationSettingKey<double> KnifeEdgeHighClipBeamWidth = new CalculationSettingKey<double>("KnifeEdgeHighClipBeamWidth");

        /// <summary>
        /// The knife-edge multiplier beam width calculation setting.
        /// </summary>
        public static readonly CalculationSettingKey<double> KnifeEdgeMultiplierBeamWidth = new CalculationSettingKey<double>("KnifeEdgeMultiplierBeamWidth");

        /// <summary>
        /// The percent of peak clip calculation setting.
        /// </summary>
        public static readonly CalculationSettingKey<double> PercentOfPeakClip = new CalculationSettingKey<double>("PercentPeakClip");

        /// <summary>
        /// The slit-scan percent-energy clip beam width calculation setting.
        /// </summary>
        public static readonly CalculationSettingKey<double> PercentEnergyClipBeamWidth = new CalculationSettingKey<double>("PercentEnergyClipBeamWidth");

        /// <summary>
        /// The moving-slit Cx/Cy clip beam width calculation setting.
        /// </summary>
        public static readonly CalculationSettingKey<double> MovingSlitClipBeamWidth = new CalculationSettingKey<double>("MovingSlitClipBeamWidth");

        /// <summary>
        /// The statistics settings.
        /// </summary>
        public static class StatisticSettings
        {
            /// <summary>
            /// The type of statistic calculation.
            /// </summary>
            public static readonly CalculationSettingKey<StatisticMode> StatisticsMode = new CalculationSettingKey<StatisticMode>("StatisticsMode");

            /// <summary>
            /// The time-based statistic calculation setting.
            /// </summary>
            public static readonly CalculationSettingKey<TimeSpan> StatisticsTime = new CalculationSettingKey<TimeSpan>("StatisticsTime");

            /// <summary>
            /// The frame-based statistic calculation setting.
            /// </summary>
            public static readonly CalculationSettingKey<int> StatisticsFrameWindow = new CalculationSettingKey<int>("StatisticsFrameWindow");

            /// <summary>
            /// The statistic calculation type.
            /// </summary>
            public static readonly CalculationSettingKey<StatisticEngineMode> StatisticEngineMode = new CalculationSettingKey<StatisticEngineMode>("StatisticEngineMode");

            /// <summary>
            /// Determines whether the specified key is a statistics setting.
            /// </summary>
            public static bool IsStatisticsSetting(CalculationSettingKey key) =>
                key.Value == StatisticsMode.Value
                || key.Value == StatisticsTime.Value
                || key.Value == StatisticsFrameWindow.Value
                || key.Value == StatisticEngineMode.Value;
        }
    }
}
