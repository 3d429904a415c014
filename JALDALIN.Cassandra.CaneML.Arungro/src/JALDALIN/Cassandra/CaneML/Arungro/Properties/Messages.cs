namespace JALDALIN.Cassandra.CaneML.Arungro.Properties
{
    /// <summary>
    /// Message parts that strategies join with their type name when a check or a step fails.
    /// </summary>
    internal static class Messages
    {
        internal const string ExceptionDetailsForUserFollows = ". Details follow.";
        internal const string MessageString_StrategyPostconditionsTestingFailed = "Testing the postconditions failed in strategy ";
        internal const string MessageString_StrategyPreconditionsTestingFailed = "Testing the preconditions failed in strategy ";
        internal const string MessageString_StrategyExecutionFailed1 = "Strategy ";
        internal const string MessageString_StrategyExecutionFailed2 = " failed with ";
        internal const string MessageString_StrategyExecutionFailed3 = ": ";
    }
}
