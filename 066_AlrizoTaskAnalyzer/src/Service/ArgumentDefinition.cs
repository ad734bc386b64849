namespace Alrizo.Task.Analyzer.Service
{
    /// <summary>
    /// The definition of one argument of a job type, as the analyzer services turn it into an ArgumentInfo (Type names an
    /// Alrizo.Task.Model.ArgumentType).
    /// </summary>
    public class ArgumentDefinition
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public object InitialValue { get; set; }
        public string ValueRange { get; set; }
        public string Type { get; set; }
    }
}
