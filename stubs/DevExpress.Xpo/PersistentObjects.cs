// Stand-in for the XPO persistent base classes (DevExpress.Xpo: PersistentBase, XPBaseObject, XPCustomObject,
// XPObject, XPLiteObject and their FieldsClass helpers). An object belongs to one Session; Save/Delete/Reload go
// through it, SetPropertyValue raises OnChanged so that a UnitOfWork knows what to write.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public interface IXPSimpleObject
    {
        Session Session { get; }
        XPClassInfo ClassInfo { get; }
    }

    public interface IXPObject : IXPSimpleObject
    {
        void OnSaving();
        void OnSaved();
        void OnDeleting();
        void OnDeleted();
        void OnLoading();
        void OnLoaded();
    }

    public interface IXPModificationsStore
    {
        bool HasModifications();
        void ClearModifications();
    }

    [NonPersistent]
    public abstract class PersistentBase : IXPObject, INotifyPropertyChanged
    {
        Session session;
        internal XPClassInfo ClassInfoCore;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        bool isLoading;
        internal bool isDeleted;
        internal bool modified;

        protected PersistentBase() : this(Session.DefaultSession) { }

        protected PersistentBase(Session session) : this(session, null) { }

        protected PersistentBase(Session session, XPClassInfo classInfo)
        {
            this.session = session ?? Session.DefaultSession;
            ClassInfoCore = classInfo;
            isLoading = this.session.IsObjectsLoading;
            if (!isLoading)
            {
                this.session.RegisterNewObject(this);
                AfterConstruction();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public Session Session => session;

        [Browsable(false)]
        public XPClassInfo ClassInfo => ClassInfoCore ?? (ClassInfoCore = session.Dictionary.GetClassInfo(GetType()));

        [Browsable(false)]
        public bool IsLoading { get => isLoading; internal set => isLoading = value; }

        [Browsable(false)]
        public bool IsSaving { get; internal set; }

        [Browsable(false)]
        public bool IsDeleted => isDeleted;

        [Browsable(false)]
        public object This => this;

        public virtual void AfterConstruction() { }

        protected virtual void OnSaving() { }
        protected virtual void OnSaved() { }
        protected virtual void OnDeleting() { }
        protected virtual void OnDeleted() { }
        protected virtual void OnLoading() { }
        protected virtual void OnLoaded() { }

        void IXPObject.OnSaving() { OnSaving(); }
        void IXPObject.OnSaved() { OnSaved(); }
        void IXPObject.OnDeleting() { OnDeleting(); }
        void IXPObject.OnDeleted() { OnDeleted(); }
        void IXPObject.OnLoading() { OnLoading(); }
        void IXPObject.OnLoaded() { OnLoaded(); }

        protected virtual void OnChanged(string propertyName, object oldValue, object newValue)
        {
            if (!isLoading)
            {
                modified = true;
                session.MarkChanged(this);
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnChanged(string propertyName) { OnChanged(propertyName, null, null); }

        protected void RaisePropertyChangedEvent(string propertyName) { OnChanged(propertyName); }

        internal object GetStoredValue(string name) { return values.TryGetValue(name, out var v) ? v : null; }
        internal void SetStoredValue(string name, object value) { values[name] = value; }

        protected object GetPropertyValue(string propertyName) { return GetStoredValue(propertyName); }

        protected T GetPropertyValue<T>(string propertyName)
        {
            var v = GetStoredValue(propertyName);
            return v == null ? default(T) : (T)v;
        }

        /// <summary>Stores the value and, unless the object is being loaded, raises OnChanged.</summary>
        protected bool SetPropertyValue(string propertyName, object newValue)
        {
            var old = GetStoredValue(propertyName);
            if (Equals(old, newValue)) return false;
            values[propertyName] = newValue;
            if (!isLoading) OnChanged(propertyName, old, newValue);
            return true;
        }

        protected bool SetPropertyValue<T>(string propertyName, T newValue) { return SetPropertyValue(propertyName, (object)newValue); }

        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue)) return false;
            var old = propertyValueHolder;
            propertyValueHolder = newValue;
            if (!isLoading) OnChanged(propertyName, old, newValue);
            return true;
        }

        protected T GetDelayedPropertyValue<T>(string propertyName) { return GetPropertyValue<T>(propertyName); }
        protected object GetDelayedPropertyValue(string propertyName) { return GetPropertyValue(propertyName); }
        protected bool SetDelayedPropertyValue<T>(string propertyName, T value) { return SetPropertyValue(propertyName, (object)value); }
        protected bool SetDelayedPropertyValue(string propertyName, object value) { return SetPropertyValue(propertyName, value); }

        public object GetMemberValue(string propertyName) { return ClassInfo.GetMember(propertyName).GetValue(this); }
        public void SetMemberValue(string propertyName, object newValue) { ClassInfo.GetMember(propertyName).SetValue(this, newValue); }

        /// <summary>Evaluates the [PersistentAlias] expression of the named property on this object.</summary>
        protected object EvaluateAlias(string memberName)
        {
            var alias = ClassInfo.GetMember(memberName).FindAttributeInfo(typeof(PersistentAliasAttribute)) as PersistentAliasAttribute;
            if (alias == null) throw new InvalidOperationException(memberName + " has no PersistentAlias");
            return Evaluate(CriteriaOperator.Parse(alias.AliasExpression));
        }

        public object Evaluate(CriteriaOperator expression) { return new ExpressionEvaluator(session.EvaluatorDescriptor, expression).Evaluate(this); }
        public object Evaluate(string expression) { return Evaluate(CriteriaOperator.Parse(expression)); }

        protected XPCollection<T> GetCollection<T>(string propertyName) where T : class
        {
            return (XPCollection<T>)session.GetAssociationCollection(this, propertyName, () => new XPCollection<T>(session, this, ClassInfo.GetMember(propertyName)));
        }

        protected XPCollection GetCollection(string propertyName)
        {
            return (XPCollection)session.GetAssociationCollection(this, propertyName, () => new XPCollection(session, this, ClassInfo.GetMember(propertyName)));
        }

        public void Save() { session.Save(this); }
        public void Delete() { session.Delete(this); }
        public void Reload() { session.Reload(this); }

        public static IXPModificationsStore GetModificationsStore(object theObject) { return new ModificationsStore((PersistentBase)theObject); }

        sealed class ModificationsStore : IXPModificationsStore
        {
            readonly PersistentBase target;
            public ModificationsStore(PersistentBase target) { this.target = target; }
            public bool HasModifications() { return target.modified; }
            public void ClearModifications() { target.modified = false; }
        }

        public class FieldsClass
        {
            readonly string prefix;
            public FieldsClass() { }
            public FieldsClass(string propertyName) { prefix = propertyName; }
            protected string GetNestedName(string propertyName) { return string.IsNullOrEmpty(prefix) ? propertyName : prefix + "." + propertyName; }
            public OperandProperty This => new OperandProperty(GetNestedName("This"));
            public static implicit operator CriteriaOperator(FieldsClass fields) { return new OperandProperty(fields.prefix); }
        }
    }

    [NonPersistent]
    public abstract class XPBaseObject : PersistentBase, IEditableObject
    {
        Dictionary<XPMemberInfo, object> editValues;

        protected XPBaseObject() { }
        protected XPBaseObject(Session session) : base(session) { }
        protected XPBaseObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }

        /// <summary>Remembers the member values so that CancelEdit can put them back (grid row editing).</summary>
        protected virtual void BeginEdit()
        {
            editValues = new Dictionary<XPMemberInfo, object>();
            foreach (var m in ClassInfo.PersistentProperties) editValues[m] = m.GetValue(this);
        }

        protected virtual void EndEdit() { editValues = null; }

        protected virtual void CancelEdit()
        {
            if (editValues == null) return;
            foreach (var p in editValues) if (!Equals(p.Key.GetValue(this), p.Value)) p.Key.SetValue(this, p.Value);
            editValues = null;
        }

        void IEditableObject.BeginEdit() { BeginEdit(); }
        void IEditableObject.EndEdit() { EndEdit(); }
        void IEditableObject.CancelEdit() { CancelEdit(); }

        public new class FieldsClass : PersistentBase.FieldsClass
        {
            public FieldsClass() { }
            public FieldsClass(string propertyName) : base(propertyName) { }
        }
    }

    [NonPersistent]
    public abstract class XPCustomObject : XPBaseObject
    {
        protected XPCustomObject() { }
        protected XPCustomObject(Session session) : base(session) { }
        protected XPCustomObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }

        public new class FieldsClass : XPBaseObject.FieldsClass
        {
            public FieldsClass() { }
            public FieldsClass(string propertyName) : base(propertyName) { }
        }
    }

    /// <summary>A persistent object with an auto-generated integer key Oid.</summary>
    [NonPersistent]
    public abstract class XPObject : XPCustomObject
    {
        int oid;

        protected XPObject() { }
        protected XPObject(Session session) : base(session) { }
        protected XPObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }

        [Key(true), Persistent("OID")]
        public int Oid
        {
            get => oid;
            set { var old = oid; oid = value; if (old != value && !IsLoading) OnChanged(nameof(Oid), old, value); }
        }

        public new class FieldsClass : XPCustomObject.FieldsClass
        {
            public FieldsClass() { }
            public FieldsClass(string propertyName) : base(propertyName) { }
            public OperandProperty Oid => new OperandProperty(GetNestedName("Oid"));
        }
    }

    [NonPersistent]
    public abstract class XPLiteObject : XPBaseObject
    {
        protected XPLiteObject() { }
        protected XPLiteObject(Session session) : base(session) { }
        protected XPLiteObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
    }

    /// <summary>XPO's table of persistent type names.</summary>
    public class XPObjectType : XPLiteObject
    {
        public XPObjectType(Session session) : base(session) { }

        [Key(true)]
        public int Oid { get; set; }
        public string TypeName { get; set; }
        public string AssemblyName { get; set; }
    }
}

namespace DevExpress.Xpo.Metadata.Helpers
{
    /// <summary>An object of a class info made at run time: its members are XPCustomMemberInfo values.</summary>
    [NonPersistent]
    public class XPDataTableObject : XPBaseObject, ICustomTypeDescriptor
    {
        public XPDataTableObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }

        PropertyDescriptorCollection Props => new PropertyDescriptorCollection(TypeDescriptor.GetProperties(this, true).Cast<PropertyDescriptor>()
            .Concat(XPCustomMemberDescriptor.Of(ClassInfo)).ToArray());
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return ClassInfo.FullName; }
        string ICustomTypeDescriptor.GetComponentName() { return null; }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return null; }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return null; }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return null; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return EventDescriptorCollection.Empty; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return Props; }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) { return Props; }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
