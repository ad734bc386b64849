namespace Alrizo.Task.Execution.Design
{
    /// <summary>
    /// The unit in which a designer shows a period (the cycle of a statistic...).
    /// </summary>
    public enum TimeUnitEnum
    {
        Second,
        Minute,
        /// <summary>The name that the moving statistics editor gives Minute.</summary>
        min = Minute,
        Hour,
        Day
    }
}
