using System;
using System.Data.Common;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Runtime.Serialization;

using Alrizo.Serialization.Compact;

namespace Alrizo.DataActions
{
    /// <summary>
    /// Represents a data source.
    /// A data source defines a location in which entities are persisted to and retrieved from.
    /// </summary>
    [Serializable]
    [DataContract]
    [DebuggerDisplay("DataSource={Name}")]
    public class DataSource : ICompactSerialization, IManagedItem
    {
        private string name = string.Empty;    // name cannot be null
        [DataMember]
        private List<DataSourceItem> items;

        #region SERIALIZATION

        void ICompactSerialization.Deserialize(DeserializationArchive archive)
        {
            Deserialize(archive);
        }
        void ICompactSerialization.Serialize(SerializationArchive archive)
        {
            Serialize(archive);
        }
        protected virtual void Deserialize( DeserializationArchive archive )
        {
            // Fields must be read in exactly the order Serialize writes them; any change to one
            // method must be mirrored in the other.
            archive.ReadVersion();
            this.name = archive.ReadString();
            this.items = archive.ReadCompacts<DataSourceItem, List<DataSourceItem>>();
            this.Disabled = archive.ReadBoolean();
            this.Hidden = archive.ReadBoolean();
            this.Description = archive.ReadString(true);
            // These two dates and the Int64 are read only to advance past values that Serialize
            // always writes as fixed placeholders.
            archive.ReadDateTime();
            archive.ReadDateTime();
            archive.ReadInt64();
        }
        protected virtual void Serialize( SerializationArchive archive )
        {
            archive.WriteVersion(1, 0, 0, 0);
            archive.Write(this.name);
            archive.WriteCompacts(this.items);
            archive.Write(this.Disabled);
            archive.Write(this.Hidden);
            archive.Write(this.Description, true);
            // Placeholders that keep the binary layout stable; Deserialize reads and discards
            // them.
            archive.Write(DateTime.MinValue);
            archive.Write(DateTime.MinValue);
            archive.Write((long) 0);
        }

        #endregion

        #region PROPERTIES

        [DataMember]
        public string Name { get { return name; } set { name = value ?? string.Empty; } }

        /// <summary>
        /// Gets a value from the <see cref="Items"/> collection when <see cref="HasItems"/> is true.
        /// <para/>When the <see cref="Items"/> collection is empty then null is returned.
        /// </summary>
        public DataSourceItem DefaultItem
        {
            get
            {
                // Reads the field instead of Items so that a missing list is not created just to
                // be inspected.
                if (items == null || items.Count <= 0) return null;
                return items[0];
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IList<DataSourceItem> Items { get { return items ?? ( items = new List<DataSourceItem>() ); } }
        /// <summary>
        /// Gets true if the <see cref="Items"/> collection if not null and contains atleast one item (<see cref="Items">.Count &gt; 0</see>).
        /// </summary>
        public bool HasItems { get { return items != null && items.Count > 0; } }

        [DataMember]
        [DefaultValue(false)]
        public bool Disabled { get; set; }
        [DataMember]
        [DefaultValue(false)]
        public bool Hidden { get; set; }
        [DataMember]
        [AmbientValue("")]
        public string Description { get; set; }

        public DateTime LastUpdate { get; set; }

        public DateTime LastAccess { get; set; }

        public long AccessCount { get; set; }

        #endregion

        private DataSource()
        {
        }
        public DataSource( string name )
            :this( name, null, null, null )
        {
        }
        public DataSource(string name, string providerName, string connectionString)
            :this( name, providerName, connectionString, null )
        {
        }
        public DataSource(string name, string providerName, string connectionString, string description)
        {
            this.name = name ?? string.Empty;
            this.Description = description;
            // The single item gets an empty name, so Find(null) or Find("") returns it.
            if( !string.IsNullOrEmpty( connectionString ) || !string.IsNullOrEmpty( providerName ) )
                this.Items.Add( new DataSourceItem( "", providerName, connectionString, null ) );
        }

        /// <summary>
        /// Performs a deep clone so that the resulting clone does not share any data with the existing datasource.
        /// </summary>
        /// <returns>A deep clone of the current datasource.</returns>
        public DataSource Clone()
        {
            // MemberwiseClone copies the items list reference, so whenever the list exists the
            // clone gets its own list of cloned items.
            DataSource clone = (DataSource)MemberwiseClone();

            if( this.items != null )
            {
                clone.items = new List<DataSourceItem>( this.Items.Count );
                foreach( DataSourceItem existing in Items )
                    clone.Items.Add( existing.Clone() );
            }
            
            return clone;
        }

        public void SetDefaultItem(string name)
        {
            int index = IndexOf(name);
            // An index of 0 means the item is already the default, and -1 means no match, so both
            // leave the order unchanged.
            if (index > 0)
            {
                DataSourceItem item = items[index];
                items.RemoveAt(index);
                items.Insert(0, item);
            }
        }

        public DataSourceItem Find( string name )
        {
            int index = IndexOf( name );
            if( index >= 0 ) return Items[index];

            return null;
        }

        private int IndexOf( string name )
        {
            // A null name is matched as empty, the same as an item created by the constructor.
            if( name == null ) name = string.Empty;
            for( int i = 0; i < Items.Count; i++ )
            {
                DataSourceItem item = Items[i];
                if( Equals( item, name ) ) return i;
            }

            return -1;
        }
        private bool Equals( DataSourceItem item, string name )
        {
            // The comparison uses the current culture, so whether two names match can depend on
            // the thread's culture.
            return string.Equals( item.Name, name, StringComparison.CurrentCultureIgnoreCase );
        }
    }
}
