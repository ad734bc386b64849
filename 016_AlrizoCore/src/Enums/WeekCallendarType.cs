namespace Alrizo.Core.Enums
{
    /// <summary>
    /// The isowk member name is written verbatim into SQL Server DATEPART, so renaming it changes
    /// the generated SQL.
    /// </summary>
    public enum WeekCallendarType
    {
        isowk,
        wk
    }
}
