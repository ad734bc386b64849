/*
 * Holds the design-time description of a generated data class: flags and strings for container
 * generation, a map type and discriminator, and edit info for inherited base properties kept in
 * four collections that are created lazily. The public collection getters create their collection
 * on first read, while the Has* checks, the Get* lookups, Clone and ResetBaseEditInfo read the
 * private fields directly and never allocate. Facts about the base come from the
 * FEBaseClassAttribute on the reflected type of BaseClass, or of the first interface when
 * BaseClass is null. The internal Update* and ClearMapping methods rewrite names in place after a
 * rename elsewhere and report whether anything changed. The explicit IDataMartObject members
 * expose the class name and description alongside fixed flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

using Alrizo.DataActions.Metadata;
using Alrizo.XmlSerialization;

namespace Alrizo.Task.Execution.Design.DataModel
{
    /// <summary>
    /// Under data-contract serialization only members marked DataMember are written, and that
    /// includes the four private base collections.
    /// </summary>
    [Serializable, DataContract]
    public class DataClassMeta : DataMetaInfo, IDataMartObject
    {
        /// <summary>
        /// Keys of this dictionary are base property names and values are map field names, as
        /// UpdateMapFields rewrites the values; the field may stay null until BaseMappings is read.
        /// </summary>
        [DataMember] private Dictionary<string, string> baseMappings;
        [DataMember] private Dictionary<string, object> baseValues;
        [DataMember] private IList<string> baseKeys;
        [DataMember] private Dictionary<string, string> baseDescriptions;

        [DataMember]
        [DefaultValue(false)]
        public bool IsEntityObject { get; set; }
        [DataMember]
        [DefaultValue(false)]
        public bool GenerateContainer { get; set; }
        [DataMember]
        [DefaultValue(false)]
        public bool IsTemporary { get; set; }

        [DataMember] [DefaultValue(null)]
        public string ContainerType { get; set; }
        [DataMember] [DefaultValue(null)]
        public string ContainerKeys { get; set; }
        [DataMember] [DefaultValue(null)]
        public string ContainerInitializer { get; set; }
        [DataMember] [DefaultValue(null)]
        public string MapType { get; set; }
        [DataMember] [DefaultValue(null)]
        public string Discriminator { get; set; }
        [DataMember] [DefaultValue(null)]
        public string DiscriminatorCode { get; set; }

        /// <summary>
        /// Unlike the members around it, this property has no DataMember, so data-contract
        /// serialization leaves it out.
        /// </summary>
        [DefaultValue(false)]
        public bool IsDiscriminatorDefault { get; set; }

		[DataMember] [DefaultValue(true)]
        public bool GenerateCtor
        {
            get;
            set;
        }
        /// <summary>
        /// Reading this getter creates an empty dictionary when none exists, so code that only
        /// wants to test for content should use HasBaseMappings, which does not allocate.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Dictionary<string, string> BaseMappings
        {
            get
            {
                if (baseMappings == null)
                {
                    baseMappings = new Dictionary<string, string>();
                }
                return baseMappings;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Dictionary<string, object> BaseValues
        {
            get
            {
                if (baseValues == null)
                {
                    baseValues = new Dictionary<string, object>();
                }
                return baseValues;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IList<string> BaseKeys
        {
            get
            {
                if (baseKeys == null)
                {
                    baseKeys = new List<string>();
                }
                return baseKeys;
            }
        }

        [DataMember]
        [XmlText]
        [DefaultValue(null)]
        public string Orders1 { get; set; }

        [DataMember]
        [XmlText]
        [DefaultValue(null)]
        public string Orders2 { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Dictionary<string, string> BaseDescriptions
        {
            get
            {
                if (baseDescriptions == null)
                {
                    baseDescriptions = new Dictionary<string, string>();
                }
                return baseDescriptions;
            }
        }

        public bool HasBaseMappings
        {
            get { return baseMappings != null && baseMappings.Count > 0; }
        }
        public bool HasBaseKeys
        {
            get { return baseKeys != null && baseKeys.Count > 0; }
        }

        public bool HasBaseValues
        {
            get { return baseValues != null && baseValues.Count > 0; }
        }

        /// <summary>
        /// True when either order string is non-empty, so one set string alone is enough.
        /// </summary>
        public bool HasOrders
        {
            get { return !string.IsNullOrEmpty(Orders1) || !string.IsNullOrEmpty(Orders2); }
        }
        public bool HasBaseDescriptions
        {
            get { return baseDescriptions != null && baseDescriptions.Count > 0; }
        }


        [DataMember][DefaultValue(false)]
        public bool IsMandatory { get; set; }

        /// <summary>
        /// 동일 비지니스 객체의 이름이 중복되는 경우 식별을 위해 사용
        /// </summary>
        [DataMember][DefaultValue(null)]
        public string RegisteringName { get; set; }


        public DataClassMeta()
        {
            GenerateCtor = true;
        }

        public DataClassMeta(string name) : base(name)
        {
            GenerateCtor = true;
        }

        /// <summary>
        /// Without a base class there is no attribute to read, so the answer is false.
        /// </summary>
        public bool IsTypeBinding()
        {
            if (BaseClass == null)
            {
                return false;
            }
            return IsTypeBinding(BaseClass);
        }

        /// <summary>
        /// Only a ReflectedBaseTypeInfo exposes a runtime Type whose attribute can be read; any
        /// other implementation, or a type lacking the attribute, yields false.
        /// </summary>
        public static bool IsTypeBinding(IBaseTypeInfo type)
        {
            if (!(type is ReflectedBaseTypeInfo))
            {
                return false;
            }
            var attr = FEBaseClassAttribute.GetAttribute((type as ReflectedBaseTypeInfo).TargetType);
            return attr != null && attr.IsTypeBinding;
        }

        /// <summary>
        /// The class's own IsMandatory wins; otherwise the attribute's Mandatory flag decides,
        /// taken from BaseClass or, failing that, from the first interface only.
        /// </summary>
        public bool IsWriteMandatory()
        {
            if (IsMandatory)
            {
                return true;
            }
            IBaseTypeInfo type = BaseClass;
            if (type == null)
            {
                if (!HasInterfaces)
                {
                    return false;
                }
                type = Interfaces[0];
            }

            if (!(type is ReflectedBaseTypeInfo))
            {
                return false;
            }
            var attr = FEBaseClassAttribute.GetAttribute((type as ReflectedBaseTypeInfo).TargetType);
            return attr != null && attr.Mandatory;
        }

        /// <summary>
        /// Picks the type as IsWriteMandatory does and returns the attribute's Root; an empty
        /// string, never null from this method itself, means no reflected type or no attribute.
        /// </summary>
        public string GetTargetModule()
        {
            IBaseTypeInfo type = BaseClass;
            if (type == null)
            {
                if (!HasInterfaces)
                {
                    return string.Empty;
                }
                type = Interfaces[0];
            }
            if ((type is ReflectedBaseTypeInfo))
            {
                FEBaseClassAttribute attr = FEBaseClassAttribute.GetAttribute((type as ReflectedBaseTypeInfo).TargetType);
                if (attr != null)
                {
                    return attr.Root;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The clone gets its own mapping, value, key and description collections, so edits to those
        /// on the clone do not reach this instance's copies.
        /// </summary>
        public override DataMetaInfo Clone()
        {
            var clone = (DataClassMeta)base.Clone();
            if (baseMappings != null)
            {
                clone.baseMappings = new Dictionary<string, string>(baseMappings);
            }
            if (baseDescriptions != null)
            {
                clone.baseDescriptions = new Dictionary<string, string>(baseDescriptions);
            }
            if (baseValues != null)
            {
                // The copy constructor copies entries only, so the object values stored here are
                // shared by the clone and this instance.
                clone.baseValues = new Dictionary<string, object>(baseValues);
            }
            if (baseKeys != null)
            {
                clone.baseKeys = new List<string>(baseKeys);
            }
            return clone;
        }

        /// <summary>
        /// Exact, case-sensitive comparison; for example, with MapType "Orders", calling ("Orders",
        /// "Jobs") sets "Jobs" and returns true, while ("orders", "Jobs") changes nothing.
        /// </summary>
        internal bool UpdateMapType(string oldName, string newName)
        {
            if (MapType == oldName)
            {
                MapType = newName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A discriminator is only renamed when a map type is set, and changes maps old field names
        /// to new ones; for example, Discriminator "KIND" with changes {"KIND": "TYPE"} becomes
        /// "TYPE" and returns true.
        /// </summary>
        internal bool UpdateDiscriminator(IDictionary<string, string> changes)
        {
            if (string.IsNullOrEmpty(MapType))
            {
                return false;
            }
            if (string.IsNullOrEmpty(Discriminator))
            {
                return false;
            }
            if (changes.TryGetValue(Discriminator, out var discriminator))
            {
                Discriminator = discriminator;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Applies the same old-to-new field renames to every property's MapField and to every
        /// value in the base mappings, returning true if at least one entry changed.
        /// </summary>
        internal bool UpdateMapFields(IDictionary<string, string> changes)
        {
            bool changed = false;
            foreach (PropertyMeta property in Properties)
            {
                if (!string.IsNullOrEmpty(property.MapField) && changes.TryGetValue(property.MapField, out var mapField))
                {
                    changed = true;
                    property.MapField = mapField;
                }
            }
            if (baseMappings != null)
            {
                // The entries are snapshotted with ToArray so that assigning to baseMappings
                // inside the loop does not alter the collection being enumerated.
                foreach (KeyValuePair<string, string> pair in baseMappings.ToArray())
                {
                    if (changes.TryGetValue(pair.Value, out var mapField))
                    {
                        changed = true;
                        baseMappings[pair.Key] = mapField;
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Drops the discriminator, every property's map field and all base mappings, but leaves
        /// MapType, base values, keys, descriptions and orders untouched.
        /// </summary>
        internal void ClearMapping()
        {
            Discriminator = null;
            foreach (PropertyMeta property in Properties)
            {
                property.MapField = null;
            }
            baseMappings?.Clear();
        }

        internal bool UpdatePropertyTypes(string oldName, string newName)
        {
            bool changed = false;
            // The lookarounds demand that no word character stands just before or after the old
            // name, and Regex.Escape makes characters such as dots literal; each $ in the new name
            // is doubled later so Regex.Replace inserts it literally instead of as a group
            // reference.
            string namePattern = @"(?<!\w)" + Regex.Escape(oldName) + @"(?!\w)";
            foreach (PropertyMeta prop in Properties)
            {
                // A whole-name match, so generic and array type names are updated too.
                if (!string.IsNullOrEmpty(prop.PropertyType) && Regex.IsMatch(prop.PropertyType, namePattern))
                {
                    changed = true;
                    // Every occurrence is replaced. For example, with oldName "Order" and newName
                    // "Job", "List<Order>" becomes "List<Job>" and "OrderLine" stays.
                    prop.PropertyType = Regex.Replace(prop.PropertyType, namePattern, newName.Replace("$", "$$"));
                }
            }
            return changed;
        }

        /// <summary>
        /// 베이스 엔티티 크래스를 도출할 때 사용됨.
        /// </summary>
        public void ResetBaseEditInfo()
        {
            // The collections are cleared rather than set to null, so instances already returned
            // by the public getters stay in use and simply become empty.
            baseMappings?.Clear();
            baseValues?.Clear();
            baseKeys?.Clear();
            baseDescriptions?.Clear();
            Orders1 = null;
            Orders2 = null;
        }

        /// <summary>
        /// 프로퍼티의 PropertyName과 연동
        /// </summary>
        public bool IsBaseKey(string key)
        {
            // Uses the list's Contains, a case-sensitive match on the property name; a null list
            // means no keys.
            return (this.baseKeys != null && this.baseKeys.Contains(key));
        }

        /// <summary>
        /// Returns null both when the key is missing and when the stored value is itself null, so
        /// callers cannot tell the two apart.
        /// </summary>
        public object GetBaseValue(string key)
        {
            if (this.baseValues != null && this.baseValues.TryGetValue(key, out object value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Gives the map field for a base property name, or null when there is no mapping.
        /// </summary>
        public string GetBaseMapField(string key)
        {
            if (this.baseMappings != null && this.baseMappings.TryGetValue(key, out string value))
            {
                return value;
            }
            return null;
        }

        public string GetBaseDescription(string key)
        {
            if (this.baseDescriptions != null && this.baseDescriptions.TryGetValue(key, out string value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Descriptions are not counted, so a class whose only base edit info is descriptions
        /// reports false.
        /// </summary>
        public bool IsUsedBaseProps()
        {
            return this.HasBaseKeys || this.HasBaseMappings || this.HasBaseValues || this.HasOrders;
        }

        /// <summary>
        /// Merges key, value and mapping names into one set, so a name present in several
        /// collections appears once; for example, "Id" in both baseKeys and baseMappings gives a
        /// single "Id". Descriptions and orders are not included.
        /// </summary>
        public ISet<string> GetUsedBaseProps()
        {
            HashSet<string> set = new HashSet<string>();
            if (this.baseKeys != null)
            {
                set.UnionWith(this.baseKeys);
            }
            if (this.baseValues != null)
            {
                set.UnionWith(this.baseValues.Keys);
            }
            if (this.baseMappings != null)
            {
                set.UnionWith(this.baseMappings.Keys);
            }
            return set;
        }

        /// <summary>
        /// The data-mart type name is simply this class's Name, and the three flags below are
        /// always true for this class.
        /// </summary>
        string IDataMartObject.DataType { get => this.Name; }
        bool IDataMartObject.CollectionContainer { get => true; }
        bool IDataMartObject.ContainerInitializerAuto { get => true; }
        bool IDataMartObject.IsMyObject { get => true; }

        /// <summary>
        /// Applies only when there is no base class and at least one interface exists; it then
        /// returns true if any interface is ICloneable or derives from it.
        /// </summary>
        internal bool RequiresCloneMethod()
        {
            if (HasInterfaces == false || BaseClass != null)
            {
                return false;
            }
            Type cloneType = typeof(System.ICloneable);
            foreach (IBaseTypeInfo inter in Interfaces)
            {
                Type type = (inter as ReflectedBaseTypeInfo).TargetType;
                if (cloneType.IsAssignableFrom(type))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both members forward to the inherited Name and Description so that the interface reports
        /// the same values.
        /// </summary>
        string IDataMartObject.Name { get => this.Name; }
        string IDataMartObject.Description { get => this.Description; }
    }
}
