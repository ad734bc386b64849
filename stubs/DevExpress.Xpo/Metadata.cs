// Stand-in for the XPO metadata (DevExpress.Xpo.Metadata: XPDictionary, ReflectionDictionary, XPClassInfo,
// XPMemberInfo). Classes are read from the persistent types by reflection following XPO's mapping rules:
// public fields and public read/write properties are persistent unless [NonPersistent]; non-public or read-only
// members are persistent when marked [Persistent]; XPCollection properties with [Association] are association lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpo.Metadata
{
    public abstract class XPDictionary
    {
        readonly Dictionary<Type, XPClassInfo> byType = new Dictionary<Type, XPClassInfo>();
        readonly List<XPClassInfo> classes = new List<XPClassInfo>();

        public ICollection Classes { get { lock (classes) return classes.ToArray(); } }

        /// <summary>The class info of a persistent type; throws for a type that is not persistent.</summary>
        public XPClassInfo GetClassInfo(Type classType)
        {
            var ci = QueryClassInfo(classType);
            if (ci == null) throw new ArgumentException(classType + " is not a persistent class");
            return ci;
        }

        public XPClassInfo GetClassInfo(object theObject)
        {
            if (theObject is PersistentBase pb && pb.ClassInfoCore != null) return pb.ClassInfoCore;
            return GetClassInfo(theObject.GetType());
        }

        public XPClassInfo GetClassInfo(string assemblyName, string className)
        {
            return QueryClassInfo(assemblyName, className) ?? throw new ArgumentException(className + " is not a persistent class");
        }

        public XPClassInfo QueryClassInfo(string assemblyName, string className)
        {
            lock (classes) return classes.FirstOrDefault(c => c.FullName == className);
        }

        public XPClassInfo QueryClassInfo(Type classType)
        {
            if (classType == null) return null;
            lock (classes)
            {
                if (byType.TryGetValue(classType, out var ci)) return ci;
                if (!typeof(IXPSimpleObject).IsAssignableFrom(classType) && !typeof(PersistentBase).IsAssignableFrom(classType)) return null;
                ci = new ReflectionClassInfo(classType, this);
                byType[classType] = ci;
                classes.Add(ci);
                return ci;
            }
        }

        public XPClassInfo QueryClassInfo(object theObject) { return theObject == null ? null : GetClassInfo(theObject); }

        public void AddClassInfo(XPClassInfo info)
        {
            lock (classes)
            {
                if (!classes.Contains(info)) classes.Add(info);
                if (info.CanGetByClassType && info.ClassType != null && !byType.ContainsKey(info.ClassType)) byType[info.ClassType] = info;
            }
        }

        public XPClassInfo[] CollectClassInfos(params Type[] types) { return types.Select(GetClassInfo).ToArray(); }
        public XPClassInfo[] CollectClassInfos(params Assembly[] assemblies)
        {
            return assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && typeof(PersistentBase).IsAssignableFrom(t)).Select(GetClassInfo).ToArray();
        }
    }

    public class ReflectionDictionary : XPDictionary { }

    public abstract class XPTypeInfo
    {
        readonly List<Attribute> attributes = new List<Attribute>();

        protected abstract IEnumerable<Attribute> NativeAttributes { get; }

        public Attribute[] Attributes => NativeAttributes.Concat(attributes).ToArray();
        public void AddAttribute(Attribute attribute) { attributes.Add(attribute); }
        public bool HasAttribute(Type attributeType) { return FindAttributeInfo(attributeType) != null; }
        public Attribute FindAttributeInfo(Type attributeType) { return Attributes.FirstOrDefault(attributeType.IsInstanceOfType); }
        public Attribute GetAttributeInfo(Type attributeType)
        {
            return FindAttributeInfo(attributeType) ?? throw new InvalidOperationException("No " + attributeType.Name);
        }
    }

    public abstract class XPClassInfo : XPTypeInfo
    {
        readonly List<XPMemberInfo> addedMembers = new List<XPMemberInfo>();

        protected XPClassInfo(XPDictionary dictionary) { Dictionary = dictionary; }

        public XPDictionary Dictionary { get; }
        public abstract Type ClassType { get; }
        public abstract string FullName { get; }
        public virtual string AssemblyName => ClassType?.Assembly.FullName;
        public abstract XPClassInfo BaseClass { get; }
        public abstract ICollection<XPMemberInfo> OwnMembers { get; }
        public virtual bool CanGetByClassType => true;
        protected virtual bool CanPersist => !HasAttribute(typeof(NonPersistentAttribute)) && ClassType != null && !ClassType.IsAbstract;
        public bool IsPersistent => CanPersist;
        protected override IEnumerable<Attribute> NativeAttributes => new Attribute[0];

        public virtual string TableName
        {
            get
            {
                var p = FindAttributeInfo(typeof(PersistentAttribute)) as PersistentAttribute;
                if (p?.MapTo != null) return p.MapTo;
                var m = FindAttributeInfo(typeof(MapToAttribute)) as MapToAttribute;
                if (m != null) return m.MappingName;
                var inh = FindAttributeInfo(typeof(MapInheritanceAttribute)) as MapInheritanceAttribute;
                if (inh?.MapType == MapInheritanceType.ParentTable && BaseClass != null && BaseClass.IsPersistent) return BaseClass.TableName;
                return FullName?.Substring(FullName.LastIndexOf('.') + 1);
            }
        }

        /// <summary>Own members followed by the members of the base classes.</summary>
        public ICollection<XPMemberInfo> Members
        {
            get
            {
                var list = new List<XPMemberInfo>(OwnMembers);
                foreach (var m in addedMembers) if (!list.Contains(m)) list.Add(m);
                if (BaseClass != null)
                    foreach (var m in BaseClass.Members) if (!list.Any(x => x.Name == m.Name)) list.Add(m);
                return list;
            }
        }

        public ICollection<XPMemberInfo> PersistentProperties => Members.Where(m => m.IsPersistent).ToList();
        public ICollection<XPMemberInfo> ObjectProperties => Members.Where(m => m.IsPersistent && m.ReferenceType != null).ToList();
        public ICollection<XPMemberInfo> CollectionProperties => Members.Where(m => m.IsCollection).ToList();
        public ICollection<XPMemberInfo> AssociationListProperties => Members.Where(m => m.IsAssociationList).ToList();

        public XPMemberInfo KeyProperty => Members.FirstOrDefault(m => m.IsKey);

        public bool IsAssignableTo(XPClassInfo other)
        {
            for (var c = this; c != null; c = c.BaseClass) if (c == other) return true;
            return false;
        }

        /// <summary>The top persistent class of the hierarchy: objects of one root share one key space.</summary>
        public XPClassInfo RootClass
        {
            get
            {
                var c = this;
                while (c.BaseClass != null && c.BaseClass.IsPersistent) c = c.BaseClass;
                return c;
            }
        }

        public XPMemberInfo FindMember(string memberName)
        {
            var all = Members;
            return all.FirstOrDefault(m => m.Name == memberName) ?? all.FirstOrDefault(m => string.Equals(m.Name, memberName, StringComparison.OrdinalIgnoreCase));
        }

        public XPMemberInfo GetMember(string memberName)
        {
            return FindMember(memberName) ?? throw new Exceptions.PropertyMissingException(FullName, memberName);
        }

        public XPMemberInfo GetPersistentMember(string memberName) { return PersistentProperties.FirstOrDefault(m => m.Name == memberName); }

        public virtual void AddMember(XPMemberInfo newMember)
        {
            if (!addedMembers.Contains(newMember) && !OwnMembers.Contains(newMember)) addedMembers.Add(newMember);
        }

        public XPCustomMemberInfo CreateMember(string propertyName, Type propertyType, params Attribute[] attributes)
        {
            var m = new XPCustomMemberInfo(this, propertyName, propertyType, attributes);
            AddMember(m);
            return m;
        }

        public object CreateNewObject(Session session) { return CreateObjectInstance(session, this); }

        public object CreateObject(Session session) { return CreateNewObject(session); }

        protected virtual object CreateObjectInstance(Session session, XPClassInfo instantiationClassInfo)
        {
            var ctor = ClassType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Session) }, null);
            if (ctor != null) return ctor.Invoke(new object[] { session });
            ctor = ClassType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Session), typeof(XPClassInfo) }, null);
            if (ctor != null) return ctor.Invoke(new object[] { session, instantiationClassInfo });
            throw new InvalidOperationException(ClassType + " has no (Session) constructor");
        }

        public virtual bool HasModifications(object theObject) { return PersistentBase.GetModificationsStore(theObject).HasModifications(); }
        public virtual void ClearModifications(object theObject) { PersistentBase.GetModificationsStore(theObject).ClearModifications(); }

        public bool OptimisticLocking
        {
            get
            {
                for (var c = this; c != null; c = c.BaseClass)
                    if (c.FindAttributeInfo(typeof(OptimisticLockingAttribute)) is OptimisticLockingAttribute a) return a.Enabled;
                return true;
            }
        }

        public override string ToString() { return FullName; }
    }

    public class ReflectionClassInfo : XPClassInfo
    {
        readonly Type type;
        List<XPMemberInfo> own;
        XPClassInfo baseClass;
        bool baseResolved;

        static readonly Type[] frameworkTypes = { typeof(PersistentBase), typeof(XPBaseObject), typeof(XPCustomObject), typeof(XPObject), typeof(XPLiteObject) };

        public ReflectionClassInfo(Type classType, XPDictionary dictionary) : base(dictionary) { type = classType; }

        public override Type ClassType => type;
        public override string FullName => type.FullName;
        internal bool IsFrameworkClass => frameworkTypes.Contains(type);
        protected override bool CanPersist => !IsFrameworkClass && !type.IsAbstract && type.GetCustomAttributes(typeof(NonPersistentAttribute), false).Length == 0;
        protected override IEnumerable<Attribute> NativeAttributes => type.GetCustomAttributes(false).OfType<Attribute>();

        public override XPClassInfo BaseClass
        {
            get
            {
                if (!baseResolved)
                {
                    baseClass = type == typeof(PersistentBase) ? null : Dictionary.QueryClassInfo(type.BaseType);
                    baseResolved = true;
                }
                return baseClass;
            }
        }

        public override ICollection<XPMemberInfo> OwnMembers
        {
            get
            {
                if (own == null)
                {
                    var list = new List<XPMemberInfo>();
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    bool framework = IsFrameworkClass;
                    foreach (var f in type.GetFields(flags))
                    {
                        if (f.IsDefined(typeof(NonPersistentAttribute), true) || f.IsInitOnly || f.Name.Contains("<")) continue;
                        bool marked = f.IsDefined(typeof(PersistentAttribute), true) || f.IsDefined(typeof(KeyAttribute), true);
                        if (framework ? marked : f.IsPublic || marked) list.Add(new ReflectionFieldInfo(this, f));
                    }
                    foreach (var p in type.GetProperties(flags))
                    {
                        if (p.GetIndexParameters().Length > 0 || p.IsDefined(typeof(NonPersistentAttribute), true)) continue;
                        var getter = p.GetGetMethod(true);
                        if (getter == null) continue;
                        bool marked = p.IsDefined(typeof(PersistentAttribute), true) || p.IsDefined(typeof(KeyAttribute), true);
                        bool isList = p.IsDefined(typeof(AssociationAttribute), true) && typeof(XPBaseCollection).IsAssignableFrom(p.PropertyType);
                        bool isAlias = p.IsDefined(typeof(PersistentAliasAttribute), true);
                        bool publicRw = getter.IsPublic && p.GetSetMethod(false) != null;
                        if (framework ? marked : marked || isList || isAlias || publicRw)
                            list.Add(new ReflectionPropertyInfo(this, p));
                    }
                    own = list;
                }
                return own;
            }
        }
    }

    public abstract class XPMemberInfo : XPTypeInfo
    {
        protected XPMemberInfo(XPClassInfo owner) { Owner = owner; }

        public XPClassInfo Owner { get; }
        public abstract string Name { get; }
        public abstract Type MemberType { get; }
        public abstract object GetValue(object theObject);
        public abstract void SetValue(object theObject, object theValue);
        public virtual bool IsReadOnly => false;
        public virtual bool IsPublic => true;

        public string DisplayName => (FindAttributeInfo(typeof(System.ComponentModel.DisplayNameAttribute)) as System.ComponentModel.DisplayNameAttribute)?.DisplayName ?? Name;
        public bool IsKey => HasAttribute(typeof(KeyAttribute)) || Name == "Oid" && Owner.ClassType == typeof(XPObject);
        public bool IsAutoGenerate => (FindAttributeInfo(typeof(KeyAttribute)) as KeyAttribute)?.AutoGenerate ?? false;
        public bool IsAggregated => HasAttribute(typeof(AggregatedAttribute));
        public bool IsDelayed => HasAttribute(typeof(DelayedAttribute));
        public bool IsAssociation => HasAttribute(typeof(AssociationAttribute));
        public bool IsCollection => typeof(XPBaseCollection).IsAssignableFrom(MemberType);
        public bool IsAssociationList => IsAssociation && IsCollection;
        public bool IsAliased => HasAttribute(typeof(PersistentAliasAttribute));
        public ValueConverter Converter => (FindAttributeInfo(typeof(ValueConverterAttribute)) as ValueConverterAttribute)?.Converter;

        public virtual bool IsPersistent => !IsCollection && !IsAliased && !HasAttribute(typeof(NonPersistentAttribute));

        public string MappingField
        {
            get
            {
                var p = FindAttributeInfo(typeof(PersistentAttribute)) as PersistentAttribute;
                return p?.MapTo ?? (FindAttributeInfo(typeof(MapToAttribute)) as MapToAttribute)?.MappingName ?? Name;
            }
        }

        public int MappingFieldSize => (FindAttributeInfo(typeof(SizeAttribute)) as SizeAttribute)?.Size ?? SizeAttribute.DefaultStringMappingFieldSize;

        /// <summary>Class info of the referenced persistent class for a reference member, else null.</summary>
        public XPClassInfo ReferenceType => IsCollection ? null : Owner.Dictionary.QueryClassInfo(MemberType);

        public XPClassInfo CollectionElementType
        {
            get
            {
                if (!IsCollection) return null;
                var a = FindAttributeInfo(typeof(AssociationAttribute)) as AssociationAttribute;
                var t = a?.ElementType ?? (MemberType.IsGenericType ? MemberType.GetGenericArguments()[0] : null);
                return t == null ? null : Owner.Dictionary.QueryClassInfo(t);
            }
        }

        public string AssociationName => (FindAttributeInfo(typeof(AssociationAttribute)) as AssociationAttribute)?.Name;

        /// <summary>The member on the other side of the association (same association name).</summary>
        public XPMemberInfo GetAssociatedMember()
        {
            var name = AssociationName;
            var other = IsCollection ? CollectionElementType : ReferenceType;
            if (other == null) throw new InvalidOperationException("Association '" + name + "' of " + Owner.FullName + "." + Name + " has no other side");
            return other.Members.FirstOrDefault(m => m != this && m.IsAssociation && m.AssociationName == name)
                   ?? throw new InvalidOperationException("Association '" + name + "' has no member in " + other.FullName);
        }

        public override string ToString() { return Name; }
    }

    public class ReflectionFieldInfo : XPMemberInfo
    {
        readonly FieldInfo fieldInfo;
        public ReflectionFieldInfo(XPClassInfo owner, FieldInfo field) : base(owner) { fieldInfo = field; }
        public override string Name => fieldInfo.Name;
        public override Type MemberType => fieldInfo.FieldType;
        public override bool IsPublic => fieldInfo.IsPublic;
        protected override IEnumerable<Attribute> NativeAttributes => fieldInfo.GetCustomAttributes(true).OfType<Attribute>();
        public override object GetValue(object theObject) { return fieldInfo.GetValue(theObject); }
        public override void SetValue(object theObject, object theValue) { fieldInfo.SetValue(theObject, MemberValue.Coerce(theValue, fieldInfo.FieldType)); }
    }

    public class ReflectionPropertyInfo : XPMemberInfo
    {
        readonly PropertyInfo property;
        public ReflectionPropertyInfo(XPClassInfo owner, PropertyInfo property) : base(owner) { this.property = property; }
        public override string Name => property.Name;
        public override Type MemberType => property.PropertyType;
        public override bool IsPublic => property.GetGetMethod(false) != null;
        public override bool IsReadOnly => property.GetSetMethod(true) == null;
        protected override IEnumerable<Attribute> NativeAttributes => property.GetCustomAttributes(true).OfType<Attribute>();
        public override object GetValue(object theObject) { return property.GetValue(theObject, null); }

        public override void SetValue(object theObject, object theValue)
        {
            if (property.GetSetMethod(true) != null) { property.SetValue(theObject, MemberValue.Coerce(theValue, property.PropertyType), null); return; }
            // a read-only persistent property keeps its value in a field of the same name (any case, with or without '_')
            var field = property.DeclaringType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .FirstOrDefault(f => string.Equals(f.Name.TrimStart('_'), property.Name, StringComparison.OrdinalIgnoreCase) && f.FieldType == property.PropertyType);
            if (field != null) field.SetValue(theObject, MemberValue.Coerce(theValue, field.FieldType));
            else if (theObject is PersistentBase pb) pb.SetStoredValue(property.Name, theValue);
        }
    }

    /// <summary>A member added at run time (CreateMember); its value lives in the object's value store.</summary>
    public class XPCustomMemberInfo : XPMemberInfo
    {
        readonly string name;
        readonly Type type;

        public XPCustomMemberInfo(XPClassInfo owner, string propertyName, Type propertyType, params Attribute[] attributes) : base(owner)
        {
            name = propertyName;
            type = propertyType;
            if (attributes != null) foreach (var a in attributes) AddAttribute(a);
        }

        public override string Name => name;
        public override Type MemberType => type;
        protected override IEnumerable<Attribute> NativeAttributes => new Attribute[0];
        public override object GetValue(object theObject) { return ((PersistentBase)theObject).GetStoredValue(name); }
        public override void SetValue(object theObject, object theValue) { ((PersistentBase)theObject).SetStoredValue(name, theValue); }
    }

    /// <summary>A run-time member as a property of its objects, for data binding (grids read rows through it).</summary>
    sealed class XPCustomMemberDescriptor : System.ComponentModel.PropertyDescriptor
    {
        readonly XPMemberInfo member;
        public XPCustomMemberDescriptor(XPMemberInfo member) : base(member.Name, null) { this.member = member; }
        public override Type ComponentType => member.Owner.ClassType;
        public override bool IsReadOnly => false;
        public override Type PropertyType => member.MemberType;
        public override bool CanResetValue(object component) { return false; }
        public override object GetValue(object component) { return member.GetValue(component); }
        public override void ResetValue(object component) { }
        public override void SetValue(object component, object value) { member.SetValue(component, value); }
        public override bool ShouldSerializeValue(object component) { return false; }

        /// <summary>The run-time members of a class info.</summary>
        internal static IEnumerable<System.ComponentModel.PropertyDescriptor> Of(XPClassInfo ci)
        {
            return ci == null ? new System.ComponentModel.PropertyDescriptor[0] : ci.Members.OfType<XPCustomMemberInfo>().Select(m => (System.ComponentModel.PropertyDescriptor)new XPCustomMemberDescriptor(m)).ToList();
        }
    }

    static class MemberValue
    {
        public static object Coerce(object value, Type target)
        {
            if (value == null)
                return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;
            var t = Nullable.GetUnderlyingType(target) ?? target;
            if (t.IsInstanceOfType(value)) return value;
            if (t.IsEnum) return Enum.ToObject(t, value is string s ? Enum.Parse(t, s) : Convert.ChangeType(value, Enum.GetUnderlyingType(t)));
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
            return value;
        }
    }
}

namespace DevExpress.Xpo.Metadata.Helpers
{
    /// <summary>XPO's system columns (GCRecord, OptimisticLockField, ObjectType); this replacement keeps none.</summary>
    public abstract class ServiceField : DevExpress.Xpo.Metadata.XPMemberInfo
    {
        protected ServiceField(DevExpress.Xpo.Metadata.XPClassInfo owner) : base(owner) { }
        public override bool IsPersistent => true;
    }

    public interface IXPClassInfoProvider
    {
        DevExpress.Xpo.Metadata.XPDictionary Dictionary { get; }
    }
}
