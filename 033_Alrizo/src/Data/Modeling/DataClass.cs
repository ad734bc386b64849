using Alrizo.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace Alrizo.Data.Modeling
{
    /// <summary>
    /// Model of one entity class: its name, base class, interfaces, properties and views, kept as
    /// data so it can be cloned, merged with an inherited definition and checked against its
    /// interfaces.
    /// </summary>
    [Serializable]
    [DataContract]
    [DebuggerDisplay("DataClass({Name})")]
    public class DataClass
    {
        /// <summary>
        /// Created on first read of Interfaces, so a class with no interfaces keeps this null and
        /// HasInterfaces stays false without allocating.
        /// </summary>
        [DataMember]
        private BaseTypeInfoCollection interfaces;

        /// <summary>
        /// Gets or sets Type name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets object base class.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public IBaseTypeInfo BaseClass { get; set; }

        /// <summary>
        /// Gets inherit interface.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BaseTypeInfoCollection Interfaces { get { return interfaces ?? (interfaces = new BaseTypeInfoCollection()); } }

        /// <summary>
        /// Gets or sets meta data property.
        /// </summary>
        [DataMember]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataPropertyCollection Properties { get; set; }

        /// <summary>
        ///  Gets or sets object of views of class.
        /// </summary>
        [DataMember]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataViewInfoCollection Views { get; set; }

        /// <summary>
        /// Gets or sets find description.
        /// </summary>
        [DataMember]
        [AmbientValue("")]
        public string Description { get; set; }

        /// <summary>
        /// Empty string is the ambient value; ShouldSerializeDebuggerDisplay skips writing it when
        /// null or empty.
        /// </summary>
        [DataMember]
        [AmbientValue("")]
        public string DebuggerDisplay { get; set; }

        [DataMember]
        [AmbientValue("")]
        public string ToStringExpression { get; set; }

        /// <summary>
        /// Is has interfaces
        /// </summary>
        public bool HasInterfaces { get { return interfaces != null && interfaces.Count > 0; } }


        /// <summary>
        /// Is has properties
        /// </summary>
        public bool HasProperties { get { return Properties.Count > 0; } }

        /// <summary>
        /// ShouldSerialize Interfaces property
        /// </summary>
        /// <returns>If true the serializer writes Interfaces.</returns>
        private bool ShouldSerializeInterfaces() { return interfaces != null && interfaces.Count > 0; }

        /// <summary>
        /// Each new instance gets a fresh 8-character id; Clone copies it as is, so a clone shares
        /// the source's Uid.
        /// </summary>
        [DataMember]
        public string Uid { get; set; } = ShortIdGenerator.GetBase32(8);

        /// <summary>
        /// Constructor
        /// </summary>
        public DataClass()
        {
            // Properties must be non-null because HasProperties and AddProperty read it without a
            // null check.
            Properties = new DataPropertyCollection();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        public DataClass(string name)
        {
            this.Name = name;
            this.Properties = new DataPropertyCollection();
        }

        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns></returns>
        public virtual DataClass Clone()
        {
            // MemberwiseClone shares every reference; the steps below replace the interface, base
            // class and property collections with copies so edits to the clone do not reach this
            // object.
            DataClass clone = (DataClass)MemberwiseClone();

            // clone inherits
            if (HasInterfaces)
            {
                // Only done when there are interfaces; with none, the clone keeps the same (null
                // or empty) field as the source.
                clone.interfaces = new BaseTypeInfoCollection();
                foreach (IBaseTypeInfo value in this.interfaces)
                    clone.interfaces.Add(value.Clone());
            }

            // clone base class
            if (this.BaseClass != null)
                clone.BaseClass = this.BaseClass.Clone();

            // clone propetries
            if (this.Properties != null)
            {
                // The clone always gets its own collection, so adding to one does not add to the
                // other.
                clone.Properties = new DataPropertyCollection();
                foreach (DataProperty prop in this.Properties)
                    clone.Properties.Add(prop.Clone());
            }

            // The clone gets its own view collection holding the same view instances.
            if (this.Views != null)
            {
                clone.Views = new DataViewInfoCollection();
                foreach (var view in this.Views)
                    clone.Views.Add(view);
            }
            return clone;
        }

        /// <summary>
        /// Merge define
        /// </summary>
        /// <param name="pMeta">Merge meta</param>
        public virtual void Inherit(DataClass pMeta)
        {
            // Merges pMeta into this class: properties in both are replaced by a clone of pMeta's
            // one overridden with the local values, pMeta-only properties are inserted, and views
            // missing by name are added.
            var lCurrent = this;

            // Nothing local to keep, so every pMeta property is appended as a clone, in pMeta's
            // order, and views are merged.
            if (!lCurrent.HasProperties)
            {
                foreach (DataProperty prop in pMeta.Properties)
                {
                    DataProperty clone = prop.Clone();
                    lCurrent.Properties.Add(clone);
                }
                InheritViews(pMeta);
            }
            else
            {

                var lProperties = lCurrent.Properties;
                var lViews = lCurrent.Views;

                // Name to position in the local list; a duplicate name keeps the last position.
                var sourceIndex = new Dictionary<string, int>();
                for (int i = 0; i < lProperties.Count; i++)
                {
                    var m = lProperties[i];
                    sourceIndex[m.Name] = i;
                }

                HashSet<string> changes = new HashSet<string>();
                List<DataProperty> inputs = new List<DataProperty>();
                foreach (DataProperty prop in pMeta.Properties)
                {
                    // Properties only pMeta has are held back and inserted after the merge of
                    // shared ones.
                    if (!sourceIndex.TryGetValue(prop.Name, out int index))
                    {
                        inputs.Add(prop);
                        continue;
                    }

                    DataProperty current = lProperties[index];
                    DataProperty clone = prop.Clone();
                    // Local settings are laid over the inherited copy, which then takes the local
                    // slot, so shared properties keep their local order.
                    clone.Override(current);
                    lProperties[index] = clone;
                    changes.Add(clone.Name);
                }

                if (inputs.Count > 0)
                {
                    // Stays -1 when no shared property was found, so new ones go in from position
                    // 0.
                    int lastIndex = -1;
                    // Finds the last shared property by position, e.g. shared at 0 and 2 of five
                    // gives 2, and new properties land at 3, 4, ...
                    for (int i = lProperties.Count - 1; i >= 0; i--)
                    {
                        var prop = lProperties[i];
                        if (changes.Contains(prop.Name))
                        {
                            lastIndex = i;
                            break;
                        }
                    }

                    // lastIndex grows by one per insert so inputs keep pMeta's order after the
                    // last shared property.
                    foreach (var prop in inputs)
                        lProperties.Insert(lastIndex = lastIndex + 1, prop.Clone());
                }

                InheritViews(pMeta);
            }


        }

        /// <summary>
        /// Adds pMeta's views missing by name; a null local Views is created when pMeta has views.
        /// </summary>
        private void InheritViews(DataClass pMeta)
        {
            var mViews = pMeta.Views;
            if (mViews == null || mViews.Count == 0)
                return;
            if (this.Views == null)
                this.Views = new DataViewInfoCollection();
            var lViews = this.Views;
            // ToDictionary throws if two local views share a name.
            var hash = lViews.ToDictionary(x => x.Name);
            foreach (var view in mViews)
            {
                if (hash.ContainsKey(view.Name)) continue;
                // The view object itself is added, not a copy, so both classes hold
                // the same instance.
                lViews.Add(view);
            }
        }

        /// <summary>
        /// Set base type
        /// </summary>
        /// <param name="target">BaseTypeInfo class</param>
        public void SetBaseType(IBaseTypeInfo target)
        {
            this.BaseClass = target;
        }

        /// <summary>
        /// Set base type
        /// </summary>
        /// <param name="target">BaseType</param>
        public void SetBaseType(Type target)
        {
            if (target == null)
                BaseClass = null;
            else
            {
                // An interface type is added to Interfaces and leaves BaseClass unchanged.
                if (target.IsInterface)
                    AddInterface(target);
                else
                    this.BaseClass = new ReflectedBaseTypeInfo(target);
            }
        }

        /// <summary>
        /// Add interface
        /// </summary>
        /// <param name="iface">BaseTypInfo class</param>
        public void AddInterface(IBaseTypeInfo iface)
        {
            if (iface == null)
                throw new ArgumentNullException("iface");
            this.Interfaces.Add(iface);
        }

        /// <summary>
        /// Add inherit interface
        /// </summary>
        /// <param name="iface">Interface type</param>
        public void AddInterface(Type iface)
        {
            if (iface == null)
                throw new ArgumentNullException("iface");
            if (!iface.IsInterface)
                throw new ArgumentException("type must interface");
            this.Interfaces.Add(iface);
        }

        /// <summary>
        /// Add range of interface info
        /// </summary>
        /// <param name="ifaces">BaseTypeIndo collection</param>
        public void AddInterfaces(IEnumerable<IBaseTypeInfo> ifaces)
        {
            foreach (IBaseTypeInfo i in ifaces) AddInterface(i);
        }

        /// <summary>
        /// Add range of interface
        /// </summary>
        /// <param name="ifaces">types</param>
        public void AddInterfaces(IEnumerable<Type> ifaces)
        {
            foreach (Type i in ifaces) AddInterface(i);
        }

        /// <summary>
        /// Validate implement of interfaces
        /// </summary>
        public IBaseTypeInfo[] ValidateImplements()
        {
            // Returns empty when there is neither a base class nor any interface.
            if (this.BaseClass == null && !HasInterfaces)
                return Array.Empty<IBaseTypeInfo>();

            // Names a member counts as implemented by: each property's own name and every
            // comma-separated entry of its BasePaths, trimmed.
            var validImplements = new HashSet<string>();
            foreach (var prop in Properties)
            {
                validImplements.Add(prop.Name);
                if (string.IsNullOrEmpty(prop.BasePaths))
                    continue;

                var bases = prop.BasePaths.Split(',');
                foreach (var path in bases)
                    validImplements.Add(path.Trim());
            }

            var targetInterfaces = new List<IBaseTypeInfo>();

            if (BaseClass != null)
            {
                if (!ValidateImplements(validImplements, BaseClass))
                    targetInterfaces.Add(BaseClass);
            }

            if (HasInterfaces)
            {
                foreach (var iface in Interfaces)
                {
                    if (!ValidateImplements(validImplements, iface))
                        targetInterfaces.Add(iface);
                }
            }

            // Holds the base class and/or interfaces with a required property not covered, in that
            // order.
            return targetInterfaces.ToArray();
        }

        /// <summary>
        /// Get hidden properties
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DataProperty> GetHiddens()
        {
            // Stops at once on an empty list; iteration is deferred until the result is
            // enumerated.
            if (!HasProperties)
                yield break;

            foreach (var p in Properties)
            {
                if (p.Hidden)
                    yield return p;
            }
        }

        /// <summary>
        /// True when every required property of typeInfo is in impls; interface members must match
        /// as "Interface.Property", base class members by bare name.
        /// </summary>
        private bool ValidateImplements(ISet<string> impls, IBaseTypeInfo typeInfo)
        {
            foreach (var proc in typeInfo.MustImplementProperties)
            {
                var check = typeInfo.IsInterface ? $"{typeInfo.Name}.{proc.Name}" : proc.Name;
                if (!impls.Contains(check))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Add property
        /// </summary>
        /// <param name="name">Name of property</param>
        /// <param name="propertyType">Property data type</param>
        /// <param name="index">Added position</param>
        /// <returns></returns>
        public DataProperty AddProperty(string name, Type propertyType, int index = 0)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (propertyType == null)
                throw new ArgumentNullException("propertyType");
            // -1 is passed as max length and true for allowing nulls.
            return AddProperty(name, DataTypeMapper.GetTypeName(propertyType), null, null, false, true, -1, null, null, null, index);
        }

        /// <summary>
        /// Add property
        /// </summary>
        /// <param name="name">Name of property</param>
        /// <param name="propertyType">Property data type</param>
        /// <param name="index">Added position</param>
        /// <returns></returns>
        public DataProperty AddProperty(string name, string propertyType, int index = 0)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (propertyType == null)
                throw new ArgumentNullException("propertyType");

            return AddProperty(name, propertyType, null, null, false, true, -1, null, null, null, index);
        }

        /// <summary>
        /// Add property
        /// </summary>
        /// <param name="name">Property name</param>
        /// <param name="propertyType">Property data type</param>
        /// <param name="defaultValue">Default value</param>
        /// <param name="basePaths">Base paths</param>
        /// <param name="isPrimaryKey">Primary key</param>
        /// <param name="allowNull">Allow null</param>
        /// <param name="maxLength">Max length</param>
        /// <param name="caption">Caption of property</param>
        /// <param name="desc">Description</param>
        /// <param name="editor">Editor type</param>
        /// <returns></returns>
        public DataProperty AddProperty(string name,
            string propertyType,
            object defaultValue,
            string basePaths,
            bool isPrimaryKey,
            bool allowNull,
            int maxLength,
            string caption,
            string desc,
            string editor,
            int index
            )
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (string.IsNullOrEmpty(propertyType))
                throw new ArgumentNullException("propertyType");
            // An existing property of the same name is reused and all its settings overwritten,
            // null ones included; index is accepted but the new property is always appended.
            var prop = Properties[name];
            if (prop == null)
                Properties.Add(prop = new DataProperty(name));
            prop.PropertyType = propertyType;
            prop.DefaultValue = defaultValue;
            prop.BasePaths = basePaths;
            prop.IsPrimaryKey = isPrimaryKey;
            prop.AllowNulls = allowNull;
            prop.MaxLength = maxLength;
            prop.Caption = caption;
            prop.Description = desc;
            prop.Editor = editor;
            return prop;
        }

        public IEnumerable<DataProperty> GetKeys()
        {
            return Properties.Where(x => x.IsPrimaryKey);
        }

        private bool ShouldSerializeDescription()
        {
            return !string.IsNullOrEmpty(Description);
        }

        private bool ShouldSerializeDebuggerDisplay()
        {
            return !string.IsNullOrEmpty(DebuggerDisplay);
        }

        private bool ShouldSerializeToStringExpression()
        {
            return !string.IsNullOrEmpty(ToStringExpression);
        }
    }
}
