using System;
using System.Diagnostics;
using Alrizo.Serialization.Compact;

namespace Alrizo.DataActions
{
    /// <summary>
    /// An action that a data item takes over from its parent item: it stands for the parent's
    /// action and follows its changes until the item gets an action of its own.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("DataActionReference={Name}")]
    public class DataActionReference : IDataAction, ICompactSerialization
    {
        private IDataAction underlyingAction;

        private DataActionReference() { }

        public DataActionReference(IDataAction action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            // A reference to a reference points at the action itself.
            underlyingAction = action is DataActionReference r ? r.UnderlyingAction : action;
        }

        public IDataAction UnderlyingAction => underlyingAction;

        public string Name
        {
            get => underlyingAction.Name;
            set => underlyingAction.Name = value;
        }

        public string Description
        {
            get => underlyingAction.Description;
            set => underlyingAction.Description = value;
        }

        public string DataSource => underlyingAction.DataSource;

        public DateTime LastUpdate
        {
            get => underlyingAction.LastUpdate;
            set => underlyingAction.LastUpdate = value;
        }

        public DateTime LastAccess
        {
            get => underlyingAction.LastAccess;
            set => underlyingAction.LastAccess = value;
        }

        public long AccessCount
        {
            get => underlyingAction.AccessCount;
            set => underlyingAction.AccessCount = value;
        }

        public DataCommandCollection Commands => underlyingAction.Commands;

        public bool IsDataSourceUsed(string dataSourceName) => underlyingAction.IsDataSourceUsed(dataSourceName);

        public IDataAction Clone() => new DataActionReference(underlyingAction);

        public override string ToString() => Name;

        void ICompactSerialization.Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);
            archive.WriteObject(underlyingAction);
        }

        void ICompactSerialization.Deserialize(DeserializationArchive archive)
        {
            archive.ReadVersion();
            underlyingAction = archive.ReadObject<IDataAction>();
        }
    }
}
