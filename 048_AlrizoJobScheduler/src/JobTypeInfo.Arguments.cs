using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alrizo.JobScheduler
{
    /// <summary>
    /// A registered job type: its id, name (the JobType key that job definitions name), the class
    /// that runs it and the arguments it takes.
    /// </summary>
    public partial class JobTypeInfo
    {
        public JobTypeInfo()
        {
        }

        public JobTypeInfo(string guid, string name, string category, Type type, string description)
        {
            Guid = guid;
            Name = name;
            Category = category;
            Type = type;
            Description = description;
        }

        [DataMember]
        public string Guid { get; set; }

        /// <summary> The job type's name, which is its JobType. </summary>
        public string Name
        {
            get { return JobType; }
            set { JobType = value; }
        }

        /// <summary> The class that runs jobs of this type (an IJob). </summary>
        public Type Type { get; set; }

        [DataMember]
        public List<ArgumentInfo> Arguments { get; } = new List<ArgumentInfo>();
    }

    /// <summary>
    /// One argument of a job type: its group, name, caption, kind, value as text, the range of
    /// values it may take, and a description.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ArgumentInfo
    {
        public ArgumentInfo(string group, string name, string caption, ArgumentType type, string value, string range, string description)
        {
            Group = group;
            Name = name;
            Caption = caption;
            Type = type;
            Value = value;
            Range = range;
            Description = description;
        }

        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Caption { get; set; }

        [DataMember]
        public ArgumentType Type { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Range { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    public enum ArgumentType
    {
        Text,
        IntegerNumber,
        RealNumber,
        DoubleNumber,
        DateTime,
        Date,
        Time,
        TrueFalse,
        Password,
        FileName,
        DirectoryName,
        EnumString
    }
}
