/*
 * Defines public string constants that name the parameters of LeafDynamicsC, so other code can
 * refer to a parameter through a compile-time constant instead of a literal. Each value is the
 * constant's name without the str prefix.
 */
namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    public partial class LeafDynamicsC
    {
        // Parameter names as LeafAreaPerTillerC binds them: each is the name of the property
        // on this class.
        public const string strBaseTemperatureForLeafEmission = "BaseTemperatureForLeafEmission";
        public const string strCutOffTemperatureForLeafEmission = "CutOffTemperatureForLeafEmission";
        public const string strMaximumNumberOfExpandingLeaves = "MaximumNumberOfExpandingLeaves";
        public const string strLeafIDAboveWhichLeafAreaIsLimited = "LeafIDAboveWhichLeafAreaIsLimited";
        /// <summary>
        /// The maximum leaf area, maximum leaf length and maximum leaf width parameters each come
        /// as a set numbered 1 to 3, all named in the same pattern.
        /// </summary>
        public const string strMaxLeafArea1 = "MaxLeafArea1";
        public const string strMaxLeafArea2 = "MaxLeafArea2";
        public const string strMaxLeafArea3 = "MaxLeafArea3";
        public const string strMaxLeafLengthPerLeafNumber1 = "MaxLeafLengthPerLeafNumber1";
        public const string strMaxLeafLengthPerLeafNumber2 = "MaxLeafLengthPerLeafNumber2";
        public const string strMaxLeafLengthPerLeafNumber3 = "MaxLeafLengthPerLeafNumber3";
        public const string strMaxLeafWidthPerLeafNumber1 = "MaxLeafWidthPerLeafNumber1";
        public const string strMaxLeafWidthPerLeafNumber2 = "MaxLeafWidthPerLeafNumber2";
        public const string strMaxLeafWidthPerLeafNumber3 = "MaxLeafWidthPerLeafNumber3";
        /// <summary>
        /// The two interval parameters and the switch leaf number belong together, and each string
        /// must match its property name character for character, spelling included, or binding by
        /// name no longer reaches the property.
        /// </summary>
        public const string strPhyllocronIntervalBelowSwitchNumber = "PhyllocronIntervalBelowSwitchNumber";
        public const string strPhyllocronIntervalAboveSwitchNumber = "PhyllocronIntervalAboveSwitchNumber";
        public const string strLeafNumberAtPhyllocronSwitch = "LeafNumberAtPhyllocronSwitch";
        /// <summary>
        /// The last three names bound the leaf count: green leaves under good water supply, leaves
        /// senesced per 100 stress days, and leaves per tiller.
        /// </summary>
        public const string strMaximumNumberOfGreenLeavesUnderWellWaterConditions = "MaximumNumberOfGreenLeavesUnderWellWaterConditions";
        public const string strNumberOfLeavesPerShootSenescedPer100StressDays = "NumberOfLeavesPerShootSenescedPer100StressDays";
        public const string strMaximumNumberOfLeavesPerTiller = "MaximumNumberOfLeavesPerTiller";
    }
}
