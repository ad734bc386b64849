using Alrizo.Data.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Alrizo.Data.Modeling
{
    /// <summary>
    /// View information
    /// </summary>
    [Serializable]
    [DataContract]
    [DebuggerDisplay("Name = {Name}")]
    public class DataViewInfo
    {
        /// <summary>
        /// Gets or sets name of view
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets IndexType of view
        /// </summary>
        [DataMember]
        [DefaultValue(IndexType.Hashtable)]
        public IndexType IndexType { get; set; }

        /// <summary>
        /// Is lock
        /// </summary>
        [DefaultValue(false)]
        [field: NonSerialized]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsLock { get; set; }

        /// <summary>
        /// Add key property
        /// </summary>
        /// <param name="column">Name of property</param>
        public void AddKey(string column)
        {
            // Null or empty names are rejected; duplicates are not checked.
            if (String.IsNullOrEmpty(column))
                throw new ArgumentNullException("column");
            if (Keys.IsReadOnly)
                Keys = new List<string>(Keys);
            Keys.Add(column);
        }

        /// <summary>
        /// Add range of key proeprties
        /// </summary>
        /// <param name="columns">Properties</param>
        public void AddKeys(IEnumerable<string> columns)
        {
            // A null sequence is ignored; a Keys list of another type, such as an array, is first
            // copied into a List<string>.
            if (columns == null) return;
            var list = Keys as List<string>;
            if (list == null)
                Keys = list = new List<string>(Keys);
            list.AddRange(columns);
        }

        /// <summary>
        /// A fresh 8-character id per instance.
        /// </summary>
        [DataMember]
        public string Uid { get; set; } = Common.ShortIdGenerator.GetBase32(8);

        /// <summary>
        /// Gets primary keys.
        /// </summary>
        [DataMember]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IList<string> Keys { get; set; } = new List<string>();
    }
}
