using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Alrizo.Serialization.Compact;

namespace Alrizo.DataActions
{
    /// <summary>
    /// How a data item reaches a database: the data source and the commands that query (the
    /// commands not bound to a table) or save (the commands bound to the table) its rows.
    /// </summary>
    [Serializable]
    [DataContract]
    [DebuggerDisplay("DataAction={Name}")]
    public class DataAction : IDataAction, ICompactSerialization
    {
        private string name = string.Empty;
        private DataCommandCollection commands;

        [DataMember]
        public string Name
        {
            get => name;
            set => name = value ?? string.Empty;
        }

        [DataMember]
        [DefaultValue(null)]
        public string Description { get; set; }

        [DataMember]
        [DefaultValue(null)]
        public string DataSource { get; set; }

        public DateTime LastUpdate { get; set; }

        public DateTime LastAccess { get; set; }

        public long AccessCount { get; set; }

        [DataMember]
        public DataCommandCollection Commands
        {
            get => commands ??= new DataCommandCollection();
            private set => commands = value;
        }

        private DataAction() { }

        public DataAction(string name)
        {
            Name = name;
        }

        public DataAction(string name, string dataSource) : this(name)
        {
            DataSource = dataSource;
        }

        /// <summary>
        /// The data source a command runs on: its own, else the action's.
        /// </summary>
        public string GetDataSource(DataCommand command)
            => command == null || string.IsNullOrEmpty(command.DataSource) ? DataSource : command.DataSource;

        public bool IsDataSourceUsed(string dataSourceName)
        {
            if (string.Equals(DataSource, dataSourceName))
                return true;
            foreach (var cmd in Commands)
                if (string.Equals(cmd.DataSource, dataSourceName))
                    return true;
            return false;
        }

        public DataAction Clone()
        {
            var clone = (DataAction)MemberwiseClone();
            if (commands != null)
            {
                clone.commands = new DataCommandCollection();
                foreach (var cmd in commands)
                    clone.commands.Add(cmd.Clone());
            }
            return clone;
        }

        IDataAction IDataAction.Clone() => Clone();

        /// <summary>
        /// Reads the text of each command that is kept in a file of its own.
        /// </summary>
        public void LoadAssocitions()
        {
            foreach (var cmd in Commands)
            {
                if (string.IsNullOrEmpty(cmd.CommandText) && !string.IsNullOrEmpty(cmd.CommandFile) && File.Exists(cmd.CommandFile))
                    cmd.CommandText = File.ReadAllText(cmd.CommandFile);
            }
        }

        public override string ToString() => Name;

        void ICompactSerialization.Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);
            archive.Write(Name);
            archive.Write(Description, true);
            archive.Write(DataSource, true);
            archive.WriteCompacts(commands);
        }

        void ICompactSerialization.Deserialize(DeserializationArchive archive)
        {
            archive.ReadVersion();
            Name = archive.ReadString();
            Description = archive.ReadString(true);
            DataSource = archive.ReadString(true);
            var list = archive.ReadCompacts<DataCommand>();
            commands = new DataCommandCollection();
            if (list != null)
                foreach (var cmd in list)
                    commands.Add(cmd);
        }
    }
}
